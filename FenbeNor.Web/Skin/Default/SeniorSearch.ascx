<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.SeniorSearch" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="GoodsExtendSearch" Src="GoodsExtendSearch.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><asp:Literal ID="HeaderTitle" runat="server" /></title>
<script type="text/javascript" src="Js/PopupCalendar.js"></script>
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<div>今天是：<asp:Literal ID="HeaderBulletinDate" runat="server" /></div>
<h2>高级搜索</h2>
<table width="100%">
<tr><td align="right" width="20%">商品名称：</td><td><input type="text" id="key" /></td></tr>
<tr><td align="right">商品分类：</td><td><asp:DropDownList ID="ClassName" runat="server"><asp:ListItem Value="">所有分类</asp:ListItem></asp:DropDownList></td></tr>
<tr><td align="right">推荐商品：</td><td><select id="r"><option value="">不限</option><option value="1">是</option><option value="0">否</option></select></td></tr>
<tr><td align="right">特价商品：</td><td><select id="a"><option value="">不限</option><option value="1">是</option><option value="0">否</option></select></td></tr>
<tr><td align="right">会员价：</td><td><input type="text" id="mi" size="8" /> 至 <input type="text" id="mx" size="8" /> 元</td></tr>
<tr><td align="right">上架日期：</td><td><input type="text" id="s" size="10" onclick="oCalendarChs.show(this)" /> 至 <input type="text" id="e" size="10" onclick="oCalendarChs.show(this)" /></td></tr>
</table>
<uc:GoodsExtendSearch ID="GoodsExtendSearch" runat="server" />
<p><input type="button" value="搜索" onclick="Search()" /></p>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
