<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.MainHeader" %>
<%@ Register TagPrefix="uc" TagName="Search" Src="Search.ascx" %>
<%@ Register TagPrefix="uc" TagName="IndexLogin" Src="IndexLogin.ascx" %>
<table width="100%">
<tr>
<td><img id="Logo" runat="server" height="60" width="180" alt="" /></td>
<td align="right"><uc:IndexLogin ID="IndexLogin" runat="server" /></td>
</tr>
</table>
<div>
<a href="Index.aspx">首页</a> |
<a href="<asp:Literal ID="GoodsCenterUrl" runat="server" />">商品中心</a> |
<asp:HyperLink ID="RecommendLink" runat="server" Text="推荐商品" /> |
<asp:HyperLink ID="SaleLink" runat="server" Text="特价商品" /> |
<asp:Literal ID="NavigationLinks" runat="server" />
<a href="ArticleCenter.aspx">文章中心</a> |
<a href="BulletinList.aspx">商店公告</a> |
<a href="HelpCenter.aspx">帮助中心</a> |
<a href="LeaveWord.aspx">留言板</a> |
<a href="SiteMap.aspx">网站地图</a> |
<a href="ShopCart.aspx">购物车</a> |
<a href="MemberShip.aspx">会员中心</a>
</div>
<div><uc:Search ID="Search" runat="server" /> <a href="SeniorSearch.aspx">高级搜索</a></div>
<hr />
