/*
 * Provides one data-access surface on which every argument-taking Execute overload first calls the
 * matching InitCommand with the command text, command type and parameters, then calls the
 * parameterless Execute method of the same result kind. The result kinds are DataSet, DataTable,
 * DataRow, reader, row count and scalar. Results pass through fields shared by both steps: the
 * protected dataSet, dataTable and dataRow, and the private Reader and Command. A subclass that
 * overrides InitCommand and the parameterless Execute methods therefore changes the behaviour of
 * every overload at once. Dispose ends the object's use: it calls Close, closes any reader and
 * clears the cached results.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using FenbeNor.Components.Business;
namespace FenbeNor.Components.DBProvider
{
	/// <summary>
	/// Base access object. Its InitCommand and parameterless Execute methods only return stored
	/// fields, so real work depends on a subclass overriding them.
	/// </summary>
	public class DbObject : IDisposable
	{
		/// <summary>
		/// The parameterless ExecuteDataReader hands this reader out and Dispose closes it, so
		/// callers should finish reading before disposing the object.
		/// </summary>
		private IDataReader Reader = null;
		private IDbCommand Command = null;

        /// <summary>
        /// These protected result fields are returned as they are by the parameterless Execute
        /// methods, so a result stays visible until it is reassigned or Dispose clears it.
        /// </summary>
        protected System.Data.DataTable dataTable;
        protected System.Data.DataSet dataSet;
        protected System.Data.DataRow dataRow;

        /// <summary>
        /// In the base class, both Open overloads and Close report success without touching any
        /// connection.
        /// </summary>
        public virtual bool Open()
        { return true; }

		public virtual bool Open( DataSourcePath _dataSourcePath)
		{
			return true;
		}

		/// <summary>
		/// 关闭数据库
		/// </summary>
		public virtual bool Close()
		{
			return true;
		}

		/// <summary>
		/// The single-string overloads use the one-argument InitCommand, which receives no
		/// CommandType. A call such as ExecuteDataSet("GetUsers") with no parameters binds here and
		/// not to the params overload, because C# prefers a method applicable in its normal form
		/// over one that needs params expansion.
		/// </summary>
		public virtual System.Data.DataSet ExecuteDataSet(string _sql)
		{
			InitCommand( _sql );
			return ExecuteDataSet();
		}
		
		/// <summary>
		/// Overloads that take only a name and parameters treat the name as a stored procedure.
		/// Pass a CommandType to run plain text.
		/// </summary>
		public virtual System.Data.DataSet ExecuteDataSet(string _storedProcName, params IDataParameter[] parameters)
		{
			// For example, ExecuteDataSet("GetUsers", p1) becomes InitCommand("GetUsers",
			// CommandType.StoredProcedure, [p1]) and then returns whatever ExecuteDataSet()
			// yields.
			InitCommand(
				_storedProcName, CommandType.StoredProcedure, parameters);
			return ExecuteDataSet();
		}

		public virtual System.Data.DataSet ExecuteDataSet(string _storedProcName, CommandType commandType, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, commandType, parameters);
			return ExecuteDataSet();
		}

		/// <summary>
		/// The IDataParameterCollection overloads reach the collection-taking InitCommand and not
		/// the array one, so a subclass must override both InitCommand overloads to handle both
		/// kinds of call.
		/// </summary>
		public virtual System.Data.DataSet ExecuteDataSet(string _storedProcName, CommandType commandType, IDataParameterCollection parameters)
		{
			InitCommand(
				_storedProcName, commandType, parameters);
			return ExecuteDataSet();
		}

		public virtual System.Data.DataTable ExecuteDataTable(string _sql)
		{
			InitCommand( _sql );
			return ExecuteDataTable();
		}
		
		public virtual System.Data.DataTable ExecuteDataTable(string _storedProcName, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, CommandType.StoredProcedure, parameters);
			return ExecuteDataTable();
		}

		public virtual System.Data.DataTable ExecuteDataTable(string _storedProcName, CommandType commandType, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, commandType, parameters);
			return ExecuteDataTable();
		}

		public virtual System.Data.DataTable ExecuteDataTable(string _storedProcName, CommandType commandType, IDataParameterCollection parameters)
		{
			InitCommand(
				_storedProcName, commandType, parameters);
			return ExecuteDataTable();
		}

		/// <summary>
		/// Of all the overloads, only this string overload writes the SQL trace; the procedure
		/// overloads below run without it.
		/// </summary>
		public virtual System.Data.IDataReader ExecuteDataReader(string _sql)
		{
			// With tracing on, the raw SQL is written into the current HTTP response before it
			// runs.
			if(Sit.TraceEnabled)
				Sit.Current.Response.Write("Sql语句："+ _sql + "<BR>");

			InitCommand( _sql );
			return ExecuteDataReader();
		}
		
		public virtual System.Data.IDataReader ExecuteDataReader(string _storedProcName, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, CommandType.StoredProcedure, parameters);
			return ExecuteDataReader();
		}
		
		/// <summary>
		/// The reader and row overloads that take a parameter collection always set
		/// StoredProcedure, because these two result kinds have no collection overload that accepts
		/// a CommandType.
		/// </summary>
		public virtual System.Data.IDataReader ExecuteDataReader(string _storedProcName, IDataParameterCollection parameters)
		{
			InitCommand(
				_storedProcName, CommandType.StoredProcedure, parameters);
			return ExecuteDataReader();
		}

		public virtual System.Data.IDataReader ExecuteDataReader(string _storedProcName, CommandType commandType, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, commandType, parameters);
			return ExecuteDataReader();
		}

		public virtual System.Data.DataRow ExecuteDataRow( string _sql ) 
		{
			InitCommand( _sql );
			return ExecuteDataRow();
		}
		public virtual System.Data.DataRow ExecuteDataRow(string _storedProcName, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, CommandType.StoredProcedure, parameters);
			return ExecuteDataRow();
		}
		public virtual System.Data.DataRow ExecuteDataRow(string _storedProcName, IDataParameterCollection parameters)
		{
			InitCommand(
				_storedProcName, CommandType.StoredProcedure, parameters);
			return ExecuteDataRow();
		}
		public virtual System.Data.DataRow ExecuteDataRow(string _storedProcName, CommandType commandType, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, commandType, parameters);
			return ExecuteDataRow();
		}
		
		public virtual int ExecuteNonQuery(string _sql)
		{
			InitCommand( _sql );
			return ExecuteNonQuery();
		}
		
		public virtual int ExecuteNonQuery(string _storedProcName, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, CommandType.StoredProcedure, parameters);
			return ExecuteNonQuery();
		}
		
		public virtual int ExecuteNonQuery(string _storedProcName, CommandType commandType, IDataParameterCollection parameters)
		{
			InitCommand(
				_storedProcName, commandType, parameters);
			return ExecuteNonQuery();
		}

		public virtual int ExecuteNonQuery(string _storedProcName, CommandType commandType, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, commandType, parameters);
			return ExecuteNonQuery();
		}

		public virtual object ExecuteScalar( string _sql ) 
		{
			InitCommand( _sql );
			return ExecuteScalar();
		}
		
		/// <summary>
		/// The base class returns null, so in the base class every ExecuteScalar overload yields
		/// null whatever command was passed.
		/// </summary>
		public virtual object ExecuteScalar()
		{
			return null;
		}

		public virtual object ExecuteScalar(string _storedProcName, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, CommandType.StoredProcedure, parameters);
			return ExecuteScalar();
		}
		
		public virtual object ExecuteScalar(string _storedProcName, CommandType commandType, IDataParameterCollection parameters)
		{
			InitCommand(
				_storedProcName, commandType, parameters);
			return ExecuteScalar();
		}

		public virtual object ExecuteScalar(string _storedProcName, CommandType commandType, params IDataParameter[] parameters)
		{
			InitCommand(
				_storedProcName, commandType, parameters);
			return ExecuteScalar();
		}


		/// <summary>
		/// Each parameterless method returns the field left by the most recent work, which is null
		/// in the base class unless a subclass has assigned it.
		/// </summary>
		public virtual System.Data.DataSet ExecuteDataSet() 
		{
			return dataSet;
		}
		public virtual System.Data.DataTable ExecuteDataTable() 
		{
			return dataTable;
		}	
		public virtual System.Data.IDataReader ExecuteDataReader() 
		{
			return Reader;
		}
		public virtual int ExecuteNonQuery() 
		{
			// Requires Command to have been set up by a subclass's InitCommand, since the base
			// InitCommand leaves it as it is.
			return Command.ExecuteNonQuery();
		}
		public virtual System.Data.DataRow ExecuteDataRow() 
		{
			return dataRow;
		}

		/// <summary>
		/// In the base class, each InitCommand overload ignores its arguments and returns the
		/// current Command unchanged.
		/// </summary>
		public virtual System.Data.IDbCommand InitCommand(string _sql, CommandType commandType, IDataParameter[] parameters)
		{
			return Command;
		}

		public virtual System.Data.IDbCommand InitCommand(string _sql, CommandType commandType, IDataParameterCollection parameters)
		{
			return Command;
		}

		public virtual System.Data.IDbCommand InitCommand(string _sql)
		{
			return Command;
		}

		/// <summary>
		/// The finalizer only drops references. It does not close the reader or the connection, so
		/// callers should call Dispose.
		/// </summary>
		~DbObject()
		{
			// The finalizer clears these references but leaves dataRow untouched, and it never
			// calls Close.
			Reader = null;
			Command = null;
			dataTable = null;
			dataSet = null;

		}

		/// <summary>
		/// Closes first, then the reader, then drops cached results. It is safe to call twice
		/// because each step checks for or sets null.
		/// </summary>
		public virtual void Dispose()
		{		

			//对象是否已经关闭。
			Close();

			//Reader
			if(Reader != null)
			{
				// Closing the reader before clearing the reference releases the reader instead of
				// just dropping it; the return value of the earlier Close call is ignored.
				Reader.Close();
			}
			Reader = null;
			Command = null;
			dataTable = null;
			dataSet = null;
			dataRow = null;

		}

	}
}
