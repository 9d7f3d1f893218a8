/*
 * Serves asynchronous admin requests on sales promotion results, dispatched by the numeric type
 * query value: 1 inserts, 2 deletes and 3 updates, and any other value does nothing. Insert and
 * delete also set or clear the present flag on the goods concerned through
 * Goods.SetGoodsIsPresent. Insert answers with an XML list of the affected rows. Each handler
 * catches its exceptions and appends them to the log through SFile.AppendLog.
 */
using System;

using System.Text;

using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

using System.Xml;
using System.Xml.XPath;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// ajax 的摘要说明。
	/// </summary>
	public class ajax : CalveLiaAdminPage
	{
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Sit.GetID turns the type text into the number the switch tests.
			int opType = Sit.GetID(Request.QueryString["type"]);
			switch (opType)
			{
				case 1:
					InsertData();
					break;
				case 2:
					DeleteData();
					break;
				case 3:
					UpdateData();
					break;
			}
		}

		//编辑促销网购结果
		private void UpdateData()
		{
			// The first posted form field is read as an XML document; its first table must have
			// id, minConsumeMoney, appendMoney and presentMode columns.
			try
			{
				// 读取XML数据
				string xmlContent = Request.Form[0].ToString();

				StringReader sr = new StringReader(xmlContent);
				XmlReaderSettings settings = new XmlReaderSettings();
				// DTD processing is prohibited and no resolver is set, so the reader does not
				// process DTDs or fetch external resources.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				DataSet myDS = new DataSet();
				myDS.ReadXml(XmlReader.Create(sr, settings));
				DataTable myDT = myDS.Tables[0];
				SalesPromotionResult spr;
			
				// 循环取得新的价格
				foreach(DataRow dr in myDT.Rows)
				{
					// Each row loads the existing result by id and overwrites only the two money
					// fields and the mode before Update. Only successful updates are logged.
					spr = new SalesPromotionResult(Convert.ToInt32(dr["id"]));
					spr.MinConsumeMoney	= Convert.ToDecimal(dr["minConsumeMoney"]);
					spr.AppendGoodsMoney = Convert.ToDecimal(dr["appendMoney"]);
					spr.PresentMode = Convert.ToInt32(dr["presentMode"]);
					if (spr.Update())
					{
						SFile.AppendLog(spr.ID.ToString() + "更新成功!");
					}
				}
			}
			catch(Exception ex)
			{
				SFile.AppendLog(ex.GetBaseException().ToString());
			}
			
		}

		//删除
		private void DeleteData()
		{
			try
			{
				SalesPromotionResult spr;
				string ids = Request.QueryString["ids"].ToString();
			
				//同时取消貌的商品的赠品属性
				string[] idList = ids.Split(',');
				// Split returns at least one element, so the loop runs once for each
				// comma-separated entry; an empty entry makes Convert.ToInt32 throw, and the
				// exception lands in the catch.
				if (idList != null && idList.Length > 0)
				{
					Goods g = new Goods();
					for(int i=0;i<idList.Length;i++)
					{
						spr = new SalesPromotionResult(Convert.ToInt32(idList[i]));
						// Result holds the goods ID that InsertData stored, so that goods' present
						// flag is cleared before its result row is deleted.
						g.SetGoodsIsPresent(spr.Result.ToString(),false);
						spr.Delete();
					}
				
				}
			}
			catch(Exception ex)
			{
				Sit.Write("this.error = 1;this.message = " + ex.Message.Replace("\n","\\n") + ex.GetBaseException().ToString().Replace("\n","\\n"));
				SFile.AppendLog(ex.GetBaseException().ToString());
			}
		}

		//添加
		private void InsertData()
		{
			
			
			try
			{
				SalesPromotionResult spr;
				// ids is a comma-separated list of goods IDs; the same spid, money values and mode
				// apply to every one of them.
				string ids = Request.QueryString["ids"].ToString();
				decimal minMoney = Convert.ToDecimal(Request.QueryString["minMoney"]);
				decimal appendMoney = Convert.ToDecimal(Request.QueryString["appendMoney"]);
				Int32 spid = Convert.ToInt32(Request.QueryString["spid"]);
				Int32 presentMode = Convert.ToInt32(Request.QueryString["presentMode"]);
				string[] idList = ids.Split(',');
				if (idList != null && idList.Length > 0)
				{
					for(int i=0;i<idList.Length;i++)
					{
						// Inserts one result row per goods ID; for example, ids "5,8" inserts two
						// rows under the same spid.
						spr = new SalesPromotionResult();
						spr.SPID = spid;
						spr.Result = Convert.ToInt32(idList[i]);
						spr.MinConsumeMoney	= minMoney;
						spr.AppendGoodsMoney = appendMoney;
						spr.PresentMode = presentMode; //赠送模式
						spr.Insert();
					}

					spr = new SalesPromotionResult();
					// After the inserts, all results of the promotion are read back, so the
					// response includes the ID column the new rows received.
					DataTable dt = spr.GetSalesPromotionResultsFromDataTable(spid);

					DataView dv = dt.DefaultView;
					// ids is placed directly inside the IN list, so for example "5,8" becomes
					// "GoodsID in (5,8)".
					dv.RowFilter = "GoodsID in (" + ids + ")";
					string xmlString = this.GetXML(dv);
					Response.ContentType = "text/xml";
					Response.Write(xmlString);
				}

				// Marks every listed goods item as a present in one call that receives the whole
				// ids string.
				if(ids != "")
				{
					
					Goods g = new Goods();
					g.SetGoodsIsPresent(ids,true);
				}
			}
			catch(Exception ex)
			{
				SFile.AppendLog(ex.GetBaseException().ToString());
			}
		}

		//生成xml
		private string GetXML(DataView dv)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<?xml version=\"1.0\" encoding=\"gb2312\" ?>");
			sb.Append("<goodsInfoList>");
			foreach(DataRowView drv in dv)
			{
				sb.Append("<goodsInfo>");
				sb.Append("<id>" + drv["ID"].ToString() + "</id>");
				// Only GoodsName is escaped with SecurityElement.Escape; the other values are
				// written as their ToString text.
				sb.Append("<goodsName>" + System.Security.SecurityElement.Escape(drv["GoodsName"].ToString()) + "</goodsName>");
				sb.Append("<goodsNumber>" + drv["GoodsNumber"].ToString() + "</goodsNumber>");
				sb.Append("<minConsumeMoney>" + drv["MinConsumeMoney"].ToString() + "</minConsumeMoney>");
				sb.Append("<appendGoodsMoney>" + drv["appendGoodsMoney"].ToString() + "</appendGoodsMoney>");
				sb.Append("<presentMode>" + drv["PresentMode"].ToString() + "</presentMode>");
				sb.Append("</goodsInfo>");
			}
			sb.Append("</goodsInfoList>");
			return sb.ToString();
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
	}
}
