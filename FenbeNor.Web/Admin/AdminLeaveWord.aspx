<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminLeaveWord" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>留言管理</title>
</head>
<body>
<form id="Form1" runat="server">
<p>状态：<asp:DropDownList ID="State" runat="server">
<asp:ListItem Value="0">全部留言</asp:ListItem>
<asp:ListItem Value="1">已回复</asp:ListItem>
<asp:ListItem Value="2">未回复</asp:ListItem>
</asp:DropDownList>
关键字：<input type="text" id="Keywords" runat="server" /> <input type="submit" id="Search" runat="server" value="搜索" /></p>
<asp:DataGrid ID="li" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" Width="100%">
<Columns>
<asp:BoundColumn DataField="NickName" HeaderText="留言人" />
<asp:BoundColumn DataField="Email" HeaderText="电子邮件" />
<asp:BoundColumn DataField="LeaveDate" HeaderText="留言时间" />
<asp:TemplateColumn HeaderText="留言内容">
<ItemTemplate><asp:TextBox ID="Content" runat="server" TextMode="MultiLine" Rows="3" Columns="40" ReadOnly="True" /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="回复">
<ItemTemplate><asp:HyperLink ID="Reply" runat="server" /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除">
<ItemTemplate><asp:LinkButton ID="Del" runat="server" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
