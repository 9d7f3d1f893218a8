<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.CYVORIA_GoodsSort" %>
<div style="display:none"><asp:Literal ID="Explain" runat="server" /></div>
<asp:Repeater ID="GoodsSortRepeater" runat="server"><ItemTemplate>
<h4><asp:HyperLink ID="GoodsSortLink" runat="server" /></h4>
<table><tr>
<asp:Repeater ID="GoodsList" runat="server"><ItemTemplate><td valign="top"><asp:Panel ID="AGoods" runat="server" /></td></ItemTemplate></asp:Repeater>
</tr></table>
</ItemTemplate></asp:Repeater>
<asp:DataList ID="GoodsSortDataList" runat="server" Visible="false" EnableViewState="false"><ItemTemplate><asp:HyperLink ID="GoodsSortLink" runat="server" /></ItemTemplate></asp:DataList>
