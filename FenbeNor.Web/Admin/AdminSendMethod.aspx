<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminSendMethod" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>配送方式</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminSendMethod.aspx">配送方式</a> | <a href="AddSendMethod.aspx">添加配送方式</a> | <a href="AdminPayMent.aspx">支付方式</a> | <a href="AdminOnlinePay.aspx">在线支付</a></p>
<asp:DataGrid ID="ListData" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="SendMethodName" HeaderText="配送方式" />
<asp:BoundColumn DataField="SendMethodArea" HeaderText="配送地区" />
<asp:BoundColumn DataField="SendMethodMoney" HeaderText="费用" DataFormatString="{0:0.00}" />
<asp:TemplateColumn HeaderText="默认">
<ItemTemplate><asp:LinkButton ID="IsDefault" runat="server" CommandName="IsDefault" Text='<%# DataBinder.Eval(Container.DataItem, "IsDefault") %>' /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="启用">
<ItemTemplate><asp:LinkButton ID="IsDisabled" runat="server" CommandName="IsDisabled" Text='<%# DataBinder.Eval(Container.DataItem, "IsDisabled") %>' /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="排序">
<ItemTemplate><asp:LinkButton ID="Up" runat="server" CommandName="Up" Text="上移" /> <asp:LinkButton ID="Down" runat="server" CommandName="Down" Text="下移" /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="Edit" runat="server" Text="修改" /> <asp:LinkButton ID="Del" runat="server" CommandName="Del" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
