<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ViewGoodsFooter" %>
说明：点击固顶、上架、推荐、特价下的图标即可切换；<img src="images/pic.gif" alt="" /> 有图片，<img src="images/nopic.gif" alt="" /> 无图片。
