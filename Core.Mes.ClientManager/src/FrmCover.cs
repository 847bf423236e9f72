/*
 * Runs the login dialog: it sends the typed name and password to the remote GetPurviewInfo method,
 * stores the returned UserInfo in ClientCommon, adds the name to a local history file and closes.
 * A normal login runs on a worker thread, and timerAutoRun animates the progress bar while it
 * polls the shared fields IsLoginThreadDone, IsException and _loginFlag. A relogin (ReLoginFlag)
 * makes the same call synchronously on the UI thread. Instances that use the same user name
 * coordinate through a named semaphore, "CORE_MES." plus the upper-cased name. When ReLoginType is
 * 2, timer_checkSem polls that semaphore and finishes the login through SomeOneLogined once it can
 * take it.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using System.Configuration;
using System.Runtime.InteropServices; 
using System.Diagnostics;
using System.Net; 
using System.Threading;
using System.Data;
using System.IO;
using Core.Mes.ClientFrameWork;
using Core.Mes.IBaseInterface;

namespace Core.Mes.ClientManager
{
	/// <summary>
	/// FrmCover 的摘要说明。
	/// </summary>
    public class FrmCover : System.Windows.Forms.Form
    {
        //引入一个本机函数
        #region 声明本机函数
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Used by FrmCover_SizeChanged to move this dialog to the owner's top-left corner after
        /// the owner is minimized.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int SetWindowPos(IntPtr hwnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);
        /// <summary>
        /// nCmdShow value for ShowWindow and wFlags value for SetWindowPos, both used in
        /// FrmCover_SizeChanged.
        /// </summary>
        private const int SW_SHOWMINIMIZED = 2;
        private const int SWP_SHOWWINDOW = 0x0040;
        #endregion

        /// <summary>
        /// Outcome of the dialog, read after it closes: 1 after a successful login (set by
        /// LoginHandler and AfterLogin), 0 initially or after a failure, -1 when the user exits.
        /// </summary>
        public int _loginFlag = 0;
        public MainForm _mainForm;
        public static int pot;
        /// <summary>
        /// Static server address read from the RemoteServerUrl setting in FrmCover_Load and passed
        /// to InitServerUrlList before each remote call.
        /// </summary>
        public static string url;
        public static string messageFlag;
        public bool ReLoginFlag = false; //重新登录标志
        public int ReLoginType = 0;//0 : 默认 1:密码修改重新登录 2:多人登录处理重新登录
        /// <summary>
        /// Polls the per-user semaphore every 200 ms. It is enabled only from FrmCover_Load, when
        /// ReLoginType is 2 and a name is already filled in.
        /// </summary>
        private System.Windows.Forms.Timer timer_checkSem; 
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar ultraProgressBar1;
        private System.Windows.Forms.Timer timerAutoRun;
        /// <summary>
        /// Counts timerAutoRun ticks from 1 for the timeout check; btnLoad_Click and SomeOneLogined
        /// reset it.
        /// </summary>
        int tickCount = 1;
        /// <summary>
        /// Holds the history of names that logged in successfully. Its first table is keyed on
        /// column 0, so AfterLogin can check for duplicates with Rows.Find.
        /// </summary>
        DataSet dsetLoginUrl = new DataSet();

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmCover"/> class.
        /// </summary>
        public FrmCover()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent(); 
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FrmCover"/> class.
        /// </summary>
        /// <param name="sUserName">Name of the user.</param>
        public FrmCover( string sUserName)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            // The name is fixed here. The semaphore name in OpenSem and timer_checkSem is built
            // from textBox1, so it stays the same for the life of the dialog.
            textBox1.Text = sUserName;
            textBox1.Enabled = false;
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
             	if (components != null)
				{
					components.Dispose();
				}
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Core.Mes.ClientManager.FrmCover));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ultraProgressBar1 = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.timerAutoRun = new System.Windows.Forms.Timer(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.timer_checkSem = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.textBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(150, 133);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(120, 21);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox2.Location = new System.Drawing.Point(150, 161);
            this.textBox2.Name = "textBox2";
            this.textBox2.PasswordChar = '*';
            this.textBox2.Size = new System.Drawing.Size(120, 21);
            this.textBox2.TabIndex = 1;
            this.textBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox2_KeyPress);
            // 
            // btnLoad
            // 
            this.btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLoad.ImageIndex = 0;
            this.btnLoad.Location = new System.Drawing.Point(282, 132);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(56, 23);
            this.btnLoad.TabIndex = 2;
            this.btnLoad.Text = "登录";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnExit
            // 
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExit.ImageIndex = 3;
            this.btnExit.Location = new System.Drawing.Point(282, 160);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(55, 23);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "退出";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Location = new System.Drawing.Point(343, 160);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "修改密码";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(450, 104);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // ultraProgressBar1
            // 
            this.ultraProgressBar1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraProgressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            appearance10.ForeColor = System.Drawing.Color.Yellow;
            this.ultraProgressBar1.FillAppearance = appearance10;
            this.ultraProgressBar1.Location = new System.Drawing.Point(0, 213);
            this.ultraProgressBar1.Maximum = 300;
            this.ultraProgressBar1.Name = "ultraProgressBar1";
            this.ultraProgressBar1.Size = new System.Drawing.Size(450, 14);
            this.ultraProgressBar1.Step = 1;
            this.ultraProgressBar1.SupportThemes = false;
            this.ultraProgressBar1.TabIndex = 8;
            this.ultraProgressBar1.Text = "示范制造有限公司技术中心";
            // 
            // timerAutoRun
            // 
            this.timerAutoRun.Tick += new System.EventHandler(this.timerAutoRun_Tick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(105, 137);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "用户名";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(117, 165);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 13;
            this.label5.Text = "密码";
            // 
            // timer_checkSem
            // 
            this.timer_checkSem.Interval = 200;
            this.timer_checkSem.Tick += new System.EventHandler(this.timer_checkSem_Tick);
            // 
            // FrmCover
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(450, 227);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.ultraProgressBar1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmCover";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "系统用户登录";
            this.Load += new System.EventHandler(this.FrmCover_Load);
            this.SizeChanged += new System.EventHandler(this.FrmCover_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        /// <summary>
        /// Handles the Load event of the FrmCover control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FrmCover_Load(object sender, System.EventArgs e)
        {
            // Settings read here are best-effort. A missing picture leaves the box empty; a missing
            // config key or unreadable name history is only written to the console, so the dialog
            // still opens. A missing RemoteServerUrl leaves url unset.
            try
            {
                if (ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["Corporation"] != null)
                    this.ultraProgressBar1.Text = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["Corporation"].Value + " & 示例软件开发有限公司 联合研发";
                if (File.Exists("LoginPic.jpg"))
                    this.pictureBox1.Image = System.Drawing.Image.FromFile("LoginPic.jpg");
                // This line is not guarded. If the key is missing, Settings returns null, .Value
                // throws, and the history file steps below are skipped too, because control jumps
                // to the catch.
                url = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["RemoteServerUrl"].Value;

                if (File.Exists("LoginUrl.txt"))
                {
                    this.dsetLoginUrl.ReadXml("LoginUrl.txt");
                    // Setting the key throws if the file holds duplicate names; the catch below
                    // then only logs the message.
                    this.dsetLoginUrl.Tables[0].PrimaryKey = new DataColumn[] { this.dsetLoginUrl.Tables[0].Columns[0] }; 

                    foreach (DataRow drwTemp in dsetLoginUrl.Tables[0].Rows)
                    {
                        // Each stored name feeds textBox1's custom autocomplete list, which
                        // appends suggestions as the user types.
                        this.textBox1.AutoCompleteCustomSource.Add(drwTemp[0].ToString()); 
                    }
                }
                else
                {
                    // On first run an empty one-column history file is created with its schema, so
                    // that Tables[0] exists for AfterLogin and for the next load.
                    DataTable dtblLogID = new DataTable();
                    dtblLogID.Columns.Add("LogID", typeof(string));
                    dtblLogID.PrimaryKey = new DataColumn[] { dtblLogID.Columns[0] }; 
                    this.dsetLoginUrl.Tables.Add(dtblLogID);
                    this.dsetLoginUrl.WriteXml("LoginUrl.txt", System.Data.XmlWriteMode.WriteSchema);
                }
			}
			catch ( Exception ex)
			{
                Console.WriteLine(ex.Message);
            }

            // A separate try, so the semaphore check still runs when reading the settings failed
            // above.
            try
            {
                //检查是否二次登陆
                if (!string.IsNullOrEmpty(this.textBox1.Text.Trim()) && this.ReLoginType == 2)
                {
                    // Creates or opens the user's semaphore and tries to take its single count
                    // with a 1 ms wait. The result is null only for an empty name, so the poll
                    // timer then starts.
                    Semaphore sem = this.OpenSem(false, true);
                    if (sem != null) this.timer_checkSem.Enabled = true;
                }
            }
            catch { }
            textBox1.Focus();
		} 
        /// <summary>
        /// Handles the Click event of the btnLoad control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        string loginID = "";
        /// <summary>
        /// loginID and passwd are copied from the text boxes on the UI thread, so LoginHandler
        /// reads plain fields on its worker thread instead of controls.
        /// </summary>
        string passwd = "";
        System.Threading.Thread ThLogin;
        /// <summary>
        /// Set by the worker when the login failed. timerAutoRun_Tick checks it only after
        /// IsLoginThreadDone is true.
        /// </summary>
        bool IsException = false;
        private void btnLoad_Click(object sender, System.EventArgs e)
        {
            loginID = textBox1.Text.Trim();
            passwd = textBox2.Text.Trim();
            // The timer runs at 100 ms, and the timeout in timerAutoRun_Tick fires after 300
            // ticks, so a login gets about 30 seconds. tickCount must be reset for each attempt or a
            // retry would time out early.
            timerAutoRun.Interval = 100;
            tickCount = 1;
            IsException = false;
            ultraProgressBar1.Value = ultraProgressBar1.Minimum;
            // Blocks a second attempt while one is running. It is enabled again on timeout, on
            // failure, and at the end of Relogin.
            btnLoad.Enabled = false;
            if (!ReLoginFlag)
            {//重新登录不执行启动登录进度
                timerAutoRun.Start();
                ThreadStart ths = new ThreadStart(LoginHandler);
                ThLogin = new System.Threading.Thread(ths);
                ThLogin.Name = "LoginThread";
                ThLogin.Start();
            }
            else
            {//重新登录
                Relogin();
            }
        }
        /// <summary>
        /// Reloginicate This instance.
        /// </summary> 
        private void Relogin()
        {
            try
            {
                // Makes the same GetPurviewInfo call as LoginHandler, but synchronously on the UI
                // thread, with no progress animation and no GetServerList request.
                string sIp = ClientCommon.GetIp();
                SimpleReturnObject retSimObj = new SimpleReturnObject(0, "");
                //初始化远程服务器连接URL
                ClientCommon._RemotingHelp.InitServerUrlList("ServerCommon", url);
                object userInfo = ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon", "Core.Mes.ServerCommon.UserInfoManager", "GetPurviewInfo", new object[4] { loginID, passwd, Dns.GetHostName(), sIp }, ref retSimObj);
                // A nonzero ErrCode means the login failed and becomes the message in the error
                // box. A zero code with a non-empty message is treated as a password warning, and
                // the login still proceeds.
                if (retSimObj.ErrCode != 0) throw new Exception(retSimObj.ErrMessage);
                if (!string.IsNullOrEmpty(retSimObj.ErrMessage))
                {
                    this._mainForm.ShowPopUpMsg(retSimObj.ErrMessage, "密码过于简单，请尽快修改密码!");
                }

                ClientCommon._UserInfo = (UserInfo)userInfo;
                // Creates or opens the user's semaphore and releases one count. If the count is
                // already at its maximum of 1, Release throws SemaphoreFullException, and OpenSem
                // swallows it.
                this.OpenSem(true, true);
                timer_checkSem.Enabled = false;
                //执行登录后续操作
                this.AfterLogin();
                SetTime.SetClientTime();//校对时间
            }
            catch (Exception err)
            {
                MessageBox.Show("连接服务器失败！\n" + err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs on both outcomes; after a success, AfterLogin has already asked the form to
            // close.
            this.btnLoad.Enabled = true;
        }

        private void AfterLogin()
        {
            try
            {
                this._loginFlag = 1;

                try
                {
                    // Only names not already in the history are added. The list holds at most 10:
                    // with 10 stored, row 0 is marked deleted, the new name is appended, and
                    // AcceptChanges drops the deleted row, leaving 10.
                    if (this.dsetLoginUrl.Tables[0].Rows.Find(this.textBox1.Text.Trim()) == null)
                    {
                        if (this.dsetLoginUrl.Tables[0].Rows.Count == 10)
                            this.dsetLoginUrl.Tables[0].Rows[0].Delete();

                        this.dsetLoginUrl.Tables[0].Rows.Add( new object[]{ this.textBox1.Text.Trim() });
                        this.dsetLoginUrl.Tables[0].AcceptChanges();
                        // Any failure in these history steps is swallowed by the inner catch, so
                        // the dialog still closes.
                        this.dsetLoginUrl.WriteXml("LoginUrl.txt", System.Data.XmlWriteMode.IgnoreSchema);
                    }
                }
                catch { }
                // Closing ends the dialog with _loginFlag already 1, so whoever shows it can see
                // the success.
                Close();
            }
            catch (Exception err)
            {
                this.btnLoad.Enabled = true;
                this._loginFlag = 0;
                MessageBox.Show("连接服务器失败！\n" + err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Loginicate This instance.
        /// </summary> 
        private void LoginHandler()
        {
            // Runs on the thread started in btnLoad_Click. It communicates only through the shared
            // fields, which timerAutoRun_Tick reads on the UI thread.
            string sIp = ClientCommon.GetIp();
            try
            {
                IsLoginThreadDone = false;
                SimpleReturnObject retSimObj = new SimpleReturnObject(0, "");
                //初始化远程服务器连接URL
                ClientCommon._RemotingHelp.InitServerUrlList("ServerCommon", url);
                object userInfo = ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon", "Core.Mes.ServerCommon.UserInfoManager", "GetPurviewInfo", new object[4] { loginID, passwd, Dns.GetHostName(), sIp }, ref retSimObj);
                if (retSimObj.ErrCode != 0) throw new Exception(retSimObj.ErrMessage);
                if (!string.IsNullOrEmpty(retSimObj.ErrMessage))
                {
					this._mainForm.ShowPopUpMsg(retSimObj.ErrMessage,"密码过于简单，请尽快修改密码!");
                }   
                
                ClientCommon._UserInfo = (UserInfo)userInfo;

                // Replaces the client's server list with the dataset the server returns, for later
                // remote calls.
                ClientCommon._RemotingHelp.ServerUrlList = (DataSet)ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon", "Core.Mes.ServerCommon.UserInfoManager", "GetServerList", null, ref retSimObj);

                _loginFlag = 1;
                // IsLoginThreadDone is set last, after _loginFlag, so that when the timer sees it,
                // the outcome is already recorded.
                IsLoginThreadDone = true;
            }
            catch (Exception err)
            {
                IsException = true;
                _loginFlag = 0;
                IsLoginThreadDone = true;
                // A ThreadAbortException comes from btnExit_Click or the timeout aborting the
                // thread. In that case no error box is shown. Otherwise the box is shown on the UI
                // thread, as MainForm.ShowPopUpMsg does: a second UI thread crashes Mono's X11 driver.
                if (err is ThreadAbortException) return;
                this.BeginInvoke(new MethodInvoker(() => MessageBox.Show("连接服务器失败！\n" + err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error)));
            }
        }
        /// <summary>
        /// Handles the Click event of the btnExit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param> 
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // Set before anything else, so the exit is recorded even if stopping the timer or the
            // thread throws.
            _loginFlag = -1;
            try
            {
                timerAutoRun.Stop();
                if (ThLogin != null)
                {
                    ThLogin.Abort();
                }
            }
            catch { }
            this.Close();
        }

        private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Escape in the name box exits, the same as pressing btnExit.
            if (e.KeyChar == (char)Keys.Escape)
            {
                btnExit_Click(sender, new System.EventArgs());
            }
        }

        private void textBox2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter in the password box submits only while btnLoad is enabled, so pressing Enter
            // during a running login does not start a second one.
            if (e.KeyChar == (char)Keys.Enter && btnLoad.Enabled)
            {
                btnLoad_Click(sender, new System.EventArgs());
            }
            if (e.KeyChar == (char)Keys.Escape)
            {
                btnExit_Click(sender, new System.EventArgs());
            }
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // Opens the password-change dialog modally, pre-filled with the current name.
            Core.Mes.ClientManager.FrmPasswd fp = new FrmPasswd();
            fp.strUserID = this.textBox1.Text.Trim();
            fp.ShowDialog();
        }

        bool IsLoginThreadDone = false;
        /// <summary>
        /// Handles the Tick event of the timer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void timerAutoRun_Tick(object sender, System.EventArgs e)
        {
            // The bar's current settings are read before the step, so the wrap-around check below
            // uses the values from before this tick.
            int iloginProgress = this.ultraProgressBar1.Value;
            int imax = this.ultraProgressBar1.Maximum;
            int imin = this.ultraProgressBar1.Minimum;
            int istep = this.ultraProgressBar1.Step;
            
            // Once tickCount passes 300 ticks, the login thread is aborted and a timeout
            // message is shown. btnLoad is enabled again for a retry.
            if (tickCount++ > 300)
            {
                string abortMessage="";
                try
                {
                    timerAutoRun.Stop();
                    if (ThLogin != null)
                    {
                        ThLogin.Abort();
                    }
                }
                catch (Exception errAb)
                { 
                    abortMessage = errAb.Message; 
                }
                btnLoad.Enabled = true;
                MessageBox.Show("连接超时！\n"+abortMessage, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // While waiting, the bar wraps to Minimum when full, so it keeps cycling. With Maximum
            // 300 and Step 1 at 100 ms, one sweep takes about 30 seconds.
            if ((iloginProgress == imax) && (istep > 0))
                this.ultraProgressBar1.Value = imin;

            this.ultraProgressBar1.PerformStep();
            if (this.IsLoginThreadDone)
            {
                if (this.IsException)
                {
                    this.timerAutoRun.Stop();
                    this.btnLoad.Enabled = true;
                    return;
                }
                // After the worker finishes, the bar speeds up to 5 units every 10 ms. AfterLogin
                // runs only once Value reaches Maximum. If the login failed, the tick has already
                // returned above, so that branch is never reached.
                if (this.ultraProgressBar1.Value != this.ultraProgressBar1.Maximum)
                {
                    // Example: the worker finishes with the bar at 120. Stepping 5 per 10 ms tick,
                    // it needs (300 - 120) / 5 = 36 more ticks, about 0.36 s, before the else
                    // branch runs.
                    this.timerAutoRun.Interval = 10;
                    this.ultraProgressBar1.Step = 5;
                }
                else
                {
                    this.timerAutoRun.Stop();
                    // Opens only an existing semaphore for this name and releases a count, which
                    // lets a dialog polling in timer_checkSem proceed. If none exists,
                    // OpenExisting fails and nothing is released.
                    this.OpenSem(true, false);//打开信号量,且以释放调模式打开
                    AfterLogin();
                }
            }

        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the name box moves focus to the password box instead of submitting.
            if (e.KeyData == Keys.Return)
            {
                SendKeys.Send("{TAB}");
            }

        }

        private void FrmCover_SizeChanged(object sender, EventArgs e)
        {
            // When this dialog is minimized and has an owner, the owner is minimized instead. This
            // dialog stays visible, placed at the owner's top-left corner.
            if (this.WindowState == FormWindowState.Minimized)
            {
                Form frmParent = this.Owner;
                if (frmParent != null)
                {
                    FrmCover.ShowWindow(frmParent.Handle, SW_SHOWMINIMIZED);//最小化主窗口 
                    this.Visible = true;
                    SetWindowPos(this.Handle, System.IntPtr.Zero, frmParent.Left, frmParent.Top, 0, 0, SWP_SHOWWINDOW);
                }
            }
        }

        private void timer_checkSem_Tick(object sender, EventArgs e)
        {
            try
            {
                string sUserID = this.textBox1.Text.Trim().ToUpper();
                string sSemName = "CORE_MES." + sUserID;
                if (string.IsNullOrEmpty(sUserID)) return;
                bool createdNew = false;
                // Creates the semaphore with one free count if it does not exist yet, or else
                // opens the existing one.
                Semaphore sem = new Semaphore(1, 1, sSemName, out createdNew);
                // A zero-wait take succeeds only while the count is free, for example after
                // OpenSem released it following a successful login. The count is handed back at
                // once and the login is completed here.
                if (sem.WaitOne(0, false))
                {//等待获取信息量成功 说明该信号量没有被创建
                    try
                    {
                        sem.Release(1);//释放该信号量
                    }
                    catch { }
                    this.timer_checkSem.Enabled = false;
                    this.SomeOneLogined();//执行登录后续操作
                }
                // The handle is closed on every tick, so each 200 ms poll starts from a fresh
                // open.
                sem.Close();
            }
            catch { }
        }
        /// <summary>
        /// ForceCreate creates the semaphore or opens an existing one; otherwise only an existing
        /// one is opened. ReleaseIt releases one count; otherwise it tries to take one with a 1 ms
        /// wait. The result is null for an empty name or a semaphore that is not found.
        /// </summary>
        private Semaphore OpenSem(bool ReleaseIt, bool ForceCreate)
        {
            bool CreatedNew = false;
            Semaphore sem = null;
            string sUserID = this.textBox1.Text.Trim().ToUpper(); 
            string sSemName = "CORE_MES." + sUserID;
            if (string.IsNullOrEmpty(sUserID)) return sem;
            if (!ForceCreate)
            {//重新打开信号量
                try
                {
                    sem = Semaphore.OpenExisting(sSemName);//will throw exception if not exist
                }
                catch
                { 
                    sem = null;
                }
            }
            else
            {//强制创建信号量
                // A semaphore created here starts with its single count free, so the take below
                // succeeds at once.
                sem = new Semaphore(1, 1, sSemName, out CreatedNew);
            }
            try
            {
                if (sem != null)
                {
                    if (ReleaseIt)
                    {
                        sem.Release(1);//增加计数器的计数 等待的线程可以释放啦
                        Debug.Print("释放信号量!");
                    }
                    else
                    {
                        if (sem.WaitOne(1, false)) Debug.Print("获取信号量!");
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return sem;
        }
        //有人重复登录处理
        private void SomeOneLogined()
        { 
            // Makes no remote call: it resets the progress state as btnLoad_Click does and goes
            // straight to AfterLogin. Only loginID is refreshed, not passwd.
            this.timer_checkSem.Enabled = false;
            loginID = textBox1.Text.Trim();
            timerAutoRun.Interval = 100;
            tickCount = 1;
            IsException = false;
            ultraProgressBar1.Value = ultraProgressBar1.Minimum;
            btnLoad.Enabled = false;
            try
            {//登录后续操作 
                AfterLogin();
                SetTime.SetClientTime();//校对时间
            }
            catch (Exception err)
            {
                MessageBox.Show("连接服务器失败！\n" + err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs on both outcomes, the same as at the end of Relogin.
            this.btnLoad.Enabled = true;
        }

    }
}
