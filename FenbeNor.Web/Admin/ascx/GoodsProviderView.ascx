<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.GoodsProviderView" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>供货商</title>
<script type="text/javascript">var msg = new Array('您确定要删除此供货商吗？');</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="GoodsProvider.aspx">供货商列表</a> | <a href="GoodsProvider.aspx?op=1">添加供货商</a> | <a href="GoodsProvider.aspx?op=2">备份密钥</a> | <a href="GoodsProvider.aspx?op=3">更换密钥</a> | <a href="AdminDownLoadCarrier.aspx">下载配货单</a></p>
<asp:DataGrid ID="providerList" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%">
<Columns>
<asp:BoundColumn DataField="RealName" HeaderText="名称" />
<asp:BoundColumn DataField="Tel" HeaderText="电话" />
<asp:BoundColumn DataField="QQ" HeaderText="QQ" />
<asp:BoundColumn DataField="MSN" HeaderText="MSN" />
<asp:BoundColumn DataField="EMail" HeaderText="电子邮件" />
<asp:BoundColumn DataField="HomePage" HeaderText="主页" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton ID="isEncrypt" runat="server" /> <asp:HyperLink ID="edit" runat="server" Text="修改" /> <asp:HyperLink ID="del" runat="server" Text="删除" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
