<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="FenbeNor.Web.Admin.AddBulletin" %>
<%@ Register TagPrefix="uc" TagName="BulletinHeader" Src="ascx/BulletinHeader.ascx" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>添加公告</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:BulletinHeader runat="server" />
<table>
<tr><td>公告标题：</td><td><asp:TextBox ID="BulletinTitle" runat="server" Columns="60" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="BulletinTitle" ErrorMessage="*" /></td></tr>
<tr><td>公告内容：</td><td><fb:HtmlEditor ID="BulletinContent" runat="server" /></td></tr>
</table>
<p><asp:Button ID="Save" runat="server" Text="发布公告" /></p>
</form>
</body>
</html>
