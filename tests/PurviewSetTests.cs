using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.Mes.PurviewManager;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Xunit;
using static ServerFixture;
using static FormHelp;

// FrmPurviewSet through its own handlers under Xvfb, against the started server manager
[Collection("Server")]
public class PurviewSetTests : IDisposable
{
    private readonly ServerFixture F;
    private readonly FrmPurviewSet frm = new FrmPurviewSet();
    private readonly Boxes boxes = new Boxes();   // a message box the form shows is recorded by its text and answered with boxes.Reply
    private int layouts;
    private readonly string k = NewKey("PS");   // key prefix of this test's menus and roles

    public PurviewSetTests(ServerFixture f)
    {
        F = f;
        frm.Show();
    }

    public void Dispose()
    {
        boxes.Dispose();
        frm.Dispose();
        for (int i = 0; i < layouts; i++) File.Delete(Path.Combine(Path.GetTempPath(), k + i + ".xml"));
        Exec("DELETE FROM CXUSER.PT_USERMENUINFO WHERE ROLEID LIKE '" + k + "%'");
        Exec("DELETE FROM CXUSER.UAM_ROLE WHERE ROLEID LIKE '" + k + "%'");
        Exec("DELETE FROM CXUSER.PT_MENUINFO WHERE KEY_ LIKE '" + k + "%'");
    }

    private T Get<T>(string field) { return FormHelp.Get<T>(frm, field); }
    private UltraGrid Menus { get { return Get<UltraGrid>("ultraGrid1"); } }
    private UltraGrid Roles { get { return Get<UltraGrid>("ultraGrid2"); } }
    private UltraTree Tree { get { return Get<UltraTree>("ultraTree1"); } }
    private TextBox Box(int i) { return Get<TextBox>("textBox" + i); }
    private string Last { get { lock (boxes.Texts) return boxes.Texts.LastOrDefault(); } }

    /// <summary>Clicks a tool of the menu toolbar (1) or of the role toolbar (2).</summary>
    private void Tool(int bar, string key)
    {
        Do(frm, "ultraToolbarsManager" + bar + "_ToolClick", null, new ToolClickEventArgs(new ButtonTool(key)));
    }

    /// <summary>The file dialog's OK handler (1: import menus, 2: import a role's menus) for a file.</summary>
    private void FileOk(int dialog, string file)
    {
        Get<OpenFileDialog>("openFileDialog" + dialog).FileName = file;
        Do(frm, "openFileDialog" + dialog + "_FileOk", null, new CancelEventArgs());
    }

    private string Layout(string xml)
    {
        string file = Path.Combine(Path.GetTempPath(), k + layouts++ + ".xml");
        File.WriteAllText(file, "<toolbarsLayout>" + xml + "</toolbarsLayout>");
        return file;
    }

    private static UltraGridRow Row(UltraGrid grid, string column, string value)
    {
        return grid.Rows.Cast<UltraGridRow>().Single(r => r.Cells[column].Text == value);
    }

    /// <summary>A menu added through the server as the form adds it; returns its ID_.</summary>
    private string Menu(string key)
    {
        return (string)F.Call("ServerCommon", UIM, "InsertPt_menuinfo", key, "测试", key + "菜单", "", "");
    }

    /// <summary>A role with the menus (ID_, SETINFO pairs) it is given.</summary>
    private string Role(string id, params string[] menus)
    {
        Exec("INSERT INTO CXUSER.UAM_ROLE (ROLEID, ROLENAME, DEPARTMENTID) VALUES ('" + id + "', '" + id + "', 'ROOT')");
        F.Call("ServerCommon", UIM, "SavePt_usermenuinfo", id,
            new ArrayList(menus.Where((m, i) => i % 2 == 0).ToArray()), new ArrayList(menus.Where((m, i) => i % 2 == 1).ToArray()));
        return id;
    }

    private void QueryMine()
    {
        Get<UltraCheckEditor>("ultraCheckEditor2").Checked = true;
        Box(2).Text = k;
        Tool(1, "query");
    }

    /// <summary>Refreshes the roles and activates one (which loads its tree).</summary>
    private void ActivateRole(string id)
    {
        Tool(2, "refresh");
        Row(Roles, "ROLEID", id).Activate();
    }

    /// <summary>The tree by node tags, children in brackets: "1,2(3)".</summary>
    private static string Shape(TreeNodesCollection nodes)
    {
        return string.Join(",", nodes.Cast<UltraTreeNode>().Select(n => n.Tag + (n.Nodes.Count > 0 ? "(" + Shape(n.Nodes) + ")" : "")));
    }

    private string RoleMenus(string role)
    {
        return string.Join(",", Db("SELECT MENUID, SETINFO FROM CXUSER.PT_USERMENUINFO WHERE ROLEID = '" + role + "' ORDER BY SETINFO")
            .Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));
    }

    [Fact]
    public void QueryFiltersByTheCheckedFieldsAndSelectTogglesThem()
    {
        Menu(k + "1");
        Menu(k + "2");
        QueryMine();
        Assert.Equal(new[] { k + "1", k + "2" }, Menus.Rows.Cast<UltraGridRow>().Select(r => r.Cells["KEY_"].Text));
        Box(2).Text = k + "2";
        Tool(1, "query");
        Assert.Equal(k + "2菜单", Menus.Rows.Cast<UltraGridRow>().Single().Cells["CAPTION"].Text);
        Get<UltraCheckEditor>("ultraCheckEditor2").Checked = false;
        Tool(1, "query");
        Assert.Equal(Count("SELECT COUNT(1) FROM CXUSER.PT_MENUINFO"), Menus.Rows.Count);

        Tool(1, "select");
        Assert.True(Enumerable.Range(1, 4).All(i => Get<UltraCheckEditor>("ultraCheckEditor" + i).Checked && Box(i).Enabled));
        Tool(1, "select");
        Assert.True(Enumerable.Range(1, 4).All(i => !Get<UltraCheckEditor>("ultraCheckEditor" + i).Checked && !Box(i).Enabled));
        Assert.Empty(boxes.Texts);
    }

    [Fact]
    public void AddInsertsTheMenuAndNeedsANewKeyACaptionAndAGroup()
    {
        Action fill = () => { Box(1).Text = "新菜单"; Box(2).Text = k; Box(3).Text = "测试组"; Box(4).Text = "备注"; };
        fill();
        Tool(1, "add");
        DataRow db = Db("SELECT * FROM CXUSER.PT_MENUINFO WHERE KEY_ = '" + k + "'").Rows.Cast<DataRow>().Single();
        Assert.Equal(new object[] { "测试组", "新菜单", "备注" }, new[] { db["CATEGORY"], db["CAPTION"], db["REMARK"] });
        Assert.Equal(db["ID_"].ToString(), Menus.ActiveRow.Cells["ID_"].Text);
        Assert.Equal(k, Menus.ActiveRow.Cells["KEY_"].Text);
        Assert.Empty(boxes.Texts);

        fill();
        Tool(1, "add");
        Assert.Equal("键值重复！请重新输入！", Last);
        Box(3).Text = "";
        Tool(1, "add");
        Assert.Equal("请输入组名！", Last);
        Assert.Equal(1, Count("SELECT COUNT(1) FROM CXUSER.PT_MENUINFO WHERE KEY_ = '" + k + "'"));
    }

    [Fact]
    public void EditUpdatesTheActiveMenuWhenConfirmed()
    {
        Menu(k);
        QueryMine();
        Menus.Rows[0].Activate();
        Assert.Equal(new[] { k + "菜单", k, "测试" }, new[] { Box(1).Text, Box(2).Text, Box(3).Text });
        Box(1).Text = "改名";
        boxes.Reply = DialogResult.No;
        Tool(1, "edit");
        Assert.Equal(k + "菜单", Db("SELECT CAPTION FROM CXUSER.PT_MENUINFO WHERE KEY_ = '" + k + "'").Rows[0][0]);
        boxes.Reply = DialogResult.Yes;
        Tool(1, "edit");
        Assert.Equal("改名", Db("SELECT CAPTION FROM CXUSER.PT_MENUINFO WHERE KEY_ = '" + k + "'").Rows[0][0]);
        Assert.Equal("改名", Menus.Rows[0].Cells["CAPTION"].Text);
        Assert.Equal("修改成功！", Last);
    }

    [Fact]
    public void DeleteRemovesTheMenuUnlessARoleHasIt()
    {
        Menu(k + "1");
        Role(k + "R", Menu(k + "2"), "000");
        QueryMine();
        Row(Menus, "KEY_", k + "1").Activate();
        Tool(1, "del");
        Assert.Equal("删除成功！", Last);
        Assert.Equal(0, Count("SELECT COUNT(1) FROM CXUSER.PT_MENUINFO WHERE KEY_ = '" + k + "1'"));
        Assert.Equal(k + "2", Menus.Rows.Cast<UltraGridRow>().Single().Cells["KEY_"].Text);

        Row(Menus, "KEY_", k + "2").Activate();
        Tool(1, "del");
        Assert.Equal("该菜单已被配置到角色菜单中去，请先在角色菜单中删除！", Last);
        Assert.Equal(1, Count("SELECT COUNT(1) FROM CXUSER.PT_MENUINFO WHERE KEY_ = '" + k + "2'"));
    }

    [Fact]
    public void ImportMenusAddsTheLayoutsToolsAndSkipsKnownKeys()
    {
        FileOk(1, Layout("<tools><tool key='" + k + "1' category='导入' caption='导入一'/><tool key='FrmRole' category='系统管理' caption='角色管理'/></tools>"));
        Assert.StartsWith("导入菜单 1 个，跳过 1 个", Last);
        Assert.Equal(new object[] { "导入", "导入一" }, Db("SELECT CATEGORY, CAPTION FROM CXUSER.PT_MENUINFO WHERE KEY_ = '" + k + "1'").Rows[0].ItemArray);
        Assert.Equal(1, Count("SELECT COUNT(1) FROM CXUSER.PT_MENUINFO WHERE KEY_ = 'FrmRole'"));

        FileOk(1, Layout("<tools>"));
        Assert.Equal("权限文件内容错误！", Last);
        FileOk(1, k + "none.xml");
        Assert.Equal("选择的文件不存在！", Last);
    }

    [Fact]
    public void RefreshListsTheRolesAndActivatingOneShowsItsMenuTree()
    {
        string m1 = Menu(k + "1"), m2 = Menu(k + "2"), m3 = Menu(k + "3");
        Role(k + "A", m1, "000", m2, "001", m3, "001000");
        ActivateRole(k + "A");
        Assert.Equal(Count("SELECT COUNT(1) FROM CXUSER.UAM_ROLE"), Roles.Rows.Count);
        Assert.Equal("系统管理员", Row(Roles, "ROLEID", "001").Cells["ROLENAME"].Text);
        Assert.Equal(m1 + "," + m2 + "(" + m3 + ")", Shape(Tree.Nodes));
        Assert.Equal(k + "3菜单", Tree.Nodes[1].Nodes[0].Text);
        Assert.Empty(boxes.Texts);
    }

    [Fact]
    public void SelectAddsTheActiveMenuUnderTheSelectedNodeOnceAndNeedsARole()
    {
        string m1 = Menu(k + "1"), m2 = Menu(k + "2");
        Role(k + "A");
        QueryMine();
        Row(Menus, "KEY_", k + "1").Activate();
        Tool(2, "refresh");
        Tool(2, "select");
        Assert.Equal("请选择角色信息！", Last);

        ActivateRole(k + "A");
        Tool(2, "select");
        Tree.Nodes[0].Selected = true;
        Row(Menus, "KEY_", k + "2").Activate();
        Tool(2, "select");
        Assert.Equal(m1 + "(" + m2 + ")", Shape(Tree.Nodes));
        Assert.Equal(k + "2菜单", Tree.Nodes[0].Nodes[0].Text);
        Tool(2, "select");
        Assert.Equal("键值重复！", Last);
        Assert.Equal(m1 + "(" + m2 + ")", Shape(Tree.Nodes));

        // a menu the role's saved tree already has
        boxes.Texts.Clear();
        ActivateRole(Role(k + "B", m1, "000"));
        Row(Menus, "KEY_", k + "1").Activate();
        Tool(2, "select");
        Assert.Equal("键值重复！", Last);
        Assert.Equal(m1, Shape(Tree.Nodes));
    }

    [Fact]
    public void RemoveAndClearDropNodesWhenConfirmed()
    {
        string m1 = Menu(k + "1"), m2 = Menu(k + "2"), m3 = Menu(k + "3");
        Role(k + "A", m1, "000", m2, "001", m3, "002");
        ActivateRole(k + "A");
        Tree.Nodes[1].Selected = true;
        boxes.Reply = DialogResult.No;
        Tool(2, "remove");
        Tool(2, "clear");
        Assert.Equal(m1 + "," + m2 + "," + m3, Shape(Tree.Nodes));
        boxes.Reply = DialogResult.Yes;
        Tool(2, "remove");
        Assert.Equal(m1 + "," + m3, Shape(Tree.Nodes));
        Tool(2, "remove");
        Assert.Equal("请选择所要移除的菜单！", Last);
        Tool(2, "clear");
        Assert.Equal(0, Tree.Nodes.Count);
        Assert.Equal(m1 + ":000," + m2 + ":001," + m3 + ":002", RoleMenus(k + "A"));
    }

    [Fact]
    public void CopyAndPasteReplaceTheTargetRolesMenusButNotOntoItself()
    {
        string m1 = Menu(k + "1"), m2 = Menu(k + "2"), m3 = Menu(k + "3");
        Role(k + "A", m1, "000", m2, "000000");
        Role(k + "B", m3, "000");
        ActivateRole(k + "A");
        Tool(2, "copy");
        Tool(2, "plast");
        Assert.Equal("复制到自己？", Last);

        Tool(2, "copy");
        Row(Roles, "ROLEID", k + "B").Activate();
        Tool(2, "plast");
        Assert.Equal(m1 + ":000," + m2 + ":000000", RoleMenus(k + "B"));
        Assert.Equal(m1 + "(" + m2 + ")", Shape(Tree.Nodes));
        Assert.Equal(m1 + ":000," + m2 + ":000000", RoleMenus(k + "A"));
    }

    [Fact]
    public void MovesReorderAndReparentTheActiveNode()
    {
        string m1 = Menu(k + "1"), m2 = Menu(k + "2"), m3 = Menu(k + "3");
        Role(k + "A", m1, "000", m2, "001", m3, "002");
        ActivateRole(k + "A");
        Tree.Nodes[2].Selected = true;
        Tool(2, "up");
        Assert.Equal(m1 + "," + m3 + "," + m2, Shape(Tree.Nodes));
        Tool(2, "down");
        Tool(2, "down");
        Assert.Equal(m1 + "," + m2 + "," + m3, Shape(Tree.Nodes));
        Tool(2, "right");
        Assert.Equal(m1 + "," + m2 + "(" + m3 + ")", Shape(Tree.Nodes));
        Tool(2, "up");
        Tool(2, "right");
        Assert.Equal(m1 + "," + m2 + "(" + m3 + ")", Shape(Tree.Nodes));
        Tool(2, "left");
        Tool(2, "left");
        Assert.Equal(m1 + "," + m2 + "," + m3, Shape(Tree.Nodes));
        Tree.Nodes[0].Selected = true;
        Tool(2, "up");
        Tool(2, "left");
        Assert.Equal(m1 + "," + m2 + "," + m3, Shape(Tree.Nodes));
    }

    [Fact]
    public void ImportRoleMenusBuildsTheTreeFromTheLayoutsToolbarOnce()
    {
        string m1 = Menu(k + "1"), m2 = Menu(k + "2"), m3 = Menu(k + "3");
        FileOk(2, Layout("<toolbar key='t'><tool key='" + k + "1' caption='一'/><tool key='" + k + "2' caption='二' type='popup'>" +
            "<tool key='" + k + "3' caption='三'/><tool key='" + k + "1'/></tool><tool key='" + k + "9' caption='九'/></toolbar>"));
        Assert.Equal(m1 + "," + m2 + "(" + m3 + "),", Shape(Tree.Nodes));
        Assert.Equal(new[] { "一", "二", "九" }, Tree.Nodes.Cast<UltraTreeNode>().Select(n => n.Text));
        Assert.Equal(new[] { k + "9" }, boxes.Texts);
    }

    [Fact]
    public void SaveWritesTheTreeAsTheRolesMenusWithTheirPositions()
    {
        string m1 = Menu(k + "1"), m2 = Menu(k + "2"), m3 = Menu(k + "3");
        Role(k + "A", m3, "000");
        Tool(2, "refresh");
        Tool(2, "save");
        Assert.Equal("请选择要保存的角色信息！", Last);

        ActivateRole(k + "A");
        Tree.Nodes.Add(new UltraTreeNode("a", "a") { Tag = m1 });
        Tree.Nodes[1].Nodes.Add(new UltraTreeNode("b", "b") { Tag = m2 });
        Tree.Nodes[0].Reposition(Tree.Nodes);
        Tool(2, "save");
        Assert.Equal("保存成功！", Last);
        Assert.Equal(m1 + ":000," + m2 + ":000000," + m3 + ":001", RoleMenus(k + "A"));
    }
}
