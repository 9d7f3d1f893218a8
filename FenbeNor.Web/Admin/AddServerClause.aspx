<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="FenbeNor.Web.Admin.AddServerClause" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>服务条款</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminConfig.aspx">基本设置</a> | <a href="AdminSetting.aspx">首页设置</a> | <a href="AddServerClause.aspx">服务条款</a></p>
<p>会员注册时显示的服务条款：</p>
<fb:HtmlEditor ID="ServerClause" runat="server" />
<p><asp:Button ID="Save" runat="server" Text="保存" /></p>
</form>
</body>
</html>
