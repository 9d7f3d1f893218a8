<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.SaleGoods" %>
<h3>特价商品 <a href="<asp:Literal ID="MoreLinkUrl" runat="server" />">更多</a></h3>
<table><tr>
<asp:Repeater ID="ListSaleGoods" runat="server"><ItemTemplate><td valign="top"><asp:Panel ID="AGoods" runat="server" /></td></ItemTemplate></asp:Repeater>
</tr></table>
