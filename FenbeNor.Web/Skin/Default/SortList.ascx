<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.SortList" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="SortListLeft" Src="SortListLeft.ascx" %>
<%@ Register TagPrefix="uc" TagName="SortListRight" Src="SortListRight.ascx" %>
<%@ Register TagPrefix="uc" TagName="ArticleList" Src="ArticleList.ascx" %>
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
<uc:SortListLeft ID="SortListLeft" runat="server" ShowChild="true" />
<uc:ArticleList ID="ArticleList" runat="server" ShowDate="true" />
</td>
<td valign="top">
<uc:SortListRight ID="SortListRight" runat="server" GoodsListStyles="goodsList.ascx|goodsList01.ascx" ShowModes="AGood.ascx|AGood.ascx" />
<asp:Repeater ID="GoodsList" runat="server" />
</td>
</tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
