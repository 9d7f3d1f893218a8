<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.SearchListRight" %>
<%@ Register TagPrefix="uc" TagName="SwitchControl" Src="SwitchControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SwitchGoodsListPage" Src="SwitchGoodsListPage.ascx" %>
<input type="hidden" id="CurrentPageIndex" runat="server" />
<asp:Panel ID="CurrentGoods" runat="server">
<p>搜索“<asp:Literal ID="KeyWord" runat="server" />”，共找到 <asp:Literal ID="TotalResult" runat="server" /> 件商品</p>
<div><uc:SwitchControl ID="switchGoodsListStyle" runat="server" /> <uc:SwitchGoodsListPage ID="switchGoodsListPage" runat="server" /></div>
<asp:PlaceHolder ID="GoodsListPlaceHolder" runat="server" />
<asp:Panel ID="Paging" runat="server" Visible="false" />
</asp:Panel>
<asp:Panel ID="InexistenceGoods" runat="server" Visible="false"><p>没有找到与“<asp:Literal ID="NoFound" runat="server" />”相关的商品。</p></asp:Panel>
