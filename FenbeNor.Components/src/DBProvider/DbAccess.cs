using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace FenbeNor.Components.DBProvider
{
	/// <summary>
	/// Access数据库访问类(OleDb, Jet)
	/// </summary>
	public class DbAccess : DbObject
	{
		private OleDbConnection connection = null;
		private OleDbCommand command = null;
		private DataSourcePath dataSourcePath = DataSourcePath.ShopData;

		public DbAccess()
		{
		}

		/// <summary>
		/// 指定数据库：商店、统计或论坛
		/// </summary>
		public DbAccess(DataSourcePath _dataSourcePath)
		{
			dataSourcePath = _dataSourcePath;
		}

		/// <summary>
		/// 打开数据库
		/// </summary>
		public override bool Open()
		{
			return Open(dataSourcePath);
		}

		/// <summary>
		/// 打开指定的数据库文件
		/// </summary>
		public override bool Open(DataSourcePath _dataSourcePath)
		{
			Close();
			dataSourcePath = _dataSourcePath;
			connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + GetDataBaseFile(_dataSourcePath));
			connection.Open();
			return true;
		}

		/// <summary>
		/// 数据库文件
		/// </summary>
		private static string GetDataBaseFile(DataSourcePath _dataSourcePath)
		{
			switch (_dataSourcePath)
			{
				case DataSourcePath.StatData:
					return Sit.StatDataBasePath;
				case DataSourcePath.BbsData:
					return Sit.BbsDataBasePath;
				default:
					return Sit.DataBasePath;
			}
		}

		/// <summary>
		/// 关闭数据库
		/// </summary>
		public override bool Close()
		{
			if (connection != null && connection.State != ConnectionState.Closed)
				connection.Close();
			return true;
		}

		public override void Dispose()
		{
			base.Dispose();
			if (connection != null)
				connection.Dispose();
			connection = null;
			command = null;
		}

		public override IDbCommand InitCommand(string _sql)
		{
			return InitCommand(_sql, CommandType.Text, (IDataParameter[])null);
		}

		public override IDbCommand InitCommand(string _sql, CommandType commandType, IDataParameter[] parameters)
		{
			return CreateCommand(_sql, commandType, parameters);
		}

		public override IDbCommand InitCommand(string _sql, CommandType commandType, IDataParameterCollection parameters)
		{
			return CreateCommand(_sql, commandType, parameters);
		}

		/// <summary>
		/// 建立命令，参数按顺序加入；数据库没有打开时先打开
		/// </summary>
		private OleDbCommand CreateCommand(string _sql, CommandType commandType, IEnumerable parameters)
		{
			if (connection == null || connection.State != ConnectionState.Open)
				Open();

			command = new OleDbCommand(_sql, connection);
			command.CommandType = commandType;
			if (parameters != null)
			{
				foreach (OleDbParameter parameter in parameters)
					command.Parameters.Add(parameter);
			}
			return command;
		}

		public override DataSet ExecuteDataSet()
		{
			dataSet = new DataSet();
			new OleDbDataAdapter(command).Fill(dataSet);
			return dataSet;
		}

		/// <summary>
		/// 没有记录时返回null
		/// </summary>
		public override DataTable ExecuteDataTable()
		{
			dataTable = new DataTable();
			new OleDbDataAdapter(command).Fill(dataTable);
			if (dataTable.Rows.Count == 0)
				dataTable = null;
			return dataTable;
		}

		/// <summary>
		/// 第一条记录，没有时返回null
		/// </summary>
		public override DataRow ExecuteDataRow()
		{
			dataTable = ExecuteDataTable();
			dataRow = dataTable == null ? null : dataTable.Rows[0];
			return dataRow;
		}

		public override int ExecuteNonQuery()
		{
			return command.ExecuteNonQuery();
		}

		public override object ExecuteScalar()
		{
			return command.ExecuteScalar();
		}

		public override IDataReader ExecuteDataReader()
		{
			return command.ExecuteReader();
		}
	}
}
