<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="FenbeNor.Web.Admin.AdminConfig" %>
<%@ Register TagPrefix="fb" Namespace="FenbeNor.WebControlLibrary" Assembly="FenbeNor.WebControlLibrary" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>网站设置</title>
<script type="text/javascript">
function selectLogo(){window.open('../Editor/ftb.imagegallery.aspx?isOp=1&rif=-1&cif=-1&parm='+con['Logo'],'gallery','width=700,height=500,resizable=yes,scrollbars=yes');}
window.onload=function(){document.getElementById('qqEdit').value=document.getElementById(con['qqList']).value;};
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="AdminConfig.aspx">基本设置</a> | <a href="AdminSetting.aspx">首页设置</a> | <a href="AddServerClause.aspx">服务条款</a> | <a href="Extend.aspx">SEO 与网址</a> | <a href="UpCert.aspx">备案证书</a></p>
<table>
<tr><td>网店名称：</td><td><input type="text" id="WebName" runat="server" size="40" />
<asp:RequiredFieldValidator ID="RWebName" runat="server" ControlToValidate="WebName" ErrorMessage="*" /></td></tr>
<tr><td>网店地址：</td><td><input type="text" id="WebUrl" runat="server" size="40" />
<asp:RequiredFieldValidator ID="RWebUrl" runat="server" ControlToValidate="WebUrl" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="ReWebUrl" runat="server" ControlToValidate="WebUrl" ValidationExpression="https?://.+" ErrorMessage="网址应以 http:// 开头" /></td></tr>
<tr><td>负责人：</td><td><input type="text" id="WebPrincipal" runat="server" />
<asp:RequiredFieldValidator ID="RWebPrincipal" runat="server" ControlToValidate="WebPrincipal" ErrorMessage="*" /></td></tr>
<tr><td>电话：</td><td><input type="text" id="Telephone" runat="server" />
<asp:RequiredFieldValidator ID="RTelephone" runat="server" ControlToValidate="Telephone" ErrorMessage="*" /></td></tr>
<tr><td>电子邮件：</td><td><input type="text" id="Email" runat="server" size="40" />
<asp:RequiredFieldValidator ID="REmail" runat="server" ControlToValidate="Email" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="ReEmail" runat="server" ControlToValidate="Email" ValidationExpression="[^@\s]+@[^@\s]+" ErrorMessage="电子邮件格式不对" /></td></tr>
<tr><td>网店标志：</td><td><asp:TextBox ID="Logo" runat="server" Columns="50" /> <input type="button" id="upfile" runat="server" value="从媒体库选择" onclick="selectLogo()" /><br />（填写 http:// 开头的图片地址时，保存时下载到 UploadFile 目录）</td></tr>
<tr><td>网店状态：</td><td><asp:RadioButtonList ID="ShopOnOff" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="1">开放</asp:ListItem><asp:ListItem Value="0">关闭</asp:ListItem></asp:RadioButtonList>
关闭原因：<input type="text" id="Reason" runat="server" size="40" />
<asp:RequiredFieldValidator ID="RReason" runat="server" ControlToValidate="Reason" ErrorMessage="*" Visible="False" /></td></tr>
<tr><td>显示访问统计：</td><td><asp:RadioButtonList ID="IsShowStat" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="true">显示</asp:ListItem><asp:ListItem Value="false">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>QQ 列表：</td><td><input type="text" id="qqEdit" size="50" onchange="document.getElementById(con['qqList']).value=this.value" />（名称|号码#名称|号码）<input type="hidden" id="qqList" runat="server" /></td></tr>
<tr><td>版权信息：</td><td><fb:HtmlEditor ID="Copyright" runat="server" /></td></tr>
</table>
<p><input type="submit" id="Add" runat="server" value="保存设置" CausesValidation="false" onclick="if(typeof(Page_ClientValidate)=='function')if(!Page_ClientValidate())return false;" /></p>
<%-- 以下控件的设置在首页设置（AdminSetting）和图片设置（ImagesManage?op=3）中，此处不显示 --%>
<input type="text" id="IndexTitle" runat="server" Visible="False" /><asp:RequiredFieldValidator ID="RIndexTitle" runat="server" Visible="False" ControlToValidate="IndexTitle" />
<textarea id="IndexMeta" runat="server" Visible="False"></textarea><asp:RequiredFieldValidator ID="RIndexMeta" runat="server" Visible="False" ControlToValidate="IndexMeta" />
<textarea id="IndexMetaKeywords" runat="server" Visible="False"></textarea><asp:RequiredFieldValidator ID="RIndexMetaKeyword" runat="server" Visible="False" ControlToValidate="IndexMetaKeywords" />
<input type="text" id="BulletinCount" runat="server" Visible="False" /><asp:RequiredFieldValidator ID="RBulletinCount" runat="server" Visible="False" ControlToValidate="BulletinCount" /><asp:RangeValidator ID="RangeValidator1" runat="server" Visible="False" ControlToValidate="BulletinCount" Type="Integer" MinimumValue="1" MaximumValue="50" />
<input type="text" id="RecommendGoodsCount" runat="server" Visible="False" /><asp:RequiredFieldValidator ID="RRecommendGoodsCount" runat="server" Visible="False" ControlToValidate="RecommendGoodsCount" /><asp:RangeValidator ID="RgRecommendGoods" runat="server" Visible="False" ControlToValidate="RecommendGoodsCount" Type="Integer" MinimumValue="1" MaximumValue="50" />
<input type="text" id="RecentGoodsCount" runat="server" Visible="False" /><asp:RequiredFieldValidator ID="RRecentGoodsCount" runat="server" Visible="False" ControlToValidate="RecentGoodsCount" /><asp:RangeValidator ID="RgRecentGoods" runat="server" Visible="False" ControlToValidate="RecentGoodsCount" Type="Integer" MinimumValue="1" MaximumValue="50" />
<input type="text" id="HotGoodsCount" runat="server" Visible="False" /><asp:RequiredFieldValidator ID="RHotGoodsCount" runat="server" Visible="False" ControlToValidate="HotGoodsCount" /><asp:RangeValidator ID="RgHotGoods" runat="server" Visible="False" ControlToValidate="HotGoodsCount" Type="Integer" MinimumValue="1" MaximumValue="50" />
<input type="text" id="SearchCountPerPage" runat="server" Visible="False" /><asp:RequiredFieldValidator ID="RSearchCountPerPage" runat="server" Visible="False" ControlToValidate="SearchCountPerPage" /><asp:RangeValidator ID="RgSearchGoods" runat="server" Visible="False" ControlToValidate="SearchCountPerPage" Type="Integer" MinimumValue="1" MaximumValue="100" />
<input type="text" id="GoodsPhotoWidth" runat="server" Visible="False" /><asp:RequiredFieldValidator ID="RGoodsPhotoWidth" runat="server" Visible="False" ControlToValidate="GoodsPhotoWidth" /><asp:RangeValidator ID="RgGoodsPhotoWidth" runat="server" Visible="False" ControlToValidate="GoodsPhotoWidth" Type="Integer" MinimumValue="50" MaximumValue="500" />
<asp:RequiredFieldValidator ID="RSmtpServer" runat="server" Visible="False" /><asp:RequiredFieldValidator ID="RSmtpAcount" runat="server" Visible="False" />
<asp:RadioButtonList ID="WaterMark" runat="server" Visible="False" /><asp:RadioButtonList ID="reNameUploadFile" runat="server" Visible="False" />
<asp:DropDownList ID="WaterType" runat="server" Visible="False" /><asp:DropDownList ID="Transparence" runat="server" Visible="False" /><asp:DropDownList ID="WaterPosition" runat="server" Visible="False" />
<asp:TextBox ID="Water" runat="server" Visible="False" /><asp:Literal ID="Message" runat="server" Visible="False" /><asp:TextBox ID="WaterImage" runat="server" Visible="False" /><input type="button" id="UpWaterImage" runat="server" Visible="False" />
<asp:TextBox ID="textColor" runat="server" Visible="False" /><asp:TextBox ID="textFont" runat="server" Visible="False" /><asp:TextBox ID="textSize" runat="server" Visible="False" />
</form>
</body>
</html>
