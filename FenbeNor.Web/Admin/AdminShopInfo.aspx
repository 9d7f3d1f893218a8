<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminShopInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>管理首页</title>
</head>
<body>
<form id="Form1" runat="server">
<p>欢迎您，<asp:Literal ID="UserName" runat="server" />！上次登录时间：<asp:Literal ID="LastLoginTime" runat="server" /></p>
<table width="100%" cellpadding="3">
<tr><th align="left">网店状态</th></tr>
<tr><td><asp:Literal ID="OrderCount" runat="server" /></td></tr>
<tr><td><asp:Literal ID="LeaveWordCount" runat="server" /></td></tr>
<tr><td><asp:Literal ID="CommentCount" runat="server" /></td></tr>
<tr><td><asp:Literal ID="GoodsAlertCount" runat="server" /></td></tr>
<tr><td><asp:Literal ID="SiteMessageCount" runat="server" /></td></tr>
<tr><td><asp:Literal ID="GoodsCount" runat="server" /></td></tr>
<tr><th align="left">空间占用</th></tr>
<tr><td>图片：<asp:Literal ID="ImgSpace" runat="server" />　数据：<asp:Literal ID="DataSpace" runat="server" />　合计：<asp:Literal ID="SumSpace" runat="server" />　<asp:LinkButton ID="reFileSize" runat="server" Text="重新统计" /></td></tr>
<tr><th align="left">快速查找</th></tr>
<tr><td>订单号：<asp:TextBox ID="OrderForm" runat="server" /> <asp:Button ID="OrderSearch" runat="server" Text="查找订单" />
　会员：<asp:TextBox ID="MemberInfo" runat="server" /> <asp:Button ID="MeberSearch" runat="server" Text="查找会员" /></td></tr>
<tr><th align="left">今日注册会员</th></tr>
</table>
<div id="ListMeber">
<table width="100%" cellpadding="3">
<tr><td>会员</td><td>注册时间</td></tr>
<asp:Repeater ID="MListInfo" runat="server">
<ItemTemplate><tr id="mj" runat="server"><td><a id="MemberName" runat="server"></a></td><td id="JoinDate" runat="server"></td></tr></ItemTemplate>
</asp:Repeater>
</table>
</div>
</form>
</body>
</html>
