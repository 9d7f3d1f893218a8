using System;
using FenbeNor.Components.Business.Configs;

namespace FenbeNor.Components.Configs
{
	/// <summary>
	/// 首页设置：各列表显示条数、搜索每页条数及首页标题、描述与关键字.
	/// </summary>
	public class IndexConfig:BaseConfig
	{
		public IndexConfig()
		{
			InitConfig();
			LoadIndexConfig();
		}

		private void LoadIndexConfig()																//读取首页设置
		{
			// Convert.ToInt32 throws if a stored count is not numeric, so the constructor fails.
			bulletinCount = Convert.ToInt32(config.BasicInfo[BasicConfigNames.IndexBulletinCount]);
			recommendGoodsCount = Convert.ToInt32(config.BasicInfo[BasicConfigNames.IndexRecommendGoodsCount]);
			recentGoodsCount = Convert.ToInt32(config.BasicInfo[BasicConfigNames.IndexRecentGoodsCount]);
			hotGoodsCount = Convert.ToInt32(config.BasicInfo[BasicConfigNames.IndexSaleGoodsCount]);
			searchCountPerPage = Convert.ToInt32(config.BasicInfo[BasicConfigNames.SearchPageSize]);
			indexTitle = config.BasicInfo[BasicConfigNames.IndexTitle].ToString();
			indexMeta = config.BasicInfo[BasicConfigNames.IndexDescription].ToString();
			indexMetaKeywords = config.BasicInfo[BasicConfigNames.IndexMetaKeywords].ToString();
		}

		public void Update()																		//更新首页设置
		{
			InitConfig();
			config.BasicInfo[BasicConfigNames.IndexBulletinCount] = bulletinCount;
			config.BasicInfo[BasicConfigNames.IndexRecommendGoodsCount] = recommendGoodsCount;
			config.BasicInfo[BasicConfigNames.IndexRecentGoodsCount] = recentGoodsCount;
			config.BasicInfo[BasicConfigNames.IndexSaleGoodsCount] = hotGoodsCount;
			config.BasicInfo[BasicConfigNames.SearchPageSize] = searchCountPerPage;
			config.BasicInfo[BasicConfigNames.IndexTitle] = indexTitle;
			config.BasicInfo[BasicConfigNames.IndexDescription] = indexMeta;
			config.BasicInfo[BasicConfigNames.IndexMetaKeywords] = indexMetaKeywords;

			config.Update();
		}

		#region 属性
		private int bulletinCount = 0;
		/// <summary>
		/// 首页公告条数
		/// </summary>
		public int BulletinCount
		{
			get{ return bulletinCount;}
			set{ bulletinCount = value;}
		}

		private int recommendGoodsCount = 0;
		/// <summary>
		/// 首页推荐商品数
		/// </summary>
		public int RecommendGoodsCount
		{
			get{ return recommendGoodsCount;}
			set{ recommendGoodsCount = value;}
		}

		private int recentGoodsCount = 0;
		/// <summary>
		/// 首页最新商品数
		/// </summary>
		public int RecentGoodsCount
		{
			get{ return recentGoodsCount;}
			set{ recentGoodsCount = value;}
		}

		private int hotGoodsCount = 0;
		/// <summary>
		/// 首页热销商品数
		/// </summary>
		public int HotGoodsCount
		{
			get{ return hotGoodsCount;}
			set{ hotGoodsCount = value;}
		}

		private int searchCountPerPage = 0;
		/// <summary>
		/// 搜索结果每页条数
		/// </summary>
		public int SearchCountPerPage
		{
			get{ return searchCountPerPage;}
			set{ searchCountPerPage = value;}
		}

		private string indexTitle = "";
		/// <summary>
		/// 首页标题
		/// </summary>
		public string IndexTitle
		{
			get{ return indexTitle;}
			set{ indexTitle = value;}
		}

		private string indexMeta = "";
		/// <summary>
		/// 首页描述 (meta description)
		/// </summary>
		public string IndexMeta
		{
			get{ return indexMeta;}
			set{ indexMeta = value;}
		}

		private string indexMetaKeywords = "";
		/// <summary>
		/// 首页关键字 (meta keywords)
		/// </summary>
		public string IndexMetaKeywords
		{
			get{ return indexMetaKeywords;}
			set{ indexMetaKeywords = value;}
		}
		#endregion
	}
}
