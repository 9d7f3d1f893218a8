<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.Asd" %>
<asp:HyperLink ID="CustomLink" runat="server"><asp:Image ID="CustomImage" runat="server" /><asp:Literal ID="CustomLiteral" runat="server" /></asp:HyperLink>
