<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.Register" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><asp:Literal ID="HeaderTitle" runat="server" Text="会员注册" /></title>
<meta name="keywords" content="<asp:Literal ID="HeaderKeyWords" runat="server" />" />
<meta name="description" content="<asp:Literal ID="HeaderDescription" runat="server" />" />
</head>
<body>
<form id="form1" runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<div>今天是：<asp:Literal ID="HeaderBulletinDate" runat="server" /></div>
<h2>会员注册</h2>
<table>
<tr><td>登录E-mail：</td><td><asp:TextBox ID="Email" runat="server" />
<asp:RequiredFieldValidator ID="REmail" runat="server" ControlToValidate="Email" Display="Dynamic" ErrorMessage="请输入登录E-mail" />
<asp:RegularExpressionValidator ID="ReEmail" runat="server" ControlToValidate="Email" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" />
<asp:Literal ID="ExitEmail" runat="server" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="Password" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RPassword" runat="server" ControlToValidate="Password" Display="Dynamic" ErrorMessage="请输入密码" /></td></tr>
<tr><td>确认密码：</td><td><asp:TextBox ID="PasswordAgain" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator ID="RPasswordAgain" runat="server" ControlToValidate="PasswordAgain" Display="Dynamic" ErrorMessage="请再输入一次密码" />
<asp:CompareValidator ID="CpPassword" runat="server" ControlToValidate="PasswordAgain" ControlToCompare="Password" Display="Dynamic" ErrorMessage="两次输入的密码不一致" /></td></tr>
<tr><td>联系E-mail：</td><td><asp:TextBox ID="BEmail" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="BEmail" Display="Dynamic" ErrorMessage="请输入联系E-mail" />
<asp:RegularExpressionValidator ID="BCEmail" runat="server" ControlToValidate="BEmail" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" /></td></tr>
<tr><td>验证码：</td><td><asp:TextBox ID="ValidateCode" runat="server" MaxLength="4" Columns="6" /> <img src="ValiDateCode.aspx" alt="验证码" />
<asp:RequiredFieldValidator ID="RValidateCode" runat="server" ControlToValidate="ValidateCode" Display="Dynamic" ErrorMessage="请输入验证码" />
<asp:Literal ID="InValidateCode" runat="server" /></td></tr>
<tr><td colspan="2"><asp:CheckBox ID="isAddInfo" runat="server" Text="填写详细资料" /></td></tr>
</table>
<table id="addInfo">
<tr><td>真实姓名：</td><td><asp:TextBox ID="realName" runat="server" />
<asp:RequiredFieldValidator ID="ReName" runat="server" ControlToValidate="realName" Display="Dynamic" Enabled="false" ErrorMessage="请输入真实姓名" /></td></tr>
<tr><td>证件：</td><td><asp:DropDownList ID="identity" runat="server"><asp:ListItem>身份证</asp:ListItem><asp:ListItem>护照</asp:ListItem><asp:ListItem>其它</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="identityCard" runat="server" /></td></tr>
<tr><td>性别：</td><td><asp:RadioButton ID="man" runat="server" GroupName="sex" Text="男" Checked="true" /><asp:RadioButton ID="women" runat="server" GroupName="sex" Text="女" /></td></tr>
<tr><td>生日：</td><td><asp:TextBox ID="year" runat="server" MaxLength="4" Columns="4" />年<asp:DropDownList ID="month" runat="server" />月<asp:DropDownList ID="day" runat="server" />日
<asp:RegularExpressionValidator ID="ReYear" runat="server" ControlToValidate="year" Display="Dynamic" ValidationExpression="(19|20)\d\d" ErrorMessage="年份不正确" />
<asp:RegularExpressionValidator ID="ReMonth" runat="server" ControlToValidate="month" Display="Dynamic" ValidationExpression="\d{1,2}" ErrorMessage="月份不正确" />
<asp:RegularExpressionValidator ID="ReDay" runat="server" ControlToValidate="day" Display="Dynamic" ValidationExpression="\d{1,2}" ErrorMessage="日期不正确" /></td></tr>
<tr><td>地区：</td><td><asp:DropDownList ID="country" runat="server"><asp:ListItem>中国</asp:ListItem><asp:ListItem>其它</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="state" runat="server" /> <select id="city" runat="server" onchange="con.value=this.value"></select>
<input type="hidden" id="cityHidden" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:TextBox ID="address" runat="server" Columns="40" /></td></tr>
<tr><td>邮编：</td><td><asp:TextBox ID="zipCode" runat="server" MaxLength="6" />
<asp:RegularExpressionValidator ID="ReZipCode" runat="server" ControlToValidate="zipCode" Display="Dynamic" ValidationExpression="\d{6}" ErrorMessage="邮编为6位数字" /></td></tr>
<tr><td>手机：</td><td><asp:TextBox ID="mobile" runat="server" MaxLength="11" />
<asp:RegularExpressionValidator ID="ReMobile" runat="server" ControlToValidate="mobile" Display="Dynamic" ValidationExpression="1\d{10}" ErrorMessage="手机号码不正确" /></td></tr>
<tr><td>电话：</td><td><asp:TextBox ID="telphone1" runat="server" Columns="4" />-<asp:TextBox ID="telphone2" runat="server" Columns="8" />-<asp:TextBox ID="telphone3" runat="server" Columns="4" /></td></tr>
</table>
<h3>会员注册协议</h3>
<asp:TextBox ID="ServerClause" runat="server" TextMode="MultiLine" style="display:none" />
<iframe id="ServerClauseShow" width="600" height="150"></iframe>
<p><input type="button" id="Submit" runat="server" value="同意协议并注册" CausesValidation="false" onclick="if(typeof(Page_ClientValidate)=='function')if(!Page_ClientValidate())return false;" /></p>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
<script type="text/javascript">CheckBox_Click();SelectCity();</script>
</body>
</html>
