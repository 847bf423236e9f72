using System;
using System.Configuration;

namespace Core.Mes.ServerFrameWork
{
    /// <summary>
    /// 服务端配置：端口取自本程序配置文件的 ServerPort
    /// </summary>
    public class ServerConfigure
    {
        public int ServerPort = Convert.ToInt32(ConfigurationManager.AppSettings["ServerPort"]);
    }
}
