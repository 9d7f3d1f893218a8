<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Setup._default" %>
