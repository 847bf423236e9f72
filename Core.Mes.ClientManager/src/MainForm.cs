using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Core.Mes.ClientFrameWork;

namespace Core.Mes.ClientManager
{
    /// <summary>
    /// 主窗体(MDI)：菜单取自用户的菜单权限，菜单项打开UAM_FUNCTION中登记的窗体
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuSystem;
        private DataTable dtblFunction;

        public MainForm()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuSystem = new System.Windows.Forms.ToolStripMenuItem("系统");
            this.menuSystem.DropDownItems.Add("修改密码", null, new EventHandler(this.menuPasswd_Click));
            this.menuSystem.DropDownItems.Add("重新登录", null, new EventHandler(this.menuReLogin_Click));
            this.menuSystem.DropDownItems.Add("退出", null, new EventHandler(this.menuExit_Click));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Controls.Add(this.menuStrip1);
            this.Text = "制造执行系统";
            this.Size = new System.Drawing.Size(1024, 700);
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.MainForm_Load);
            // 窗口句柄在UI线程创建，登录线程调用ShowPopUpMsg时可转到UI线程
            this.CreateHandle();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Text += " - " + ClientCommon._UserInfo.UserName;
            BuildMenu();
        }

        /// <summary>
        /// 按登录用户的菜单权限生成菜单：CATEGORY为菜单组，CAPTION为菜单项(按SETINFO排序)
        /// </summary>
        public void BuildMenu()
        {
            this.menuStrip1.Items.Clear();
            this.menuStrip1.Items.Add(this.menuSystem);
            string err = "";
            DataSet ds = ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon", "Core.Mes.ServerCommon.UserInfoManager", "GetBuildMenuInfo", new object[] { ClientCommon._UserInfo.LoginID }, ref err) as DataSet;
            if (err != "" || ds == null)
            {
                MessageBox.Show("取菜单失败！\n" + err, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string category = dr["CATEGORY"].ToString();
                ToolStripMenuItem group = null;
                foreach (ToolStripMenuItem item in this.menuStrip1.Items)
                    if (item != this.menuSystem && item.Text == category) group = item;
                if (group == null)
                {
                    group = new ToolStripMenuItem(category);
                    this.menuStrip1.Items.Add(group);
                }
                ToolStripMenuItem menuItem = new ToolStripMenuItem(dr["CAPTION"].ToString());
                menuItem.Tag = dr["KEY_"].ToString();
                menuItem.Click += new EventHandler(this.menuItem_Click);
                group.DropDownItems.Add(menuItem);
            }
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenForm(((ToolStripMenuItem)sender).Tag.ToString());
            }
            catch (Exception err)
            {
                MessageBox.Show("打开窗体失败！\n" + err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 按功能号(UAM_FUNCTION.FUNCTIONID)从ASSEMBLYNAME中创建CLASSNAME窗体，作为MDI子窗体打开
        /// </summary>
        public Form OpenForm(string functionID)
        {
            if (this.dtblFunction == null)
            {
                string err = "";
                DataSet ds = ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.PurviewManager", "SelectUAM_FUNCTION", new object[] { "" }, ref err) as DataSet;
                // 成功时服务端在err中放回查询语句，只凭结果判断
                if (ds == null) throw new Exception(err);
                this.dtblFunction = ds.Tables[0];
            }
            foreach (DataRow dr in this.dtblFunction.Rows)
            {
                if (dr["FUNCTIONID"].ToString() != functionID) continue;
                string path = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), dr["ASSEMBLYNAME"].ToString());
                Form frm = (Form)Assembly.LoadFrom(path).CreateInstance(dr["CLASSNAME"].ToString(), true);
                frm.MdiParent = this;
                frm.Show();
                return frm;
            }
            throw new Exception("未找到功能：" + functionID);
        }

        /// <summary>
        /// 在UI线程显示提示信息
        /// </summary>
        public void ShowPopUpMsg(string msg, string title)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string, string>(this.ShowPopUpMsg), msg, title);
                return;
            }
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 同一用户重新登录
        /// </summary>
        public int ReLogin(int reLoginType)
        {
            FrmCover frmCover = new FrmCover(ClientCommon._UserInfo.LoginID);
            frmCover._mainForm = this;
            frmCover.ReLoginFlag = true;
            frmCover.ReLoginType = reLoginType;
            frmCover.ShowDialog(this);
            return frmCover._loginFlag;
        }

        private void menuReLogin_Click(object sender, EventArgs e)
        {
            ReLogin(0);
        }

        private void menuPasswd_Click(object sender, EventArgs e)
        {
            FrmPasswd fp = new FrmPasswd();
            fp.strUserID = ClientCommon._UserInfo.LoginID;
            if (fp.ShowDialog(this) == DialogResult.OK)
                ReLogin(1);
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
