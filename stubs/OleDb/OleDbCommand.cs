// Stand-in for the Jet OLE DB provider: runs this code's Jet SQL on SQLite (Mono.Data.Sqlite).
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// 命令。执行前由 JetSql 把 Jet SQL 改写为 SQLite 语句，参数按位置绑定。
	/// </summary>
	public sealed class OleDbCommand : IDbCommand
	{
		private readonly OleDbConnection connection;
		private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			CommandText = commandText;
			this.connection = connection;
		}

		public string CommandText { get; set; }

		public CommandType CommandType { get; set; }

		public OleDbParameterCollection Parameters
		{
			get { return parameters; }
		}

		/// <summary>
		/// 执行语句，返回影响的行数。改写成几条语句时（ALTER COLUMN）在一个事务里执行。
		/// 和 Jet 的是/否列一样，写入的表的 bit 列里不是 0 的值（1、NOT 的结果）存为 -1。
		/// </summary>
		public int ExecuteNonQuery()
		{
			int parameterCount;
			string[] statements = JetSql.Translate(CommandText, out parameterCount);
			SqliteTransaction transaction = statements.Length > 1 ? connection.Sqlite.BeginTransaction() : null;
			try
			{
				int count = 0;
				foreach (string statement in statements)
				{
					using (SqliteCommand command = Prepare(statement, parameterCount))
						count += command.ExecuteNonQuery();
				}
				string table = JetSql.WrittenTable(CommandText);
				if (table != null)
					KeepYesNo(table);
				if (transaction != null)
					transaction.Commit();
				return count;
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, (int)e.ErrorCode, e);
			}
			finally
			{
				if (transaction != null)
					transaction.Dispose();
			}
		}

		/// <summary>
		/// 表的 bit 列里不是 0 和 -1 的值改为 -1。
		/// </summary>
		private void KeepYesNo(string table)
		{
			List<string> bits = new List<string>();
			using (SqliteCommand info = new SqliteCommand("PRAGMA table_info([" + table + "])", connection.Sqlite))
			using (SqliteDataReader reader = info.ExecuteReader())
			{
				while (reader.Read())
				{
					if (string.Equals(reader.GetString(2), "bit", StringComparison.OrdinalIgnoreCase))
						bits.Add(reader.GetString(1));
				}
			}
			foreach (string bit in bits)
			{
				using (SqliteCommand update = new SqliteCommand("UPDATE [" + table + "] SET [" + bit + "] = -1 WHERE [" + bit + "] NOT IN (0, -1)", connection.Sqlite))
					update.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// 第一行第一列；没有行时为 null。
		/// </summary>
		public object ExecuteScalar()
		{
			DataTable table = new DataTable();
			Fill(table);
			return table.Rows.Count == 0 ? null : table.Rows[0][0];
		}

		/// <summary>
		/// 读取全部结果后返回一个只进的读取器。
		/// </summary>
		public IDataReader ExecuteReader()
		{
			DataTable table = new DataTable();
			Fill(table);
			return table.CreateDataReader();
		}

		/// <summary>
		/// 把结果读进表里，列的类型取 Jet 给出的类型：整数为 Int32，bit 为 Boolean，money 为 Decimal，
		/// datetime 为 DateTime；表达式列按取到的值定。重名的列和 OleDbDataAdapter 一样加序号（GoodsID1）。
		/// </summary>
		internal void Fill(DataTable table)
		{
			int parameterCount;
			string[] statements = JetSql.Translate(CommandText, out parameterCount);
			try
			{
				using (SqliteCommand command = Prepare(statements[0], parameterCount))
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					Type[] declared = new Type[reader.FieldCount];
					for (int i = 0; i < reader.FieldCount; i++)
						declared[i] = reader.GetDataTypeName(i) == "" ? null : reader.GetFieldType(i);

					List<object[]> rows = new List<object[]>();
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						reader.GetValues(row);
						rows.Add(row);
					}

					for (int i = 0; i < reader.FieldCount; i++)
					{
						string name = reader.GetName(i), unique = name;
						for (int n = 1; table.Columns.Contains(unique); n++)
							unique = name + n;
						table.Columns.Add(unique, ColumnType(declared[i], rows, i));
					}

					foreach (object[] row in rows)
					{
						for (int i = 0; i < row.Length; i++)
						{
							Type type = table.Columns[i].DataType;
							if (!(row[i] is DBNull) && type != typeof(object))
								row[i] = Convert.ChangeType(row[i], type, CultureInfo.InvariantCulture);
						}
						table.Rows.Add(row);
					}
				}
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, (int)e.ErrorCode, e);
			}
		}

		/// <summary>
		/// 有声明类型的列用 Mono.Data.Sqlite 按声明给出的类型；没有的按值：有小数为 Double，否则取值的类型。
		/// 整数一律为 Int32。
		/// </summary>
		private static Type ColumnType(Type declared, List<object[]> rows, int column)
		{
			Type type = declared;
			if (type == null)
			{
				type = typeof(object);
				foreach (object[] row in rows)
				{
					if (!(row[column] is DBNull) && type != typeof(double))
						type = row[column].GetType();
				}
			}
			return type == typeof(long) ? typeof(int) : type;
		}

		/// <summary>
		/// 建 SQLite 命令：第 i 个参数绑定到改写后的 @pi，和 Jet 一样只看位置。
		/// </summary>
		private SqliteCommand Prepare(string statement, int parameterCount)
		{
			if (parameters.Count < parameterCount)
				throw new OleDbException("No value given for one or more required parameters.", 0, null);

			SqliteCommand command = new SqliteCommand(statement, connection.Sqlite);
			for (int i = 0; i < parameterCount; i++)
			{
				if (parameters[i].Value == null)
					throw new OleDbException("Parameter " + parameters[i].ParameterName + " has no default value.", 0, null);
				command.Parameters.Add(new SqliteParameter("@p" + i, JetSql.ToSqlite(parameters[i].Value)));
			}
			return command;
		}

		public void Dispose()
		{
		}

		// IDbCommand members the code never uses
		IDbConnection IDbCommand.Connection { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		IDbTransaction IDbCommand.Transaction { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		int IDbCommand.CommandTimeout { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		UpdateRowSource IDbCommand.UpdatedRowSource { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		IDataParameterCollection IDbCommand.Parameters { get { throw new NotSupportedException(); } }
		void IDbCommand.Cancel() { throw new NotSupportedException(); }
		IDbDataParameter IDbCommand.CreateParameter() { throw new NotSupportedException(); }
		void IDbCommand.Prepare() { throw new NotSupportedException(); }
		IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior) { throw new NotSupportedException(); }
	}
}
