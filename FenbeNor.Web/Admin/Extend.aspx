<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Extend" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>SEO 与网址</title>
<script type="text/javascript">
function SetValue(type,count,link){var s=document.getElementById('count'+type);if(s)s.innerHTML='<a href="'+link+'" target="_blank">'+count+'</a>';}
function query(type){document.getElementById('count'+type).innerHTML='查询中...';var x=window.XMLHttpRequest?new XMLHttpRequest():new ActiveXObject('Microsoft.XMLHTTP');x.open('GET','Extend.aspx?type='+type,true);x.onreadystatechange=function(){if(x.readyState==4){var t=x.responseText;var p=t.indexOf('<');eval(p<0?t:t.substring(0,p));}};x.send(null);}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminConfig.aspx">基本设置</a> | <a href="Extend.aspx">SEO 与网址</a></p>
<h4>搜索引擎优化</h4>
<p>SEO：<asp:RadioButtonList ID="state" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
网址数量：<asp:TextBox ID="countText" runat="server" Columns="6" /> <asp:Button ID="submit" runat="server" Text="保存" /></p>
<p>收录查询：Google <span id="count1"><a href="#" onclick="query(1);return false;">查询</a></span>
| 百度 <span id="count2"><a href="#" onclick="query(2);return false;">查询</a></span>
| 雅虎 <span id="count3"><a href="#" onclick="query(3);return false;">查询</a></span>
| 中搜 <span id="count4"><a href="#" onclick="query(4);return false;">查询</a></span>
| 新浪 <span id="count5"><a href="#" onclick="query(5);return false;">查询</a></span>
| 网易 <span id="count6"><a href="#" onclick="query(6);return false;">查询</a></span>
<input type="hidden" id="hi" runat="server" /></p>
<h4>网址静态化</h4>
<p><asp:RadioButton ID="enabledRewrite" runat="server" GroupName="rewrite" Text="使用静态网址" /> <asp:RadioButton ID="noEnabledRewrite" runat="server" GroupName="rewrite" Text="使用动态网址" />
<asp:Button ID="saveUrlwriteConfig" runat="server" Text="保存" /></p>
<h4>网站地图</h4>
<p>地图地址：<a id="map" runat="server" target="_blank"></a> <asp:Button ID="SiteMap" runat="server" Text="生成网站地图" /></p>
</form>
</body>
</html>
