<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.GoodsCommList" %>
<div><asp:Literal ID="ClassInfo" runat="server" /><asp:Literal ID="ClassName" runat="server" /></div>
<asp:Panel ID="CurrentGoods" runat="server">
<table width="100%">
<asp:Repeater ID="GoodsList" runat="server"><ItemTemplate>
<tr>
<td width="110"><a id="GoodLink" runat="server"><img id="GoodImg" runat="server" width="100" height="100" alt="" /></a></td>
<td valign="top"><a id="GoodName" runat="server"></a>
<div><asp:Literal ID="GoodsDescription" runat="server" /></div>
市场价：<asp:Literal ID="MarketPrice" runat="server" /> 会员价：<asp:Literal ID="MemberPrice" runat="server" />
<a id="Buy" runat="server">购买</a>
<a id="Favorite" runat="server" onclick="window.external.AddFavorite('$GoodsURL$','$GoodsName$');return false;">收藏</a></td>
</tr>
</ItemTemplate></asp:Repeater>
</table>
<asp:Repeater ID="GoodsRepeater" runat="server" Visible="false"><ItemTemplate><a id="GoodLink" runat="server"><img id="GoodImg" runat="server" alt="" /></a><a id="GoodName" runat="server"></a><asp:Literal ID="GoodsDescription" runat="server" /><asp:Literal ID="MarketPrice" runat="server" /><asp:Literal ID="MemberPrice" runat="server" /><a id="Buy" runat="server"></a><a id="Favorite" runat="server" onclick="window.external.AddFavorite('$GoodsURL$','$GoodsName$');return false;"></a></ItemTemplate></asp:Repeater>
<asp:DataList ID="GoodsDataList" runat="server" Visible="false"><ItemTemplate><asp:Panel ID="AGood" runat="server" /></ItemTemplate></asp:DataList>
<asp:Panel ID="Paging" runat="server" />
</asp:Panel>
<asp:Panel ID="InexistenceGoods" runat="server" Visible="false"><asp:Literal ID="NoGoods" runat="server" /></asp:Panel>
