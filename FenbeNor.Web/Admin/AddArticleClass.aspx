<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AddArticleClass" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>文章分类</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminArticle.aspx">文章列表</a> | <a href="AddArticle.aspx">添加文章</a> | <a href="AdminArticleClass.aspx">文章分类</a> | <a href="AddArticleClass.aspx">添加分类</a></p>
<table>
<tr><td>分类名称：</td><td><asp:TextBox ID="ClassName" runat="server" /></td></tr>
<tr><td>上级分类：</td><td><asp:DropDownList ID="ParentID" runat="server"><asp:ListItem Value="0">作为一级分类</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>显示：</td><td><asp:CheckBox ID="IsShow" runat="server" Text="在前台显示" /></td></tr>
</table>
<p><asp:Button ID="AddClass" runat="server" Text="添加" /></p>
</form>
</body>
</html>
