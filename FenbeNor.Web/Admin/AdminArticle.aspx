<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminArticle" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>文章管理</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminArticle.aspx">文章列表</a> | <a href="AddArticle.aspx">添加文章</a> | <a href="AdminArticleClass.aspx">文章分类</a> | <a href="AddArticleClass.aspx">添加分类</a></p>
<p>分类：<asp:DropDownList ID="ArticleClass" runat="server"><asp:ListItem Value="0">全部文章</asp:ListItem></asp:DropDownList>
标题：<asp:TextBox ID="Title" runat="server" /> <asp:Button ID="Search" runat="server" Text="搜索" /></p>
<asp:DataGrid ID="ArticleList" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn DataField="Title" HeaderText="标题" />
<asp:ButtonColumn CommandName="IsTop" HeaderText="置顶" Text="置顶" />
<asp:BoundColumn DataField="BrowseTime" HeaderText="浏览次数" />
<asp:BoundColumn DataField="JoinDate" HeaderText="加入时间" />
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
