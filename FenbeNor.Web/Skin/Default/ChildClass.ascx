<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ChildClass" %>
<table><tr>
<asp:Repeater ID="ClassList" runat="server"><ItemTemplate><td><a id="ClassName" runat="server"></a></td></ItemTemplate></asp:Repeater>
</tr></table>
