namespace FenbeNor.WebControlLibrary
{
	/// <summary>
	/// 当前页码按钮类型
	/// </summary>
	public enum ButtonType
	{	
		/// <summary>
		/// 链接按钮
		/// </summary>
		LinkButton,
		/// <summary>
		/// 超链接按钮
		/// </summary>
		HyperLink,		
	}
}
