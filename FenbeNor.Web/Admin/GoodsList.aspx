<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.GoodsList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>选择商品</title>
<script type="text/javascript">
function rowBoxes(){var a=[];for(var k in cbs){var c=document.getElementById(cbs[k]);if(c)a.push(c);}return a;}
function clickCB(o){var h=document.getElementById('headerCB');if(h&&!o.checked)h.checked=false;}
function headerCheckBoxCommand(o){var a=rowBoxes();for(var i=0;i<a.length;i++)a[i].checked=o.checked;}
function showLayers(id,n,v,src){var d=document.getElementById(id);if(!d)return;if(v=='show'&&src){d.innerHTML="<img src='../"+src+"' width='100' />";d.style.visibility='visible';}else d.style.visibility='hidden';}
// 供上级页面取选中商品的编号
function getSelectedIds(){var a=rowBoxes(),r=[];for(var i=0;i<a.length;i++)if(a[i].checked)r.push(a[i].value);return r.join(',');}
</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="ListGoods" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" Width="100%">
<Columns>
<asp:TemplateColumn HeaderText="选择">
<ItemTemplate><input type="checkbox" id="cb" runat="server" /></ItemTemplate>
</asp:TemplateColumn>
<asp:HyperLinkColumn DataTextField="GoodsName" HeaderText="商品名称" Target="_blank" />
<asp:BoundColumn DataField="GoodsNumber" HeaderText="货号" />
<asp:BoundColumn DataField="SmallImgUrl" HeaderText="图片" />
<asp:BoundColumn DataField="MarketPrice" HeaderText="市场价" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="MemberPrice" HeaderText="会员价" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="GoodsCount" HeaderText="库存" />
<asp:BoundColumn DataField="GoodsID" Visible="False" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
