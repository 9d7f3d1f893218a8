<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminBulletin" %>
<%@ Register TagPrefix="uc" TagName="BulletinHeader" Src="ascx/BulletinHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>公告管理</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:BulletinHeader runat="server" />
<asp:DataGrid ID="dgBulletin" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn DataField="BulletinID" HeaderText="编号" />
<asp:HyperLinkColumn DataTextField="BulletinTitle" HeaderText="标题" />
<asp:BoundColumn DataField="JoinDate" HeaderText="发布时间" />
<asp:TemplateColumn HeaderText="排序"><ItemTemplate><asp:LinkButton ID="Up" runat="server" CommandName="Up" Text="↑" /> <asp:LinkButton ID="Down" runat="server" CommandName="Down" Text="↓" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="Edit" runat="server" Text="修改" /> <asp:LinkButton ID="Del" runat="server" CommandName="Del" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
