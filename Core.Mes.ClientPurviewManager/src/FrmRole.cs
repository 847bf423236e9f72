/*
 * Maintains security roles: it lists roles in a grid, edits one role's code, name, description and
 * department in the bottom panel, and saves each change through remote PurviewManager calls. On
 * load it reads the user's department into operDepart and turns that department's descendants into
 * allDept. It then loads the department table, queries roles and only afterwards labels the grid
 * columns. Query filters in two passes: every role is fetched into _roleData, narrowed to the
 * departments held in ultraTextEditor3.Tag, and sent back as a ROLEID IN list. Add, Edit, Del and
 * the department pickers all test membership with allDept.IndexOf("'" + id + "'"), and a ROOT
 * operDepart bypasses that test.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using Core.Mes.ClientFrameWork;
using Core.Mes.IBaseInterface;

namespace Core.Mes.ClientPurviewManager
{
	/// <summary>
	/// UI.
	/// </summary>
	public class FrmRole : Core.Mes.ClientFrameWork.FrmBase
	{
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private System.Windows.Forms.Panel FrmRole_Fill_Panel;
		private System.Windows.Forms.Panel panel1;
		private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor2;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds the complete role table from the last Getroledata call, with no WHERE clause;
		/// GetRoleID filters its DefaultView and the back button binds the grid directly to its
		/// first table.
		/// </summary>
		public System.Data.DataSet _roleData = null;
		public string _selectSQL;
		private System.Windows.Forms.Panel panel2;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.Panel panel3;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor1;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		/// <summary>
		/// Paths returned by the server's GetFiles call; SetFileValueList expects each one to
		/// contain at least one backslash.
		/// </summary>
		private string[] _fileNames;
		public bool _saveFlag = false;
		/// <summary>
		/// Set by the caller before the form loads, because FrmRole_Load reads it once to hide the
		/// permission-setup button.
		/// </summary>
		public bool IsAdminFlag = false;		//是不是超级管理员
		/// <summary>
		/// Department table (DEPARTMENTID, DEPARTMENTNAME) shared by the grid's "part" value list,
		/// the department combo and GetSelDept's name-to-ID lookup.
		/// </summary>
		private System.Data.DataSet _departmentData;
		/// <summary>
		/// The current user's department ID; the value "ROOT" lifts every department restriction in
		/// this form.
		/// </summary>
		private string operDepart = "";
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		/// <summary>
		/// Quoted department IDs the user may manage, searched by substring with IndexOf; while it
		/// is still empty, every membership check fails for a non-ROOT user.
		/// </summary>
		private string allDept = ""; //通过当前用户部门取得所有权限部门
		/// <summary>
		/// ID of the department whose name is shown in ultraTextEditor3; it keeps its previous
		/// value when GetSelDept finds no match.
		/// </summary>
		private string selDept = "";


		public FrmRole()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the designer container; a finalizer call goes
			// straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Toolbar1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("query");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("add");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("edit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("del");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("back");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("add");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("edit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("del");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("query");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("purset");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("back");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Column 0");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Column 1");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Column 2");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton("part");
			this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this._panel1_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._panel1_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._panel1_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._panel1_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.FrmRole_Fill_Panel = new System.Windows.Forms.Panel();
			this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.ultraTextEditor4 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraComboEditor4 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraTextEditor2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.panel2 = new System.Windows.Forms.Panel();
			this.ultraTextEditor3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraCheckEditor1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			this.panel1.SuspendLayout();
			this.FrmRole_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
			this.ultraExpandableGroupBox1.SuspendLayout();
			this.ultraExpandableGroupBoxPanel1.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor3)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraToolbarsManager1
			// 
			this.ultraToolbarsManager1.DesignerFlags = 1;
			this.ultraToolbarsManager1.DockWithinContainer = this.panel1;
			this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
			this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
			this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			buttonTool28.InstanceProps.IsFirstInGroup = true;
			buttonTool29.InstanceProps.IsFirstInGroup = true;
			buttonTool30.InstanceProps.IsFirstInGroup = true;
			buttonTool31.InstanceProps.IsFirstInGroup = true;
			buttonTool32.InstanceProps.IsFirstInGroup = true;
			buttonTool33.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.Text = "Toolbar1";
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							  buttonTool28,
																							  buttonTool29,
																							  buttonTool30,
																							  buttonTool31,
																							  buttonTool32,
																							  buttonTool33});
			this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																												  ultraToolbar1});
			buttonTool9.SharedProps.Caption = "新增(&A)";
			buttonTool9.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			buttonTool45.SharedProps.Caption = "修改(&U)";
			buttonTool45.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			buttonTool45.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			buttonTool15.SharedProps.Caption = "删除(&D)";
			buttonTool15.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			buttonTool16.SharedProps.Caption = "查询(&Q)";
			buttonTool16.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			buttonTool17.SharedProps.Caption = "关闭(&E)";
			buttonTool17.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			buttonTool17.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			buttonTool18.SharedProps.Caption = "权限设置(&P)";
			buttonTool18.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			buttonTool10.SharedProps.Caption = "返回(&B)";
			buttonTool10.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			buttonTool10.SharedProps.Visible = false;
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																										   buttonTool9,
																										   buttonTool45,
																										   buttonTool15,
																										   buttonTool16,
																										   buttonTool17,
																										   buttonTool18,
																										   buttonTool10});
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Gainsboro;
			this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Left);
			this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Right);
			this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Top);
			this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Bottom);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(656, 32);
			this.panel1.TabIndex = 1;
			// 
			// _panel1_Toolbars_Dock_Area_Left
			// 
			this._panel1_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._panel1_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._panel1_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._panel1_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._panel1_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._panel1_Toolbars_Dock_Area_Left.Name = "_panel1_Toolbars_Dock_Area_Left";
			this._panel1_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 5);
			this._panel1_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _panel1_Toolbars_Dock_Area_Right
			// 
			this._panel1_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._panel1_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._panel1_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._panel1_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._panel1_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(656, 27);
			this._panel1_Toolbars_Dock_Area_Right.Name = "_panel1_Toolbars_Dock_Area_Right";
			this._panel1_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 5);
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
			this._panel1_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(656, 27);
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
			this._panel1_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(656, 0);
			this._panel1_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// FrmRole_Fill_Panel
			// 
			this.FrmRole_Fill_Panel.Controls.Add(this.ultraGrid1);
			this.FrmRole_Fill_Panel.Controls.Add(this.ultraExpandableGroupBox1);
			this.FrmRole_Fill_Panel.Controls.Add(this.panel2);
			this.FrmRole_Fill_Panel.Controls.Add(this.panel1);
			this.FrmRole_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.FrmRole_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FrmRole_Fill_Panel.Location = new System.Drawing.Point(0, 0);
			this.FrmRole_Fill_Panel.Name = "FrmRole_Fill_Panel";
			this.FrmRole_Fill_Panel.Size = new System.Drawing.Size(656, 470);
			this.FrmRole_Fill_Panel.TabIndex = 0;
			// 
			// ultraGrid1
			// 
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ultraGrid1.DisplayLayout.Appearance = appearance1;
			appearance2.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			ultraGridColumn10.CellAppearance = appearance2;
			appearance3.BackColor = System.Drawing.Color.LightSteelBlue;
			ultraGridColumn10.Header.Appearance = appearance3;
			ultraGridColumn10.Header.VisiblePosition = 0;
			ultraGridColumn11.Header.VisiblePosition = 1;
			appearance5.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			ultraGridColumn9.CellAppearance = appearance5;
			appearance4.BackColor = System.Drawing.Color.LightSteelBlue;
			ultraGridColumn9.Header.Appearance = appearance4;
			ultraGridColumn9.Header.VisiblePosition = 2;
			ultraGridBand1.Columns.AddRange(new object[] {
															 ultraGridColumn10,
															 ultraGridColumn11,
															 ultraGridColumn9});
			this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance6.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance6.BorderColor = System.Drawing.SystemColors.Window;
			this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance6;
			appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
			this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
			appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance8.BackColor2 = System.Drawing.SystemColors.Control;
			appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
			appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
			this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
			this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
			appearance9.BackColor = System.Drawing.SystemColors.Window;
			appearance9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance9;
			appearance10.BackColor = System.Drawing.SystemColors.Highlight;
			appearance10.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance10;
			this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
			this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance11.BackColor = System.Drawing.SystemColors.Window;
			this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance11;
			appearance12.BorderColor = System.Drawing.Color.Silver;
			appearance12.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance12;
			this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
			appearance13.BackColor = System.Drawing.SystemColors.Control;
			appearance13.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance13.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
			appearance13.BorderColor = System.Drawing.SystemColors.Window;
			this.ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance13;
			appearance14.BackColor = System.Drawing.Color.LightSteelBlue;
			appearance14.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance14.TextHAlign = Infragistics.Win.HAlign.Center;
			this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance14;
			this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
			this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			this.ultraGrid1.DisplayLayout.Override.MinRowHeight = 21;
			appearance15.BackColor = System.Drawing.SystemColors.Window;
			appearance15.BorderColor = System.Drawing.Color.Silver;
			this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance15;
			appearance16.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ultraGrid1.DisplayLayout.Override.RowSelectorAppearance = appearance16;
			this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
			this.ultraGrid1.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.RowIndex;
			this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
			appearance17.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance17;
			this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGrid1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.ultraGrid1.Location = new System.Drawing.Point(0, 80);
			this.ultraGrid1.Name = "ultraGrid1";
			this.ultraGrid1.Size = new System.Drawing.Size(656, 278);
			this.ultraGrid1.TabIndex = 4;
			this.ultraGrid1.Text = "ultraGrid1";
			this.ultraGrid1.AfterRowActivate += new System.EventHandler(this.ultraGrid1_AfterRowActivate);
			// 
			// ultraExpandableGroupBox1
			// 
			this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
			this.ultraExpandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(648, 80);
			this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(0, 358);
			this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
			this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(656, 112);
			this.ultraExpandableGroupBox1.SupportThemes = false;
			this.ultraExpandableGroupBox1.TabIndex = 2;
			this.ultraExpandableGroupBox1.Text = " 编辑区域";
			this.ultraExpandableGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			// 
			// ultraExpandableGroupBoxPanel1
			// 
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.panel3);
			this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 22);
			this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
			this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(652, 88);
			this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.Gainsboro;
			this.panel3.Controls.Add(this.ultraTextEditor4);
			this.panel3.Controls.Add(this.ultraLabel4);
			this.panel3.Controls.Add(this.ultraComboEditor4);
			this.panel3.Controls.Add(this.ultraLabel8);
			this.panel3.Controls.Add(this.ultraTextEditor2);
			this.panel3.Controls.Add(this.ultraLabel2);
			this.panel3.Controls.Add(this.ultraTextEditor1);
			this.panel3.Controls.Add(this.ultraLabel1);
			this.panel3.Controls.Add(this.ultraLabel3);
			this.panel3.Controls.Add(this.ultraComboEditor1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(652, 88);
			this.panel3.TabIndex = 6;
			// 
			// ultraTextEditor4
			// 
			appearance18.BackColor = System.Drawing.Color.LightCyan;
			this.ultraTextEditor4.Appearance = appearance18;
			this.ultraTextEditor4.AutoSize = true;
			this.ultraTextEditor4.BackColor = System.Drawing.Color.LightCyan;
			this.ultraTextEditor4.Location = new System.Drawing.Point(73, 56);
			this.ultraTextEditor4.Name = "ultraTextEditor4";
			this.ultraTextEditor4.Size = new System.Drawing.Size(569, 21);
			this.ultraTextEditor4.TabIndex = 25;
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.Location = new System.Drawing.Point(16, 59);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(54, 16);
			this.ultraLabel4.TabIndex = 24;
			this.ultraLabel4.Text = "角色描述";
			// 
			// ultraComboEditor4
			// 
			appearance24.BackColor = System.Drawing.Color.LightCyan;
			this.ultraComboEditor4.Appearance = appearance24;
			this.ultraComboEditor4.AutoSize = true;
			this.ultraComboEditor4.ButtonsRight.Add(editorButton1);
			this.ultraComboEditor4.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
			this.ultraComboEditor4.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.ultraComboEditor4.Location = new System.Drawing.Point(482, 16);
			this.ultraComboEditor4.Name = "ultraComboEditor4";
			this.ultraComboEditor4.Size = new System.Drawing.Size(160, 21);
			this.ultraComboEditor4.TabIndex = 23;
			this.ultraComboEditor4.SelectionChanged += new System.EventHandler(this.ultraComboEditor4_SelectionChanged);
			this.ultraComboEditor4.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.ultraComboEditor4_EditorButtonClick);
			// 
			// ultraLabel8
			// 
			this.ultraLabel8.Location = new System.Drawing.Point(450, 16);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.Size = new System.Drawing.Size(29, 16);
			this.ultraLabel8.TabIndex = 22;
			this.ultraLabel8.Text = "部门";
			// 
			// ultraTextEditor2
			// 
			appearance19.BackColor = System.Drawing.Color.LightCyan;
			this.ultraTextEditor2.Appearance = appearance19;
			this.ultraTextEditor2.AutoSize = true;
			this.ultraTextEditor2.BackColor = System.Drawing.Color.LightCyan;
			this.ultraTextEditor2.Location = new System.Drawing.Point(259, 16);
			this.ultraTextEditor2.Name = "ultraTextEditor2";
			this.ultraTextEditor2.Size = new System.Drawing.Size(160, 21);
			this.ultraTextEditor2.TabIndex = 4;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(202, 16);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(54, 16);
			this.ultraLabel2.TabIndex = 1;
			this.ultraLabel2.Text = "角色名称";
			// 
			// ultraTextEditor1
			// 
			appearance20.BackColor = System.Drawing.Color.LightCyan;
			this.ultraTextEditor1.Appearance = appearance20;
			this.ultraTextEditor1.AutoSize = true;
			this.ultraTextEditor1.BackColor = System.Drawing.Color.LightCyan;
			this.ultraTextEditor1.Location = new System.Drawing.Point(73, 16);
			this.ultraTextEditor1.Name = "ultraTextEditor1";
			this.ultraTextEditor1.Size = new System.Drawing.Size(92, 21);
			this.ultraTextEditor1.TabIndex = 3;
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(16, 16);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(54, 16);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "角色编码";
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Location = new System.Drawing.Point(16, 41);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(54, 16);
			this.ultraLabel3.TabIndex = 2;
			this.ultraLabel3.Text = "权限文件";
			this.ultraLabel3.Visible = false;
			// 
			// ultraComboEditor1
			// 
			appearance21.BackColor = System.Drawing.Color.LightCyan;
			this.ultraComboEditor1.Appearance = appearance21;
			this.ultraComboEditor1.AutoSize = true;
			this.ultraComboEditor1.Location = new System.Drawing.Point(73, 41);
			this.ultraComboEditor1.Name = "ultraComboEditor1";
			this.ultraComboEditor1.Size = new System.Drawing.Size(109, 21);
			this.ultraComboEditor1.TabIndex = 5;
			this.ultraComboEditor1.Visible = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.ultraTextEditor3);
			this.panel2.Controls.Add(this.ultraCheckEditor1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 32);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(656, 48);
			this.panel2.TabIndex = 3;
			// 
			// ultraTextEditor3
			// 
			appearance22.BackColor = System.Drawing.Color.LightCyan;
			this.ultraTextEditor3.Appearance = appearance22;
			this.ultraTextEditor3.AutoSize = true;
			this.ultraTextEditor3.BackColor = System.Drawing.Color.LightCyan;
			editorButton2.Key = "part";
			editorButton2.Text = "...";
			this.ultraTextEditor3.ButtonsRight.Add(editorButton2);
			this.ultraTextEditor3.Enabled = false;
			this.ultraTextEditor3.Location = new System.Drawing.Point(88, 8);
			this.ultraTextEditor3.Name = "ultraTextEditor3";
			this.ultraTextEditor3.ReadOnly = true;
			this.ultraTextEditor3.Size = new System.Drawing.Size(168, 21);
			this.ultraTextEditor3.TabIndex = 5;
			this.ultraTextEditor3.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.ultraTextEditor3_EditorButtonClick);
			// 
			// ultraCheckEditor1
			// 
			this.ultraCheckEditor1.Location = new System.Drawing.Point(40, 8);
			this.ultraCheckEditor1.Name = "ultraCheckEditor1";
			this.ultraCheckEditor1.Size = new System.Drawing.Size(48, 20);
			this.ultraCheckEditor1.TabIndex = 4;
			this.ultraCheckEditor1.Text = "部门";
			this.ultraCheckEditor1.CheckedChanged += new System.EventHandler(this.ultraCheckEditor1_CheckedChanged);
			// 
			// FrmRole
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(656, 470);
			this.Controls.Add(this.FrmRole_Fill_Panel);
			this.Name = "FrmRole";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "角色管理";
			this.WindowState = System.Windows.Forms.FormWindowState.Normal;
			this.Load += new System.EventHandler(this.FrmRole_Load);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.FrmRole_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
			this.ultraExpandableGroupBox1.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	
		/// <summary>
		/// 取得当前用户的下属部门
		/// </summary>
		private void GetChildDept()
		{
			// Any failure, including a null DataSet from the remote call, lands in the catch and
			// leaves allDept unchanged, so the later permission checks fail for non-ROOT users.
			try
			{
				string strException = "";
				DataSet ds=Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager","Core.Mes.PurviewManager.UAM_USER","SelectChildDept",new object[]{operDepart},ref strException) as DataSet;
				// The remote method returns the child departments as a single cell; an empty cell
				// means there are no children, and allDept then holds just the user's own quoted
				// ID.
				if(ds.Tables[0].Rows[0][0].ToString()!="")
				{
					this.allDept=
						"'" + ds.Tables[0].Rows[0][0].ToString() +"'"
						+this.operDepart+"'";//取得当前用户下属所有权限部门 
				}
				else this.allDept = "'" + this.operDepart + "'";

				
			}
			catch(Exception exp)
			{
				System.Diagnostics.Debug.WriteLine(exp.ToString());
			}
		}


		private void FrmRole_Load(object sender, System.EventArgs e)
		{
			try
			{
				// operDepart must be set first, because GetChildDept sends it to the server to
				// build allDept.
				operDepart = Core.Mes.ClientFrameWork.ClientCommon._UserInfo.UserDepID;//当前用户部门ID
				GetChildDept();//取得当前部门的所有下属部门

				ultraCheckEditor1.Checked = true;//默认按部门筛选
				this.ultraTextEditor3.Text = Core.Mes.ClientFrameWork.ClientCommon._UserInfo.UserDepName;//部门编辑框显示部门名
				// The Tag holds the department ID list that GetRoleID pastes into its RowFilter,
				// so the first query covers every department the user may manage rather than only
				// the one whose name is shown.
				this.ultraTextEditor3.Tag = this.allDept;//最大权限限制到所有权限部门的权限

				if(!IsAdminFlag)//如果不是管理员不能进行权限设置
				{
					this.ultraToolbarsManager1.Tools["purset"].SharedProps.Visible=false;
				}

				// The later steps all read _departmentData (GetSelDept, the "part" value list and
				// the combo), so the load stops here when it could not be fetched.
				GetDepartmentData();//初始化部门
				if(this._departmentData == null) return;

				this.Getroledata("");//初始化角色信息

				// Query binds the role table to the grid, which creates the band's columns;
				// InitGrid runs afterwards because it addresses Columns[0] through Columns[3] by
				// index.
				this.Query();//查询需要显示的角色信息

				this.GetFileNames();


				this.InitGrid();//初始化grid 字段

				this.InitCombo();//初始化combo 部门


				this.ultraGrid1.DisplayLayout.Bands[0].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;//初始化grid 入口
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message);
			}
		}

		/// <summary>
		/// 初始化Combo的部门
		/// </summary>
		private void InitCombo()
		{
			// The combo is cleared before it is refilled, so calling this again after the
			// department dialog closes does not duplicate items.
			if(this._departmentData!=null&&this._departmentData.Tables.Count>0)
			{
				DataTable dt_part = this._departmentData.Tables[0].Copy();
				this.ultraComboEditor4.Items.Clear();
				foreach(DataRow r in dt_part.Rows)
				{
					// ROOT is offered only to a user whose own department is ROOT.
					if(r["DEPARTMENTID"].ToString()=="ROOT"&&this.operDepart!="ROOT")
						continue;
					try
					{
						// Failures from individual items are swallowed, so one bad row does not
						// stop the rest of the list from loading.
						this.ultraComboEditor4.Items.Add(r["DEPARTMENTID"],r["DEPARTMENTNAME"].ToString());
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Sets captions, widths and read-only cells for the bound columns in data order: code,
		/// name, description, department. Column 3 shows the department name through the "part"
		/// value list while the stored value stays the department ID.
		/// </summary>
		private void InitGrid()
		{
			this.GetPartData();
			//初始化grid列名
			ultraGrid1.DisplayLayout.Bands[0].Columns[0].Header.Caption = "角色编码";
			ultraGrid1.DisplayLayout.Bands[0].Columns[0].Width = 100;
			ultraGrid1.DisplayLayout.Bands[0].Columns[0].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGrid1.DisplayLayout.Bands[0].Columns[0].CellAppearance.BackColor = System.Drawing.Color.LightGoldenrodYellow;
	
			ultraGrid1.DisplayLayout.Bands[0].Columns[1].Header.Caption = "角色名称";
			ultraGrid1.DisplayLayout.Bands[0].Columns[1].Width = 200;
			ultraGrid1.DisplayLayout.Bands[0].Columns[1].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

			ultraGrid1.DisplayLayout.Bands[0].Columns[2].Header.Caption = "角色描述";
			ultraGrid1.DisplayLayout.Bands[0].Columns[2].Width = 300;
			ultraGrid1.DisplayLayout.Bands[0].Columns[2].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGrid1.DisplayLayout.Bands[0].Columns[2].CellAppearance.BackColor = System.Drawing.Color.LightGoldenrodYellow;

			ultraGrid1.DisplayLayout.Bands[0].Columns[3].Header.Caption = "部门";
			ultraGrid1.DisplayLayout.Bands[0].Columns[3].Width = 200;
			ultraGrid1.DisplayLayout.Bands[0].Columns[3].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGrid1.DisplayLayout.Bands[0].Columns[3].ValueList = ultraGrid1.DisplayLayout.ValueLists["part"];

		}


        /// <summary>
        /// Loads roles matching strWhere into _roleData; on a remote exception the previous
        /// _roleData is kept and only a console line is written.
        /// </summary>
        private void Getroledata(string strWhere)
        {
            try
            {
                CallingMessage callingMsg = new CallingMessage();
                callingMsg.ServerName = "PurviewManager";
                callingMsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                callingMsg.MethodName = "SelectUAM_ROLE";
                callingMsg.args = new object[] { strWhere };
                string strException = "";
                _roleData = ClientCommon._RemotingHelp.ExecuteMethod(callingMsg, ref strException) as DataSet;
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

		/// <summary>
		/// Builds the "file" value list and the ultraComboEditor1 items from _fileNames, using the
		/// second backslash-separated segment as both value and text, e.g. "dir\\a.xml" becomes
		/// "a.xml". The list is cleared or created first, so calling it again replaces the entries.
		/// </summary>
		private void SetFileValueList()
		{
			if(ultraGrid1.DisplayLayout.ValueLists.Exists("file"))
			{
				ultraGrid1.DisplayLayout.ValueLists["file"].ValueListItems.Clear();
			}
			else
			{
				ultraGrid1.DisplayLayout.ValueLists.Add("file");
			}

			foreach(string fileName in this._fileNames)
			{
				Infragistics.Win.ValueListItem item = new Infragistics.Win.ValueListItem();
				item.DisplayText = fileName.Split('\\')[1];
				item.DataValue = fileName.Split('\\')[1];
				ultraGrid1.DisplayLayout.ValueLists["file"].ValueListItems.Add(item);
				this.ultraComboEditor1.Items.Add(item.DataValue,item.DisplayText);
			}
		}

		/// <summary>
		/// Fetches the permission file names; any exception is swallowed and _fileNames keeps its
		/// previous value, which may be null.
		/// </summary>
		private void GetFileNames()
		{
            try
            {
                CallingMessage callingMsg = new CallingMessage();
                callingMsg.ServerName = "PurviewManager";
                callingMsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                callingMsg.MethodName = "GetFiles";
                callingMsg.args = null;
                callingMsg.ServerType = MesServerType.Execute;
                string strException = "";
                _fileNames = ClientCommon._RemotingHelp.ExecuteMethod(callingMsg, ref strException) as string[];
            }
            catch
            { }
		}


		/// <summary>
		/// Creates or clears the "part" value list, then fills it with one
		/// DEPARTMENTID-to-DEPARTMENTNAME pair per department row.
		/// </summary>
		private void GetPartData()
		{
			if(ultraGrid1.DisplayLayout.ValueLists.Exists("part"))
			{
				ultraGrid1.DisplayLayout.ValueLists["part"].ValueListItems.Clear();
			}
			else
			{
				ultraGrid1.DisplayLayout.ValueLists.Add("part");
			}

			DataTable dt_part = this._departmentData.Tables[0].Copy();
			foreach(DataRow r in dt_part.Rows)
			{
				Infragistics.Win.ValueListItem item = new Infragistics.Win.ValueListItem();
				item.DisplayText = r["DEPARTMENTNAME"].ToString();
				item.DataValue = r["DEPARTMENTID"];
				ultraGrid1.DisplayLayout.ValueLists["part"].ValueListItems.Add(item);
			}
		}


		/// <summary>
		/// Dispatches toolbar clicks by tool key; the keys must match the ButtonTool keys created
		/// in InitializeComponent.
		/// </summary>
		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			switch(e.Tool.Key)
			{
				case "purset":
					FrmFunction f = new FrmFunction();
					f.ShowDialog();
					break;
				case "add": 
					this.Add();
					break;
				case "edit": 
					this.Edit();
					break;
				case "del": 
					this.Del();
					break;
				case "query":
					this.Query();
					break;
				case "close": 
					this.Close();
					break;
                // Resets the department filter to the state set on load, requeries, hides the
                // button again, and then rebinds the grid to _roleData's table, which Query has
                // just reloaded with no WHERE clause.
                case "back":
                    ultraCheckEditor1.Checked = true;
                    this.ultraTextEditor3.Text = Core.Mes.ClientFrameWork.ClientCommon._UserInfo.UserDepName;//部门编辑框显示部门名
                    this.ultraTextEditor3.Tag = this.allDept;//最大权限限制到所有权限部门的权限
                    this.Query();
                    this.ultraToolbarsManager1.Toolbars[0].Tools["back"].SharedProps.Visible = false;
                    this.ultraGrid1.DataSource = this._roleData.Tables[0];
                    break;
				}
			}

		/// <summary>
		/// 添加角色记录
		/// </summary>
		private void Add()
		{
			// Checks run in order: code, name, department chosen, department not ROOT, and
			// department within allDept. The first failure shows a message and returns before any
			// remote call.
			if(this.ultraTextEditor1.Text.Trim() == "")
			{
				MessageBox.Show("请录入角色编码！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			
			if(this.ultraTextEditor2.Text.Trim() == "")
			{
				MessageBox.Show("请录入角色姓名！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			if(this.ultraComboEditor4.Value==null)
			{
				MessageBox.Show("请选择角色所属的部门！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}


			if(this.ultraComboEditor4.Value.ToString()=="ROOT")
			{
				this.ultraComboEditor4.Value=null;
				MessageBox.Show("必须选择下属部门!");
				return;
			}

			// Substring membership test: with allDept containing 'D01', the value D01 passes
			// because "'D01'" is found; a ROOT operator skips the test entirely.
			if ((this.allDept.IndexOf("'" + this.ultraComboEditor4.Value.ToString() + "'") < 0)
				&&(this.operDepart != "ROOT"))
			{
				this.ultraComboEditor4.Value = null;
				MessageBox.Show("你没有配置这一部门角色的权限，请重新选择部门!");
				return;
			}

			//更新角色表
			ArrayList roleData = new ArrayList();
			roleData.Add(this.ultraTextEditor1.Text.Trim());//角色编码
			roleData.Add(this.ultraTextEditor2.Text.Trim());//角色名称
			roleData.Add(this.ultraTextEditor4.Text.Trim());//角色描述
			roleData.Add(this.ultraComboEditor4.Value);//部门编码
			try
			{
                CallingMessage callingMsg = new CallingMessage();
                callingMsg.ServerName = "PurviewManager";
                callingMsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                callingMsg.MethodName = "InsertUAM_ROLE";
                callingMsg.args = new object[] { roleData };
                callingMsg.ServerType = MesServerType.Execute;
                string strException = "";
				object result = ClientCommon._RemotingHelp.ExecuteMethod(callingMsg,ref strException);
				if(strException != "")
				{
					MessageBox.Show("新增失败! \n" + strException);
					return;
				}
				// Success requires an int result equal to 1; anything else, including null, counts
				// as a failure.
				if(!(result is int) || (int)result != 1)
				{
					MessageBox.Show("新增失败!");
					return;
				}
			}
			catch
			{
				// An exception thrown by the remote call ends the add silently, with no message.
				return;
			}
			//刷新显示界面
			Infragistics.Win.UltraWinGrid.UltraGridRow row = ultraGrid1.DisplayLayout.Bands[0].AddNew();
			row.Cells[0].Value = roleData[0];
			row.Cells[1].Value = roleData[1];
			row.Cells[2].Value = roleData[2];
			ultraGrid1.UpdateData();
			Query();	
		}

		/// <summary>
		/// 删除角色记录
		/// </summary>
		private void Del()
		{
			int index = 0;
			Infragistics.Win.UltraWinGrid.UltraGridRow row = this.ultraGrid1.ActiveRow;
			if(row == null)
			{
				MessageBox.Show("请选择要删除的角色!","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			//是否确认删除
			DialogResult result = MessageBox.Show("是否确认删除选中的角色?","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(result == DialogResult.No)
			{
				return;
			}
			//删除角色
			try
			{
				// The position is saved so that a neighbouring row can be reactivated after the
				// deletion.
				index = row.Index;
                CallingMessage callingMsg = new CallingMessage();
                callingMsg.ServerName = "PurviewManager";
                callingMsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                callingMsg.MethodName = "DeleteUAM_ROLE";
                // Deletion is keyed by the role code in the row's first cell.
                callingMsg.args = new object[] { row.Cells[0].Value.ToString() };
                callingMsg.ServerType = MesServerType.Execute;
                string strException = "";
				object deleted = ClientCommon._RemotingHelp.ExecuteMethod(callingMsg, ref strException);
				if(strException != "")
				{
					MessageBox.Show("删除失败! \n" + strException);
					return;
				}
				// A result that is not an int throws here and is caught below, which returns
				// without a message.
				if((int)deleted != 1)
				{
					MessageBox.Show("删除失败!");
					return;
				}
			}
			catch
			{
				return;
			}

			this.ultraGrid1.ActiveRow.Delete(false);
			this.ultraGrid1.UpdateData();
			try
			{
				// After the delete, the same index points at the row that followed the deleted
				// one. With 3 rows and index 2 deleted, Rows[2] throws, count is now 2, and
				// Rows[1] is activated; an emptied grid activates nothing.
				this.ultraGrid1.Rows[index].Activate();
			}
			catch
			{
				int count = this.ultraGrid1.Rows.Count;
				if(count > 0)
					this.ultraGrid1.Rows[count-1].Activate();
			}
		}


		/// <summary>
		/// 更新角色
		/// </summary>
		private void Edit()
		{
			//判断编辑的角色是否存在    
			Infragistics.Win.UltraWinGrid.UltraGridRow row = ultraGrid1.ActiveRow;
			if(row == null)
			{
				MessageBox.Show("请选择要修改的角色!");
				return;
			}

			//角色编码
			if(this.ultraTextEditor1.Text.Trim() != row.Cells["ROLEID"].Text.Trim())
			{
				MessageBox.Show("不能修改角色编码！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
                                  
			//角色名称
			if(this.ultraTextEditor2.Text.Trim() == "")
			{
				MessageBox.Show("请选择要修改的角色名称！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			//部门
			if(this.ultraComboEditor4.Value==null)
			{
				MessageBox.Show("请选择修改的角色所属部门！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}


			if(this.ultraComboEditor4.Value.ToString()=="ROOT")
			{
				this.ultraComboEditor4.Value=null;
				MessageBox.Show("必须选择下属部门!");
				return;
			}

			if ((this.allDept.IndexOf("'" + this.ultraComboEditor4.Value.ToString() + "'") < 0)
				&&(this.operDepart != "ROOT"))
			{
				this.ultraComboEditor4.Value = null;
				MessageBox.Show("你没有配置这一部门角色的权限，请重新选择部门!");
				return;
			}

			//更新角色表
			ArrayList role = new ArrayList();
			role.Add(this.ultraTextEditor1.Text.Trim());//角色编码
			role.Add(this.ultraTextEditor2.Text.Trim());//角色名称
			role.Add(this.ultraTextEditor4.Text.Trim());//角色描述
			role.Add(this.ultraComboEditor4.Value);//部门编码
		    try
			{
                CallingMessage callingMsg = new CallingMessage();
                callingMsg.ServerName = "PurviewManager";
                callingMsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                callingMsg.MethodName = "UpdateUAM_ROLE";
                callingMsg.args = new object[] { role };
                callingMsg.ServerType = MesServerType.Execute;
                string strException = "";
                object result = ClientCommon._RemotingHelp.ExecuteMethod(callingMsg, ref strException); 
                if (strException != "")
                {
                    MessageBox.Show("修改失败 \n" + strException);
                    return;
                }
                // The cast expects an int result; a result of any other type throws into the catch
                // below, which ends the edit silently.
                if((int)result != 1)
                {
                    MessageBox.Show("修改失败");
                    return;
                }
            }
			catch
			{
				return;
			}
			// The grid cells are updated before Query refreshes the whole grid from the server.
			row.Cells[0].Value = role[0]; 
			row.Cells[1].Value = role[1];
			row.Cells[2].Value = role[2];
			ultraGrid1.UpdateData();
			Query();
		}


		/// <summary>
		/// 刷新角色信息
		/// </summary>
		private void Query()
		{
			// Querying requires the department filter box to be checked; without it the user only
			// gets a prompt.
			if(this.ultraTextEditor3.Text == null ||
				this.ultraCheckEditor1.Checked==false)
			{
				MessageBox.Show("请选择要查询的部门!","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			this.GetSelDept();
			if(this.ultraCheckEditor1.Checked==true)
			{
				if(this.ultraTextEditor3.Text != "")
				{
					// A non-ROOT user may only query a department whose quoted ID is in allDept.
					if((operDepart!="ROOT")
						&&(this.allDept.IndexOf("'" + this.selDept + "'") < 0))
					{
						MessageBox.Show("你没有查看这一部门的权限,请重新选择!");
						return;
					}
				}
			}

			 // Reloads every role so that GetRefreshWhere can filter the fresh list by department.
			 Getroledata("");
            string strWhere;
			// "1=1" lets the optional clause begin with "and". With no filter, the text becomes "
			// where 1=1 order by ROLEID".
			strWhere = " where 1=1 ";  
			strWhere += GetRefreshWhere();
			strWhere += "order by ROLEID" ;//按角色编码排序
			try
			{
                CallingMessage callingMsg = new CallingMessage();
                callingMsg.ServerName = "PurviewManager";
                callingMsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                callingMsg.MethodName = "SelectUAM_ROLE";
                callingMsg.args = new object[] { strWhere };

                string strException = "";
                DataSet ds = ClientCommon._RemotingHelp.ExecuteMethod(callingMsg, ref strException) as DataSet;
                if (ds == null)
                {
                    MessageBox.Show("查询失败! \n" + strException);
                    return;
                }

				ultraGrid1.DataSource = ds.Tables[0];
				ultraGrid1.UpdateData();

				// Shows the back button after each successful query, so the user can return to the
				// default department scope.
				this.ultraToolbarsManager1.Toolbars[0].Tools["back"].SharedProps.Visible = true;

			}
			catch(Exception exp)
			{
				Console.WriteLine(exp.Message);
			}
		}


		/// <summary>
		/// 从Grid的数据源刷新角色ID，用于查询关联的多个数据表
		/// </summary>
		/// <returns></returns>
		private string GetRefreshWhere()
		{
			string where = "";
			// The ROLEID filter is added only when the department box is enabled, checked and not
			// empty; otherwise the query returns every role.
			if(this.ultraTextEditor3.Enabled && this.ultraCheckEditor1.Checked==true && this.ultraTextEditor3.Text != "")
			{				
				ArrayList roleList = this.GetRoleID();
				// When no role matches, " and 1=2 " makes the query return an empty grid rather
				// than every role.
				if(roleList == null || roleList.Count == 0)
				{
					where = " and 1=2 ";
				}
				else
				{
					where = where + "and ROLEID in ('" + roleList[0].ToString().Replace("'", "''") + "'";
					// Builds a quoted IN list, doubling single quotes in role codes; for example,
					// R1 and R2 give "and ROLEID in ('R1', 'R2' )".
					for(int i=1; i<roleList.Count; i++)
					{
						where = where + ", '" + roleList[i].ToString().Replace("'", "''") + "' ";
					}
					where += ")";
				}

			}
			return where;
		}

		/// <summary>
		/// 得到Grid数据源的角色ID的集合
		/// </summary>
		/// <returns></returns>
		private ArrayList GetRoleID()
		{
			ArrayList roleList = new ArrayList();
			DataTable dt;
			if(_roleData == null)
				dt = null;
			else
				dt = _roleData.Tables[0];
			if(dt != null)
			{
				// The Tag text is pasted into the filter unchanged, so it must already be in
				// DataView IN-list form, for example 'D01','D02'. The filter stays on the table's
				// DefaultView after this call.
				if(this.ultraTextEditor3.Enabled && this.ultraTextEditor3.Tag != null)
				{
					string depIdText = this.ultraTextEditor3.Tag.ToString();
					string filter = "DEPARTMENTID in (" + depIdText + ")";
					dt.DefaultView.RowFilter = filter;
				}
				// Collects ROLEID from the filtered view, in view order.
				for(int i=0; i<dt.DefaultView.Count; i++)
				{
					roleList.Add(dt.DefaultView[i]["ROLEID"].ToString());
				}
				return roleList;
			}
			else
				return null;
		}


		/// <summary>
		/// Copies the active row into the editors, so Edit and Del act on the role shown there; any
		/// exception from a missing cell is only written to the console.
		/// </summary>
		private void ultraGrid1_AfterRowActivate(object sender, System.EventArgs e)
		{
			try
			{
				if(this.ultraGrid1.ActiveRow == null)
					return;
				Infragistics.Win.UltraWinGrid.UltraGridRow row;
				row = this.ultraGrid1.ActiveRow;
				this.ultraTextEditor1.Text     = row.Cells[0].Value.ToString();//角色编码
				this.ultraTextEditor2.Text     = row.Cells[1].Value.ToString();//角色名称
				this.ultraTextEditor4.Text     = row.Cells[2].Value.ToString();//角色描述
				this.ultraComboEditor4.Value   = row.Cells[3].Value;//部门编码
			}
			catch(Exception exp)
			{
				Console.WriteLine(exp.Message);
			}
		}

		/// <summary>
		/// Enables the department picker only while filtering by department is switched on.
		/// </summary>
		private void ultraCheckEditor1_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ultraTextEditor3.Enabled = this.ultraCheckEditor1.Checked;
		}

		/// <summary>
		/// Opens the department dialog and reloads the combo after it closes. The chosen ID is then
		/// rejected and cleared if it is ROOT for a non-ROOT user, or if it lies outside allDept.
		/// </summary>
		private void ultraComboEditor4_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			try
			{
				FrmSetDepart f = new FrmSetDepart();
				f.GetChildIDFlag = false;
				f.Location = this.GetChildWindowLocation(f.Size);
				f.ShowDialog();
				InitCombo();
				if(f.SelectedID != "" &&f.SelectedName!="")
				{
					this.ultraComboEditor4.Value=f.SelectedID;

					if((this.operDepart!="ROOT")&&(this.ultraComboEditor4.Value.ToString()=="ROOT"))
					{
						this.ultraComboEditor4.Value=null;
						MessageBox.Show("所属权限不允许选择选择整个公司!");
						return;
					}

					if((this.allDept.IndexOf("'" + this.ultraComboEditor4.Value.ToString() + "'") < 0)
						&&(this.operDepart != "ROOT"))
					{
						this.ultraComboEditor4.Value = null;
						MessageBox.Show("你没有配置这一部门用户的权限，请重新选择部门!");
						return;
					}



				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Positions a child window near the cursor and keeps it on the primary screen. For
		/// example, with the cursor at (1800, 1000), a 300x400 window and a 1920x1080 screen, x
		/// overflows by 180 and becomes 1620, and y overflows by 350 and becomes 660. A window that
		/// fits opens at the cursor X and 10 pixels below the cursor.
		/// </summary>
		private Point GetChildWindowLocation(Size ChildWindowSize)
		{
			int x = Cursor.Position.X + ChildWindowSize.Width - System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
			int y = Cursor.Position.Y + ChildWindowSize.Height - System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height +30;
			if(x>0)
				x = Cursor.Position.X - x;
			else
				x = Cursor.Position.X;
			if(y>0)
				y = Cursor.Position.Y - y+10;
			else
				y = Cursor.Position.Y + 10;
			return new Point(x,y);
		}

		private void GetDepartmentData()
		{
			try
			{
                CallingMessage callingMsg = new CallingMessage();
                callingMsg.ServerName = "PurviewManager";
                callingMsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                callingMsg.MethodName = "SelectUAM_DEPARTMENT";
                // Fetches every department sorted by ID, and shows the server message when nothing
                // comes back.
                callingMsg.args = new object[] { " order by DEPARTMENTID " };
                string strException = "";
                this._departmentData = ClientCommon._RemotingHelp.ExecuteMethod(callingMsg, ref strException) as DataSet;
                if (this._departmentData == null) MessageBox.Show("查询失败! \n" + strException);
            }
			catch
			{}

		}

		/// <summary>
		/// Stores the chosen department name in Text and its ID in Tag, which replaces the allDept
		/// scope set on load. A permission failure only produces a warning here; Query repeats the
		/// check before it runs.
		/// </summary>
		private void ultraTextEditor3_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			try
			{
				FrmSetDepart f = new FrmSetDepart();
				f.Location = this.GetChildWindowLocation(f.Size);
				f.ShowDialog();
				if(f.SelectedID != "" &&f.SelectedName!="")
				{
					this.ultraTextEditor3.Text=f.SelectedName;
					this.ultraTextEditor3.Tag=f.SelectedID;

					this.GetSelDept();
					if(this.ultraTextEditor3.Text != ""&&this.ultraCheckEditor1.Checked==true)
					{
						if((operDepart!="ROOT")
							&&(this.allDept.IndexOf("'" + this.selDept + "'") < 0))
						{
							MessageBox.Show("你没有查看这一部门的权限,请重新选择!");
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// When Value is null, Value.ToString() throws into the empty catch, so clearing the combo
		/// does not reach the checks. Otherwise ROOT and departments outside allDept are cleared
		/// for non-ROOT users.
		/// </summary>
		private void ultraComboEditor4_SelectionChanged(object sender, System.EventArgs e)
		{
			try
			{
				if((this.operDepart!="ROOT")&&(this.ultraComboEditor4.Value.ToString()=="ROOT"))
				{
					this.ultraComboEditor4.Value=null;
					MessageBox.Show("所属权限不允许选择选择整个公司!");
					return;
				}

				if(this.ultraComboEditor4.Value!=null
					&&(this.allDept.IndexOf("'" + this.ultraComboEditor4.Value.ToString() + "'") < 0)
					&&(this.operDepart != "ROOT"))
				{
					this.ultraComboEditor4.Value = null;
					MessageBox.Show("你没有配置这一部门用户的权限，请重新选择部门!");
					return;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Maps the displayed department name back to its ID by scanning the rows in order, so the
		/// first row with an equal name wins.
		/// </summary>
		private void GetSelDept()
		{
			try
			{
				if(this.ultraTextEditor3.Text!=""
					&&this.ultraCheckEditor1.Checked==true)
				{
					DataTable dt_part = this._departmentData.Tables[0].Copy();
					foreach(DataRow r in dt_part.Rows)
					{
						if(r["DEPARTMENTNAME"].ToString()==this.ultraTextEditor3.Text)
						{
							this.selDept=r["DEPARTMENTID"].ToString();
							return;
						}
					}
				}
			}
			catch
			{
			}
		}

	}
}
