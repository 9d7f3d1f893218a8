<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Setup.Controls.setup2" %>
<html>
<head><title>网店安装向导 - 第二步</title></head>
<body>
<form runat="server">
<h2>SQL Server 数据库</h2>
<table>
<tr><td>服务器：</td><td><asp:TextBox ID="dataBaseIp" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="dataBaseIp" ErrorMessage="请填写服务器" /></td></tr>
<tr><td>数据库名：</td><td><asp:TextBox ID="dataBaseName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="dataBaseName" ErrorMessage="请填写数据库名" /></td></tr>
<tr><td>用户名：</td><td><asp:TextBox ID="dataBaseUserName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="dataBaseUserName" ErrorMessage="请填写用户名" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="dataBasePassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="dataBasePassword" ErrorMessage="请填写密码" /></td></tr>
<tr><td>管理员账号：</td><td><asp:TextBox ID="adminName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="adminName" ErrorMessage="请填写管理员账号" /></td></tr>
<tr><td>管理员密码：</td><td><asp:TextBox ID="adminPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="adminPassword" ErrorMessage="请填写管理员密码" /></td></tr>
</table>
<asp:Literal ID="result" runat="server" />
<asp:Button ID="Button1" runat="server" Text="下一步" />
</form>
</body>
</html>
