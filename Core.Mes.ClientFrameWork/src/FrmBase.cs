using System.Windows.Forms;

namespace Core.Mes.ClientFrameWork
{
    /// <summary>
    /// 客户端窗体的基类
    /// </summary>
    public class FrmBase : Form
    {
    }
}
