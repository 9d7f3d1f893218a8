/*
 * Edits one advertisement record. On the first request it loads the record chosen by Sit.GetID
 * into the form, or deletes it when the query asks for that. On submit it copies the form back
 * into an Advertisement and either updates or inserts it. Every load also emits a client script
 * that maps fixed field keys to the controls' client IDs. After saving or deleting, the page
 * redirects to the advertisement list page.
 */
using System;
using System.Text;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components;
using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// AdminVertisementEdit 的摘要说明。
	/// </summary>
	public class AdminVertisementEdit : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.DropDownList adMode;
        protected System.Web.UI.WebControls.DropDownList showLocation;
		protected System.Web.UI.WebControls.TextBox left;
		protected System.Web.UI.WebControls.TextBox top;
		protected System.Web.UI.WebControls.TextBox width;
		protected System.Web.UI.WebControls.TextBox height;
		protected System.Web.UI.WebControls.RadioButton adType0;
		protected System.Web.UI.WebControls.RadioButton adType1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.TextBox imgUrl;
		protected System.Web.UI.WebControls.TextBox linkUrl;
		protected System.Web.UI.WebControls.TextBox keyFlag;
		protected System.Web.UI.WebControls.TextBox title;
		protected System.Web.UI.WebControls.TextBox startTime;
		protected System.Web.UI.WebControls.TextBox endTime;
		protected System.Web.UI.WebControls.RadioButton show;
		protected System.Web.UI.WebControls.RadioButton show1;
		protected System.Web.UI.WebControls.Button submit;
		protected FenbeNor.WebControlLibrary.HtmlEditor content;

			/// <summary>
			/// Shared by Page_Load, InitData and submit_Click. Page_Load sets it to an empty
			/// Advertisement on every request, and InitData and submit_Click replace it with a
			/// record loaded by ID.
			/// </summary>
			private Advertisement ad;
			/// <summary>
			/// Set from Sit.GetID in InitData and submit_Click. Its value is not kept between
			/// requests, because each request gets a new page instance.
			/// </summary>
			private int id;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 实例化
			this.ad = new Advertisement();
			// 不是提交的情况下初始化数据
			if(!Page.IsPostBack)
			{
				// Only the first request fills the controls; on a postback the browser's posted
				// values stay in the controls for submit_Click to read.
				this.InitData();
			}
			// Runs on postbacks too, because startup scripts must be registered again on every
			// request that renders the page.
			this.InitScript();
		}


        #region 脚本操作
        /// <summary>
        /// 脚本加载
        /// </summary>
        private void InitScript()
        {
            // 日期控件
            this.startTime.Attributes["onclick"] = "getDateString(this,oCalendarChs)";
            this.endTime.Attributes["onclick"] = "getDateString(this,oCalendarChs)";
            StringBuilder sb = new StringBuilder();
            // The keys are fixed strings and the values are generated client IDs, so renaming a
            // control changes only the value. Note that key 'adType' maps to adType0. The page's
            // InitScript() function is called once con is filled.
            sb.Append("<script>var con = new Array();");
            sb.Append("con['adType'] = '" + this.adType0.ClientID + "';\n");
            sb.Append("con['adType1'] = '" + this.adType1.ClientID + "';\n");
            sb.Append("con['name'] = '" + this.name.ClientID + "';\n");
            sb.Append("con['adMode'] = '" + this.adMode.ClientID + "';\n");
            sb.Append("con['linkUrl'] = '" + this.linkUrl.ClientID + "';\n");
            sb.Append("con['imgUrl'] = '" + this.imgUrl.ClientID + "';\n");
            sb.Append("con['title'] = '" + this.title.ClientID + "';\n");
            sb.Append("con['show'] = '" + this.show.ClientID + "';\n");
            sb.Append("con['show1'] = '" + this.show1.ClientID + "';\n");
            sb.Append("InitScript();\n");
            sb.Append("</script>");
            // Registered under the key "con"; a second registration with the same key on the same
            // page is ignored.
            this.RegisterStartupScript("con", sb.ToString());
        }
        #endregion

        #region Web Form Control Event
		private void InitData()
		{
			id = Sit.GetID();
			// ty=del deletes the record and redirects before any form data is loaded;
			// Response.Redirect ends the request here, so the code below does not run.
			if(Request.QueryString["ty"] == "del")
			{
				ad.Delete(id);
				Response.Redirect("AdminVertisement.aspx");
			}
			// When HaveError is set, the controls are left blank and the button is relabelled for
			// adding.
			ad = new Advertisement(id);
			if(!ad.HaveError)
			{
				// 取得广告类型
				if (ad.ADType == 0)
				{
					this.adType0.Checked = true;
					this.adType1.Checked = false;

				}
				else
				{
					this.adType0.Checked = false;
					this.adType1.Checked = true;
				}
				// Name is set here only for modes above 3, and again below whenever the stored
				// name is not empty.
				if(ad.ADMode > 3)
				{
					this.name.Text = ad.Name;
				}
				this.imgUrl.Text = ad.ImgUrl;
				this.linkUrl.Text = ad.LinkUrl;
				this.title.Text = ad.Title;
				if (ad.IsShow == true)
				{
					this.show.Checked = true;
					this.show1.Checked = false;
				}
				else
				{
					this.show.Checked = false;
					this.show1.Checked = true;
				}
				if((ad.Name != null) && (ad.Name != ""))
					this.name.Text = ad.Name;
				// The stored ADMode and ShowPositioin are used as list positions, not item values;
				// submit_Click saves them the same way through SelectedIndex.
				this.adMode.SelectedIndex = ad.ADMode;
				this.content.Text = ad.Content;
				// Dates are written in the server culture's default format; submit_Click reads
				// them back only when Sit.IsDate accepts the text.
				this.startTime.Text = ad.StartTime.ToString();
				this.endTime.Text = ad.EndTime.ToString();
				this.left.Text = ad.Left.ToString();
				this.top.Text = ad.Top.ToString();
				this.keyFlag.Text = ad.KeyFlag;
				this.width.Text = ad.Width.ToString();
				this.height.Text = ad.Height.ToString();
				this.showLocation.SelectedIndex = ad.ShowPositioin;
			}
			else
			{
				// With no record loaded, the same form serves as an add form, and submit_Click
				// inserts because it finds no loaded record with a non-zero ID.
				this.submit.Text = "添加";
			}
		}
		#endregion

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
			this.submit.Click += new System.EventHandler(this.submit_Click);
		}
		#endregion

		private void submit_Click(object sender, System.EventArgs e)
		{
			// The record is reloaded by ID instead of being carried over from the first request.
			// With ID 0, the new empty Advertisement is filled instead.
			this.ad = new Advertisement();
			this.id = Sit.GetID();
			if(this.id != 0)
			{
				this.ad = new Advertisement(id);
			}
			// A checked adType0 stores 0 and anything else stores 1, the reverse of how InitData
			// picks the radio button.
			this.ad.ADType = this.adType0.Checked ? 0 : 1;
			// On an update, an empty name box leaves the stored name unchanged.
			if ((name != null) && ( name.Text != "" ))
			{
				this.ad.Name = this.name.Text;
			}
			this.ad.ImgUrl = this.imgUrl.Text;
			this.ad.Title = this.title.Text;
			this.ad.LinkUrl = this.linkUrl.Text;
			this.ad.IsShow = this.show.Checked;
			this.ad.Content = this.content.Text;
			// Position and size text is turned into numbers through Sit.GetID, the same call used
			// on query values elsewhere in these pages.
			this.ad.Left = Sit.GetID(this.left.Text);
			this.ad.KeyFlag = this.keyFlag.Text;
			this.ad.Top = Sit.GetID(this.top.Text);
			this.ad.Width = Sit.GetID(this.width.Text);
			this.ad.Height = Sit.GetID(this.height.Text);
			// Empty or invalid date text keeps whatever date the loaded or new record already
			// holds.
			if(Sit.IsDate(this.startTime.Text))
			{
				this.ad.StartTime = Convert.ToDateTime(this.startTime.Text);
			}
			if (Sit.IsDate(this.endTime.Text))
			{
				this.ad.EndTime = Convert.ToDateTime(this.endTime.Text);
			}
			this.ad.ADMode = this.adMode.SelectedIndex;
            // When the selected mode item's value is "1", the show position is fixed at 1,
            // whatever showLocation holds.
            if (this.adMode.SelectedValue == "1")
            {
                this.ad.ShowPositioin = 1;
            }
            else
            {
                this.ad.ShowPositioin = this.showLocation.SelectedIndex;
            }
			// Updates only when a record with a non-zero ID was loaded; in every other case,
			// including an ID whose record failed to load, it inserts.
			if(!ad.HaveError && ad.ID != 0)
			{
				this.ad.Update();
			}
			else
			{
				this.ad.Insert();
			}
			// Both paths return to the list page; with no op value there, the list control is
			// loaded.
			Response.Redirect("AdminVertisement.aspx");
		}
	}
}
