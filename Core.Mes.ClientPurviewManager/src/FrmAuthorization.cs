/*
 * Manages login accounts in a WinForms grid, where each row links a login ID to a role and an
 * employee. The toolbar adds, edits, deletes, queries, exports, locks and unlocks rows through
 * remote calls built with CallingMessage and sent by ClientCommon._RemotingHelp. On load the form
 * reads users and departments, resolves the signed-in user's department into operDepart, and
 * expands it into a quoted list of department IDs in allDept. It then loads roles, combos and the
 * grid in that order, because each step reads fields the earlier ones fill. Outside the "ROOT"
 * department, every permission check looks for the quoted department ID as a substring of allDept.
 * Lookups between names and IDs run against the cached DataSets rather than new server calls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using Infragistics.Win;
using Core.Mes.ClientFrameWork;
using Core.Mes.IBaseInterface;

namespace Core.Mes.ClientPurviewManager
{
	/// <summary>
	/// Summary description for FrmAuthorization.
	/// </summary>
    public class FrmAuthorization : Core.Mes.ClientFrameWork.FrmBase
    {
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private System.Windows.Forms.Panel FrmAuthorization_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor2;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor4;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ToolTip toolTip1;
        private Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter ultraGridExcelExporter1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Department rows with DEPARTMENTID and DEPARTMENTNAME, filled by GetDepartmentData and
        /// shared with the user picker dialog.
        /// </summary>
        private DataSet _departmentData = null;
        public TreeView _departmentTree;
        private string _selectPartError;
        private DataSet _roleData = null;
        private string _selectRoleError;
        /// <summary>
        /// Authorization rows shown in the grid; GetAuData fills it with all rows, and every Query
        /// replaces it with the filtered result that becomes the grid's DataSource.
        /// </summary>
        private DataSet _auData = null;
        private string _selectAuError;
        /// <summary>
        /// Every user row (USERID, NAME, DEPARTMENTID, WORKPOS), unfiltered; used to map names to
        /// IDs and departments.
        /// </summary>
        private DataSet _userData = null;
        /// <summary>
        /// Set on load by CheckRoleID and handed to the role dialog.
        /// </summary>
        private bool IsAdminFlag = false;
        /// <summary>
        /// Users limited to allDept unless the operator is in ROOT; feeds the employee combo.
        /// </summary>
        private DataSet _validUserData = null;
        /// <summary>
        /// Roles limited to allDept unless the operator is in ROOT; feeds both role combos.
        /// </summary>
        private DataSet _fitRole = null;
        /// <summary>
        /// Written by Userid and Roleid as side results of a name lookup.
        /// </summary>
        private string userid;
        private string roleid;
        public string StrUser = "";
        /// <summary>
        /// Department ID of the signed-in user; the literal "ROOT" lifts every department
        /// restriction in this form.
        /// </summary>
        public string operDepart = "";
        public string operDepartname = "";
        /// <summary>
        /// Department IDs the operator may manage, each wrapped in single quotes, used both inside
        /// SQL IN clauses and in IndexOf checks such as allDept.IndexOf("'D2'").
        /// </summary>
        public string allDept = "";
        /// <summary>
        /// Department ID matching the name in ultraTextEditor1, set by GetSelDept.
        /// </summary>
        public string selDept = "";
        /// <summary>
        /// Department of the employee chosen in ultraComboEditor3, set by GetCombo3Dept; empty when
        /// no name matches.
        /// </summary>
        public string SelComboDept = "";
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultLoginID;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CHK_GL;



        public FrmAuthorization()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true; the base class runs in
			// either case.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("aubar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("query");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("add");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("del");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("back");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("leadin");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LOCK");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UNLOCK");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("add");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("del");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("query");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("back");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("leadin");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LOCK");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UNLOCK");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn uc_loginid = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LOGINID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uc_roleid = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ROLEID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uc_userid = new Infragistics.Win.UltraWinGrid.UltraGridColumn("USERID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uc_passwd = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PASSWD");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uc_deptid = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DEPARTMENTID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uc_workpos = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WORKPOS");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uc_memo = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ROLEMEMO");
            Infragistics.Win.UltraWinGrid.UltraGridColumn uc_lockstatus = new Infragistics.Win.UltraWinGrid.UltraGridColumn("STATUS");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.panel1 = new System.Windows.Forms.Panel();
            this._panel1_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._panel1_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panel1_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panel1_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.FrmAuthorization_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor4 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraComboEditor3 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraComboEditor2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraTextEditor2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.CHK_GL = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultLoginID = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraCheckEditor2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraCheckEditor1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ultraGridExcelExporter1 = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.FrmAuthorization_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
            this.ultraExpandableGroupBox1.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultLoginID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTextEditor4
            // 
            appearance6.BackColor = System.Drawing.Color.LightCyan;
            this.ultraTextEditor4.Appearance = appearance6;
            this.ultraTextEditor4.AutoSize = true;
            this.ultraTextEditor4.BackColor = System.Drawing.Color.LightCyan;
            this.ultraTextEditor4.FlatMode = true;
            this.ultraTextEditor4.Location = new System.Drawing.Point(422, 23);
            this.ultraTextEditor4.Name = "ultraTextEditor4";
            this.ultraTextEditor4.PasswordChar = '*';
            this.ultraTextEditor4.Size = new System.Drawing.Size(224, 19);
            this.ultraTextEditor4.TabIndex = 15;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Left);
            this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Right);
            this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Top);
            this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Bottom);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(927, 32);
            this.panel1.TabIndex = 0;
            // 
            // _panel1_Toolbars_Dock_Area_Left
            // 
            this._panel1_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panel1_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._panel1_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._panel1_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panel1_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._panel1_Toolbars_Dock_Area_Left.Name = "_panel1_Toolbars_Dock_Area_Left";
            this._panel1_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 7);
            this._panel1_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this.panel1;
            this.ultraToolbarsManager1.FlatMode = true;
            this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.Text = "aubar";
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            buttonTool2.InstanceProps.IsFirstInGroup = true;
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            buttonTool4.InstanceProps.IsFirstInGroup = true;
            buttonTool5.InstanceProps.IsFirstInGroup = true;
            buttonTool6.InstanceProps.IsFirstInGroup = true;
            buttonTool7.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool9,
            buttonTool14});
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            buttonTool10.SharedProps.Caption = "新增(&A)";
            buttonTool10.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool11.SharedProps.Caption = "修改(&U)";
            buttonTool11.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool11.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            buttonTool12.SharedProps.Caption = "删除(&D)";
            buttonTool12.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool13.SharedProps.Caption = "查询(&Q)";
            buttonTool13.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool15.SharedProps.Caption = "关闭(&E)";
            buttonTool15.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool15.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            buttonTool16.SharedProps.Caption = "返回(&B)";
            buttonTool16.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool16.SharedProps.Visible = false;
            buttonTool17.SharedProps.Caption = "导入Excel";
            buttonTool17.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool18.SharedProps.Caption = "停用(L)";
            buttonTool18.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            buttonTool19.SharedProps.Caption = "启用(I)";
            buttonTool19.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _panel1_Toolbars_Dock_Area_Right
            // 
            this._panel1_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panel1_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._panel1_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._panel1_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panel1_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(927, 25);
            this._panel1_Toolbars_Dock_Area_Right.Name = "_panel1_Toolbars_Dock_Area_Right";
            this._panel1_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 7);
            this._panel1_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _panel1_Toolbars_Dock_Area_Top
            // 
            this._panel1_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panel1_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._panel1_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._panel1_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panel1_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._panel1_Toolbars_Dock_Area_Top.Name = "_panel1_Toolbars_Dock_Area_Top";
            this._panel1_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(927, 25);
            this._panel1_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _panel1_Toolbars_Dock_Area_Bottom
            // 
            this._panel1_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panel1_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._panel1_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._panel1_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panel1_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 32);
            this._panel1_Toolbars_Dock_Area_Bottom.Name = "_panel1_Toolbars_Dock_Area_Bottom";
            this._panel1_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(927, 0);
            this._panel1_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // FrmAuthorization_Fill_Panel
            // 
            this.FrmAuthorization_Fill_Panel.Controls.Add(this.ultraGrid1);
            this.FrmAuthorization_Fill_Panel.Controls.Add(this.ultraExpandableGroupBox1);
            this.FrmAuthorization_Fill_Panel.Controls.Add(this.panel2);
            this.FrmAuthorization_Fill_Panel.Controls.Add(this.panel1);
            this.FrmAuthorization_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.FrmAuthorization_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FrmAuthorization_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.FrmAuthorization_Fill_Panel.Name = "FrmAuthorization_Fill_Panel";
            this.FrmAuthorization_Fill_Panel.Size = new System.Drawing.Size(927, 509);
            this.FrmAuthorization_Fill_Panel.TabIndex = 0;
            // 
            // ultraGrid1
            // 
            uc_loginid.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            uc_loginid.Header.Caption = "登录帐号";
            uc_loginid.Header.VisiblePosition = 0;
            uc_loginid.Width = 80;
            uc_roleid.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            uc_roleid.Header.Caption = "角色";
            uc_roleid.Header.VisiblePosition = 1;
            uc_roleid.Width = 150;
            uc_userid.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            uc_userid.Header.Caption = "员工";
            uc_userid.Header.VisiblePosition = 3;
            uc_userid.Width = 100;
            uc_passwd.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            uc_passwd.EditorControl = this.ultraTextEditor4;
            uc_passwd.Format = "*";
            uc_passwd.Header.Caption = "登录密码";
            uc_passwd.Header.VisiblePosition = 2;
            uc_passwd.Width = 80;
            uc_deptid.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            uc_deptid.Header.Caption = "部门";
            uc_deptid.Header.VisiblePosition = 4;
            uc_deptid.Width = 150;
            uc_workpos.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            uc_workpos.Header.Caption = "岗位";
            uc_workpos.Header.VisiblePosition = 5;
            uc_workpos.Width = 100;
            uc_memo.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            uc_memo.Header.Caption = "角色描述";
            uc_memo.Header.VisiblePosition = 6;
            uc_memo.Width = 300;
            uc_lockstatus.Header.Caption = "状态";
            uc_lockstatus.Header.VisiblePosition = 7;
            ultraGridBand1.Columns.AddRange(new object[] {
            uc_loginid,
            uc_roleid,
            uc_userid,
            uc_passwd,
            uc_deptid,
            uc_workpos,
            uc_memo,
            uc_lockstatus});
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
            this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
            this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            this.ultraGrid1.DisplayLayout.Override.MinRowHeight = 21;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.RowIndex;
            this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ultraGrid1.Location = new System.Drawing.Point(0, 80);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(927, 317);
            this.ultraGrid1.TabIndex = 1;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.AfterRowActivate += new System.EventHandler(this.ultraGrid1_AfterRowActivate);
            // 
            // ultraExpandableGroupBox1
            // 
            this.ultraExpandableGroupBox1.BackColor = System.Drawing.Color.Gainsboro;
            this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.ultraExpandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(704, 112);
            this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(0, 397);
            this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
            this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(927, 112);
            this.ultraExpandableGroupBox1.SupportThemes = false;
            this.ultraExpandableGroupBox1.TabIndex = 3;
            this.ultraExpandableGroupBox1.Text = "编辑区域";
            this.ultraExpandableGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.panel3);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 22);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(923, 88);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ultraLabel5);
            this.panel3.Controls.Add(this.ultraComboEditor3);
            this.panel3.Controls.Add(this.ultraTextEditor4);
            this.panel3.Controls.Add(this.ultraComboEditor2);
            this.panel3.Controls.Add(this.ultraTextEditor2);
            this.panel3.Controls.Add(this.ultraLabel4);
            this.panel3.Controls.Add(this.ultraLabel3);
            this.panel3.Controls.Add(this.ultraLabel2);
            this.panel3.Controls.Add(this.ultraLabel1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(923, 88);
            this.panel3.TabIndex = 0;
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(665, 28);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(54, 16);
            this.ultraLabel5.TabIndex = 17;
            this.ultraLabel5.Text = "登录密码";
            this.ultraLabel5.Visible = false;
            // 
            // ultraComboEditor3
            // 
            this.ultraComboEditor3.AutoSize = true;
            this.ultraComboEditor3.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnterEditorOrDropDown;
            this.ultraComboEditor3.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditor3.FlatMode = true;
            this.ultraComboEditor3.Location = new System.Drawing.Point(168, 56);
            this.ultraComboEditor3.Name = "ultraComboEditor3";
            this.ultraComboEditor3.Size = new System.Drawing.Size(152, 19);
            this.ultraComboEditor3.TabIndex = 16;
            this.ultraComboEditor3.SelectionChanged += new System.EventHandler(this.ultraComboEditor3_SelectionChanged);
            this.ultraComboEditor3.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.ultraComboEditor3_EditorButtonClick_1);
            this.ultraComboEditor3.Click += new System.EventHandler(this.ultraComboEditor3_Click);
            // 
            // ultraComboEditor2
            // 
            this.ultraComboEditor2.AutoSize = true;
            this.ultraComboEditor2.FlatMode = true;
            this.ultraComboEditor2.Location = new System.Drawing.Point(422, 56);
            this.ultraComboEditor2.Name = "ultraComboEditor2";
            this.ultraComboEditor2.Size = new System.Drawing.Size(224, 19);
            this.ultraComboEditor2.TabIndex = 14;
            // 
            // ultraTextEditor2
            // 
            appearance5.BackColor = System.Drawing.Color.LightCyan;
            this.ultraTextEditor2.Appearance = appearance5;
            this.ultraTextEditor2.AutoSize = true;
            this.ultraTextEditor2.BackColor = System.Drawing.Color.LightCyan;
            this.ultraTextEditor2.FlatMode = true;
            this.ultraTextEditor2.Location = new System.Drawing.Point(168, 23);
            this.ultraTextEditor2.Name = "ultraTextEditor2";
            this.ultraTextEditor2.Size = new System.Drawing.Size(152, 19);
            this.ultraTextEditor2.TabIndex = 13;
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(364, 24);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(54, 16);
            this.ultraLabel4.TabIndex = 12;
            this.ultraLabel4.Text = "登录密码";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(110, 57);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(54, 16);
            this.ultraLabel3.TabIndex = 11;
            this.ultraLabel3.Text = "用户姓名";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(389, 57);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(29, 16);
            this.ultraLabel2.TabIndex = 10;
            this.ultraLabel2.Text = "角色";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(110, 24);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(54, 16);
            this.ultraLabel1.TabIndex = 9;
            this.ultraLabel1.Text = "登录帐号";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Controls.Add(this.CHK_GL);
            this.panel2.Controls.Add(this.ultLoginID);
            this.panel2.Controls.Add(this.ultraLabel6);
            this.panel2.Controls.Add(this.ultraButton2);
            this.panel2.Controls.Add(this.ultraButton1);
            this.panel2.Controls.Add(this.ultraComboEditor1);
            this.panel2.Controls.Add(this.ultraCheckEditor2);
            this.panel2.Controls.Add(this.ultraTextEditor1);
            this.panel2.Controls.Add(this.ultraCheckEditor1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 32);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(927, 48);
            this.panel2.TabIndex = 2;
            // 
            // CHK_GL
            // 
            this.CHK_GL.Location = new System.Drawing.Point(855, 16);
            this.CHK_GL.Name = "CHK_GL";
            this.CHK_GL.Size = new System.Drawing.Size(49, 20);
            this.CHK_GL.TabIndex = 56;
            this.CHK_GL.Text = "过滤";
            this.CHK_GL.CheckedChanged += new System.EventHandler(this.CHK_GL_CheckedChanged);
            // 
            // ultLoginID
            // 
            appearance4.BackColor = System.Drawing.Color.LightCyan;
            this.ultLoginID.Appearance = appearance4;
            this.ultLoginID.AutoSize = true;
            this.ultLoginID.BackColor = System.Drawing.Color.LightCyan;
            this.ultLoginID.FlatMode = true;
            this.ultLoginID.Location = new System.Drawing.Point(688, 17);
            this.ultLoginID.Name = "ultLoginID";
            this.ultLoginID.Size = new System.Drawing.Size(152, 19);
            this.ultLoginID.TabIndex = 6;
            this.ultLoginID.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.ultLoginID_EditorButtonClick);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(630, 21);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(54, 16);
            this.ultraLabel6.TabIndex = 0;
            this.ultraLabel6.Text = "登录帐号";
            // 
            // ultraButton2
            // 
            this.ultraButton2.Location = new System.Drawing.Point(571, 17);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(29, 19);
            this.ultraButton2.TabIndex = 5;
            this.ultraButton2.Text = ">>";
            this.toolTip1.SetToolTip(this.ultraButton2, "角色维护");
            this.ultraButton2.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // ultraButton1
            // 
            this.ultraButton1.Location = new System.Drawing.Point(272, 17);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(29, 19);
            this.ultraButton1.TabIndex = 2;
            this.ultraButton1.Text = ">>";
            this.toolTip1.SetToolTip(this.ultraButton1, "部门维护");
            this.ultraButton1.Visible = false;
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // ultraComboEditor1
            // 
            this.ultraComboEditor1.AutoSize = true;
            this.ultraComboEditor1.Enabled = false;
            this.ultraComboEditor1.FlatMode = true;
            this.ultraComboEditor1.Location = new System.Drawing.Point(387, 17);
            this.ultraComboEditor1.Name = "ultraComboEditor1";
            this.ultraComboEditor1.Size = new System.Drawing.Size(182, 19);
            this.ultraComboEditor1.TabIndex = 4;
            // 
            // ultraCheckEditor2
            // 
            this.ultraCheckEditor2.Location = new System.Drawing.Point(331, 17);
            this.ultraCheckEditor2.Name = "ultraCheckEditor2";
            this.ultraCheckEditor2.Size = new System.Drawing.Size(48, 20);
            this.ultraCheckEditor2.TabIndex = 3;
            this.ultraCheckEditor2.Text = "角色";
            this.ultraCheckEditor2.CheckedChanged += new System.EventHandler(this.ultraCheckEditor2_CheckedChanged);
            // 
            // ultraTextEditor1
            // 
            appearance1.BackColor = System.Drawing.Color.LightCyan;
            this.ultraTextEditor1.Appearance = appearance1;
            this.ultraTextEditor1.AutoSize = true;
            this.ultraTextEditor1.BackColor = System.Drawing.Color.LightCyan;
            this.ultraTextEditor1.Enabled = false;
            this.ultraTextEditor1.FlatMode = true;
            this.ultraTextEditor1.Location = new System.Drawing.Point(88, 17);
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.ReadOnly = true;
            this.ultraTextEditor1.Size = new System.Drawing.Size(182, 19);
            this.ultraTextEditor1.TabIndex = 1;
            this.ultraTextEditor1.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.ultraTextEditor1_EditorButtonClick_1);
            // 
            // ultraCheckEditor1
            // 
            this.ultraCheckEditor1.Location = new System.Drawing.Point(32, 17);
            this.ultraCheckEditor1.Name = "ultraCheckEditor1";
            this.ultraCheckEditor1.Size = new System.Drawing.Size(48, 20);
            this.ultraCheckEditor1.TabIndex = 0;
            this.ultraCheckEditor1.Text = "部门";
            this.ultraCheckEditor1.CheckedChanged += new System.EventHandler(this.ultraCheckEditor1_CheckedChanged);
            // 
            // FrmAuthorization
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(927, 509);
            this.Controls.Add(this.FrmAuthorization_Fill_Panel);
            this.Name = "FrmAuthorization";
            this.Text = "FrmAuthorization";
            this.Load += new System.EventHandler(this.FrmAuthorization_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.FrmAuthorization_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
            this.ultraExpandableGroupBox1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultLoginID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The call order matters: GetOperDepart needs _userData and _departmentData, GetChildDept
		/// needs operDepart, GetFitRole and GetValidUserData need allDept, and InitCombo needs both
		/// of their results. Any exception aborts the rest of the sequence and is only written to
		/// the debug output, leaving the form partly filled.
		/// </summary>
		private void FrmAuthorization_Load(object sender, System.EventArgs e)
		{
			try
			{
				StrUser=ClientCommon._UserInfo.UserName;
			
				GetUserData();
				GetDepartmentData();
				GetOperDepart();
                GetChildDept();
				GetFitRole();
				GetValidUserData();
				GetRoleDataSet();
				InitCombo();
				GetAuData();
				// Starts with the department filter on and preset to the operator's own department
				// list, so the first query is restricted to it.
				ultraCheckEditor1.CheckedValue=true;
				ultraTextEditor1.Enabled=true;
				ultraTextEditor1.Text=operDepartname;
				ultraTextEditor1.Tag=allDept;
				InitGrid();
				// Runs after InitGrid, so _auData holds the rows returned by that first query
				// rather than the full list from GetAuData; the signed-in login must be among them
				// to be recognised.
				IsAdminFlag = CheckRoleID();
				// Only an operator in ROOT gets the buttons that open department and role
				// maintenance.
				if(operDepart=="ROOT")
				{
					ultraButton1.Visible=true;
					ultraButton2.Visible=true;

				}
				// Row filtering is turned on although CHK_GL starts unchecked; toggling CHK_GL
				// later sets it explicitly.
				ultraGrid1.DisplayLayout.Bands[0].Override.AllowRowFiltering=Infragistics.Win.DefaultableBoolean.True;
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Loads all users with an empty condition string and caches them in _userData. Returns
		/// null when the call throws, and also when the result is not a DataSet, since the as cast
		/// yields null.
		/// </summary>
		private DataSet GetUserData()
		{
			try
			{
				string strException = "";
				CallingMessage oCallingMessage = new CallingMessage();
				oCallingMessage.ServerName="PurviewManager";
				oCallingMessage.ClassName="Core.Mes.PurviewManager.PurviewManager";
				oCallingMessage.MethodName	= "SelectUAM_USER"; //调用存储过程的对象
				oCallingMessage.args = new object[]{""};
				strException	= "";
				
				_userData =  ClientCommon._RemotingHelp.ExecuteMethod(oCallingMessage, ref strException) as DataSet ; //创建对象
				return _userData ;
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
				return null;
			}
		}
		
		/// <summary>
		/// Uses the same server method as GetUserData but passes a condition string; for operators
		/// outside ROOT the rows are limited to allDept, so this must run after GetChildDept.
		/// </summary>
		private DataSet GetValidUserData()
		{
			try
			{
				string strException = "";
				string selectStr = "";
				// For example, allDept "'D1'" gives " where DEPARTMENTID in ('D1') order by 1".
				if(operDepart!="ROOT")
					selectStr=" where DEPARTMENTID in ("+allDept+") order by 1" ;
				else
					selectStr=" order by 1" ;
				CallingMessage oCallingMessage = new CallingMessage();
				oCallingMessage.ServerName="PurviewManager";
				oCallingMessage.ClassName="Core.Mes.PurviewManager.PurviewManager";
				oCallingMessage.MethodName	= "SelectUAM_USER"; //调用存储过程的对象
				oCallingMessage.args = new object[]{selectStr};
				strException	= "";
				
				_validUserData =  ClientCommon._RemotingHelp.ExecuteMethod(oCallingMessage, ref strException) as DataSet ; //创建对象
				return _validUserData ;
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
				return null;
			}
		}
		
		/// <summary>
		/// Caches every department; any error text returned by the server is kept in
		/// _selectPartError.
		/// </summary>
		private void GetDepartmentData()
		{
			try
			{
				string strException = "";
				CallingMessage oCallingMessage = new CallingMessage();
				oCallingMessage.ServerName="PurviewManager";
				oCallingMessage.ClassName="Core.Mes.PurviewManager.PurviewManager";
				oCallingMessage.MethodName	= "SelectUAM_DEPARTMENT"; //调用存储过程的对象
				oCallingMessage.args = new object[]{""};
				strException	= "";
				
				_departmentData = ClientCommon._RemotingHelp.ExecuteMethod(oCallingMessage, ref strException) as DataSet ; //创建对象
				_selectPartError = strException;
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Loads every role ordered by roleid into _roleData, which serves the name/ID lookups and
		/// the grid's role list. The server's error text is kept in _selectRoleError, which is
		/// later passed to the role dialog.
		/// </summary>
		private void GetRoleDataSet()
		{
			try
			{
				string strException = "";
				CallingMessage oCallingMessage = new CallingMessage();
				oCallingMessage.ServerName="PurviewManager";
				oCallingMessage.ClassName="Core.Mes.PurviewManager.PurviewManager";
				oCallingMessage.MethodName	= "SelectUAM_ROLE"; //调用存储过程的对象
				oCallingMessage.args = new object[]{" order by roleid"};
				strException	= "";
				
				_roleData = ClientCommon._RemotingHelp.ExecuteMethod(oCallingMessage, ref strException) as DataSet ; //创建对象
				_selectRoleError = strException;
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Finds the department of the employee whose NAME equals the combo text. The loop has no
		/// break, so with duplicate names the last match wins; with no match SelComboDept stays
		/// empty.
		/// </summary>
		private void GetCombo3Dept()
		{
			try
			{
				SelComboDept = "";
				if(_userData!=null && _userData.Tables.Count>0)
				{
					// Works on a copy of the table, so the shared _userData rows are only read.
					DataTable dt = _userData.Tables[0].Copy();
					foreach(DataRow dr in dt.Rows)
					{
						if(dr["NAME"].ToString() == ultraComboEditor3.Text)
						{
							SelComboDept = dr["DEPARTMENTID"].ToString();
						}
					}
				}	
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
				SelComboDept = "";
			}

		}
		

		/// <summary>
		/// Loads the roles the operator may assign: restricted to allDept outside ROOT, all roles
		/// in ROOT. Called again after the role dialog closes so that changed roles reach the
		/// combos.
		/// </summary>
		private void GetFitRole()
		{
			try
			{
				string selectStr ="";
				if(operDepart!="ROOT")
					selectStr=" where DEPARTMENTID in ("+allDept+") order by roleid" ;
				else
					selectStr=" order by roleid" ;

				string strException = "";
				CallingMessage oCallingMessage = new CallingMessage();
				oCallingMessage.ServerName="PurviewManager";
				oCallingMessage.ClassName="Core.Mes.PurviewManager.PurviewManager";
				oCallingMessage.MethodName	= "SelectUAM_ROLE"; //调用存储过程的对象
				oCallingMessage.args = new object[]{selectStr};
				strException	= "";
				
				_fitRole = ClientCommon._RemotingHelp.ExecuteMethod(oCallingMessage, ref strException) as DataSet ; //创建对象
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Refills the combos from positional columns: the employee combo uses column 0 as value
		/// and column 2 as display text, and both role combos use columns 0 and 1. A null or
		/// table-less DataSet leaves the matching combos unchanged instead of clearing them.
		/// </summary>
		private void InitCombo()
		{
			if(_validUserData!=null && _validUserData.Tables.Count>0)
			{
				ultraComboEditor3.Items.Clear();
				foreach(DataRow dr in _validUserData.Tables[0].Rows)
				{
					ultraComboEditor3.Items.Add(dr[0],dr[2].ToString());
				}
			}

			if(_fitRole!=null && _fitRole.Tables.Count>0)
			{
				ultraComboEditor1.Items.Clear();
				ultraComboEditor2.Items.Clear();
				foreach(DataRow dr in _fitRole.Tables[0].Rows)
				{
					ultraComboEditor1.Items.Add(dr[0],dr[1].ToString());
					ultraComboEditor2.Items.Add(dr[0],dr[1].ToString());
				}
			}
		}

		/// <summary>
		/// Matches the signed-in user name against NAME in _userData, takes that row's
		/// DEPARTMENTID, then looks up its DEPARTMENTNAME. Matching is by display name, not login
		/// ID, so with duplicate names the last row wins. If no row matches, operDepart stays
		/// empty.
		/// </summary>
		private void GetOperDepart()
		{
			try
			{
				if(_userData!=null && _userData.Tables.Count>0)
				{
					DataTable dt = _userData.Tables[0].Copy();

					foreach(DataRow dr in dt.Rows)
					{
						if(dr["NAME"].ToString()==StrUser)
						{
							operDepart=dr["DEPARTMENTID"].ToString();

							DataTable dt1 = _departmentData.Tables[0].Copy();
							
							foreach(DataRow dr1 in dt1.Rows)
							{
								if(dr1["DEPARTMENTID"].ToString() == operDepart)
								{
									operDepartname = dr1["DEPARTMENTNAME"].ToString();		
								}
							}						
						}
					}
				}
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Builds the three value lists, runs the first query, then attaches the lists to the
		/// USERID, ROLEID and DEPARTMENTID columns so the grid shows names while the cells keep
		/// IDs. The list names "name", "role" and "department" must match those created by
		/// GetPartData and GetUserDataInGrid.
		/// </summary>
		private void InitGrid()
		{
			GetPartData();
			GetUserDataInGrid();
			// Repeats the filter preset from Load so that Query passes its criteria check.
			ultraCheckEditor1.CheckedValue=true;
			ultraTextEditor1.Enabled=true;
			ultraTextEditor1.Text=operDepartname;
			ultraTextEditor1.Tag=allDept;
			Query();
			this.ultraGrid1.DisplayLayout.Bands[0].Columns["USERID"].ValueList=this.ultraGrid1.DisplayLayout.ValueLists["name"];
			this.ultraGrid1.DisplayLayout.Bands[0].Columns["ROLEID"].ValueList=this.ultraGrid1.DisplayLayout.ValueLists["role"];
			this.ultraGrid1.DisplayLayout.Bands[0].Columns["DEPARTMENTID"].ValueList=this.ultraGrid1.DisplayLayout.ValueLists["department"];
		}

		/// <summary>
		/// Adds every user to the employee combo by USERID and NAME without clearing it first; a
		/// row that fails to add is logged and skipped.
		/// </summary>
		private void InitRoleCombo()
		{
			if(_userData!=null && _userData.Tables.Count>0)
			{
				DataTable dt = _userData.Tables[0].Copy();

				foreach(DataRow dr in dt.Rows)
				{
					try
					{
						ultraComboEditor3.Items.Add(dr["USERID"],dr["NAME"].ToString());
					}
					catch(Exception e)
					{
						Debug.WriteLine(e.ToString());
					}
				}

			}		
		}

		/// <summary>
		/// Loads every authorization row ordered by login ID into _auData; the first Query replaces
		/// it.
		/// </summary>
		private void GetAuData()
		{
			try
			{
				string strException = "";
				CallingMessage oCallingMessage = new CallingMessage();
				oCallingMessage.ServerName="PurviewManager";
				oCallingMessage.ClassName="Core.Mes.PurviewManager.PurviewManager";
				oCallingMessage.MethodName	= "SelectUAM_AUTHORIZATION";//调用存储过程的对象
				oCallingMessage.args = new object[]{" order by loginID"};
				strException	= "";
				
				_auData = ClientCommon._RemotingHelp.ExecuteMethod(oCallingMessage, ref strException) as DataSet ; //创建对象
				_selectAuError = strException;
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Creates or clears each grid value list before refilling it, so calling this again never
		/// duplicates entries. Requires _roleData and _departmentData to hold at least one table.
		/// </summary>
		private void GetPartData()
		{
			if(ultraGrid1.DisplayLayout.ValueLists.Exists("role"))
			{
				this.ultraGrid1.DisplayLayout.ValueLists["role"].ValueListItems.Clear();
			}
			else
			{
				this.ultraGrid1.DisplayLayout.ValueLists.Add("role");
			}

			ValueListItem vli;

			foreach(DataRow dr in _roleData.Tables[0].Rows)
			{
				vli = new ValueListItem();
				vli.DisplayText=dr["ROLENAME"].ToString();
				vli.DataValue=dr["ROLEID"];
				this.ultraGrid1.DisplayLayout.ValueLists["role"].ValueListItems.Add(vli);
			}

			if(ultraGrid1.DisplayLayout.ValueLists.Exists("department"))
			{
				this.ultraGrid1.DisplayLayout.ValueLists["department"].ValueListItems.Clear();
			}
			else
			{
				this.ultraGrid1.DisplayLayout.ValueLists.Add("department");
			}
			
			foreach(DataRow dr in _departmentData.Tables[0].Rows)
			{
				vli = new ValueListItem();
				vli.DisplayText=dr["DEPARTMENTNAME"].ToString();
				vli.DataValue=dr["DEPARTMENTID"];
				this.ultraGrid1.DisplayLayout.ValueLists["department"].ValueListItems.Add(vli);
			}
		}

		/// <summary>
		/// Uses the same create-or-clear pattern for the "name" list, mapping USERID to NAME;
		/// requires _userData to be loaded.
		/// </summary>
		private void GetUserDataInGrid()
		{
			if(ultraGrid1.DisplayLayout.ValueLists.Exists("name"))
			{
				this.ultraGrid1.DisplayLayout.ValueLists["name"].ValueListItems.Clear();
			}
			else
			{
				this.ultraGrid1.DisplayLayout.ValueLists.Add("name");
			}
			
			ValueListItem vli;

			foreach(DataRow dr in _userData.Tables[0].Rows)
			{
				vli = new ValueListItem();
				vli.DisplayText=dr["NAME"].ToString();
				vli.DataValue=dr["USERID"];
				this.ultraGrid1.DisplayLayout.ValueLists["name"].ValueListItems.Add(vli);
			}
		}

		/// <summary>
		/// Copies the active row into the edit area. Cells are read by index, not key, so the
		/// band's column order decides where each value goes: cell 0 to the login box, 3 to the
		/// password box, 2 to the employee combo and 1 to the role combo. A null cell value throws
		/// and is only logged.
		/// </summary>
		private void ultraGrid1_AfterRowActivate(object sender, System.EventArgs e)
		{
			try
			{
				if(this.ultraGrid1.ActiveRow==null)
					return;
				Infragistics.Win.UltraWinGrid.UltraGridRow ugr = this.ultraGrid1.ActiveRow;
				this.ultraTextEditor2.Text = ugr.Cells[0].Value.ToString();
				this.ultraTextEditor4.Text = ugr.Cells[3].Value.ToString();
				this.ultraComboEditor3.Value = ugr.Cells[2].Value.ToString();
				this.ultraComboEditor2.Value = ugr.Cells[1].Value.ToString();
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Sets the employee combo to column 2 of the user row whose column 0 equals the active
		/// row's cell 2; requires an active row.
		/// </summary>
		private void Usering()
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow ugr = this.ultraGrid1.ActiveRow;
			if(_userData!=null && _userData.Tables.Count>0)
			{
				for(int i=0;i<_userData.Tables[0].Rows.Count;i++)
				{
					if(_userData.Tables[0].Rows[i][0].ToString()==ugr.Cells[2].Value.ToString())
					{
						this.ultraComboEditor3.Value = _userData.Tables[0].Rows[i][2];
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// Looks up USERID by the employee combo's display text and stores it in userid; leaves
		/// userid unchanged when no name matches.
		/// </summary>
		private void Userid()
		{
			if(_userData!=null && _userData.Tables.Count>0)
			{
				for(int i=0;i<_userData.Tables[0].Rows.Count;i++)
				{
					if(_userData.Tables[0].Rows[i]["NAME"].ToString()==ultraComboEditor3.Text)
					{
						userid = _userData.Tables[0].Rows[i]["USERID"].ToString();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Shows the ROLENAME of the role whose ROLEID equals the active row's cell 1; requires an
		/// active row.
		/// </summary>
		private void Roleing()
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow ugr = this.ultraGrid1.ActiveRow;
			if(_roleData!=null && _roleData.Tables.Count>0)
			{
				for(int i=0;i<_roleData.Tables[0].Rows.Count;i++)
				{
					if(_roleData.Tables[0].Rows[i]["ROLEID"].ToString()==ugr.Cells[1].Value.ToString())
					{
						this.ultraComboEditor2.Value = _roleData.Tables[0].Rows[i]["ROLENAME"];
						return;
					}
				}
			}
		}

		/// <summary>
		/// Matches ROLENAME against the role combo's value and stores that role's ROLEID in roleid;
		/// roleid is unchanged if nothing matches.
		/// </summary>
		private void Roleid()
		{
			if(_roleData!=null && _roleData.Tables.Count>0)
			{
				for(int i=0;i<_roleData.Tables[0].Rows.Count;i++)
				{
					if(_roleData.Tables[0].Rows[i]["ROLENAME"].ToString()==ultraComboEditor2.Value.ToString())
					{
						roleid = _roleData.Tables[0].Rows[i]["ROLEID"].ToString();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Dispatches on the tool key; these keys must match the ButtonTool keys created in
		/// InitializeComponent.
		/// </summary>
		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			switch(e.Tool.Key)
			{
				case "add":
					this.Add();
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
				case "close":
					this.Close();
					break;
				// Resets the search to the operator's own departments with the role filter off.
				// The login text is moved into Tag rather than discarded, so the SET button on
				// ultLoginID can restore it.
				case "back":
					this.ultraToolbarsManager1.Toolbars[0].Tools["back"].SharedProps.Visible=false;
					ultraCheckEditor1.CheckedValue=true;
					ultraCheckEditor2.CheckedValue=false;
					if(ultLoginID.Text.Trim().Length > 0)
					{
						ultLoginID.Tag = ultLoginID.Text.Trim();
						ultLoginID.Text = "";
					}
					ultraTextEditor1.Enabled=true;
					ultraTextEditor1.Text=operDepartname;
					ultraTextEditor1.Tag=allDept;
					this.Query();
					break;
				case "leadin":
					try 
					{
						// Writes the grid to an .xls file named after the form caption at the root
						// of drive C, then opens it with the program the shell associates with
						// that extension; any failure is shown to the user.
						string path = string.Format(@"c:\{0}.xls", this.Text);
						ultraGridExcelExporter1.Export(ultraGrid1, path);
						ProcessStartInfo myProcess = new ProcessStartInfo(path);
						myProcess.WorkingDirectory = System.IO.Path.GetDirectoryName(path);
						System.Diagnostics.Process.Start(myProcess);
					}
						catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					break;
				case "LOCK":
                    LOCK();
					break;
                case "UNLOCK":
                    UNLOCK();
					break;
			}
		}
        #region LOCK 账户注销
        /// <summary>
        /// Locks the active account through the generic updateData server call, setting lockstatus
        /// to '1' and overwriting PASSWD with a fixed value. The login ID has single quotes doubled
        /// so it stays inside the SQL literal. The result is cast to int and 0 counts as failure.
        /// The grid is not refreshed, so STATUS shows the old value until the next query.
        /// </summary>
        private void LOCK()
        {
            if (this.ultraGrid1.ActiveRow == null)
            {
                MessageBox.Show("请选择需要操作的帐户！");
                return;
            }
            Infragistics.Win.UltraWinGrid.UltraGridRow ugr = this.ultraGrid1.ActiveRow;
            string LoginId = ugr.Cells[0].Value.ToString();//账户
            string sUpdatStr = "update UAM_AUTHORIZATION t set t.lockstatus = '1',PASSWD = 'XXXXXX' where t.loginid = '" + LoginId.Replace("'", "''") + "'";

            #region
            CallingMessage sendMessage = new CallingMessage();
            sendMessage.ServerName = "TurnoffReport";
            sendMessage.ClassName = "Core.TelreNex.Server.TurnoffReport.TurnoffSCC_ZL";
            sendMessage.MethodName = "updateData";
            string strException;
            object curStatus;
            sendMessage.args = new object[1] { sUpdatStr };

            strException = "";
            curStatus = ClientCommon._RemotingHelp.ExecuteMethod(sendMessage, ref strException);
            if (strException != "")
            {
                MessageBox.Show("注销失败! \n" + strException);
                return;
            }

            if ((int)curStatus == 0)
            {
                MessageBox.Show("注销失败!");
                return;
            }
            else
            {
                MessageBox.Show("注销成功!");
            }
            #endregion 
        }
        #endregion 账户注销

        #region UNLOCK 账户启用
        /// <summary>
        /// Reverses LOCK: lockstatus goes back to '0' and PASSWD is set to Passwd.Hash(LoginId,
        /// "1"), so the password is computed from the account's own login ID. Error handling and
        /// the int result check follow LOCK.
        /// </summary>
        private void UNLOCK()
        {
            if (this.ultraGrid1.ActiveRow == null)
            {
                MessageBox.Show("请选择需要操作的帐户！");
                return;
            }
            Infragistics.Win.UltraWinGrid.UltraGridRow ugr = this.ultraGrid1.ActiveRow;
            string LoginId = ugr.Cells[0].Value.ToString();//账户
            string sUpdatStr = "update UAM_AUTHORIZATION t set t.lockstatus = '0',PASSWD = '" + Passwd.Hash(LoginId, "1") + "' where t.loginid = '" + LoginId.Replace("'", "''") + "'";

            #region
            CallingMessage sendMessage = new CallingMessage();
            sendMessage.ServerName = "TurnoffReport";
            sendMessage.ClassName = "Core.TelreNex.Server.TurnoffReport.TurnoffSCC_ZL";
            sendMessage.MethodName = "updateData";
            string strException;
            object curStatus;
            sendMessage.args = new object[1] { sUpdatStr };

            strException = "";
            curStatus = ClientCommon._RemotingHelp.ExecuteMethod(sendMessage, ref strException);
            if (strException != "")
            {
                MessageBox.Show("启用失败! \n" + strException);
                return;
            }

            if ((int)curStatus == 0)
            {
                MessageBox.Show("启动失败!");
                return;
            }
            else
            {
                MessageBox.Show("启用成功!");
            }
            #endregion 
        }
        #endregion 账户启用

        /// <summary>
        /// Validates in a fixed order (login, role, employee, department permission, password) and
        /// stops at the first failure. The server receives an ArrayList of login ID, role value,
        /// employee value and password, and only a result of exactly 1 counts as success. On
        /// success the row is added to the grid locally instead of re-querying.
        /// </summary>
        private void Add()
		{
			if(ultraTextEditor2.Text.Trim()=="")
			{
				MessageBox.Show("请输入登录帐号！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			if(ultraComboEditor2.Value==null)
			{
				MessageBox.Show("请选择角色！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			if(ultraComboEditor3.Value==null)
			{
				MessageBox.Show("请选择用户！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			// Resolves the chosen employee's department for the allDept check, so an operator
			// outside ROOT cannot create an account for a user in another department.
			GetCombo3Dept();
            if (operDepart != "ROOT")
            {
                if (allDept.IndexOf("'" + SelComboDept + "'")<0)
                {
                    MessageBox.Show("你没有配置该用户的权限，请重新选择!");
                    return;
                }
            }
			if(ultraTextEditor4.Text.Trim()=="")
			{
				MessageBox.Show("请输入登录密码！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			// These fill userid and roleid, but the values sent below come directly from the
			// combos.
			Roleid();
			Userid();
			ArrayList args=new ArrayList();
			args.Add(ultraTextEditor2.Text.Trim());
			args.Add(ultraComboEditor2.Value.ToString().Trim());
			args.Add(ultraComboEditor3.Value.ToString().Trim());
			args.Add(ultraTextEditor4.Text.Trim());

			//保存数据
			try
			{
				CallingMessage oCallingMessage = new CallingMessage();
				oCallingMessage.ServerName="PurviewManager";
				oCallingMessage.ClassName="Core.Mes.PurviewManager.PurviewManager";
				oCallingMessage.MethodName = "InsertUAM_AUTHORIZATION";  
				oCallingMessage.args = new object[] {args}; 
				// Add is the only call here that sets ServerType; the other calls leave it at its
				// default.
				oCallingMessage.ServerType=MesServerType.ClientServer;
				String strException	= "";

				object oValue =  ClientCommon._RemotingHelp.ExecuteMethod(oCallingMessage, ref strException);
				if(strException != "")
				{
					MessageBox.Show("新增失败! \n" + strException);
					return;
				}
					
				if((int)oValue != 1)
				{
					MessageBox.Show("新增失败!");
					return;
				}
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
				return;
			}
			// Reloads departments before the local row is built.
			GetDepartmentData();
			Infragistics.Win.UltraWinGrid.UltraGridRow addNewRow = this.ultraGrid1.DisplayLayout.Bands[0].AddNew();
			addNewRow.Cells["LOGINID"].Value=args[0];
			addNewRow.Cells["ROLEID"].Value=args[1];
			addNewRow.Cells["USERID"].Value=args[2];
			addNewRow.Cells["PASSWD"].Value=args[3];

			// The first user row with the same USERID supplies DEPARTMENTID and WORKPOS; if none
			// matches, those cells stay empty.
			foreach(DataRow dr in _userData.Tables[0].Rows)
			{
				if(dr["USERID"].ToString()==args[2].ToString())
				{
					
					addNewRow.Cells["DEPARTMENTID"].Value=dr["DEPARTMENTID"].ToString();
					addNewRow.Cells["WORKPOS"].Value=dr["WORKPOS"].ToString();
					break;
				}
			}
			foreach(DataRow dr in _roleData.Tables[0].Rows)
			{
				if(dr["ROLEID"].ToString()==args[1].ToString())
				{
					addNewRow.Cells["ROLEMEMO"].Value=dr["MEMO"].ToString();
					break;
				}
			}
			this.ultraGrid1.Update();
		}

		/// <summary>
		/// Deletes the active account on the server, then removes the row from the grid and
		/// activates the row now at the same index. Outside ROOT, the row's DEPARTMENTID must
		/// appear quoted in allDept.
		/// </summary>
		private void Del()
		{
			int currIndex = 0; 
			Infragistics.Win.UltraWinGrid.UltraGridRow delRow=this.ultraGrid1.ActiveRow;
			if(delRow==null)
			{
				MessageBox.Show("请选择要删除的帐户!","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
            if (operDepart != "ROOT")
            {
                if (allDept.IndexOf("'" + delRow.Cells["DEPARTMENTID"].Value.ToString() + "'")<0)
                {
                    MessageBox.Show("你没有删除该帐户的权限，请重新选择!");
                    return;
                }
            }
				
			// Answering No stops here, before any server call.
			if(MessageBox.Show("是否确认删除选中的帐户?","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
				return;
			//删除数据
			try
			{
                currIndex = delRow.Index;

                // The condition string keys the delete on LOGINID, with single quotes in the value
                // doubled.
                string toDeleteKey = " where LOGINID = '" + delRow.Cells[0].Value.ToString().Replace("'", "''") + "'";
                CallingMessage oCallingMessage = new CallingMessage();
				oCallingMessage.ServerName="PurviewManager";
				oCallingMessage.ClassName="Core.Mes.PurviewManager.PurviewManager";
				oCallingMessage.MethodName = "DeleteUAM_AUTHORIZATION";  
				oCallingMessage.args = new object[] {toDeleteKey}; 
				String strException	= "";

				object oValue =  ClientCommon._RemotingHelp.ExecuteMethod(oCallingMessage, ref strException);
				if(strException != "")
				{
					MessageBox.Show("删除失败! \n" + strException);
					return;
				}
					
				// Any result other than 1 is reported as failure and the grid is left as it was.
				if((int)oValue != 1)
				{
					MessageBox.Show("删除失败!");
					return;
				}
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
				return;
			}
			// Delete(false) removes the row without the grid's own prompt, because a confirmation
			// was already shown.
			this.ultraGrid1.ActiveRow.Delete(false);
			this.ultraGrid1.UpdateData();
			// Example: deleting index 4 of 5 rows leaves 4, so Rows[4] throws and the catch
			// activates Rows[3]; deleting the only row leaves nothing to activate.
			try
			{
				this.ultraGrid1.Rows[currIndex].Activate();
			}
			catch
			{
				int rowCount = this.ultraGrid1.Rows.Count;
				if(rowCount > 0)
					this.ultraGrid1.Rows[rowCount -1].Activate();
			}
		}

		/// <summary>
		/// Saves the edit area over the active row. The login ID is the key and cannot change, so
		/// the box must match the row's LOGINID. Outside ROOT, both the newly chosen employee's
		/// department and the row's current department must be in allDept, so an operator can
		/// neither move an account into nor out of their departments.
		/// </summary>
		private void Edit()
		{
			try
			{
				Infragistics.Win.UltraWinGrid.UltraGridRow ugr = this.ultraGrid1.ActiveRow;
				if(this.ultraGrid1.ActiveRow==null)
				{
					// With no active row only this message is shown; the else-if chain then ends
					// without saving.
					MessageBox.Show("请选择要修改的用户!");
				}
				else if(ultraTextEditor2.Text.Trim()!=ugr.Cells["LOGINID"].Text.Trim())
				{
					MessageBox.Show("不能修改登录帐号！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				else if(ultraComboEditor2.Value==null)
				{
					MessageBox.Show("请选择角色！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				else if(ultraComboEditor3.Value==null)
				{
					MessageBox.Show("请选择用户！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				else if(ultraTextEditor4.Text.Trim()=="")
				{
					MessageBox.Show("请输入登录密码！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				else
				{
					GetCombo3Dept();
					if((allDept.IndexOf("'"+SelComboDept+"'")<0 || allDept.IndexOf("'"+ugr.Cells["DEPARTMENTID"].Value.ToString()+"'")<0) && operDepart!="ROOT")
					{
						MessageBox.Show("你没有配置这一部门用户的权限，请重新选择!");
						return;
					}
					Roleid();
					Userid();
					ArrayList args=new ArrayList();
					args.Add(ultraTextEditor2.Text.Trim());
					args.Add(ultraComboEditor2.Value.ToString());
					args.Add(ultraComboEditor3.Value.ToString().Trim());
					args.Add(ultraTextEditor4.Text.Trim());

					//保存改变数据
					try
					{
						CallingMessage oCallingMessage = new CallingMessage();
						oCallingMessage.ServerName="PurviewManager";
						oCallingMessage.ClassName="Core.Mes.PurviewManager.PurviewManager";
						oCallingMessage.MethodName = "UpdateUAM_AUTHORIZATION";  
						oCallingMessage.args = new object[] {args}; 
						String strException = "";

						object oValue =  ClientCommon._RemotingHelp.ExecuteMethod(oCallingMessage, ref strException);
						if(strException != "")
						{
							MessageBox.Show("修改失败 \n" + strException);
							return;
						}
					
						// On a result of 1 the grid row is updated in place, with the same
						// department, post and memo lookups as Add.
						if((int)oValue != 1)
						{
							MessageBox.Show("修改失败");
							return;
						}
					}
					catch(Exception ex)
					{
						Debug.WriteLine(ex.ToString());
						return;
					}
					ugr.Cells["LOGINID"].Value=args[0];
					ugr.Cells["ROLEID"].Value=args[1];
					ugr.Cells["USERID"].Value=args[2];
					ugr.Cells["PASSWD"].Value=args[3];

					foreach(DataRow dr in _userData.Tables[0].Rows)
					{
						if(dr["USERID"].ToString()==args[2].ToString())
						{
					
							ugr.Cells["DEPARTMENTID"].Value=dr["DEPARTMENTID"].ToString();
							ugr.Cells["WORKPOS"].Value=dr["WORKPOS"].ToString();
							break;
						}
					}
					foreach(DataRow dr in _roleData.Tables[0].Rows)
					{
						if(dr["ROLEID"].ToString()==args[1].ToString())
						{
							ugr.Cells["ROLEMEMO"].Value=dr["MEMO"].ToString();
							break;
						}
					}
					this.ultraGrid1.UpdateData();
				}
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Requires at least one active criterion: a checked department with a name, a checked role
		/// with a value, or a login ID. When the department filter is used, a non-ROOT operator may
		/// select neither ROOT nor any department whose quoted ID is missing from allDept. Shows
		/// the back button after refreshing.
		/// </summary>
		private void Query()
		{
			if(!(ultraCheckEditor1.Checked==true && ultraTextEditor1.Text!="" ||
				ultraCheckEditor2.Checked==true && ultraComboEditor1.Text!="" || 
				ultLoginID.Text.Trim().Length > 0))
			{
				MessageBox.Show("请选择要查询的部门、角色或帐号！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			//判断你是否有查询选中部门的权限
			if(ultraCheckEditor1.Checked==true && ultraTextEditor1.Text!="")
			{
				// Maps the department name in the box to its ID in selDept.
				GetSelDept();
				if(selDept=="ROOT")
				{
					if(operDepart!="ROOT")
					{
						MessageBox.Show("你没有查看整个公司的权限,请重新选择!");
						return;
					}
				}
				if(operDepart!="ROOT" && allDept.IndexOf("'"+selDept+"'") < 0)
				{
					MessageBox.Show("你没有查看这一部门的权限,请重新选择!");
					return;
				}
			}
			RefreshGrid();
			this.ultraToolbarsManager1.Toolbars[0].Tools["back"].SharedProps.Visible=true;
		}

		/// <summary>
		/// Asks the server for the authorization rows matching the condition from GetRefreshWhere
		/// and binds table 0 to the grid. If the result is not a DataSet, _auData becomes null, the
		/// error text is shown, and the grid keeps its previous data.
		/// </summary>
		private void RefreshGrid()
		{
			string selectStr="";
			selectStr=GetRefreshWhere();

			try
			{
				string strException = "";
				CallingMessage oCallingMessage = new CallingMessage();
				oCallingMessage.ServerName="PurviewManager";
				oCallingMessage.ClassName="Core.Mes.PurviewManager.PurviewManager";
				oCallingMessage.MethodName	= "GetUAM_AUTHORIZATION"; //调用存储过程的对象
				oCallingMessage.args = new object[]{selectStr};
				strException	= "";
				
				_auData = ClientCommon._RemotingHelp.ExecuteMethod(oCallingMessage, ref strException) as DataSet ; //创建对象
				_selectAuError = strException;
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
			if(_auData==null)
			{
				MessageBox.Show("查询失败! \n" + _selectAuError);
				return;
			}
			this.ultraGrid1.DataSource=_auData.Tables[0];
			this.ultraGrid1.UpdateData();
		}

		/// <summary>
		/// Builds a condition from the enabled filters, each clause starting with AND; with no
		/// filter it returns an empty string. Example: department Tag "'D1'" plus login "u1" gives
		/// "AND B.DEPARTMENTID IN ('D1') AND A.LOGINID = 'u1'".
		/// </summary>
		private string GetRefreshWhere()
		{
			string selectStr = "";
			// The department Tag is inserted as it stands, so it must already be a quoted list; it
			// comes from allDept or from the department dialog's SelectedID.
			if(ultraTextEditor1.Enabled &&
				ultraCheckEditor1.Checked==true &&
				ultraTextEditor1.Text!="" &&
				ultraTextEditor1.Tag.ToString().Length > 0)
			{
				selectStr=selectStr+"AND B.DEPARTMENTID IN ("+ultraTextEditor1.Tag+")";
			}
			if(ultraComboEditor1.Enabled &&
				ultraCheckEditor2.Checked==true &&
				ultraComboEditor1.Text!="")
			{
				selectStr=selectStr+" AND A.ROLEID = '"+ultraComboEditor1.Value.ToString().Replace("'", "''") +"'";
			}
			if(ultLoginID.Text.Trim().Length > 0)
			{
				selectStr=selectStr+" AND A.LOGINID = '"+ultLoginID.Text.Trim().Replace("'", "''")+"'";
			}
			return selectStr;
		}

		/// <summary>
		/// When the role filter combo's value matches a ROLENAME, replaces it with that role's
		/// ROLEID.
		/// </summary>
		private void roling_c1()
		{
			if(_roleData!=null && _roleData.Tables.Count>0)
			{
				for(int i=0;i<_roleData.Tables[0].Rows.Count;i++)
				{
					if(_roleData.Tables[0].Rows[i]["ROLENAME"].ToString()==ultraComboEditor1.Value.ToString())
					{
						this.ultraComboEditor1.Value = _roleData.Tables[0].Rows[i]["ROLEID"];
						return;
					}
				}
			}
		}

		/// <summary>
		/// Returns the USERIDs of users in the departments held by ultraTextEditor1.Tag when that
		/// box is enabled, or of all users otherwise. It loads users first if the cache is empty
		/// and returns null when that load fails. The RowFilter is set on the DefaultView of the
		/// shared _userData table, so it stays in place after this returns.
		/// </summary>
		private ArrayList GetUserID()
		{
			ArrayList algs = new ArrayList();
			DataTable dt = null;
			if(_userData==null && GetUserData()==null)
				dt = null;
			else
				dt = _userData.Tables[0];

			if(dt!=null)
			{
				if(ultraTextEditor1.Enabled && ultraTextEditor1.Tag!=null)
				{
					string depStr = ultraTextEditor1.Tag.ToString();
					string filterStr = "DEPARTMENTID in ("+depStr+")";
					dt.DefaultView.RowFilter=filterStr;
				}
				for(int i=0;i<dt.DefaultView.Count;i++)
				{
					algs.Add(dt.DefaultView[i]["USERID"].ToString());
				}
				return algs;
			}
			else
				return null;
		}

        //查看是否是系统管理员
		private bool CheckRoleID()
		{
			// Looks up the signed-in login ID in _auData and returns true only when the first
			// matching row's ROLEID is "001"; a missing row or any exception gives false.
			try
			{
				string loginID = ClientCommon._UserInfo.LoginID;
				// Single quotes are doubled so the login ID stays inside the Select filter
				// literal.
				DataRow[] drs = _auData.Tables[0].Select("LOGINID = '"+(loginID == null ? null : loginID.Replace("'", "''"))+"'");
				if(drs.Length > 0)
				{
					if(drs[0]["ROLEID"].ToString() == "001")
					{
						return true;
					}
				}
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
			return false;
		}

		/// <summary>
		/// Places a dialog just below and right of the mouse cursor, shifting it back when it would
		/// run past the primary screen's right or bottom edge. Example: cursor (1800, 1000), dialog
		/// 300×200, screen 1920×1080: an x overflow of 180 gives x = 1620; a y overflow of
		/// 1000+200-1080+30 = 150 gives y = 860, keeping the bottom edge 20 pixels above the
		/// screen's.
		/// </summary>
		private Point GetChildWindowLocation(Size ChildWindowSize)
		{
			int x = Cursor.Position.X + ChildWindowSize.Width - Screen.PrimaryScreen.Bounds.Width;
			int y = Cursor.Position.Y + ChildWindowSize.Height - Screen.PrimaryScreen.Bounds.Height + 30;
			if ( x > 0 )
				x = Cursor.Position.X - x;
			else
				x = Cursor.Position.X;

			if(y > 0)
				y = Cursor.Position.Y - y +10;
			else
				y = Cursor.Position.Y + 10;

			return new Point(x,y);
		}

		/// <summary>
		/// Opens the user picker with the cached users and departments and takes its selection only
		/// if it reports a change. It then re-checks the department permission; outside ROOT, a
		/// user from another department is cleared from the combo.
		/// </summary>
		private void ultraComboEditor3_EditorButtonClick_1(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			FrmSelUserID frm = new FrmSelUserID();
			frm._departmentData=_departmentData;
			frm._userData = _userData;
			frm.Location=GetChildWindowLocation(frm.Size);
			frm.ShowDialog();
			if(frm._changFlag)
			{
				ultraComboEditor3.Value=frm._currSelectID;
			}
			GetCombo3Dept();
            if (operDepart != "ROOT")
            {
                if (allDept.IndexOf("'" + SelComboDept + "'")<0)
                {
                    ultraComboEditor3.Text = "";	
                    MessageBox.Show("你没有配置该用户的权限，请重新选择!");
                }
            }
		}


		/// <summary>
		/// Opens the department picker and takes its ID and name only when both are non-empty; the
		/// ID goes into Tag and later into the SQL IN clause. A department outside allDept only
		/// draws a warning here; Query is what blocks it.
		/// </summary>
		private void ultraTextEditor1_EditorButtonClick_1(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			FrmSetDepart frm = new FrmSetDepart();
			frm.Location=GetChildWindowLocation(frm.Size);
			frm.ShowDialog();
			if(frm.SelectedID!="" && frm.SelectedName!="")
			{
				ultraTextEditor1.Text=frm.SelectedName;
				ultraTextEditor1.Tag=frm.SelectedID;
				if(ultraTextEditor1.Text!="" && ultraCheckEditor1.Checked==true)
				{
					GetSelDept();
					if(operDepart!="ROOT" && allDept.IndexOf("'"+selDept+"'") < 0)
					{
						MessageBox.Show("你没有查看这一部门的权限,请重新选择!");
					}
				}
			}
		}

		/// <summary>
		/// Brings an open department maintenance window to the front instead of opening a second
		/// one; the search is by window caption, so the title text must match exactly.
		/// </summary>
		private void ultraButton1_Click(object sender, System.EventArgs e)
		{

			foreach(Form frm in this.MdiParent.MdiChildren)
			{
				if(frm.Text=="部门维护")
				{
					frm.Activate();
					return;
				}
			}
			FrmDepartment fm = new FrmDepartment();
			fm.MdiParent = this.ParentForm;
			fm.Show();
		}

		/// <summary>
		/// Opens role maintenance modally with the cached roles, then reloads the assignable roles
		/// and combos so that roles changed there appear.
		/// </summary>
		private void ultraButton2_Click(object sender, System.EventArgs e)
		{
			FrmRole frm = new FrmRole();
			frm._roleData=this._roleData;
			frm._selectSQL = _selectRoleError;
			frm.IsAdminFlag = IsAdminFlag;//如果是超级权限

            frm.Location = GetChildWindowLocation(frm.Size);

            frm.ShowDialog(this);
			GetFitRole();
			InitCombo();
		}

		/// <summary>
		/// Enables the department box together with its check box; GetRefreshWhere ignores the box
		/// while it is disabled.
		/// </summary>
		private void ultraCheckEditor1_CheckedChanged(object sender, System.EventArgs e)
		{
			ultraTextEditor1.Enabled=ultraCheckEditor1.Checked;
		}

		/// <summary>
		/// Enables the role filter combo together with its check box; GetRefreshWhere ignores the
		/// combo while it is disabled.
		/// </summary>
		private void ultraCheckEditor2_CheckedChanged(object sender, System.EventArgs e)
		{
			ultraComboEditor1.Enabled=ultraCheckEditor2.Checked;
		}

	
		/// <summary>
		/// Asks the server for the child departments of operDepart and builds allDept from that
		/// value plus operDepart itself, wrapped in single quotes. With no children, operDepart
		/// "D1" gives "'D1'". A failed call leaves allDept empty, so every department check fails
		/// for non-ROOT operators.
		/// </summary>
		private void GetChildDept()
		{
			try
			{
				string strException = "";
                //通过该部门获取该部门下的子部门及该部门本身
                DataSet ds = ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager",
					"Core.Mes.PurviewManager.UAM_USER","SelectChildDept", new object[]{operDepart},
					ref strException) as DataSet; 
                if (ds.Tables[0].Rows[0][0].ToString() != "")
                {
                    allDept = "'" + ds.Tables[0].Rows[0][0].ToString() + "'" + operDepart + "'";
                }
                else
                    allDept = "'" + operDepart + "'";
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Maps the department name shown in ultraTextEditor1 to its DEPARTMENTID, stopping at the
		/// first match; selDept keeps its earlier value when nothing matches or the filter is off.
		/// </summary>
		private void GetSelDept()
		{
			try
			{
				if(ultraTextEditor1.Text!="" && ultraCheckEditor1.Checked)
				{
					DataTable dt = _departmentData.Tables[0].Copy();
					foreach(DataRow dr in dt.Rows)
					{
						if(dr["DEPARTMENTNAME"].ToString() == ultraTextEditor1.Text)
						{
							selDept = dr["DEPARTMENTID"].ToString();
							return;
						}
					}
				}	
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Runs the picker's permission check whenever the selection changes, clearing a user
		/// outside allDept.
		/// </summary>
		private void ultraComboEditor3_SelectionChanged(object sender, System.EventArgs e)
		{
			GetCombo3Dept();
            if (operDepart != "ROOT")
            {
                if (allDept.IndexOf("'" + SelComboDept + "'")<0)
                {
                    ultraComboEditor3.Text = "";
                    MessageBox.Show("你没有配置该用户的权限，请重新选择!");
                }
            }
		}

		/// <summary>
		/// The SET button toggles the login filter: non-empty text is stashed in Tag and cleared,
		/// and an empty box gets the stashed value back.
		/// </summary>
		private void ultLoginID_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			try
			{
				if(e.Button.Key=="SET")
				{
					if(this.ultLoginID.Text.Trim().Length > 0)
					{
						this.ultLoginID.Tag = this.ultLoginID.Text.Trim();
						this.ultLoginID.Text="";
					}
					else
					{
						if(this.ultLoginID.Tag!=null)
							this.ultLoginID.Text = this.ultLoginID.Tag.ToString();
					}
				}
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Unchecking turns filtering off and also clears any filters already applied, so hidden
		/// rows reappear.
		/// </summary>
		private void CHK_GL_CheckedChanged(object sender, EventArgs e)
		{
			if(CHK_GL.Checked == true)
				ultraGrid1.DisplayLayout.Bands[0].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True ;

			else
			{
				ultraGrid1.DisplayLayout.Bands[0].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False  ;

				ultraGrid1.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
			}
		}

		/// <summary>
		/// Clicking the combo opens the same picker as its editor button, followed by the same
		/// permission check.
		/// </summary>
		private void ultraComboEditor3_Click(object sender, EventArgs e)
		{
			FrmSelUserID frm = new FrmSelUserID();
			frm._departmentData=_departmentData;
			frm._userData = _userData;
			frm.Location=GetChildWindowLocation(frm.Size);
			frm.ShowDialog();
			if(frm._changFlag)
			{
				ultraComboEditor3.Value=frm._currSelectID;
			}
			GetCombo3Dept();
            if (operDepart != "ROOT")
            {
                if (allDept.IndexOf("'" + SelComboDept + "'")<0)
                {
                    ultraComboEditor3.Text = "";	
                    MessageBox.Show("你没有配置该用户的权限，请重新选择!");
                }
            }
		}
	}
}
