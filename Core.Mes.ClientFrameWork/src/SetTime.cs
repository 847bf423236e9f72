using System;
using System.Runtime.InteropServices;
using Core.Mes.IBaseInterface;

namespace Core.Mes.ClientFrameWork
{
    /// <summary>
    /// 把客户端时间校对为服务器时间
    /// </summary>
    public class SetTime
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        //声明设置本地时间的函数 SetLocalTime()
        [DllImport("kernel32")]
        private static extern bool SetLocalTime(ref SYSTEMTIME time);

        /// <summary>
        /// 取服务器时间并设置为本机时间
        /// </summary>
        public static void SetClientTime()
        {
            string err = "";
            object srvTime = ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon", "Core.Mes.ServerCommon.UserInfoManager", "getDBSrvTime", null, ref err);
            if (err != "" || srvTime == null) return;
            DateTime dt = Convert.ToDateTime(srvTime);
            SYSTEMTIME st = new SYSTEMTIME();
            st.wYear = (ushort)dt.Year;
            st.wMonth = (ushort)dt.Month;
            st.wDayOfWeek = (ushort)dt.DayOfWeek;
            st.wDay = (ushort)dt.Day;
            st.wHour = (ushort)dt.Hour;
            st.wMinute = (ushort)dt.Minute;
            st.wSecond = (ushort)dt.Second;
            st.wMilliseconds = (ushort)dt.Millisecond;
            SetLocalTime(ref st);
        }
    }
}
