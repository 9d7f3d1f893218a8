/*
 * Lets an admin upload the bazs.cert file to the site root path and keep its password in the
 * payCertPassword setting of Config.Current. Every request reports in Label1 whether that file
 * exists. The upload handler checks the extension, saves the file and stores the password. When no
 * file is chosen but one already exists, it updates only the password.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.WebControlLibrary;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components;

namespace FenbeNor.Web.Admin
{
	public class UpCert : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.HtmlControls.HtmlTable Table;
		protected System.Web.UI.WebControls.Button UpButton;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlInputFile File1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			//备案名称(网站底部备案链接的文字), 每次载入以处理它的回发
			Form.Controls.Add(LoadControl("ascx/EditCertName.ascx"));
			// The password box is filled from configuration only on the first request, so a posted
			// edit reaches UpButton_Click unchanged.
			if(!Page.IsPostBack)
			{
				InitData();
			}
			if ( this.IsUploadCert() )
			{
				Label1.Text="你的证书已上传" ;
			}
			else
			{
				Label1.Text="你还未上传证书";
			}
		}
		
		private bool IsUploadCert()
		{
			string siteDir = FenbeNor.Components.Sit.SiteRootAndPath;
			return	SFile.ExistsFile(siteDir+"bazs.cert");
		}
		
		private void InitData()
		{	
			Config BasicConfigs;
			string smsPassword;
			BasicConfigs=Config.Current;
			smsPassword=BasicConfigs.BasicInfo[BasicConfigNames.payCertPassword].ToString();

			TextBox1.Text=smsPassword;		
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
			this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void UpButton_Click(object sender, System.EventArgs e)
		{
			//上传证书
			if(base.Request.Files.Count==0)
			{
				return;
			}
			string strPicture=base.Request.Files[0].FileName;
			if(strPicture.Length>0)
			{
				// The text after the last dot is compared with cert, ignoring case: a.CERT passes,
				// cert.txt fails, and a name with no dot is compared whole.
				int nPos=strPicture.LastIndexOf(".");
				strPicture=strPicture.Substring(nPos+1);
				if(string.Compare(strPicture,"cert",true) != 0)
				{
					base.Response.Write("<script>window.alert('你选择的文件类型有错，请重新选择');</script>");
					return;
				}
				string strExtension=base.Request.Files[0].FileName.Substring(nPos+1);
			
			
				string strPath;
				strPath=base.Server.MapPath("Up");	
			
				// The file is saved only when an Up folder exists under this page's path, although
				// it is written to the site root path; the password below is stored either way.
				if(System.IO.Directory.Exists(strPath))
				{
					string siteDir = FenbeNor.Components.Sit.SiteRootAndPath;					
					base.Request.Files[0].SaveAs(siteDir+"bazs.cert");
					Label1.Text="你的证书已上传";	
					if ( IsUploadCert() )
						base.Response.Write("<script>window.alert('证书修改成功');</script>");
					else
					    base.Response.Write("<script>window.alert('证书上传成功');</script>");
				}
				string smsPassword;
				smsPassword=TextBox1.Text;
				
				Config BasicConfigs;
				BasicConfigs=Config.Current;
				// The password goes through Sit.GetFilterSql before Update persists the
				// configuration.
				BasicConfigs.BasicInfo[BasicConfigNames.payCertPassword]=Sit.GetFilterSql(smsPassword);
				BasicConfigs.Update();
			}else{
				// No file chosen: an existing certificate gets only its password updated;
				// otherwise nothing is stored.
				if ( this.IsUploadCert() )
				{
					string smsPassword;				
					smsPassword=TextBox1.Text;
				
					Config BasicConfigs;
					BasicConfigs=Config.Current;
					BasicConfigs.BasicInfo[BasicConfigNames.payCertPassword]=Sit.GetFilterSql(smsPassword);
					BasicConfigs.Update();
					base.Response.Write("<script>window.alert('证书修改成功');</script>");
				}	
				else
					base.Response.Write("<script>window.alert('你没有选择的文件');</script>");			
			}
		}
	}
}
