<%@ Page Language="C#" AutoEventWireup="false" EnableEventValidation="false" Inherits="FenbeNor.Web.LeaveWord" %>
