<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.RegisterOk" %>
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
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<div>今天是：<asp:Literal ID="HeaderBulletinDate" runat="server" /></div>
<h2>恭喜您，注册成功！</h2>
<p>您已是本店会员，并已自动登录。</p>
<p><a href="MemberShip.aspx">进入会员中心</a> <a href="Index.aspx">继续购物</a></p>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
