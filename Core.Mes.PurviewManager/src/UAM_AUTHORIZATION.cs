/*
 * Reads and writes rows of ELNOTOR.UAM_AUTHORIZATION, which ties a login to a role, a user and a
 * stored password value. Queries and deletes take a raw condition clause appended to fixed SQL.
 * Inserts and updates take ArrayLists whose positions map to columns, and they pass the password
 * through Passwd.Hash keyed by the login. The properties mirror the table's columns, so
 * SelectAndCopy can fill them by name from the first row it reads, and Copy moves the same values
 * between instances.
 */
using System;
using System.Data;
using Core.Mes.IBaseInterface;
using Core.Mes.ServerFrameWork;
using QuanoLix;
using System.Collections;
using System.Data.OracleClient;
using System.Reflection;

namespace Core.Mes.PurviewManager
{
	/// <summary>
	/// UAM_AUTHORIZATION 的摘要描述。
	/// </summary>
	public class UAM_AUTHORIZATION : IComponent
	{
          private string _LOGINID;
          private string _ROLEID;
          private string _USERID;
          private string _PASSWORD;
          private DateTime _EXPIREDATE;
          private DateTime _RECORDTIME;
          private string _ACCREDITMAN;
          private string _LOCKSTATUS;
          private string _VALIDATECODE;

          /// <summary>
          /// 構造函數
          /// </summary> 
          public UAM_AUTHORIZATION()
		{
		}
  
          #region 聲明屬性
          public string LOGINID
          {
          	get {return _LOGINID;} 
          	set {_LOGINID = value;} 
          }
		  
          public string ROLEID
          {
              get {return _ROLEID;} 
              set {_ROLEID = value;} 
          }
		  
          public string USERID
          {
              get {return _USERID;} 
              set {_USERID = value;} 
          }
		  
          /// <summary>
          /// The backing field is _PASSWORD, but the property is named PASSWD so that it matches
          /// the column SelectAndCopy maps by name.
          /// </summary>
          public string PASSWD
          {
              get {return _PASSWORD;} 
              set {_PASSWORD = value;} 
          }
		  
          public DateTime EXPIREDATE
          {
              get {return _EXPIREDATE;} 
              set {_EXPIREDATE = value;} 
          }
		  
          public DateTime RECORDTIME
          {
              get {return _RECORDTIME;} 
              set {_RECORDTIME = value;} 
          }
		  
          public string ACCREDITMAN
          {
              get {return _ACCREDITMAN;} 
              set {_ACCREDITMAN = value;} 
          }
		  
          public string LOCKSTATUS
          {
              get {return _LOCKSTATUS;} 
              set {_LOCKSTATUS = value;} 
          }
		  
          public string VALIDATECODE
          {
              get {return _VALIDATECODE;} 
              set {_VALIDATECODE = value;} 
          }

		  #endregion

          #region 数据库操作方法
		
          #region 查询SELECT
        /// <summary>
        /// 查看数据
        /// 参数：strWhere 条件子句
        /// 返回： ReturnObject
        /// </summary>
        public ReturnObject SelectUAM_AUTHORIZATION( string strWhere )
        {
            // strWhere is appended as is, so it must be empty or begin with WHERE. Department and
            // work position come from UAM_USER and the role memo from UAM_ROLE through correlated
            // subqueries, which leave those columns null when no matching row exists.
            string sql = "SELECT LOGINID, ROLEID, USERID, PASSWD, (SELECT DEPARTMENTID FROM ELNOTOR.UAM_USER WHERE ELNOTOR.UAM_USER.USERID=ELNOTOR.UAM_AUTHORIZATION.USERID) DEPARTMENTID , (SELECT WORKPOS FROM ELNOTOR.UAM_USER WHERE ELNOTOR.UAM_USER.USERID=ELNOTOR.UAM_AUTHORIZATION.USERID) WORKPOS , (SELECT MEMO FROM ELNOTOR.UAM_ROLE WHERE ELNOTOR.UAM_ROLE.ROLEID=ELNOTOR.UAM_AUTHORIZATION.ROLEID) ROLEMEMO  from ELNOTOR.UAM_AUTHORIZATION " + strWhere;
            string errMsg = "";
            DataSet dsReturn = DBManager.ExecuteQuery( sql, out errMsg );
            // On success the message carries the executed SQL text rather than staying empty, so
            // callers cannot treat an empty message as the sign of success.
            if ( errMsg == "")
                errMsg = sql;
            return new ReturnObject(dsReturn, errMsg); 
        }

        public ReturnObject GetUAM_AUTHORIZATION(string where)
        {
            // where is appended after A.USERID=B.USERID, so it must be empty or start with AND.
            // The inner join drops logins without a UAM_USER row. STATUS shows enabled when
            // LOCKSTATUS is null or '0', and disabled for any other value.
            string sql = "SELECT A.LOGINID,A.ROLEID,A.USERID,A.PASSWD,B.DEPARTMENTID,B.WORKPOS,(SELECT MEMO FROM ELNOTOR.UAM_ROLE WHERE ROLEID=A.ROLEID) ROLEMEMO,decode(NVL(lockstatus,'0'),'0','已启用','已停用') STATUS FROM ELNOTOR.UAM_AUTHORIZATION A,ELNOTOR.UAM_USER B WHERE A.USERID=B.USERID " + where + " ORDER BY A.LOGINID ";
            string errMsg = "";
            DataSet dsReturn = DBManager.ExecuteQuery(sql, out errMsg);
            // A successful query returns '%' followed by the SQL as its message, for example
            // '%SELECT A.LOGINID...', while a failure returns the error text alone.
            if (errMsg == "")
                errMsg += "%" + sql;
            return new ReturnObject(dsReturn, errMsg); 
        }

		/// <summary>
		/// 取回服务端数据
		/// 并将其第一行存储于类中 
		/// </summary>
		public ReturnObject SelectAndCopy( string strWhere )
		{
            string sql = "SELECT LOGINID, ROLEID, USERID, PASSWD, EXPIREDATE, RECORDTIME, ACCREDITMAN, LOCKSTATUS, VALIDATECODE from ELNOTOR.UAM_AUTHORIZATION " + strWhere;
			string errMsg = "";
			DataSet dsReturn = DBManager.ExecuteQuery( sql, out errMsg );
			// Properties are filled only when the query returns at least one row; otherwise the
			// instance keeps its previous values.
			if( errMsg == "" && dsReturn.Tables.Count > 0 && dsReturn.Tables[0].Rows.Count > 0 )
			{
				DataRow drTemp = dsReturn.Tables[0].Rows[0];
                Type thisType = GetType();
                PropertyInfo[] propertyInfos = thisType.GetProperties();

                foreach (PropertyInfo propertyInfo in propertyInfos)
                {
                    // Only properties whose name equals a returned column are assigned, and
                    // database nulls are passed on as null.
                    if (!drTemp.Table.Columns.Contains(propertyInfo.Name)) continue;
                    if (propertyInfo.GetType().ToString() == "System.Single")
                        propertyInfo.SetValue(this, (float)drTemp[propertyInfo.Name], null);
                    else propertyInfo.SetValue(this, drTemp.IsNull(propertyInfo.Name) ? null : drTemp[propertyInfo.Name], null);
                }
			}

            if (errMsg == "")
                errMsg = sql;
			return new ReturnObject(dsReturn, errMsg);
		}
		#endregion

		#region 添加INSERT
        /// <summary>
        /// 插入数据
        /// 参数：ArrayList 类的一维数组
        /// 返回：ReturnObject
        /// </summary>
        public ReturnObject InsertUAM_AUTHORIZATION( ArrayList ar )
        {
            // ar holds LOGINID, ROLEID, USERID and the plain password at indexes 0 to 3. The
            // password column receives Passwd.Hash of the login and password rather than the
            // password itself. ar[0] and ar[3] must be non-null, because ToString is called on
            // them directly.
            string sql = "INSERT INTO ELNOTOR.UAM_AUTHORIZATION (LOGINID, ROLEID, USERID, PASSWD) VALUES ('" 
                + SqlValue(ar[0]) + "', '" 
                + SqlValue(ar[1]) + "', '" 
                + SqlValue(ar[2]) + "', '" 
                + Passwd.Hash(ar[0].ToString(), ar[3].ToString()) + "')";
            string errMsg = "";
            int iValue = DBManager.ExecuteNonQuery( sql, out errMsg );

            return new ReturnObject(iValue, errMsg); 
        }
		#endregion

        #region 更新UPDATE
        /// <summary>
        /// 更新记录（密码仍是库中原值时不变）
        /// 参数：ArrayList 类的一维数组
        /// 返回：ReturnObject
        /// </summary>
        public ReturnObject UpdateUAM_AUTHORIZATION( ArrayList ar )
        {
            // Uses the same ArrayList layout as the insert and is keyed by ar[0]. The CASE keeps
            // PASSWD when ar[3] equals the stored value, so sending back the stored hash untouched
            // leaves it as is. Any other text, such as a newly typed password, is replaced by its
            // hash.
            string sql = "UPDATE ELNOTOR.UAM_AUTHORIZATION SET   ROLEID = '" + SqlValue(ar[1])
            + "', USERID = '" + SqlValue(ar[2])
            + "', PASSWD = CASE PASSWD WHEN '" + SqlValue(ar[3]) + "' THEN PASSWD ELSE '" + Passwd.Hash(ar[0].ToString(), ar[3].ToString())
            + "' END WHERE LOGINID = '" + SqlValue(ar[0]) + "'";

            string errMsg = "";
            int iValue = DBManager.ExecuteNonQuery( sql, out errMsg );
            return new ReturnObject(iValue, errMsg);
        }

        public ReturnObject UpdateRollid(ArrayList ar)
        {
            // The order differs from the other updates: ar[0] is the new ROLEID and ar[1] is the
            // LOGINID to change.
            string sql = "UPDATE ELNOTOR.UAM_AUTHORIZATION SET   ROLEID = '" + SqlValue(ar[0]) 
            + "' WHERE LOGINID = '" + SqlValue(ar[1]) + "'";

            string errMsg = "";
            int iValue = DBManager.ExecuteNonQuery(sql, out errMsg);
            return new ReturnObject(iValue, errMsg);
        }
        #endregion

        #region 删除DELETE
        /// <summary>
        /// 删除记录
        /// 参数：string strWhere 条件字符串
        /// 返回：ReturnObject
        /// </summary>
        public ReturnObject DeleteUAM_AUTHORIZATION( string strWhere )
        {
            // strWhere is appended unchanged, so an empty string removes every row of the table.
            string sql = "DELETE FROM ELNOTOR.UAM_AUTHORIZATION " + strWhere;

            string errMsg = "";
            int iValue = DBManager.ExecuteNonQuery( sql, out errMsg );
            return new ReturnObject( iValue, errMsg ); 
        }
		#endregion

		#region 提交数据集
		/// <summary>
		/// Only the first table of ds is submitted, with sqlstr handed to DBManager.UpdateTable
		/// alongside it. The result carries that call's success flag and message.
		/// </summary>
		public ReturnObject UpdateDataSet(DataSet ds, string sqlstr)
		{
			string errMsg = "";
			bool bRes = DBManager.UpdateTable(ds.Tables[0],sqlstr, out errMsg);
			return new ReturnObject(bRes, errMsg);
		}
        #endregion
		#region 类中数据
		/// <summary>
        /// 复制另一实例中的数据到当前类
        /// 参数：UAM_AUTHORIZATION par 数据来源
		/// </summary>
        public void Copy( UAM_AUTHORIZATION par )
        {
            // Copies every column-backed property; par must not be null.
            LOGINID = par.LOGINID;
            ROLEID = par.ROLEID;
            USERID = par.USERID;
            PASSWD = par.PASSWD;
            EXPIREDATE = par.EXPIREDATE;
            RECORDTIME = par.RECORDTIME;
            ACCREDITMAN = par.ACCREDITMAN;
            LOCKSTATUS = par.LOCKSTATUS;
            VALIDATECODE = par.VALIDATECODE;
        }
		#endregion
		#endregion

        /// <summary>
        /// Doubles single quotes and turns null into an empty string, so a null ar entry is written
        /// as ''. For example, O'Brien becomes O''Brien.
        /// </summary>
        private static string SqlValue(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
	}
}
