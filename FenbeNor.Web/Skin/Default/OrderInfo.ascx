<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.OrderInfo" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>确认订单</title>
</head>
<body>
<form runat="server">
<div><a href="Index.aspx"><img id="Logo" runat="server" alt="首页" /></a> 第一步：购物车 &gt; 第二步：收货与付款 &gt; 第三步：确认订单 &gt; 第四步：完成</div>
<p><input type="button" id="Save" runat="server" value="提交订单" /></p>
<h3>商品清单 <asp:HyperLink ID="EditGoods" runat="server" Text="修改" /></h3>
<asp:Repeater ID="GoodsList" runat="server">
<HeaderTemplate><table border="1" cellspacing="0" cellpadding="3">
<tr><th>商品名称</th><th>市场价</th><th>会员价</th><th>单位</th><th>数量</th><th>小计</th><th></th></tr></HeaderTemplate>
<ItemTemplate><tr><td><asp:Literal ID="GoodsName" runat="server" /></td>
<td><asp:Literal ID="MarketPrice" runat="server" /></td>
<td><asp:Literal ID="MemberPrice" runat="server" /></td>
<td><asp:Literal ID="GoodsUnit" runat="server" /></td>
<td><asp:Literal ID="GoodsCount" runat="server" /></td>
<td><asp:Literal ID="SubTotal" runat="server" /></td>
<td><asp:LinkButton ID="Del" runat="server" Visible="false" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:Repeater ID="L" runat="server" />
<table>
<tr><td>商品金额：</td><td><asp:Literal ID="GoodsTotalMoney" runat="server" /></td></tr>
<tr id="showDiscount" runat="server"><td>会员优惠：</td><td><asp:Literal ID="groupInfo" runat="server" /> 优惠后：<asp:Literal ID="DiscountGoodsTotalMoney" runat="server" /></td></tr>
<tr><td>运费：</td><td><asp:Literal ID="PayMentMoney" runat="server" /></td></tr>
<tr><td>订单总金额：</td><td><asp:Literal ID="SumMoney" runat="server" /></td></tr>
<tr><td>可得积分：</td><td><asp:Literal ID="GoodsTotalJifen" runat="server" /></td></tr>
</table>
<asp:Panel ID="ShowGC" runat="server">
<h3>使用礼品券</h3>
<asp:Repeater ID="GCList" runat="server">
<HeaderTemplate><table></HeaderTemplate>
<ItemTemplate><tr><td><asp:CheckBox ID="CheckGC" runat="server" /><asp:Literal ID="GCID" runat="server" /></td><td><asp:Literal ID="GCName" runat="server" /></td><td><asp:Literal ID="GCMoney" runat="server" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</asp:Panel>
<h3>收货人信息 <asp:HyperLink ID="EditAddress" runat="server" Text="修改" /></h3>
<table>
<tr><td>收货人：</td><td><asp:Literal ID="CName" runat="server" /></td></tr>
<tr><td>电话：</td><td><asp:Literal ID="CTelephone" runat="server" /></td></tr>
<tr><td>E-mail：</td><td><asp:Literal ID="CEmail" runat="server" /></td></tr>
<tr><td>邮编：</td><td><asp:Literal ID="CZipCode" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:Literal ID="CAddress" runat="server" /></td></tr>
</table>
<h3>配送方式 <asp:HyperLink ID="EditSendMethod" runat="server" Text="修改" /></h3>
<p><asp:Literal ID="SendMethodName" runat="server" /> 运费：<asp:Literal ID="SendMethodDetail" runat="server" /></p>
<h3>支付方式 <asp:HyperLink ID="EditPayMent" runat="server" Text="修改" /></h3>
<p><asp:Literal ID="PayMentName" runat="server" /></p>
<p><asp:Literal ID="PayMentDetail" runat="server" /></p>
<h3>发票 <asp:HyperLink ID="EditInvoice" runat="server" Text="修改" /></h3>
<p><asp:Literal ID="NeedInvoice" runat="server" Text="发票抬头：" /><asp:Literal ID="InvoiceTitle" runat="server" /></p>
<p><input type="button" id="Save1" runat="server" value="提交订单" /></p>
<div id="ShowMessage" style="display:none"></div>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
