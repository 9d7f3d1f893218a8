<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminOrderForm" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>订单管理</title>
<script type="text/javascript" src="js/PopupCalendar.js"></script>
<script type="text/javascript">
function SetCurrentNavi(){var a=document.getElementById('navi'+currentVavi);if(a)a.style.fontWeight='bold';}
</script>
</head>
<body>
<form id="Form1" runat="server">
<script type="text/javascript">var oCalendarChs=new PopupCalendar('oCalendarChs');oCalendarChs.weekDaySting=new Array('日','一','二','三','四','五','六');oCalendarChs.monthSting=new Array('一月','二月','三月','四月','五月','六月','七月','八月','九月','十月','十一月','十二月');oCalendarChs.oBtnTodayTitle='今天';oCalendarChs.oBtnCancelTitle='取消';oCalendarChs.Init();</script>
<p><a id="navi6" href="AdminOrderForm.aspx">全部订单</a> | <a id="navi1" href="AdminOrderForm.aspx?state=1">未确认</a> | <a id="navi2" href="AdminOrderForm.aspx?state=2">等待付款</a> | <a id="navi3" href="AdminOrderForm.aspx?state=3">已付款</a> | <a id="navi4" href="AdminOrderForm.aspx?state=4">已发货</a> | <a id="navi5" href="AdminOrderForm.aspx?state=5">已取消</a>
 | <a href="AdminSendMethod.aspx">配送方式</a> | <a href="AdminPayMent.aspx">支付方式</a> | <a href="AdminOnlinePay.aspx">在线支付</a></p>
<p>订单号：<asp:TextBox ID="OrderFormNum" runat="server" /> 状态：<asp:DropDownList ID="OrderState" runat="server" />
下单时间：<asp:TextBox ID="JoinDate1" runat="server" Columns="10" /> 至 <asp:TextBox ID="JoinDate2" runat="server" Columns="10" />
<asp:Button ID="SearchOrder" runat="server" Text="搜索" /> 每页显示：<asp:DropDownList ID="countList" runat="server" /></p>
<asp:DataGrid ID="ListOrder" runat="server" AutoGenerateColumns="False" AllowPaging="True" Width="100%">
<Columns>
<asp:TemplateColumn>
<HeaderTemplate><asp:CheckBox ID="CheckAll" runat="server" /></HeaderTemplate>
<ItemTemplate><input type="checkbox" /></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="OrderFormID" Visible="False" ReadOnly="True" />
<asp:BoundColumn DataField="JoinDate" HeaderText="下单时间" ReadOnly="True" />
<asp:BoundColumn DataField="OrderFormNum" HeaderText="订单号" />
<asp:BoundColumn DataField="CName" HeaderText="收货人" />
<asp:BoundColumn DataField="CEmail" HeaderText="电子邮件" />
<asp:BoundColumn DataField="GoodsMoney" HeaderText="商品金额" />
<asp:BoundColumn DataField="State" Visible="False" />
<asp:EditCommandColumn EditText="修改状态" UpdateText="保存" CancelText="取消" HeaderText="订单状态" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="OrderLink" runat="server" Text="查看" /> <asp:LinkButton ID="OrderDel" runat="server" CommandName="Del" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="IsSuccess" Visible="False" ReadOnly="True" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
