<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ControlAttributesList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>控件属性</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="ControlManage.aspx">控件列表</a> | <a href="ControlManage.aspx?op=1">添加控件</a></p>
<asp:DataGrid ID="attList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="Type" HeaderText="类型" />
<asp:BoundColumn DataField="Name" HeaderText="名称" />
<asp:BoundColumn DataField="Explan" HeaderText="说明" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
