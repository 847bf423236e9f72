/*
 * Serves the question-and-reply screens. getAllData filters questions by status, creation time and
 * creator, and returns them with their replies as a linked master/detail DataSet. getReplyData
 * reads the replies of one question in order. Adds, edits and deletions go to stored procedures of
 * the elnotor.pt_k package through ExecProcWithNoCollParam, which binds the caller's values as
 * positional inputs plus two output parameters. Text values are escaped with SqlValue before they
 * are placed into SQL.
 */
#region
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Core.Mes.ServerFrameWork;
using Core.Mes.IBaseInterface;
using QuanoLix;

using System.Collections ;
using System.Data.OracleClient;
#endregion


namespace Core.Mes.PurviewManager
{
	/// <summary>
	/// 问题与回复服务。
	/// </summary>
	class QuestionReply : IComponent
	{
        /// <summary>
        /// sArgs holds the start time, end time, creator fragment and status filter in that order,
        /// and the times must match the yyyy-mm-dd hh24:mi:ss pattern of the TO_DATE calls. The
        /// result holds the questions as tab_m and their replies as tab_d.
        /// </summary>
        public ReturnObject getAllData(string[] sArgs)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ID_,CREATOR,CREATEDEPARTMENT,QUESTION,DEPARTMENT,PRINCIPAL,CREATETIME,LASTANSWERER,LASTTIME,IPADDRESS,FLAG,PHONE,QUESTIONTYPE FROM ELNOTOR.PT_QUESTION ");
            string sWhere = "";
            // The status filter picks the opening WHERE clause: All matches every row, NoReply
            // matches rows with no LASTANSWERER, and NoComplete or Complete match rows whose FLAG
            // is '0' or '1'.
            if(sArgs[3] == "All")
                sWhere = "WHERE 1=1 ";
            else if(sArgs[3] == "NoReply")
                sWhere = "WHERE LASTANSWERER IS NULL ";
            else if(sArgs[3] == "NoComplete")
                sWhere = "WHERE FLAG='0' ";
            else if(sArgs[3] == "Complete")
                sWhere = "WHERE FLAG='1' ";
            // Only the start time decides whether the time range is added, and sArgs[1] then
            // supplies its end.
            if(sArgs[0] != "")
            {
                sWhere += "AND (CREATETIME BETWEEN TO_DATE('{0}','yyyy-mm-dd hh24:mi:ss') AND TO_DATE('{1}','yyyy-mm-dd hh24:mi:ss')) ";
            }
            if(sArgs[2] != "")
            {
                sWhere += "AND CREATOR LIKE '%{2}%' ";
            }

            // Every argument has its quotes doubled before String.Format fills the {0} to {2}
            // slots, so a creator such as O'Neil becomes O''Neil inside the LIKE pattern. A null
            // argument is rendered as an empty string.
            string[] sValues = new string[sArgs.Length];
            for (int i = 0; i < sArgs.Length; i++)
                sValues[i] = SqlValue(sArgs[i]);
            sWhere = string.Format(sWhere, (object[])sValues);
            strSql.Append(sWhere);
            strSql.Append("ORDER BY CREATETIME DESC");
            try
            {
                string strErr = "";
                DataSet dsData = DBManager.ExecuteQuery(strSql.ToString(), out strErr);
                if (strErr == "")
                {
                    // The already formatted sWhere is reused inside EXISTS, so the detail query
                    // returns replies only for the questions fetched above.
                    strSql.Remove(0, strSql.Length);
                    strSql.Append("SELECT ID_,XH,ANSWERER,REPLYINFO,TIME_,IPADDRESS,ISCOMPLETE,DEPARTMENT FROM ELNOTOR.PT_QUESTION_REPLY WHERE EXISTS(");
                    strSql.Append("SELECT 1 FROM ELNOTOR.PT_QUESTION ");
                    strSql.Append(sWhere);
                    strSql.Append("AND ELNOTOR.PT_QUESTION.ID_=ELNOTOR.PT_QUESTION_REPLY.ID_)");
                    DataSet tmpData = DBManager.ExecuteQuery(strSql.ToString(), out strErr);
                    if (strErr != "")
                        return new ReturnObject(null, strErr);
                    dsData.Tables[0].TableName = "tab_m";
                    tmpData.Tables[0].TableName = "tab_d";
                    // A DataTable can belong to only one DataSet, so the reply table is copied
                    // before it is added.
                    dsData.Tables.Add(tmpData.Tables[0].Copy());
                    // Links each question to its replies through the first column of both tables,
                    // ID_.
                    dsData.Relations.Add("Band 1", dsData.Tables[0].Columns[0], dsData.Tables[1].Columns[0]);
                    return new ReturnObject(dsData);
                }
                else
                {
                    return new ReturnObject(null, strErr);
                }

            }
            catch (Exception e)
            {
                return new ReturnObject(null, e.Message);
            }
        }

        /// <summary>
        /// Returns the replies of question sID ordered by XH. A query error comes back as the
        /// message, alongside whatever DataSet was returned.
        /// </summary>
        public ReturnObject getReplyData(string sID)
        {
            StringBuilder StrSql = new StringBuilder();
            StrSql.Append("SELECT ID_,XH,ANSWERER,REPLYINFO,TIME_,IPADDRESS,ISCOMPLETE,DEPARTMENT FROM ELNOTOR.PT_QUESTION_REPLY WHERE ID_='{0}' ORDER BY XH");
            try
            {
                string strErr = "";
                DataSet dsData = DBManager.ExecuteQuery(string.Format(StrSql.ToString(), SqlValue(sID)), out strErr);
                return new ReturnObject(dsData, strErr);
            }
            catch (Exception e)
            {
                return new ReturnObject(null, e.Message);
            }
        }

        /// <summary>
        /// Each public write method passes its string array unchanged as the procedure's v0, v1,
        /// ... inputs, so the array order must match the procedure's parameter order.
        /// </summary>
        public ReturnObject addQuestion(string[] sArgs)
        {
            return ExecProcWithNoCollParam("elnotor.pt_k.addQuestion", sArgs);
        }

        public ReturnObject editQuestion(string[] sArgs)
        {
            return ExecProcWithNoCollParam("elnotor.pt_k.editQuestion", sArgs);
        }

        public ReturnObject delQuestion(string[] sArgs)
        {
            return ExecProcWithNoCollParam("elnotor.pt_k.delQuestion", sArgs);
        }

        public ReturnObject addReply(string[] sArgs)
        {
            return ExecProcWithNoCollParam("elnotor.pt_k.addReply", sArgs);
        }

        public ReturnObject delReply(string[] sArgs)
        {
            return ExecProcWithNoCollParam("elnotor.pt_k.delReply", sArgs);
        }

        /// <summary>
        /// Builds one input parameter per argument, named v0 onward, followed by an iRet Int32
        /// output and an sRet string output of up to 500 characters. With three arguments the array
        /// holds v0, v1, v2, iRet, sRet. Arguments of type byte[] are bound as Blob.
        /// </summary>
        private ReturnObject ExecProcWithNoCollParam(string sProcName, object[] Args)
        {
            try
            {
                string strErr = "";

                OracleParameter[] pParams = new OracleParameter[Args.Length + 2];
                object[] oParams = new object[Args.Length + 2];
                ArrayList alValue = new ArrayList();
                for (int i = 0; i < Args.Length + 2; i++)
                {
                    pParams[i] = new OracleParameter();
                    if (i < Args.Length)
                    {
                        pParams[i].ParameterName = "v" + i.ToString();
                        if (Args[i].GetType() == typeof(byte[]))
                            pParams[i].OracleType = OracleType.Blob;
                        pParams[i].Value = Args[i];
                    }
                    else if (i == Args.Length)
                    {
                        pParams[i].ParameterName = "iRet";
                        pParams[i].Direction = ParameterDirection.Output;
                        pParams[i].DbType = DbType.Int32;
                    }
                    else
                    {
                        pParams[i].ParameterName = "sRet";
                        pParams[i].Direction = ParameterDirection.Output;
                        pParams[i].DbType = DbType.String;
                        pParams[i].Size = 500;
                    }
                }
                // oParams mirrors the inputs, and its last two slots stay null for the outputs.
                for (int i = 0; i < Args.Length; i++)
                {
                    oParams[i] = Args[i];
                }

                int iRecord = DBManager.ExecuteNonQuery(sProcName, CommandType.StoredProcedure, pParams, oParams, ref alValue, out strErr);

                // On success, the first two entries DBManager places in alValue become the result
                // value and the message. On a driver error, the returned count and error text are
                // passed back, and an exception yields -1.
                if (strErr == "")
                    return new ReturnObject(alValue[0], alValue[1].ToString());
                else
                    return new ReturnObject(iRecord, strErr);
            }
            catch (Exception e)
            {
                return new ReturnObject(-1, e.Message);
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; null stays null.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
	}
}
