/*
 * Checks on the client whether the logged-in user may act on a department: CheckRole fetches the
 * user's department subtree remotely, admits a fixed set of IDs, then requires an admin role and
 * the target inside that subtree.
 */
using System;
using System.Windows.Forms;

namespace Core.Mes.ClientPurviewManager
{
    public sealed class RightsComm
    {
        /// <summary>
        /// 本部门及所有下级部门ID
        /// </summary>
        private static string _ChildDpt = "";

        public static string GetChildDpt()
        {
            string ErrText = "";
            object objDpt = ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager",
                "Core.Mes.PurviewManager.UAM_DEPARTMENT", "GetAllChildDpt",
                new object[] { ClientFrameWork.ClientCommon._UserInfo.UserDepID },
                ref ErrText);
            // A null or DBNull reply becomes an empty string, which CheckRole treats as having no
            // department rights.
            _ChildDpt = CheckNullStr(objDpt);

            return _ChildDpt;
        }

        /// <summary>
        /// 检查空字符
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string CheckNullStr(object obj)
        {
            if (obj == null || obj.GetType() == typeof(System.DBNull))
            {
                return "";
            }
            else
            {
                return Convert.ToString(obj);
            }
        }

        public static bool CheckRole(string OpDptID)
        {
            // Quoting means only an entry written as a quoted ID matches, so "12" is not found
            // inside "'123'".
            OpDptID = "'" + OpDptID + "'";
            string UserID = ClientFrameWork.ClientCommon._UserInfo.UserID;
            string UserLoginId = ClientFrameWork.ClientCommon._UserInfo.LoginID;
            string UserRoleID = ClientFrameWork.ClientCommon._UserInfo.UserRoleID;
            string UserRoleName = ClientFrameWork.ClientCommon._UserInfo.UserRoleName;
            // Fetched remotely before any check, even for the users that the next condition admits
            // at once.
            string tmpDptStr = GetChildDpt();

            if (UserID.ToUpper() == "ROOT" || UserRoleID.ToUpper() == "ADMIN001" || UserLoginId.ToUpper() == "ROOT" || UserLoginId.ToUpper() == "OPERATOR1"
                || UserLoginId.ToUpper() == "OPERATOR2")
                return true;
            // These are case-sensitive substring tests, unlike the upper-cased comparisons above,
            // so "admin" in a role ID does not pass.
            if (UserRoleID.IndexOf("Admin") < 0 && UserRoleName.IndexOf("管理员") < 0)
            {
                MessageBox.Show("执行该命令需要管理员权限，请与管理员联系", "系统提示");
                return false;
            }
            if (tmpDptStr.Length == 0)
            {
                MessageBox.Show("权限不够，不能执行该命令，请与系统管理员联系", "系统提示");
                return false;
            }
            if (tmpDptStr.IndexOf(OpDptID) < 0)
            {
                MessageBox.Show("权限不够，不能执行该命令，请与系统管理员联系", "系统提示");
                return false;
            }

            return true;
        }
    }
}
