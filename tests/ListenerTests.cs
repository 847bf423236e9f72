using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Core.Mes.ClientFrameWork.Client;
using Core.Mes.IBaseInterface;
using Xunit;

namespace Core.Mes.Tests
{
    using Core.Mes.ServerListener; // here, so that it wins over the older global MesServerListener

    [CollectionDefinition("Listener")]
    public class ListenerCollection : ICollectionFixture<ListenerFixture> { }

    /// <summary>
    /// The listener started in this process as mono-service starts it (OnStart: its component on
    /// port 8086, the server list), its timer stopped so that the tests drive its check; the server
    /// manager started by the listener's own restart path (Util.StartCoreMesServer) and stopped by
    /// Util.ExistCoreMesServer at the end.
    /// </summary>
    public class ListenerFixture : IDisposable
    {
        public readonly MesServerListener Listener = new MesServerListener();

        public ListenerFixture()
        {
            ServerFixture.StartDb();
            typeof(MesServerListener).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Listener, new object[] { new string[0] });
            ((System.Timers.Timer)typeof(MesServerListener).GetField("aTimer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Stop();
            string[] old = Ids();
            Util.StartCoreMesServer(Listener.ServerManager, 3);
            if (!Restarted(old)) throw new Exception("the listener did not start the server manager");
        }

        /// <summary>The listener's once-a-minute check, run now.</summary>
        public void Check()
        {
            typeof(MesServerListener).GetMethod("CheckServer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Listener, null);
        }

        /// <summary>MainProcessId and ChildProcessId from the server manager's config.</summary>
        public static string[] Ids()
        {
            KeyValueConfigurationCollection s = ServerFixture.Settings();
            return new[] { s["MainProcessId"].Value, s["ChildProcessId"].Value };
        }

        /// <summary>Waits (60 s at most) for both process ids to differ from old and both processes to answer.</summary>
        public static bool Restarted(string[] old)
        {
            for (int i = 0; i < 120; i++, Thread.Sleep(500))
            {
                try
                {
                    string[] ids = Ids();
                    if (ids[0] != old[0] && ids[1] != old[1] && ServerFixture.Answering()) return true;
                }
                catch (ConfigurationErrorsException) { } // read while the server manager writes it
            }
            return false;
        }

        public void Dispose()
        {
            Util.ExistCoreMesServer(Listener.ServerManager, true);
        }
}

    // The watchdog service Core.Mes.ServerListener
    [Collection("Listener")]
    public class ListenerTests
    {
        private readonly ListenerFixture F;
        private static readonly string Bin = ServerFixture.Bin;

        public ListenerTests(ListenerFixture f) { F = f; }

        [Fact]
        public void ACheckThatFindsBothProcessesAnsweringChangesNothing()
        {
            string[] ids = ListenerFixture.Ids();
            F.Check();
            Assert.Equal(ids, ListenerFixture.Ids());
            Assert.False(Process.GetProcessById(int.Parse(ids[0])).HasExited);
            Assert.False(Process.GetProcessById(int.Parse(ids[1])).HasExited);
        }

        [Theory]
        [InlineData(1)] // the child process
        [InlineData(0)] // the main process
        public void AKilledProcessMakesTheNextCheckRestartTheServerManager(int which)
        {
            string[] old = ListenerFixture.Ids();
            ServerFixture.Kill(int.Parse(old[which]));
            F.Check();
            Assert.True(ListenerFixture.Restarted(old));
        }

        private static SimpleReturnObject SyncFiles(string[] names, params string[] contents)
        {
            return SyncFiles(names, contents, contents);
        }

        /// <summary>SyncFiles as an update is pushed: the contents with the hex MD5 and SHA256 of the hashed texts.</summary>
        private static SimpleReturnObject SyncFiles(string[] names, string[] contents, string[] hashed)
        {
            RemotingHelp help = new RemotingHelp();
            help.InitServerUrlList("ServerListener", "tcp://127.0.0.1:8086/MesServer");
            ArrayList bytes = new ArrayList(), md5s = new ArrayList(), shas = new ArrayList();
            for (int i = 0; i < contents.Length; i++)
            {
                bytes.Add(Encoding.UTF8.GetBytes(contents[i]));
                byte[] h = Encoding.UTF8.GetBytes(hashed[i]);
                md5s.Add(BitConverter.ToString(MD5.Create().ComputeHash(h)).Replace("-", ""));
                shas.Add(BitConverter.ToString(SHA256.Create().ComputeHash(h)).Replace("-", ""));
            }
            SimpleReturnObject ret = new SimpleReturnObject(-1, "");
            help.ExecuteMethod("ServerListener", "Core.Mes.ServerListener.ServerListener", "SyncFiles", new object[] { new ArrayList(names), bytes, md5s, shas }, ref ret);
            return ret;
        }

        [Fact]
        public void SyncFilesBacksUpTheOldFilesPutsTheNewOnesInPlaceAndRestartsTheServerManager()
        {
            string backup = Path.Combine(Bin, "更新前备份", DateTime.Now.ToString("yyyyMMdd"));
            string[] names = { "h6sync1.txt", "h6sync2.txt" };
            foreach (string n in names)
            {
                File.WriteAllText(Path.Combine(Bin, n), "old " + n);
                File.Delete(Path.Combine(backup, n));
            }
            string[] old = ListenerFixture.Ids();
            string folder = Path.Combine(Bin, "h20sync");
            Directory.CreateDirectory(folder);
            try
            {
                // a content that does not match its hashes: nothing is put in place, and that is no success
                Assert.Equal(3, SyncFiles(names, new[] { "new 1", "new 2" }, new[] { "new 1", "new 3" }).ErrCode);
                Assert.Equal("old h6sync2.txt", File.ReadAllText(Path.Combine(Bin, names[1])));
                Assert.Equal(old, ListenerFixture.Ids());

                Assert.Equal(0, SyncFiles(names, "new 1", "new 2").ErrCode);
                Assert.Equal("new 1", File.ReadAllText(Path.Combine(Bin, names[0])));
                Assert.Equal("new 2", File.ReadAllText(Path.Combine(Bin, names[1])));
                Assert.Equal("old h6sync1.txt", File.ReadAllText(Path.Combine(backup, names[0])));
                Assert.Equal("old h6sync2.txt", File.ReadAllText(Path.Combine(backup, names[1])));
                Assert.True(ListenerFixture.Restarted(old));
                Assert.Equal(ServerListenerStatus.Start, F.Listener.Status);

                // a file that cannot be put in place (a folder has its name): a failure, and the server manager still restarts
                old = ListenerFixture.Ids();
                Assert.Equal(3, SyncFiles(new[] { "h20sync" }, "x").ErrCode);
                Assert.True(ListenerFixture.Restarted(old));
            }
            finally
            {
                Directory.Delete(folder);
                foreach (string n in names) { File.Delete(Path.Combine(Bin, n)); File.Delete(Path.Combine(backup, n)); }
            }
        }

        [Fact]
        public void SyncFilesSkipsANameLeavingTheUpdateFolderAndRefusesListsOfDifferentLengths()
        {
            string[] ids = ListenerFixture.Ids();
            Assert.Equal(3, SyncFiles(new[] { "../h6escape.txt" }, "x").ErrCode);
            Assert.False(File.Exists(Path.Combine(Bin, "h6escape.txt")));
            Assert.Equal(ids, ListenerFixture.Ids()); // nothing saved, so no restart

            SimpleReturnObject ret = SyncFiles(new[] { "a.txt", "b.txt" }, "x");
            Assert.Equal(1, ret.ErrCode);
            Assert.Equal("传入参数个数不正确！", ret.ErrMessage);
        }
    }
}
