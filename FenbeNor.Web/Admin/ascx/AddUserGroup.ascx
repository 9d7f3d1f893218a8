<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.AddUserGroup" %>
<%@ Register TagPrefix="uc" TagName="MemberHeader" Src="MemberHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员组</title>
<script type="text/javascript">
function Radio_Click(){var limit=!radio.checked;var ids=['<%= JifenLimit.ClientID %>','<%= goodsMoney.ClientID %>'];for(var i=0;i<ids.length;i++)document.getElementById(ids[i]).disabled=limit;}
function CheckBox_Click(){c.disabled=!checkbox.checked;}
function discountCheck(){var v=parseFloat(c.value);if(c.value!=""&&(isNaN(v)||v<=0||v>100)){alert("折扣应为 0 到 100 之间的数字！");c.focus();}}
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:MemberHeader runat="server" />
<table>
<tr><td>会员组名称：</td><td><asp:TextBox ID="txtGroupName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtGroupName" ErrorMessage="*" /></td></tr>
<tr><td>说明：</td><td><asp:TextBox ID="txtGroupDescrip" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
<asp:CheckBoxList ID="cblAuth" runat="server" Visible="False" />
<tr><td>商品折扣：</td><td><asp:CheckBox ID="isDiscount" runat="server" Text="打折" /> <asp:TextBox ID="txtDiscount" runat="server" Columns="5" />%
<asp:RegularExpressionValidator ID="rev1" runat="server" ControlToValidate="txtDiscount" ValidationExpression="\d+(\.\d+)?" ErrorMessage="请输入数字" /></td></tr>
<tr><td>购物金额上限：</td><td><asp:TextBox ID="money" runat="server" Columns="8" />元
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" ControlToValidate="money" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="rev2" runat="server" ControlToValidate="money" ValidationExpression="-?\d+" ErrorMessage="请输入整数" /></td></tr>
<tr><td>积分比例：</td><td>每消费 1 元得 <asp:TextBox ID="jifen" runat="server" Columns="5" /> 积分
<asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" ControlToValidate="jifen" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="rev3" runat="server" ControlToValidate="jifen" ValidationExpression="\d+" ErrorMessage="请输入整数" /></td></tr>
<tr><td>升级条件：</td><td><asp:RadioButton ID="jifenSet1" runat="server" GroupName="jifenSet" Text="积分达到" />
<asp:TextBox ID="JifenLimit" runat="server" Columns="6" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" ControlToValidate="JifenLimit" ErrorMessage="*" EnableClientScript="False" />
<asp:RegularExpressionValidator ID="rev4" runat="server" ControlToValidate="JifenLimit" ValidationExpression="\d+" ErrorMessage="请输入整数" />
或购物金额达到 <asp:TextBox ID="goodsMoney" runat="server" Columns="6" />元
<asp:RequiredFieldValidator ID="Requiredfieldvalidator5" runat="server" ControlToValidate="goodsMoney" ErrorMessage="*" EnableClientScript="False" />
<asp:RegularExpressionValidator ID="rev5" runat="server" ControlToValidate="goodsMoney" ValidationExpression="\d+" ErrorMessage="请输入整数" /><br />
<asp:RadioButton ID="jifenSet2" runat="server" GroupName="jifenSet" Text="不自动升级" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator6" runat="server" ControlToValidate="txtGroupDescrip" ErrorMessage="*" EnableClientScript="False" Enabled="False" /></td></tr>
</table>
<p><asp:Button ID="buttonOK" runat="server" Text="添加" /></p>
</form>
</body>
</html>
