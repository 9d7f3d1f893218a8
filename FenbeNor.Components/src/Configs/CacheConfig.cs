using System;
using FenbeNor.Components.Business.Configs;

namespace FenbeNor.Components.Configs
{
	/// <summary>
	/// 缓存配置：Config.CacheConfig 中以逗号分隔、启用了缓存的 CacheConfigNames 名称,
	/// 如 "Class,Help,Link".
	/// </summary>
	public class CacheConfig:BaseConfig
	{
		public CacheConfig()
		{
			InitConfig();
		}

		/// <summary>
		/// 检查某项数据是否启用缓存，name 为 CacheConfigNames 的名称.
		/// </summary>
		public bool CheckCache(string name)
		{
			string[] names = config.CacheConfig.Split(',');
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i].Trim() == name)
				{
					return true;
				}
			}
			return false;
		}
	}
}
