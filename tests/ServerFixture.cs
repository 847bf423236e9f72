using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Mes.ClientFrameWork;
using Core.Mes.IBaseInterface;
using QuanoLix;
using Xunit;

[CollectionDefinition("Server")]
public class ServerCollection : ICollectionFixture<ServerFixture> { }

/// <summary>
/// The database (db/start) and a started server manager (bin/Core.Mes.ServerManager.exe under Mono,
/// main and child process), reached as clients reach it: ClientCommon._RemotingHelp at
/// tcp://127.0.0.1:8085/MesServer with the server list from GetServerList. Both processes are
/// stopped by id at the end. Use it with [Collection("Server")].
/// </summary>
public class ServerFixture : IDisposable
{
    public const string Url = "tcp://127.0.0.1:8085/MesServer";
    public const string UIM = "Core.Mes.ServerCommon.UserInfoManager";
    public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
    private readonly Process _main;
    private readonly int _childId;

    public ServerFixture()
    {
        StartDb();
        ProcessStartInfo psi = new ProcessStartInfo("mono", "Core.Mes.ServerManager.exe") { WorkingDirectory = Bin, UseShellExecute = false };
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        _main = Process.Start(psi);

        ClientCommon._RemotingHelp.InitServerUrlList("ServerCommon", Url);
        for (int i = 0; i < 120 && !Answering(); i++)
        {
            if (_main.HasExited) throw new Exception("the server manager exited");
            Thread.Sleep(500);
        }
        _childId = int.Parse(Config("ChildProcessId"));
        string err = "";
        ClientCommon._RemotingHelp.ServerUrlList = (DataSet)ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon", UIM, "GetServerList", null, ref err);
        if (ClientCommon._RemotingHelp.ServerUrlList == null) { Dispose(); throw new Exception("the server manager does not answer: " + err); }
    }

    /// <summary>Runs db/start.</summary>
    public static void StartDb()
    {
        Process db = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(Bin, "..", "db", "start") + "\"") { UseShellExecute = false });
        if (!db.WaitForExit(60000) || db.ExitCode != 0) throw new Exception("db/start failed");
    }

    /// <summary>Both the main and the child process answer the listener's probe.</summary>
    public static bool Answering()
    {
        return ClientCommon._RemotingHelp.ReConMainServer(Listener()) && ClientCommon._RemotingHelp.ReConChildServer(Listener());
    }

    /// <summary>The listener's probe (MesSystemListener over IPC).</summary>
    public static CallingMessage Listener()
    {
        CallingMessage m = new CallingMessage();
        m.ServerName = "ServerCommon";
        m.ClassName = UIM;
        m.MethodName = "MesSystemListener";
        m.ServerType = MesServerType.MainServer;
        m.TransType = NetWorkTransType.IPC;
        return m;
    }

    /// <summary>The server manager's appSettings, read now.</summary>
    public static KeyValueConfigurationCollection Settings()
    {
        return ConfigurationManager.OpenExeConfiguration(Path.Combine(Bin, "Core.Mes.ServerManager.exe")).AppSettings.Settings;
    }

    public static string Config(string key)
    {
        return Settings()[key].Value;
    }

    public int MainId { get { return _main.Id; } }

    public int ChildId { get { return _childId; } }

    /// <summary>Remote call as forms make it; Err gets the error text.</summary>
    public object Call(string server, string className, string method, params object[] args)
    {
        string err = "";
        object ret = ClientCommon._RemotingHelp.ExecuteMethod(server, className, method, args, ref err);
        Err = err;
        return ret;
    }

    public string Err;

    /// <summary>First table of a query on the database, straight through QuanoLix.</summary>
    public static DataTable Db(string sql)
    {
        string err;
        DataSet ds = new DBManager().ExecuteQuery(sql, out err);
        Assert.Equal("", err);
        return ds.Tables[0];
    }

    public static int Count(string sql)
    {
        return Convert.ToInt32(Db(sql).Rows[0][0]);
    }

    /// <summary>The first row's values joined by '|', or null when there is none.</summary>
    public static string One(string sql)
    {
        DataTable t = Db(sql);
        return t.Rows.Count == 0 ? null : string.Join("|", t.Rows[0].ItemArray.Select(v => v.ToString()));
    }

    /// <summary>A login (UAM_AUTHORIZATION row) straight into the database.</summary>
    public static void AddLogin(string login, string role, string user, string passwd)
    {
        Exec("INSERT INTO CXUSER.UAM_AUTHORIZATION (LOGINID, ROLEID, USERID, PASSWD) VALUES ('" + login + "', '" + role + "', '" + user + "', '" + passwd + "')");
    }

    public static void Exec(string sql)
    {
        string err;
        new DBManager().ExecuteNonQuery(sql, out err);
        Assert.Equal("", err);
    }

    /// <summary>A key no earlier run has used.</summary>
    public static string NewKey(string prefix)
    {
        return prefix + DateTime.Now.Ticks.ToString().Substring(8);
    }

    public static void Kill(int id)
    {
        Process p = Process.GetProcessById(id);
        p.Kill();
        p.WaitForExit(10000);
    }

    public void Dispose()
    {
        foreach (int id in new[] { _childId, _main.Id })
        {
            try { Kill(id); } catch { }
        }
    }
}
