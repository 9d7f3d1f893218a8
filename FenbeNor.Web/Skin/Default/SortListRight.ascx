<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.SortListRight" %>
<%@ Register TagPrefix="uc" TagName="SwitchControl" Src="SwitchControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SwitchGoodsListPage" Src="SwitchGoodsListPage.ascx" %>
<div>位置：<asp:Literal ID="ShopName" runat="server" /> &gt; <asp:Literal ID="ClassInfo" runat="server" /></div>
<h2><asp:Literal ID="ClassName" runat="server" /></h2>
<div><uc:SwitchControl ID="switchGoodsListStyle" runat="server" /> <uc:SwitchGoodsListPage ID="switchGoodsListPage" runat="server" />
<asp:LinkButton ID="RelationGoods" runat="server" Text="相关商品" CausesValidation="false" Visible="false" />
<asp:LinkButton ID="AllGoods" runat="server" Text="全部商品" CausesValidation="false" Visible="false" /></div>
<asp:Panel ID="CurrentGoods" runat="server">
<asp:PlaceHolder ID="GoodsListPlaceHolder" runat="server" />
<asp:Repeater ID="GoodsList" runat="server" Visible="false"><ItemTemplate><a id="GoodLink" runat="server"><img id="GoodImg" runat="server" alt="" /></a><a id="GoodName" runat="server"></a><asp:Literal ID="MarketPrice" runat="server" /><asp:Literal ID="MemberPrice" runat="server" /><a id="Buy" runat="server"></a><a id="Favorite" runat="server" onclick="window.external.AddFavorite('$GoodsURL$','$GoodsName$');return false;"></a></ItemTemplate></asp:Repeater>
<asp:DataList ID="GoodsDataList" runat="server" Visible="false"><ItemTemplate><asp:Panel ID="AGood" runat="server" /></ItemTemplate></asp:DataList>
<asp:Panel ID="Paging" runat="server" Visible="false" />
</asp:Panel>
<asp:Panel ID="InexistenceGoods" runat="server" Visible="false"><asp:Literal ID="NoGoods" runat="server" /></asp:Panel>
