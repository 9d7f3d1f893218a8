<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.SiteMessageList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>站内短信</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminSiteMessage.aspx?state=1">收件箱</a> | <a href="AdminSiteMessage.aspx?state=2">发件箱</a> | <a href="AdminSiteMessage.aspx?op=1">发送短信</a></p>
<asp:Panel ID="panel" runat="server"><p><a href="AdminSiteMessage.aspx?state=1">全部</a> | <a href="AdminSiteMessage.aspx?state=1&amp;ms=1">未读</a> | <a href="AdminSiteMessage.aspx?state=1&amp;ms=2">未回复</a></p></asp:Panel>
<asp:DataGrid ID="ListData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn HeaderText="状态" />
<asp:HyperLinkColumn DataTextField="Subject" HeaderText="主题" />
<asp:BoundColumn HeaderText="发件人" />
<asp:BoundColumn DataField="JoinTime" HeaderText="时间" />
<asp:TemplateColumn HeaderText="删除">
<ItemTemplate><asp:Button ID="Del" runat="server" Text="删除" CommandName="Del" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
