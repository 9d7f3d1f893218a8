<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.SortListLeft" %>
<h4><a id="ParentName" runat="server"></a> <a id="ClassRss" runat="server" visible="false">RSS</a></h4>
<asp:Repeater ID="GoodsClassList" runat="server"><ItemTemplate><div><a id="ClassName" runat="server"></a> <asp:HyperLink ID="ArticleClassRss" runat="server" Text="RSS" /><asp:Panel ID="ChildClass" runat="server" /></div></ItemTemplate></asp:Repeater>
