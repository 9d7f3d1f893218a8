/*
 * Represents one customer service contact entry, loaded by ID through Provider or from a DataRow
 * or DataRowView fetched earlier. Insert, Update and Delete pass it to Provider and return the
 * provider's result. The GetAllIM overloads return lists without touching the object's fields.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 处理会员中心开发的在线客服工具.
	/// </summary>
	public class CustomerServiceIM : DbBaseClass
	{
		#region 变量

		private int id = 0;
		private string imNumber = "";
		private string imName = "";
		private string imageTip = "";
		/// <summary>
		/// Defaults for a new entry: type 1, mode 1, shown.
		/// </summary>
		private int imType = 1;
		private int showMode = 1;
		private bool isShow = true;

		#endregion

		#region 构造函数

		/// <summary>
		///  构造函数 .
		/// </summary>
		public CustomerServiceIM()
		{
		}

		/// <summary>
		///  构造函数 .
		/// </summary>
		public CustomerServiceIM(int _id)
		{
			// A missing row reaches InitData as null and sets haveError.
			dataRow = Provider.GetCSIM(_id);
			InitData(dataRow);
		}

		/// <summary>
		///  构造函数 .
		/// </summary>
		public CustomerServiceIM(DataRow dr)
		{
			InitData(dr);
		}

		/// <summary>
		///  构造函数 .
		/// </summary>
		public CustomerServiceIM(DataRowView drv)
		{
			InitData(drv);
		}

		/// <summary>
		/// 根据 dr 初始化当前对象数据.
		/// </summary>
		private void InitData(DataRow dr)
		{
			if (dr != null)
			{
				id = Convert.ToInt32(dr["ID"]);
				imNumber = dr["IMNumber"].ToString();
				imName = dr["IMName"].ToString();
				imageTip = dr["ImageTip"].ToString();
				imType = Convert.ToInt32(dr["ImType"]);
				showMode = Convert.ToInt32(dr["ShowMode"]);
				isShow = Convert.ToBoolean(dr["IsShow"]);
			}
			else
			{
				haveError = true;
			}
		}

		/// <summary>
		/// 根据 drv 初始化当前对象数据.
		/// </summary>
		private void InitData(DataRowView drv)
		{
			// Unlike the DataRow overload, a null view leaves haveError unset and all fields at
			// their defaults.
			if (drv != null)
			{
				id = Convert.ToInt32(drv["ID"]);
				imNumber = drv["IMNumber"].ToString();
				imName = drv["IMName"].ToString();
				imageTip = drv["ImageTip"].ToString();
				imType = Convert.ToInt32(drv["ImType"]);
				showMode = Convert.ToInt32(drv["ShowMode"]);
				isShow = Convert.ToBoolean(drv["IsShow"]);
			}
		}

		#endregion

		#region 默认数据库动作

		/// <summary>
		/// 添加在线客服工具.
		/// </summary>
		public bool Insert()
		{
			return Provider.CustomerServiceIMInsert(this);
		}

		/// <summary>
		/// 更新在线客服工具.
		/// </summary>
		public bool Update()
		{
			return Provider.CustomerServiceIMUpdate(this);
		}

		/// <summary>
		/// 从存储区中删除在线客服工具.
		/// </summary>
		public bool Delete()
		{
			// Deletes by the loaded id; ID has no setter, so an object built with the
			// parameterless constructor holds 0 here.
			return Provider.CustomerServiceIMDelete(id);
		}

		/// <summary>
		/// 从存储区中删除在线客服工具.
		/// </summary>
		public bool Delete(int _id)
		{
			return Provider.CustomerServiceIMDelete(_id);
		}

		/// <summary>
		/// 返回所有IM工具.
		/// </summary>
		public DataTable GetAllIM()
		{
			// Behaves as GetAllIM(false).
			return Provider.GetAllCSIM(false);
		}

		/// <summary>
		/// 返回所有IM工具.
		/// </summary>
		public DataTable GetAllIM(bool _isShow)
		{
			return Provider.GetAllCSIM(_isShow);
		}
		#endregion

		#region 属性

		/// <summary>
		/// ID.
		/// </summary>
		public int ID
		{
			get
			{
				return id;

			}
		}

		/// <summary>
		/// IM帐号.
		/// </summary>
		public string IMNumber
		{
			get
			{
				return imNumber;
			}
			set
			{
				// Text setters pass values through Sit.GetFilterSql; values loaded by InitData are
				// stored as read.
				imNumber = Sit.GetFilterSql(value);
			}
		}

		/// <summary>
		/// IM名称.
		/// </summary>
		public string IMName
		{
			get
			{
				return imName;
			}
			set
			{
				imName = Sit.GetFilterSql(value);
			}
		}

		/// <summary>
		/// IM图标提示.
		/// </summary>
		public string ImageTip
		{
			get
			{
				return imageTip;
			}
			set
			{
				imageTip = Sit.GetFilterSql(value);
			}
		}

		/// <summary>
		/// IM类型.
		/// </summary>
		public int IMType
		{
			get
			{
				return imType;
			}
			set
			{
				imType = value;
			}
		}

		/// <summary>
		/// 显示模式.
		/// </summary>
		public int ShowMode
		{
			get
			{
				return showMode;
			}
			set
			{
				showMode = value;
			}
		}

		/// <summary>
		/// 在线客服管理分页中用来判断是否是否显示,商品详细页面永远显示.
		/// </summary>
		public bool IsShow
		{
			get
			{
				return isShow;
			}
			set
			{
				isShow = value;
			}
		}
		#endregion
	}
}
