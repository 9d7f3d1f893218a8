<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ViewSiteMessage" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>查看短信</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminSiteMessage.aspx?state=1">收件箱</a> | <a href="AdminSiteMessage.aspx?state=2">发件箱</a> | <a href="AdminSiteMessage.aspx?op=1">发送短信</a></p>
<table>
<tr><td>发件人：</td><td><asp:Literal ID="SendUser" runat="server" /></td></tr>
<tr><td>收件人：</td><td><asp:Literal ID="RecipientUser" runat="server" /></td></tr>
<tr><td>时间：</td><td><asp:Literal ID="SendDate" runat="server" /></td></tr>
<tr><td>主题：</td><td><asp:Literal ID="Subject" runat="server" /></td></tr>
<tr><td>内容：</td><td><asp:Literal ID="Content" runat="server" /></td></tr>
</table>
<p><asp:Button ID="Reply" runat="server" Text="回复" /> <asp:Button ID="Del" runat="server" Text="删除" OnClientClick="return confirm('您确定要删除吗？');" /></p>
</form>
</body>
</html>
