<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.BulletinList" %>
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
<h2>商店公告</h2>
<asp:Literal ID="PageSize" runat="server" Text="10" Visible="false" /><asp:Literal ID="PageNumber" runat="server" Text="5" Visible="false" />
<ul>
<asp:Repeater ID="Bulletinli" runat="server"><ItemTemplate><li><a id="BulletinLink" runat="server"><asp:Literal ID="BulletinTitle" runat="server" /></a> <asp:Literal ID="BulletinDate" runat="server" /></li></ItemTemplate></asp:Repeater>
</ul>
<asp:Panel ID="Paging" runat="server" />
<asp:Panel ID="InexistenceBulletin" runat="server" Visible="false"><p><asp:Literal ID="NoBulletin" runat="server" /></p></asp:Panel>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
