<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.DataHeader" %>
<p><a href="AdminData.aspx">备份与压缩</a> | <a href="AdminRestoreData.aspx">恢复数据库</a></p>
