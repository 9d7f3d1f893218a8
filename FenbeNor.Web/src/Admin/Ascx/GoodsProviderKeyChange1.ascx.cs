/*
 * Accepts an uploaded key file and hands its bytes to GoodsProvider.SetTemplateEncryptKey,
 * redirecting to GoodsProvider.aspx with op=4 when that returns true and showing a format error
 * otherwise. Each load also clears the result text and emits a script that stores the submit
 * button's element in a global named submit.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		GoodsProviderKeyChange1 的摘要说明。
	/// </summary>
	public class GoodsProviderKeyChange1 : System.Web.UI.UserControl
	{
		protected HtmlInputFile encFile;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected Literal result;
		protected Button submit;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			result.Text="";
			InitData();
		}
		private void InitData()
		{
			Components.Business.GoodsProvider gp=new Components.Business.GoodsProvider();
			int i=gp.GetEncryptCount();
			StringBuilder str=new StringBuilder();
			str.Append("<script>");
			str.Append("var submit = document.getElementById('"+submit.ClientID+"');\n");
			str.Append("</script>");
			this.Page.RegisterStartupScript("ss",str.ToString());
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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
			submit.Click += new System.EventHandler(this.submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void submit_Click(object sender, System.EventArgs e)
		{
			// With no uploaded file the required-field validator is marked invalid by hand so its
			// message appears.
			if(Request.Files.Count ==  0)
			{
				RequiredFieldValidator1.IsValid=false;
				return;
			}
			Stream s=Request.Files[0].InputStream;
			byte[] b=new byte[s.Length];
			s.Read(b,0,b.Length);
			s.Close();
			// Files shorter than 6 bytes are rejected with the same message as a key the setter
			// refuses.
			if(b.Length  < 6)
			{
				result.Text="密钥文件格式不正确！";
				return ;
			}
			if(Components.Business.GoodsProvider.SetTemplateEncryptKey(b))
			{
				Response.Redirect("GoodsProvider.aspx?op=4");
			}
			else
			{
				result.Text="密钥文件格式不正确！";
			}
			
		}
	}
}
