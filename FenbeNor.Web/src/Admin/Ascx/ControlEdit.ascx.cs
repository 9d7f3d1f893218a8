/*
 * Form for creating or editing one user-control record. Page_Load loads the record when
 * Sit.GetID() is positive and fills the text boxes only on the first request. Save_Click copies
 * the six boxes back, inserts or updates, then redirects to the list's first page.
 */
using System;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business.Control;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		ControlEdit 的摘要说明。
	/// </summary>
	public class ControlEdit : CalveLiaControl
	{
		/// <summary>
		/// Recomputed on every request, because Page_Load runs before Save_Click uses it to choose
		/// between Insert and Update.
		/// </summary>
		private bool isNew = true;
		private UserControl UC = new UserControl();

		private void Page_Load(object sender, System.EventArgs e)
		{
			int id = (int)Sit.GetID();
			if ( id > 0 )
			{
				UC = new UserControl ( id );
				// If loading reports HaveError, isNew stays true, so saving inserts instead of
				// updating.
				if ( !UC.HaveError ) isNew = false;
			}
			if(!IsPostBack)
			{
				InitData();
			}
		}

		private void InitData()
		{
			if(!isNew)
			{
				Save.Text = "保存控件";
				name.Text = UC.Name;
				pageCommand.Text = UC.PageCommand;
				explan.Text = UC.Explan;
				reference.Text = UC.Reference;
				backup.Text = UC.Backup;
				instance.Text = UC.Instance;
			}

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.Save.Click += new System.EventHandler(this.Save_Click);

		}
		#endregion

		private void Save_Click(object sender, System.EventArgs e)
		{
			UC.Name = name.Text;
			UC.PageCommand = pageCommand.Text;
			UC.Explan = explan.Text;
			UC.Reference = reference.Text;
			UC.Instance = instance.Text;
			UC.Backup = backup.Text;

			if (isNew)
			{
				UC.Insert();
			}
			else
			{
				UC.Update();
			}
			Response.Redirect("ControlManage.aspx?page=1");
		}

		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.TextBox pageCommand;
		protected System.Web.UI.WebControls.TextBox explan;
		protected System.Web.UI.WebControls.TextBox reference;
		protected System.Web.UI.WebControls.TextBox backup;
		protected System.Web.UI.WebControls.TextBox instance;
		protected System.Web.UI.WebControls.Button Save;

    }
}
