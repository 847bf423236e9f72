/*
 * Every 10 seconds, queues five thread-pool workers that each call the remote method
 * SelectTestUser through _RemotingHelp, time the call and print the result, so that several
 * connections hit the server together. Main reads the RemoteServerUrl setting, registers it under
 * "ServerCommon" and starts the timer. Each tick resets the shared ManualResetEvent before
 * queueing. Workers wait on that event until one of them sets it. The failure counter is shared by
 * all workers and incremented with Interlocked.
 */
using System;
using static Core.Mes.ClientFrameWork.ClientCommon;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Configuration;
namespace DataTest
{
    class Program
    {
        /// <summary>
        /// Written by the tick loop and read by workers; once the loop ends it holds 4.
        /// </summary>
        private static int lastThreadNo = 0;//最后排入的线程号
        private static int errnum = 0;//失败次数
        private static ManualResetEvent startEvent = null;//线程同步
        private static System.Timers.Timer timer = new System.Timers.Timer();
        static void Main(string[] args)
        {
            String ConnUrls = System.Configuration.ConfigurationManager.AppSettings["RemoteServerUrl"];
            // Workers pass the same "ServerCommon" key to ExecuteMethod, so this registration has
            // to happen before the timer starts.
            _RemotingHelp.InitServerUrlList("ServerCommon", ConnUrls);
            startEvent = new ManualResetEvent(false);//线程阻塞
            timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_ElapsedEvent);
            timer.Interval = 10000;//设置的执行间隔时间10秒
            timer.Start();
            Console.Read();
        }
        /// <summary>
        ///同时造成多个线程连接数据库 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void Timer_ElapsedEvent(object sender, System.Timers.ElapsedEventArgs args)
        {
            startEvent.Reset();
            for (int i = 0; i < 5; i++)
            {
                // Copies i so each closure keeps its own number 0 to 4 instead of sharing the loop
                // variable.
                int threadNo = i;
                lastThreadNo = i;
                ThreadPool.QueueUserWorkItem(d => GetTestData(threadNo));
            }
            Console.Read();
        }
        private static void GetTestData(object threadNo)
        {
            // Only the worker that reads lastThreadNo as 4 calls Set; the others block until then, and
            // that Set lets them all through until the next tick resets the event.
            if (lastThreadNo == 4)
                startEvent.Set();
            else
            {
                startEvent.WaitOne();
            }
            try
            {
                //开始运行 
                Stopwatch sw = new Stopwatch();
                sw.Start();
                string strErr = "";
                // strErr starts empty; any non-empty text returned through ref counts as one
                // failure.
                DataSet ds = _RemotingHelp.ExecuteMethod("ServerCommon", "Core.Mes.ServerCommon.UserInfoManager", "SelectTestUser", null, ref strErr) as DataSet;
                if (strErr != "")
                {
                    Console.WriteLine("失败:" + strErr);
                    Interlocked.Increment(ref errnum);
                    Console.WriteLine("连接失败次数：{0}", errnum);
                }
                Console.WriteLine("");
                Console.WriteLine("线程{0}开始运行...{1}", threadNo, DateTime.Now.ToString());
                sw.Stop();
                // A call taking 30000 ms or more prints a timeout line and returns without
                // printing the elapsed time or row count.
                if (sw.ElapsedMilliseconds >= 30000) {
                    Console.WriteLine("执行超时。。。");
                    return;
                }
                Console.WriteLine("线程{0}运行时间：{1}ms", threadNo, sw.ElapsedMilliseconds.ToString());
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Only the first table's rows are counted.
                    Console.WriteLine("数目：" + ds.Tables[0].Rows.Count.ToString()+"\r\n");
                    ds.Clear();
                    ds.Dispose();
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("出错啦，跑不动啦~：" + ex.Message);
                return;
            }
        }
    }
}
