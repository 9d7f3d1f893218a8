<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.SwitchGoodsListPage" %>
每页：<asp:HyperLink ID="Style1" runat="server" Text="12" /> <asp:HyperLink ID="Style2" runat="server" Text="24" /> <asp:HyperLink ID="Style3" runat="server" Text="48" />
