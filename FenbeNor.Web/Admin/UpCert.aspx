<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.UpCert" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>备案证书</title>
</head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<p><asp:Label ID="Label1" runat="server" /></p>
<table id="Table" runat="server">
<tr><td>证书文件（.cert）：</td><td><input type="file" id="File1" runat="server" size="40" /></td></tr>
<tr><td>证书密码：</td><td><asp:TextBox ID="TextBox1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="*" /></td></tr>
</table>
<p><asp:Button ID="UpButton" runat="server" Text="上传" /></p>
</form>
</body>
</html>
