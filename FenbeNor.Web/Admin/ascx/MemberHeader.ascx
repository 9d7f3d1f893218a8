<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.MemberHeader" %>
<p><a href="MemberList.aspx">会员列表</a> | <a href="AdminUser.aspx?groupID=-1">会员管理</a> | <a href="UserGroup.aspx">会员组</a> | <a href="UserGroup.aspx?op=1">添加会员组</a> | <a href="SendEmail.aspx?groupID=-1">邮件群发</a>
&nbsp; 搜索会员：<input type="text" id="keyWord" runat="server" /> <input type="submit" id="search" runat="server" value="搜索" /></p>
