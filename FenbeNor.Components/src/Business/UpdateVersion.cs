/*
 * Wraps one version-update row, copying UpdateShow, isBate, joinDate and versionNumber only when
 * the row's table has those columns. Absent columns leave an empty string, 0 or DateTime.MinValue.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.Business {
	public class UpdateVersion {

		private int isBate=0;
		private DateTime joinDate;
		private string updateShow=String.Empty;
		private string versionNumber=String.Empty;

		/// <summary>
		/// DataTable column lookups by name fall back to a case-insensitive match, so UpdateShow
		/// and updateShow find the same column. A DBNull in isBate or joinDate makes Convert throw
		/// InvalidCastException.
		/// </summary>
		public UpdateVersion(DataRow dr) {
			if(dr.Table.Columns["UpdateShow"]!=null)
			 updateShow=dr["updateShow"].ToString();
			if(dr.Table.Columns["isBate"]!=null)
			 isBate=Convert.ToInt32(dr["isBate"]);
			if(dr.Table.Columns["joinDate"]!=null)
			 joinDate=Convert.ToDateTime(dr["joinDate"]); 
			if(dr.Table.Columns["versionNumber"]!=null)		
			 versionNumber=dr["versionNumber"].ToString(); 	
		}

		public string UpdateShow {
			get { return updateShow; }
			set {updateShow=value; }
		}

		public int IsBate {
			get { return isBate; }
			set {isBate=value; }
		}
		
		public DateTime JoinDate {
			get { return joinDate; }
			set {joinDate=value; }
		}
		public string VersionNumber {
			get { return versionNumber; }
			set {versionNumber=value; }
		} 


	}
}
