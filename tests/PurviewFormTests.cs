using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.Mes.ClientFrameWork;
using Core.Mes.ClientPurviewManager;
using Core.Mes.IBaseInterface;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Xunit;
using static ServerFixture;
using static FormHelp;

// The purview forms of Core.Mes.ClientPurviewManager through their own handlers under Xvfb, logged in as the
// administrator against the started server manager. Message boxes are answered (Yes/OK) and
// recorded, and a modal dialog the form opens gets the action the test gave it, then closes.
[Collection("Server")]
public class PurviewFormTests : IDisposable
{
    private readonly Boxes _boxes = new Boxes();
    private readonly List<Form> _forms = new List<Form>();

    public PurviewFormTests(ServerFixture server)
    {
        ClientCommon._UserInfo = (UserInfo)server.Call("ServerCommon", UIM, "GetPurviewInfo", "admin", "admin", "host", "127.0.0.1");
    }

    public void Dispose()
    {
        _boxes.Dispose();
        foreach (Form f in _forms) f.Dispose();
    }

    private T Open<T>() where T : Form, new()
    {
        T f = new T();
        _forms.Add(f);
        f.Show();
        Application.DoEvents();
        return f;
    }

    private static void Tool(Form f, string key)
    {
        UltraToolbarsManager m = Get<UltraToolbarsManager>(f, "ultraToolbarsManager1");
        Do(f, "ultraToolbarsManager1_ToolClick", m, new ToolClickEventArgs(m.Tools[key]));
    }

    /// <summary>Runs a with the PurviewManager server unreachable (a closed port), then restores the server list.</summary>
    private static void Down(Action a)
    {
        System.Data.DataSet urls = ClientCommon._RemotingHelp.ServerUrlList;
        ClientCommon._RemotingHelp.InitServerUrlList("PurviewManager", "tcp://127.0.0.1:1/MesServer");
        try { a(); }
        finally { ClientCommon._RemotingHelp.ServerUrlList = urls; }
    }

    private static UltraGridRow Row(Form f, string column, string value)
    {
        return Get<UltraGrid>(f, "ultraGrid1").Rows.Cast<UltraGridRow>().FirstOrDefault(r => r.Cells[column].Text == value);
    }

    private static UltraTreeNode Node(TreeNodesCollection nodes, string key)
    {
        foreach (UltraTreeNode n in nodes)
        {
            UltraTreeNode found = n.Key == key ? n : Node(n.Nodes, key);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>The FrmSetDepart / FrmSelUserID choice: the department node, then (FrmSelUserID) the user.</summary>
    private static Action<Form> Pick(string dept, string user = null)
    {
        return f =>
        {
            Node(Get<UcDepartment>(f, "ucDepartment1").ultraTree1.Nodes, dept).Selected = true;
            if (user != null)
            {
                var bar = Get<Infragistics.Win.UltraWinListBar.UltraListBar>(f, "ultraListBar1");
                var item = bar.Groups[0].Items.Cast<Infragistics.Win.UltraWinListBar.Item>().Single(i => i.Key == user);
                Do(f, "ultraListBar1_ItemSelected", bar, new Infragistics.Win.UltraWinListBar.ItemEventArgs(item));
                Do(f, "btnOK_Click", f, EventArgs.Empty);
            }
            else Do(f, "Button1_Click", f, EventArgs.Empty);
        };
    }

    private static string Dept(string parent = "ROOT")
    {
        string id = NewKey("D");
        Exec("INSERT INTO uam_department (DEPARTMENTID, DEPARTMENTNAME, DEPARTMENTPID) VALUES ('" + id + "', '" + id + "', '" + parent + "')");
        return id;
    }

    [Fact]
    public void UserManagerListsFiltersAddsEditsExportsAndDeletesAUser()
    {
        string dept = Dept(), id = NewKey("U");
        // with the server unreachable the form opens empty and says so
        Down(() => Open<FrmUserManager>());
        Assert.StartsWith("查询失败!", Assert.Single(_boxes.Texts));
        FrmUserManager f = Open<FrmUserManager>();
        Assert.NotNull(Row(f, "USERID", "ROOT"));

        // add: department through FrmSetDepart, one IP rule (an invalid rule is refused first)
        Get<UltraTextEditor>(f, "ultxtUserNo").Text = id;
        Get<UltraTextEditor>(f, "ultxtUserName").Text = "N" + id;
        _boxes.Dialog = Pick(dept);
        Do(f, "ultraComboEditor2_EditorButtonClick", null, null);
        Control ip = (Control)Get<System.Collections.ArrayList>(f, "listIpedt")[0];
        ip.Text = "10.1.2.x";
        Tool(f, "add");
        Assert.Null(One("SELECT NAME FROM uam_user WHERE USERID = '" + id + "'"));
        ip.Text = "10.1.2.*";
        Tool(f, "add");
        Assert.Equal(dept + "|N" + id + "|10.1.2.*", One("SELECT DEPARTMENTID, NAME, COMPUTERIP FROM uam_user WHERE USERID = '" + id + "'"));

        // filter: the query department through FrmSetDepart
        _boxes.Dialog = Pick(dept);
        Do(f, "ultraTextEditor8_EditorButtonClick", null, null);
        Tool(f, "query");
        Assert.Equal(new[] { id }, Get<UltraGrid>(f, "ultraGrid1").Rows.Cast<UltraGridRow>().Select(r => r.Cells["USERID"].Text));
        // by the employee number alone, then with the department
        Get<UltraCheckEditor>(f, "ultraCheckEditor1").Checked = false;
        Get<UltraTextEditor>(f, "ultLoginID").Text = "ROOT";
        Tool(f, "query");
        Assert.Equal(new[] { "ROOT" }, Get<UltraGrid>(f, "ultraGrid1").Rows.Cast<UltraGridRow>().Select(r => r.Cells["USERID"].Text));
        Get<UltraCheckEditor>(f, "ultraCheckEditor1").Checked = true;
        Get<UltraTextEditor>(f, "ultLoginID").Text = id;
        Tool(f, "query");
        Assert.Equal(new[] { id }, Get<UltraGrid>(f, "ultraGrid1").Rows.Cast<UltraGridRow>().Select(r => r.Cells["USERID"].Text));

        Row(f, "USERID", id).Activate();
        Get<UltraTextEditor>(f, "ultxtUserName").Text = "M" + id;
        Tool(f, "edit");
        Assert.Equal("M" + id, One("SELECT NAME FROM uam_user WHERE USERID = '" + id + "'"));

        string file = string.Format("c:\\{0}.xls", f.Text);
        File.Delete(file);
        Tool(f, "leadin");
        Assert.Contains("M" + id, File.ReadAllText(file));
        File.Delete(file);

        _boxes.Texts.Clear();
        Tool(f, "del");
        Assert.Equal(2, _boxes.Texts.Count);
        Assert.Null(One("SELECT NAME FROM uam_user WHERE USERID = '" + id + "'"));
    }

    [Fact]
    public void RoleListsAddsEditsDeletesARoleAndFunctionFormMaintainsFunctions()
    {
        string dept = Dept(), id = NewKey("R");
        FrmRole f = Open<FrmRole>();
        Assert.NotNull(Row(f, "ROLEID", "001"));
        Assert.Contains("CA\\admin.xml", Get<string[]>(f, "_fileNames"));

        Get<UltraTextEditor>(f, "ultraTextEditor1").Text = id;
        Get<UltraTextEditor>(f, "ultraTextEditor2").Text = "N" + id;
        Get<UltraTextEditor>(f, "ultraTextEditor4").Text = "admin.xml";
        _boxes.Dialog = Pick(dept);
        Do(f, "ultraComboEditor4_EditorButtonClick", null, null);
        Tool(f, "add");
        Assert.Equal("N" + id + "|admin.xml|" + dept, One("SELECT ROLENAME, MEMO, DEPARTMENTID FROM uam_role WHERE ROLEID = '" + id + "'"));

        Row(f, "ROLEID", id).Activate();
        Get<UltraTextEditor>(f, "ultraTextEditor2").Text = "M" + id;
        Tool(f, "edit");
        Assert.Equal("M" + id, One("SELECT ROLENAME FROM uam_role WHERE ROLEID = '" + id + "'"));

        Row(f, "ROLEID", id).Activate();
        Tool(f, "del");
        Assert.Null(One("SELECT ROLENAME FROM uam_role WHERE ROLEID = '" + id + "'"));

        // FrmFunction from the "purset" tool: list, add, edit, delete
        string fid = NewKey("F");
        List<string> seen = new List<string>();
        string sql = "SELECT FUNCTIONNAME, CLASSNAME, ASSEMBLYNAME, MEMO FROM uam_function WHERE FUNCTIONID = '" + fid + "'";
        _boxes.Dialog = d =>
        {
            seen.Add(Row(d, "FUNCTIONID", "FrmRole") == null ? "no list" : "list");
            var ed = Get<UltraTextEditor[]>(d, "editors");
            ed[0].Text = fid; ed[1].Text = "N"; ed[2].Text = "C"; ed[3].Text = "A.dll"; ed[4].Text = "M";
            Tool(d, "add");
            seen.Add(One(sql));
            ed[1].Text = "N2";
            Tool(d, "edit");
            seen.Add(One(sql));
            Tool(d, "del");
            seen.Add(One(sql) ?? "gone");
        };
        Tool(f, "purset");
        Assert.Equal(new[] { "list", "N|C|A.dll|M", "N2|C|A.dll|M", "gone" }, seen);
    }

    [Fact]
    public void AuthorizationListsAddsEditsLocksUnlocksExportsAndDeletesALogin()
    {
        string dept = Dept(), user = NewKey("U"), login = NewKey("L");
        foreach (string id in new[] { user, user + "B" })
            Exec("INSERT INTO uam_user (USERID, DEPARTMENTID, NAME) VALUES ('" + id + "', '" + dept + "', 'N" + user + "')");
        FrmAuthorization f = Open<FrmAuthorization>();
        Assert.NotNull(Row(f, "LOGINID", "admin"));

        // add: the user through FrmSelUserID
        Get<UltraTextEditor>(f, "ultraTextEditor2").Text = login;
        Get<UltraComboEditor>(f, "ultraComboEditor2").Value = "001";
        Get<UltraTextEditor>(f, "ultraTextEditor4").Text = "pw";
        _boxes.Dialog = Pick(dept, user);
        Do(f, "ultraComboEditor3_EditorButtonClick_1", null, null);
        Tool(f, "add");
        string sql = "SELECT ROLEID, USERID, PASSWD, LOCKSTATUS FROM uam_authorization WHERE LOGINID = '" + login + "'";
        Assert.Equal("001|" + user + "|" + Passwd.Hash(login, "pw") + "|0", One(sql));

        Tool(f, "query");
        Row(f, "LOGINID", login).Activate();
        Get<UltraTextEditor>(f, "ultraTextEditor4").Text = "pw2";
        Tool(f, "edit");
        Assert.Equal("001|" + user + "|" + Passwd.Hash(login, "pw2") + "|0", One(sql));

        _boxes.Texts.Clear();
        Tool(f, "LOCK");
        Assert.Equal("001|" + user + "|XXXXXX|1", One(sql));
        Tool(f, "UNLOCK");
        Assert.Equal("001|" + user + "|" + Passwd.Hash(login, "1") + "|0", One(sql));
        Assert.Equal(new[] { "注销成功!", "启用成功!" }, _boxes.Texts);

        // of two namesakes the one chosen is saved
        Get<UltraComboEditor>(f, "ultraComboEditor3").Value = user + "B";
        Tool(f, "edit");
        Assert.Equal(user + "B", One("SELECT USERID FROM uam_authorization WHERE LOGINID = '" + login + "'"));

        // with the server unreachable a query says so
        _boxes.Texts.Clear();
        Down(() => Tool(f, "query"));
        Assert.StartsWith("查询失败!", Assert.Single(_boxes.Texts));

        string file = string.Format("c:\\{0}.xls", f.Text);
        File.Delete(file);
        Tool(f, "leadin");
        Assert.Contains(login, File.ReadAllText(file));
        File.Delete(file);

        Row(f, "LOGINID", login).Activate();
        Tool(f, "del");
        Assert.Null(One(sql));

        // the operator of dept may not delete or take over another department's login (found by
        // its ID) by choosing an own user, nor keep a user chosen from another department after an own one
        string other = Dept(), user3 = NewKey("U"), login3 = NewKey("L");
        Exec("INSERT INTO uam_user (USERID, DEPARTMENTID, NAME) VALUES ('" + user3 + "', '" + other + "', 'N" + user3 + "')");
        AddLogin(login3, "001", user3, "x");
        UserInfo u = ClientCommon._UserInfo;
        u.UserName = "N" + user;
        ClientCommon._UserInfo = u;
        FrmAuthorization g = Open<FrmAuthorization>();
        Get<UltraCheckEditor>(g, "ultraCheckEditor1").Checked = false;
        Get<UltraTextEditor>(g, "ultLoginID").Text = login3;
        Tool(g, "query");
        Row(g, "LOGINID", login3).Activate();
        Get<UltraComboEditor>(g, "ultraComboEditor3").Value = user;
        _boxes.Texts.Clear();
        Tool(g, "del");
        Tool(g, "edit");
        Assert.Equal(new[] { "你没有删除该帐户的权限，请重新选择!", "你没有配置这一部门用户的权限，请重新选择!" }, _boxes.Texts);
        Assert.Equal(user3, One("SELECT USERID FROM uam_authorization WHERE LOGINID = '" + login3 + "'"));
        _boxes.Dialog = Pick(other, user3);
        Do(g, "ultraComboEditor3_EditorButtonClick_1", null, null);
        Assert.Contains("你没有配置该用户的权限，请重新选择!", _boxes.Texts);
        Exec("DELETE FROM uam_authorization WHERE LOGINID = '" + login3 + "'");
    }

    [Fact]
    public void DepartmentTreeAddsEditsDeletesAndKeepsADepartmentWithChildren()
    {
        string d0 = Dept(), d1 = NewKey("D"), d2 = NewKey("E"), d3 = Dept("");
        // with the server unreachable the form opens empty and says so
        Down(() => Open<FrmDepartment>());
        Assert.StartsWith("查询失败!", Assert.Single(_boxes.Texts));
        FrmDepartment f = Open<FrmDepartment>();
        UltraTree tree = Get<UcDepartment>(f, "ucDepartment1").ultraTree1;
        Assert.NotNull(Node(tree.Nodes, d0));

        // d1 under ROOT from the list; d2 under d1 chosen through FrmSetDepart
        Get<UltraTextEditor>(f, "text1").Text = d1;
        Get<UltraTextEditor>(f, "text2").Text = "N" + d1;
        Get<UltraComboEditor>(f, "edit1").Value = "ROOT";
        Tool(f, "add");
        Get<UltraTextEditor>(f, "text1").Text = d2;
        Get<UltraTextEditor>(f, "text2").Text = "N" + d2;
        _boxes.Dialog = Pick(d1);
        Do(f, "edit1_EditorButtonClick", null, null);
        Tool(f, "add");
        Assert.Equal(d1, One("SELECT DEPARTMENTPID FROM uam_department WHERE DEPARTMENTID = '" + d2 + "'"));
        Assert.Equal("N" + d2, Node(tree.Nodes, d1).Nodes[0].Text);
        // FrmSetDepart's parent chain of d2 (under top-level d1) reads as UcDepartment's: "d2;"
        _boxes.Dialog = Pick(d2);
        Do(f, "edit1_EditorButtonClick", null, null);
        Assert.Equal(d2 + ";", Get<UltraComboEditor>(f, "edit1").Tag);

        Tool(f, "al");
        Row(f, "DEPARTMENTID", d2).Activate();
        Get<UltraTextEditor>(f, "text2").Text = "M" + d2;
        Tool(f, "edit");
        Assert.Equal("M" + d2, One("SELECT DEPARTMENTNAME FROM uam_department WHERE DEPARTMENTID = '" + d2 + "'"));
        // one with no parent keeps none
        Tool(f, "al");
        Row(f, "DEPARTMENTID", d3).Activate();
        Get<UltraTextEditor>(f, "text2").Text = "M" + d3;
        Tool(f, "edit");
        Assert.Equal("M" + d3 + "|", One("SELECT DEPARTMENTNAME, DEPARTMENTPID FROM uam_department WHERE DEPARTMENTID = '" + d3 + "'"));

        // a department with a child stays
        _boxes.Texts.Clear();
        Tool(f, "al");
        Row(f, "DEPARTMENTID", d1).Activate();
        Tool(f, "del");
        Assert.Contains(_boxes.Texts, b => b.Contains("所选部门其下还有子部门"));
        Assert.NotNull(One("SELECT 1 FROM uam_department WHERE DEPARTMENTID = '" + d1 + "'"));

        foreach (string d in new[] { d2, d1 })
        {
            Tool(f, "al");
            Row(f, "DEPARTMENTID", d).Activate();
            Tool(f, "del");
            Assert.Null(One("SELECT 1 FROM uam_department WHERE DEPARTMENTID = '" + d + "'"));
        }
        Assert.Null(Node(tree.Nodes, d1));
    }

    [Fact]
    public void RightsCheckRefusesANonAdministratorAndADepartmentOutsideTheUsers()
    {
        string parent = Dept(), child = Dept(parent);
        FrmDepartment f = Open<FrmDepartment>();
        UserInfo u = ClientCommon._UserInfo;
        u.UserID = u.LoginID = "u1";
        u.UserRoleID = "R1";
        u.UserRoleName = "操作员";
        u.UserDepID = child;
        ClientCommon._UserInfo = u;

        Get<UltraTextEditor>(f, "text1").Text = NewKey("X");
        Get<UltraTextEditor>(f, "text2").Text = "x";
        Get<UltraComboEditor>(f, "edit1").Value = child;
        Tool(f, "add");
        Assert.Equal(new[] { "执行该命令需要管理员权限，请与管理员联系" }, _boxes.Texts);

        // a department administrator of the child may not add under the parent
        u.UserRoleID = "DeptAdmin";
        ClientCommon._UserInfo = u;
        _boxes.Texts.Clear();
        Get<UltraComboEditor>(f, "edit1").Value = parent;
        Tool(f, "add");
        Assert.Equal(new[] { "权限不够，不能执行该命令，请与系统管理员联系" }, _boxes.Texts);
        Assert.Equal(0, Count("SELECT COUNT(*) FROM uam_department WHERE DEPARTMENTPID IN ('" + parent + "', '" + child + "') AND DEPARTMENTNAME = 'x'"));
    }

    [Fact]
    public void QuestionFeedbackQueriesAddsEditsDeletesAndRepliesThroughFrmReply()
    {
        frmQuestionFeedback f = Open<frmQuestionFeedback>();
        UltraGrid grid = Get<UltraGrid>(f, "ultraGrid1");
        string q = NewKey("Q");
        Get<TextBox>(f, "txtQuestion").Text = q;
        Get<TextBox>(f, "txtPrincipal").Text = "P";
        Tool(f, "tlbtnAdd");
        string id = One("SELECT ID_ FROM elnotor.pt_question WHERE QUESTION = '" + q + "'");
        Assert.Equal(ClientCommon._UserInfo.UserName + "|P|0", One("SELECT CREATOR, PRINCIPAL, FLAG FROM elnotor.pt_question WHERE ID_ = '" + id + "'"));

        Row(f, "ID_", id).Activate();
        Get<TextBox>(f, "txtQuestion").Text = q + "e";
        Tool(f, "tlbtnEdit");
        Assert.Equal(q + "e", One("SELECT QUESTION FROM elnotor.pt_question WHERE ID_ = '" + id + "'"));

        // with the server unreachable add, edit and delete say so and change nothing
        _boxes.Texts.Clear();
        Get<TextBox>(f, "txtQuestion").Text = q + "x";
        Down(() => { foreach (string t in new[] { "tlbtnAdd", "tlbtnEdit", "tlbtnDelete" }) Tool(f, t); });
        Assert.Equal(new[] { "新增失败", "修改失败", "您确定要", "删除失败" }, _boxes.Texts.Select(t => t.Substring(0, 4)));
        Assert.Equal(q + "e", One("SELECT QUESTION FROM elnotor.pt_question WHERE ID_ = '" + id + "'"));
        Assert.Equal(0, Count("SELECT COUNT(*) FROM elnotor.pt_question WHERE QUESTION = '" + q + "x'"));

        // frmReply: shows the question, adds two replies (the second closing it), deletes the second
        List<string> seen = new List<string>();
        _boxes.Dialog = d =>
        {
            seen.Add(Get<TextBox>(d, "txtQuestion").Text);
            foreach (bool complete in new[] { false, true })
            {
                Get<TextBox>(d, "txtReply").Text = "r" + complete;
                Get<CheckBox>(d, "chbxComplete").Checked = complete;
                Do(d, "btn_Click", Get<Button>(d, "btnReply"), EventArgs.Empty);
            }
            seen.Add(One("SELECT FLAG FROM elnotor.pt_question WHERE ID_ = '" + id + "'"));
            Row(d, "XH", "2").Activate();
            Do(d, "btn_Click", Get<Button>(d, "btnDelete"), EventArgs.Empty);
            seen.Add(string.Join(",", Get<UltraGrid>(d, "ultraGrid1").Rows.Cast<UltraGridRow>().Select(r => r.Cells["REPLYINFO"].Text)));
        };
        Row(f, "ID_", id).Activate();
        Do(f, "ultraGrid1_DoubleClickCell", grid, null);
        Assert.Equal(new[] { q + "e", "1", "rFalse" }, seen);
        Assert.Equal(ClientCommon._UserInfo.UserName + "|0", One("SELECT LASTANSWERER, FLAG FROM elnotor.pt_question WHERE ID_ = '" + id + "'"));
        // an answered question is no longer edited or deleted
        Assert.False(Get<UltraToolbarsManager>(f, "ultraToolbarsManager1").Tools["tlbtnDelete"].SharedProps.Enabled);

        // query filters: not completed (default) holds it; not replied and a creator it has not do not
        Get<RadioButton>(f, "rdbtnNoReply").Checked = true;
        Tool(f, "tlbtnQuery");
        Assert.Null(Row(f, "ID_", id));
        Get<RadioButton>(f, "rdbtnAll").Checked = true;
        Get<CheckBox>(f, "chbxCreator_Q").Checked = true;
        Get<TextBox>(f, "txtCreator_Q").Text = ClientCommon._UserInfo.UserName;
        Tool(f, "tlbtnQuery");
        Assert.NotNull(Row(f, "ID_", id));
        Get<TextBox>(f, "txtCreator_Q").Text = "nobody";
        Tool(f, "tlbtnQuery");
        Assert.Null(Row(f, "ID_", id));

        // delete a new question
        Get<CheckBox>(f, "chbxCreator_Q").Checked = false;
        Tool(f, "tlbtnQuery");
        Get<TextBox>(f, "txtQuestion").Text = q + "d";
        Tool(f, "tlbtnAdd");
        string id2 = One("SELECT ID_ FROM elnotor.pt_question WHERE QUESTION = '" + q + "d'");
        Row(f, "ID_", id2).Activate();
        Tool(f, "tlbtnDelete");
        Assert.Null(One("SELECT 1 FROM elnotor.pt_question WHERE ID_ = '" + id2 + "'"));
        Exec("DELETE FROM elnotor.pt_question_reply WHERE ID_ = '" + id + "'");
        Exec("DELETE FROM elnotor.pt_question WHERE ID_ = '" + id + "'");
    }
}
