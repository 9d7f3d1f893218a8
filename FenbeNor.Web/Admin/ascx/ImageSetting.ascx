<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ImageSetting" %>
<script type="text/javascript">
function switchWater(){var on=document.getElementById(con['WaterMark']+'_0').checked;document.getElementById('waterRows').style.display=on?'':'none';}
function ShowFillColor(){document.getElementById(con['photoFillColor']).disabled=!document.getElementById(con['isFillPhoto']).checked;}
function ShowImagePath(){document.getElementById('reGetPath').style.display=document.getElementById(con['isReGetImage']).checked?'':'none';}
function upWater(){var u=prompt('请输入水印图片地址（相对网站根目录，如 UploadFile/water.png）：',document.getElementById(con['WaterImage']).value);if(u!=null)document.getElementById(con['WaterImage']).value=u;}
</script>
<table>
<tr><td>水印：</td><td><asp:RadioButtonList ID="WaterMark" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="1">开启</asp:ListItem><asp:ListItem Value="0">关闭</asp:ListItem></asp:RadioButtonList></td></tr>
<tbody id="waterRows">
<tr><td>水印类型：</td><td><asp:DropDownList ID="WaterType" runat="server"><asp:ListItem Value="1">文字水印</asp:ListItem><asp:ListItem Value="0">图片水印</asp:ListItem></asp:DropDownList>
<asp:Literal ID="Message" runat="server" /></td></tr>
<tr><td>水印文字：</td><td><asp:TextBox ID="Water" runat="server" /> 颜色 <asp:TextBox ID="textColor" runat="server" Columns="8" /> 字体 <asp:TextBox ID="textFont" runat="server" Columns="10" /> 大小 <asp:TextBox ID="textSize" runat="server" Columns="4" /></td></tr>
<tr><td>水印图片：</td><td><asp:TextBox ID="WaterImage" runat="server" /> <input type="button" id="UpWaterImage" runat="server" value="选择图片" onclick="upWater()" /></td></tr>
<tr><td>水印位置：</td><td><asp:DropDownList ID="WaterPosition" runat="server">
<asp:ListItem Value="8">左上</asp:ListItem><asp:ListItem Value="7">中上</asp:ListItem><asp:ListItem Value="6">右上</asp:ListItem>
<asp:ListItem Value="5">左中</asp:ListItem><asp:ListItem Value="4">正中</asp:ListItem><asp:ListItem Value="3">右中</asp:ListItem>
<asp:ListItem Value="2">左下</asp:ListItem><asp:ListItem Value="1">中下</asp:ListItem><asp:ListItem Value="0">右下</asp:ListItem>
</asp:DropDownList> 透明度 <asp:DropDownList ID="Transparence" runat="server" /></td></tr>
</tbody>
<tr><td>缩略图宽：</td><td><input type="text" id="GoodsPhotoWidth" runat="server" size="5" />
<asp:RequiredFieldValidator ID="RGoodsPhotoWidth" runat="server" ControlToValidate="GoodsPhotoWidth" ErrorMessage="*" />
<asp:RangeValidator ID="RgGoodsPhotoWidth" runat="server" ControlToValidate="GoodsPhotoWidth" Type="Integer" MinimumValue="50" MaximumValue="500" ErrorMessage="50 到 500" /></td></tr>
<tr><td>缩略图高：</td><td><input type="text" id="GoodsPhotoHeight" runat="server" size="5" />
<asp:RequiredFieldValidator ID="RGoodsPhotoHeight" runat="server" ControlToValidate="GoodsPhotoHeight" ErrorMessage="*" />
<asp:RangeValidator ID="RgGoodsPhotoHeight" runat="server" ControlToValidate="GoodsPhotoHeight" Type="Integer" MinimumValue="50" MaximumValue="500" ErrorMessage="50 到 500" /></td></tr>
<tr><td>补白：</td><td><asp:CheckBox ID="IsFillPhoto" runat="server" Text="缩略图不足部分用颜色补足" /> <asp:TextBox ID="photoFillColor" runat="server" Columns="8" /></td></tr>
<tr><td>上传文件改名：</td><td><asp:RadioButtonList ID="reNameUploadFile" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="1">改名</asp:ListItem><asp:ListItem Value="0">不改名</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>重新生成：</td><td><asp:CheckBox ID="isReGetImage" runat="server" Text="按新设置重新生成缩略图" /> <span id="reGetPath">目录 <asp:DropDownList ID="dirs" runat="server" /></span></td></tr>
</table>
<p><asp:Button ID="ImageSave" runat="server" Text="保存" /></p>
