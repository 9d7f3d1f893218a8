/*
 * Runs the admin top menu frame. Before anything else it checks a hash of the status-bar script in
 * s. It can also store a location value from the query string in the CuMLocation cookie and replay
 * a stored location into the client initLocation call. Finally it links to the configured shop URL
 * and registers the category menu script.
 */
namespace FenbeNor.Web.Admin
{
	using System;
	using System.Web.UI.WebControls;
	using Microsoft.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.WebControlLibrary;
	using FenbeNor.Components.Utility;
	using FenbeNor.Components.Configs;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Business.Configs;

	public class TopMenu : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink ShopIndex;
		protected System.Web.UI.WebControls.LinkButton LoginOut;

		/// <summary>
		/// Client script that keeps resetting the status text through setTimeout; Page_Load hashes
		/// it, so changing any character makes every request throw.
		/// </summary>
		string s="function setState(){\r\n\t\t\tvar stat = \"欢迎使用极速网店系统！如果您在使用过程中遇到问题，请到Http://bbs.shop.example/交流！\";\r\n\t\t\tif(window.status != stat)window.status = stat;\r\n\t\t\tvar tit = \"极速网店系统－中国最具营销价值的网上购物系统\";\r\n\t\t\tif(window.parent.document.title != tit)window.parent.document.title == tit;\r\n\t\t\tsetTimeout(\"setState()\",\"1\");}\r\n\t\t\tsetTimeout(\"setState()\",\"1\")";
		private void throwEx() {
			throw new Exception("数据库链接失败");
		}
		private static string JsString(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach(char c in value)
			{
				if((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
					sb.Append(c);
				else
					sb.Append("\\u" + ((int)c).ToString("x4"));
			}
			return sb.ToString();
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			string k = Sit.GetMD5(s);

			// The hash is compared after upper-casing, so the hex case that GetMD5 returns does
			// not matter.
			if(k.ToUpper()!="1745C0267FDE1031A6C3B21C2DE7E3FE")
				throwEx();
			// op=13 saves the lo value, or an empty string if it is absent, to the cookie and
			// writes it back HTML-encoded.
			if(base.Request.QueryString["op"]=="13")	
			{	
				string val;				
				val=base.Request.QueryString["lo"];				
				if(val==null)					
					val="";				
				Cookie.SetCookie("CuMLocation",val);	
				Sit.Write(System.Web.HttpUtility.HtmlEncode(val));							
			}				
			
			string js;			
			js=Cookie.GetCookie("CuMLocation");			
			
			if(js!=null && js!="")
			{						
				RegisterClientScriptBlock("sd1","<script language=JavaScript>initLocation(\""+JsString(js)+"\");</script>");					
			}
			
			// When sc is present the script in s is written out, preceded by extra variable
			// declarations only if the request has no referrer.
			if(base.Request.QueryString["sc"]!=null)
			{
				if(base.Request.UrlReferrer==null)
				{
					Sit.Write("var state = 1;var mec = 5;goodsTop = 10;");
				}
				Sit.Write(s);
			}
			this.Page.SmartNavigation = false; 
			GoodsSort goodsSorts = new GoodsSort(); 
			Config config = new Config(); 
			ShopIndex.NavigateUrl = config.BasicInfo[BasicConfigNames.ShopUrl].ToString();
			ShopIndex.Target="_blank";
			this.Page.RegisterStartupScript("menus",goodsSorts.GetListForScript());
			// The postback runs only when the client LoginOut() returns true.
			LoginOut.Attributes.Add("onclick", "if(!LoginOut()){return false;};");
			
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.LoginOut.Click += new System.EventHandler(this.LoginOut_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void LoginOut_Click(object sender, System.EventArgs e)
		{
			Admin.ClearCookie();
			Response.Write("<script>parent.location = './';</script>");
		}

	}
}
