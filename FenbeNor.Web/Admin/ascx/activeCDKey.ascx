<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ActiveCDKey" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>授权激活</title>
<script type="text/javascript">
function dis(b){b.disabled=true;}
function checkKey(o,id){document.getElementById(id).disabled=(o.value.replace(/\s/g,'')=='');}
</script>
</head>
<body>
<form id="Form1" runat="server">
<table cellpadding="4">
<tr><th colspan="2" align="left">授权激活</th></tr>
<tr><td>网站域名：</td><td><asp:TextBox ID="domain" runat="server" Columns="40" /></td></tr>
<tr><td>授权码：</td><td><asp:TextBox ID="cdKey" runat="server" Columns="40" /> <asp:Button ID="save" runat="server" Text="激活" /></td></tr>
<tr><td></td><td><font color="red"><asp:Literal ID="result" runat="server" /></font></td></tr>
</table>
</form>
</body>
</html>
