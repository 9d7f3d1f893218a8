/*
 * Represents one result row of a sales promotion and passes its persistence calls to the inherited
 * Provider. The row holds the owning promotion's SPID, a result value, money thresholds and a
 * present mode. Queries for a promotion's results go through the related SalesPromotion so that
 * both its SPType and its ID reach the provider. The SalesPromotion property loads that promotion
 * lazily from SPID and keeps it afterwards.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	public class SalesPromotionResult: DbBaseClass
	{
		#region Variables
		int id = 0;
		int sPID = 0;
		int re = 0;
		decimal minConsumeMoney = 0;
		decimal appendGoodsMoney = 0;
		SalesPromotion sp = null;
		int presentMode = 1;
		#endregion


		#region Constructors

		public SalesPromotionResult()
		{
		}

		public SalesPromotionResult(int _id)
		{
			dataRow = Provider.GetSalesPromotionResult(_id);
			InitData(dataRow);
		}

		public SalesPromotionResult(DataRow dr)
		{
			InitData(dr);
		}

		/// <summary>
		/// Looks up the row by promotion ID and result value together; if no row is found, all
		/// fields stay at their defaults.
		/// </summary>
		public SalesPromotionResult(int _spid, int _re)
		{
			dataRow = Provider.GetSalesPromotionResult(_spid, _re);
			InitData(dataRow);
		}

		#endregion

		#region Private Methods

		private void InitData(DataRow dr)
		{
			if(dr != null)
			{
				this.id = Convert.ToInt32(dr["ID"]);
				this.sPID = Convert.ToInt32(dr["SPID"]);
				this.re = Convert.ToInt32(dr["Re"]);
				this.minConsumeMoney = Convert.ToDecimal(dr["MinConsumeMoney"]);
				this.appendGoodsMoney = Convert.ToDecimal(dr["AppendGoodsMoney"]);
				
				this.presentMode = Convert.ToInt32(dr["PresentMode"]);
				
			}
		}

		#endregion

		#region Public Methods

		public bool Insert()
		{
			
			bool flag = Provider.SalesPromotionResultInsert(this);
			
			return flag;
		}

		public bool Update()
		{
			return Provider.SalesPromotionResultUpdate(this);
		}


		public bool Delete(int _id)
		{
			return Provider.SalesPromotionResultDelete(_id);
		}

		public bool Delete()
		{
			// Uses the id loaded by a constructor. ID has no setter, so an instance created empty
			// deletes with id 0.
			return Provider.SalesPromotionResultDelete(this.id);
		}
		#endregion

		#region Public Properties

		public DataTable GetSalesPromotionResultsFromDataTable(SalesPromotion _sp)
		{
			return Provider.GetSalesPromotionResultsBySPID(_sp.SPType, _sp.ID);
		}

		public DataTable GetSalesPromotionResultsFromDataTable(int spid)
		{
			// Loads the promotion first because the provider query needs its SPType as well as its
			// ID. An unknown spid gives a promotion with ID 0 and SPType 1.
			SalesPromotion sp = new SalesPromotion(spid);
			return GetSalesPromotionResultsFromDataTable(sp);
		}
		public DataTable GetSalesPromotionResultsFromDataTable()
		{
			return Provider.GetSalesPromotionResultsBySPID(this.SalesPromotion.SPType, this.SalesPromotion.ID);
		}

		public string GetSPGoodsIds(int spid)
		{
			string result = "";
			DataTable dt = GetSalesPromotionResultsFromDataTable(spid);
			if(dt != null)
			{
				foreach(DataRow dr in dt.Rows)
				{
					// Joins the GoodsID values with commas and then trims the trailing comma. Rows
					// 3, 7 and 9 give "3,7,9"; an empty or null table gives an empty string.
					result += dr["GoodsID"].ToString() + ",";
				}
				if(result.Length > 0)
				{
					result = result.Substring(0, result.Length-1);
				}
			}
			return result;
		}

		/// <summary>
		/// 根据结果得到当前促销/加价所有商品
		/// </summary>
		/// <returns>SalesPromotionGoods.</returns>
		public DataTable GetSalesPromotionResultsByResults(string spIDs, int spType)
		{
			return Provider.GetSalesPromotionResultsBySPIDs(spIDs, spType);
		}

		/// <summary>
		/// 根据结果得到当前促销/加价所有商品
		/// </summary>
		/// <returns>SalesPromotionGoods.</returns>
		public DataTable GetSalesPromotionResultsBySPRID(string sPRID, int spType)
		{
			return Provider.GetSalesPromotionResultsBySPRIDs(sPRID, spType);
		}
		
		public int ID
		{
			get{ return id; }
		}


		public int SPID
		{
			get{ return sPID; }
			set{ sPID = value; }
		}

		public int Result
		{
			get{ return re; }
			set{ re = value; }
		}

		public decimal MinConsumeMoney
		{
			get{ return minConsumeMoney; }
			set{ minConsumeMoney = value; }
		}

		public decimal AppendGoodsMoney
		{
			get{ return appendGoodsMoney; }
			set{ appendGoodsMoney = value; }
		}

		/// <summary>
		/// 促销/加价
		/// </summary>
		public SalesPromotion SalesPromotion
		{
			get
			{
				// Loaded once from sPID on first access; changing SPID later does not reload the
				// cached promotion.
				if(this.sp == null)
				{
					sp = new SalesPromotion(this.sPID);
				}
				return sp;
			}
		}

		/// <summary>
		/// 赠送方式
		/// </summary>
		public int PresentMode
		{
			get{ return presentMode; }
			set{ presentMode = value; }
		}

		#endregion
	}
}
