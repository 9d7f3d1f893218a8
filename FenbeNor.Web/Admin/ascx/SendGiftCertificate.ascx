<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.SendGiftCertificate" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>发放礼券</title>
<script type="text/javascript" src="js/PopupCalendar.js"></script>
<script type="text/javascript">
function InputNum(e){var k=(e||window.event).keyCode;return k<48||(k>=48&&k<=57)||(k>=96&&k<=105);}
function rowBoxes(){var a=[];for(var k in cbs){var c=document.getElementById(cbs[k]);if(c)a.push(c);}return a;}
function clickCB(o){var h=document.getElementById('headerCB');if(h&&!o.checked)h.checked=false;}
function headerCheckBoxCommand(o){var a=rowBoxes();for(var i=0;i<a.length;i++)a[i].checked=o.checked;}
function checkGC(){if(document.getElementById(gcList).value==''){alert('请先添加礼券！');return false;}return true;}
function checkBatch(b){var a=rowBoxes();for(var i=0;i<a.length;i++)if(a[i].checked)return checkGC();alert('请先选择会员！');return false;}
function checkbox_Click(){document.getElementById('condition').style.display=checkC.checked?'':'none';}
</script>
</head>
<body onload="checkbox_Click()">
<form id="Form1" runat="server">
<p><a href="AdminGiftCertificate.aspx">礼券列表</a> | <a href="AdminGiftCertificate.aspx?op=1">添加礼券</a> | <a href="AdminGiftCertificate.aspx?op=2">发放礼券</a> | <a href="AdminSalesPromotion.aspx">优惠策略</a></p>
<p>礼券：<asp:DropDownList ID="GCList" runat="server" /></p>
<asp:Panel ID="pl" runat="server" />
<p><asp:CheckBox ID="addCondition" runat="server" Text="按条件发放" /></p>
<p id="condition">注册时间在 <input type="text" id="startTime" runat="server" /> 至 <input type="text" id="endTime" runat="server" /> 之间，或积分在 <asp:TextBox ID="minPoints" runat="server" Columns="6" /> 至 <asp:TextBox ID="maxPoints" runat="server" Columns="6" /> 之间的会员</p>
<asp:DataGrid ID="userList" runat="server" AutoGenerateColumns="False" AllowSorting="True" AllowPaging="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn DataField="UserID" HeaderText="选择" />
<asp:BoundColumn DataField="Email" HeaderText="会员" SortExpression="Email" />
<asp:BoundColumn DataField="UserName" HeaderText="姓名" SortExpression="UserName" />
<asp:BoundColumn DataField="GroupName" HeaderText="会员组" SortExpression="GroupName" />
<asp:BoundColumn DataField="Jifen" HeaderText="积分" SortExpression="Jifen" />
<asp:BoundColumn DataField="JoinDate" HeaderText="注册时间" SortExpression="JoinDate" />
<asp:BoundColumn DataField="UserID" Visible="False" />
</Columns>
</asp:DataGrid>
<p><asp:Button ID="submitSeleted" runat="server" Text="发给选中的会员" /> <asp:Button ID="submitAll" runat="server" Text="发给全部会员" /></p>
</form>
</body>
</html>
