<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ShowGoodsExtends" %>
<asp:Repeater ID="ExtendList" runat="server">
<HeaderTemplate><table></HeaderTemplate>
<ItemTemplate><tr><td><asp:Literal ID="ExtendName" runat="server" />：</td><td><asp:Literal ID="ExtendValue" runat="server" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
