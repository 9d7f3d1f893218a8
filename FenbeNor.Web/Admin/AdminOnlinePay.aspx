<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminOnlinePay" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>在线支付</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminSendMethod.aspx">配送方式</a> | <a href="AdminPayMent.aspx">支付方式</a> | <a href="AdminOnlinePay.aspx">在线支付</a></p>
<asp:DataGrid ID="OnlinePayInfo" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="OnlinePayName" HeaderText="在线支付" />
<asp:BoundColumn DataField="OnlineAccount" HeaderText="帐户" />
<asp:BoundColumn DataField="Onlinekey" HeaderText="密钥" />
<asp:ButtonColumn CommandName="IsDefault" HeaderText="启用" />
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="OnlinePayID" DataNavigateUrlFormatString="AdminOnlinePay.aspx?id={0}" HeaderText="修改" />
</Columns>
</asp:DataGrid>
<asp:Panel ID="OnlinePayEdit" runat="server" Visible="False">
<table cellpadding="4">
<tr><th colspan="2" align="left"><asp:Label ID="OnlinePayName" runat="server" /></th></tr>
<tr><td>帐户：</td><td><asp:TextBox ID="OnlineAccount" runat="server" Columns="40" /></td></tr>
<tr><td>密钥：</td><td><asp:TextBox ID="OnlinePayKey" runat="server" Columns="40" /></td></tr>
<tr><td valign="top">说明：</td><td><asp:TextBox ID="OnlineIntro" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
<tr><td></td><td><asp:Button ID="Save" runat="server" Text="保存" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
