<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.GoodsCenterListTitle" %>
<h2><asp:Literal ID="ListTitle" runat="server" /></h2>
