<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.GoodsCommList" %>
<div><asp:Literal ID="ClassInfo" runat="server" /><asp:Literal ID="ClassName" runat="server" /></div>
<asp:Panel ID="CurrentGoods" runat="server">
<asp:DataList ID="GoodsDataList" runat="server" RepeatColumns="4" RepeatDirection="Horizontal" ItemStyle-VerticalAlign="Top"><ItemTemplate><asp:Panel ID="AGood" runat="server" /></ItemTemplate></asp:DataList>
<asp:Repeater ID="GoodsList" runat="server" Visible="false"><ItemTemplate><a id="GoodLink" runat="server"><img id="GoodImg" runat="server" alt="" /></a><a id="GoodName" runat="server"></a><asp:Literal ID="GoodsDescription" runat="server" /><asp:Literal ID="MarketPrice" runat="server" /><asp:Literal ID="MemberPrice" runat="server" /><a id="Buy" runat="server"></a><a id="Favorite" runat="server" onclick="window.external.AddFavorite('$GoodsURL$','$GoodsName$');return false;"></a></ItemTemplate></asp:Repeater>
<asp:Repeater ID="GoodsRepeater" runat="server" Visible="false"><ItemTemplate><asp:Panel ID="AGood" runat="server" /></ItemTemplate></asp:Repeater>
<asp:Panel ID="Paging" runat="server" />
</asp:Panel>
<asp:Panel ID="InexistenceGoods" runat="server" Visible="false"><asp:Literal ID="NoGoods" runat="server" /></asp:Panel>
