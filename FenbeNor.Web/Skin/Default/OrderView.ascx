<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.OrderView" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><asp:Literal ID="HeaderTitle" runat="server" /></title>
<meta name="keywords" content="<asp:Literal ID="HeaderKeyWords" runat="server" />" />
<meta name="description" content="<asp:Literal ID="HeaderDescription" runat="server" />" />
</head>
<body>
<form runat="server">
<h2>订单 <asp:Literal ID="OrderFormNum" runat="server" /></h2>
<p>打印日期：<asp:Literal ID="HeaderBulletinDate" runat="server" /></p>
<table>
<tr><td>下单时间：</td><td><asp:Literal ID="JoinDate" runat="server" /></td></tr>
<tr><td>收货人：</td><td><asp:Literal ID="CName" runat="server" /></td></tr>
<tr><td>电话：</td><td><asp:Literal ID="CTelephone" runat="server" /></td></tr>
<tr><td>E-mail：</td><td><asp:Literal ID="CEmail" runat="server" /></td></tr>
<tr><td>邮编：</td><td><asp:Literal ID="CZipCode" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:Literal ID="CAddress" runat="server" /></td></tr>
<tr><td>配送方式：</td><td><asp:Literal ID="SendMethodName" runat="server" /></td></tr>
<tr><td>支付方式：</td><td><asp:Literal ID="PayMentName" runat="server" /></td></tr>
</table>
<asp:Repeater ID="ListGoods" runat="server">
<HeaderTemplate><table border="1" cellspacing="0" cellpadding="3">
<tr><th>编号</th><th>商品名称</th><th>单位</th><th>数量</th><th>市场价</th><th>会员价</th><th>金额</th></tr></HeaderTemplate>
<ItemTemplate><tr><td><asp:Literal ID="GoodsNumber" runat="server" /></td><td><asp:Literal ID="GoodsName" runat="server" /></td><td><asp:Literal ID="GoodsUnit" runat="server" /></td><td><asp:Literal ID="GoodsCount" runat="server" /></td><td><asp:Literal ID="MarketPrice" runat="server" /></td><td><asp:Literal ID="MemberPrice" runat="server" /></td><td><asp:Literal ID="GoodsCountMoney" runat="server" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<table>
<tr><td>商品金额：</td><td><asp:Literal ID="GoodsMoney" runat="server" /></td></tr>
<tr><td>运费：</td><td><asp:Literal ID="SendMethodMoney" runat="server" /></td></tr>
<tr><td>订单金额：</td><td><asp:Literal ID="OrderFormMoney" runat="server" /></td></tr>
</table>
<p><input type="button" value="打印" onclick="window.print()" /></p>
</form>
</body>
</html>
