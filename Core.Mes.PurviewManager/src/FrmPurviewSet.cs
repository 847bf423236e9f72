/*
 * Maintains menu records and per-role menu trees through a WinForms screen whose data all comes
 * from remote calls to UserInfoManager via _RemotingHelp.ExecuteMethod, each call reporting
 * failure through a ref error string. The upper grid lists menu rows, and check boxes enable
 * filter boxes that also supply the values for add and edit. The lower part pairs a role grid with
 * a tree: activating a role loads its tree from rows whose SETINFO path is built from three-digit
 * segments, and saving flattens the tree back into IDs and such paths. Both imports read a toolbar
 * XML file through a hidden toolbars manager.
 */
using System;
using System.Collections;

namespace Core.Mes.PurviewManager
{
    /// <summary>
    /// 权限设置
    /// </summary>
	public class FrmPurviewSet : Core.Mes.ClientFrameWork.FrmBase
	{
		#region 系统变量定义

		private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
		/// <summary>
		/// Its ToolClick routes the query, add, del, edit, select, Imp and close keys to
		/// ultraToolbarsManager1_ToolClick.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom;
		/// <summary>
		/// Bound to dataSet1's Table1 with columns ID_, KEY_, CATEGORY, CAPTION and REMARK. It is
		/// read-only and selects whole rows, and ID_ is hidden. Activating a row copies its values
		/// into the four text boxes.
		/// </summary>
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
		/// <summary>
		/// Its rows are replaced wholesale by each query, which clears the set and merges the
		/// server result.
		/// </summary>
		private System.Data.DataSet dataSet1;
		private System.Data.DataTable dataTable1;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Each check editor's Tag holds the Name of the text box it enables: ultraCheckEditor1
		/// goes with textBox1, and so on up to 4.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor2;
		private System.Windows.Forms.TextBox textBox2;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor3;
		private System.Windows.Forms.TextBox textBox3;
		/// <summary>
		/// Lists roles from dataSet2, with ROLEID hidden. Activating a role reloads ultraTree1 from
		/// the server.
		/// </summary>
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid2;
		/// <summary>
		/// Each node's Tag holds a menu ID, which is what DoSave sends. A node's Key is the menu
		/// key when the node was added by select or import, and the SETINFO path when it was loaded
		/// from the server.
		/// </summary>
		private Infragistics.Win.UltraWinTree.UltraTree ultraTree1;
		private System.Data.DataSet dataSet2;
		private System.Data.DataTable dataTable2;
		private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox2;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel2;
		/// <summary>
		/// Routes the role-tree tools (refresh, select, remove, clear, copy, plast, up, down, left,
		/// right, ImpRole, save) to ultraToolbarsManager2_ToolClick.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager2;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataColumn dataColumn6;
		private System.Data.DataColumn dataColumn7;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor4;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// Filtered to xml files; confirming a file runs the menu import in openFileDialog1_FileOk.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Hidden manager docked to the form. It only serves as a container into which an imported
		/// XML file is loaded, and each load replaces its tools.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager3;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.Splitter splitter2;
		/// <summary>
		/// No filter is set; confirming a file rebuilds the role tree in openFileDialog2_FileOk.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog2;
		/// <summary>
		/// 系统设计装载程序
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion 系统变量定义

		#region 系统中心区

		/// <summary>
		/// 权限视图定义
		/// </summary>
		public FrmPurviewSet()
		{
			// Every control and handler hookup is created here, so this must run before any event
			// handler can fire.
			InitializeComponent();
		}
		/// <summary>
		/// 清除所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed parts are released only on an explicit Dispose; components holds the three
			// toolbars managers created with it.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region 部件装载程序指定对象及装载
		/// <summary>
		/// 系统装载器装载窗体所需对象
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Table1", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID_");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KEY_");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CATEGORY");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CAPTION");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("REMARK");
			Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("query");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("add");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("del");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("edit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("select");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Imp");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("add");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("del");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("edit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("query");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("select");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Imp");
			Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Table1", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ROLEID");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ROLENAME");
			Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("refresh");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("select");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("remove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("clear");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("plast");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("up");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("down");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("left");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("right");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImpRole");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("save");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("select");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("remove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("save");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("up");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("down");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("left");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("right");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("refresh");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("clear");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("plast");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImpRole");
			this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.dataSet1 = new System.Data.DataSet();
			this.dataTable1 = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn7 = new System.Data.DataColumn();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ultraCheckEditor4 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.ultraCheckEditor3 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.ultraCheckEditor2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.ultraCheckEditor1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ultraGrid2 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.dataSet2 = new System.Data.DataSet();
			this.dataTable2 = new System.Data.DataTable();
			this.dataColumn5 = new System.Data.DataColumn();
			this.dataColumn6 = new System.Data.DataColumn();
			this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
			this.ultraExpandableGroupBox2 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.ultraExpandableGroupBoxPanel2 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ultraToolbarsManager2 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.ultraToolbarsManager3 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._FrmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._FrmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._FrmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._FrmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
			this.ultraExpandableGroupBox1.SuspendLayout();
			this.ultraExpandableGroupBoxPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox2)).BeginInit();
			this.ultraExpandableGroupBox2.SuspendLayout();
			this.ultraExpandableGroupBoxPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager3)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraExpandableGroupBox1
			// 
			this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
			this.ultraExpandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(968, 280);
			this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(0, 0);
			this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
			this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(968, 280);
			this.ultraExpandableGroupBox1.SupportThemes = false;
			this.ultraExpandableGroupBox1.TabIndex = 0;
			this.ultraExpandableGroupBox1.Text = "菜单信息设置";
			this.ultraExpandableGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			// 
			// ultraExpandableGroupBoxPanel1
			// 
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.ultraGrid1);
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.panel1);
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left);
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right);
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top);
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom);
			this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(3, 19);
			this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
			this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(962, 258);
			this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
			// 
			// ultraGrid1
			// 
			this.ultraGrid1.DataSource = this.dataSet1;
			appearance3.BackColor = System.Drawing.SystemColors.Window;
			appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ultraGrid1.DisplayLayout.Appearance = appearance3;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Hidden = true;
			ultraGridColumn2.Header.Caption = "键值";
			ultraGridColumn2.Header.VisiblePosition = 2;
			ultraGridColumn2.Width = 300;
			appearance7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			ultraGridColumn3.CellAppearance = appearance7;
			ultraGridColumn3.Header.Caption = "组名";
			ultraGridColumn3.Header.VisiblePosition = 3;
			ultraGridColumn3.Width = 200;
			appearance8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			ultraGridColumn4.CellAppearance = appearance8;
			ultraGridColumn4.Header.Caption = "菜单名";
			ultraGridColumn4.Header.VisiblePosition = 1;
			ultraGridColumn4.Width = 200;
			ultraGridColumn5.Header.Caption = "备注";
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridColumn5.Width = 150;
			ultraGridBand1.Columns.AddRange(new object[] {
															 ultraGridColumn1,
															 ultraGridColumn2,
															 ultraGridColumn3,
															 ultraGridColumn4,
															 ultraGridColumn5});
			this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance55.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance55.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance55.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance55.BorderColor = System.Drawing.SystemColors.Window;
			this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance55;
			appearance56.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance56;
			this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
			appearance57.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance57.BackColor2 = System.Drawing.SystemColors.Control;
			appearance57.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance57.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance57;
			this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
			this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
			appearance58.BackColor = System.Drawing.SystemColors.Window;
			appearance58.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance58;
			appearance59.BackColor = System.Drawing.SystemColors.Highlight;
			appearance59.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance59;
			this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
			appearance60.BackColor = System.Drawing.Color.LightSteelBlue;
			appearance60.TextHAlign = Infragistics.Win.HAlign.Center;
			this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance60;
			this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this.ultraGrid1.DisplayLayout.Override.MinRowHeight = 21;
			appearance61.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ultraGrid1.DisplayLayout.Override.RowSelectorAppearance = appearance61;
			this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
			this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGrid1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.ultraGrid1.Location = new System.Drawing.Point(0, 88);
			this.ultraGrid1.Name = "ultraGrid1";
			this.ultraGrid1.Size = new System.Drawing.Size(962, 170);
			this.ultraGrid1.TabIndex = 4;
			this.ultraGrid1.Text = "ultraGrid1";
			this.ultraGrid1.AfterRowActivate += new System.EventHandler(this.ultraGrid1_AfterRowActivate);
			// 
			// dataSet1
			// 
			this.dataSet1.DataSetName = "NewDataSet";
			this.dataSet1.Locale = new System.Globalization.CultureInfo("zh-CN");
			this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
																		  this.dataTable1});
			// 
			// dataTable1
			// 
			this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
																			  this.dataColumn1,
																			  this.dataColumn2,
																			  this.dataColumn3,
																			  this.dataColumn4,
																			  this.dataColumn7});
			this.dataTable1.TableName = "Table1";
			// 
			// dataColumn1
			// 
			this.dataColumn1.ColumnName = "ID_";
			// 
			// dataColumn2
			// 
			this.dataColumn2.ColumnName = "KEY_";
			// 
			// dataColumn3
			// 
			this.dataColumn3.ColumnName = "CATEGORY";
			// 
			// dataColumn4
			// 
			this.dataColumn4.ColumnName = "CAPTION";
			// 
			// dataColumn7
			// 
			this.dataColumn7.ColumnName = "REMARK";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.ultraCheckEditor4);
			this.panel1.Controls.Add(this.textBox4);
			this.panel1.Controls.Add(this.ultraCheckEditor3);
			this.panel1.Controls.Add(this.textBox3);
			this.panel1.Controls.Add(this.ultraCheckEditor2);
			this.panel1.Controls.Add(this.textBox2);
			this.panel1.Controls.Add(this.ultraCheckEditor1);
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(962, 64);
			this.panel1.TabIndex = 5;
			// 
			// ultraCheckEditor4
			// 
			this.ultraCheckEditor4.FlatMode = true;
			this.ultraCheckEditor4.Location = new System.Drawing.Point(712, 24);
			this.ultraCheckEditor4.Name = "ultraCheckEditor4";
			this.ultraCheckEditor4.Size = new System.Drawing.Size(72, 20);
			this.ultraCheckEditor4.TabIndex = 9;
			this.ultraCheckEditor4.Tag = "textBox4";
			this.ultraCheckEditor4.Text = "备  注";
			this.ultraCheckEditor4.CheckedChanged += new System.EventHandler(this.ultraCheckEditor_CheckedChanged);
			// 
			// textBox4
			// 
			this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox4.Enabled = false;
			this.textBox4.Location = new System.Drawing.Point(784, 24);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(128, 21);
			this.textBox4.TabIndex = 8;
			this.textBox4.Text = "";
			// 
			// ultraCheckEditor3
			// 
			this.ultraCheckEditor3.FlatMode = true;
			this.ultraCheckEditor3.Location = new System.Drawing.Point(504, 22);
			this.ultraCheckEditor3.Name = "ultraCheckEditor3";
			this.ultraCheckEditor3.Size = new System.Drawing.Size(72, 20);
			this.ultraCheckEditor3.TabIndex = 7;
			this.ultraCheckEditor3.Tag = "textBox3";
			this.ultraCheckEditor3.Text = "组  名";
			this.ultraCheckEditor3.CheckedChanged += new System.EventHandler(this.ultraCheckEditor_CheckedChanged);
			// 
			// textBox3
			// 
			this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox3.Enabled = false;
			this.textBox3.Location = new System.Drawing.Point(576, 22);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(128, 21);
			this.textBox3.TabIndex = 6;
			this.textBox3.Text = "";
			// 
			// ultraCheckEditor2
			// 
			this.ultraCheckEditor2.BackColor = System.Drawing.SystemColors.Control;
			this.ultraCheckEditor2.FlatMode = true;
			this.ultraCheckEditor2.Location = new System.Drawing.Point(208, 22);
			this.ultraCheckEditor2.Name = "ultraCheckEditor2";
			this.ultraCheckEditor2.Size = new System.Drawing.Size(72, 20);
			this.ultraCheckEditor2.TabIndex = 5;
			this.ultraCheckEditor2.Tag = "textBox2";
			this.ultraCheckEditor2.Text = "键  值";
			this.ultraCheckEditor2.CheckedChanged += new System.EventHandler(this.ultraCheckEditor_CheckedChanged);
			// 
			// textBox2
			// 
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox2.Enabled = false;
			this.textBox2.Location = new System.Drawing.Point(280, 22);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(216, 21);
			this.textBox2.TabIndex = 4;
			this.textBox2.Text = "";
			// 
			// ultraCheckEditor1
			// 
			this.ultraCheckEditor1.FlatMode = true;
			this.ultraCheckEditor1.Location = new System.Drawing.Point(8, 22);
			this.ultraCheckEditor1.Name = "ultraCheckEditor1";
			this.ultraCheckEditor1.Size = new System.Drawing.Size(72, 20);
			this.ultraCheckEditor1.TabIndex = 3;
			this.ultraCheckEditor1.Tag = "textBox1";
			this.ultraCheckEditor1.Text = "菜 单 名";
			this.ultraCheckEditor1.CheckedChanged += new System.EventHandler(this.ultraCheckEditor_CheckedChanged);
			// 
			// textBox1
			// 
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox1.Enabled = false;
			this.textBox1.Location = new System.Drawing.Point(80, 22);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(120, 21);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "";
			// 
			// _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left
			// 
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 24);
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.Name = "_ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left";
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 234);
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// ultraToolbarsManager1
			// 
			this.ultraToolbarsManager1.DesignerFlags = 1;
			this.ultraToolbarsManager1.DockWithinContainer = this.ultraExpandableGroupBoxPanel1;
			this.ultraToolbarsManager1.FlatMode = true;
			this.ultraToolbarsManager1.LockToolbars = true;
			this.ultraToolbarsManager1.MdiMergeable = false;
			this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
			this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
			this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.Text = "UltraToolbar1";
			buttonTool3.InstanceProps.IsFirstInGroup = true;
			buttonTool4.InstanceProps.IsFirstInGroup = true;
			buttonTool5.InstanceProps.IsFirstInGroup = true;
			buttonTool6.InstanceProps.IsFirstInGroup = true;
			buttonTool7.InstanceProps.IsFirstInGroup = true;
			buttonTool8.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							   buttonTool2,
																							   buttonTool3,
																							   buttonTool4,
																							   buttonTool5,
																							   buttonTool6,
																							   buttonTool7,
																							   buttonTool8});
			this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																												  ultraToolbar1});
			buttonTool9.SharedProps.Caption = "新增";
			buttonTool9.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool10.SharedProps.Caption = "删除";
			buttonTool10.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool11.SharedProps.Caption = "修改";
			buttonTool11.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool12.SharedProps.Caption = "关闭";
			buttonTool12.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool13.SharedProps.Caption = "查询";
			buttonTool13.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool14.SharedProps.Caption = "选择";
			buttonTool14.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool15.SharedProps.Caption = "导入";
			buttonTool15.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																										   buttonTool9,
																										   buttonTool10,
																										   buttonTool11,
																										   buttonTool12,
																										   buttonTool13,
																										   buttonTool14,
																										   buttonTool15});
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			// 
			// _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right
			// 
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(962, 24);
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.Name = "_ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right";
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 234);
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top
			// 
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.Name = "_ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top";
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(962, 24);
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom
			// 
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 258);
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.Name = "_ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom";
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(962, 0);
			this._ultraExpandableGroupBoxPanel1_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// ultraGrid2
			// 
			this.ultraGrid2.DataSource = this.dataSet2;
			appearance36.BackColor = System.Drawing.SystemColors.Window;
			appearance36.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ultraGrid2.DisplayLayout.Appearance = appearance36;
			appearance9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			ultraGridColumn6.CellAppearance = appearance9;
			ultraGridColumn6.Header.Caption = "角色名";
			ultraGridColumn6.Header.VisiblePosition = 0;
			ultraGridColumn6.Hidden = true;
			ultraGridColumn6.Width = 150;
			ultraGridColumn7.Header.Caption = "角色名";
			ultraGridColumn7.Header.VisiblePosition = 1;
			ultraGridColumn7.Width = 210;
			ultraGridBand2.Columns.AddRange(new object[] {
															 ultraGridColumn6,
															 ultraGridColumn7});
			this.ultraGrid2.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.ultraGrid2.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ultraGrid2.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance37.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance37.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance37.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance37.BorderColor = System.Drawing.SystemColors.Window;
			this.ultraGrid2.DisplayLayout.GroupByBox.Appearance = appearance37;
			appearance38.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ultraGrid2.DisplayLayout.GroupByBox.BandLabelAppearance = appearance38;
			this.ultraGrid2.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ultraGrid2.DisplayLayout.GroupByBox.Hidden = true;
			appearance39.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance39.BackColor2 = System.Drawing.SystemColors.Control;
			appearance39.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance39.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ultraGrid2.DisplayLayout.GroupByBox.PromptAppearance = appearance39;
			this.ultraGrid2.DisplayLayout.MaxColScrollRegions = 1;
			this.ultraGrid2.DisplayLayout.MaxRowScrollRegions = 1;
			appearance40.BackColor = System.Drawing.SystemColors.Window;
			appearance40.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraGrid2.DisplayLayout.Override.ActiveCellAppearance = appearance40;
			appearance41.BackColor = System.Drawing.SystemColors.Highlight;
			appearance41.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.ultraGrid2.DisplayLayout.Override.ActiveRowAppearance = appearance41;
			this.ultraGrid2.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			this.ultraGrid2.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.ultraGrid2.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.ultraGrid2.DisplayLayout.Override.CellPadding = 0;
			appearance42.BackColor = System.Drawing.Color.LightSteelBlue;
			appearance42.TextHAlign = Infragistics.Win.HAlign.Center;
			this.ultraGrid2.DisplayLayout.Override.HeaderAppearance = appearance42;
			this.ultraGrid2.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this.ultraGrid2.DisplayLayout.Override.MinRowHeight = 21;
			appearance43.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ultraGrid2.DisplayLayout.Override.RowSelectorAppearance = appearance43;
			this.ultraGrid2.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
			this.ultraGrid2.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.ultraGrid2.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ultraGrid2.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.ultraGrid2.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraGrid2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.ultraGrid2.Location = new System.Drawing.Point(0, 24);
			this.ultraGrid2.Name = "ultraGrid2";
			this.ultraGrid2.Size = new System.Drawing.Size(248, 239);
			this.ultraGrid2.TabIndex = 5;
			this.ultraGrid2.Text = "ultraGrid2";
			this.ultraGrid2.AfterRowActivate += new System.EventHandler(this.ultraGrid2_AfterRowActivate);
			// 
			// dataSet2
			// 
			this.dataSet2.DataSetName = "NewDataSet";
			this.dataSet2.Locale = new System.Globalization.CultureInfo("zh-CN");
			this.dataSet2.Tables.AddRange(new System.Data.DataTable[] {
																		  this.dataTable2});
			// 
			// dataTable2
			// 
			this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
																			  this.dataColumn5,
																			  this.dataColumn6});
			this.dataTable2.TableName = "Table1";
			// 
			// dataColumn5
			// 
			this.dataColumn5.ColumnName = "ROLEID";
			// 
			// dataColumn6
			// 
			this.dataColumn6.ColumnName = "ROLENAME";
			// 
			// ultraTree1
			// 
			this.ultraTree1.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
			this.ultraTree1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraTree1.FlatMode = true;
			this.ultraTree1.Location = new System.Drawing.Point(251, 24);
			this.ultraTree1.Name = "ultraTree1";
			this.ultraTree1.Size = new System.Drawing.Size(711, 239);
			this.ultraTree1.TabIndex = 6;
			// 
			// ultraExpandableGroupBox2
			// 
			this.ultraExpandableGroupBox2.Controls.Add(this.ultraExpandableGroupBoxPanel2);
			this.ultraExpandableGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBox2.ExpandedSize = new System.Drawing.Size(968, 293);
			this.ultraExpandableGroupBox2.Location = new System.Drawing.Point(0, 288);
			this.ultraExpandableGroupBox2.Name = "ultraExpandableGroupBox2";
			this.ultraExpandableGroupBox2.Size = new System.Drawing.Size(968, 285);
			this.ultraExpandableGroupBox2.SupportThemes = false;
			this.ultraExpandableGroupBox2.TabIndex = 7;
			this.ultraExpandableGroupBox2.Text = "权限设置";
			this.ultraExpandableGroupBox2.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			// 
			// ultraExpandableGroupBoxPanel2
			// 
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this.ultraTree1);
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this.splitter1);
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this.ultraGrid2);
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left);
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right);
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top);
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom);
			this.ultraExpandableGroupBoxPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBoxPanel2.Location = new System.Drawing.Point(3, 19);
			this.ultraExpandableGroupBoxPanel2.Name = "ultraExpandableGroupBoxPanel2";
			this.ultraExpandableGroupBoxPanel2.Size = new System.Drawing.Size(962, 263);
			this.ultraExpandableGroupBoxPanel2.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(248, 24);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 239);
			this.splitter1.TabIndex = 11;
			this.splitter1.TabStop = false;
			// 
			// _ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left
			// 
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 24);
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left.Name = "_ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left";
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 239);
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager2;
			// 
			// ultraToolbarsManager2
			// 
			this.ultraToolbarsManager2.DesignerFlags = 1;
			this.ultraToolbarsManager2.DockWithinContainer = this.ultraExpandableGroupBoxPanel2;
			this.ultraToolbarsManager2.FlatMode = true;
			this.ultraToolbarsManager2.LockToolbars = true;
			this.ultraToolbarsManager2.MdiMergeable = false;
			this.ultraToolbarsManager2.ShowFullMenusDelay = 500;
			this.ultraToolbarsManager2.ShowQuickCustomizeButton = false;
			this.ultraToolbarsManager2.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 0;
			ultraToolbar2.Text = "UltraToolbar1";
			buttonTool18.InstanceProps.IsFirstInGroup = true;
			buttonTool20.InstanceProps.IsFirstInGroup = true;
			buttonTool21.InstanceProps.IsFirstInGroup = true;
			buttonTool23.InstanceProps.IsFirstInGroup = true;
			buttonTool27.InstanceProps.IsFirstInGroup = true;
			buttonTool1.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							   buttonTool17,
																							   buttonTool18,
																							   buttonTool19,
																							   buttonTool20,
																							   buttonTool21,
																							   buttonTool22,
																							   buttonTool23,
																							   buttonTool24,
																							   buttonTool25,
																							   buttonTool26,
																							   buttonTool27,
																							   buttonTool1});
			this.ultraToolbarsManager2.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																												  ultraToolbar2});
			buttonTool16.SharedProps.Caption = "选取";
			buttonTool16.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool28.SharedProps.Caption = "移除";
			buttonTool28.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool29.SharedProps.Caption = "保存";
			buttonTool29.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool30.SharedProps.Caption = "复制";
			buttonTool30.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool31.SharedProps.Caption = "上移";
			buttonTool31.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool32.SharedProps.Caption = "下移";
			buttonTool32.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool33.SharedProps.Caption = "左移";
			buttonTool33.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool34.SharedProps.Caption = "右移";
			buttonTool34.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool35.SharedProps.Caption = "刷新";
			buttonTool35.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool36.SharedProps.Caption = "清空";
			buttonTool36.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool37.SharedProps.Caption = "粘贴";
			buttonTool37.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool38.SharedProps.Caption = "导入";
			buttonTool38.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			this.ultraToolbarsManager2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																										   buttonTool16,
																										   buttonTool28,
																										   buttonTool29,
																										   buttonTool30,
																										   buttonTool31,
																										   buttonTool32,
																										   buttonTool33,
																										   buttonTool34,
																										   buttonTool35,
																										   buttonTool36,
																										   buttonTool37,
																										   buttonTool38});
			this.ultraToolbarsManager2.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager2_ToolClick);
			// 
			// _ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right
			// 
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(962, 24);
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right.Name = "_ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right";
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 239);
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager2;
			// 
			// _ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top
			// 
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top.Name = "_ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top";
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(962, 24);
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager2;
			// 
			// _ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom
			// 
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 263);
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom.Name = "_ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom";
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(962, 0);
			this._ultraExpandableGroupBoxPanel2_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager2;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "xml files (*.xml)|*.xml";
			this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
			// 
			// ultraToolbarsManager3
			// 
			this.ultraToolbarsManager3.DesignerFlags = 1;
			this.ultraToolbarsManager3.DockWithinContainer = this;
			this.ultraToolbarsManager3.Visible = false;
			// 
			// _FrmBase_Toolbars_Dock_Area_Left
			// 
			this._FrmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._FrmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._FrmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._FrmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FrmBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
			this._FrmBase_Toolbars_Dock_Area_Left.Name = "_FrmBase_Toolbars_Dock_Area_Left";
			this._FrmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 573);
			this._FrmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager3;
			// 
			// _FrmBase_Toolbars_Dock_Area_Right
			// 
			this._FrmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._FrmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._FrmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._FrmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FrmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(968, 0);
			this._FrmBase_Toolbars_Dock_Area_Right.Name = "_FrmBase_Toolbars_Dock_Area_Right";
			this._FrmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 573);
			this._FrmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager3;
			// 
			// _FrmBase_Toolbars_Dock_Area_Top
			// 
			this._FrmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._FrmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._FrmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._FrmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FrmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._FrmBase_Toolbars_Dock_Area_Top.Name = "_FrmBase_Toolbars_Dock_Area_Top";
			this._FrmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(968, 0);
			this._FrmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager3;
			// 
			// _FrmBase_Toolbars_Dock_Area_Bottom
			// 
			this._FrmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._FrmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._FrmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._FrmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FrmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 573);
			this._FrmBase_Toolbars_Dock_Area_Bottom.Name = "_FrmBase_Toolbars_Dock_Area_Bottom";
			this._FrmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(968, 0);
			this._FrmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager3;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 280);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(968, 8);
			this.splitter2.TabIndex = 12;
			this.splitter2.TabStop = false;
			// 
			// openFileDialog2
			// 
			this.openFileDialog2.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog2_FileOk);
			// 
			// FrmPurviewSet
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(968, 573);
			this.Controls.Add(this.ultraExpandableGroupBox2);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.ultraExpandableGroupBox1);
			this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Bottom);
			this.Name = "FrmPurviewSet";
			this.Text = "权限设置";
			this.Load += new System.EventHandler(this.FrmPurviewSet_Load);
			((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
			this.ultraExpandableGroupBox1.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox2)).EndInit();
			this.ultraExpandableGroupBox2.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event

		/// <summary>
		/// Shared by all four check editors. It scans the sender's sibling controls for the one
		/// whose Name equals the sender's Tag text, enables it when checked, and colours it
		/// LightCyan when enabled or Silver when disabled. A Tag that names no sibling changes
		/// nothing.
		/// </summary>
		private void ultraCheckEditor_CheckedChanged(object sender, System.EventArgs e)
		{
			foreach(System.Windows.Forms.Control ctl in (sender as Infragistics.Win.UltraWinEditors.UltraCheckEditor).Parent.Controls)
			{
				if(ctl.Name == (sender as Infragistics.Win.UltraWinEditors.UltraCheckEditor).Tag.ToString())
				{
					ctl.Enabled = (sender as Infragistics.Win.UltraWinEditors.UltraCheckEditor).Checked;
					if(ctl.Enabled)
						ctl.BackColor = System.Drawing.Color.LightCyan;
					else
						ctl.BackColor = System.Drawing.Color.Silver;
				}
			}
		}

		#region UltraToolbarsManager1 Event

		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// Dispatches on the tool key set in InitializeComponent; a key with no case is
			// ignored.
			switch(e.Tool.Key) //键
			{
				case "query":
					//查询
					DoQuery();
					break;
				case "add":
					//新增
					DoAdd();
					break;
				case "del":
					//删除
					DoDel();
					break;
				case "edit":
					//修改
					DoEdit();
					break;
				case "close":
					//关闭
					this.Close();
					break;
				case "select":
					//全选
					DoSel();
					break;
				case "Imp":
					//导入权限
					DoImp();
					break;
			}
		}

		#region 查询
		/// <summary>
		/// 查询
		/// </summary>
		private void DoQuery()
		{
			string strErr = "";

			// The four-element filter array from GetStrWhere is passed as one argument. When
			// strErr is non-empty the result is not touched.
			System.Data.DataSet dsResult = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon","Core.Mes.ServerCommon.UserInfoManager","GetPt_menuinfo",new object[]{GetStrWhere()},ref strErr) as System.Data.DataSet;
			if(strErr != "")
				System.Windows.Forms.MessageBox.Show(strErr);
			else
			{
				// Renaming the result table to Table1 makes Merge fill dataSet1's bound table
				// instead of adding a second one. Clearing first drops the earlier rows, so the
				// grid shows only this result.
				dsResult.Tables[0].TableName = dataSet1.Tables[0].TableName;
				dataSet1.Clear();
				dataSet1.Merge(dsResult.Tables[0]);
			}
		}
		/// <summary>
		/// 得到查询条件
		/// </summary>
		/// <returns></returns>
		private string[] GetStrWhere()
		{
			// Positions are fixed: 0 caption, 1 key, 2 group, 3 remark, and an empty string means
			// no condition. A field counts only when its box is checked and its trimmed text is
			// non-empty; for example, a checked key box holding "  " still sends "".
			string[] strWhere = { "", "", "", "" };
			if(this.ultraCheckEditor1.Checked && this.textBox1.Text.Trim().Length > 0)
				strWhere[0] = this.textBox1.Text.Trim();
			if(this.ultraCheckEditor2.Checked && this.textBox2.Text.Trim().Length > 0)
				strWhere[1] = this.textBox2.Text.Trim();
			if(this.ultraCheckEditor3.Checked && this.textBox3.Text.Trim().Length > 0)
				strWhere[2] = this.textBox3.Text.Trim();
			if(this.ultraCheckEditor4.Checked && this.textBox4.Text.Trim().Length > 0)
				strWhere[3] = this.textBox4.Text.Trim();

			return strWhere;
		}
		#endregion

		#region 新增
		/// <summary>
		/// 新增
		/// </summary>
		private void DoAdd()
		{
			// The values are read from the text boxes whether or not their check boxes are ticked.
			string strErr = "";
			string strCaption = this.textBox1.Text.Trim();
			string strKey = this.textBox2.Text.Trim();
			string strCategory = this.textBox3.Text.Trim();
			string strRemark = this.textBox4.Text.Trim();

			// Each check overwrites strErr, so when all three fields are empty the group-name
			// message is the one shown. The remark is optional.
			if(strCaption.Length == 0)
				strErr = "请输入菜单名！";
			if(strKey.Length == 0)
				strErr = "请输入键值！";
			if(strCategory.Length == 0)
				strErr = "请输入组名！";

			if(strErr != "")
				System.Windows.Forms.MessageBox.Show(strErr);
			else
			{
				// The returned object's string form becomes the new row's ID_.
				object objID = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon","Core.Mes.ServerCommon.UserInfoManager","InsertPt_menuinfo",new object[]{strKey,strCategory,strCaption,strRemark,""},ref strErr);
				if(strErr != "")
					System.Windows.Forms.MessageBox.Show(strErr);
				else
				{
					string strID = objID.ToString();
					// AddNew appends a row to the band, and Update commits it to dataSet1, so the
					// grid matches the server without a new query. Activating the row then copies
					// the same values back into the text boxes.
					Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow1 = this.ultraGrid1.DisplayLayout.Bands[0].AddNew();
					ultraGridRow1.Cells["ID_"].Value = strID;
					ultraGridRow1.Cells["KEY_"].Value = strKey;
					ultraGridRow1.Cells["CATEGORY"].Value = strCategory;
					ultraGridRow1.Cells["CAPTION"].Value = strCaption;
					ultraGridRow1.Cells["REMARK"].Value = strRemark;
					ultraGridRow1.Update();
					ultraGridRow1.Activated = true;
				}
			}	
		}
		#endregion

		#region 删除
		/// <summary>
		/// 删除
		/// </summary>
		private void DoDel()
		{
			string strErr = "";
			Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow1 = this.ultraGrid1.ActiveRow;
			if(ultraGridRow1 == null)
				System.Windows.Forms.MessageBox.Show("请选择要删除的行！");
			else
			{
				// The index is captured before deletion so a neighbouring row can be activated
				// afterwards.
				int intIndex = ultraGridRow1.Index;
				if(System.Windows.Forms.MessageBox.Show("是否确认删除选择的菜单信息？","提示",System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
					return;
				string strID = ultraGridRow1.Cells["ID_"].Text;

				object objReturn = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon","Core.Mes.ServerCommon.UserInfoManager","DeletePt_menuinfo",new object[]{strID},ref strErr);
				if(strErr != "")
					System.Windows.Forms.MessageBox.Show(strErr);
				else
				{
					// Delete(false) skips the grid's own prompt, because the user has already
					// confirmed. Then the row at the same index, or the last row, is activated.
					// For example, with 5 rows, deleting index 4 leaves 4 rows, and since 4 > 3
					// row 3 is activated; deleting index 1 activates the row that moved into index
					// 1.
					ultraGridRow1.Delete(false);
					if(this.ultraGrid1.Rows.Count > 0)
					{
						if(intIndex <= this.ultraGrid1.Rows.Count -1)
							this.ultraGrid1.Rows[intIndex].Activate();
						else
							this.ultraGrid1.Rows[this.ultraGrid1.Rows.Count - 1].Activate();
					}
					System.Windows.Forms.MessageBox.Show("删除成功！");
				}
			}
		}
		#endregion

		#region 修改
		/// <summary>
		/// 修改
		/// </summary>
		private void DoEdit()
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow1 = this.ultraGrid1.ActiveRow;
			if (ultraGridRow1 == null)
				System.Windows.Forms.MessageBox.Show("请选择要修改的行！");
			else
			{
				string strErr = "";
				// The ID comes from the active row, but the new values come from the text boxes,
				// holding whatever the user typed after activating the row.
				string strID = ultraGridRow1.Cells["ID_"].Text;
				string strCaption = this.textBox1.Text.Trim();
				string strKey = this.textBox2.Text.Trim();
				string strCategory = this.textBox3.Text.Trim();
				string strRemark = this.textBox4.Text.Trim();

				if(strCaption.Length == 0)
					strErr = "请输入菜单名！";
				if(strKey.Length == 0)
					strErr = "请输入键值！";
				if(strCategory.Length == 0)
					strErr = "请输入组名！";


				if(strErr != "")
					System.Windows.Forms.MessageBox.Show(strErr);
				else
				{
					if(System.Windows.Forms.MessageBox.Show("是否确认修改选择的菜单信息？","提示",System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
						return;
					object objReturn = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon","Core.Mes.ServerCommon.UserInfoManager","UpdatePt_menuinfo",new object[]{strID,strKey,strCategory,strCaption,strRemark,""},ref strErr);
					if(strErr != "")
						System.Windows.Forms.MessageBox.Show(strErr);
					else
					{
						// Once the server accepts the change, the cells are updated locally, so no
						// reload is needed.
						ultraGridRow1.Cells["KEY_"].Value = strKey;
						ultraGridRow1.Cells["CATEGORY"].Value = strCategory;
						ultraGridRow1.Cells["CAPTION"].Value = strCaption;
						ultraGridRow1.Cells["REMARK"].Value = strRemark;
						ultraGridRow1.Update();
						System.Windows.Forms.MessageBox.Show("修改成功！");
					}
				}
			}
		}
		#endregion

		#region 全选
		/// <summary>
		/// 全选
		/// </summary>
		private void DoSel()
		{
			// The state of the first box decides the outcome: if it is checked, all four are
			// unchecked; otherwise all four are checked. Each change fires CheckedChanged, which
			// enables or disables the matching text box.
			if(this.ultraCheckEditor1.Checked)
			{
				this.ultraCheckEditor1.Checked = false;
				this.ultraCheckEditor2.Checked = false;
				this.ultraCheckEditor3.Checked = false;
				this.ultraCheckEditor4.Checked = false;
			}
			else
			{
				this.ultraCheckEditor1.Checked = true;
				this.ultraCheckEditor2.Checked = true;
				this.ultraCheckEditor3.Checked = true;
				this.ultraCheckEditor4.Checked = true;
			}
		}
		#endregion

		#region 导入
		/// <summary>
		/// 导入
		/// </summary>
		private void DoImp()
		{
			// The dialog result is ignored; the import itself runs in openFileDialog1_FileOk,
			// which is raised only when a file is confirmed.
			this.openFileDialog1.ShowDialog();
		}
		#endregion

		private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(System.IO.File.Exists(this.openFileDialog1.FileName))
			{
				try
				{
					// LoadFromXml fills the hidden manager from the file, and the using block
					// closes the reader afterwards.
					using (System.IO.StreamReader sr = new System.IO.StreamReader(this.openFileDialog1.FileName))
						this.ultraToolbarsManager3.LoadFromXml(sr.BaseStream);
					System.Collections.ArrayList vKeys = new ArrayList();
					System.Collections.ArrayList vCats = new ArrayList();
					System.Collections.ArrayList vCaps = new ArrayList();

					// RecReadTools reads the manager-level Tools collection, so it takes every
					// defined tool, not just those placed on a toolbar.
					RecReadTools(ref vKeys,ref vCats,ref vCaps);

					string strErr = "";
					object objRes = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon","Core.Mes.ServerCommon.UserInfoManager","ImpPt_usermenuinfo",new object[]{vKeys,vCats,vCaps},ref strErr);
					// The message box shows the error text returned by the call. Any exception
					// during loading or the call falls to the catch with a generic message.
					System.Windows.Forms.MessageBox.Show(strErr);
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show("权限文件内容错误！");
				}
			}
			else
				System.Windows.Forms.MessageBox.Show("选择的文件不存在！");
		}

		private void RecReadTools(ref System.Collections.ArrayList vKeys,ref System.Collections.ArrayList vCats,ref System.Collections.ArrayList vCaps)
		{
			// The lists are only appended to and stay parallel: for tool i, vKeys[i], vCats[i] and
			// vCaps[i] describe the same tool.
			for(int i=0;i<this.ultraToolbarsManager3.Tools.Count;i++)
			{
				vKeys.Add(this.ultraToolbarsManager3.Tools[i].Key);
				vCats.Add(this.ultraToolbarsManager3.Tools[i].SharedProps.Category);
				vCaps.Add(this.ultraToolbarsManager3.Tools[i].SharedProps.Caption);
			}
		}
		#endregion

		private void ultraGrid1_AfterRowActivate(object sender, System.EventArgs e)
		{
			// Copies the active row into the text boxes, so edit and add start from the current
			// values.
			Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow1 = this.ultraGrid1.ActiveRow;
			this.textBox1.Text = ultraGridRow1.Cells["CAPTION"].Text;
			this.textBox2.Text = ultraGridRow1.Cells["KEY_"].Text;
			this.textBox3.Text = ultraGridRow1.Cells["CATEGORY"].Text;
			this.textBox4.Text = ultraGridRow1.Cells["REMARK"].Text;
		}

		#region UltraToolbarsManager2 Event
		private void ultraToolbarsManager2_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			switch(e.Tool.Key)
			{
				case "refresh":
					//刷新
					DoRefresh();
					break;
				case "select":
					//选取
					DoSelect();
					break;
				case "remove":
					//移除
					DoRemove();
					break;
				case "clear":
					//清空
					DoClear();
					break;
				case "copy":
					//复制
					DoCopy();
					break;
				case "plast":
					//粘贴
					DoPlast();
					break;
				case "save":
					//保存
					DoSave();
					break;
				case "left":
					//左移
					DoLeft();
					break;
				case "up":
					//上移
					DoUp();
					break;
				case "right":
					//右移
					DoRight();
					break;
				case "down":
					//下移
					DoDown();
					break;
				case "ImpRole":
					//导入菜单
					DoImpRole();
					break;
			}
		}
		#region 刷新
		/// <summary>
		/// 刷新
		/// </summary>
		private void DoRefresh()
		{
			string strErr = "";
			// Takes no arguments and refreshes the role list the same way DoQuery refreshes the
			// menu list.
			System.Data.DataSet dsResult = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon","Core.Mes.ServerCommon.UserInfoManager","GetUam_role", null ,ref strErr) as System.Data.DataSet;
			if (strErr != "")
				System.Windows.Forms.MessageBox.Show(strErr);
			else
			{
				// Same rename, clear and merge as DoQuery, here filling dataSet2's Table1.
				dsResult.Tables[0].TableName = dataSet2.Tables[0].TableName;
				dataSet2.Clear();
				dataSet2.Merge(dsResult.Tables[0]);
			}
		}
		#endregion

		#region 选取
		/// <summary>
		/// 选取
		/// </summary>
		private void DoSelect()
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow ultActiveRow1 = this.ultraGrid1.ActiveRow;
			Infragistics.Win.UltraWinGrid.UltraGridRow ultActiveRow2 = this.ultraGrid2.ActiveRow;
			// Both a menu row and a role row must be active, although only the menu row supplies
			// the new node.
			if(ultActiveRow1 == null)
				System.Windows.Forms.MessageBox.Show("请选择菜单信息！");
			else if(ultActiveRow2 == null)
				System.Windows.Forms.MessageBox.Show("请选择角色信息！");
			else
			{
				string strKey = ultActiveRow1.Cells["KEY_"].Text;
				string strCaption = ultActiveRow1.Cells["CAPTION"].Text;
				// Looks up the menu ID at any depth of the tree, so this button cannot add a menu
				// that is already present.
				if(CheckIsReKey(ultActiveRow1.Cells["ID_"].Text))
					System.Windows.Forms.MessageBox.Show("键值重复！");
				else
				{
					try
					{
						// The new node goes under the first selected node as a child, or at the
						// root when nothing is selected. Its Key is the menu key and its Tag the
						// menu ID, and any exception from adding it is shown as its message.
						if(this.ultraTree1.SelectedNodes.Count>0)
						{
							Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode1 = new Infragistics.Win.UltraWinTree.UltraTreeNode(strKey,strCaption);
							ultraTreeNode1.Tag = ultActiveRow1.Cells["ID_"].Text;
							this.ultraTree1.SelectedNodes[0].Nodes.Add(ultraTreeNode1);
						}
						else
						{
							Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode1 = new Infragistics.Win.UltraWinTree.UltraTreeNode(strKey,strCaption);
							ultraTreeNode1.Tag = ultActiveRow1.Cells["ID_"].Text;
							this.ultraTree1.Nodes.Add(ultraTreeNode1);
						}
					}
					catch(Exception err)
					{
						System.Windows.Forms.MessageBox.Show(err.Message);
					}
				}
			}
		}

		/// <summary>
		/// Checks each root node's Tag and then searches its subtree through GetCheckIsReKey,
		/// returning on the first match.
		/// </summary>
		private bool CheckIsReKey(string strID)
		{
			foreach(Infragistics.Win.UltraWinTree.UltraTreeNode un in this.ultraTree1.Nodes)
			{
				if(Convert.ToString(un.Tag) == strID)
					return true;
				if(un.Nodes.Count > 0)
				{
					if(GetCheckIsReKey(strID,un))
						return true;
				}
			}
			return false;
		}

		private bool GetCheckIsReKey(string strID,Infragistics.Win.UltraWinTree.UltraTreeNode putn)
		{
			// Depth-first search below putn that compares each Tag's string form with strID.
			foreach(Infragistics.Win.UltraWinTree.UltraTreeNode un in putn.Nodes)
			{
				if(Convert.ToString(un.Tag) == strID)
					return true;
				if(un.Nodes.Count > 0)
				{
					if(GetCheckIsReKey(strID,un))
						return true;
				}
			}
			return false;
		}
		#endregion

		#region 移除
		/// <summary>
		/// 移除
		/// </summary>
		private void DoRemove()
		{
			if(this.ultraTree1.SelectedNodes.Count == 0)
				System.Windows.Forms.MessageBox.Show("请选择所要移除的菜单！");
			else
			{
				if(System.Windows.Forms.MessageBox.Show("是否确认移除选中的菜单！","提示",System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
					return;
				// Only the first selected node is removed, together with its children.
				if(this.ultraTree1.SelectedNodes.Count>0)
					this.ultraTree1.SelectedNodes[0].Remove();
			}
		}
		#endregion

		#region 清空
		/// <summary>
		/// 清空
		/// </summary>
		private void DoClear()
		{
			if(System.Windows.Forms.MessageBox.Show("是否确认清除该角色的所要菜单！","提示",System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
				return;
			// Clears only the on-screen tree; the stored menus stay as they are until DoSave sends
			// the now-empty tree.
			this.ultraTree1.Nodes.Clear();
		}
		#endregion

		#region 复制
		/// <summary>
		/// 复制
		/// </summary>
		private void DoCopy()
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow ultActiveRow2 = this.ultraGrid2.ActiveRow;
			if(ultActiveRow2 == null)
				System.Windows.Forms.MessageBox.Show("请选择要复制的角色！");
			else
			{
				// A red fore colour marks the copy source. Every row is reset to black first, so
				// at most one row carries the mark.
				foreach(Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow1 in this.ultraGrid2.Rows)
				{
					ultraGridRow1.Appearance.ForeColor = System.Drawing.Color.Black;
				}
				ultActiveRow2.Appearance.ForeColor = System.Drawing.Color.Red;
			}
		}
		#endregion

		#region 粘贴
		/// <summary>
		/// 粘贴
		/// </summary>
		private void DoPlast()
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow ultActiveRow2 = this.ultraGrid2.ActiveRow;
			if(ultActiveRow2 == null)
				System.Windows.Forms.MessageBox.Show("请选择复制到角色！");
			else if(ultActiveRow2.Appearance.ForeColor == System.Drawing.Color.Red)
				System.Windows.Forms.MessageBox.Show("复制到自己？");
			else
			{
				Infragistics.Win.UltraWinGrid.UltraGridRow ultraCopyRow = null;
				// Every red row is reset to black, and the last one found becomes the source.
				// Because the mark is cleared before the confirmation, answering No means the
				// source must be marked again.
				foreach(Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow1 in this.ultraGrid2.Rows)
				{
					if(ultraGridRow1.Appearance.ForeColor == System.Drawing.Color.Red)
					{
						ultraCopyRow = ultraGridRow1;
						ultraCopyRow.Appearance.ForeColor = System.Drawing.Color.Black;
					}
				}
				if(ultraCopyRow == null)
					System.Windows.Forms.MessageBox.Show("请选择要复制的角色！");
				else
				{
					if(System.Windows.Forms.MessageBox.Show("是否确认复制选定的配置信息，原信息将被删除！","提示",System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
						return;
					string strErr = "";
					// Passes the source ROLEID and then the target ROLEID. On success the tree is
					// reloaded for the active target role.
					object objRe = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon","Core.Mes.ServerCommon.UserInfoManager","PlastPt_menuinfo",new object[]{ultraCopyRow.Cells["ROLEID"].Text,ultActiveRow2.Cells["ROLEID"].Text},ref strErr);
					if (strErr != "")
						System.Windows.Forms.MessageBox.Show(strErr);
					else
						RefreshTreeData();
				}
			}
		}
		#endregion

		#region 保存
		/// <summary>
		/// 保存
		/// </summary>
		private void DoSave()
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow ultraGridRow1 = this.ultraGrid2.ActiveRow;
			if(ultraGridRow1 == null)
				System.Windows.Forms.MessageBox.Show("请选择要保存的角色信息！");
			else
			{
				// vID and vSet stay parallel: the menu ID from each node's Tag, and that node's
				// path.
				System.Collections.ArrayList vID = new ArrayList();
				System.Collections.ArrayList vSet = new ArrayList();

				foreach(Infragistics.Win.UltraWinTree.UltraTreeNode putn in this.ultraTree1.Nodes)
				{
					vID.Add(putn.Tag);
					// Each path segment is the node's index padded to three digits. For example,
					// the first root is "000", its third child "000002", and that child's first
					// child "000002000". These are the SETINFO values RefreshTreeData decodes.
					vSet.Add(putn.Index.ToString().PadLeft(3,'0'));
					if(putn.Nodes.Count > 0)
						SetChildNodes(putn,putn.Index.ToString().PadLeft(3,'0'),ref vID,ref vSet);
				}

				string strErr = "";
				// Sends the active role's ROLEID along with whatever the tree currently holds,
				// whichever role it was loaded for.
				object objRe = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon","Core.Mes.ServerCommon.UserInfoManager","SavePt_usermenuinfo",new object[]{ultraGridRow1.Cells["ROLEID"].Text,vID,vSet},ref strErr);
				if (strErr != "")
					System.Windows.Forms.MessageBox.Show(strErr);
				else
					System.Windows.Forms.MessageBox.Show("保存成功！");
			}
		}

		/// <summary>
		/// Walks the tree pre-order, so each parent is listed before its children; strParent is
		/// putn's full path.
		/// </summary>
		private void SetChildNodes(Infragistics.Win.UltraWinTree.UltraTreeNode putn,string strParent,ref System.Collections.ArrayList vID,ref System.Collections.ArrayList vSet)
		{
			string strNewParent = "";
			string strInd = "";
			foreach(Infragistics.Win.UltraWinTree.UltraTreeNode un in putn.Nodes)
			{
				strInd = un.Index.ToString().PadLeft(3,'0');
				strNewParent = strParent + strInd;
				vID.Add(un.Tag);
				vSet.Add(strNewParent);
				if(un.Nodes.Count > 0)
					SetChildNodes(un,strNewParent,ref vID,ref vSet);
			}
		}
		#endregion

		#region 左移
		/// <summary>
		/// 左移
		/// </summary>
		private void DoLeft()
		{
			// A root node cannot move left. A level-1 node moves into the root collection, and a
			// deeper node moves into its grandparent's children, one level up.
			Infragistics.Win.UltraWinTree.UltraTreeNode ultTree1 = this.ultraTree1.ActiveNode;
			if(ultTree1 == null)
				return;
			if(ultTree1.Level == 0)
				return;
			if(ultTree1.Level == 1)
				ultTree1.Reposition(this.ultraTree1.Nodes);
			else
			{
				Infragistics.Win.UltraWinTree.UltraTreeNode ultTree2 = ultTree1.Parent.Parent;
				ultTree1.Reposition(ultTree2.Nodes);
			}
		}
		#endregion

		#region 上移
		/// <summary>
		/// 上移
		/// </summary>
		private void DoUp()
		{
			Infragistics.Win.UltraWinTree.UltraTreeNode ultTree1 = this.ultraTree1.ActiveNode;
			if(ultTree1 == null)
				return;
			// The first sibling stays put; any other node moves one place earlier within its own
			// collection.
			int inInd = ultTree1.Index;
			if(inInd == 0)
				return;
			if(ultTree1.Level == 0)
				ultTree1.Reposition(this.ultraTree1.Nodes,inInd-1);
			else
				ultTree1.Reposition(ultTree1.Parent.Nodes,inInd-1);
		}
		#endregion

		#region 右移
		/// <summary>
		/// 右移
		/// </summary>
		private void DoRight()
		{
			Infragistics.Win.UltraWinTree.UltraTreeNode ultTree1 = this.ultraTree1.ActiveNode;
			if(ultTree1 == null)
				return;
			// The node becomes a child of its previous sibling, so a first sibling, which has
			// none, is left alone. The new parent is expanded so the moved node stays visible.
			int inInd = ultTree1.Index;
			if(inInd == 0)
				return;
			Infragistics.Win.UltraWinTree.UltraTreeNode putn;
			if(ultTree1.Level == 0)
				putn = this.ultraTree1.Nodes[inInd-1];
			else
				putn = ultTree1.Parent.Nodes[inInd-1];
			ultTree1.Reposition(putn.Nodes);
			putn.ExpandAll();
		}
		#endregion

		#region 下移
		/// <summary>
		/// 下移
		/// </summary>
		private void DoDown()
		{
			Infragistics.Win.UltraWinTree.UltraTreeNode ultTree1 = this.ultraTree1.ActiveNode;
			if(ultTree1 == null)
				return;
			int inInd = ultTree1.Index;
			// The last sibling at its level stays put; any other node moves one place later.
			if(ultTree1.Level == 0)
			{
				if(inInd == this.ultraTree1.Nodes.Count - 1)
					return;
				ultTree1.Reposition(this.ultraTree1.Nodes,inInd+1);
			}
			else
			{
				if(inInd == ultTree1.Parent.Nodes.Count - 1)
					return;
				ultTree1.Reposition(ultTree1.Parent.Nodes,inInd+1);
			}
		}
		#endregion

		#region 导入菜单
		/// <summary>
		/// 导入菜单
		/// </summary>
		private void DoImpRole()
		{
			this.openFileDialog2.ShowDialog();
		}

		private void openFileDialog2_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(System.IO.File.Exists(this.openFileDialog2.FileName))
			{
				try
				{
					// LoadFromXml replaces the hidden manager's contents, and the tree is then
					// cleared, so the import replaces the current tree. Only the tools of the
					// first toolbar are read.
					using (System.IO.StreamReader sr = new System.IO.StreamReader(this.openFileDialog2.FileName))
						this.ultraToolbarsManager3.LoadFromXml(sr.BaseStream);
					this.ultraTree1.Nodes.Clear();
					for(int i=0;i<this.ultraToolbarsManager3.Toolbars[0].Tools.Count ; i++)
					{
						Infragistics.Win.UltraWinToolbars.ToolBase ultraTool1 = this.ultraToolbarsManager3.Toolbars[0].Tools[i];
						string strCaption = ultraTool1.SharedProps.Caption;
						string strKey = ultraTool1.Key;
						// The ID lookup runs before the duplicate check here, so a root tool that
						// is skipped still makes a server call.
						string strID = FindIdFromKey(strKey);
						Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode1 = null;
						Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode2 = null;

						// A key already present anywhere in the tree is skipped, together with its
						// submenu.
						if(FindExistsNodes(strKey))
							continue;
						ultraTreeNode1 = new Infragistics.Win.UltraWinTree.UltraTreeNode(strKey,strCaption);
						ultraTreeNode1.Tag = strID;
						this.ultraTree1.Nodes.Add(ultraTreeNode1);
						// A tool counts as a popup menu when its ToString ends with "-
						// PopupMenuTool". Only such tools have children read: the first level
						// here, deeper levels through LoadChildMenu.
						if(ultraTool1.ToString().EndsWith("- PopupMenuTool"))
						{

							//使用函数递归方式拷贝菜单
							foreach(Infragistics.Win.UltraWinToolbars.ToolBase tb in (ultraTool1 as Infragistics.Win.UltraWinToolbars.PopupMenuTool).Tools)
							{
								strCaption = tb.SharedProps.Caption;
								strKey = tb.Key;
								if (FindExistsNodes(strKey))
									continue;
								strID = FindIdFromKey(strKey);

								ultraTreeNode2 = new Infragistics.Win.UltraWinTree.UltraTreeNode(strKey,strCaption);
								ultraTreeNode2.Tag = strID;
								ultraTreeNode1.Nodes.Add(ultraTreeNode2);
								if(tb.ToString().EndsWith("- PopupMenuTool"))
									LoadChildMenu(tb,ultraTreeNode2);
							}
						}
					}
				}
				catch(Exception err)
				{
					// Any failure stops the import and leaves in place the nodes added so far.
					System.Windows.Forms.MessageBox.Show("权限文件内容错误！\n" + err.Message);
				}
			}
			else
				System.Windows.Forms.MessageBox.Show("选择的文件不存在！");
		}

		/// <summary>
		/// Asks the server for the ID stored for a menu key. It shows the key in a message box when
		/// the result is empty or an error is reported, and returns "" when there is an error.
		/// </summary>
		private string FindIdFromKey(string vkey)
		{
			string strErr = "";
			string strRet = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon","Core.Mes.ServerCommon.UserInfoManager","FindIdFromKey",new object[]{vkey},ref strErr).ToString();
			if(strRet == "" || strErr != "")
				System.Windows.Forms.MessageBox.Show(vkey);
			if(strErr != "")
				return "";
			else
				return strRet;
		}

		/// <summary>
		/// Recursive step that applies the same duplicate skip and ID lookup at each deeper submenu
		/// level.
		/// </summary>
		private void LoadChildMenu(Infragistics.Win.UltraWinToolbars.ToolBase tb,Infragistics.Win.UltraWinTree.UltraTreeNode utn)
		{
			foreach(Infragistics.Win.UltraWinToolbars.ToolBase tb1 in (tb as Infragistics.Win.UltraWinToolbars.PopupMenuTool).Tools)
			{
				string strCaption = tb1.SharedProps.Caption;
				string strKey = tb1.Key;
				if (FindExistsNodes(strKey))
					continue;
				string strID = FindIdFromKey(strKey);

				Infragistics.Win.UltraWinTree.UltraTreeNode ultraTreeNode2 = new Infragistics.Win.UltraWinTree.UltraTreeNode(strKey,strCaption);
				ultraTreeNode2.Tag = strID;
				utn.Nodes.Add(ultraTreeNode2);
				if(tb1.ToString().EndsWith("- PopupMenuTool"))
					LoadChildMenu(tb1,ultraTreeNode2);
			}
		}

		/// <summary>
		/// Tests the key in the root collection, then in each subtree through reFindExistsNodes, so
		/// a key counts as present at any depth.
		/// </summary>
		private bool FindExistsNodes(string strKey)
		{
			if(this.ultraTree1.Nodes.Exists(strKey))
				return true;
			else
			{
				foreach(Infragistics.Win.UltraWinTree.UltraTreeNode putn in this.ultraTree1.Nodes)
				{
					if(reFindExistsNodes(putn,strKey))
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Checks putn's direct children by key, then recurses into each child.
		/// </summary>
		private bool reFindExistsNodes(Infragistics.Win.UltraWinTree.UltraTreeNode putn,string strKey)
		{
			if(putn.Nodes.Exists(strKey))
				return true;
			else
			{
				foreach(Infragistics.Win.UltraWinTree.UltraTreeNode pun2 in putn.Nodes)
				{
					if(reFindExistsNodes(pun2,strKey))
						return true;
				}
				return false;
			}
		}
		#endregion
		#endregion

		#endregion

		#region 窗体装载

		/// <summary>
		/// Empty; roles and menus are loaded only when refresh or query is pressed.
		/// </summary>
		private void FrmPurviewSet_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

		private void ultraGrid2_AfterRowActivate(object sender, System.EventArgs e)
		{
			// Every role activation rebuilds the tree, discarding any unsaved changes to it.
			this.RefreshTreeData();
		}

		

		private void RefreshTreeData()
		{
			string strErr = "";
			// Each returned row gives SETINFO (the path), MENUNAME (the caption) and MENUID (kept
			// in Tag).
			System.Data.DataSet dsResult = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("ServerCommon","Core.Mes.ServerCommon.UserInfoManager","GetPurviewTree",new object[]{this.ultraGrid2.ActiveRow.Cells["ROLEID"].Text},ref strErr) as System.Data.DataSet;

			
			if (strErr != "")
				System.Windows.Forms.MessageBox.Show(strErr);
			else
			{
				ultraTree1.Nodes.Clear();
				for(int i=0;i<dsResult.Tables[0].Rows.Count;i++)
				{
					try
					{
                        string strSet = dsResult.Tables[0].Rows[i]["SETINFO"].ToString();
                        string strName = dsResult.Tables[0].Rows[i]["MENUNAME"].ToString();
                        string strKeys = dsResult.Tables[0].Rows[i]["MENUID"].ToString();
						Infragistics.Win.UltraWinTree.UltraTreeNode putn = null;
						// A three-character path is a root. The node's Key is the path itself, so
						// that children can find their parent by Key.
						if(strSet.Length == 3)
						{
							putn = new Infragistics.Win.UltraWinTree.UltraTreeNode(strSet,strName);
							putn.Tag = strKeys;
							this.ultraTree1.Nodes.Add(putn);
						}
						else
						{
							// For a longer path, the parent key is the path minus its last three
							// characters; for example, "001002" looks for "001". Each root is
							// checked directly and its subtree through LoadChildNodes. A row whose
							// parent is not yet in the tree gets no node, so parents must come
							// first, and the empty catch keeps one bad row from stopping the rest.
							foreach(Infragistics.Win.UltraWinTree.UltraTreeNode utn in ultraTree1.Nodes)
							{
								if(utn.Key == strSet.Substring(0,strSet.Length - 3))
								{
									putn = new Infragistics.Win.UltraWinTree.UltraTreeNode(strSet,strName);
									putn.Tag = strKeys;
									utn.Nodes.Add(putn);
								}
								else
									LoadChildNodes(utn,strSet,strKeys,strName);
							}
						}
					}
					catch{}
				}
			}
		}

		/// <summary>
		/// Searches every depth below putn and adds a node under each node whose Key equals the
		/// parent path.
		/// </summary>
		private void LoadChildNodes(Infragistics.Win.UltraWinTree.UltraTreeNode putn,string strSet,string strKey,string strName)
		{
			foreach(Infragistics.Win.UltraWinTree.UltraTreeNode utn in putn.Nodes)
			{
				if(utn.Key == strSet.Substring(0,strSet.Length - 3))
				{
					Infragistics.Win.UltraWinTree.UltraTreeNode utn1 = new Infragistics.Win.UltraWinTree.UltraTreeNode(strSet,strName);
					utn1.Tag = strKey;
					utn.Nodes.Add(utn1);
				}
				if(utn.Nodes.Count > 0)
					LoadChildNodes(utn,strSet,strKey,strName);
			}
		}
	}
}
