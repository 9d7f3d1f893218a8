/*
 * Derives from CalveLiaControl and adds only a protected Literal, Explain, which derived controls
 * can fill.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace FenbeNor.Components.WebBase
{
	/// <summary>
	/// Summary description for CYVORIAExtendControl.
	/// </summary>
	public class CYVORIAExtendControl : CalveLiaControl
	{
		protected Literal Explain;

		public CYVORIAExtendControl()
		{ 
		}
	}
}
