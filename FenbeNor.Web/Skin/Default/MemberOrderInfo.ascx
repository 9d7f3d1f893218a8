<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.MemberOrderInfo" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="LeftMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserGradeInfo" Src="UserGradeInfo.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><asp:Literal ID="HeaderTitle" runat="server" /></title>
<meta name="keywords" content="<asp:Literal ID="HeaderKeyWords" runat="server" />" />
<meta name="description" content="<asp:Literal ID="HeaderDescription" runat="server" />" />
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<div>今天是：<asp:Literal ID="HeaderBulletinDate" runat="server" /></div>
<table width="100%">
<tr><td valign="top" width="180">
<uc:LeftMenu ID="LeftMenu" runat="server" />
<uc:UserGradeInfo ID="UserGradeInfo" runat="server" />
</td><td valign="top">
<h2>订单详细信息</h2>
<p>会员：<asp:Literal ID="CurrentUser" runat="server" /> 订单：<asp:Literal ID="Order" runat="server" /></p>
<asp:Panel ID="CurrentOrder" runat="server">
<table>
<tr><td>订单号：</td><td><asp:Literal ID="orderNumber" runat="server" /></td><td>订单状态：</td><td><asp:Literal ID="orderState" runat="server" /></td></tr>
<tr><td>商品金额：</td><td><asp:Literal ID="goodsMoney" runat="server" /></td><td>运费：</td><td><asp:Literal ID="sendMoney" runat="server" /></td></tr>
<tr><td>订单金额：</td><td colspan="3"><asp:Literal ID="orderMoney" runat="server" /></td></tr>
<tr><td>下单时间：</td><td><asp:Literal ID="orderDate" runat="server" /></td><td>配送方式：</td><td><asp:Literal ID="sendMethod" runat="server" /></td></tr>
<tr><td>支付方式：</td><td><asp:Literal ID="payMethod" runat="server" /></td><td>付款状态：</td><td><asp:Literal ID="payState" runat="server" /></td></tr>
<tr><td>备注：</td><td colspan="3"><asp:Literal ID="remark" runat="server" /></td></tr>
</table>
<asp:Panel ID="isOnlinePay" runat="server"><asp:Button ID="OnlinePay" runat="server" Text="在线支付" CausesValidation="false" /></asp:Panel>
<h3>收货人信息</h3>
<table>
<tr><td>收货人：</td><td><asp:Literal ID="cName" runat="server" /></td><td>电话：</td><td><asp:Literal ID="cTelphone" runat="server" /></td></tr>
<tr><td>E-mail：</td><td><asp:Literal ID="cEmail" runat="server" /></td><td>邮编：</td><td><asp:Literal ID="cZipCode" runat="server" /></td></tr>
<tr><td>地址：</td><td colspan="3"><asp:Literal ID="cAddress" runat="server" /></td></tr>
</table>
<h3>商品清单</h3>
<asp:Repeater ID="ListGoods" runat="server">
<HeaderTemplate><table border="1" cellspacing="0" cellpadding="3">
<tr><th>编号</th><th>商品名称</th><th>单位</th><th>数量</th><th>市场价</th><th>会员价</th><th>金额</th></tr></HeaderTemplate>
<ItemTemplate><tr><td><asp:Literal ID="GoodsNumber" runat="server" /></td><td><asp:Literal ID="GoodsName" runat="server" /></td><td><asp:Literal ID="GoodsUnit" runat="server" /></td><td><asp:Literal ID="GoodsCount" runat="server" /></td><td><asp:Literal ID="MarketPrice" runat="server" /></td><td><asp:Literal ID="MemberPrice" runat="server" /></td><td><asp:Literal ID="GoodsCountMoney" runat="server" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<p><asp:Button ID="PrintOrder" runat="server" Text="打印订单" CausesValidation="false" /> <a href="MemberShip.aspx?c=1">返回订单列表</a></p>
</asp:Panel>
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
