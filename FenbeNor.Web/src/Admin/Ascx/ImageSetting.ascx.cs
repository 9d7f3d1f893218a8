/*
 * Admin settings form for image watermarks, product photo size and fill, and renaming of uploaded
 * files. Page_Load always runs InitScript, which attaches client handlers and publishes control
 * ClientIDs to script. It runs InitData only on the first GET, so values the user posts are not
 * overwritten before ImageSave_Click reads them. InitData copies a fresh WaterMarkConfig and
 * Config.Current into the fields. ImageSave_Click copies the fields back, calls Update on both,
 * and can start a background thread that rebuilds thumbnails for the directory chosen in dirs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Configs;


namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		网站图片设置 的摘要说明。
	/// </summary>
	public class ImageSetting : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.RadioButtonList WaterMark;
		protected System.Web.UI.WebControls.DropDownList WaterType;
		protected System.Web.UI.WebControls.TextBox Water;
		protected System.Web.UI.WebControls.TextBox textColor;
		protected System.Web.UI.WebControls.TextBox textFont;
		protected System.Web.UI.WebControls.TextBox textSize;
		protected System.Web.UI.WebControls.TextBox WaterImage;
		protected System.Web.UI.WebControls.DropDownList WaterPosition;
		protected System.Web.UI.WebControls.Literal Message;
		protected System.Web.UI.WebControls.RadioButtonList reNameUploadFile;
		protected System.Web.UI.WebControls.DropDownList Transparence;
		protected System.Web.UI.WebControls.RequiredFieldValidator RGoodsPhotoWidth;
		protected System.Web.UI.WebControls.RangeValidator RgGoodsPhotoWidth;
		protected System.Web.UI.WebControls.CheckBox IsFillPhoto;
		protected System.Web.UI.WebControls.TextBox photoFillColor;
		protected System.Web.UI.WebControls.RequiredFieldValidator RGoodsPhotoHeight;
		protected System.Web.UI.WebControls.RangeValidator RgGoodsPhotoHeight;
		protected System.Web.UI.WebControls.CheckBox isReGetImage;
		protected System.Web.UI.WebControls.DropDownList dirs;
		
		protected System.Web.UI.HtmlControls.HtmlInputText GoodsPhotoWidth; 
		protected System.Web.UI.HtmlControls.HtmlInputText GoodsPhotoHeight; 
		protected System.Web.UI.WebControls.Button ImageSave;
		protected System.Web.UI.HtmlControls.HtmlInputButton UpWaterImage;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			InitScript();
			if(!IsPostBack)
			{
				InitData();
			}
		}

		private void InitScript()
		{
			// switchWater, ShowFillColor and ShowImagePath are client functions not defined here;
			// they find controls through the con map built below.
			WaterMark.Attributes["onclick"]="switchWater()";
			IsFillPhoto.Attributes["onclick"]="ShowFillColor()";
			isReGetImage.Attributes["onclick"]="ShowImagePath()";
			// The rendered IDs of these controls carry the naming-container prefix, so the script
			// writes a JavaScript map from each plain control name to its ClientID.
			System.Text.StringBuilder sb=new System.Text.StringBuilder("<script>var con = Array();");
			//和图片上传插件 的Js文件公用
			sb.Append("con['"+this.WaterImage.ID+"'] = '"+this.WaterImage.ClientID+"';");
			sb.Append("con['Water'] = \""+this.Water.ClientID+"\";");
			sb.Append("con['WaterImage'] = \""+this.WaterImage.ClientID+"\";");
			sb.Append("con['WaterType'] = \""+this.WaterType.ClientID+"\";");
			sb.Append("con['WaterPosition'] = \""+this.WaterPosition.ClientID+"\";");
			sb.Append("con['WaterMark'] = \""+this.WaterMark.ClientID+"\";");
			sb.Append("con['UpWaterImage'] = \""+this.UpWaterImage.ClientID+"\";");
			sb.Append("con['textSize'] = \""+this.textSize.ClientID+"\";");
			sb.Append("con['textFont'] = \""+this.textFont.ClientID+"\";");
			sb.Append("con['textColor'] = \""+this.textColor.ClientID+"\";");
			sb.Append("con['Transparence'] = \""+this.Transparence.ClientID+"\";");
			sb.Append("con['isFillPhoto'] = \""+this.IsFillPhoto.ClientID+"\";");
			sb.Append("con['photoFillColor'] = \""+this.photoFillColor.ClientID+"\";");
			sb.Append("con['isReGetImage'] =  \""+this.isReGetImage.ClientID+"\";");

			sb.Append("</script>");
			// The block is registered under the key "con", so the page emits it only once even if
			// another control registers the same key.
			this.Page.RegisterClientScriptBlock("con",sb.ToString());

			// Both size boxes call the client InputNum function on each key press, and its return
			// value can cancel the keystroke.
			GoodsPhotoHeight.Attributes.Add("onkeydown","return InputNum()"); 
			GoodsPhotoWidth.Attributes.Add("onkeydown","return InputNum()"); 
		}

		/// <summary>
		/// Fills every field from the stored settings. It does not change the Visible state of
		/// controls when the watermark is off, so the markup defaults decide what shows then.
		/// </summary>
		private void InitData()
		{
			

			WaterMarkConfig waterconfig=new WaterMarkConfig();
			
          if(waterconfig.IsOpenWaterMark)
			{
				WaterMark.SelectedValue="1";
				// In the WaterType list, "1" means a text watermark and "0" means an image
				// watermark; ImageSave_Click reads the list back with the same mapping.
				WaterType.SelectedValue = waterconfig.WaterType==FenbeNor.Components.Configs.WaterType.String?"1":"0";
				WaterType.Visible=true;
				WaterPosition.Visible=true;
				if ( waterconfig.WaterType==FenbeNor.Components.Configs.WaterType.String )
				{
					Water.Text=waterconfig.WaterString;
					WaterPosition.SelectedValue=waterconfig.StringPosition;
					Message.Text="请在此输入你要加的水印文字！";
					Water.Visible=true;
				}
				else
				{
					WaterImage.Text=waterconfig.WaterImage;
					WaterPosition.SelectedValue=waterconfig.ImagePosition;
					Message.Text="请上传你要加的水印图片！";
					WaterImage.Visible=true;
					UpWaterImage.Visible=true;
				}
			}
			else
				WaterMark.SelectedValue="0";
			// Sets the selection again by position, index 0 when on and index 1 when off, so the
			// item order of the radio list decides which value ends up selected.
			if(waterconfig.IsOpenWaterMark)
				this.WaterMark.SelectedIndex=0;
			else
				this.WaterMark.SelectedIndex=1;
			// WaterPosition is assigned here and again further down, and the later assignment
			// wins, so the list finally shows ImagePosition whatever the watermark type.
			this.WaterPosition.SelectedValue=waterconfig.StringPosition;
			this.Water.Text=waterconfig.WaterString;
			this.WaterImage.Text=waterconfig.WaterImage;
			this.textSize.Text=waterconfig.WaterSize.ToString();
			// ColorTranslator.ToHtml gives a name such as "Red" for known colors and a "#RRGGBB"
			// string otherwise; the style line then shows the text in that same color as a
			// preview.
			this.textColor.Text=System.Drawing.ColorTranslator.ToHtml(waterconfig.WaterColor);
			this.textColor.Attributes["style"]="color:"+textColor.Text;
			this.textFont.Text=waterconfig.WaterFont.ToString();
			this.textFont.Attributes["style"]="font-family:"+textFont.Text;
			this.WaterPosition.SelectedValue=waterconfig.ImagePosition;
			this.Transparence.Items.Clear();
			// Rebuilds the items 1 to 10 and selects the one equal to WaterTransparence. A stored
			// value outside 1 to 10 selects nothing. On save, SelectedIndex+1 maps the items back,
			// so item "1" is index 0 and item "10" is index 9.
			for (int i=1;i<=10;i++)
			{
				ListItem item=new ListItem(i.ToString());
				if( i==waterconfig.WaterTransparence)
					item.Selected=true;
				this.Transparence.Items.Add(item);
		 
			}

			this.GoodsPhotoHeight.Value=waterconfig.GoodsPhotoHeight.ToString();
			this.GoodsPhotoWidth.Value=waterconfig.GoodsPhotoWidth.ToString();
			this.IsFillPhoto.Checked=waterconfig.IsFillPhoto;
			this.photoFillColor.Text=waterconfig.FillPhotoColor;
			this.photoFillColor.Attributes["style"]="color:"+photoFillColor.Text+";";

			// SFile.GetDirDropDownList fills the list, and its return value is stored back in the
			// field.
			dirs=SFile.GetDirDropDownList(dirs);
			Config jzconfig=Config.Current;
			// A stored "1" selects the first radio item and any other value selects the second;
			// ImageSave_Click writes the flag back with the same mapping.
			if(jzconfig.BasicInfo[Components.Business.Configs.BasicConfigNames.UploadFileRename].ToString()=="1")
				this.reNameUploadFile.SelectedIndex=0;
			else
				this.reNameUploadFile.SelectedIndex=1;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImageSave.Click += new System.EventHandler(this.ImageSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Builds a fresh WaterMarkConfig from the posted fields, saves it, then saves the rename
		/// flag. Both text and image fields are stored whatever type is chosen.
		/// </summary>
		private void ImageSave_Click(object sender, System.EventArgs e)
		{
            WaterMarkConfig waterconfig=new WaterMarkConfig();
			if(this.WaterMark.SelectedValue=="1")
				waterconfig.IsOpenWaterMark=true;
			else
				waterconfig.IsOpenWaterMark =false;

			// Convert.ToInt32 raises an exception for text that is not a whole number, and this
			// happens before any Update call, so nothing is saved in that case.
			waterconfig.GoodsPhotoHeight=System.Convert.ToInt32(GoodsPhotoHeight.Value);
			waterconfig.GoodsPhotoWidth = System.Convert.ToInt32(GoodsPhotoWidth.Value);
			waterconfig.IsFillPhoto=IsFillPhoto.Checked;
			waterconfig.FillPhotoColor = photoFillColor.Text;

			// The one WaterPosition selection is written to both StringPosition and ImagePosition,
			// so the two positions are always saved equal.
			waterconfig.WaterType = (WaterType.SelectedValue == "1") ? FenbeNor.Components.Configs.WaterType.String : FenbeNor.Components.Configs.WaterType.Image;
			waterconfig.WaterString=Water.Text;
			waterconfig.StringPosition=WaterPosition.SelectedValue;
			waterconfig.WaterImage=WaterImage.Text;
			waterconfig.ImagePosition=WaterPosition.SelectedValue;

			waterconfig.WaterSize=(int )Sit.GetID(textSize.Text);
			waterconfig.WaterFont=textFont.Text;
			// For example, the third item ("3") has SelectedIndex 2, which is stored as 3.
			waterconfig.WaterTransparence=Transparence.SelectedIndex+1;
			// ColorTranslator.FromHtml throws on text it cannot parse. The empty catch lets the
			// save go on with whatever WaterColor the new config already holds.
			try
			{
				waterconfig.WaterColor=System.Drawing.ColorTranslator.FromHtml(textColor.Text);
			}
			catch{}
			waterconfig.Update();

			//是否重命名上传图片
			Config jzconfig=Config.Current;
			// The first radio item is stored as "1" and the second as "0", matching how InitData
			// reads the flag back.
			jzconfig.BasicInfo[Components.Business.Configs.BasicConfigNames.UploadFileRename]=this.reNameUploadFile.SelectedIndex==0?"1":"0";
			jzconfig.Update();

			MessageBox.Show(this.Page,"保存成功！");


			// The thread is started and not joined, so the response returns at once while the
			// thumbnails are rebuilt in the background for dirs.SelectedValue.
			if(this.isReGetImage.Checked==true)
			{//执行更新图片，只有选择更新的时候才执行更新
				Components.Business.ReGetThumbnailImage reget=new Components.Business.ReGetThumbnailImage(dirs.SelectedValue);
				System.Threading.Thread getImageThread=new System.Threading.Thread(new System.Threading.ThreadStart(reget.ReGetThumbnailImageOfPath));
				getImageThread.Start();
			}

		}
	}
}
