using System;
using System.Security.Cryptography;
using System.Text;

namespace Core.Mes.IBaseInterface
{
    /// <summary>
    /// 密码加密算法：以登录帐号为盐的 PBKDF2（帐号、密码均不分大小写；盐补足 8 字节），库中只存其结果
    /// </summary>
    public static class Passwd
    {
        public static string Hash(string loginID, string pwd)
        {
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(pwd.ToUpperInvariant(), Encoding.UTF8.GetBytes(("PASSWD:" + loginID.ToUpperInvariant()).PadRight(8)), 10000, HashAlgorithmName.SHA256))
                return BitConverter.ToString(kdf.GetBytes(24)).Replace("-", "");
        }
    }
}
