<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ImageList" %>
<script type="text/javascript">
function goToFolder(name,sel){var f;if(sel){f=sel.value.substring(sel.value.indexOf('/')+1);if(f!=''&&f.charAt(f.length-1)!='/')f+='/';}else if(name==''){f=key[1].replace(/[^\/]*\/$/,'');}else{f=key[1]+name;}location='ImagesManage.aspx?key='+key[0]+'_'+encodeURIComponent(f);}
function deleteOne(id){if(!confirm('您确定要删除此图片吗？'))return false;location='ImagesManage.aspx?op=1&ids='+id+'&page='+page+'&key='+encodeURIComponent(k);return false;}
function deleteOne1(name){if(!confirm('您确定要删除此目录吗？'))return false;location='ImagesManage.aspx?op=1&IsDir=1&ids='+encodeURIComponent(key[1]+name)+'&key='+encodeURIComponent(k);return false;}
function imageMouseUp(a){prompt('图片地址：',a.href);return false;}
</script>
<p>当前目录：<asp:Literal ID="location" runat="server" /> &nbsp; 转到：<asp:DropDownList ID="dirs" runat="server" /></p>
<p>新建目录：<asp:TextBox ID="dirName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="dirName" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="dirName" ValidationExpression="[^\\/:*?&quot;&lt;&gt;|]+" ErrorMessage="目录名不能含有 \ / : * ? &quot; &lt; &gt; |" />
<asp:Button ID="createDiv" runat="server" Text="新建" /> <asp:Button ID="refresh" runat="server" Text="同步目录中的文件" CausesValidation="False" /></p>
<p>排序：<a id="date" runat="server">时间</a> | <a id="size" runat="server">大小</a> | <a id="path" runat="server">名称</a> | <a id="width" runat="server">尺寸</a></p>
<table>
<tr>
<asp:Repeater ID="FolderList" runat="server">
<ItemTemplate><td align="center"><a href="#" ondblclick="goToFolder('<%# Container.DataItem %>')" onclick="goToFolder('<%# Container.DataItem %>');return false;"><img src="<%# GetImgUrl(Container.DataItem) %>" border="0" /></a><br /><%# GetName(Container.DataItem) %><br /><%# GetDeleteButton(Container.DataItem) %></td></ItemTemplate>
</asp:Repeater>
</tr>
</table>
<table>
<tr>
<asp:Repeater ID="DLImageList" runat="server">
<ItemTemplate><td align="center" valign="bottom"><a id="imgSrc" runat="server" target="_blank"><img id="img" runat="server" border="0" /></a><br />
<asp:Literal ID="name" runat="server" /><br />
<asp:Literal ID="width" runat="server" /> x <asp:Literal ID="height" runat="server" />，<asp:Literal ID="size" runat="server" /><br />
<asp:Literal ID="joinDate" runat="server" /> <a id="del" runat="server" href="#">删除</a></td></ItemTemplate>
</asp:Repeater>
</tr>
</table>
<p><asp:Literal ID="Pager" runat="server" /></p>
