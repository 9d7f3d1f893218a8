<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.UserDetailInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员详细资料</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a id="a1" runat="server">基本信息</a> | <a id="a2" runat="server">送货地址</a> | <a id="a3" runat="server">详细资料</a></p>
<asp:Panel ID="pnlMsg" runat="server">该会员还没有填写详细资料！</asp:Panel>
<asp:Panel ID="pnlUserMsg" runat="server">
<table>
<tr><td>电子邮件：</td><td><asp:Label ID="lblEmail" runat="server" /></td></tr>
<tr><td>真实姓名：</td><td><asp:Label ID="lblRealname" runat="server" /></td></tr>
<tr><td>身份证：</td><td><asp:Label ID="lblIdentityCard" runat="server" /></td></tr>
<tr><td>性别：</td><td><asp:Label ID="lblSex" runat="server" /></td></tr>
<tr><td>生日：</td><td><asp:Label ID="lblBirthday" runat="server" /></td></tr>
<tr><td>国家：</td><td><asp:Label ID="lblCountry" runat="server" /></td></tr>
<tr><td>省份：</td><td><asp:Label ID="lblState" runat="server" /></td></tr>
<tr><td>城市：</td><td><asp:Label ID="lblCity" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:Label ID="lblAddress" runat="server" /></td></tr>
<tr><td>邮编：</td><td><asp:Label ID="lblZipCode" runat="server" /></td></tr>
<tr><td>手机：</td><td><asp:Label ID="lblMobile" runat="server" /></td></tr>
<tr><td>电话：</td><td><asp:Label ID="lblHomeTel" runat="server" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
