<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.GoodsImage" %>
<%@ Register TagPrefix="uc" TagName="ShowGoodsImage" Src="ShowGoodsImage.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title><asp:Literal ID="HeaderTitle" runat="server" /></title>
<script type="text/javascript" src="Js/ShowGoods.js"></script>
</head>
<body>
<form runat="server">
<div><img id="BigImage" src="" alt="" /></div>
<div><uc:ShowGoodsImage ID="ShowGoodsImage" runat="server" /></div>
<p><a href="javascript:window.close()">关闭窗口</a></p>
</form>
</body>
</html>
