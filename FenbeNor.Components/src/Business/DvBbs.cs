/*
 * Mirrors shop users into a forum user table through Provider, keyed by the user's email, which
 * serves as the forum user name. Every public operation does nothing when Sit.BbsDataBasePath is
 * null. InsertAndUpdate loads the forum row by email, then either inserts through SetUserInfoToBbs
 * or updates through UpdateBbsInfo. GetBbsToUserInfo copies a found forum account back into the
 * shop's User and saves it.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 处理DV论坛用户表及接口事务.
	/// </summary>
	public class DvBbs : BbsBase 
	{
		#region 变量

		/// <summary>
		/// Avatar size, contact, face and group defaults go to the provider with the account;
		/// InitData does not fill them from the forum row.
		/// </summary>
		private int userWidth = 32;
		private int userHeight = 32;
		private string userIM = "||||||||||||||||||";
		private string userFace = "Images/userface/image1.gif";
		private string userFav = "陌生人,我的好友,黑名单";

		#endregion

		#region 属性

		/// <summary>
		/// 用户头像路径.
		/// </summary>
		public string UserFace
		{
			get
			{
				return userFace;
			}
			set
			{
				userFace = value;
			}
		}

		/// <summary>
		/// 用户组 .
		/// </summary>
		public string UserFav
		{
			get
			{
				return userFav;
			}
			set
			{
				userFav = value;
			}
		}

		/// <summary>
		/// 用户IM信息.
		/// </summary>
		public string UserIM
		{
			get
			{
				return userIM;
			}
			set
			{
				userIM = value;
			}
		}

		/// <summary>
		/// 用户头像高度.
		/// </summary>
		public int UserHeight
		{
			get
			{
				return userHeight;
			}
			set
			{
				userHeight = value;
			}
		}

		/// <summary>
		/// 用户头像宽度.
		/// </summary>
		public int UserWidth
		{
			get
			{
				return userWidth;
			}
			set
			{
				userWidth = value;
			}
		}

		#endregion

		#region 内部动作方法

		private void InitData(DataRow _dr)
		{
			// A null row leaves every property as it was, so UserID stays 0 on a fresh object, and
			// the callers read that as no forum account.
			if (_dr != null)
			{
				UserName = _dr["UserName"].ToString();
				UserPassWord = _dr["UserPassWord"].ToString();
				UserID = Convert.ToInt32(_dr["UserID"]);
			}
		}

		public override void InitUserFromBbsDb()
		{
			this.InitUserFromBbsDb(UserName);
		}

		private void InitUserFromBbsDb(string email)
		{
			if (Sit.BbsDataBasePath != null)
			{
				dataRow = Provider.GetDvUserInfo(email);
				InitData(dataRow);
			}
		}

		/// <summary>
		/// 从论坛同步会员信息到网店系统.
		/// GetBbsToUserInfo.
		/// 将数据从DV论坛数据库读出并判断该会员是否存在,如果存在则以后 该用户信息为准.
		/// </summary>
		public override void GetBbsToUserInfo(string email)
		{
			if (Sit.BbsDataBasePath != null)
			{
				this.InitUserFromBbsDb(email);

				// A nonzero UserID means the forum row was found; the User is then given the forum
				// name and password and saved with InsertAndUpdate.
				if (this.UserID != 0)
				{
					User u = new User(email);
					u.Email = this.UserName;
					u.Password = this.UserPassWord;
					u.InsertAndUpdate();
				}
			}
		}

		/// <summary>
		/// SetUserInfoToBbs.
		/// 首先判断该会员在论坛里面有没有相近的账号,如果有则不同步,反之则进行同步;(重名账号按照已经存在的账号显示).
		/// </summary>
		public override void SetUserInfoToBbs(User u)
		{
			if (Sit.BbsDataBasePath != null)
			{
				this.UserName = u.Email;
				this.UserPassWord = u.Password;
				// A 32-character password keeps only characters 8 through 23, lowercased;
				// "00000000ABCDEF0123456789FFFFFFFF" becomes "abcdef0123456789".
				if (this.UserPassWord.Length == 32)
				{
					this.UserPassWord = this.UserPassWord.Substring(8, 16).ToLower();
				}

				Provider.SetUserInfoToDvBbs(this);
			}
		}

		/// <summary>
		/// 更新论坛中当前账号信息.
		/// UpdateBbsInfo.
		/// 这里使用原用户名来判断会员,主要是用在更新会员账号信息时使用该值找到原记录.
		/// </summary>
		public override void UpdateBbsInfo(User u)
		{
			if (Sit.BbsDataBasePath != null)
			{
				// OldUserName is set only when empty, so a value set before the call still names
				// the record to update.
				if (this.OldUserName == "")
				{
					this.OldUserName = u.Email;
				}
				this.UserName = u.Email;
				this.UserPassWord = u.Password;
				// Cut as SetUserInfoToBbs cuts it: the forum keeps the 16-character form.
				if (this.UserPassWord.Length == 32)
				{
					this.UserPassWord = this.UserPassWord.Substring(8, 16).ToLower();
				}

				Provider.UpdateUserInfoToBbsDv(this);
			}
		}

		/// <summary>
		/// 如果Bbs没有当前用户则会写入当前用户信息,如果存在则更新论坛信息.
		/// InsertAndUpdate.
		/// </summary>
		public override void InsertAndUpdate(User u)
		{
			if (Sit.BbsDataBasePath != null)
			{
				this.InitUserFromBbsDb(u.Email);
				// Decides by whether the lookup just above found a row.
				if (this.UserID == 0)
				{
					this.SetUserInfoToBbs(u);
				}
				else
				{
					this.UpdateBbsInfo(u);
				}
			}
		}

		#endregion
	}
}
