<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminNavigation" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>导航栏</title>
</head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="ListData" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="NID" HeaderText="编号" ReadOnly="True" />
<asp:BoundColumn DataField="NName" HeaderText="栏目名称" />
<asp:BoundColumn DataField="NUrl" HeaderText="链接地址" />
<asp:EditCommandColumn EditText="修改" UpdateText="保存" CancelText="取消" HeaderText="修改" />
<asp:ButtonColumn CommandName="Show" DataTextField="Hidden" HeaderText="显示" />
<asp:ButtonColumn CommandName="Up" HeaderText="上移" Text="↑" />
<asp:ButtonColumn CommandName="Down" HeaderText="下移" Text="↓" />
<asp:ButtonColumn CommandName="Del" HeaderText="删除" Text="删除" />
</Columns>
</asp:DataGrid>
<p>添加栏目：名称 <asp:TextBox ID="NName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="NName" ErrorMessage="*" />
链接地址 <asp:TextBox ID="Nurl" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Nurl" ErrorMessage="*" />
<asp:RadioButtonList ID="Hidden" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="1" Selected="True">显示</asp:ListItem>
<asp:ListItem Value="0">隐藏</asp:ListItem>
</asp:RadioButtonList>
<asp:Button ID="Save" runat="server" Text="添加" /></p>
</form>
</body>
</html>
