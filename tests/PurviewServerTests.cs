using System;
using System.Collections;
using System.Data;
using System.Linq;
using Core.Mes.ClientFrameWork;
using Core.Mes.IBaseInterface;
using Xunit;
using static ServerFixture;

// PurviewManager's server classes, called remotely as clients call them; the forms'
// tests (PurviewFormTests) reach the rest of them and TurnoffReport
[Collection("Server")]
public class PurviewServerTests
{
    private const string NS = "Core.Mes.PurviewManager.";
    private readonly ServerFixture F;

    public PurviewServerTests(ServerFixture f) { F = f; }

    private object P(string method, params object[] args) { return F.Call("PurviewManager", NS + "PurviewManager", method, args); }

    private DataTable T(object ds) { Assert.True(ds != null, F.Err); return ((DataSet)ds).Tables[0]; }

    [Fact]
    public void ADepartmentWithUsersIsNotDeleted()
    {
        string b = NewKey("D");
        Assert.Equal(1, P("InsertUAM_DEPARTMENT", new ArrayList { b, "部门", "", "ROOT" }));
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

        // the user's or role's own row kept by a database rule: the login deleted before it comes back
        string r = NewKey("R");
        Exec("INSERT INTO CXUSER.UAM_USER (USERID, DEPARTMENTID, NAME) VALUES ('" + r + "', 'ROOT', 'x')");
        Exec("INSERT INTO CXUSER.UAM_ROLE (ROLEID, ROLENAME, DEPARTMENTID) VALUES ('" + r + "', 'x', 'ROOT')");
        AddLogin(r, r, r, "x");
        foreach (string t in new[] { "USER", "ROLE" })
            Exec("CREATE TRIGGER CXUSER.KEEP_" + t + " BEFORE DELETE ON CXUSER.UAM_" + t + " FOR EACH ROW BEGIN IF :OLD." + t + "ID = '" + r + "' THEN SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'kept'; END IF; END");
        try
        {
            Assert.Equal(0, P("DeleteUAM_USER", r));
            Assert.Contains("kept", F.Err);
            Assert.Equal(0, P("DeleteUAM_ROLE", r));
            Assert.Contains("kept", F.Err);
            Assert.Equal(1, Count("SELECT COUNT(1) FROM CXUSER.UAM_AUTHORIZATION WHERE LOGINID = '" + r + "'"));
        }
        finally
        {
            Exec("DROP TRIGGER CXUSER.KEEP_USER");
            Exec("DROP TRIGGER CXUSER.KEEP_ROLE");
            Forget(r);
        }
    }

    [Fact]
    public void SelectAndCopyTakesARowWithNullColumns()
    {
        string n = NewKey("N");
        Exec("INSERT INTO CXUSER.UAM_USER (USERID, DEPARTMENTID, NAME) VALUES ('" + n + "', 'ROOT', 'x')");
        Exec("INSERT INTO CXUSER.UAM_DEPARTMENT (DEPARTMENTID, DEPARTMENTNAME, DEPARTMENTPID) VALUES ('" + n + "', 'x', 'ROOT')");
        Exec("INSERT INTO CXUSER.UAM_ROLE (ROLEID, DEPARTMENTID) VALUES ('" + n + "', 'ROOT')");
        AddLogin(n, n, n, "x");
        foreach (string[] c in new[] { new[] { "UAM_USER", "USERID" }, new[] { "UAM_DEPARTMENT", "DEPARTMENTID" }, new[] { "UAM_ROLE", "ROLEID" }, new[] { "UAM_AUTHORIZATION", "LOGINID" } })
            Assert.Equal(1, T(F.Call("PurviewManager", NS + c[0], "SelectAndCopy", "WHERE " + c[1] + " = '" + n + "'")).Rows.Count);
        Exec("DELETE FROM CXUSER.UAM_DEPARTMENT WHERE DEPARTMENTID = '" + n + "'");
        Forget(n);
    }

    /// <summary>Drops the user, role and login of that key.</summary>
    private static void Forget(string key)
    {
        foreach (string t in new[] { "USER WHERE USERID", "ROLE WHERE ROLEID", "AUTHORIZATION WHERE LOGINID" })
            Exec("DELETE FROM CXUSER.UAM_" + t + " = '" + key + "'");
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
        AddLogin(l, "001", "ROOT", Passwd.Hash(l, "old"));
        Assert.Null(P("ChangePasswd", l, "bad", "x"));
        Assert.Equal("用户名或密码错误!", F.Err);
        Assert.Equal(1, P("ChangePasswd", l, "old", "new"));
        Assert.Equal(Passwd.Hash(l, "new"), Db("SELECT PASSWD FROM CXUSER.UAM_AUTHORIZATION WHERE LOGINID = '" + l + "'").Rows[0][0]);
        Assert.Contains("CA\\admin.xml", (string[])P("GetFiles"));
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

}
