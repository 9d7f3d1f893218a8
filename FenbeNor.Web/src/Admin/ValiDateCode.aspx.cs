/*
 * Declares the admin validation-code page with no members of its own; all of its behaviour comes
 * from ValidateCodeBase.
 */
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.WebControlLibrary;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.Configs;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
	public class ValiDateCode : ValidateCodeBase
	{
	}
}
