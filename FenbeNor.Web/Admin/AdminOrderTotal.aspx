<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminOrderTotal" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>订单统计</title>
<script type="text/javascript">
function fill(id,from,to,all){var s=document.getElementById(id);s.options.add(new Option(all,'0'));for(var i=from;i<=to;i++)s.options.add(new Option(i,i));s.value=con[id];}
function go(){var q=[];var ids=['OrderFormYear','OrderFormMonth','OrderState','method'];for(var i=0;i<ids.length;i++)q.push(ids[i]+'='+document.getElementById(ids[i]).value);location='AdminOrderTotal.aspx?'+q.join('&');}
window.onload=function(){fill('OrderFormYear',2000,new Date().getFullYear(),'全部年份');fill('OrderFormMonth',1,12,'全年');document.getElementById('OrderState').value=con['OrderState'];document.getElementById('method').value=con['method'];};
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="BrowseStat.aspx">访问统计</a> | <a href="AdminOrderTotal.aspx">订单统计</a> | <a href="AdminGoodsTotal.aspx">商品统计</a> | <a href="AdminSaleCount.aspx">销售排行</a> | <a href="AdminUserTotal.aspx">会员统计</a></p>
<p><select id="OrderFormYear" onchange="go()"></select> <select id="OrderFormMonth" onchange="go()"></select>
<select id="OrderState" onchange="go()"><option value="0">所有订单</option><option value="1">未确认订单</option><option value="2">等待付款订单</option><option value="3">已发货订单</option><option value="4">取消订单</option></select>
<select id="method" onchange="go()"><option value="0">按订单数</option><option value="1">按金额</option></select></p>
<asp:Label ID="errorMessage" runat="server" Visible="False" ForeColor="Red" />
<asp:DataGrid ID="dataGrid" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn HeaderText="时间" />
<asp:TemplateColumn HeaderText="统计"><ItemTemplate><asp:Image ID="img" runat="server" ImageUrl="images/bar.gif" Height="12" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Literal ID="OrderFormCount" runat="server" Visible="False" /><asp:Literal ID="MonthMoney" runat="server" Visible="False" />
</form>
</body>
</html>
