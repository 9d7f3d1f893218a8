<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.SwitchGoodsListStyle" %>
显示方式：<asp:HyperLink ID="Style1" runat="server" Text="列表" /> <asp:HyperLink ID="Style2" runat="server" Text="图片" />
