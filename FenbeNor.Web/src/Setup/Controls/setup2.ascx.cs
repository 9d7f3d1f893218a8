/*
 * Creates the SQL Server database for setup. Button1 opens an MSSqlAccess from the entered server,
 * user, password and database, runs create_table.sql and then create_StoredProcedure.sql, and
 * inserts the first admin row. It then closes the connection, saves the connection string and
 * Inited, and redirects to step 3. The first failure writes a message to result and ends the click
 * there. Page_Load clears result on each request, so only the latest attempt's message shows.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.DBProvider;
using System.Text.RegularExpressions;
using System.Web.UI;

namespace FenbeNor.Web.Setup.Controls
{
	public class setup2 : System.Web.UI.UserControl
	{

        protected System.Web.UI.WebControls.TextBox dataBasePassword;
        protected System.Web.UI.WebControls.TextBox adminName;
        protected System.Web.UI.WebControls.TextBox adminPassword;
        protected System.Web.UI.WebControls.TextBox dataBaseIp;
        protected System.Web.UI.WebControls.TextBox dataBaseUserName;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.TextBox dataBaseName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected System.Web.UI.WebControls.Literal result;
		private MSSqlAccess ma;

		/// <summary>
		/// 处理页面初始化事件
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			result.Text = "";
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Only the server field has its spaces removed; user, password and database go in as
			// typed.
			String connectionString = "Server="+dataBaseIp.Text.Replace(" ","")+";uid="+dataBaseUserName.Text+";pwd="+dataBasePassword.Text+";database="+dataBaseName.Text;
			ma = new MSSqlAccess();
			bool isConnected = ma.Open(connectionString);
			// A failed open shows the MSSqlAccess ErrorString and nothing further runs.
			if (!isConnected)
			{
				result.Text=ma.ErrorString;
				return;
			}

			//生成表	   
			if (!ExecuteSqlFile("create_table.sql"))
				return;

			//生成存储过程
			if (!ExecuteSqlFile("create_StoredProcedure.sql"))
				return;

			//添加管理员信息
			AddRecord(ma);

			ma.Close();

			//写入data配置信息
			Sit.ModifyConfig("DataProvider",connectionString);
			// Inited is set only after the tables, procedures and admin row exist.
			Sit.ModifyConfig("Inited","1");

			//跳到下一个设置页面
			Response.Redirect("?step=3");
		}

		/// <summary>
		/// 执行文件中的所有语句
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		private bool ExecuteSqlFile(string fileName)
		{
			// The script is read from the setup folder under Sit.SiteRootAndPath; a null read puts
			// that path in result and fails.
			string uri = Sit.SiteRootAndPath + @"setup\" + fileName;
			string s = Components.Business.SFile.GetFileContent(uri);
			if (s==null)
			{
				result.Text=uri;
				return false;
			}
				
                // Batches split at a go with spaces or newlines on both sides, case ignored:
                // create table a (x int), newline, go, newline, create table b (y int) gives two
                // batches.
                foreach(string str in Regex.Split(s,"[\n ]{1,}"+"go"+"[\n ]{1,}",RegexOptions.IgnoreCase))
                {
                    s = str;

                    bool ret= false;
                    // Pieces of 10 characters or fewer, such as the blank tail after the last go,
                    // are skipped.
                    if (s.Length>10) 
                        ret=true;
                    try
                    {
                        if (ret)
                            ma.ExecuteNonQuery(s);
                    }
                    catch(Exception errMsg)
                    {
                        // The first failing batch stops the file; in debug mode Sit.Write also
                        // gets the statement and the error.
                        if (Sit.IsDebug)
                            Sit.Write(s+errMsg.Message);
                        result.Text = errMsg.Message;
                        return false;
                    }
                }
			
			return true;
		}

		private void AddRecord(MSSqlAccess ma)
		{
			Components.Business.Admin admin = new Components.Business.Admin();
			admin.Name = adminName.Text;
			admin.SetNewPassword(adminPassword.Text);

			String addAdmin = "insert into Cyvoria_Admin (UserName,UserPassword,LastLoginIP,LastLoginTime,LastLogoutTime,LoginTimes,Authority,State,IsSystemAdmin)";
			// Single quotes in the name and in the Password value from SetNewPassword are doubled
			// so they stay inside the SQL literals; null becomes empty.
			addAdmin += " values('"+(admin.Name ?? "").Replace("'","''")+"','"+(admin.Password ?? "").Replace("'","''")+"','',getdate(),getdate(),0,'',1,1)" ;
			ma.ExecuteNonQuery(addAdmin);
		}

	}
}
