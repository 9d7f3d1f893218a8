<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Setup.Controls.setup1" %>
<html>
<head><title>网店安装向导 - 第一步</title></head>
<body>
<h2>网店安装向导</h2>
<p>欢迎使用网店系统。本向导将在 SQL Server 数据库中建立数据表和存储过程，并写入管理员账号。</p>
<p><a id="next" href="?step=2">下一步</a></p>
</body>
</html>
