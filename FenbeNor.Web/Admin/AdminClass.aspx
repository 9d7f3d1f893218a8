<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminClass" %>
<%@ Register TagPrefix="uc" TagName="GoodsHeader" Src="ascx/GoodsHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>商品分类</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:GoodsHeader runat="server" />
<asp:DataGrid ID="ListClass" runat="server" AutoGenerateColumns="False" ShowFooter="True" Width="100%">
<Columns>
<asp:BoundColumn DataField="ClassID" Visible="False" />
<asp:BoundColumn DataField="Child" Visible="False" />
<asp:BoundColumn DataField="Depth" Visible="False" />
<asp:BoundColumn DataField="Orders" Visible="False" />
<asp:BoundColumn DataField="ParentID" Visible="False" />
<asp:BoundColumn DataField="ClassName" HeaderText="分类名称（子分类数）" />
<asp:BoundColumn DataField="Hidden" HeaderText="显示" />
<asp:ButtonColumn CommandName="Up" Text="上移" HeaderText="排序" />
<asp:ButtonColumn CommandName="Down" Text="下移" />
<asp:TemplateColumn HeaderText="修改">
<ItemTemplate><asp:HyperLink ID="Edit" runat="server" Text="修改" NavigateUrl='<%# DataBinder.Eval(Container.DataItem, "ClassID", "AddClass.aspx?id={0}") %>' /></ItemTemplate>
</asp:TemplateColumn>
<asp:ButtonColumn CommandName="Del" Text="删除" HeaderText="删除" />
</Columns>
</asp:DataGrid>
<p>删除分类时，只属于该分类的商品也一同删除。<a href="AddClass.aspx">添加分类</a></p>
</form>
</body>
</html>
