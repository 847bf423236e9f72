/*
 * Serves user-related server calls against an Oracle database: login checking, shift codes,
 * operation and message logging, menu and role-menu maintenance, and a few utility queries. Every
 * public method builds SQL text or a stored-procedure call, runs it through the inherited
 * DBManager, and wraps the data and any error text in a ReturnObject. Login runs GetPurviewInfo,
 * then GetPurviewRow, SetUserInfo and GetCurrBc, and passwords always go through PasswdSecurity
 * before they reach SQL. Text placed inside quoted SQL literals goes through EscapeSql, while a
 * few queries bind OracleParameters named with ParamMark. New menu IDs come from reading the
 * current maximum and counting upward, so each insert depends on the read before it.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Xml ;
using System.Collections ;
using Core.Mes.IBaseInterface;
using Core.Mes.ServerFrameWork;

namespace Core.Mes.ServerCommon
{
	/// <summary>
	/// Holds no per-call state of its own; every method reads and writes the database through
	/// DBManager from its base class.
	/// </summary>
	public class UserInfoManager: IComponent
	{

		private object lockObj = new Object() ;
			 
		public UserInfoManager()
		{
		}
			 	



		#region 公共方法

		/// 
		/// <summary>功能:返回通行证是否通过。</summary>
		/// 
		public ReturnObject GetPurviewInfo( string userID, string passwd, string hostname, string ipaddress )
		{
			// Locking on the instance lets only one login check run at a time per UserInfoManager,
			// so concurrent logins queue behind the query.
			lock(this)
			{
				string err = "";

				// An empty err with a null row means no account matched; a non-empty err means the
				// query itself failed, and that text goes back to the client unchanged.
				DataRow dr = GetPurviewRow(userID,passwd,out err);
				if(err != "")
				{
					return new ReturnObject(null,err);
				}

				// Success needs a matched row whose MEMO value is not a null reference; every
				// other outcome falls through to error code 10009.
				if(dr != null && dr["MEMO"]!=null)
				{
					UserInfo ui = SetUserInfo(dr);

					return new ReturnObject(ui);
				}
				return new ReturnObject(null,10009,"用户名或密码错误！");
			}
		}

		#endregion

		///
		/// <summary>功能:返回通行证是否通过 。</summary>
		///
		private DataRow GetPurviewRow( string userID,string passwd ,out string err )
		{
			// Joins authorization, role, user and department rows. The login ID matches
			// case-insensitively, but the stored password is uppercased and compared with the hash
			// exactly as PasswdSecurity returns it, so a match requires that hash to contain no
			// lowercase letters. Because the join runs through the department table, a user whose
			// DEPARTMENTID has no department row cannot log in.
			string strSql = "SELECT A.*, B.MEMO, C.NAME, C.BB, C.BC, B.ROLENAME, " + 
				" C.DEPARTMENTID, D.DEPARTMENTNAME " + 
				" FROM CXUSER.UAM_AUTHORIZATION A, CXUSER.UAM_ROLE B, CXUSER.UAM_USER C, " + 
				" CXUSER.UAM_DEPARTMENT D " + 
				" WHERE A.USERID = C.USERID " + 
				" AND A.ROLEID = B.ROLEID " + 
				" AND C.DEPARTMENTID=D.DEPARTMENTID " + 
				" AND  UPPER(A.LOGINID) = UPPER('" + EscapeSql(userID) + "') AND UPPER(PASSWD) = '"+EscapeSql(PasswdSecurity(userID, passwd))+"'" ;


			err = "";

			DataSet ds = base.DBManager.ExecuteQuery (strSql,out err);
			if(err != "")
				return null;
			// Only the first row is used; if a login has several authorization rows, the role
			// taken is whichever the database returns first, since the query has no ORDER BY.
			if(ds.Tables[0].Rows.Count == 0)
			{
				return null;
			}
			return ds.Tables[0].Rows[0];
		}

		/// <summary>
		/// Loads a file from the CA folder relative to the working directory. Clearing XmlResolver
		/// stops the loader from fetching external resources the file refers to, and any load
		/// failure yields null instead of an exception.
		/// </summary>
		private XmlDocument ReadXmlDoc(string fileName)
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			try
			{
				xmldoc.Load("CA\\" + fileName);
				return xmldoc;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Copies one login row into a UserInfo. Missing department and role values become empty
		/// strings, while BB and BC get fixed fallback codes. The BC value is stored raw in UserRz
		/// and also turned into a shift code through GetCurrBc, so UserBc depends on the server
		/// clock at the moment of login.
		/// </summary>
		private UserInfo SetUserInfo( DataRow dr )
		{
			UserInfo ui ;
	
			try
			{
				ui = new UserInfo();
				ui.LoginID = dr["LOGINID"].ToString();
				ui.UserID = dr["USERID"].ToString();
				ui.UserDepID = GetNoNullStr(dr["DEPARTMENTID"]);
				ui.UserDepName = GetNoNullStr(dr["DEPARTMENTNAME"]);
				ui.UserRoleID = GetNoNullStr(dr["ROLEID"]);
				ui.UserRoleName = GetNoNullStr(dr["ROLENAME"]);

				if (dr["NAME"]==null || dr["NAME"]==System.DBNull.Value)
					ui.UserName ="";
				else
					ui.UserName =dr["NAME"].ToString();

				if (dr["BB"]==null || dr["BB"]==System.DBNull.Value)
					ui.UserBb="300305";
				else
					ui.UserBb=dr["BB"].ToString();

				// With no BC, UserRz becomes "1" and UserBc gets the same 300205 code that
				// GetCurrBc returns for an unrecognised value. Example: BC = "2" at 09:00 gives
				// UserRz "2" and UserBc "300201".
				if (dr["BC"]==null || dr["BC"]==System.DBNull.Value)
				{
					ui.UserRz="1";
					ui.UserBc="300205";
				}
				else
				{
					ui.UserRz=dr["BC"].ToString();
					ui.UserBc=GetCurrBc(dr["BC"].ToString());
				}

				return ui;
			}
			catch (Exception ex)
			{
				throw(ex);
			}
		}

		/// <summary>
		/// Maps both a null reference and DBNull to the empty string, so the UserInfo fields filled
		/// through it are never null.
		/// </summary>
		private string GetNoNullStr(object obj)
		{
			if (obj == null || obj == System.DBNull.Value)
			{
				return "";
			}
			else
				return obj.ToString();
		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal: it's
		/// becomes it''s. Null is returned as null, which string.Format and concatenation then
		/// render as nothing.
		/// </summary>
		private string EscapeSql(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}

		///
		/// <summary>功能:RecordLoginInfo。</summary>
		///
		private void RecodeLoginInfo(string vLoginID,
			string vUserName, string vUSERHOSTNAME, string vUSERIPADRESS,
			string vIsLogin)
		{
			// Builds five string parameters whose names and order must match the stored
			// procedure's signature, and the values array below is filled in the same index order.
			System.Data.OracleClient.OracleParameter[]  objparam = new System.Data.OracleClient.OracleParameter[5];
			Object[] objValueparam = new Object[5];
			System.Collections.ArrayList al = new ArrayList();
			objparam[0] = new System.Data.OracleClient.OracleParameter();
			objparam[0].ParameterName = "vLoginID";
			objparam[0].DbType = System.Data.DbType.String;
			objparam[0].Size =20;
			objparam[1] = new System.Data.OracleClient.OracleParameter();
			objparam[1].ParameterName = "vUserName";
			objparam[1].DbType = System.Data.DbType.String;
			objparam[1].Size =20;
			objparam[2] = new System.Data.OracleClient.OracleParameter();
			objparam[2].ParameterName = "vUSERHOSTNAME";
			objparam[2].DbType = System.Data.DbType.String;
			objparam[2].Size =100;
			objparam[3] = new System.Data.OracleClient.OracleParameter();
			objparam[3].ParameterName = "vUSERIPADRESS";
			objparam[3].DbType = System.Data.DbType.String;
			objparam[3].Size =20;
			objparam[4] = new System.Data.OracleClient.OracleParameter();
			objparam[4].ParameterName = "vIsLogin";
			objparam[4].DbType = System.Data.DbType.String;
			objparam[4].Size =20;

			objValueparam[0] = vLoginID;
			objValueparam[1] = vUserName;
			objValueparam[2] = vUSERHOSTNAME;
			objValueparam[3] = vUSERIPADRESS;
			objValueparam[4] = vIsLogin;
				
			string err ="";
			// The call's error text and any exception are both discarded, so a logging failure
			// never changes what the caller sees.
			try
			{
				//调用存储过程，进行相关信息的记录
				base.DBManager.ExecuteNonQuery("pub_useroperatemanager.pPub_Logininfo_Add" ,CommandType.StoredProcedure,objparam,objValueparam,ref al,out err) ;
			}
			catch
			{

			}

		}

		/// 
		/// <summary>功能:通行证信息日志。</summary>
		/// 
		public ReturnObject RecodeExitInfo(string vLoginID,
			string vUserName, string vUSERHOSTNAME, string vUSERIPADRESS)
		{
			// Records a logout through the shared login-log procedure with a fixed status string,
			// and always reports success whether or not the log row was written.
			RecodeLoginInfo(vLoginID, vUserName, vUSERHOSTNAME, vUSERIPADRESS, "退出"); 
			return new ReturnObject();
		}

		/// 
		/// <summary>功能:保存操作日志。</summary>
		/// 
		public ReturnObject RecodeOperateInfo(string vLoginID,
			string vUserName, string vUSERHOSTNAME, string vUSERIPADRESS,string vOPERATETYPE, string vOPERATEOBJECT,string vREMARK)
		{
			// Same pattern as the login log with seven parameters: the four identity fields plus
			// operation type, object and remark, declared at 50, 100 and 200 characters.
			System.Data.OracleClient.OracleParameter[]  objparam = new System.Data.OracleClient.OracleParameter[7];
			Object[] objValueparam = new Object[7];
			System.Collections.ArrayList al = new ArrayList();
			objparam[0] = new System.Data.OracleClient.OracleParameter();
			objparam[0].ParameterName = "vLoginID";
			objparam[0].DbType = System.Data.DbType.String;
			objparam[0].Size =20;
			objparam[1] = new System.Data.OracleClient.OracleParameter();
			objparam[1].ParameterName = "vUserName";
			objparam[1].DbType = System.Data.DbType.String;
			objparam[1].Size =20;
			objparam[2] = new System.Data.OracleClient.OracleParameter();
			objparam[2].ParameterName = "vUSERHOSTNAME";
			objparam[2].DbType = System.Data.DbType.String;
			objparam[2].Size =100;
			objparam[3] = new System.Data.OracleClient.OracleParameter();
			objparam[3].ParameterName = "vUSERIPADRESS";
			objparam[3].DbType = System.Data.DbType.String;
			objparam[3].Size =20;
			objparam[4] = new System.Data.OracleClient.OracleParameter();
			objparam[4].ParameterName = "vOPERATETYPE";
			objparam[4].DbType = System.Data.DbType.String;
			objparam[4].Size =50;
			objparam[5] = new System.Data.OracleClient.OracleParameter();
			objparam[5].ParameterName = "vOPERATEOBJECT";
			objparam[5].DbType = System.Data.DbType.String;
			objparam[5].Size =100;
			objparam[6] = new System.Data.OracleClient.OracleParameter();
			objparam[6].ParameterName = "vREMARK";
			objparam[6].DbType = System.Data.DbType.String;
			objparam[6].Size =200;
			
			objValueparam[0] = vLoginID;
			objValueparam[1] = vUserName;
			objValueparam[2] = vUSERHOSTNAME;
			objValueparam[3] = vUSERIPADRESS;
			objValueparam[4] = vOPERATETYPE;
			objValueparam[5] = vOPERATEOBJECT;
			objValueparam[6] = vREMARK;
			
			string err ="";
			// Failures are swallowed here too, so the empty ReturnObject at the end is returned
			// even when nothing was recorded.
			try
			{
				//调用存储过程，进行相关信息的记录
				base.DBManager.ExecuteNonQuery("pub_useroperatemanager.pPub_UserOperate_Add" ,CommandType.StoredProcedure,objparam,objValueparam,ref al,out err) ;
			}
			catch
			{

			}
			return new ReturnObject();
		}

		///
		/// <summary>功能:返回当前班次。</summary>
		///
		private string GetCurrBc(string bc)
		{
			// Maps a shift-pattern value and the server's local time to a code. Pattern "3" splits
			// the day at 08:00 and 16:00: 10:30 gives 300201, 17:30 gives 300202, 03:00 gives
			// 300203. Pattern "2" splits at 08:00 and 20:00: 19:59 gives 300201, while 20:00 or
			// 06:00 gives 300203. Any other pattern gives 300205.
			DateTime dt = System.DateTime.Now;
			// Trim lets a padded value such as "3 " still match; a null bc would throw here, but
			// SetUserInfo only passes non-null values.
			switch (bc.Trim())
			{
				case "3":
					if (dt >= new DateTime(dt.Year,dt.Month,dt.Day,8,0,0)
						&& dt < new DateTime(dt.Year,dt.Month,dt.Day,16,0,0))
						return "300201";
					else if (dt >= new DateTime(dt.Year,dt.Month,dt.Day,16,0,0)
						&& dt <= new DateTime(dt.Year,dt.Month,dt.Day,23,59,59))
						return "300202";
					else if(dt >= new DateTime(dt.Year,dt.Month,dt.Day,0,0,0)
						&& dt < new DateTime(dt.Year,dt.Month,dt.Day,8,0,0))
						return "300203";
					// If none of the three windows matched, break falls through to the default
					// code below.
					break;
				case "2":
					if (dt >= new DateTime(dt.Year,dt.Month,dt.Day,8,0,0)
						&& dt < new DateTime(dt.Year,dt.Month,dt.Day,20,0,0))
						return "300201";
					else return "300203";
			}
			return "300205";
		}

		/// 
		/// <summary>功能:获取班组。</summary>
		/// 
		public ReturnObject GetBz(string strWhere)
		{
			// Lists base-info rows for one sort code, aliased to BASECODE and BASENAME and ordered
			// by the first column. On an exception the client still receives an empty DataSet
			// together with the message.
			string strSql= string.Format("select ID_ BASECODE, NAME_ BASENAME "+
				"from scm_base_info where SORT_CODE = '{0}' order by 1" ,EscapeSql(strWhere));
			string err = "";
			try
			{
				DataSet ds = base.DBManager.ExecuteQuery (strSql,out err);
				return new ReturnObject(ds,err);

			}
			catch (Exception ex)
			{
				return new ReturnObject(new DataSet() ,ex.Message + "\n" + err);
			}
		}

		/// 
		/// <summary>功能:设置当前班次。</summary>
		/// 
		public ReturnObject SetBz(string userID,string Bc,string Bb)
		{
			// Overwrites both BC and BB for one user; the affected-row count is the result, so 0
			// means no user had that ID. A new BC shows up in UserBc only at the user's next
			// login, when SetUserInfo runs again.
			string strSql=string.Format(" update UAM_USER set BC = '{0}', BB = '{1}' where USERID = '{2}' " ,EscapeSql(Bc) ,EscapeSql(Bb) ,EscapeSql(userID));
			string err="";
			try
			{
				int rows = base.DBManager.ExecuteNonQuery (strSql,out err);
				return new ReturnObject(rows,err);

			}
			catch (Exception ex)
			{
				return new ReturnObject(new DataSet(),ex.Message + "\n" + err);
			}
		}

		/// <summary>
		/// Every password, at login and when changing it, passes through this hash together with
		/// the login ID, so the same call must be used everywhere a password is compared or stored.
		/// </summary>
		private string PasswdSecurity(string loginID, string pwd)
		{
            return Passwd.Hash(loginID, pwd);
			
		}

		public ReturnObject GetServerList()
		{
			// The path is relative to the process's working directory, so the file must sit where
			// the server is started from.
			bool isExists = System.IO.File.Exists("MesServer.xml");
			if(!isExists)
			{
				return new ReturnObject(null,"未找到服务配置文件！");
			}

			DataSet ds = new DataSet();
			// ReadXml infers tables from the element structure; a file that yields no tables is
			// reported as a configuration error.
			ds.ReadXml("MesServer.xml");
			
			if(ds.Tables.Count==0)
				return new ReturnObject(null,"配置文件设置错误！");

			// AcceptChanges marks the loaded rows Unchanged, so the DataSet does not report them
			// as newly added rows.
			ds.AcceptChanges();
			
			return new ReturnObject(ds);
		}

		public ReturnObject ChangePasswd(string loginID, string passwd, string passwdNew)
		{
			// Placeholders {0}, {1} and {2} are the login, the old hash and the new hash. The
			// WHERE clause is the old-password check: a wrong old password or unknown login
			// updates 0 rows with err still empty, so callers must test the row count. Unlike at
			// login, loginid is compared here without UPPER, so it must match the stored case.
			string strSql = string.Format(" update UAM_AUTHORIZATION set passwd = '{2}' where loginid = '{0}' and passwd = '{1}' " ,
				EscapeSql(loginID) ,EscapeSql(PasswdSecurity(loginID, passwd)) , EscapeSql(PasswdSecurity(loginID, passwdNew)));
			string err="";
			try
			{
				int rows = base.DBManager.ExecuteNonQuery (strSql,out err);
				return new ReturnObject(rows,err);

			}
			catch (Exception ex)
			{
				return new ReturnObject(new DataSet(),ex.Message + "\n" + err);
			}
		}

		#region 消息提示

		public ReturnObject GetUserMessage()
		{
			// Returns notices whose ISVALID is '0' and whose EMADLINE is still later than the
			// database clock, newest edit first.
			string strSql = "select MESSAGE, PROMULGATOR,EDITTIME, PRI_ from PUB_USERMESSAGE where ISVALID = '0' and EMADLINE > sysdate order by edittime desc " ;
			string err="";
			try
			{
				DataSet ds = base.DBManager.ExecuteQuery (strSql,out err);
				return new ReturnObject(ds,err);

			}
			catch (Exception ex)
			{
				return new ReturnObject(new DataSet(),ex.Message + "\n" + err);
			}
		}


		/// 
		/// <summary>功能:获取PUB_MESSAGE接收消息列表</summary>
		/// 
		public ReturnObject GetMessage(string strWhere)
		{
			// Rows with GETFLAG equal to '1' are left out, and a null GETFLAG also fails the <>
			// test in SQL, so such rows are left out as well. The argument is compared with
			// SENDPERSONCODE.
			string strSql = string.Format("select * from pub_message where GETFLAG <> '1' and SENDPERSONCODE = '{0}' " ,EscapeSql(strWhere));
			string err="";
			try
			{
				DataSet ds = base.DBManager.ExecuteQuery (strSql,out err);
				return new ReturnObject(ds,err);

			}
			catch (Exception ex)
			{
				return new ReturnObject(new DataSet(),ex.Message + "\n" + err);
			}
		}


		/// 
		/// <summary>功能: 发送消息。</summary>
		/// 
		public ReturnObject SendMessage( string vSendPerson, string vSendPersonCode, string vInfo ,string vGetPerson )
		{
			string err = "";

			
			// Five inputs and two outputs in the stored procedure's order; the output values set
			// below are placeholders for the procedure to overwrite.
			OracleParameter[]		objparam = new OracleParameter[7];
			Object[]				objValueparam = new Object[7];
			ArrayList	al = new ArrayList()	;
			err = "";

			objparam[0]			= new OracleParameter();
			objparam[0].ParameterName	= "vID";
			objparam[0].Direction		= ParameterDirection.Input;
			objparam[0].DbType			= System.Data.DbType.String;
			objparam[0].Size			=20;
			objparam[1]			= new OracleParameter();
			objparam[1].ParameterName	= "vSendPerson";
			objparam[1].Direction		= ParameterDirection.Input;
			objparam[1].DbType			= System.Data.DbType.String;
			objparam[1].Size			=20;
			objparam[2]			= new OracleParameter();
			objparam[2].ParameterName	= "vSendPersonCode";
			objparam[2].Direction		= ParameterDirection.Input;
			objparam[2].DbType			= System.Data.DbType.String;
			objparam[2].Size			=20;
			objparam[3]			= new OracleParameter();
			objparam[3].ParameterName	= "vInfo";
			objparam[3].Direction		= ParameterDirection.Input;
			objparam[3].DbType			= System.Data.DbType.String;
			objparam[3].Size			=200;
			objparam[4]			= new OracleParameter();
			objparam[4].ParameterName	= "vGetPerson";
			objparam[4].Direction		= ParameterDirection.Input;
			objparam[4].DbType			= System.Data.DbType.String;
			objparam[4].Size			=20;
			
			objparam[5]			= new OracleParameter();
			objparam[5].ParameterName	= "vRESULT";
			objparam[5].Direction		= ParameterDirection.Output;
			objparam[5].DbType			= System.Data.DbType.Int16;

			objparam[6]			= new OracleParameter();
			objparam[6].ParameterName	= "vMESSAGE";
			objparam[6].Direction		= ParameterDirection.Output;
			objparam[6].DbType			= System.Data.DbType.String;
			objparam[6].Size			=200;
			
			// Each message gets a new GUID string as its ID, so repeated sends never reuse one.
			objValueparam[0]	= System.Guid.NewGuid().ToString();
			objValueparam[1]	= vSendPerson;
			objValueparam[2]	= vSendPersonCode;
			objValueparam[3]	= vInfo;
			objValueparam[4]	= vGetPerson;
			objValueparam[5]	= 0;
			objValueparam[6]	= "";

			try
			{
				//调用存储过程，
				base.DBManager.ExecuteNonQuery("pub_MessageManager.pPub_Message_Send" ,CommandType.StoredProcedure,objparam,objValueparam,ref al,out err) ;
				// The ArrayList passed by ref is returned as the result, carrying whatever the
				// call placed in it; an exception returns -1 instead, so clients must check what
				// RealObject holds.
				return new ReturnObject(al,err); 
			}
			catch (Exception ex)
			{
				return new ReturnObject(-1 ,ex.Message + "\n" + err);
			}

		}

		/// 
		/// <summary>功能: 确认消息。</summary>
		/// 
		public ReturnObject AffirmMessage( string vID)
		{
			string err = "";

			// Confirms one message by ID through the message package, with the same two output
			// slots and the same result handling as SendMessage.
			OracleParameter[]		objparam = new OracleParameter[3];
			Object[]				objValueparam = new Object[3];
			ArrayList	al = new ArrayList()	;
			err = "";

			objparam[0]			= new OracleParameter();
			objparam[0].ParameterName	= "vID";
			objparam[0].Direction		= ParameterDirection.Input;
			objparam[0].DbType			= System.Data.DbType.String;
			objparam[0].Size			=20;
			objparam[1]			= new OracleParameter();
			objparam[1].ParameterName	= "vRESULT";
			objparam[1].Direction		= ParameterDirection.Output;
			objparam[1].DbType			= System.Data.DbType.Int16;

			objparam[2]			= new OracleParameter();
			objparam[2].ParameterName	= "vMESSAGE";
			objparam[2].Direction		= ParameterDirection.Output;
			objparam[2].DbType			= System.Data.DbType.String;
			objparam[2].Size			=200;
			
			objValueparam[0]	= vID;
			objValueparam[1]	= 0;
			objValueparam[2]	= "";

			try
			{
				//调用存储过程，
				base.DBManager.ExecuteNonQuery("pub_MessageManager.pPub_Message_Affirm" ,CommandType.StoredProcedure,objparam,objValueparam,ref al,out err) ;
				return new ReturnObject(al,err); 
			}
			catch (Exception ex)
			{
				return new ReturnObject(-1 ,ex.Message + "\n" + err);
			}

		}

		#endregion


		/// <summary>
		/// 获取组件数据刷新时间
		/// </summary>
		public override int maxValue
		{
			get
			{
				// Returns the constant 30, and minValue returns 20; neither reads any
				// configuration.
				return 30;
			}
		}
		/// <summary>
		/// 返回组件数据刷新间隔
		/// </summary>
		public override int minValue
		{
			get
			{
				return 20;
			}
		}

		#region 菜单设置
		/// <summary>
		/// 取所有菜单
		/// </summary>
		/// <returns></returns>
		public ReturnObject selectPT_MenuInfo()
		{
			// Ordering by PARENTID then XH groups children under each parent in display order,
			// with REMARK breaking ties. There is no try/catch, so a database exception reaches
			// the caller.
			string strSql = "SELECT ID_,CAPTION,PARENTID,XH FROM CXUSER.PT_MENUINFO ORDER BY PARENTID,XH,REMARK" ;
			string err ="";

			DataSet ds= base.DBManager.ExecuteQuery (strSql,out err);

			return new ReturnObject(ds,err);
		}

		/// <summary>
		/// 更新菜单顺序
		/// </summary>
		/// <returns></returns>
		public ReturnObject updatePT_MenuPos(DataTable dt)
		{
			try
			{
				string err="";
				// The select text tells UpdateTable which table and columns the DataTable's rows
				// map to; errors come back in err and exceptions as their message.
				base.DBManager.UpdateTable ( dt , "SELECT ID_,CAPTION,PARENTID,XH FROM CXUSER.PT_MENUINFO WHERE XH IS NOT NULL",out err);
				return new ReturnObject(null,err);

			}
			catch(Exception ex)
			{
				return new ReturnObject(null,ex.Message);

			}
		}
		/// <summary>
		/// 取菜单列表
		/// </summary>
		/// <param name="filter">菜单名、键值、分组、备注中须含的文字，空串为不限</param>
		/// <returns></returns>
		public ReturnObject GetPt_menuinfo(string[] filter)
		{
			// filter must hold at least four entries, matched to cols by index. An empty entry
			// adds no condition, but a null entry is not skipped and is bound as a parameter.
			string[] cols = { "caption", "upper(key_)", "upper(category)", "upper(remark)" };
			string strWhere = "";
			ArrayList objparam = new ArrayList(), objValueparam = new ArrayList();
			for(int i = 0; i < cols.Length; i++)
			{
				if(filter[i] == "") continue;
				// Example: filter {"", "ab", "", ""} adds " and upper(key_) like upper('%' ||
				// <mark>vF1 || '%')", so a KEY_ containing AB in any case matches. The caption
				// column gets no upper on either side, so caption matching is case-sensitive.
				// Parameter names keep the column index, so vF1 is used even when vF0 was skipped.
				strWhere += string.Format(" and {0} like {1}('%' || {2}vF{3} || '%') ", cols[i], i == 0 ? "" : "upper", ParamMark, i);
				objparam.Add(new OracleParameter("vF" + i, OracleType.VarChar));
				objValueparam.Add(filter[i]);
			}
			// WHERE 1=1 lets every generated condition start with "and", and with no filters the
			// query lists every menu.
			string strSql= string.Format("SELECT * FROM CXUSER.PT_MENUINFO WHERE 1=1 {0} ORDER BY CATEGORY, CAPTION" ,
				strWhere);
			string err = "";

			try
			{
				DataSet ds = base.DBManager.ExecuteQuery (strSql,(IDataParameter[])objparam.ToArray(typeof(IDataParameter)),objValueparam.ToArray(),out err);
				return new ReturnObject(ds,err);

			}
			catch (Exception ex)
			{
				return new ReturnObject(new DataSet(),ex.Message + "\n" + err);
			}
		}

		/// <summary>
		/// 新增菜单_
		/// </summary>
		/// <returns>-2键值重复 ; -1异常</returns>
		public ReturnObject InsertPt_menuinfo(string vkey, string vCategory, string vCaption, string vRemark, string vType)
		{
			string err="";
			DataSet ds =null;
			string winID ="";
			object scalar=null;
			int keyCount = 0;
			// Runs three separate statements: a duplicate-key count, a read of the largest numeric
			// ID_, then the insert.
			string strSql = string.Format("SELECT COUNT(1) FROM CXUSER.PT_MENUINFO WHERE KEY_ = '{0}'" ,
				EscapeSql(vkey) );
			try
			{
				ds = base.DBManager.ExecuteQuery (strSql,out err);
			}
			catch(Exception ex)
			{
				return new ReturnObject(null,ex.Message +"\n" + err );
			}

			// COUNT always yields one row, so the first cell always exists.
			scalar= ds.Tables[0].Rows[0][0];
			if(scalar == null || scalar== System.DBNull.Value)
			{
				keyCount =0;
			}
			else
			{
				keyCount = Convert.ToInt32(scalar) ;
			}

			if(keyCount>0)
			{
				return new ReturnObject(null,"键值重复！请重新输入！");
			}

			// TO_NUMBER requires every existing ID_ to be numeric text; otherwise the query fails
			// and the exception message is returned.
			strSql = "SELECT MAX(TO_NUMBER(ID_)) FROM CXUSER.PT_MENUINFO " ;

			try
			{
				ds = base.DBManager.ExecuteQuery (strSql,out err);
			}
			catch(Exception ex)
			{
				return new ReturnObject(null,ex.Message +"\n" + err );
			}

			scalar= ds.Tables[0].Rows[0][0];
			// An empty table gives NULL from MAX and the first ID becomes "0"; otherwise it is one
			// above the maximum, so 41 gives "42".
			if(scalar == null || scalar== System.DBNull.Value)
			{
				winID="0";
			}
			else
			{
				winID =Convert.ToString(Convert.ToInt32(scalar)+1) ;
			}

			strSql = string.Format("INSERT INTO CXUSER.PT_MENUINFO (ID_, KEY_, CATEGORY, CAPTION, REMARK, TYPE)  VALUES  ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}') " ,
				 winID ,EscapeSql(vkey) ,EscapeSql(vCategory) ,EscapeSql(vCaption) ,EscapeSql(vRemark),EscapeSql(vType) );

			err ="";
			try
			{
				base.DBManager.ExecuteNonQuery (strSql,out err) ;
				// On success the new ID string is the result; ImpPt_usermenuinfo treats a non-null
				// result with empty error text as an imported row.
				return new ReturnObject(winID,err);
			}
			catch (Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}
		}

		/// <summary>
		/// 导入工具栏布局中的菜单，已有的键值跳过
		/// </summary>
		/// <returns>导入的菜单数</returns>
		public ReturnObject ImpPt_usermenuinfo(ArrayList keys, ArrayList categories, ArrayList captions)
		{
			// keys, categories and captions are parallel lists, and the latter two must have at
			// least keys.Count entries. Each key goes to InsertPt_menuinfo with empty remark and
			// type, so existing keys are refused by its duplicate check and counted as skipped.
			ArrayList imported = new ArrayList();
			for(int i = 0; i < keys.Count; i++)
			{
				ReturnObject ro = InsertPt_menuinfo(Convert.ToString(keys[i]), Convert.ToString(categories[i]), Convert.ToString(captions[i]), "", "");
				if(ro.RealObject != null && ro.ErrMessage == "")
					imported.Add(keys[i]);
			}
			// Example: five keys with two already present give the result 3 and a message naming
			// the three imported keys. ToArray(typeof(string)) requires every imported key to be a
			// string, or it throws.
			return new ReturnObject(imported.Count, string.Format("导入菜单 {0} 个，跳过 {1} 个：{2}",
				imported.Count, keys.Count - imported.Count, string.Join(", ", (string[])imported.ToArray(typeof(string)))));
		}

		/// <summary>
		/// 按键值取菜单ID_
		/// </summary>
		/// <returns>ID_，没有时为空串</returns>
		public ReturnObject FindIdFromKey(string key)
		{
			// Binds the key as a parameter instead of embedding it in the SQL text. An error, no
			// table or no match all give an empty string, and only err tells them apart.
			OracleParameter[] objparam = new OracleParameter[] { new OracleParameter() };
			objparam[0].ParameterName = "vKey";
			objparam[0].DbType = System.Data.DbType.String;
			string err = "";
			DataSet ds = base.DBManager.ExecuteQuery("SELECT ID_ FROM CXUSER.PT_MENUINFO WHERE KEY_ = " + ParamMark + "vKey", objparam, new object[] { key }, out err);
			if(err != "" || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				return new ReturnObject("", err);
			return new ReturnObject(ds.Tables[0].Rows[0][0].ToString(), err);
		}

		/// <summary>
		/// 更改菜单_
		/// </summary>
		/// <returns>-1异常</returns>
		public ReturnObject UpdatePt_menuinfo(string vID, string vkey, string vCategory, string vCaption, string vRemark, string vType)
		{
			// Rewrites every editable column of the row with this ID_, so callers must pass
			// current values for fields they do not mean to change. An unknown ID updates nothing
			// and still reports no error.
			string strSql = string.Format("UPDATE CXUSER.PT_MENUINFO SET KEY_ = '{0}', CATEGORY = '{1}',  CAPTION = '{2}', REMARK = '{3}', TYPE='{4}' WHERE ID_ = '{5}'  " ,
				EscapeSql(vkey) ,EscapeSql(vCategory) ,EscapeSql(vCaption) ,EscapeSql(vRemark) ,EscapeSql(vType),EscapeSql(vID) );

			string err ="";
			try
			{
				base.DBManager.ExecuteNonQuery (strSql,out err) ;
				return new ReturnObject(null,err);
			}
			catch (Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}
		}


		/// <summary>
		/// 删除菜单
		/// </summary>
		/// <returns></returns>
		public ReturnObject DeletePt_menuinfo(string vID)
		{
			// Refuses deletion while any role-menu row references this menu, then while any menu
			// names it as PARENTID; only after both checks pass are the menu row and its role-menu
			// rows deleted. Each statement runs on its own, so a failure after the first delete
			// leaves the menu removed.
			string strSql = string.Format("SELECT COUNT(1) FROM CXUSER.PT_USERMENUINFO WHERE MENUID = '{0}' " ,
				EscapeSql(vID) );
			string err ="";
			DataSet ds ;

			try
			{
				ds= base.DBManager.ExecuteQuery (strSql,out err);
				if (int.Parse(ds.Tables[0].Rows[0][0].ToString())>0)
					return new ReturnObject(null,"该菜单已被配置到角色菜单中去，请先在角色菜单中删除！");
			}
			catch( Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}

			strSql = string.Format("SELECT COUNT(1) FROM CXUSER.PT_MENUINFO WHERE PARENTID = '{0}' " ,
				EscapeSql(vID) );
			err ="";
			try
			{
				ds= base.DBManager.ExecuteQuery (strSql,out err);
				if (int.Parse(ds.Tables[0].Rows[0][0].ToString())>0)
					return new ReturnObject(null,"该菜单其下还有子菜单，不可直接删除！");
			}
			catch( Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}

			strSql = string.Format("DELETE FROM CXUSER.PT_MENUINFO WHERE ID_ = '{0}' " ,
				EscapeSql(vID) );
			err ="";
			try
			{
				base.DBManager.ExecuteNonQuery (strSql,out err) ;
			}
			catch (Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}

			strSql = string.Format("DELETE FROM CXUSER.PT_USERMENUINFO WHERE MENUID = '{0}' " ,
				EscapeSql(vID) );
			err ="";
			try
			{
				base.DBManager.ExecuteNonQuery (strSql,out err) ;
				return new ReturnObject(null,err);
			}
			catch (Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}
		}

		/// <summary>
		/// 角色菜单复制
		/// </summary>
		/// <returns>-1异常</returns>
		public ReturnObject PlastPt_menuinfo(string oldRole,string newRole)
		{
			// Replaces newRole's menu rows with copies of oldRole's: delete the target's rows,
			// read the largest ID_, read the source rows, then insert each copy. Because the
			// delete runs first, passing the same role for both leaves it with no rows.
			string strSql = string.Format("DELETE FROM CXUSER.PT_USERMENUINFO WHERE ROLEID = '{0}' " ,
				EscapeSql(newRole) );
			string err ="";
			try
			{
				base.DBManager.ExecuteNonQuery (strSql,out err) ;
			}
			catch (Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}

			strSql = "SELECT MAX(TO_NUMBER(ID_)) FROM CXUSER.PT_USERMENUINFO " ;
			int id = 0;
			DataSet ds=null;
			try
			{
				ds= base.DBManager.ExecuteQuery (strSql,out err);
			}
			catch (Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}

			// An empty table gives NULL from MAX, so numbering starts from 0 and the first copy
			// gets ID 1.
			object maxID= ds.Tables[0].Rows[0][0];
			if(maxID == null || maxID== System.DBNull.Value)
			{
				id=0;
			}
			else
			{
				id = Convert.ToInt32(maxID );
			}

			strSql=string.Format("SELECT * FROM CXUSER.PT_USERMENUINFO WHERE ROLEID = '{0}'",
				EscapeSql(oldRole)) ;
			try
			{
				ds= base.DBManager.ExecuteQuery (strSql,out err);
			}
			catch (Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}

			for(int i = 0; i< ds.Tables[0].Rows.Count ; i++)
			{
				// IDs continue from the maximum: with a maximum of 120 and three source rows the
				// copies get 121, 122 and 123.
				id++;

				strSql = string.Format("INSERT INTO CXUSER.PT_USERMENUINFO (ID_, ROLEID, MENUID, SETINFO)  VALUES  ('{0}', '{1}', '{2}', '{3}' ) " ,
					 Convert.ToString(id) ,EscapeSql(newRole) ,EscapeSql(ds.Tables[0].Rows[i]["MENUID"].ToString()) ,EscapeSql(ds.Tables[0].Rows[i]["SETINFO"].ToString()) );

				err ="";
				try
				{
					base.DBManager.ExecuteNonQuery (strSql,out err) ;
					// The first failed insert stops the copy; rows already inserted and the
					// earlier delete stay in place.
					if(err != "")
						return new ReturnObject(null,err);
				}
				catch (Exception ex)
				{
					return new ReturnObject(null,ex.Message + "\n" + err);
				}
			}
			return new ReturnObject(null);
		}


		/// <summary>
		/// 保存角色菜单
		/// </summary>
		/// <returns>-1异常</returns>
		public ReturnObject SavePt_usermenuinfo(string vRole,ArrayList arMenu,ArrayList arSet)
		{
			// Replaces all of vRole's menu rows with the pairs arMenu[i] and arSet[i], so arSet
			// must be at least as long as arMenu. An empty arMenu just clears the role. IDs are
			// allocated the same way as in PlastPt_menuinfo.
			string strSql = string.Format("DELETE FROM CXUSER.PT_USERMENUINFO WHERE ROLEID = '{0}' " ,
				EscapeSql(vRole) );
			string err ="";
			try
			{
				base.DBManager.ExecuteNonQuery (strSql,out err) ;
			}
			catch (Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}

			strSql = "SELECT MAX(TO_NUMBER(ID_)) FROM CXUSER.PT_USERMENUINFO " ;
			int id = 0;
			DataSet ds=null;
			try
			{
				ds= base.DBManager.ExecuteQuery (strSql,out err);
			}
			catch (Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}

			object maxID= ds.Tables[0].Rows[0][0];
			if(maxID == null || maxID== System.DBNull.Value)
			{
				id=0;
			}
			else
			{
				id = Convert.ToInt32(maxID );
			}

			for(int i = 0; i< arMenu.Count ; i++)
			{
				id++;

				strSql = string.Format("INSERT INTO CXUSER.PT_USERMENUINFO (ID_, ROLEID, MENUID, SETINFO)  VALUES  ('{0}', '{1}', '{2}', '{3}' ) " ,
					 Convert.ToString(id) ,EscapeSql(vRole) ,EscapeSql(arMenu[i].ToString()) ,EscapeSql(arSet[i].ToString()));

				err ="";
				try
				{
					base.DBManager.ExecuteNonQuery (strSql,out err) ;
					if(err != "")
						return new ReturnObject(null,err);
				}
				catch (Exception ex)
				{
					return new ReturnObject(null,ex.Message + "\n" + err);
				}
			}
			return new ReturnObject(null,"");
		}

		/// <summary>
		/// 取角色
		/// </summary>
		/// <returns></returns>
		public ReturnObject GetUser_Uam_Role(string DptID)
		{
			try
			{
                string err ="";
                // DptID 为以逗号分隔、带单引号的部门编号
                string[] ids = DptID.Split(',');
                OracleParameter[] objparam = new OracleParameter[ids.Length];
                string vSql="SELECT ROLEID, ROLENAME FROM CXUSER.UAM_ROLE WHERE DEPARTMENTID IN(";
                for(int i = 0; i < ids.Length; i++)
                {
                    // Example: "'D01', 'D02'" splits into two entries, trimmed of spaces and
                    // quotes to D01 and D02, and the SQL becomes IN(<mark>vDpt0, <mark>vDpt1) with
                    // both bound as parameters.
                    ids[i] = ids[i].Trim().Trim('\'');
                    objparam[i] = new OracleParameter("vDpt" + i, OracleType.VarChar);
                    vSql += (i == 0 ? "" : ", ") + ParamMark + "vDpt" + i;
                }
                vSql += ") ORDER BY ROLENAME ";
                 
				DataSet ds = base.DBManager.ExecuteQuery(vSql,objparam,ids,out err);
				// An empty result and a failed query both return null, and only err tells them
				// apart. The catch returns the full exception text, stack trace included.
				if(ds!= null && ds.Tables[0].Rows.Count>0)
				{
					return new ReturnObject(ds);
				}
				else
				{
					return new ReturnObject(null,err);
				}
			}
			catch(Exception ex)
			{
				return new ReturnObject(null,ex.ToString());
			}
		}


		public ReturnObject GetUam_role()
		{
			// Lists every role without a department filter, using the unqualified table name, so
			// it resolves in the connecting schema. No rows gives a null result.
			string strSql= "SELECT ROLEID, ROLENAME FROM UAM_ROLE ORDER BY ROLENAME "  ;
			string err = "";

			try
			{
				DataSet ds = base.DBManager.ExecuteQuery (strSql,out err);
				if(ds != null && ds.Tables[0].Rows.Count>0)
				{
					return new ReturnObject(ds,err);
				}
				else
				{
					return new ReturnObject(null,err);
				}
			}
			catch (Exception ex)
			{
				return new ReturnObject(null,ex.Message + "\n" + err);
			}
		}

		/// <summary>
		/// 取角色菜单
		/// </summary>
		/// <returns></returns>
		public ReturnObject GetPurviewTree(string vRole)
		{
			// The scalar subquery fetches each row's menu caption by matching ID_ to MENUID; a
			// MENUID with no menu gives a null MENUNAME instead of dropping the row. The role is
			// bound as a parameter.
			string strSql= string.Format("SELECT ID_, MENUID, (SELECT CAPTION FROM CXUSER.PT_MENUINFO WHERE ID_ = MENUID) MENUNAME, " + 
				" SETINFO FROM CXUSER.PT_USERMENUINFO WHERE 1=1 and roleid = {0}vRole ORDER BY SETINFO " ,ParamMark) ;

			string err = "";
			try
			{
				DataSet ds = base.DBManager.ExecuteQuery (strSql,new OracleParameter[]{ new OracleParameter("vRole", OracleType.VarChar) },new object[]{ vRole },out err);
				return new ReturnObject(ds,err);

			}
			catch (Exception ex)
			{
				return new ReturnObject(new DataSet(),ex.Message + "\n" + err);
			}
		}

		public ReturnObject GetBuildMenuInfo(string strWhere)
		{
			// Walks from login to role, role-menu rows and menus, returning key, category,
			// caption, type and SETINFO in SETINFO order. LOGINID is matched exactly here, not
			// uppercased as at login.
			string strSql= string.Format("SELECT C.KEY_, C.CATEGORY, C.CAPTION, C.TYPE,B.SETINFO " + 
										 " FROM CXUSER.UAM_AUTHORIZATION A, CXUSER.PT_USERMENUINFO B, CXUSER.PT_MENUINFO C " + 
										 " WHERE LOGINID = '{0}' AND A.ROLEID = B.ROLEID AND B.MENUID = C.ID_ ORDER BY B.SETINFO ",
								EscapeSql(strWhere));

			string err = "";
			try
			{
				DataSet ds = base.DBManager.ExecuteQuery (strSql,out err);
				return new ReturnObject(ds,err);

			}
			catch (Exception ex)
			{
				return new ReturnObject(new DataSet(),ex.Message + "\n" + err);
			}
		}

		#endregion

        /// <summary>
        /// 压力测试：取所有用户
        /// </summary>
        public ReturnObject SelectTestUser()
        {
            string err = "";
            // Reads the whole user table with no filter and no catch, so its cost grows with the
            // table and exceptions reach the caller.
            DataSet ds = base.DBManager.ExecuteQuery("SELECT * FROM CXUSER.UAM_USER", out err);
            return new ReturnObject(ds, err);
        }

        #region 通讯监听
        /// <summary>
        /// mes系统监听
        /// </summary>
        /// <returns></returns>
        public ReturnObject MesSystemListener()
        {
            string strSql = "select sysdate from dual";
            string err = "";

            try
            {
                // The query's result is never read; the call only shows whether a round trip to
                // the database succeeds, with empty error text meaning the database answered.
                base.DBManager.ExecuteNonQuery(strSql, out err);
                return new ReturnObject(null, err);
            }
            catch (Exception ex)
            {
                return new ReturnObject(null, ex.Message + "\n" + err);
            }
        }
        #endregion

        #region 业务逻辑层

        /// <summary>
        /// 取得服务器时间
        /// </summary>
        /// <returns></returns>
        public ReturnObject getDBSrvTime()
        {
            string errText = "";

            try
            {
                // Returns the database's SYSDATE, so every client can use one clock; the first
                // cell of the one-row DUAL result becomes the result object.
                DataSet dsSvrDate = this.DBManager.ExecuteQuery("SELECT SYSDATE FROM DUAL",out errText);
                return new ReturnObject(dsSvrDate.Tables[0].Rows[0][0],errText);
            }
            catch (Exception ex)
            {
                return new ReturnObject(null,ex.Message + "\n" + errText);              
            }       
        }


        #endregion
    }

}
