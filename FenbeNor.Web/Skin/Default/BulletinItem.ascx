<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.BulletinItem" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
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
<h2><asp:Literal ID="CurrentBulletinTitle" runat="server" /></h2>
<p>发布日期：<asp:Literal ID="PublishDate" runat="server" /></p>
<div><asp:Literal ID="BulletinContent" runat="server" /></div>
<p><a href="BulletinList.aspx">返回公告列表</a></p>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
