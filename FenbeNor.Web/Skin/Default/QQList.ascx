<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.QQList" %>
<h4>在线客服</h4>
<asp:Repeater ID="QQRepeater" runat="server"><ItemTemplate><div><asp:Literal ID="QQNumber" runat="server" /></div></ItemTemplate></asp:Repeater>
