<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ArticleClassList" %>
<h4>文章分类<asp:Literal ID="HeaderTitle" runat="server" /><asp:Literal ID="HeaderTitleRss" runat="server" /><asp:Literal ID="HeaderBulletinDate" runat="server" /></h4>
<asp:Repeater ID="ArticleDataList" runat="server"><ItemTemplate><div><asp:HyperLink ID="ArticleClassTitle" runat="server" /> <asp:HyperLink ID="ArticleClassRss" runat="server" Text="RSS" /><asp:Panel ID="ArticleChildClass" runat="server" /></div></ItemTemplate></asp:Repeater>
