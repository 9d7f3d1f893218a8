<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.AddSalesPromotion" %>
<table cellpadding="4">
<tr><td>名称：</td><td><asp:TextBox ID="SPName" runat="server" Columns="40" /> <asp:RequiredFieldValidator ID="rfvIden" runat="server" ControlToValidate="SPName" ErrorMessage="*" /></td></tr>
<tr><td>类型：</td><td><asp:DropDownList ID="SPType" runat="server"><asp:ListItem Value="1">赠送商品</asp:ListItem><asp:ListItem Value="2">赠送礼券</asp:ListItem><asp:ListItem Value="3">打折优惠</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>开始时间：</td><td><input type="text" id="StartTime" runat="server" /></td></tr>
<tr><td>结束时间：</td><td><input type="text" id="EndTime" runat="server" /></td></tr>
<tr><td>状态：</td><td><asp:RadioButton ID="YesEnabled" runat="server" GroupName="enabled" Text="开启" /> <asp:RadioButton ID="NoEnabled" runat="server" GroupName="enabled" Text="关闭" /></td></tr>
<tr><td></td><td><asp:CheckBox ID="isAllGoods" runat="server" Text="应用于整站（同时只能开启一个）" /></td></tr>
<tr><td valign="top">说明：</td><td><asp:TextBox ID="Explain" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
<tr><td></td><td><asp:Button ID="Submit" runat="server" Text="添加" /></td></tr>
</table>
