<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.HelpItem" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="HelpLeftMenu" Src="HelpLeftMenu.ascx" %>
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
<td valign="top" width="200"><uc:HelpLeftMenu ID="HelpLeftMenu" runat="server" /></td>
<td valign="top">
<h2><asp:Literal ID="CurrentHelpTitle" runat="server" /></h2>
<p>发布日期：<asp:Literal ID="PublishDate" runat="server" /></p>
<div><asp:Literal ID="CurrentHelpContent" runat="server" /></div>
</td>
</tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
