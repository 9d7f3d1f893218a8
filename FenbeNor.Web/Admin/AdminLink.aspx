<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminLink" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>友情链接</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminLink.aspx">友情链接</a> | <a href="AddLink.aspx">添加链接</a></p>
<asp:DataGrid ID="dgLink" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn DataField="LinkID" HeaderText="编号" />
<asp:TemplateColumn HeaderText="网站名称"><ItemTemplate><asp:Label ID="linkName" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类型"><ItemTemplate><asp:Label ID="linkType" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="网址"><ItemTemplate><asp:Label ID="linkUrl" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="排序"><ItemTemplate><asp:LinkButton ID="Up" runat="server" CommandName="Up" Text="↑" /> <asp:LinkButton ID="Down" runat="server" CommandName="Down" Text="↓" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="Edit" runat="server" /> <asp:LinkButton ID="Del" runat="server" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
