// Stand-in for the Jet OLE DB provider: parameters are handed on to SQLite by position.
using System.Collections.Generic;

namespace System.Data.OleDb
{
	/// <summary>
	/// 参数。和 Jet 一样按位置绑定，名称不参与匹配。
	/// </summary>
	public sealed class OleDbParameter : IDataParameter
	{
		public OleDbParameter(string name, object value)
		{
			ParameterName = name;
			Value = value;
		}

		public string ParameterName { get; set; }

		public object Value { get; set; }

		// IDataParameter members the code never uses
		DbType IDataParameter.DbType { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		ParameterDirection IDataParameter.Direction { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		bool IDataParameter.IsNullable { get { throw new NotSupportedException(); } }
		string IDataParameter.SourceColumn { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		DataRowVersion IDataParameter.SourceVersion { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
	}

	/// <summary>
	/// 命令的参数列表，顺序即绑定顺序。
	/// </summary>
	public sealed class OleDbParameterCollection : List<OleDbParameter>
	{
	}
}
