<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ControlEdit" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>控件</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="ControlManage.aspx">控件列表</a> | <a href="ControlManage.aspx?op=1">添加控件</a></p>
<table>
<tr><td>控件名称：</td><td><asp:TextBox ID="name" runat="server" Columns="40" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="*" /></td></tr>
<tr><td>页面命令：</td><td><asp:TextBox ID="pageCommand" runat="server" Columns="40" /></td></tr>
<tr><td>说明：</td><td><asp:TextBox ID="explan" runat="server" Columns="40" /></td></tr>
<tr><td>引用：</td><td><asp:TextBox ID="reference" runat="server" Columns="40" /></td></tr>
<tr><td>实例：</td><td><asp:TextBox ID="instance" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></td></tr>
<tr><td>备注：</td><td><asp:TextBox ID="backup" runat="server" Columns="40" /></td></tr>
</table>
<p><asp:Button ID="Save" runat="server" Text="添加控件" /></p>
</form>
</body>
</html>
