<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.GoodsCenterRight" %>
<%@ Register TagPrefix="uc" TagName="SwitchControl" Src="SwitchControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SwitchGoodsListPage" Src="SwitchGoodsListPage.ascx" %>
<div><asp:Literal ID="ClassInfo" runat="server" /></div>
<div><uc:SwitchControl ID="switchGoodsListStyle" runat="server" /> <uc:SwitchGoodsListPage ID="switchGoodsListPage" runat="server" /></div>
<asp:Panel ID="CurrentGoods" runat="server">
<asp:PlaceHolder ID="GoodsListPlaceHolder" runat="server" />
<asp:Repeater ID="GoodsList" runat="server" Visible="false"><ItemTemplate><asp:Panel ID="AGood" runat="server" /></ItemTemplate></asp:Repeater>
<asp:Repeater ID="GoodsRepeater" runat="server" Visible="false"><ItemTemplate><asp:Panel ID="AGood" runat="server" /></ItemTemplate></asp:Repeater>
<asp:DataList ID="GoodsDataList" runat="server" Visible="false"><ItemTemplate><asp:Panel ID="AGood" runat="server" /></ItemTemplate></asp:DataList>
<asp:Panel ID="Paging" runat="server" Visible="false" />
</asp:Panel>
<asp:Panel ID="InexistenceGoods" runat="server" Visible="false"><asp:Literal ID="NoGoods" runat="server" /></asp:Panel>
