/*
 * Shows page-view statistics to administrators who pass the AdminStat check. The first request
 * fills summary figures from Statistic: today, yesterday, the peak, the average and the overall
 * total. Two buttons switch to a detail grid, one for a chosen date range and one for the current
 * month. The calendar script and onclick handlers are set on every request. As each grid row
 * binds, its first column is reformatted as a short date.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// BrowseStat 的摘要说明。
	/// </summary>
	public class BrowseStat : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.Button timeStat;
		protected System.Web.UI.HtmlControls.HtmlInputText startTime;
		protected System.Web.UI.HtmlControls.HtmlInputText endTime;
		protected System.Web.UI.WebControls.Button MonthStat;
		protected System.Web.UI.WebControls.Literal todayPV;
		protected System.Web.UI.WebControls.Panel analysePart;
		protected System.Web.UI.WebControls.Panel statShowPart;
		protected System.Web.UI.WebControls.DataGrid statList;
		protected System.Web.UI.WebControls.Literal start;
		protected System.Web.UI.WebControls.Literal totalPV;
		protected System.Web.UI.WebControls.Literal yesterdayPV;
		protected System.Web.UI.WebControls.Literal tiptopPV;
		protected System.Web.UI.WebControls.Literal averagePV;
		protected System.Web.UI.WebControls.Literal sumPV;
		protected System.Web.UI.WebControls.Literal end;

		/// <summary>
		/// Authority is checked before any data loads, on postbacks as well.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 审核权限
			this.CheckAuth(AuthorityName.AdminStat);
			this.SmartNavigation = false;
			if(!Page.IsPostBack)
			{
				this.InitData();
			}
			this.InitCalendar();
		}

		#region 数据操作
		private void InitData()
		{
			// The detail panel stays hidden until a button calls BindStatData, which shows it and
			// hides the summary panel.
			this.statShowPart.Visible = false;
			
			DataTable dt = null;
			Statistic stat = new Statistic();
			// Today is a one-day range whose start and end are both midnight today; only the first
			// row's PV value is shown.
			dt = stat.GetStatData(System.DateTime.Now.Date,System.DateTime.Now.Date);
			if(dt != null)
				this.todayPV.Text = dt.Rows[0]["PV"].ToString();

			// Yesterday uses the same one-day range shifted back by one day.
			dt = stat.GetStatData(System.DateTime.Now.Date.AddDays(-1),System.DateTime.Now.Date.AddDays(-1));
			if(dt != null)
				this.yesterdayPV.Text = dt.Rows[0]["PV"].ToString();

			this.tiptopPV.Text = stat.GetTiptopPV().ToString();
			this.averagePV.Text = stat.GetAveragePV().ToString();

			this.sumPV.Text = stat.GetBrowseAmount().ToString();
		}
		private void InitCalendar()
		{
			this.startTime.Attributes["onclick"] = "getDateString(this,oCalendarChs)";
			this.endTime.Attributes["onclick"] = "getDateString(this,oCalendarChs)";
			// Registered on every request because client script blocks are not kept between
			// renders.
			this.Page.RegisterClientScriptBlock("Setfirstfocus",Sit.GetCalendarJS());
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
			this.timeStat.Click += new System.EventHandler(this.timeStat_Click);
			this.MonthStat.Click += new System.EventHandler(this.MonthStat_Click);
			this.statList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.statList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void timeStat_Click(object sender, System.EventArgs e)
		{
			// Both boxes must be filled; the text is parsed by Convert.ToDateTime under the server
			// culture.
			if( this.startTime.Value != "" && this.endTime.Value != "")
				this.BindStatData(Convert.ToDateTime(this.startTime.Value),Convert.ToDateTime(this.endTime.Value));
		}

		private void MonthStat_Click(object sender, System.EventArgs e)
		{
			// Start of month: on the 17th, 1 - 17 = -16 days back from today gives the 1st. The
			// range ends today.
			this.BindStatData(System.DateTime.Now.Date.AddDays(1 - System.DateTime.Now.Day),System.DateTime.Now.Date);
		}

		/// <summary>
		/// Shared by both buttons. It shows the range, swaps the panels, binds the grid to
		/// GetStatData and fills the total from GetBrowseAmount for the same range.
		/// </summary>
		private void BindStatData(DateTime _start,DateTime _end)
		{
			this.start.Text = _start.ToShortDateString();
			this.end.Text = _end.ToShortDateString();

			this.analysePart.Visible = false;
			this.statShowPart.Visible = true;
			Statistic stat = new Statistic();
			DataTable dt = stat.GetStatData(_start,_end);
			this.statList.DataSource = dt;
			this.statList.DataBind();
			// 计算总数
			this.totalPV.Text = stat.GetBrowseAmount(_start,_end).ToString();
		}

		private void statList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Cell 0 holds the bound date text; parsing it and formatting it with "d" drops
				// the time part.
				string date = Convert.ToDateTime(e.Item.Cells[0].Text).ToString("d");
				e.Item.Cells[0].Text = date;
			}
		}
	}
}
