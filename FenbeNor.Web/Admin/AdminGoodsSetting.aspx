<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AdminGoodsSetting" %>
<%@ Register TagPrefix="uc" TagName="GoodsHeader" Src="ascx/GoodsHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>缺货处理</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:GoodsHeader runat="server" />
<p>商品缺货（库存为 0）时：</p>
<asp:RadioButtonList ID="ProcessLackGoods" runat="server">
<asp:ListItem Value="0">照常显示，可以购买</asp:ListItem>
<asp:ListItem Value="1">照常显示，购买时提示缺货</asp:ListItem>
<asp:ListItem Value="2">不显示缺货商品</asp:ListItem>
</asp:RadioButtonList>
<p><asp:Button ID="SaveGoods" runat="server" Text="保存" /></p>
</form>
</body>
</html>
