using System;

namespace Core.Mes.IBaseInterface
{
    public enum MesServerType { ClientServer, PurviewServer, PurviewManager, Execute, MainServer }

    public enum NetWorkTransType { TCP, IPC }

    public enum VisitType { ServerCommon }

    /// <summary>
    /// 客户端的调用消息：服务名、类名、方法名和参数
    /// </summary>
    [Serializable]
    public class CallingMessage
    {
        public string ServerName;
        public string ClassName;
        public string MethodName;
        public object[] args;
        public MesServerType ServerType;
        public NetWorkTransType TransType;
        public VisitType visitType;
    }

    /// <summary>
    /// 发送给服务端 ICommon.MethodHandlerEx 的调用消息
    /// </summary>
    [Serializable]
    public struct CallingMessageEx
    {
        public string ServerName;
        public string ClassName;
        public string MethodName;
        public object[] args;
        public int RedirectLimit;
        public bool InnerServerRedirect;
        public MesServerType ServerType;
        public NetWorkTransType TransType;
        public VisitType visitType;
    }

    [Serializable]
    public struct ValidateInfo
    {
        public string LoginID;
        public string ValidateGuid;
    }

    /// <summary>
    /// 登录用户的信息
    /// </summary>
    [Serializable]
    public struct UserInfo
    {
        public string LoginID;
        public string UserID;
        public string UserName;
        public string ValidateGuid;
        public string UserDepID;
        public string UserDepName;
        public string UserRoleID;
        public string UserRoleName;
        public string UserBb;
        public string UserRz;
        public string UserBc;
    }

    /// <summary>
    /// 服务端唯一的远程入口
    /// </summary>
    public interface ICommon
    {
        ReturnObjectEx MethodHandlerEx(CallingMessageEx message, ValidateInfo info);
    }
}
