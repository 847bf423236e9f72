/*
 * Handles logins and user-administration calls for a server component. A login finds the account
 * row by login ID and hashed password. It treats the MEMO column as the name of an XML file under
 * the CA folder, loads that file and merges UAM_FUNCTION data into its element nodes. It then
 * issues a fresh validation GUID, writes it to UAM_AUTHORIZATION, and records the user in the
 * static UserValidate._htUserInfo table. Password change repeats the same lookup before it
 * updates. The department, role, function, user and authorization methods forward to table helpers
 * that are created on first use and take this component's DBManager.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;
using Core.Mes.ServerFrameWork;
using Core.Mes.IBaseInterface;
using System.IO;
using System.Xml;

namespace Core.Mes.PurviewManager
{
	public class PurviewManager : IComponent
	{
		#region 构造函数
		/// <summary>
		/// Table helpers, each left null until its Check...Class method first creates it; a helper
		/// keeps the DBManager reference it got at creation, so a later reassignment of this
		/// DBManager does not reach it.
		/// </summary>
		private UAM_DEPARTMENT _departmentClass;
		private UAM_ROLE _roleClass;
		private UAM_FUNCTION _functionClass;
		private UAM_USER _userClass;
		private UAM_AUTHORIZATION _authorClass;
		#endregion

		#region IComponent 成员
		/// <summary>
        /// 获取权限文件
        /// </summary>
        /// <param name="userID">用户名</param>
        /// <param name="passwd">密码</param>
        /// <returns></returns>
		public ReturnObject GetPurviewInfo(string userID, string passwd)
		{
            // Logins on this instance run one at a time, so the row lookup, GUID update and
            // shared-table write of two concurrent logins do not interleave.
            lock (this)
            {
                string err = "";
                DataRow PassportRow = GetPurviewRow(userID, passwd, out err);
                //设置用户SESSION
                if(!err.Equals(""))
				{
					// A non-empty err means the query itself failed, so the database message is
					// returned instead of the wrong-password code.
					return new ReturnObject(null,err);
				}
                if (PassportRow == null || PassportRow["MEMO"] == null) return new ReturnObject(null, 10009, "用户名或密码错误！");

                // MEMO holds a bare file name resolved against the CA folder, e.g. "admin.xml"
                // becomes Path.Combine("CA", "admin.xml").
                String authFilename = PassportRow["MEMO"].ToString().Trim();

                if (File.Exists(Path.Combine("CA", authFilename)))
                {
                    System.Xml.XmlDocument doc = ReadXmlDoc(authFilename);
                    // The merged document is only checked for null here; null means ReadXmlDoc
                    // caught an exception while loading.
                    if (doc != null)
                    {
                        UserInfo user;
                        try
                        {
                            // SetUserInfo writes the new GUID to the database and throws if no row
                            // was updated, so SetValidateInfo runs only after that write succeeded
                            // and a failure leaves the shared table unchanged.
                            user = SetUserInfo(PassportRow);
                            SetValidateInfo(user);
                        }
                        catch (Exception ex)
                        {
                            return new ReturnObject(null, ex.Message);
                        }
                        return new ReturnObject(user);
                    }
                    else
                    {
                        return new ReturnObject(null, 10010, "权限文件内容错误！！");
                    }
                }
                else
                {
                    return new ReturnObject(null, 10006, "未找到指定的文件！");
                }
            }
		}

		private DataRow GetPurviewRow(string userID, string passwd, out string err)
		{
            
			// The password is hashed before escaping, and both values have quotes doubled by
			// EscapeSql.
			string sql = "SELECT * FROM UAMV_AUTHORROLE WHERE LOGINID = '" + EscapeSql(userID) + "' AND PASSWORD = '" + EscapeSql(PasswdSecurity(userID, passwd)) + "'";
			err = "";
			DataSet ds =this.DBManager.ExecuteQuery(sql,out err);	
			#region
			// Only the first matching row is used; a query error, an empty result or no tables all
			// give null.
			if( err.Equals("") && ds != null && ds.Tables.Count > 0 && ds.Tables [0].Rows.Count > 0 )
			{
				return ds.Tables[0].Rows[0];
			}
			else
				return null;
			#endregion
        }

		/// <summary>
		/// 将单引号转义后用于SQL字符串常量
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeSql(string value)
		{
			// Doubles each single quote, e.g. O'Brien becomes O''Brien; null passes through as
			// null.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 根据文件名读入对应的XmlDocument,并将form信息合入到XmlDocument中
		/// </summary>
		/// <param name="fileName">权限文件名</param>
		/// <returns></returns>
		private XmlDocument ReadXmlDoc (string fileName)
		{
			XmlDocument doc = new XmlDocument ();
			try
			{
				// Any exception from loading, reading DocumentElement or merging is written to the
				// console and turns into a null return.
				doc.Load(Path.Combine("CA", fileName));
				XmlNodeList xnl = doc.DocumentElement.ChildNodes;
				// If GetFormInfoFromDB returns null, every lookup in recursionGetNodes throws and
				// lands in its catch, so each element only gets a FunctionName copied from its
				// first attribute.
				DataTable dt = GetFormInfoFromDB ();	
                recursionGetNodes(xnl, doc, dt);
				return doc;
			}
			catch (Exception ee)
			{
				Console.WriteLine (ee.Message);
			}
			return null;
		}

		/// <summary>
		/// 将获得的form信息加入到xmldocument的相应菜单结点中
		/// </summary>
		/// <param name="xnl">这个文档的节点</param>
		/// <param name="doc">这个文档</param>
		/// <param name="dt">菜单信息</param>
		private void GetDefaultFormInfo (XmlNodeList xnl, XmlDocument doc, DataTable dt)
		{
			// Works on the given level only and does not skip non-element nodes; a node with no
			// attributes or no matching row is logged to the console and left unchanged.
			foreach ( XmlNode xn in xnl )
			{
				try
				{					
					string function_name = xn.Attributes [0].Value;				
					DataRow dr = dt.Select ("FunctionID = '" + function_name + "'")[0];
					AddFormInfoIntoXmlNode (xn, dr, doc);
				}
				catch (Exception ee)
				{
					Console.WriteLine (ee.Message);
				}
			}
		}

		/// <summary>
		/// 将获得的form信息加入到xmldocument的相应菜单结点中
		/// </summary>
		/// <param name="xnl">这个文档的节点</param>
		/// <param name="doc">这个文档</param>
		/// <param name="dt">菜单信息</param>
		private void recursionGetNodes ( XmlNodeList xnl, XmlDocument doc, DataTable dt )
		{
			foreach ( XmlNode xn in xnl )
			{				
				// Text, comment and other non-element nodes are skipped, and their children are
				// not visited.
				if ( xn.NodeType != XmlNodeType.Element ) continue;
				string function_name = "";
				try
				{					
					function_name = xn.Attributes [0].Value;				
					// The first attribute's value is matched against FunctionID; when nothing
					// matches, Select returns an empty array and [0] throws into the catch below.
					DataRow dr = dt.Select ("FunctionID = '" + function_name + "'")[0];
					AddFormInfoIntoXmlNode (xn, dr, doc);
				}				
				catch
				{
					//for分支菜单 菜单分组比叶子菜单少一个属性
					XmlAttribute xa = doc.CreateAttribute ( "FunctionName" );
					xa.Value = function_name;
					xn.Attributes.InsertAfter ( xa, xn.Attributes [0] );				
				}

				// Children are visited whether or not this node matched, so group nodes and leaf
				// nodes at any depth are all processed.
				if ( xn.ChildNodes.Count > 0 )
				{
				    recursionGetNodes ( xn.ChildNodes, doc, dt );
				}
			}

		}

		/// <summary>
		/// 得到form信息
		/// </summary>
		/// <returns></returns>
		private DataTable GetFormInfoFromDB ()
		{
			// The whole function table is read once per file load and filtered in memory.
			string sql = "SELECT * FROM UAM_FUNCTION";
			DataSet ds = this.DBManager.ExecuteQuery (sql);
			if ( ds != null && ds.Tables.Count > 0 )
			{
				return ds.Tables [0];
			}
			else
				return null;			
		}

		/// <summary>
		/// 将AssemblyName，ClassName和Text加入到Xmldocument文件的相应结点中
		/// </summary>
		/// <param name="xn">文档节点</param>
		/// <param name="dr">form信息</param>
		/// <param name="doc">文档</param>
		private void AddFormInfoIntoXmlNode (XmlNode xn, DataRow dr, XmlDocument doc)
		{
			if (dr == null)
				return;
			// Each insert goes after the previously inserted attribute. Attributes [ID, X] become
			// [ID, AssemblyName, ClassName, FunctionName, X].
			XmlAttribute xa = doc.CreateAttribute ( "AssemblyName" );
			xa.Value = dr  [ "AssemblyName" ].ToString ().Trim ();
			xn.Attributes.InsertAfter ( xa, xn.Attributes [ 0 ] );
			
			xa = doc.CreateAttribute ( "ClassName" );
			xa.Value = dr  [ "ClassName" ].ToString ().Trim ();
			xn.Attributes.InsertAfter ( xa, xn.Attributes [ 1 ] );
			xa = doc.CreateAttribute ( "FunctionName" );
			xa.Value = dr  [ "FunctionName" ].ToString ().Trim ();
			xn.Attributes.InsertAfter ( xa, xn.Attributes [ 2 ] );
		}

        /// <summary>
        /// 密码加密算法
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        private string PasswdSecurity(string userID, string pwd)
        {
            // The same hash is used to check the old password and to store a new one, and it takes
            // the login ID as well as the password.
            return Passwd.Hash(userID, pwd);
        }      

        /// <summary>
        /// 设置安全检查信息，用于在访问服务端时作合法用户确认
        /// </summary>
        /// <param name="userInfo"></param>
        private void SetValidateInfo(UserInfo userInfo)
        {
            string loginID;

            // The shared table is created lazily on first login and is keyed by login ID.
            if (UserValidate._htUserInfo == null)
                UserValidate._htUserInfo = new Hashtable();
            loginID = userInfo.LoginID;

            // 如果原来存在的话，把旧的ValidateGuid去掉，防止用户非正常退出&客户端的再次登录
            if (UserValidate._htUserInfo.Contains(loginID))
            {
                // A repeat login overwrites the earlier entry, so only the newest UserInfo and its
                // GUID are kept per login ID.
                UserValidate._htUserInfo[loginID] = userInfo;       
            }
            else
            {
                UserValidate._htUserInfo.Add(loginID, userInfo);
            }
       }

        /// <summary>
        /// 设置用户信息
        /// </summary>
        /// <param name="dr">授权人员信息</param>
        private UserInfo SetUserInfo(DataRow dr)
        {
            try
            {
            UserInfo user;

            user = default(UserInfo);
            user.LoginID = dr["LOGINID"].ToString();
            user.UserID = dr["USERID"].ToString();
            user.UserName = dr["NAME"].ToString();
            // A new GUID per login, stored both in the returned UserInfo and in the database.
            user.ValidateGuid = Guid.NewGuid().ToString();

            // Throws when the update changes no row, which aborts the login in GetPurviewInfo.
            UpdateValidateGuid(user);

            return user;
            }
            catch (Exception err)
            {
              // Rethrown to GetPurviewInfo, which turns the message into an error ReturnObject.
              throw err;
            }
        }

		private void UpdateValidateGuid(UserInfo info)
		{
		
			// The GUID is inserted without escaping; Guid.ToString yields only hex digits and
			// hyphens.
			string strWhere = "UPDATE CXUSER.UAM_AUTHORIZATION SET VALIDATECODE = '"
				+ info.ValidateGuid + "' WHERE LOGINID = '" + EscapeSql(info.LoginID) + "' AND USERID = '" + EscapeSql(info.UserID) + "'";
			string err = "";
	
			int count = this.DBManager.ExecuteNonQuery ( strWhere, out err );
			// Zero affected rows is treated as failure, and the driver's error text is used as the
			// exception message.
			if(count == 0)
			{
				throw new Exception(err);
			}
		}
		
		#endregion

        #region ------客户端操作--------
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="userID">用户名</param>
        /// <param name="passwd">老密码</param>
        /// <param name="passwdNew">新密码</param>
        /// <returns></returns>
        public ReturnObject ChangePasswd(string userID, string passwd, string passwdNew)
        {
            // Uses the same lookup as GetPurviewRow to confirm the old password before anything is
            // changed.
            string sql = "SELECT * FROM UAMV_AUTHORROLE WHERE LOGINID = '" + EscapeSql(userID) + "' AND PASSWORD = '" + EscapeSql(PasswdSecurity(userID, passwd)) + "'";
            string err = "";
            DataSet ds = this.DBManager.ExecuteQuery(sql, out err);
            // A query error, a null DataSet or no tables report a connection error, which is kept
            // apart from the wrong-password case below.
            if (err != "" || ds == null || ds.Tables.Count == 0)
            {
                return new ReturnObject(null, "数据库连接错误！");
            }
            if (ds.Tables[0].Rows.Count == 0)
            {
                return new ReturnObject(null, "用户名或密码错误!");
            }
            else
            {
                // The update is keyed by LOGINID only, and the new password is hashed with the
                // same login ID.
                sql = "update UAMV_AUTHORROLE set PASSWORD = '" + EscapeSql(PasswdSecurity(userID, passwdNew)) + "' where LOGINID = '" + EscapeSql(userID) + "'";
                err = "";
            }
            // The update reuses sql; this line is reached only on the else branch, because the
            // earlier branches return.
            int ret = this.DBManager.ExecuteNonQuery(sql, out err);
            if (err != "")
            {
                return new ReturnObject(null, "数据库连接错误！");
            }
            try
            {
                // Success is reported as ReturnObject(1) only when at least one row changed.
                if (ret > 0)
                {
                    return new ReturnObject(1);
                }
                else
                {
                    return new ReturnObject(null, "密码修改失败!");
                }
            }
            catch
            {
                return new ReturnObject(null, "密码修改失败!");
            }
        }

        /// <summary>
        /// 得到可选权限文件列表
        /// </summary>
        /// <returns></returns>
        public ReturnObject GetFiles()
        {
            try
            {
                string[] files= Array.ConvertAll(Directory.GetFiles("CA","*.xml"), f => "CA\\" + Path.GetFileName(f));
                return new ReturnObject(files);
            }
            catch (Exception err)
            {
                return new ReturnObject(null, err.Message);
            }
        }
        #endregion

        #region Dept
        /// <summary>
        /// 查询部门
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public ReturnObject SelectUAM_DEPARTMENT(string strWhere)
		{
			CheckPartClass();
			return _departmentClass.SelectUAM_DEPARTMENT(strWhere);
		}
		/// <summary>
		/// 插入部门
		/// </summary>
		/// <param name="ar"></param>
		/// <returns></returns>
		public ReturnObject InsertUAM_DEPARTMENT( ArrayList ar)
		{
			CheckPartClass();
			return _departmentClass.InsertUAM_DEPARTMENT ( ar);
		}
		/// <summary>
		/// 删除部门
		/// </summary>
		/// <param name="strWhere">查询条件</param>
		/// <returns></returns>
		public ReturnObject DeleteUAM_DEPARTMENT(string strWhere)
		{
			CheckPartClass();
			return _departmentClass.DeleteUAM_DEPARTMENT ( strWhere);
		}
		/// <summary>
		/// 更新部门
		/// </summary>
		/// <param name="ar"></param>
		/// <returns></returns>
		public ReturnObject UpdateUAM_DEPARTMENT(ArrayList ar)
		{
			CheckPartClass();
			return _departmentClass.UpdateUAM_DEPARTMENT (ar);
		}
		/// <summary>
		/// 批量更新部门
		/// </summary>
		/// <param name="ds">部门DataSet</param>
		/// <param name="sqlstr">更新语句</param>
		/// <returns></returns>
		public ReturnObject UpdateDsPart( DataSet ds, string sqlstr)
		{
			CheckPartClass();
			return _departmentClass.UpdateDataSet ( ds, sqlstr);
		}

		/// <summary>
		/// Creates the department helper on first use and passes it this DBManager; the other
		/// Check...Class methods follow the same pattern.
		/// </summary>
		private void CheckPartClass()
		{
			if ( _departmentClass == null )
			{
				_departmentClass	=	new	UAM_DEPARTMENT();					
				this._departmentClass.DBManager = this.DBManager;
			}
		}
		#endregion

		#region Role
		/// <summary>
		/// Role operations forward unchanged to the lazily created UAM_ROLE helper.
		/// </summary>
		public ReturnObject SelectUAM_ROLE ( string strWhere )
		{
			CheckRoleClass();
			return _roleClass.SelectUAM_ROLE (strWhere);
		}
		public ReturnObject InsertUAM_ROLE ( ArrayList ar)
		{
			CheckRoleClass();
			return _roleClass.InsertUAM_ROLE ( ar);
		}
		public ReturnObject UpdateUAM_ROLE(ArrayList ar)
		{
			CheckRoleClass();
			return _roleClass.UpdateUAM_ROLE (ar);
		}
		public ReturnObject UpdateDsRole( DataSet ds, string sqlstr)
		{
			CheckRoleClass();
			return _roleClass.UpdateDataSet ( ds, sqlstr);
		}
		public ReturnObject DeleteUAM_ROLE( string strWhere)
		{
			CheckRoleClass();
			return _roleClass.DeleteUAM_ROLE ( strWhere);
		}
		
		private void CheckRoleClass()
		{
			if ( _roleClass == null )
			{
				_roleClass	=	new	UAM_ROLE();					
				_roleClass.DBManager = this.DBManager;
			}
		}
		#endregion


		#region Function
		/// <summary>
		/// Function operations forward to the UAM_FUNCTION helper, which is separate from the
		/// direct UAM_FUNCTION query used during login.
		/// </summary>
		public ReturnObject SelectUAM_FUNCTION ( string strWhere )
		{
			CheckFuncClass();
			return _functionClass.SelectUAM_FUNCTION (strWhere);
		}
		public ReturnObject UpdateDsFunc( DataSet ds, string sqlstr)
		{
			CheckFuncClass();
			return _functionClass.UpdateDataSet ( ds, sqlstr);
		}
		public ReturnObject DeleteUAM_FUNCTION( string strWhere)
		{
			CheckFuncClass();
			return _functionClass.DeleteUAM_FUNCTION ( strWhere);
		}
		public ReturnObject InsertUAM_FUNCTION ( ArrayList ar)
		{
			CheckFuncClass();
			return _functionClass.InsertUAM_FUNCTION ( ar);
		}
		public ReturnObject UpdateUAM_FUNCTION( ArrayList ar)
		{
			CheckFuncClass();
			return _functionClass.UpdateUAM_FUNCTION (ar);
		}
		
		private void CheckFuncClass()
		{
			if ( _functionClass == null )
			{
				_functionClass	=	new	UAM_FUNCTION();					
				this._functionClass.DBManager = this.DBManager;
			}
		}
		#endregion

		#region User
		/// <summary>
		/// User operations forward to the UAM_USER helper created by CheckUserClass.
		/// </summary>
		public ReturnObject SelectUAM_USER ( string strWhere )
		{
			CheckUserClass();
			return _userClass.SelectUAM_USER (strWhere);
		}
		public ReturnObject InsertUAM_USER ( ArrayList ar)
		{
			CheckUserClass();
			return _userClass.InsertUAM_USER ( ar);
		}
		public ReturnObject UpdateUAM_USER(ArrayList ar)
		{
			CheckUserClass();
			return _userClass.UpdateUAM_USER (ar);
		}
		public ReturnObject DeleteUAM_USER( string strWhere)
		{
			CheckUserClass();
			return _userClass.DeleteUAM_USER ( strWhere);
		}
		public ReturnObject UpdateDsUser( DataSet ds, string sqlstr)
		{
			CheckUserClass();
			return _userClass.UpdateDataSet ( ds, sqlstr);
		}
		public ReturnObject GetUAM_USER ( string where )
		{
			this.CheckUserClass();
			return this._userClass.GetUAM_USER ( where );
		}
		private void CheckUserClass()
		{
			if ( _userClass == null )
			{
				_userClass	=	new	UAM_USER();					
				this._userClass.DBManager = this.DBManager;
			}
		}
		#endregion

		#region Author
		/// <summary>
		/// Authorization operations forward to the UAM_AUTHORIZATION helper created by
		/// CheckAuthorClass.
		/// </summary>
		public ReturnObject SelectUAM_AUTHORIZATION ( string strWhere )
		{
			CheckAuthorClass();
			return _authorClass.SelectUAM_AUTHORIZATION (strWhere);
		}
		public ReturnObject GetUAM_AUTHORIZATION ( string where )
		{
			this.CheckAuthorClass();
			return this._authorClass.GetUAM_AUTHORIZATION ( where );
		}
		public ReturnObject InsertUAM_AUTHORIZATION ( ArrayList ar)
		{
			CheckAuthorClass();
			return _authorClass.InsertUAM_AUTHORIZATION ( ar);
		}
		public ReturnObject UpdateUAM_AUTHORIZATION(ArrayList ar)
		{
			CheckAuthorClass();
			return _authorClass.UpdateUAM_AUTHORIZATION (ar);
		}
		public ReturnObject DeleteUAM_AUTHORIZATION( string strWhere)
		{
			CheckAuthorClass();
			return _authorClass.DeleteUAM_AUTHORIZATION ( strWhere);
		}
		public ReturnObject UpdateAuUser( DataSet ds, string sqlstr)
		{
			CheckAuthorClass();
			return _authorClass.UpdateDataSet ( ds, sqlstr);
		}
		
		private void CheckAuthorClass()
		{
			if ( _authorClass == null )
			{
				_authorClass	=	new	UAM_AUTHORIZATION();					
				this._authorClass.DBManager = this.DBManager;
			}
		}
		#endregion

		#region IComponent 成员

		/// <summary>
		/// Releases nothing; the helpers and the shared user table stay as they are.
		/// </summary>
		public void Dispose()
		{
		}

		public string Description
		{
			get
			{
				// A fixed text is built from four parts on each read.
				string s = "权限管理服务端，用于在客户端输入用户名密码后";
				s += "由服务端来获取对应权限文件，然后根据权限文件将相应";
				s += "的窗体信息从数据库中读出，再将信息合并到权限";
				s += "文件中，然后将权限文件返回给客户端生成菜单文件";
				return s;
			}
		}
		#endregion
	}
}
