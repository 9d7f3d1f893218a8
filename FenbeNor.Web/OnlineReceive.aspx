<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.OnlineReceive" %>
