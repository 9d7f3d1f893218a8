/*
 * Shows a row of forum post links on the first request. It reads a remote RSS feed into a DataSet
 * and turns each item's link and title into an anchor. Any failure shows a loading message instead
 * of an error.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.WebBase;
using FenbeNor.Components;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// Bbs 的摘要说明。
	/// </summary>
	public partial class Bbs : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.Literal BbsList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				this.InitData();
			}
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void InitData()
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				// 取得数据
				DataSet ds = new DataSet();
				ds.ReadXml("http://bbs.example/tools/rss-4.aspx");
				if(ds.Tables.Count > 0)
				{
					// Index 2 is expected to hold the items with link and title columns; if that
					// table is missing, the exception lands in the catch below.
					this.Dt = ds.Tables[2];
					foreach(DataRow dr in Dt.Rows)
					{
						// Each item becomes an underlined link that opens in a new window,
						// followed by four non-breaking spaces as a separator.
						sb.Append("<a href='" + dr["link"].ToString() + "' target=_blank><u>" + dr["title"].ToString() + "</u></a>" + "&nbsp;&nbsp;&nbsp;&nbsp;");
					}
					
				}
				this.BbsList.Text = sb.ToString();
			}
			catch
			{
				// The same fallback text covers both a network failure and unexpected feed
				// content.
				this.BbsList.Text = "正在加载数据...";
			}
		}
	}
}
