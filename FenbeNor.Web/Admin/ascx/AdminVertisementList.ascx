<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.AdminVertisementList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>广告管理</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminVertisement.aspx">广告列表</a> | <a href="AdminVertisementEdit.aspx">添加广告</a></p>
<asp:DataGrid ID="AList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn HeaderText="显示方式" />
<asp:BoundColumn HeaderText="显示位置" />
<asp:BoundColumn HeaderText="开始时间" />
<asp:BoundColumn HeaderText="结束时间" />
<asp:ButtonColumn CommandName="IsShow" HeaderText="显示" Text="显示" />
<asp:BoundColumn DataField="ADTitle" HeaderText="标题" />
<asp:BoundColumn DataField="KeyFlag" HeaderText="引用标记" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="edit" runat="server" Text="修改" /> <asp:HyperLink ID="del" runat="server" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
