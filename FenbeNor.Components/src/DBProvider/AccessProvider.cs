using System.Data.OleDb;
using System.Web;
using FenbeNor.Components.Business;
namespace FenbeNor.Components.DBProvider
{
	/// <summary>
	/// Acsess数据访问类
	/// </summary>
	public class AccessProvider : DataProvider
	{
	}
}
