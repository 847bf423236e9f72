using System;
using System.Configuration;

namespace Core.Mes.ServerFrameWork
{
    /// <summary>
    /// 服务端配置：端口取自本程序配置文件的 ServerPort，监听地址取自 BindTo(未设置时为所有地址)
    /// </summary>
    public class ServerConfigure
    {
        public int ServerPort = Convert.ToInt32(ConfigurationManager.AppSettings["ServerPort"]);
        public string BindTo = ConfigurationManager.AppSettings["BindTo"] ?? "0.0.0.0";
    }
}
