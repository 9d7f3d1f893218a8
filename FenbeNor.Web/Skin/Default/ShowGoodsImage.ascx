<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ShowGoodsImage" %>
<asp:Literal ID="GoodsImages" runat="server" />
<asp:Repeater ID="GoodsImagesRepeater" runat="server"><ItemTemplate><asp:Image ID="GoodsImage" runat="server" Width="60" Height="60" /> </ItemTemplate></asp:Repeater>
<asp:DataList ID="GoodsImagesDataList" runat="server" Visible="false"><ItemTemplate><asp:Image ID="GoodsImage" runat="server" /></ItemTemplate></asp:DataList>
