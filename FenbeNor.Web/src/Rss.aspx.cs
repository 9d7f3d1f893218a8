/*
 * Serves an RSS-style XML feed. Page_Load reads the ID and Type query values, lets a
 * Components.Business.Rss object build the XML for the chosen kind of content, and writes it as
 * the response before ending it. InitData fills the same object's channel fields from the site
 * config and the request URL. Both methods share the rss and c fields and set them again before
 * using them.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web
{
	/// <summary>
	/// Rss 的摘要说明。
	/// </summary>
	public class Rss : CalveLiaWebPage
	{
		private Components.Business.Rss rss=null;
		private Config c=null;

		private string id=string.Empty;
		private string type=string.Empty;
		private string XMLstring=string.Empty;

		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing ID becomes "0" and a missing Type becomes "10". Because "10" matches no
			// case below, a request with no Type gets an empty body.
			id=(Request.QueryString["ID"]!=null)?Request.QueryString["ID"].ToString():"0";
			type=(Request.QueryString["Type"]!=null)?Request.QueryString["Type"].ToString():"10";
			
			c=Config.Current;

			rss=new Components.Business.Rss();
			
			// Each case adds a section label after the configured index title. For example,
			// Type=1&ID=5 passes 5 to GetGoodsDataXML. Types 2 and 3 never read ID, and a
			// non-numeric ID makes Convert.ToInt32 throw for types 0 and 1.
			switch(type)
			{
				case "0":  //获得一篇文章
					rss.Title=c.BasicInfo[Components.Business.Configs.BasicConfigNames.IndexTitle].ToString()+"→信息中心";
					XMLstring=rss.GetArticleDataXML(Convert.ToInt32(id));
					break;
				case "1":   //获得一种类型商品的XML
					rss.Title=c.BasicInfo[Components.Business.Configs.BasicConfigNames.IndexTitle].ToString()+"→商品中心";
					XMLstring=rss.GetGoodsDataXML(Convert.ToInt32(id));
					break;
				case "2":
					rss.Title=c.BasicInfo[Components.Business.Configs.BasicConfigNames.IndexTitle].ToString()+"→推荐商品";
					XMLstring=rss.GetRecommendGoods();
					break;
				case "3":
					rss.Title=c.BasicInfo[Components.Business.Configs.BasicConfigNames.IndexTitle].ToString()+"→特价商品";
					XMLstring=rss.GetSaleGoods();
					break;
				default:
					XMLstring=string.Empty;
					break;
			}

			// Response.End stops the page after the XML is written, so no page markup follows it.
			Response.ContentType="text/xml";
			Response.Write(XMLstring);
			Response.End();
		}

		/// <summary>
		/// 初始化数据
		/// </summary>
		public void InitData()
		{
			c=Config.Current;

			rss=new Components.Business.Rss();
			//获取XML基本信息
			rss.Title=c.BasicInfo[Components.Business.Configs.BasicConfigNames.IndexTitle].ToString();
			// Ampersands in the URL are escaped so the link stays valid as XML text.
			rss.Link=Request.Url.ToString().Replace("&","&amp;");
			rss.Description=c.BasicInfo[Components.Business.Configs.BasicConfigNames.IndexDescription].ToString();
			rss.Copyright=c.BasicInfo[Components.Business.Configs.BasicConfigNames.Copyright].ToString().Replace("&"," ").Replace("<br>","\n");
			rss.LastBuildDate=DateTime.Now.ToString();
			rss.Generator="FenbeNor RSSGen";
			
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
