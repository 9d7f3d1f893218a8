/*
 * Admin user control that shows the activation state, lets the administrator enter an activation
 * key and shows the site domain read-only. Page_Load uses Sit's flags to decide whether the key
 * box shows a status text, whether input is disabled, and which expiry note is appended, then
 * wires client script handlers. save_Click passes the typed key to Submit.ExecActiveStart and
 * shows Sit.NoValidResion as the result.
 */
namespace FenbeNor.Web.Admin.Ascx
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components ;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;

	public class ActiveCDKey : System.Web.UI.UserControl
	{   
		protected System.Web.UI.WebControls.TextBox cdKey;
		protected System.Web.UI.WebControls.Button save;
		protected System.Web.UI.WebControls.Literal result;
		protected System.Web.UI.WebControls.TextBox domain;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// This runs on every request, postbacks included, and Load fires before save_Click, so
			// when this branch applies save_Click reads the status text set here.
			if(Sit.IsValid==2 || Sit.MustBeValid==false)
			{
				cdKey.Text="已激活";

				if(Sit.MustBeValid==false)
				{
					cdKey.Enabled = false;
					save.Enabled = false;
				}
				else
				{
					Config config=Config.Current;
					// A WarrantType of "0" appends a permanent-use note, and "1" or "2" appends
					// the WarrantOverDate value; any other value leaves the status text unchanged.
					switch(config.SystemConfigs[Components.Business.Configs.SysConfName.WarrantType].ToString() )
					{
						case "0":
							cdKey.Text+=" --- 永久使用";
							break;
						case "1":
						case "2":
							cdKey.Text+=" --- 过期时间"+config.SystemConfigs[Components.Business.Configs.SysConfName.WarrantOverDate];
							break;
					}
				}
			}
			
			
			// The 100 ms timeout disables the button only after the postback has started, and the
			// caption changes to a checking message; dis and checkKey are page script functions
			// referenced by name.
			save.Attributes["onclick"]="setTimeout('dis(document.getElementById(\""+save.ClientID+"\"))',100);this.value = '正在验证……';";
			// checkKey gets the button's rendered id so page script can reach the button; it is
			// hooked to several events so typing, mouse actions and changes all trigger it.
			cdKey.Attributes["onkeyup"]="checkKey(this,'"+save.ClientID+"');";
			cdKey.Attributes["onmousedown"]="checkKey(this,'"+save.ClientID+"');";
			cdKey.Attributes["onmouseup"]="checkKey(this,'"+save.ClientID+"');";
			cdKey.Attributes["onchange"]="checkKey(this,'"+save.ClientID+"');";      
   
			domain.ReadOnly = true; 
			domain.Text = Sit.Domain;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。

		/// </summary>
		private void InitializeComponent()
		{    
			this.save.Click += new System.EventHandler(this.save_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		private void save_Click(object sender, System.EventArgs e)
		{
			Submit.ExecActiveStart(cdKey.Text);
			// The result is read from Sit.NoValidResion right after the activation call, so it
			// shows whatever that call left there.
			result.Text = Sit.NoValidResion;
		}
	}
}
