<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.MemberSiteMessageList" %>
<%@ Register TagPrefix="uc" TagName="MainHeader" Src="MainHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<%@ Register TagPrefix="uc" TagName="LeftMenu" Src="LeftMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserGradeInfo" Src="UserGradeInfo.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员中心-站内信</title>
</head>
<body>
<form runat="server">
<uc:MainHeader ID="MainHeader" runat="server" />
<table width="100%">
<tr><td valign="top" width="180">
<uc:LeftMenu ID="LeftMenu" runat="server" />
<uc:UserGradeInfo ID="UserGradeInfo" runat="server" />
</td><td valign="top">
<h2>站内信</h2>
<p>会员：<asp:Literal ID="CurrentUser" runat="server" /> 新信件：<asp:Literal ID="TotalCount" runat="server" /> 封</p>
<p><a id="navi0" href="MemberShip.aspx?c=12&amp;os=0">收件箱</a> | <a id="navi1" href="MemberShip.aspx?c=12&amp;os=1">发件箱</a> | <a href="MemberShip.aspx?c=13">写信</a></p>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th></th><th>主题</th><th><asp:Literal ID="headerName" runat="server" /></th><th>时间</th><th>删除</th></tr>
<asp:Repeater ID="MessageList" runat="server">
<ItemTemplate><tr><td><asp:Literal ID="MessageState" runat="server" /></td><td><a id="MessageSubject" runat="server"></a></td><td><asp:Literal ID="Sender" runat="server" /></td><td><asp:Literal ID="JoinTime" runat="server" /></td><td><asp:LinkButton ID="Del" runat="server" Text="删除" /></td></tr></ItemTemplate>
</asp:Repeater>
</table>
<asp:Panel ID="Paging" runat="server" />
<asp:Literal ID="PageSize" runat="server" Text="10" Visible="false" /><asp:Literal ID="PageNumber" runat="server" Text="5" Visible="false" />
</td></tr>
</table>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
