<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Setup.Controls.accessSetup2" %>
<html>
<head><title>网店安装向导 - 第二步</title></head>
<body>
<form runat="server">
<h2>商城基本信息</h2>
<table>
<tr><td>网店名称：</td><td><asp:TextBox ID="webName" runat="server" /></td></tr>
<tr><td>负责人：</td><td><asp:TextBox ID="webPrincipal" runat="server" /></td></tr>
<tr><td>电话：</td><td><asp:TextBox ID="telephone" runat="server" /></td></tr>
<tr><td>电子邮件：</td><td><asp:TextBox ID="email" runat="server" />
<asp:RegularExpressionValidator ID="ReEmail" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮件格式不正确" /></td></tr>
<tr><td>管理员账号：</td><td><asp:TextBox ID="adminName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="adminName" ErrorMessage="请填写管理员账号" /></td></tr>
<tr><td>管理员密码：</td><td><asp:TextBox ID="adminPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="adminPassword" ErrorMessage="请填写管理员密码" /></td></tr>
</table>
<asp:Literal ID="result" runat="server" />
<asp:Button ID="Button1" runat="server" Text="完成安装" />
</form>
</body>
</html>
