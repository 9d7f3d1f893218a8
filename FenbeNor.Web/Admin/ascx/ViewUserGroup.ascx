<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ViewUserGroup" %>
<%@ Register TagPrefix="uc" TagName="MemberHeader" Src="MemberHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员组</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:MemberHeader runat="server" />
<asp:DataGrid ID="ListUserGroup" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="GroupID" HeaderText="编号" />
<asp:BoundColumn DataField="GroupName" HeaderText="会员组名称" />
<asp:BoundColumn DataField="GroupInfo" HeaderText="说明" />
<asp:BoundColumn HeaderText="会员数" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="membersList" runat="server" Text="会员" /> <asp:HyperLink ID="edit" runat="server" Text="修改" /> <asp:HyperLink ID="delete" runat="server" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><a href="UserGroup.aspx?op=1">添加会员组</a>（删除会员组后，组内会员移到“普通会员”组）</p>
</form>
</body>
</html>
