using System;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;
using Core.Mes.ServerFrameWork;

namespace Core.Mes.ServerManager
{
    /// <summary>
    /// 服务器主窗口。无参数启动为主进程：TCP(RemotingGate)和 IPC 上发布服务对象，启动子进程并把
    /// 两个进程号记入本程序配置；参数 child 启动为子进程，只在 IPC 上发布服务对象。
    /// </summary>
    public class FrmSeverMain : Form
    {
        public const string ChildArg = "child";

        private Process _child;
        private Label lblInfo = new Label();
        private ListBox lstCalls = new ListBox();

        public FrmSeverMain(string[] args)
        {
            bool isChild = args.Length > 0 && args[0] == ChildArg;
            Text = isChild ? "Core.Mes 服务器（子进程）" : "Core.Mes 服务器";
            ClientSize = new System.Drawing.Size(640, 400);
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(0, isChild ? 460 : 0);
            lblInfo.Dock = DockStyle.Top;
            lblInfo.Height = 60;
            lstCalls.Dock = DockStyle.Fill;
            Controls.Add(lstCalls);
            Controls.Add(lblInfo);

            MesServer server = new MesServer();
            server.CallHandled += ShowCall;
            if (isChild)
            {
                ChannelServices.RegisterChannel(new IpcChannel("CoreMesServerChild"), false);
                RemotingServices.Marshal(server, "MesServer");
                lblInfo.Text = "子进程: " + Process.GetCurrentProcess().Id;
                return;
            }

            ServerConfigure conf = new ServerConfigure();
            new RemotingGate(conf);
            ChannelServices.RegisterChannel(new IpcChannel("CoreMesServer"), false);
            server.ChildUrl = "ipc://CoreMesServerChild/MesServer";
            RemotingServices.Marshal(server, "MesServer");

            _child = Process.Start(Application.ExecutablePath, ChildArg);
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["MainProcessId"].Value = Process.GetCurrentProcess().Id.ToString();
            config.AppSettings.Settings["ChildProcessId"].Value = _child.Id.ToString();
            config.Save(ConfigurationSaveMode.Modified);
            lblInfo.Text = string.Format("端口: {0}\r\n主进程: {1}\r\n子进程: {2}", conf.ServerPort, Process.GetCurrentProcess().Id, _child.Id);
        }

        private void ShowCall(string call)
        {
            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)delegate { lstCalls.Items.Insert(0, DateTime.Now.ToString("HH:mm:ss ") + call); });
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (_child != null && !_child.HasExited)
                _child.Kill();
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// 收到退出/关闭消息时关闭服务器窗口
    /// </summary>
    public class ExitMessageFilter : IMessageFilter
    {
        private const int WM_CLOSE = 0x0010;
        private const int WM_QUIT = 0x0012;

        private FrmSeverMain _frm;

        public ExitMessageFilter(FrmSeverMain frm)
        {
            _frm = frm;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_CLOSE && m.Msg != WM_QUIT)
                return false;
            _frm.Close();
            return true;
        }
    }
}
