<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.AdministratorList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>管理员</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="Administrator.aspx">管理员列表</a> | <a href="Administrator.aspx?op=1">添加管理员</a></p>
<asp:DataGrid ID="adminList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="编号" />
<asp:BoundColumn DataField="UserName" HeaderText="用户名" />
<asp:BoundColumn DataField="IsSystemAdmin" HeaderText="类型" />
<asp:BoundColumn DataField="LoginTimes" HeaderText="登录次数" />
<asp:BoundColumn DataField="LastLoginTime" HeaderText="最后登录时间" />
<asp:BoundColumn DataField="LastLoginIP" HeaderText="最后登录IP" />
<asp:BoundColumn DataField="State" HeaderText="状态" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="edit" runat="server" Text="修改" /> <asp:LinkButton ID="del" runat="server" CommandName="del" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
