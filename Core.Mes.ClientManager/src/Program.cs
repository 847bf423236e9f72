using System;
using System.Windows.Forms;

namespace Core.Mes.ClientManager
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：先登录，登录成功后运行主窗体
        /// </summary>
        [STAThread]
        static void Main()
        {
            MainForm mainForm = new MainForm();
            FrmCover frmCover = new FrmCover();
            frmCover._mainForm = mainForm;
            frmCover.ShowDialog();
            if (frmCover._loginFlag == 1)
                Application.Run(mainForm);
        }
    }
}
