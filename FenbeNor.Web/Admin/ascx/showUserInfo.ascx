<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ShowUserInfo" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员信息</title>
<script type="text/javascript">
function Radio_Click(){checkbox.disabled=!radio.checked;c.disabled=!radio.checked||!checkbox.checked;}
function CheckBox_Click(){c.disabled=!checkbox.checked;}
function discountCheck(){var v=parseFloat(c.value);if(c.value!=""&&(isNaN(v)||v<=0||v>100)){alert("折扣应为 0 到 100 之间的数字！");c.focus();}}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a id="a1" runat="server">基本信息</a> | <a id="a2" runat="server">送货地址</a> | <a id="a3" runat="server">详细资料</a></p>
<table>
<tr><td>用户名：</td><td><asp:Label ID="lblEail" runat="server" /> <a id="a4" runat="server">修改</a></td></tr>
<tr><td>电子邮件：</td><td><asp:Label ID="lblBEmail" runat="server" /></td></tr>
<tr><td>会员组：</td><td><asp:DropDownList ID="ddl" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" ControlToValidate="ddl" ErrorMessage="*" /></td></tr>
<tr><td>积分：</td><td><asp:Label ID="lblJifen" runat="server" /></td></tr>
<tr><td>注册时间：</td><td><asp:Label ID="lblJoinDate" runat="server" /></td></tr>
<tr><td>登录次数：</td><td><asp:Label ID="lblLoginNumber" runat="server" /></td></tr>
<tr><td>最后登录：</td><td><asp:Label ID="lblLastLoginDate" runat="server" /></td></tr>
<tr><td>会员权限：</td><td><asp:RadioButton ID="authSet1" runat="server" GroupName="authSet" Text="按会员组设置" />
<asp:RadioButton ID="authSet2" runat="server" GroupName="authSet" Text="特殊设置" /></td></tr>
<tr><td>商品折扣：</td><td><asp:CheckBox ID="isDiscount" runat="server" Text="打折" />
<asp:TextBox ID="txtDiscount" runat="server" Columns="5" />%
<asp:RegularExpressionValidator ID="rev1" runat="server" ControlToValidate="txtDiscount" ValidationExpression="\d+(\.\d+)?" ErrorMessage="请输入数字" /></td></tr>
</table>
<p><asp:Button ID="btnOK" runat="server" Text="保存" /> <asp:Button ID="btnDel" runat="server" Text="删除此会员" CausesValidation="False" /></p>
</form>
</body>
</html>
