<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminSalesPromotion" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>优惠策略</title>
<script type="text/javascript" src="js/PopupCalendar.js"></script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="AdminSalesPromotion.aspx">优惠策略</a> | <a href="AdminSalesPromotion.aspx?op=1">添加优惠策略</a> | <a href="AdminGiftCertificate.aspx">礼券管理</a></p>
</form>
</body>
</html>
