/*
 * Sends the carrier records for one FeederID to the browser as an Excel download. The bound
 * DataGrid is rendered with gb2312 encoding and an attachment header that names the file by date
 * and FeederID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// AdminDownLoadCarrier 的摘要说明。
	/// </summary>
	public class AdminDownLoadCarrier : CalveLiaAdminPage
	{
 
		protected System.Web.UI.WebControls.DataGrid dataGrid;
		int feederID;  //托运单ID
 
		private void Page_Load(object sender, System.EventArgs e)
		{
			//业务层对象
			feederID=Convert.ToInt32 ( Sit.GetID ( Request.QueryString["FeederID"], -1));

			OrderForm orderFormManager = new OrderForm();
			DataTable dt;
			DateTime dateTime = DateTime.Now;

			// Without op, the current records are read and stamped with the request time in an
			// added RequestTime column. With op, the RequestTime query value selects the history
			// set, and a missing or invalid date ends the method before anything is bound or any
			// header is set.
			if(Request.QueryString["op"] == null)
			{
				//查询出ODBC导入的数据
				dt  = orderFormManager.GetCarriersInfo(feederID);

				//判断是否包含数据
				if( dt != null)
				{
					#region textTime
					DataColumn dc = new DataColumn("RequestTime",typeof(DateTime ) );
					dt.Columns.Add(dc);
					 

					for(int i=0;i<dt.Rows.Count;i++)
					{
						dt.Rows [i]["RequestTime"] = DateTime.Now ; 
					}
					#endregion
 
				}
			}else
			{ 
				string time = Request.QueryString["RequestTime"];

				if(time == null || !(Sit.IsDate ( time))) return ;
					 
				dateTime = Convert.ToDateTime(time);
				//查询出historyODBC导入的数据
				dt  = orderFormManager.GetCarriersHistoryDetailInfo(feederID , dateTime);
			}

			

			if(dt != null)
			{
				//加密的供货商名称按供货商列表的方式解密显示
				foreach(DataRow dr in dt.Rows)
				{
					Components.Business.GoodsProvider gp = new Components.Business.GoodsProvider(Convert.ToInt32(dr["FeederID"]));
					// Rows whose provider has IsEncrypt set show the provider's RealName instead
					// of the stored FeederName.
					if(gp.IsEncrypt!=0)
						dr["FeederName"]=gp.RealName;
				}
				//绑定数据
				dataGrid.DataSource = dt;
				dataGrid.DataBind();
			}
	  

			//更新配送商数据
			orderFormManager.SetCarriers(feederID);


			//下面这段是用来设定输出的内容格式。
			Response.Charset="gb2312";
			// These headers make the browser save the rendered page, for example "<short date> -
			// 12.xls" for FeederID 12, instead of showing it. SetCarriers has already run just
			// before, even when no rows were found.
			Response.ContentEncoding=System.Text.Encoding.GetEncoding("gb2312");
			 
			string strName = dateTime.ToShortDateString() + " - " + feederID.ToString() + ".xls";
			Response.AddHeader("Content-Disposition","attachment; filename=" + strName); 
			Response.ContentType="application/vnd.ms-excel";
		}
 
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
		
	}
}
