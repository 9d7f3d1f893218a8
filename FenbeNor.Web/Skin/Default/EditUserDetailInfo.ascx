<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.EditUserDetailInfo" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="LeftMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserGradeInfo" Src="UserGradeInfo.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员中心-个人资料</title>
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<table width="100%">
<tr><td valign="top" width="180">
<uc:LeftMenu ID="LeftMenu" runat="server" />
<uc:UserGradeInfo ID="UserGradeInfo" runat="server" />
</td><td valign="top">
<h2>个人资料</h2>
<p>会员：<asp:Literal ID="CurrentUser" runat="server" /></p>
<asp:Panel ID="EditTable" runat="server">
<table>
<tr><td>登录E-mail：</td><td><asp:Literal ID="email" runat="server" /></td></tr>
<tr><td>联系E-mail：</td><td><asp:TextBox ID="BEmail" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="BEmail" Display="Dynamic" ErrorMessage="请输入联系E-mail" />
<asp:RegularExpressionValidator ID="BCEmail" runat="server" ControlToValidate="BEmail" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" /></td></tr>
<tr><td>真实姓名：</td><td><asp:TextBox ID="realName" runat="server" /></td></tr>
<tr><td>证件：</td><td><asp:DropDownList ID="identity" runat="server"><asp:ListItem>身份证</asp:ListItem><asp:ListItem>护照</asp:ListItem><asp:ListItem>其它</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="identityCard" runat="server" /></td></tr>
<tr><td>性别：</td><td><asp:RadioButton ID="man" runat="server" GroupName="sex" Text="男" /><asp:RadioButton ID="women" runat="server" GroupName="sex" Text="女" /></td></tr>
<tr><td>生日：</td><td><asp:TextBox ID="year" runat="server" MaxLength="4" Columns="4" />年<asp:DropDownList ID="month" runat="server" />月<asp:DropDownList ID="day" runat="server" />日</td></tr>
<tr><td>地区：</td><td><asp:DropDownList ID="country" runat="server"><asp:ListItem>中国</asp:ListItem><asp:ListItem>其它</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="state" runat="server" /> <select id="city" runat="server" onchange="con.value=this.value"></select>
<input type="hidden" id="cityHidden" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:TextBox ID="address" runat="server" Columns="40" /></td></tr>
<tr><td>邮编：</td><td><asp:TextBox ID="zipCode" runat="server" MaxLength="6" /></td></tr>
<tr><td>手机：</td><td><asp:TextBox ID="mobile" runat="server" MaxLength="11" /></td></tr>
<tr><td>电话：</td><td><asp:TextBox ID="telphone1" runat="server" Columns="4" />-<asp:TextBox ID="telphone2" runat="server" Columns="8" />-<asp:TextBox ID="telphone3" runat="server" Columns="4" /></td></tr>
</table>
<p><asp:Button ID="submit" runat="server" Text="保存资料" /></p>
</asp:Panel>
<asp:Panel ID="SuccessEdit" runat="server" Visible="false"><p>个人资料已保存。</p></asp:Panel>
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
<script type="text/javascript">SelectCity();</script>
</body>
</html>
