<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.ErrorMessage" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>没有权限</title>
</head>
<body>
<p align="center">对不起，您没有进行此项操作的权限！请与系统管理员联系。</p>
<p align="center"><a href="javascript:history.back()">返回</a></p>
</body>
</html>
