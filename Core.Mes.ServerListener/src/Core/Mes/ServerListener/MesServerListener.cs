using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Timers;
using static Core.Mes.ClientFrameWork.ClientCommon;
using Core.Mes.IBaseInterface;
using Core.Mes.ServerFrameWork;

namespace Core.Mes.ServerListener
{
    /// <summary>
    /// Windows service that checks the main and child server processes through remoting once a
    /// minute and restarts the server manager when either fails to answer.
    /// </summary>
    public class MesServerListener : ServiceBase
    {
        private static System.Timers.Timer aTimer;//服务端检测定时器
        /// <summary>
        /// Set for the whole of CheckServer so an elapsed event that fires during a slow check is
        /// skipped instead of running a second check. Not synchronised, so two timer threads can
        /// still both read false.
        /// </summary>
        private bool Checking = false;//正在检查服务端
        #region 日志属性
        private static string logpath = "";
        private static object lockObj = new object();
        #endregion

        private System.ComponentModel.IContainer components = null;

        public MesServerListener()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 监听程序状态(同步文件时为 SyncFiles，此时不检测服务端)
        /// </summary>
        public ServerListenerStatus Status { get; set; }

        /// <summary>
        /// 服务端管理程序(配置 ServerManager)
        /// </summary>
        public string ServerManager { get { return ConfigurationManager.AppSettings["ServerManager"]; } }

        /// <summary>
        /// 监听程序启动
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            InitServer();//初始化远程服务连接
            CreateLogDirectory();//创建监控日志目录
            Util.Listener = this;
            Status = ServerListenerStatus.Start;
            //在本程序端口(ServerPort)上发布监控组件ServerListener，OwnObjects[0]为本监听程序
            ServerConfigure conf = new ServerConfigure();
            ChannelServices.RegisterChannel(new TcpChannel(new System.Collections.Hashtable { { "port", conf.ServerPort }, { "bindTo", conf.BindTo } }, null, null), false);
            RemotingServices.Marshal(new MesServer { OwnObjects = new object[] { this } }, "MesServer");
            //开启定时检测
            aTimer = new System.Timers.Timer();
            aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            // One minute between checks. A check that restarts both processes sleeps for 20
            // seconds, which still fits inside one interval.
            aTimer.Interval = 1000 * 60;
            aTimer.Start();
            // Keeps the timer reachable through OnStart; the static field also holds it for the
            // life of the service.
            GC.KeepAlive(aTimer);
        }

        /// <summary>
        /// 检测时钟任务
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            if (!Checking && Status != ServerListenerStatus.SyncFiles)
            {
                CheckServer();//检查服务端
            }
        }

        /// <summary>
        /// 监听程序关闭
        /// </summary>
        protected override void OnStop()
        {
            // Stops new checks only; a check already running finishes its restart and sleep.
            aTimer.Stop();//停止时钟计时器
        }

        #region 初始化服务端连接
        private void InitServer()
        {
            try
            {
                // If RemoteServerUrl is missing this is null, and any resulting exception is only
                // logged, so the service still starts without a working connection.
                string mesServerUrl = ConfigurationManager.AppSettings["RemoteServerUrl"];
                //初始化连接服务端
                _RemotingHelp.InitServerUrlList("ServerCommon", mesServerUrl);
            }
            catch (Exception ex)
            {
                // Written before CreateLogDirectory runs, so logpath is still empty and the text
                // log lands relative to the process working directory.
                EventLog.WriteEntry("监听程序启动失败，原因是初始化服务端发生错误：" + ex.Message, EventLogEntryType.Error);
                AppListenerLog("监听程序启动失败，原因是初始化服务端发生错误：" + ex.Message);
            }
        }
        #endregion

        #region 定时检测远程服务是否可用
        /// <summary>
        /// Probes the main process, then the child process, with the same message. Each failure
        /// reads the process id that the server manager stored in its own config and kills that
        /// process. It then starts the server manager again.
        /// </summary>
        private void CheckServer()
        {
            Checking = true;
            CallingMessage message = new CallingMessage();
            message.ServerName = "ServerCommon";
            message.ClassName = "Core.Mes.ServerCommon.UserInfoManager";
            message.MethodName = "MesSystemListener";
            message.args = null;//没有参数
            message.ServerType = MesServerType.MainServer;//访问主进程
            // The same message object is reused for the child probe below, so ServerType stays
            // MainServer there.
            message.TransType = NetWorkTransType.IPC;
            message.visitType = VisitType.ServerCommon;
            bool MainServer = _RemotingHelp.ReConMainServer(message);
            if (!MainServer)//判断主进程是否可用
            {
                string serverManagerPath = ConfigurationManager.AppSettings["ServerManager"];
                EventLog.WriteEntry("检测主进程应用服务失败，监听程序将重新开启主进程服务...", EventLogEntryType.Error);
                AppListenerLog("检测主进程应用服务失败，监听程序将重新开启主进程服务...");
                try
                {
                    Util.ExistCoreMesServer(serverManagerPath, true);//停止服务端管理程序的两个进程
                    Configuration config = ConfigurationManager.OpenExeConfiguration(serverManagerPath);
                    // Throws NullReferenceException, not ConfigurationErrorsException, when the
                    // key is absent, and that escapes the ConfigurationErrorsException handler.
                    string mainProcessId = config.AppSettings.Settings["MainProcessId"].Value;
                    try
                    {
                        int MainId = 0;
                        // An unparsable id leaves MainId at 0, so GetProcessById throws and
                        // control falls to the restart-only path below.
                        int.TryParse(mainProcessId, out MainId);
                        Process aProcess = Process.GetProcessById(MainId);
                        // Any failure to find or kill the old process, including an id that now
                        // belongs to another process, falls through to the same restart attempt.
                        aProcess.Kill();
                        //开启新程序
                        string path = Path.GetDirectoryName(serverManagerPath);
                        string fileName = Path.GetFileName(serverManagerPath);
                        Process newProcess = new Process();
                        newProcess.StartInfo.WorkingDirectory = path;
                        newProcess.StartInfo.FileName = fileName;
                        newProcess.Start();
                        EventLog.WriteEntry("主进程服务开启成功", EventLogEntryType.Information);
                        AppListenerLog("主进程服务开启成功");
                    }
                    catch
                    {
                        try
                        {
                            //开启新程序
                            string path = Path.GetDirectoryName(serverManagerPath);
                            string fileName = Path.GetFileName(serverManagerPath);
                            Process newProcess = new Process();
                            newProcess.StartInfo.WorkingDirectory = path;
                            newProcess.StartInfo.FileName = fileName;
                            newProcess.Start();
                            EventLog.WriteEntry("主进程服务开启成功", EventLogEntryType.Information);
                            AppListenerLog("主进程服务开启成功");
                        }
                        catch (Exception ex)
                        {
                            EventLog.WriteEntry("开启主进程服务失败，错误原因：" + ex.Message, EventLogEntryType.Error);
                            AppListenerLog("开启主进程服务失败，错误原因：" + ex.Message);

                        }
                    }
                    //等待进程加载成功
                    Thread.Sleep(1000 * 10);
                }
                catch (ConfigurationErrorsException ex)
                {
                    AppListenerLog("读取主进程配置错误：" + ex.Message + "\n 路径为：" + serverManagerPath);
                }
            }
            // Runs even after a main-process restart, so one check can launch the server manager
            // twice.
            bool ChildServer = _RemotingHelp.ReConChildServer(message);//判断子进程是否可用
            if (!ChildServer)
            {
                string serverManagerPath = ConfigurationManager.AppSettings["ServerManager"];
                EventLog.WriteEntry("检测子进程应用服务失败，监听程序将重新开启子进程服务...", EventLogEntryType.Error);
                AppListenerLog("检测子进程应用服务失败，监听程序将重新开启子进程服务...");
                try
                {
                    Util.ExistCoreMesServer(serverManagerPath, true);//停止服务端管理程序的两个进程
                    Configuration config = ConfigurationManager.OpenExeConfiguration(serverManagerPath);
                    string childProcessId = config.AppSettings.Settings["ChildProcessId"].Value;
                    try
                    {
                        int childId = 0;
                        int.TryParse(childProcessId, out childId);
                        Process aProcess = Process.GetProcessById(childId);
                        aProcess.Kill();
                        //开启新程序
                        string path = Path.GetDirectoryName(serverManagerPath);
                        string fileName = Path.GetFileName(serverManagerPath);
                        Process newProcess = new Process();
                        newProcess.StartInfo.WorkingDirectory = path;
                        newProcess.StartInfo.FileName = fileName;
                        newProcess.Start();
                        EventLog.WriteEntry("子进程服务开启成功", EventLogEntryType.Information);
                        AppListenerLog("子进程服务开启成功");
                    }
                    catch
                    {
                        try
                        {
                            //开启新程序
                            string path = Path.GetDirectoryName(serverManagerPath);
                            string fileName = Path.GetFileName(serverManagerPath);
                            Process newProcess = new Process();
                            newProcess.StartInfo.WorkingDirectory = path;
                            newProcess.StartInfo.FileName = fileName;
                            newProcess.Start();
                            EventLog.WriteEntry("子进程服务开启成功", EventLogEntryType.Information);
                            AppListenerLog("子进程服务开启成功");
                        }
                        catch (Exception ex)
                        {
                            EventLog.WriteEntry("开启子进程应用服务失败，错误原因：" + ex.Message, EventLogEntryType.Error);
                            AppListenerLog("开启子进程应用服务失败，错误原因：" + ex.Message);
                        }
                    }
                    //等待进程加载成功
                    Thread.Sleep(1000 * 10);
                }
                catch (ConfigurationErrorsException ex)
                {
                    AppListenerLog("读取子进程配置错误：" + ex.Message + " \n路径：" + serverManagerPath);
                }
            }
            // Not reached if an exception escapes above. Checking would then stay true and every
            // later tick would skip the check.
            Checking = false;
        }
        #endregion

        #region 监听日志
        private void CreateLogDirectory()
        {
            try
            {
                // Under a Windows service, CurrentDirectory is normally the system directory, not
                // the install folder.
                logpath = Environment.CurrentDirectory + "/log/AppListener/";
                if (!Directory.Exists(logpath))
                {
                    Directory.CreateDirectory(logpath);
                }
            }
            catch (ConfigurationErrorsException ex)
            {
                EventLog.WriteEntry("监听程序启动失败，原因是建立监听日志目录发生错误：" + ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// 监听程序输出日志方法
        /// </summary>
        /// <param name="str"></param>
        public void AppListenerLog(string str)
        {
            try
            {
                // One file per day, e.g. log/AppListener/AppListenerLog_2024_03_05.txt, where the
                // date is today's local date.
                string _filePath = string.Format("{1}AppListenerLog_{0}.txt", DateTime.Now.ToString("yyyy_MM_dd"), logpath);
                if (!File.Exists(_filePath))
                {
                    // The existence check and create happen outside the lock, so two writers can
                    // race here. The append below would create the file anyway.
                    File.Create(_filePath).Close();
                }
                // Serialises appends from timer threads so entries from concurrent calls do not
                // interleave.
                lock (lockObj)
                {
                    using (StreamWriter writer = new StreamWriter(_filePath, true, Encoding.UTF8))
                    {
                        var logBuilder = new StringBuilder();
                        logBuilder.AppendLine(string.Format("{0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                        logBuilder.AppendLine(str);
                        logBuilder.AppendLine("======================================================");
                        // WriteLine after AppendLine leaves a blank line after each separator.
                        writer.WriteLine(logBuilder.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("监听程序写日志时发生错误：" + ex.Message, EventLogEntryType.Error);
            }
        }
        #endregion
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Core.Mes.ServerListener";
        }

        #endregion
    }
}
