<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.AHelp" %>
<a href="HelpCenter.aspx">帮助中心</a>
