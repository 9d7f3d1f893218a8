<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.GoodsExtendSearch" %>
<table id="Extends" runat="server" width="100%"></table>
