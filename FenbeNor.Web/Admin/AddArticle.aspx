<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="FenbeNor.Web.Admin.AddArticle" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>添加文章</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminArticle.aspx">文章列表</a> | <a href="AddArticle.aspx">添加文章</a> | <a href="AdminArticleClass.aspx">文章分类</a> | <a href="AddArticleClass.aspx">添加分类</a></p>
<table>
<tr><td>标题：</td><td><asp:TextBox ID="ArticleTitle" runat="server" Columns="60" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ArticleTitle" ErrorMessage="*" /></td></tr>
<tr><td>分类：</td><td><asp:DropDownList ID="ListArticleClass" runat="server"><asp:ListItem Value="0">未分类</asp:ListItem></asp:DropDownList>
<asp:CheckBox ID="IsTop" runat="server" Text="置顶" /></td></tr>
<tr><td>关键字：</td><td><asp:TextBox ID="KeyWord" runat="server" Columns="60" /></td></tr>
<tr><td>描述：</td><td><asp:TextBox ID="Description" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
<tr><td>内容：</td><td><fb:HtmlEditor ID="ArticleContent" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ErrorMessage="*" Visible="False" /></td></tr>
</table>
<p><asp:Button ID="Save" runat="server" Text="添加文章" /></p>
</form>
</body>
</html>
