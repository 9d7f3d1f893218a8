<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="FenbeNor.Web.Admin.AdminVertisementEdit" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>广告</title>
<script type="text/javascript" src="js/PopupCalendar.js"></script>
<script type="text/javascript">var oCalendarChs=new PopupCalendar('oCalendarChs');oCalendarChs.weekDaySting=new Array('日','一','二','三','四','五','六');oCalendarChs.monthSting=new Array('一月','二月','三月','四月','五月','六月','七月','八月','九月','十月','十一月','十二月');oCalendarChs.oBtnTodayTitle='今天';oCalendarChs.oBtnCancelTitle='取消';oCalendarChs.Init();</script>
<script type="text/javascript">
function InitScript(){var s=document.getElementById(con['adMode']);s.onchange=switchMode;switchMode();}
function switchMode(){var m=document.getElementById(con['adMode']).value;document.getElementById('nameRow').style.display=m=='4'?'':'none';document.getElementById('placeRow').style.display=m=='4'?'none':'';}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminVertisement.aspx">广告列表</a> | <a href="AdminVertisementEdit.aspx">添加广告</a></p>
<table>
<tr><td>显示方式：</td><td><asp:DropDownList ID="adMode" runat="server">
<asp:ListItem Value="0">漂浮广告</asp:ListItem>
<asp:ListItem Value="1">弹出广告</asp:ListItem>
<asp:ListItem Value="2">左侧浮动广告</asp:ListItem>
<asp:ListItem Value="3">右侧浮动广告</asp:ListItem>
<asp:ListItem Value="4">自定义广告</asp:ListItem>
</asp:DropDownList></td></tr>
<tr id="nameRow"><td>广告名称：</td><td><asp:TextBox ID="name" runat="server" /> 引用标记：<asp:TextBox ID="keyFlag" runat="server" /></td></tr>
<tr id="placeRow"><td>显示位置：</td><td><asp:DropDownList ID="showLocation" runat="server">
<asp:ListItem Value="0">所有页面</asp:ListItem>
<asp:ListItem Value="1">首页</asp:ListItem>
<asp:ListItem Value="2">公告页面</asp:ListItem>
<asp:ListItem Value="3">商品中心</asp:ListItem>
<asp:ListItem Value="4">其他页面</asp:ListItem>
<asp:ListItem Value="5">帮助中心</asp:ListItem>
<asp:ListItem Value="6">登录页面</asp:ListItem>
</asp:DropDownList>
左 <asp:TextBox ID="left" runat="server" Columns="4" /> 上 <asp:TextBox ID="top" runat="server" Columns="4" />
宽 <asp:TextBox ID="width" runat="server" Columns="4" /> 高 <asp:TextBox ID="height" runat="server" Columns="4" /></td></tr>
<tr><td>广告类型：</td><td><asp:RadioButton ID="adType0" runat="server" GroupName="adType" Text="图片广告" Checked="True" /> <asp:RadioButton ID="adType1" runat="server" GroupName="adType" Text="内容广告" /></td></tr>
<tr><td>图片地址：</td><td><asp:TextBox ID="imgUrl" runat="server" Columns="50" /></td></tr>
<tr><td>链接地址：</td><td><asp:TextBox ID="linkUrl" runat="server" Columns="50" /></td></tr>
<tr><td>提示文字：</td><td><asp:TextBox ID="title" runat="server" Columns="50" /></td></tr>
<tr><td>广告内容：</td><td><fb:HtmlEditor ID="content" runat="server" /></td></tr>
<tr><td>时间：</td><td><asp:TextBox ID="startTime" runat="server" /> 到 <asp:TextBox ID="endTime" runat="server" /></td></tr>
<tr><td>显示：</td><td><asp:RadioButton ID="show" runat="server" GroupName="show" Text="显示" Checked="True" /> <asp:RadioButton ID="show1" runat="server" GroupName="show" Text="不显示" /></td></tr>
</table>
<p><asp:Button ID="submit" runat="server" Text="保存" /></p>
</form>
</body>
</html>
