<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Setup.Controls.setup3" %>
<html>
<head><title>网店安装向导 - 完成</title></head>
<body>
<h2>安装完成</h2>
<p><a href="../Index.aspx">进入网店首页</a> | <a href="../Admin/Index.aspx">进入管理后台</a></p>
</body>
</html>
