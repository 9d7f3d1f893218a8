<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.SendSiteMessage" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>发送短信</title>
<script type="text/javascript">
function checkBox_click(){var all=document.getElementById(isSendAll).checked;document.getElementById(recipientName).disabled=all;document.getElementById(userGroupList).disabled=!all;}
function userGroupList_change(){document.getElementById(isSendAll).checked=true;checkBox_click();}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminSiteMessage.aspx?state=1">收件箱</a> | <a href="AdminSiteMessage.aspx?state=2">发件箱</a> | <a href="AdminSiteMessage.aspx?op=1">发送短信</a></p>
<table>
<tr><td>收件人：</td><td><asp:TextBox ID="RecipientName" runat="server" Columns="60" />（多个会员用“,”分开）<br />
<asp:CheckBox ID="isSendAll" runat="server" Text="发给会员组" /> <asp:DropDownList ID="userGroupList" runat="server" /></td></tr>
<tr><td>主题：</td><td><asp:TextBox ID="Subject" runat="server" Columns="60" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" ControlToValidate="Subject" ErrorMessage="*" /></td></tr>
<tr><td>内容：</td><td><fb:HtmlEditor ID="Content" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" ErrorMessage="*" Visible="False" /></td></tr>
</table>
<p><asp:Button ID="Send" runat="server" Text="发送" /> <asp:Button ID="Preview" runat="server" Text="预览" Visible="False" /></p>
</form>
</body>
</html>
