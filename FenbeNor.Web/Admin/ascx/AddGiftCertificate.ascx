<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.AddGiftCertificate" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>礼券</title>
<script type="text/javascript" src="js/PopupCalendar.js"></script>
<script type="text/javascript">function InputNum(e){var k=(e||window.event).keyCode;return k<48||(k>=48&&k<=57)||(k>=96&&k<=105)||k==190||k==110;}</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminGiftCertificate.aspx">礼券列表</a> | <a href="AdminGiftCertificate.aspx?op=1">添加礼券</a> | <a href="AdminGiftCertificate.aspx?op=2">发放礼券</a> | <a href="AdminSalesPromotion.aspx">优惠策略</a></p>
<table cellpadding="4">
<tr><td>名称：</td><td><asp:TextBox ID="GCName" runat="server" /> <asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="GCName" ErrorMessage="*" /></td></tr>
<tr><td>礼券号：</td><td><asp:TextBox ID="GCNumber" runat="server" /></td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="IdentifyingCode" runat="server" /> <asp:RequiredFieldValidator ID="rfvIden" runat="server" ControlToValidate="IdentifyingCode" ErrorMessage="*" /></td></tr>
<tr><td>金额：</td><td><asp:TextBox ID="GCMoney" runat="server" Columns="8" /> 元 <asp:RequiredFieldValidator ID="rfvMoney" runat="server" ControlToValidate="GCMoney" ErrorMessage="*" /></td></tr>
<tr><td>最低消费：</td><td><asp:TextBox ID="MinConsumeMoney" runat="server" Columns="8" /> 元（消费满此金额才能使用，0 为不限） <asp:RequiredFieldValidator ID="rfvMinConsumeMoney" runat="server" ControlToValidate="MinConsumeMoney" ErrorMessage="*" /></td></tr>
<tr><td>开始时间：</td><td><input type="text" id="StartTime" runat="server" /></td></tr>
<tr><td>结束时间：</td><td><input type="text" id="EndTime" runat="server" /></td></tr>
<tr><td valign="top">说明：</td><td><asp:TextBox ID="GCExplain" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
<tr><td></td><td><asp:Button ID="Submit" runat="server" Text="添加" /></td></tr>
</table>
</form>
</body>
</html>
