/*
 * Shows the ProcessLackGoods setting of OtherConfig in a radio list and saves the chosen value
 * back.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FenbeNor.Components.WebBase;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// AdminGoodsSetting 的摘要说明。
	/// </summary>
	public class AdminGoodsSetting : CalveLiaAdminPage
	{
		#region UI Control
		protected System.Web.UI.WebControls.Button SaveGoods;
		protected System.Web.UI.WebControls.RadioButtonList ProcessLackGoods;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Loading only on the first request keeps the posted choice, so SaveGoods_Click reads
			// the user's selection and not the stored value.
			if(!this.IsPostBack)
			{
				InitData();
			}
		}

		private void InitData()
		{
			OtherConfig config = new OtherConfig();
			
			// The stored value must match one of the list item values, or setting SelectedValue
			// throws.
			ProcessLackGoods.SelectedValue = config.ProcessLackGoods;			 
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			this.InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{  
			this.SaveGoods.Click += new System.EventHandler(this.SaveGoods_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void SaveGoods_Click(object sender, System.EventArgs e)
		{
			OtherConfig config = new OtherConfig();
			config.ProcessLackGoods = ProcessLackGoods.SelectedValue;
			config.Update();
			MessageBox.Show(this,"保存成功！");
		}
	}
}
