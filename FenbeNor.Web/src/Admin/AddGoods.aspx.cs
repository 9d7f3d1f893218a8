/*
 * Serves the admin form for adding or editing a product. On the first request it fills the fields
 * from the product named by "id", or from defaults, and builds the admin's unit and category
 * history links and the supplier list. On every request it registers client script and rebuilds
 * the extended-attribute rows, which Save_Click relies on when it saves them. Save_Click copies
 * the fields into a fresh Goods, records the admin's habits, refuses a duplicate goods number, and
 * then updates or inserts the product and stores its attributes. The field g is shared: Page_Load
 * sets it for display, and Save_Click replaces it with the product being saved.
 */
namespace FenbeNor.Web.Admin
{
	using Microsoft.Web.UI.WebControls;
	using FenbeNor.Components.WebBase;
	using System;
	using System.Data;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;
	using FenbeNor.Components.Business.UserHabits;
	using FenbeNor.WebControlLibrary;
	using FenbeNor.Components.Business.SkinConfig;
	
	public class AddGoods : CalveLiaAdminPage
	{
		protected TextBox GoodsName;
		protected TextBox GoodsUnit;
		protected TextBox GoodsCount;
		protected TextBox AlertCount;
		protected TextBox MarketPrice;
		protected TextBox MemberPrice;
		protected TextBox basePrice;
		protected HtmlInputHidden SmallImgUrl;
		protected CheckBoxList GoodsSet;
		protected HtmlInputHidden ClassID;
		protected RequiredFieldValidator RequiredFieldValidator2;
		protected RequiredFieldValidator RequiredFieldValidator4;
		protected RegularExpressionValidator RegularExpressionValidator1;
		protected RequiredFieldValidator RequiredFieldValidator3;
		protected RequiredFieldValidator RequiredFieldValidator6;
		protected RegularExpressionValidator RegularExpressionValidator2;
		protected TextBox GoodsWeight;
		protected TextBox Goodsagio;
		protected RegularExpressionValidator RegularExpressionValidator3;
		protected RegularExpressionValidator RegularExpressionValidator4;
		protected RegularExpressionValidator RegularExpressionValidator5;
		protected CheckBox GoodsAlert;
		protected RegularExpressionValidator RegularExpressionValidator6;
		protected CheckBox Showagio;
		protected TextBox GoodsNumber;
		protected Button Save;
		protected RadioButtonList GoodsState;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected HtmlEditor GoodsIntro;
		protected HtmlTable Extends;
        protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected System.Web.UI.WebControls.Literal hisUnit;
        protected System.Web.UI.WebControls.Literal hisClass;
        protected System.Web.UI.WebControls.TextBox Keywords;
        protected System.Web.UI.WebControls.TextBox Descriptioin;
        protected System.Web.UI.WebControls.TextBox Title;
		protected HtmlInputHidden GoodsImages;
		protected CheckBox SaveCache;
        protected ValidationSummary ValidationSummary1;
        protected RequiredFieldValidator Requiredfieldvalidator;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator7;
        protected System.Web.UI.WebControls.DropDownList goodsProvider1;
        protected System.Web.UI.WebControls.DropDownList goodsProvider;
        /// <summary>
        /// On a postback this is a new, empty Goods, because only a first request loads the product
        /// by ID; InitExtends reads its Extends on every request.
        /// </summary>
        private Goods g = new Goods();


        #region private method

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Authority is checked before anything is loaded or saved.
            CheckAuth(AuthorityName.AdminGood);
            this.SmartNavigation = false;
            if (!IsPostBack)
            {
                // Client attributes are added only on the first request; WebControl attributes are
                // kept in view state across postbacks.
                TextAttrib();
                if (Request.QueryString["id"] != null)
                {
                    // An "id" of 0 shows an empty product, the same as a request without an id.
                    int gid = Sit.GetID(Request.QueryString["id"]);
                    if (gid == 0)
                    {
                        g = new Goods();
                    }
                    else
                    {
                        g = new Goods(gid);
                    }
                    ListState(g.GoodsState);
                    TextValue(g);
                }
                else
                {
                    ListState(true);
                }
                InitUserHabit();
                // Script and extra attributes are rebuilt on postbacks too: the dynamic
                // controls must exist again for their posted values to be read on save.
                ListClass();
                InitGoodsProviders();
            }
            // These run after the first-request branch, so they see the product loaded above;
            // Save_Click runs after Page_Load and finds the attribute rows already in place.
            Script();
            InitExtends();
        }

        /// <summary>
        /// 初使化供应商下拉列表
        /// </summary>
        private void InitGoodsProviders()
        {
            FenbeNor.Components.Business.GoodsProvider gp = new FenbeNor.Components.Business.GoodsProvider();
            DataTable gpList = gp.GetGoodsProviders();
            if (gpList != null)
            {
                for (int i = 0; i < gpList.Rows.Count; i++)
                {
                    gp = new FenbeNor.Components.Business.GoodsProvider(gpList.Rows[i]);
                    ListItem listitem = new ListItem(gp.RealName, gp.ID.ToString());
                    // Selects the product's supplier; on postback the items and the posted
                    // choice come back from view state.
                    if (this.g.FeederID.ToString() == listitem.Value)
                        listitem.Selected = true;
                    // Items are added to the list without clearing it, which is why the method is
                    // called only on the first request.
                    this.goodsProvider.Items.Add(listitem);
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Save.Click += new System.EventHandler(this.Save_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

		/// <summary>
		/// 初使化商品单位和商品类别上次选择
		/// </summary>
		private void InitUserHabit()
		{
			UserHabit uh = new UserHabit(CurrentAdmin.ID);
			string[] values = uh.GoodsUnitLast.Values;
			StringBuilder sb=new StringBuilder();
			// The five most recent units become visible links. The value is escaped for the
			// JavaScript string and HTML-encoded for the link text.
			for(int i = 0;i < values.Length && i < 5;i ++)
			{
				sb.Append(" <a href=\"javascript:setUnit('" + EncodeJsString(values[i]) + "')\">" + HttpUtility.HtmlEncode(values[i]) + "</a> ");
			}
			hisUnit.Text = sb.ToString();
				
			sb = new StringBuilder();
			sb.Append("<span id='unitMore' style='display:none'>");			
			bool hashMore = false;
			// Units after the fifth go into a hidden span. With seven units, five are shown and
			// two are hidden.
			for(int i = 5;i < values.Length;i ++)
			{
                hashMore = true;
				sb.Append(" <a href=\"javascript:setUnit('" + EncodeJsString(values[i]) + "')\">" + HttpUtility.HtmlEncode(values[i]) + "</a> ");
			}				
			sb.Append("</span><a onfocus='this.blur()' id='unitMoreOp' title='更多……' href='javascript:showMore()'>&gt;&gt;&gt;&gt;<a>");
            // The span and its "more" link are added only when more than five units exist.
            if(hashMore)
			{
				hisUnit.Text += sb.ToString();
			}
		
			values = uh.GoodsClassLast.Values;
			sb = new StringBuilder();
			// Up to 15 recent category IDs become empty anchors named hisC, with the ID as the
			// element id, for client script to find.
			for(int i = 0;i < values.Length && i < 15;i ++)
			{
				sb.Append(" <a name='hisC' id='" + values[i] + "'></a> ");
			}
			hisClass.Text = sb.ToString();
		}
		/// <summary>
		/// 转义为 JavaScript 字符串内容
		/// </summary>
		private static string EncodeJsString(string value)
		{
			// Null gives an empty string.
			if(value == null)
				return string.Empty;
			StringBuilder sb = new StringBuilder();
			foreach(char c in value)
			{
				if(char.IsLetterOrDigit(c))
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}
		/// <summary>
		/// 保存习惯
		/// </summary>
		/// <param name="goods"></param>
		private void SaveHabit(Goods goods)
		{			
			UserHabit uh = new UserHabit(CurrentAdmin.ID);
			// A unit is recorded when the history is empty or the unit differs from the
			// latest one.
			if(uh.GoodsUnitLast.Values.Length == 0 || uh.GoodsUnitLast.Values[0] != goods.GoodsUnit)
			{
				// Values[0] is compared with the unit, so saving the same unit twice in a row adds
				// no duplicate.
				uh.GoodsUnitLast.AddValue(goods.GoodsUnit);
			}
			// Category IDs are added from the deepest level up to the top, and zeros are skipped:
			// levels 3,7,0,0,0 add "7" and then "3".
			if(goods.ClassID5 != 0)
			{
				uh.GoodsClassLast.AddValue(goods.ClassID5.ToString());
			}
			if(goods.ClassID4 != 0)
			{
				uh.GoodsClassLast.AddValue(goods.ClassID4.ToString());
			}
			if(goods.ClassID3 != 0)
			{
				uh.GoodsClassLast.AddValue(goods.ClassID3.ToString());
			}
			if(goods.ClassID2 != 0)
			{
				uh.GoodsClassLast.AddValue(goods.ClassID2.ToString());
			}
			if(goods.ClassID1 != 0)
			{
				uh.GoodsClassLast.AddValue(goods.ClassID1.ToString());
			}
			uh.Update();
		}
		/// <summary>
		/// 初使化动态属性
		/// </summary>
		private void InitExtends()
		{
			// Builds one hidden table row per attribute and a script array, extendsCon, that lists
			// the row ids "_0", "_1" and so on in the same order.
			FenbeNor.Components.Business.GoodsExtend[] extends = g.Extends;
			StringBuilder jsStr=new StringBuilder();
			jsStr.Append("<script language='javascript'>");
			jsStr.Append("var extendsCon = new Array();\n");
			for(int i = 0;i < extends.Length;i ++)
			{
				HtmlTableRow tr=new HtmlTableRow();
				tr.Attributes["id"]= "_" + i.ToString();
				// The class IDs are wrapped in commas so that a whole ID can be matched by
				// searching for ",id,": ",3," does not occur in ",13,".
				tr.Attributes["classIDs"]=  "," + extends[i].GetGoodsGlassIDs() + ",";
				tr.Attributes["style"] = "DISPLAY:none";
				jsStr.Append(string.Format("extendsCon[{0}] = '{1}';\n",i.ToString(),"_" + i.ToString()));
				HtmlTableCell loneTab=new HtmlTableCell();
				loneTab.Attributes["class"]="AddGoods_Left";
				loneTab.InnerText=extends[i].Name + "："; 
				tr.Cells.Add(loneTab);
				HtmlTableCell cotab=new HtmlTableCell();
				cotab.Attributes["class"]="AddGoods_Right";
				cotab.Controls.Add(extends[i].GetControl(cotab,true));
				tr.Cells.Add(cotab);
				Extends.Rows.Add(tr);
				
				// A note row for attributes the shopper chooses has no id and no hidden style, so
				// it is not in extendsCon.
				if(extends[i].IsUserOperate)
				{
					tr = new HtmlTableRow();
					loneTab=new HtmlTableCell();
					loneTab.Attributes["class"]="AddGoods_Left";
					tr.Cells.Add(loneTab);
					cotab=new HtmlTableCell();
					cotab.Attributes["class"]="AddGoods_Right_Text";
					cotab.Controls.Add(new LiteralControl("此属性供用户购物时选择"));
					tr.Cells.Add(cotab);
					Extends.Rows.Add(tr);
				}
			}
			jsStr.Append("</script>");
			RegisterStartupScript("Extends",jsStr.ToString());
		}
		private void InitDropDownList()
		{
		}
		/// <summary>
		/// 定制属性
		/// </summary>
		private void TextAttrib()
		{
			// Client handlers limit key input to numbers and recalculate prices while the admin
			// types.
			GoodsAlert.Attributes.Add("onclick","ShowAlert(this,forms[0])");
			GoodsCount.Attributes.Add("onkeydown","return InputNum()");
			AlertCount.Attributes.Add("onkeydown","return InputNum()");
			MarketPrice.Attributes.Add("onkeydown","return InputNumPoint()");
			MarketPrice.Attributes.Add("onkeyup","MarkPrice(this,forms[0])");
			MemberPrice.Attributes.Add("onkeydown","return InputNumPoint()");
			basePrice.Attributes.Add("onkeydown","return InputNumPoint()");
			basePrice.Attributes.Add("onkeyup","MarkPrice(this,forms[0])");
			Goodsagio.Attributes.Add("onkeyup","MarkPrice(this,forms[0])");
			Goodsagio.Attributes.Add("onkeydown","return InputNumPoint()");		
			GoodsIntro.FormBar=false;
			GoodsIntro.InsertBar=false;
			GoodsIntro.Width=600;
			GoodsIntro.Height=350;
		}
		private void ListClass()
		{
		}
		/// <summary>
		/// 显示销售状态
		/// </summary>
		/// <param name="state"></param>
		private void ListState(bool state)
		{
			// The list's item values must convert with Convert.ToBoolean, because Save_Click reads
			// them that way; true selects the first item.
			if(state)
				GoodsState.SelectedIndex=0;
			else
				GoodsState.SelectedIndex=1;
		}
		/// <summary>
		/// JavaScript脚本
		/// </summary>
		private void Script()
		{
			StringBuilder jsStr=new StringBuilder();
			jsStr.Append("<script language='javascript'>");
			// Rebuilt on every request, so the name box gets focus again after a postback.
			jsStr.Append("document.forms[0]."+GoodsName.ClientID+".focus();");
			// The ShowAlert and MarkPrice function bodies come from the Source script table.
			jsStr.Append(Source.GetJsForHashTable()[JSFunction.ShowAlert].ToString());
			jsStr.Append(Source.GetJsForHashTable()[JSFunction.MarkPrice].ToString());
			// con maps names to client IDs for the client scripts. The ClassID entry is keyed by
			// its server ID, and GoodsUnit is added on the same line.
			jsStr.Append("var con = new Array();\n");
			jsStr.Append("con[\"SmallImgUrl\"] = \"" + SmallImgUrl.ClientID + "\";\n");
			jsStr.Append("con[\"Showagio\"] = \"" + Showagio.ClientID + "\";\n");
			jsStr.Append("con[\"Goodsagio\"] = \"" + Goodsagio.ClientID + "\";\n");
			jsStr.Append("con[\"MarketPrice\"] = \"" + MarketPrice.ClientID + "\";\n");
			jsStr.Append("con[\"MemberPrice\"] = \"" + MemberPrice.ClientID + "\";\n");
			jsStr.Append("con[\"basePrice\"] = \"" + basePrice.ClientID + "\";\n");
			jsStr.Append("con[\"AlertCount\"] = \"" + AlertCount.ClientID + "\";\n");
			jsStr.Append("con[\"GoodsImages\"] = \"" + GoodsImages.ClientID + "\";\n");
			jsStr.Append("con['"+ClassID.ID+"'] = '"+ClassID.ClientID+"';"+"con['GoodsUnit']='"+this.GoodsUnit.ClientID+"';\n");
			// Runs ShowAlert once at startup with 'isAuto' to set up the alert-stock fields.
			jsStr.Append("ShowAlert(document.forms[0]."+GoodsAlert.ClientID+",document.forms[0],'isAuto');");
			jsStr.Append("</script>");
			RegisterStartupScript("Goods",jsStr.ToString());
		}
		/// <summary>
		/// 保存
		/// </summary>
		private void Save_Click(object sender, System.EventArgs e)
		{
            // Always five entries, with 0 for unused category levels.
            int[] gids = SelectedList();
			g=new Goods();
			g.ClassID1=gids[0];
            g.ClassID2 = gids[1];
            g.ClassID3 = gids[2];
            g.ClassID4 = gids[3];
            g.ClassID5 = gids[4];
			g.Name=GoodsName.Text;
			g.GoodsNumber=GoodsNumber.Text;
			g.GoodsUnit=GoodsUnit.Text;
			// Each numeric text is passed through Sit.IsNumericForTry with a fallback string
			// before conversion, for example "10" for the stock count.
			g.GoodsCount=Convert.ToInt32(Sit.IsNumericForTry(GoodsCount.Text,"10"));
			g.GoodsState=Convert.ToBoolean(GoodsState.SelectedValue);
			if(GoodsWeight.Text.Trim() != "")
			    g.GoodsWeight=Convert.ToSingle(GoodsWeight.Text);
			//判断是否有设置报警库存
			if(AlertCount.Text.Trim()!="")
			{
				// GoodsAlert is taken from the checkbox only when an alert count is typed;
				// otherwise the flag keeps its default and the count becomes 5.
				g.GoodsAlert=Convert.ToBoolean(GoodsAlert.Checked);
				g.AlertCount=Convert.ToInt32(Sit.IsNumericForTry(AlertCount.Text,"5"));
			}
			else
			{
				g.AlertCount=5;
			}
			g.MarketPrice=Convert.ToDecimal(Sit.IsNumericForTry(MarketPrice.Text,"10"));
			g.MemberPrice=Convert.ToDecimal(Sit.IsNumericForTry(MemberPrice.Text,"10"));
			g.BasePrice=Convert.ToDecimal(Sit.IsNumericForTry(basePrice.Text,"10"));
			// The image list is preferred, and the single image field is the fallback. A small
			// image URL is derived only when a big one is present.
			g.BigImgUrl=GoodsImages.Value;
			if(g.BigImgUrl == "")
			{
				g.BigImgUrl = SmallImgUrl.Value;
			}
			if(g.BigImgUrl.Trim() != "")
			{
				g.SmallImgUrl=SFile.GetSmallImageNameForUrl(g.BigImgUrl);
				g.InitSmallImgUrlByBigImgUrls();
			}
			// The first two checkbox items map to "at sale" and "best".
			g.GoodsAtSale=Convert.ToBoolean(GoodsSet.Items[0].Selected);
			g.GoodsBest=Convert.ToBoolean(GoodsSet.Items[1].Selected);
			g.Keywords=Keywords.Text;
			g.Description=Descriptioin.Text;
			g.GoodsIntro=GoodsIntro.Text;
			g.Title=Title.Text;
            g.FeederID = Sit.GetID(this.goodsProvider.SelectedValue);
			// Habits are saved before the duplicate-number check, so they are recorded even when
			// the save is then refused.
			SaveHabit(g);
			if (Request.QueryString["id"] != null && Sit.GetID(Request.QueryString["id"]) != 0)
			{
                // An id of 0 or one that does not parse adds a product, the same as on load.
                g.ID = Sit.GetID(Request.QueryString["id"]);
                if (CheckHaveGoodsNumber(g))
                    return;
				g.Update();
				g.UpdateExtend(Extends);
				MessageBox.ShowAndRedirect(this.Page,"商品修改成功！","viewGoods.aspx?" + Request.QueryString);
			}
			else
			{
                if (CheckHaveGoodsNumber(g))
                    return;
				g.JoinDate=DateTime.Now;
				g.Insert(); 
				// The new ID is read back as the highest goods ID, because UpdateExtend needs it
				// to attach the attribute values.
				g.ID=g.GetMaxGoodsID();
				g.UpdateExtend(Extends);
				// With SaveCache checked the page stays, and its posted fields remain filled for
				// the next product of the same kind.
				if(this.SaveCache.Checked)				
					MessageBox.Show(this.Page,"商品添加成功，请继续添加同类商品");
				else
					MessageBox.ShowAndRedirect(this.Page,"商品添加成功！","viewGoods.aspx");
			}
		}
       
        /// <summary>
        /// 检查商品货号是否已经存在
        /// </summary>
        /// <param name="gc"></param>
        private bool CheckHaveGoodsNumber(Goods gc)
        {
            bool result = gc.CheckHaveGoodsNumber();
            // The alert refocuses the number box. Clearing and restoring its value moves the caret
            // to the end of the text.
            if (result)
                Page.RegisterStartupScript("CheckHaveGoodsNumber", "<script>alert('商品货号已经存在!');var num = document.getElementById('" + GoodsNumber.ClientID + "');if(num != null){num.focus();var te = num.value;num.value = '';num.value = te;num.focus();}</script>");
            return result;
        }
		/// <summary>
		/// 获取所选商品类别ID
		/// </summary>
		/// <returns></returns>
        private int[] SelectedList()
        {
            int[] list = new int[5];
            // "12,34" gives 12,34,0,0,0; entries after the fifth are ignored.
            string[] ids = this.ClassID.Value.Split(',');
            for (int i = 0; i < list.Length; i++)
            {
                if (i < ids.Length)
                {
                    list[i] = Sit.GetID(ids[i]);
                }
            }
            return list;
        }
		
		/// <summary>
		/// 初使化商品值
		/// </summary>
		/// <param name="gc"></param>
		private void TextValue(Goods gc)
		{
			GoodsName.Text=gc.Name;
			GoodsNumber.Text=gc.GoodsNumber;
			GoodsUnit.Text=gc.GoodsUnit;
			GoodsCount.Text=gc.GoodsCount.ToString();
			GoodsWeight.Text=gc.GoodsWeight.ToString();
			GoodsAlert.Checked=gc.GoodsAlert;
			AlertCount.Text=gc.AlertCount.ToString();
			MarketPrice.Text=gc.MarketPrice.ToString();
			MemberPrice.Text=gc.MemberPrice.ToString();
			basePrice.Text=gc.BasePrice.ToString();
			// Both image fields start from BigImgUrl.
			SmallImgUrl.Value=gc.BigImgUrl;
			GoodsSet.Items[0].Selected=gc.GoodsAtSale;
			GoodsSet.Items[1].Selected=gc.GoodsBest;
			GoodsIntro.Text=gc.GoodsIntro;
			Keywords.Text = gc.Keywords;
			Descriptioin.Text = gc.Description;
			GoodsImages.Value=gc.BigImgUrl;
			Title.Text = gc.Title;
            // Written as five comma-separated IDs, the format SelectedList parses back on save.
            ClassID.Value =
                gc.ClassID1 + "," + gc.ClassID2 + "," + gc.ClassID3 + "," + gc.ClassID4 + "," + gc.ClassID5;
		}
        #endregion
	}
}
