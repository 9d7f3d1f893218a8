/*
 * Base control for full-page layouts. During OnInit it hooks a Load handler and adds advertisement
 * controls, and on Load it writes today's short date into HeaderBulletinDate. Derived controls
 * fill the title, description and keyword literals through the Binder methods, and override
 * PageType to choose which ads appear.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.WebBase
{
	/// <summary>
	/// Summary description for CalveLiaControlFullPage.
	/// </summary>
	public class CalveLiaControlFullPage : CalveLiaControl
	{
		protected Literal HeaderDescription;
		protected Literal HeaderKeyWords;
		protected Literal HeaderTitle; 
		protected Literal HeaderBulletinDate;
		#region Page_Load Event
		protected  override void OnInit(System.EventArgs e)
		{
			// InitializeComponent runs before base.OnInit, so the ad controls are in Controls
			// before the base init continues.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.CalveLiaControlFullPage_Load);
			this.InitAD();
		}
		
		private void CalveLiaControlFullPage_Load(object sender, System.EventArgs e)
		{
			CalveLiaControlFullPageInitControl();
		}
		#endregion

		/// <summary>
		/// 初始化 页的相关标题权限说明(不包括header 内容) 
		/// </summary> 
		private void CalveLiaControlFullPageInitControl()
		{   
			// ToString("d") uses the current culture's short date pattern.
			BinderLiteral(HeaderBulletinDate ,DateTime.Now.ToString("d"));  
		}
 
		#region Data Bind
		protected void BinderTitle(string title)
		{
			if(Sit.GetError())
			{
				Sit.Write("");
			}
			BinderLiteral(HeaderTitle,title);
		}

		protected void BinderDescription(string description)
		{
			BinderLiteral(HeaderDescription,description);
		}

		protected void BinderKeywords(string keywords)
		{
			BinderLiteral(HeaderKeyWords,keywords);
		}
		#endregion

		#region Init AD
		protected void InitAD()
		{
			Advertisement ad = new Advertisement();
			// Ads with ADMode 4 are skipped. The rest are added when ShowPositioin equals
			// PageType, or is 0, which puts them on every page type.
			for(int i=0; i<ad.ShowedAdvertisements.Length; i++)
			{
				if(ad.ShowedAdvertisements[i].ADMode != 4)
				{
					IndexVertismentBase iv = new IndexVertismentBase();
					if(PageType == ad.ShowedAdvertisements[i].ShowPositioin || ad.ShowedAdvertisements[i].ShowPositioin == 0)
					{
						iv.Advertisement = ad.ShowedAdvertisements[i];
						iv.InitData();
						this.Controls.Add(iv);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// The default of -1 means a derived control that doesn't override this gets only
		/// position-0 ads, unless some ad is stored with position -1.
		/// </summary>
		protected virtual int PageType
		{
			get{ return -1; }
		}
	}
}
