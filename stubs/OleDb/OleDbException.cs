// Stand-in for the Jet OLE DB provider: errors from SQLite come back as OleDbException.
using System.Data.Common;

namespace System.Data.OleDb
{
	/// <summary>
	/// 数据库错误
	/// </summary>
	public sealed class OleDbException : DbException
	{
		private readonly OleDbErrorCollection errors;

		internal OleDbException(string message, int nativeError, Exception inner) : base(message, inner)
		{
			errors = new OleDbErrorCollection(new OleDbError(message, nativeError));
		}

		public OleDbErrorCollection Errors
		{
			get { return errors; }
		}
	}

	/// <summary>
	/// 错误列表
	/// </summary>
	public sealed class OleDbErrorCollection
	{
		private readonly OleDbError[] items;

		internal OleDbErrorCollection(params OleDbError[] items)
		{
			this.items = items;
		}

		public int Count
		{
			get { return items.Length; }
		}

		public OleDbError this[int index]
		{
			get { return items[index]; }
		}
	}

	/// <summary>
	/// 一条错误
	/// </summary>
	public sealed class OleDbError
	{
		internal OleDbError(string message, int nativeError)
		{
			Message = message;
			NativeError = nativeError;
		}

		public string Message { get; private set; }

		public int NativeError { get; private set; }

		public string Source
		{
			// Always "SQLite" in this stub, whereas OleDbError.Source names the provider that
			// raised the error.
			get { return "SQLite"; }
		}

		public string SQLState
		{
			get { return ""; }
		}
	}
}
