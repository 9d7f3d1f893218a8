<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.MainFooter" %>
<hr />
<div>帮助：<asp:Repeater ID="HelpList" runat="server"><ItemTemplate><a id="HelpItem" runat="server"></a> </ItemTemplate></asp:Repeater></div>
<div><asp:Literal ID="CopyRight" runat="server" /> <asp:HyperLink ID="CertLink" runat="server" /> <asp:Literal ID="PowerBy" runat="server" /></div>
<div><asp:Literal ID="StatisticCode" runat="server" /></div>
