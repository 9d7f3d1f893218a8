<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.OnlineReceive" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>在线支付结果</title>
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<h2>在线支付成功</h2>
<table>
<tr><td>订单号：</td><td><asp:Literal ID="OrderFormNum" runat="server" /></td></tr>
<tr><td>支付金额：</td><td><asp:Literal ID="OrderFormMoney" runat="server" /></td></tr>
<tr><td>支付日期：</td><td><asp:Literal ID="PayDate" runat="server" /></td></tr>
</table>
<p><a href="MemberShip.aspx?c=1">查看我的订单</a></p>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
