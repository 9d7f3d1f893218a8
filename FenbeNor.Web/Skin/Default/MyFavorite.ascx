<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.MyFavorite" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="LeftMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserGradeInfo" Src="UserGradeInfo.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><asp:Literal ID="HeaderTitle" runat="server" /></title>
<meta name="keywords" content="<asp:Literal ID="HeaderKeyWords" runat="server" />" />
<meta name="description" content="<asp:Literal ID="HeaderDescription" runat="server" />" />
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<div>今天是：<asp:Literal ID="HeaderBulletinDate" runat="server" /></div>
<table width="100%">
<tr><td valign="top" width="180">
<uc:LeftMenu ID="LeftMenu" runat="server" />
<uc:UserGradeInfo ID="UserGradeInfo" runat="server" />
</td><td valign="top">
<h2>我的收藏</h2>
<asp:Panel ID="CurrentFavorite" runat="server">
<asp:Repeater ID="li" runat="server">
<HeaderTemplate><table border="1" cellspacing="0" cellpadding="3"><tr><th>商品名称</th><th>市场价</th><th>会员价</th><th>收藏日期</th><th>操作</th></tr></HeaderTemplate>
<ItemTemplate><tr><td><a id="goodsLink" runat="server"><asp:Literal ID="goodsName" runat="server" /></a></td><td><asp:Literal ID="marketPrice" runat="server" /></td><td><asp:Literal ID="memberPrice" runat="server" /></td><td><asp:Literal ID="favoriteDate" runat="server" /></td>
<td><a id="buy" runat="server">购买</a> <asp:LinkButton ID="Del" runat="server" CommandName="Del" Text="删除" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</asp:Panel>
<asp:Panel ID="InexistenceFavorite" runat="server" Visible="false"><p><asp:Literal ID="NoFavorite" runat="server" /></p></asp:Panel>
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
