<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Editor.ftb_colorpicker" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>选择颜色</title>
<script type="text/javascript">
function query(name){var m=new RegExp('[?&]'+name+'=([^&]*)').exec(location.search);return m?decodeURIComponent(m[1]):'';}
function pick(color){var ftb=window.opener&&window.opener.FTB_API?window.opener.FTB_API[query('ftb')]:null;if(ftb)ftb.ExecuteCommand(query('command')||'forecolor',color);window.close();}
function table(){var v=['00','33','66','99','CC','FF'],h='<table cellspacing="1" cellpadding="0">';for(var r=0;r<6;r++)for(var g=0;g<6;g++){if(g%6==0)h+='<tr>';for(var b=0;b<6;b++){var c='#'+v[r]+v[g]+v[b];h+='<td style="width:8px;height:12px;background-color:'+c+';cursor:pointer" title="'+c+'" onclick="pick(\''+c+'\')"></td>';}h+='</tr>';}return h+'</table>';}
</script>
</head>
<body>
<script type="text/javascript">document.write(table());</script>
<p>颜色：<input type="text" id="color" value="#000000" size="8" /> <input type="button" value="确定" onclick="pick(document.getElementById('color').value)" /> <input type="button" value="取消" onclick="window.close()" /></p>
</body>
</html>
