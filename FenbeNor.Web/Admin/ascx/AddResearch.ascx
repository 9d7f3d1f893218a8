<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.AddResearch" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>调查</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="Research.aspx">调查列表</a> | <a href="Research.aspx?op=1">添加调查</a> | <a href="ResearchItem.aspx">调查项</a> | <a href="ResearchItem.aspx?op=1">添加调查项</a></p>
<table>
<tr><td>调查名称：</td><td><asp:TextBox ID="txtResearchName" runat="server" Columns="50" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtResearchName" ErrorMessage="*" /></td></tr>
<tr><td>说明：</td><td><asp:TextBox ID="txtResearchDescrip" runat="server" TextMode="MultiLine" Rows="3" Columns="50" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" ControlToValidate="txtResearchDescrip" ErrorMessage="*" /></td></tr>
<tr><td>类型：</td><td><asp:RadioButton ID="danxuan" runat="server" GroupName="type" Text="单选" /> <asp:RadioButton ID="fuxuan" runat="server" GroupName="type" Text="复选" /></td></tr>
<tr><td>显示：</td><td><asp:CheckBox ID="isShow" runat="server" Text="在前台显示" /></td></tr>
</table>
<p><asp:Button ID="buttonOK" runat="server" Text="添加" /></p>
</form>
</body>
</html>
