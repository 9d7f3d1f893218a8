/*
 * Admin template list. On the first request, LoadData walks the template folders from
 * CYVORIASkin.GetTableOfTemplates and syncs each folder's name, date, language, author and alias
 * into a TemplateClass record, inserting new records with State 2. It then binds all stored
 * templates to the grid li. Binding fills each row from the skin files and shows icons for the
 * current site template and for the enabled state. Row commands delete a template's folder and
 * record, set the current template in Config, toggle the enabled state or reorder, and then
 * reload.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// 模板列表管理
	/// </summary>
	public class AdminTemplate : FenbeNor.Components.WebBase.CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.DataGrid li;

        /// <summary>
        /// GetAllTemplate is called on this field, and the IsUsed, Up and Down commands reassign
        /// it; li_ItemDataBound uses a local variable of the same name instead.
        /// </summary>
        TemplateClass templateClass = new TemplateClass();
		string SitRootAndPath="";

		#region 初始化页面

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				LoadData();
			}
		}


		#region 数据绑定方法
		private void LoadData()
		{
            SitRootAndPath=Sit.SiteRootAndPath;
            Dt=CYVORIASkin.GetTableOfTemplates();

            foreach (DataRow dr in Dt.Rows)
            {
                CYVORIASkin skin = new CYVORIASkin(dr["DirectoryName"].ToString());
                bool needUpdate = false;

                // The record is looked up by directory name; an ID of 0 afterwards means nothing
                // is stored yet.
                TemplateClass item = new TemplateClass(dr["DirectoryName"].ToString());

                // A stored name that differs only in letter case counts as a match and is not
                // rewritten.
                if (item.Name.ToLower() != dr["DirectoryName"].ToString().ToLower())
                {
                    needUpdate = true;
                    item.Name = dr["DirectoryName"].ToString();
                }

                if (item.JoinDate != skin.PublishDate)
                {
                    needUpdate = true;
                    item.JoinDate = skin.PublishDate;
                }

                if (item.Language != skin.Language)
                {
                    needUpdate = true;
                    item.Language = skin.Language;
                }

                // Path is always reset but does not set needUpdate, so a changed path is saved
                // only when the record is new or another field also changed.
                item.Path = CYVORIASkin.TemplateFolderName
                    + @"\" + skin.FolderName;

                if (item.Author != skin.Author)
                {
                    needUpdate = true;
                    item.Author = skin.Author;
                }

                if (item.Alias != skin.Name)
                {
                    needUpdate = true;
                    item.Alias = skin.Name;
                }

                // New records start at State 2, which the grid shows as not enabled because only
                // State 1 gets the yes icon.
                if (item.ID == 0)
                {
                    item.State = 2;
                    item.Insert();
                }
                else if (item.ID > 0)
                {
                    if (needUpdate)
                    {
                        item.Update();
                    }
                }


            }

            // Dt is reused: after the sync it is replaced with the stored templates, and the grid
            // binds to those.
            Dt = templateClass.GetAllTemplate();
            li.DataSource = Dt.DefaultView;
            li.DataBind();
		}
		#endregion
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			IsHaveAuth();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.li.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.Li_ItemCreated);
			this.li.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.li_ItemCommand);
            this.li.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        /// <summary>权限验证</summary>
        private void IsHaveAuth()
        {
            this.CheckAuth(AuthorityName.AdminTemplate);
        }
		private void Li_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType != ListItemType.Header 
                & e.Item.ItemType!=ListItemType.Footer)
			{
				((LinkButton)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Del")).Attributes.Add("onclick","return confirm('您确定要删除该模板吗？');");
				FenbeNor.Components.Sit.SetRowColor(e);
			}
		}

		private void li_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
            // 点击背景行变色
			FenbeNor.Components.Sit.SetRowColor(e);

            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Config config = new Config();
                //初始化当前模板
                LinkButton link;
                DataRowView drv = (DataRowView)e.Item.DataItem;
                // Cell 0 must hold the numeric template ID as text, because Convert.ToInt32 throws
                // on anything else. The record is loaded again here only to read its State.
                TemplateClass templateClass = new TemplateClass(Convert.ToInt32(e.Item.Cells[0].Text));
                string TempName = drv["TemplateName"].ToString();
                CYVORIASkin Skin = new CYVORIASkin(TempName);

                // The display cells take their values from the skin files, not from the stored
                // record.
                e.Item.Cells[1].Text = Skin.Name;
                e.Item.Cells[2].Text = CYVORIASkin.TemplateFolderName + "/" + Skin.FolderName;
                e.Item.Cells[3].Text = Skin.Author;
                e.Item.Cells[5].Text = Skin.PublishDate.ToShortDateString();

                Label SmallPic = (Label)e.Item.FindControl("SmallPic");
                SmallPic.Text = "<img src='../" + CYVORIASkin.TemplateFolderName + "/" + Skin.FolderName + Skin.TemplateImage + "'>";

                //当前模板设定      
                link = (LinkButton)e.Item.Cells[e.Item.Cells.Count - 4].Controls[0];
                // The comparison is exact and case-sensitive, against the TemplateName column.
                if (config.CurrentTemplate == TempName)
                {
                    link.Text = "<img src=Images/icon_yes.gif>";//设为网站模板操作
                }
                else
                    link.Text = "<img src=Images/icon_no.gif>";
                link.CommandArgument = TempName;

                //是否启用     
                link = (LinkButton)e.Item.Cells[e.Item.Cells.Count - 3].Controls[0];
                if (templateClass.State == 1)//启用
                {
                    link.Text = "<img src=Images/icon_yes.gif>";
                }
                else
                {
                    link.Text = "<img src=Images/icon_no.gif>";
                }


                HyperLink hl = (HyperLink)e.Item.FindControl("Edit");
                if (hl != null)
                {
                    hl.NavigateUrl = "EditTemplate.aspx?TemplateClassID=" + e.Item.Cells[0].Text;
                }
            }
		}

		private void li_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            switch (e.CommandName)
            {
                case "Del"://删除
                    try
                    {
                        // The command argument names a folder under Skin. The folder is deleted
                        // recursively before the record, so if the folder deletion throws, the
                        // record stays.
                        DirectoryInfo di = new DirectoryInfo(Sit.SiteRootAndPath + "Skin\\" + e.CommandArgument.ToString());

                        di.Delete(true);
                        new TemplateClass(Convert.ToInt32(e.Item.Cells[0].Text)).Delete();
                    }
                    catch
                    {
                        // Any exception from either step shows this same message.
                        FenbeNor.Components.Utility.MessageBox.Show(this,"对不起！您没有权限！");
                    }
                    finally
                    {
                        // Response.Redirect ends the response, so Del never reaches the LoadData
                        // call below.
                        Response.Redirect("AdminTemplate.aspx");
                    }
                    break;

                case "IsCurrent"://设置为站点模板
                    Config config = new Config();
                    config.CurrentTemplate = e.CommandArgument.ToString();
                    config.Update();
                    Sit.Language = null;
                    CYVORIASkin.Current = null;
                    break;
                case "IsUsed"://是否启用
                    templateClass = new TemplateClass(Convert.ToInt32(e.Item.Cells[0].Text));
                    // The state toggles between 1 and 2: 1 becomes 2, and any other value becomes
                    // 1.
                    if (templateClass.State == 1)
                        templateClass.State = 2;
                    else
                       templateClass.State = 1;
                    TemplateClass.ShowedSkins = null;
                    templateClass.Update();
                    break;
                case "Up":
                case "Down":
                    templateClass = new TemplateClass(Convert.ToInt32(e.Item.Cells[0].Text));
                    templateClass.SwitchSendMethod(e.CommandName);
                    break;
                case "Edit"://编辑

                    break;
                default:
                    break;
            }

			

			// Every command except Del rebinds here, because Page_Load skips LoadData on postback;
			// this also runs the folder sync again.
			LoadData();
		}
	}
}
