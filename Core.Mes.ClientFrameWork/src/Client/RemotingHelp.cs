using System;
using System.Collections;
using System.Data;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using Core.Mes.IBaseInterface;

namespace Core.Mes.ClientFrameWork.Client
{
    /// <summary>
    /// 按服务名把调用发送到服务端(ICommon.MethodHandlerEx)，返回结果对象
    /// </summary>
    public class RemotingHelp
    {
        //主进程、子进程的本机IPC地址
        private const string MainServerIpcUrl = "ipc://CoreMesServer/MesServer";
        private const string ChildServerIpcUrl = "ipc://CoreMesServerChild/MesServer";

        private DataSet _serverUrlList;

        static RemotingHelp()
        {
            // Named client channels, so a process that already hosts its own tcp/ipc channel
            // can register these as well.
            Hashtable tcpProps = new Hashtable();
            tcpProps["name"] = "RemotingHelpTcp";
            ChannelServices.RegisterChannel(new TcpClientChannel(tcpProps, null), false);
            Hashtable ipcProps = new Hashtable();
            ipcProps["name"] = "RemotingHelpIpc";
            ChannelServices.RegisterChannel(new IpcClientChannel(ipcProps, null), false);
        }

        /// <summary>
        /// 服务列表(表Server：ServerName, ServerUrl, AssemblyName)，登录后由GetServerList取得
        /// </summary>
        public DataSet ServerUrlList
        {
            get { return _serverUrlList; }
            set { _serverUrlList = value; }
        }

        /// <summary>
        /// 用一个服务名和地址初始化服务列表
        /// </summary>
        public void InitServerUrlList(string serverName, string url)
        {
            DataSet ds = new DataSet("MesServer");
            DataTable dt = ds.Tables.Add("Server");
            dt.Columns.Add("ServerName");
            dt.Columns.Add("ServerUrl");
            dt.Columns.Add("AssemblyName");
            dt.Rows.Add(new object[] { serverName, url, "" });
            _serverUrlList = ds;
        }

        /// <summary>
        /// 服务名对应的地址；列表中没有的服务名用列表中第一个服务的地址(主服务按服务名转发)
        /// </summary>
        private string GetServerUrl(string serverName)
        {
            DataTable dt = _serverUrlList.Tables["Server"];
            foreach (DataRow row in dt.Rows)
            {
                if (row["ServerName"].ToString() == serverName)
                    return row["ServerUrl"].ToString();
            }
            return dt.Rows[0]["ServerUrl"].ToString();
        }

        private ReturnObjectEx Send(string url, CallingMessageEx message)
        {
            ValidateInfo info = new ValidateInfo();
            info.LoginID = ClientCommon._UserInfo.LoginID;
            info.ValidateGuid = ClientCommon._UserInfo.ValidateGuid;
            ICommon common = (ICommon)Activator.GetObject(typeof(ICommon), url);
            return common.MethodHandlerEx(message, info);
        }

        private static CallingMessageEx ToMessageEx(CallingMessage msg)
        {
            CallingMessageEx message = new CallingMessageEx();
            message.ServerName = msg.ServerName;
            message.ClassName = msg.ClassName;
            message.MethodName = msg.MethodName;
            message.args = msg.args;
            message.ServerType = msg.ServerType;
            message.TransType = msg.TransType;
            message.visitType = msg.visitType;
            return message;
        }

        private static CallingMessage NewMessage(string serverName, string className, string methodName, object[] args)
        {
            CallingMessage msg = new CallingMessage();
            msg.ServerName = serverName;
            msg.ClassName = className;
            msg.MethodName = methodName;
            msg.args = args;
            return msg;
        }

        /// <summary>
        /// 按服务名发送调用消息，返回结果对象；服务端不可达时错误号为-1
        /// </summary>
        private object Execute(CallingMessage msg, out int errCode, out string errMessage)
        {
            try
            {
                ReturnObjectEx result = Send(GetServerUrl(msg.ServerName), ToMessageEx(msg));
                errCode = result.ErrCode;
                errMessage = result.ErrMessage ?? "";
                return result.RealObject;
            }
            catch (Exception ex)
            {
                errCode = -1;
                errMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 调用服务端方法，错误号和错误信息放入ret
        /// </summary>
        public object ExecuteMethod(string serverName, string className, string methodName, object[] args, ref SimpleReturnObject ret)
        {
            int errCode;
            string errMessage;
            object result = Execute(NewMessage(serverName, className, methodName, args), out errCode, out errMessage);
            ret = new SimpleReturnObject(errCode, errMessage);
            return result;
        }

        /// <summary>
        /// 调用服务端方法，错误信息放入err
        /// </summary>
        public object ExecuteMethod(string serverName, string className, string methodName, object[] args, ref string err)
        {
            return ExecuteMethod(NewMessage(serverName, className, methodName, args), ref err);
        }

        /// <summary>
        /// 按调用消息调用服务端方法，错误信息放入err
        /// </summary>
        public object ExecuteMethod(CallingMessage msg, ref string err)
        {
            int errCode;
            return Execute(msg, out errCode, out err);
        }

        /// <summary>
        /// 向主进程发送消息，返回是否执行成功
        /// </summary>
        public bool ReConMainServer(CallingMessage msg)
        {
            return ReConServer(msg, MainServerIpcUrl);
        }

        /// <summary>
        /// 向子进程发送消息，返回是否执行成功
        /// </summary>
        public bool ReConChildServer(CallingMessage msg)
        {
            return ReConServer(msg, ChildServerIpcUrl);
        }

        private bool ReConServer(CallingMessage msg, string ipcUrl)
        {
            try
            {
                string url = msg.TransType == NetWorkTransType.IPC ? ipcUrl : GetServerUrl(msg.ServerName);
                ReturnObjectEx result = Send(url, ToMessageEx(msg));
                return result.ErrCode == 0 && string.IsNullOrEmpty(result.ErrMessage);
            }
            catch
            {
                return false;
            }
        }
    }
}
