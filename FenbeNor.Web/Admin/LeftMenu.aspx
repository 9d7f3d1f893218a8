<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.LeftMenu" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>管理菜单</title>
<base target="main" />
</head>
<body>
<form id="Form1" runat="server">
<table width="100%">
<tr><th>商品管理</th></tr>
<tr><td><a href="ViewGoods.aspx">商品列表</a><br /><a href="AddGoods.aspx">添加商品</a><br /><a href="AdminClass.aspx">商品分类</a><br /><a href="AddClass.aspx">添加分类</a><br /><a href="GoodsExtend.aspx">扩展属性</a><br /><a href="GoodsProvider.aspx">供货商</a><br /><a href="AdminComment.aspx">商品评论</a><br /><a href="AdminGoodsSetting.aspx">缺货处理</a></td></tr>
<tr><th>订单与销售</th></tr>
<tr><td><a href="AdminOrderForm.aspx">订单管理</a><br /><a href="AdminSendMethod.aspx">配送方式</a><br /><a href="AdminPayMent.aspx">支付方式</a><br /><a href="AdminOnlinePay.aspx">在线支付</a><br /><a href="AdminSalesPromotion.aspx">优惠策略</a><br /><a href="AdminGiftCertificate.aspx">礼券管理</a></td></tr>
<tr><th>会员</th></tr>
<tr><td><a href="MemberList.aspx">会员列表</a><br /><a href="AdminUser.aspx?groupID=-1">会员管理</a><br /><a href="UserGroup.aspx">会员组</a><br /><a href="SendEmail.aspx?groupID=-1">邮件群发</a><br /><a href="AdminSiteMessage.aspx?state=1">站内短信</a><br /><a href="AdminLeaveWord.aspx">留言管理</a></td></tr>
<tr><th>内容</th></tr>
<tr><td><a href="AdminArticle.aspx">文章管理</a><br /><a href="AdminArticleClass.aspx">文章分类</a><br /><a href="AdminBulletin.aspx">公告管理</a><br /><a href="HelpList.aspx">帮助管理</a><br /><a href="HelpClass.aspx">帮助分类</a><br /><a href="AdminLink.aspx">友情链接</a><br /><a href="AdminNavigation.aspx">导航栏</a><br /><a href="AdminVertisement.aspx">广告管理</a><br /><a href="Research.aspx">调查管理</a><br /><a href="AdminCustomerServiceIM.aspx">在线客服</a><br /><a href="ImagesManage.aspx">媒体库</a></td></tr>
<tr><th>系统</th></tr>
<tr><td><a href="AdminConfig.aspx">基本设置</a><br /><a href="AdminSetting.aspx">首页设置</a><br /><a href="AddServerClause.aspx">服务条款</a><br /><a href="AdminEmail.aspx">邮件设置</a><br /><a href="AdminTemplate.aspx">模板管理</a><br /><a href="Extend.aspx">搜索引擎优化</a><br /><a href="UpCert.aspx">备案证书</a><br /><a href="Administrator.aspx">管理员</a><br /><a href="PassWord.aspx">修改密码</a><br /><a href="AdminData.aspx">数据库备份</a><br /><a href="AdminRestoreData.aspx">数据库恢复</a><br /><a href="CheckKey.aspx">授权激活</a></td></tr>
<tr><th>统计</th></tr>
<tr><td><a href="BrowseStat.aspx">访问统计</a><br /><a href="AdminOrderTotal.aspx">订单统计</a><br /><a href="AdminGoodsTotal.aspx">商品统计</a><br /><a href="AdminSaleCount.aspx">销售排行</a><br /><a href="AdminUserTotal.aspx">会员统计</a></td></tr>
<tr><td id="version" runat="server"></td></tr>
</table>
</form>
</body>
</html>
