<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.CYVORIA_Goods" %>
<h4><asp:Literal ID="Explain" runat="server" Text="分类商品" /></h4>
<table><tr>
<asp:Repeater ID="GoodsListRepeater" runat="server"><ItemTemplate><td valign="top"><asp:Panel ID="AGoods" runat="server" /></td></ItemTemplate></asp:Repeater>
</tr></table>
<asp:DataList ID="GoodsListDataList" runat="server" Visible="false" EnableViewState="false"><ItemTemplate><asp:Panel ID="AGoods" runat="server" /></ItemTemplate></asp:DataList>
