/*
 * Builds the extended-field search form. For each search-enabled goods extend field whose value
 * mode is not Date, it adds a row to the Extends table with a styled label cell and the field's
 * input control. It then registers one startup script declaring two JavaScript arrays:
 * ExtendSearchList holds each input's client ID and FiledNames holds each field ID. Both arrays
 * are keyed by the field's position in the full extend list.
 */
using System;
using System.Web;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FenbeNor.Web.Skin
{
    /// <summary>
    ///		GoodsExtendSearch 的摘要说明。
    /// </summary>
    public class GoodsExtendSearch : CalveLiaControl
    {
        /// <summary>
        /// Defaults: label cells are right-aligned and 20% wide, with no CSS classes.
        /// </summary>
        private string nameAlign = "right";
        private string nameCssClass = "";
        private string nameWidth = "20%";
        private string textCssClass = "";
        private string inputCssClass = "";
        private string ddlCssClass = "";
        private string inputTDCssClass = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            InitData();
        }

        private void InitData()
        {
            StringBuilder SearchList = new StringBuilder();
            StringBuilder IDs = new StringBuilder();
            SearchList.Append("<script>var ExtendSearchList = new Array();");
            IDs.Append("<script>var FiledNames = new Array();");
            GoodsExtend ge = new GoodsExtend();
            GoodsExtend[] exts = ge.GetSearchEnabledExtends();
            // i counts every field, skipped ones included, so the array slots match list
            // positions. With three fields and a Date field second, only slots 0 and 2 are filled.
            for (int i = 0; i < exts.Length; i++)
            {
                if (exts[i].ValueMode != ExtendValueMode.Date)
                {
                    HtmlTableRow tr = new HtmlTableRow();
                    HtmlTableCell tc = new HtmlTableCell();
                    tc.Attributes["class"] = NameCssClass;
                    // The label is the field name followed by a full-width colon, wrapped in a
                    // span styled by TextCssClass.
                    tc.InnerHtml = "<span Class =\"" + TextCssClass + "\">" + exts[i].Name + "：</span>";
                    tc.Width = NameWidth;
                    tc.Align = NameAlign;
                    tr.Cells.Add(tc);
                    tc = new HtmlTableCell();
                    tc.Attributes["class"] = InputTDCssClass;
                    // The input cell is passed to GetControl along with the input and drop-down
                    // CSS classes; the returned control is then added into that cell.
                    Control ctr = exts[i].GetControl(tc, true, InputCssClass, DDLCssClass, false);
                    tc.Controls.Add(ctr);
                    tr.Cells.Add(tc);
                    // Extends is used without a null check, so the skin template must declare this
                    // table.
                    this.Extends.Rows.Add(tr);
                    // ClientID is read after the row is in Extends, so it reflects the control's
                    // place in the page.
                    SearchList.Append("ExtendSearchList[" + i + "] = '" + ctr.ClientID + "';");
                    IDs.Append("FiledNames[" + i + "] = " + exts[i].ID + ";");
                }
            }
            SearchList.Append("</script>");
            IDs.Append("</script>");

            // Both arrays go out as one startup block under a single key; a second registration
            // under that key on the same page is ignored.
            this.Page.RegisterStartupScript("ExtendSearchList", SearchList.ToString() + IDs.ToString());
        }
        protected System.Web.UI.HtmlControls.HtmlTable Extends;

        /// <summary>
        /// 名称文字位置
        /// </summary>
        public string NameAlign
        {
            get { return nameAlign; }
            set { nameAlign = value; }
        }

        /// <summary>
        /// 名称文字样式
        /// </summary>
        public string NameCssClass
        {
            get { return nameCssClass; }
            set { nameCssClass = value; }
        }

        /// <summary>
        /// 名称文字宽
        /// </summary>
        public string NameWidth
        {
            get { return nameWidth; }
            set { nameWidth = value; }
        }

        /// <summary>
        /// 名称文字样式
        /// </summary>
        public string TextCssClass
        {
            get { return textCssClass; }
            set { textCssClass = value; }
        }

        /// <summary>
        /// Input样式
        /// </summary>
        public string InputCssClass
        {
            get { return inputCssClass; }
            set { inputCssClass = value; }
        }

        /// <summary>
        /// DDL样式
        /// </summary>
        public string DDLCssClass
        {
            get { return ddlCssClass; }
            set { ddlCssClass = value; }
        }

        /// <summary>
        /// InputTD样式
        /// </summary>
        public string InputTDCssClass
        {
            get { return inputTDCssClass; }
            set { inputTDCssClass = value; }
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
