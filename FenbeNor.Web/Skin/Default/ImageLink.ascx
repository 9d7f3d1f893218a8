<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ImageLink" %>
<div>
<asp:Repeater ID="ImgLinkList" runat="server"><ItemTemplate><a id="ImageLinkUrl" runat="server"><img id="ImageLink" runat="server" alt="" /></a> </ItemTemplate></asp:Repeater>
</div>
