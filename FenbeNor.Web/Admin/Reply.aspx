<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Reply" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>回复留言</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminLeaveWord.aspx">留言管理</a></p>
<table>
<tr><td>留言人：</td><td><asp:Literal ID="Name" runat="server" /></td></tr>
<tr><td>回复时间：</td><td><asp:Literal ID="Date" runat="server" /></td></tr>
<tr><td>留言内容：</td><td><textarea id="Content" runat="server" rows="5" cols="60"></textarea></td></tr>
<tr><td>回复内容：</td><td><textarea id="ReplyContent" runat="server" rows="5" cols="60"></textarea>
<asp:RequiredFieldValidator ID="RReplyContent" runat="server" ControlToValidate="ReplyContent" ErrorMessage="*" /></td></tr>
</table>
<p><input type="submit" id="Submit" runat="server" value="回复" /></p>
</form>
</body>
</html>
