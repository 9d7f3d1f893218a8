<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.GoodsProviderKeyChange1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>供货商</title>
</head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<p><a href="GoodsProvider.aspx">供货商列表</a> | <a href="GoodsProvider.aspx?op=1">添加供货商</a> | <a href="GoodsProvider.aspx?op=2">备份密钥</a> | <a href="GoodsProvider.aspx?op=3">更换密钥</a> | <a href="AdminDownLoadCarrier.aspx">下载配货单</a></p>
<p>第一步：上传原来的密钥文件（CyvoriaEncryptKey.ecp）。</p>
<p><input type="file" id="encFile" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="encFile" ErrorMessage="请选择密钥文件" />
<asp:Button ID="submit" runat="server" Text="下一步" /></p>
<p><font color="red"><asp:Literal ID="result" runat="server" /></font></p>
</form>
</body>
</html>
