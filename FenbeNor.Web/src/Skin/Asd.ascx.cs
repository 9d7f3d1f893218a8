/*
 * Shows one advertisement. It is chosen by AdID, or by Flag when AdID is 0. The link is hidden by
 * default and made visible only for an enabled, error-free advertisement with ADMode 4. Within it,
 * ADType 0 shows an image and any other type shows the advertisement's content text.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Web.UI.WebControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Utility;
	
	/// <summary>
	/// Asd 的摘要说明。
	/// </summary>
	public class Asd : CalveLiaControl
	{
		//广告ID
		private int adID = 0;
		
		//广告 Flag
		private string flag = "";
		
		public int AdID
		{
			get
			{
				return adID;
			}
			set {adID = value;}
		}
		
		public string Flag
		{
			get{return flag;}
			set{flag = value;}
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			//以默认方式隐藏所有控件
			CustomLink.Visible = false;
			
			// AdID takes precedence, and Flag is used only when AdID is 0.
			if(AdID == 0)
			{
				if(Flag == "")
				{
					// With neither AdID nor Flag set, the exception stops the page.
					throw new Exception("广告控件需要您设置AdID(广告ID)或Flag(引用标记)");	
				}
				ad = new FenbeNor.Components.Business.Advertisement(Flag);
			}
			else
				ad = new FenbeNor.Components.Business.Advertisement(AdID);
				
			// For any other advertisement the link stays hidden, as set above.
			if(ad.Enabled && !ad.HaveError && ad.ADMode == 4)
			{
				CustomLink.Visible = true;
				if(ad.ADType == 0)
				{
					CustomImage.Visible = true;
					CustomLiteral.Visible = false;
					// The image path gets the "../../" prefix, while LinkUrl is used unchanged.
					CustomImage.ImageUrl = "../../" + ad.ImgUrl;
				}
				else
				{
					CustomImage.Visible = false;
					CustomLiteral.Visible = true;
					CustomLiteral.Text = ad.Content;
				}
				CustomLink.NavigateUrl = ad.LinkUrl;
				CustomLink.ToolTip = ad.Title;
				CustomLink.Target = "_blank";
			}
		}

		protected HyperLink CustomLink;
		protected Image CustomImage;
		protected FenbeNor.Components.Business.Advertisement ad;
		protected Literal CustomLiteral;
	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
