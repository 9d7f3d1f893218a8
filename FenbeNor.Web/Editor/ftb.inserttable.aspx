<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Editor.ftb_inserttable" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>插入表格</title>
<script type="text/javascript">
function query(name){var m=new RegExp('[?&]'+name+'=([^&]*)').exec(location.search);return m?decodeURIComponent(m[1]):'';}
function num(id){var n=parseInt(document.getElementById(id).value,10);return isNaN(n)||n<0?0:n;}
function insertTable(){var rows=Math.max(1,num('rows')),cols=Math.max(1,num('cols'));var h='<table border="'+num('border')+'" cellpadding="'+num('padding')+'" cellspacing="'+num('spacing')+'" width="'+document.getElementById('width').value+'">';for(var r=0;r<rows;r++){h+='<tr>';for(var c=0;c<cols;c++)h+='<td>&nbsp;</td>';h+='</tr>';}h+='</table>';var ftb=window.opener&&window.opener.FTB_API?window.opener.FTB_API[query('ftb')]:null;if(ftb)ftb.InsertHtml(h);window.close();}
</script>
</head>
<body>
<table>
<tr><td>行数：</td><td><input type="text" id="rows" value="2" size="4" /></td><td>列数：</td><td><input type="text" id="cols" value="2" size="4" /></td></tr>
<tr><td>边框：</td><td><input type="text" id="border" value="1" size="4" /></td><td>宽度：</td><td><input type="text" id="width" value="100%" size="6" /></td></tr>
<tr><td>边距：</td><td><input type="text" id="padding" value="2" size="4" /></td><td>间距：</td><td><input type="text" id="spacing" value="0" size="4" /></td></tr>
</table>
<p><input type="button" value="插入" onclick="insertTable()" /> <input type="button" value="取消" onclick="window.close()" /></p>
</body>
</html>
