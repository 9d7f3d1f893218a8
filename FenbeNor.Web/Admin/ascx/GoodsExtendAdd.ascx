<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.GoodsExtendAdd" %>
<%@ Register TagPrefix="uc" TagName="GoodsHeader" Src="GoodsHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>扩展属性</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:GoodsHeader runat="server" />
<table cellpadding="4">
<tr><td>属性名称：</td><td><asp:TextBox ID="name" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="*" /></td></tr>
<tr><td>取值方式：</td><td><asp:RadioButtonList ID="valueMode" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></td></tr>
<tr><td valign="top">可选值：</td><td><asp:TextBox ID="values" runat="server" TextMode="MultiLine" Rows="5" Columns="30" /><br />单选、多选时填写，每行一个</td></tr>
<tr><td>文本框：</td><td><asp:RadioButton ID="singleLine" runat="server" GroupName="line" Text="单行" /> <asp:RadioButton ID="multiLine" runat="server" GroupName="line" Text="多行" /></td></tr>
<tr><td>用于搜索：</td><td><asp:RadioButton ID="searchTrue" runat="server" GroupName="search" Text="是" /> <asp:RadioButton ID="searchFalse" runat="server" GroupName="search" Text="否" /></td></tr>
<tr><td></td><td><asp:CheckBox ID="isUserOperate" runat="server" Text="供用户购物时选择" /></td></tr>
<tr><td valign="top">所属分类：</td><td><asp:CheckBoxList ID="goodsClass" runat="server" RepeatColumns="4" /></td></tr>
<tr><td>说明：</td><td><asp:TextBox ID="explan" runat="server" Columns="40" /></td></tr>
<tr><td></td><td><asp:Button ID="submit" runat="server" Text="添加" /></td></tr>
</table>
</form>
</body>
</html>
