<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.UserBoughtGoods" %>
<h4>购买此商品的顾客还买过</h4>
<ul>
<asp:Repeater ID="saledGoodsList" runat="server"><ItemTemplate><li><a id="Link" runat="server"></a></li></ItemTemplate></asp:Repeater>
</ul>
