<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Editor.ftb_imagegallery" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>图库</title>
<style type="text/css">
.imagespacer { float: left; width: 110px; height: 140px; margin: 4px; text-align: center; }
.imageholder { width: 104px; height: 104px; border: 1px solid #cccccc; cursor: pointer; }
.titleHolder { font-size: 12px; overflow: hidden; }
</style>
<script type="text/javascript">
function query(name){var m=new RegExp('[?&]'+name+'=([^&]*)').exec(location.search);return m?decodeURIComponent(m[1]):'';}
function divClick(div,path,file){var ds=document.getElementsByTagName('div');for(var i=0;i<ds.length;i++)if(ds[i].className=='imageholder')ds[i].style.borderColor='#cccccc';div.style.borderColor='#ff0000';document.getElementById('FileToDelete').value=path;document.getElementById('isFile').value=file?'true':'false';}
function gotoFolder(root,path){location='ftb.imagegallery.aspx?frame=1&rif='+encodeURIComponent(root)+'&cif='+encodeURIComponent(path)+'&ftb='+encodeURIComponent(query('ftb'))+(isEditor?'':'&isOp=1&parm='+encodeURIComponent(parm));}
function returnImage(url,width,height){var o=top.opener;if(o){if(isEditor){var ftb=o.FTB_API?o.FTB_API[query('ftb')]:null;if(ftb)ftb.InsertHtml('<img src="'+url+'" width="'+width+'" height="'+height+'" border="0" />');}else{var f=o.document.getElementById(parm);if(f)f.value=url;}}top.close();}
function checkDelete(){if(document.getElementById('FileToDelete').value==''){alert('请先选择要删除的图片或目录！');return false;}return confirm('您确定要删除吗？');}
function FileTypeCheck(){var v=document.getElementById(uploadFile).value;if(!/\.(jpe?g|jpe|gif|png)$/i.test(v)){alert('您无法上传这种类型的文件。');return false;}return true;}
</script>
</head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<asp:Panel ID="iframePanel" runat="server">
<script type="text/javascript">document.write('<iframe src="'+location.href.replace(/#.*$/,'')+(location.search?'&':'?')+'frame=1" width="100%" height="460" frameborder="0"></iframe>');</script>
</asp:Panel>
<asp:Panel ID="MainPage" runat="server" Visible="False">
<asp:Panel ID="location" runat="server" />
<asp:Panel ID="GalleryPanel" runat="server" />
<div style="clear: both"><asp:Literal ID="Footer" runat="server" /></div>
<p><asp:Label ID="gallerymessage" runat="server" /> <asp:Literal ID="ResultsMessage" runat="server" /></p>
<asp:Panel ID="UploadPanel" runat="server">
<p>上传图片：<input type="file" id="UploadFile" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="UploadFile" ValidationExpression=".*\.([jJ][pP][eE]?[gG]|[jJ][pP][eE]|[gG][iI][fF]|[pP][nN][gG])$" ErrorMessage="只能上传 jpg、gif、png 图片" />
<asp:Button ID="UploadImage" runat="server" Text="上传" /></p>
<p>新建目录：<asp:TextBox ID="dirName" runat="server" /> <asp:Button ID="createName" runat="server" Text="新建" CausesValidation="False" />
<asp:Button ID="DeleteImage" runat="server" Text="删除所选" CausesValidation="False" /></p>
</asp:Panel>
<p>双击图片插入；单击选择。</p>
<input type="hidden" id="RootImagesFolder" runat="server" />
<input type="hidden" id="CurrentImagesFolder" runat="server" />
<input type="hidden" id="FileToDelete" runat="server" />
<input type="hidden" id="isFile" runat="server" />
</asp:Panel>
</form>
</body>
</html>
