<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.MemberViewSiteMessage" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="LeftMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserGradeInfo" Src="UserGradeInfo.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员中心-查看站内信</title>
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<table width="100%">
<tr><td valign="top" width="180">
<uc:LeftMenu ID="LeftMenu" runat="server" />
<uc:UserGradeInfo ID="UserGradeInfo" runat="server" />
</td><td valign="top">
<h2>查看站内信</h2>
<p>会员：<asp:Literal ID="CurrentUser" runat="server" /> 新信件：<asp:Literal ID="TotalCount" runat="server" /> 封</p>
<p><a id="navi0" href="MemberShip.aspx?c=12&amp;os=0">收件箱</a> | <a id="navi1" href="MemberShip.aspx?c=12&amp;os=1">发件箱</a></p>
<table>
<tr><td>发件人：</td><td><asp:Literal ID="SendUser" runat="server" /></td></tr>
<tr><td>收件人：</td><td><asp:Literal ID="RecipientUser" runat="server" /></td></tr>
<tr><td>时间：</td><td><asp:Literal ID="SendDate" runat="server" /></td></tr>
<tr><td>主题：</td><td><asp:Literal ID="Subject" runat="server" /></td></tr>
<tr><td valign="top">内容：</td><td><asp:Literal ID="Content" runat="server" /></td></tr>
</table>
<p><asp:Button ID="Reply" runat="server" Text="回复" /> <asp:Button ID="Del" runat="server" Text="删除" /></p>
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
