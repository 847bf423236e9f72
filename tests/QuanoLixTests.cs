using System;
using System.Collections;
using System.Data;
using System.Data.OracleClient;
using QuanoLix;
using Xunit;
using static ServerFixture;

// QuanoLix.DBManager against the MariaDB started by db/start (MesDB in tests/App.config)
public class QuanoLixTests
{
    private readonly DBManager _db = new DBManager("MesDB");

    [Fact]
    public void QueryReadsSeededLogin()
    {
        string err;
        DataSet ds = _db.ExecuteQuery("SELECT * FROM UAMV_AUTHORROLE WHERE LOGINID = 'admin' AND PASSWORD = '" + Core.Mes.IBaseInterface.Passwd.Hash("admin", "admin") + "'", out err);
        Assert.Equal("", err);
        Assert.Equal("admin.xml", ds.Tables[0].Rows[0]["MEMO"]);
        Assert.Equal("MYSQL", _db.GetDbType());
    }

    [Fact]
    public void NonQueryCountsFoundRows()
    {
        string err;
        Assert.Equal(1, _db.ExecuteNonQuery("UPDATE CXUSER.UAM_USER SET NAME = NAME WHERE USERID = 'ROOT'", out err));
        Assert.Equal("", err);
    }

    [Fact]
    public void PackageProceduresReturnOutValuesInOrder()
    {
        // as QuestionReply calls elnotor.pt_k: inputs v0.., then iRet (Int32) and sRet
        string[] args = { "tester", "ROOT", "q?", "ROOT", "me", "127.0.0.1", "13800000000", "计划" };
        OracleParameter[] ps = new OracleParameter[args.Length + 2];
        object[] values = new object[ps.Length];
        for (int i = 0; i < args.Length; i++)
        {
            ps[i] = new OracleParameter { ParameterName = "v" + i };
            values[i] = args[i];
        }
        ps[args.Length] = new OracleParameter { ParameterName = "iRet", Direction = ParameterDirection.Output, DbType = DbType.Int32 };
        ps[args.Length + 1] = new OracleParameter { ParameterName = "sRet", Direction = ParameterDirection.Output, DbType = DbType.String, Size = 500 };
        ArrayList outs = new ArrayList();
        string err;
        _db.ExecuteNonQuery("elnotor.pt_k.addQuestion", CommandType.StoredProcedure, ps, values, ref outs, out err);
        Assert.Equal("", err);
        Assert.Equal(1, (int)outs[0]);
        string id = outs[1].ToString();
        Assert.Equal(1, Count("SELECT COUNT(1) FROM ELNOTOR.PT_QUESTION WHERE ID_ = '" + id + "' AND FLAG = '0'"));

        ps = new OracleParameter[] { new OracleParameter { ParameterName = "v0" }, ps[args.Length], ps[args.Length + 1] };
        _db.ExecuteNonQuery("elnotor.pt_k.delQuestion", CommandType.StoredProcedure, ps, new object[] { id, null, null }, ref outs, out err);
        Assert.Equal("", err);
        Assert.Equal(1, (int)outs[0]);

        // package in the default database, Int16 OUT first
        ps = new OracleParameter[] {
            new OracleParameter { ParameterName = "vID", DbType = DbType.String, Size = 20 },
            new OracleParameter { ParameterName = "vRESULT", Direction = ParameterDirection.Output, DbType = DbType.Int16 },
            new OracleParameter { ParameterName = "vMESSAGE", Direction = ParameterDirection.Output, DbType = DbType.String, Size = 200 } };
        _db.ExecuteNonQuery("pub_MessageManager.pPub_Message_Affirm", CommandType.StoredProcedure, ps, new object[] { "none", 0, "" }, ref outs, out err);
        Assert.Equal("", err);
        Assert.Equal(new object[] { (short)0, "消息不存在" }, outs.ToArray());
    }

    [Fact]
    public void TransactionCommitsOrRollsBack()
    {
        string err;
        _db.ExecuteNonQuery("DELETE FROM CXUSER.UAM_DEPARTMENT WHERE DEPARTMENTID IN ('QLX_T1','QLX_T2')", out err);
        Guid tx = _db.BeginTransaction(out err);
        Assert.Equal("", err);
        Assert.Equal(1, _db.ExecuteNonQuery("INSERT INTO CXUSER.UAM_DEPARTMENT (DEPARTMENTID) VALUES ('QLX_T1')", tx, out err));
        Assert.True(_db.Rollback(tx, out err));
        Assert.Equal(0, Count("SELECT COUNT(1) FROM CXUSER.UAM_DEPARTMENT WHERE DEPARTMENTID = 'QLX_T1'"));

        tx = _db.BeginTransaction(1, out err);
        _db.ExecuteNonQuery("INSERT INTO CXUSER.UAM_DEPARTMENT (DEPARTMENTID) VALUES ('QLX_T2')", tx, out err);
        Assert.Equal(0, Count("SELECT COUNT(1) FROM CXUSER.UAM_DEPARTMENT WHERE DEPARTMENTID = 'QLX_T2'"));
        Assert.True(_db.Commit(tx, out err));
        Assert.Equal(1, Count("SELECT COUNT(1) FROM CXUSER.UAM_DEPARTMENT WHERE DEPARTMENTID = 'QLX_T2'"));
        Assert.False(_db.Commit(tx, out err));
        Assert.NotEqual("", err);
        _db.ExecuteNonQuery("DELETE FROM CXUSER.UAM_DEPARTMENT WHERE DEPARTMENTID = 'QLX_T2'", out err);
    }

    [Fact]
    public void UpdateTableWritesChangedRow()
    {
        string err;
        _db.ExecuteNonQuery("DELETE FROM CXUSER.UAM_DEPARTMENT WHERE DEPARTMENTID = 'QLX_U'", out err);
        _db.ExecuteNonQuery("INSERT INTO CXUSER.UAM_DEPARTMENT (DEPARTMENTID, DEPARTMENTNAME) VALUES ('QLX_U', 'old')", out err);
        string sql = "SELECT DEPARTMENTID, DEPARTMENTNAME FROM CXUSER.UAM_DEPARTMENT WHERE DEPARTMENTID = 'QLX_U'";
        DataTable dt = _db.ExecuteQuery(sql, out err).Tables[0];
        dt.Rows[0]["DEPARTMENTNAME"] = "new";
        Assert.True(_db.UpdateTable(dt, sql, out err), err);
        Assert.Equal("new", _db.ExecuteQuery(sql, out err).Tables[0].Rows[0]["DEPARTMENTNAME"]);
        _db.ExecuteNonQuery("DELETE FROM CXUSER.UAM_DEPARTMENT WHERE DEPARTMENTID = 'QLX_U'", out err);
    }

    [Fact]
    public void PagedQueryGivesCountsAndPage()
    {
        int records, pages;
        string err;
        DataSet ds = _db.ExecuteDataPageQuery("SELECT 1 N FROM DUAL UNION ALL SELECT 2 FROM DUAL UNION ALL SELECT 3 FROM DUAL ORDER BY N DESC",
            2, 2, out records, out pages, out err);
        Assert.Equal("", err);
        Assert.Equal(3, records);
        Assert.Equal(2, pages);
        Assert.Equal(1, ds.Tables[0].Rows.Count);
        Assert.Equal(1L, Convert.ToInt64(ds.Tables[0].Rows[0]["N"]));
    }

    [Fact]
    public void BadSqlSetsErrAndIsValidFalse()
    {
        string err;
        Assert.Equal(-1, _db.ExecuteNonQuery("UPDATE NO_SUCH_TABLE SET X = 1", out err));
        Assert.Contains("NO_SUCH_TABLE", err, StringComparison.OrdinalIgnoreCase);
        Assert.True(_db.IsValid());
        int records, pages;
        Assert.Null(_db.ExecuteDataPageQuery("SELECT * FROM NO_SUCH_TABLE", 1, 10, out records, out pages, out err));
        Assert.NotEqual("", err);
        Assert.False(_db.IsValid());
    }
}
