<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.HelpList" %>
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
<asp:Literal ID="PageSize" runat="server" Text="10" Visible="false" /><asp:Literal ID="PageNumber" runat="server" Text="5" Visible="false" />
<asp:Panel ID="CurrentHelp" runat="server">
<asp:Repeater ID="TitleList" runat="server"><ItemTemplate><div><a id="HelpLink" runat="server"><asp:Literal ID="HelpTitle" runat="server" /></a></div><div><asp:Literal ID="HelpContent" runat="server" /></div></ItemTemplate></asp:Repeater>
<asp:Panel ID="Paging" runat="server" />
</asp:Panel>
<asp:Panel ID="InexistenceHelp" runat="server" Visible="false"><p><asp:Literal ID="NoHelp" runat="server" /></p></asp:Panel>
</td>
</tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
