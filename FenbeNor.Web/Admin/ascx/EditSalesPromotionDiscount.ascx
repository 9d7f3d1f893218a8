<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.EditSalesPromotionDiscount" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>打折优惠</title>
<script type="text/javascript">
function act(q){var x=new XMLHttpRequest();x.open('GET','AdminSalesPromotionResult.aspx?op=3&spid='+spid+'&'+q,false);x.send(null);}
function rowOf(o){while(o&&o.tagName!='TR')o=o.parentNode;return o;}
function addDiscount(){var d=document.getElementById('newDiscount').value,m=document.getElementById('newMin').value;if(d==''||m==''){alert('请填写消费金额和折扣！');return;}act('type=1&discount='+d+'&minMoney='+m);location.reload();}
function delRow(b){if(!confirm('您确定要删除此规则吗？'))return false;var tr=rowOf(b);act('type=2&re='+encodeURIComponent(tr.cells[1].innerText||tr.cells[1].textContent));tr.parentNode.removeChild(tr);return false;}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminSalesPromotion.aspx">优惠策略</a> | <a href="AdminGiftCertificate.aspx">礼券管理</a></p>
<p>优惠策略：<asp:Literal ID="SPName" runat="server" />　时间：<asp:Literal ID="StartTime" runat="server" /> 至 <asp:Literal ID="EndTime" runat="server" /></p>
<asp:DataGrid ID="SPList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="MinConsumeMoney" HeaderText="消费满（元）" />
<asp:BoundColumn DataField="Re" HeaderText="折扣（%）" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:Button ID="del" runat="server" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p>消费满 <input type="text" id="newMin" size="6" /> 元，按 <input type="text" id="newDiscount" size="4" /> %（如 90 即九折）计价 <input type="button" value="添加" onclick="addDiscount()" /></p>
</form>
</body>
</html>
