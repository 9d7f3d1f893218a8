<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.GoodsProviderKey" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>供货商</title>
<script type="text/javascript">function initPage(){document.getElementById('noEncrypt').style.display='';}</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="GoodsProvider.aspx">供货商列表</a> | <a href="GoodsProvider.aspx?op=1">添加供货商</a> | <a href="GoodsProvider.aspx?op=2">备份密钥</a> | <a href="GoodsProvider.aspx?op=3">更换密钥</a> | <a href="AdminDownLoadCarrier.aspx">下载配货单</a></p>
<p>供货商资料用本服务器的密钥加密保存。更换服务器或域名之前，请先下载密钥文件并妥善保存，之后可用它在“更换密钥”中把资料转为新密钥加密。</p>
<p id="noEncrypt" style="display:none">目前没有加密保存的供货商。</p>
<p><asp:TextBox ID="key" runat="server" Visible="False" /><asp:Button ID="save" runat="server" Text="下载密钥文件" /> <asp:Literal ID="result" runat="server" /></p>
</form>
</body>
</html>
