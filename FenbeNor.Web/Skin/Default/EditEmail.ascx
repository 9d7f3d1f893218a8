<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.EditEmail" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="LeftMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserGradeInfo" Src="UserGradeInfo.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><asp:Literal ID="HeaderTitle" runat="server" /></title>
<meta name="keywords" content="<asp:Literal ID="HeaderKeyWords" runat="server" />" />
<meta name="description" content="<asp:Literal ID="HeaderDescription" runat="server" />" />
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<div>今天是：<asp:Literal ID="HeaderBulletinDate" runat="server" /></div>
<table width="100%">
<tr><td valign="top" width="180">
<uc:LeftMenu ID="LeftMenu" runat="server" />
<uc:UserGradeInfo ID="UserGradeInfo" runat="server" />
</td><td valign="top">
<h2>修改E-mail</h2>
<p>会员：<asp:Literal ID="CurrentUser" runat="server" /></p>
<asp:Panel ID="EditTable" runat="server">
<table>
<tr><td>原E-mail：</td><td><asp:TextBox ID="OldEmail" runat="server" />
<asp:RequiredFieldValidator ID="ROldEmail" runat="server" ControlToValidate="OldEmail" Display="Dynamic" ErrorMessage="请输入原E-mail" />
<asp:RegularExpressionValidator ID="ReOldEmail" runat="server" ControlToValidate="OldEmail" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="Password" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RPassword" runat="server" ControlToValidate="Password" Display="Dynamic" ErrorMessage="请输入密码" />
<asp:Literal ID="ErrorPassword" runat="server" /></td></tr>
<tr><td>新E-mail：</td><td><asp:TextBox ID="NewEmail" runat="server" />
<asp:RequiredFieldValidator ID="RNewEmail" runat="server" ControlToValidate="NewEmail" Display="Dynamic" ErrorMessage="请输入新E-mail" />
<asp:RegularExpressionValidator ID="ReNewEmail" runat="server" ControlToValidate="NewEmail" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" />
<asp:Literal ID="ExistEmail" runat="server" /></td></tr>
<tr><td>确认新E-mail：</td><td><asp:TextBox ID="NewEmailAgain" runat="server" />
<asp:RequiredFieldValidator ID="RNewEmailAgain" runat="server" ControlToValidate="NewEmailAgain" Display="Dynamic" ErrorMessage="请再输入一次新E-mail" />
<asp:RegularExpressionValidator ID="ReNewEmailAgain" runat="server" ControlToValidate="NewEmailAgain" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" />
<asp:CompareValidator ID="CpNewEmailAgain" runat="server" ControlToValidate="NewEmailAgain" ControlToCompare="NewEmail" Display="Dynamic" ErrorMessage="两次输入的E-mail不一致" /></td></tr>
</table>
<p><asp:Button ID="Save" runat="server" Text="修改E-mail" /></p>
</asp:Panel>
<asp:Panel ID="SucceessEdited" runat="server" Visible="false"><p>E-mail已修改，请用新E-mail<a href="Login.aspx">重新登录</a>。</p></asp:Panel>
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
