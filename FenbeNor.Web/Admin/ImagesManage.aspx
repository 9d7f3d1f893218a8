<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.ImagesManage" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>媒体库</title>
<script type="text/javascript">
function SetCurrentNavi(n){var a=document.getElementById('navi'+n);if(a)a.style.fontWeight='bold';}
function InputNum(){var k=window.event?event.keyCode:0;return k==0||k==8||k==9||k==37||k==39||k==46||(k>=48&&k<=57)||(k>=96&&k<=105);}
</script>
</head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<p><a id="navi0" href="ImagesManage.aspx">图片列表</a> | <a id="navi1" href="ImagesManage.aspx?op=2">上传图片</a> | <a id="navi2" href="ImagesManage.aspx?op=3">图片设置</a></p>
<asp:PlaceHolder ID="ImgMan" runat="server" />
</form>
</body>
</html>
