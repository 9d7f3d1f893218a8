/*
 * Represents a shop member loaded through the inherited Provider, and carries that member between
 * requests in one "UserInfo" cookie whose eight slots are joined by "{#}". The constructors fetch
 * a row and hand it to InitData, which fills the private fields; Insert, Update and
 * InsertAndUpdate pass the whole object back to Provider. InitCookie and SetCookie copy the fields
 * into the slot array and write it. GetUserInfoCookie and InitFromCookie read the slots back by
 * fixed position, so both sides must keep the same order. Upgrade recomputes points and group and
 * saves at once, and a second set of per-user cookies records recently viewed goods.
 */
using System;

using System.Text;
using System.Data;
using FenbeNor.Components.Configs;

namespace FenbeNor.Components.Business
{
	public class User:DbBaseClass
	{
		#region private variable

		/// <summary>
		/// Slot array written to and read from the user cookie; it stays null until InitCookie
		/// runs, which SetCookie and the Cookie getter trigger on first use. Slot order: 0 user ID,
		/// 1 email, 2 bEmail, 3 join date, 4 setting string, 5 special-permission flag, 6 group ID,
		/// 7 points.
		/// </summary>
		private string [] cookie;
		/// <summary>
		/// Filled by the Group getter on first access, using the groupID current at that moment;
		/// later changes to groupID do not replace it.
		/// </summary>
		private UserGroup group;

		#endregion

		#region 用户详细资料

		/// <summary>
		/// Zero means the user has no database identity yet: InsertAndUpdate inserts in that case,
		/// and InitCookie copies the existing cookie instead of building one from fields.
		/// </summary>
		private int userID = 0;
		private string email = "";
		private string password = "";
		private string bEmail = "";
		private int loginCount = 0;
		private DateTime joinDate = DateTime.Now;
		/// <summary>
		/// Name of the cookie holding the eight joined slots; CheckLogin tests the same name as a
		/// literal.
		/// </summary>
		private string cookieName = "UserInfo";//用户Cookie
		/// <summary>
		/// Cookie name for recent-view entries when the per-user name is not used.
		/// </summary>
		private string tempUserCookie = "TempUserCookie";//临时用户Cookie

		private string key = "";
		private int groupID = 1;
		private int jifen = 10;
		private DateTime lastLoginTime = DateTime.Now;
		private string lastLoginIP = "";

		/// <summary>
		/// Per-user permissions, returned by AuthSetting only while specialPermission is true;
		/// otherwise the group's setting is returned.
		/// </summary>
		private GroupSetting authSetting = new GroupSetting(); //用户个性权限
		private bool specialPermission = false ;//是否启用个性权限

		
		#endregion




		public User()
		{
		}

		/// <summary>
		/// 通过用户ID得到用户基本信息
		/// </summary>
		/// <param name="id"></param>
		public User(int id)
		{
			// When Provider.GetUser yields null, InitData only sets haveError and the field
			// defaults remain.
			this.dataRow = Provider.GetUser(id);
			InitData(dataRow);
		}

		/// <summary>
		/// 通过Email得到用户基本信息
		/// </summary>
		/// <param name="email"></param>
		public User(string email)
		{
			this.dataRow = Provider.GetUser(email);
			InitData(dataRow);
		}

		public DataRow GetDataRow(string name)
		{
			// Returns the raw row without filling this object's fields, unlike the constructor
			// that takes a string.
			DataRow dr = Provider.GetUser(name);
			return dr;
		}

		/// <summary>
		/// 验证Email是否存在
		/// 不存在，返回true，存在，返回false
		/// </summary>
		/// <param name="_email"></param>
		public bool CheckUser(string _email)
		{
			// The looked-up row is kept in dataRow as a side effect, so a taken address leaves its
			// row ready for InitData(dataRow).
			this.dataRow = Provider.GetUser(_email);
			if(this.dataRow == null )
			{
				return true;
			}
			return false;
		}
	

		#region Cookie

		public void InitCookie()
		{
            // Always allocates a fresh array of eight, so slots assigned earlier through the
            // Cookie setter are discarded.
            cookie = new string[8];

			// A loaded user (non-zero ID) is serialised from its fields; an unloaded one copies
			// whatever the existing cookie holds.
			if (userID != 0)
			{
				cookie[0] = userID.ToString();
				cookie[1] = email;
				cookie[2] = bEmail;
				cookie[3] = joinDate.ToString();
				cookie[4] = authSetting.SettingStr;
				cookie[5] = specialPermission.ToString() ;
				cookie[6] = groupID.ToString() ;
				cookie[7] = Jifen.ToString();
			}
			else
			{
				string allValue = Utility.Cookie.GetCookie(cookieName);
				if (allValue != null && allValue != "")
				{
					// If the stored cookie splits into fewer than eight parts, the remaining slots
					// stay null, and SetCookie later writes those as a single space.
					string[] values = Sit.Split(allValue, "{#}");
					for (int i = 0; i < values.Length; i++)
					{
						if (values[i] == null)
						{
							cookie[i] = "";
						}
						else
						{
							cookie[i] = values[i];
						}
					}
				}
			}
		}

		/// <summary>
		/// 设置用户名(Email)到Cookie
		/// </summary>
		public void SetCookie()
		{
            // Lazily fills the slots, so a freshly loaded user can call SetCookie directly.
            if (cookie == null)
            {
                InitCookie();
            }
			System.Text.StringBuilder sb = new System.Text.StringBuilder(30);
			for (int i = 0; i < cookie.Length; i++)
			{
				// Empty or null slots become one space so every slot still yields a non-empty
				// segment; eight slots give seven "{#}" separators.
				if (cookie[i] == "" || cookie[i] == null)
				{
					cookie[i] = " " ;
				}
				sb.Append(cookie[i].ToString() );
				if (i < cookie.Length -1)
				{
					sb.Append("{#}");
				}
			}
			Utility.Cookie.SetCookie(cookieName, sb.ToString() );
		}
	
		public void InitFromCookie()
		{
			// Each GetUserInfoCookie call re-reads and re-splits the cookie; the indexes here must
			// match the order InitCookie writes.
			userID = Convert.ToInt32(GetUserInfoCookie(0));
			email = GetUserInfoCookie(1);
			bEmail = GetUserInfoCookie(2);
			joinDate = Convert.ToDateTime(GetUserInfoCookie(3));
			authSetting = new GroupSetting(GetUserInfoCookie(4));
			specialPermission = Convert.ToBoolean( GetUserInfoCookie(5));
			groupID = Convert.ToInt32(GetUserInfoCookie(6));
			Jifen = Convert.ToInt32(GetUserInfoCookie(7));
		}


		/// <summary>
		/// 删除Cookie
		/// </summary>
		public void RemoveCookie()
		{
			Utility.Cookie.RemoveCookie(cookieName);
		}

		#endregion
	
		public void InitData(DataRow dr)
		{
			// A null row (no matching user) only sets haveError; the current field values are left
			// untouched.
			if (dr != null)
			{
				this.userID = Convert.ToInt32(dr["UserID"]);
				this.email = dr["Email"].ToString();
				this.password = dr["PassWord"].ToString();
				this.bEmail = dr["BEmail"].ToString();
				this.joinDate = Convert.ToDateTime(dr["JoinDate"]);
				this.loginCount = Convert.ToInt32(dr["LoginCount"]);
				this.groupID =  Convert.ToInt32(dr["GroupID"]);
				this.jifen = Convert.ToInt32(dr["Jifen"]);
				this.lastLoginIP = dr["LastLoginIP"].ToString();
				this.lastLoginTime = Convert.ToDateTime(dr["lastLoginTime"]);
				// An empty AuthSetting column keeps the default GroupSetting the field was created
				// with.
				if (dr["AuthSetting"].ToString() != "" && dr["AuthSetting"].ToString() != null)
				{
					authSetting = new GroupSetting(dr["AuthSetting"].ToString());
				}
				this.specialPermission =  Convert.ToBoolean(dr["SpecialPermission"]);
			}
			else
			{
				haveError = true;
			}
		}
		
		public DataTable GetConsignees()
		{
			// Relies on the ID property, so the user must be loaded or have ID set first.
			return GetConsignees(this.ID);
		}

		/// <summary>
		/// 通过UserID得到用户的配送地址列表
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataTable GetConsignees(int id)
		{
			return Provider.GetConsigneeDataTable(id,1000);
		}

		#region 账户常用操作(验证密码,取用户列表,删除,统计)

		/// <summary>
		/// 检查是否已登录
		/// </summary>
		/// <returns></returns>
		public static bool CheckLogin()
		{
			

			// The current request's raw URL becomes the return address for the login redirect.
			return CheckLogin(Sit.Current.Request.RawUrl);
		}


		/// <summary>
		/// 检查是否已登录
		/// </summary>
		/// <param name="path">原地址</param>
		/// <returns></returns>
		public static bool CheckLogin(string path)
		{
			bool result;
			// Only the presence of the "UserInfo" cookie is tested; its contents are not checked
			// against the database.
			if (Utility.Cookie.GetCookie("UserInfo") != null)
			{
				result = true;
			}
			else
			{
				result = false;
				// Sends the browser to Login.aspx with the original path in the Url query value,
				// then ends the response.
				Sit.Context.Response.Redirect("Login.aspx?Url=" + path);
				Sit.Current.Response.End();
			}
			return result;
		}


		/// <summary>
		/// 得到数据库中用户数量
		/// </summary>
		/// <returns></returns>
		public static int GetUserCount()
		{
			// A throwaway instance exists only to reach the inherited Provider from a static
			// method.
			User user = new User();
			return user.Provider.GetUserCount();			
		}
		
		/// <summary>
		/// 重新设置用户密码
		/// </summary>
		/// <returns></returns>
		public void SetNewPassword(string pws)
		{
                // Stores the result of Sit.GetMD5, the form CheckPassWord compares against; the
                // Password setter differs and stores its value after GetReplacedSqlString, without
                // hashing.
                this.password = Sit.GetMD5(pws);
		}

		/// <summary>
		/// 搜索用户
		/// </summary>
		/// <returns></returns>
		public DataTable SearchUser()
		{
			// The search term comes from Key, whose setter has already passed it through
			// Sit.GetFilterSql.
			return Provider.SearchUser(this.Key);
		}

		/// <summary>
		/// 得到当天注册的用户
		/// </summary>
		public DataTable GetTodayRegisteredUsers()
		{
			return Provider.GetTodayRegisteredUsers();
		}

		/// <summary>
		/// 得到所有用户
		/// </summary>
		/// <returns></returns>
		public DataTable GetUsers()
		{
			return Provider.GetUser();
		}

		public DataTable GetUsersAndGroup()
		{
			return Provider.GetUserAndGroup();
		}

		/// <summary>
		/// 得到指定ID的用户
		/// </summary>
		/// <param name="ids">例如（“1，2，3，4”）</param>
		/// <returns></returns>
		public DataTable GetUsers(string ids)
		{
			return Provider.GetUsers(ids);
		}

		public DataTable GetCount(int _group, int year, int month)
		{
			return Provider.GetUserForStatistics(_group,year,month);
		}
		#endregion

	
		public bool Insert()
		{
			return Provider.UserInsert(this);
		}

		public bool Update()
		{
			return Provider.UserUpdate(this);
		}

		/// <summary>
		/// 添加或修改
		/// </summary>
		/// <returns></returns>
		public bool InsertAndUpdate()
		{
			// A zero ID means a new record; any other value updates the existing one.
			if (this.userID == 0)
			{
				return Insert() ;
			}
			else
			{
				return Update();
			}
		}

		/// <summary>
		/// 删除
		/// </summary>
		/// <returns></returns>
		public bool Delete()
		{
			return Provider.UserDelete(this.ID);
		}


		/// <summary>
		/// 会员升级
		/// </summary>
		/// <param name="money">当前待升级的商品价格总和</param>
		public void Upgrade(decimal money)
		{
			//首先更新积分
			jifen += (int)(Convert.ToInt32(money) * Group.Setting.JifenNumber);

			// Points were just raised by the rounded money times the current group's JifenNumber;
			// Convert.ToInt32 rounds half to even, so 98.5 becomes 98 and 99.5 becomes 100, and
			// with a JifenNumber of 2 the latter adds 200 points.
			UserGroup ug = new UserGroup();
			DataTable groups =  ug.GetAllUserGroupsInfo();
			// limit and moneyLimit start at 0, so rows whose threshold is 0 or less never win; if
			// no positive threshold is reached, both candidates stay at the current groupID.
			int limit = 0;
			int limit1;
			int limit2;
			int moneyLimit = 0;
			int group = this.groupID;
			int group1 = this.groupID;
			// Picks the group with the highest GroupJifenLimit not above the new points total;
			// with limits 100, 500 and 2000, a total of 800 points selects the 500 row.
			foreach (DataRow dr in groups.Rows)
			{
				limit1 = Convert.ToInt32(dr["GroupJifenLimit"]);
				//获得符合截止积分最近的上限值
				if (this.jifen >= limit1)
				{
					if (limit1 > limit)
					{
						limit = limit1;
						//分组Id
						group = Convert.ToInt32(dr["GroupID"]);
					}
				}
			}

			//再根据其订货金额更新分组
			foreach (DataRow dr in groups.Rows)
			{
				// The same search on ShoppingMoney, compared with this call's money only: with
				// thresholds 200 and 1000, a 600 purchase selects the 200 row.
				limit2 = Convert.ToInt32(dr["ShoppingMoney"]);
				if (money >= limit2)
				{
					//获得符合最近的分组上限值
					if(limit2 > moneyLimit)
					{
						moneyLimit = limit2;
						//分组Id
						group1 = Convert.ToInt32(dr["GroupID"]);
					}
				}
			}

			//判断哪个分组的优惠力度很大，哪个优先
			 ug = new UserGroup(group);
			// Of the two candidates, the one with the smaller GoodsDiscount value is kept; on a
			// tie the points-based group stays.
			float disCount = ug.Setting.GoodsDiscount;
			ug = new UserGroup(group1);
			float disCount1 = ug.Setting.GoodsDiscount;
			if (disCount > disCount1)
			{
				group = group1;
			}
			//最后更新用户分组权限
			this.groupID = group;
			// Persists immediately through Update, which uses the current ID and the new points
			// and group.
			this.Update();
		}

		/// <summary>
		///会员注册成功邮件
		/// </summary>
		public void RegisterOKEamil()
		{
			//往队列中存入信件
			EmailFormat eformat = new EmailFormat(EmailTypes.UserRegister);
			// A mail is queued only when the UserRegister format is enabled; nothing is sent
			// directly here.
			if (eformat.IsSend)
			{
				BasicConfig basic = new BasicConfig();
				OtherConfig other = new OtherConfig();
				MailQueue queue = new MailQueue();
				queue.FromAddress = other.SmtpAccount;
				queue.FromName = basic.ShopName;
				queue.ToName = "尊敬的用戶，您好！";
				// The message goes to bEmail (UserEmail), while $UserName$ and $RealName$ are both
				// filled from email.
				queue.ToAddress = this.bEmail;
				queue.Subject = eformat.EmailTitle.Replace("$ShopName$",basic.ShopName);
				queue.Body = eformat.EmailTemplate.Replace("$UserName$", this.email).Replace("$RealName$", this.email).Replace("$ShopName$",basic.ShopName).Replace("$Password$",this.password);
				queue.Insert();
			}
		}

		/// <summary>
		/// 比较用户输入密码和设置的密码是否一致
		/// </summary>
		/// <param name="pass"></param>
		/// <returns></returns>
		public bool CheckPassWord(string pass)
		{
			bool result = true;
			// Passes when the input's MD5 matches the stored value in either the full form or the
			// form returned with 16 as argument, ignoring case; it fails only when both differ.
			if (Sit.GetMD5(pass).ToLower() != this.password.ToLower() && Sit.GetMD5(pass, 16).ToLower() != this.password.ToLower())
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// 从MD5码中生成一个16位的串
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		private string GetMd5Code(string code)
		{
			// Takes characters 8 through 23, the middle 16 of a 32-character digest; throws if
			// code has fewer than 24 characters.
			return code.Substring(8, 16);
		}

		/// <summary>
		/// 得到当前用户的礼品卡
		/// </summary>
		/// <returns></returns>
		public DataTable GetUserGiftCertificate()
		{
			return Provider.GetUserGiftCertificate(this.userID);
		}

		/// <summary>
		/// 通过ID得到Cookie值
		/// </summary>
		/// <param name="id">0－－UserID，1－－Email，2－－BEMail，3－－JoinDate，4－－AuthSetting，5－－SpecialPermission，6－－GroupID，7－－Jifen</param>
		/// <returns></returns>
		public string GetUserInfoCookie(int id)
		{
			string value = string.Empty;
			string allValue;
			// The cookie is read anew on every call; nothing is cached between slot lookups.
			allValue = Utility.Cookie.GetCookie(cookieName);
			//如果取到的值不为空。将返回其中的某一个值
			if (allValue != "" && allValue != null)
			{
				string[] getValue = Sit.Split(allValue, "{#}");
				// An index past the split length clears the whole cookie and returns an empty
				// string, e.g. asking for slot 7 when only five parts exist.
				if (id < getValue.Length)
				{
					value = getValue[id];
				}
				else
				{
					//清除Cookies
					Utility.Cookie.ClearCookie(cookieName);
				}
			}
			else
			{
				value = "";
			}
			return value;
		}

		public static string GetUserCookie(int id)
		{
			User user = new User();
			return user.GetUserInfoCookie(id);
			
		}

        /// <summary>
        /// 根据用户名备份用户的cookies----
        /// </summary>
        /// <param name="user">用户名</param>
        /// <param name="goods">用户浏览商品的链接键 id</param>
        /// <param name="img">写入的值</param>
        private void SetUserRecentViewCookie(string user, string goods, string img)
        {
            Utility.Cookie.SetCookie(user, goods, img);
        }

        /// <summary>
        /// 从备份中取得cookies
        /// </summary>
        /// <param name="user">用户名</param>
        /// <param name="goods">链接键</param>
        /// <returns></returns>
        public string GetUserRecentViewCookie(string user, string goods)
        {
            return Utility.Cookie.GetCookie(user, goods);
        }

        /// <summary>
        /// 设置备份和单次存放的cookie并且作为调用 SetUserRecentViewCookie的参数
        /// </summary>
        /// <param name="id">商品的id</param>
        /// <param name="name">商品的名称</param>
        public void SetRecentViewGoodsInfoCookie(int id, string name)
        {
            // The per-user recent-view cookie name is the fixed prefix followed by slot 0 of the
            // user cookie; without a user cookie it is the prefix alone.
            string UserID = ("CYVORIA" + GetUserInfoCookie(0) );

            if (UserID != "" && UserID != null)
            {
                // Entries already present are kept: a goods ID that is already recorded is not
                // overwritten with a new name.
                string imgUrl = GetUserRecentViewCookie(UserID, id.ToString());
                if (imgUrl == "" || imgUrl == null)
                {
                     SetUserRecentViewCookie(UserID, id.ToString(), name);
                }
            }
            else
            {
                string imgUrl = GetUserRecentViewCookie(tempUserCookie, id.ToString());
                if (imgUrl != "" || imgUrl != null)
                {
                    SetUserRecentViewCookie(tempUserCookie, id.ToString(), name);
                }
            }
        }

        /// <summary>
        /// 从cookie中得到商品信息的列表
        /// </summary>
        /// <param name="_cookieName"> 我记cookie的名字应该是JSS加上UserID的值</param>
        /// <returns></returns>
        private DataTable GetRecentViewGoodsTable(string _cookieName)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("GoodsID", typeof(int)));
            dt.Columns.Add(new DataColumn("GoodsName", typeof(string)));
            dt.Columns.Add(new DataColumn("JoinDate", typeof(DateTime)));
            DataRow dataRow;
            // Each subkey of the cookie is a goods ID and its value the goods name; a subkey that
            // is not an integer makes Convert.ToInt32 throw.
            string[] _values = Utility.Cookie.GetCookieKey(_cookieName);
            if (_values != null)
            {
                for (int i = 0; i < _values.Length; i++)
                {
                    if (_values[i] != null)
                    {
                        dataRow = dt.NewRow();
                        dataRow["GoodsID"] = Convert.ToInt32(_values[i]);
                        dataRow["GoodsName"] = Utility.Cookie.GetCookie(_cookieName, _values[i].ToString());
                        // The cookie stores no view time, so every row is stamped with the current
                        // time.
                        dataRow["JoinDate"] = DateTime.Now;
                        dt.Rows.Add(dataRow);
                    }
                }
                if (dt != null)
                {
                    return dt;
                }
            }
            // Null is returned when the cookie has no subkey array; GetRecentViewGoodsCookie
            // passes that on as null.
            return null;

        }



        /// <summary>
        /// 得到当前用户的浏览记录
        /// </summary>
        /// <returns></returns>
        private DataTable GetRecentViewGoodsInfo()
        {
            string userID = ("CYVORIA" + GetUserInfoCookie(0) );
            if (userID != "" && userID != null)
            {
                return GetRecentViewGoodsTable(userID);
            }
            else
            {
                return GetRecentViewGoodsTable(tempUserCookie);
            }
        }
        /// <summary>
        /// 得到浏览过的商品的信息集
        /// </summary>
        /// <param name="count"> 浏览过的商品的个数</param>
        /// <returns></returns>
        public static DataView GetRecentViewGoodsCookie(int count)
        {
            User user = new User();
            DataTable dt = user.GetRecentViewGoodsInfo();
            if (dt != null)
            {
                // Clone copies only the columns, so rows are imported one at a time up to count.
                DataTable ndt = dt.Clone();
                // Selects every row, ordered by JoinDate descending.
                DataRow[] _dr = dt.Select(" 1 = 1 ", " JoinDate desc ");
                if (_dr.Length > 0)
                {
                    // count is capped at the row count: with 5 rows, a count of 3 returns 3 rows
                    // and a count of 10 returns 5; zero or a negative count yields an empty view.
                    if (_dr.Length < count)
                    {
                        count = _dr.Length;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        ndt.ImportRow(_dr[i]);
                    }
                    return ndt.DefaultView;
                }
                // Null rather than an empty view when the table has no rows.
                return null;
            }
            return null;
        }


        /// <summary>
        /// 设置cookies
        /// </summary>
        /// <param name="id">商品的id</param>
        /// <param name="name">商品的名称</param>
        /// <returns></returns>
        public static void SetRecentViewGoodsCookie(int id, string name)
        {
            User user = new User();           
            user.SetRecentViewGoodsInfoCookie(id, name);
        }

		#region Property

		public int ID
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

		public string Email
		{
			get
			{
				return email;
			}
			set
			{
				// The Email, Password, UserEmail and LastLoginIP setters all store values through
				// Sit.GetReplacedSqlString; InitData assigns the fields directly and bypasses it.
				email = Sit.GetReplacedSqlString(value);
			}
		}
		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password = Sit.GetReplacedSqlString(value);
			}
		}

		public string UserEmail
		{
			get
			{
				return bEmail;
			}
			set
			{
				bEmail = Sit.GetReplacedSqlString(value);
			}
		}

		public UserGroup Group
		{
			get
			{
				// Loaded lazily from groupID and then kept for this instance.
				if (this.group == null)
				{
					group = new UserGroup(groupID);
				}
				return group ;
			}
		}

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

		public string[] Cookie
		{

			get
			{
				// Builds the slots on first read, from fields or from the existing cookie.
				if (this.cookie == null)
				{
					InitCookie();
				}
				return cookie;
			}
			set
			{
				cookie = value;
			}
		}

		/// <summary>
		/// 登陆次数
		/// </summary>
		public int LoginCount
		{
			get	{	return loginCount;}
			set {	loginCount = value;}
		}

		/// <summary>
		/// 所属分组
		/// </summary>
		public int GroupID
		{
			get	{	return groupID;		}
			set {	groupID = value;	}
		}

		/// <summary>
		/// 积分
		/// </summary>
		public int Jifen
		{
			get	{	return jifen;	}
			set	{	jifen = value;	}
		}

		/// <summary>
		/// 上次登陆时间
		/// </summary>
		public DateTime LastLoginTime
		{
			get	{	return lastLoginTime;}
			set {	lastLoginTime = value;}
		}

		/// <summary>
		/// 上次登陆Ip
		/// </summary>
		public string LastLoginIP
		{
			get	{	return lastLoginIP;}
			set {	lastLoginIP = Sit.GetReplacedSqlString(value);}
		}

		/// <summary>
		/// 搜索关键字
		/// </summary>
		public string Key
		{
			get {	return key;}
			set {	key = Sit.GetFilterSql(value);}
		}

		/// <summary>
		/// 权限值
		/// </summary>
		public GroupSetting AuthSetting
		{
			get
			{
				//如果没有启用个性权限，就返回分组的设置
				if (!specialPermission)
				{
					return Group.Setting;
				}
				return authSetting;
			}
		}

		/// <summary>
		/// 是否有启用个性设置
		/// </summary>
		public bool SpecialPermission
		{
			get {	return specialPermission;}
			set {	specialPermission = value;}
		}
		#endregion
	}
}
