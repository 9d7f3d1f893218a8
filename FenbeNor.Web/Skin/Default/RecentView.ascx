<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.RecentView" %>
<h4>最近浏览</h4>
<ul>
<asp:Repeater ID="RecentViewGoods" runat="server"><ItemTemplate><li><a id="Link" runat="server"></a></li></ItemTemplate></asp:Repeater>
</ul>
