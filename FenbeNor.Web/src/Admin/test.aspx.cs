/*
 * Builds TreeView1 from the goods class table on the first request, walking it top-down from
 * ParentID 0 so each class node is added under its parent's node.
 */
namespace FenbeNor.Web.Admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;	
	using Microsoft.Web.UI.WebControls;	

	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;

	public class test1 : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				InitData();
			}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
		private DataTable dt;
		protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
		/// <summary>
		/// parentID and parentTree are shared by every level of the recursion: each call selects
		/// rows whose ParentID equals parentID and attaches non-root nodes to parentTree.
		/// </summary>
		private int parentID = 0;
		private Microsoft.Web.UI.WebControls.TreeNode tn = null;
		private Microsoft.Web.UI.WebControls.TreeNode parentTree = null;

		private void InitData()
		{
			GoodsSort gs = new GoodsSort();
			dt  = gs.GetClassesByTable();
			CreateClassTree();
		}
		private void CreateClassTree()
		{
			
			DataRow[] rows = dt.Select("ParentID="+parentID.ToString());   
			if(rows!=null&&rows.Length>0)
			{
				foreach(DataRow row  in   rows)   
				{
					tn = new Microsoft.Web.UI.WebControls.TreeNode();
					tn.Text = row["ClassName"].ToString();
					tn.NodeData = row["ClassID"].ToString();
					if(Convert.ToInt32(row["ParentID"]) == 0)
					{
						TreeView1.Nodes.Add(tn);
					}
					else
					{
						parentTree.Nodes.Add(tn);
					}
					// A class with a non-zero Child value is walked at once. parentTree is
					// restored afterwards but parentID is not, and later siblings still come from
					// the rows this level already selected. For example, top-level class 5 sets
					// parentID to 5 and parentTree to its node, then parentTree returns to null.
					if (Convert.ToInt32(row["Child"])!=0)   
					{
						Microsoft.Web.UI.WebControls.TreeNode savedParent = parentTree;
						parentID = Convert.ToInt32(row["ClassID"]);
						parentTree = tn;
						CreateClassTree();
						parentTree = savedParent;
					}
				}
			}
		}
	}
}
