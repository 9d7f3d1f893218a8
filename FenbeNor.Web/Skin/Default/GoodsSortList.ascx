<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.GoodsSortList" %>
<h4>商品分类</h4>
<asp:Repeater ID="GoodsSortRepeater" runat="server"><ItemTemplate><div><a id="ClassName" runat="server"></a> <asp:HyperLink ID="Rss" runat="server" Text="RSS" /><asp:Panel ID="ChildClass" runat="server" /></div></ItemTemplate></asp:Repeater>
<asp:DataList ID="GoodsSortDataList" runat="server" Visible="false"><ItemTemplate><a id="ClassName" runat="server"></a> <asp:HyperLink ID="Rss" runat="server" Text="RSS" /><asp:Panel ID="ChildClass" runat="server" /></ItemTemplate></asp:DataList>
