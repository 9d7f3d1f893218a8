<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ViewGroupMembers" %>
<%@ Register TagPrefix="uc" TagName="MemberHeader" Src="MemberHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员管理</title>
<script type="text/javascript">
function clickCB(o){if(!o.checked)document.getElementById('headerCB').checked=false;}
function headerCheckBoxCommand(o){for(var k in cbs){var c=document.getElementById(cbs[k]);if(c)c.checked=o.checked;}}
function checkBatch(b){for(var k in cbs){var c=document.getElementById(cbs[k]);if(c&&c.checked)return true;}alert('请先选择会员！');return false;}
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:MemberHeader runat="server" />
<table id="tbl" runat="server"><tr><td></td></tr></table>
<p>会员组：<asp:DropDownList ID="ddl" runat="server" AutoPostBack="True" />
搜索：<asp:TextBox ID="txtEmail" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="搜索" /></p>
<asp:DataGrid ID="li" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn DataField="UserID" HeaderText="编号" SortExpression="UserID" />
<asp:BoundColumn DataField="UserID" HeaderText="选择" />
<asp:HyperLinkColumn DataTextField="Email" DataNavigateUrlField="UserID" DataNavigateUrlFormatString="../UserInfo.aspx?state=1&UserID={0}" HeaderText="用户名" SortExpression="Email" />
<asp:BoundColumn DataField="GroupName" HeaderText="会员组" />
<asp:BoundColumn DataField="Jifen" HeaderText="积分" SortExpression="Jifen" />
<asp:BoundColumn DataField="JoinDate" HeaderText="注册时间" SortExpression="JoinDate" />
<asp:BoundColumn DataField="LoginCount" HeaderText="登录次数" SortExpression="LoginCount" />
<asp:HyperLinkColumn Text="登录日志" HeaderText="日志" />
<asp:ButtonColumn Text="删除" HeaderText="删除" />
</Columns>
</asp:DataGrid>
<p><asp:Button ID="sendMessage" runat="server" Text="给所选会员发短信" /></p>
</form>
</body>
</html>
