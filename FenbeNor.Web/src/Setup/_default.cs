/*
 * Chooses which setup user control to show and adds it to the page's control tree. The choice
 * depends on the master data source type and the "step" query string value. Access gets its own
 * step 1 and step 2 controls, while every other type falls to the default branch. For steps 1 and
 * 2, an already initialised database switches to the finished screen. OnInit sets the folder layer
 * and wires Page_Load, which then does the loading.
 */
namespace FenbeNor.Web.Setup
{
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	///		_default 的摘要说明。
	/// </summary>
	public class _default : PageBase
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			MLoadControl();
		}
	
		private void MLoadControl()
		{
			string _path = "";
			switch(Sit.GetCurrentMasterDataSourceType())
			{
				default:
					// Step "3" loads setup3 even when the database is already initialised. A
					// missing or unknown step is handled like step 1.
					switch(Request.QueryString["step"])
					{
						case "2":
							if(Config.DataBaseIsInited())
								_path = "Controls/setup_over.ascx";
							else
								_path = "Controls/setup2.ascx";
							break;
						case "3":
							_path = "Controls/setup3.ascx";
							break;
						default:
							if(Config.DataBaseIsInited())
								_path = "Controls/setup_over.ascx";
							else
								_path = "Controls/setup1.ascx";
							break;
					}
					break;
				case DataSourceType.Access:
					switch(Request.QueryString["step"])
					{
						case "2":
							if(Config.DataBaseIsInited())
								_path = "Controls/setup_over.ascx";
							else
								_path = "Controls/accessSetup2.ascx";
							break;
						case "3":
							_path = "Controls/setup3.ascx";
							break;
						default:
							if(Config.DataBaseIsInited())
								_path = "Controls/setup_over.ascx";
							else
								_path = "Controls/accessSetup1.ascx";
							break;
					}
					break;
			}
	
			// _path is always assigned, because both outer branches set it in every inner case.
			Control ctl = base.LoadControl(_path);
			this.Controls.Add(ctl);
		}
	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// Assigned before InitializeComponent and base.OnInit, so the value is already in
			// place when base initialisation and Page_Load run.
			Sit.CurrentFolderLayer = 1;
			InitializeComponent();
			base.OnInit(e);
		}
		
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
