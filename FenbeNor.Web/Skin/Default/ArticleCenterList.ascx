<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ArticleCenterList" %>
<asp:HyperLink ID="ArticleTitleRss" runat="server" Text="RSS" Visible="false" />
<table width="100%"><tr>
<asp:Repeater ID="ArticleDataList" runat="server"><ItemTemplate><td><asp:HyperLink ID="ArticleTitle" runat="server" /> <asp:Literal ID="JoinDate" runat="server" /></td></ItemTemplate></asp:Repeater>
</tr></table>
<asp:Literal ID="NoDataList" runat="server" />
<asp:Panel ID="PageInfo" runat="server" />
