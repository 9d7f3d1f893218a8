<%@ Control Language="C#" AutoEventWireup="false" Inherits="FenbeNor.Web.Admin.Ascx.IndexSetting" %>
<table>
<tr><td>首页标题：</td><td><input type="text" id="IndexTitle" runat="server" size="50" />
<asp:RequiredFieldValidator ID="RIndexTitle" runat="server" ControlToValidate="IndexTitle" ErrorMessage="*" /></td></tr>
<tr><td>首页描述：</td><td><textarea id="IndexMeta" runat="server" rows="3" cols="50"></textarea>
<asp:RequiredFieldValidator ID="RIndexMeta" runat="server" ControlToValidate="IndexMeta" ErrorMessage="*" /></td></tr>
<tr><td>首页关键字：</td><td><textarea id="IndexMetaKeywords" runat="server" rows="3" cols="50"></textarea>
<asp:RequiredFieldValidator ID="RIndexMetaKeyword" runat="server" ControlToValidate="IndexMetaKeywords" ErrorMessage="*" /></td></tr>
<tr><td>首页公告数：</td><td><input type="text" id="BulletinCount" runat="server" size="5" />
<asp:RequiredFieldValidator ID="RBulletinCount" runat="server" ControlToValidate="BulletinCount" ErrorMessage="*" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="BulletinCount" Type="Integer" MinimumValue="1" MaximumValue="50" ErrorMessage="1 到 50" /></td></tr>
<tr><td>推荐商品数：</td><td><input type="text" id="RecommendGoodsCount" runat="server" size="5" />
<asp:RequiredFieldValidator ID="RRecommendGoodsCount" runat="server" ControlToValidate="RecommendGoodsCount" ErrorMessage="*" />
<asp:RangeValidator ID="RgRecommendGoods" runat="server" ControlToValidate="RecommendGoodsCount" Type="Integer" MinimumValue="1" MaximumValue="50" ErrorMessage="1 到 50" /></td></tr>
<tr><td>最新商品数：</td><td><input type="text" id="RecentGoodsCount" runat="server" size="5" />
<asp:RequiredFieldValidator ID="RRecentGoodsCount" runat="server" ControlToValidate="RecentGoodsCount" ErrorMessage="*" />
<asp:RangeValidator ID="RgRecentGoods" runat="server" ControlToValidate="RecentGoodsCount" Type="Integer" MinimumValue="1" MaximumValue="50" ErrorMessage="1 到 50" /></td></tr>
<tr><td>特价商品数：</td><td><input type="text" id="HotGoodsCount" runat="server" size="5" />
<asp:RequiredFieldValidator ID="RHotGoodsCount" runat="server" ControlToValidate="HotGoodsCount" ErrorMessage="*" />
<asp:RangeValidator ID="RgHotGoods" runat="server" ControlToValidate="HotGoodsCount" Type="Integer" MinimumValue="1" MaximumValue="50" ErrorMessage="1 到 50" /></td></tr>
<tr><td>搜索每页商品数：</td><td><input type="text" id="SearchCountPerPage" runat="server" size="5" />
<asp:RequiredFieldValidator ID="RSearchCountPerPage" runat="server" ControlToValidate="SearchCountPerPage" ErrorMessage="*" />
<asp:RangeValidator ID="RgSearchGoods" runat="server" ControlToValidate="SearchCountPerPage" Type="Integer" MinimumValue="1" MaximumValue="100" ErrorMessage="1 到 100" /></td></tr>
</table>
<p><asp:Button ID="IndexSave" runat="server" Text="保存" /></p>
