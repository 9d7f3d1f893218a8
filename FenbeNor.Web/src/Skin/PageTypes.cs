namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// The PageType of a skin page, the same numbers as the ad positions in Advertisement.Positioin.
	/// </summary>
	public enum PageTypes
	{
		/// <summary>
		/// 所有页面, 0.
		/// </summary>
		All=0,
		Index=1,
		Bulletin=2,
		GoodsCenter=3,
		Other=4,
		HelpCenter=5,
		Login=6
	}
}
