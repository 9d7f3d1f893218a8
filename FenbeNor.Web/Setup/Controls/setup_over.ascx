<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Setup.Controls.setup_over" %>
<html>
<head><title>网店安装向导</title></head>
<body>
<h2>网店已经安装</h2>
<p>如需重新安装，请先将 Web.config 中的 Inited 设为 0。</p>
<p><a href="../Index.aspx">进入网店首页</a></p>
</body>
</html>
