<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.GoodsExtendView" %>
<%@ Register TagPrefix="uc" TagName="GoodsHeader" Src="GoodsHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>扩展属性</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:GoodsHeader runat="server" />
<p><a href="GoodsExtend.aspx?op=1">添加扩展属性</a></p>
<asp:DataGrid ID="ExtendList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="Name" HeaderText="属性名称" />
<asp:BoundColumn DataField="ValueMode" HeaderText="取值方式" />
<asp:BoundColumn DataField="Values" HeaderText="可选值" />
<asp:BoundColumn DataField="GoodsClassIDs" HeaderText="所属分类" />
<asp:TemplateColumn HeaderText="排序">
<ItemTemplate><asp:LinkButton ID="Up" runat="server" CommandName="Up" Text="上移" /> <asp:LinkButton ID="Down" runat="server" CommandName="Down" Text="下移" /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="edit" runat="server" Text="修改" /> <asp:HyperLink ID="delete" runat="server" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
