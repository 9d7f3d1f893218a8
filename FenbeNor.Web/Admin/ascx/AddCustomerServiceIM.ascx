<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.AddCustomerServiceIM" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>在线客服</title>
<script type="text/javascript">
function setType(t){imTypeC.value=t;for(var i=1;i<=3;i++)document.getElementById('im'+i).style.display=i==t?'':'none';}
function submit_Click(){var n=[null,qqNumber,wangwangNumber,yahooNumber][parseInt(imTypeC.value)];if(!n||n.value==''){alert('请输入号码！');return false;}showModeC.value=document.getElementById('mode').value;return true;}
function text_onfocus(o){if(o.value==o.defaultValue)o.select();}
function text_onblur(o){if(o.value=='')o.value=o.defaultValue;}
window.onload=function(){if(type>0)setType(type);else setType(imTypeC.value);if(showMode!='0')document.getElementById('mode').value=showMode;};
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminCustomerServiceIM.aspx">客服列表</a> | <a href="AdminCustomerServiceIM.aspx?op=1">添加客服</a></p>
<p>类型：<input type="radio" name="imType" onclick="setType(1)" />QQ <input type="radio" name="imType" onclick="setType(2)" />淘宝旺旺 <input type="radio" name="imType" onclick="setType(3)" />雅虎通
<input type="hidden" id="IMType" runat="server" value="1" />
显示样式：<select id="mode"><option value="1">1</option><option value="2">2</option><option value="3">3</option><option value="4">4</option><option value="5">5</option></select>
<input type="hidden" id="ShowMode" runat="server" value="1" /></p>
<table id="im1"><tr><td>QQ 号码：</td><td><asp:TextBox ID="QQNumber" runat="server" /></td></tr>
<tr><td>名称：</td><td><asp:TextBox ID="QQName" runat="server" /></td></tr>
<tr><td>提示文字：</td><td><asp:TextBox ID="QQImageTip" runat="server" Text="点击这里给我发消息" /></td></tr></table>
<table id="im2"><tr><td>旺旺号：</td><td><asp:TextBox ID="WangwangNumber" runat="server" /></td></tr>
<tr><td>名称：</td><td><asp:TextBox ID="WangwangName" runat="server" /></td></tr>
<tr><td>提示文字：</td><td><asp:TextBox ID="WangwangIamgeTip" runat="server" Text="点击这里给我发消息" /></td></tr></table>
<table id="im3"><tr><td>雅虎通帐号：</td><td><asp:TextBox ID="YahooNumber" runat="server" /></td></tr>
<tr><td>名称：</td><td><asp:TextBox ID="YahooName" runat="server" /></td></tr>
<tr><td>提示文字：</td><td><asp:TextBox ID="YahooImageTip" runat="server" Text="点击这里给我发消息" /></td></tr></table>
<p><asp:Button ID="submit" runat="server" Text="添加" /></p>
</form>
</body>
</html>
