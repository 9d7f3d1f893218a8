<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.GoodsProviderEdit" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>供货商</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="GoodsProvider.aspx">供货商列表</a> | <a href="GoodsProvider.aspx?op=1">添加供货商</a> | <a href="GoodsProvider.aspx?op=2">备份密钥</a> | <a href="GoodsProvider.aspx?op=3">更换密钥</a> | <a href="AdminDownLoadCarrier.aspx">下载配货单</a></p>
<table cellpadding="4">
<tr><td>名称：</td><td><asp:TextBox ID="realName" runat="server" Columns="40" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="realName" ErrorMessage="*" /></td></tr>
<tr><td>电话：</td><td><asp:TextBox ID="tel" runat="server" /></td></tr>
<tr><td>地址：</td><td><asp:TextBox ID="address" runat="server" Columns="50" /></td></tr>
<tr><td>电子邮件：</td><td><asp:TextBox ID="email" runat="server" /> <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" /></td></tr>
<tr><td>QQ：</td><td><asp:TextBox ID="qq" runat="server" /> <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="qq" Type="Double" MinimumValue="10000" MaximumValue="99999999999" ErrorMessage="QQ号码不正确" /></td></tr>
<tr><td>MSN：</td><td><asp:TextBox ID="msn" runat="server" /> <asp:RegularExpressionValidator ID="Regularexpressionvalidator2" runat="server" ControlToValidate="msn" ValidationExpression="\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="MSN格式不正确" /></td></tr>
<tr><td>主页：</td><td><asp:TextBox ID="homePage" runat="server" Columns="50" /></td></tr>
<tr><td>备注：</td><td><asp:TextBox ID="backup" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
<tr><td></td><td><asp:CheckBox ID="isEncrypt" runat="server" Text="在数据库中加密保存此供货商的资料" /></td></tr>
<tr><td></td><td><asp:TextBox ID="key" runat="server" Visible="False" /><asp:CustomValidator ID="checkKey" runat="server" Visible="False" /><asp:Button ID="submit" runat="server" Text="保存" /></td></tr>
</table>
</form>
</body>
</html>
