using System;
using Core.Mes.IBaseInterface;
using Core.Mes.ServerFrameWork;

namespace Core.TelreNex.Server.TurnoffReport
{
    /// <summary>
    /// 账户注销/启用：执行客户端给出的更新语句，返回影响的行数
    /// </summary>
    public class TurnoffSCC_ZL : IComponent
    {
        public ReturnObject updateData(string sql)
        {
            string err = "";
            int count = DBManager.ExecuteNonQuery(sql, out err);
            return new ReturnObject(count, err);
        }
    }
}
