/*
 * Reads and writes role records in ELNOTOR.UAM_ROLE through DBManager and wraps each outcome, with
 * any error text, in a ReturnObject. Each statement is built as plain SQL text. Values pass
 * through SqlValue, which doubles single quotes, while a strWhere filter is appended exactly as
 * given. A role delete also clears that role's rows in two other tables inside one transaction.
 * Menu import data goes to a staging table before a stored procedure runs. The only state is the
 * three role properties, which SelectAndCopy or Copy fill.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using Core.Mes.IBaseInterface;
using Core.Mes.ServerFrameWork;
using QuanoLix;
using System.Data.OracleClient;

namespace Core.Mes.PurviewManager
{	
	/// <summary>
	/// UAM_ROLE 的摘要描述。
	/// </summary>
	public class UAM_ROLE : IComponent
	{
          /// <summary>
          /// These fields back the public properties. SelectAndCopy fills properties by matching
          /// their names to result columns, so renaming a property silently stops it from being
          /// loaded.
          /// </summary>
          private string _ROLEID;
          private string _ROLENAME;
          private string _MEMO;
          
          /// <summary>
          ///构造函数
          /// </summary>
          public UAM_ROLE()
		{
		}

         #region 声明属性
          public string ROLEID
          {
                get { return _ROLEID; }
                set { _ROLEID = value; }
          }

          public string ROLENAME
          {
                get { return _ROLENAME; }
                set { _ROLENAME = value; }
          }

          public string MEMO
          {
                get { return _MEMO; }
                set { _MEMO = value; }
          }
         #endregion

         #region 数据库操作方法

        /// <summary>
        /// 查看数据
        /// 参数：strWhere 是字符串拼接形式的sql过滤字符串
        /// 返回： ReturnObject
        /// </summary>
        public ReturnObject SelectUAM_ROLE( string strWhere )
        {
            // strWhere is appended after a space, so callers must pass the whole clause (for
            // example "WHERE ROLEID = 'R01'") or an empty string for all rows.
            string sql = "SELECT ROLEID, ROLENAME, MEMO, DEPARTMENTID FROM ELNOTOR.UAM_ROLE " + strWhere;

            string errMsg = "";
            DataSet dsReturn = DBManager.ExecuteQuery( sql, out errMsg );
            // On success the error slot carries the executed SQL text instead of staying empty, so
            // callers cannot treat a non-empty message alone as failure.
            if ( errMsg == "")
                errMsg = sql;
            return new ReturnObject(dsReturn, errMsg); 
        }

		/// <summary>
		/// 取回服务端数据
		/// 并将其第一行存储于类中 
		/// </summary>
		public ReturnObject SelectAndCopy( string strWhere )
		{
            string sql = "SELECT ROLEID, ROLENAME, MEMO FROM ELNOTOR.UAM_ROLE " + strWhere;

			string errMsg = "";
			DataSet dsReturn = DBManager.ExecuteQuery( sql, out errMsg );
			// Properties are set only when the query succeeded and returned at least one row.
			// Otherwise the object keeps its previous values.
			if( errMsg == "" && dsReturn.Tables.Count > 0 && dsReturn.Tables[0].Rows.Count > 0 )
			{
				DataRow drTemp = dsReturn.Tables[0].Rows[0];
                Type thisType = GetType();
                PropertyInfo[] propertyInfos = thisType.GetProperties();

                foreach (PropertyInfo propertyInfo in propertyInfos)
                {
                    // Only properties whose name matches a selected column are written;
                    // DEPARTMENTID is not among them. A DBNull column value becomes null.
                    if (!drTemp.Table.Columns.Contains(propertyInfo.Name)) continue;
                    if (propertyInfo.GetType().ToString() == "System.Single")
                        propertyInfo.SetValue(this, (float)drTemp[propertyInfo.Name], null);
                    else propertyInfo.SetValue(this, drTemp.IsNull(propertyInfo.Name) ? null : drTemp[propertyInfo.Name], null);
                }
			}

            // As in SelectUAM_ROLE, a successful call returns the SQL text as the message.
            if (errMsg == "")
                errMsg = sql;
			return new ReturnObject(dsReturn, errMsg);
		}

        /// <summary>
        /// 插入数据
        /// 参数：ArrayList 类的一维数组
        /// 返回：ReturnObject
        /// </summary>
        public ReturnObject InsertUAM_ROLE( ArrayList ar )
        {
            // ar must hold at least four items in the order ROLEID, ROLENAME, MEMO, DEPARTMENTID.
            // A null item is written as an empty string, and a name such as O'Neil becomes O''Neil
            // inside the quotes.
            string sql = "INSERT INTO ELNOTOR.UAM_ROLE (ROLEID, ROLENAME, MEMO, DEPARTMENTID) VALUES ('" 
                + SqlValue(ar[0]) + "', '" 
                + SqlValue(ar[1]) + "', '" 
                + SqlValue(ar[2]) + "', '" 
                + SqlValue(ar[3]) + "')";
            string errMsg = "";
            int iValue = DBManager.ExecuteNonQuery( sql, out errMsg );

            return new ReturnObject(iValue, errMsg); 
        }

        /// <summary>
        /// 更新记录
        /// 参数：ArrayList 类的一维数组
        /// 返回：ReturnObject
        /// </summary>
        public ReturnObject UpdateUAM_ROLE( ArrayList ar )
        {
            // ar uses the same layout as the insert. ar[0] only selects the row, so the role ID
            // itself is never changed here.
            string sql = "UPDATE ELNOTOR.UAM_ROLE set  ROLENAME = '" + SqlValue(ar[1])
            + "', MEMO = '" + SqlValue(ar[2])
            + "', DEPARTMENTID = '" + SqlValue(ar[3])
            + "' WHERE ROLEID = '" + SqlValue(ar[0]) + "'";

            string errMsg = "";
            int iValue = DBManager.ExecuteNonQuery( sql, out errMsg );
            return new ReturnObject(iValue, errMsg); 
        }

        /// <summary>
        /// 删除记录
        /// 参数：string sRoleID 角色编号
        /// 返回：ReturnObject
        /// </summary>
        public ReturnObject DeleteUAM_ROLE( string sRoleID )
        {
            string errMsg = "";
            // If the transaction cannot start, the method returns 0 with that message and never
            // attempts a rollback.
            Guid transId = DBManager.BeginTransaction(out errMsg);

            try
            {
                if(errMsg == "")
                {
                    // Dependent menu rows are removed first, then authorizations, then the role
                    // itself. Each step runs only if the previous one reported no error.
                    string sql = "DELETE FROM ELNOTOR.PT_USERMENUINFO WHERE ROLEID='" + SqlValue(sRoleID) + "'";
                    DBManager.ExecuteNonQuery(sql, transId, out errMsg);                    
                    if(errMsg == "")
                    {
                        sql = "DELETE FROM ELNOTOR.UAM_AUTHORIZATION WHERE ROLEID='" + SqlValue(sRoleID) + "'";
                        DBManager.ExecuteNonQuery(sql, transId, out errMsg);                        
                        if(errMsg == "")
                        {
                            sql = "DELETE FROM ELNOTOR.UAM_ROLE WHERE ROLEID='" + SqlValue(sRoleID) + "'";
                            DBManager.ExecuteNonQuery(sql, transId, out errMsg);
                            // Any failed step rolls back the whole transaction, so a role is never
                            // left half-deleted. The result is 1 only after a successful commit.
                            if(errMsg != "")
                            {
                                DBManager.Rollback(transId);
                                return new ReturnObject(0, errMsg); 
                            }
                            bool bCommit = DBManager.Commit(transId, out errMsg);
                            if(bCommit)
                                return new ReturnObject(1, "");
                            else
                                return new ReturnObject(0, errMsg); 
                        }
                        else
                        {
                            DBManager.Rollback(transId);
                            return new ReturnObject(0, errMsg); 
                        }
                    }
                    else
                    {
                        DBManager.Rollback(transId);
                        return new ReturnObject(0, errMsg); 
                    }
                }
                else
                    return new ReturnObject(0, errMsg); 
            }
            catch(Exception exp)
            {
                // Exceptions also roll back and report only the exception message.
                DBManager.Rollback(transId);
                return new ReturnObject(0, exp.Message); 
            }
        }

        public ReturnObject UpdateDataSet(DataSet ds, string sqlstr)
        {
            string errMsg = "";
            // Only the first table of ds is passed on, with sqlstr given to UpdateTable alongside
            // it. The boolean result becomes the returned data.
            bool bRes = DBManager.UpdateTable(ds.Tables[0],sqlstr, out errMsg);
            return new ReturnObject(bRes, errMsg);
        }

        /// <summary>
        /// 复制另一实例中的数据到当前类
        /// 参数：UAM_ROLE par 数据来源
        /// </summary>
        public void Copy( UAM_ROLE par )
        {
            // DEPARTMENTID has no property, so only these three values are copied.
            ROLEID = par.ROLEID;
            ROLENAME = par.ROLENAME;
            MEMO = par.MEMO;
        }
        #endregion

        public ReturnObject CommitImportData(DataTable ImportData)
        {
            try
            {
                string errMsg = "";
                // Rows are written into the staging table PT_MENUINFO_IMP first. The IMP_MENU_ROLE
                // procedure runs only when that write reports no error.
                DBManager.UpdateTable(ImportData, "SELECT * FROM ELNOTOR.PT_MENUINFO_IMP", out errMsg);
                if(errMsg.Length == 0)
                {
                    DBManager.ExecuteNonQuery("IMP_MENU_ROLE", CommandType.StoredProcedure, out errMsg);
                    if(errMsg.Length == 0)
                    {
                        // Success and failure are signalled by the strings "1" and "0", while an
                        // exception returns null data with the full exception text.
                        return new ReturnObject("1");
                    }
                    else
                    {
                        return new ReturnObject("0", errMsg);
                    }
                }
                else
                {
                    return new ReturnObject("0", errMsg);
                }
            }
            catch(Exception exp)
            {
                Debug.WriteLine(exp.ToString());
                return new ReturnObject(null, exp.ToString());
            }
        }

        public ReturnObject GetRoleData()
        {
            try
            {
                string errMsg = "";
                string sql = "SELECT * FROM ELNOTOR.UAM_ROLE";
                DataSet dsReturn = DBManager.ExecuteQuery(sql, out errMsg);
                // A query that succeeds but returns no rows also yields null data, usually with an
                // empty message. If the DataSet has no tables, indexing Tables[0] throws and the
                // catch returns the exception text.
                if(!(dsReturn == null || dsReturn.Tables[0].Rows.Count <= 0))
                {
                    return new ReturnObject(dsReturn);
                }
                else
                {
                    return new ReturnObject(null, errMsg);
                }
            }
            catch(Exception exp)
            {
                Debug.WriteLine(exp.ToString());
                return new ReturnObject(null, exp.ToString());
            }
        }

        /// <summary>
        /// 应用权限中，得到此角色所属部门ID
        /// </summary>
        public ReturnObject GetRoleDepteID(string RoleID)
        {
            try
            {
                string strErr = "";

                string sql = "SELECT DEPARTMENTID FROM ELNOTOR.UAM_ROLE WHERE ROLEID='" + SqlValue(RoleID) + "'";
                DataSet dsReturn = DBManager.ExecuteQuery(sql, out strErr);
                if (!(dsReturn == null || dsReturn.Tables[0].Rows.Count <= 0))
                {
                    // The first column of the first row is returned as a string, so a NULL
                    // department becomes an empty string.
                    return new ReturnObject(dsReturn.Tables[0].Rows[0][0].ToString());
                }
                else
                {
                    return new ReturnObject(null, strErr);
                }
            }
            catch (Exception exp)
            {
                Debug.WriteLine(exp.ToString());
                // Unlike the other methods, this catch returns no message.
                return new ReturnObject(null);
            }
        }

        private static string SqlValue(object value)
        {
            // Null becomes an empty string, and each single quote is doubled so the value stays
            // inside its quoted SQL literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
	}
}
