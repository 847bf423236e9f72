/*
 * Reads a server URL from the app settings, hands it to the shared remoting helper, then calls one
 * remote method and prints either its error message or "success" plus the first table's row count.
 */
using System;
using static Core.Mes.ClientFrameWork.ClientCommon;
using System.Data;
using System.Configuration;
namespace DataTest
{
    class Program
    {
        static void Main(string[] args)
        {
            string RemoteServerUrl = ConfigurationManager.AppSettings["RemoteServerUrl"];
            _RemotingHelp.InitServerUrlList("ServerCommon", RemoteServerUrl);
            GetTestData();
            // Blocks until a character is read so the console window stays open.
            Console.Read();
        }
        private static void GetTestData()
        {
            try
            {
                string ResultMsg = "";
                // ResultMsg is filled through ref; "as" gives null when the returned object is not
                // a DataSet.
                DataSet ds = _RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.PurviewManager", "DeleteUAM_ROLE", null, ref ResultMsg) as DataSet;
                // Any non-empty message counts as failure and returns before the row count is
                // printed.
                if (ResultMsg != "")
                {
                    Console.WriteLine("失败:" + ResultMsg);
                    return;
                }
                else
                {
                    Console.WriteLine("success");
                }
                if (ds != null && ds.Tables.Count > 0)
                {
                    Console.WriteLine("数目：" + ds.Tables[0].Rows.Count.ToString() +"\r\n"  );
                    ds.Clear();
                    ds.Dispose();
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("出错啦，跑不动啦~：" + ex.Message);
            }
        }
    }
}
