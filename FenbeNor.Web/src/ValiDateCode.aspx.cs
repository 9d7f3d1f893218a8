using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web
{
	/// <summary>
	/// ValiDateCode 的摘要说明。
	/// </summary>
	public class ValiDateCode : ValidateCodeBase
	{
	}
}
