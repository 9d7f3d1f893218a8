<%@ Page Language="C#" AutoEventWireup="false" EnableViewState="false" Inherits="FenbeNor.Web.Admin.AdminDownLoadCarrier" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>配货单</title>
</head>
<body>
<asp:DataGrid ID="dataGrid" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="FeederName" HeaderText="供货商" />
<asp:BoundColumn DataField="GoodsID" HeaderText="商品编号" />
<asp:BoundColumn DataField="GoodsName" HeaderText="商品名称" />
<asp:BoundColumn DataField="GoodsCount" HeaderText="数量" />
<asp:BoundColumn DataField="basePrice" HeaderText="进货价" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="MemberPrice" HeaderText="会员价" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="RequestTime" HeaderText="配货时间" />
</Columns>
</asp:DataGrid>
</body>
</html>
