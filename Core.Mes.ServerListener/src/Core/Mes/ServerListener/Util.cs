using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Core.Mes.ServerListener
{
    /// <summary>
    /// 监听程序的公共方法：写监听日志、停止和启动服务端管理程序(ServerManager)
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// 正在运行的监听程序(OnStart 时设置)
        /// </summary>
        public static MesServerListener Listener;

        /// <summary>
        /// 写入监听程序日志
        /// </summary>
        public static void AppListenerLog(string str)
        {
            Listener.AppListenerLog(str);
        }

        /// <summary>
        /// 停止服务端管理程序的主进程和子进程(进程号取自其配置文件)，waitForExit 时等待进程退出
        /// </summary>
        public static void ExistCoreMesServer(string serverManager, bool waitForExit)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(serverManager);
            foreach (string key in new string[] { "ChildProcessId", "MainProcessId" })
            {
                try
                {
                    Process process = Process.GetProcessById(int.Parse(config.AppSettings.Settings[key].Value));
                    process.Kill();
                    if (waitForExit)
                        process.WaitForExit(10000);
                }
                catch (Exception ex)
                {
                    AppListenerLog("停止进程" + key + "：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 启动服务端管理程序，失败时重试，最多 retryCount 次
        /// </summary>
        public static void StartCoreMesServer(string serverManager, int retryCount)
        {
            for (int i = 0; i < retryCount; i++)
            {
                try
                {
                    Process process = new Process();
                    process.StartInfo.WorkingDirectory = Path.GetDirectoryName(serverManager);
                    process.StartInfo.FileName = Path.GetFileName(serverManager);
                    process.Start();
                    AppListenerLog("MES服务开启成功");
                    return;
                }
                catch (Exception ex)
                {
                    AppListenerLog("开启MES服务失败：" + ex.Message);
                    Thread.Sleep(1000);
                }
            }
        }
    }
}
