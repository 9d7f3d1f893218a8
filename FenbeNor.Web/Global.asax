<%@ Application Inherits="FenbeNor.Web.Global" Language="C#" %>
