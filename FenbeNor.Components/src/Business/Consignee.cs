/*
 * Holds one consignee record and moves it between fields and the data store through Provider. Each
 * constructor, and InitByLastConsignee, fetches a row and copies it in through InitData. Insert
 * and Update hand the whole object to the provider, while Delete sends only ID. The two list
 * methods use only their arguments, not the object's fields.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 处理商品收货人的类.
	/// 处理从 dataRow 返回对象.
	/// </summary>
	public class Consignee : DbBaseClass
	{
		#region 变量

		private int consigneeID = 0;
		private string cName = "";
		private string cAddress = "";
		private string cEmail = "";
		private string cZipCode = "";
		private string cTelephone = "";
		/// <summary>
		/// Set when the object is created; a loaded row replaces it.
		/// </summary>
		private DateTime joinDate = DateTime.Now;
		private int userID = 0;
		private int payMentID = 0;
		private int sendMethodID = 0;

		#endregion

		#region 构造函数

		/// <summary>
		///  构造函数 .
		/// </summary>
		public Consignee()
		{
		}

		/// <summary>
		///  构造函数 .
		/// </summary>
		public Consignee(int id)
		{
			// ID is set before the lookup, so a missing row leaves ID at the requested value and
			// the other fields at defaults. haveError is not set, because InitData is not reached.
			consigneeID = id;
			dataRow = Provider.GetConsigneeByID(id);
			if (dataRow != null)
			{
				InitData(dataRow);
			}
		}

		/// <summary>
		///  构造函数 .
		/// </summary>
		public Consignee(string consigneeName)
		{
			// The lookup receives consigneeName as given, while Name keeps the value returned by
			// Sit.GetReplacedSqlString; a found row then overwrites Name with the database value.
			Name = consigneeName;
			dataRow = Provider.GetConsigneeByName(consigneeName);
			if (dataRow != null)
			{
				InitData(dataRow);
			}
		}

		/// <summary>
		/// 根据用户最近一次使用的收货人初始化当前对象.
		/// </summary>
		public void InitByLastConsignee(int userId)
		{
			// A missing row leaves the current values untouched.
			dataRow = Provider.GetLastConsignee(userId);
			if (dataRow != null)
			{
				InitData(dataRow);
			}
		}

		/// <summary>
		/// 根据 dr 初始化当前对象数据.
		/// </summary>
		private void InitData(DataRow dr)
		{
			if (dr != null)
			{
				// The else branch below is reachable only by a direct call with null, since every
				// caller here checks the row first.
				consigneeID = Convert.ToInt32(dr["ConsigneeID"]);
				cName = dr["CName"].ToString();
				cAddress = dr["CAddress"].ToString();
				cEmail = dr["CEmail"].ToString();
				cZipCode = dr["CZipCode"].ToString();
				cTelephone = dr["CTelephone"].ToString();
				// Convert.ToDateTime and Convert.ToInt32 throw if these columns hold DBNull or
				// text that does not convert.
				joinDate = Convert.ToDateTime(dr["JoinDate"]);
				userID = Convert.ToInt32(dr["UserID"]);
				payMentID = Convert.ToInt32(dr["payMentID"]);
				sendMethodID = Convert.ToInt32(dr["sendMethodID"]);
			}
			else
			{
				haveError = true;
			}
		}

		#endregion

		#region 公开数据库动作

		/// <summary>
		/// 返回管理用户的收货人.
		/// </summary>
		public DataView GetConsigneeForDataView(int userId)
		{
			// Uses only userId; the object's own fields play no part.
			return Provider.GetConsigneeDataView(userId);
		}

		/// <summary>
		/// 返回管理用户的收货人.
		/// </summary>
		/// <param name="userId">UserID.</param>
		/// <param name="topNum">记录条数.</param>
		public DataTable GetConsigneeForDataTable(int userId, int topNum)
		{
			return Provider.GetConsigneeDataTable(userId, topNum);
		}

		#endregion

		#region 默认数据库动作

		/// <summary>
		/// 更新收货人数据.
		/// </summary>
		public void Update()
		{
			Provider.ConsigneeUpdate(this);
		}

		/// <summary>
		/// 向存储区存储一个收货人.
		/// </summary>
		public void Insert()
		{
			Provider.ConsigneeInsert(this);
		}

		/// <summary>
		/// 从存储区中删除收货人.
		/// </summary>
		public void Delete()
		{
			// Deletes by the ID property, so a consignee loaded by name deletes the found row's
			// ID.
			Provider.ConsigneeDelete(ID);
		}

		#endregion
		
		#region 属性

		/// <summary>
		/// 收货人ID.
		/// </summary>
		public int ID
		{
			get
			{
				return consigneeID;
			}
			set
			{
				consigneeID = value;
			}
		}

		/// <summary>
		/// 收货人姓名.
		/// </summary>
		public string Name
		{
			get
			{
				return cName;
			}
			set
			{
				// String setters store the value after Sit.GetReplacedSqlString, but InitData
				// assigns fields directly, so values from the database bypass it.
				cName = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 收货人地址.
		/// </summary>
		public string Address
		{
			get
			{
				return cAddress;
			}
			set
			{
				cAddress = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 收货人邮件.
		/// </summary>
		public string Email
		{
			get
			{
				return cEmail;
			}
			set
			{
				cEmail = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 收货人手机或电话联系.
		/// </summary>
		public string Telephone
		{
			get
			{
				return cTelephone;
			}
			set
			{
				cTelephone = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 收货人邮政编码.
		/// </summary>
		public string ZipCode
		{
			get
			{
				return cZipCode;
			}
			set
			{
				cZipCode = Sit.GetReplacedSqlString(value);
			}
		}

		/// <summary>
		/// 网站添加收货人的日期.
		/// </summary>
		public DateTime JoinDate
		{
			get
			{
				return joinDate;
			}
			set
			{
				joinDate = value;
			}
		}

		/// <summary>
		/// 添加收货人的 UserID.
		/// </summary>
		public int UserID
		{
			get
			{
				return userID;
			}
			set
			{
				userID = value;
			}
		}

		/// <summary>
		/// 支付方式 ID.
		/// </summary>
		public int PaymentID
		{
			get
			{
				return payMentID;
			}
			set
			{
				payMentID = value;
			}
		}

		/// <summary>
		/// 发送方式 ID.
		/// </summary>
		public int SendMethodID
		{
			get
			{
				return sendMethodID;
			}
			set
			{
				sendMethodID = value;
			}
		}
		#endregion
	}
}
