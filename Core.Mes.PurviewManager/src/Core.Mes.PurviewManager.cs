/*
 * Data-access components for user, function and department records in an Oracle schema, each class
 * holding one record in plain properties and building SQL text that it passes to DBManager. Select
 * methods return a DataSet, while SelectAndCopy loads the first matching row into the instance by
 * matching columns to same-named properties through reflection. Insert and update take an
 * ArrayList whose positions follow each table's column order, with text values quote-doubled by
 * SqlText.Escape and the user age bound as a parameter. Results travel in ReturnObject, whose text
 * holds either an error message or, after a successful query, the executed SQL.
 */
using System;
using System.ComponentModel;

using Core.Mes.IBaseInterface;
using Core.Mes.ServerFrameWork;

using System.Data;
using System.Diagnostics;


namespace Core.Mes.PurviewManager
{

	/// <summary>
	/// Shared helpers for the string-built SQL in the component classes below.
	/// </summary>
	internal static class SqlText
	{
		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null yields an empty string, so a null item is written as ''
		/// rather than NULL.
		/// </summary>
		public static string Escape(object value)
		{
			return value == null ? "" : value.ToString().Replace("'", "''");
		}

		// 年龄参数 vAGE
		public static IDataParameter[] Age()
		{
			// One Oracle Float parameter named vAGE with no value; callers supply the value in the
			// separate object array passed alongside it to ExecuteNonQuery.
			return new IDataParameter[] { new System.Data.OracleClient.OracleParameter("vAGE", System.Data.OracleClient.OracleType.Float) };
		}
	}

	public class UAM_USER:	ServerFrameWork.IComponent
	{


		private	System.String    _USERID;
		private	System.String    _DEPARTMENTID;
		private	System.String    _NAME;
		private	System.String    _SEX;
		/// <summary>
		/// Single rather than string, which is why SelectAndCopy converts the AGE column
		/// separately.
		/// </summary>
		private	System.Single    _AGE;
		private	System.String    _COMPUTERIP;
		private	System.String    _HOMEPHONE;
		private	System.String    _WORKPOS;
		private	System.String    _WORKJOB;
		private	System.String    _MEMO; 


		public UAM_USER()
		{
		}
		public string USERID
		{
			get{ return _USERID;}	
			set{ _USERID=value;}
		}
		public string DEPARTMENTID
		{
			get{ return _DEPARTMENTID;}	
			set{ _DEPARTMENTID=value;}
		}
		public string NAME
		{
			get{ return _NAME;}	
			set{ _NAME=value;}
		}
		public string SEX
		{
			get{ return _SEX;}	
			set{ _SEX=value;}
		}
		public float AGE
		{
			get{ return _AGE;}	
			set{ _AGE=value;}
		}
		public string COMPUTERIP
		{
			get{ return _COMPUTERIP;}	
			set{ _COMPUTERIP=value;}
		}
		public string HOMEPHONE
		{
			get{ return _HOMEPHONE;}	
			set{ _HOMEPHONE=value;}
		}
		public string WORKPOS
		{
			get{ return _WORKPOS;}	
			set{ _WORKPOS=value;}
		}
		public string WORKJOB
		{
			get{ return _WORKJOB;}	
			set{ _WORKJOB=value;}
		}
		public string MEMO
		{
			get{ return _MEMO;}	
			set{ _MEMO=value;}
		}
		
		/// <summary>
		/// strWhere is appended verbatim, so it must be a complete trailing clause such as a WHERE
		/// condition, or empty to return every user; PD is the parent department id found by a
		/// correlated subquery on UAM_DEPARTMENT.
		/// </summary>
		public IBaseInterface.ReturnObject SelectUAM_USER(string strWhere)
		{
			string sqlStr = @"SELECT USERID, DEPARTMENTID, NAME, SEX, AGE, COMPUTERIP, HOMEPHONE, WORKPOS, WORKJOB, MEMO, EMAIL, (SELECT DEPARTMENTPID FROM CXUSER.UAM_DEPARTMENT WHERE CXUSER.UAM_DEPARTMENT.DEPARTMENTID=CXUSER.UAM_USER.DEPARTMENTID) PD FROM CXUSER.UAM_USER "+strWhere;;
			string errText = "";
			//调用父类中的执行方法
			System.Data.DataSet ds=DBManager.ExecuteQuery(sqlStr,out errText);
			// On success errText is replaced by the SQL text, so a non-empty text alone does not
			// mean failure.
			if(errText=="")	errText = sqlStr;
			return new IBaseInterface.ReturnObject(ds,errText);
		}

		/// <summary>
		/// Core.Mes.PurviewManager.UAM_USER.GetUAM_USER
		/// WHERE USERID = ;
		/// </summary>
		public IBaseInterface.ReturnObject GetUAM_USER(string where)
		{
			try
			{	
			string sqlStr = @"SELECT USERID, DEPARTMENTID, NAME, SEX, AGE, COMPUTERIP, HOMEPHONE, WORKPOS, WORKJOB, MEMO, EMAIL, (SELECT DEPARTMENTPID FROM CXUSER.UAM_DEPARTMENT WHERE CXUSER.UAM_DEPARTMENT.DEPARTMENTID=CXUSER.UAM_USER.DEPARTMENTID) PD FROM CXUSER.UAM_USER " + where;
			string errText = "";
			//调用父类中的执行方法
			System.Data.DataSet ds =  DBManager.ExecuteQuery(sqlStr, out errText);
			// Success text here is the SQL prefixed with a percent sign, unlike the other Select
			// methods, which return the bare SQL.
			if (errText == "") errText += "%" + sqlStr;
			return new IBaseInterface.ReturnObject(ds, errText);
			}
			catch(System.Exception err)
			{
				System.Diagnostics.Debug.WriteLine(err.ToString());
				// Any exception, including one from DBManager, becomes a ReturnObject with no data
				// and the exception text.
				return new IBaseInterface.ReturnObject(null,err.ToString());;
			}
		}

		public IBaseInterface.ReturnObject SelectAndCopy(string strWhere)
		{
            // EMAIL and PD are not selected here, so only the ten property columns can be copied.
            string sqlStr = @"SELECT USERID, DEPARTMENTID, NAME, SEX, AGE, COMPUTERIP, HOMEPHONE, WORKPOS, WORKJOB, MEMO FROM CXUSER.UAM_USER " + strWhere;
			string errText = "";
			//调用父类中的执行方法
            System.Data.DataSet ds = DBManager.ExecuteQuery(sqlStr, out errText);
			// Only the first row is copied; with no rows or an error the properties keep their
			// previous values and just the DataSet is returned.
			if (errText == "" && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				
				Type type = this.GetType();
				System.Reflection.PropertyInfo[] myArrayPropertyInfo = type.GetProperties();
				
				for (int i = 0; i < myArrayPropertyInfo.Length; i++)
				{
					System.Reflection.PropertyInfo pro = myArrayPropertyInfo[i];
					// A property without a matching column is skipped and keeps its old value.
					if (!row.Table.Columns.Contains(pro.Name)) continue;
					object value = row.IsNull(pro.Name) ? null : row[pro.Name];
					// PropertyInfo.SetValue does not convert types, so AGE goes through
					// Convert.ToSingle, turning for example a decimal 35 into 35f; a DBNull age
					// arrives as null and Convert.ToSingle makes it 0.
					if (pro.PropertyType.ToString() == "System.Single")
					{
						pro.SetValue(this,Convert.ToSingle(value),null);
					}
					else
						pro.SetValue(this,value,null);
				}
			}
			if (errText == "") errText = sqlStr;
			return new IBaseInterface.ReturnObject(ds,errText);
		}

		/// <summary>
		/// Expects at least eleven items in column order: 0 USERID, 1 DEPARTMENTID, 2 NAME, 3 SEX,
		/// 4 AGE, 5 COMPUTERIP, 6 HOMEPHONE, 7 WORKPOS, 8 WORKJOB, 9 MEMO, 10 EMAIL; fewer make the
		/// ArrayList indexer throw ArgumentOutOfRangeException.
		/// </summary>
		public IBaseInterface.ReturnObject InsertUAM_USER(System.Collections.ArrayList ar)
		{
			string sqlStr = "INSERT INTO CXUSER.UAM_USER (USERID, DEPARTMENTID, NAME, SEX, AGE, COMPUTERIP, HOMEPHONE, WORKPOS, WORKJOB, MEMO, EMAIL) VALUES ('" 
				+ SqlText.Escape(ar[0]) + "', '" 
				+ SqlText.Escape(ar[1]) + "', '" 
				+ SqlText.Escape(ar[2]) + "', '" 
				+ SqlText.Escape(ar[3]) + "', " 
				+ ParamMark + "vAGE, '" 
				+ SqlText.Escape(ar[5]) + "', '" 
				+ SqlText.Escape(ar[6]) + "', '" 
				+ SqlText.Escape(ar[7]) + "', '" 
				+ SqlText.Escape(ar[8]) + "', '"
                + SqlText.Escape(ar[9]) + "', '"
                + SqlText.Escape(ar[10]) + "')";
			string errText = "";
			//调用父类中的执行方法
			int rtn =  DBManager.ExecuteNonQuery(sqlStr,SqlText.Age(),new object[]{ar[4]},out errText);
			return new IBaseInterface.ReturnObject(rtn,errText);
		}

		/// <summary>
		/// Uses the same eleven-item layout as InsertUAM_USER; ar[0] only selects the row in the
		/// WHERE clause, so a user's id cannot be changed here.
		/// </summary>
		public IBaseInterface.ReturnObject UpdateUAM_USER(System.Collections.ArrayList ar)
		{
			string sqlStr = "UPDATE CXUSER.UAM_USER SET  DEPARTMENTID = '" 
				+ SqlText.Escape(ar[1]) + "', NAME = '" 
				+ SqlText.Escape(ar[2]) + "', SEX = '" 
				+ SqlText.Escape(ar[3]) + "', AGE = " 
				+ ParamMark + "vAGE, COMPUTERIP = '" 
				+ SqlText.Escape(ar[5]) + "', HOMEPHONE = '" 
				+ SqlText.Escape(ar[6]) + "', WORKPOS = '" 
				+ SqlText.Escape(ar[7]) + "', WORKJOB = '" 
				+ SqlText.Escape(ar[8]) + "', MEMO = '"
                + SqlText.Escape(ar[9]) + "', EMAIL = '"
                + SqlText.Escape(ar[10]) + "' WHERE USERID = '"
				+ SqlText.Escape(ar[0]) +"'";
			string errText = "";
			//调用父类中的执行方法
			int rtn =  DBManager.ExecuteNonQuery(sqlStr,SqlText.Age(),new object[]{ar[4]},out errText);
			return new IBaseInterface.ReturnObject(rtn,errText);

		}

		/// <summary>
		/// Removes the user's authorization rows and then the user row in one transaction, so both
		/// deletions take effect or neither does; returns 1 after a successful commit and 0 with
		/// the error text otherwise.
		/// </summary>
		public IBaseInterface.ReturnObject DeleteUAM_USER(string sUserID)
		{
			string err = "";
			//事务控制
			Guid session = DBManager.BeginTransaction(out err);		
			try
			{
				string sqlStr;
				bool tranOK;
				//删除权限表数据
				if (err == "")
				{
					sqlStr = "DELETE FROM CXUSER.UAM_AUTHORIZATION WHERE USERID='" + SqlText.Escape(sUserID) + "'";
					DBManager.ExecuteNonQuery(sqlStr, session, out err);
				}
				// Also catches a failed authorization delete, since that call writes into the same
				// err.
				if (err == "")
				{
					sqlStr = "DELETE FROM CXUSER.UAM_USER WHERE USERID='" + SqlText.Escape(sUserID) + "'";
					DBManager.ExecuteNonQuery(sqlStr, session, out err);
					if (err != "")
					{
						DBManager.Rollback(session);
						return new IBaseInterface.ReturnObject(0, err);
					}
				
					// Commit can itself fail; its error text is then returned with 0.
					tranOK = DBManager.Commit(session, out err);
					if (tranOK) return new IBaseInterface.ReturnObject(1, "");
					else return new IBaseInterface.ReturnObject(0, err);
				}
				else 
				{
					DBManager.Rollback(session);
					return new IBaseInterface.ReturnObject(0, err);
				}
			}
			catch(Exception ex)
			{
                // An exception in any step also rolls the session back and returns the exception
                // message.
                DBManager.Rollback(session);
				return new IBaseInterface.ReturnObject(0, ex.Message);
			}
		}

		/// <summary>
		/// Writes only the first table of ds through DBManager.UpdateTable with sqlstr; other
		/// tables are ignored.
		/// </summary>
		public IBaseInterface.ReturnObject UpdateDataSet(System.Data.DataSet ds, string sqlstr)
		{
			string errText = "";
			bool bRes = DBManager.UpdateTable(ds.Tables[0],sqlstr,out errText);
			return new IBaseInterface.ReturnObject(bRes,errText);
		}

		

		public void Copy(UAM_USER par)
		{
			USERID				=		par.USERID;
			DEPARTMENTID		=		par.DEPARTMENTID;
			NAME				=		par.NAME;
			SEX					=		par.SEX;
			AGE					=		par.AGE;
			COMPUTERIP			=		par.COMPUTERIP;
			HOMEPHONE			=		par.HOMEPHONE;
			WORKPOS				=		par.WORKPOS;
			WORKJOB				=		par.WORKJOB;
			MEMO				=		par.MEMO;
		}

        public IBaseInterface.ReturnObject SelectChildDept(string strDept)
        {
            // Calls the database function cxuser.f_uam_getallchilddept with strDept; selecting
            // from dual makes the result a single row with one column.
            string sqlStr = @"select cxuser.f_uam_getallchilddept('" + SqlText.Escape(strDept) + "') from dual";
            string errText = "";
            //调用父类中的执行方法
            System.Data.DataSet ds = DBManager.ExecuteQuery(sqlStr, out errText);
            if (errText == "") errText = sqlStr;
            return new IBaseInterface.ReturnObject(ds, errText);
        }
	}

	/// <summary>
	/// Holds one UAM_FUNCTION row; this table name carries no schema prefix, so Oracle resolves it
	/// in the connection's default schema.
	/// </summary>
	public class UAM_FUNCTION:	ServerFrameWork.IComponent
	{

		private	System.String    _FUNCTIONID;
		private	System.String    _FUNCTIONNAME;
		private	System.String    _CLASSNAME; 
		private	System.String    _ASSEMBLYNAME; 
		private	System.String    _MEMO; 

		public UAM_FUNCTION()
		{
		}
		public string FUNCTIONID
		{
			get{ return _FUNCTIONID;}	
			set{ _FUNCTIONID=value;}
		}
		public string FUNCTIONNAME
		{
			get{ return _FUNCTIONNAME;}	
			set{ _FUNCTIONNAME=value;}
		}
		public string CLASSNAME
		{
			get{ return _CLASSNAME;}	
			set{ _CLASSNAME=value;}
		}
		public string ASSEMBLYNAME
		{
			get{ return _ASSEMBLYNAME;}	
			set{ _ASSEMBLYNAME=value;}
		}
		public string MEMO
		{
			get{ return _MEMO;}	
			set{ _MEMO=value;}
		}

		
		public IBaseInterface.ReturnObject SelectUAM_FUNCTION(string strWhere)
		{
            // IMAGENAME is returned in the DataSet although the class has no property for it.
            string sqlStr = @"select FUNCTIONID, FUNCTIONNAME, CLASSNAME, ASSEMBLYNAME, IMAGENAME, MEMO from UAM_FUNCTION " + strWhere;
			string errText = "";
			//调用父类中的执行方法
			System.Data.DataSet ds =  DBManager.ExecuteQuery(sqlStr,out errText);
			if(errText=="")	errText = sqlStr;
			return new IBaseInterface.ReturnObject(ds,errText);
		}



		public IBaseInterface.ReturnObject SelectAndCopy(string strWhere)
		{
            string sqlStr = @"select FUNCTIONID, FUNCTIONNAME, CLASSNAME, ASSEMBLYNAME, MEMO from UAM_FUNCTION " + strWhere;
			string errText = "";
			//调用父类中的执行方法
			System.Data.DataSet ds = DBManager.ExecuteQuery(sqlStr,out errText);
			// As in UAM_USER.SelectAndCopy, only the first row is copied and a failed or empty
			// query leaves the properties untouched.
			if (errText == "" && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				
				Type type = this.GetType();
				System.Reflection.PropertyInfo[] myArrayPropertyInfo = type.GetProperties();
				
				for (int i = 0; i < myArrayPropertyInfo.Length; i++)
				{
					System.Reflection.PropertyInfo pro = myArrayPropertyInfo[i];
					// Every property of this class is a string; each one present as a column is
					// assigned from the row, with DBNull turned into null.
					if (!row.Table.Columns.Contains(pro.Name)) continue;
					if (pro.GetType().ToString() == "System.Single")
					{
						pro.SetValue(this,(float)row[pro.Name],null);
					}
					else
						pro.SetValue(this,row.IsNull(pro.Name) ? null : row[pro.Name],null);
				}
			}
			if (errText == "") errText = sqlStr;
			return new IBaseInterface.ReturnObject(ds,errText);
		}

		/// <summary>
		/// Expects six items: 0 FUNCTIONID, 1 FUNCTIONNAME, 2 CLASSNAME, 3 ASSEMBLYNAME, 4 MEMO, 5
		/// IMAGENAME; IMAGENAME comes last here although SelectUAM_FUNCTION lists it before MEMO.
		/// </summary>
		public IBaseInterface.ReturnObject InsertUAM_FUNCTION(System.Collections.ArrayList ar)
		{
			string sqlStr = "insert into UAM_FUNCTION (FUNCTIONID, FUNCTIONNAME, CLASSNAME, ASSEMBLYNAME, MEMO, IMAGENAME) values ('" 
				+ SqlText.Escape(ar[0]) + "', '" 
				+ SqlText.Escape(ar[1]) + "', '" 
				+ SqlText.Escape(ar[2]) + "', '" 
				+ SqlText.Escape(ar[3]) + "', '"
                + SqlText.Escape(ar[4]) + "', '"
                + SqlText.Escape(ar[5]) + "')";
			string errText = "";
			//调用父类中的执行方法
			int rtn =  DBManager.ExecuteNonQuery(sqlStr,out errText);
			return new IBaseInterface.ReturnObject(rtn,errText);
		}

		public IBaseInterface.ReturnObject UpdateUAM_FUNCTION(System.Collections.ArrayList ar)
		{
			// FUNCTIONID is both set and matched from ar[0], so the key stays the same and only
			// the other five columns are rewritten.
			string sqlStr = "update UAM_FUNCTION set FUNCTIONID = '" 
				+ SqlText.Escape(ar[0]) + "', FUNCTIONNAME = '" 
				+ SqlText.Escape(ar[1]) + "', CLASSNAME = '" 
				+ SqlText.Escape(ar[2]) + "', ASSEMBLYNAME = '" 
				+ SqlText.Escape(ar[3]) + "', MEMO = '" 
				+ SqlText.Escape(ar[4]) + "', IMAGENAME = '" 
				+ SqlText.Escape(ar[5]) + "' where FUNCTIONID = '"
				+ SqlText.Escape(ar[0]) + "'";

			string errText = "";
			//调用父类中的执行方法
			int rtn =  DBManager.ExecuteNonQuery(sqlStr,out errText);
			return new IBaseInterface.ReturnObject(rtn,errText);
		}

		public IBaseInterface.ReturnObject DeleteUAM_FUNCTION(string strWhere)
		{
			// strWhere is appended verbatim; an empty string gives a DELETE with no condition,
			// which removes every row.
			string sqlStr = "delete from UAM_FUNCTION " + strWhere;
			string errText = "";
			//调用父类中的执行方法
			int rtn =  DBManager.ExecuteNonQuery(sqlStr,out errText);
			return new IBaseInterface.ReturnObject(rtn,errText);
		}

		public IBaseInterface.ReturnObject UpdateDataSet(System.Data.DataSet ds, string sqlstr)
		{
			string errText = "";
			bool bRes = DBManager.UpdateTable(ds.Tables[0],sqlstr,out errText);
			return new IBaseInterface.ReturnObject(bRes,errText);
		}


	

		public void Copy(UAM_FUNCTION par)
		{
			FUNCTIONID					=		par.FUNCTIONID;
			FUNCTIONNAME			=		par.FUNCTIONNAME;
			CLASSNAME			=		par.CLASSNAME;
			ASSEMBLYNAME			=		par.ASSEMBLYNAME;
			MEMO					=		par.MEMO;
		}


	}

	/// <summary>
	/// Holds one CXUSER.UAM_DEPARTMENT row and works on the department tree in which DEPARTMENTPID
	/// holds the parent's DEPARTMENTID.
	/// </summary>
	public class UAM_DEPARTMENT:	ServerFrameWork.IComponent
	{
		#region 声明变量
		private	System.String    _DEPARTMENTID;
		private System.String	  _DEPARTMENTNAME;
		private System.String	  _DESCRIPTION;
		/// <summary>
		/// Result accumulator shared through the instance between GetAllChildDpt, which resets it,
		/// and GetChildDpt, which appends to it.
		/// </summary>
		private string AChildDpt="";
		#endregion
		#region 初始化
		public UAM_DEPARTMENT()
		{
			
		}
		public string DEPARTMENTID
		{
			get{ return _DEPARTMENTID;}	
			set{ _DEPARTMENTID=value;}
		}
		public string DEPARTMENTNAME
		{
			get{ return _DEPARTMENTNAME;}	
			set{ _DEPARTMENTNAME=value;}
		}
		public string DESCRIPTION
		{
			get{ return _DESCRIPTION;}	
			set{ _DESCRIPTION=value;}
		}

		#endregion

		#region 添加方法

		#region 查询对象(UAM_DEPARTMENT)信息
		public IBaseInterface.ReturnObject SelectUAM_DEPARTMENT(string strWhere)
		{
			// DEPARTMENTPID is selected for callers that build the tree, though no property holds
			// it.
			string sqlStr = @"SELECT DEPARTMENTID, DEPARTMENTNAME, DESCRIPTION, DEPARTMENTPID FROM CXUSER.UAM_DEPARTMENT "+strWhere;;
			string errText = "";System.Data.DataSet ds=null;
			//调用父类中的执行方法
			try
			{
				// Exceptions are caught so a failing query still returns a ReturnObject, with a
				// null DataSet and the exception message as text.
				ds=DBManager.ExecuteQuery(sqlStr,out errText);
			}
			catch(Exception err)
			{
				Console.Write(err.Message);
				errText = err.Message;
			}
			if(errText=="")	errText = sqlStr;
			return new IBaseInterface.ReturnObject(ds,errText);
		}
		#endregion

		#region 查询*拷贝对象信息
		public IBaseInterface.ReturnObject SelectAndCopy(string strWhere)
		{
            string sqlStr = @"SELECT DEPARTMENTID, DEPARTMENTNAME, DESCRIPTION FROM CXUSER.UAM_DEPARTMENT " + strWhere;
			string errText = "";
			//调用父类中的执行方法
            System.Data.DataSet ds = DBManager.ExecuteQuery(sqlStr, out errText);
			if (errText == "" && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				
				Type type = this.GetType();
				System.Reflection.PropertyInfo[] myArrayPropertyInfo = type.GetProperties();
				
				for (int i = 0; i < myArrayPropertyInfo.Length; i++)
				{
					System.Reflection.PropertyInfo pro = myArrayPropertyInfo[i];
					if (!row.Table.Columns.Contains(pro.Name)) continue;
					if (pro.GetType().ToString() == "System.Single")
					{
						pro.SetValue(this,(float)row[pro.Name],null);
					}
					else
						pro.SetValue(this,row.IsNull(pro.Name) ? null : row[pro.Name],null);
				}
			}
			if (errText == "") errText = sqlStr;
			return new IBaseInterface.ReturnObject(ds,errText);
		}
		#endregion

		#region 插入对象(UAM_DEPARTMENT)信息
		public IBaseInterface.ReturnObject InsertUAM_DEPARTMENT(System.Collections.ArrayList ar)
		{
            // Expects four items: 0 DEPARTMENTID, 1 DEPARTMENTNAME, 2 DESCRIPTION, 3
            // DEPARTMENTPID.
            string sqlStr = "INSERT INTO CXUSER.UAM_DEPARTMENT (DEPARTMENTID, DEPARTMENTNAME, DESCRIPTION, DEPARTMENTPID) VALUES ('"
                + SqlText.Escape(ar[0]) + "', '"
                + SqlText.Escape(ar[1]) + "', '"
                + SqlText.Escape(ar[2]) + "', '"
                + SqlText.Escape(ar[3]) + "')";
			string errText = "";
			//调用父类中的执行方法
			int rtn =  DBManager.ExecuteNonQuery(sqlStr,out errText);
			return new IBaseInterface.ReturnObject(rtn,errText);
		}
		#endregion

		#region 更新对象(UAM_DEPARTMENT)信息
		public IBaseInterface.ReturnObject UpdateUAM_DEPARTMENT(System.Collections.ArrayList ar)
		{
            // Same four-item layout as the insert; ar[3] sets the parent, which moves the
            // department within the tree, and ar[0] selects the row.
            string sqlStr = "UPDATE CXUSER.UAM_DEPARTMENT SET DEPARTMENTPID = '"
                + SqlText.Escape(ar[3]) + "', DEPARTMENTNAME = '"
                + SqlText.Escape(ar[1]) + "', DESCRIPTION = '"
                + SqlText.Escape(ar[2]) + "' WHERE DEPARTMENTID = '"
                + SqlText.Escape(ar[0]) + "'";
			string errText = "";
			//调用父类中的执行方法
			int rtn =  DBManager.ExecuteNonQuery(sqlStr,out errText);
			return new IBaseInterface.ReturnObject(rtn,errText);
		}
		#endregion

		#region 删除对象(UAM_DEPARTMENT)信息
		/// <summary>
		/// Refuses to delete while the department still has child departments, users or roles,
		/// checked in that order; the first positive count returns 0 with a message, and the DELETE
		/// runs only when all three counts are zero.
		/// </summary>
		public IBaseInterface.ReturnObject DeleteUAM_DEPARTMENT(string DID)
		{
            string sqlStr = "SELECT COUNT(1) FROM CXUSER.UAM_DEPARTMENT WHERe DEPARTMENTPID='"+SqlText.Escape(DID)+"'";
			System.Data.DataSet ds=DBManager.ExecuteQuery(sqlStr);
			// COUNT(1) is read as text from the first cell of the first row and parsed; any value
			// above 0 blocks the delete.
			if(int.Parse(ds.Tables[0].Rows[0][0].ToString())>0)
			{
				return new IBaseInterface.ReturnObject(0,"所选部门其下还有子部门，不允许直接删除！");
			}
			sqlStr = "SELECT COUNT(1) FROM CXUSER.UAM_USER where DEPARTMENTID='"+SqlText.Escape(DID)+"'";
			ds=DBManager.ExecuteQuery(sqlStr);
			if(int.Parse(ds.Tables[0].Rows[0][0].ToString())>0)
			{
				return new IBaseInterface.ReturnObject(0,"该部门其下还有用户，不允许直接删除！");
			}
			sqlStr = "SELECT COUNT(1) FROM CXUSER.UAM_ROLE where DEPARTMENTID='"+SqlText.Escape(DID)+"'";
			ds=DBManager.ExecuteQuery(sqlStr);
			if(int.Parse(ds.Tables[0].Rows[0][0].ToString())>0)
			{
				return new IBaseInterface.ReturnObject(0,"该部门其下还有角色，不允许直接删除！");
			}
			sqlStr="DELETE FROM CXUSER.UAM_DEPARTMENT where DEPARTMENTID='"+SqlText.Escape(DID)+"'";
			//调用父类中的执行方法
			string errText = "";
			int rtn =  DBManager.ExecuteNonQuery(sqlStr,out errText);
			return new IBaseInterface.ReturnObject(rtn,errText);
		}
		#endregion

		#region 更新dataset
		public IBaseInterface.ReturnObject UpdateDataSet(System.Data.DataSet ds, string sqlstr)
		{
			string errText = "";
			bool bRes = DBManager.UpdateTable(ds.Tables[0],sqlstr,out errText);
			return new IBaseInterface.ReturnObject(bRes,errText);
		}
		#endregion

		#region 拷贝
		public void Copy(UAM_DEPARTMENT par)
		{
			DEPARTMENTID			=		par.DEPARTMENTID;
			DEPARTMENTNAME=par.DEPARTMENTNAME;
			DESCRIPTION=par.DESCRIPTION;
		}
		#endregion





		#endregion	

		/// <summary>
		/// Returns a comma-separated list of quoted department ids, the given one first and then
		/// its descendants level by level, ready for an SQL IN list; with D2 and D3 under D1 and D4
		/// under D3, passing D1 yields 'D1','D2','D3','D4'.
		/// </summary>
		public IBaseInterface.ReturnObject GetAllChildDpt(string DptID)
		{
			try
			{
				this.AChildDpt="'"+SqlText.Escape(DptID)+"'";
				string sDpt="'"+SqlText.Escape(DptID)+"'";
				string errText="";
				string sqlStr="SELECT * FROM CXUSER.UAM_DEPARTMENT";
				// Loads the whole department table once, so the walk below runs in memory rather
				// than one query per level.
				System.Data.DataSet ds=DBManager.ExecuteQuery(sqlStr,out errText);
				// When the query returns null or no rows, the result is just the quoted DptID.
				if(!(ds==null || ds.Tables[0].Rows.Count<=0))
				{
					GetChildDpt(ds.Tables[0],sDpt);
				}
				return new IBaseInterface.ReturnObject(this.AChildDpt);
			}
			catch(Exception err)
			{
				System.Diagnostics.Debug.WriteLine(err.ToString());
				// On any exception the result carries null instead of a partial list.
				return new IBaseInterface.ReturnObject(null);
			}
		}

		/// <summary>
		/// Walks one tree level per call: Dpt holds the quoted, comma-separated ids of the current
		/// level, and the children found become the next call's Dpt; recursion stops at a level
		/// with no children.
		/// </summary>
		private void GetChildDpt(DataTable tab,string Dpt)
		{
			string dptFilter="DEPARTMENTPID IN("+Dpt+")";
			// Each call replaces the previous RowFilter on the table's shared DefaultView.
			tab.DefaultView.RowFilter=dptFilter;
			if(tab.DefaultView.Count>0)
			{
				Dpt="";
				for(int i=0;i<tab.DefaultView.Count;i++)
				{
					// Each child goes into both the overall result and the next level's list, each
					// entry preceded by a comma.
					AChildDpt=AChildDpt+",'"+tab.DefaultView[i]["DEPARTMENTID"].ToString()+"'";
					Dpt=Dpt+",'"+tab.DefaultView[i]["DEPARTMENTID"].ToString()+"'";
				}
				// Drops the leading comma, so ",'D2','D3'" becomes "'D2','D3'" for the next IN
				// filter.
				Dpt=Dpt.Substring(1,Dpt.Length-1);
				GetChildDpt(tab,Dpt);
			}
			else
				return;
		}

	}
}
