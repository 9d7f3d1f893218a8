<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminData" %>
<%@ Register TagPrefix="uc" TagName="DataHeader" Src="ascx/DataHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>数据库管理</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:DataHeader runat="server" />
<h4>备份数据库</h4>
<p>备份名称：<asp:TextBox ID="BackUpUrl" runat="server" /> <asp:Button ID="BackUp" runat="server" Text="备份" /> <asp:Label ID="error" runat="server" ForeColor="Red" /></p>
<h4>压缩数据库</h4>
<p>当前数据库大小：<asp:Label ID="Data1" runat="server" /> <asp:Button ID="Reduce" runat="server" Text="压缩" /> <asp:Label ID="Success" runat="server" ForeColor="Red" /> <asp:Label ID="Data2" runat="server" /></p>
</form>
</body>
</html>
