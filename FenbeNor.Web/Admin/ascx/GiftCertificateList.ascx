<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.GiftCertificateList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>礼券</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminGiftCertificate.aspx">礼券列表</a> | <a href="AdminGiftCertificate.aspx?op=1">添加礼券</a> | <a href="AdminGiftCertificate.aspx?op=2">发放礼券</a> | <a href="AdminSalesPromotion.aspx">优惠策略</a></p>
<asp:DataGrid ID="GCList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="GCID" HeaderText="编号" />
<asp:BoundColumn DataField="GCName" HeaderText="名称" />
<asp:BoundColumn DataField="GCNumber" HeaderText="礼券号" />
<asp:BoundColumn DataField="GCMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="MinConsumeMoney" HeaderText="最低消费" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="StartTime" HeaderText="开始时间" />
<asp:BoundColumn DataField="EndTime" HeaderText="结束时间" />
<asp:TemplateColumn HeaderText="状态" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="edit" runat="server" Text="修改" /> <asp:LinkButton ID="del" runat="server" CommandName="del" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
