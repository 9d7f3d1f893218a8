<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminSaleCount" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>销售排行</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="BrowseStat.aspx">访问统计</a> | <a href="AdminOrderTotal.aspx">订单统计</a> | <a href="AdminGoodsTotal.aspx">商品统计</a> | <a href="AdminSaleCount.aspx">销售排行</a> | <a href="AdminUserTotal.aspx">会员统计</a></p>
<asp:DataGrid ID="ListData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" PageSize="20" Width="100%">
<Columns>
<asp:HyperLinkColumn DataTextField="GoodsName" HeaderText="商品名称" SortExpression="GoodsName" Target="_blank" />
<asp:BoundColumn DataField="GoodsNumber" HeaderText="商品编号" SortExpression="GoodsNumber" />
<asp:BoundColumn DataField="MemberPrice" HeaderText="会员价" SortExpression="MemberPrice" DataFormatString="{0:F2}" />
<asp:BoundColumn DataField="ViewCount" HeaderText="浏览次数" SortExpression="ViewCount" />
<asp:BoundColumn DataField="BargainCount" HeaderText="销售数量" SortExpression="BargainCount" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
