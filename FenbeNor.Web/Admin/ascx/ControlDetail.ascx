<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.ControlDetail" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>控件详细</title>
<script type="text/javascript">
function checkFields(a,b){if(document.getElementById(a).value==''||document.getElementById(b).value==''){alert('请填写类型和名称！');return false;}return true;}
function checkAttribute(a,b){return checkFields(a,b);}
function checkControl(a,b){return checkFields(a,b);}
</script>
</head>
<body>
<form id="Form1" runat="server">
<p><a href="ControlManage.aspx">控件列表</a> | <a href="ControlManage.aspx?op=1">添加控件</a></p>
<table>
<tr><td>页面命令：</td><td><asp:Literal ID="pageCommand" runat="server" /></td></tr>
<tr><td>说明：</td><td><asp:Literal ID="explan" runat="server" /></td></tr>
<tr><td>引用：</td><td><asp:Literal ID="reference" runat="server" /></td></tr>
<tr><td>实例：</td><td><asp:Literal ID="instance" runat="server" /></td></tr>
<tr><td>备注：</td><td><asp:Literal ID="backup" runat="server" /></td></tr>
</table>
<h4>属性</h4>
<asp:DataGrid ID="attributeList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="Type" HeaderText="类型" />
<asp:BoundColumn DataField="Name" HeaderText="名称" />
<asp:BoundColumn DataField="Explan" HeaderText="说明" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="Edit" Text="修改" CausesValidation="False" /> <asp:LinkButton ID="del" runat="server" CommandName="Del" Text="删除" CausesValidation="False" /></ItemTemplate>
<EditItemTemplate><asp:LinkButton ID="update" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cancel" runat="server" CommandName="Cancel" Text="取消" CausesValidation="False" /> <asp:LinkButton ID="del" runat="server" CommandName="Del" Text="删除" CausesValidation="False" /></EditItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<h4>子控件</h4>
<asp:DataGrid ID="controlList" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="Type" HeaderText="类型" />
<asp:BoundColumn DataField="Name" HeaderText="名称" />
<asp:BoundColumn DataField="Explan" HeaderText="说明" />
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton ID="edit" runat="server" CommandName="Edit" Text="修改" CausesValidation="False" /> <asp:LinkButton ID="del" runat="server" CommandName="Del" Text="删除" CausesValidation="False" /></ItemTemplate>
<EditItemTemplate><asp:LinkButton ID="update" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cancel" runat="server" CommandName="Cancel" Text="取消" CausesValidation="False" /> <asp:LinkButton ID="del" runat="server" CommandName="Del" Text="删除" CausesValidation="False" /></EditItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
