/*
 * Holds one favorite entry that links a user to a goods item, loaded by id through Provider and
 * saved with Insert, Update or Delete. AdminFavoriteInfo returns a user's favorites from its
 * argument alone.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 商品收藏夹、推荐等相关信息信息处理类.
	/// </summary>
	public class Favorite : DbBaseClass 
	{
		#region 变量

		private int favoriteID =  0;
		private int userID =  0;
		private int goodsID =  0;
		/// <summary>
		/// Creation time, replaced by the stored date when a row loads.
		/// </summary>
		private DateTime joinDate = DateTime.Now;

		#endregion

		#region 构造函数

		/// <summary>
		///  构造函数 .
		/// </summary>
		public Favorite()
		{
		}

		/// <summary>
		///  构造函数 .
		/// </summary>
		public Favorite(int id)
		{
			// favoriteID is set before the lookup, so a missing row leaves the requested id with
			// UserID and GoodsID at 0.
			favoriteID = id;
			dataRow = Provider.GetFavorite(id);
			if (dataRow != null)
			{
				InitData(dataRow);
			}
		}

		private void InitData(DataRow dr)
		{
			// No null check here; the constructor calls this only with a found row.
			favoriteID = Convert.ToInt32(dr["FavoriteID"]);
			userID = Convert.ToInt32(dr["UserID"]);
			goodsID = Convert.ToInt32(dr["GoodsID"]);
			joinDate = Convert.ToDateTime(dr["JoinDate"]);
		}

		#endregion

		#region 公开数据库动作

		/// <summary>
		/// AdminFavoriteInfo.
		/// </summary>
		public DataTable AdminFavoriteInfo(int userid)
		{
			return Provider.GetFavoriteByUserID(userid);
		}
		#endregion
 
		#region 默认数据库动作

		/// <summary>
		/// 更新收藏夹数据.
		/// </summary>
		public void Update()
		{
			Provider.FavoriteUpdate(this);
		}

		/// <summary>
		/// 向存储区存储一个收藏.
		/// </summary>
		public void Insert()
		{
			Provider.FavoriteInsert(this);
		}

		/// <summary>
		/// 从存储区中删除收藏.
		/// </summary>
		public void Delete()
		{
			// Deletes by FavoriteID, which a caller can change through its setter before this
			// call.
			Provider.FavoriteDelete(FavoriteID);
		}
		#endregion

		#region 属性

		/// <summary>
		/// 收藏夹ID.
		/// </summary>
		public int FavoriteID
		{
			get
			{
				return favoriteID;
			}
			set
			{
				favoriteID = value;
			}
		}

		/// <summary>
		/// 用户ID.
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
		/// 商品ID.
		/// </summary>
		public int GoodsID
		{
			get
			{
				return goodsID;
			}
			set
			{
				goodsID = value;
			}
		}

		/// <summary>
		/// 收藏日期.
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
		#endregion
	}
}
