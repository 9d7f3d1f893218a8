/*
 * An empty user control: no fields, handlers or overrides are declared.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;

using System.Web.UI;

namespace FenbeNor.Web.Setup.Controls
{
	public class setup1 : System.Web.UI.UserControl
	{
	}
}
