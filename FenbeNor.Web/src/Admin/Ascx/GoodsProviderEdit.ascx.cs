/*
 * Edits or adds one goods provider selected by the id in the request. On the first request it
 * either deletes the provider and returns to the list when ty=1, or loads the provider into the
 * form. On submit, after validation, the provider is reloaded and updated if it still loads
 * without error; otherwise a new one is inserted. Either way the user is sent back to
 * GoodsProvider.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		GoodsProviderEdit 的摘要说明。
	/// </summary>
	public class GoodsProviderEdit : CalveLiaControl
	{
		protected TextBox realName;
		protected TextBox tel;
		protected TextBox address;
		protected TextBox email;
		protected TextBox qq;
		protected TextBox msn;
		protected TextBox homePage;
		protected TextBox backup;
		protected Button submit;
        protected CheckBox isEncrypt;
		private Components.Business.GoodsProvider gp;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected RegularExpressionValidator RegularExpressionValidator1;
		protected RangeValidator RangeValidator1;
		protected RegularExpressionValidator Regularexpressionvalidator2;
		protected CustomValidator checkKey;
		protected TextBox key;
		/// <summary>
		/// Read on every load, so it is available to submit_Click on postback; 0 means no provider
		/// was chosen.
		/// </summary>
		long id;
		private void Page_Load(object sender, System.EventArgs e)
		{
			id=Sit.GetID();
			if(!IsPostBack)
			{
				InitData();
			}
			
		}
		private void InitData()
		{
			bool isShowSubmit=true;
			gp=new Components.Business.GoodsProvider();
			if(id != 0)
			{
				if(Request.QueryString["ty"]=="1")
				{
					gp.Delete((int)id);
					Response.Redirect("GoodsProvider.aspx");
					return ;
				}
				gp=new Components.Business.GoodsProvider((int)id);
				if(!gp.HaveError)
				{
                    isEncrypt.Checked=!(gp.IsEncrypt==0);
					realName.Text=gp.RealName;
					tel.Text=gp.Tel;
					address.Text=gp.Address;
					email.Text=gp.EMail;
					qq.Text=gp.QQ;
					msn.Text=gp.MSN;
					homePage.Text=gp.HomePage;
					backup.Text=gp.Backup;
					isShowSubmit=false;
				}
			}
			// The button reads 添加 (add) both for a new provider and when the given id fails to
			// load, matching submit_Click, which inserts in that case too.
			if(isShowSubmit)
			{
				submit.Text="添加";
			}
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
			if(!Page.IsValid)
			{
				return;
			}
			bool isInsert=true;
			if(id != 0)
			{
				gp=new Components.Business.GoodsProvider((int)id);
				if(!gp.HaveError)
				{
					isInsert=false;
				}
			}
			else
			{
				gp=new Components.Business.GoodsProvider();
			}
			// SetEncrypt chooses the stored encryption value for a checked box; unchecked stores
			// 0, which InitData reads back as not encrypted.
			if(isEncrypt.Checked)
			{
				gp.SetEncrypt();
			}
            else
            {
                gp.IsEncrypt = 0;
            }
			gp.RealName=realName.Text;
			gp.Tel=tel.Text;
			gp.Address=address.Text;
			gp.EMail=email.Text;
			gp.QQ=qq.Text;
			gp.MSN=msn.Text;
			gp.HomePage=homePage.Text;
			gp.Backup=backup.Text;
			if(isInsert)
			{
				gp.Insert();
			}
			else
			{
				gp.Update();
			}
			Response.Redirect("GoodsProvider.aspx");
		}
	}
}
