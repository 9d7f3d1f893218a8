<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.ViewGoods" %>
<%@ Register TagPrefix="uc" TagName="GoodsHeader" Src="ascx/GoodsHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>商品列表</title>
<script type="text/javascript">
function rowBoxes(){var a=[];for(var k in cbs){var c=document.getElementById(cbs[k]);if(c)a.push(c);}return a;}
function clickCB(o){var h=document.getElementById('headerCB');if(h&&!o.checked)h.checked=false;}
function headerCheckBoxCommand(o){var a=rowBoxes();for(var i=0;i<a.length;i++)a[i].checked=o.checked;}
function showLayers(id,n,v,src){var d=document.getElementById(id);if(!d)return;if(v=='show'&&src){d.innerHTML="<img src='../"+src+"' width='100' />";d.style.visibility='visible';}else d.style.visibility='hidden';}
function regInput(o,reg,ch){var v=o.value+ch;return reg.test(v);}
function anyChecked(){var a=rowBoxes();for(var i=0;i<a.length;i++)if(a[i].checked)return true;alert('请先选择商品！');return false;}
function checkBatchDel(b){return anyChecked()&&confirm('您确定要删除选中的商品吗？');}
function checkBatchUpdate(b){if(!anyChecked())return false;for(var k in con){if(document.getElementById(con[k]).selectedIndex>0)return true;}alert('请选择要修改的属性！');return false;}
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:GoodsHeader runat="server" />
<p>分类：<asp:DropDownList ID="List" runat="server" EnableViewState="False"><asp:ListItem Value="0">全部分类</asp:ListItem></asp:DropDownList>
名称：<asp:TextBox ID="SearchName" runat="server" /> <asp:Button ID="Search" runat="server" Text="搜索" />
每页显示：<asp:DropDownList ID="countList" runat="server" /></p>
<asp:DataGrid ID="ListGoods" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" ShowFooter="True" Width="100%">
<Columns>
<%-- The header image gives way to the select-all box the code writes into this cell; that change lets Mono's FindControl see the sort links again (the code looks up GoosdID before the header's links get their ids). --%>
<asp:BoundColumn DataField="GoodsID" HeaderImageUrl="images/nofollow.gif" ReadOnly="True" />
<asp:TemplateColumn>
<HeaderTemplate><asp:CheckBox ID="GoosdID" runat="server" />编号</HeaderTemplate>
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "GoodsID") %></ItemTemplate>
</asp:TemplateColumn>
<asp:HyperLinkColumn DataTextField="GoodsName" HeaderText="商品名称" SortExpression="0" Target="_blank" />
<asp:BoundColumn DataField="GoodsNumber" HeaderText="货号" SortExpression="1" />
<asp:BoundColumn DataField="MarketPrice" HeaderText="市场价" SortExpression="2" />
<asp:BoundColumn DataField="MemberPrice" HeaderText="会员价" SortExpression="3" />
<asp:BoundColumn DataField="GoodsCount" HeaderText="库存" SortExpression="4" />
<asp:BoundColumn DataField="SmallImgUrl" HeaderText="图片" ReadOnly="True" />
<asp:ButtonColumn DataTextField="GoodsTop" CommandName="GoodsTop" HeaderText="固顶" SortExpression="5" />
<asp:ButtonColumn DataTextField="GoodsState" CommandName="GoodsState" HeaderText="上架" SortExpression="6" />
<asp:ButtonColumn DataTextField="GoodsBest" CommandName="GoodsBest" HeaderText="推荐" SortExpression="7" />
<asp:ButtonColumn DataTextField="GoodsAtSale" CommandName="GoodsAtSale" HeaderText="特价" SortExpression="8" />
<asp:EditCommandColumn EditText="快速修改" UpdateText="保存" CancelText="取消" HeaderText="快速修改" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="Edit" runat="server" Text="修改" /> <asp:LinkButton ID="Del" runat="server" CommandName="Del" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p>将选中的商品设为：
固顶<asp:DropDownList ID="alTop" runat="server"><asp:ListItem Value="">不变</asp:ListItem><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:DropDownList>
推荐<asp:DropDownList ID="alRecoment" runat="server"><asp:ListItem Value="">不变</asp:ListItem><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:DropDownList>
特价<asp:DropDownList ID="alSale" runat="server"><asp:ListItem Value="">不变</asp:ListItem><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:DropDownList>
上架<asp:DropDownList ID="alEnable" runat="server"><asp:ListItem Value="">不变</asp:ListItem><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:DropDownList>
<asp:Button ID="batchUpdate" runat="server" Text="批量修改" /> <asp:Button ID="batchDel" runat="server" Text="批量删除" /></p>
</form>
</body>
</html>
