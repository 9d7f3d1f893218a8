<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.IndexLogin" %>
<script type="text/javascript">function isNull(s){return /^\s*$/.test(s);}</script>
<asp:Panel ID="Login" runat="server">
E-mail：<asp:TextBox ID="Name" runat="server" Columns="16" />
密码：<asp:TextBox ID="Password" runat="server" TextMode="Password" Columns="10" />
<asp:Button ID="IndexSubmit" runat="server" Text="登录" CausesValidation="false" />
<a href="Register.aspx">注册</a> <a href="GetPassword.aspx">忘记密码</a>
</asp:Panel>
<asp:Panel ID="LoginSuccess" runat="server" Visible="false">
欢迎您，<asp:Literal ID="UserEmail" runat="server" />
<a href="MemberShip.aspx">会员中心</a> <asp:HyperLink ID="siteMessage" runat="server" Text="短消息" />
<asp:LinkButton ID="Quit" runat="server" Text="退出" CausesValidation="false" />
</asp:Panel>
