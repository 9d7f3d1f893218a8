<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.Search" %>
商品搜索：<input type="text" id="keyword" runat="server" size="16" />
<asp:DropDownList ID="GoodsClass" runat="server" EnableViewState="false"><asp:ListItem Value="0">所有分类</asp:ListItem></asp:DropDownList>
<input type="button" value="搜索" onclick="QuickSearch()" />
