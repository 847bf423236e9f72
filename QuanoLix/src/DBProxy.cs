using System;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Collections;
using System.Configuration;
using System.Text;
using System.Threading;

namespace QuanoLix
{
	/// <summary>
	/// 数据库代理：逻辑数据库名（如 MesDB）对应本程序配置文件 connectionStrings 中的同名项，
	/// 通过 DbProviderFactories 访问数据库。错误写入 err，不抛出。
	/// </summary>
	public class DBProxy
	{
		public delegate void ShowLogDelegate(string log);

		private class Trans
		{
			public DbProviderFactory Factory;
			public DbConnection Conn;
			public DbTransaction Tx;
			public DateTime Expire;
		}

		private ShowLogDelegate _showLog;
		private bool _logging;
		private long _lastManagerID;
		private readonly Hashtable _dbInfo = Hashtable.Synchronized(new Hashtable());
		private readonly Hashtable _trans = Hashtable.Synchronized(new Hashtable());
		private readonly Timer _timer;

		public DBProxy()
		{
			// 超时的事务每分钟回滚一次
			_timer = new Timer(delegate { RollbackExpired(); }, null, 60000, 60000);
		}

		public void SetLogging(bool logging) { _logging = logging; }

		public void SetLogHandler(ShowLogDelegate showLog) { _showLog = showLog; }

		public long GetDBManagerID() { return Interlocked.Increment(ref _lastManagerID); }

		public void SetDbInfo(long dbManagerID, string dbName, string priority)
		{
			GetSettings(dbName); // 配置中没有该数据库时抛出，DBManager 记为无效
			_dbInfo[dbManagerID] = dbName;
		}

		public string GetDbType(string dbName, ref string err)
		{
			err = "";
			try { return IsOracle(GetSettings(dbName).ProviderName) ? "ORACLE" : "MYSQL"; }
			catch (Exception ex) { err = ex.Message; return ""; }
		}

		#region ExecuteQuery
		public DataSet ExecuteQuery(string dbName, string priority, Guid guid, string sql, CommandType cmdType, string[] names, object[] values, ref string err)
		{
			ArrayList outValues = null;
			return Query(dbName, guid, sql, cmdType, null, null, null, null, null, ref outValues, ref err);
		}

		public DataSet ExecuteQuery(string dbName, string priority, string sql, CommandType cmdType, string[] names, object[] values, ref string err)
		{
			ArrayList outValues = null;
			return Query(dbName, Guid.Empty, sql, cmdType, null, null, null, null, null, ref outValues, ref err);
		}

		public DataSet ExecuteQuery(string dbName, string priority, string sql, CommandType cmdType, string[] names, object[] values, ref string err, bool ifDBLink)
		{
			ArrayList outValues = null;
			return Query(dbName, Guid.Empty, sql, cmdType, null, null, null, null, null, ref outValues, ref err);
		}

		public DataSet ExecuteQuery(string dbName, string priority, Guid guid, string sql, CommandType cmdType, string[] names, DbType[] dbTypes,
			ParameterDirection[] directions, bool[] isNullable, string[] sourceColumns, DataRowVersion[] sourceVersions, object[] values,
			ref ArrayList outputValues, ref string err)
		{
			return Query(dbName, guid, sql, cmdType, names, dbTypes, directions, null, values, ref outputValues, ref err);
		}

		public DataSet ExecuteQuery(string dbName, string priority, string sql, CommandType cmdType, string[] names, DbType[] dbTypes,
			ParameterDirection[] directions, bool[] isNullable, string[] sourceColumns, DataRowVersion[] sourceVersions, object[] values,
			ref ArrayList outputValues, ref string err)
		{
			return Query(dbName, Guid.Empty, sql, cmdType, names, dbTypes, directions, null, values, ref outputValues, ref err);
		}
		#endregion

		#region ExecuteNonQuery
		public int ExecuteNonQuery(string dbName, string priority, Guid guid, string sql, CommandType cmdType, string[] names, object[] values, ref string err)
		{
			ArrayList outValues = null;
			return NonQuery(dbName, guid, sql, cmdType, null, null, null, null, null, ref outValues, ref err);
		}

		public int ExecuteNonQuery(string dbName, string priority, string sql, CommandType cmdType, string[] names, object[] values, ref string err)
		{
			ArrayList outValues = null;
			return NonQuery(dbName, Guid.Empty, sql, cmdType, null, null, null, null, null, ref outValues, ref err);
		}

		public int ExecuteNonQuery(string dbName, string priority, Guid guid, string sql, CommandType cmdType, string[] names, DbType[] dbTypes,
			ParameterDirection[] directions, bool[] isNullable, string[] sourceColumns, DataRowVersion[] sourceVersions, object[] values,
			ref ArrayList outputValues, ref string err)
		{
			return NonQuery(dbName, guid, sql, cmdType, names, dbTypes, directions, null, values, ref outputValues, ref err);
		}

		public int ExecuteNonQuery(string dbName, string priority, string sql, CommandType cmdType, string[] names, DbType[] dbTypes,
			ParameterDirection[] directions, bool[] isNullable, string[] sourceColumns, DataRowVersion[] sourceVersions, object[] values,
			ref ArrayList outputValues, ref string err)
		{
			return NonQuery(dbName, Guid.Empty, sql, cmdType, names, dbTypes, directions, null, values, ref outputValues, ref err);
		}

		public int ExecuteNonQuery(string dbName, string priority, Guid guid, string sql, CommandType cmdType, string[] names, DbType[] dbTypes,
			ParameterDirection[] directions, bool[] isNullable, string[] sourceColumns, DataRowVersion[] sourceVersions, int[] sizes, object[] values,
			ref ArrayList outputValues, ref string err)
		{
			return NonQuery(dbName, guid, sql, cmdType, names, dbTypes, directions, sizes, values, ref outputValues, ref err);
		}

		public int ExecuteNonQuery(string dbName, string priority, string sql, CommandType cmdType, string[] names, DbType[] dbTypes,
			ParameterDirection[] directions, bool[] isNullable, string[] sourceColumns, DataRowVersion[] sourceVersions, int[] sizes, object[] values,
			ref ArrayList outputValues, ref string err)
		{
			return NonQuery(dbName, Guid.Empty, sql, cmdType, names, dbTypes, directions, sizes, values, ref outputValues, ref err);
		}

		public int ExecuteNonQuery_NoDBSever(string dbName, string priority, Guid guid, string sql, CommandType cmdType, IDataParameter[] ps, ref string err)
		{
			ArrayList outValues = null;
			return NonQuery(dbName, guid, sql, cmdType, Map(ps, p => p.ParameterName), Map(ps, p => p.DbType), Map(ps, p => p.Direction), null, Map(ps, p => p.Value), ref outValues, ref err);
		}

		public int ExecuteNonQuery_NoDBSever(string dbName, string priority, string sql, CommandType cmdType, IDataParameter[] ps, ref string err)
		{
			return ExecuteNonQuery_NoDBSever(dbName, priority, Guid.Empty, sql, cmdType, ps, ref err);
		}
		#endregion

		#region UpdateTable
		public bool UpdateTable(string dbName, string priority, Guid guid, string sql, CommandType cmdType, string[] names, object[] values, DataTable dt, ref string err)
		{
			return Update(dbName, guid, sql, cmdType, null, null, null, dt, ref err);
		}

		public bool UpdateTable(string dbName, string priority, string sql, CommandType cmdType, string[] names, object[] values, DataTable dt, ref string err)
		{
			return Update(dbName, Guid.Empty, sql, cmdType, null, null, null, dt, ref err);
		}

		public bool UpdateTable(string dbName, string priority, Guid guid, string sql, CommandType cmdType, string[] names, DbType[] dbTypes, object[] values, DataTable dt, ref string err)
		{
			return Update(dbName, guid, sql, cmdType, names, dbTypes, values, dt, ref err);
		}

		public bool UpdateTable(string dbName, string priority, string sql, CommandType cmdType, string[] names, DbType[] dbTypes, object[] values, DataTable dt, ref string err)
		{
			return Update(dbName, Guid.Empty, sql, cmdType, names, dbTypes, values, dt, ref err);
		}
		#endregion

		#region Transaction
		public Guid BeginTransaction(string methodName, string dbName, string priority, long dbManagerID, double minutes, ref string err)
		{
			err = "";
			try
			{
				ConnectionStringSettings cs = GetSettings(dbName);
				Trans t = new Trans();
				t.Factory = DbProviderFactories.GetFactory(cs.ProviderName);
				t.Conn = Open(t.Factory, cs);
				t.Tx = t.Conn.BeginTransaction();
				t.Expire = DateTime.Now.AddMinutes(minutes);
				Guid guid = Guid.NewGuid();
				_trans[guid] = t;
				Log("BeginTransaction " + guid + " " + methodName);
				return guid;
			}
			catch (Exception ex)
			{
				err = ex.Message;
				return Guid.Empty;
			}
		}

		public bool Commit(string dbName, string priority, Guid guid, ref string err)
		{
			return End(guid, true, ref err);
		}

		public bool Rollback(string dbName, string priority, Guid guid, ref string err)
		{
			return End(guid, false, ref err);
		}

		private bool End(Guid guid, bool commit, ref string err)
		{
			err = "";
			Trans t = GetTrans(guid, ref err);
			if (t == null) return false;
			_trans.Remove(guid);
			lock (t)
			{
				try
				{
					if (commit) t.Tx.Commit(); else t.Tx.Rollback();
					Log((commit ? "Commit " : "Rollback ") + guid);
					return true;
				}
				catch (Exception ex)
				{
					err = ex.Message;
					return false;
				}
				finally
				{
					t.Conn.Dispose();
				}
			}
		}

		private Trans GetTrans(Guid guid, ref string err)
		{
			Trans t = (Trans)_trans[guid];
			if (t == null)
				err = "事务不存在或已超时: " + guid;
			return t;
		}

		private void RollbackExpired()
		{
			ArrayList expired = new ArrayList();
			lock (_trans.SyncRoot)
			{
				foreach (DictionaryEntry e in _trans)
					if (((Trans)e.Value).Expire < DateTime.Now) expired.Add(e.Key);
			}
			foreach (Guid guid in expired)
			{
				string err = "";
				End(guid, false, ref err);
			}
		}
		#endregion

		#region Private functions
		private static ConnectionStringSettings GetSettings(string dbName)
		{
			ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[dbName];
			if (cs == null)
				throw new ConfigurationErrorsException("配置文件 connectionStrings 中没有数据库 " + dbName);
			return cs;
		}

		private static bool IsOracle(string providerName)
		{
			return providerName == "System.Data.OracleClient";
		}

		private static DbConnection Open(DbProviderFactory factory, ConnectionStringSettings cs)
		{
			DbConnection conn = factory.CreateConnection();
			conn.ConnectionString = cs.ConnectionString;
			conn.Open();
			return conn;
		}

		private void Log(string text)
		{
			ShowLogDelegate showLog = _showLog;
			if (_logging && showLog != null) showLog(text);
		}

		// 在事务（guid 非空）或新连接上执行 work
		private delegate object Work(DbProviderFactory factory, DbCommand cmd, bool oracle);

		private object Run(string dbName, Guid guid, string sql, Work work, ref string err)
		{
			err = "";
			Log(sql);
			try
			{
				if (guid != Guid.Empty)
				{
					Trans t = GetTrans(guid, ref err);
					if (t == null) return null;
					lock (t)
					{
						using (DbCommand cmd = t.Conn.CreateCommand())
						{
							cmd.Transaction = t.Tx;
							return work(t.Factory, cmd, t.Conn is OracleConnection);
						}
					}
				}
				ConnectionStringSettings cs = GetSettings(dbName);
				DbProviderFactory factory = DbProviderFactories.GetFactory(cs.ProviderName);
				using (DbConnection conn = Open(factory, cs))
				using (DbCommand cmd = conn.CreateCommand())
					return work(factory, cmd, IsOracle(cs.ProviderName));
			}
			catch (Exception ex)
			{
				err = ex.Message;
				Log(ex.Message);
				return null;
			}
		}

		/// <summary>
		/// 准备命令。Oracle 直接调用存储过程；其它数据库（MariaDB）把 pkg.proc / schema.pkg.proc
		/// 写成 CALL，OUT 参数经匿名块的局部变量在最后一个结果集中返回。返回 OUT 参数下标。
		/// </summary>
		private static ArrayList Prepare(DbCommand cmd, bool oracle, string sql, CommandType cmdType, string[] names,
			DbType[] dbTypes, ParameterDirection[] directions, int[] sizes, object[] values)
		{
			ArrayList outs = new ArrayList();
			int n = names == null ? 0 : names.Length;
			for (int i = 0; i < n; i++)
			{
				ParameterDirection dir = directions == null ? ParameterDirection.Input : directions[i];
				if (dir != ParameterDirection.Input) outs.Add(i);
				if (!oracle && cmdType == CommandType.StoredProcedure && dir == ParameterDirection.Output) continue;
				DbParameter p = cmd.CreateParameter();
				p.ParameterName = oracle || cmdType != CommandType.StoredProcedure ? names[i] : "@p" + i;
				if (oracle && sizes != null && p is OracleParameter) ((OracleParameter)p).OracleType = (OracleType)dbTypes[i];
				else if (dbTypes != null) p.DbType = dbTypes[i];
				p.Direction = oracle || cmdType != CommandType.StoredProcedure ? dir : ParameterDirection.Input;
				if (sizes != null && sizes[i] > 0) p.Size = sizes[i];
				p.Value = values == null || values[i] == null ? DBNull.Value : values[i];
				cmd.Parameters.Add(p);
			}
			if (oracle || cmdType != CommandType.StoredProcedure)
			{
				cmd.CommandText = sql;
				cmd.CommandType = cmdType;
				return outs;
			}
			StringBuilder args = new StringBuilder();
			StringBuilder decl = new StringBuilder();
			StringBuilder sel = new StringBuilder();
			for (int i = 0; i < n; i++)
			{
				bool isOut = outs.Contains(i);
				if (i > 0) args.Append(", ");
				args.Append(isOut ? "o" + i : "@p" + i);
				if (!isOut) continue;
				decl.Append("o" + i + " " + SqlType(dbTypes == null ? DbType.String : dbTypes[i]));
				if (directions[i] != ParameterDirection.Output) decl.Append(" := @p" + i);
				decl.Append("; ");
				sel.Append(sel.Length == 0 ? "SELECT " : ", ").Append("o" + i);
			}
			string call = "CALL " + sql + "(" + args + ")";
			cmd.CommandText = outs.Count == 0 ? call : "DECLARE " + decl + "BEGIN " + call + "; " + sel + "; END";
			cmd.CommandType = CommandType.Text;
			return outs;
		}

		private static string SqlType(DbType t)
		{
			switch (t)
			{
				case DbType.Int16: return "SMALLINT";
				case DbType.Int32: return "INT";
				case DbType.Int64: return "BIGINT";
				case DbType.Decimal: case DbType.Double: case DbType.Single: case DbType.VarNumeric: return "DECIMAL(38,10)";
				case DbType.Date: case DbType.DateTime: return "DATETIME";
				default: return "VARCHAR(4000)";
			}
		}

		private static void CollectOutputs(DbCommand cmd, bool oracle, CommandType cmdType, ArrayList outs, object[] last, ref ArrayList outputValues)
		{
			if (outs.Count == 0) return;
			if (outputValues == null) outputValues = new ArrayList();
			outputValues.Clear();
			for (int k = 0; k < outs.Count; k++)
			{
				if (oracle || cmdType != CommandType.StoredProcedure)
					outputValues.Add(cmd.Parameters[(int)outs[k]].Value);
				else
					outputValues.Add(last == null ? DBNull.Value : last[k]);
			}
		}

		private DataSet Query(string dbName, Guid guid, string sql, CommandType cmdType, string[] names, DbType[] dbTypes,
			ParameterDirection[] directions, int[] sizes, object[] values, ref ArrayList outputValues, ref string err)
		{
			ArrayList result = outputValues;
			object ds = Run(dbName, guid, sql, delegate (DbProviderFactory factory, DbCommand cmd, bool oracle)
			{
				ArrayList outs = Prepare(cmd, oracle, sql, cmdType, names, dbTypes, directions, sizes, values);
				DataSet set = new DataSet();
				DbDataAdapter adapter = factory.CreateDataAdapter();
				adapter.SelectCommand = cmd;
				adapter.Fill(set);
				object[] last = null;
				if (!oracle && cmdType == CommandType.StoredProcedure && outs.Count > 0 && set.Tables.Count > 0)
				{
					DataTable t = set.Tables[set.Tables.Count - 1];
					if (t.Rows.Count > 0) last = t.Rows[0].ItemArray;
					set.Tables.Remove(t);
				}
				CollectOutputs(cmd, oracle, cmdType, outs, last, ref result);
				return set;
			}, ref err);
			outputValues = result;
			return (DataSet)ds;
		}

		private int NonQuery(string dbName, Guid guid, string sql, CommandType cmdType, string[] names, DbType[] dbTypes,
			ParameterDirection[] directions, int[] sizes, object[] values, ref ArrayList outputValues, ref string err)
		{
			ArrayList result = outputValues;
			object rows = Run(dbName, guid, sql, delegate (DbProviderFactory factory, DbCommand cmd, bool oracle)
			{
				ArrayList outs = Prepare(cmd, oracle, sql, cmdType, names, dbTypes, directions, sizes, values);
				int affected;
				object[] last = null;
				using (DbDataReader reader = cmd.ExecuteReader())
				{
					do
					{
						if (reader.FieldCount > 0 && reader.Read())
						{
							last = new object[reader.FieldCount];
							reader.GetValues(last);
						}
					} while (reader.NextResult());
					reader.Close();
					affected = reader.RecordsAffected;
				}
				CollectOutputs(cmd, oracle, cmdType, outs, last, ref result);
				return affected;
			}, ref err);
			outputValues = result;
			return rows == null ? -1 : (int)rows;
		}

		private bool Update(string dbName, Guid guid, string sql, CommandType cmdType, string[] names, DbType[] dbTypes, object[] values, DataTable dt, ref string err)
		{
			object ok = Run(dbName, guid, sql, delegate (DbProviderFactory factory, DbCommand cmd, bool oracle)
			{
				Prepare(cmd, oracle, sql, cmdType, names, dbTypes, null, null, values);
				DbDataAdapter adapter = factory.CreateDataAdapter();
				adapter.SelectCommand = cmd;
				DbCommandBuilder builder = factory.CreateCommandBuilder();
				builder.DataAdapter = adapter;
				adapter.Update(dt);
				return true;
			}, ref err);
			return ok != null;
		}

		internal static T[] Map<T>(IDataParameter[] ps, Converter<IDataParameter, T> part)
		{
			return ps == null ? null : Array.ConvertAll(ps, part);
		}
		#endregion
	}
}
