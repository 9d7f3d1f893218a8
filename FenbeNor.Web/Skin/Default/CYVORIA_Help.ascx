<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.CYVORIA_Help" %>
<h4><asp:Literal ID="Explain" runat="server" Text="帮助" /></h4>
<ul>
<asp:Repeater ID="HelpListRepeater" runat="server"><ItemTemplate><li><a id="HelpName" runat="server"></a> <asp:Literal ID="JoinDate" runat="server" /><div><asp:Literal ID="HelpContent" runat="server" /></div></li></ItemTemplate></asp:Repeater>
</ul>
<asp:DataList ID="HelpListDataList" runat="server" Visible="false" EnableViewState="false"><ItemTemplate><asp:Panel ID="AHelp" runat="server" /></ItemTemplate></asp:DataList>
