<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.EditPassword" %>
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
<h2>修改密码</h2>
<p>会员：<asp:Literal ID="CurrentUser" runat="server" /></p>
<asp:Panel ID="EditTable" runat="server">
<table>
<tr><td>原密码：</td><td><asp:TextBox ID="OldPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="ROldPassword" runat="server" ControlToValidate="OldPassword" Display="Dynamic" ErrorMessage="请输入原密码" />
<asp:Literal ID="ErrorPassword" runat="server" /></td></tr>
<tr><td>新密码：</td><td><asp:TextBox ID="NewPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RNewPassword" runat="server" ControlToValidate="NewPassword" Display="Dynamic" ErrorMessage="请输入新密码" /></td></tr>
<tr><td>确认新密码：</td><td><asp:TextBox ID="RePassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RRePassword" runat="server" ControlToValidate="RePassword" Display="Dynamic" ErrorMessage="请再输入一次新密码" />
<asp:CompareValidator ID="CpRePassword" runat="server" ControlToValidate="RePassword" ControlToCompare="NewPassword" Display="Dynamic" ErrorMessage="两次输入的密码不一致" /></td></tr>
</table>
<p><asp:Button ID="Save" runat="server" Text="修改密码" /></p>
</asp:Panel>
<asp:Panel ID="SuccessEdit" runat="server" Visible="false"><p>密码已修改，请用新密码<a href="Login.aspx">重新登录</a>。</p></asp:Panel>
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
