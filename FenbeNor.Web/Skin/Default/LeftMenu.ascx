<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Skin.LeftMenu" %>
<script type="text/javascript">
// 标出当前的分类标签 (订单状态、收件箱/发件箱): 标签的 id 为 navi 加序号
function SetCurrentNavi(index) {
    var tab = document.getElementById("navi" + index);
    if (tab) tab.style.fontWeight = "bold";
}
</script>
<div>
<p>欢迎您，<asp:Literal ID="CurrentUser" runat="server" /></p>
<ul>
<li><a href="MemberShip.aspx?c=1">我的订单</a></li>
<li><a href="MemberShip.aspx?c=2">收货地址</a></li>
<li><a href="MemberShip.aspx?c=7">添加收货地址</a></li>
<li><a href="MemberShip.aspx?c=3">我的收藏</a></li>
<li><a href="MemberShip.aspx?c=11">我的礼品券</a></li>
<li><a href="MemberShip.aspx?c=12">收件箱</a></li>
<li><a href="MemberShip.aspx?c=12&amp;os=1">发件箱</a></li>
<li><a href="MemberShip.aspx?c=13">给店主写信</a></li>
<li><a href="MemberShip.aspx?c=9">个人资料</a></li>
<li><a href="MemberShip.aspx?c=4">修改密码</a></li>
<li><a href="MemberShip.aspx?c=5">修改E-mail</a></li>
<li><a href="MemberShip.aspx?c=6">退出登录</a></li>
</ul>
</div>
