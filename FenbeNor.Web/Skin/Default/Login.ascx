<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.Login" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><asp:Literal ID="HeaderTitle" runat="server" /></title>
<meta name="keywords" content="<asp:Literal ID="HeaderKeyWords" runat="server" />" />
<meta name="description" content="<asp:Literal ID="HeaderDescription" runat="server" />" />
<script type="text/javascript">
// 在密码或验证码框中按回车即登录
function checkMemberLogin(box, submitID) {
    var e = window.event;
    if (e && e.keyCode == 13) {
        document.getElementById(submitID).click();
        return false;
    }
    return true;
}
</script>
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" IsShowLogin="false" />
<div>今天是：<asp:Literal ID="HeaderBulletinDate" runat="server" /></div>
<h2>会员登录</h2>
<table>
<tr><td>E-mail：</td><td><input type="text" id="EmailAddress" runat="server" />
<asp:RequiredFieldValidator ID="REmailAddress" runat="server" ControlToValidate="EmailAddress" Display="Dynamic" ErrorMessage="请输入E-mail" />
<asp:RegularExpressionValidator ID="ReEmailAddress" runat="server" ControlToValidate="EmailAddress" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" />
<asp:Literal ID="ErrorEmail" runat="server" /></td></tr>
<tr><td>密码：</td><td><input type="password" id="Password" runat="server" />
<asp:RequiredFieldValidator ID="RPassword" runat="server" ControlToValidate="Password" Display="Dynamic" ErrorMessage="请输入密码" />
<asp:Literal ID="ErrorPassword" runat="server" /></td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="ValidateCode" runat="server" MaxLength="4" Columns="6" /> <img src="ValiDateCode.aspx" alt="验证码" />
<asp:RequiredFieldValidator ID="RValidateCode" runat="server" ControlToValidate="ValidateCode" Display="Dynamic" ErrorMessage="请输入验证码" />
<asp:Literal ID="InValidateCode" runat="server" /></td></tr>
</table>
<p><input type="button" id="Submit" runat="server" value="登录" CausesValidation="false" onclick="if(typeof(Page_ClientValidate)=='function')if(!Page_ClientValidate())return false;" />
<a id="RegisterLink" runat="server">注册新会员</a> <a href="GetPassword.aspx">忘记密码？</a></p>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
