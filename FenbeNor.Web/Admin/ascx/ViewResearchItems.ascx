<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ViewResearchItemsList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>调查项</title>
<script type="text/javascript">var msg = ['还没有调查，请先添加调查！'];</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="Research.aspx">调查列表</a> | <a href="Research.aspx?op=1">添加调查</a> | <a href="ResearchItem.aspx">调查项</a> | <a href="ResearchItem.aspx?op=1">添加调查项</a></p>
<table id="tbl" runat="server"><tr><td>调查：<asp:DropDownList ID="ddl" runat="server" /></td></tr></table>
<asp:DataGrid ID="li" runat="server" AutoGenerateColumns="False" ShowFooter="True" Width="100%">
<Columns>
<asp:BoundColumn DataField="Content" HeaderText="调查项" />
<asp:BoundColumn DataField="IsShow" HeaderText="显示" />
<asp:TemplateColumn HeaderText="票数">
<ItemTemplate><asp:Image ID="img" runat="server" ImageUrl="../images/bar.gif" Height="12" /></ItemTemplate>
</asp:TemplateColumn>
<asp:ButtonColumn CommandName="Up" HeaderText="上移" Text="↑" />
<asp:ButtonColumn CommandName="Down" HeaderText="下移" Text="↓" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="edit" runat="server" Text="修改" /> <asp:HyperLink ID="delete" runat="server" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
