using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace FenbeNor.Components.DBProvider
{
	/// <summary>
	/// SQL Server数据库访问类(SqlClient)
	/// </summary>
	public class MSSqlAccess : DbObject
	{
		private SqlConnection connection = null;
		private SqlCommand command = null;
		private string connectionString = null;
		private DataSourcePath dataSourcePath = DataSourcePath.ShopData;
		private string errorString = "";

		public MSSqlAccess()
		{
		}

		/// <summary>
		/// 指定数据库：商店或论坛
		/// </summary>
		public MSSqlAccess(DataSourcePath _dataSourcePath)
		{
			dataSourcePath = _dataSourcePath;
		}

		/// <summary>
		/// 打开数据库失败时的错误信息
		/// </summary>
		public string ErrorString
		{
			get { return errorString; }
		}

		/// <summary>
		/// 打开数据库
		/// </summary>
		public override bool Open()
		{
			if (connectionString != null)
				return Open(connectionString);
			return Open(dataSourcePath);
		}

		/// <summary>
		/// 论坛用论坛的连接串，其余用商店的连接串
		/// </summary>
		public override bool Open(DataSourcePath _dataSourcePath)
		{
			dataSourcePath = _dataSourcePath;
			if (_dataSourcePath == DataSourcePath.BbsData)
				return Open(Sit.BbsDataBasePath);
			return Open(Sit.MasterConnectionString);
		}

		/// <summary>
		/// 用给定的连接串打开数据库，失败时返回false并记下ErrorString
		/// </summary>
		public bool Open(string _connectionString)
		{
			Close();
			connectionString = _connectionString;
			try
			{
				connection = new SqlConnection(_connectionString);
				connection.Open();
			}
			catch (Exception e)
			{
				errorString = e.Message;
				return false;
			}
			return true;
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
		/// 建立命令（语句或存储过程），参数按顺序加入；数据库没有打开时先打开
		/// </summary>
		private SqlCommand CreateCommand(string _sql, CommandType commandType, IEnumerable parameters)
		{
			if (connection == null || connection.State != ConnectionState.Open)
				Open();

			command = new SqlCommand(_sql, connection);
			command.CommandType = commandType;
			if (parameters != null)
			{
				foreach (SqlParameter parameter in parameters)
					command.Parameters.Add(parameter);
			}
			return command;
		}

		public override DataSet ExecuteDataSet()
		{
			dataSet = new DataSet();
			new SqlDataAdapter(command).Fill(dataSet);
			return dataSet;
		}

		/// <summary>
		/// 没有记录时返回null
		/// </summary>
		public override DataTable ExecuteDataTable()
		{
			dataTable = new DataTable();
			new SqlDataAdapter(command).Fill(dataTable);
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
