<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.PromotionGoods" %>
<div><asp:Literal ID="title" runat="server" /></div>
<div><asp:CheckBox ID="cb" runat="server" /><asp:Literal ID="pName" runat="server" /></div>
<div>赠品：<asp:Literal ID="gName" runat="server" /> 数量：<asp:TextBox ID="count" runat="server" Columns="3" Text="1" /></div>
