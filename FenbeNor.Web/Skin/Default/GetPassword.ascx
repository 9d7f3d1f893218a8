<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.GetPassword" %>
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
<h2>找回密码</h2>
<asp:Panel ID="Password" runat="server">
<p>请输入您注册时的E-mail，新密码将发送到您的邮箱。</p>
<p>E-mail：<asp:TextBox ID="UserEmail" runat="server" />
<asp:RequiredFieldValidator ID="RUserEmail" runat="server" ControlToValidate="UserEmail" Display="Dynamic" ErrorMessage="请输入E-mail" />
<asp:RegularExpressionValidator ID="ReUserEmail" runat="server" ControlToValidate="UserEmail" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" />
<asp:Literal ID="ErrorEmail" runat="server" /></p>
<p><asp:Button ID="Submit" runat="server" Text="发送新密码" /></p>
</asp:Panel>
<asp:Panel ID="SubmitSuccess" runat="server" Visible="false">
<p>新密码已发送到您的邮箱，请查收后<a href="Login.aspx">登录</a>并修改密码。</p>
</asp:Panel>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
