<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.AdminUserTotal" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>会员统计</title>
<script type="text/javascript">
function go(){var q=[];var s=document.getElementsByTagName('select');for(var i=0;i<s.length;i++)q.push(s[i].name+'='+s[i].value);location='AdminUserTotal.aspx?'+q.join('&');}
function sel(name,items,cur){var h='<select name="'+name+'" onchange="go()">';for(var i=0;i<items.length;i++)h+='<option value="'+items[i][0]+'"'+(items[i][0]==cur?' selected':'')+'>'+items[i][1]+'</option>';return h+'</select> ';}
function initNavi(){var y=[[0,'全部年份']],m=[[0,'全年']],g=[[0,'全部会员组']],now=new Date().getFullYear();
 for(var i=now;i>=now-5;i--)y.push([i,i+'年']);for(i=1;i<=12;i++)m.push([i,i+'月']);
 if(con['UserGroupString']!=''){var gs=con['UserGroupString'].split(',');for(i=0;i<gs.length;i++)g.push(gs[i].split('|'));}
 document.getElementById('navi').innerHTML=sel('UserYear',y,con['UserYear'])+sel('UserMonth',m,con['UserMonth'])+sel('UserGroup',g,con['UserGroup']);}
</script>
</head>
<body onload="initNavi()">
<form id="Form1" runat="server">
<p id="navi"></p>
<asp:Label ID="errorMessage" runat="server" Visible="False" />
<asp:DataGrid ID="dataGrid" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn HeaderText="时间" />
<asp:TemplateColumn>
<ItemTemplate><asp:Image ID="img" runat="server" ImageUrl="images/bar.gif" Height="12" /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
