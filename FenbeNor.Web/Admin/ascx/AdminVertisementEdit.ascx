<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.AdminVertisementEdit" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>广告</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminVertisement.aspx">广告列表</a> | <a href="AdminVertisementEdit.aspx">添加广告</a></p>
<table>
<tr><td>类型：</td><td><asp:DropDownList ID="adType" runat="server"><asp:ListItem Value="0">图片</asp:ListItem><asp:ListItem Value="1">内容</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>名称：</td><td><asp:TextBox ID="name" runat="server" /></td></tr>
<tr><td>图片地址：</td><td><asp:TextBox ID="imgUrl" runat="server" /></td></tr>
<tr><td>链接地址：</td><td><asp:TextBox ID="linkUrl" runat="server" /></td></tr>
<tr><td>标题：</td><td><asp:TextBox ID="title" runat="server" /></td></tr>
<tr><td>显示：</td><td><asp:RadioButton ID="show" runat="server" GroupName="show" Text="显示" /> <asp:RadioButton ID="show1" runat="server" GroupName="show" Text="不显示" /></td></tr>
<tr><td>内容：</td><td><fb:HtmlEditor ID="HtmlEditor1" runat="server" /></td></tr>
</table>
<p><asp:Button ID="submit" runat="server" Text="保存" /></p>
</form>
</body>
</html>
