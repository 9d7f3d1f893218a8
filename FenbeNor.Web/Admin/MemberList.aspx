<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.MemberList" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员列表</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="MemberList.aspx">会员列表</a> | <a href="AdminUser.aspx?groupID=-1">会员管理</a> | <a href="UserGroup.aspx">会员组</a> | <a href="SendEmail.aspx?groupID=-1">邮件群发</a></p>
<p>搜索会员：<input type="text" id="KeyWord" runat="server" />
<asp:RequiredFieldValidator ID="RKeyWord" runat="server" ControlToValidate="KeyWord" ErrorMessage="*" />
<input type="submit" id="Search" runat="server" value="搜索" /></p>
<asp:DataGrid ID="li" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn DataField="UserID" HeaderText="编号" />
<asp:HyperLinkColumn DataTextField="Email" DataNavigateUrlField="UserID" DataNavigateUrlFormatString="UserInfo.aspx?state=1&UserID={0}" HeaderText="用户名" />
<asp:BoundColumn DataField="BEmail" HeaderText="电子邮件" />
<asp:BoundColumn DataField="GroupName" HeaderText="会员组" />
<asp:BoundColumn DataField="Jifen" HeaderText="积分" />
<asp:BoundColumn DataField="JoinDate" HeaderText="注册时间" />
<asp:BoundColumn DataField="LoginCount" HeaderText="登录次数" />
<asp:HyperLinkColumn Text="登录日志" HeaderText="日志" />
<asp:ButtonColumn Text="删除" HeaderText="删除" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
