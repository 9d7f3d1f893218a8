<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="FenbeNor.Web.Admin.EditTemplate" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>编辑模板</title>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminTemplate.aspx">模板管理</a></p>
<p>模板：<asp:Literal ID="templateName" runat="server" /> &nbsp; 文件：<asp:DropDownList ID="files" runat="server" AutoPostBack="True" /></p>
<p><asp:TextBox ID="content" runat="server" TextMode="MultiLine" Rows="30" Columns="120" /></p>
<p><asp:Button ID="save" runat="server" Text="保存" /> <asp:Label ID="message" runat="server" ForeColor="Red" /></p>
</form>
</body>
</html>
