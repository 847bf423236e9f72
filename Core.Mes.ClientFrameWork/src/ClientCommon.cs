using System.Net;
using System.Net.Sockets;
using Core.Mes.ClientFrameWork.Client;
using Core.Mes.IBaseInterface;

namespace Core.Mes.ClientFrameWork
{
    /// <summary>
    /// 客户端公共对象：远程调用帮助、登录用户信息
    /// </summary>
    public static class ClientCommon
    {
        public static RemotingHelp _RemotingHelp = new RemotingHelp();

        public static UserInfo _UserInfo;

        /// <summary>
        /// 取得本机的IPv4地址
        /// </summary>
        public static string GetIp()
        {
            foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                    return ip.ToString();
            }
            return IPAddress.Loopback.ToString();
        }
    }
}
