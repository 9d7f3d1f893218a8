/*
 * Builds the admin order statistics page, which draws one bar per year, month or day and labels
 * each bar with its sales total and order count. Page_Load reads the year, month, order state and
 * method from the query string, writes them into a client-side script array, then queries
 * OrderForm.GetCount. LoadData totals the rows and sets the bar scale in the shared fields
 * orderSum, maxVlaue and percent. checkedData then pads the table with zero rows, and
 * dataGrid_ItemDataBound uses percent to size each bar. InitQueryString must run first, because
 * every later step reads the fields it fills.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
    public class AdminOrderTotal : CalveLiaAdminPage
    {
        /// <summary>
        /// Running totals filled by LoadData and read for the grid header; percent is the
        /// pixels-per-unit bar scale that dataGrid_ItemDataBound uses.
        /// </summary>
        protected Literal OrderFormCount;
        protected Literal MonthMoney;
        int OrderFormYear, OrderFormMonth, State, method;
        protected Label errorMessage;
        protected DataGrid dataGrid;
        int orderSum = 0;
        float maxVlaue = 0.0f;
        float percent = 1.0f;
        decimal sendMethodMoney = 0m;
        decimal goodsMoney = 0m;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Order matters: LoadScript, LoadData and the binding handler all read the four fields
            // set here.
            this.InitQueryString();
            this.LoadScript();
            this.LoadData();
        }
        /// <summary>
        /// 初始化请求的参数
        /// </summary>
        private void InitQueryString()
        {
            // The current month and year are passed to Sit.GetID as the fallback, so an
            // unparameterised request shows the current month; method and OrderState fall back to
            // 0.
            this.OrderFormMonth = (int)Sit.GetID(Request.QueryString["OrderFormMonth"], DateTime.Now.Month);
            this.OrderFormYear = (int)Sit.GetID(Request.QueryString["OrderFormYear"], DateTime.Now.Year);
            this.method = (int)Sit.GetID(Request.QueryString["method"], 0);
            this.State = (int)Sit.GetID(Request.QueryString["OrderState"], 0);
        }
        protected override void OnInit(System.EventArgs e)
        {
            // Handlers are wired before base.OnInit so the Load event reaches Page_Load; the
            // permission check runs during Init, before any data is loaded.
            InitializeComponent();
            base.OnInit(e);
            this.IsHaveAuth();
        }
        private void InitializeComponent()
        {
            this.dataGrid.ItemDataBound += new DataGridItemEventHandler(dataGrid_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #region 初始化CON变量
        /// <summary>
        /// 初始化CON变量
        /// </summary>
        private void LoadScript()
        {
            // Emits a global client array con holding the four query values, registered under the
            // key "con" so it is written once per page.
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append("<script>var con = new Array();\n");
            str.Append("con['OrderFormYear'] = '" + this.OrderFormYear + "';");
            str.Append("con['OrderFormMonth'] = '" + this.OrderFormMonth + "';");
            str.Append("con['method'] = '" + this.method + "';");
            str.Append("con['OrderState'] = '" + this.State + "';");
            str.Append("</script>");
            RegisterStartupScript("con", str.ToString());
        }
        #endregion
        #region IsHaveAuth
        private void IsHaveAuth()
        {
            this.CheckAuth(AuthorityName.AdminStat);
        }
        #endregion

        #region 获取表格名称
        /// <summary>
        /// 获取表格名称
        /// </summary>
        private string getHeaderText()
        {
            string str;
            // Month 0 with year 0 means all years, month 0 alone means the whole given year, and
            // any month means that single month; checkedData and the binding handler use the same
            // three-way test.
            if (this.OrderFormMonth == 0)
            {
                if (this.OrderFormYear == 0)
                    str = "总统计表";
                else
                    str = this.OrderFormYear.ToString() + "年统计表";
            }
            else
                str = this.OrderFormYear.ToString() + "年" + this.OrderFormMonth.ToString() + "月统计表";
            str += " - ";
            // State codes 0 to 4 map to all, unconfirmed, awaiting payment, shipped and cancelled
            // orders; any other value leaves the title ending in " - ".
            switch (this.State)
            {
                case 0:
                    str += "所有订单";
                    break;
                case 1:
                    str += "未确认订单";
                    break;
                case 2:
                    str += "等待付款订单";
                    break;
                case 3:
                    str += "已发货订单";
                    break;
                case 4:
                    str += "取消订单";
                    break;
            }
            return str;
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// Totals are taken from the raw query rows before checkedData pads them, so the
        /// zero-filled rows do not change the sums.
        /// </summary>
        private void LoadData()
        {
            OrderForm Order = new OrderForm();
            DataTable dt = Order.GetCount(this.State, this.OrderFormYear, this.OrderFormMonth);
            if (dt != null)
            {
                float value;
                foreach (DataRow row in dt.Rows)
                {
                    // By default the bar length is the order count; when method is non-zero it is
                    // the row's goods money plus shipping money, and maxVlaue tracks whichever is
                    // in use.
                    value = Convert.ToSingle(row["Count"]);
                    orderSum += (int)value;
                    if (method != 0)
                    {
                        value = Convert.ToSingle(row["sendMethodMoney"]) + Convert.ToSingle(row["goodsMoney"]);
                    }
                    goodsMoney += Convert.ToDecimal(row["GoodsMoney"]);
                    sendMethodMoney += Convert.ToDecimal(row["SendMethodMoney"]);

                    if (value >maxVlaue)
                        maxVlaue = value;
                }
                dt = checkedData(dt);
                // Scales the longest bar to 400 pixels: with a largest count of 80, percent is 5,
                // and a row with 20 orders gets 20*5+3 = 103 pixels. If every value is 0, percent
                // stays 1.
                if (maxVlaue > 0)
                {
                    percent = (float)400 / maxVlaue;
                }
                string methodText = "";
                // The title goes on the second column's header and shows the combined goods and
                // shipping money, followed by the total order count.
                this.dataGrid.Columns[1].HeaderText = this.getHeaderText() + " &nbsp;(<b>成交金额</b> / <b>订单</b>：<font color=red>"
                    + Sit.GetMoneyString(this.goodsMoney + this.sendMethodMoney) + "</font> / <font color=red>"
                    + this.orderSum.ToString() + methodText + "</font>)";

                this.dataGrid.DataSource = dt;
                this.dataGrid.DataBind();
            }
            else
            {
                // The message appears only when GetCount returns null; an empty table still binds
                // and shows an empty grid.
                this.errorMessage.Visible = true;
                this.errorMessage.Text = "没有您要的数据！";
            }
        }
        #endregion

        #region 检查查询条件，如果查询月统计或者年统计判断 如果详细表中数据短缺就添加为0的行
        /// <summary>
        /// 检查查询条件，如果查询月统计或者年统计判断 如果详细表中数据短缺就添加为0的行
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private DataTable checkedData(DataTable dt)
        {
            // Clone copies the schema only, so the padded rows are built fresh in query order:
            // months 1 to 12, or days 1 up to the largest day present.
            DataTable newDt = dt.Clone();
            int count = 0;
            if (this.OrderFormMonth == 0)
            {
                if (this.OrderFormYear != 0)
                    count = 1;
            }
            else
                count = 2;
            // Yearly mode always yields 12 rows. Matching compares the Month column and the loop
            // counter as strings, and only the first five columns are copied.
            if (count == 1) //按月统计
            {
                for (int i = 1; i <= 12; i++)
                {
                    DataRow row = newDt.NewRow();
                    bool isExist = false;
                    foreach (DataRow rr in dt.Rows)
                    {
                        if (rr["Month"].ToString() == i.ToString())
                        {
                            row[0] = rr[0];
                            row[1] = rr[1];
                            row[2] = rr[2];
                            row[3] = rr[3];
                            row[4] = rr[4];

                            newDt.Rows.Add(row);//添加已有数据行
                            isExist = true;
                            break;
                        }
                    }
                    if (isExist == false)
                    {
                        row[0] = this.OrderFormYear;
                        row[1] = i;
                        row[2] = 0;
                        row[3] = 0;
                        row[4] = 0;
                        newDt.Rows.Add(row);//添加空数据行
                    }
                }
            }
            else if (count == 2) //按天统计
            {
                // Daily mode stops at the highest day that has data: if only days 3 and 5 have
                // orders, rows 1 to 5 are produced, with days 1, 2 and 4 zeroed, and nothing after
                // day 5.
                int maxDay = 0;
                foreach (DataRow rr in dt.Rows)//获取当能数据集中最大的day数
                {
                    int day = Convert.ToInt32(rr["Day"]);
                    if (day > maxDay)
                        maxDay = day;
                }
                for (int i = 1; i <= maxDay; i++)
                {
                    DataRow row = newDt.NewRow();
                    bool isExist = false;
                    foreach (DataRow rr in dt.Rows)
                    {
                        if (rr["Day"].ToString() == i.ToString())
                        {
                            row[0] = rr[0];
                            row[1] = rr[1];
                            row[2] = rr[2];
                            row[3] = rr[3];
                            row[4] = rr[4];
                            row[5] = rr[5];
                            newDt.Rows.Add(row);//添加已有数据行
                            isExist = true;
                            break;
                        }
                    }
                    if (isExist == false)
                    {
                        // Zero rows follow the column order year, month, day, then three numeric
                        // columns.
                        row[0] = this.OrderFormYear;
                        row[1] = this.OrderFormMonth;
                        row[2] = i;
                        row[3] = 0;
                        row[4] = 0;
                        row[5] = 0;
                        newDt.Rows.Add(row);//添加空数据行
                    }
                }
            }
            else
                newDt = dt;//否则直接返回指定的按照年统计所有月份的统计集合
            return newDt;
        }
        #endregion
        private void dataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                DataRowView row = (DataRowView)e.Item.DataItem;
                // Chooses the first-column label with the same year/month/day test as
                // getHeaderText.
                string England = "";
                if (this.OrderFormMonth == 0)
                {
                    if (this.OrderFormYear == 0)
                        England = row["Year"].ToString() + "年";
                    else
                        England = row["Month"].ToString() + "月";
                }
                else
                    England = row["Day"].ToString() + "日";
                // value is the order count, shown as text; value2 sets the bar length and becomes
                // the money total when method is non-zero, matching how maxVlaue was chosen.
                float value = (float)Convert.ToInt32(row["Count"]);
                float value2 = value;

                if (method != 0)
                {
                    value2 = Convert.ToSingle(row["sendMethodMoney"]) + Convert.ToSingle(row["goodsMoney"]);
                }
                e.Item.Cells[0].Text = England;

                Image image = (Image)e.Item.Cells[1].FindControl("img");
                if (image != null)
                    image.Width = Convert.ToInt32(value2 * percent) + 3;

                LiteralControl lt = new LiteralControl();
                lt.Text = value.ToString();
                // Rows with orders show "(money / count)"; zero-count rows show just "0".
                if (value != 0.0f)
                {
                    decimal GoodsMoney = Convert.ToDecimal(row["GoodsMoney"]);

                    decimal SendMethodMoney = Convert.ToDecimal(row["SendMethodMoney"]);
                    lt.Text = "(" + Sit.GetMoneyString(GoodsMoney + SendMethodMoney) +
                          " / " + value + ")";
                }
                e.Item.Cells[1].Controls.Add(lt);
            }
        }
    }
}
