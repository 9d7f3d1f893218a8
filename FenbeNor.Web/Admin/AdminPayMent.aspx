<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminPayMent" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>支付方式</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminSendMethod.aspx">配送方式</a> | <a href="AdminPayMent.aspx">支付方式</a> | <a href="AdminOnlinePay.aspx">在线支付</a></p>
<asp:DataGrid ID="ListData" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="PayMentName" HeaderText="支付方式" />
<asp:BoundColumn DataField="PayMentDetail" HeaderText="说明" />
<asp:EditCommandColumn EditText="修改" UpdateText="保存" CancelText="取消" HeaderText="修改" />
<asp:ButtonColumn DataTextField="IsDefault" CommandName="IsDefault" HeaderText="默认" />
<asp:ButtonColumn DataTextField="IsDisabled" CommandName="IsDisabled" HeaderText="启用" />
<asp:TemplateColumn HeaderText="排序">
<ItemTemplate><asp:LinkButton ID="Up" runat="server" CommandName="Up" Text="上移" /> <asp:LinkButton ID="Down" runat="server" CommandName="Down" Text="下移" /></ItemTemplate>
</asp:TemplateColumn>
<asp:ButtonColumn CommandName="Del" Text="删除" HeaderText="删除" />
</Columns>
</asp:DataGrid>
<table cellpadding="4">
<tr><th colspan="2" align="left">添加支付方式</th></tr>
<tr><td>名称：</td><td><asp:TextBox ID="PayMentName" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="PayMentName" ErrorMessage="*" /></td></tr>
<tr><td valign="top">说明：</td><td><asp:TextBox ID="PayMentDetail" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="PayMentDetail" ErrorMessage="*" /></td></tr>
<tr><td></td><td><asp:Button ID="SavePayMent" runat="server" Text="添加" /></td></tr>
</table>
</form>
</body>
</html>
