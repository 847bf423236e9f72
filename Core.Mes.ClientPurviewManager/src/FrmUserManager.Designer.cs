namespace Core.Mes.ClientPurviewManager
{
    partial class FrmUserManager
    {
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private System.Windows.Forms.Panel FrmUserManager_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private System.Windows.Forms.Panel panel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ulcmeSex;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultxtUserNo;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultxtUserName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultxtAge;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultxtGW;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultxtZW;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultxtPhono;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultxtMemo;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ulcmeDepartment;
        private System.Windows.Forms.ToolTip toolTip1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor8;
        private Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter ultraGridExcelExporter1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultxtEmail;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultLoginID;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor CHK_GL;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Toolbar1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("query");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("add");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("del");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("back");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("leadin");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("add");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("del");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("query");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("back");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("leadin");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("USERID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DEPARTMENTID", -1, null, 1, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SEX");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AGE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("COMPUTERIP");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HOMEPHONE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WORKPOS");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WORKJOB");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MEMO");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EMAIL");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PD", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.panel1 = new System.Windows.Forms.Panel();
            this._panel1_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._panel1_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panel1_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panel1_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.FrmUserManager_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.ultxtEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ulcmeDepartment = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultxtMemo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultxtPhono = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultxtZW = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultxtGW = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultxtAge = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultxtUserName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultxtUserNo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulcmeSex = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ultLoginID = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor8 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraCheckEditor1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ultraGridExcelExporter1 = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter();
            this.CHK_GL = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.FrmUserManager_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
            this.ultraExpandableGroupBox1.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ulcmeDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtMemo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtPhono)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtZW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtGW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtAge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtUserNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ulcmeSex)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultLoginID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor8)).BeginInit();
            this.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(1012, 32);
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
            this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.Text = "Toolbar1";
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
            buttonTool7});
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            buttonTool8.SharedProps.Caption = "新增(&A)";
            buttonTool8.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool8.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            buttonTool9.SharedProps.Caption = "修改(&U)";
            buttonTool9.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool9.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            buttonTool10.SharedProps.Caption = "删除(&D)";
            buttonTool10.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool10.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            buttonTool11.SharedProps.Caption = "查询(&Q)";
            buttonTool11.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool11.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlQ;
            buttonTool12.SharedProps.Caption = "关闭(&E)";
            buttonTool12.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool12.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            buttonTool13.SharedProps.Caption = "返回(&B)";
            buttonTool13.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool13.SharedProps.Visible = false;
            buttonTool14.SharedProps.Caption = "导入EXCEL";
            buttonTool14.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _panel1_Toolbars_Dock_Area_Right
            // 
            this._panel1_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panel1_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._panel1_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._panel1_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panel1_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1012, 25);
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
            this._panel1_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1012, 25);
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
            this._panel1_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1012, 0);
            this._panel1_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // FrmUserManager_Fill_Panel
            // 
            this.FrmUserManager_Fill_Panel.Controls.Add(this.ultraGrid1);
            this.FrmUserManager_Fill_Panel.Controls.Add(this.ultraExpandableGroupBox1);
            this.FrmUserManager_Fill_Panel.Controls.Add(this.panel2);
            this.FrmUserManager_Fill_Panel.Controls.Add(this.panel1);
            this.FrmUserManager_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.FrmUserManager_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FrmUserManager_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.FrmUserManager_Fill_Panel.Name = "FrmUserManager_Fill_Panel";
            this.FrmUserManager_Fill_Panel.Size = new System.Drawing.Size(1012, 733);
            this.FrmUserManager_Fill_Panel.TabIndex = 0;
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.Cursor = System.Windows.Forms.Cursors.Hand;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn1.Header.Caption = "员工编号";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 80;
            ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn2.Header.Caption = "部门";
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridColumn2.Width = 100;
            ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn3.Header.Caption = "姓名";
            ultraGridColumn3.Header.VisiblePosition = 5;
            ultraGridColumn3.Width = 80;
            ultraGridColumn4.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn4.Header.Caption = "性别";
            ultraGridColumn4.Header.VisiblePosition = 6;
            ultraGridColumn4.Width = 60;
            ultraGridColumn5.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn5.Header.Caption = "年龄";
            ultraGridColumn5.Header.VisiblePosition = 7;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn6.Header.Caption = "机器地址";
            ultraGridColumn6.Header.VisiblePosition = 8;
            ultraGridColumn6.Width = 80;
            ultraGridColumn7.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn7.Header.Caption = "联系电话";
            ultraGridColumn7.Header.VisiblePosition = 9;
            ultraGridColumn7.Width = 100;
            ultraGridColumn8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn8.Header.Caption = "岗位";
            ultraGridColumn8.Header.VisiblePosition = 3;
            ultraGridColumn8.Width = 100;
            ultraGridColumn9.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn9.Header.Caption = "职务";
            ultraGridColumn9.Header.VisiblePosition = 4;
            ultraGridColumn9.Width = 100;
            ultraGridColumn10.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn10.Header.Caption = "备注";
            ultraGridColumn10.Header.VisiblePosition = 11;
            ultraGridColumn10.Width = 100;
            ultraGridColumn11.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn11.Header.Caption = "邮件地址";
            ultraGridColumn11.Header.VisiblePosition = 10;
            ultraGridColumn11.Width = 100;
            ultraGridColumn12.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn12.Header.Caption = "上级部门";
            ultraGridColumn12.Header.VisiblePosition = 1;
            ultraGridColumn12.Width = 100;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12});
            ultraGridBand1.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            ultraGridBand1.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.RowIndex;
            ultraGridBand1.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
            this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            this.ultraGrid1.DisplayLayout.Override.MinRowHeight = 21;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.RowIndex;
            this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Location = new System.Drawing.Point(0, 88);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(1012, 477);
            this.ultraGrid1.TabIndex = 2;
            this.ultraGrid1.Text = "ultraGrid1";
            // 
            // ultraExpandableGroupBox1
            // 
            this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.ultraExpandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(1012, 168);
            this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(0, 565);
            this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
            this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(1012, 168);
            this.ultraExpandableGroupBox1.SupportThemes = false;
            this.ultraExpandableGroupBox1.TabIndex = 3;
            this.ultraExpandableGroupBox1.Text = "编辑区域";
            this.ultraExpandableGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.XP;
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.panel3);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 22);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(1008, 144);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Gainsboro;
            this.panel3.Controls.Add(this.flowLayoutPanel1);
            this.panel3.Controls.Add(this.ultxtEmail);
            this.panel3.Controls.Add(this.ultraLabel1);
            this.panel3.Controls.Add(this.ulcmeDepartment);
            this.panel3.Controls.Add(this.ultxtMemo);
            this.panel3.Controls.Add(this.ultxtPhono);
            this.panel3.Controls.Add(this.ultxtZW);
            this.panel3.Controls.Add(this.ultxtGW);
            this.panel3.Controls.Add(this.ultxtAge);
            this.panel3.Controls.Add(this.ultxtUserName);
            this.panel3.Controls.Add(this.ultxtUserNo);
            this.panel3.Controls.Add(this.ulcmeSex);
            this.panel3.Controls.Add(this.ultraLabel11);
            this.panel3.Controls.Add(this.ultraLabel10);
            this.panel3.Controls.Add(this.ultraLabel9);
            this.panel3.Controls.Add(this.ultraLabel8);
            this.panel3.Controls.Add(this.ultraLabel7);
            this.panel3.Controls.Add(this.ultraLabel6);
            this.panel3.Controls.Add(this.ultraLabel5);
            this.panel3.Controls.Add(this.ultraLabel4);
            this.panel3.Controls.Add(this.ultraLabel3);
            this.panel3.Controls.Add(this.ultraLabel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, -8);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1008, 152);
            this.panel3.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(806, 19);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(171, 123);
            this.flowLayoutPanel1.TabIndex = 24;
            // 
            // ultxtEmail
            // 
            appearance1.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtEmail.Appearance = appearance1;
            this.ultxtEmail.AutoSize = true;
            this.ultxtEmail.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtEmail.Location = new System.Drawing.Point(560, 85);
            this.ultxtEmail.Name = "ultxtEmail";
            this.ultxtEmail.Size = new System.Drawing.Size(160, 21);
            this.ultxtEmail.TabIndex = 23;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(503, 86);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(54, 16);
            this.ultraLabel1.TabIndex = 22;
            this.ultraLabel1.Text = "邮件地址";
            // 
            // ulcmeDepartment
            // 
            this.ulcmeDepartment.AutoSize = true;
            this.ulcmeDepartment.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ulcmeDepartment.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.ulcmeDepartment.Location = new System.Drawing.Point(560, 17);
            this.ulcmeDepartment.Name = "ulcmeDepartment";
            this.ulcmeDepartment.Size = new System.Drawing.Size(160, 21);
            this.ulcmeDepartment.TabIndex = 21;
            this.ulcmeDepartment.SelectionChanged += new System.EventHandler(this.ultraComboEditor2_SelectionChanged);
            this.ulcmeDepartment.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.ultraComboEditor2_EditorButtonClick);
            // 
            // ultxtMemo
            // 
            appearance2.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtMemo.Appearance = appearance2;
            this.ultxtMemo.AutoSize = true;
            this.ultxtMemo.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtMemo.Location = new System.Drawing.Point(81, 119);
            this.ultxtMemo.Name = "ultxtMemo";
            this.ultxtMemo.Size = new System.Drawing.Size(640, 21);
            this.ultxtMemo.TabIndex = 19;
            // 
            // ultxtPhono
            // 
            appearance3.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtPhono.Appearance = appearance3;
            this.ultxtPhono.AutoSize = true;
            this.ultxtPhono.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtPhono.Location = new System.Drawing.Point(560, 51);
            this.ultxtPhono.Name = "ultxtPhono";
            this.ultxtPhono.Size = new System.Drawing.Size(160, 21);
            this.ultxtPhono.TabIndex = 18;
            // 
            // ultxtZW
            // 
            appearance4.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtZW.Appearance = appearance4;
            this.ultxtZW.AutoSize = true;
            this.ultxtZW.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtZW.Location = new System.Drawing.Point(313, 51);
            this.ultxtZW.Name = "ultxtZW";
            this.ultxtZW.Size = new System.Drawing.Size(136, 21);
            this.ultxtZW.TabIndex = 17;
            // 
            // ultxtGW
            // 
            appearance5.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtGW.Appearance = appearance5;
            this.ultxtGW.AutoSize = true;
            this.ultxtGW.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtGW.Location = new System.Drawing.Point(81, 51);
            this.ultxtGW.Name = "ultxtGW";
            this.ultxtGW.Size = new System.Drawing.Size(136, 21);
            this.ultxtGW.TabIndex = 16;
            // 
            // ultxtAge
            // 
            appearance6.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtAge.Appearance = appearance6;
            this.ultxtAge.AutoSize = true;
            this.ultxtAge.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtAge.Location = new System.Drawing.Point(313, 81);
            this.ultxtAge.Name = "ultxtAge";
            this.ultxtAge.Size = new System.Drawing.Size(136, 21);
            this.ultxtAge.TabIndex = 15;
            this.ultxtAge.Visible = false;
            // 
            // ultxtUserName
            // 
            appearance7.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtUserName.Appearance = appearance7;
            this.ultxtUserName.AutoSize = true;
            this.ultxtUserName.BackColor = System.Drawing.Color.LightCyan;
            this.ultxtUserName.Location = new System.Drawing.Point(313, 17);
            this.ultxtUserName.Name = "ultxtUserName";
            this.ultxtUserName.Size = new System.Drawing.Size(136, 21);
            this.ultxtUserName.TabIndex = 14;
            // 
            // ultxtUserNo
            // 
            appearance8.BackColor = System.Drawing.Color.LavenderBlush;
            this.ultxtUserNo.Appearance = appearance8;
            this.ultxtUserNo.AutoSize = true;
            this.ultxtUserNo.BackColor = System.Drawing.Color.LavenderBlush;
            this.ultxtUserNo.Location = new System.Drawing.Point(81, 17);
            this.ultxtUserNo.Name = "ultxtUserNo";
            this.ultxtUserNo.Size = new System.Drawing.Size(136, 21);
            this.ultxtUserNo.TabIndex = 13;
            // 
            // ulcmeSex
            // 
            this.ulcmeSex.AutoSize = true;
            this.ulcmeSex.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem3.DataValue = "男";
            valueListItem3.DisplayText = "男";
            valueListItem2.DataValue = valueListItem3;
            valueListItem2.DisplayText = "男";
            valueListItem1.DataValue = valueListItem2;
            valueListItem1.DisplayText = "男";
            valueListItem6.DataValue = "女";
            valueListItem6.DisplayText = "女";
            valueListItem5.DataValue = valueListItem6;
            valueListItem5.DisplayText = "女";
            valueListItem4.DataValue = valueListItem5;
            valueListItem4.DisplayText = "女";
            this.ulcmeSex.Items.Add(valueListItem1);
            this.ulcmeSex.Items.Add(valueListItem4);
            this.ulcmeSex.Location = new System.Drawing.Point(81, 85);
            this.ulcmeSex.Name = "ulcmeSex";
            this.ulcmeSex.Size = new System.Drawing.Size(136, 21);
            this.ulcmeSex.TabIndex = 11;
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.Location = new System.Drawing.Point(36, 120);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(42, 16);
            this.ultraLabel11.TabIndex = 9;
            this.ultraLabel11.Text = "备  注";
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.Location = new System.Drawing.Point(503, 52);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(54, 16);
            this.ultraLabel10.TabIndex = 8;
            this.ultraLabel10.Text = "联系电话";
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.Location = new System.Drawing.Point(734, 19);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(66, 16);
            this.ultraLabel9.TabIndex = 7;
            this.ultraLabel9.Text = "机器IP地址";
            this.toolTip1.SetToolTip(this.ultraLabel9, "鼠标左击增加IP框;右击减少");
            this.ultraLabel9.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ultraLabel9_MouseClick);
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(528, 18);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(29, 16);
            this.ultraLabel8.TabIndex = 6;
            this.ultraLabel8.Text = "部门";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(281, 52);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(29, 16);
            this.ultraLabel7.TabIndex = 5;
            this.ultraLabel7.Text = "职务";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(280, 84);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(32, 16);
            this.ultraLabel6.TabIndex = 4;
            this.ultraLabel6.Text = "年龄";
            this.ultraLabel6.Visible = false;
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(281, 18);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(29, 16);
            this.ultraLabel5.TabIndex = 3;
            this.ultraLabel5.Text = "姓名";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(49, 52);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(29, 16);
            this.ultraLabel4.TabIndex = 2;
            this.ultraLabel4.Text = "岗位";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(49, 86);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(29, 16);
            this.ultraLabel3.TabIndex = 1;
            this.ultraLabel3.Text = "性别";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(24, 18);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(54, 16);
            this.ultraLabel2.TabIndex = 0;
            this.ultraLabel2.Text = "员工编号";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Controls.Add(this.ultLoginID);
            this.panel2.Controls.Add(this.ultraLabel12);
            this.panel2.Controls.Add(this.ultraTextEditor8);
            this.panel2.Controls.Add(this.ultraCheckEditor1);
            this.panel2.Controls.Add(this.ultraButton1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 32);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1012, 56);
            this.panel2.TabIndex = 1;
            // 
            // ultLoginID
            // 
            appearance9.BackColor = System.Drawing.Color.LightCyan;
            this.ultLoginID.Appearance = appearance9;
            this.ultLoginID.AutoSize = true;
            this.ultLoginID.BackColor = System.Drawing.Color.LightCyan;
            this.ultLoginID.FlatMode = true;
            this.ultLoginID.Location = new System.Drawing.Point(371, 18);
            this.ultLoginID.Name = "ultLoginID";
            this.ultLoginID.Size = new System.Drawing.Size(152, 19);
            this.ultLoginID.TabIndex = 3;
            this.ultLoginID.Visible = false;
            this.ultLoginID.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.ultLoginID_EditorButtonClick);
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.Location = new System.Drawing.Point(313, 22);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(54, 16);
            this.ultraLabel12.TabIndex = 0;
            this.ultraLabel12.Text = "员工编号";
            this.ultraLabel12.Visible = false;
            // 
            // ultraTextEditor8
            // 
            appearance10.BackColor = System.Drawing.Color.Gainsboro;
            this.ultraTextEditor8.Appearance = appearance10;
            this.ultraTextEditor8.AutoSize = true;
            this.ultraTextEditor8.BackColor = System.Drawing.Color.Gainsboro;
            this.ultraTextEditor8.Enabled = false;
            this.ultraTextEditor8.FlatMode = true;
            this.ultraTextEditor8.Location = new System.Drawing.Point(86, 18);
            this.ultraTextEditor8.Name = "ultraTextEditor8";
            this.ultraTextEditor8.ReadOnly = true;
            this.ultraTextEditor8.Size = new System.Drawing.Size(149, 19);
            this.ultraTextEditor8.TabIndex = 1;
            this.ultraTextEditor8.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.ultraTextEditor8_EditorButtonClick);
            // 
            // ultraCheckEditor1
            // 
            this.ultraCheckEditor1.Location = new System.Drawing.Point(31, 18);
            this.ultraCheckEditor1.Name = "ultraCheckEditor1";
            this.ultraCheckEditor1.Size = new System.Drawing.Size(48, 20);
            this.ultraCheckEditor1.TabIndex = 0;
            this.ultraCheckEditor1.Text = "部门";
            this.ultraCheckEditor1.CheckedChanged += new System.EventHandler(this.ultraCheckEditor1_CheckedChanged);
            // 
            // ultraButton1
            // 
            this.ultraButton1.Location = new System.Drawing.Point(237, 17);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(27, 21);
            this.ultraButton1.TabIndex = 2;
            this.ultraButton1.Text = ">>";
            this.toolTip1.SetToolTip(this.ultraButton1, "部门维护");
            this.ultraButton1.Visible = false;
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // CHK_GL
            // 
            this.CHK_GL.Location = new System.Drawing.Point(550, 50);
            this.CHK_GL.Name = "CHK_GL";
            this.CHK_GL.Size = new System.Drawing.Size(49, 20);
            this.CHK_GL.TabIndex = 55;
            this.CHK_GL.Text = "过滤";
            this.CHK_GL.CheckedChanged += new System.EventHandler(this.CHK_GL_CheckedChanged);
            // 
            // FrmUserManager
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1012, 733);
            this.Controls.Add(this.CHK_GL);
            this.Controls.Add(this.FrmUserManager_Fill_Panel);
            this.Name = "FrmUserManager";
            this.Text = "系统用户管理";
            this.Load += new System.EventHandler(this.FrmUserManager_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.FrmUserManager_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
            this.ultraExpandableGroupBox1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultxtEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ulcmeDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtMemo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtPhono)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtZW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtGW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtAge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultxtUserNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ulcmeSex)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultLoginID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor8)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
