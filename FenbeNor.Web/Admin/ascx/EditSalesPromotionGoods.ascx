<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.EditSalesPromotionGoods" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="FenbeNor.Web" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>赠送商品</title>
<script type="text/javascript">
var spid = 0;
function send(url,body){var x=new XMLHttpRequest();x.open(body==null?'GET':'POST',url,false);if(body!=null)x.setRequestHeader('Content-Type','application/x-www-form-urlencoded');x.send(body);return x.responseText;}
function InputNum(e){var k=(e||window.event).keyCode;return k<48||(k>=48&&k<=57)||(k>=96&&k<=105)||k==190||k==110;}
function rowOf(o){while(o&&o.tagName!='TR')o=o.parentNode;return o;}
function field(tr,name){var es=tr.getElementsByTagName('input'),re=new RegExp('_'+name+'(_\\d+)?$');for(var i=0;i<es.length;i++)if(re.test(es[i].id))return es[i];return null;}
// 点击分类树，在下面列出该分类的商品
function clickTree(e){var li=(e||window.event).target;while(li&&li.tagName!='LI')li=li.parentNode;if(li)document.getElementById('goodsFrame').src='GoodsList.aspx?classID='+li.getAttribute('nodedata')+'&spid='+spid;}
function addGoods(){var ids=window.frames['goodsFrame'].getSelectedIds?window.frames['goodsFrame'].getSelectedIds():'';if(ids==''){alert('请先选择商品！');return;}
 send('ajax.aspx?type=1&ids='+ids+'&spid='+spid+'&minMoney='+(document.getElementById('newMin').value||0)+'&appendMoney='+(document.getElementById('newAppend').value||0)+'&presentMode='+(document.getElementById('newEvery').checked?1:0));location.reload();}
function updateRow(b){var tr=rowOf(b);var xml='<list><goods><id>'+field(tr,'cb').value+'</id><minConsumeMoney>'+(field(tr,'MinMoney').value||0)+'</minConsumeMoney><appendMoney>'+(field(tr,'AppendMoney').value||0)+'</appendMoney><presentMode>'+(field(tr,'EveryMoney').checked?1:0)+'</presentMode></goods></list>';
 send('ajax.aspx?type=3','xml='+encodeURIComponent(xml));alert('修改成功！');return false;}
function delRow(b){if(!confirm('您确定要删除此赠品吗？'))return false;var tr=rowOf(b);send('ajax.aspx?type=2&ids='+field(tr,'cb').value);tr.parentNode.removeChild(tr);return false;}
function headerCheckBoxCommand(o){var es=document.getElementById(tableId).getElementsByTagName('input');for(var i=0;i<es.length;i++)if(es[i].type=='checkbox')es[i].checked=o.checked;}
function delSelected(){var es=document.getElementById(tableId).getElementsByTagName('input'),ids=[];for(var i=0;i<es.length;i++)if(es[i].type=='checkbox'&&es[i].id!='headerCB'&&es[i].checked)ids.push(es[i].value);if(ids.length==0||!confirm('您确定要删除选中的赠品吗？'))return;send('ajax.aspx?type=2&ids='+ids.join(','));location.reload();}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminSalesPromotion.aspx">优惠策略</a> | <a href="AdminGiftCertificate.aspx">礼券管理</a></p>
<p>优惠策略：<asp:Literal ID="SPName" runat="server" />　时间：<asp:Literal ID="StartTime" runat="server" /> 至 <asp:Literal ID="EndTime" runat="server" /></p>
<asp:DataGrid ID="PresentGoodsList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="ID" Visible="False" />
<asp:TemplateColumn HeaderText="选择">
<ItemTemplate><input type="checkbox" id="cb" runat="server" /></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="GoodsName" HeaderText="赠品" />
<asp:BoundColumn DataField="GoodsNumber" HeaderText="货号" />
<asp:TemplateColumn HeaderText="消费满（元）">
<ItemTemplate><asp:TextBox ID="MinMoney" runat="server" Columns="6" /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="加价（元）">
<ItemTemplate><asp:TextBox ID="AppendMoney" runat="server" Columns="6" /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="赠送方式">
<ItemTemplate><asp:RadioButton ID="EveryMoney" runat="server" GroupName="mode" Text="每满" /> <asp:RadioButton ID="FullMoney" runat="server" GroupName="mode" Text="满" /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:Button ID="update" runat="server" Text="修改" /> <asp:Button ID="del" runat="server" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><input type="button" value="删除选中的赠品" onclick="delSelected()" /></p>
<table width="100%">
<tr><td valign="top" width="200">商品分类：<ie:TreeView ID="GoodsClassTree" runat="server" /></td>
<td valign="top"><iframe name="goodsFrame" id="goodsFrame" width="100%" height="360" frameborder="0" src="about:blank"></iframe>
<p>消费满 <input type="text" id="newMin" size="6" onkeydown="return InputNum(event)" /> 元，加 <input type="text" id="newAppend" size="6" value="0" onkeydown="return InputNum(event)" /> 元获赠选中的商品；
<input type="radio" name="newMode" id="newEvery" />每满 <input type="radio" name="newMode" checked="checked" />满
<input type="button" value="添加赠品" onclick="addGoods()" /></p></td></tr>
</table>
</form>
</body>
</html>
