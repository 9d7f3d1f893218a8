/*
 * Adds, edits or deletes one goods extension attribute chosen by the id query value. InitGE runs
 * on every request so that ge exists when submit_Click fires. On the first request the goods class
 * check boxes are bound and then InitAttribute copies ge into the form; this order is needed
 * because it selects boxes by matching bound values. Saving copies the form back into ge, inserts
 * or updates by ge.ID, and returns to GoodsExtend.aspx.
 */
using System;
using System.Data;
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
	///		GoodsExtendAdd 的摘要说明。
	/// </summary>
	public class GoodsExtendAdd : System.Web.UI.UserControl
	{
		protected TextBox name;
		protected RadioButtonList valueMode;
		protected TextBox values;
		protected TextBox explan;
		protected Button submit;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RadioButton searchTrue;
		protected System.Web.UI.WebControls.RadioButton searchFalse;
		protected System.Web.UI.WebControls.RadioButton singleLine;
		protected System.Web.UI.WebControls.RadioButton multiLine;
		protected CheckBoxList goodsClass;
		protected CheckBox isUserOperate;
		private Components.Business.GoodsExtend ge=null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			InitGE();
			if(!IsPostBack)
			{
				InitGClassCheckBox();
				InitAttribute();
			}
		}

		private void InitGClassCheckBox()
		{
			GoodsSort gs=new GoodsSort();
			DataTable dt=gs.GetChildClass(0,0,true);
			goodsClass.DataTextField="ClassName";
			goodsClass.DataValueField="ClassID";
			goodsClass.DataSource=dt;
			goodsClass.DataBind();
		}


		private void InitGE()
		{
			// An id of 0 means a new attribute; ty=1 with a nonzero id deletes it, and Back's
			// Response.Redirect ends the request so nothing after the delete runs.
			int id=(int)Sit.GetID(Request.QueryString["id"]);

			if(id==0)
			{
				ge=new Components.Business.GoodsExtend();
			}
			else
			{
				submit.Text="保存";
				ge=new Components.Business.GoodsExtend(id);
				if(Request.QueryString["ty"]=="1")
				{
					ge.Delete();
					Back();
				}
			}

			// Publishes the client ids of the mode and option controls in a script array so page
			// script can find them by their short names.
			this.Page.RegisterStartupScript("names","<script>var con = new Array();" +
				"con['" + valueMode.ID + "'] = '" + valueMode.ClientID + "';" +
				"con['searchTrue']='" + searchTrue.ClientID + "';" +
				"con['searchFalse']='" + searchFalse.ClientID + "';" +
				"con['multiLine'] = '" + multiLine.ClientID + "';" +
				"con['singleLine'] = '" + singleLine.ClientID + "';" +
				"var isUserOperate='"+isUserOperate.ClientID+"';" +
				"</script>");
		}

		private void Back()
		{
			Response.Redirect("GoodsExtend.aspx");
		}

		private void InitAttribute()
		{
			isUserOperate.Checked=ge.IsUserOperate;
			int[] gcs=ge.GoodsClassIDs;
			for(int i=0;i<goodsClass.Items.Count;i++)
			{
				for(int j=0;j<gcs.Length;j++)
				{
					if(goodsClass.Items[i].Value==gcs[j].ToString())
					{
						goodsClass.Items[i].Selected=true;
					}
				}
			}
			// The list is rebuilt with each item's value set to its index, so item i stands for
			// ExtendValueMode value i; submit_Click relies on this when it casts SelectedIndex
			// back to the enum.
			string[] slist=Components.Business.GoodsExtend.ValueModeForStrings;
			valueMode.SelectedIndex=-1;
			valueMode.Items.Clear();
			int slistItem=(int)ge.ValueMode;
			for(int i=0;i<slist.Length;i++)
			{
				ListItem newItem=new ListItem(slist[i],i.ToString());
				if(i==slistItem)
				{
					newItem.Selected=true;
				}
				valueMode.Items.Add(newItem);
			}
			explan.Text=ge.Backup;
			name.Text=ge.Name;
			// Values are stored joined by SplitForValue and shown one per line; submit_Click turns
			// line breaks back into the separator.
			values.Text=ge.Values.Replace(Components.Business.GoodsExtend.SplitForValue,'\n');
			
			if(ge.SearchEnabled)
			{
				searchTrue.Checked=true;
				searchFalse.Checked=false;
			}
			else
			{
				searchTrue.Checked=false;
				searchFalse.Checked=true;
			}

			if(ge.TextBoxLine==0)
			{
				singleLine.Checked=true;
				multiLine.Checked=false;
			}
			else
			{
				singleLine.Checked=false;
				multiLine.Checked=true;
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
			this.explan.TextChanged += new System.EventHandler(this.explan_TextChanged);
			this.submit.Click += new System.EventHandler(this.submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void submit_Click(object sender, System.EventArgs e)
		{
			ge.Name=name.Text.Trim();
			ge.IsUserOperate=isUserOperate.Checked;
			string gstr="";
			for(int i=0;i<goodsClass.Items.Count;i++)
			{
				if(goodsClass.Items[i].Selected)
				{
					gstr+=goodsClass.Items[i].Value+"|";
				}
			}
			// Drops the trailing separator: with classes 3 and 7 checked, "3|7|" becomes "3|7";
			// with none checked the string stays empty.
			if(gstr.Length>0)
			{
				gstr=gstr.Substring(0,gstr.Length-1);
			}
			ge.GoodsClassIdStr  = gstr;
			ge.ValueMode = (ExtendValueMode)valueMode.SelectedIndex;
			ge.Values = values.Text.Replace('\n',Components.Business.GoodsExtend.SplitForValue).Trim();
			// 0 is stored for a single-line box and 1 for multi-line, matching the test in
			// InitAttribute.
			ge.TextBoxLine = (singleLine.Checked)?0:1;
			ge.Backup = explan.Text.Trim();
			ge.SearchEnabled = searchTrue.Checked?true:false;
			if(ge.ID==0)
			{
				ge.Insert();
			}
			else
			{
				ge.Update();
			}
			Back();
		}

		private void explan_TextChanged(object sender, System.EventArgs e)
		{

		}
	}
}
