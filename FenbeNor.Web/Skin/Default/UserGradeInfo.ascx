<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.UserGradeInfo" %>
<div>
<p>会员：<asp:Literal ID="userName" runat="server" /></p>
<p>等级：<asp:Literal ID="groupName" runat="server" /></p>
<p>积分：<asp:Literal ID="userJifen" runat="server" /></p>
</div>
