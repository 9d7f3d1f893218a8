/*
 * Base page for front-end pages. It sets the folder layer to 0, and on every Load it registers a
 * cached client script for image fallback and resizing. On first loads it also records a browse
 * statistic. AddStatistic inserts one record holding user, path, IP and date, then keeps an
 * application-wide browse count, seeding it from the stored total the first time.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Business;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace FenbeNor.Components.WebBase
{
	/// <summary>
	/// Summary description for CalveLiaWebPage.
	/// </summary>
	 public class CalveLiaWebPage : CalveLiaPage
	 {
		 protected override void OnInit(EventArgs e)
		 {
			 // Set before base.OnInit so the value is in place for the rest of the init chain.
			 Sit.CurrentFolderLayer = 0;
			 this.Load += new System.EventHandler(this.Page_Load);
			 base.OnInit (e);
		 }

		private void Page_Load(object sender, System.EventArgs e)
		{
			InitScript();
			if(!IsPostBack)AddStatistic();
		}

		private void AddStatistic()
		{
			Statistic stat = new Statistic();
			// Default user label, kept when there is no UserInfo cookie.
			string u = "匿名";
			if(Utility.Cookie.GetCookie("UserInfo") != null)
			{
				User user = new User();
				// Element 1 of the user cookie is stored as the browsing user.
				u = user.Cookie[1];
			}
			stat.BrowseUser = u;
			stat.BrowsePage = Request.Path;
			stat.BrowseIP = Request.UserHostAddress;
			// Only the date is kept; the time of day is dropped.
			stat.BrowseTime = System.DateTime.Now.Date;
			stat.Insert();

			if(Application["BrowseAmount"] != null)
			{
				// Lock and UnLock stop concurrent requests from losing increments; the cast needs
				// the stored value to be an Int64.
				Application.Lock();
				Application["BrowseAmount"] = (System.Int64)Application["BrowseAmount"] + 1;
				Application.UnLock();
			}
			else
			{
				// The first request seeds the counter from the stored total instead of
				// incrementing.
				Application["BrowseAmount"] = stat.GetBrowseAmount();
			}
		}

		private void InitScript()
		{
			// The script is built once and cached under this key; later requests reuse the cached
			// text for as long as the cache holds it.
			string key = "CalveLiaWebPage.InitScript";
			object o = Utility.Cache.GetCache(key);
			StringBuilder s = new StringBuilder();
			string content;

			if(o == null)
			{
				Config config = Config.Current;
				Utility.CYVORIASkin skin = Utility.CYVORIASkin.Current;
				// The skin name and default image path become JavaScript globals, which
				// goodsImageError joins into the fallback source Skin/<skin><image>.
				s.Append("var CurrentSkinName = '" + config.CurrentTemplate + "';");
				s.Append("var DefaultGoodsPic = '" + skin.DefaultGoodsImage + "';");
				s.Append(@"function goodsImageError(object)
{
	var o = null;
	if(window.event != null)o = window.event;
	if(o != null)
	{
		o.srcElement.onerror = null;
		o.srcElement.style.visibility = ""visible"";
		o.srcElement.src = ""Skin/"" + CurrentSkinName + DefaultGoodsPic;
		o.srcElement.onerror = null;
	}
}

function setBigImageNewSize(object)
{
	if(window.event == null)return;
	var src = window.event.srcElement;
	var maxWidth = src.attributes[""MaxWidth""];
	src.style.visibility = ""visible"";
	if(maxWidth != null)
	{
		maxWidth = parseInt(maxWidth.value);
		//alert(maxWidth);
		if(src.width > maxWidth || src.height > maxWidth)
		{
			var s = new Size(src.width,src.height);
			s = GetSizeForMax(s,maxWidth);
			if(s.Width != 0 && s.Height != 0)
			{
				src.width = s.Width;
				src.height = s.Height;
			}
			//src.width = 100;
			//src.height = 100;
			src.onerror = goodsImageError;
			if(!src.loaded)
			{
				src.loaded = true;
			}
			else
			{
				src.onload = null;
			}
			src.src = src.src;
		}
		//alert(src.width);
	}
}");

				content = s.ToString();
				Utility.Cache.AddCache(key,content,true);
			}
			else
			{
				content = o.ToString();
			}

			// Registering under a fixed key means the block is emitted once per page even if
			// registered again.
			this.Page.RegisterClientScriptBlock(key,"<script>" + content + "</script>");
		}
	 }
}
