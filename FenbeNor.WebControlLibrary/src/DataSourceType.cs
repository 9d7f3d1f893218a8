namespace FenbeNor.WebControlLibrary
{
	/// <summary>
	/// 分页数据源类型
	/// </summary>
	public enum DataSourceType
	{
		/// <summary>
		/// 自定义类型,使用此类型需要事先得到当前分页页面所涉及到的所有数据
		/// </summary>
		OnlyCurrentPage,
		/// <summary>
		/// 使用系统分页功能时，传递一个所有数据类型，系统会截取当前页面的记录
		/// </summary>
		AllData
	}
}
