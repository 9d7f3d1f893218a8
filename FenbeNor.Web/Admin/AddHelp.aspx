<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="FenbeNor.Web.Admin.AddHelp" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="ascx/Header.ascx" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>添加帮助</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:Header runat="server" />
<table>
<tr><td>标题：</td><td><input type="text" id="Title" runat="server" size="60" />
<asp:RequiredFieldValidator ID="RTitle" runat="server" ControlToValidate="Title" ErrorMessage="*" /></td></tr>
<tr><td>分类：</td><td><asp:DropDownList ID="Type" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Type" ErrorMessage="请先添加分类" />
<input type="hidden" id="funcParam" runat="server" />
<asp:LinkButton ID="AddClass" runat="server" Text="添加分类" CausesValidation="False" OnClientClick="var n=prompt('请输入分类名称：','');if(!n)return false;document.getElementById('funcParam').value=n;" /></td></tr>
<tr><td>内容：</td><td><fb:HtmlEditor ID="Content" runat="server" /></td></tr>
</table>
<p><input type="submit" id="Add" runat="server" value="添加" /> <a id="GoBack" runat="server">返回</a></p>
</form>
</body>
</html>
