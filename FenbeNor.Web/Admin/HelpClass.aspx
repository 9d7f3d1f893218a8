<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.HelpClass" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="ascx/Header.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>帮助分类</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:Header runat="server" />
<asp:DataGrid ID="li" runat="server" AutoGenerateColumns="False" DataKeyField="ClassID" Width="100%">
<Columns>
<asp:BoundColumn DataField="ClassID" HeaderText="编号" ReadOnly="True" />
<asp:TemplateColumn HeaderText="分类名称">
<ItemTemplate><asp:Label ID="classname" runat="server" /></ItemTemplate>
<EditItemTemplate><asp:TextBox ID="classnametext" runat="server" /></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="修改" UpdateText="保存" CancelText="取消" HeaderText="修改" />
<asp:ButtonColumn CommandName="Up" HeaderText="上移" Text="↑" />
<asp:ButtonColumn CommandName="Down" HeaderText="下移" Text="↓" />
<asp:ButtonColumn CommandName="Del" HeaderText="删除" Text="删除" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
