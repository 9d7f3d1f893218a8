<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.BrowseStat" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>访问统计</title>
<script type="text/javascript" src="js/PopupCalendar.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="BrowseStat.aspx">访问统计</a> | <a href="AdminOrderTotal.aspx">订单统计</a> | <a href="AdminGoodsTotal.aspx">商品统计</a> | <a href="AdminSaleCount.aspx">销售排行</a> | <a href="AdminUserTotal.aspx">会员统计</a></p>
<p>从 <input type="text" id="startTime" runat="server" /> 到 <input type="text" id="endTime" runat="server" /> <asp:Button ID="timeStat" runat="server" Text="按时间统计" /> <asp:Button ID="MonthStat" runat="server" Text="本月统计" /></p>
<asp:Panel ID="analysePart" runat="server">
<table>
<tr><td>今日浏览：</td><td><asp:Literal ID="todayPV" runat="server" Text="0" /></td></tr>
<tr><td>昨日浏览：</td><td><asp:Literal ID="yesterdayPV" runat="server" Text="0" /></td></tr>
<tr><td>最高日浏览：</td><td><asp:Literal ID="tiptopPV" runat="server" /></td></tr>
<tr><td>日平均浏览：</td><td><asp:Literal ID="averagePV" runat="server" /></td></tr>
<tr><td>总浏览量：</td><td><asp:Literal ID="sumPV" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="statShowPart" runat="server">
<p><asp:Literal ID="start" runat="server" /> 至 <asp:Literal ID="end" runat="server" /> 共浏览 <asp:Literal ID="totalPV" runat="server" /> 次</p>
<asp:DataGrid ID="statList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="BrowseTime" HeaderText="日期" />
<asp:BoundColumn DataField="PV" HeaderText="浏览量" />
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
