using System;
using System.Collections;
using System.Data;

namespace QuanoLix
{
	/// <summary>
	/// 分页查询：记录总数、页数和第 pageIndex 页（从 1 开始）的记录
	/// </summary>
	public class DataPage
	{
		private DBProxy _proxy;
		private string _dbName;
		private string _priority;
		internal bool _valid = true;
		internal string _errMsg = "";
		public int RecordCount;
		public int PageCount;
		public DataSet Result;

		public DataPage(DBProxy proxy, string dbName, string priority)
		{
			_proxy = proxy;
			_dbName = dbName;
			_priority = priority;
		}

		public bool InitDataPage(string sql, int pageIndex, int pageSize)
		{
			return InitDataPage(sql, pageIndex, pageSize, null, null);
		}

		public bool InitDataPage(string sql, int pageIndex, int pageSize, IDataParameter[] Params, object[] Values)
		{
			try
			{
				DataSet ds = Query("SELECT COUNT(1) FROM (" + sql + ") T", Params, Values);
				if (ds == null) return false;
				RecordCount = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
				PageCount = (RecordCount + pageSize - 1) / pageSize;
				int start = (pageIndex - 1) * pageSize;
				string pageSql = _proxy.GetDbType(_dbName, ref _errMsg) == "ORACLE"
					? "SELECT * FROM (SELECT T.*, ROWNUM RN_ FROM (" + sql + ") T WHERE ROWNUM <= " + (start + pageSize) + ") WHERE RN_ > " + start
					: sql + " LIMIT " + pageSize + " OFFSET " + start;
				Result = Query(pageSql, Params, Values);
				return Result != null;
			}
			catch (Exception ex)
			{
				_errMsg = ex.Message;
				_valid = false;
				return false;
			}
		}

		private DataSet Query(string sql, IDataParameter[] ps, object[] values)
		{
			DataSet ds;
			if (ps == null || values == null)
				ds = _proxy.ExecuteQuery(_dbName, _priority, sql, CommandType.Text, null, null, ref _errMsg);
			else
			{
				ArrayList outs = null;
				ds = _proxy.ExecuteQuery(_dbName, _priority, sql, CommandType.Text, DBProxy.Map(ps, p => p.ParameterName), DBProxy.Map(ps, p => p.DbType),
					DBProxy.Map(ps, p => p.Direction), null, null, null, values, ref outs, ref _errMsg);
			}
			if (_errMsg != "") _valid = false;
			return _errMsg == "" ? ds : null;
		}
	}
}
