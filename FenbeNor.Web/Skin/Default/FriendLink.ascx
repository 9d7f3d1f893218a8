<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.FriendLink" %>
<h4>友情链接</h4>
<table><tr>
<asp:Repeater ID="TextLinkList" runat="server"><ItemTemplate><td><a id="TextLinkUrl" runat="server"></a></td></ItemTemplate></asp:Repeater>
</tr></table>
