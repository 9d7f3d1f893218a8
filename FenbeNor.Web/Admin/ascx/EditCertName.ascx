<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.EditCertName" %>
<table id="Table" runat="server">
<tr><td>备案名称（网站底部的备案链接文字）：</td><td><asp:TextBox ID="TextBox1" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="*" ValidationGroup="CertName" /></td></tr>
<tr><td>证书文件（.cert）：</td><td><input type="file" id="File1" runat="server" size="40" /></td></tr>
</table>
<p><asp:Button ID="UpButton" runat="server" Text="保存备案名称" ValidationGroup="CertName" /></p>
