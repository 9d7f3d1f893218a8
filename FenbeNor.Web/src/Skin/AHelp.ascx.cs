/*
 * Declares an empty skin control on CalveLiaControl with only a parameterless constructor and no
 * members of its own.
 */
namespace FenbeNor.Web.Skin
{
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Utility;
	using System.Web.UI.WebControls;
	
	/// <summary>
	/// AHelp 的摘要说明。
	/// </summary>
	public class AHelp : CalveLiaControl
	{
		public AHelp()
		{
		}
	}
}
