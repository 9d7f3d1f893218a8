<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ArticleChildClass" %>
<table><tr>
<asp:Repeater ID="ArticleDataList" runat="server"><ItemTemplate><td>- <asp:HyperLink ID="ArticleClassTitle" runat="server" /> <asp:HyperLink ID="ArticleClassRss" runat="server" Text="RSS" /></td></ItemTemplate></asp:Repeater>
</tr></table>
