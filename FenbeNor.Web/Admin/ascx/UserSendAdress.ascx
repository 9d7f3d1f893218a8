<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.UserSendAdress" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员送货地址</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a id="a1" runat="server">基本信息</a> | <a id="a2" runat="server">送货地址</a> | <a id="a3" runat="server">详细资料</a></p>
<asp:Label ID="lblMsg1" runat="server" Visible="False" />
<asp:Panel ID="pnl1" runat="server">
<asp:DataGrid ID="dg" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="CName" HeaderText="收货人" />
<asp:BoundColumn DataField="CAddress" HeaderText="地址" />
<asp:BoundColumn DataField="CZipCode" HeaderText="邮编" />
<asp:BoundColumn DataField="CTelephone" HeaderText="电话" />
<asp:BoundColumn DataField="CEmail" HeaderText="电子邮件" />
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
