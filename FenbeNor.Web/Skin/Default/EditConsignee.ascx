<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.EditConsignee" %>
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
<form id="form1" runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<div>今天是：<asp:Literal ID="HeaderBulletinDate" runat="server" /></div>
<table width="100%">
<tr><td valign="top" width="180">
<uc:LeftMenu ID="LeftMenu" runat="server" />
<uc:UserGradeInfo ID="UserGradeInfo" runat="server" />
</td><td valign="top">
<h2>收货地址</h2>
<p>会员：<asp:Literal ID="CurrentUser" runat="server" /></p>
<table>
<tr><td>收货人：</td><td><input type="text" id="Name" runat="server" />
<asp:RequiredFieldValidator ID="RName" runat="server" ControlToValidate="Name" Display="Dynamic" ErrorMessage="请填写收货人" /></td></tr>
<tr><td>地址：</td><td><input type="text" id="Address" runat="server" size="40" />
<asp:RequiredFieldValidator ID="RAddress" runat="server" ControlToValidate="Address" Display="Dynamic" ErrorMessage="请填写地址" /></td></tr>
<tr><td>邮编：</td><td><input type="text" id="ZipCode" runat="server" maxlength="6" />
<asp:RequiredFieldValidator ID="RZipCode" runat="server" ControlToValidate="ZipCode" Display="Dynamic" ErrorMessage="请填写邮编" />
<asp:RegularExpressionValidator ID="ReZipCode" runat="server" ControlToValidate="ZipCode" Display="Dynamic" ValidationExpression="\d{6}" ErrorMessage="邮编为6位数字" /></td></tr>
<tr><td>电话：</td><td><input type="text" id="Telephone" runat="server" /></td></tr>
<tr><td>E-mail：</td><td><input type="text" id="Email" runat="server" />
<asp:RequiredFieldValidator ID="REmail" runat="server" ControlToValidate="Email" Display="Dynamic" ErrorMessage="请填写E-mail" />
<asp:RegularExpressionValidator ID="ReEmail" runat="server" ControlToValidate="Email" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" /></td></tr>
</table>
<p><input type="button" id="Add" runat="server" value="添加" CausesValidation="false" onclick="if(typeof(Page_ClientValidate)=='function')if(!Page_ClientValidate())return false;" /> <input type="button" id="Submit1" runat="server" value="返回" onclick="window.location='MemberShip.aspx?c=2'" /></p>
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
