/*
 * Holds one e-mail template row, with type, title, template text, explanation and send flag. The
 * row is loaded by id, by type name or by EmailTypes value through Provider.GetEmailType, and
 * saved back with Update. The EmailTypes constructor first turns the enum into its Chinese type
 * name through the table GetEmailTypeNames builds, then looks the row up by that name.
 */
using System;
using System.Collections;
using System.Data;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 获取更新邮件发送的格式.
	/// </summary>
	public class EmailFormat : DbBaseClass
	{
		#region 变量

		private int id = 0;
		private string emailType = "";
		private string emailTitle = "";
		private string emailTemplate = "";
		private string explainInfo = "";
		private bool isSend = true;
		/// <summary>
		/// Built only by the EmailTypes constructor; null in all other instances.
		/// </summary>
		private Hashtable emailTypeNames = null;

		#endregion

		#region 属性

		public int ID
		{
			get
			{
				return id;
			}
		}

		public string EmailType
		{
			get
			{
				return emailType;
			}
			set
			{
				emailType = value;
			}
		}

		public string EmailTitle
		{
			get
			{
				return emailTitle;
			}
			set
			{
				// Title and template setters pass values through Sit.GetFilterSql; the type name
				// is stored unchanged.
				emailTitle = Sit.GetFilterSql(value);
			}
		}

		public string EmailTemplate
		{
			get
			{
				return emailTemplate;
			}
			set
			{
				emailTemplate = Sit.GetFilterSql(value);
			}
		}

		public string Explain
		{
			get
			{
				return explainInfo;
			}
		}

		public bool IsSend
		{
			get
			{
				return isSend;
			}
			set
			{
				isSend = value;
			}
		}

		#endregion

		#region 构造函数

		/// <summary>
		/// 默认构造函数.
		/// </summary>
		public EmailFormat()
		{ }

		/// <summary>
		/// 默认构造函数.
		/// </summary>
		public EmailFormat(int _id)
		{
			dataRow = Provider.GetEmailType(_id);
			InitData(dataRow);
		}

		/// <summary>
		/// 默认构造函数.
		/// </summary>
		public EmailFormat(string _type)
		{
			dataRow = Provider.GetEmailType(_type);
			InitData(dataRow);
		}

		/// <summary>
		/// 默认构造函数.
		/// </summary>
		public EmailFormat(EmailTypes et)
		{
			GetEmailTypeNames();
			// An EmailTypes value outside the six mapped ones yields a null entry, and ToString
			// then throws NullReferenceException.
			dataRow = Provider.GetEmailType(emailTypeNames[et].ToString());
			InitData(dataRow);
		}
		#endregion

		#region 动作方法

		private void InitData(DataRow dr)
		{
			if (dr != null)
			{
				this.id = Convert.ToInt32(dr["id"]);
				this.emailType = dr["EmailType"].ToString();
				this.emailTitle = dr["EmailTitle"].ToString();
				this.emailTemplate = dr["EmailTemplate"].ToString();
				this.explainInfo = dr["ExplainInfo"].ToString();
				this.isSend = Convert.ToBoolean(dr["IsSend"]);
			}
			else
			{
				// A missing row sets haveError and leaves the defaults, with IsSend true.
				this.haveError = true;
			}
		}

		#endregion

		#region 公共动作

		public bool Update()
		{
			return Provider.EmailFormatUpdate(this);
		}

		public DataTable GetAllEmailTypes()
		{
			return Provider.GetAllEmailTypes();
		}

		/// <summary>
		/// GetEmailTypeNames.
		/// </summary>
		private void GetEmailTypeNames()
		{
			// Builds a new table on each call, holding six entries.
			emailTypeNames = new Hashtable();
			emailTypeNames[EmailTypes.GetbackPassword] = "找回会员密码";
			emailTypeNames[EmailTypes.OrderCreate] = "用户订单生成";
			emailTypeNames[EmailTypes.RepeatLeaveword] = "留言回复";
			emailTypeNames[EmailTypes.UserRegister] = "会员注册";
			emailTypeNames[EmailTypes.GetPayment] = "店主收到款通知";
			emailTypeNames[EmailTypes.Consignment] = "店主发货通知";
		}
		#endregion
	}
}
