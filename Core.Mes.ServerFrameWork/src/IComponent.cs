using System;

namespace Core.Mes.ServerFrameWork
{
    /// <summary>
    /// 服务端组件的基类：服务对象创建组件后设置 DBManager 和 OwnObjects
    /// </summary>
    public abstract class IComponent
    {
        public QuanoLix.DBManager DBManager { get; set; }

        /// <summary>
        /// SQL 参数标记：Oracle 为 ":"，其他库为 "@"
        /// </summary>
        protected string ParamMark { get { return DBManager.GetDbType() == "ORACLE" ? ":" : "@"; } }

        public object[] OwnObjects;

        public virtual int maxValue { get { return 0; } }

        public virtual int minValue { get { return 0; } }
    }
}
