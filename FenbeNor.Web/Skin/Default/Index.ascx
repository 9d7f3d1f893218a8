<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.Index" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="GoodsSortList" Src="GoodsSortList.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftRecommendGoods" Src="LeftRecommendGoods.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftAtSaleGoods" Src="LeftAtSaleGoods.ascx" %>
<%@ Register TagPrefix="uc" TagName="SellList" Src="SellList.ascx" %>
<%@ Register TagPrefix="uc" TagName="QQList" Src="QQList.ascx" %>
<%@ Register TagPrefix="uc" TagName="IndexBulletin" Src="IndexBulletin.ascx" %>
<%@ Register TagPrefix="uc" TagName="Asd" Src="Asd.ascx" %>
<%@ Register TagPrefix="uc" TagName="NewGoods" Src="NewGoods.ascx" %>
<%@ Register TagPrefix="uc" TagName="RecommendGoods" Src="RecommendGoods.ascx" %>
<%@ Register TagPrefix="uc" TagName="SaleGoods" Src="SaleGoods.ascx" %>
<%@ Register TagPrefix="uc" TagName="CYVORIA_Goods" Src="CYVORIA_Goods.ascx" %>
<%@ Register TagPrefix="uc" TagName="CYVORIA_GoodsSort" Src="CYVORIA_GoodsSort.ascx" %>
<%@ Register TagPrefix="uc" TagName="CYVORIA_Help" Src="CYVORIA_Help.ascx" %>
<%@ Register TagPrefix="uc" TagName="FriendLink" Src="FriendLink.ascx" %>
<%@ Register TagPrefix="uc" TagName="ImageLink" Src="ImageLink.ascx" %>
<%@ Register TagPrefix="uc" TagName="ShowTemplateList" Src="ShowTemplateList.ascx" %>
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
<td valign="top" width="200">
<uc:GoodsSortList ID="GoodsSortList" runat="server" ListCount="20" />
<uc:LeftRecommendGoods ID="LeftRecommendGoods" runat="server" />
<uc:LeftAtSaleGoods ID="LeftAtSaleGoods" runat="server" />
<uc:SellList ID="SellList" runat="server" />
<uc:QQList ID="QQList" runat="server" />
</td>
<td valign="top">
<uc:IndexBulletin ID="IndexBulletin" runat="server" ShowDate="true" />
<uc:Asd ID="Asd" runat="server" Flag="index" />
<uc:NewGoods ID="NewGoods" runat="server" />
<uc:RecommendGoods ID="RecommendGoods" runat="server" />
<uc:SaleGoods ID="SaleGoods" runat="server" />
<uc:CYVORIA_Goods ID="CYVORIA_Goods" runat="server" ClassID="1" MaxShowGoodsCount="4" />
<uc:CYVORIA_GoodsSort ID="CYVORIA_GoodsSort" runat="server" ClassID="1" GoodsTopNumber="4" />
<uc:CYVORIA_Help ID="CYVORIA_Help" runat="server" ClassID="1" MaxShowHelpCount="5" />
</td>
</tr>
</table>
<uc:FriendLink ID="FriendLink" runat="server" />
<uc:ImageLink ID="ImageLink" runat="server" />
<uc:ShowTemplateList ID="ShowTemplateList" runat="server" SkinLength="5" />
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
