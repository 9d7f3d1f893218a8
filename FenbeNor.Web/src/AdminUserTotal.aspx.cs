/*
 * Charts member registrations as one bar per year, month or day. UserYear, UserMonth and UserGroup
 * query values choose the view; they are read through Sit.GetID along with the current month, the
 * current year and 0. Page_Load reads these parameters and emits them, with the group list, as a
 * client script. LoadData then gets counts from User.GetCount, sums them, finds the peak and pads
 * missing months or days with zero rows. The row-binding handler sizes each bar against that peak,
 * through the fields percent, UserSum and maxVlaue.
 */
using System;
using System.Text;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web
{
	/// <summary>
	/// AdminUserTotal 的摘要说明。
	/// </summary>
	public class AdminUserTotal : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.Label errorMessage;
		protected System.Web.UI.WebControls.DataGrid dataGrid;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		// 月
		protected int UserMonth = 0;
		// 年
		protected int UserYear = 0;
		// 统计组
		protected int UserGroup = 0;
		// image 宽度百分比
		private float percent = 1;
		/// <summary>
		/// Running total of all Count values, shown in the grid header.
		/// </summary>
		private int UserSum = 0;
		// 记录最大数
		private float maxVlaue = 0;
  

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 分析取得参数
            this.InitQueryString();
            this.LoadScript();
            // Runs on postbacks too, since nothing here checks IsPostBack.
            this.LoadData();
        }

		private void InitQueryString()
		{
			this.UserMonth	= Sit.GetID(Request.QueryString["UserMonth"],DateTime.Now.Month);
			this.UserYear	= Sit.GetID(Request.QueryString["UserYear"], DateTime.Now.Year);
			this.UserGroup	= Sit.GetID(Request.QueryString["UserGroup"], 0);
		}

		/// <summary>
		/// 加载客户端脚本
		/// </summary>
		private void LoadScript()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<script>var con = new Array();\n");
			sb.Append("con['UserYear'] = '"			+ this.UserYear +"';");
			sb.Append("con['UserMonth'] = '"		+ this.UserMonth +"';");
			sb.Append("con['UserGroup'] = '"		+ this.UserGroup +"';");
			sb.Append("con['UserGroupString'] = '"	+ this.getUserGroupString() +"';");
			sb.Append("</script>");
			this.RegisterStartupScript("con",sb.ToString());
		}
		/// <summary>
		/// 得到用户组字符
		/// </summary>
		/// <returns></returns>
		private string getUserGroupString()
		{
			UserGroup group = new UserGroup();
			DataTable dt = group.GetAllUserGroupsInfo();
			StringBuilder sb = new StringBuilder();
			if (dt != null)
			{
				foreach(DataRow row in dt.Rows)
				{
					// Each group becomes "id|name" followed by a comma; for example, groups 1 A
					// and 2 B give "1|A,2|B,", and the trailing comma is cut below.
					sb.Append(row["GroupID"].ToString() + "|" + row["GroupName"].ToString()+",");
				}
			}
			string returnString = sb.ToString();
			// Drops the final character, the trailing comma; an empty or null table gives an empty
			// string.
			return (returnString.Length > 1) ? returnString.Substring(0, returnString.Length-1) : returnString;
		}
		/// <summary>
		/// 得到标题
		/// </summary>
		/// <returns></returns>
		private string getHeaderText()
		{
			string returnValue;
			// The three modes match checkedData and the binding handler: month set gives a per-day
			// title, year only gives a per-month title, and neither gives the overall title.
			if(this.UserMonth == 0)
			{
				if (this.UserYear == 0)
				{
					returnValue = "总统计表";
				}
				else
				{
					returnValue = this.UserYear.ToString() + "年统计表";
				}
			}
			else
			{
				returnValue = this.UserYear.ToString() + "年" + this.UserMonth.ToString() + "月统计表";
			}
			returnValue += " - ";
			if (this.UserGroup == 0)
			{
				returnValue += "全部";
			}
			else
			{
				UserGroup ug = new UserGroup(UserGroup);
				returnValue += ug.Name.ToString();
			}
			return returnValue;
		}
		private void LoadData()
		{
			User user = new User();
			DataTable dt = user.GetCount(UserGroup, UserYear, UserMonth);
			if (dt != null)
			{
				// 统计用户总数
				foreach(DataRow row in dt.Rows)
				{
					// Counts are read as float so that maxVlaue and the later width ratio use
					// float arithmetic.
					float tempValue = Convert.ToSingle(row["Count"]);
					this.UserSum += (int)tempValue;
					if(tempValue > maxVlaue)
						maxVlaue = tempValue;
				}
				// 补齐月或按日无记录的数据部分
				dt = this.checkedData(dt);
				// Scales the largest count to 400 pixels. A peak of 50 gives percent 8, so a count
				// of 10 draws 10 × 8 + 3 = 83. If every count is 0, percent stays 1.
				if(maxVlaue > 0)
					// 计算百分比
					percent = 400/maxVlaue;
				// 更新表头统计数			
				this.dataGrid.Columns[1].HeaderText = this.getHeaderText() + "(注册会员：" + UserSum.ToString() + "个)";
				// 显示数据
				this.dataGrid.DataSource = dt;
				this.dataGrid.DataBind();
			}
			else
			{
				this.errorMessage.Visible = true;
				this.errorMessage.Text = "没有您要的数据！";
			}
		}

		/// <summary>
		/// 检查数据
		/// </summary>
		private DataTable checkedData(DataTable dt)
		{
			// Clone copies the columns but no rows. The rows are rebuilt in order, so months or
			// days with no registrations still get a zero bar.
			DataTable newDT = dt.Clone();
			// type 0 keeps the table unchanged (per-year rows), 1 pads to twelve months, and 2
			// pads days up to the highest day present.
			int type = 0;
			if(this.UserMonth == 0)
			{
				if(this.UserYear != 0)
				{
					type = 1;
				}
			}
			else
			{
				type = 2;
			}
			if(type == 1)
			{
				// Rows are copied by position; the fill-in row writes year, month and a zero count
				// into positions 0 to 2, so the per-month table must have that column order.
				for(int i=1;i<=12;i++)
				{
					DataRow newDR = newDT.NewRow();
					bool isMatch = false;
					foreach(DataRow row in dt.Rows)
					{
						if(row["Month"].ToString() == i.ToString())
						{
							newDR[0] = row[0];
							newDR[1] = row[1];
							newDR[2] = row[2];
							newDT.Rows.Add(newDR);
							isMatch = true;
							break;
						}
					}
					if(!isMatch)
					{	
						newDR[0] = this.UserYear;
						newDR[1] = i;
						newDR[2] = 0;
						newDT.Rows.Add(newDR);
					}
				}
			}
			else if(type == 2)
			{
				// Days are padded only up to the highest day that has data. For example, rows for
				// days 3 and 7 give days 1 to 7, with zeros on days 1, 2, 4, 5 and 6; no rows at
				// all give an empty table.
				int maxDay = 0;
				foreach(DataRow row in dt.Rows)
				{
					int temp = Convert.ToInt32(row["Day"]);
					if(temp > maxDay)
					{
						maxDay = temp;
					}
				}
				for(int i=1;i<=maxDay;i++)
				{
					DataRow newDR = newDT.NewRow();
					bool isMatch = false;
					foreach(DataRow row in dt.Rows)
					{
						if(row["Day"].ToString() == i.ToString())
						{
							newDR[0] = row[0];
							newDR[1] = row[1];
							newDR[2] = row[2];
							newDR[3] = row[3];
							newDT.Rows.Add(newDR);
							isMatch = true;
							break;
						}
					}
					if(!isMatch)
					{	
						newDR[0] = this.UserYear;
						newDR[1] = this.UserMonth;
						newDR[2] = i;
						newDR[3] = 0;
						newDT.Rows.Add(newDR);
					}
				}
			}
			else
			{
				// Per-year data is returned as is, without padding.
				newDT = dt;
			}
			return newDT;
		}
        #region Web Form Control Event
		private void dataGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer rows are skipped; only data rows get a label and a bar.
			if((e.Item.ItemType == ListItemType.AlternatingItem)||(e.Item.ItemType == ListItemType.Item))
			{
				DataRowView row = (DataRowView)e.Item.DataItem;
				string headerText = "";
				if(this.UserMonth == 0)
				{
					if (this.UserYear == 0)
					{
						headerText = row["Year"].ToString() + "年";
					}
					else
					{
						headerText = row["Month"].ToString() + "月";
					}
				}
				else
				{
					headerText = row["Day"].ToString() + "日";
				}
				// 用户数
				float uc = Convert.ToInt32((row["Count"]));
				// uc supplies the bracketed label. count is read again through "count", which the
				// DataRowView resolves to the same column because the lookup ignores case.
				float count = uc;
				count = Convert.ToSingle(row["count"]);
				e.Item.Cells[0].Text = headerText;
				// 宽度属性
				Image img = (Image)e.Item.Cells[1].FindControl("img");
				// The added 3 keeps a zero-count row from drawing an empty bar.
				if(img != null)
					img.Width = Convert.ToInt32(count*percent)+3;
				// 增加提交人数文本
				LiteralControl lc = new LiteralControl();
				lc.Text = uc.ToString();
				// The count is appended after the image in brackets, for example "(12)".
				lc.Text = "(" + uc + ")";
				e.Item.Cells[1].Controls.Add(lc);
			}
		}
		#endregion Web Form Control Event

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
			this.dataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dataGrid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
