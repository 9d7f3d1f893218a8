<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminSetting" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>首页设置</title>
<script type="text/javascript">
function SetCurrentNavi(n){var a=document.getElementById('navi'+n);if(a)a.style.fontWeight='bold';}
function InputNum(){var k=window.event?event.keyCode:0;return k==0||k==8||k==9||k==37||k==39||k==46||(k>=48&&k<=57)||(k>=96&&k<=105);}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminConfig.aspx">基本设置</a> | <a id="navi0" href="AdminSetting.aspx">首页设置</a> | <a id="navi1" href="AdminSetting.aspx?op=1">服务器设置</a> | <a href="AddServerClause.aspx">服务条款</a></p>
<asp:PlaceHolder ID="Setting" runat="server" />
</form>
</body>
</html>
