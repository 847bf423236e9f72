using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Core.Mes.ClientFrameWork;
using Core.Mes.ClientFrameWork.Client;
using Core.Mes.IBaseInterface;
using Xunit;
using static ServerFixture;

namespace Core.Mes.Tests
{
    // RemotingHelp, SetTime and the DataTest programs against the started server manager
    [Collection("Server")]
    public class ClientFrameWorkTests
    {
        private readonly RemotingHelp _help = new RemotingHelp();

        [Fact]
        public void RoutesByServerNameBeforeAndAfterLogin()
        {
            string err = "";
            _help.InitServerUrlList("ServerCommon", Url);
            DataSet list = (DataSet)_help.ExecuteMethod("ServerCommon", UIM, "GetServerList", null, ref err);
            Assert.Equal("", err);

            // after login: each server name goes to its own URL from the list
            foreach (DataRow row in list.Tables["Server"].Rows)
                if (row["ServerName"].ToString() == "ServerCommon") row["ServerUrl"] = "tcp://127.0.0.1:1/MesServer";
            _help.ServerUrlList = list;
            CallingMessage msg = new CallingMessage();
            msg.ServerName = "PurviewManager";
            msg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
            msg.MethodName = "SelectUAM_ROLE";
            msg.args = new object[] { "" };
            Assert.IsType<DataSet>(_help.ExecuteMethod(msg, ref err));
            Assert.Null(_help.ExecuteMethod("ServerCommon", UIM, "getDBSrvTime", null, ref err));
            Assert.NotEqual("", err);
        }

        [Fact]
        public void UnreachableServerGivesErrorText()
        {
            _help.InitServerUrlList("ServerCommon", "tcp://127.0.0.1:1/MesServer");
            string err = "";
            Assert.Null(_help.ExecuteMethod("ServerCommon", UIM, "getDBSrvTime", null, ref err));
            Assert.NotEqual("", err);
            SimpleReturnObject ret = new SimpleReturnObject(0, "");
            _help.ExecuteMethod("ServerCommon", UIM, "getDBSrvTime", null, ref ret);
            Assert.NotEqual(0, ret.ErrCode);
            Assert.NotEqual("", ret.ErrMessage);
        }

        [Fact]
        public void SetClientTimeRecordsServerTime()
        {
            string record = Path.Combine(Path.GetTempPath(), "win32-SetLocalTime.txt");
            File.Delete(record);
            SetTime.SetClientTime();
            string err = "";
            DateTime server = (DateTime)ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon", UIM, "getDBSrvTime", null, ref err);
            DateTime set = DateTime.Parse(File.ReadAllText(record).Trim());
            Assert.InRange((server - set).TotalSeconds, 0, 5);
        }

        private static string Run(string exe, Func<string, bool> done)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", exe)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            psi.EnvironmentVariables["LANG"] = "C.UTF-8";
            StringBuilder output = new StringBuilder();
            using (Process p = Process.Start(psi))
            {
                p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                p.BeginOutputReadLine();
                Stopwatch sw = Stopwatch.StartNew();
                while (sw.Elapsed.TotalSeconds < 60 && !done(output.ToString()) && !p.HasExited)
                    System.Threading.Thread.Sleep(200);
                if (!p.HasExited) p.Kill();
                p.WaitForExit(5000);
            }
            lock (output) return output.ToString();
        }

        [Fact]
        public void DataTestRoundPrintsFiveRowCounts()
        {
            Func<string, int> counts = o => o.Split('\n').Count(l => l.StartsWith("数目："));
            string output = Run("DataTest.exe", o => counts(o) >= 5);
            Assert.True(counts(output) == 5, output);
            Assert.DoesNotContain("失败", output);
        }

        [Fact]
        public void DataTest2PrintsServerAnswer()
        {
            string output = Run("DataTest2.exe", o => o.Contains("DeleteUAM_ROLE"));
            Assert.Contains("失败:", output);
            Assert.Contains("DeleteUAM_ROLE", output);
        }
    }
}
