using System;
using System.Collections;
using System.Text;

using System.ServiceProcess;
using System.ComponentModel;
using Core.Mes.ClientFrameWork;
using Core.Mes.IBaseInterface;
using System.IO;
using System.Configuration;
using Core.Mes.ClientFrameWork.Client;

using System.Diagnostics;
using ClientCommon = Core.Mes.ClientFrameWork.ClientCommon;

public class MesServerListener : ServiceBase
{
    private static System.Timers.Timer aTimer;
    private static string logpath = "";

    public MesServerListener()
    {
        this.InitializeComponent();
    }

    // Runs when the service starts.
    protected override void OnStart(string[] args)
    {
        //初始化服务端地址
        InitServer();
        //建立服务日志目录
        CreateLogDirectory();

        aTimer = new System.Timers.Timer();
        aTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
        // Fires every 60,000 ms, that is once a minute; a tick can run while the previous one is
        // still inside CheckServer.
        aTimer.Interval = 60000;
        aTimer.Start();

        System.GC.KeepAlive(aTimer);
    }

    // Specify what you want to happen when the Elapsed event is  
    // raised.
    private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
    {
        //检查主进程是否正常运行，应用服务工作状态是否正常
        CheckServer();
    }

    protected override void OnStop()
    {
        aTimer.Stop();
    }

    /// <summary>
    /// 监听程序启动时初始化客户端
    /// </summary>
    private void InitServer()
    {
        try
        {
            string RemoteServerUrl = ConfigurationManager.AppSettings["RemoteServerUrl"];
            // A failure here is only logged and startup continues, so the timer still runs against
            // whatever URL list exists.
            ClientCommon._RemotingHelp.InitServerUrlList("ServerCommon", RemoteServerUrl);
			
        }
        catch (Exception ex)
        {
            EventLog.WriteEntry("监听程序启动失败，原因是初始化服务端发生错误：" + ex.Message, EventLogEntryType.Error);
            AppListenerLog("监听程序启动失败，原因是初始化服务端发生错误："+ex.Message);
        }
    }

    private static object lockObj = new object();
	
	//检查是否主进程关闭
    /// <summary>
    /// 看门狗程序
    /// 检查执行重新开始
    /// </summary>
	private void CheckServer(){
		DateTime checkTime = DateTime.Now;
		CallingMessageEx message = default(CallingMessageEx);
		message.ServerName = "ServerCommon";
		message.ClassName = "Core.Mes.ServerCommon.UserInfoManager";
		message.MethodName = "CheckAlive";
		message.args = new object[] { checkTime };
		// No redirect hops are allowed, so the probe reaches the first configured server only.
		message.RedirectLimit = 0;
		message.InnerServerRedirect = true;
		message.ServerType = default(MesServerType);
		message.TransType = default(NetWorkTransType);
		message.visitType = default(VisitType);

		try
		{
			// A remoting proxy is built on every tick, so a change to RemoteServerUrl in the
			// config is picked up without restarting the listener.
			ICommon common = (ICommon)Activator.GetObject(typeof(ICommon), ConfigurationManager.AppSettings["RemoteServerUrl"]);
			ReturnObjectEx result = common.MethodHandlerEx(message, default(ValidateInfo));
			// The probe counts as healthy only when the server answers with code 1314 and echoes
			// the sent timestamp as the second element; any other reply triggers a restart.
			if (result.ErrCode == 1314 && result.RealObject != null && (DateTime)((ArrayList)result.RealObject)[1] == checkTime)
			{
				return;
			}

			string managerPath = ConfigurationManager.AppSettings["ServerManager"];
			EventLog.WriteEntry("检测主进程应用服务失败，监听程序将重新开启主进程服务...", EventLogEntryType.Error);
			AppListenerLog("检测主进程应用服务失败，监听程序将重新开启主进程服务...");
			try
			{
				foreach (Process running in Process.GetProcesses())
				{
					// A manager process is killed only when its name and its working directory
					// both match the configured path.
					if (running.ProcessName.ToUpper() == "CORE.MES.SERVERMANAGER.EXE"
						&& Path.GetFullPath(running.StartInfo.WorkingDirectory) == Path.GetFullPath(managerPath))
					{
						running.Kill();
					}
				}

				try
				{
					Process process = new Process();
					process.StartInfo.WorkingDirectory = Path.GetDirectoryName(managerPath);
					process.StartInfo.FileName = Path.GetFileName(managerPath);
					process.Start();
					EventLog.WriteEntry("主进程服务开启成功", EventLogEntryType.Information);
					AppListenerLog("主进程服务开启成功");
				}
				catch (Exception startEx)
				{
					EventLog.WriteEntry("开启异常" + startEx.Message, EventLogEntryType.Information);
					// A single retry runs straight away, with no delay, after the first launch
					// attempt throws.
					try
					{
						Process process = new Process();
						process.StartInfo.WorkingDirectory = Path.GetDirectoryName(managerPath);
						process.StartInfo.FileName = Path.GetFileName(managerPath);
						process.Start();
						EventLog.WriteEntry("主进程服务开启成功", EventLogEntryType.Information);
						AppListenerLog("主进程服务开启成功");
					}
					catch (Exception retryEx)
					{
						EventLog.WriteEntry("开启主进程服务失败，错误原因：" + retryEx.Message, EventLogEntryType.Error);
						AppListenerLog("开启主进程服务失败，错误原因：" + retryEx.Message);
					}
				}
				// Blocks this timer thread for 10 seconds so the new manager has time to come up
				// before more work is done.
				System.Threading.Thread.Sleep(10000);
			}
			catch (ConfigurationErrorsException ex)
			{
				EventLog.WriteEntry("服务重新启动失败：读取主进程配置错误：" + ex.Message + "\n 路径为：" + managerPath, EventLogEntryType.Error);
				AppListenerLog("服务重新启动失败：读取主进程配置错误：" + ex.Message + "\n 路径为：" + managerPath);
			}
			catch (NullReferenceException)
			{
				EventLog.WriteEntry("服务重新启动失败：找不到MainProcessId结点，无法杀死现有服务进程！", EventLogEntryType.Error);
				AppListenerLog("服务重新启动失败：找不到MainProcessId结点，无法杀死现有服务进程！");
			}
		}
		catch
		{
		}
	}
    
    /// <summary>
    /// 创建服务日志目录
    /// </summary>
    private void CreateLogDirectory()
    {
        try
        {
            logpath = System.Configuration.ConfigurationManager.AppSettings["ServerListenerLogPath"];
            // If the setting is missing, logpath stays null and the exception from
            // Directory.Exists escapes this handler, which catches configuration errors only.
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
    /// 监听程序日志
    /// </summary>
    /// <param name="str"></param>
    public void AppListenerLog(string str)
    {
        // The log path is joined with no separator, so ServerListenerLogPath must end with a
        // slash, e.g. "D:\logs\" gives "D:\logs\AppListenerLog_2024_01_31.txt".
        string fileFullPath = string.Format("{1}AppListenerLog_{0}.txt", System.DateTime.Now.ToString("yyyy_MM_dd"), logpath);
        if (!File.Exists(fileFullPath))
        {
            // Creates the file before taking the lock, so two callers can race on this step; the
            // writer below appends anyway.
            File.Create(fileFullPath).Close();
        }

        lock (lockObj)
        {
            try
            {
                using (StreamWriter streamWriter = new StreamWriter(fileFullPath, true, System.Text.Encoding.UTF8))
                {
                    StringBuilder sBuilder = new StringBuilder();
                    sBuilder.AppendLine(string.Format("{0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    sBuilder.AppendLine(str);
                    sBuilder.AppendLine("======================================================");
                    streamWriter.WriteLine(sBuilder.ToString());
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("监听程序写日志时发生错误：" + ex.Message, EventLogEntryType.Error);
            }
        }
    }

    #region 组件设计器生成的代码

    /// <summary>
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        // 
        // MesServerListener
        // 
        this.ServiceName = "Core.Mes.ServerListener";
    }

    #endregion
}
