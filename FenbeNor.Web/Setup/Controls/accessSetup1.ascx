<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Setup.Controls.accessSetup1" %>
<html>
<head><title>网店安装向导 - 第一步</title></head>
<body>
<h2>网店安装向导</h2>
<p>欢迎使用网店系统。本向导将为商城写入基本信息和管理员账号（Access 数据库）。</p>
<p><a id="next" href="?step=2">下一步</a></p>
</body>
</html>
