/*
 * Admin page for replying to a product comment chosen by the id query value. The first request
 * shows the commenter, the product name found through the comment's GoodsID, the date joined, the
 * text and any existing reply. Submitting saves both text areas, marks the comment replied and
 * redirects to the comment list with the page, state and key from the query.
 */
using System;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// ReplyComment 的摘要说明。
	/// </summary>
	public class ReplyComment : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.Literal Date;
        protected System.Web.UI.WebControls.RequiredFieldValidator RReplyContent;
        protected System.Web.UI.HtmlControls.HtmlTextArea Content;
        protected System.Web.UI.HtmlControls.HtmlTextArea ReplyContent;
        protected System.Web.UI.WebControls.Literal Name;
        protected System.Web.UI.WebControls.Literal GoodsName;
        protected System.Web.UI.HtmlControls.HtmlInputButton Submit;

		/// <summary>
		/// Parsed on every request, because Submit needs it on postback; a missing id gives 0.
		/// </summary>
		private int id;

		private void Page_Load(object sender, System.EventArgs e)
		{
			id = Convert.ToInt32(Request.QueryString["id"]);
			if(!IsPostBack)
			{
				// Fields are filled only on the first request, so posted edits are not
				// overwritten.
				InitData();
			}
		}

		#region 初始化数据
		private void InitData()
		{
			Comment comment = new Comment(id);
			Name.Text = comment.NickName;
			// A second lookup, by the comment's GoodsID, supplies the product name.
			Goods goods = new Goods(comment.GoodsID);
			GoodsName.Text = goods.Name;
			Date.Text = comment.JoinDate.ToString();
			Content.Value = comment.Content;
			ReplyContent.Value = comment.ReplyContent;
		}
		#endregion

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
			this.Submit.ServerClick += new System.EventHandler(this.Submit_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 提交数据
		private void Submit_ServerClick(object sender, System.EventArgs e)
		{
			Comment comment = new Comment(id);
			// The comment text is saved from the form as well as the reply.
			comment.Content  = Content.Value;
			comment.ReplyContent = ReplyContent.Value;
			comment.IsReply = true;
			// Unlike the message reply page, no reply date is set and no e-mail is queued here.
			comment.Update();
			MessageBox.Show(this.Page,"回复成功！");
			// The query values are copied into the URL without encoding.
			Response.Redirect("AdminComment.aspx?Page="+Request.QueryString["Page"]+"&state="+Request.QueryString["state"]+"&key="+Request.QueryString["key"]);
		}
        #endregion
	}
}
