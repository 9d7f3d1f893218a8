<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ArticleNavigation" %>
<div>位置：<a href="ArticleCenter.aspx">文章中心</a> <asp:Literal ID="ANavigation" runat="server" /></div>
<h2><asp:Literal ID="ClassName" runat="server" /></h2>
