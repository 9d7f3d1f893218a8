/*
 * Holds one gift certificate's fields and hands the whole object, or its id, to Provider methods
 * for insert, update, delete and user assignment. The fields are filled either from a data row
 * that Provider fetches by ID or by number, or from a row the caller supplies. A null row leaves
 * the field defaults in place and sets haveError, so callers of the ID and number constructors
 * should check haveError before trusting the values. The comma-bracketed userIDs string is edited
 * only by AddUserIDs and RemoveUserIDs.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	public class GiftCertificate : DbBaseClass 
	{
		private int id=0;       //礼金券标识
		private string number="";//礼金券序列号,用于查询使用
		private string identifyingCode="";//验证码,用于礼金券验证使用
		private string name="";//礼金券名称
		private decimal money=0;//礼金券金额
		private DateTime startTime=System.DateTime.Now;//开始时间
		private DateTime endTime=System.DateTime.Now;//结束时间
		private string explain="";//释意
		/// <summary>
		/// Starts as a single comma so that every ID appended later sits between two commas, which
		/// the search in AddUserIDs depends on.
		/// </summary>
		private string userIDs=",";//使用用户ID列表
		private decimal minConsumeMoney=0;//最小消费金额(才能使用,即消费满足该金额才能使用,为0时无效)
		#region 构造函数

		public GiftCertificate() {}

		public GiftCertificate(int _id)
		{
			// The ID is stored before the lookup, so it stays set even when the row comes back
			// null; on success Initdata replaces it with GCID.
			this.id=_id;
			this.dataRow=this.Provider.GetGiftCertificate(_id);
			this.Initdata(this.dataRow);
		}
		public GiftCertificate(string _number)
		{
			// Works like the ID constructor but looks the row up by number; on success Initdata
			// replaces number with GCNumber.
			this.number=_number;
			this.dataRow=this.Provider.GetGiftCertificate(_number);
			this.Initdata(this.dataRow);
		}
		public GiftCertificate(DataRow dr)
		{
			this.Initdata(dr);
		}
		private void Initdata(DataRow dr)
		{

			// Fields are assigned straight from the row and do not pass through the filtering done
			// by the string property setters.
			if(dr!=null)
			{
				this.id=Convert.ToInt32(dr["GCID"]);
				this.name=dr["GCName"].ToString();
                this.number = dr["GCNumber"].ToString();
                this.identifyingCode = dr["IdentifyingCode"].ToString();
                this.money = Convert.ToDecimal(dr["GCMoney"]);
				this.startTime=Convert.ToDateTime(dr["StartTime"]);
				this.endTime=Convert.ToDateTime(dr["EndTime"]);
				this.explain= dr["GCExplain"].ToString();
                this.minConsumeMoney = Convert.ToDecimal(dr["MinConsumeMoney"]);
			}
			else
			{
				this.haveError=true;		
			}
		}
		#endregion

		#region Insert()
		/// <summary>
		/// 建立新的礼金券
		/// </summary>
		public bool Insert()
		{ 
			return this.Provider.GiftCertificateInsert(this); 
		}
		#endregion

		#region Delete()
		//删除当前礼金券信息
		public bool Delete()
		{ 
			return this.Provider.GiftCertificateDelete(this.id); 
		}
		#endregion

		#region Update()
		//更新当前礼金券信息
		public bool Update()
		{ 
			return this.Provider.GiftCertificateUpdate(this); 
		}
		#endregion

		/// <summary>
		/// 移除使用礼金券的用户
		/// </summary>
		/// <param name="uid">用户ID</param>
		public bool RemoveUser(int uid)
		{
			return this.Provider.GCRemoveUser(this.id, uid);
		}

		/// <summary>
		/// 添加使用礼金券的用户
		/// </summary>
		/// <param name="uid">用户ID</param>
		public bool AddUser(int uid)
		{
			return this.AddUser(uid,false);
		}

		/// <summary>
		/// Both AddUser overloads pass this certificate's id; the one-argument form sends false for
		/// actication.
		/// </summary>
		public bool AddUser(int uid,bool actication)
		{
			return this.Provider.GCAddUser(this.id, uid, actication);			
		}

		public DataTable GetGiftCertificates()
		{
			return this.Provider.GetGiftCertificates();
		}

		/// <summary>
		/// 添加用户
		/// </summary>
		/// <param name="_ids">Cvs格式,形如2,12,23,</param>
		/// <returns>true为添加,false已存在</returns>
		public bool AddUserIDs(string _ids)
		{
			bool _rf=true;
			// For example, with userIDs "," a call with "5" searches for ",5,", finds nothing,
			// stores ",5," and returns true; a second call with "5" finds it and returns false.
			if(userIDs.IndexOf(","+_ids+",")==-1)
			{			
				userIDs=userIDs+_ids+",";
			}
			else
			{
				_rf=false;
			}
			return _rf;
		}

		/// <summary>
		/// 移除用户
		/// </summary>
		/// <param name="_ids">Cvs格式,形如2,12,23,</param>
		public void RemoveUserIDs(string _ids)
		{
			userIDs=userIDs.Replace(_ids+",","");
		}

		#region 属性
		public int ID{ get{return this.id;}}

		/// <summary>
		/// 礼金券序列号,用于查询使用
		/// </summary>
		public string Number
		{
            // Every string setter stores the result of Sit.GetFilterSql instead of the raw value,
            // while Money, the two dates and MinConsumeMoney are stored unchanged.
            set { this.number = Sit.GetFilterSql(value); }
            get { return this.number; }
		}

		/// <summary>
		/// 验证码,用于礼金券查询
		/// </summary>
		public string IdentifyingCode
		{
            set { this.identifyingCode = Sit.GetFilterSql(value); }
            get { return this.identifyingCode; }
		}

		/// <summary>
		/// 礼金券名称
		/// </summary>
		public string Name
		{
            set { this.name = Sit.GetFilterSql(value); }
            get { return this.name; }
		}

		/// <summary>
		/// 礼金券金额
		/// </summary>
		public decimal Money
		{
            set { this.money = value; }
            get { return this.money; }
		}

		/// <summary>
		/// 开始时间
		/// </summary>
		public DateTime StartTime
		{
            set { this.startTime = value; }
            get { return this.startTime; }
		}

		/// <summary>
		/// 结束时间
		/// </summary>
		public DateTime EndTime
		{
            set { this.endTime = value; }
            get { return this.endTime; }
		}

		/// <summary>
		/// 释意
		/// </summary>
		public string Explain
		{
            set { this.explain = Sit.GetFilterSql(value); }
            get { return this.explain; }
		}

		/// <summary>
		/// 最小消费金额(才能使用,即消费满足该金额才能使用,为0时无效)
		/// </summary>
		public decimal MinConsumeMoney
		{
            set { this.minConsumeMoney = value; }
            get { return this.minConsumeMoney; }
		}

		//GCID,GCName,GCNumber,IdentifyingCode,GCMoney,StartTime,EndTime,GCExplain,MinConsumeMoney
		#endregion
	}
}
