<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.UserLogInfo" %>
<%@ Register TagPrefix="uc" TagName="MemberHeader" Src="ascx/MemberHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员登录日志</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:MemberHeader runat="server" />
<asp:DataGrid ID="li" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn DataField="LogID" HeaderText="日志编号" />
<asp:BoundColumn DataField="UserID" HeaderText="会员编号" />
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="LoginIp" HeaderText="登录IP" />
<asp:BoundColumn DataField="LoginDate" HeaderText="登录时间" />
<asp:ButtonColumn Text="删除" HeaderText="删除" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
