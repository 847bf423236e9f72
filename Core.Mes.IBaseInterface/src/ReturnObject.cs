using System;

namespace Core.Mes.IBaseInterface
{
    /// <summary>
    /// 服务端组件方法的返回值：结果对象、错误号和错误信息
    /// </summary>
    [Serializable]
    public class ReturnObject
    {
        public object RealObject;
        public int ErrCode;
        public string ErrMessage;

        public ReturnObject() : this(null, 0, "") { }

        public ReturnObject(object realObject) : this(realObject, 0, "") { }

        public ReturnObject(object realObject, string errMessage) : this(realObject, 0, errMessage) { }

        public ReturnObject(object realObject, int errCode, string errMessage)
        {
            RealObject = realObject;
            ErrCode = errCode;
            ErrMessage = errMessage;
        }
    }

    /// <summary>
    /// ICommon.MethodHandlerEx 的返回值
    /// </summary>
    [Serializable]
    public class ReturnObjectEx : ReturnObject
    {
        public ReturnObjectEx(object realObject, int errCode, string errMessage) : base(realObject, errCode, errMessage) { }
    }

    /// <summary>
    /// 客户端得到的错误号和错误信息
    /// </summary>
    [Serializable]
    public class SimpleReturnObject
    {
        public int ErrCode;
        public string ErrMessage;

        public SimpleReturnObject(int errCode, string errMessage)
        {
            ErrCode = errCode;
            ErrMessage = errMessage;
        }
    }
}
