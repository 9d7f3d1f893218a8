/*
 * Drives and reports a bulk decryption of goods-provider records, then lists the providers.
 * Page_Load reads the ac query value: unencryptall starts GoodsProvider.UnEncryptAllBack and
 * answers with a start marker, and getindex reports and then zeroes the static progress counters.
 * After that, whatever ac carried, the control binds providerList through the lazily loaded
 * DataSource. providerList_ItemDataBound rewrites each bound row from a GoodsProvider built on
 * that row.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		GoodsProviderKeyChange2 的摘要说明。
	/// </summary>
	public class GoodsProviderKeyChange2 : System.Web.UI.UserControl
	{
		protected global::System.Web.UI.WebControls.TextBox key;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected global::System.Web.UI.WebControls.Button save;

		protected global::System.Web.UI.WebControls.DataGrid providerList;
		protected global::System.Web.UI.WebControls.Literal result;

		private DataTable dataSource;
		Components.Business.GoodsProvider gp;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string ac = Request.QueryString["ac"];
			// The progress values are static members of GoodsProvider, so a poll here reads
			// whatever any request in the application last left in them.
			switch (ac)
			{
				case "unencryptall":
				{
					unencryptall();
					Sit.Write("this.start = 1;");
					break;
				}
				case "getindex":
				{
					// count is taken from UnEncryptIndex and index from UnEncryptCount. Both are
					// set to zero right after reading, so the next poll starts again from zero
					// unless something raises them in between.
					int count = Components.Business.GoodsProvider.UnEncryptIndex;
					int index = Components.Business.GoodsProvider.UnEncryptCount;
					Components.Business.GoodsProvider.UnEncryptCount = 0;
					Components.Business.GoodsProvider.UnEncryptIndex = 0;
					Sit.Write("this.count = " + count.ToString() + ";this.index =" + index.ToString() + " ;");
					break;
				}
			}
			// If GetGoodsProviders throws GoodsProviderNoKeyExcpetion, the list is abandoned and
			// the browser is sent to GoodsProvider.aspx with op=3.
			try
			{
				providerList.DataSource = DataSource;
				providerList.DataBind();
			}
			catch (GoodsProviderNoKeyExcpetion)
			{
				Response.Redirect("GoodsProvider.aspx?op=3");
			}
		}
		private void unencryptall()
		{
			Components.Business.GoodsProvider.UnEncryptAllBack();
		}
		/// <summary>
		/// Loaded once per control instance. A null result from GetGoodsProviders becomes an empty
		/// table, so DataBind never receives null.
		/// </summary>
		private DataTable DataSource
		{
			get
			{
					if (dataSource == null)
					{
						gp = new Components.Business.GoodsProvider();
						dataSource = gp.GetGoodsProviders();
						if (dataSource == null)
						{
							dataSource = new DataTable();
						}
					}
				return dataSource;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			providerList.ItemDataBound += new DataGridItemEventHandler(providerList_ItemDataBound);
		}

		private void providerList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// The row is read through a GoodsProvider built with the extra argument 1, and
				// cell 0 always shows its RealName.
				Components.Business.GoodsProvider gp = new Components.Business.GoodsProvider(((DataRowView)e.Item.DataItem).Row,1);
				e.Item.Cells[0].Text = gp.RealName;
				// A bound column renders an empty value as &nbsp;, so that text marks a blank
				// field and is turned into a dash. Otherwise the raw cell is replaced by the
				// matching GoodsProvider property: Tel, QQ, MSN, EMail and HomePage for cells 1 to
				// 5.
				if (e.Item.Cells[1].Text == "&nbsp;")
				{
					e.Item.Cells[1].Text = " - ";
				}
				else
				{
					e.Item.Cells[1].Text = gp.Tel;
				}

				if (e.Item.Cells[2].Text == "&nbsp;")
				{
					e.Item.Cells[2].Text = " - ";
				}
				else
				{
					e.Item.Cells[2].Text = gp.QQ;
				}

				if (e.Item.Cells[3].Text == "&nbsp;")
				{
					e.Item.Cells[3].Text = " - ";
				}
				else
				{
					e.Item.Cells[3].Text = gp.MSN;
				}

				if (e.Item.Cells[4].Text == "&nbsp;")
				{
					e.Item.Cells[4].Text = " - ";
				}
				else
				{
					e.Item.Cells[4].Text = gp.EMail;
				}

				if (e.Item.Cells[5].Text == "&nbsp;")
				{
					e.Item.Cells[5].Text = " - ";
				}
				else
				{
					e.Item.Cells[5].Text = gp.HomePage;
				}
			}
		}

		#endregion
	}
}
