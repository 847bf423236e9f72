using System.ServiceProcess;

namespace Core.Mes.ServerListener
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[] 
			{ 
				new MesServerListener() 
			};
            // Hands the service to the Service Control Manager and blocks until it stops.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
