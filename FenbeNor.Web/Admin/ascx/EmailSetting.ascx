<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.EmailSetting" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>邮件设置</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminEmail.aspx">邮件模板</a> | <a href="AdminEmail.aspx?op=2">邮件设置</a></p>
<table>
<tr><td>发送方式：</td><td><asp:RadioButton ID="emailDefault" runat="server" GroupName="sendMethod" Text="默认" Checked="True" /> <asp:RadioButton ID="emailJmail" runat="server" GroupName="sendMethod" Text="JMail" /></td></tr>
<tr><td>SMTP 服务器：</td><td><input type="text" id="SmtpServer" runat="server" />
<asp:RequiredFieldValidator ID="RSmtpServer" runat="server" ControlToValidate="SmtpServer" ErrorMessage="*" /></td></tr>
<tr><td>SMTP 帐号：</td><td><input type="text" id="SmtpAcount" runat="server" />
<asp:RequiredFieldValidator ID="RSmtpAcount" runat="server" ControlToValidate="SmtpAcount" ErrorMessage="*" /></td></tr>
<tr><td>SMTP 密码：</td><td><input type="password" id="SmtpPassword" runat="server" /></td></tr>
</table>
<p><asp:Button ID="SaveEmail" runat="server" Text="保存" /></p>
<p>测试邮箱：<asp:TextBox ID="EmailTest" runat="server" /> <asp:Button ID="TestEmail" runat="server" Text="发送测试邮件" /></p>
<p><asp:Label ID="ErrorMessage" runat="server" ForeColor="Red" /></p>
<p><asp:TextBox ID="test" runat="server" TextMode="MultiLine" Rows="12" Columns="80" /></p>
</form>
</body>
</html>
