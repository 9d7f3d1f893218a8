<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.LeaveWord" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><asp:Literal ID="HeaderTitle" runat="server" /></title>
<meta name="keywords" content="<asp:Literal ID="HeaderKeyWords" runat="server" />" />
<meta name="description" content="<asp:Literal ID="HeaderDescription" runat="server" />" />
</head>
<body>
<form id="form1" runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<div>今天是：<asp:Literal ID="HeaderBulletinDate" runat="server" /></div>
<h2>留言板</h2>
<asp:Literal ID="PageSize" runat="server" Text="10" Visible="false" /><asp:Literal ID="PageNumber" runat="server" Text="5" Visible="false" />
<asp:Panel ID="LeaveWordContent" runat="server">
<asp:Repeater ID="LeaveWordList" runat="server"><ItemTemplate>
<div><asp:Literal ID="LeaveName" runat="server" /> <asp:Literal ID="LeaveDate" runat="server" /></div>
<div><asp:Literal ID="LeaveContent" runat="server" /></div>
<div><asp:Literal ID="ReplyName" runat="server" /><asp:Literal ID="ReplyContent" runat="server" /></div>
<hr /></ItemTemplate></asp:Repeater>
<asp:Panel ID="Paging" runat="server" />
</asp:Panel>
<asp:Panel ID="InexistenceLeaveWord" runat="server" Visible="false"><p><asp:Literal ID="NoLeaveWord" runat="server" /></p></asp:Panel>
<h3>发表留言</h3>
<table>
<tr><td>姓名：</td><td><asp:TextBox ID="Name" runat="server" />
<asp:RequiredFieldValidator ID="RName" runat="server" ControlToValidate="Name" Display="Dynamic" ErrorMessage="请填写姓名" /></td></tr>
<tr><td>E-mail：</td><td><asp:TextBox ID="Email" runat="server" />
<asp:RequiredFieldValidator ID="REmail" runat="server" ControlToValidate="Email" Display="Dynamic" ErrorMessage="请填写E-mail" />
<asp:RegularExpressionValidator ID="ReEmail" runat="server" ControlToValidate="Email" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" /></td></tr>
<tr><td>内容：</td><td><asp:TextBox ID="Content" runat="server" TextMode="MultiLine" Rows="6" Columns="50" />
<asp:RequiredFieldValidator ID="RContent" runat="server" ControlToValidate="Content" Display="Dynamic" ErrorMessage="请填写留言内容" /></td></tr>
</table>
<p><asp:Button ID="Submit" runat="server" Text="提交留言" /></p>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
