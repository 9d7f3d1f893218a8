<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.EditSalesPromotionGC" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>赠送礼券</title>
<script type="text/javascript">
function act(q){var x=new XMLHttpRequest();x.open('GET','AdminSalesPromotionResult.aspx?op=2&spid='+spid+'&'+q,false);x.send(null);}
function rowOf(o){while(o&&o.tagName!='TR')o=o.parentNode;return o;}
function rowNumber(tr){return encodeURIComponent(tr.cells[0].innerText||tr.cells[0].textContent);}
function addGC(){var g=document.getElementById(gcList);if(!g||g.value==''){alert('请先添加礼券！');return;}act('type=1&gcNumber='+encodeURIComponent(g.value)+'&minMoney='+(document.getElementById('newMin').value||0));location.reload();}
function updateRow(b){var tr=rowOf(b);act('type=3&gcNumber='+rowNumber(tr)+'&minMoney='+(tr.getElementsByTagName('input')[0].value||0));alert('修改成功！');return false;}
function delRow(b){if(!confirm('您确定要删除此礼券吗？'))return false;var tr=rowOf(b);act('type=2&gcNumber='+rowNumber(tr));tr.parentNode.removeChild(tr);return false;}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminSalesPromotion.aspx">优惠策略</a> | <a href="AdminGiftCertificate.aspx">礼券管理</a></p>
<p>优惠策略：<asp:Literal ID="SPName" runat="server" />　时间：<asp:Literal ID="StartTime" runat="server" /> 至 <asp:Literal ID="EndTime" runat="server" /></p>
<asp:DataGrid ID="SPList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="GCNumber" HeaderText="礼券编号" />
<asp:BoundColumn DataField="GCName" HeaderText="礼券" />
<asp:TemplateColumn HeaderText="消费满（元）">
<ItemTemplate><asp:TextBox ID="MinMoney" runat="server" Columns="6" /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:Button ID="update" runat="server" Text="修改" /> <asp:Button ID="del" runat="server" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p>消费满 <input type="text" id="newMin" size="6" /> 元赠送 <asp:DropDownList ID="gcList" runat="server" /> <input type="button" value="添加" onclick="addGC()" /></p>
</form>
</body>
</html>
