using Core.Mes.ClientFrameWork;
using Core.Mes.ClientFrameWork.Client;
using Core.Mes.IBaseInterface;
using System.Configuration.Install;
using System.Resources;
using System.Runtime.Remoting;
using System.ServiceProcess;
using System.Timers;
using ClientCommon = Core.Mes.ClientFrameWork.ClientCommon;

/// <summary>
/// 服务程序
/// </summary>
static class Program
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    static void Main()
    {
        ServiceBase[] ServicesToRun;
        ServicesToRun = new ServiceBase[] 
			{ 
				new MesServerListener() 
			};
        // Blocks until the service control manager stops every service in the array; only one
        // listener service is hosted in this process.
        ServiceBase.Run(ServicesToRun);
    }
}
