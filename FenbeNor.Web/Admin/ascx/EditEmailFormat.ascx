<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.EditEmailFormat" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>修改邮件模板</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminEmail.aspx">邮件模板</a> | <a href="AdminEmail.aspx?op=2">邮件设置</a></p>
<table>
<tr><td>邮件类型：</td><td><asp:Literal ID="emailType" runat="server" /></td></tr>
<tr><td>说明：</td><td><asp:Literal ID="explainInfo" runat="server" /></td></tr>
<tr><td>是否发送：</td><td><asp:RadioButton ID="yesSend" runat="server" GroupName="send" Text="发送" /> <asp:RadioButton ID="noSend" runat="server" GroupName="send" Text="不发送" /></td></tr>
<tr><td>邮件标题：</td><td><asp:TextBox ID="emailTitle" runat="server" Columns="60" /></td></tr>
<tr><td>邮件内容：</td><td><fb:HtmlEditor ID="emailTelpate" runat="server" /></td></tr>
</table>
<p><asp:Button ID="submit" runat="server" Text="保存" /></p>
</form>
</body>
</html>
