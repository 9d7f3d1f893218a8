<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.HelpHeader" %>
<p><a href="HelpList.aspx">帮助列表</a> | <a href="AddHelp.aspx">添加帮助</a> | <a href="HelpClass.aspx">帮助分类</a></p>
