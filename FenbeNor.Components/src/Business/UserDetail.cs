/*
 * Holds a member's contact and delivery details, loaded from one Provider row by user ID or email
 * and saved by passing the whole object back to Provider. InitData maps each column onto a field;
 * string setters store through Sit.GetReplacedSqlString, while the numeric setters store values as
 * given.
 */
using System;

using System.Data;

namespace FenbeNor.Components.Business
{
	public class UserDetail:DbBaseClass
	{
		#region private variable

		/// <summary>
		/// Set only from a loaded row; ID has no setter, so a new detail object keeps 0.
		/// </summary>
		private int  id = 0;
		private int  userID = 0;
		private string email = "";
		private string userName = "";
		/// <summary>
		/// These sex and country defaults remain until InitData or a setter replaces them.
		/// </summary>
		private string sex = "男" ;
		private string identityCard= "";  //身份证
		private string birthday= "";
		private string country = "中国"  ;
		private string state = "" ;
		private string city = "";
		private string address= "";
		private string zipCode = "" ; //邮政编码
		private string homeTelphone = "" ; //家庭电话
		private string mobile = "" ; // 手机
		private int paymentID = 0;
		private int sendMethodID = 0;

		#endregion

		public UserDetail()
		{
		}


		/// <summary>
		/// 根据某个用户的ＩＤ得到用户详细
		/// </summary>
		/// <param name="uID"></param>
		public UserDetail(int  uID)
		{
			// A null row makes InitData set haveError and leaves every default in place.
			this.dataRow = Provider.GetUserDetail(uID);
			InitData(dataRow);
		}

		/// <summary>
		/// 根据某个用户的Email得到用户详细
		/// </summary>
		/// <param name="email">邮件地址</param>
		public UserDetail(string  email)
		{
			this.dataRow = Provider.GetUserDetail(email);
			InitData(dataRow);
		}
		private void InitData(DataRow dr)
		{
			if(dr != null)
			{
				// Column names must match the provider's result set; a DBNull in ID, UserID,
				// PayMentID or SendMethodID makes Convert.ToInt32 throw.
				this.id = Convert.ToInt32(dr["ID"]);
				this.userID = Convert.ToInt32(dr["UserID"]);
				this.email = dr["Email"].ToString();
				this.userName = dr["UserName"].ToString();
				this.sex  = dr["Sex"].ToString() ;
				this.identityCard = dr["IdentityCard"].ToString() ;
				this.birthday = dr["Birthday"].ToString() ;
				this.country  = dr["Country"].ToString() ;
				this.state  = dr["State"].ToString() ;
				this.city  = dr["City"].ToString() ;
				this.address   = dr["Address"].ToString() ;
				this.zipCode   = dr["ZipCode"].ToString() ;
				this.homeTelphone    = dr["HomeTelphone"].ToString() ;
				this.mobile    = dr["Mobile"].ToString() ;
				this.paymentID =   Convert.ToInt32(dr["PayMentID"]);
				this.sendMethodID =  Convert.ToInt32(dr["SendMethodID"]);
			}
			else
			{
				haveError = true;
			}
		}


		public bool Insert()
		{
			// The result is always true, whatever the provider call did, unless that call throws.
			Provider.UserDetailInsert(this);
			return true;
		}
		public bool Update()
		{
			// Returns the same fixed true result as Insert.
			Provider.UserDetailUpdate(this);
			return true;
		}

		#region Property
		public int ID
		{
			get
			{return id;}
		}
		
		public int UserID
		{
			get
			{return userID;}
			set
			{userID = value;}
		}
		public string Email
		{
			get
			{return email;}
			set
			{email = Sit.GetReplacedSqlString(value);}
		}
		public string UserName
		{
			get
			{return userName;}
			set
			{userName = Sit.GetReplacedSqlString(value);}
		}
		public string Sex
		{
			get
			{return sex;}
			set
			{sex = Sit.GetReplacedSqlString(value);}
		}
		public string IdentityCard
		{
			get
			{return identityCard;}
			set
			{identityCard = Sit.GetReplacedSqlString(value);}
		}
		public string Birthday
		{
			get
			{return birthday;}
			set
			{	birthday = Sit.GetReplacedSqlString(value);}
		}
		public string Country
		{
			get
			{	return country;}
			set
			{	country = Sit.GetReplacedSqlString(value);}
		}
		
		public string State
		{
			get
			{	return state;}
			set
			{	state = Sit.GetReplacedSqlString(value);}
		}
		public string City
		{
			get
			{	return city;}
			set
			{	city = Sit.GetReplacedSqlString(value);}
		}
		public string Address
		{
			get
			{	return address;}
			set
			{	address = Sit.GetReplacedSqlString(value);}
		}
		public string ZipCode
		{
			get
			{	return zipCode;}
			set
			{	zipCode = Sit.GetReplacedSqlString(value);}
		}
		
		public string HomeTelphone
		{
			get
			{	return homeTelphone;}
			set
			{	homeTelphone = Sit.GetReplacedSqlString(value);}
		}
		public string Mobile
		{
			get
			{	return mobile;}
			set
			{	mobile = Sit.GetReplacedSqlString(value);}
		}

		public int PaymentID
		{
			get
			{	return paymentID;}
			set
			{	paymentID = value;}
		}
		public int SendMethodID
		{
			get
			{	return sendMethodID;}
			set
			{	sendMethodID = value;}
		}

		#endregion
	}
}
