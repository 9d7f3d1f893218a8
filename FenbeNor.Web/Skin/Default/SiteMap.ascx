<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.SiteMap" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>网站地图</title>
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<h2>网站地图</h2>
<asp:DataList ID="LinkList" runat="server" RepeatColumns="4" RepeatDirection="Horizontal"><ItemTemplate><asp:HyperLink ID="Link" runat="server" /></ItemTemplate></asp:DataList>
<asp:Panel ID="Paging" runat="server" />
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
