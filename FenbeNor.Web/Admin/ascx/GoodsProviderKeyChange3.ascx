<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.GoodsProviderKeyChange3" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>供货商</title>
<script type="text/javascript">
// 请求本页的 ac 操作，响应开头是 "this.x = ...;" 形式的脚本
function call(op,ac){var x=new XMLHttpRequest();x.open("GET","GoodsProvider.aspx?op="+op+"&ac="+ac+"&t="+new Date().getTime(),false);x.send(null);var t=x.responseText,st={};new Function(t.substring(0,t.indexOf("<"))).call(st);return st;}
function run(op,ac,next){call(op,ac);var s=document.getElementById("state");var timer=setInterval(function(){var st=call(op,"getindex");if(st.count==-1){clearInterval(timer);location="GoodsProvider.aspx?op="+next;}else if(st.index>0)s.innerHTML="已处理 "+st.count+" / "+st.index;},500);s.innerHTML="正在处理……";}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="GoodsProvider.aspx">供货商列表</a> | <a href="GoodsProvider.aspx?op=1">添加供货商</a> | <a href="GoodsProvider.aspx?op=2">备份密钥</a> | <a href="GoodsProvider.aspx?op=3">更换密钥</a> | <a href="AdminDownLoadCarrier.aspx">下载配货单</a></p>
<p>第三步：用本服务器的新密钥重新加密全部供货商资料。</p>
<p><input type="button" value="开始加密" onclick="run(5,'encryptall',7)" /> <span id="state"></span></p>
</form>
</body>
</html>
