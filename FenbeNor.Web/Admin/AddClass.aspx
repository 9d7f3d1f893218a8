<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.AddClass" %>
<%@ Register TagPrefix="uc" TagName="GoodsHeader" Src="ascx/GoodsHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>商品分类</title>
<script type="text/javascript">
// 选择上级分类后，优惠策略默认取上级分类的
function classChange(){var c=document.getElementById(listClass).value;if(c=='0')return;var x=new XMLHttpRequest();x.open('GET','AddClass.aspx?type=1&classID='+c,false);x.send(null);var s=document.getElementById(spList);for(var i=0;i<s.options.length;i++)if(s.options[i].value==x.responseText)s.selectedIndex=i;}
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:GoodsHeader runat="server" />
<table cellpadding="4">
<tr><td>分类名称：</td><td><asp:TextBox ID="ClassName" runat="server" Columns="40" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ClassName" ErrorMessage="*" /> 添加时可用逗号分隔多个名称</td></tr>
<tr><td>上级分类：</td><td><asp:DropDownList ID="ListClass" runat="server"><asp:ListItem Value="0">作为顶级分类</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>是否显示：</td><td><asp:RadioButtonList ID="Hidden" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">隐藏</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>显示模板：</td><td><asp:DropDownList ID="TemplateClass" runat="server" /></td></tr>
<tr><td>相关文章分类：</td><td><asp:DropDownList ID="ArticleClassID" runat="server"><asp:ListItem Value="0">无</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>优惠策略：</td><td><asp:DropDownList ID="SPList" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="AddClasss" runat="server" Text="添加类别" /></td></tr>
</table>
</form>
</body>
</html>
