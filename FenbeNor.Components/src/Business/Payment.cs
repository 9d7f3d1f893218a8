/*
 * Stores one payment method's name, detail text, default and disabled flags, and sort order, and
 * forwards list, update, switch, insert and delete calls to the inherited data provider. The ID
 * constructor loads a provider row through InitData, which sets haveError when no row is found.
 */
using System;
using System.Data;
using FenbeNor.Components.Configs;
using FenbeNor.Components.DBProvider;
namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 支付方式属性类
	/// </summary>
	public class Payment:DbBaseClass
	{
		private int id=0;
		private string name=string.Empty;
		private string detail=string.Empty;
		private bool isDefault=false;
		/// <summary>
		/// Defaults to true, so a payment built with the parameterless constructor starts disabled.
		/// </summary>
		private bool isDisabled=true;
		private int orders=0;

        public Payment()
        {	
        }
		public Payment(int id)
		{
			this.ID=id;
			InitData(Provider.GetPayment(ID));	
		}
		private void InitData(DataRow dr)
		{
			//把数据库中的数据赋值给属性
			if(dr!=null)
			{
				// Name goes through its setter, so the loaded name passes Sit.GetFilterSql, while
				// the two flags are assigned to the fields directly.
				ID=Convert.ToInt32(dr["PaymentID"]);
				Name=dr["PaymentName"].ToString();
				Detail=dr["PaymentDetail"].ToString();
				isDefault=Convert.ToBoolean(dr["isDefault"]);
                isDisabled=Convert.ToBoolean(dr["isDisabled"]);
				Orders=Convert.ToInt32(dr["Orders"]);
			}
			else
			{
				base.haveError=true;
			}
		}
		#region 对应各种功能(增删改查)
		/// <summary>
		/// 获取数据
		/// </summary>
		/// <returns>获取的数据</returns>
		public DataTable GetPayment()
		{
			return Provider.GetPayment();
		}
        public DataTable GetPayment(bool state)
        {
            return Provider.GetPayment(state);
        }
        /// <summary>
		/// 修改数据
		/// </summary>
		public void Update()
		{
			Provider.PaymentUpdate(this);
		}
		public void SwitchPayment(string commandName)
		{
			// The command name is passed to the provider as given; this method does not check it.
			Provider.SwitchPayment(this,commandName);
		}
		/// <summary>
		/// 插入数据
		/// </summary>
		public void Insert()
		{	
			Provider.PaymentInsert(this);
		}
		/// <summary>
		/// 删除数据
		/// </summary>
		public void Delete()
		{
			// Only ID is sent, so the other fields do not affect which row is deleted.
			Provider.PaymentDelete(ID);
		}
		#endregion
		
		public int ID
		{
			set{id=value;}
			get{return id;}
		}
		
		public string Name
		{
			set{name=Sit.GetFilterSql(value);}
			get{return name;}
		}
		
		public string Detail
		{
			set{detail=value;}
			get{return detail;}
		}
		
		public bool IsDefault
		{
			set{isDefault=value;}
			get{return isDefault;}
		}
		
		public bool IsDisabled
		{
			set{isDisabled=value;}
			get{return isDisabled;}
		}
		
		public int Orders
		{
			set{orders=value;}
			get{return orders;}
		}
		
	} 
}
