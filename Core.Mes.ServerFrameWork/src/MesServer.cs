using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Core.Mes.IBaseInterface;

namespace Core.Mes.ServerFrameWork
{
    /// <summary>
    /// 远程服务对象：按服务名(MesServer.xml)和类名找到组件，设置 DBManager 后调用方法。
    /// ChildUrl 不为空时(主进程)，ServerType 不是 MainServer 的消息转给子进程。
    /// </summary>
    public class MesServer : MarshalByRefObject, ICommon
    {
        public object[] OwnObjects;
        public string ChildUrl;
        public event Action<string> CallHandled;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public ReturnObjectEx MethodHandlerEx(CallingMessageEx message, ValidateInfo info)
        {
            string call = message.ServerName + " " + message.ClassName + "." + message.MethodName;
            ReturnObjectEx ret;
            try
            {
                if (ChildUrl != null && message.ServerType != MesServerType.MainServer)
                {
                    call += " -> child";
                    ret = ((ICommon)Activator.GetObject(typeof(ICommon), ChildUrl)).MethodHandlerEx(message, info);
                }
                else
                    ret = Invoke(message);
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                ret = new ReturnObjectEx(null, -1, ex.Message);
            }
            CallHandled?.Invoke(call + (ret.ErrCode == 0 ? "" : " : " + ret.ErrCode + " " + ret.ErrMessage));
            return ret;
        }

        private ReturnObjectEx Invoke(CallingMessageEx message)
        {
            Assembly asm = FindAssembly(message.ServerName);
            Type type = asm != null ? asm.GetType(message.ClassName)
                : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(message.ClassName)).FirstOrDefault(t => t != null);
            if (type == null)
                return new ReturnObjectEx(null, -1, "未找到服务类：" + message.ServerName + " " + message.ClassName);

            int count = message.args == null ? 0 : message.args.Length;
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == message.MethodName && m.GetParameters().Length == count);
            if (method == null)
                return new ReturnObjectEx(null, -1, "未找到方法：" + message.ClassName + "." + message.MethodName + "(" + count + ")");

            object component = Activator.CreateInstance(type, true);
            IComponent comp = component as IComponent;
            if (comp != null)
            {
                comp.DBManager = new QuanoLix.DBManager();
                comp.OwnObjects = OwnObjects;
            }
            object result = method.Invoke(component, message.args);
            ReturnObject ro = result as ReturnObject;
            return ro != null ? new ReturnObjectEx(ro.RealObject, ro.ErrCode, ro.ErrMessage) : new ReturnObjectEx(result, 0, "");
        }

        private static Assembly FindAssembly(string serverName)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            DataSet ds = new DataSet();
            if (File.Exists(Path.Combine(dir, "MesServer.xml")))
                ds.ReadXml(Path.Combine(dir, "MesServer.xml"));
            if (!ds.Tables.Contains("Server"))
                return null;
            DataRow row = ds.Tables["Server"].Select("ServerName = '" + (serverName ?? "").Replace("'", "''") + "'").FirstOrDefault();
            return row == null ? null : Assembly.LoadFrom(Path.Combine(dir, row["AssemblyName"].ToString()));
        }
    }
}
