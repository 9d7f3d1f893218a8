using System;
using FenbeNor.Components.Business.Configs;

namespace FenbeNor.Components.Configs
{
	/// <summary>
	/// 其它设置：发信 SMTP、商店开关、缺货处理及访问统计显示.
	/// </summary>
	public class OtherConfig:BaseConfig
	{
		public OtherConfig()
		{
			InitConfig();
			LoadOtherConfig();
		}

		private void LoadOtherConfig()																//读取其它设置
		{
			smtpServer = config.BasicInfo[BasicConfigNames.SmtpServerName].ToString();
			smtpAccount = config.BasicInfo[BasicConfigNames.SmtpUserName].ToString();
			smtpPassword = config.BasicInfo[BasicConfigNames.SmtpPassword].ToString();
			shopOnOff = config.BasicInfo[BasicConfigNames.ShopOnOff].ToString();
			offReason = config.BasicInfo[BasicConfigNames.OffReason].ToString();
			processLackGoods = config.BasicInfo[BasicConfigNames.ProcessLackGoods].ToString();
			// Only "1" shows the statistics; Update writes 1 or 0 to match this.
			isShowStat = config.BasicInfo[BasicConfigNames.ShowStat].ToString()=="1";
		}

		public void Update()																		//更新其它设置
		{
			InitConfig();
			config.BasicInfo[BasicConfigNames.SmtpServerName] = smtpServer;
			config.BasicInfo[BasicConfigNames.SmtpUserName] = smtpAccount;
			config.BasicInfo[BasicConfigNames.SmtpPassword] = smtpPassword;
			config.BasicInfo[BasicConfigNames.ShopOnOff] = shopOnOff;
			config.BasicInfo[BasicConfigNames.OffReason] = offReason;
			config.BasicInfo[BasicConfigNames.ProcessLackGoods] = processLackGoods;
			config.BasicInfo[BasicConfigNames.ShowStat] = isShowStat ? 1 : 0;

			config.Update();
		}

		#region 属性
		private string smtpServer = "";
		/// <summary>
		/// SMTP 服务器，如 smtp.domain.com 或 smtp.domain.com:25
		/// </summary>
		public string SmtpServer
		{
			get{ return smtpServer;}
			set{ smtpServer = value;}
		}

		private string smtpAccount = "";
		/// <summary>
		/// SMTP 帐号，也用作发件地址
		/// </summary>
		public string SmtpAccount
		{
			get{ return smtpAccount;}
			set{ smtpAccount = value;}
		}

		private string smtpPassword = "";
		/// <summary>
		/// SMTP 密码
		/// </summary>
		public string SmtpPassword
		{
			get{ return smtpPassword;}
			set{ smtpPassword = value;}
		}

		private string shopOnOff = "1";
		/// <summary>
		/// 商店开关，"0" 为关闭
		/// </summary>
		public string ShopOnOff
		{
			get{ return shopOnOff;}
			set{ shopOnOff = value;}
		}

		private string offReason = "";
		/// <summary>
		/// 商店关闭时显示的原因
		/// </summary>
		public string OffReason
		{
			get{ return offReason;}
			set{ offReason = value;}
		}

		private string processLackGoods = "";
		/// <summary>
		/// 缺货处理方式，"1" 为购买前提示缺货
		/// </summary>
		public string ProcessLackGoods
		{
			get{ return processLackGoods;}
			set{ processLackGoods = value;}
		}

		private bool isShowStat = false;
		/// <summary>
		/// 是否在页脚显示访问统计
		/// </summary>
		public bool IsShowStat
		{
			get{ return isShowStat;}
			set{ isShowStat = value;}
		}
		#endregion
	}
}
