using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.WebBase
{
	/// <summary>
	/// Summary description for MainFooterBase.
	/// </summary>
	public class MainFooterBase : CalveLiaControl
	{
		/// <summary>
		/// Adds nothing to CalveLiaControl; it serves as a named base for footer controls.
		/// </summary>
		public MainFooterBase()
		{
		}
	}
}
