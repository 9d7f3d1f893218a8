namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// Identifies which page shows goods images.
	/// </summary>
	public enum GoodsImagePageName
	{
		/// <summary>
		/// 商品详细页
		/// </summary>
		ShowGoodsPage=0,
		/// <summary>
		/// Multi-image page.
		/// </summary>
		GoodsImagePage=1
	}
}
