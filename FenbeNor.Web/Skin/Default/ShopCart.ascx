<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ShopCart" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>购物车</title>
</head>
<body>
<form runat="server">
<div><a href="Index.aspx"><img id="Logo" runat="server" alt="首页" /></a> 第一步：购物车 &gt; 第二步：收货与付款 &gt; 第三步：确认订单 &gt; 第四步：完成</div>
<h2>我的购物车</h2>
<asp:Repeater ID="ShopList" runat="server">
<HeaderTemplate><table border="1" cellspacing="0" cellpadding="3">
<tr><th>商品名称</th><th>市场价</th><th>会员价</th><th>单位</th><th>数量</th><th>小计</th><th>删除</th></tr></HeaderTemplate>
<ItemTemplate><tr><td><asp:Literal ID="GoodsName" runat="server" /></td>
<td><asp:Literal ID="MarketPrice" runat="server" /></td>
<td><asp:Literal ID="MemberPrice" runat="server" /></td>
<td><asp:Literal ID="GoodsUnit" runat="server" /></td>
<td><asp:TextBox ID="GoodsCount" runat="server" Columns="3" /><asp:Label ID="GoodsCheck" runat="server" /></td>
<td><asp:Literal ID="SubTotal" runat="server" /></td>
<td><asp:ImageButton ID="Del" runat="server" ImageUrl="images/del.gif" AlternateText="删除" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<p>商品总金额：<asp:Literal ID="Sum" runat="server" /></p>
<asp:Panel ID="showPresent" runat="server">
<h3>促销赠品</h3>
<asp:Repeater ID="spGoodsList" runat="server">
<HeaderTemplate><table><tr></HeaderTemplate>
<ItemTemplate><td><asp:Panel ID="pGoods" runat="server" /></td></ItemTemplate>
<FooterTemplate></tr></table></FooterTemplate>
</asp:Repeater>
</asp:Panel>
<p><a href="Index.aspx">继续购物</a>
<asp:ImageButton ID="ClearShopCart" runat="server" ImageUrl="images/clearshopcart.gif" AlternateText="清空购物车" CausesValidation="false" />
<asp:ImageButton ID="AdjustShopCar" runat="server" ImageUrl="images/adjustshopcart.gif" AlternateText="修改数量" />
<asp:LinkButton ID="ShopCartStep" runat="server" Text="去结算" /></p>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
