<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ArticleList" %>
<h4><asp:HyperLink ID="ArticleClassName" runat="server" /> <asp:HyperLink ID="ArticleClassLink" runat="server" Text="更多" /></h4>
<ul>
<asp:Repeater ID="ArticleDataList" runat="server"><ItemTemplate><li><asp:HyperLink ID="ArticleTitle" runat="server" /> <asp:Literal ID="JoinDate" runat="server" /></li></ItemTemplate></asp:Repeater>
</ul>
