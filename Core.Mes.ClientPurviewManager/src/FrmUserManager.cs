/*
 * Manages system users: departments and users are loaded through remote PurviewManager calls, the
 * operator's own department and its subordinate departments are worked out, and users are shown in
 * a grid queried by department or user number. Activating a row copies it into the edit area, from
 * which add, edit and delete send an ordered field list to the server and then patch the grid in
 * place. operDepart and allDept gate every department choice: ROOT passes everything, others only
 * ids found quoted in allDept. Load depends on its call order, since each step reads what the
 * previous one stored.
 */
using System;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;

using Core.Mes.IBaseInterface;

using Core.Mes.ClientFrameWork;

namespace Core.Mes.ClientPurviewManager
{
    public partial class FrmUserManager : Core.Mes.ClientFrameWork.FrmBase
    {
        public FrmUserManager()
        {
            // Builds the designer controls and wires their events, including Load, so nothing is
            // requested from the server until the form loads.
            InitializeComponent();
        }
        /// <summary>
        /// 用户信息
        /// </summary>
        public string StrUser="";
        /// <summary>
        /// 当前操作部门
        /// </summary>
        public string operDepart = "";
        /// <summary>
        /// 当前操作部门中文名
        /// </summary>
        public string operDepartname = "";
        /// <summary>
        /// 子集部门
        /// </summary>
        public string allDept = "";
        /// <summary>
        /// 查询选择部门
        /// </summary>
        public string selDept = "";
        /// <summary>
        /// 选择IP的框列表
        /// </summary>
        private ArrayList listIpedt = new ArrayList();

        /// <summary>
        /// Department rows with DEPARTMENTID, DEPARTMENTNAME and DEPARTMENTPID; reloaded after a
        /// successful add and read by the combo, the grid value list, the name-to-id lookup and the
        /// PD fill-in.
        /// </summary>
        private DataSet _departmentData;
        public TreeView _departmentTree;
        /// <summary>
        /// Holds the exception text returned by the last department query, left empty when the call
        /// reported none.
        /// </summary>
        private string _selectPartError;
        /// <summary>
        /// User rows loaded at form load with an empty condition; GetOperDepart scans it for the
        /// operator and GetUserID filters its default view.
        /// </summary>
        private DataSet _userData;
        private string _selectUserError;
     

        #region 窗体加载初始化数据
        /// <summary>
        /// Each step reads what the previous one stored: departments, then all users, then the
        /// operator's department, then its subordinates, and only then the combo and the grid that
        /// depend on them.
        /// </summary>
        private void FrmUserManager_Load(object sender, EventArgs e)
        {
            //得到操作用户
            this.StrUser = ClientCommon._UserInfo.UserName;
            //得到本机所有部门数据集
            GetDepartmentData();
            // Without departments no name can be resolved and the combo cannot be built, so the
            // form stays empty instead of querying users.
            if (_departmentData == null) return;
            //得到本机所有用户数据集
            GetUserData("", true);
            //得到当前操作用户部门信息
            GetOperDepart();
            //得到当前用户部门的子集部门
            GetChildDept();
            //初始化部门下拉框
            InitComboBox();
            //初始化表格
            InitGrid();
            //老大用户显示部门选择按钮
            if (this.operDepart == "ROOT")
            {
                // Only a ROOT operator gets the button that opens department maintenance.
                this.ultraButton1.Visible = true;
            }
            //初始化IP栏位
            createIpedt(1);
            //设置支持表格查询过滤
            this.ultraGrid1.DisplayLayout.Bands[0].Override.AllowRowFiltering = DefaultableBoolean.True;
        }
        #endregion

        #region 得到本机所有部门数据集
        private void GetDepartmentData()
        {
            try
            {
                CallingMessage msg = new CallingMessage();

                msg.ServerName = "PurviewManager";
                msg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                msg.MethodName = "SelectUAM_DEPARTMENT";
                // The argument is an ORDER BY clause, so the full department list comes back
                // sorted by id.
                msg.args = new object[1] { " order by DEPARTMENTID " };
                string strException = "";
                // The as cast leaves _departmentData null when the call fails or returns another
                // type, which both the message below and the Load guard rely on.
                _departmentData = ClientCommon._RemotingHelp.ExecuteMethod(msg, ref strException) as DataSet;
                _selectPartError = strException;
                if (_departmentData == null) MessageBox.Show("查询失败! \n" + strException);
            }
            catch
            {

            }

        }
        #endregion

        #region 初始化部门下拉框
        private void InitComboBox()
        {
            if (_departmentData != null)
            {
                if (_departmentData.Tables.Count > 0)
                {
                    DataTable dtTemp = _departmentData.Tables[0].Copy();
                    this.ulcmeDepartment.Items.Clear();
                    foreach (DataRow dr in dtTemp.Rows)
                    {
                        // Non-ROOT operators never see the ROOT entry, so they cannot put a user
                        // directly under the whole company from the list.
                        if (dr["DEPARTMENTID"].ToString() == "ROOT" && this.operDepart != "ROOT")
                        {
                            continue;
                        }
                        try
                        {
                            // Each item maps DEPARTMENTID as data value to DEPARTMENTNAME as text,
                            // so Value holds the id used by the permission checks and the saved
                            // field list; a row that fails to add is skipped and the rest
                            // continue.
                            this.ulcmeDepartment.Items.Add(dr["DEPARTMENTID"], dr["DEPARTMENTNAME"].ToString());
                        }
                        catch { }
                    }

                }
            }
        }
        #endregion

        #region 得到本机所有用户数据集
        /// <summary>
        /// With reload false only the cached table's RowFilter changes and strWhere must be a
        /// DataView filter expression; with reload true strWhere is handed to SelectUAM_USER as the
        /// condition and the cache is replaced.
        /// </summary>
        private void GetUserData(string strWhere, bool reload)
        {
            try
            {
                if (reload == false)
                {
                    _userData.Tables[0].DefaultView.RowFilter = strWhere;
                }
                else
                {
                    CallingMessage msg = new CallingMessage();

                    msg.ServerName = "PurviewManager";
                    msg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                    msg.MethodName = "SelectUAM_USER";
                    msg.args = new object[1] { strWhere };
                    string strException = "";
                    // A failed call leaves _userData null, which GetOperDepart and GetUserID check
                    // before reading it.
                    _userData = ClientCommon._RemotingHelp.ExecuteMethod(msg, ref strException) as DataSet;
                    _selectUserError = strException;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 得到当前操作用户部门信息
        /// <summary>
        /// Finds the operator by comparing each user's NAME with StrUser and then looks up that
        /// department's name; when several rows match the last one wins, and when none match
        /// operDepart stays empty.
        /// </summary>
        private void GetOperDepart()
        {
            try
            {
                if (_userData != null)
                {
                    if (_userData.Tables.Count > 0)
                    {
                        DataTable dtTemp = _userData.Tables[0].Copy();
                        foreach (DataRow dr in dtTemp.Rows)
                        {
                            if (dr["NAME"].ToString() == this.StrUser)   
                            {
                                this.operDepart = dr["DEPARTMENTID"].ToString();
                                // Reads _departmentData without its own null check, relying on
                                // Load having returned early when departments failed to load.
                                DataTable dtTemp1 = _departmentData.Tables[0].Copy();
                                foreach(DataRow dr1 in dtTemp1.Rows)
                                {
                                    if (dr1["DEPARTMENTID"].ToString() == this.operDepart)
                                    {
                                        this.operDepartname = dr1["DEPARTMENTNAME"].ToString();
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch { }
        }
        #endregion

        #region 初始化表格
        /// <summary>
        /// Builds the department value list, sets the operator's departments as the default query
        /// scope and runs the first query.
        /// </summary>
        private void InitGrid()
        {
            //得到部门数据
            GetPartData();
            //设定表格数据样式
            this.ultraGrid1.DisplayLayout.Bands[0].Columns["DEPARTMENTID"].ValueList = this.ultraGrid1.DisplayLayout.ValueLists["part"];
            // Both the department column and the parent-department column show names through the
            // same id-to-name list, while the cells keep the ids.
            this.ultraGrid1.DisplayLayout.Bands[0].Columns["PD"].ValueList = this.ultraGrid1.DisplayLayout.ValueLists["part"];
            this.ultraCheckEditor1.CheckedValue = true;
            this.ultraTextEditor8.Enabled = true;
            this.ultraTextEditor8.Text = this.operDepartname;
            // Tag carries the id list that Query places unchanged inside IN ( ), while Text only
            // shows the name that GetSelDept resolves back to an id.
            this.ultraTextEditor8.Tag = this.allDept;
            Query();
            //绑定表格行选择产生的响应事件，获取用户名
            this.ultraGrid1.AfterRowActivate += new EventHandler(ultraGrid1_AfterRowActivate);
        }

        /// <summary>
        /// Copies the activated row into the edit fields so Edit can compare and resend them; an
        /// exception on any cell stops filling the fields after it and is only written to the
        /// console.
        /// </summary>
        private void ultraGrid1_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                if (this.ultraGrid1.ActiveRow == null) return;
                UltraGridRow dataRow = this.ultraGrid1.ActiveRow;

                this.ultxtUserNo.Text = dataRow.Cells["USERID"].Value.ToString();
                // Assigning the id as Value lets the combo show the matching department name from
                // its items.
                this.ulcmeDepartment.Value = dataRow.Cells["DEPARTMENTID"].Value;
                this.ultxtUserName.Text = dataRow.Cells["NAME"].Value.ToString();
                this.ulcmeSex.Text = dataRow.Cells["SEX"].Value.ToString();
                this.ultxtAge.Text = dataRow.Cells["AGE"].Value.ToString();
                // Resizes the IP boxes to the number of rules in the stored string and fills them
                // in order.
                this.analysisIpstr(dataRow.Cells["COMPUTERIP"].Value.ToString());
                this.ultxtPhono.Text = dataRow.Cells["HOMEPHONE"].Value.ToString();
                this.ultxtGW.Text = dataRow.Cells["WORKPOS"].Value.ToString();
                this.ultxtZW.Text = dataRow.Cells["WORKJOB"].Value.ToString();
                this.ultxtMemo.Text = dataRow.Cells["MEMO"].Value.ToString();
                this.ultxtEmail.Text = dataRow.Cells["EMAIL"].Value.ToString();
            }
            catch (Exception err)
            {
                Console.WriteLine(err.Message);
            }
        }

        /// <summary>
        /// Creates the "part" list on first use and clears it on later calls, so rebuilding never
        /// duplicates items.
        /// </summary>
        private void GetPartData()
        {
            if (this.ultraGrid1.DisplayLayout.ValueLists.Exists("part"))
                this.ultraGrid1.DisplayLayout.ValueLists["part"].ValueListItems.Clear();
            else
                this.ultraGrid1.DisplayLayout.ValueLists.Add("part");

            DataTable dtTemp = _departmentData.Tables[0].Copy();
            foreach (DataRow dr in dtTemp.Rows)
            {
                ValueListItem item = new ValueListItem();
                item.DisplayText = dr["DEPARTMENTNAME"].ToString();
                item.DataValue = dr["DEPARTMENTID"];
                this.ultraGrid1.DisplayLayout.ValueLists["part"].ValueListItems.Add(item);

            }
        }
        #endregion

        #region 菜单条响应

        /// <summary>
        /// Dispatches on the tool key; the keys match the ButtonTool keys created in the designer.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "add":
                    this.Add();
                    // Reloads the cached user set so GetUserID also sees the user just added.
                    this.GetUserData("", true);
                    break;
                case "del":
                    this.Del();
                    break;
                case "edit":
                    this.Edit();
                    break;
                case "query":
                    this.Query();
                    break;
                case "exit":
                    this.Close();
                    break;
                case "back":
                    this.ultraCheckEditor1.CheckedValue = true;
                    if (this.ultLoginID.Text.Trim().Length > 0)
                    {
                        // The typed user number is parked in Tag, as the SET button does, so the
                        // query below covers the departments instead of one user and SET can bring
                        // the number back.
                        this.ultLoginID.Tag = this.ultLoginID.Text.Trim();
                        this.ultLoginID.Text = "";
                    }

                    this.ultraTextEditor8.Enabled = true;
                    // Restores the operator's own department and its subordinate list as the scope
                    // before querying again.
                    this.ultraTextEditor8.Text = this.operDepartname;
                    this.ultraTextEditor8.Tag = this.allDept;
                    this.Query();
                    break;
                case "leadin":
                    try
                    {

                        // The file is written to the C drive root, named after the form caption;
                        // Process.Start then opens it with the program registered for .xls.
                        String file = String.Format("c:\\{0}.xls", this.Text);
                        //将输出文件名存成一个变量
                        ultraGridExcelExporter1.Export(ultraGrid1, file);
                        ProcessStartInfo startInfo = new ProcessStartInfo(file);
                        startInfo.WorkingDirectory = Path.GetDirectoryName(file);
                        Process.Start(startInfo); //启动进程打开文件
                    }
                    catch (Exception err)
                    {
                        // Export or open errors are shown to the user instead of escaping the
                        // toolbar event.
                        MessageBox.Show(err.Message);
                    }
                    break;
            }
        }
        #endregion

        #region 增加
        /// <summary>
        /// Validates the edit area, checks rights, sends the eleven-field list to InsertUAM_USER
        /// and on success appends a matching grid row.
        /// </summary>
        private void Add()
        {
            //判断录入信息
            if (this.ultxtUserNo.Text.Trim() == "")
            {
                MessageBox.Show("请录入员工编号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (this.ultxtUserName.Text.Trim() == "")
            {
                MessageBox.Show("请录入员工姓名！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (this.ulcmeDepartment.Value == null)
            {
                MessageBox.Show("请选择员工所在部门！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // ROOT stands for the company as a whole, so a user must belong to a child department;
            // the combo is cleared to force a new choice.
            if (this.ulcmeDepartment.Value.ToString() == "ROOT")
            {
                this.ulcmeDepartment.Value = null;
                MessageBox.Show("必须选择下属部门!");
                return;
            }

            //权限检查
            if (!RightsComm.CheckRole(this.ulcmeDepartment.Value.ToString()))
            {
                // RightsComm.CheckRole decides on the chosen department; a false result ends the
                // add with nothing sent.
                return;
            }

            //获取新增信息
            ArrayList list = new ArrayList();
            // Field order is fixed: 0 USERID, 1 DEPARTMENTID, 2 NAME, 3 SEX, 4 AGE, 5 COMPUTERIP,
            // 6 HOMEPHONE, 7 WORKPOS, 8 WORKJOB, 9 MEMO, 10 EMAIL; the grid refresh below reads
            // the same indexes.
            list.Add(this.ultxtUserNo.Text.Trim());
            list.Add(this.ulcmeDepartment.Value);
            list.Add(this.ultxtUserName.Text.Trim());
            //判断性别是否选中
            if (!(this.ulcmeSex.SelectedIndex == -1))
            {
                // SelectedIndex -1 means no list item is selected, so typed free text is replaced
                // by an empty string.
                list.Add(this.ulcmeSex.Text.Trim());
            }
            else
            {
                list.Add("");
            }
            // An empty age is sent as the integer 0, any other text as a trimmed string.
            if (this.ultxtAge.Text == "") list.Add(0);
            else list.Add(this.ultxtAge.Text.Trim());
            list.Add(getIpstr());
            // The IP rules are validated after being added, but a failure returns before the list
            // is sent.
            if (!checkIpstr(getIpstr())) return;
            list.Add(this.ultxtPhono.Text.Trim());
            list.Add(this.ultxtGW.Text.Trim());
            list.Add(this.ultxtZW.Text.Trim());
            list.Add(this.ultxtMemo.Text.Trim());
            list.Add(this.ultxtEmail.Text.Trim());

            //向数据库增加用户
            try
            {
                CallingMessage msg = new CallingMessage();
                msg.ServerName = "PurviewManager";
                msg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                msg.MethodName = "InsertUAM_USER";
                msg.args = new object[1] { list };
                string strException = "";
                object result = ClientCommon._RemotingHelp.ExecuteMethod(msg, ref strException);
                if (strException != "")
                {
                    MessageBox.Show("新增失败! \n" + strException);
                    return;
                }
                else
                {
                    // Success means the server returned exactly the integer 1; any other result,
                    // including a non-int, counts as failure.
                    if (!(result is int) || (int)result != 1)
                    {
                        MessageBox.Show("新增失败!");
                        return;
                    }
                }
            }
            catch
            {
                // Exceptions from the call end the add silently, and the grid is left untouched.
                return;
            }
            //刷新本地部门数据
            this.GetDepartmentData();
            //刷新表格
            UltraGridRow addRow = this.ultraGrid1.DisplayLayout.Bands[0].AddNew();
            addRow.Cells["USERID"].Value = list[0];
            addRow.Cells["DEPARTMENTID"].Value = list[1];
            addRow.Cells["NAME"].Value = list[2];
            addRow.Cells["SEX"].Value = list[3];
            addRow.Cells["AGE"].Value = list[4];
            addRow.Cells["COMPUTERIP"].Value = list[5];
            // Refreshes the IP boxes from the saved value so they show the rule set as stored.
            analysisIpstr(addRow.Cells["COMPUTERIP"].Value.ToString());
            addRow.Cells["HOMEPHONE"].Value = list[6];
            addRow.Cells["WORKPOS"].Value = list[7];
            addRow.Cells["WORKJOB"].Value = list[8];
            addRow.Cells["MEMO"].Value = list[9];
            addRow.Cells["EMAIL"].Value = list[10];
            for (int i = 0; i < _departmentData.Tables[0].Rows.Count; i++)
            {
                if (_departmentData.Tables[0].Rows[i]["DEPARTMENTID"].ToString() == list[1].ToString())
                {
                    // PD takes the DEPARTMENTPID of the first department row whose id matches,
                    // e.g. a user saved in department D gets D's parent id.
                    addRow.Cells["PD"].Value = _departmentData.Tables[0].Rows[i]["DEPARTMENTPID"].ToString();
                    break;
                }
            }
            // Commits the pending row edits to the bound data.
            this.ultraGrid1.UpdateData();
        }
        #endregion

        #region 删除
        /// <summary>
        /// Deletes the active user after two confirmations and a rights check, then activates the
        /// row that takes its place.
        /// </summary>
        private void Del()
        {
            //无删除行
            int index = 0;

            //判断选中行
            UltraGridRow row = this.ultraGrid1.ActiveRow;
            if (row == null)
            {
                MessageBox.Show("请选择要删除的员工!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (MessageBox.Show("是否确认删除选中的员工?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // The second prompt names the employee so the operator confirms the exact person.
            string name = row.Cells["NAME"].Value.ToString();
            if (MessageBox.Show("是否确认删除员工----" + name + "----", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            //权限检查
            try
            {
                // Rights are checked against the user's current department; a missing cell value
                // or a refusal ends the delete.
                string id = row.Cells["DEPARTMENTID"].Value.ToString();
                if (!RightsComm.CheckRole(id))
                    return;
            }
            catch
            {
                return;
            }

            try
            {
                // The index is kept so the row that moves into this position can be activated
                // after removal.
                index = row.Index;
                CallingMessage msg = new CallingMessage();
                msg.ServerName = "PurviewManager";
                msg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                msg.MethodName = "DeleteUAM_USER";
                // The first cell is USERID in the designer's band, so the server receives the user
                // number.
                msg.args = new object[1] { row.Cells[0].Value.ToString() };
                string strException = "";
                object result = ClientCommon._RemotingHelp.ExecuteMethod(msg, ref strException);
                if (strException != "")
                {
                    MessageBox.Show("删除失败! \n" + strException);
                    return;
                }
                else
                {
                    // A result other than 1 counts as failure; a non-int result throws on the cast
                    // and the catch below returns without a message.
                    if ((int)result != 1)
                    {
                        MessageBox.Show("删除失败!");
                        return;
                    }
                }
            }
            catch
            {
                return;
            }

            // Delete(false) removes the row without the grid's own prompt, since the operator
            // confirmed twice above.
            this.ultraGrid1.ActiveRow.Delete(false);
            this.ultraGrid1.UpdateData();
            try
            {
                // Example: deleting row 3 of 5 activates the new row 3; deleting the last row puts
                // the index out of range, so the catch activates the new last row, or none when
                // the grid is empty.
                this.ultraGrid1.Rows[index].Activate();
            }
            catch
            {
                int count = this.ultraGrid1.Rows.Count;
                if (count > 0)
                    this.ultraGrid1.Rows[count - 1].Activate();
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// Updates the active user from the edit area through UpdateUAM_USER and patches the row;
        /// USERID cannot change because it identifies the user being updated.
        /// </summary>
        private void Edit()
        {
            UltraGridRow dr = this.ultraGrid1.ActiveRow; //获得当前选中行
            if (dr == null)
            {
                MessageBox.Show("请选择要修改的员工!");
                return;
            }

            //修改判断
            if (this.ultxtUserNo.Text.Trim() != dr.Cells["USERID"].Text.Trim())
            {
                // The user number in the edit area must equal the active row's.
                MessageBox.Show("不能修改员工编号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (this.ultxtUserName.Text.Trim() == "")
            {
                MessageBox.Show("请录入员工姓名！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (this.ulcmeDepartment.Value == null)
            {
                MessageBox.Show("请选择员工所在部门！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (this.ulcmeDepartment.Value.ToString() == "ROOT")
            {
                this.ulcmeDepartment.Value = null;
                MessageBox.Show("必须选择下属部门!");
                return;
            }

            // Non-ROOT operators may only move users into departments whose id appears quoted in
            // allDept; ROOT skips this check.
            if (this.allDept.IndexOf("'" + this.ulcmeDepartment.Value.ToString() + "'") < 0 && this.operDepart != "ROOT")
            {
                this.ulcmeDepartment.Value = null;
                MessageBox.Show("你没有修改该用户的权限，请重新选择部门!");
                return;
            }

            ArrayList list = new ArrayList();
            list.Add(this.ultxtUserNo.Text.Trim());
            list.Add(this.ulcmeDepartment.Value);
            list.Add(this.ultxtUserName.Text.Trim());
            list.Add(this.ulcmeSex.Text.Trim());
            // Unlike Add, an empty age is sent as the string "0" and sex is sent as typed, even
            // when it matches no list item.
            list.Add(this.ultxtAge.Text.Trim() != "" ? this.ultxtAge.Text.Trim() : "0");
            list.Add(this.getIpstr());
            if (!checkIpstr(getIpstr())) return;
            list.Add(this.ultxtPhono.Text.Trim());
            list.Add(this.ultxtGW.Text.Trim());
            list.Add(this.ultxtZW.Text.Trim());
            list.Add(this.ultxtMemo.Text.Trim());
            list.Add(this.ultxtEmail.Text.Trim());

            //在数据库中更新用户信息
            try
            {
                CallingMessage msg = new CallingMessage();
                msg.ServerName = "PurviewManager";
                msg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                msg.MethodName = "UpdateUAM_USER";
                msg.args = new object[1] { list };
                string strException = "";
                object result = ClientCommon._RemotingHelp.ExecuteMethod(msg, ref strException);
                if (strException != "")
                {
                    MessageBox.Show("修改失败 \n" + strException);
                    return;
                }
                else
                {
                    if (!(result is int) || (int)result != 1)
                    {
                        MessageBox.Show("修改失败");
                        return;
                    }
                }
            }
            catch
            {
                return;
            }

            //刷新表格数据
            dr.Cells["DEPARTMENTID"].Value = list[1];
            // Cells are patched from the sent list, leaving USERID as it was.
            dr.Cells["NAME"].Value = list[2];
            dr.Cells["SEX"].Value = list[3];
            dr.Cells["AGE"].Value = list[4];
            dr.Cells["COMPUTERIP"].Value = list[5];
            analysisIpstr(dr.Cells["COMPUTERIP"].Value.ToString());
            dr.Cells["HOMEPHONE"].Value = list[6];
            dr.Cells["WORKPOS"].Value = list[7];
            dr.Cells["WORKJOB"].Value = list[8];
            dr.Cells["MEMO"].Value = list[9];
            dr.Cells["EMAIL"].Value = list[10];
            for (int i = 0; i < _departmentData.Tables[0].Rows.Count; i++)
            {
                if (_departmentData.Tables[0].Rows[i]["DEPARTMENTID"].ToString() == list[1].ToString())
                {
                    // Same PD lookup as in Add, so a department change also updates the
                    // parent-department column.
                    dr.Cells["PD"].Value = _departmentData.Tables[0].Rows[i]["DEPARTMENTPID"].ToString();
                    break;
                }
            }
            this.ultraGrid1.UpdateData();
        }
        #endregion

        #region 查询
        /// <summary>
        /// Loads users from GetUAM_USER scoped by the department ids in ultraTextEditor8.Tag,
        /// optionally narrowed to one user number, and binds the first table as the grid source.
        /// </summary>
        private void Query()
        {
            try
            {

                // A query needs either a ticked department scope or a user number; with neither
                // there is nothing to restrict by.
                if ((this.ultraTextEditor8.Text == null || this.ultraCheckEditor1.Checked == false) && this.ultLoginID.Text.Trim().Length == 0)
                {
                    MessageBox.Show("请选择要查询的部门或员工编号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (this.ultraCheckEditor1.Checked && this.ultraTextEditor8.Text != "")
                {
                    // Resolves the displayed department name to its id so the check below can look
                    // for it in allDept.
                    GetSelDept();
                    if (this.operDepart != "ROOT" && this.allDept.IndexOf("'" + this.selDept + "'") < 0)
                    {
                        MessageBox.Show("你没有查看这一部门的权限,请重新选择!");
                        return;
                    }
                }

                // Shows the back tool, which the designer starts hidden.
                this.ultraToolbarsManager1.Toolbars[0].Tools["back"].SharedProps.Visible = true;//激活返回按钮
                string strWhere = "";
                // The Tag text goes between the parentheses unchanged; an unticked box or an empty
                // Tag sends an empty condition and so loads every user.
                if (this.ultraCheckEditor1.Checked && this.ultraTextEditor8.Tag.ToString().Length > 0)strWhere = " WHERE DEPARTMENTID in (" + this.ultraTextEditor8.Tag.ToString() + ")";

                CallingMessage msg = new CallingMessage();
                msg.ServerName = "PurviewManager";
                msg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                msg.MethodName = "GetUAM_USER";
                msg.args = new object[1] { strWhere };
                string strException = "";
                DataSet ds = ClientCommon._RemotingHelp.ExecuteMethod(msg, ref strException) as DataSet;
                // The user number filter runs on the client view, with single quotes doubled so
                // the DataView expression parses; e.g. ab'c becomes USERID = 'ab''c'.
                if (this.ultLoginID.Text.Trim().Length > 0) ds.Tables[0].DefaultView.RowFilter = "USERID = '" + this.ultLoginID.Text.Trim().Replace("'", "''") + "'";
                this.ultraGrid1.DataSource = ds.Tables[0];
                this.ultraGrid1.Refresh();

            }
            catch (Exception err)
            {
                // Any failure, including a null result set, is only written to the debug output
                // and leaves the grid as it was.
                Debug.WriteLine(err.ToString());
            }
        }
        /// <summary>
        /// 得到新的过滤条件
        /// </summary>
        /// <returns></returns>
        private string GetRefreshWhere()
        {
            // Builds a condition from the user ids in the selected departments plus an optional
            // user number; e.g. ids u1 and u2 with number u1 give " USERID in ('u1', 'u2' ) and
            // USERID = 'u1'".
            string strWhere = "";
            if (this.ultraTextEditor8.Enabled && this.ultraCheckEditor1.Checked && this.ultraTextEditor8.Text != "")
            {
                ArrayList list = GetUserID();
                if (list == null || list.Count == 0)
                {
                    // No matching users yields 1=2, a condition that is never true, so the result
                    // is empty rather than unfiltered.
                    strWhere = "1=2";
                }
                else
                {
                    strWhere += " USERID in ('" + list[0].ToString() + "'";
                    for (int i = 1; i < list.Count; i++)
                    {
                        strWhere += ", '" + list[i].ToString() + "' ";
                    }
                    strWhere += ")";
                }

            }

            if (this.ultLoginID.Text.Trim().Length > 0)
            {
                if (strWhere != "") strWhere += " and ";
                strWhere += " USERID = '" + this.ultLoginID.Text.Trim().Replace("'", "''") + "'";
            }
            return strWhere;
        }

        /// <summary>
        /// Lists the USERID values left in the cached user view after filtering it to the Tag's
        /// department ids; returns null only when no users were loaded.
        /// </summary>
        private ArrayList GetUserID()
        {
            ArrayList list = new ArrayList();
            DataTable dataTemp;
            if (_userData == null)
                dataTemp = null;
            else
                dataTemp = _userData.Tables[0];
            if (dataTemp != null)
            {
                if (this.ultraTextEditor8.Enabled && this.ultraTextEditor8.Tag != null)
                {
                    string depts = this.ultraTextEditor8.Tag.ToString();
                    string sel = "DEPARTMENTID in (" + depts + ")";
                    // The filter is set on the cached table's shared default view and stays in
                    // place after this method returns.
                    dataTemp.DefaultView.RowFilter = sel;
                }
                for (int i = 0; i < dataTemp.DefaultView.Count; i++)
                {
                    list.Add(dataTemp.DefaultView[i]["USERID"].ToString());
                }
                return list;
            }
            else
                return null;
        }



        /// <summary>
        /// Reloads users from SelectUAM_USER with the given condition and binds the first returned
        /// table to the grid.
        /// </summary>
        private void RefreshGrid(string strWhere)
        {
            CallingMessage msg = new CallingMessage();

            msg.ServerName = "PurviewManager";
            msg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
            msg.MethodName = "SelectUAM_USER";
            msg.args = new object[1] { strWhere };
            string strException = "";
            DataSet ds = ClientCommon._RemotingHelp.ExecuteMethod(msg, ref strException) as DataSet;
            this.ultraGrid1.DataSource = ds.Tables[0];
            this.ultraGrid1.Refresh();
        }
        #endregion

        #region 部门选择
        /// <summary>
        /// Activates an open MDI child captioned 部门管理 if one exists, otherwise opens FrmDepartment
        /// inside the same MDI parent.
        /// </summary>
        private void ultraButton1_Click(object sender, EventArgs e)
        {
            foreach (Form child in this.MdiParent.MdiChildren)
            {
                if (child.Text == "部门管理")
                {
                    child.Activate();
                    return;
                }
            }
            FrmDepartment frm = new FrmDepartment();
            frm.MdiParent = this.ParentForm;
            frm.Show();
        }

        /// <summary>
        /// Lets the operator pick a query department; a result with both id and name replaces Text
        /// and Tag, while an empty id or name leaves the previous scope.
        /// </summary>
        private void ultraTextEditor8_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            try
            {
                FrmSetDepart dialog = new FrmSetDepart();
                dialog.Location = this.GetChildWindowLocation(dialog.Size);
                dialog.ShowDialog();
                if (dialog.SelectedID != "" && dialog.SelectedName != "")
                {
                    this.ultraTextEditor8.Text = dialog.SelectedName;
                    this.ultraTextEditor8.Tag = dialog.SelectedID;
                }
                // The permission warning here only informs; Query repeats the same check and
                // refuses there.
                if (this.ultraTextEditor8.Text != "" && this.ultraCheckEditor1.Checked)
                {
                    GetSelDept();
                    if (this.operDepart != "ROOT" && this.allDept.IndexOf("'" + this.selDept + "'") < 0)
                    {
                        MessageBox.Show("你没有查看这一部门的权限,请重新选择!");
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The SET button toggles the user number: non-empty text is moved into Tag and cleared,
        /// empty text is restored from Tag.
        /// </summary>
        private void ultLoginID_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            try
            {
                if (e.Button.Key == "SET")
                {
                    if (this.ultLoginID.Text.Trim().Length > 0)
                    {
                        this.ultLoginID.Tag = this.ultLoginID.Text.Trim();
                        this.ultLoginID.Text = "";
                    }
                    else
                    {
                        if (this.ultLoginID.Tag != null)
                            this.ultLoginID.Text = this.ultLoginID.Tag.ToString();

                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 动态得到子窗体的Location
        /// </summary>
        /// <param name="ChildWindowSize"></param>
        /// <returns></returns>
        private Point GetChildWindowLocation(Size ChildWindowSize)
        {
            // x and y are how far the child would overflow the primary screen; e.g. a cursor at
            // 1800 on a 1920-wide screen with a 300-wide dialog gives x 180, so the dialog moves
            // to 1620 and ends at the screen edge.
            int x = Cursor.Position.X + ChildWindowSize.Width - Screen.PrimaryScreen.Bounds.Width;
            int y = Cursor.Position.Y + ChildWindowSize.Height - Screen.PrimaryScreen.Bounds.Height + 30;

            if (x > 0)
                x = Cursor.Position.X - x;
            else
                x = Cursor.Position.X;
            // Vertically the dialog goes 10 pixels below the cursor; with cursor 1000, height 400
            // and screen 1080 the overflow with its 30 margin is 350, so y becomes 660 and the
            // bottom sits 20 pixels above the screen edge.
            if (y > 0)
                y = Cursor.Position.Y - y + 10;
            else
                y = Cursor.Position.Y + 10;
            return new Point(x, y);
        }


        /// <summary>
        /// Asks UAM_USER.SelectChildDept for the departments under operDepart and stores them
        /// together with operDepart as the quoted text that permission checks search for "'" + id +
        /// "'"; an empty answer leaves only operDepart.
        /// </summary>
        private void GetChildDept()
        {
            try
            {
                string strException = "";

                DataSet ds = ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.UAM_USER", "SelectChildDept", new object[] { operDepart }, ref strException) as DataSet;
                // Any failure, including a null result, leaves allDept as it was, which for a
                // non-ROOT operator with the initial empty value makes every department check
                // fail.
                if (ds.Tables[0].Rows[0][0].ToString() != "")
                    this.allDept = "'" + ds.Tables[0].Rows[0][0].ToString() + "'" + operDepart + "'";
                else this.allDept = "'" + operDepart + "'";
            }
            catch { }
        }

        /// <summary>
        /// Maps the shown department name to its id by the first matching name; with no match
        /// selDept keeps its previous value.
        /// </summary>
        private void GetSelDept()
        {
            try
            {
                if (this.ultraTextEditor8.Text != "" && this.ultraCheckEditor1.Checked)
                {
                    DataTable dtTemp = _departmentData.Tables[0].Copy();
                    foreach (DataRow dr in dtTemp.Rows)
                    {
                        if (dr["DEPARTMENTNAME"].ToString() == this.ultraTextEditor8.Text)
                        {
                            this.selDept = dr["DEPARTMENTID"].ToString();
                            return;
                        }
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Opens the department picker for the user's department with GetChildIDFlag false, then
        /// rebuilds the combo from _departmentData before assigning the chosen id.
        /// </summary>
        private void ultraComboEditor2_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            try
            {
                FrmSetDepart dialog = new FrmSetDepart();
                dialog.GetChildIDFlag = false;
                dialog.Location = this.GetChildWindowLocation(dialog.Size);
                dialog.ShowDialog();
                this.InitComboBox();
                if (dialog.SelectedID != "" && dialog.SelectedName != "")
                {
                    this.ulcmeDepartment.Value = dialog.SelectedID;
                    // Same rules as the selection handler: ROOT is refused for non-ROOT operators
                    // and any other id must appear quoted in allDept.
                    if (this.operDepart != "ROOT" && this.ulcmeDepartment.Value.ToString() == "ROOT")
                    {
                        this.ulcmeDepartment.Value = null;
                        MessageBox.Show("所属权限不允许选择选择整个公司!");
                        return;
                    }
                    if (this.allDept.IndexOf("'" + this.ulcmeDepartment.Value.ToString() + "'") < 0 && this.operDepart != "ROOT")
                    {
                        this.ulcmeDepartment.Value = null;
                        MessageBox.Show("你没有配置这一部门用户的权限，请重新选择部门!");
                        return;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Enforces the department rules on every selection change, clearing the combo and warning
        /// when the operator may not assign users to that department.
        /// </summary>
        private void ultraComboEditor2_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.operDepart != "ROOT" && this.ulcmeDepartment.Value.ToString() == "ROOT")
                {
                    this.ulcmeDepartment.Value = null;
                    MessageBox.Show("所属权限不允许选择选择整个公司!");
                    return;
                }
                if (this.ulcmeDepartment.Value != null && this.allDept.IndexOf("'" + this.ulcmeDepartment.Value.ToString() + "'") < 0 && this.operDepart != "ROOT")
                {
                    this.ulcmeDepartment.Value = null;
                    MessageBox.Show("你没有配置这一部门用户的权限，请重新选择部门!");
                    return;
                }
            }
            catch { }
        }
        /// <summary>
        /// The department text box is usable only while the scope is ticked, which GetUserID and
        /// GetRefreshWhere test through Enabled.
        /// </summary>
        private void ultraCheckEditor1_CheckedChanged(object sender, EventArgs e)
        {
            this.ultraTextEditor8.Enabled = this.ultraCheckEditor1.Checked;
        }
        #endregion

        #region IP地址规则处理
        /// <summary>
        /// 生成IP规则输入框
        /// </summary>
        /// <param name="sum">增长输入框个数</param>
        private void createIpedt(int sum)
        {
            // Adds up to sum boxes but never more than four in total; zero or a negative sum adds
            // none, which analysisIpstr relies on.
            for (int i = 0; i < sum; i++)
            {
                if (listIpedt.Count >= 4)
                {
                    return;
                }
                Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ipedt = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
                ipedt.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Text;
                ipedt.InputMask = @"nnn\.nnn\.nnn\.nnn";
                ipedt.Location = new System.Drawing.Point(3, 3);
                ipedt.Name = "ulmskedtIP";
                ipedt.Size = new System.Drawing.Size(136, 21);
                ipedt.TabIndex = 12;
                // A new box shows "..." when empty, which getIpstr treats as no rule.
                ipedt.Text = "...";
                this.flowLayoutPanel1.Controls.Add(ipedt);
                this.listIpedt.Add(ipedt);
            }
        }
        /// <summary>
        /// 删除IP规则输入框
        /// </summary>
        /// <param name="sum">删除输入框个数</param>
        private void deleteIpedt(int sum)
        {
            // Removes sum boxes from the end only if at least one box remains, e.g. 4 boxes with
            // sum 2 keep 2, while 1 box with sum 1 removes nothing.
            if (sum > 0 && this.listIpedt.Count - sum > 0)
            {
                int keepCount = this.listIpedt.Count - sum;
                for (int i = this.listIpedt.Count; i > keepCount; i--)
                {
                    Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ipedt = (Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit)this.listIpedt[this.listIpedt.Count - 1];
                    // Disposing the control also takes it out of flowLayoutPanel1.
                    ipedt.Dispose();
                    this.listIpedt.RemoveAt(this.listIpedt.Count - 1);
                }
            }
        }

        /// <summary>
        /// 得到界面录入的IP地址规则
        /// </summary>
        /// <returns>IP字符串</returns>
        private string getIpstr()
        {
            string ipstr = "";
            for (int i = 0; i < this.listIpedt.Count; i++)
            {
                Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ipedt = (Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit)this.listIpedt[i];
                // Boxes whose trimmed value is "..." or blank are skipped, so e.g. boxes 10.1.*.*,
                // empty and 10.2.3.? give "10.1.*.*;10.2.3.?".
                if (!"...".Equals(ipedt.Value.ToString().Trim()) && !"".Equals(ipedt.Value.ToString().Trim()))
                {
                    ipstr += ipedt.Value.ToString().Trim() + ";";
                }
            }
            if (ipstr.Trim().Length > 0)
            {
                //去除最后的；符号
                if (";".Equals(ipstr.Substring(ipstr.Length - 1, 1)))
                {
                    // Drops the separator left after the last rule.
                    ipstr = ipstr.Substring(0, ipstr.Length - 1);
                }
            }
            return ipstr;
        }

        /// <summary>
        /// Left click on the IP label adds a box and right click removes one, as its tooltip says.
        /// </summary>
        private void ultraLabel9_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)//左边  点击一下增加ip框
            {
                createIpedt(1);
            }
            if (e.Button == MouseButtons.Right)//右击 点击一下减少ip框
            {
                deleteIpedt(1);
            }
        }

        /// <summary>
        /// 解析IP规则字符串
        /// </summary>
        /// <param name="ipstr">Ip规则</param>
        private void analysisIpstr(string ipstr)
        {
            // Both ASCII and full-width semicolons separate rules; an empty string still yields
            // one element, so one empty box remains, while "a;b" yields two.
            string[] ipruls = ipstr.Split(new string[] { ";", "；" }, StringSplitOptions.None);
            // At most one of these two calls changes anything: the first grows the list when there
            // are more rules, the second shrinks it when there are fewer.
            createIpedt(ipruls.GetLength(0) - this.listIpedt.Count);
            deleteIpedt(this.listIpedt.Count - ipruls.GetLength(0));
            for (int i = 0; i < ipruls.GetLength(0); i++)
            {
                Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ipedt = (Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit)this.listIpedt[i];
                ipedt.Text = ipruls[i];
            }
        }

        /// <summary>
        /// 检查界面录入IP字符是否合法
        /// </summary>
        /// <param name="IpRule">IP规则</param>
        /// <returns></returns>
        private bool checkIpstr(string IpRule)
        {
            // An empty rule set is accepted.
            if (string.IsNullOrEmpty(IpRule)) return true;
            string[] rules = IpRule.Split(new string[] { ";", "；" }, StringSplitOptions.None);
            for (int i = 0; i < rules.GetLength(0); i++)
            {
                string rulestr = rules[i].Trim();
                // Segments split on ASCII or full-width full stops; only the first four are
                // checked and empty segments pass.
                string[] segments = rulestr.Split(new string[] { ".", "。" }, StringSplitOptions.None);
                int segmentCount = segments.GetLength(0);
                for (int j = 0; j < (segmentCount >= 4 ? 4 : segmentCount); j++)
                {
                    string segment = segments[j].Trim();
                    if (string.IsNullOrEmpty(segment))
                    {
                    }
                    else
                    {
                        // Each non-empty segment must be one to three characters, each a digit, ?
                        // or *; e.g. 192, 1* and ? pass, while 1000 or a1 fail and stop the save
                        // with a message.
                        System.Text.RegularExpressions.Regex rg = new System.Text.RegularExpressions.Regex(@"^[0-9\?\*]{1,3}$");
                        if (!rg.IsMatch(segment))
                        {
                            MessageBox.Show(string.Format("IP规则第三段配置不正确！[{0}]", segment));
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Shows or hides the grid's filter row; unchecking also clears filters already applied so
        /// no rows stay hidden.
        /// </summary>
        private void CHK_GL_CheckedChanged(object sender, EventArgs e)
        {
            if (CHK_GL.Checked)
            {
               ultraGrid1.DisplayLayout.Bands[0].Override.AllowRowFiltering = DefaultableBoolean.True;
            }
            else
            {
                ultraGrid1.DisplayLayout.Bands[0].Override.AllowRowFiltering = DefaultableBoolean.False;
                ultraGrid1.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
              
            }
        }
    }
}
