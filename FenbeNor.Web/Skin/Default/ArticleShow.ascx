<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ArticleShow" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="ArticleNavigation" Src="ArticleNavigation.ascx" %>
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
<uc:ArticleNavigation ID="ArticleNavigation" runat="server" />
<h2><asp:Literal ID="ArticleTitle" runat="server" /></h2>
<p>发布日期：<asp:Literal ID="ArticleJoinDate" runat="server" /> 浏览次数：<asp:Literal ID="BrowseTime" runat="server" /></p>
<div><asp:Literal ID="ArticleContent" runat="server" /></div>
<p><asp:HyperLink ID="ArticleList" runat="server" Text="返回文章中心" /></p>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
