<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.SellList" %>
<h4>销售排行</h4>
<ol>
<asp:Repeater ID="SellLi" runat="server"><ItemTemplate><li><a id="GoodName" runat="server"></a></li></ItemTemplate></asp:Repeater>
</ol>
