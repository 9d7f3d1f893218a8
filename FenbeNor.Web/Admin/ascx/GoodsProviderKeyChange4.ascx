<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.GoodsProviderKeyChange4" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>供货商</title>
</head>
<body>
<p><a href="GoodsProvider.aspx">供货商列表</a> | <a href="GoodsProvider.aspx?op=1">添加供货商</a> | <a href="GoodsProvider.aspx?op=2">备份密钥</a> | <a href="GoodsProvider.aspx?op=3">更换密钥</a> | <a href="AdminDownLoadCarrier.aspx">下载配货单</a></p>
<p>密钥更换完成，供货商资料已用新密钥加密保存。请到“备份密钥”下载新的密钥文件。</p>
</body>
</html>
