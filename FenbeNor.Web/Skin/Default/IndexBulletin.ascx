<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.IndexBulletin" %>
<h4>商店公告 <a href="<asp:Literal ID="MoreLink" runat="server" />">更多</a></h4>
<asp:Panel ID="CurrentBulletinList" runat="server">
<ul>
<asp:Repeater ID="li" runat="server"><ItemTemplate><li><a id="BulletinLink" runat="server"></a> <asp:Literal ID="JoinDate" runat="server" /></li></ItemTemplate></asp:Repeater>
</ul>
</asp:Panel>
<asp:Panel ID="InexistenceBulletin" runat="server" Visible="false"><asp:Literal ID="NoBulletin" runat="server" /></asp:Panel>
