<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ServerSetting" %>
<p>服务器设置没有可修改的项目。</p>
