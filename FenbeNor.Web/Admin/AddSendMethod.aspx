<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AddSendMethod" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>配送方式</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminSendMethod.aspx">配送方式</a> | <a href="AddSendMethod.aspx">添加配送方式</a></p>
<table cellpadding="4">
<tr><td>名称：</td><td><asp:TextBox ID="SendMethodName" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="SendMethodName" ErrorMessage="*" /></td></tr>
<tr><td>配送地区：</td><td><asp:TextBox ID="SendMethodArea" runat="server" Columns="40" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="SendMethodArea" ErrorMessage="*" /></td></tr>
<tr><td>计费方式：</td><td><asp:RadioButtonList ID="SendType" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">固定费用</asp:ListItem><asp:ListItem Value="1">按重量计算</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>费用：</td><td>
<asp:Panel ID="SendMoney1" runat="server">每单 <asp:TextBox ID="SendMethodMoney1" runat="server" Columns="6" /> 元</asp:Panel>
<asp:Panel ID="SendMoney2" runat="server" Visible="False">首重 <asp:TextBox ID="SendMethodWeight" runat="server" Columns="4" /> 千克 <asp:TextBox ID="SendMethodMoney2" runat="server" Columns="6" /> 元，
续重每 <asp:TextBox ID="SendMethodUnit" runat="server" Columns="4" /> 千克 <asp:TextBox ID="SendMethodPerUnit" runat="server" Columns="6" /> 元，
最高 <asp:TextBox ID="SendMethodMaxMoney" runat="server" Columns="6" /> 元</asp:Panel></td></tr>
<tr><td valign="top">运费减免：</td><td><asp:RadioButton ID="ReleaseType1" runat="server" GroupName="release" Text="不减免" Checked="True" /> <asp:RadioButton ID="ReleaseType2" runat="server" GroupName="release" Text="减免：" /><br />
订单满 <asp:TextBox ID="MinOrderMoney3" runat="server" Columns="6" /> 元免运费；<br />
订单满 <asp:TextBox ID="MinOrderMoney2" runat="server" Columns="6" /> 元且运费不超过 <asp:TextBox ID="MaxCharge" runat="server" Columns="6" /> 元时免运费；<br />
订单满 <asp:TextBox ID="MinOrderMoney1" runat="server" Columns="6" /> 元减免运费 <asp:TextBox ID="ReleaseCharge" runat="server" Columns="6" /> 元。</td></tr>
<tr><td></td><td><asp:Button ID="Save" runat="server" Text="添加" /></td></tr>
</table>
</form>
</body>
</html>
