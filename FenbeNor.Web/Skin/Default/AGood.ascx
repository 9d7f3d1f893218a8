<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.AGood" %>
<%@ Register TagPrefix="uc" TagName="ShowGoodsExtends" Src="ShowGoodsExtends.ascx" %>
<div>
<a id="GoodLink" runat="server"><img id="GoodImg" runat="server" width="100" height="100" alt="" /></a><br />
<a id="Name" runat="server"></a><br />
编号：<asp:Literal ID="GoodsNumber" runat="server" /><br />
市场价：<asp:Literal ID="Market" runat="server" /><br />
会员价：<asp:Literal ID="Member" runat="server" />
<asp:Panel ID="showMemberGroupPrice" runat="server" Visible="false">会员组价：<asp:Literal ID="memberGroupPrice" runat="server" /></asp:Panel>
<div><asp:Literal ID="GoodsIntro" runat="server" /></div>
<uc:ShowGoodsExtends ID="ShowGoodsExtends" runat="server" />
<a id="Detail" runat="server">详细</a>
<a id="GoodsBuy" runat="server">购买</a>
<a id="Buy" runat="server" visible="false">购买</a>
<asp:HyperLink ID="ShopCart" runat="server" Text="放入购物车" />
<a id="Favorite" runat="server" onclick="window.external.AddFavorite('$GoodsURL$','$GoodsName$');return false;">收藏</a>
</div>
