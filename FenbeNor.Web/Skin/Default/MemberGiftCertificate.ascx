<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.MemberGiftCertificate" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="LeftMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserGradeInfo" Src="UserGradeInfo.ascx" %>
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
<tr><td valign="top" width="180">
<uc:LeftMenu ID="LeftMenu" runat="server" />
<uc:UserGradeInfo ID="UserGradeInfo" runat="server" />
</td><td valign="top">
<h2>我的礼品券</h2>
<p>会员：<asp:Literal ID="CurrentUser" runat="server" /></p>
<asp:Repeater ID="GCList" runat="server">
<HeaderTemplate><table border="1" cellspacing="0" cellpadding="3"><tr><th>券号</th><th>名称</th><th>面值</th><th>有效期至</th><th>张数</th></tr></HeaderTemplate>
<ItemTemplate><tr><td><asp:Literal ID="gcNumber" runat="server" /></td><td><asp:Literal ID="gcName" runat="server" /></td><td><asp:Literal ID="gcMoney" runat="server" /></td><td><asp:Literal ID="endTime" runat="server" /></td><td><asp:Literal ID="gcCount" runat="server" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<h3>激活礼品券</h3>
<p>券号：<asp:TextBox ID="GCNumber" runat="server" /> 验证码：<asp:TextBox ID="IdentifyingCode" runat="server" /> <asp:Button ID="Submit" runat="server" Text="激活" /></p>
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
