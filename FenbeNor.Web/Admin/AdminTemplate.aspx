<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminTemplate" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>模板管理</title>
</head>
<body>
<form id="Form1" runat="server">
<p>网站模板放在 Skin 目录下，每个模板一个目录。</p>
<asp:DataGrid ID="li" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="TemplateID" HeaderText="编号" />
<asp:BoundColumn HeaderText="模板名称" />
<asp:BoundColumn HeaderText="目录" />
<asp:BoundColumn HeaderText="作者" />
<asp:TemplateColumn HeaderText="预览"><ItemTemplate><asp:Label ID="SmallPic" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="发布日期" />
<asp:TemplateColumn HeaderText="网站模板"><ItemTemplate><asp:LinkButton ID="IsCurrent" runat="server" CommandName="IsCurrent" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="启用"><ItemTemplate><asp:LinkButton ID="IsUsed" runat="server" CommandName="IsUsed" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="排序"><ItemTemplate><asp:LinkButton ID="Up" runat="server" CommandName="Up" Text="↑" /> <asp:LinkButton ID="Down" runat="server" CommandName="Down" Text="↓" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:HyperLink ID="Edit" runat="server" Text="编辑" /> <asp:LinkButton ID="Del" runat="server" CommandName="Del" CommandArgument='<%# DataBinder.Eval(Container.DataItem, "TemplateName") %>' Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
