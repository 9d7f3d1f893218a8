<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="FenbeNor.Web.Admin.AddGoods" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<%@ Register TagPrefix="uc" TagName="GoodsHeader" Src="ascx/GoodsHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>商品</title>
<script type="text/javascript">
function keyOk(e,ok){var k=(e||window.event).keyCode;return k<48||(k>=96&&k<=105)||ok(k);}
function InputNum(e){return keyOk(e,function(k){return k>=48&&k<=57;});}
function InputNumPoint(e){return keyOk(e,function(k){return (k>=48&&k<=57)||k==190||k==110;});}
function setUnit(u){document.getElementById(con['GoodsUnit']).value=u;}
function showMore(){var s=document.getElementById('unitMore');s.style.display=s.style.display=='none'?'':'none';}
function classes(){return (parent.Top&&parent.Top.cList)?parent.Top.cList:null;}
function classRow(id){var c=classes();for(var i=1;c&&i<c.length;i++)if(c[i][0]==id)return c[i];return null;}
// 选中分类连同其上级写入 ClassID（顶级在前，最多五级）
function setClass(id){var ids=[],r=classRow(id);while(r){ids.unshift(r[0]);r=classRow(r[2]);}if(ids.length==0&&id!='')ids=id.split(',');document.getElementById(con['ClassID']).value=ids.slice(0,5).join(',');showExtends();}
function showExtends(){var v=document.getElementById(con['ClassID']).value.split(',');for(var i=0;i<extendsCon.length;i++){var tr=document.getElementById(extendsCon[i]);var show=false;for(var j=0;j<v.length;j++)if(v[j]!='0'&&tr.getAttribute('classIDs').indexOf(','+v[j]+',')>=0)show=true;tr.style.display=show?'':'none';}}
function setImages(v){document.getElementById(con['GoodsImages']).value=v;document.getElementById(con['SmallImgUrl']).value=v.split('|')[0];}
function checkClass(s,a){a.IsValid=document.getElementById(con['ClassID']).value.replace(/[0,]/g,'')!='';}
function initForm(){
 var sel=document.getElementById('classSel'),c=classes(),cur=document.getElementById(con['ClassID']).value.split(',');
 if(c){for(var i=1;i<c.length;i++){var o=new Option((c[i][2]!=0?'　':'')+c[i][1],c[i][0]);sel.options[sel.options.length]=o;}
  var last='';for(var j=0;j<cur.length;j++)if(cur[j]!='0'&&cur[j]!='')last=cur[j];sel.value=last;
  var h=document.getElementsByName('hisC');for(var k=0;k<h.length;k++){var r=classRow(h[k].id);if(r){h[k].innerHTML=r[1];h[k].href='javascript:setClass('+r[0]+')';}}}
 else{sel.style.display='none';var t=document.getElementById('classText');t.style.display='';t.value=cur.join(',');}
 document.getElementById('imgs').value=document.getElementById(con['GoodsImages']).value;showExtends();}
</script>
</head>
<body onload="initForm()">
<form id="Form1" runat="server">
<uc:GoodsHeader runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table cellpadding="3" width="100%">
<tr><td>商品名称：</td><td><asp:TextBox ID="GoodsName" runat="server" Columns="50" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="GoodsName" ErrorMessage="请填写商品名称" Text="*" /></td></tr>
<tr><td>商品分类：</td><td><select id="classSel" onchange="setClass(this.value)"><option value="">请选择分类</option></select><input type="text" id="classText" style="display:none" onchange="setClass(this.value)" />
<input type="hidden" id="ClassID" runat="server" /> <asp:CustomValidator ID="CustomValidator1" runat="server" ClientValidationFunction="checkClass" ErrorMessage="请选择商品分类" Text="*" /> 最近使用：<asp:Literal ID="hisClass" runat="server" /></td></tr>
<tr><td>货号：</td><td><asp:TextBox ID="GoodsNumber" runat="server" /> <asp:RequiredFieldValidator ID="Requiredfieldvalidator" runat="server" ControlToValidate="GoodsNumber" ErrorMessage="请填写货号" Text="*" /></td></tr>
<tr><td>单位：</td><td><asp:TextBox ID="GoodsUnit" runat="server" Columns="6" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="GoodsUnit" ErrorMessage="请填写单位" Text="*" /> <asp:Literal ID="hisUnit" runat="server" /></td></tr>
<tr><td>库存：</td><td><asp:TextBox ID="GoodsCount" runat="server" Columns="6" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="GoodsCount" ErrorMessage="请填写库存" Text="*" /> <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="GoodsCount" ValidationExpression="\d+" ErrorMessage="库存应为整数" Text="*" />
<asp:CheckBox ID="GoodsAlert" runat="server" Text="库存报警，少于" /> <asp:TextBox ID="AlertCount" runat="server" Columns="4" /> <asp:RegularExpressionValidator ID="RegularExpressionValidator6" runat="server" ControlToValidate="AlertCount" ValidationExpression="\d+" ErrorMessage="报警数量应为整数" Text="*" /></td></tr>
<tr><td>重量：</td><td><asp:TextBox ID="GoodsWeight" runat="server" Columns="6" /> 千克 <asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="GoodsWeight" ValidationExpression="\d+(\.\d+)?" ErrorMessage="重量应为数字" Text="*" /></td></tr>
<tr><td>市场价：</td><td><asp:TextBox ID="MarketPrice" runat="server" Columns="8" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="MarketPrice" ErrorMessage="请填写市场价" Text="*" /> <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="MarketPrice" ValidationExpression="\d+(\.\d{1,2})?" ErrorMessage="市场价应为金额" Text="*" />
<asp:CheckBox ID="Showagio" runat="server" Text="按折扣" /> <asp:TextBox ID="Goodsagio" runat="server" Columns="4" /> 折 <asp:RegularExpressionValidator ID="Regularexpressionvalidator7" runat="server" ControlToValidate="Goodsagio" ValidationExpression="\d+(\.\d+)?" ErrorMessage="折扣应为数字" Text="*" /></td></tr>
<tr><td>会员价：</td><td><asp:TextBox ID="MemberPrice" runat="server" Columns="8" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="MemberPrice" ErrorMessage="请填写会员价" Text="*" /> <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="MemberPrice" ValidationExpression="\d+(\.\d{1,2})?" ErrorMessage="会员价应为金额" Text="*" /></td></tr>
<tr><td>进货价：</td><td><asp:TextBox ID="basePrice" runat="server" Columns="8" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="basePrice" ErrorMessage="请填写进货价" Text="*" /> <asp:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="basePrice" ValidationExpression="\d+(\.\d{1,2})?" ErrorMessage="进货价应为金额" Text="*" /></td></tr>
<tr><td>供货商：</td><td><asp:DropDownList ID="goodsProvider" runat="server"><asp:ListItem Value="0">无供货商</asp:ListItem></asp:DropDownList><asp:DropDownList ID="goodsProvider1" runat="server" Visible="False" /></td></tr>
<tr><td>图片：</td><td><input type="text" id="imgs" size="60" onchange="setImages(this.value)" /> 多张图片用 | 分隔，第一张为默认图片
<input type="hidden" id="GoodsImages" runat="server" /><input type="hidden" id="SmallImgUrl" runat="server" /></td></tr>
<tr><td>状态：</td><td><asp:RadioButtonList ID="GoodsState" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="True">上架</asp:ListItem><asp:ListItem Value="False">下架</asp:ListItem></asp:RadioButtonList>
<asp:CheckBoxList ID="GoodsSet" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem>特价</asp:ListItem><asp:ListItem>推荐</asp:ListItem></asp:CheckBoxList></td></tr>
<tr><td colspan="2"><table id="Extends" runat="server" cellpadding="3"></table></td></tr>
<tr><td>页面标题：</td><td><asp:TextBox ID="Title" runat="server" Columns="60" /></td></tr>
<tr><td>关键字：</td><td><asp:TextBox ID="Keywords" runat="server" Columns="60" /></td></tr>
<tr><td>描述：</td><td><asp:TextBox ID="Descriptioin" runat="server" Columns="60" /></td></tr>
<tr><td valign="top">商品介绍：</td><td><fb:HtmlEditor ID="GoodsIntro" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="Save" runat="server" Text="保存" /> <asp:CheckBox ID="SaveCache" runat="server" Text="保存后继续添加同类商品" /></td></tr>
</table>
</form>
</body>
</html>
