<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.UserDetail" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>修改会员</title>
</head>
<body>
<form id="Form1" runat="server">
<table cellpadding="4">
<tr><th colspan="2" align="left">修改会员</th></tr>
<tr><td>电子邮件：</td><td><input type="text" id="email" runat="server" /></td></tr>
<tr><td>注册时间：</td><td><input type="text" id="joinDate" runat="server" /></td></tr>
<tr><td></td><td><input type="submit" id="save" runat="server" value="保存" /></td></tr>
</table>
<input type="text" id="name" runat="server" visible="false" /><input type="text" id="realName" runat="server" visible="false" />
<input type="radio" id="sex" runat="server" visible="false" /><input type="text" id="birthday" runat="server" visible="false" />
<input type="text" id="Address" runat="server" visible="false" /><input type="text" id="ZipCode" runat="server" visible="false" />
<input type="text" id="Mobile" runat="server" visible="false" /><input type="text" id="Telephone" runat="server" visible="false" />
<input type="text" id="ip" runat="server" visible="false" />
</form>
</body>
</html>
