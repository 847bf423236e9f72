using System;
using System.Windows.Forms;
using Core.Mes.ClientFrameWork;

namespace Core.Mes.ClientManager
{
    /// <summary>
    /// 修改密码：原密码正确时保存新密码
    /// </summary>
    public class FrmPasswd : System.Windows.Forms.Form
    {
        public string strUserID = "";
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtOld;
        private System.Windows.Forms.TextBox txtNew;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public FrmPasswd()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtOld = new System.Windows.Forms.TextBox();
            this.txtNew = new System.Windows.Forms.TextBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1.Location = new System.Drawing.Point(20, 23);
            this.label1.AutoSize = true;
            this.label1.Text = "原密码";
            this.label2.Location = new System.Drawing.Point(20, 53);
            this.label2.AutoSize = true;
            this.label2.Text = "新密码";
            this.txtOld.Location = new System.Drawing.Point(85, 20);
            this.txtOld.PasswordChar = '*';
            this.txtOld.Size = new System.Drawing.Size(150, 21);
            this.txtNew.Location = new System.Drawing.Point(85, 50);
            this.txtNew.PasswordChar = '*';
            this.txtNew.Size = new System.Drawing.Size(150, 21);
            this.lblMsg.ForeColor = System.Drawing.Color.Red;
            this.lblMsg.Location = new System.Drawing.Point(20, 80);
            this.lblMsg.AutoSize = true;
            this.btnOK.Location = new System.Drawing.Point(85, 102);
            this.btnOK.Size = new System.Drawing.Size(70, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(165, 102);
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.Text = "取消";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(260, 140);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.label2, this.txtOld, this.txtNew, this.lblMsg, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "修改密码";
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // 从登录窗体打开时尚未登录，服务地址取登录窗体读到的地址
            if (ClientCommon._RemotingHelp.ServerUrlList == null)
                ClientCommon._RemotingHelp.InitServerUrlList("ServerCommon", FrmCover.url);
            string err = "";
            object ret = ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon", "Core.Mes.ServerCommon.UserInfoManager", "ChangePasswd", new object[] { strUserID, txtOld.Text.Trim(), txtNew.Text.Trim() }, ref err);
            if (err != "")
                lblMsg.Text = "密码修改失败！" + err;
            else if (Convert.ToInt32(ret) == 0)
                lblMsg.Text = "原密码错误，密码未修改！";
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }
    }
}
