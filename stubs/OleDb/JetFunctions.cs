// Stand-in for the Jet OLE DB provider: the Jet functions this code's SQL uses, as SQLite functions.
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// Year(日期)
	/// </summary>
	[SqliteFunction(Name = "Year", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class JetYear : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return args[0] is DBNull ? (object)DBNull.Value : JetSql.ToDate(args[0]).Year;
		}
	}

	/// <summary>
	/// Month(日期)
	/// </summary>
	[SqliteFunction(Name = "Month", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class JetMonth : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return args[0] is DBNull ? (object)DBNull.Value : JetSql.ToDate(args[0]).Month;
		}
	}

	/// <summary>
	/// Day(日期)
	/// </summary>
	[SqliteFunction(Name = "Day", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class JetDay : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return args[0] is DBNull ? (object)DBNull.Value : JetSql.ToDate(args[0]).Day;
		}
	}

	/// <summary>
	/// Now()：服务器的当前时间
	/// </summary>
	[SqliteFunction(Name = "Now", Arguments = 0, FuncType = FunctionType.Scalar)]
	internal sealed class JetNow : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return JetSql.ToIso(DateTime.Now);
		}
	}

	/// <summary>
	/// Len(文本)
	/// </summary>
	[SqliteFunction(Name = "Len", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal sealed class JetLen : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return args[0] is DBNull ? (object)DBNull.Value : Convert.ToString(args[0], CultureInfo.InvariantCulture).Length;
		}
	}
}
