// Stand-in for the Jet OLE DB provider: hands the database on to SQLite through Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// 数据库连接。连接串中的 Data Source 指向的文件是一个 SQLite 数据库。
	/// </summary>
	public sealed class OleDbConnection : IDisposable
	{
		private readonly string connectionString;

		internal SqliteConnection Sqlite;

		static OleDbConnection()
		{
			SqliteFunction.RegisterFunction(typeof(JetYear));
			SqliteFunction.RegisterFunction(typeof(JetMonth));
			SqliteFunction.RegisterFunction(typeof(JetDay));
			SqliteFunction.RegisterFunction(typeof(JetNow));
			SqliteFunction.RegisterFunction(typeof(JetLen));
		}

		public OleDbConnection(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public ConnectionState State
		{
			get { return Sqlite == null ? ConnectionState.Closed : Sqlite.State; }
		}

		/// <summary>
		/// 打开连接；和 Jet 一样，文件不存在时出错而不是新建。
		/// </summary>
		public void Open()
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			string file = builder["Data Source"].ToString().Replace('\\', Path.DirectorySeparatorChar);

			Sqlite = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
			try
			{
				Sqlite.Open();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message + " (" + file + ")", (int)e.ErrorCode, e);
			}
		}

		public void Close()
		{
			if (Sqlite != null)
				Sqlite.Close();
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// 释放连接池。SQLite 的连接关闭即释放文件，没有池，这里无事可做。
		/// </summary>
		public static void ReleaseObjectPool()
		{
		}
	}
}
