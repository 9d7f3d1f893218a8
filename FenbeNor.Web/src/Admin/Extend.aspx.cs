/*
 * Admin page for search-engine and URL-rewrite settings. OnInit runs the authority check.
 * Page_Load takes c from Config.Current, and whenever a type query value is present, InitData
 * writes a SetValue script call with an engine link and count for the shop domain, fetched fresh
 * or taken from the cache. Only the first GET fills the controls, through InitAttribute. Both save
 * buttons go through Save, which writes the three settings back, and the SiteMap button
 * regenerates the sitemap files.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.WebBase;
using FenbeNor.Components;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// 扩展信息
	/// </summary>
	public class Extend : CalveLiaAdminPage
	{ 
		protected System.Web.UI.WebControls.RadioButtonList state;
		protected System.Web.UI.WebControls.TextBox countText;
		protected System.Web.UI.HtmlControls.HtmlAnchor map;
		protected System.Web.UI.WebControls.Button submit;
		protected System.Web.UI.WebControls.Button saveUrlwriteConfig;
		protected System.Web.UI.WebControls.RadioButton enabledRewrite;
		protected System.Web.UI.WebControls.RadioButton noEnabledRewrite;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hi;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		protected System.Web.UI.WebControls.Button SiteMap;
		#region 属性
		private string type = "1";
		private Config c=null;
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.Page.SmartNavigation = false;
			c = Config.Current;
			type = Request.QueryString["type"];
			// type is null when the query value is absent, and then InitData is skipped; this runs
			// on postbacks too.
			if(type != null)InitData();
			// Only on the first request, because on postback view state restores the list items
			// and adding them again would duplicate them.
			if(!IsPostBack)
			{				
				InitAttribute();
			}

			// Exposes the hidden field's client id to page script as con[serverId], since the
			// rendered id can differ from the server id.
			this.Page.RegisterClientScriptBlock("con","<script>var con = Array();con['"+hi.ID+"'] = '"+hi.ClientID+"';</script>");
		}
		/// <summary>
		/// 初始化属性
		/// </summary>
		private void InitAttribute()
		{
            if (map != null)
            {
                string url = Sit.SiteUrlAndPath;
                map.HRef = url + Components.Business.SiteMap.FileNames[0];
                map.InnerText = map.HRef;
            }
			if(state!=null)
			{
				state.Items.Add(new ListItem("开启","1"));
				state.Items.Add(new ListItem("关闭","0"));
				// Settings are kept as strings with "1" meaning on, so any other value selects the
				// off item.
				if(c.BasicInfo[BasicConfigNames.EnabledSEO].ToString() == "1")
					state.Items[0].Selected = true;
				else
					state.Items[1].Selected = true;
			}
			if(c.BasicInfo[BasicConfigNames.EnableRewrite].ToString() == "1")
			{
				noEnabledRewrite.Checked = false;
				enabledRewrite.Checked = true;
			}
			else
			{
				noEnabledRewrite.Checked = true;
				enabledRewrite.Checked = false;
			}
			if(countText!=null)countText.Text = c.BasicInfo[BasicConfigNames.UrlWriteCount].ToString();
		}
		string GetFullDomain()
		{
			string path;
			Config c = Config.Current;
			path = c.BasicInfo[BasicConfigNames.ShopUrl].ToString().ToLower().Replace("http://","").Replace("/","");
			return path;
		}

		/// <summary>
		/// 初始化数据
		/// </summary>
		private void InitData()
		{
			string link;
			string count;
			// Each key joins a prefix, the domain key and the engine type, so every engine is
			// cached apart per shop: domain "shoppath" with type "2" gives "linkshoppath2" and
			// "countshoppath2". Only the link key is tested for presence.
			string[] cs = new string[]{"link" + GetFullDomain() + this.type,"count" + GetFullDomain() + this.type};
			if(Components.Utility.Cache.GetCache(cs[0])==null)
			{
				// Types "1" to "6" each pick one engine's URL and count lookups, and any other
				// value falls back to the same calls as "1".
				switch(this.type)
				{
					case "1":
						link = WebSeo.GetGoogleUrl(GetFullDomain());
						count = WebSeo.GetGoogleCount(GetFullDomain());
						break;
					case "2":
						link = WebSeo.GetBaiDuUrl(GetFullDomain());
						count = WebSeo.GetBaiDuCount(GetFullDomain());
						break;
					case "3":
						link = WebSeo.GetYahooUrl(GetFullDomain(),false);
						count = WebSeo.GetYahooCount(GetFullDomain());
						break;
					case "4":
						link = WebSeo.GetZhongSouUrl(GetFullDomain());
						count = WebSeo.GetZhongSouCount(GetFullDomain());
						break;
					case "5":
						link = WebSeo.GetSinaUrl(GetFullDomain());
						count = WebSeo.GetSinaCount(GetFullDomain());
						break;
					case "6":
						link = WebSeo.Get163Url(GetFullDomain());
						count = WebSeo.Get163Count(GetFullDomain());
						break;
					default:
						link = WebSeo.GetGoogleUrl(GetFullDomain());
						count = WebSeo.GetGoogleCount(GetFullDomain());
						break;
				}
				Components.Utility.Cache.AddCache(cs[0],link);
				Components.Utility.Cache.AddCache(cs[1],count);
			}
			else
			{
				link = Components.Utility.Cache.GetCache(cs[0]).ToString();
				count = Components.Utility.Cache.GetCache(cs[1]).ToString();
			}
			// Each value is JavaScript-string-encoded before it is placed inside quotes in the
			// SetValue(type, count, link) call passed to Sit.Write.
			Sit.Write("SetValue('"+HttpUtility.JavaScriptStringEncode(this.type)+"','"+HttpUtility.JavaScriptStringEncode(count)+"',\""+HttpUtility.JavaScriptStringEncode(link)+"\")");
		
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Runs after base.OnInit, so the authority check happens before Page_Load and any
			// click handler.
			IsHaveAuth();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.SiteMap.Click += new System.EventHandler(this.SiteMap_Click);
			this.saveUrlwriteConfig.Click += new System.EventHandler(this.saveUrlwriteConfig_Click);
			this.submit.Click += new System.EventHandler(this.submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void IsHaveAuth()
		{
			CheckAuth(AuthorityName.AdminExtend);
		}

		private void submit_Click(object sender, System.EventArgs e)
		{
			Save();
		}

		private void Save()
		{
			this.c = new Config();
			this.c.BasicInfo[BasicConfigNames.UrlWriteCount] = countText.Text;
			this.c.BasicInfo[BasicConfigNames.EnabledSEO] = state.SelectedValue;
			// Stored as "1" or "0", the same form InitAttribute compares against when the page is
			// reloaded.
			this.c.BasicInfo[BasicConfigNames.EnableRewrite] = enabledRewrite.Checked==true?"1":"0";

			RewriteConfig.ClearCache();

			this.c.Update();
			UrlLink.RC = null;
			this.Controls.Add(new System.Web.UI.LiteralControl("<script>alert(\"保存成功！\")</script>"));
		}

		private void saveUrlwriteConfig_Click(object sender, System.EventArgs e)
		{
			Save();
		}

		private void SiteMap_Click(object sender, System.EventArgs e)
		{
			Components.Business.SiteMap sm = new Components.Business.SiteMap();
			sm.CreateSiteMaps(true);
			this.Controls.Add(new System.Web.UI.LiteralControl("<script>alert(\"SiteMap生成成功！\")</script>"));
		}
	}
}
