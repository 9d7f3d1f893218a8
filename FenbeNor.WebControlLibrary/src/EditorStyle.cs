namespace FenbeNor.WebControlLibrary
{
	/// <summary>
	/// 编辑器的样式
	/// </summary>
	public enum EditorStyle
	{
		/// <summary>
		/// 样式
		/// </summary>
		Office2003,
		/// <summary>
		/// 样式
		/// </summary>
		Office2000,
		/// <summary>
		/// 样式
		/// </summary>
		OfficeXP,
		/// <summary>
		/// 样式
		/// </summary>
		Office_Mac,
	}
}
