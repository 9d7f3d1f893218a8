<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.LeftRecommendGoods" %>
<h4>推荐商品 <asp:HyperLink ID="RecommendGoodsLink" runat="server" Text="RSS" /></h4>
<ul>
<asp:Repeater ID="GoodList" runat="server"><ItemTemplate><li><asp:HyperLink ID="GoodsImg" runat="server" /><a id="GoodName" runat="server"></a></li></ItemTemplate></asp:Repeater>
</ul>
<asp:Repeater ID="GoodsRepeater" runat="server" Visible="false"><ItemTemplate><asp:HyperLink ID="GoodsImg" runat="server" /><a id="GoodName" runat="server"></a></ItemTemplate></asp:Repeater>
<asp:DataList ID="GoodsDataList" runat="server" Visible="false"><ItemTemplate><asp:Panel ID="AGood" runat="server" /></ItemTemplate></asp:DataList>
