<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminComment" %>
<%@ Register TagPrefix="uc" TagName="GoodsHeader" Src="ascx/GoodsHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>商品评论</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:GoodsHeader runat="server" />
<p>状态：<asp:DropDownList ID="IsPass" runat="server"><asp:ListItem Value="0">全部评论</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem><asp:ListItem Value="2">未审核</asp:ListItem></asp:DropDownList>
关键字：<input type="text" id="KeyWords" runat="server" /> <input type="submit" id="Search" runat="server" value="搜索" /></p>
<asp:DataGrid ID="li" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" EnableViewState="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="CommentID" Visible="False" />
<asp:BoundColumn DataField="NickName" HeaderText="昵称" />
<asp:BoundColumn DataField="Email" HeaderText="电子邮件" />
<asp:BoundColumn DataField="GoodsName" HeaderText="商品" />
<asp:TemplateColumn HeaderText="评论内容">
<ItemTemplate><asp:TextBox ID="content" runat="server" TextMode="MultiLine" Rows="2" Columns="30" ReadOnly="True" /></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="JoinDate" HeaderText="时间" />
<asp:ButtonColumn DataTextField="ShowType" CommandName="check" HeaderText="审核" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:HyperLink ID="Reply" runat="server" /> <asp:LinkButton ID="del" runat="server" CommandName="del" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
