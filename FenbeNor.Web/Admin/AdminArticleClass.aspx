<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminArticleClass" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>文章分类</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminArticle.aspx">文章列表</a> | <a href="AddArticle.aspx">添加文章</a> | <a href="AdminArticleClass.aspx">文章分类</a> | <a href="AddArticleClass.aspx">添加分类</a></p>
<asp:DataGrid ID="ListArticleClass" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="ClassName" HeaderText="分类名称" />
<asp:BoundColumn DataField="Amount" HeaderText="文章数" />
<asp:ButtonColumn CommandName="IsShow" HeaderText="显示" Text="显示" />
<asp:ButtonColumn CommandName="Up" HeaderText="上移" Text="↑" />
<asp:ButtonColumn CommandName="Down" HeaderText="下移" Text="↓" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="Edit" runat="server" Text="修改" /> <asp:LinkButton ID="Del" runat="server" CommandName="Del" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
