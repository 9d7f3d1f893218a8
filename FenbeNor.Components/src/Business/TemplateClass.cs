/*
 * Represents one skin template and its storage through the inherited Provider, and keeps a
 * process-wide list of the templates marked for display. ShowedSkins loads that list from
 * GetShowTemplate on first access and keeps it until something assigns the property.
 * GetClientSkinName checks a requested skin name against the list and falls back to
 * Config.Current.CurrentTemplate. Instances are filled through InitData, from a row fetched by ID
 * or name or from a supplied DataRow.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// TemplateClass 的摘要说明。
	/// </summary>
	public class TemplateClass : DbBaseClass
	{
		/// <summary>
		/// Static cache shared by every caller; null means it has not been loaded yet.
		/// </summary>
		private static TemplateClass[] showedSkinTemplates;
        /// <summary>
		/// 模板ID
		/// </summary>
		public int ID
		{
			get{return this.templateID;}
			set{this.templateID = value;}
		}
        /// <summary>
        /// 加入时间
        /// </summary>
        public System.DateTime JoinDate
		{
			get{return this.joinDate;}
			set{this.joinDate = value;}
        }
        /// <summary>
		/// 模板名称
		/// </summary>
		public string Name
		{
			get{return this.templateName;}
			set{this.templateName = value;}
		}
		/// <summary>
		/// 是否显示
		/// </summary>
		public int State
		{
			get{return this.templateState;}
			set{this.templateState = value;}
		}
		/// <summary>
		/// 模板路径
		/// </summary>
		public string Path
		{
			get{return this.templatePath;}
			set{this.templatePath = value;}
		}
		/// <summary>
		/// 模板别名
		/// </summary>
		public string Alias
		{
			get{return this.templateAlias;}
			set{this.templateAlias = value;}
		}
		/// <summary>
		/// 模板语言
		/// </summary>
		public string Language
		{
			get{return this.templateLanguage;}
			set{this.templateLanguage = value;}
		}
		/// <summary>
		/// 作者姓名
		/// </summary>
		public string Author
		{
			get{return this.templateAuthor;}
			set{this.templateAuthor = value;}
        }
        /// <summary>
        /// 排序
        /// </summary>
        public int Order
        {
            get { return this.templateOrder; }
            set { this.templateOrder = value; }
        }
        /// <summary>
        /// 获取可用皮肤列表
        /// </summary>
		public static TemplateClass[] ShowedSkins
		{
			get
			{
				// Loaded only once, so later changes to template rows are not seen until the
				// property is set, e.g. to null, which triggers a reload on the next read.
				if(showedSkinTemplates == null)
				{
                    DataTable dt = new TemplateClass().GetShowTemplate();
                    // A null result is cached as an empty array, so the query is not retried on
                    // later reads.
                    if (dt != null)
                    {
                        showedSkinTemplates = new TemplateClass[dt.Rows.Count];
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            showedSkinTemplates[i] = new TemplateClass(dt.Rows[i]);
                        }
                    }
                    else
                    {
                        showedSkinTemplates = new TemplateClass[0];
                    }
				}
				return showedSkinTemplates;
			}
			// Assigning null clears the cache for all callers; assigning an array replaces it for
			// all callers.
			set{showedSkinTemplates=value;}
        }
        
		int templateID = 0;
		string templateName = string.Empty;
		/// <summary>
		/// New templates start with state 2 until a value is assigned or loaded.
		/// </summary>
		int templateState = 2;
		string templatePath = string.Empty;
		string templateAlias = string.Empty;
        int templateOrder = 0;
        DateTime joinDate = System.DateTime.Now;
        string templateLanguage = string.Empty;
		string templateAuthor = string.Empty;

		public TemplateClass()
		{

		}
		/// <summary>
		/// 实例化模板
		/// </summary>
		/// <param name="_id">模板ID</param>
		public TemplateClass(int _id)
        {
            // A missing template gives a null row, which InitData turns into haveError = true.
            DataRow dr = this.GetTemplateClass(_id);
			this.InitData(dr);
		}
		/// <summary>
		/// 实例化模板
		/// </summary>
		/// <param name="_name">模板名</param>
		public TemplateClass(string _name)
		{
            DataRow dr = this.GetTemplateClass(_name);
            // Unlike the ID constructor, a name with no match skips InitData, so haveError is not
            // set and all fields keep their defaults.
            if (dr != null)
            {
                this.InitData(dr);
            }
		}
		/// <summary>
		/// 实例化模板
		/// </summary>
        /// <param name="_dr">模板DataRow(包括所有列)</param>
		public TemplateClass(System.Data.DataRow _dr)
		{
			this.InitData(_dr);
		}
		private void InitData(DataRow dr)
		{
			if(dr != null)
			{
				// All nine columns must exist, and a DBNull in a numeric or date column makes
				// Convert throw.
				this.templateID = Convert.ToInt32(dr["templateID"]);
				this.templateState = Convert.ToInt32(dr["templateState"]);
				this.templateOrder = Convert.ToInt32(dr["templateOrder"]);
				this.joinDate = Convert.ToDateTime(dr["JoinDate"]);
				this.templateName = dr["templateName"].ToString();
				this.templatePath = dr["templatePath"].ToString();
				this.templateAlias = dr["templateAlias"].ToString();
				this.templateLanguage = dr["templateLanguage"].ToString();
				this.templateAuthor = dr["templateAuthor"].ToString();
			}
			else
			{
				this.haveError = true;
			}
		}
        /// <summary>
        /// 取得一种模板信息
        /// </summary>
        /// <param name="_templateid"></param>
        /// <returns></returns>
        public DataRow GetTemplateClass(int _templateid)
        {
            return this.Provider.GetTemplateClassByID(_templateid);
        }
        /// <summary>
        /// 取得一种模板信息
        /// </summary>
        /// <param name="_templatename"></param>
        /// <returns></returns>
        public System.Data.DataRow GetTemplateClass(string _templatename)
        {
            return this.Provider.GetTemplateClassByName(_templatename);
        }
		/// <summary>
		/// 取得所有模板列表
		/// </summary>
		/// <returns></returns>
		public DataTable GetAllTemplate()
		{
			return this.Provider.GetAllTemplateClass();
		}

		/// <summary>
		/// 获得可显示的模板列表
		/// </summary>
		/// <returns></returns>
		public DataTable GetShowTemplate()
		{
			return this.Provider.GetTemplateClassByUse();
		}
        /// <summary>
		/// 更新模板
		/// </summary>
		public void Update()
		{
			// Update, Insert and Delete discard any provider result, so callers get no success
			// flag from them.
			this.Provider.TemplateClassUpdate(this);
		}
        /// <summary>
		/// 插入模板
		/// </summary>
		public void Insert()
		{
			this.Provider.TemplateClassInsert(this);
		}
        /// <summary>
		/// 删除模板
		/// </summary>
		public void Delete()
		{
			this.Provider.TemplateClassDelete(this.ID);
		}
		/// <summary>
		/// 交换模板的可用状态
		/// </summary>
		/// <param name="_state">要替换的状态类型</param>
		public void SwitchSendMethod(string _state)
		{
			this.Provider.SwitchTemplateClass(this,_state);
		}
		/// <summary>
		/// 获得界面名称
		/// </summary>
		/// <param name="clientSkinName"></param>
		/// <returns>界面名称</returns>
		public static string GetClientSkinName( string clientSkinName )
		{
			bool findit = false;
			if( clientSkinName != null )
			{
				foreach( TemplateClass m_templateClass in ShowedSkins )
				{
					// Matches without regard to case, e.g. a request for "blue" matches a template
					// named "Blue", and the caller's spelling "blue" is what gets returned.
					if( string.Compare( m_templateClass.Name , clientSkinName , true ) == 0 )
					{
						findit = true;
						break;
					}
				}
			}
			// A null or unknown name falls back to the configured current template, which is
			// returned without being checked against ShowedSkins.
			if( clientSkinName == null || ! findit )
			{
				clientSkinName = Config.Current.CurrentTemplate;
            }
			return clientSkinName;
		}
	}
}
