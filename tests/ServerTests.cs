using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using Core.Mes.ClientFrameWork;
using Core.Mes.ServerCommon;
using Xunit;
using static ServerFixture;

// The server manager and ServerCommon's UserInfoManager, called remotely as clients call it
[Collection("Server")]
public class ServerTests
{
    private readonly ServerFixture F;

    public ServerTests(ServerFixture f) { F = f; }

    private object C(string method, params object[] args) { return F.Call("ServerCommon", UIM, method, args); }

    [Fact]
    public void GetServerListReturnsMesServerXml()
    {
        DataTable t = ((DataSet)C("GetServerList")).Tables["Server"];
        Assert.Equal(new[] { "ServerCommon", "PurviewManager", "TurnoffReport" }, t.Rows.Cast<DataRow>().Select(r => r["ServerName"]));
        Assert.All(t.Rows.Cast<DataRow>(), r => Assert.Equal(Url, r["ServerUrl"]));
    }

    [Fact]
    public void LogsAndMessages()
    {
        string who = NewKey("L");
        C("RecodeOperateInfo", who, "测试", "host", "127.0.0.1", "新增", "部门", "备注");
        Assert.Equal(1, Count("SELECT COUNT(1) FROM CXUSER.PUB_USEROPERATE WHERE LOGINID = '" + who + "' AND OPERATETYPE = '新增' AND REMARK = '备注'"));
        C("RecodeExitInfo", who, "测试", "host", "127.0.0.1");
        Assert.Equal(1, Count("SELECT COUNT(1) FROM CXUSER.PUB_LOGININFO WHERE LOGINID = '" + who + "' AND ISLOGIN = '退出'"));

        ArrayList sent = (ArrayList)C("SendMessage", "发送人", who, "你好", "收件人");
        Assert.Equal(1, Convert.ToInt32(sent[0]));
        DataTable inbox = ((DataSet)C("GetMessage", who)).Tables[0];
        Assert.Equal("你好", inbox.Rows.Cast<DataRow>().Single()["INFO"]);
        ArrayList affirmed = (ArrayList)C("AffirmMessage", inbox.Rows[0]["ID_"]);
        Assert.Equal(1, Convert.ToInt32(affirmed[0]));
        Assert.Empty(((DataSet)C("GetMessage", who)).Tables[0].Rows);

        Exec("INSERT INTO CXUSER.PUB_USERMESSAGE (MESSAGE, PROMULGATOR, EDITTIME, PRI_, ISVALID, EMADLINE) VALUES ('" + who + "有效', 'x', SYSDATE, '1', '0', SYSDATE + INTERVAL 1 DAY)");
        Exec("INSERT INTO CXUSER.PUB_USERMESSAGE (MESSAGE, PROMULGATOR, EDITTIME, PRI_, ISVALID, EMADLINE) VALUES ('" + who + "过期', 'x', SYSDATE, '1', '0', SYSDATE - INTERVAL 1 DAY)");
        var notes = ((DataSet)C("GetUserMessage")).Tables[0].Rows.Cast<DataRow>().Select(r => r["MESSAGE"].ToString()).ToList();
        Assert.Contains(who + "有效", notes);
        Assert.DoesNotContain(who + "过期", notes);
    }

    [Fact]
    public void ShiftsAreReadAndSet()
    {
        string code = NewKey("B"), user = code + "U";
        Exec("INSERT INTO CXUSER.SCM_BASE_INFO (ID_, NAME_, SORT_CODE) VALUES ('" + code + "', '早班', '" + code + "S')");
        DataTable bz = ((DataSet)C("GetBz", code + "S")).Tables[0];
        Assert.Equal(new object[] { code, "早班" }, bz.Rows.Cast<DataRow>().Single().ItemArray);

        Exec("INSERT INTO CXUSER.UAM_USER (USERID, DEPARTMENTID, NAME) VALUES ('" + user + "', 'ROOT', '班组')");
        Assert.Equal(1, C("SetBz", user, "3", "300301"));
        Assert.Equal(new object[] { "3", "300301" }, Db("SELECT BC, BB FROM CXUSER.UAM_USER WHERE USERID = '" + user + "'").Rows[0].ItemArray);
    }

    [Fact]
    public void GetUser_Uam_RoleListsTheRolesOfADepartmentOrOfAQuotedList()
    {
        foreach (string dept in new[] { "ROOT", "'ROOT','NONE'" })
            Assert.Contains(((DataSet)C("GetUser_Uam_Role", dept)).Tables[0].Rows.Cast<DataRow>(), r => (string)r["ROLEID"] == "001");
    }

    [Fact]
    public void GetDBSrvTimeIsTheDatabaseClock()
    {
        DateTime t = (DateTime)C("getDBSrvTime");
        Assert.InRange(t, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
    }

    [Fact]
    public void MainAndChildProcessesAnswerTheListenerAndStandInTheConfig()
    {
        Assert.True(ClientCommon._RemotingHelp.ReConMainServer(Listener()));
        Assert.True(ClientCommon._RemotingHelp.ReConChildServer(Listener()));
        Assert.Equal(F.MainId.ToString(), Config("MainProcessId"));
        Assert.NotEqual(F.MainId, F.ChildId);
        Assert.Contains("Core.Mes.ServerManager.exe child", File.ReadAllText("/proc/" + F.ChildId + "/cmdline").Replace('\0', ' '));
    }

    [Fact]
    public void MissingClassMethodOrArgumentsComeBackAsErrors()
    {
        Assert.Null(C("NoSuchMethod"));
        Assert.Contains("NoSuchMethod", F.Err);
        Assert.Null(C("GetBz"));
        Assert.Contains("GetBz", F.Err);
        Assert.Null(F.Call("ServerCommon", "Core.Mes.ServerCommon.NoSuchClass", "GetBz", "x"));
        Assert.Contains("NoSuchClass", F.Err);
        Assert.NotNull(C("getDBSrvTime"));
    }

    [Fact]
    public void WriteLogWritesTheDaysFileWithItsHeaderOnce()
    {
        DateTime dt = new DateTime(2001, 2, 3, 4, 5, 6);
        string file = Path.Combine(Environment.CurrentDirectory, "log", "UserEvents", "UE_20010203_LOG.log");
        File.Delete(file);
        CoreWriteLogFile.WriteLog(dt, "admin", "管理员", "host", "127.0.0.1", "点击", "Button", "btnOK", "FrmRole", "Core.Mes.FrmRole", "一");
        CoreWriteLogFile.WriteLog(dt, "admin", "管理员", "host", "127.0.0.1", "点击", "Button", "btnOK", "FrmRole", "Core.Mes.FrmRole", "二");
        string[] lines = File.ReadAllLines(file);
        Assert.Equal(3, lines.Length);
        Assert.Contains("登录ID", lines[0]);
        Assert.StartsWith("2001-02-03 04:05:06.000,", lines[1]);
        Assert.EndsWith("[二]", lines[2]);
    }
}
