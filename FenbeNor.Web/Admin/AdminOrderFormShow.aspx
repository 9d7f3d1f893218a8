<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminOrderFormShow" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>订单详情</title>
</head>
<body>
<form id="Form1" runat="server">
<table cellpadding="3" width="100%">
<tr><th colspan="4" align="left">订单 <asp:Literal ID="OrderFormNum" runat="server" /></th></tr>
<tr><td>下单时间：</td><td><asp:Literal ID="JoinDate" runat="server" /></td><td>商品金额：</td><td><asp:Literal ID="GoodsMoney" runat="server" /></td></tr>
<tr><td>配送方式：</td><td><asp:Literal ID="SendMethodName" runat="server" /></td><td>运费：</td><td><asp:Literal ID="SendMethodMoney" runat="server" /></td></tr>
<tr><td>支付方式：</td><td><asp:Literal ID="PayMentName" runat="server" /></td><td>订单总额：</td><td><asp:Literal ID="OrderFormMoney" runat="server" /></td></tr>
<tr><th colspan="4" align="left">收货人</th></tr>
<tr><td>姓名：</td><td><asp:Literal ID="CName" runat="server" /></td><td>电话：</td><td><asp:Literal ID="CTelephone" runat="server" /></td></tr>
<tr><td>电子邮件：</td><td><asp:Literal ID="CEmail" runat="server" /></td><td>邮编：</td><td><asp:Literal ID="CZipCode" runat="server" /></td></tr>
<tr><td>地址：</td><td colspan="3"><asp:Literal ID="CAddress" runat="server" /></td></tr>
<tr><td>备注：</td><td colspan="3"><asp:Literal ID="Remark" runat="server" /> <asp:Literal ID="InvoiceInfo" runat="server" /></td></tr>
</table>
<table cellpadding="3" width="100%" border="1">
<tr><th>编号</th><th>商品名称</th><th>单位</th><th>数量</th><th>市场价</th><th>会员价</th><th>小计</th><th>供货商</th></tr>
<asp:Repeater ID="ListGoods" runat="server">
<ItemTemplate><tr><td><asp:Literal ID="GoodsNumber" runat="server" /></td><td><asp:Literal ID="GoodsName" runat="server" /></td><td><asp:Literal ID="GoodsUnit" runat="server" /></td><td><asp:Literal ID="GoodsCount" runat="server" /></td><td><asp:Literal ID="MarketPrice" runat="server" /></td><td><asp:Literal ID="MemberPrice" runat="server" /></td><td><asp:Literal ID="GoodsCountMoney" runat="server" /></td><td><asp:Literal ID="provider" runat="server" /></td></tr></ItemTemplate>
</asp:Repeater>
</table>
<p><a href="javascript:window.print()">打印</a></p>
</form>
</body>
</html>
