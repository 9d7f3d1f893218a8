<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.OrderSuccess" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>订单已提交</title>
</head>
<body>
<form runat="server">
<div><a href="Index.aspx"><img id="Logo" runat="server" alt="首页" /></a> 第一步：购物车 &gt; 第二步：收货与付款 &gt; 第三步：确认订单 &gt; 第四步：完成</div>
<h2>您的订单已提交成功，谢谢惠顾！</h2>
<p>订单号：<asp:Literal ID="OrderFormNum" runat="server" /></p>
<p>应付金额：<asp:Literal ID="OrderMoney" runat="server" /></p>
<p><asp:Button ID="OnlinePay" runat="server" Text="立即在线支付" /></p>
<div id="ShowMessage" style="display:none"></div>
<p><a href="MemberShip.aspx?c=1">查看我的订单</a> <a href="Index.aspx">继续购物</a></p>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
