/*
 * Models one goods class in a tree whose rows carry ParentID, RootID, ParentStr, Child, Depth and
 * Orders. The whole class table is read through a per-host cache entry (GetClassFromCache) when
 * isCache is set, and from Provider otherwise. Constructors fill the fields from a row, and
 * helpers turn the table into breadcrumb links, drop-down items with tree-drawing prefixes, and
 * script arrays. Insert, Update, Delete and SwitchGoodsClass write through Provider and clear the
 * cache entry, so the next read reloads the table. Many methods leave intermediate results in the
 * inherited dataTable and dataRows fields as a side effect.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Text;
namespace FenbeNor.Components.Business
{
    public class GoodsSort : DbBaseClass
    {
        int classID=0;					//类ID
		string classname=string.Empty;	//类名称
		int parentid=0;					//上级ID
		int rootid = 0;					//顶级类别
		string parentstr="0";			//所有父类集合 CSV
		int child = 0;					//子类个数
		int depth=0;					//类深度
		bool show=true;					//是否显示
		int orders=0;					//序号(排序)
		int articleClassID = 0;         //新闻关联ID
        string ClassStr = "";           //类头显示
		/// <summary>
		/// Built once per instance from Sit.GetHostName(), so each host name maps to its own cache
		/// entry for the class table.
		/// </summary>
		readonly string dataClass = Sit.GetHostName() + "_dataClass";//数据类缓存名
        string templateClass = "";      //显示模板
        int spID = 0; //专业搜索ID
		public GoodsSort()
		{
			// Only this constructor and the ID constructor call CheckCache; instances built from a
			// DataRow or DataRowView keep whatever isCache value DbBaseClass gives them.
			CheckCache();
		}

		public GoodsSort(int id)
		{
			CheckCache();

			this.classID=id;
			// Reset so that an ID missing from the table reaches InitData as null and sets
			// haveError.
			dataRow=null;
			if(isCache)
			{
				//从cache中获取
				dataTable = GetClassFromCache();
				
				if(dataTable != null)
				{
					// When several rows match, only the first one is used.
					dataRows = dataTable.Select("ClassID="+id);
					if(dataRows.Length>0)
					{
						dataRow = dataRows[0];
					}
				}
			}
			else
			{
				dataRow = this.Provider.GetGoodsClass(id);				
			}
			
			InitData(dataRow);
		}

		public GoodsSort(DataRow dr) 
		{
			InitData(dr);
		}
        public GoodsSort(DataRowView dr)
		{
			InitData(dr);
		}
		/// <summary>
		/// 数据类初始化方法
		/// </summary>
        public void InitData(DataRowView dr)
		{
			// This overload repeats the DataRow overload column for column, so a change to the
			// column list must be made in both.
			if(dr != null)
			{
				this.classID=Convert.ToInt32(dr["classid"]);
				this.classname=dr["classname"].ToString();
				this.parentid=Convert.ToInt32(dr["parentid"]);
				this.rootid=Convert.ToInt32(dr["rootid"]);
				this.parentstr=dr["parentstr"].ToString();
				this.child=Convert.ToInt32(dr["child"]);
				this.depth=Convert.ToInt32(dr["depth"]);
				// show receives the hidden column's value directly, with no inversion.
				this.show=Convert.ToBoolean(dr["hidden"]);
				this.orders=Convert.ToInt32(dr["orders"]);
				this.articleClassID=Convert.ToInt32(dr["articleClassID"]);
                this.templateClass = dr["templateClass"].ToString();
                this.spID = Convert.ToInt32(dr["SPID"]);
			}
			else
			{
				haveError=true;
			}
		}
		/// <summary>
		/// 数据类初始化方法
		/// </summary>
		public void InitData(DataRow dr)
		{
			if(dr != null)
			{
				this.classID=Convert.ToInt32(dr["classid"]);
				this.classname=dr["classname"].ToString();
				this.parentid=Convert.ToInt32(dr["parentid"]);
				this.rootid=Convert.ToInt32(dr["rootid"]);
				this.parentstr=dr["parentstr"].ToString();
				this.child=Convert.ToInt32(dr["child"]);
				this.depth=Convert.ToInt32(dr["depth"]);
				this.show=Convert.ToBoolean(dr["hidden"]);
				this.orders=Convert.ToInt32(dr["orders"]);
                this.articleClassID = Convert.ToInt32(dr["articleClassID"]);
                this.templateClass = dr["templateClass"].ToString();
                this.spID = Convert.ToInt32(dr["SPID"]);
			}
			else
			{
				haveError=true;
			}
			
		}
		#region 静态方法
		/// <summary>
		/// 二级联动菜单绑定大类
		/// </summary>
		/// <param id="drl"></param>
		public static void DropDownListBind(DropDownList drl)
		{
			// GetChilds(0,0) returns the classes under parent 0 with no row cap, filtered on the
			// hidden column. Items are appended to whatever the list already holds.
			GoodsSort gc= new GoodsSort();
			DataTable dt = gc.GetChilds(0,0);	
			if(dt != null)
			{	
				foreach(DataRow dr in dt.Rows)
				{
					ListItem li = new ListItem(dr["ClassName"].ToString(),dr["ClassID"].ToString());
					drl.Items.Add(li);
				}
				drl.DataBind();
			}
		}
		/// <summary>
		/// 获取数据类路径
		/// </summary>
		/// <param id="ClassID"></param>
		/// <returns></returns>
		public static string GetClassPath(int classID,bool isBlank)
		{
			// Builds an HTML breadcrumb: c starts as g's own link, and path collects ancestor
			// links from GetParentsClasses, each followed by " -> ". isBlank only decides whether
			// target is _blank or empty.
			string path="";
			string isb = "";
			if(isBlank)
			{
				isb = "_blank";
			}
			GoodsSort g = new GoodsSort(classID);
			string c=path+"<a href="+UrlLink.GetGoodClassLink(g.ID.ToString())+" target="+isb+" >"+HttpUtility.HtmlEncode(g.Name)+"</a>";
			DataView dv=g.Provider.GetParentsClasses(g);
			if(dv != null)
			{
				if(dv.Count >= 1)
				{
					if(dv.Count == 1)
					{								
                        path = path + "<a href=" + UrlLink.GetGoodClassLink(dv.Table.Rows[0]["ClassID"].ToString()) + " target=" + isb + " >" + HttpUtility.HtmlEncode(dv.Table.Rows[0]["ClassName"].ToString()) + "</a> -> ";
					}
					else
					{
						int j = 0;
						int k = 1;
						// With two or more rows, whichever of the first two rows has ParentStr "0"
						// is emitted first. For example, if row 0 has "0,3" and row 1 has "0",
						// then j=1 and k=0 put row 1 before row 0; rows from index 2 on follow in
						// table order.
						if(dv.Table.Rows[0]["ParentStr"].ToString() != "0")
						{
							j = 1;
							k = 0;
						}
                        path = path + "<a href=" + UrlLink.GetGoodClassLink(dv.Table.Rows[j]["ClassID"].ToString()) + " target=" + isb + " >" + HttpUtility.HtmlEncode(dv.Table.Rows[j]["ClassName"].ToString()) + "</a> -> ";
                        path = path + "<a href=" + UrlLink.GetGoodClassLink(dv.Table.Rows[k]["ClassID"].ToString()) + " target=" + isb + " >" + HttpUtility.HtmlEncode(dv.Table.Rows[k]["ClassName"].ToString()) + "</a> -> ";
					}
				}
				for (int i=2; i<dv.Count; i++)
				{
                    path = path + "<a href=" + UrlLink.GetGoodClassLink(dv.Table.Rows[i]["ClassID"].ToString()) + " target=" + isb + " >" + HttpUtility.HtmlEncode(dv.Table.Rows[i]["ClassName"].ToString()) + "</a> -> ";
				}
			}

			// A class with a parent gets path followed by its own link. A top-level class gets
			// path with its last three characters cut, which removes "-> " from the final
			// separator. It keeps just its own link only when path is empty.
			if(g.parentid!=0)
			{
				c=path+c;
			}
			else  
			{
				if(path!="")
				{
					c=path.Substring(0,path.Length-3);
				}

			}
            return c;
		}
		#endregion

        //得到序列化后的列表数组
        public void GetListClass(DropDownList dl, DataTable dtl, int currentID)
        {
            // Column 0 of each row serves as both the item value and the value compared with
            // currentID, so it must hold the class ID; the item text is the ClassStr that
            // ListClass leaves for that row.
            dl.ClearSelection();
            for (int i = 0; i < dtl.Rows.Count; i++)
            {
                this.ListClass(dtl, dtl.Rows[i], true);
                ListItem li = new ListItem(ClassStr, dtl.Rows[i][0].ToString());
                if (Convert.ToInt32(dtl.Rows[i][0]) == currentID)
                {
                    li.Selected = true;
                }
                dl.Items.Add(li);
            }
            dl.DataBind();
        }

        //递归取显示类的模式
        public void ListClass(DataTable dtl, DataRow dr, bool state)
        {
            // ListClass overwrites this instance's parentid, child, orders, classname and dataRow
            // as it walks, so an instance used for it no longer describes the class it was loaded
            // with.
            this.parentid = Convert.ToInt32(dr["parentid"]);
            this.child = Convert.ToInt32(dr["child"]);
            this.orders = Convert.ToInt32(dr["Orders"]);
            this.classname = Convert.ToString(dr["ClassName"]);
            // dataRow becomes the parent row for the next recursive step; when no row has that
            // ClassID, the previous dataRow stays.
            dataRows = dtl.Select("ClassID = " + this.parentid);
            if (dataRows.Length > 0)
            {
                dataRow = dataRows[0];
            }
            // Later siblings are rows under the same parent with higher Orders. Their presence
            // picks ├ over └ for the row itself, and │ over a full-width space for each ancestor
            // level.
            dataRows = dtl.Select("orders > " + this.orders + " and parentid = " + this.parentid);

            // For example, take A (id 1, parent 0) with children B (orders 1) and C (orders 2).
            // For B, C is a later sibling, so ClassStr becomes ├B; the upward call for A finds no
            // later top-level sibling and prepends a full-width space, then stops because A's
            // parent is 0. A itself yields └A and returns at once.
            if (this.parentid == 0 || this.child == 0)
            {
                if (state)
                {
                    if (state)
                    {
                        if (dataRows.Length > 0)
                        {
                            this.ClassStr = "├" + this.classname;
                        }
                        else
                        {
                            this.ClassStr = "└" + this.classname;
                        }
                    }
                    if (this.parentid == 0)
                        return;
                    ListClass(dtl, this.dataRow, false);
                    return;
                }
            }
            if (state)
            {
                if (dataRows.Length > 0)
                {
                    this.ClassStr = "├" + this.classname;
                }
                else
                {
                    this.ClassStr = "└" + this.classname;
                }
                ListClass(dtl, this.dataRow, false);
            }
            else
            {
                // On upward steps (state false) only the prefix grows, and the walk ends at a row
                // whose parent is 0.
                if (dataRows.Length > 0)
                {
                    this.ClassStr = "│" + this.ClassStr;
                }
                else
                {
                    this.ClassStr = "　" + this.ClassStr;
                }
                if (this.parentid == 0)
                    return;
                ListClass(dtl, this.dataRow, false);
            }
        }
        //删除数据类以及对应的商品信息
        public void DelClassGoods()
        {
            // Each of the five column names ClassID1 to ClassID5 is passed with this class's ID to
            // UpdateGoodsClassID, and then GoodsDelete is called with no arguments.
            string[] id = "ClassID1,ClassID2,ClassID3,ClassID4,ClassID5".Split(',');
            foreach (string st in id)
            {
                Provider.UpdateGoodsClassID(st, ID);
            }
            Provider.GoodsDelete();
        }

		/// <summary>
		/// 取商品类下的子类
		/// </summary>
		/// <returns></returns>
		public GoodsSort[] GetClasses()
		{
		   // GetClassesByTable returns the full class table, so this builds a GoodsSort for every
		   // class, not just the children of this one.
		   DataTable dt = GetClassesByTable();
		   GoodsSort[] opcls = new GoodsSort[dt.Rows.Count];
		   for (int i= 0; i<dt.Rows.Count;i++)
		   {
		   	 opcls[i] = new GoodsSort(dt.Rows[i]);
		   }
		   return opcls;
		}

		/// <summary>
		/// 对应商品类获取Javascript数组
		/// </summary>
		/// <returns>Javascript type array</returns>
		public string GetListForScript() 
		{
			//取所有类
			GoodsSort[] pc = this.GetClasses();
			
			StringBuilder builder=new StringBuilder();
			// Entry 0 is a fixed root with ID 0 and parent -1. Table class i becomes entry i+1 as
			// [ID, name, ParentID, RootID, Child], with the name escaped for a JavaScript string.
			builder.Append("<script>var cList = new Array()\n");
			builder.Append("cList[0] = [0,\"根\",-1,0,0]\n");

			for(int i=0;i<pc.Length;i++)
			{
				builder.Append("cList["+(i+1)+"] = ["+pc[i].ID+",\""+HttpUtility.JavaScriptStringEncode(pc[i].Name)+"\","+pc[i].ParentID+","+pc[i].RootID+","+pc[i].Child+"]\n");
			}			
			return builder.ToString() + "</script>";
		}

		/// <summary>
		/// 获取子类
		/// </summary>
		/// <param name="parentID">父类ID</param>
		/// <param name="top">取得个数</param>
		/// <returns>子类列表</returns>
		public DataTable GetChilds(int parentID,int top)
		{
			//取缓存
            string nameKey = "GetChilds" + parentID + " " + top;//自定义数据结构类Cache名
			object dataCache= FenbeNor.Components.Utility.Cache.GetCache(nameKey);
			if(dataCache == null) //缓存不存在，数据库中取
			{
				dataTable = this.GetChildClass(parentID ,top, false);
			}
			else //缓存存在，取缓存
			{
				dataTable = (DataTable)dataCache;
			}
			return dataTable;
		}
		/// <summary>
		/// 获取子类类数组
		/// </summary>
		/// <param name="parentID">父类ID</param>
		/// <param name="top">取得个数</param>
		/// <returns>子类列表</returns>
		public GoodsSort[] GetChildsGClass(int parentID,int top)
		{
			//取缓存
			dataTable = this.GetChilds(parentID,top);
			// GetChilds returns null when no child rows match or the class table is missing, and
			// that case maps to an empty array.
			if(dataTable == null)
			{
				return new GoodsSort[0];
			}

			//类数组
			GoodsSort[] opclasses = new GoodsSort[dataTable.Rows.Count];
			for(int i = 0; i<dataTable.Rows.Count; i++)	
			{
				opclasses[i] = new GoodsSort(dataTable.Rows[i]);
			}
			return opclasses;
		}
		
		#region 获取一个类下的所有子类
		/// <returns></returns>
		public DataTable GetAllChild()
		{
			// Uses this instance's ParentID and ID, so it needs a loaded class.
			return this.GetAllChild(this.ParentID,this.ID);
		}
		/// <summary>
		/// 获取一个类下的所有子类
		/// </summary>
		/// <param name="parentID">父类ID</param>
		/// <param name="currentID">当前类ID</param>
		/// <returns></returns>
		public DataTable GetAllChild(int parentID,int currentID)
		{
			return this.GetAllChild(false,parentID,currentID);
		}
		/// <summary>
		/// 获取一个类下的所有子类
		/// </summary>
		/// <param name="haveSelf">是否取出本身</param>
		/// <param name="parentID">父类ID</param>
		/// <param name="currentID">当前类ID</param>
		/// <returns></returns>
		public DataTable GetAllChild(bool haveSelf, int parentID, int currentID)
		{
			//取缓存
			DataTable dtClass=this.GetClassFromCache();
			//克隆表结构
			DataTable dtCls=this.dataTable.Clone();
			//判断是否操作成功
			string strParentID = parentID.ToString();
			string strClassID = currentID.ToString();
			int count=0;
			bool b=false;
			// Scans the cached table in its stored order. b turns on at the row matching both
			// parentID and currentID, and each later row is copied until the next row with the
			// same ParentID but another ClassID. This relies on descendants following their class
			// before its next sibling. dtCls was cloned from this.dataTable, which
			// GetClassFromCache just set, so the column-by-column copy lines up.
			for(int i=0;i<dtClass.Rows.Count;i++)
			{
				if(!b)
				{
					if(dtClass.Rows[i]["ParentID"].ToString() == strParentID && dtClass.Rows[i]["ClassID"].ToString() == strClassID)
						b=true;
				}
				if(b)
				{
					if(dtClass.Rows[i]["ParentID"].ToString() == strParentID && dtClass.Rows[i]["ClassID"].ToString() != strClassID)
						break;
					DataRow dr=dtCls.NewRow();
					//填装数据
					for(int j=0;j<dr.ItemArray.Length;j++)
					{
						dr[j]=dtClass.Rows[i][j];
					}
					//添加记录
					bool ba=true;
					// count is 0 only for the starting row, so haveSelf false drops the class
					// itself. For example, with rows A (id 1, parent 0), B (parent 1), C (parent
					// 2) and D (parent 0), GetAllChild(false, 0, 1) starts at A, skips it, copies
					// B and C, and stops at D.
					if(haveSelf==false && count==0)
					{
						ba=false;
					}
					if(ba)
						dtCls.Rows.Add(dr);
					count ++;
				}						
			}
			// If no row matches, the result is an empty table with the cached columns.
			return dtCls;
		}

		#endregion

		/// <summary>
		/// 获取每个类下的子类标识数组,子类会根据sql语句或cache中的，特定样式数据结构而产生不同。个数自动判定
		/// </summary>
		/// <returns></returns>
		public int[] GetAllChildIDs(bool haveSelf)
		{
			// IDs come out in GetAllChild's scan order, with this class first when haveSelf is
			// true.
			DataTable dt = this.GetAllChild(haveSelf,this.ParentID,this.ID);

			int[] childs = new int[dt.Rows.Count];
			for (int i=0;i<dt.Rows.Count;i++)
			{
				childs[i] = Convert.ToInt32(dt.Rows[i]["ClassID"]);
			}
			return childs;
		}

		/// <summary>
		/// 根据标识ID获取类
		/// </summary>
		/// <param name="ids">标识数组</param>
		/// <returns>类集合</returns>
		public DataTable GetGoodsClassByIDs(int[] ids)
		{
			if(isCache)
			{
				dataTable = GetClassFromCache();
				string[] intIDs=new string[ids.Length];
				// The IDs are joined into an in-list, so {3, 7} gives the filter ClassID in (3,7).
				for(int i=0;i<ids.Length;i++)
				{
					intIDs[i] = ids[i].ToString();
				}
				// If no ids match, an empty table with the same columns is returned.
				dataRows = dataTable.Select("ClassID in (" + string.Join(",", intIDs) + ")");
				if(dataRows.Length > 0)
				{
					dataTable = Sit.GetConvertDataRowToDataTable(dataRows);
				}
				else
				{
					dataTable = dataTable.Clone();
				}
			}
			else
			{
				dataTable = Provider.GetGoodsClassByIDs(ids);
			}
			return dataTable;
		}

		/// <summary>
		/// 获取类信息表
		/// </summary>
		/// <returns></returns>
		public DataTable GetClassesByTable()
		{
			// In the cache branch the result is null when the provider returned no table on a
			// cache miss.
			if(isCache)
			{
				dataTable=GetClassFromCache();
			}
			else
			{
				dataTable=this.Provider.GetGoodsClass();
			}
			return dataTable;
		}

		/// <summary>
		/// 交换类
		/// </summary>
		/// <param name="id">类ID</param>
		/// <param name="parentID">父类ID</param>
		/// <param name="orderNumber">序号</param>
		/// <param name="taxis">交换类型-1为上移动,1为下移动</param>
		public void SwitchGoodsClass(int id, int parentID, int orderNumber, int taxis)
		{
			// The cache entry is removed first, so the next GetClassFromCache reloads the table
			// from Provider.
			MoveCache();
			this.Provider.SwitchGoodsClass(id, parentID, orderNumber, taxis);
		}


        
        #region GetChildClass 取子类
        /// <summary>
        /// 取子类
        /// </summary>
        /// <param name="parentID">父类ID</param>
        /// <param name="count">取记录个数</param>
        /// <param name="isShowHiddened">是否取隐藏类</param>
        /// <returns></returns>
        public DataTable GetChildClass(int parentID, int count, bool isShowHiddened)
        {
            if (isCache)//从Cache中提取
            {
                dataTable = GetClassFromCache();
                if (dataTable != null)
                {
                    string rowFilter;
                    // With isShowHiddened false, only rows whose hidden column is true are kept;
                    // with true, every row under the parent is kept.
                    if (isShowHiddened)
                    {
                        rowFilter = " ParentID = " + parentID;
                    }
                    else
                    {
                        rowFilter = " ParentID = " + parentID + " and hidden = true";
                    }

                    dataRows = dataTable.Select(rowFilter);
                    // A count above 0 caps the rows passed to Sit.GetConvertDataRowToDataTable,
                    // and 0 or less takes them all. No matching rows, or no cached table, yield
                    // null rather than an empty table.
                    if (dataRows.Length > 0)
                    {
                        if (count > 0)
                        {
                            dataTable = Sit.GetConvertDataRowToDataTable(dataRows, count);
                        }
                        else
                        {
                            dataTable = Sit.GetConvertDataRowToDataTable(dataRows);
                        }
                    }
                    else
                    {
                        dataTable = null;
                    }
                }
                else
                {
                    dataTable = null;
                }
            }
            else//从数据库中读取
            {
                dataTable = this.Provider.GetChildClass(parentID,count, isShowHiddened);
            }
            return dataTable;
        }

        /// <summary>
        /// 取子类
        /// </summary>
        /// <param name="parentID">父类ID</param>
        /// <param name="count">取记录个数</param>
        /// <returns></returns>
        public DataTable GetChildClass(int parentID, int count)
        {
            // This overload passes true, so it applies no filter on the hidden column.
            return GetChildClass(parentID, count, true);
        }
        #endregion

	    #region GetChildGoods 取子类商品
	    /// <summary>
	    /// 取子类商品
	    /// </summary>
	    /// <param name="parentID">父类ID</param>
	    /// <param name="pageSize">记录数</param>
	    /// <param name="currentPage">第几页</param>
	    /// <returns></returns>
		public FenbeNor.Components.Utility.PageDataSource GetChildGoods(int parentID,int pageSize,int currentPage)
		{
			FenbeNor.Components.Utility.PageDataSource pg = new FenbeNor.Components.Utility.PageDataSource();
			dataTable = GetClassFromCache();
			string sql="";
			string strclass="";
			if(dataTable != null)
			{
				if(parentID>0)//显示子类商品
				{	
					// Wrapping ParentStr in commas makes LIKE match only whole IDs. For parentID
					// 5, ParentStr "0,5,12" becomes ",0,5,12," and matches, while "0,15" does not.
					rowFilter = " ',' + ParentStr + ',' like '%," + parentID + ",%' ";				
					dataRows = dataTable.Select(rowFilter);
					for(int i=0;i<dataRows.Length;i++)
					{
						strclass = strclass + Convert.ToInt32(dataRows[i]["ClassID"]) + ",";
					}
					// parentID is appended last, so the list also covers the class itself, as in
					// "12,13,5".
					strclass = strclass + parentID.ToString();
					if(strclass!="")
					{
						for (int i=1;i<=5;i++)
						{
							// Builds one in-test for each column ClassID1 to ClassID5, joined by
							// or; the Substring drops the trailing "or ".
							sql = sql + " ClassID" + i + " in (" + strclass + ") or ";
						}
						sql = sql.Substring(0,sql.Length-3);
					}
					pg = Provider.GetChildGoods(sql, pageSize, currentPage);
				}
				else//显示所有的商品
				{
					// A parentID of 0 or less passes null, and a missing class table returns the
					// empty PageDataSource created above without calling Provider.
					pg = Provider.GetChildGoods(null, pageSize, currentPage);
				}
			}
			return pg;
		}
		/// <summary>
		/// 取子类商品
		/// </summary>
		/// <param name="parentID">父类ID</param>
		/// <param name="topNum">记录数</param>
		/// <returns></returns>
		public DataTable GetChildGoods(int parentID,int topNum)
		{
			// topNum becomes the page size, and only page 1 is read.
			FenbeNor.Components.Utility.PageDataSource pg = this.GetChildGoods(parentID,topNum,1);
			return pg.DataSource;
		}
		#endregion

		//从Cache中取出商品类信息
		private DataTable GetClassFromCache()
		{
			// The table is cached under dataClass only when the provider returns one. The loaded
			// or cached table is also left in this.dataTable, which GetAllChild clones.
			dataCache=FenbeNor.Components.Utility.Cache.GetCache(this.dataClass);
			if(dataCache==null)//取数据类
			{
				dataTable=Provider.GetGoodsClass();
				if(dataTable!=null)
				{
						FenbeNor.Components.Utility.Cache.AddCache(dataClass, dataTable);
				}		

			}
			else
			{
				dataTable=(DataTable)dataCache;
			}
			return dataTable;
		}


		//清除缓存
		public void MoveCache()
		{
			// Does nothing when isCache is false.
			if (isCache)
				FenbeNor.Components.Utility.Cache.RemoveCache(dataClass);
		}

		/// <summary>
		/// 类缓存检查
		/// </summary>
		private void CheckCache()
		{
			// isCache is set unconditionally, so every instance that runs this reads through the
			// cache.
			isCache=true;
		}
        /// <summary>
        /// 取得所有类，并绑定为Javascript数组
        /// </summary>
        /// <returns></returns>
        public static string GetClassesForScript()
        {
            // A throwaway DropDownList collects the tree-prefixed names from GetListClass. Commas
            // are removed from each text so the emitted string splits on commas into name,ID
            // pairs; for example, ├A with value 1 adds "├A,1,". The script then calls
            // initgcList().
            DropDownList dl = new DropDownList();
            GoodsSort gs = new GoodsSort();
            gs.GetListClass(dl, gs.GetClassesByTable(), 0);
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language=javascript>var gcList = \"");
            for (int i = 0; i < dl.Items.Count; i++)
            {
                builder.Append(HttpUtility.JavaScriptStringEncode(dl.Items[i].Text.Replace(",", "")) + "," + dl.Items[i].Value + ",");
            }
            builder.Append("\";initgcList()</script>");
            return builder.ToString();
        }

        #region 增、改、删 数据类 bool Insert() bool Update() void Delete()
        /// <summary>
        /// 增加数据类
        /// </summary>
        /// <returns></returns>
        public bool Insert()
        {
            // Clears the cache entry after the write, and returns true unless the provider call
            // throws.
            this.Provider.GoodsClassInsert(this);	//增加数据库数据
            this.MoveCache();
            return true;
        }

        /// <summary>
        /// 修改数据类
        /// </summary>
        /// <returns></returns>
        public bool Update(GoodsSort parent)
        {
            // parent goes to the provider together with this class, and the cache entry is cleared
            // afterwards.
            this.Provider.GoodsClassUpdate(parent, this);	//修改数据库数据
            this.MoveCache();
            return true;
        }
        //删除数据类
        public void Delete()
        {
            this.Provider.GoodsClassDelete(this);
            this.MoveCache();
        }
        #endregion
        #region 属性
        /// <summary>
        /// 类标识
        /// </summary>
        public int ID
        {
            set { this.classID = value; }
            get { return this.classID; }
        }
        /// <summary>
        /// 类名称
        /// </summary>
        public string Name
        {
            set { this.classname = value; }
            get { return this.classname; }
        }
        /// <summary>
        /// 上级ID
        /// </summary>
        public int ParentID
        {
            set { this.parentid = value; }
            get { return this.parentid; }
        }
        /// <summary>
        /// 顶级类别
        /// </summary>
        public int RootID
        {
            set { this.rootid = value; }
            get { return this.rootid; }
        }
        /// <summary>
        /// 所有父类集合
        /// </summary>
        public string ParentStr
        {
            set { this.parentstr = value; }
            get { return this.parentstr; }
        }
        /// <summary>
        /// 子类个数
        /// </summary>
        public int Child
        {
            set { this.child = value; }
            get { return this.child; }
        }
        /// <summary>
        /// 类深度
        /// </summary>
        public int Depth
        {
            set { this.depth = value; }
            get { return this.depth; }
        }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool Show
        {
            set { this.show = value; }
            get { return this.show; }
        }
        /// <summary>
        /// 序号(排序)
        /// </summary>
        public int Orders
        {
            set { this.orders = value; }
            get { return this.orders; }
        }
        /// <summary>
        /// 新闻关联ID
        /// </summary>
        public int ArticleClassID
        {
            set { this.articleClassID = value; }
            get { return this.articleClassID; }
        }
        public string TemplateClass
        {
            set { templateClass = value; }
            get
            {
                // An empty template name is replaced with SortList.ascx and stored, so later reads
                // return it too; setting the name to empty brings the default back on the next
                // read.
                if (templateClass == "")
                {
                    templateClass = "SortList.ascx";
                }
                return templateClass;
            }
        }
        /// <summary>
        /// 专业搜索ID
        /// </summary>
        public int SPID
        {
            set { this.spID = value; }
            get { return this.spID; }
        }
        #endregion
    }

}
