<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.CustomerServiceIMList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>在线客服</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminCustomerServiceIM.aspx">客服列表</a> | <a href="AdminCustomerServiceIM.aspx?op=1">添加客服</a></p>
<asp:DataGrid ID="IMList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="ID" HeaderText="编号" />
<asp:BoundColumn DataField="IMType" HeaderText="类型" />
<asp:BoundColumn DataField="IMNumber" HeaderText="号码" />
<asp:BoundColumn DataField="IMName" HeaderText="名称" />
<asp:BoundColumn DataField="ImageTip" HeaderText="提示文字" />
<asp:BoundColumn DataField="ShowMode" HeaderText="显示样式" />
<asp:ButtonColumn CommandName="Show" DataTextField="IsShow" HeaderText="开启" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="edit" runat="server" Text="修改" /> <asp:LinkButton ID="del" runat="server" CommandName="del" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
