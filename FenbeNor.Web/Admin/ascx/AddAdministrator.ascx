<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.AddAdministrator" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>管理员</title>
<script type="text/javascript">
function CheckBox_Click(){for(var i=0;i<con.length;i++){if(con[i])con[i].checked=e.checked;}}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="Administrator.aspx">管理员列表</a> | <a href="Administrator.aspx?op=1">添加管理员</a></p>
<table cellpadding="4">
<tr><td>用户名：</td><td><asp:TextBox ID="name" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="*" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" /> <asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" ControlToValidate="password" ErrorMessage="*" /> （修改时不填则不改）</td></tr>
<tr><td>状态：</td><td><asp:RadioButton ID="state1" runat="server" GroupName="state" Text="正常" /> <asp:RadioButton ID="state2" runat="server" GroupName="state" Text="锁定" /></td></tr>
<tr><td valign="top">权限：</td><td><asp:CheckBox ID="allCheck" runat="server" Text="全选" /><asp:CheckBoxList ID="authority" runat="server" RepeatColumns="4" /></td></tr>
<tr><td></td><td><asp:Button ID="submit" runat="server" Text="添加" /></td></tr>
</table>
</form>
</body>
</html>
