/*
 * Base page that keeps a sort field and direction across postbacks. On the first load, InitSort
 * reads sort=field_direction from the query string and checks both parts. On postbacks it restores
 * or toggles them through ViewState. SortString joins them into an expression such as "Name desc",
 * and GetSortHashtable lets derived pages map short field names to database names.
 */
using System;
using System.Collections;
using System.Timers;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.WebBase
{
	/// <summary>
	/// Summary description for CalveLiaPage.
	/// </summary>
	public class CalveLiaPage : PageBase
	{ 
		protected string desc = "";
		protected string sortString = null;		 
		
		public string SortString
		{
			get
			{
				// Returns null when no field is set, so callers can skip ordering; otherwise it
				// returns something like "Price asc".
				if( sortString != null && sortString != "")return sortString +" "+ desc;
                
				return null;
			}
		}

		/// <summary>
		/// 从querystring 中取得"sort"排序
		/// sort=fieldname_desc|asc
		/// </summary>
		/// <param name="commandIsSort">true action </param>
		protected void InitSort(bool commandIsSort)
		{
			if(!Page.IsPostBack)
			{
				// This local hides the field, so the field is set only after both parts pass
				// validation.
				string sortString = Request.QueryString["sort"];
				if(sortString != null)
				{
					string[] ss = sortString.Split('_');
					// For example, sort=Price_desc gives Price and desc and is accepted, while
					// Price_up or A_B_desc is ignored and no sort is stored.
					if(ss.Length == 2 && IsSortField(ss[0]) && IsSortDirection(ss[1]))
					{
						ViewState["desc"]   = ss[1];
						ViewState["sort"] = ss[0];
						this.sortString = ss[0];
						this.desc      = ss[1];
						return;
					} 
				} 
			}
			else
			{
				// On a sort command the direction flips: no stored value becomes desc, desc
				// becomes asc, and asc becomes desc.
				if(commandIsSort)
				{
					if(ViewState["desc"] == null )
					{
						ViewState["desc"] = "desc";
					}
					else
					{
						if(ViewState["desc"].ToString() == "desc")
						{
							desc = "asc";
						}
						else
						{
							desc = "desc";
						}
						ViewState["desc"] = desc; 
					}
				}
				if(ViewState["desc"] != null)
				{
					desc  = ViewState["desc"].ToString();
				}
			
				// A field already set before the call overwrites the stored one; otherwise the
				// stored field is restored into sortString.
				if(ViewState["sort"] == null )
				{
					if(sortString!= null)
					{
						ViewState["sort"] = sortString;
					}
				}
				else
				{
					if(sortString!= null)
					{
						ViewState["sort"] = sortString;
					}
					sortString = ViewState["sort"].ToString();
				} 
			} 
			 
		}

		private static bool IsSortField(string name)
		{
			// Accepts only letters, digits and dots, such as "g.Price"; an empty name or any other
			// character fails.
			if(name == null || name.Length == 0) return false;
			foreach(char c in name)
			{
				if(!char.IsLetterOrDigit(c) && c != '.') return false;
			}
			return true;
		}

		private static bool IsSortDirection(string direction)
		{
			// The comparison ignores case, so "DESC" passes too.
			return String.Compare(direction, "asc", true) == 0 || String.Compare(direction, "desc", true) == 0;
		}

		/// <summary>
		/// 通过字段名缩写 返回DB字段名
		/// </summary>
		protected virtual Hashtable GetSortHashtable()
		{
			return new Hashtable();
		}

		/// <summary>
		/// 通过字段缩写名 取得字段名
		/// </summary>
		protected string GetStringFromHashTable( string key )
		{
			// Returns null when the key is missing; the base table is empty, so without an
			// override every key gives null.
			Hashtable hash = GetSortHashtable();
			string s = null; 
			if( hash[key] != null )s = hash[key].ToString();
			return s;
		}
		protected override void OnInit(EventArgs e)
		{
			// The version check runs before base.OnInit, so PageBase's timer setup comes after it.
			Sit.CheckVersionOfDataBase();
			base.OnInit (e);
		}
	}

	
}
