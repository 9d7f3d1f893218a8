<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.HelpList" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="ascx/Header.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>帮助管理</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:Header runat="server" />
<p>标题：<input type="text" id="Keywords" runat="server" />
<asp:RequiredFieldValidator ID="RKeywords" runat="server" ControlToValidate="Keywords" ErrorMessage="*" />
<input type="submit" id="Search" runat="server" value="搜索" /></p>
<asp:DataGrid ID="li" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn DataField="HelpID" HeaderText="编号" />
<asp:HyperLinkColumn DataTextField="HelpTitle" HeaderText="标题" Target="_blank" />
<asp:BoundColumn DataField="JoinDate" HeaderText="加入时间" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="Edit" runat="server" /> <asp:LinkButton ID="Del" runat="server" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
