/*
 * Serves the admin form for adding or editing a goods category, plus an XMLHTTP endpoint that
 * returns a category's promotion ID. Page_Load reads the "type" query value: 0 builds the form,
 * and the presence of "id" switches it to edit mode; 1 calls ReData; any other value does nothing.
 * On the first request the parent-category, article-category, promotion and template lists are
 * bound from the category being edited, or from category 0 when adding. AddClasss_Click treats the
 * chosen parent as a GoodsSort and either inserts one or more new categories or updates the edited
 * one.
 */
namespace FenbeNor.Web.Admin
{
	using System;
	using System.Data;
	using System.Text;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;
	using FenbeNor.WebControlLibrary;
	using FenbeNor.Components.Business.SkinConfig;

	/// <summary>
	///		AddClass 的摘要说明。
	/// </summary>
	public class AddClass : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.TextBox ClassName; 
		protected System.Web.UI.WebControls.DropDownList ListClass; 
		protected System.Web.UI.WebControls.Button AddClasss; 
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.DropDownList ArticleClassID; 
		protected System.Web.UI.WebControls.DropDownList TemplateClass; 
		protected System.Web.UI.WebControls.RadioButtonList Hidden; 
		protected System.Web.UI.WebControls.DropDownList SPList;
		/// <summary>
		/// ID of the category being edited; 0 means the click handler adds instead of updating.
		/// </summary>
		private int classID=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int type=Sit.GetID(Request.QueryString["type"]);

			switch(type)
			{
				case 0://div添加类别
					if(Request.QueryString["id"]!=null)
					{
						AddClasss.Text="修改类别";
						// This runs on every request, postbacks included, so classID is set again
						// before AddClasss_Click reads it; only the field loading is limited to
						// the first request.
						classID=Convert.ToInt32(Request.QueryString["id"]);
						if(!IsPostBack)
						{
							LoadData();
						}
					}
					else if(!IsPostBack)
					{
						Hidden.SelectedIndex=0;
					}
					if(!IsPostBack)
					{
						//班定列表商品文章类别
						GoodsSort gs = new GoodsSort(classID);
						// The parent list preselects the edited category's own parent, and the
						// article list preselects its article category.
						gs.GetListClass(ListClass, gs.GetClassesByTable(), gs.ParentID);
						ArticleClass ac = new ArticleClass(gs.ArticleClassID);
						ac.BinderDropDownList(ArticleClassID,ac.GetArticleClassForCompositor(),ac.ID,true);
						LoadSPList(gs);
                        LoadGoodsClassTemplate(gs);
						// Script must follow the binding because it only reads the client IDs of
						// the lists.
						Script();
					}
					break;
				// XMLHTTP call: the response carries only the promotion ID.
				case 1:
					ReData();
					break;
			}
		}

		private void Script()
		{
			// Puts the client IDs of the parent and promotion lists into script globals for
			// classChange, which the parent list's onchange calls.
			ListClass.Attributes["onchange"]="classChange()";
			StringBuilder jsStr=new StringBuilder();
			jsStr.Append("<script language='javascript'>");
			jsStr.Append("var listClass='"+ListClass.ClientID+"';");
			jsStr.Append("var spList='"+SPList.ClientID+"';");
			jsStr.Append("</script>");
			RegisterStartupScript("script",jsStr.ToString());
		}

		/// <summary>
		/// （XMLHTTP）商品类别关联商品促销
		/// </summary>
		void ReData()
		{
			int cid = Sit.GetID(Request.QueryString["classID"]);
			GoodsSort gs=new GoodsSort(cid);
            // Writes the bare SPID of the category named by "classID" and ends the response, so no
            // page markup follows.
            Response.Write(gs.SPID.ToString());
            Response.End();
		}

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // Authority is checked in OnInit, before Page_Load or the click handler can run.
            IsHaveAuth();
        }

		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{ 
			this.AddClasss.Click += new System.EventHandler(this.AddClasss_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void IsHaveAuth()
		{
			CheckAuth(AuthorityName.AdminGoodClass);
		}

		/// <summary>
		///添加，修改类别
		/// </summary>
		private void AddClasss_Click(object sender, System.EventArgs e)
		{
			// gs is loaded as the selected parent, not as the new category; its Depth and
			// ParentStr are the parent's and are adjusted below for a child.
			GoodsSort gs=new GoodsSort(Convert.ToInt32(ListClass.SelectedValue));
			gs.ParentID=Convert.ToInt32(ListClass.SelectedValue);
			gs.ArticleClassID=Convert.ToInt32(ArticleClassID.SelectedValue);
			gs.Show=Convert.ToBoolean(Convert.ToInt32(Hidden.SelectedValue));
			gs.TemplateClass = TemplateClass.SelectedValue;
			gs.SPID = Convert.ToInt32(SPList.SelectedValue);

			if(classID==0)//添加
			{
				// A parent of 0 means top level, so depth and path are left as loaded.
				if(Convert.ToInt32(ListClass.SelectedValue)!=0)
				{
					gs.Depth++;
					// The path is the parent's path plus the parent ID, with a leading "0,"
					// removed: for a parent with ID 5 and path "0", "0,5" becomes "5", while "3,5"
					// stays as it is.
					gs.ParentStr=GetParentStr(gs.ParentStr+","+gs.ID);
					gs.Child=0;
				}

				// Full-width commas become ASCII commas, so "A，B,C" inserts three categories;
				// blank entries are skipped. The same gs object is reused with only Name changed,
				// so every new category shares the same parent, depth and settings.
				string chklen = ClassName.Text.Replace("，",",");
				string[] cn = chklen.Split(',');
				foreach( string str in cn)
				{
					gs.Name = str;
					if(str.Trim() != "")
					{
						gs.Insert();
					}
				}

				ReFreshClassList();

				MessageBox.ShowConfirmRedirect(this,"类别添加成功，是否继续添加？","AdminClass.aspx");
				
			}
			else
			{				
				// gs1 is the edited category and gs the chosen parent. A non-zero parent whose
				// depth is equal to or greater than the category's own depth is refused: for a
				// category at depth 2, a parent at depth 2 or 3 is rejected and one at depth 1 is
				// accepted.
				GoodsSort gs1=new GoodsSort(classID);
				gs1.Name=ClassName.Text.Trim();
				gs1.Show=Convert.ToBoolean(Convert.ToInt32(Hidden.SelectedValue));
				gs1.SPID = gs.SPID;
				gs1.ArticleClassID = gs.ArticleClassID;
				gs1.TemplateClass = gs.TemplateClass;
				//不能归属到自己的同级及下级分类
				if(gs.Depth>=gs1.Depth&&Convert.ToInt32(ListClass.SelectedValue)!=0)
				{

					MessageBox.Show(this,"类别不能归属到同级及下级分类");
					return;
				}

 
				ReFreshClassList();

				// The chosen parent is passed to Update together with the edited category.
				gs1.Update(gs);
				MessageBox.ShowAndRedirect(this,"类别修改成功","AdminClass.aspx");
			}
		}
		/// <summary>
		/// 刷新类别列表
		/// </summary>
		private void ReFreshClassList()
		{
			// Reloads the parent window's "Top" frame by assigning its own location back to it.
			Page.RegisterStartupScript("ReFreshClassList","<script>parent.Top.location = parent.Top.location;</script>");
		}
		private string GetParentStr(string pr)
		{
			// The argument always holds a comma plus at least one digit, so it is at least two
			// characters long.
			if(pr.Substring(0,2) == "0,")
				pr = pr.Substring(2);	
			return pr;
		}

		/// <summary>
		///修改载入页面数据
		/// </summary>
		private void LoadData()
		{
			GoodsSort gs=new GoodsSort(classID);
			// Show true selects the first option and false selects the second.
			Hidden.SelectedIndex=gs.Show?0:1;
			ClassName.Text=gs.Name;
		}
        /// <summary>
        /// 商品类别模板
        /// </summary>
        /// <param name="gc"></param>
        private void LoadGoodsClassTemplate(GoodsSort gc)
        {
            GoodsClassTemplate gct = new GoodsClassTemplate();
            Dt = gct.GetGoodsClassTemplate();
            this.TemplateClass.DataSource = Dt;
            this.TemplateClass.DataTextField = "templateName";
            this.TemplateClass.DataValueField = "fileName";
            this.TemplateClass.DataBind();
            // The category's stored template must match one of the listed file names for this
            // selection to succeed.
            this.TemplateClass.SelectedValue = gc.TemplateClass;
        }
		//商品促销列表
        /// <summary>
        /// 商品促销列表
        /// </summary>
        private void LoadSPList(GoodsSort gc)
        {
            // "无" with value 0 always comes first, so a category without a promotion still has an
            // option to select.
            ListItem klistItemDefault = new ListItem("无", "0");
            SPList.Items.Add(klistItemDefault);
            SalesPromotion sp = new SalesPromotion();
            DataTable dt = sp.GetSalesPromotions();
            if (dt != null)
            {
                DataView dv = dt.DefaultView;
                // Only promotions that do not apply to all goods are offered; a null table leaves
                // just the default item.
                dv.RowFilter = "IsAllGoods = false"; //非全场商品
                foreach (DataRowView drv in dv)
                {
                    klistItemDefault = new ListItem(drv["SPName"].ToString(), drv["SPID"].ToString());
                    SPList.Items.Add(klistItemDefault);
                }
            }
            // The category's SPID must be 0 or the ID of one of the listed promotions.
            SPList.SelectedValue = gc.SPID.ToString();
        }
	}
}
