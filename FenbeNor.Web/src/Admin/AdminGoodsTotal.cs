/*
 * Shows a sales ranking of the top countList goods for a year, month or day, with one bar per row
 * sized by quantity, or by amount when method is non-zero. Page_Load reads the query values and
 * echoes them to client script. LoadData then fetches the rows, computes totals and a scale factor
 * in fields, and binds the grid. dataGrid_ItemDataBound reads those fields while DataBind runs,
 * and OnInit requires the AdminStat permission.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// AdminGoodsTotal 的摘要说明。
	/// </summary>
	public class AdminGoodsTotal : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.DataGrid dataGrid;
		protected System.Web.UI.WebControls.Label errorMessage;
		protected int GoodsYear;
		protected int GoodsDay;
		protected int GoodsMonth;
		protected int countList;
		protected int method;

		private void Page_Load(object sender, System.EventArgs e)
		{
			InitQueryString();
			LoadScript();
			LoadData();
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			this.InitializeComponent();
			base.OnInit(e);
			IsHaveAuth();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			dataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dataGrid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void InitQueryString()
		{
			// Sit.GetID is given today's month, year and day, 10 rows and method 0 as defaults for
			// absent query values.
			GoodsMonth= Convert.ToInt32(Sit.GetID(Request.QueryString["GoodsMonth"],DateTime.Now.Month));
			GoodsYear= Convert.ToInt32(Sit.GetID(Request.QueryString["GoodsYear"],DateTime.Now.Year));
			GoodsDay= Convert.ToInt32(Sit.GetID(Request.QueryString["GoodsDay"],DateTime.Now.Day));
			countList= Convert.ToInt32(Sit.GetID(Request.QueryString["countList"],10));
			method= Convert.ToInt32(Sit.GetID(Request.QueryString["method"],0));
		}

		private void LoadScript()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<script>var con = new Array();\n");
			sb.Append("con['GoodsYear'] = '" + GoodsYear + "';");
			sb.Append("con['GoodsMonth'] = '" + GoodsMonth + "';");
			sb.Append("con['countList'] = '" + countList + "';");
			sb.Append("con['GoodsDay'] = '" + GoodsDay + "';");
			sb.Append("con['method'] = '" + method + "';");
			sb.Append("</script>");
			
			this.RegisterStartupScript("con",sb.ToString());
		}

		/// <summary>
		/// Month 0 gives a yearly title, or the all-time title when the year is also 0. Otherwise
		/// day 0 gives a monthly title and any other day a daily one; the day is ignored when the
		/// month is 0.
		/// </summary>
		private string getHeaderText()
		{
			string showText;
			if(GoodsMonth == 0)
			{
				if(GoodsYear == 0)
					showText="总统计表";//如果年数为0，不进行查询
				else
					showText=GoodsYear +"年统计表";//需要按年查询
			}
			else//需要按月或者日查询
			{
				if(GoodsDay == 0)
					showText=GoodsYear +"年"+GoodsMonth +"月统计表";//按月查询
				else //按日查询
					showText=GoodsYear +"年"+GoodsMonth +"月"+GoodsDay +"日统计表";//按天查询
			}
			showText=showText + " - ";
			return showText;
		}

		/// <summary>
		/// Totals and bar scale, filled by LoadData before DataBind and read by
		/// dataGrid_ItemDataBound for each row.
		/// </summary>
		private int GoodsSum=0;
		private float maxVlaue=0;
		private float percent=1;
		private decimal orderGoodsMoney=0;

		private void IsHaveAuth()
		{
			
			CheckAuth(AuthorityName.AdminStat );

		}

		/// <summary>
		/// 装载全部统计信息,显示销售排行前n位商品的信息，包括商品名称、销售数量以及销售金额
		/// </summary>
		private void LoadData( )
		{
			OrderForm orderForm = new OrderForm();
			System.Data.DataTable dt=orderForm.GetGoodsCount( countList, GoodsYear, GoodsMonth,GoodsDay);
			if(dt!=null)
			{
				float nowVlaue;
				foreach(System.Data.DataRow dr in dt.Rows)
				{
					// The count always goes into GoodsSum and the amount into orderGoodsMoney, but
					// the value compared for the maximum becomes the amount when method is
					// non-zero.
					nowVlaue=Convert.ToSingle(dr["orderGoodsCount"]);
					GoodsSum+=(int)nowVlaue;
					if(method!=0)
					{
						nowVlaue = Convert.ToSingle(dr["orderGoodsMoney"]);
					}
					orderGoodsMoney+=Convert.ToDecimal(dr["orderGoodsMoney"]);
					if(nowVlaue > maxVlaue)
					{
						maxVlaue = nowVlaue;
					}
				}
				// Scales the largest value to 400 pixels. If the top row sold 200 units, percent
				// is 2, and a row with 50 units gets a bar 50*2+3 = 103 pixels wide.
				percent=400/maxVlaue;
				dataGrid.Columns[1].HeaderText=getHeaderText() +" &nbsp;(<b>成交商品金额</b> / <b>成交商品数量</b>：<font color=red>"+ Sit.GetMoneyString(orderGoodsMoney) +"</font> / <font color=red>"+GoodsSum.ToString()+"</font>)";
 
				dataGrid.DataSource=dt;
				dataGrid.DataBind();
			}
			else
			{
				this.errorMessage.Visible=true;
				this.errorMessage.Text="没有您要的数据！";
			}
		}

		private void dataGrid_ItemDataBound(object sender,DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				System.Data.DataRowView dr = (System.Data.DataRowView)e.Item.DataItem;
				
				string goodsName= "<A title=\"浏览该商品信息\" href=\"..\\"+ UrlLink.GetGoodsLink(dr["GoodsID"].ToString()) + "\" target=\"_blank\">" + dr["GoodsName"].ToString()+ "</A>";
				
				// Uses the same measure LoadData used for maxVlaue, so all bars share one scale;
				// the 3 added pixels give a zero row a visible bar.
				float count=Convert.ToInt32(dr["orderGoodsCount"]);
				float nowVlaue=count;
				if(method!=0)
				{
					nowVlaue = Convert.ToSingle(dr["orderGoodsMoney"]);
				}


  
				e.Item.Cells[0].Text=goodsName;
				System.Web.UI.WebControls.Image image= (System.Web.UI.WebControls.Image)e.Item.Cells[1].FindControl("img");
				
				if(image!=null)
				{
					image.Width=Convert.ToInt32(nowVlaue*percent)+3;
				}
				System.Web.UI.LiteralControl otext=new System.Web.UI.LiteralControl();
				otext.Text=count.ToString();
				// A row with a non-zero count shows "(amount / count)"; a zero count shows just 0.
				if(count!=0)
				{
					decimal Price=Convert.ToDecimal(dr["orderGoodsMoney"]);

					otext.Text="(" +Sit.GetMoneyString(Price)+" / " +count+ ")";
				}
				e.Item.Cells[1].Controls.Add(otext);
			}

		}
	}
}
