/*
 * Holds the weight-based pricing row of a shipping method: a price for the first Weight, a PerUnit
 * surcharge for each Unit beyond it, and a MaxMoney ceiling. SendMethod.SendMethodSum combines
 * these values with the cart weight. The row is loaded through the inherited Provider by the
 * constructor, or passed to InitData directly.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 配送方式自定义
	/// </summary>
	public class SendMethodCustom : DbBaseClass
	{
		int sID = 0;
		int sendMethodID = 0;
		decimal sendMethodMoney = 0;
		float sendMethodWeight = 0.0f;
		float methodUnit = 0.0f;
		decimal methodPerUnit = 0;
		decimal sendMethodMaxMoney = 0;

		public SendMethodCustom()
		{
		}

		public SendMethodCustom(int id)
		{
			// sID is set before loading, so it keeps the requested id even when no row is found
			// and haveError is set.
			sID = id;
			InitData(Provider.GetSendMethodCustom(id));
		}

		public void InitData(DataRow dr)
		{
			if(dr != null)
			{
				sID = Convert.ToInt32(dr["SID"]);
				sendMethodID = Convert.ToInt32(dr["SendMethodID"]);
				// Some values go through the properties and others straight to fields; the result
				// is the same because these setters only assign.
				Money = Convert.ToDecimal(dr["SendMethodMoney"]);
				Weight = Convert.ToSingle(dr["SendMethodWeight"]);
				Unit = Convert.ToSingle(dr["SendMethodUnit"]);
				methodPerUnit = Convert.ToDecimal(dr["SendMethodPerUnit"]);
				sendMethodMaxMoney = Convert.ToDecimal(dr["SendMethodMaxMoney"]);
			}
			else
			{
				haveError = true;
			}
		}

		#region 属性
		/// <summary>
		/// CustomID
		/// </summary>
		public int SID
		{
			get{ return sID; }
			set{ sID = value; }
		}

		public int SendMethodID
		{
			get{ return sendMethodID; }
			set{ sendMethodID = value; }
		}
			
		public decimal Money
		{
			get{ return sendMethodMoney; }
			set{ sendMethodMoney = value; }
		}
			
		/// <summary>
		/// 基础重量
		/// </summary>
		public float Weight
		{
			get{ return sendMethodWeight; }
			set{ sendMethodWeight = value; }
		}

		/// <summary>
		/// 单位重量
		/// </summary>
		public float Unit
		{
			get{ return methodUnit; }
			set{ methodUnit = value; }
		}

		/// <summary>
		/// 每单位增加费用
		/// </summary>
		public decimal PerUnit
		{
			get{ return methodPerUnit; }
			set{ methodPerUnit = value; }
		}

		/// <summary>
		/// 首重运送最高金额
		/// </summary>
		public decimal MaxMoney
		{
			get{ return sendMethodMaxMoney; }
			set{ sendMethodMaxMoney = value; }
		}
		#endregion
	}
}
