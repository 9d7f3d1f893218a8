<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AddLink" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>添加友情链接</title>
<script type="text/javascript">
function switchType(){var r=document.getElementById(con['Type']+'_1');document.getElementById('logRow').style.display=(r&&r.checked)?'':'none';}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminLink.aspx">友情链接</a> | <a href="AddLink.aspx">添加链接</a></p>
<table id="Table" runat="server">
<tr><td>网站名称：</td><td><asp:TextBox ID="Name" runat="server" Columns="40" />
<asp:RequiredFieldValidator ID="RName" runat="server" ControlToValidate="Name" ErrorMessage="*" /></td></tr>
<tr><td>网址：</td><td><asp:TextBox ID="Url" runat="server" Columns="40" Text="http://" />
<asp:RequiredFieldValidator ID="RUrl" runat="server" ControlToValidate="Url" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="ReUrl" runat="server" ControlToValidate="Url" ValidationExpression="https?://.+" ErrorMessage="网址应以 http:// 开头" /></td></tr>
<tr><td>类型：</td><td><asp:RadioButtonList ID="Type" runat="server" RepeatDirection="Horizontal" onclick="switchType()">
<asp:ListItem Value="0" Selected="True">文字链接</asp:ListItem>
<asp:ListItem Value="1">图片链接</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr id="logRow"><td>图片地址：</td><td><asp:TextBox ID="Log" runat="server" Columns="40" /></td></tr>
</table>
<p><asp:Button ID="Submit1" runat="server" Text="添加" /></p>
</form>
</body>
</html>
