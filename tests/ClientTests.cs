using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Core.Mes.ClientFrameWork;
using Core.Mes.ClientManager;
using Xunit;
using static FormHelp;

// The client (Core.Mes.ClientManager) through its own forms under Xvfb, against the started server manager
[Collection("Server")]
public class ClientTests : IDisposable
{
    // a message box the client shows (on any thread) is recorded by its caption and answered
    private readonly Boxes _boxes = new Boxes();

    public ClientTests(ServerFixture f) { }

    public void Dispose() { _boxes.Dispose(); }

    private static void Click(object o, string handler)
    {
        Do(o, handler, o, EventArgs.Empty);
    }

    private static void Pump(Func<bool> done)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 30000) { Application.DoEvents(); Thread.Sleep(10); }
        Assert.True(done(), "timed out");
    }

    /// <summary>Logs in through the login form's own button; returns its _loginFlag. A failure must give the button back for a retry.</summary>
    private int Login(string user, string passwd)
    {
        FrmCover frm = new FrmCover();
        frm.Show();
        Get<TextBox>(frm, "textBox1").Text = user;
        Get<TextBox>(frm, "textBox2").Text = passwd;
        int boxes = _boxes.Captions.Count;
        Click(frm, "btnLoad_Click");
        Pump(() => frm.IsDisposed || Get<bool>(frm, "IsException") && _boxes.Captions.Count > boxes && Get<Button>(frm, "btnLoad").Enabled);
        frm.Dispose();
        return frm._loginFlag;
    }

    private string ChangePasswd(string oldPasswd, string newPasswd)
    {
        using (FrmPasswd fp = new FrmPasswd())
        {
            fp.strUserID = "admin";
            fp.Show();
            Get<TextBox>(fp, "txtOld").Text = oldPasswd;
            Get<TextBox>(fp, "txtNew").Text = newPasswd;
            Click(fp, "btnOK_Click");
            return fp.DialogResult == DialogResult.OK ? "OK" : Get<Label>(fp, "lblMsg").Text;
        }
    }

    [Fact]
    public void LoginSetsTheUserAndRemembersTheLoginIdAndAWrongPasswordFails()
    {
        File.Delete("LoginUrl.txt");
        ClientCommon._UserInfo = default(Core.Mes.IBaseInterface.UserInfo);
        Assert.Equal(1, Login("admin", "admin"));
        Assert.Equal("ROOT", ClientCommon._UserInfo.UserID);
        Assert.Contains("<LogID>admin</LogID>", File.ReadAllText("LoginUrl.txt"));
        Assert.Empty(_boxes.Captions);

        Assert.Equal(0, Login("admin", "wrong"));
        Assert.Equal(new[] { "错误" }, _boxes.Captions);
        // the login thread's error box is shown on the form's own thread (two UI threads crash Mono's X11 driver)
        Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId }, _boxes.Threads);

        // an empty user name matches no login
        Assert.Equal(0, Login("", ""));
        Assert.EndsWith("用户名或密码错误！", _boxes.Texts.Last());

        // without the login picture the server address is still read (url as at the client's start)
        File.Move("LoginPic.jpg", "LoginPic.h20");
        try
        {
            FrmCover.url = null;
            Assert.Equal(1, Login("admin", "admin"));
        }
        finally { File.Move("LoginPic.h20", "LoginPic.jpg"); }
    }

    [Fact]
    public void MainWindowBuildsTheAdministratorsMenuAndOpensAFormAsMdiChild()
    {
        Assert.Equal(1, Login("admin", "admin"));
        using (MainForm main = new MainForm())
        {
            main.Show();
            ToolStripMenuItem group = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(i => i.Text == "系统管理");
            Assert.Equal(new[] { "部门管理", "用户管理", "角色管理", "授权管理", "菜单权限设置", "问题反馈" },
                group.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            foreach (ToolStripItem item in group.DropDownItems)
            {
                item.PerformClick();
                Pump(() => main.MdiChildren.Length > 0 || _boxes.Captions.Count > 0);
                Assert.Equal(item.Tag, main.MdiChildren.Select(c => c.GetType().Name).SingleOrDefault());
                Assert.Empty(_boxes.Captions);
                main.MdiChildren.Single().Close();
                Pump(() => main.MdiChildren.Length == 0);
            }
        }
    }

    [Fact]
    public void FrmPasswdChangesThePasswordOnlyWithTheRightOldOne()
    {
        Assert.Equal("原密码错误，密码未修改！", ChangePasswd("wrong", "new1"));
        Assert.Equal(Core.Mes.IBaseInterface.Passwd.Hash("admin", "admin"), ServerFixture.Db("SELECT PASSWD FROM UAM_AUTHORIZATION WHERE LOGINID = 'admin'").Rows[0][0]);
        try
        {
            Assert.Equal("OK", ChangePasswd("admin", "new1"));
            Assert.Equal(Core.Mes.IBaseInterface.Passwd.Hash("admin", "new1"), ServerFixture.Db("SELECT PASSWD FROM UAM_AUTHORIZATION WHERE LOGINID = 'admin'").Rows[0][0]);
            Assert.Equal(1, Login("admin", "new1"));
            Assert.Equal(0, Login("admin", "admin"));
        }
        finally
        {
            ServerFixture.Exec("UPDATE UAM_AUTHORIZATION SET PASSWD = '" + Core.Mes.IBaseInterface.Passwd.Hash("admin", "admin") + "' WHERE LOGINID = 'admin'");
        }
    }

    [Fact]
    public void MainWindowLogsTheSameUserInAgain()
    {
        Assert.Equal(1, Login("admin", "admin"));
        using (MainForm main = new MainForm())
        {
            main.Show();
            FrmCover relogin = null;
            bool userFixed = false;
            int ticks = 0;
            // while the re-login dialog is open: its user is fixed, the password is typed, login
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
            t.Tick += delegate
            {
                relogin = Application.OpenForms.OfType<FrmCover>().FirstOrDefault();
                if (relogin == null) return;
                if (ticks++ == 0)
                {
                    TextBox user = Get<TextBox>(relogin, "textBox1");
                    userFixed = user.Text == "admin" && !user.Enabled;
                    Get<TextBox>(relogin, "textBox2").Text = "admin";
                    Click(relogin, "btnLoad_Click");
                }
                else if (ticks > 100) relogin.Close();
            };
            t.Start();
            ClientCommon._UserInfo.UserID = null;
            ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "重新登录").PerformClick();
            t.Stop();
            Assert.True(userFixed);
            Assert.Equal(1, relogin._loginFlag);
            Assert.Equal("ROOT", ClientCommon._UserInfo.UserID);
            Assert.Empty(_boxes.Captions);
        }
    }
}
