/*
 * Appends one formatted user-event line per call to a daily log file in the log\UserEvents folder
 * under the working directory, writing a header row when that day's file is first created. A
 * single static lock serializes every call, so concurrent writers cannot interleave lines or
 * collide on the file. Any exception is swallowed, so a logging failure never reaches the caller.
 */
using System;
using System.IO;


namespace Core.Mes.ServerCommon
{
    public class CoreWriteLogFile
    {
        /// <summary>
        /// Shared across all threads and calls; it covers the existence check as well as the write,
        /// so two callers cannot both create the file.
        /// </summary>
        private static object lockObj = new object();

        public static void WriteLog(
            DateTime dt, string vLoginID, string vUserName, string vUSERHOSTNAME, string vUSERIPADRESS,
            string vOPerateType, string vControlTYPE, string vOPERATEOBJECT, string vFormName, string vClassName, string vREMARK)
        {
            lock (lockObj)
            {
                try
                {
                    string Dir = Environment.CurrentDirectory + "\\log" + "\\UserEvents\\";
                    if (!Directory.Exists(Dir))
                        Directory.CreateDirectory(Dir);
                    // The file is chosen by the calendar day of dt, not by the current clock.
                    string File_Name = Dir + "UE_" + dt.ToString("yyyyMMdd") + "_LOG.log";
                    FileInfo f = new FileInfo(File_Name);
                    StreamWriter sw = null;
                    try
                    {
                        string FTitle = "";
                        if (f.Exists)
                        {
                            sw = f.AppendText();
                        }
                        else
                        {
                            sw = f.CreateText();
                            // Placeholder {10} is listed last but printed first, so the timestamp
                            // label sits above the timestamp column; the other widths match the
                            // data format below.
                            FTitle = string.Format("{10,23}, {0,10}, {1,10}, {2,20}, {3,15}, {4,5}, {5,10}, {6,-10}, [{7}], [{8}], [{9}]", " 登录ID", "用户名", "主机名", "主机IP", "操作类型", "控件类型", "控件名次", "窗口名称", "窗口类型", "备注", "时间");
                            sw.WriteLine(FTitle);
                        }
                        string FText = string.Format("{0,10}, {1,10}, {2,20}, {3,15}, {4,5}, {5,10}, {6,-10}, [{7}], [{8}], [{9}]", vLoginID, vUserName, vUSERHOSTNAME, vUSERIPADRESS, vOPerateType, vControlTYPE, vOPERATEOBJECT, vFormName, vClassName, vREMARK);
                        string FLine = string.Format("{0}, {1}", dt.ToString("yyyy-MM-dd HH:mm:ss.fff"), FText);
                        sw.WriteLine(FLine.Trim());
                        sw.Flush();
                    }
                    finally
                    {
                        // Closing here releases the file handle even when a write throws, before
                        // the outer catch discards the error.
                        if (sw != null) sw.Close();
                    }
                }
                catch
                {
                }
            }
        }

    }

}
