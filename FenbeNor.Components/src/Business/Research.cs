/*
 * Models a survey (Research) and its options (ResearchItem), each loaded from one provider row and
 * saved through provider insert, update and delete calls. A Research builds its option arrays
 * lazily: the first read of Items or ShowedItems fetches the option IDs and then loads each option
 * with its own query, and the array is kept for later reads. Research.Current fetches the current
 * survey anew on every access. A ResearchItem reaches its survey through Parent, which builds a
 * new Research each time, and IsCheckRepeat scans every stored option for a clashing order number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;
using FenbeNor.Components.DBProvider;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 调查属性类
	/// </summary>
	public class Research:DbBaseClass
	{
        private int id=0;
        private string name=string.Empty;
        private string content=string.Empty;
        private int type=0;
        //是否是当前调查
        private bool isShow=false;
        //浏览次数
        private int browseCount=0;
        //添加日期
        private DateTime joinDate=DateTime.Now;
        /// <summary>
        /// Both arrays stay null until their getter first runs; assigning null through the setter
        /// makes the next read reload from the provider.
        /// </summary>
        private ResearchItem[]  items;
        private ResearchItem[]  showedItems;

        #region 属性
        public int ID
        {
            set{id=value;}
            get{return id;}
        }

        public string Name
        {
            set{name=Sit.GetFilterSql(value);}
            get{return name;}
        }

        public string Content
        {
            set{content=Sit.GetFilterSql(value);}
            get{return content;}
        }

        public int Type
        {
            set{type=value;}
            get{return type;}
        }

        public bool IsShow
        {
            set{isShow=value;}
            get{return isShow;}
        }

        public int BrowseCount
        {
            set{browseCount=value;}
            get{return browseCount;}
        }

        /// <summary>
        /// 加入日期
        /// </summary>
        public DateTime JoinDate
        {
            set{joinDate=value;}
            get{return joinDate;}
        }

        /// <summary>
        /// 对应的调查信息ResearchItem类
        /// </summary>
        public ResearchItem[] ShowedItems   //ResearchItems 一个数组
        {
            get 
            {
                // Loads only once for a non-zero ID; with ID 0, or after a query with no rows, an
                // empty array is kept, so later reads do not query again.
                if(this.ID!=0 && this.showedItems==null)
		{
                    DataTable dt=this.GetResearchItemByIsShow();
                    if(dt!=null && dt.Rows.Count>0)
		{
			this.showedItems=new ResearchItem[dt.Rows.Count];
			for(int i=0;i<dt.Rows.Count;i++)
			{
                            // Each option is loaded by its ID with a separate provider query, so n
                            // shown options cost n + 1 queries.
                            this.showedItems[i]=new ResearchItem(Convert.ToInt32(dt.Rows[i]["ID"]));
			}
		}
		else
                    this.showedItems=new ResearchItem[0];
		}
		else if(this.showedItems==null)
			this.showedItems=new ResearchItem[0];
		return this.showedItems;
            }
            set{showedItems=value;}
        }

        /// <summary>
        /// 对应的所有调查信息ResearchItem类
        /// </summary>
        public ResearchItem[] Items
        {
            get 
            {
		// Same lazy loading as ShowedItems, but it uses every option of this survey rather than
		// the shown ones.
		if(this.ID!=0 && this.items==null)
		{
		    DataTable dt=Provider.GetResearchItemByResearchID(ID);
		    if(dt!=null && dt.Rows.Count>0)
		    {
                        this.items=new ResearchItem[dt.Rows.Count];
                        for(int i=0;i<dt.Rows.Count;i++)
			{
                            items[i]=new ResearchItem(Convert.ToInt32(dt.Rows[i]["ID"]));
			}
		    }
		    else
                        this.items=new ResearchItem[0];
		}
		else if(this.items==null)
                    this.items=new ResearchItem[0];
		return this.items;
            }
            set{items=value;}
        }
        #endregion

        public Research()
        {
        }

        /// <summary>
        /// When no row is found, InitData is not called, so haveError stays unset and the fields
        /// keep their defaults.
        /// </summary>
        public Research(int _id)
        {
            DataRow dr=Provider.GetResearch(_id);
            if(dr!=null)
                this.InitData(dr);
        }
        public Research(DataRow dr)
        {
            // A null row sets haveError here, unlike the ID constructor.
            this.InitData(dr);
        }
        private void InitData(DataRow dr)
        {
  		//把数据库中的数据赋值给属性
            if(dr!=null)
            {
                this.id=Convert.ToInt32(dr["ID"]);
                this.name=dr["Name"].ToString();
                this.content=dr["Content"].ToString();
                this.Type=Convert.ToInt32(dr["Type"]);
                this.isShow=Convert.ToBoolean(dr["IsShow"]);
                this.browseCount=Convert.ToInt32(dr["BrowseCount"]);
                this.joinDate=Convert.ToDateTime(dr["JoinDate"]);
            }
            else
                base.haveError=true;

        }
		#region 对应页面的各种功能(增删改查)
        public DataTable GetAllResearch()
        {
            return Provider.GetResearch();
        }

        /// <summary>
        /// 获得参与调查数
        /// </summary>
        /// <returns></returns>
        public int GetResearchItemCount()
        {
            return Provider.GetResearchItemCount(ID);
        }

        /// <summary>
        /// 通过指定的调查列表更新浏览数加1
        /// </summary>
        /// <param name="ids">调查的ID列表</param>
        /// <returns>更新是否成功</returns>
        public bool ResearchUpdateForInc(string ids)
        {
            // The ID list string is passed to the provider as given.
            return Provider.ResearchUpdateForInc(ids);
        }
        /// <summary>
        /// 当前调查浏览数加1
        /// </summary>
        /// <returns></returns>
        public bool ResearchUpdateForIncBySelf()
        {
            return Provider.ResearchUpdateForIncBySelf(ID);
        }
        /// <summary>
        /// 获取调查项目数据
        /// </summary>
        /// <returns>获取的数据</returns>
        public DataTable GetItemsDataTable()
        {
            // Uses this survey's ID; it runs the same query as the Items getter but returns the
            // raw table.
            return this.GetItemsDataTable(ID);
        }
        /// <summary>
        /// 获取调查问题数据
        /// </summary>
        /// <returns>获取的数据</returns>
        public DataTable GetItemsDataTable(int _id)
        {
            return Provider.GetResearchItemByResearchID(_id);
        }

        public DataTable GetAllItemsDataTable()
        {
            return Provider.GetAllResearchItem();
        }

        public DataTable GetResearchItemByIsShow()
        {
            return Provider.GetResearchItemByIsShow(ID);
        }
        public bool Insert()
		{
			return Provider.ResearchInsert(this);
		}
		
		public bool Update()
		{
			return Provider.ResearchUpdate(this);
		}
        public bool UpdateForIsShow()
        {
            return Provider.ResearchUpdateForIsShow(this);
        }
		public bool Delete()
		{
			return Provider.ResearchDelete(ID);
		}
		#endregion

        public Research GetCurrent()
        {
            // The provider row goes straight to the DataRow constructor, so no current survey
            // gives an instance with haveError set.
            return new Research(Provider.GetCurrentResearch());
        }

        public static Research Current
        {
            // Builds a throwaway Research only to call GetCurrent, so every read queries the
            // database.
            get
            {
                Research res=new Research();
                return res.GetCurrent();
            }
        }
	}

    public class ResearchItem:DbBaseClass
    {
        private int id=0;
        private int researchid=0;
        private int order=0;
        private string content=string.Empty;
        private bool isSelect=false;
        private bool isShow=false;
        private int chooseCount = 0;
        /// <summary>
        /// Overwritten on every Parent read and not used as a cache.
        /// </summary>
        private Research parent;

        #region 属性
        private void InitData(DataRow dr)
        {
            //把数据库中的数据赋值给属性
            if(dr!=null)
            {
                this.id=Convert.ToInt32(dr["ID"]);
                this.researchid=Convert.ToInt32(dr["ResearchID"]);
                this.order=Convert.ToInt32(dr["Order"]);
                this.content=dr["Content"].ToString();
                this.isShow=Convert.ToBoolean(dr["IsShow"]);
                // Reads the IsSelected column into isSelect.
                this.isSelect=Convert.ToBoolean(dr["IsSelected"]);
                this.chooseCount=Convert.ToInt32(dr["ChooseCount"]);
            }
            else
                base.haveError=true;

        }
        public int ID
        {
            get{return id;}
            set{id=value;}
        }

        /// <summary>
        /// 调查ID
        /// </summary>
        public int ResearchID
        {
            set{researchid=value;}
            get{return researchid;}
        }

        /// <summary>
        /// 调查信息的序号
        /// </summary>
        public int Order
        {
            set{order=value;}
            get{return order;}
        }

        /// <summary>
        /// 是否是当前选项
        /// </summary>
        public bool IsSelect
        {
            set{isSelect=value;}
            get{return isSelect;}
        }

        /// <summary>
        /// 是否是调查信息的显示项
        /// </summary>
        public bool IsShow
        {
            set{isShow=value;}
            get{return isShow;}
        }

        /// <summary>
        /// 调查的信息详细介绍
        /// </summary>
        public string Content
        {
            set{content=Sit.GetFilterSql(value);}
            get{return content;}
        }

        /// <summary>
        /// 调查项所属的父调查
        /// </summary>
        public Research Parent
        {
            get
            {
                // Loads the survey by researchid on each access; with researchid 0, an empty
                // Research is returned instead.
                if(researchid!=0)
                    parent=new Research(researchid);
                else
                    parent=new Research();
                return parent;
            }
        }

        /// <summary>
        /// 调查项的选择者数
        /// </summary>
        public int ChooseCount
        {
            set{chooseCount=value;}
            get{return chooseCount;}
        }
        #endregion

        public ResearchItem()
        {
        }

        public ResearchItem(int _id)
        {
            // As with Research, a missing row leaves the defaults and does not set haveError.
            DataRow dr=Provider.GetResearchItem(_id);
            if(dr!=null)
                this.InitData(dr);
        }
        public ResearchItem(DataRow dr)
        {
            this.InitData(dr);
        }
        /// <summary>
        /// 判断插入的数据库是否重复！返回
        /// </summary>
        /// <returns></returns>
        public bool IsCheckRepeat()
        {
            // Scans all stored options and returns true when any row has the same Order and
            // ResearchID; the row's ID is not compared.
            bool tempBool=false;
            DataTable dt=Provider.GetResearchItem();
            if(dt!=null)
            { 
                for(int i=0;i<dt.Rows.Count;i++)
                {
                    DataRow dr=dt.Rows[i];
                    // Values are compared as strings: Order 2 in survey 7 matches a stored row
                    // with Order "2" and ResearchID "7".
                    if(dr["Order"].ToString()==this.Order.ToString())
                    {
                        if(dr["ResearchID"].ToString()==this.ResearchID.ToString())
                        {
                            tempBool=true;
                        }
                    }
                }
            }
            return tempBool;
        }
		#region 对应页面的各种功能(增删改查)

        /// <summary>
		/// 插入数据
		/// </summary>
		public bool Insert()
		{
            return Provider.ResearchItemInsert(this);
		}
		
		/// <summary>
		/// 修改数据
		/// </summary>
		public bool Update()
		{
            return Provider.ResearchItemUpdate(this);

		}
		/// <summary>
		/// 删除数据
		/// </summary>
		public bool Delete()
		{
            return Provider.ResearchItemDelete(ID);
		}

        /// <summary>
        /// 换位
        /// </summary>
        public bool SwitchResearchItem(ResearchItem ri,string state)
        {
            // The option and the state string go to the provider unchanged; this instance's own
            // fields are not used.
            return Provider.SwitchResearchItem(ri,state);
        }
		#endregion
    }
}
