<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ViewResearch" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>调查管理</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="Research.aspx">调查列表</a> | <a href="Research.aspx?op=1">添加调查</a> | <a href="ResearchItem.aspx">调查项</a> | <a href="ResearchItem.aspx?op=1">添加调查项</a></p>
<asp:DataGrid ID="ListResearch" runat="server" AutoGenerateColumns="False" ShowFooter="True" Width="100%">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="编号" />
<asp:BoundColumn DataField="Name" HeaderText="调查名称" />
<asp:BoundColumn DataField="JoinDate" HeaderText="加入时间" />
<asp:ButtonColumn CommandName="IsShow" DataTextField="IsShow" HeaderText="显示" />
<asp:BoundColumn HeaderText="调查项数" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="ResearchItems" runat="server" Text="调查项" /> <asp:HyperLink ID="edit" runat="server" Text="修改" /> <asp:HyperLink ID="delete" runat="server" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
