using System;
using FenbeNor.Components.Business.Configs;

namespace FenbeNor.Components.Configs
{
	/// <summary>
	/// 商店基本信息：名称、网址、负责人、电话、邮箱、Logo 及版权信息.
	/// </summary>
	public class BasicConfig:BaseConfig
	{
		public BasicConfig()
		{
			InitConfig();
			LoadBasicConfig();
		}

		/// <summary>
		/// 当前商店基本信息.
		/// </summary>
		public static BasicConfig Current
		{
			get{ return new BasicConfig();}
		}

		private void LoadBasicConfig()																//读取基本信息
		{
			shopName = config.BasicInfo[BasicConfigNames.ShopName].ToString();
			shopUrl = config.BasicInfo[BasicConfigNames.ShopUrl].ToString();
			shopPrincipal = config.BasicInfo[BasicConfigNames.ShopPrincipal].ToString();
			telephone = config.BasicInfo[BasicConfigNames.Telephone].ToString();
			email = config.BasicInfo[BasicConfigNames.Email].ToString();
			logo = config.BasicInfo[BasicConfigNames.Logo].ToString();
			copyright = config.BasicInfo[BasicConfigNames.Copyright].ToString();
		}

		public void Update()																		//更新基本信息
		{
			InitConfig();
			config.BasicInfo[BasicConfigNames.ShopName] = shopName;
			config.BasicInfo[BasicConfigNames.ShopUrl] = shopUrl;
			config.BasicInfo[BasicConfigNames.ShopPrincipal] = shopPrincipal;
			config.BasicInfo[BasicConfigNames.Telephone] = telephone;
			config.BasicInfo[BasicConfigNames.Email] = email;
			config.BasicInfo[BasicConfigNames.Logo] = logo;
			config.BasicInfo[BasicConfigNames.Copyright] = copyright;

			config.Update();
		}

		#region 属性
		private string shopName = "";
		/// <summary>
		/// 商店名称
		/// </summary>
		public string ShopName
		{
			get{ return shopName;}
			set{ shopName = value;}
		}

		private string shopUrl = "";
		/// <summary>
		/// 商店网址，如 http://www.domain.com
		/// </summary>
		public string ShopUrl
		{
			get{ return shopUrl;}
			set{ shopUrl = value;}
		}

		private string shopPrincipal = "";
		/// <summary>
		/// 负责人
		/// </summary>
		public string ShopPrincipal
		{
			get{ return shopPrincipal;}
			set{ shopPrincipal = value;}
		}

		private string telephone = "";
		/// <summary>
		/// 联系电话
		/// </summary>
		public string Telephone
		{
			get{ return telephone;}
			set{ telephone = value;}
		}

		private string email = "";
		/// <summary>
		/// 联系邮箱
		/// </summary>
		public string Email
		{
			get{ return email;}
			set{ email = value;}
		}

		private string logo = "";
		/// <summary>
		/// Logo 图片地址
		/// </summary>
		public string Logo
		{
			get{ return logo;}
			set{ logo = value;}
		}

		private string copyright = "";
		/// <summary>
		/// 版权信息，显示在页脚
		/// </summary>
		public string Copyright
		{
			get{ return copyright;}
			set{ copyright = value;}
		}
		#endregion
	}
}
