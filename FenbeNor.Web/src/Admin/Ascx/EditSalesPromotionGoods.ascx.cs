/*
 * Edits the goods a customer can obtain for an extra amount within one sales promotion. On first
 * load it builds a goods-class tree from GoodsSort, fills the promotion header and binds the goods
 * rows. On every request it sets the tree's click handler and emits script variables for the tree,
 * the promotion ID and the grid. CreateClassTree builds the tree recursively and tracks its
 * position in the fields parentID, tn and parentTree instead of parameters, so these must hold 0
 * and null before the first call.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
    public partial class EditSalesPromotionGoods : CalveLiaControl
    {
        protected System.Web.UI.WebControls.Literal SPName;
        protected System.Web.UI.WebControls.Literal StartTime;
        protected Microsoft.Web.UI.WebControls.TreeView GoodsClassTree;
        protected System.Web.UI.WebControls.DataGrid PresentGoodsList;
        protected System.Web.UI.WebControls.Literal EndTime;

        private SalesPromotion sp;

        private void Page_Load(object sender, System.EventArgs e)
        {
            sp = new SalesPromotion(Convert.ToInt32(Request.QueryString["spid"]));

            if (!IsPostBack)
            {
                this.GetGoodsClass();
                this.InitSalesPromotionAttrible();
                this.InitSalesPromotionGoods();
            }
            GoodsClassTree.Attributes["onclick"] = "clickTree()";
            this.Script();
        }

        private void Script()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language = 'javascript'>");
            sb.Append("var tree = '" + GoodsClassTree.ClientID + "';\n");
            sb.Append("spid = " + sp.ID.ToString() + ";\n");
            sb.Append("var tableId ='" + PresentGoodsList.ClientID + "';\n");
            sb.Append("</script>");
            this.Page.RegisterStartupScript("script", sb.ToString());
        }

        private void InitSalesPromotionAttrible()
        {
            this.SPName.Text = sp.Name;
            if (sp.Enabled)
            {
                this.SPName.Text += " (<font color='red'>开启</font>)";
            }
            else
            {
                this.SPName.Text += " (<font color='red'>关闭</font>)";
            }
            this.StartTime.Text = sp.StartTime.ToString();
            this.EndTime.Text = sp.EndTime.ToString();
        }

        /// <summary>
        /// Rows come from SalesPromotionResult for this promotion; a null table is replaced with an
        /// empty one so the grid still binds.
        /// </summary>
        private void InitSalesPromotionGoods()
        {
            SalesPromotionResult spr = new SalesPromotionResult();
            DataTable dt = spr.GetSalesPromotionResultsFromDataTable(this.sp);
            if (dt == null)
            {
                dt = new DataTable();
            }
            this.PresentGoodsList.DataSource = dt;
            this.PresentGoodsList.DataBind();
        }

        /// <summary>
        /// 从配置文件中得到商品分类
        /// </summary>
        private void GetGoodsClass()
        {
            GoodsSort gs = new GoodsSort();
            dt = gs.GetClassesByTable();
            CreateClassTree();
        }

        /// <summary>
        /// 建立树形订单
        /// </summary>
        private void CreateClassTree()
        {
            // Selects the children of the current parentID. For example, with class 1 (ParentID 0,
            // Child 1) and class 5 (ParentID 1), the first call adds node 1 at the root, and the
            // recursive call with parentID 1 adds node 5 under it.
            DataRow[] drs = dt.Select("ParentID=" + parentID.ToString());
            if (drs != null && drs.Length > 0)
            {
                foreach (DataRow dr in drs)
                {
                    tn = new Microsoft.Web.UI.WebControls.TreeNode();
                    tn.Text = dr["ClassName"].ToString();
                    tn.NodeData = dr["ClassID"].ToString();

                    // Rows with ParentID 0 are roots. Other rows go under parentTree, which the
                    // calling level has set to their parent's node.
                    if (Convert.ToInt32(dr["ParentID"]) == 0)
                    {
                        this.GoodsClassTree.Nodes.Add(tn);
                    }
                    else
                    {
                        parentTree.Nodes.Add(tn);
                    }

                    if (Convert.ToInt32(dr["Child"]) != 0)
                    {
                        // parentTree is saved and restored so that later siblings attach to the
                        // right node. parentID stays at the child's ClassID, which does not
                        // disturb this loop because drs was selected before recursing.
                        Microsoft.Web.UI.WebControls.TreeNode savedParent = parentTree;
                        parentID = Convert.ToInt32(dr["ClassID"]);
                        parentTree = tn;
                        this.CreateClassTree();
                        parentTree = savedParent;
                    }
                }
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
            this.PresentGoodsList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.PresentGoodsList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// The header gets a select-all checkbox that calls headerCheckBoxCommand. For each row:
        /// the checkbox takes the first cell's text as its value; Sit.Left cuts the goods name to
        /// 24, with the full name kept as the tooltip; the two amount boxes are pre-filled and pass
        /// key presses through InputNum.
        /// </summary>
        private void PresentGoodsList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Header)
            {
                e.Item.Cells[1].Text = "<input id='headerCB' type=checkbox onclick='headerCheckBoxCommand(this)'/>" + e.Item.Cells[1].Text;
            }
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                DataRowView data = (DataRowView)e.Item.DataItem;
                string minMoney = data["MinConsumeMoney"].ToString();
                string appendMoney = data["AppendGoodsMoney"].ToString();
                e.Item.ToolTip = "购物满" + minMoney + "元即可" + appendMoney + "元获得 " + data["GoodsName"].ToString() + " 商品一件！";
                
                HtmlInputCheckBox cb = (HtmlInputCheckBox)e.Item.FindControl("cb");
                cb.Attributes["value"] = e.Item.Cells[0].Text;

                string goodsName = e.Item.Cells[2].Text;
                e.Item.Cells[2].Text = Sit.Left(goodsName, 24);
                e.Item.Cells[2].ToolTip = goodsName;

                TextBox mM = (TextBox)e.Item.FindControl("MinMoney");
                mM.Text = minMoney;
                mM.Attributes.Add("onkeydown", "return InputNum()");

                mM = (TextBox)e.Item.FindControl("AppendMoney");
                mM.Text = appendMoney;
                mM.Attributes.Add("onkeydown", "return InputNum()");

                RadioButton rb;
                // A presentMode of "1" checks EveryMoney; any other value, an empty one included,
                // checks FullMoney.
                if (data["presentMode"].ToString() == "1")
                {
                    rb = (RadioButton)e.Item.FindControl("EveryMoney");
                    rb.Checked = true;
                }
                else
                {
                    rb = (RadioButton)e.Item.FindControl("FullMoney");
                    rb.Checked = true;
                }

                Button update = (Button)e.Item.FindControl("update");
                update.Attributes["onclick"] = "return updateRow(this)";

                update = (Button)e.Item.FindControl("del");
                update.Attributes["onclick"] = "return delRow(this)";
            }
        }

        /// <summary>
        /// Traversal state for CreateClassTree: the ParentID being expanded, the node just created,
        /// and the node that new children attach to.
        /// </summary>
        private int parentID = 0;
        private Microsoft.Web.UI.WebControls.TreeNode tn = null;
        private Microsoft.Web.UI.WebControls.TreeNode parentTree = null;
    }
}
