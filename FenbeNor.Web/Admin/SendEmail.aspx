<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.SendEmail" %>
<%@ Register TagPrefix="uc" TagName="MemberHeader" Src="ascx/MemberHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>邮件群发</title>
<script type="text/javascript" src="js/PopupCalendar.js"></script>
<script type="text/javascript">
function clickCB(o){if(!o.checked)document.getElementById('headerCB').checked=false;}
function headerCheckBoxCommand(o){for(var k in cbs){var c=document.getElementById(cbs[k]);if(c)c.checked=o.checked;}}
function checkBatch(b){for(var k in cbs){var c=document.getElementById(cbs[k]);if(c&&c.checked)return true;}alert('请先选择会员！');return false;}
function InputNum(){var k=window.event?event.keyCode:0;return k==0||k==8||k==9||k==37||k==39||k==46||(k>=48&&k<=57)||(k>=96&&k<=105);}
function checkbox_Click(){document.getElementById('condition').style.display=checkC.checked?'':'none';}
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:MemberHeader runat="server" />
<asp:Panel ID="pl" runat="server" />
<asp:DataGrid ID="userList" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn DataField="UserID" HeaderText="选择" />
<asp:BoundColumn DataField="Email" HeaderText="用户名" SortExpression="Email" />
<asp:BoundColumn DataField="GroupName" HeaderText="会员组" />
<asp:BoundColumn DataField="Jifen" HeaderText="积分" SortExpression="Jifen" />
<asp:BoundColumn DataField="JoinDate" HeaderText="注册时间" SortExpression="JoinDate" />
<asp:BoundColumn DataField="LoginCount" HeaderText="登录次数" SortExpression="LoginCount" />
<asp:BoundColumn DataField="UserID" HeaderText="编号" SortExpression="UserID" />
</Columns>
</asp:DataGrid>
<p>邮件模板：<asp:DropDownList ID="emailType" runat="server">
<asp:ListItem Value="会员注册">会员注册</asp:ListItem>
<asp:ListItem Value="找回会员密码">找回会员密码</asp:ListItem>
<asp:ListItem Value="用户订单生成">用户订单生成</asp:ListItem>
<asp:ListItem Value="留言回复">留言回复</asp:ListItem>
<asp:ListItem Value="店主收到款通知">店主收到款通知</asp:ListItem>
<asp:ListItem Value="店主发货通知">店主发货通知</asp:ListItem>
</asp:DropDownList> <a href="AdminEmail.aspx">编辑邮件模板</a></p>
<p><asp:CheckBox ID="addCondition" runat="server" Text="增加条件" /></p>
<div id="condition">
<p>注册时间从 <input type="text" id="startTime" runat="server" /> 到 <input type="text" id="endTime" runat="server" /></p>
<p>或积分从 <asp:TextBox ID="minPoints" runat="server" Columns="6" /> 到 <asp:TextBox ID="maxPoints" runat="server" Columns="6" /></p>
</div>
<p><asp:Button ID="submitAll" runat="server" Text="发送给本组全部会员" /> <asp:Button ID="submitSeleted" runat="server" Text="发送给所选会员" /></p>
</form>
</body>
</html>
