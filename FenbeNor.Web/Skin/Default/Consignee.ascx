<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.Consignee" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="LeftMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserGradeInfo" Src="UserGradeInfo.ascx" %>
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
<table width="100%">
<tr><td valign="top" width="180">
<uc:LeftMenu ID="LeftMenu" runat="server" />
<uc:UserGradeInfo ID="UserGradeInfo" runat="server" />
</td><td valign="top">
<h2>收货地址</h2>
<p>会员：<asp:Literal ID="CurrentUser" runat="server" /> <a href="MemberShip.aspx?c=7">添加收货地址</a></p>
<asp:Panel ID="CurrentConsignee" runat="server">
<asp:Repeater ID="ConsignesList" runat="server">
<HeaderTemplate><table border="1" cellspacing="0" cellpadding="3"><tr><th>收货人</th><th>地址</th><th>操作</th></tr></HeaderTemplate>
<ItemTemplate><tr><td><asp:Literal ID="name" runat="server" /></td><td><asp:Literal ID="Address" runat="server" /></td>
<td><a id="Edit" runat="server">修改</a> <asp:LinkButton ID="Del" runat="server" Text="删除" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<asp:Panel ID="Paging" runat="server" />
</asp:Panel>
<asp:Panel ID="InexistenceConsignee" runat="server" Visible="false"><p><asp:Literal ID="NoConsignee" runat="server" Visible="false" Text="暂无收货地址！" /></p></asp:Panel>
<asp:Literal ID="PageSize" runat="server" Text="10" Visible="false" /><asp:Literal ID="PageNumber" runat="server" Text="5" Visible="false" />
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
