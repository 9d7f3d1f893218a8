<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.EmailTypeList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>邮件模板</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminEmail.aspx">邮件模板</a> | <a href="AdminEmail.aspx?op=2">邮件设置</a></p>
<asp:DataGrid ID="emailList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="编号" />
<asp:BoundColumn DataField="EmailType" HeaderText="邮件类型" />
<asp:BoundColumn DataField="IsSend" HeaderText="是否发送" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="edit" runat="server" Text="修改" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
