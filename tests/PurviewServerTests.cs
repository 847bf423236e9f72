using System;
using System.Collections;
using System.Data;
using System.Linq;
using Core.Mes.ClientFrameWork;
using Core.Mes.IBaseInterface;
using Xunit;
using static ServerFixture;

// Issue 4: PurviewManager's server classes (004) and TurnoffReport (013), called remotely as clients call them
[Collection("Server")]
public class PurviewServerTests
{
    private const string NS = "Core.Mes.PurviewManager.";
    private readonly ServerFixture F;

    public PurviewServerTests(ServerFixture f) { F = f; }

    private object P(string method, params object[] args) { return F.Call("PurviewManager", NS + "PurviewManager", method, args); }

    private object Q(string method, params string[] args) { return F.Call("PurviewManager", NS + "QuestionReply", method, new object[] { args }); }

    private DataTable T(object ds) { Assert.True(ds != null, F.Err); return ((DataSet)ds).Tables[0]; }

    [Fact]
    public void DepartmentsTreeAndTheDeleteRule()
    {
        string d = NewKey("D"), a = d + "A", b = d + "B";
        Assert.Equal(1, P("InsertUAM_DEPARTMENT", new ArrayList { d, "测试部", "", "ROOT" }));
        P("InsertUAM_DEPARTMENT", new ArrayList { a, "子部", "", d });
        P("InsertUAM_DEPARTMENT", new ArrayList { b, "孙部", "", a });
        Assert.Equal(1, P("UpdateUAM_DEPARTMENT", new ArrayList { d, "测试部2", "说明", "ROOT" }));
        Assert.Equal("测试部2", T(P("SelectUAM_DEPARTMENT", "WHERE DEPARTMENTID = '" + d + "'")).Rows[0]["DEPARTMENTNAME"]);

        Assert.Equal("'" + d + "','" + a + "','" + b + "'", F.Call("PurviewManager", NS + "UAM_DEPARTMENT", "GetAllChildDpt", d));
        Assert.Equal(a + "','" + b + "',", T(F.Call("PurviewManager", NS + "UAM_USER", "SelectChildDept", d)).Rows[0][0]);

        Assert.Equal(0, P("DeleteUAM_DEPARTMENT", a));
        Assert.Equal("所选部门其下还有子部门，不允许直接删除！", F.Err);
        Exec("INSERT INTO CXUSER.UAM_USER (USERID, DEPARTMENTID, NAME) VALUES ('" + b + "', '" + b + "', '部员')");
        Assert.Equal(0, P("DeleteUAM_DEPARTMENT", b));
        Assert.Equal("该部门其下还有用户，不允许直接删除！", F.Err);
        Exec("DELETE FROM CXUSER.UAM_USER WHERE USERID = '" + b + "'");
        Assert.Equal(1, P("DeleteUAM_DEPARTMENT", b));
        Assert.Equal(0, Count("SELECT COUNT(1) FROM CXUSER.UAM_DEPARTMENT WHERE DEPARTMENTID = '" + b + "'"));
    }

    [Fact]
    public void UsersAndTheirTransactionalDelete()
    {
        string u = NewKey("U");
        ArrayList user = new ArrayList { u, "ROOT", "张三", "男", 30, "", "", "", "", "", "" };
        Assert.Equal(1, P("InsertUAM_USER", user));
        user[2] = "李四";
        Assert.Equal(1, P("UpdateUAM_USER", user));
        Assert.Equal("李四", T(P("GetUAM_USER", "WHERE USERID = '" + u + "'")).Rows[0]["NAME"]);
        AddLogin(u + "L", "001", u, "x");
        Assert.Equal(1, P("DeleteUAM_USER", u));
        Assert.Equal(0, Count("SELECT COUNT(1) FROM CXUSER.UAM_USER WHERE USERID = '" + u + "'") + Count("SELECT COUNT(1) FROM CXUSER.UAM_AUTHORIZATION WHERE USERID = '" + u + "'"));
    }

    [Fact]
    public void RolesAndTheirDelete()
    {
        string r = NewKey("R");
        Assert.Equal(1, P("InsertUAM_ROLE", new ArrayList { r, "测试角色", "admin.xml", "ROOT" }));
        Assert.Equal(1, P("UpdateUAM_ROLE", new ArrayList { r, "角色2", "admin.xml", "ROOT" }));
        Assert.Equal("角色2", T(P("SelectUAM_ROLE", "WHERE ROLEID = '" + r + "'")).Rows[0]["ROLENAME"]);
        AddLogin(r + "L", r, "ROOT", "x");
        Exec("INSERT INTO CXUSER.PT_USERMENUINFO (ID_, ROLEID, MENUID, SETINFO) VALUES ('" + r + "', '" + r + "', '1', '000')");
        Assert.Equal(1, P("DeleteUAM_ROLE", r));
        Assert.Equal(0, Count("SELECT (SELECT COUNT(1) FROM CXUSER.UAM_ROLE WHERE ROLEID = '" + r + "') + (SELECT COUNT(1) FROM CXUSER.UAM_AUTHORIZATION WHERE ROLEID = '" + r
            + "') + (SELECT COUNT(1) FROM CXUSER.PT_USERMENUINFO WHERE ROLEID = '" + r + "') FROM DUAL"));
    }

    [Fact]
    public void Authorizations()
    {
        string l = NewKey("A");
        Assert.Equal(1, P("InsertUAM_AUTHORIZATION", new ArrayList { l, "001", "ROOT", "p1" }));
        Assert.Equal(1, P("UpdateUAM_AUTHORIZATION", new ArrayList { l, "001", "ROOT", "p2" }));
        DataRow row = T(P("GetUAM_AUTHORIZATION", " AND A.LOGINID = '" + l + "'")).Rows[0];
        Assert.Equal(new object[] { "p2", "ROOT", "admin.xml", "已启用" }, new[] { row["PASSWD"], row["DEPARTMENTID"], row["ROLEMEMO"], row["STATUS"] });
        Assert.Equal(1, P("DeleteUAM_AUTHORIZATION", "WHERE LOGINID = '" + l + "'"));
        Assert.Equal(0, Count("SELECT COUNT(1) FROM CXUSER.UAM_AUTHORIZATION WHERE LOGINID = '" + l + "'"));
    }

    [Fact]
    public void Functions()
    {
        string f = NewKey("F");
        Assert.Equal(1, P("InsertUAM_FUNCTION", new ArrayList { f, "功能", "A.B", "A.dll", "", "" }));
        Assert.Equal(1, P("UpdateUAM_FUNCTION", new ArrayList { f, "功能2", "A.C", "A.dll", "", "" }));
        DataRow row = T(P("SelectUAM_FUNCTION", "where FUNCTIONID = '" + f + "'")).Rows[0];
        Assert.Equal(new object[] { "功能2", "A.C" }, new[] { row["FUNCTIONNAME"], row["CLASSNAME"] });
        Assert.Equal(1, P("DeleteUAM_FUNCTION", "where FUNCTIONID = '" + f + "'"));
        Assert.Equal(0, Count("SELECT COUNT(1) FROM CXUSER.UAM_FUNCTION WHERE FUNCTIONID = '" + f + "'"));
    }

    [Fact]
    public void GetPurviewInfoWithTheCaFileGivesANewValidateGuidThatUserValidateAccepts()
    {
        string old = Db("SELECT NVL(VALIDATECODE, '') FROM CXUSER.UAM_AUTHORIZATION WHERE LOGINID = 'admin'").Rows[0][0].ToString();
        UserInfo u = (UserInfo)P("GetPurviewInfo", "admin", "admin");
        Assert.Equal(new[] { "admin", "ROOT", "管理员" }, new[] { u.LoginID, u.UserID, u.UserName });
        Assert.NotEqual(old, u.ValidateGuid);
        Assert.Equal(u.ValidateGuid, Db("SELECT VALIDATECODE FROM CXUSER.UAM_AUTHORIZATION WHERE LOGINID = 'admin'").Rows[0][0]);

        ValidateInfo info = new ValidateInfo { LoginID = "admin", ValidateGuid = u.ValidateGuid };
        Assert.Equal(true, F.Call("PurviewManager", NS + "UserValidate", "ValidateRequest", info));
        info.ValidateGuid = Guid.NewGuid().ToString();
        Assert.Equal(false, F.Call("PurviewManager", NS + "UserValidate", "ValidateRequest", info));

        SimpleReturnObject ret = new SimpleReturnObject(0, "");
        ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", NS + "PurviewManager", "GetPurviewInfo", new object[] { "admin", "wrong" }, ref ret);
        Assert.Equal(10009, ret.ErrCode);
    }

    [Fact]
    public void ChangePasswdAndGetFiles()
    {
        string l = NewKey("C");
        AddLogin(l, "001", "ROOT", "old");
        Assert.Null(P("ChangePasswd", l, "bad", "x"));
        Assert.Equal("用户名或密码错误!", F.Err);
        Assert.Equal(1, P("ChangePasswd", l, "old", "new"));
        Assert.Equal("new", Db("SELECT PASSWD FROM CXUSER.UAM_AUTHORIZATION WHERE LOGINID = '" + l + "'").Rows[0][0]);
        Assert.Contains("CA\\admin.xml", (string[])P("GetFiles"));
    }

    [Fact]
    public void QuestionsAndReplies()
    {
        string who = NewKey("Q");
        Assert.Equal(1, Convert.ToInt32(Q("addQuestion", who, "ROOT", "问题", "ROOT", "me", "127.0.0.1", "123", "计划")));
        string id = F.Err;
        Assert.Equal(1, Convert.ToInt32(Q("editQuestion", id, "问题2", "ROOT", "me", "456", "计划")));
        Exec("INSERT INTO ELNOTOR.PT_QUESTION_REPLY (ID_, XH, ANSWERER, REPLYINFO) VALUES ('" + id + "', 1, 'x', '回复')");
        Assert.Equal("回复", T(F.Call("PurviewManager", NS + "QuestionReply", "getReplyData", id)).Rows.Cast<DataRow>().Single()["REPLYINFO"]);

        DataSet all = (DataSet)Q("getAllData", "", "", who, "All");
        Assert.Equal("问题2", all.Tables["tab_m"].Rows.Cast<DataRow>().Single()["QUESTION"]);
        Assert.Single(all.Tables["tab_d"].Rows);
        string day = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Single(T(Q("getAllData", day + " 00:00:00", day + " 23:59:59", who, "NoComplete")).Rows);
        Assert.Empty(T(Q("getAllData", "", "", who, "Complete")).Rows);

        Assert.Equal(1, Convert.ToInt32(Q("delQuestion", id)));
        Assert.Equal(0, Count("SELECT COUNT(1) FROM ELNOTOR.PT_QUESTION WHERE ID_ = '" + id + "'") + Count("SELECT COUNT(1) FROM ELNOTOR.PT_QUESTION_REPLY WHERE ID_ = '" + id + "'"));
    }

    [Fact]
    public void RoleImportAndRoleData()
    {
        string r = NewKey("I");
        DataTable imp = new DataTable("PT_MENUINFO_IMP");
        imp.Columns.Add("ROLEID");
        imp.Columns.Add("MENUID");
        imp.Columns.Add("SETINFO");
        imp.Rows.Add(r, "1", "000");
        imp.Rows.Add(r, "2", "001");
        Assert.Equal("1", F.Call("PurviewManager", NS + "UAM_ROLE", "CommitImportData", imp));
        Assert.Equal(2, Count("SELECT COUNT(1) FROM CXUSER.PT_USERMENUINFO WHERE ROLEID = '" + r + "'"));
        Assert.Equal(0, Count("SELECT COUNT(1) FROM ELNOTOR.PT_MENUINFO_IMP"));
        Exec("DELETE FROM CXUSER.PT_USERMENUINFO WHERE ROLEID = '" + r + "'");

        Assert.Contains(T(F.Call("PurviewManager", NS + "UAM_ROLE", "GetRoleData")).Rows.Cast<DataRow>(), row => (string)row["ROLEID"] == "001");
        Assert.Equal("ROOT", F.Call("PurviewManager", NS + "UAM_ROLE", "GetRoleDepteID", "001"));
    }

    [Fact]
    public void TurnoffReportLocksAnAccountAndCountsRows()
    {
        string l = NewKey("T");
        AddLogin(l, "001", "ROOT", "1");
        const string sql = "update UAM_AUTHORIZATION t set t.lockstatus = '1',PASSWD = 'XXXXXX' where t.loginid = '{0}'";
        Assert.Equal(1, F.Call("TurnoffReport", "Core.TelreNex.Server.TurnoffReport.TurnoffSCC_ZL", "updateData", string.Format(sql, l)));
        Assert.Equal(new object[] { "1", "XXXXXX" }, Db("SELECT LOCKSTATUS, PASSWD FROM CXUSER.UAM_AUTHORIZATION WHERE LOGINID = '" + l + "'").Rows[0].ItemArray);
        Assert.Equal(0, F.Call("TurnoffReport", "Core.TelreNex.Server.TurnoffReport.TurnoffSCC_ZL", "updateData", string.Format(sql, "no such login")));
    }
}
