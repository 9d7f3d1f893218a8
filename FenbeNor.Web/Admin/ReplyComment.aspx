<%@ Page Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.ReplyComment" %>
<%@ Register TagPrefix="uc" TagName="GoodsHeader" Src="ascx/GoodsHeader.ascx" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>回复评论</title>
</head>
<body>
<form id="Form1" runat="server">
<uc:GoodsHeader runat="server" />
<table cellpadding="4">
<tr><td>评论人：</td><td><asp:Literal ID="Name" runat="server" /></td></tr>
<tr><td>商品：</td><td><asp:Literal ID="GoodsName" runat="server" /></td></tr>
<tr><td>时间：</td><td><asp:Literal ID="Date" runat="server" /></td></tr>
<tr><td valign="top">评论内容：</td><td><textarea id="Content" runat="server" rows="5" cols="60"></textarea></td></tr>
<tr><td valign="top">回复：</td><td><textarea id="ReplyContent" runat="server" rows="5" cols="60"></textarea> <asp:RequiredFieldValidator ID="RReplyContent" runat="server" ControlToValidate="ReplyContent" ErrorMessage="*" /></td></tr>
<tr><td></td><td><input type="submit" id="Submit" runat="server" value="回复" /> <a href="AdminComment.aspx">返回</a></td></tr>
</table>
</form>
</body>
</html>
