<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.TopMenu" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>网店管理</title>
<script type="text/javascript">
// 右框架每打开一页就记下地址，重新进入后台时回到这一页
function setMainLocation(w){new Image().src='TopMenu.aspx?op=13&lo='+encodeURIComponent(w.location.pathname+w.location.search);}
function initLocation(s){if(parent.main&&s)parent.main.location=s;}
function LoginOut(){return confirm('您确定要退出管理吗？');}
function goClass(o){if(o.value!='')parent.main.location='ViewGoods.aspx?ClassID='+o.value;}
</script>
</head>
<body>
<form id="Form1" runat="server">
<b>网店管理</b> &nbsp;
<asp:HyperLink ID="ShopIndex" runat="server" Text="网店首页" /> |
<a href="AdminShopInfo.aspx" target="main">管理首页</a> |
<a href="PassWord.aspx" target="main">修改密码</a> |
<asp:LinkButton ID="LoginOut" runat="server" Text="退出" />
&nbsp; 商品分类：<select id="classMenu" onchange="goClass(this)"><option value="">全部</option></select>
</form>
<script type="text/javascript">
if(window.cList){var m=document.getElementById('classMenu');for(var i=1;i<cList.length;i++){var o=document.createElement('option');o.value=cList[i][0];o.text=(cList[i][2]!=0?'　':'')+cList[i][1];m.options.add(o);}}
</script>
</body>
</html>
