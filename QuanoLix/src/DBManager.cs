/*
 * Gives application code one object per logical database for running queries, non-queries, paged
 * queries, DataTable updates and transactions, and forwards every call to a single DBProxy shared
 * by all instances in the process. Construction stores the database name and priority, creates the
 * proxy only on the first successful construction, then asks the proxy for a manager ID and
 * registers the name and priority under it. Each public operation catches exceptions and records
 * them in this instance's _errMsg and _valid, returning null, an empty DataSet, -1 or false
 * instead of throwing. The transactional sequence is BeginTransaction to obtain a guid, the
 * guid-taking overloads for the work, then Commit or Rollback with that guid. Log lines from the
 * proxy pass through ShowLog into the static ShowLogEvent.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.OracleClient;
using System.Data.SqlClient;

namespace QuanoLix
{

	/// <summary>
	/// 负责提供数据库操作
    /// 该类是不受事务控制的
	/// </summary>
	public class DBManager : IDisposable
	{
		#region Private Members

		/// <summary>
		/// Static flag shared by every instance, true until a DBProxy has been created and set up
		/// without error. If creation throws, it stays true, so the next construction tries again.
		/// </summary>
		private static bool _firstCreate = true;
		/// <summary>
		/// Static lock object guarding the test and set of _firstCreate, so that two threads
		/// constructing at the same moment create only one proxy.
		/// </summary>
		private static readonly object _createLock = new object();
		/// <summary>
		/// This instance's copy of the logging switch. The proxy it feeds is shared, so the proxy
		/// holds the value from the most recent IsLogging setter on any instance, which can differ
		/// from this field.
		/// </summary>
		private bool _isLogging = false;
		/// <summary>
		/// The one proxy every instance forwards to, assigned by the first successful InitDBManager
		/// and not reassigned by later ones. It is public and static, so any code can read or
		/// replace it, and a replacement changes the target for every instance at once.
		/// </summary>
		public static DBProxy _dbProxy;
        /// <summary>
        /// ID handed out by the proxy in InitDBManager and registered there together with _dbName
        /// and _priority. BeginTransaction sends it with each new transaction, so a transaction is
        /// tied to the instance that began it.
        /// </summary>
        private long _dbManagerID;
		private string _dbName; // 数据库名称
		private string _priority; // 数据库操作优先级，'H'(高)表示数据库查询时提示客户等待
		/// <summary>
		/// Overloads without an err parameter pass this field by ref straight to the proxy and do
		/// not clear it first, so afterwards it holds whatever the proxy wrote. Overloads with err
		/// copy err into it after the proxy returns. GetLastError reads it.
		/// </summary>
		private string _errMsg; // 错误信息
		/// <summary>
		/// Set true by InitDBManager and false by any caught exception. Apart from InitDBManager,
		/// only ExecuteDataPageQuery can make it true again, by copying DataPage's own flag.
		/// </summary>
		private bool _valid; // 数据库操作是否可用

		#endregion

		#region Constructed and Destructed Functions

		/// <summary>
		/// 初始化DBManager对象的构造函数
		/// </summary>
		public DBManager()
		{
			// Uses the fixed database name "MesDB" and priority "A". Like every constructor, this
			// one throws if it is the first construction in the process and creating the DBProxy
			// fails.
			InitDBManager("MesDB", "A");
		}

	    /// <summary>
	    /// 初始化DBManager对象的构造函数
	    /// </summary>
	    public DBManager(string dbName)
		{
			// The caller chooses the database name; priority falls back to "A", the same value the
			// parameterless constructor uses.
			InitDBManager(dbName, "A");
		}

		/// <summary>
		/// 初始化DBManager对象的构造函数
		/// </summary>
		public DBManager(string dbName, string priority)
		{
			// Both values are stored unchecked and registered with the proxy under this instance's
			// manager ID; a null or unknown name surfaces only when the proxy is asked to use it.
			InitDBManager(dbName, priority);
		}

		/// <summary>
		/// 设置输出日志委托
		/// </summary>
		public void SetLogHandle(ShowLogDelegate showLog)
		{
            // ShowLogEvent is static, so a handler added here receives log lines produced for any
            // instance and stays subscribed after this instance is disposed. Passing the same
            // delegate twice makes it fire twice per line. A null argument is ignored.
            if (null != showLog)
                ShowLogEvent += showLog;
		}

        /// <summary>
        /// IDisposable接口方法的实现
        /// </summary>
        public void Dispose()
        {
        }

		#endregion

		#region  Public Functions
		/// <summary>
		/// 设置是否记录log信息
		/// </summary>
		public bool IsLogging
		{
			get
			{
				// Returns this instance's field, not the proxy's current setting, which another
				// instance may have changed since.
				return _isLogging;
			}
			set
			{
				// The field is updated first so the getter reflects the request even when no proxy
				// exists yet.
				_isLogging = value;
				// The null check skips the proxy while none has been created; once it exists, the
				// new value applies to the shared proxy and therefore to logging for every
				// instance.
				if (_dbProxy!=null)
				{
					_dbProxy.SetLogging(_isLogging);
				}
			}
		}

		/// <summary>
		/// 取得最后一次发生的错误信息
		/// </summary>
		public string GetLastError()
		{
			// Returns the message left by the most recent operation on this instance. Overloads
			// with err start from an empty string and copy the result back, while overloads
			// without err leave the previous content in place for the proxy to overwrite.
			return _errMsg;
		}

		/// <summary>
		/// 数据库操作是否可用
		/// </summary>
		public bool IsValid()
		{
			// Becomes false after any caught exception and stays false through later successful
			// calls, except that ExecuteDataPageQuery can restore it. Checking it once after
			// construction does not show that later operations succeeded.
			return _valid;
		}

		/// <summary>
		/// 取得数据库类型
		/// </summary>
		/// <returns>数据库类型</returns>
		public string GetDbType()
		{
			// Starts empty and is returned empty when the proxy throws. The Oracle-aware
			// ExecuteNonQuery overloads compare the upper-cased result with "ORACLE", so a failure
			// here sends them down the non-Oracle path.
			string dbType = "";

			try
			{				
				// The proxy resolves the type from this instance's _dbName and writes any message
				// directly into _errMsg through the ref argument.
				dbType = _dbProxy.GetDbType(_dbName, ref _errMsg);
			}
			catch (Exception ex)
			{
				// An exception here marks the whole instance invalid, not just this lookup.
				_valid = false;
				_errMsg = ex.Message;
			}
			return dbType;
		}

		/// <summary>
		/// 取得数据库类型
		/// </summary>
		/// <returns>数据库类型</returns>
		public string GetDbType(out string err)
		{
			string dbType = "";
			// err is preset so the out parameter is defined even when the proxy leaves it
			// untouched.
			err = "";

			try
			{				
				dbType = _dbProxy.GetDbType(_dbName, ref err);
				// Mirrors the proxy's message into _errMsg so GetLastError and the out value agree
				// after a normal return.
				_errMsg = err;
			}
			catch (Exception ex)
			{
				_valid = false;
				// Both the out value and the instance slot receive the exception text, and dbType
				// stays empty.
				_errMsg = err = ex.Message;
			}
			return dbType;
		}


		#region ExecuteDataPageQuery

		/// <summary>
		/// 执行分页Sql命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="pageIndex">当前分页页号</param>
		/// <param name="pageSize">分页页面显示记录数</param>
		/// <param name="recordCount">记录总数</param>
		/// <param name="pageCount">页面总数</param>
		/// <param name="err">错误信息</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteDataPageQuery(string sql, int pageIndex, int pageSize, out int recordCount, out int pageCount, out string err)
		{
			// Each call builds a fresh DataPage from the shared proxy, this instance's database
			// name and priority; DataPage runs the query and computes the counts, and this method
			// only copies its results out. pageIndex and pageSize go through unchecked. There is
			// no try block, so an exception thrown by DataPage reaches the caller.
			DataPage dp = new DataPage(_dbProxy, _dbName, _priority);
			dp.InitDataPage(sql, pageIndex, pageSize);
			// Unlike every other operation, this copies DataPage's validity flag, so a successful
			// page query sets _valid back to true after an earlier failure on this instance.
			this._valid = dp._valid;
			this._errMsg = dp._errMsg;
			// err and _errMsg both take DataPage's message, so GetLastError reflects this call.
			err = _errMsg;
			// The counts are read after InitDataPage has run; if it failed, they are whatever
			// DataPage left in them, so check err or IsValid before trusting them.
			recordCount = dp.RecordCount;
			pageCount = dp.PageCount;
			// Returned as DataPage holds it; nothing here replaces a null result with an empty
			// DataSet.
			return dp.Result;
		}

		/// <summary>
		/// 执行分页Sql命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="pageIndex">当前分页页号</param>
		/// <param name="pageSize">分页页面显示记录数</param>
		/// <param name="recordCount">记录总数</param>
		/// <param name="pageCount">页面总数</param>
		/// <param name="err">错误信息</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteDataPageQuery(string sql, int pageIndex, int pageSize, 
			IDataParameter[] Params, object[] Values, out int recordCount, out int pageCount, out string err)
		{
			// Same flow as the overload above, but Params and Values are handed to DataPage as
			// arrays of objects; the flattening into parallel arrays that ExecuteQuery performs
			// does not happen on this path.
			DataPage dp = new DataPage(_dbProxy, _dbName, _priority);
			dp.InitDataPage(sql, pageIndex, pageSize, Params, Values);
			this._valid = dp._valid;
			this._errMsg = dp._errMsg;
			err = _errMsg;
			recordCount = dp.RecordCount;
			pageCount = dp.PageCount;
			return dp.Result;
		}

		#endregion ExecuteDataPageQuery

		#region ExecuteQuery

		/// <summary>
		/// 执行不带参数的Sql命令，用于查询
		/// 该方法不能用来执行修改用户表数据的命令
		/// 当执行此方法时，数据库类自动开启一个事务把Sql命令包含在其中
		/// 并根据此事务相联的guid进行判断，相同guid的请求才可以执行，否则处于排队状态，由服务器自动调度
		/// 
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="err">错误信息</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteQuery(string Sql, System.Guid guid)
		{
				// Starts from null, so when the proxy throws the caller gets null, not the empty
				// DataSet most other ExecuteQuery overloads return; callers of this overload and
				// the guid-less one below must check for null.
				DataSet ds = null;

			try
			{
				// The guid tells the proxy which transaction from BeginTransaction the command
				// belongs to. The two nulls fill the parameter slots, so the text is sent without
				// bound parameters.
				ds = _dbProxy.ExecuteQuery(_dbName, _priority, 
					guid, Sql, CommandType.Text, null, null, ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}
			return ds;
		}

		/// <summary>
		/// 执行不带参数的Sql命令，用于查询
		/// 该方法不能用来执行修改用户表数据的命令
		/// 
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="err">错误信息</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteQuery(string Sql)
		{
			// Also starts from null; sends no guid, so the proxy receives no transaction
			// identifier for this command.
			DataSet ds = null;

			try
			{
				// Any proxy message goes straight into _errMsg through the ref argument.
				ds = _dbProxy.ExecuteQuery(_dbName, _priority, 
					Sql, CommandType.Text, null, null, ref _errMsg);
			}
			catch (Exception ex)
			{
				// The exception text replaces whatever the proxy may already have written to
				// _errMsg.
				_valid = false;
				_errMsg = ex.Message;
			}
			
			return ds;
		}

        /// <summary>
        /// 执行不带参数的Sql命令，用于查询
        /// 该方法不能用来执行修改用户表数据的命令
        /// 当执行此方法时，数据库类自动开启一个事务把Sql命令包含在其中
        /// 并根据此事务相联的guid进行判断，相同guid的请求才可以执行，否则处于排队状态，由服务器自动调度
        /// 
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="err">错误信息</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, Guid guid, out string err)
        {

            err = "";
            // Starts from an empty DataSet, so on an exception the caller receives an empty result
            // plus the message in err; a null returned normally by the proxy replaces it and
            // reaches the caller unchanged.
            DataSet ds = new DataSet();

            try
            {
                // err, not _errMsg, is given to the proxy so the caller's out value carries the
                // message directly.
                ds = _dbProxy.ExecuteQuery(_dbName, _priority, guid, Sql, CommandType.Text, null, null, ref err);
                // Copies the proxy's message so GetLastError matches err after a normal return.
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                // One chained assignment gives err and _errMsg the same exception text.
                err = _errMsg = ex.Message;
            }

            return ds;
        }
	    /// <summary>
	    /// Guid-less counterpart of the overload above: same empty-DataSet default and err
	    /// handling, with no transaction identifier sent.
	    /// </summary>
	    public DataSet ExecuteQuery(string Sql, out string err)
	    {
            err = "";
            // As above, an exception leaves this empty DataSet as the result.
            DataSet ds = new DataSet();

	        try
	        {
	            ds = _dbProxy.ExecuteQuery(_dbName, _priority,
	                Sql, CommandType.Text, null, null, ref err);
	            _errMsg = err;
	        }
	        catch (Exception ex)
	        {
	            _valid = false;
	            err = _errMsg = ex.Message;
	        }

	        return ds;
	    }
        /// <summary>
        /// 执行不带参数的Sql命令，用于查询
        /// 该方法不能用来执行修改用户表数据的命令
        /// 
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="ifDBLink">连接数据库的不同</param>
        /// <param name="err">错误信息</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, out string err, bool ifDBLink)
        {
            // err and ds are preset as in the other err overloads; the extra flag changes only
            // which proxy method is called.
            err = "";
            DataSet ds = new DataSet();

            try
            {
                // ifDBLink is forwarded unchanged as the proxy's last argument; this class never
                // inspects it.
                ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                    Sql, CommandType.Text, null, null, ref err, ifDBLink);
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return ds;
        }

		/// <summary>
		/// 执行不带参数的Sql命令，用于查询
		/// 该方法不能用来执行修改用户表数据的命令
		/// 并根据此事务相联的guid进行判断，相同guid的请求才可以执行，否则处于排队状态，由服务器自动调度
		/// 
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="cmdType">命令类型</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteQuery(string Sql, CommandType cmdType, System.Guid guid)
		{
			// The caller picks the CommandType, for example StoredProcedure with a procedure name
			// in Sql, instead of the CommandType.Text fixed by the overloads above. On an
			// exception the caller receives this empty DataSet.
			DataSet ds = new DataSet();
			
			try
			{
				// Note the argument order the proxy expects: guid comes before Sql and cmdType.
				ds = _dbProxy.ExecuteQuery(_dbName, _priority,
					guid, Sql, cmdType, null, null, ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return ds;
		}

		/// <summary>
		/// 执行不带参数的Sql命令
		/// 该方法不能用来执行修改用户表数据的命令
		/// 并根据此事务相联的guid进行判断，相同guid的请求才可以执行，否则处于排队状态，由服务器自动调度
		/// 
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="cmdType">命令类型</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteQuery(string Sql, CommandType cmdType)
		{
			// Guid-less version of the overload above; the command type is forwarded and no
			// parameters are bound.
			DataSet ds = new DataSet();

			try
			{
				// Messages go into _errMsg by ref, as in the other overloads without err.
				ds = _dbProxy.ExecuteQuery(_dbName, _priority,
					Sql, cmdType, null, null, ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return ds;
		}

        /// <summary>
        /// 执行不带参数的Sql命令
        /// 该方法不能用来执行修改用户表数据的命令
        /// 
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="err">错误信息</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, CommandType cmdType, Guid guid, out string err)
        {
            // Combines a caller-chosen command type, a transaction guid and an err out parameter;
            // an exception yields an empty DataSet plus the message in err.
            err = "";
            DataSet ds = new DataSet();

            try
            {
                ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                    guid, Sql, cmdType, null, null, ref err);
                // Without this copy, GetLastError would still show the message from the previous
                // call.
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return ds;
        }

        /// <summary>
        /// 执行不带参数的Sql命令
        /// 该方法不能用来执行修改用户表数据的命令
        /// 
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="err">错误信息</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, CommandType cmdType, out string err)
        {
            // Guid-less counterpart of the overload above with the same defaults.
            err = "";
            DataSet ds = new DataSet();

            try
            {
                ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                    Sql, cmdType, null, null, ref err);
                // Keeps _errMsg in step with err after a normal return.
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

			return ds;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行修改用户表数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="Guid">指定的guid</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteQuery(string Sql, IDataParameter[] Params, object[] Values, System.Guid guid)
		{
			// Starts from an empty DataSet, so an exception while flattening or executing yields
			// an empty result rather than null.
			DataSet ds = new DataSet();

			try
			{
				// Parameters are sent only when both arrays are non-null; if either is null the
				// other is ignored and the command runs as if it had none. Example: two entries in
				// Params with Values null sends Sql with no bound values at all.
				if (Params!=null && Values!=null)
				{
					// Each IDataParameter is split into six parallel arrays indexed like Params,
					// so the proxy receives plain arrays instead of provider objects. Example:
					// Params = [@id Int32 Input, @name String Input] gives _ParameterName =
					// ["@id","@name"] and _DbType = [Int32, String], with index 0 describing @id
					// in every array.
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					// Only metadata is read from each parameter; its Value property is never read,
					// and values come solely from Values, matched by position. Nothing here checks
					// that Values has the same length as Params, and a null element in Params
					// throws here and is caught below.
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					// Local list that only fills the proxy's ref parameter; whatever the proxy
					// puts in it is dropped when the method returns. Use an overload taking ref
					// OutputValues to receive output parameters.
					ArrayList _OutputValues = null;
					// guid comes before Sql in this proxy signature, matching the
					// non-parameterized guid call in the else branch.
					ds = _dbProxy.ExecuteQuery(_dbName, _priority,	
						guid, Sql, CommandType.Text, _ParameterName, 
						_DbType, _Direction, _IsNullable, _SourceColumn, 
						_SourceVersion, Values, ref _OutputValues, ref _errMsg); 
				}
				else
				{
					// Same call as the parameterless guid overload, used when either array is
					// null.
					ds = _dbProxy.ExecuteQuery(_dbName, _priority,
						guid, Sql, CommandType.Text, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				// The exception text overwrites any message the proxy wrote before throwing.
				_errMsg = ex.Message;
			}

			return ds;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行修改用户表数据的命令
		/// 并根据此事务相联的guid进行判断，相同guid的请求才可以执行，否则处于排队状态，由服务器自动调度
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteQuery(string Sql, IDataParameter[] Params, object[] Values)
		{
			// Same flattening as the guid overload above, sent without a guid; any output values
			// are discarded.
			DataSet ds = new DataSet();

			try
			{
				// Both arrays must be non-null to bind anything; a missing one silently turns this
				// into an unparameterized command.
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					ArrayList _OutputValues = null;
					// Without a guid, Sql is the third argument to the proxy instead of the
					// fourth.
					ds = _dbProxy.ExecuteQuery(_dbName, _priority, Sql, CommandType.Text, 
						_ParameterName, _DbType, _Direction, _IsNullable, 
						_SourceColumn, _SourceVersion, Values, ref _OutputValues, ref _errMsg); 
				}
				else
				{
					ds = _dbProxy.ExecuteQuery(_dbName, _priority, 
						Sql, CommandType.Text, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return ds;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行修改用户表数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="OutputValues">存储过程返回参数值</param>
		/// <param name="Guid">指定的guid</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteQuery(string Sql, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, System.Guid guid)
		{
			// Like the overloads above, but the caller's OutputValues list is handed to the proxy
			// instead of a throwaway local.
			DataSet ds = new DataSet();

			try
			{
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					// OutputValues is passed by ref straight through, so the proxy can fill the
					// caller's list or replace the reference. On the no-parameter branch below it
					// is not passed at all and stays exactly as the caller left it.
					ds = _dbProxy.ExecuteQuery(_dbName, _priority,
						guid, Sql, CommandType.Text, _ParameterName, 
						_DbType, _Direction, _IsNullable, _SourceColumn, 
						_SourceVersion, Values, ref OutputValues, ref _errMsg); 
				}
				else
				{
					ds = _dbProxy.ExecuteQuery(_dbName, _priority,
						guid, Sql, CommandType.Text, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return ds;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行修改用户表数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="OutputValues">存储过程返回参数值</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteQuery(string Sql, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues)
		{
			// Guid-less version that still returns output values through the caller's list; the
			// same both-arrays-non-null rule decides whether anything is bound.
			DataSet ds = new DataSet();

			try
			{
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					// OutputValues reaches the proxy by ref, so any list the proxy returns becomes
					// visible to the caller.
					ds = _dbProxy.ExecuteQuery(_dbName, _priority, Sql, CommandType.Text, 
						_ParameterName, _DbType, _Direction, _IsNullable, 
						_SourceColumn, _SourceVersion, Values, ref OutputValues, ref _errMsg); 
				}
				else
				{
					ds = _dbProxy.ExecuteQuery(_dbName, _priority, 
						Sql, CommandType.Text, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}
			
			return ds;
		}

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行修改用户表数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="Guid">指定的guid</param>
        /// <param name="err">错误信息</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, IDataParameter[] Params, object[] Values, Guid guid, out string err)
        {
            // err variant of the parameterized guid query; err starts empty and ds starts as an
            // empty DataSet, so a failure returns an empty result with the message in err.
            err = "";
            DataSet ds = new DataSet();

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    // Output values are again collected into a local and discarded.
                    ArrayList _OutputValues = null;
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        guid, Sql, CommandType.Text, _ParameterName,
                        _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref _OutputValues, ref err);
                    // Both branches copy err into _errMsg, so GetLastError and the out value agree
                    // whichever path ran.
                    _errMsg = err;
                }
                else
                {
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        guid, Sql, CommandType.Text, null, null, ref err);
                    // Same mirroring on the unparameterized branch.
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                // The exception text lands in both err and _errMsg.
                err = _errMsg = ex.Message;
            }

            return ds;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行修改用户表数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="err">错误信息</param>
        /// <returns>查询结果</returns>
	    public DataSet ExecuteQuery(string Sql, IDataParameter[] Params, object[] Values, out string err)
        {
            // Guid-less err variant; behaves like the overload above apart from the missing
            // transaction identifier.
            err = "";
            DataSet ds = new DataSet();

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    ArrayList _OutputValues = null;
                    // Proxy signature without guid: Sql comes third, then the flattened arrays and
                    // Values.
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority, Sql, CommandType.Text,
                        _ParameterName, _DbType, _Direction, _IsNullable,
                        _SourceColumn, _SourceVersion, Values, ref _OutputValues, ref err);
                    // Keeps _errMsg equal to err after the parameterized call returns normally.
                    _errMsg = err;
                }
                else
                {
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        Sql, CommandType.Text, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return ds;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行修改用户表数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="OutputValues">存储过程返回参数值</param>
        /// <param name="Guid">指定的guid</param>
        /// <param name="err">错误信息</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, Guid guid, out string err)
        {
            // Most complete non-command-type form: parameters, caller's output list, guid and err
            // together.
            err = "";
            DataSet ds = new DataSet();

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    // The caller's OutputValues and err are both handed to the proxy by reference.
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority, guid, Sql, CommandType.Text, _ParameterName,
                        _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref OutputValues, ref err);
                    // Mirrors err into _errMsg once the proxy returns.
                    _errMsg = err;
                }
                else
                {
                    // When either array is null, OutputValues is not passed and keeps its incoming
                    // value.
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        guid, Sql, CommandType.Text, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return ds;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行修改用户表数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="OutputValues">存储过程返回参数值</param>
        /// <param name="err">错误信息</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, out string err)
        {
            // Guid-less form of the overload above with the caller's output list and err.
            err = "";
            DataSet ds = new DataSet();

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    // OutputValues passes by ref only on the parameterized branch.
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority, Sql, CommandType.Text,
                        _ParameterName, _DbType, _Direction, _IsNullable,
                        _SourceColumn, _SourceVersion, Values, ref OutputValues, ref err);
                    _errMsg = err;
                }
                else
                {
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        Sql, CommandType.Text, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return ds;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行修改用户表数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="Guid">指定的guid</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, System.Guid guid)
        {
            // From here on the parameterized overloads take a CommandType, so stored procedures
            // with parameters can be called; flattening and the both-arrays rule are unchanged.
            DataSet ds = new DataSet();
            // Declared before the try, unlike the overloads above, but still local; output values
            // are discarded.
            ArrayList _OutputValues = null;
            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    // cmdType replaces the fixed CommandType.Text in the same argument position.
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        guid, Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref _OutputValues, ref _errMsg);
                }
                else
                {
                    // The unparameterized fallback keeps the caller's command type.
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        guid, Sql, cmdType, null, null, ref _errMsg);
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                _errMsg = ex.Message;
            }

            return ds;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行修改用户表数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values)
        {
            // Guid-less counterpart: caller command type, discarded outputs, messages written to
            // _errMsg by ref.
            DataSet ds = new DataSet();
            ArrayList _OutputValues = null;
            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    // Proxy form without guid, with cmdType after Sql.
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref _OutputValues, ref _errMsg);
                }
                else
                {
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        Sql, cmdType, null, null, ref _errMsg);
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                _errMsg = ex.Message;
            }

            return ds;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行修改用户表数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="OutputValues">存储过程返回参数值</param>
        /// <param name="Guid">指定的guid</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, System.Guid guid)
        {
            // Command type, parameters, the caller's output list and a guid, with messages going
            // to _errMsg.
            DataSet ds = new DataSet();

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    // For a stored procedure whose parameters include Output directions, the
                    // flattened _Direction array is how those directions reach the proxy; returned
                    // values come back through OutputValues.
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        guid, Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref OutputValues, ref _errMsg);
                }
                else
                {
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        guid, Sql, cmdType, null, null, ref _errMsg);
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                _errMsg = ex.Message;
            }

            return ds;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行修改用户表数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="OutputValues">存储过程返回参数值</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues)
        {
            // Guid-less form of the overload above.
            DataSet ds = new DataSet();

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    // OutputValues is passed by ref, exactly as in the guid form.
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref OutputValues, ref _errMsg);
                }
                else
                {
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        Sql, cmdType, null, null, ref _errMsg);
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                _errMsg = ex.Message;
            }

            return ds;
        }

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行修改用户表数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="cmdType">Sql命令类型</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="Guid">指定的guid</param>
		/// <param name="err">错误信息</param>
		/// <returns>查询结果</returns>
		public DataSet ExecuteQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, System.Guid guid, out string err)
		{
			err = "";
			// Empty DataSet default and empty err, as in the other err overloads.
			DataSet ds = new DataSet();
			// Declared outside the try and never returned, so output parameters are not available
			// from this overload.
			ArrayList _OutputValues = null;
			try
			{
			// Both arrays must be non-null for parameters to be bound.
			if (Params!=null && Values!=null)
			{
				string[] _ParameterName = new string[Params.Length];
				DbType[] _DbType = new DbType[Params.Length];
				ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
				bool[] _IsNullable = new bool[Params.Length];
				string[] _SourceColumn = new string[Params.Length];
				DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
				for(int i=0; i<Params.Length; i++)
				{
					_ParameterName[i] = Params[i].ParameterName;
					_DbType[i] = Params[i].DbType;
					_Direction[i] = Params[i].Direction;
					_IsNullable[i] = Params[i].IsNullable;
					_SourceColumn[i] = Params[i].SourceColumn;
					_SourceVersion[i] = Params[i].SourceVersion;
				}
				ds = _dbProxy.ExecuteQuery(_dbName, _priority,
					guid, Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn, 
					_SourceVersion, Values, ref _OutputValues, ref err); 
				// err is copied into _errMsg on each branch so both report the same message.
				_errMsg = err;
			}
			else
			{
				ds = _dbProxy.ExecuteQuery(_dbName, _priority, 
					guid, Sql, cmdType, null, null, ref err);
				_errMsg = err;
			}
			}
			catch (Exception ex)
			{
				_valid = false;
				err = _errMsg = ex.Message;
			}

			return ds;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行修改用户表数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="cmdType">Sql命令类型</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="err">错误信息</param>
		/// <returns>查询结果</returns>
	    public DataSet ExecuteQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values,  out string err)
	    {
            // Guid-less err variant with caller command type; output values are discarded.
            err = "";
            DataSet ds = new DataSet();
            ArrayList _OutputValues = null;
            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref _OutputValues, ref err);
                    // Same err-to-_errMsg mirroring as the other err overloads.
                    _errMsg = err;
                }
                else
                {
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        Sql, cmdType, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return ds;
	    }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行修改用户表数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="OutputValues">存储过程返回参数值</param>
        /// <param name="Guid">指定的guid</param>
        /// <param name="err">错误信息</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, Guid guid, out string err)
        {
            // Fullest ExecuteQuery form: command type, parameters, caller's output list, guid and
            // err.
            err = "";
            DataSet ds = new DataSet();

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        guid, Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref OutputValues, ref err);
                    // Mirrors err into _errMsg after the parameterized call.
                    _errMsg = err;
                }
                else
                {
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        guid, Sql, cmdType, null, null, ref err);
                    // The fallback with either array null omits OutputValues, which keeps its
                    // incoming value.
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return ds;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行修改用户表数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="OutputValues">存储过程返回参数值</param>
        /// <param name="err">错误信息</param>
        /// <returns>查询结果</returns>
        public DataSet ExecuteQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, out string err)
        {
            // Guid-less form of the overload above.
            err = "";
            DataSet ds = new DataSet();

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    // OutputValues and err both passed by ref to the proxy.
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref OutputValues, ref err);
                    _errMsg = err;
                }
                else
                {
                    ds = _dbProxy.ExecuteQuery(_dbName, _priority,
                        Sql, cmdType, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }
            
            return ds;
        }
		#endregion ExecuteQuery

		#region ExecuteNonQuery

		/// <summary>
		/// 执行不带参数的Sql命令
		/// 该方法不能用来执行查询数据的命令
		/// 并根据此事务相联的guid进行判断，相同guid的请求才可以执行，否则处于排队状态，由服务器自动调度
		/// 
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, System.Guid guid)
		{
			// -1 is what callers receive when the proxy throws; otherwise the proxy's return value
			// is passed through unchanged.
			int outParams = -1;

			try
			{
				// The guid ties this statement to a transaction from BeginTransaction; the two
				// nulls leave it without parameters.
				outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,  
					guid, Sql, CommandType.Text, null, null, ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

		/// <summary>
		/// 执行不带参数的Sql命令
		/// 该方法不能用来执行查询数据的命令
		/// 
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql)
		{
			// Guid-less counterpart; -1 on an exception, messages into _errMsg by ref.
			int outParams = -1;
			
			try
			{
				outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
					Sql, CommandType.Text, null, null, ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}
        /// <summary>
        /// 执行不带参数的Sql命令
        /// 该方法不能用来执行查询数据的命令
        /// 并根据此事务相联的guid进行判断，相同guid的请求才可以执行，否则处于排队状态，由服务器自动调度
        /// 
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="string">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery(string Sql, Guid guid, out string err)
        {
            err = "";
            // -1 stays the result only when the proxy throws; err then holds the exception text.
            int outParams = -1;

            try
            {
                outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                    guid, Sql, CommandType.Text, null, null, ref err);
                // Copies the proxy's message so GetLastError agrees with err.
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

	    /// <summary>
	    /// Guid-less err form of the plain-text non-query, with the same -1 default and err
	    /// mirroring as the overload above.
	    /// </summary>
	    public int ExecuteNonQuery(string Sql, out string err)
	    {
            err = "";
	        int outParams = -1;

	        try
	        {
	            outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
	                Sql, CommandType.Text, null, null, ref err);
	            _errMsg = err;
	        }
	        catch (Exception ex)
	        {
	            _valid = false;
	            err = _errMsg = ex.Message;
	        }

	        return outParams;
	    }

		/// <summary>
		/// 执行不带参数的Sql命令
		/// 该方法不能用来执行查询数据的命令
		/// 并根据此事务相联的guid进行判断，相同guid的请求才可以执行，否则处于排队状态，由服务器自动调度
		/// 
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="cmdType">命令类型</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, CommandType cmdType, System.Guid guid)
		{
			// Caller-chosen command type with a guid; nothing is bound.
			int outParams = -1;
			
			try
			{
				// Argument order for the proxy: guid before Sql and cmdType.
				outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
					guid, Sql, cmdType, null, null, ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

		/// <summary>
		/// 执行不带参数的Sql命令
		/// 该方法不能用来执行查询数据的命令
		/// 
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="cmdType">命令类型</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, CommandType cmdType)
		{
			// Guid-less form with a caller command type.
			int outParams = -1;
			
			try
			{
				outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
					Sql, cmdType, null, null, ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

        /// <summary>
        /// 执行不带参数的Sql命令
        /// 该方法不能用来执行查询数据的命令
        /// 并根据此事务相联的guid进行判断，相同guid的请求才可以执行，否则处于排队状态，由服务器自动调度
        /// 
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery(string Sql, CommandType cmdType, Guid guid, out string err)
        {
            err = "";
            // Command type, guid and err combined; -1 on an exception.
            int outParams = -1;

            try
            {
                outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                    guid, Sql, cmdType, null, null, ref err);
                // Mirrors err into _errMsg after a normal return.
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

        /// <summary>
        /// 执行不带参数的Sql命令
        /// 该方法不能用来执行查询数据的命令
        /// 
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">命令类型</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery(string Sql, CommandType cmdType, out string err)
        {
            err = "";
            // Guid-less version of the overload above.
            int outParams = -1;

            try
            {
                outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                    Sql, cmdType, null, null, ref err);
                // Keeps GetLastError consistent with err.
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

			return outParams;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行查询数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="Guid">指定的guid</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, IDataParameter[] Params, object[] Values, System.Guid guid)
		{
			// -1 is returned only if an exception is caught; the proxy's value otherwise.
			int outParams = -1;
			// Local output list, discarded on return, as in the matching ExecuteQuery overload.
			ArrayList _OutputValues = null;
			try
			{
			// Parameters are bound only when both Params and Values are non-null; otherwise the
			// statement runs unparameterized.
			if (Params!=null && Values!=null)
			{
				// Same six-array flattening as ExecuteQuery: element i of each array describes
				// Params[i], and values come only from Values by position.
				string[] _ParameterName = new string[Params.Length];
				DbType[] _DbType = new DbType[Params.Length];
				ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
				bool[] _IsNullable = new bool[Params.Length];
				string[] _SourceColumn = new string[Params.Length];
				DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
				for(int i=0; i<Params.Length; i++)
				{
					_ParameterName[i] = Params[i].ParameterName;
					_DbType[i] = Params[i].DbType;
					_Direction[i] = Params[i].Direction;
					_IsNullable[i] = Params[i].IsNullable;
					_SourceColumn[i] = Params[i].SourceColumn;
					_SourceVersion[i] = Params[i].SourceVersion;
				}
				// guid first, then Sql and CommandType.Text, then the flattened arrays and Values.
				outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, guid, Sql, CommandType.Text, 
					_ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn, _SourceVersion, 
					Values, ref _OutputValues, ref _errMsg); 
			}
			else
			{
				outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
					guid, Sql, CommandType.Text, null, null, ref _errMsg);
			}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行查询数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, IDataParameter[] Params, object[] Values)
		{
			// Guid-less parameterized non-query; output values discarded.
			int outParams = -1;
			ArrayList _OutputValues = null;
			try
			{
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					// Without a guid, Sql moves up to the third argument.
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, Sql, CommandType.Text, 
						_ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn, _SourceVersion, 
						Values, ref _OutputValues, ref _errMsg); 
				}
				else
				{
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						Sql, CommandType.Text, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行查询数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="OutputValues">存储过程返回参数值</param>
		/// <param name="Guid">指定的guid</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, System.Guid guid)
		{
			// Hands the caller's OutputValues to the proxy, so a statement with output parameters
			// can return them.
			int outParams = -1;

			try
			{
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					// OutputValues goes by ref; on the fallback branch it is not passed.
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, guid, Sql, CommandType.Text, 
						_ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn, _SourceVersion, 
						Values, ref OutputValues, ref _errMsg); 
				}
				else
				{
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						guid, Sql, CommandType.Text, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行查询数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="OutputValues">存储过程返回参数值</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues)
		{
			// Guid-less form returning output values through the caller's list.
			int outParams = -1;

			try
			{
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, Sql, CommandType.Text, 
						_ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn, _SourceVersion, 
						Values, ref OutputValues, ref _errMsg); 
				}
				else
				{
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						Sql, CommandType.Text, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行查询数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="Guid">指定的guid</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery(string Sql, IDataParameter[] Params, object[] Values, Guid guid, out string err)
        {
            // err variant with a guid; -1 plus the message in err on failure.
            err = "";
            int outParams = -1;
            ArrayList _OutputValues = null;

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    // err is passed by ref so the proxy's message becomes the caller's out value.
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, guid, Sql, CommandType.Text,
                        _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn, _SourceVersion,
                        Values, ref _OutputValues, ref err);
                    // Copied to _errMsg on each branch.
                    _errMsg = err;
                }
                else
                {
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                        guid, Sql, CommandType.Text, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行查询数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
	    public int ExecuteNonQuery(string Sql, IDataParameter[] Params, object[] Values, out string err)
	    {
	        // Guid-less err variant; output values discarded.
	        err = "";
            int outParams = -1;
	        ArrayList _OutputValues = null;
	        try
	        {
	            if (Params != null && Values != null)
	            {
	                string[] _ParameterName = new string[Params.Length];
	                DbType[] _DbType = new DbType[Params.Length];
	                ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
	                bool[] _IsNullable = new bool[Params.Length];
	                string[] _SourceColumn = new string[Params.Length];
	                DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
	                for (int i = 0; i < Params.Length; i++)
	                {
	                    _ParameterName[i] = Params[i].ParameterName;
	                    _DbType[i] = Params[i].DbType;
	                    _Direction[i] = Params[i].Direction;
	                    _IsNullable[i] = Params[i].IsNullable;
	                    _SourceColumn[i] = Params[i].SourceColumn;
	                    _SourceVersion[i] = Params[i].SourceVersion;
	                }
	                outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, Sql, CommandType.Text,
	                    _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn, _SourceVersion,
	                    Values, ref _OutputValues, ref err);
	                // Keeps _errMsg equal to err.
	                _errMsg = err;
	            }
	            else
	            {
	                outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
	                    Sql, CommandType.Text, null, null, ref err);
	                _errMsg = err;
	            }
	        }
	        catch (Exception ex)
	        {
	            _valid = false;
	            err = _errMsg = ex.Message;
	        }

	        return outParams;
	    }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行查询数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="OutputValues">存储过程返回参数值</param>
        /// <param name="Guid">指定的guid</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery(string Sql, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, Guid guid, out string err)
        {
            // Parameters, caller's output list, guid and err, with CommandType.Text fixed.
            err = "";
            int outParams = -1;

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    // The caller's list and err both travel by reference.
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, guid, Sql, CommandType.Text,
                        _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn, _SourceVersion,
                        Values, ref OutputValues, ref err);
                    _errMsg = err;
                }
                else
                {
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                        guid, Sql, CommandType.Text, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行查询数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="OutputValues">存储过程返回参数值</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery(string Sql, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues,  out string err)
        {
            // Guid-less form of the overload above.
            err = "";
            int outParams = -1;

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, Sql, CommandType.Text,
                        _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn, _SourceVersion,
                        Values, ref OutputValues, ref err);
                    // Mirrors err after the parameterized call.
                    _errMsg = err;
                }
                else
                {
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                        Sql, CommandType.Text, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行查询数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="cmdType">Sql命令类型</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="Guid">指定的guid</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, System.Guid guid)
		{
			// Adds a caller command type to the parameterized guid non-query; output values
			// discarded.
			int outParams = -1;
			ArrayList _OutputValues = null;
			try
			{
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					// cmdType sits where the text-only overloads pass CommandType.Text.
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						guid, Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
						_SourceVersion, Values, ref _OutputValues, ref _errMsg); 
				}
				else
				{
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						guid, Sql, cmdType, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行查询数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="cmdType">Sql命令类型</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values)
		{
			// Guid-less form with caller command type.
			int outParams = -1;
			ArrayList _OutputValues = null;
			try
			{
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
						_SourceVersion, Values, ref _OutputValues, ref _errMsg); 
				}
				else
				{
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						Sql, cmdType, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行查询数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="cmdType">Sql命令类型</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="OutputValues">存储过程返回参数值</param>
		/// <param name="Guid">指定的guid</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, System.Guid guid)
		{
			// Command type, parameters, caller's output list and guid; messages into _errMsg.
			int outParams = -1;

			try
			{
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					// OutputValues by ref on the parameterized branch only.
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						guid, Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
						_SourceVersion, Values, ref OutputValues, ref _errMsg); 
				}
				else
				{
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						guid, Sql, cmdType, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

		/// <summary>
		/// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
		/// 该方法不能用来执行查询数据的命令
		/// </summary>
		/// <param name="Sql">Sql命令</param>
		/// <param name="cmdType">Sql命令类型</param>
		/// <param name="IDataParameter">Sql命令参数集</param>
		/// <param name="object[]">Sql命令参数值</param>
		/// <param name="OutputValues">存储过程返回参数值</param>
		/// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
		public int ExecuteNonQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues)
		{
			// Guid-less form of the overload above.
			int outParams = -1;

			try
			{
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
					bool[] _IsNullable = new bool[Params.Length];
					string[] _SourceColumn = new string[Params.Length];
					DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
						_Direction[i] = Params[i].Direction;
						_IsNullable[i] = Params[i].IsNullable;
						_SourceColumn[i] = Params[i].SourceColumn;
						_SourceVersion[i] = Params[i].SourceVersion;
					}
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn, 
						_SourceVersion, Values, ref OutputValues, ref _errMsg); 
				}
				else
				{
					outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority, 
						Sql, cmdType, null, null, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}
			
			return outParams;
		}

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行查询数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="Guid">指定的guid</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, Guid guid, out string err)
        {
            // Command type, parameters, guid and err; output values are discarded.
            err = "";
            int outParams = -1;
            ArrayList _OutputValues = null;

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                        guid, Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref _OutputValues, ref err);
                    // err mirrored into _errMsg on each branch.
                    _errMsg = err;
                }
                else
                {
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                        guid, Sql, cmdType, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行查询数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, out string err)
        {
            // Guid-less err form with caller command type.
            err = "";
            int outParams = -1;
            ArrayList _OutputValues = null;

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                    }
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                        Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                        _SourceVersion, Values, ref _OutputValues, ref err);
                    // Keeps GetLastError consistent with err.
                    _errMsg = err;
                }
                else
                {
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                        Sql, cmdType, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行查询数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="OutputValues">存储过程返回参数值</param>
        /// <param name="Guid">指定的guid</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, Guid guid, out string err)
        {
            // Unlike the other parameterized overloads, this one checks the database type and, for
            // Oracle, sends Oracle types and sizes through a different proxy method.
            err = "";
            int outParams = -1;

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    // Sizes are filled only for Oracle; for other databases the array stays all
                    // zeros and is never sent.
                    int[] _Size = new int[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        // GetDbType calls the proxy each time, here once per parameter for the
                        // type, once for the size and once before sending, and each call rewrites
                        // _errMsg. "Oracle" or "oracle" both match after ToUpper. For Oracle every
                        // element of Params must be an OracleParameter; any other type throws
                        // InvalidCastException, caught below, returning -1. The cast keeps the
                        // OracleType's numeric value in a DbType slot rather than translating it
                        // to a DbType member.
                        if (GetDbType().ToUpper() == "ORACLE")
                            _DbType[i] = (DbType)((OracleParameter)Params[i]).OracleType;
                        else
                            _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                        // Size is taken as set on the caller's OracleParameter.
                        if (GetDbType().ToUpper() == "ORACLE")
                            _Size[i] = ((OracleParameter)Params[i]).Size;
                    }
                    // The Oracle proxy method takes _Size between _SourceVersion and Values.
                    if (GetDbType().ToUpper() == "ORACLE")
                        outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                                                             guid, Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                                                             _SourceVersion, _Size, Values, ref OutputValues, ref err);
                    else
                        outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                                                             guid, Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                                                             _SourceVersion, Values, ref OutputValues, ref err);
                    // If a GetDbType call inside the loop failed, it already set _valid false and
                    // returned an empty string, so execution continued on the non-Oracle branch;
                    // err then reflects only this call.
                    _errMsg = err;
                }
                else
                {
                    // With either array null, no database type check is made and no parameters are
                    // bound.
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                        guid, Sql, cmdType, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

        /// <summary>
        /// 执行带参数的Sql命令, 各个实参为参数名，数据类型和参数值
        /// 该方法不能用来执行查询数据的命令
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="IDataParameter">Sql命令参数集</param>
        /// <param name="object[]">Sql命令参数值</param>
        /// <param name="OutputValues">存储过程返回参数值</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery(string Sql, CommandType cmdType, IDataParameter[] Params, object[] Values, ref ArrayList OutputValues, out string err)
        {
            // Guid-less form of the Oracle-aware overload above, with the same type check and
            // casting rules.
            err = "";
            int outParams = -1;

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    ParameterDirection[] _Direction = new ParameterDirection[Params.Length];
                    bool[] _IsNullable = new bool[Params.Length];
                    string[] _SourceColumn = new string[Params.Length];
                    DataRowVersion[] _SourceVersion = new DataRowVersion[Params.Length];
                    // Zero-filled unless the database type is Oracle.
                    int[] _Size = new int[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        // Each parameter must be an OracleParameter when the type matches; any
                        // other object throws InvalidCastException, caught below.
                        if (GetDbType().ToUpper() == "ORACLE")
                            _DbType[i] = (DbType)((OracleParameter)Params[i]).OracleType;
                        else
                            _DbType[i] = Params[i].DbType;
                        _Direction[i] = Params[i].Direction;
                        _IsNullable[i] = Params[i].IsNullable;
                        _SourceColumn[i] = Params[i].SourceColumn;
                        _SourceVersion[i] = Params[i].SourceVersion;
                        if (GetDbType().ToUpper() == "ORACLE")
                            _Size[i] = ((OracleParameter)Params[i]).Size;
                    }
                    // Chooses the proxy method with _Size for Oracle and the standard one
                    // otherwise.
                    if (GetDbType().ToUpper() == "ORACLE")
                        outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                                                             Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                                                             _SourceVersion, _Size, Values, ref OutputValues, ref err);
                    else
                        outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                                                             Sql, cmdType, _ParameterName, _DbType, _Direction, _IsNullable, _SourceColumn,
                                                             _SourceVersion, Values, ref OutputValues, ref err);
                    // Keeps _errMsg equal to err, including after GetDbType calls inside the loop
                    // overwrote it.
                    _errMsg = err;
                }
                else
                {
                    outParams = _dbProxy.ExecuteNonQuery(_dbName, _priority,
                        Sql, cmdType, null, null, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }
            
            return outParams;
        }

        /// <summary>
        /// 执行带参数的Sql命令,用于更新数据表中的BLOB数据
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="Params">Sql命令参数集</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery_NoDBSever(string Sql, CommandType cmdType, IDataParameter[] Params, Guid guid, out string err)
        {
            // -1 if the proxy throws.
            err = "";
            int outParams = -1;

            try
            {
                // Params goes to the proxy whole instead of being flattened, and there is no
                // separate Values array, so the parameter objects themselves reach the proxy.
                outParams = _dbProxy.ExecuteNonQuery_NoDBSever(_dbName, _priority,
                    guid, Sql, cmdType, Params, ref err);
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

        /// <summary>
        /// 执行带参数的Sql命令,用于更新数据表中的BLOB数据
        /// </summary>
        /// <param name="Sql">Sql命令</param>
        /// <param name="cmdType">Sql命令类型</param>
        /// <param name="Params">Sql命令参数集</param>
        /// <param name="err">错误信息</param>
        /// <returns>执行结果，-1为执行出错，非负为受影响行数</returns>
        public int ExecuteNonQuery_NoDBSever(string Sql, CommandType cmdType, IDataParameter[] Params, out string err)
        {
            // Guid-less counterpart; Params again passed whole.
            err = "";
            int outParams = -1;

            try
            {
                outParams = _dbProxy.ExecuteNonQuery_NoDBSever(_dbName, _priority,
                    Sql, cmdType, Params, ref err);
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

		#endregion
		
		#region UpdateTable
		/// <summary>
		/// 将修改后的DataTable更新到表,其结构参见实现
		/// </summary>
		/// <param name="dt">DataTable</param>
		/// <returns></returns>
		public bool UpdateTable(DataTable dt, string Sql, System.Guid guid)
		{
			// false is returned when the proxy throws; otherwise the proxy's result is passed
			// through.
			bool outParams = false;

			try
			{
				// dt is passed as given; the two nulls leave Sql without parameters.
				outParams = _dbProxy.UpdateTable(_dbName, _priority, 
					guid, Sql, CommandType.Text, null, null, dt, ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

		/// <summary>
		/// Guid-less table update with messages into _errMsg by ref and false on an exception.
		/// </summary>
		public bool UpdateTable(DataTable dt, string Sql)
		{
			bool outParams = false;
			
			try
			{
				outParams = _dbProxy.UpdateTable(_dbName, _priority, 
					Sql, CommandType.Text, null, null, dt, ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

        /// <summary>
        /// err form with a guid; err starts empty and is mirrored into _errMsg.
        /// </summary>
        public bool UpdateTable(DataTable dt, string Sql, System.Guid guid, out string err)
        {
            err = "";
            bool outParams = false;

            try
            {
                outParams = _dbProxy.UpdateTable(_dbName, _priority,
                    guid, Sql, CommandType.Text, null, null, dt, ref err);
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

        /// <summary>
        /// Guid-less err form; false plus the exception text on failure.
        /// </summary>
        public bool UpdateTable(DataTable dt, string Sql, out string err)
        {
            err = "";
            bool outParams = false;

            try
            {
                outParams = _dbProxy.UpdateTable(_dbName, _priority,
                    Sql, CommandType.Text, null, null, dt, ref err);
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }
		/// <summary>
		/// 将修改后的DataTable更新到表,其结构参见实现(带单语句参数)
		/// </summary>
		/// <param name="dt">DataTable</param>
		/// <param name="guid">指定数据库访问的guid</param>
		/// <returns></returns>
		public bool UpdateTable(DataTable dt, string Sql, IDataParameter[] Params, object[] Values, System.Guid guid)
		{
			// false unless the proxy returns true.
			bool outParams = false;
	
			try
			{
				// Both arrays must be non-null to bind parameters to Sql.
				if (Params!=null && Values!=null)
				{
					// Only names and DbTypes are flattened here; direction, nullability, source
					// column and version are not sent. Example: Params = [@line String] gives
					// _ParameterName = ["@line"] and _DbType = [String].
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
					}
					outParams = _dbProxy.UpdateTable(_dbName, _priority, guid, 
						Sql, CommandType.Text, _ParameterName, _DbType, Values, dt, ref _errMsg);
				}
				else
				{
					// This fallback passes three nulls, selecting the proxy method that also takes
					// a values array, while the parameterless UpdateTable overloads above pass
					// two.
					outParams = _dbProxy.UpdateTable(_dbName, _priority, 
						guid, Sql, CommandType.Text, null, null, null, dt, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

		/// <summary>
		/// 将修改后的DataTable更新到表,其结构参见实现(带单语句参数)
		/// </summary>
		/// <param name="dt">DataTable</param>
		/// <returns></returns>
		public bool UpdateTable(DataTable dt, string Sql, IDataParameter[] Params, object[] Values)
		{
			// Guid-less parameterized update; same two-array flattening and three-null fallback.
			bool outParams = false;

			try
			{
				if (Params!=null && Values!=null)
				{
					string[] _ParameterName = new string[Params.Length];
					DbType[] _DbType = new DbType[Params.Length];
					for(int i=0; i<Params.Length; i++)
					{
						_ParameterName[i] = Params[i].ParameterName;
						_DbType[i] = Params[i].DbType;
					}
					outParams = _dbProxy.UpdateTable(_dbName, _priority, 
						Sql, CommandType.Text, _ParameterName, _DbType, Values, dt, ref _errMsg);
				}
				else
				{
					outParams = _dbProxy.UpdateTable(_dbName, _priority, 
						Sql, CommandType.Text, null, null, null, dt, ref _errMsg);
				}
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

        /// <summary>
        /// 将修改后的DataTable更新到表,其结构参见实现(带单语句参数)
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="guid">指定数据库访问的guid</param>
        /// <param name="err">错误信息</param>
        /// <returns></returns>
        public bool UpdateTable(DataTable dt, string Sql, IDataParameter[] Params, object[] Values, System.Guid guid, out string err)
        {
            // err variant with a guid; false on failure with the message in err.
            bool outParams = false;
            err = "";

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                    }
                    outParams = _dbProxy.UpdateTable(_dbName, _priority, guid,
                        Sql, CommandType.Text, _ParameterName, _DbType, Values, dt, ref err);
                    // Mirrored into _errMsg on each branch.
                    _errMsg = err;
                }
                else
                {
                    outParams = _dbProxy.UpdateTable(_dbName, _priority,
                        guid, Sql, CommandType.Text, null, null, null, dt, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

        /// <summary>
        /// 将修改后的DataTable更新到表,其结构参见实现(带单语句参数)
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="err">错误信息</param>
        /// <returns></returns>
        public bool UpdateTable(DataTable dt, string Sql, IDataParameter[] Params, object[] Values, out string err)
        {
            // Guid-less err variant of the parameterized update.
            bool outParams = false;
            err = "";

            try
            {
                if (Params != null && Values != null)
                {
                    string[] _ParameterName = new string[Params.Length];
                    DbType[] _DbType = new DbType[Params.Length];
                    for (int i = 0; i < Params.Length; i++)
                    {
                        _ParameterName[i] = Params[i].ParameterName;
                        _DbType[i] = Params[i].DbType;
                    }
                    outParams = _dbProxy.UpdateTable(_dbName, _priority,
                        Sql, CommandType.Text, _ParameterName, _DbType, Values, dt, ref err);
                    // Keeps GetLastError in step with err.
                    _errMsg = err;
                }
                else
                {
                    outParams = _dbProxy.UpdateTable(_dbName, _priority,
                        Sql, CommandType.Text, null, null, null, dt, ref err);
                    _errMsg = err;
                }
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }
		#endregion UpdateTable

		#region Transaction
		/// <summary>
		/// 用一个线程开始一个事务，用32位GUID表示事务，将作为句柄传递给各个线程
		/// 如果一个线程获取事务超时，则上层业务调用停止该事务
		/// </summary>
		public Guid BeginTransaction(out string err)
		{
			// Forwards with an empty method name and the default timeout used by the overload
			// below.
			return BeginTransaction("", out err);
		}

		public Guid BeginTransaction(string methodName, out string err)
		{
			err = "";
			// A fresh random guid is created before the proxy call, and if the call throws this
			// guid is returned although the proxy never issued it; callers must check err or
			// IsValid before passing the result to Commit or Rollback.
			Guid guid = Guid.NewGuid();
			try
			{
                // Sends this instance's manager ID with the method name; 20 fills the position
                // where the overload with minutes passes that argument.
                guid = _dbProxy.BeginTransaction(methodName, _dbName, _priority, _dbManagerID, 20, ref err);
				// Mirrors the proxy's message so GetLastError matches err.
				_errMsg = err;
			}
			catch (Exception e)
			{
				_valid = false;
				err = _errMsg = e.Message;
			}

			return guid;
		}

		public Guid BeginTransaction(double minutes, out string err)
		{
			// Forwards with an empty method name and the caller's minutes.
			return BeginTransaction("", minutes, out err);
		}

		public Guid BeginTransaction(string methodName, double minutes, out string err)
		{
			err = "";
			// As above, the pre-generated guid is returned only when the proxy call throws.
			Guid guid = Guid.NewGuid();
			try
			{
                // minutes is forwarded unchecked; zero or negative values reach the proxy as
                // given.
                guid = _dbProxy.BeginTransaction(methodName, _dbName, _priority, _dbManagerID, minutes, ref err);
				_errMsg = err;
			}
			catch (Exception e)
			{
				_valid = false;
				err = _errMsg = e.Message;
			}

			return guid;
		}

		/// <summary>
		/// 插入事务提交的请求，如果不需要事务，则直接返回true
		/// </summary>
		public bool Commit(Guid guid)
		{
			// false if the proxy throws; otherwise the proxy's result for the transaction
			// identified by guid.
			bool outParams = false;

			try
			{
					// Database name and priority come from this instance, not from the
					// transaction.
					outParams = _dbProxy.Commit(_dbName, _priority, guid, 
						ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}
        /// <summary>
        /// err form of Commit; err starts empty, is filled by the proxy and mirrored into _errMsg.
        /// </summary>
        public bool Commit(Guid guid,out string err)
        {
            err = "";
            bool outParams = false;

            try
            {
                outParams = _dbProxy.Commit(_dbName, _priority, guid,
                    ref err);
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

		/// <summary>
		/// 插入事务回滚的请求，如果不需要事务，则直接返回true
		/// </summary>
		public bool Rollback(Guid guid)
		{
			// false if the proxy throws, otherwise its result for the guid.
			bool outParams = false;

			try
			{
				outParams = _dbProxy.Rollback(_dbName, _priority, guid, ref _errMsg);
			}
			catch (Exception ex)
			{
				_valid = false;
				_errMsg = ex.Message;
			}

			return outParams;
		}

        /// <summary>
        /// err form of Rollback with the same mirroring as Commit.
        /// </summary>
        public bool Rollback(Guid guid, out string err)
        {
            err = "";
            bool outParams = false;

            try
            {
                outParams = _dbProxy.Rollback(_dbName, _priority, guid, ref err);
                _errMsg = err;
            }
            catch (Exception ex)
            {
                _valid = false;
                err = _errMsg = ex.Message;
            }

            return outParams;
        }

		#region Private functions
		/// <summary>
		/// 用于构造函数的private函数，初始化成员和连接数据库
		/// </summary>
		private void InitDBManager(string name, string priority)
		{
            // Name and priority are stored before the proxy is touched, so later calls use them
            // even if registration below fails.
            _dbName = name;
            _priority = priority;

			_errMsg = "";
			// The instance starts valid with an empty message; failures below overwrite both.
			_valid = true;

			// Only the first construction in the process creates the proxy, under a lock so that
			// two threads constructing at once still make one. Later instances reuse it and skip
			// this block.
			lock (_createLock)
			if (_firstCreate)
			{
				// The proxy's log output is bound to the ShowLog method of the instance that
				// created it. ShowLogEvent is shared, so handlers added with SetLogHandle on any
				// instance receive proxy log lines.
				try
				{
					// Reached only while _firstCreate is true and only by one thread at a time,
					// because the lock covers the whole test.
					_dbProxy = new DBProxy();
					//设置输出日志的委托
					_dbProxy.SetLogHandler(new DBProxy.ShowLogDelegate(ShowLog));					
					// The new proxy receives this instance's _isLogging, which is still false in a
					// constructor, so logging starts off until IsLogging is set.
					_dbProxy.SetLogging(_isLogging);	

					// Cleared only after the proxy and its log handler are set up, so a failure in
					// either leaves it true and the next construction retries.
					_firstCreate = false;
				}
				catch (Exception ex)
				{
					_errMsg = ex.Message;
					_valid = false;
                    // Rethrowing makes the constructor fail, so no instance is returned when the
                    // proxy could not be created.
                    throw ex;
				}
			}

			try
			{
				// Every instance, first or later, gets its own ID from the shared proxy.
				_dbManagerID = _dbProxy.GetDBManagerID(); // 获取CS间的链接ID
                // Registers name and priority under that ID. A failure here does not throw; it
                // only marks this instance invalid with the message, and later calls still run
                // through the shared proxy.
                _dbProxy.SetDbInfo(this._dbManagerID, _dbName, _priority);
			}
			catch (Exception ex)
			{
				_errMsg = ex.Message;
				_valid = false;
			}

			#endregion
		}
		#endregion

		#endregion

		public string DBName
		{
			get
			{
				return _dbName;
			}
			set
			{
				// Later calls pass _dbName directly, so they use the new name, but SetDbInfo is
				// not called again, so the name registered for _dbManagerID stays the one from
				// construction.
				_dbName = value;
			}
		}

		public string Priority
		{
			get
			{
				return _priority;
			}
			set
			{
				// Same as DBName: affects later calls but not the registration made in
				// InitDBManager.
				_priority = value;
			}
		}
        /// <summary>
        /// Signature for subscribers to ShowLogEvent; separate from DBProxy.ShowLogDelegate, which
        /// wraps ShowLog for the proxy.
        /// </summary>
        public delegate void ShowLogDelegate(string log);
        /// <summary>
        /// Static, so all instances share one subscriber list.
        /// </summary>
        public static event ShowLogDelegate ShowLogEvent;
        /// <summary>
        /// Bound to the proxy by the first instance only; it forwards to the static event, so which
        /// instance it belongs to does not change who is notified.
        /// </summary>
        private void ShowLog(string log)
        {
            // With no subscribers the line is dropped.
            if (ShowLogEvent != null)
            {
                ShowLogEvent(log);
            }
        }

	}
}
