<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.HelpLeftMenu" %>
<h4><a href="HelpCenter.aspx">帮助中心</a></h4>
<ul>
<asp:Repeater ID="ClassList" runat="server"><ItemTemplate><li><a id="ClassLink" runat="server"></a></li></ItemTemplate></asp:Repeater>
</ul>
