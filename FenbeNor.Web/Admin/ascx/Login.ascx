<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.Login" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>网店管理登录</title>
</head>
<body>
<form id="Form1" runat="server">
<table align="center" cellpadding="4">
<tr><th colspan="2">网店管理登录</th></tr>
<tr><td>用户名：</td><td><asp:TextBox ID="UserName" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="UserName" ErrorMessage="请输入用户名" /></td></tr>
<tr><td>密　码：</td><td><asp:TextBox ID="UserPassword" runat="server" TextMode="Password" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="UserPassword" ErrorMessage="请输入密码" /></td></tr>
<tr id="validCodeShow" runat="server"><td>验证码：</td><td><asp:TextBox ID="CheckCode" runat="server" Columns="6" /> <img src="ValiDateCode.aspx" alt="验证码" onclick="this.src='ValiDateCode.aspx?'+new Date().getTime()" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="CheckCode" ErrorMessage="请输入验证码" /></td></tr>
<tr><td></td><td><asp:ImageButton ID="LoginIn" runat="server" ImageUrl="../images/login.gif" AlternateText="登录" /></td></tr>
</table>
</form>
</body>
</html>
