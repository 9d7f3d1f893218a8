namespace FenbeNor.WebControlLibrary
{
	/// <summary>
	/// 语言类型
	/// </summary>
	public enum Language
	{
		/// <summary>
		/// 简体中文
		/// </summary>
		zh_CN,
		/// <summary>
		/// 繁体中文
		/// </summary>
		zh_TW,
		/// <summary>
		/// 英文
		/// </summary>
		En,
	}
}
