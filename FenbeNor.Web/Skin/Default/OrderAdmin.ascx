<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.OrderAdmin" %>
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
<script type="text/javascript" src="Js/PopupCalendar.js"></script>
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
<h2>我的订单</h2>
<p>会员 <asp:Literal ID="CurrentUser" runat="server" /> 共有 <asp:Literal ID="TotalCount" runat="server" /> 个订单</p>
<asp:Panel ID="CurrentOrder" runat="server">
<p><a id="navi0" href="MemberShip.aspx?c=1&amp;os=0">全部</a> | <a id="navi1" href="MemberShip.aspx?c=1&amp;os=1">未确认</a> | <a id="navi2" href="MemberShip.aspx?c=1&amp;os=2">等待付款</a> | <a id="navi3" href="MemberShip.aspx?c=1&amp;os=3">已付款</a> | <a id="navi4" href="MemberShip.aspx?c=1&amp;os=4">已发货</a> | <a id="navi5" href="MemberShip.aspx?c=1&amp;os=5">已取消</a></p>
<p>订单号：<input type="text" id="orderID" /> 下单日期：<input type="text" id="start" size="10" onclick="oCalendarChs.show(this)" /> 至 <input type="text" id="end" size="10" onclick="oCalendarChs.show(this)" />
状态：<asp:DropDownList ID="OrderState" runat="server" /> <asp:Button ID="SearchOrder" runat="server" Text="查询" OnClientClick="searchOrder();return false;" /></p>
<asp:Panel ID="SearchOrderList" runat="server">
<asp:Repeater ID="OrderList" runat="server">
<HeaderTemplate><table border="1" cellspacing="0" cellpadding="3">
<tr><th>订单号</th><th>下单时间</th><th>收货人</th><th>配送方式</th><th>支付方式</th><th>商品金额</th><th>状态</th><th>操作</th></tr></HeaderTemplate>
<ItemTemplate><tr><td><a id="OrderFormNumber" runat="server"></a></td>
<td><asp:Literal ID="JoinDate" runat="server" /></td>
<td><asp:Literal ID="UserName" runat="server" /></td>
<td><asp:Literal ID="SendMethodName" runat="server" /></td>
<td><asp:Literal ID="PayMentName" runat="server" /></td>
<td><asp:Literal ID="GoodsMoney" runat="server" /></td>
<td><asp:Literal ID="State" runat="server" /></td>
<td><asp:HyperLink ID="OrderLink" runat="server" /> <asp:LinkButton ID="Cancel" runat="server" Text="取消订单" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:Panel ID="Paging" runat="server" />
</asp:Panel>
</asp:Panel>
<asp:Panel ID="InexistenceOrder" runat="server" Visible="false"><p><asp:Literal ID="NoOrder" runat="server" /></p></asp:Panel>
<asp:Literal ID="PageSize" runat="server" Text="10" Visible="false" /><asp:Literal ID="PageNumber" runat="server" Text="5" Visible="false" />
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
