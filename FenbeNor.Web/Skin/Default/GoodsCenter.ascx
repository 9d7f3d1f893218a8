<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.GoodsCenter" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="GoodsSortList" Src="GoodsSortList.ascx" %>
<%@ Register TagPrefix="uc" TagName="GoodsCenterListTitle" Src="GoodsCenterListTitle.ascx" %>
<%@ Register TagPrefix="uc" TagName="GoodsCenterRight" Src="GoodsCenterRight.ascx" %>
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
<tr>
<td valign="top" width="200"><uc:GoodsSortList ID="GoodsSortList" runat="server" ListCount="20" /></td>
<td valign="top">
<uc:GoodsCenterListTitle ID="GoodsCenterListTitle" runat="server" AllGoodsTitle="最新商品" GoodsAtSaleTitle="特价商品" RecommendGoodsTitle="推荐商品" />
<uc:GoodsCenterRight ID="GoodsCenterRight" runat="server" PageSize="12" GoodsListStyles="goodsList.ascx|goodsList01.ascx" ShowModes="AGood.ascx|AGood.ascx" />
</td>
</tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
