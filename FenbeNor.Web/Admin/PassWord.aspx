<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.PassWord" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>修改密码</title>
</head>
<body>
<form id="Form1" runat="server">
<table cellpadding="4">
<tr><th colspan="2" align="left">修改密码</th></tr>
<tr><td>原密码：</td><td><asp:TextBox ID="oldPws" runat="server" TextMode="Password" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="oldPws" ErrorMessage="*" /></td></tr>
<tr><td>新密码：</td><td><asp:TextBox ID="newPws" runat="server" TextMode="Password" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="newPws" ErrorMessage="*" /></td></tr>
<tr><td>确认新密码：</td><td><asp:TextBox ID="newPws1" runat="server" TextMode="Password" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="newPws1" ErrorMessage="*" />
<asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="newPws1" ControlToCompare="newPws" ErrorMessage="两次输入的密码不一致" /></td></tr>
<tr><td></td><td><asp:Button ID="save" runat="server" Text="修改" /></td></tr>
</table>
</form>
</body>
</html>
