<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.AddResearchItem" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>调查项</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="Research.aspx">调查列表</a> | <a href="Research.aspx?op=1">添加调查</a> | <a href="ResearchItem.aspx">调查项</a> | <a href="ResearchItem.aspx?op=1">添加调查项</a></p>
<table>
<tr><td>所属调查：</td><td><asp:DropDownList ID="ddlResearch" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlResearch" ErrorMessage="*" /></td></tr>
<tr><td>调查项：</td><td><asp:TextBox ID="txtResearchItemDescrip" runat="server" Columns="50" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" ControlToValidate="txtResearchItemDescrip" ErrorMessage="*" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" ErrorMessage="*" Visible="False" /></td></tr>
<tr><td>选项：</td><td><asp:CheckBox ID="isShow" runat="server" Text="显示" Checked="True" /> <asp:CheckBox ID="isSelected" runat="server" Text="默认选中" /></td></tr>
</table>
<p><asp:Label ID="LblMessage" runat="server" /> <asp:Button ID="buttonOK" runat="server" Text="添加" /></p>
</form>
</body>
</html>
