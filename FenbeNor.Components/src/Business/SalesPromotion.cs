/*
 * Represents one sales promotion or mark-up campaign and forwards its inserts, updates, deletes
 * and list reads to the inherited Provider. An instance starts empty, is loaded from a row fetched
 * by ID, or is filled from a DataRow the caller already holds. IsMayUse then decides from the
 * Enabled flag and the time window whether the promotion applies right now.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	public class SalesPromotion: DbBaseClass
	{

		#region Variables

		int id = 0;
		string name = "";
		int type = 1;
		
		/// <summary>
		/// When no row is loaded, both times hold the construction time and enabled is false, so
		/// IsMayUse returns false.
		/// </summary>
		DateTime startTime = DateTime.Now;
		DateTime endTime = DateTime.Now;
		
		bool enabled = false;
		
		string explain = "";
		bool isAllGoods = false;
		#endregion


		#region Constructors

		public SalesPromotion()
		{

		}

		public SalesPromotion(int _id)
		{
			dataRow = Provider.GetSalesPromotion(_id);
			InitData(dataRow);
		}

		public SalesPromotion(DataRow dr)
		{
			InitData(dr);
		}
		#endregion

		#region Private Methods

		private void InitData(DataRow dr)
		{
			// A null row leaves every field at its default, so looking up an ID that does not
			// exist gives ID 0 and SPType 1 without raising an error.
			if(dr != null)
			{
				this.id = Convert.ToInt32(dr["SPID"]);
				// The name is assigned directly here and skips the Sit.GetFilterSql pass that the
				// Name setter applies.
				this.name = dr["SPName"].ToString();
				this.type =  Convert.ToInt32(dr["SPType"]);
				this.startTime = Convert.ToDateTime(dr["StartTime"]);
				this.endTime = Convert.ToDateTime(dr["EndTime"]);
				this.enabled = Convert.ToBoolean(dr["Enabled"]);
				this.isAllGoods = Convert.ToBoolean(dr["IsAllGoods"]);
				
				this.explain = dr["Explain"].ToString();
			}
		}

		#endregion

		#region Public Methods

		public bool Insert()
		{
			return Provider.SalesPromotionInsert(this);
		}

		public bool Update()
		{
			return Provider.SalesPromotionUpdate(this);
		}

		public bool Delete()
		{
			// Deletes by the stored id, which is 0 unless a row was loaded or ID was set.
			return Provider.SalesPromotionDelete(id);
		}


		/// <summary>
		/// 得到促销/加价
		/// </summary>
		/// <returns>SalesPromotion table.</returns>
		public DataTable GetSalesPromotions()
		{
			return Provider.GetSalesPromotions();
		}

        /// <summary>
        /// 得到正在使用的当前时间商品促销/加价活动标识符
        /// </summary>
        /// <returns>SPID，如果没有返回0</returns>
		public int GetEnabledSPId()
		{
			return Provider.GetSalesPromotionCountByEnabledAndIsAllGoods();
		}
		#endregion

		#region Public Properties

		public int ID
		{
			get{ return id; }
			set{ id = value; }
		}

		public string Name
		{
			get{ return name; }
			set{ name = Sit.GetFilterSql(value); }
		}

		public int SPType
		{
			get{ return type; }
			set{ type = value; }
		}


		public DateTime StartTime
		{
			get{ return startTime; }
			set{ startTime = value; }
		}

		public DateTime EndTime
		{
			get{ return endTime; }
			set{ endTime = value; }
		}

		public bool Enabled
		{
			get{ return enabled; }
			set{ enabled = value; }
		}
		
		public bool IsAllGoods
		{
			get{ return isAllGoods; }
			set{ isAllGoods = value; }
		}

		public string Explain
		{
			get{ return explain; }
			set{ explain = value; }
		}

        /// <summary>
        /// 是否可用(是否启用并且起始和到期时间可用)
        /// </summary>
		public bool IsMayUse
		{
			get
			{
				bool returnVal = false;
				// Both bounds are inclusive, so an enabled promotion whose EndTime equals the
				// current instant still counts as usable.
				if(this.enabled && this.startTime <= System.DateTime.Now && this.endTime >= System.DateTime.Now)
				{
					returnVal = true;
				}
				return returnVal;
			}
		}
		#endregion
	}
}
