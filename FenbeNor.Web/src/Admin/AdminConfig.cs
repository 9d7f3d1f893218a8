/*
 * Loads the shop's basic settings, open/closed state, statistics flag and QQ list into an admin
 * form, and saves them back. Page_Load emits the client id map on every request, but fills the
 * controls from BasicConfig, OtherConfig and QQConfig only on the first load. Add_ServerClick then
 * writes each config object in turn and calls its Update. A remote logo URL is downloaded into the
 * upload folder first, and a changed shop URL also triggers a Submit update. OnInit runs the
 * BaseInfoSetting permission check before any of this.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;
using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// AdminConfig 的摘要说明。
	/// </summary>
	public class AdminConfig : CalveLiaAdminPage
	{
		/// <summary>
		/// ASP.NET binds each protected control field to the element in the page markup whose id
		/// matches the field name.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputText WebName;
		protected System.Web.UI.HtmlControls.HtmlInputText Email;
		protected System.Web.UI.HtmlControls.HtmlInputButton upfile;
		protected HtmlEditor Copyright;
		protected System.Web.UI.HtmlControls.HtmlInputText IndexTitle;
		protected System.Web.UI.HtmlControls.HtmlTextArea IndexMeta;
		protected System.Web.UI.HtmlControls.HtmlTextArea IndexMetaKeywords;
		protected System.Web.UI.WebControls.RadioButtonList ShopOnOff;
  		protected System.Web.UI.WebControls.RadioButtonList WaterMark;
		protected System.Web.UI.WebControls.RadioButtonList reNameUploadFile;
		protected System.Web.UI.HtmlControls.HtmlInputText BulletinCount;
		protected System.Web.UI.HtmlControls.HtmlInputText RecommendGoodsCount;
		protected System.Web.UI.HtmlControls.HtmlInputText RecentGoodsCount;
		protected System.Web.UI.HtmlControls.HtmlInputText HotGoodsCount;
		protected System.Web.UI.HtmlControls.HtmlInputText SearchCountPerPage;
		protected System.Web.UI.HtmlControls.HtmlInputText GoodsPhotoWidth;
		protected System.Web.UI.HtmlControls.HtmlInputText Reason;
		protected System.Web.UI.HtmlControls.HtmlInputText WebPrincipal;
		protected System.Web.UI.HtmlControls.HtmlInputText Telephone;

		protected System.Web.UI.WebControls.RequiredFieldValidator RWebUrl;
		protected System.Web.UI.WebControls.RequiredFieldValidator REmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReWebUrl;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RWebName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RWebPrincipal;
		protected System.Web.UI.WebControls.RequiredFieldValidator RTelephone;
		protected System.Web.UI.WebControls.RequiredFieldValidator RReason;
		protected System.Web.UI.WebControls.RequiredFieldValidator RIndexTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator RIndexMeta;
		protected System.Web.UI.WebControls.RequiredFieldValidator RIndexMetaKeyword;
		protected System.Web.UI.WebControls.RequiredFieldValidator RBulletinCount;
		protected System.Web.UI.WebControls.RequiredFieldValidator RRecommendGoodsCount;
		protected System.Web.UI.WebControls.RequiredFieldValidator RRecentGoodsCount;
		protected System.Web.UI.WebControls.RequiredFieldValidator RHotGoodsCount;
		protected System.Web.UI.WebControls.RequiredFieldValidator RSearchCountPerPage;
		protected System.Web.UI.WebControls.RequiredFieldValidator RGoodsPhotoWidth;
		protected System.Web.UI.WebControls.RequiredFieldValidator RSmtpServer;
		protected System.Web.UI.WebControls.RequiredFieldValidator RSmtpAcount;
	
		protected System.Web.UI.WebControls.DropDownList WaterType;
		protected System.Web.UI.WebControls.DropDownList Transparence;
		protected System.Web.UI.WebControls.TextBox Water;
		protected System.Web.UI.WebControls.Literal Message;
		protected System.Web.UI.WebControls.TextBox WaterImage;
		protected System.Web.UI.WebControls.DropDownList WaterPosition;
		protected System.Web.UI.WebControls.RangeValidator RgGoodsPhotoWidth;
		protected System.Web.UI.HtmlControls.HtmlInputButton Add;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;	
		protected System.Web.UI.WebControls.RangeValidator RgRecommendGoods;
		protected System.Web.UI.WebControls.RangeValidator RgRecentGoods;
		protected System.Web.UI.WebControls.RangeValidator RgHotGoods;
		protected System.Web.UI.WebControls.RangeValidator RgSearchGoods;
		protected System.Web.UI.HtmlControls.HtmlInputHidden qqList;
		protected System.Web.UI.WebControls.TextBox Logo;
		protected System.Web.UI.HtmlControls.HtmlInputButton UpWaterImage;
		protected System.Web.UI.HtmlControls.HtmlInputText WebUrl;
		protected System.Web.UI.WebControls.TextBox textColor;
		protected System.Web.UI.WebControls.TextBox textFont;
		protected System.Web.UI.WebControls.TextBox textSize;
		protected System.Web.UI.WebControls.RadioButtonList IsShowStat;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Copyright.StyleID = "styleID";
			this.Page.SmartNavigation=false;
			TextAttributes();
			InitScript();
			// Filling the controls only on the first load keeps the posted values, so
			// Add_ServerClick reads what the user entered rather than the stored settings.
			if (!this.IsPostBack) 
			{
				InitData();
				InitAttribute();
				InitQQList();
			}
			
		}


	
		private void InitQQList()
		{
			QQConfig qqInit = new QQConfig();
			// The list string goes into a hidden field, which is posted back and saved by
			// Add_ServerClick, and is also exposed to client script as the global qqs.
			qqList.Value = qqInit.QQListString;
			this.RegisterClientScriptBlock("QQList", "<script>var qqs = \"" + qqInit.QQListString  + "\";</script>");
		}


		private void InitAttribute()
		{
			Copyright.Width = 600;
			Copyright.Height = 100;
			Copyright.FormBar = false;
			Copyright.InsertBar = true;
			Copyright.TableBar = true;
			Copyright.SnapBar = true;
			Copyright.SpecialCharBar = true;
			Copyright.OptionBar = true;
			Copyright.OtherOptionBar = true;
			Copyright.CommStyleBar = true;
	

		}

		private void InitScript()
		{

			// Maps server IDs to rendered ClientIDs in a global con array, so client script can
			// find the logo box, the on/off list and the hidden QQ field. It is emitted on every
			// request because a registered startup script is rendered only for the request that
			// registers it.
			StringBuilder sb = new StringBuilder("<script>var con = Array();"
				+ "con['" + Logo.ID + "'] = '" + Logo.ClientID + "';"
				+ "con['" + ShopOnOff.ID + "'] = '" + ShopOnOff.ClientID + "';");
			sb.Append("con['qqList'] = '" + qqList.ClientID + "';");
			
			sb.Append("</script>");
			
			Page.RegisterStartupScript("con", sb.ToString());
		}
		
		private void InitData()
		{
			BasicConfig basicConfig = new BasicConfig();
			WebName.Value = basicConfig.ShopName;
			WebPrincipal.Value = basicConfig.ShopPrincipal;
			Telephone.Value = basicConfig.Telephone;
			Email.Value = basicConfig.Email;
			Logo.Text = basicConfig.Logo;

			Copyright.Text = basicConfig.Copyright;
			WebUrl.Value = basicConfig.ShopUrl;
 
			OtherConfig c = new OtherConfig();
			ShopOnOff.SelectedValue = c.ShopOnOff;
			// The reason is loaded only when ShopOnOff is "0", the same value for which
			// Add_ServerClick saves it.
			if(c.ShopOnOff == "0")
			{
				Reason.Value = c.OffReason;
			}
			 
			// Lowercasing turns the bool into "true" or "false", which must match the list item
			// values. Add_ServerClick converts the selection back with Convert.ToBoolean, which
			// throws on any other text.
			IsShowStat.SelectedValue = c.IsShowStat.ToString().ToLower();
		}
			 

		private void TextAttributes()
		{
			 
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// Created when the markup has no qqList element, so InitScript, InitQQList and
			// Add_ServerClick still have a control to read and write.
			if(qqList == null)
			{
				qqList = new HtmlInputHidden();
			}

			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Runs after base initialisation and before Load, so the permission check precedes any
			// loading or saving.
			IsHaveAuth();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ShopOnOff.SelectedIndexChanged += new System.EventHandler(this.ShopOnOff_SelectedIndexChanged);
			this.Add.ServerClick += new System.EventHandler(this.Add_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void IsHaveAuth()
		{
			
			CheckAuth(AuthorityName.BaseInfoSetting);
			
		}

		private void Add_ServerClick(object sender, System.EventArgs e)
		{
			BasicConfig config   = new BasicConfig();
			config.ShopName   = WebName.Value ;
			config.ShopPrincipal   = WebPrincipal.Value;
			config.Telephone   = Telephone.Value ;
			config.Email = Email.Value ;

			string sLogo = Logo.Text ;
		
			string logoReg = @"(?i)^http://([\w-]+\.)+[\w-]+(:\d+)?(/[\w.-]+)*/[\w.-]+\.(gif|jpe?g|png|bmp)$";

			if (Regex.IsMatch(sLogo, logoReg))
			{
				// The remote file is saved in the upload folder under the name
				// SFile.GetFileNameFromPath returns. The config then stores the site-relative
				// path, and an SFile record for the file is added.
				string filePath = SFile.UploadFilePath;
				filePath += SFile.GetFileNameFromPath(sLogo);

				TWeb.DownLoadFile(sLogo, filePath);
				config.Logo = "/" + SFile.UploadFilePathForAbsolute + "/" +  SFile.GetFileNameFromPath(sLogo);
				
				SFile tempFile = new SFile();

				tempFile = tempFile.GetNewFile("/" + SFile.GetFileNameFromPath(sLogo));
				tempFile.AddFile();

			}else
			{
				config.Logo = sLogo  ;
			}

			config.Copyright   =	 Copyright.Text;
			bool isUpdateUrl = false;
			// config.ShopUrl still holds the stored value here, so the flag is set only when the
			// URL really changes.
			if(config.ShopUrl != WebUrl.Value)
			{
				config.ShopUrl   =	 WebUrl.Value;
				isUpdateUrl = true;
			}
			config.Update();

			// The Submit, keyed from Sit.Domain, is sent only after the new URL has been saved by
			// config.Update.
			if(isUpdateUrl)
			{
				UpdateConfig updateConfig = new UpdateConfig();
				
				Submit submit = new Submit();
				submit.UserKey = Sit.CreateUserKey(Sit.Domain);
				submit.Update();
			}

			OtherConfig modelOtherConfig = new OtherConfig();
			modelOtherConfig.ShopOnOff = ShopOnOff.SelectedValue;
			// OffReason is assigned only when the shop is set to "0"; for any other value this
			// object's OffReason is left as constructed.
			if(ShopOnOff.SelectedValue == "0")
			{
				modelOtherConfig.OffReason = Reason.Value;
			}
			modelOtherConfig.IsShowStat = Convert.ToBoolean( IsShowStat.SelectedValue);
			modelOtherConfig.Update();
			//qq
			QQConfig qqMo = new QQConfig();
			// Saves whatever is in the hidden field: the string InitQQList put there, unless page
			// script changed it.
			qqMo.QQListString = qqList.Value ;
			qqMo.Update();
				
			MessageBox.Show(this, "保存成功！");
		}


		private void ShopOnOff_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		
	}
}
