<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.UploadFile" %>
<p>上传到：<asp:DropDownList ID="dirs" runat="server" /></p>
<p><input type="file" id="files" runat="server" size="50" /><br />
<input type="file" name="files2" size="50" /><br />
<input type="file" name="files3" size="50" /></p>
<p>（支持 jpg、gif、png、bmp 图片，上传后按图片设置生成缩略图并加水印）</p>
<p><asp:Button ID="Button1" runat="server" Text="上传" /></p>
