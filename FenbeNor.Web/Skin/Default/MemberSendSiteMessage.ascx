<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.MemberSendSiteMessage" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="LeftMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserGradeInfo" Src="UserGradeInfo.ascx" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员中心-写信</title>
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<table width="100%">
<tr><td valign="top" width="180">
<uc:LeftMenu ID="LeftMenu" runat="server" />
<uc:UserGradeInfo ID="UserGradeInfo" runat="server" />
</td><td valign="top">
<h2>给店主写信</h2>
<p>会员：<asp:Literal ID="CurrentUser" runat="server" /> 新信件：<asp:Literal ID="TotalCount" runat="server" /> 封</p>
<p>主题：<asp:TextBox ID="Subject" runat="server" Columns="60" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" ControlToValidate="Subject" Display="Dynamic" ErrorMessage="请输入主题" /></p>
<fb:HtmlEditor ID="Content" runat="server" />
<p><asp:Button ID="Send" runat="server" Text="发送" /></p>
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
