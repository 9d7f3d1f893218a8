using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;



namespace FenbeNor.Web
{
	/// <summary>
	/// showd 的摘要说明。
	/// </summary>
	public class ShowD : CalveLiaWebPage
	{
		/// <summary>
		/// Renders a single advertisement by ID.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			long id=Sit.GetID();

			//ID错误
			if(id==0L)
			{
				// An ID of 0 returns 404 with no content.
				Response.StatusCode=404;
				return;
			}

			Advertisement ad=new Advertisement((int)id);


			//广告符合选择条件
			if(ad.IsShow && ad.StartTime<DateTime.Now && ad.EndTime>DateTime.Now && ad.ADMode==1)
			{
				//固定广告
				if(ad.ADType==Advertisement.ADTypeInfo.Fixed)
				{
					

					HyperLink link=new HyperLink();
					// The link target goes through GetFixedADImageUrl rather than using LinkUrl
					// directly.
					link.NavigateUrl=Advertisement.GetFixedADImageUrl(ad.LinkUrl);
					link.ToolTip=ad.Title;

					Image img=new Image();
					img.ImageUrl=ad.ImgUrl;
					img.ToolTip=ad.Title;

					link.Controls.Add(img);
					//放入页面
					Controls.Add(link);
				}
				else //浮动广告
				{
					// A floating ad writes its Content as raw markup without encoding.
					LiteralControl contents=new LiteralControl(ad.Content);
					Controls.Add(contents);
				}
			}

			
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Wires Page_Load before base Init.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///        Required method for Designer support - do not modify
		///        the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
