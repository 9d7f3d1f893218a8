/*
 * Holds one extended goods attribute: its definition (name, input mode, value type, candidate
 * values, goods class scope) is loaded from a DataRow fetched through Provider. Insert, Update and
 * Delete write the definition back and add, alter or drop a matching column on the goods table. A
 * cached DataTable of all attributes under cKeys[0] backs the lookup helpers, and each write
 * removes it so the next GetAllExtend reloads. For web forms, GetControl builds a TextBox,
 * DropDownList or CheckBoxList whose ID is FieldName and preselects Value; GetValue(Control) reads
 * the entry back into Value, from which GetSqlValue builds a literal.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using FenbeNor.Components.Utility;
namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 扩展属性
	/// </summary>
	public class GoodsExtend:DbBaseClass
	{
		/// <summary>
		/// The single cache key used; every write path removes it, and ClearCache walks the array.
		/// </summary>
		private static string[] cKeys = new string[] { "GetAllExtend" };
		/// <summary>
		/// Separator for both Values and GoodsClassIdStr; AddValue turns it into '-' in new input
		/// so one value cannot become two.
		/// </summary>
		public static char SplitForValue = '|';
		/// <summary>
		/// Column name prefix: an attribute with ID 7 gets the goods-table column "a7".
		/// </summary>
		private static string fieldNamePre = "a";
		private int eID;
        private string fieldName =string.Empty;
		private string name = string.Empty;
		private string backup =string.Empty;
		private string values =string.Empty;
        private string defaultValue = string.Empty;
		private ExtendValueMode valueMode = ExtendValueMode.Input;
		private ExtendValueType valueType = ExtendValueType.Text;
        private int orders;
		private bool searchEnabled = false;
		private string goodsClassIdStr = string.Empty;
		private int[] goodsClassIDs = null;
        private bool isUserOperate = false;
		/// <summary>
		/// Labels indexed by the numeric enum value in ValueModeForString, so their order must
		/// follow ExtendValueMode.
		/// </summary>
		public static string[] ValueModeForStrings = new string[] { "文本", "单选", "多选" };
		/// <summary>
		/// Indexed the same way by ExtendValueType in ValueTypeForString.
		/// </summary>
		public static string[] ValueTypeForStrings = new string[] { "日期", "文本", "数字" };
		/// <summary>
		/// Raised by the ValueType setter when the type really changes; Update then calls
		/// AlterField.
		/// </summary>
		private bool ValueTypeIsChange = false;

		#region 构造函数
		public GoodsExtend()
		{
		}
		public GoodsExtend(int id)
		{
			// Ids below 1 skip the query and mark the object as failed, leaving ID at 0.
			if (id < 1)
			{
				haveError = true;
				return;
			}
			InitData(id);
		}
		public GoodsExtend(string name)
		{
			// Lookup by attribute name, which CheckHaveExtend and Insert rely on to find an
			// existing or newly inserted row.
			InitData(name);
		}
		public GoodsExtend(DataRow dr)
		{
			InitData(dr);
		}

		#endregion

		#region 初始化

		private void InitData(string extendName)
		{
			InitData(Provider.GetGoodsExtend(extendName));
		}

		private void InitData(int id)
		{
			InitData(Provider.GetGoodsExtend(id));
		}
		/// <summary>
		/// Copies only the columns the row actually has, so narrower result sets leave the
		/// remaining fields at their defaults.
		/// </summary>
		private void InitData(DataRow dr)
		{
			if (dr != null)
			{
				if (dr.Table.Columns["EID"] != null)
				{
					this.ID = Convert.ToInt32(dr["EID"]);
				}
				if (dr.Table.Columns["FieldName"] != null)
				{
					this.FieldName = dr["FieldName"].ToString();
				}
				if (dr.Table.Columns["Name"] != null)
				{
					this.Name = dr["Name"].ToString();
				}
				if (dr.Table.Columns["Backup"] != null)
				{
					this.Backup = dr["Backup"].ToString();
				}
				if (dr.Table.Columns["ValueMode"] != null)
				{
					this.ValueMode = (ExtendValueMode)Convert.ToInt32(dr["ValueMode"]);
				}
				if (dr.Table.Columns["Values"] != null)
				{
					this.Values = dr["Values"].ToString();
				}
				if (dr.Table.Columns["ValueType"] != null)
				{
					// Written to the field rather than the property, so loading never raises
					// ValueTypeIsChange and a later Update does not alter the column.
					this.valueType = (ExtendValueType)Convert.ToInt32(dr["ValueType"]);
				}
				if (dr.Table.Columns["defaultValue"] != null)
				{
					this.defaultValue = dr["defaultValue"].ToString();
				}
                if (dr.Table.Columns["textBoxLine"] != null)
                {
                    this.textBoxLine =Convert.ToInt32(dr["textBoxLine"]);
                }
				if (dr.Table.Columns["Orders"] != null)
				{
					this.Orders = Convert.ToInt32(dr["Orders"]);
				}
				// When the row lacks searchEnabled, the column is added to the definition table
				// and this object keeps false.
				if (dr.Table.Columns["searchEnabled"] != null)
				{
					this.searchEnabled = Convert.ToBoolean(dr["searchEnabled"]);
				}

				else
				{
					AddSearchEnabled();
				}
				if (dr.Table.Columns["GoodsClassIDs"] != null)
				{
					// Only the string is stored; GoodsClassIDs parses it on first read.
					this.goodsClassIdStr = dr["GoodsClassIDs"].ToString();
				}
                if (dr.Table.Columns["IsUserOperate"] != null)
                {
                    isUserOperate =Convert.ToBoolean(dr["IsUserOperate"]);
                }
			}
			else
			{
				// No matching row leaves ID at 0, which CheckHaveExtend reads as "not present".
				haveError = true;
			}
		}

		#endregion

		#region 数据库操作
		/// <summary>
		/// Run before every insert and update so the provider can rely on the searchEnabled column.
		/// </summary>
		private void AddSearchEnabled()
		{
			Provider.AddColumnToTable("CYVORIA_GoodsExtendExplan", "searchEnabled", "bit");
		}
		/// <summary>
		/// Steps: skip if the name exists, insert, reload by name to learn the new ID, set Orders
		/// to that ID and save, then add the goods column "a"+ID and clear the cache. With an empty
		/// name only the insert and cache removal happen.
		/// </summary>
		public void Insert()
		{
			if (!CheckHaveExtend(Name))
			{
				this.AddSearchEnabled();
				Provider.GoodsExtendInsert(this);
				if (Name != string.Empty)
				{
					GoodsExtend ex = new GoodsExtend(Name);
					ex.Orders = ex.ID; // 新属性排在最后，才能上移、下移
					ex.Update();
					// ID 0 means the reload by name found nothing, so no column is added.
					if (ex.ID != 0)
					{
						ex.AddField();
					}
				}
				Utility.Cache.RemoveCache(cKeys[0]);
			}
		}

		/// <summary>
		/// 判断系统中是否已经存在该扩展属性
		/// </summary>
		/// <param name="extendName">扩展属性名</param>
		public bool CheckHaveExtend(string extendName)
		{
			// A name lookup that finds no row leaves ID 0, so any other ID means the name is
			// taken.
			GoodsExtend ex = new GoodsExtend(extendName);
			return!(ex.ID == 0);
		}

		/// <summary>
		/// 为商品表添加相关字段
		/// </summary>
		public void AddField()
		{
			// The getter rebuilds FieldName from ID anyway, so the assignment here matches what
			// later reads return.
			if (ID != 0)
			{
				this.FieldName = fieldNamePre + ID;
				// The column type is the enum member name, e.g. ExtendValueType.Float passes
				// "Float".
				Provider.AddColumnToTable("CYVORIA_GoodsExtend", this.FieldName, this.ValueType.ToString());
			}
		}
		public void AlterField()
		{
			// The FieldName getter always yields "a"+ID, so in effect the ID check decides whether
			// the alter runs.
			if (FieldName != string.Empty && ID != 0)
			{
				Provider.AlterTable("CYVORIA_GoodsExtend", this.FieldName, this.ValueType.ToString());
			}
		}
		/// <summary>
		/// 从商品表删除相关字段
		/// </summary>
		public void DropField()
		{
			if (FieldName != string.Empty && ID != 0)
			{
				Provider.DropColumnFromTable("CYVORIA_GoodsExtend", this.FieldName, this.ValueType.ToString());
			}
		}
		/// <summary>
		/// Order matters: ensure the search column, save the row, drop the cache, then alter the
		/// goods column only if ValueType was changed through its setter on this instance.
		/// </summary>
		public void Update()
		{
			AddSearchEnabled();
			Provider.GoodsExtendUpdate(this);
			Utility.Cache.RemoveCache(cKeys[0]);
			if (this.ValueTypeIsChange)
			{
				this.AlterField();
			}
		}

		/// <summary>
		/// 删除该扩展属性
		/// </summary>
		public void Delete()
		{
			// The definition row goes first, then its goods column (named from ID and typed from
			// the current ValueType), then the cache entry.
			Provider.GoodsExtendDelete(this);
			this.DropField();
			Utility.Cache.RemoveCache(cKeys[0]);
		}
		#endregion
		#region 值操作
		/// <summary>
		/// 增加值
		/// </summary>
		public void AddValue(string va)
		{
			// "a|b" is stored as "a-b"; input that is empty after replacement is ignored.
			va = va.Replace(GoodsExtend.SplitForValue, '-');
			if (va == "")
			{ return; }
			string[] vas = this.CollValues;
			bool have = false;
			// Duplicates are found case-insensitively: adding "RED" when "red" exists changes
			// nothing.
			foreach (string str in vas)
			{
				if (string.Compare(va, str, true) == 0)
				{
					have = true;
					break;
				}
			}
			if (!have)
			{
				if (this.Values == string.Empty)
				{
					Values = va;
				}
				else
				{
					// Assigning through the Values setter clears collValues, so the next
					// CollValues read re-splits the new string.
					Values += GoodsExtend.SplitForValue + va;
				}
			}

		}
		/// <summary>
		/// 删除值
		/// </summary>
		public void DeleteValue(string va)
		{
			// Keeps every entry that differs case-insensitively: Values "a|b|c" with "B" builds
			// "a|c|", trimmed to "a|c"; removing the last entry leaves "".
			string[] vas = this.CollValues;
			string temp = "";
			foreach (string str in vas)
			{
				if (string.Compare(va, str, true) != 0)
				{
					temp += str + GoodsExtend.SplitForValue;
				}
			}
			if (temp != "")
			{
				// Drops the trailing separator added after the last kept entry.
				temp = temp.Substring(0, temp.Length - 1);
			}
			this.Values = temp;
		}

		#endregion
		#region 操作缓存
		/// <summary>
		/// 获取正在使用扩展属性
		/// </summary>
		public DataTable GetAllExtend()
		{
			// On a cache miss the table is loaded and cached; a null result is cached as an empty
			// table, so callers always get a DataTable.
			object re = Utility.Cache.GetCache(cKeys[0]);
			if (re == null)
			{
				DataTable dt = Provider.GetAllExtend();
				if (dt == null)
				{
					dt = new DataTable();
				}
				Utility.Cache.AddCache(cKeys[0], dt);
				re = dt;
			}
			return (DataTable)re;
		}
		public void ClearCache()
		{
			for (int i = 0; i < cKeys.Length; i++)
			{
				Utility.Cache.RemoveCache(cKeys[i]);
			}
		}
		public GoodsExtend[] GetGoodsExtends()
		{
			// New instances are built from the cached rows on each call; changes to them do not
			// touch the cache.
			return (GetExtendsFromTable(GetAllExtend()));
		}
		#endregion
		#region 返回控件相关信息
		/// <summary>
		/// Takes the column named FieldName through the Value setter's type coercion; if the row is
		/// null or lacks the column, the previous Value is returned unchanged.
		/// </summary>
		public string GetValue(DataRow dr)
		{
			if (dr != null)
			{
				if (dr.Table.Columns[FieldName] != null)
				{
					Value = dr[FieldName].ToString();
				}
			}
			return Value;
		}
		public string GetValue(System.Web.UI.Control main)
		{
			string value ="";
			// Finds the control by the ID that GetControl gave it; when none is found Value is set
			// from "".
			System.Web.UI.Control c = Sit.FindControl(main, FieldName);
			if (c != null)
			{
				value = GetValue(c, this.ValueMode);
			}
			Value = value;
			return Value;
		}
		/// <summary>
		/// The control is cast by mode, so it must be the type GetControl builds for that mode or
		/// the cast throws.
		/// </summary>
		private string GetValue(System.Web.UI.Control c, ExtendValueMode ev)
		{
			string re = "";
			switch (ev)
			{
				case ExtendValueMode.Input:
					TextBox txtInput = (TextBox)c;
					re = txtInput.Text;
					break;
				case ExtendValueMode.Single:
					DropDownList ddlValues = (DropDownList)c;
					re = ddlValues.SelectedValue;
					break;
				case ExtendValueMode.MultiSelect:
					CheckBoxList CKLValues = (CheckBoxList)c;
					for (int i = 0; i < CKLValues.Items.Count; i++)
					{
						if (CKLValues.Items[i].Selected)
						{
							// A ListItem converts to its Text, which GetControl sets equal to its
							// Value; checked "x" and "z" yield "x|z".
							re += CKLValues.Items[i];
							re += "|";
						}
					}
					if (re.Length > 0)
					{
						// Removes the trailing '|' after the last selected item.
						re = re.Substring(0, re.Length - 1);
					}
					break;
			}
			return re;
		}
        public System.Web.UI.Control GetControl(System.Web.UI.Control parent,bool haveSelect)
        {
            // Same as the wider overload with mustBeSingle false, so the text box mode follows
            // TextBoxLine.
            return GetControl(parent, false,haveSelect);
        }
        /// <summary>
        /// Builds the input for ValueMode, names it FieldName so GetValue(Control) can find it, and
        /// preselects Value through SetControlValue.
        /// </summary>
        public System.Web.UI.Control GetControl(System.Web.UI.Control parent,bool mustBeSingle, bool haveSelect)
        {
            System.Web.UI.Control re = null;
            string[] vas = CollValues;

            switch (this.ValueMode)
            {
                case ExtendValueMode.Input:
                    TextBox txtInput = new TextBox();
                    txtInput.ID = this.FieldName;
                    txtInput.Columns = 50;
                    if (!mustBeSingle)
                    {
                        // TextBoxLine 0 gives a single line and any other value a multi-line box;
                        // when mustBeSingle is true the mode is left at the TextBox default.
                        txtInput.TextMode = TextBoxLine == 0 ? TextBoxMode.SingleLine : TextBoxMode.MultiLine;
                    }
                   
                    txtInput.Rows = 5;
                    re = txtInput;
                    break;
                case ExtendValueMode.MultiSelect:
                    CheckBoxList CKLValues = new CheckBoxList();
                    CKLValues.ToolTip = this.Backup;
                    CKLValues.ID = this.FieldName;
                    CKLValues.CssClass = "dropList";
                    CKLValues.RepeatDirection = RepeatDirection.Horizontal;
                    CKLValues.RepeatLayout = RepeatLayout.Flow;
                    for (int i = 0; i < vas.Length; i++)
                    {
                        ListItem li = new ListItem(vas[i], vas[i]);
                        // Empty entries, such as the middle of "a||b" or an empty Values string,
                        // are not listed.
                        if (li.Text != "")
                        {
                            CKLValues.Items.Add(li);
                        }
                    }
                    re = CKLValues;
                    // Adds the no-candidates notice to the parent, not to the list itself.
                    this.CheckNoBackValue(parent);
                    break;
                case ExtendValueMode.Single:
                    DropDownList ddlValues = new DropDownList();
                    ddlValues.ID = this.FieldName;
                    ListItem item = new ListItem("选择", "");
                    // The placeholder has an empty value, so an untouched list reads back "".
                    if (haveSelect)
                    {
                        ddlValues.Items.Add(item);
                    }
                    for (int i = 0; i < vas.Length; i++)
                    {
                        item = new ListItem(vas[i], vas[i]);
                        if (item.Text != "")
                        {
                            ddlValues.Items.Add(item);
                        }
                    }
                    re = ddlValues;
                    this.CheckNoBackValue(parent);
                    break;
            }
            this.SetControlValue(re);
            return re;
        }
        public System.Web.UI.Control GetControl(System.Web.UI.Control parent, bool mustBeSingle, string inputCssClass, string ddlCssClass)
        {
            // Keeps the placeholder entry in drop-down lists.
            return GetControl(parent, mustBeSingle,inputCssClass, ddlCssClass, true);
        }
        /// <summary>
        /// Same layout as the three-argument overload, but applies the given CSS classes; the check
        /// box list keeps its fixed class.
        /// </summary>
        public System.Web.UI.Control GetControl(System.Web.UI.Control parent, bool mustBeSingle,string inputCssClass, string ddlCssClass,bool haveSelect)
		{
			System.Web.UI.Control re = null;
			string[] vas = this.CollValues;

			switch (this.ValueMode)
			{
				case ExtendValueMode.Input:
					TextBox txtInput = new TextBox();
					txtInput.CssClass = inputCssClass;
					txtInput.ID = this.FieldName;
					txtInput.Columns = 50;
                    if (!mustBeSingle)
                    {
                        txtInput.TextMode = TextBoxLine == 0 ? TextBoxMode.SingleLine : TextBoxMode.MultiLine;
                    }
					txtInput.Rows = 5;
					re = txtInput;
					break;
				case ExtendValueMode.MultiSelect:
					CheckBoxList CKLValues = new CheckBoxList();
					CKLValues.ToolTip = this.Backup;
					CKLValues.ID = this.FieldName;
					CKLValues.CssClass = "dropList";
					CKLValues.RepeatDirection = RepeatDirection.Horizontal;
					CKLValues.RepeatLayout = RepeatLayout.Flow;
					for (int i = 0; i < vas.Length; i++)
					{
						ListItem li = new ListItem(vas[i], vas[i]);
						if (li.Text != "")
						{
							CKLValues.Items.Add(li);
						}
					}
					re = CKLValues;
					this.CheckNoBackValue(parent);
					break;
				case ExtendValueMode.Single:
					DropDownList ddlValues = new DropDownList();
					ddlValues.CssClass = ddlCssClass;
					ddlValues.ID = this.FieldName;
				    if(haveSelect){
                        ListItem item = new ListItem("选择", "");
                        ddlValues.Items.Add(item);
				    }
					
					for (int i = 0; i < vas.Length; i++)
					{
					    ListItem    item = new ListItem(vas[i], vas[i]);
						if (item.Text != "")
						{
							ddlValues.Items.Add(item);
						}
					}
					re = ddlValues;
					this.CheckNoBackValue(parent);
					break;
			}
			this.SetControlValue(re);
			return re;
		}

		/// <summary>
		/// With blank Values, appends a link to the admin page for this attribute's ID, prompting
		/// the user to add candidate values.
		/// </summary>
		private void CheckNoBackValue(System.Web.UI.Control re)
		{
			if (this.Values.Trim() == "")
			{
				LiteralControl str = new LiteralControl("<a href='http://shop.example:81/admin/GoodsExtend.aspx?op=1&ty=0&id=" + this.ID.ToString() + "'>该属性没有备选项,请<font color=red>添加</font>!</a>");
				re.Controls.Add(str);
			}
		}
		/// <summary>
		/// Input copies Value; MultiSelect splits Value on '|' and checks each item whose Value
		/// matches exactly and case-sensitively; Single selects the first exactly matching item.
		/// </summary>
		private void SetControlValue(System.Web.UI.Control re)
		{
			switch (this.ValueMode)
			{
				case ExtendValueMode.Input:
					TextBox txtInput = (TextBox)re;
					txtInput.Text = Value;
					break;
				case ExtendValueMode.MultiSelect:
					CheckBoxList CKLValues = (CheckBoxList)re;
					string[] values = Value.Split('|');
					{
						for (int i = 0; i < CKLValues.Items.Count; i++)
						{
							ListItem item = CKLValues.Items[i];

							for (int y = 0; y < values.Length; y++)
							{
								if (values[y] == item.Value)
								{
									item.Selected = true;
									break;
								}
							}
						}
					}
					break;
				case ExtendValueMode.Single:
					DropDownList ddlValues = (DropDownList)re;
					{
						for (int i = 0; i < ddlValues.Items.Count; i++)
						{
							ListItem item = ddlValues.Items[i];
							if (item.Value == Value)
							{
								item.Selected = true;
								break;
							}
						}
					}
					break;
			}
		}
		/// <summary>
		/// Builds a literal by type: a date becomes "#value#" (an invalid one is replaced by the
		/// current time first), text is wrapped in single quotes, a number is used as is or "0";
		/// other types give "".
		/// </summary>
		public string GetSqlValue()
		{
			string re = "";
			switch (this.ValueType)
			{
				case ExtendValueType.DateTime:
					if (Value == null || !Sit.IsDate(Value))
					{
						Value = DateTime.Now.ToString();
					}
					re = "#" + Value + "#";
					break;
				case ExtendValueType.Text:
					re = "'" + Value + "'";
					break;
				case ExtendValueType.Float:
					if (!Sit.IsFloat(Value))
					{
						Value = "0";
					}
					re = Value;
					break;
			}
			return re;
		}
		public DataTable GetSearchEnabledExtend()
		{
			// Goes straight to the provider each time; this list is not cached.
			return Provider.GetSearchEnabledExtend();
		}
		public GoodsExtend[] GetSearchEnabledExtends()
		{
			return GetExtendsFromTable(this.GetSearchEnabledExtend());
		}
		/// <summary>
		/// One instance per row; a null table yields an empty array.
		/// </summary>
		public GoodsExtend[] GetExtendsFromTable(DataTable dt)
		{
			GoodsExtend[] re;
			if (dt != null)
			{
				re = new GoodsExtend[dt.Rows.Count];
				if (dt != null)
				{
					for (int i = 0; i < dt.Rows.Count; i++)
					{
						re[i] = new GoodsExtend(dt.Rows[i]);
					}
				}
			}
			else
			{
				re = new GoodsExtend[0];
			}
			return re;
		}
		#endregion
		/// <summary>
		/// 是否为用户列表显示界面添加扩展属性
		/// </summary>
		public bool SwitchGoodsExtend(string commandName)
		{
			// The cache is removed before the provider call so the next GetAllExtend reloads.
			Utility.Cache.RemoveCache(cKeys[0]);
			return Provider.SwitchGoodsExtend(this, commandName);
		}
		#region 取商品分类扩展属性
		/// <summary>
		/// Each template is split on "||" into attribute blocks, each inserted through
		/// AddTemplate(string); an index at or past the count throws.
		/// </summary>
		public static void AddTemplate(int index)
		{
			string[] templates = GetTemplates();
			if (index < templates.Length)
			{
				string template = templates[index];
				string[] extends = GetExtendsFromTempate(template);
				foreach (string eve in extends)
				{
					AddTemplate(eve);
				}
			}
			else
			{
				throw new Exception("超出模板索引界限");
			}
		}
		/// <summary>
		/// A block must hold exactly four lines: name, numeric mode, '|'-joined values and backup
		/// text. Any other count is skipped, and Insert skips names already present.
		/// </summary>
		private static void AddTemplate(string aTe)
		{
			// Trims one trailing and one leading newline, removes carriage returns, then trims a
			// leading newline again, so "\r\nName\r\n..." splits cleanly.
			if (aTe[aTe.Length - 1] == '\n')
			{
				aTe = aTe.Substring(0, aTe.Length - 1);
			}
			if (aTe[0] == '\n')
			{
				aTe = aTe.Substring(1);
			}
			aTe = aTe.Replace("\r", "");
			if (aTe[0] == '\n')
			{
				aTe = aTe.Substring(1);
			}
			string[] ev = aTe.Split('\n');
			if (ev.Length == 4)
			{
				GoodsExtend ex = new GoodsExtend();
				ex.Name = ev[0];
				ex.ValueMode = (ExtendValueMode)Convert.ToInt32(ev[1]);
				ex.Values = ev[2];
				ex.Backup = ev[3];
				ex.Insert();
			}
		}
		private static string[] GetExtendsFromTempate(string str)
		{
			string[] exts = Sit.Split(str, "||");
			return exts;
		}
		private static string[] GetTemplates()
		{
			return Utility.Source.GetSource("FenbeNor.Components.ExtendTemplate.txt");
		}
		/// <summary>
		/// Row-array counterpart of GetExtendsFromTable; null gives an empty array.
		/// </summary>
		public GoodsExtend[] GetExtendsFromRows(DataRow[] drs)
		{
			GoodsExtend[] re;
			if (drs != null)
			{
				re = new GoodsExtend[drs.Length];
				for (int i = 0; i < drs.Length; i++)
				{
					re[i] = new GoodsExtend(drs[i]);
				}
			}
			else
			{
				re = new GoodsExtend[0];
			}
			return re;
		}
		/// <summary>
		/// 根据商品分类得到该商品有效的分类扩展属性
		/// <param name="gClassIDs">商品分类ID集</param>
		/// </summary>
		public DataRow[] GetGoodsClassExtends(int[] gClassIDs)
		{
			DataRow[] re = null;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < gClassIDs.Length; i++)
			{
				sb.Append("GoodsClassIDs = '" + gClassIDs[i] + "'");
				if (i < gClassIDs.Length - 1)
				{
					sb.Append(" or ");
				}
			}
			DataTable dt = this.GetAllExtend();
			if (dt != null && dt.Rows.Count > 0)
			{
				re = dt.Select(sb.ToString());
			}
			return re;
		}
        /// <summary>
        /// Matches on the root class of each given class: with root 3, a row "1|3|8" becomes
        /// "|1|3|8|" and contains "|3|", while "13" does not. The bool is appended as True or
        /// False.
        /// </summary>
        public DataRow[] GetGoodsClassExtends(int[] gClassIDs,bool _isUserOperate)
        {
            DataRow[] re = null;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("(");
            for (int i = 0; i < gClassIDs.Length; i++)
            {
                GoodsSort sort = new GoodsSort(gClassIDs[i]);
                sb.Append("'|' + GoodsClassIDs + '|' like '%|" + sort.RootID.ToString()+ "|%'");
                if (i < gClassIDs.Length - 1)
                {
                    sb.Append(" or ");
                }
            }
            sb.Append(") and IsUserOperate = "+_isUserOperate);
            DataTable dt = this.GetAllExtend();
            if (dt != null && dt.Rows.Count > 0)
            {
                re = dt.Select(sb.ToString());
            }
            return re;
        }
		/// <summary>
		/// 获取当前商品有效的分类
		/// </summary>
		public DataTable GetGoodsClass()
		{
			if (GoodsClassIDs != null && GoodsClassIDs.Length != 0)
			{
				GoodsSort cg = new GoodsSort();
				dataTable = cg.GetGoodsClassByIDs(GoodsClassIDs);
			}
			return dataTable;
		}
		/// <summary>
		/// "3|5" becomes {3,5} and "" becomes an empty array; a non-numeric piece makes
		/// Convert.ToInt32 throw.
		/// </summary>
		private void InitGoodsClassIDs(string gClassIdStr)
		{
			if (gClassIdStr != "")
			{
				string[] re = gClassIdStr.Split(SplitForValue);
				int count = re.Length;
				goodsClassIDs = new int[count];
				for (int i = 0; i < count; i++)
				{
					goodsClassIDs[i] = Convert.ToInt32(re[i]);
				}
			}
			else
			{
				goodsClassIDs = new int[0];
			}
		}
		/// <summary>
		/// The reverse of InitGoodsClassIDs; a null array leaves the string as it was.
		/// </summary>
		private void InitGoodsClassIdStr(int[] gClassIDs)
		{
			if (gClassIDs != null)
			{
				int count = gClassIDs.Length;
				string[] re = new string[count];
				for (int i = 0; i < count; i++)
				{
					re[i] = gClassIDs[i].ToString();
				}
				goodsClassIdStr = string.Join("|", re);
			}
		}
		/// <summary>
		/// Collects GetAllChildIDs(true) for every configured class and joins with commas, e.g.
		/// "3,4,5"; IDs shared between classes are not merged.
		/// </summary>
		public string GetGoodsGlassIDs()
		{
			string re = "";
			for (int i = 0; i < this.GoodsClassIDs.Length; i++)
			{
				GoodsSort gs = new GoodsSort(GoodsClassIDs[i]);
				int[] ids = gs.GetAllChildIDs(true);
				for (int m = 0; m < ids.Length; m++)
				{
					re = re + ids[m] +",";
				}
			}
			if (re != "")
			{
				re = re.Substring(0, re.Length - 1);
			}
			return re;
		}
		#endregion
		#region 属性
		public int ID
		{
			get
			{
				return this.eID;
			}
			set
			{
				this.eID = value;
			}
		}
		public int Orders
		{
			get
			{
				return this.orders;
			}
			set
			{
				this.orders = value;
			}
		}
		public ExtendValueMode ValueMode
		{
			get
			{
				return this.valueMode;
			}
			set
			{
                this.valueMode = value;
			}
		}
		public ExtendValueType ValueType
		{
			get
			{
				return this.valueType;
			}
			set
			{
                // Only a real change raises the flag, so assigning the current type again does not
                // trigger AlterField.
                if (this.valueType != value)
                {
                    ValueTypeIsChange = true;
                }
				this.valueType = value;
			}
		}
		public string ValueModeForString
		{
			get
			{
                 // The enum value indexes the label array; a value outside it throws.
                 return GoodsExtend.ValueModeForStrings[(int)this.ValueMode];
			}
		}
		public string ValueTypeForString
		{
			get
			{
                 return GoodsExtend.ValueTypeForStrings[(int)this.ValueType];
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				// Name, FieldName, Backup, DefaultValue, Values, Value and GoodsClassIdStr all
				// store the result of Sit.GetFilterSql rather than the raw input.
				string tempStr = Sit.GetFilterSql(value);
				this.name = tempStr;
			}
		}
		public string FieldName
		{
			get
			{
                // Recomputed from ID on every read, so a name assigned through the setter or
                // InitData is never returned; ID 0 gives "a0".
                fieldName = fieldNamePre + ID.ToString();
				return this.fieldName;
			}
			set
			{
				string tempStr = Sit.GetFilterSql(value);
				this.fieldName = tempStr;
			}
		}
		public string Backup
		{
			get
			{
				return this.backup;
			}
			set
			{
				string tempStr = Sit.GetFilterSql(value);
				this.backup = tempStr;
			}
		}
		public string DefaultValue
		{
			get
			{
				return this.defaultValue;
			}
			set
			{
				string tempStr = Sit.GetFilterSql(value);
				this.defaultValue = tempStr;
			}
		}
		/// <summary>
		/// 备选值，采用|分割
		/// </summary>
		public string Values
		{
			get
			{
				return this.values;
			}
			set
			{
                // Compares the raw incoming string with the stored filtered one before clearing
                // the split cache.
                if (this.values != value)
                {
                    collValues = null;
                }
				this.values = Sit.GetFilterSql(value);
			}
		}
		/// <summary>
		/// 是否可以前台搜索
		/// </summary>
		public bool SearchEnabled
		{
			get
			{
				return this.searchEnabled;
			}
			set
			{
				this.searchEnabled = value;
			}
		}
		private string[] collValues = null;
		public string[] CollValues
		{
			get
			{
                if (collValues == null)
                {
                    // Split lazily after dropping '\r'; empty Values yields one empty entry, which
                    // GetControl skips.
                    string str = Values;
                    {
                        str = str.Replace("\r", "");
                        collValues = str.Split(SplitForValue);
                    }
                }
				return collValues;
			}
		}
		private string _value = "";
		public string Value
		{
			get
			{
				return this._value;
			}
			set
			{
				// Coerced by the current ValueType: a date type replaces a null or non-date with
				// the current time, a number type replaces a non-number with "0". Set ValueType
				// before Value.
				string tempStr = value;
				switch (ValueType)
				{
					case ExtendValueType.DateTime:
						if (tempStr == null || !Sit.IsDate(tempStr))
						{
							tempStr = DateTime.Now.ToString();
						}
						break;
					case ExtendValueType.Float:
						if (!Sit.IsFloat(tempStr))
						{
							tempStr = "0";
						}
						break;
				}
				this._value = Sit.GetFilterSql(tempStr);
			}
		}
        private int textBoxLine = 0;
        /// <summary>
        /// 形成文本输入框时行数
        /// </summary>
        public int TextBoxLine
        {
            get
            {
                return textBoxLine;
            }
            set
            {
                textBoxLine = value;
            }
        }
		/// <summary>
		/// 该扩展属性有效的商品分类,为0时表示适合于公共
		/// </summary>
		public string GoodsClassIdStr
		{
			get
			{
				return goodsClassIdStr;
			}
			set
			{
                goodsClassIdStr =Sit.GetFilterSql(value);
				// Setting the string re-parses the ID array at once.
				InitGoodsClassIDs(goodsClassIdStr);
			}
		}
		/// <summary>
		/// 该扩展属性有效的商品分类,为0时表示适合于公共
		/// </summary>
		public int[] GoodsClassIDs
		{
			get
			{
				// Parses lazily when only the string was loaded from a row.
				if (goodsClassIDs == null)
				{
					InitGoodsClassIDs(goodsClassIdStr);
				}
				return goodsClassIDs;
			}
			set
			{
                goodsClassIDs=value;
				// Setting the array rebuilds the '|'-joined string.
				InitGoodsClassIdStr(goodsClassIDs);
			}
		}
        /// <summary>
        /// 是否在前台用户中心显示并可操作
        /// </summary>
        public bool IsUserOperate
        {
            get
            {
                return isUserOperate;
            }
            set
            {
                isUserOperate = value;
            }
        }
		#endregion
	}
}
