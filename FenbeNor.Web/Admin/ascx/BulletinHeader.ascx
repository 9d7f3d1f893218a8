<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.BulletinHeader" %>
<p><a href="AdminBulletin.aspx">公告列表</a> | <a href="AddBulletin.aspx">添加公告</a></p>
