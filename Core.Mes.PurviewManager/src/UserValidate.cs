/*
 * Checks client requests against an in-memory table of logins. The table is loaded from
 * UAMV_AUTHORROLE on the first ValidateRequest call and kept in the static _htUserInfo, which all
 * instances share. Each loaded login gets a freshly generated GUID, and a request passes only when
 * its LoginID is present and its ValidateGuid equals that login's GUID. ValidateRequest loads the
 * table only while _htUserInfo is null, so the GUIDs stay fixed for as long as it is set.
 */
using System;
using System.Collections ;
using System.Data;
using Core.Mes.IBaseInterface;
using Core.Mes.ServerFrameWork;
using QuanoLix;

namespace Core.Mes.PurviewManager
{
	/// <summary>
	/// UserValidate 的摘要说明。
	/// </summary>
	public class UserValidate : IComponent
	{      
		public static Hashtable _htUserInfo;

		public UserValidate()
		{

		}
      
		public string Description
		{
			get{return "用户验证服务";}
		}

		#region 根据info.LoginID和 info.ValidateGuid
		/// <summary>
		/// Any exception, including a failed load, is caught, its message is written to the
		/// console, and the request is reported as false.
		/// </summary>
		public bool ValidateRequest(ValidateInfo info)
		{
			bool bRet = false;
			try
			{

                if (_htUserInfo == null)
                    InitValidateInfo();

				string sLoginID = info.LoginID;
				string sValidateGuid = info.ValidateGuid;
				if( _htUserInfo.Contains(sLoginID) )
                {
                    UserInfo ValidUserInfo = (UserInfo)_htUserInfo[sLoginID];
                    if( sValidateGuid == ValidUserInfo.ValidateGuid )
						bRet = true;
				}
			}
			catch(Exception exp)
			{
				Console.WriteLine(exp.Message);
				bRet = false;
			}

            return bRet;
        }
		#endregion

		#region 装载下信息
		private void LoadAllValidate(Hashtable htUserInfo)
		{
			string sql = "SELECT * FROM UAMV_AUTHORROLE";
			string errMsg = "";
			DataSet dsTMP = new DataSet();


			try
			{
				dsTMP = DBManager.ExecuteQuery(sql,out errMsg);
				if (dsTMP == null || dsTMP.Tables.Count < 1)
					throw new Exception(errMsg);

				// Rows are stored by LoginID through the indexer, so a duplicate login keeps the
				// last row read.
				foreach (DataRow dr in dsTMP.Tables[0].Rows)
				{   
					string LoginID = dr["LoginID"].ToString();
                    UserInfo userInfo = SetUserInfo(dr);
					htUserInfo[LoginID] = userInfo;
				}
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}
		#endregion

		#region 
		private UserInfo SetUserInfo(DataRow dr)
		{
			try
			{
                UserInfo info = new UserInfo();
                info.LoginID = dr["LOGINID"].ToString();
                info.UserID = dr["USERID"].ToString();
                info.UserName = dr["NAME"].ToString();
                // A new GUID is made on every load, so each login's GUID changes whenever the
                // table is rebuilt.
                info.ValidateGuid = System.Guid.NewGuid().ToString();

				return info;
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}
		#endregion

		#region 初始化信息
		private void InitValidateInfo()
		{
			try
			{
				// 装载完再公开，装载失败时下次请求重新装载
				Hashtable htUserInfo = new Hashtable();
				LoadAllValidate(htUserInfo);
				_htUserInfo = htUserInfo;
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}
		#endregion

		#region IDispose
		public void Dispose()
		{
		}
		#endregion
	}
}
