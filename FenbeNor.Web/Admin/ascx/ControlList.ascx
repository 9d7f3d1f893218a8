<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ControlList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>控件管理</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="ControlManage.aspx">控件列表</a> | <a href="ControlManage.aspx?op=1">添加控件</a></p>
<asp:DataGrid ID="controlList" runat="server" AutoGenerateColumns="False" AllowPaging="True" Width="100%">
<Columns>
<asp:BoundColumn DataField="Name" HeaderText="控件名称" />
<asp:BoundColumn DataField="Explan" HeaderText="说明" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="detail" runat="server" Text="属性与子控件" /> <asp:HyperLink ID="Edit" runat="server" Text="修改" /> <asp:LinkButton ID="delete" runat="server" Text="删除" Visible="False" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
