<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.NewGoods" %>
<h3>最新商品 <a href="<asp:Literal ID="MoreLinkUrl" runat="server" />">更多</a></h3>
<table><tr>
<asp:Repeater ID="NewGoodsList" runat="server"><ItemTemplate><td valign="top"><asp:Panel ID="AGood" runat="server" /></td></ItemTemplate></asp:Repeater>
</tr></table>
