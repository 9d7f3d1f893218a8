/*
 * Does the same mirroring as DvBbs, but against a table read through Provider.GetDzUserInfo with
 * columns PassWord and uid. It has no Sit.BbsDataBasePath check, so every call reaches the
 * provider. Passwords are sent as given, without being shortened.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 处理DZ论坛用户表及接口事务.
	/// </summary>
	public class DzBbs : BbsBase 
	{
		#region 构造函数

		/// <summary>
		///  构造函数 .
		/// </summary>
		public DzBbs()
		{
		}
		#endregion
		
		#region 内部动作方法

		private void InitData(DataRow _dr)
		{
			// A null row changes nothing, leaving UserID at its prior value.
			if (_dr != null)
			{
				UserName = _dr["UserName"].ToString();
				UserPassWord = _dr["PassWord"].ToString();
				UserID = Convert.ToInt32(_dr["uid"]);
			}
		}

		public override void InitUserFromBbsDb()
		{
			this.InitUserFromBbsDb(UserName);
		}

		private void InitUserFromBbsDb(string email)
		{
			dataRow = Provider.GetDzUserInfo(email);
			InitData(dataRow);
		}

		/// <summary>
		/// 从论坛同步会员信息到网店系统.
		/// GetBbsToUserInfo.
		/// 将数据从DZ论坛数据库读出并判断该会员是否存在,如果存在则以后 该用户信息为准.
		/// </summary>
		public override void GetBbsToUserInfo(string email)
		{
			this.InitUserFromBbsDb(email);
			// A found row gives the User the forum's email and password, and the User is then
			// saved.
			if (this.UserID != 0)
			{

				User u = new User(email);
				u.Email = this.UserName;
				u.Password = this.UserPassWord;
				u.InsertAndUpdate();
			}
		}

		/// <summary>
		/// SetUserInfoToBbs.
		/// 首先判断该会员在论坛里面有没有相近的账号,如果有则不同步,反之则进行同步;(重名账号按照已经存在的账号显示).
		/// </summary>
		public override void SetUserInfoToBbs(User u)
		{
			this.UserName = u.Email;
			this.UserPassWord = u.Password;
			Provider.SetUserInfoToDzBbs(this);
		}

		/// <summary>
		/// 更新论坛中当前账号信息.
		/// UpdateBbsInfo.
		/// 这里使用原用户名来判断会员,主要是用在更新会员账号信息时使用该值找到原记录.
		/// </summary>
		public override void UpdateBbsInfo(User u)
		{
			// OldUserName is kept if already set, so it still identifies the record when the email
			// changes.
			if (this.OldUserName == "")
			{
				this.OldUserName = u.Email;
			}
			this.UserName = u.Email;
			this.UserPassWord = u.Password;

			Provider.UpdateUserInfoToBbsDz(this);
		}

		/// <summary>
		/// 如果Bbs没有当前用户则会写入当前用户信息,如果存在则更新论坛信息.
		/// InsertAndUpdate.
		/// </summary>
		public override void InsertAndUpdate(User u)
		{
			this.InitUserFromBbsDb(u.Email);
			if (this.UserID == 0)
			{
				this.SetUserInfoToBbs(u);
			}
			else
			{
				this.UpdateBbsInfo(u);
			}
		}
		#endregion
	}
}
