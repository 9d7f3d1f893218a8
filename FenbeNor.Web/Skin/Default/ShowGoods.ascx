<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.ShowGoods" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="ShowGoodsImage" Src="ShowGoodsImage.ascx" %>
<%@ Register TagPrefix="uc" TagName="ShowGoodsExtends" Src="ShowGoodsExtends.ascx" %>
<%@ Register TagPrefix="uc" TagName="RecentView" Src="RecentView.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserBoughtGoods" Src="UserBoughtGoods.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><asp:Literal ID="HeaderTitle" runat="server" /></title>
<meta name="keywords" content="<asp:Literal ID="HeaderKeyWords" runat="server" />" />
<meta name="description" content="<asp:Literal ID="HeaderDescription" runat="server" />" />
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<div>今天是：<asp:Literal ID="HeaderBulletinDate" runat="server" /></div>
<asp:Panel ID="InexistenceGoods" runat="server" Visible="false"><p><asp:Literal ID="NoGoods" runat="server" /></p></asp:Panel>
<asp:Panel ID="CurrentGoods" runat="server">
<table width="100%">
<tr>
<td valign="top">
<div>位置：<asp:Literal ID="ClassPath" runat="server" /></div>
<table>
<tr>
<td valign="top">
<img id="BigImage" runat="server" width="200" alt="" /><br />
<asp:HyperLink ID="GoodsImageLink" runat="server" Text="查看大图" /><br />
<uc:ShowGoodsImage ID="ShowGoodsImage" runat="server" />
</td>
<td valign="top">
<h2><asp:Literal ID="GoodsName" runat="server" /></h2>
<p>编号：<asp:Literal ID="GoodsNumber" runat="server" /></p>
<p>单位：<asp:Literal ID="GoodsUnit" runat="server" /></p>
<p>市场价：<asp:Literal ID="MarketPrice" runat="server" /></p>
<p>会员价：<asp:Literal ID="MemberPrice" runat="server" /></p>
<p>库存：<asp:Literal ID="GoodsCount" runat="server" /></p>
<uc:ShowGoodsExtends ID="ShowGoodsExtends" runat="server" />
<p><a id="Buy" runat="server">购买</a><asp:Literal ID="PresentInfo" runat="server" />
<asp:Button ID="AddFavorite" runat="server" Text="加入收藏夹" CausesValidation="false" /></p>
</td>
</tr>
</table>
<h3>商品介绍</h3>
<div><asp:Literal ID="GoodsIntro" runat="server" /></div>
<h3>商品评论</h3>
<asp:Repeater ID="CommentList" runat="server"><ItemTemplate>
<div><asp:Literal ID="NickName" runat="server" /> <asp:Literal ID="JoinDate" runat="server" /></div>
<div><asp:Literal ID="Content" runat="server" /></div>
<div><asp:Literal ID="ReplyContent" runat="server" /></div>
<hr /></ItemTemplate></asp:Repeater>
<p><asp:Literal ID="NoComment" runat="server" /></p>
<h3>发表评论</h3>
<table>
<tr><td>昵称：</td><td><asp:TextBox ID="CommentName" runat="server" />
<asp:RequiredFieldValidator ID="RCommentName" runat="server" ControlToValidate="CommentName" Display="Dynamic" ErrorMessage="请填写昵称" /></td></tr>
<tr><td>E-mail：</td><td><asp:TextBox ID="CommentEmail" runat="server" /></td></tr>
<tr><td>内容：</td><td><asp:TextBox ID="CommentContent" runat="server" TextMode="MultiLine" Rows="5" Columns="40" />
<asp:RequiredFieldValidator ID="RCommentContent" runat="server" ControlToValidate="CommentContent" Display="Dynamic" ErrorMessage="请填写评论内容" /></td></tr>
</table>
<p><asp:Button ID="CommentSubmit" runat="server" Text="发表评论" /></p>
</td>
<td valign="top" width="200">
<uc:RecentView ID="RecentView" runat="server" />
<uc:UserBoughtGoods ID="UserBoughtGoods" runat="server" />
</td>
</tr>
</table>
</asp:Panel>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
