<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminGoodsTotal" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>商品统计</title>
<script type="text/javascript">
function fill(id,from,to,all){var s=document.getElementById(id);s.options.add(new Option(all,'0'));for(var i=from;i<=to;i++)s.options.add(new Option(i,i));s.value=con[id];}
function go(){var q=[];var ids=['GoodsYear','GoodsMonth','GoodsDay','countList','method'];for(var i=0;i<ids.length;i++)q.push(ids[i]+'='+document.getElementById(ids[i]).value);location='AdminGoodsTotal.aspx?'+q.join('&');}
window.onload=function(){fill('GoodsYear',2000,new Date().getFullYear(),'全部年份');fill('GoodsMonth',1,12,'全年');fill('GoodsDay',1,31,'全月');document.getElementById('countList').value=con['countList'];document.getElementById('method').value=con['method'];};
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="BrowseStat.aspx">访问统计</a> | <a href="AdminOrderTotal.aspx">订单统计</a> | <a href="AdminGoodsTotal.aspx">商品统计</a> | <a href="AdminSaleCount.aspx">销售排行</a> | <a href="AdminUserTotal.aspx">会员统计</a></p>
<p><select id="GoodsYear" onchange="go()"></select> <select id="GoodsMonth" onchange="go()"></select> <select id="GoodsDay" onchange="go()"></select>
前 <select id="countList" onchange="go()"><option value="10">10</option><option value="20">20</option><option value="50">50</option><option value="100">100</option></select> 名
<select id="method" onchange="go()"><option value="0">按数量</option><option value="1">按金额</option></select></p>
<asp:Label ID="errorMessage" runat="server" Visible="False" ForeColor="Red" />
<asp:DataGrid ID="dataGrid" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn HeaderText="商品" />
<asp:TemplateColumn HeaderText="统计"><ItemTemplate><asp:Image ID="img" runat="server" ImageUrl="images/bar.gif" Height="12" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
