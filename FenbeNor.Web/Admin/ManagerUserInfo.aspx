<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.ManagerUserInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员</title>
</head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="UserID" HeaderText="编号" />
<asp:BoundColumn DataField="Email" HeaderText="用户名" />
<asp:BoundColumn DataField="BEmail" HeaderText="电子邮件" />
<asp:BoundColumn DataField="GroupName" HeaderText="会员组" />
<asp:BoundColumn DataField="JoinDate" HeaderText="注册时间" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
