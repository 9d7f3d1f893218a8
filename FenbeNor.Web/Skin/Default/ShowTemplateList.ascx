<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ShowTemplateList" %>
<div>模板：<asp:Repeater ID="SkinList" runat="server"><ItemTemplate><asp:HyperLink ID="SkinItem" runat="server"><asp:Image ID="SkinImage" runat="server" Visible="false" /></asp:HyperLink> </ItemTemplate></asp:Repeater></div>
