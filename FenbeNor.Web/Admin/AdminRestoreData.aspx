<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminRestoreData" %>
<%@ Register TagPrefix="uc" TagName="DataHeader" Src="ascx/DataHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>恢复数据库</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:DataHeader runat="server" />
<asp:DataGrid ID="ListData" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="DataBaseName" HeaderText="备份名称" />
<asp:BoundColumn DataField="DataBaseSize" HeaderText="大小" />
<asp:BoundColumn DataField="DataBaseJoinDate" HeaderText="备份时间" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton ID="Restore" runat="server" CommandName="Restore" Text="恢复" /> <asp:LinkButton ID="Del" runat="server" CommandName="Del" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
