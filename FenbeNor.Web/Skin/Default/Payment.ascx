<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.Payment" %>
<%@ Register TagPrefix="uc" TagName="MainFooter" Src="MainFooter.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>填写收货与付款信息</title>
</head>
<body>
<form runat="server">
<div><a href="Index.aspx"><img id="Logo" runat="server" alt="首页" /></a> 第一步：购物车 &gt; 第二步：收货与付款 &gt; 第三步：确认订单 &gt; 第四步：完成</div>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<h3><a name="infon01"></a>收货人信息</h3>
<p><asp:Literal ID="CNameListTitle" runat="server" Text="选择收货人：" /><asp:DropDownList ID="CNameList" runat="server" AutoPostBack="true" CausesValidation="false" /></p>
<table>
<tr><td>收货人：</td><td><asp:TextBox ID="CName" runat="server" />
<asp:RequiredFieldValidator ID="RCName" runat="server" ControlToValidate="CName" Display="Dynamic" ErrorMessage="请填写收货人" Text="*" /></td></tr>
<tr><td>E-mail：</td><td><asp:TextBox ID="CEmail" runat="server" />
<asp:RegularExpressionValidator ID="RCEmail" runat="server" ControlToValidate="CEmail" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="E-mail格式不正确" Text="*" /></td></tr>
<tr><td>电话：</td><td><asp:TextBox ID="CTelephone" runat="server" />
<asp:RegularExpressionValidator ID="RECTelephone" runat="server" ControlToValidate="CTelephone" Display="Dynamic" ValidationExpression="[\d\-\s]{7,20}" ErrorMessage="电话号码不正确" Text="*" /></td></tr>
<tr><td>邮编：</td><td><asp:TextBox ID="CZipCode" runat="server" MaxLength="6" />
<asp:RequiredFieldValidator ID="RCZipCode" runat="server" ControlToValidate="CZipCode" Display="Dynamic" ErrorMessage="请填写邮编" Text="*" />
<asp:RegularExpressionValidator ID="RECZipCode" runat="server" ControlToValidate="CZipCode" Display="Dynamic" ValidationExpression="\d{6}" ErrorMessage="邮编为6位数字" Text="*" /></td></tr>
<tr><td>地址：</td><td><asp:TextBox ID="CAddress" runat="server" Columns="40" />
<asp:RequiredFieldValidator ID="RCAddress" runat="server" ControlToValidate="CAddress" Display="Dynamic" ErrorMessage="请填写地址" Text="*" /></td></tr>
</table>
<h3><a name="infon02"></a>配送方式</h3>
<asp:Literal ID="SendMethodErr" runat="server" Visible="false" Text="请选择配送方式" />
<asp:Repeater ID="SendMethod" runat="server">
<HeaderTemplate><table><tr><th>配送方式</th><th>运费</th><th>配送地区</th></tr></HeaderTemplate>
<ItemTemplate><tr><td><asp:Literal ID="SendMethodID" runat="server" /></td><td><asp:Literal ID="SendMethodMoney" runat="server" /></td><td><asp:Literal ID="SendMethodArea" runat="server" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<h3><a name="infon03"></a>支付方式</h3>
<asp:Literal ID="PayMentErr" runat="server" Visible="false" Text="请选择支付方式" />
<asp:Repeater ID="PayMentInfo" runat="server">
<HeaderTemplate><table></HeaderTemplate>
<ItemTemplate><tr><td><asp:Literal ID="PayMentID" runat="server" /></td><td><asp:Literal ID="PayMentDetail" runat="server" /></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<h3><a name="infon04"></a>发票与备注</h3>
<p><asp:CheckBox ID="NeedInvoice" runat="server" Text="需要发票" /> 发票抬头：<asp:TextBox ID="InvoiceTitle" runat="server" /></p>
<p>备注：<asp:TextBox ID="Remark" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></p>
<p><asp:ImageButton ID="SavePayMent" runat="server" ImageUrl="images/savepayment.gif" AlternateText="下一步：确认订单" /></p>
<div id="ShowMessage" style="display:none"></div>
<uc:MainFooter ID="MainFooter" runat="server" />
</form>
</body>
</html>
