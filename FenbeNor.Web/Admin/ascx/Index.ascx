<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.Index" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>网店管理</title>
</head>
<frameset rows="56,*">
<frame name="Top" src="TopMenu.aspx" scrolling="no" />
<frameset cols="170,*">
<frame name="left" src="LeftMenu.aspx" />
<frame name="main" src="AdminShopInfo.aspx" />
</frameset>
</frameset>
</html>
