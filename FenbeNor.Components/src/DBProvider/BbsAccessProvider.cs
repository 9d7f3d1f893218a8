/*
 * Reads, creates and renames user accounts in two separate forum databases: the Dv_User table
 * through the Db property and the dnt_users tables through DbSql. Every method builds its SQL by
 * concatenation, passing each text value through Escape, and stores the text in the shared sql
 * field before executing it. Both properties put the access object they create into the one db
 * field.
 */
using System;
using System.Data;
using System.Web;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.DBProvider
{
	public class BbsAccessProvider : IBbsProvider
	{
		private DbObject db = null;

		private bool haveError = false;

		private string sql = string.Empty;

		private DataRow dataRow = null;

        #region DvBbs (Access)

		/// <summary>
		/// 检查Dvbbs指定用户是否存在
		/// </summary>
		/// <param name="userName">要查询用户名</param>
		/// <returns>DataRow</returns>
		public DataRow GetDvUserInfo( string userName ) 
		{
			sql = "Select * From Dv_User Where UserName = '" + Escape( userName ) + "'";
			dataRow = Db.ExecuteDataRow( sql );

			return dataRow;
		}
		/// <summary>
		/// 设置Dvbbs论坛用户资料
		/// </summary>
		/// <param name="dv">Dvbbs论坛Entry</param>
		public void SetUserInfoToDvBbs( DvBbs dv )
		{
			sql = "Insert into Dv_User(UserName,UserPassWord,userFace,userFav,userIM,userWidth,userHeight) " +
				"values('" + Escape( dv.UserName ) + "','" + Escape( dv.UserPassWord ) + "','" + Escape( dv.UserFace ) + "','" + Escape( dv.UserFav ) 
				+ "','" + Escape( dv.UserIM ) + "'," + dv.UserWidth + "," + dv.UserHeight +")";
			Db.ExecuteNonQuery( sql );
		}
		/// <summary>
		/// 更新Dvbbs论坛用户信息
		/// </summary>
		/// <param name="dv">Dvbbs论坛Entry</param>
		public void UpdateUserInfoToBbsDv( DvBbs dv ) 
		{
			// Rows are matched on OldUserName, so the caller must set it to the current name; the
			// new name and password are written in the same statement.
			sql = "update Dv_User Set UserPassWord = '" + Escape( dv.UserPassWord ) + "',UserName='" + Escape( dv.UserName ) + "' Where UserName='" + Escape( dv.OldUserName ) + "'";
			Db.ExecuteNonQuery( sql );
		}
		#endregion

		#region DzBbs(MSSql)

		/// <summary>
		/// 检查Dnt指定用户是否存在
		/// </summary>
		/// <param name="userName">要查询用户名</param>
		/// <returns>DataRow</returns>
		public DataRow GetDzUserInfo( string userName ) 
		{
			sql = "Select * from dnt_users Where UserName = '" + Escape( userName ) +"'";
			dataRow = DbSql.ExecuteDataRow( sql );

			return dataRow;
		}
		/// <summary>
		/// 设置Dzbbs论坛用户资料
		/// </summary>
		/// <param name="dz">Dzbbs论坛Entry</param>
		public void SetUserInfoToDzBbs( DzBbs dz )
		{
			sql = "Insert into Dnt_Users(UserName,PassWord,groupid) values('" + Escape( dz.UserName ) + "','" + Escape( dz.UserPassWord ) + "',10)";
			DbSql.ExecuteNonQuery( sql );
			// Links a dnt_userfields row to the highest uid, which relies on the insert above
			// having produced that uid; the two statements must run in this order.
			sql = "Insert into dnt_userfields(uid) select top 1 uid from dnt_users order by uid desc";
			DbSql.ExecuteNonQuery( sql );
		}
		/// <summary>
		/// 更新Dzbbs论坛用户信息
		/// </summary>
		/// <param name="dz">Dzbbs论坛Entry</param>
		public void UpdateUserInfoToBbsDz( DzBbs dz ) 
		{
			sql = "update Dnt_Users Set PassWord = '" + Escape( dz.UserPassWord ) + "',UserName='" + Escape( dz.UserName ) + "' Where UserName='" + Escape( dz.OldUserName ) + "'";
			DbSql.ExecuteNonQuery( sql );
		}

		#endregion

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string Escape( object value )
		{
			// Doubling each quote keeps the text inside the SQL literal, so it's becomes it''s.
			// Null becomes an empty string.
			return value == null ? "" : value.ToString().Replace( "'", "''" );
		}

		/// <summary>
		/// 数据库访问层对象
		/// </summary>
		public DbObject Db
		{
			// A new DbAccess is built on every read while a forum database path is set. When none
			// is set, the getter returns whatever db already holds: null at first, or the object
			// DbSql last stored.
			get
			{
				//如果没有设置论坛的话，就不去创建这个对象。
				if( Sit.BbsDataBasePath != null )
					db = new DbAccess( DataSourcePath.BbsData );

				return db;
			}
		}

		public DbObject DbSql 
		{
			get 
			{
				// A new MSSqlAccess is built on every read and replaces the object in db that Db
				// may later return.
				db = new MSSqlAccess( DataSourcePath.BbsData );

				return db;
			}
		}

		/// <summary>
		/// 是否有错误
		/// </summary>
		public bool HaveError
		{
			get { return haveError; }
		}
	}
}
