/*
 * Maintains the department hierarchy through a remote PurviewManager service, with a department
 * tree on the left, a grid of departments, and an edit area below it. GetDepartmentData loads one
 * DataSet into _departmentData. Its first table feeds three views: the parent combo, the user
 * control's tree and the grid. Choosing a tree node filters the grid to that department and
 * everything below it, and activating a grid row copies its cells into the edit boxes. Add, Edit
 * and Del each check rights and call the service. Each then updates the grid by hand and rebuilds
 * the tree with AfterSelect detached, reselecting the node that was active before.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Core.Mes.IBaseInterface;
using Core.Mes.ClientFrameWork;

namespace Core.Mes.ClientPurviewManager
{
	/// <summary>
	/// FrmDepartment 的摘要说明。
	/// </summary>
	public class FrmDepartment : Core.Mes.ClientFrameWork.FrmBase
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
		/// <summary>
		/// Shared state for the whole form; GetDepartmentData replaces it on every reload. The grid
		/// is bound to its first table only once, in InitGrid during Load. Later reloads give the
		/// tree and combo new data, but the grid keeps its original table, which Add, Edit and Del
		/// update row by row.
		/// </summary>
		public System.Data.DataSet _departmentData=null;
		private UcDepartment ucDepartment1;
		public string _selectSQL;
		private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
		/// <summary>
		/// Parent-department picker: each item's value is a department ID and its text is the name.
		/// Its right-hand "part" button opens the FrmSetDepart dialog instead of a drop-down list.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraComboEditor edit1;
		/// <summary>
		/// text1, text2 and text3 hold the department code, name and remark, in the same order as
		/// grid cells 0 to 2.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraTextEditor text3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor text2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor text1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinTree.UltraTree ultraTree1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Bottom;

		//部门根节点
		private const string DEPARTMENT_BASE = "ROOT";
		public bool saveFlag = false;
	
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FrmDepartment()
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
			if( disposing )
			{
				// The container holds the toolbars manager, so disposing it releases the toolbars
				// along with the form.
				if (components != null) 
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
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("add");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("del");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("al");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("add");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("query");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("del");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("all");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("al");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("departcode");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("departname");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("rome");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("departid");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("part");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.edit1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.text3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.text2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.text1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this._panel1_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panel1_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panel1_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panel1_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ucDepartment1 = new Core.Mes.ClientPurviewManager.UcDepartment();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
            this.ultraExpandableGroupBox1.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager1 
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this.panel1;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.Text = "UltraToolbar1";
            buttonTool2.InstanceProps.IsFirstInGroup = true;
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            buttonTool4.InstanceProps.IsFirstInGroup = true;
            buttonTool5.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5});
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            buttonTool6.SharedProps.Caption = "新增(&A)";
            buttonTool6.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool6.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            buttonTool7.SharedProps.Caption = "修改(&U)";
            buttonTool7.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool7.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            buttonTool8.SharedProps.Caption = "查询(&Q)";
            buttonTool9.SharedProps.Caption = "删除(&D)";
            buttonTool9.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool9.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            buttonTool10.SharedProps.Caption = "关闭(&E)";
            buttonTool10.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool10.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            buttonTool11.SharedProps.Caption = "全部(&L)";
            buttonTool11.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool12.SharedProps.Caption = "全部(&L)";
            buttonTool12.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool12.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ultraGrid1);
            this.panel1.Controls.Add(this.ultraExpandableGroupBox1);
            this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Left);
            this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Right);
            this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Top);
            this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Bottom);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(216, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(812, 493);
            this.panel1.TabIndex = 5;
            // 
            // ultraGrid1
            // 
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGrid1.DisplayLayout.Appearance = appearance9;
            appearance11.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            ultraGridColumn1.CellAppearance = appearance11;
            ultraGridColumn1.Header.Caption = "部门编码";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 101;
            ultraGridColumn2.Header.Caption = "部门名称";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 225;
            appearance10.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            ultraGridColumn3.CellAppearance = appearance10;
            ultraGridColumn3.Header.Caption = "备注";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridBand1.Columns.AddRange(new Object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            appearance12.BackColor = System.Drawing.Color.LightSteelBlue;
            ultraGridBand1.Override.RowSelectorAppearance = appearance12;
            ultraGridBand1.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            ultraGridBand1.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.RowIndex;
            ultraGridBand1.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance1;
            appearance14.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance14;
            this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance15.BackColor2 = System.Drawing.SystemColors.Control;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance15;
            this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Highlight;
            appearance3.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance3;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance4;
            appearance5.BorderColor = System.Drawing.Color.Silver;
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance5;
            this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            appearance6.BackColor = System.Drawing.SystemColors.Control;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance6;
            appearance13.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance13.TextHAlign = Infragistics.Win.HAlign.Center;
            this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance13;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            this.ultraGrid1.DisplayLayout.Override.MinRowHeight = 21;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance7;
            this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance8;
            this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Location = new System.Drawing.Point(0, 26);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.RightToLeft = RightToLeft.No;
            this.ultraGrid1.Size = new System.Drawing.Size(812, 331);
            this.ultraGrid1.TabIndex = 2;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
            this.ultraGrid1.AfterRowActivate += new System.EventHandler(this.ultraGrid1_AfterRowActivate);
            // 
            // ultraExpandableGroupBox1
            // 
            this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.ultraExpandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(812, 136);
            this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(0, 357);
            this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
            this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(812, 136);
            this.ultraExpandableGroupBox1.SupportThemes = false;
            this.ultraExpandableGroupBox1.TabIndex = 3;
            this.ultraExpandableGroupBox1.Text = "编辑区域";
            this.ultraExpandableGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.edit1);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.text3);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.text2);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.text1);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.ultraLabel4);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.ultraLabel3);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.ultraLabel2);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.ultraLabel1);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.panel2);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 22);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(808, 112);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // edit1
            // 
            appearance16.BackColor = System.Drawing.Color.LightCyan;
            this.edit1.Appearance = appearance16;
            this.edit1.AutoSize = true;
            editorButton1.Key = "part";
            this.edit1.ButtonsRight.Add(editorButton1);
            this.edit1.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
            this.edit1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.edit1.FlatMode = true;
            this.edit1.Location = new System.Drawing.Point(496, 40);
            this.edit1.Name = "edit1";
            this.edit1.Size = new System.Drawing.Size(184, 21);
            this.edit1.TabIndex = 7;
            this.edit1.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.edit1_EditorButtonClick);
            // 
            // text3
            // 
            appearance17.BackColor = System.Drawing.Color.LightCyan;
            this.text3.Appearance = appearance17;
            this.text3.AutoSize = true;
            this.text3.BackColor = System.Drawing.Color.LightCyan;
            this.text3.FlatMode = true;
            this.text3.Location = new System.Drawing.Point(80, 80);
            this.text3.Name = "text3";
            this.text3.Size = new System.Drawing.Size(600, 21);
            this.text3.TabIndex = 6;
            // 
            // text2
            // 
            appearance18.BackColor = System.Drawing.Color.LightCyan;
            this.text2.Appearance = appearance18;
            this.text2.AutoSize = true;
            this.text2.BackColor = System.Drawing.Color.LightCyan;
            this.text2.FlatMode = true;
            this.text2.Location = new System.Drawing.Point(288, 40);
            this.text2.Name = "text2";
            this.text2.Size = new System.Drawing.Size(100, 21);
            this.text2.TabIndex = 5;
            // 
            // text1
            // 
            appearance19.BackColor = System.Drawing.Color.LightCyan;
            this.text1.Appearance = appearance19;
            this.text1.AutoSize = true;
            this.text1.BackColor = System.Drawing.Color.LightCyan;
            this.text1.FlatMode = true;
            this.text1.Location = new System.Drawing.Point(80, 40);
            this.text1.Name = "text1";
            this.text1.Size = new System.Drawing.Size(100, 21);
            this.text1.TabIndex = 4;
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.BackColor = System.Drawing.Color.Gainsboro;
            this.ultraLabel4.Location = new System.Drawing.Point(32, 82);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(32, 16);
            this.ultraLabel4.TabIndex = 3;
            this.ultraLabel4.Text = "备注";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.BackColor = System.Drawing.Color.Gainsboro;
            this.ultraLabel3.Location = new System.Drawing.Point(432, 42);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(56, 16);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "所属部门";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.BackColor = System.Drawing.Color.Gainsboro;
            this.ultraLabel2.Location = new System.Drawing.Point(224, 42);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(56, 16);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "部门名称";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.BackColor = System.Drawing.Color.Gainsboro;
            this.ultraLabel1.Location = new System.Drawing.Point(16, 42);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(56, 16);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "部门编码";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.RightToLeft = RightToLeft.No;
            this.panel2.Size = new System.Drawing.Size(944, 112);
            this.panel2.TabIndex = 8;
            // 
            // _panel1_Toolbars_Dock_Area_Left
            // 
            this._panel1_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panel1_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(229)))), ((System.Int32)(((System.Byte)(229)))), ((System.Int32)(((System.Byte)(215)))));
            this._panel1_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._panel1_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panel1_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 26);
            this._panel1_Toolbars_Dock_Area_Left.Name = "_panel1_Toolbars_Dock_Area_Left";
            this._panel1_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 467);
            this._panel1_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _panel1_Toolbars_Dock_Area_Right
            // 
            this._panel1_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panel1_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(229)))), ((System.Int32)(((System.Byte)(229)))), ((System.Int32)(((System.Byte)(215)))));
            this._panel1_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._panel1_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panel1_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(812, 26);
            this._panel1_Toolbars_Dock_Area_Right.Name = "_panel1_Toolbars_Dock_Area_Right";
            this._panel1_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 467);
            this._panel1_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _panel1_Toolbars_Dock_Area_Top
            // 
            this._panel1_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panel1_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(229)))), ((System.Int32)(((System.Byte)(229)))), ((System.Int32)(((System.Byte)(215)))));
            this._panel1_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._panel1_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panel1_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._panel1_Toolbars_Dock_Area_Top.Name = "_panel1_Toolbars_Dock_Area_Top";
            this._panel1_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(812, 26);
            this._panel1_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _panel1_Toolbars_Dock_Area_Bottom
            // 
            this._panel1_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._panel1_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(229)))), ((System.Int32)(((System.Byte)(229)))), ((System.Int32)(((System.Byte)(215)))));
            this._panel1_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._panel1_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._panel1_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 493);
            this._panel1_Toolbars_Dock_Area_Bottom.Name = "_panel1_Toolbars_Dock_Area_Bottom";
            this._panel1_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(812, 0);
            this._panel1_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ucDepartment1
            // 
            this.ucDepartment1.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucDepartment1.Location = new System.Drawing.Point(0, 0);
            this.ucDepartment1.Name = "ucDepartment1";
            this.ucDepartment1.Size = new System.Drawing.Size(216, 493);
            this.ucDepartment1.TabIndex = 4;
            // 
            // FrmDepartment
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1028, 493);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ucDepartment1);
            this.Name = "FrmDepartment";
            this.ShowInTaskbar = false;
            this.Text = "部门维护";
            this.Load += new System.EventHandler(this.FrmDepartment_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
            this.ultraExpandableGroupBox1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text1)).EndInit();
            this.ResumeLayout(false);
        }

		#endregion
		private void FrmDepartment_Load(object sender, System.EventArgs e)
		{
			// The tree belongs to the user control, and this field only refers to it. It must be
			// set before the AfterSelect subscription below. That subscription must come before
			// the first node is selected, because the selection is what applies the initial grid
			// filter.
			ultraTree1=ucDepartment1.ultraTree1;
			//检索部门数据
			GetDepartmentData();
			// A failed load returns here. The combo, tree and grid then stay empty, and no
			// AfterSelect handler is attached, so tree clicks do nothing.
			if (_departmentData == null) return;
			//初始化下拉列表
			InitComboBox();
			//部门左树形结构
			ucDepartment1._departmentData = _departmentData;
			// RefreshTree builds its nodes from the data assigned on the previous line, so that
			// assignment must come first.
			ucDepartment1.RefreshTree();
			ucDepartment1.ultraTree1.ExpandAll();
		
			//初始化部门grid
			InitGrid();
			//事件重载
			ultraTree1.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(ultraTree1_AfterSelect);
			//默认第一个节点
			if (ultraTree1.Nodes.Count>0) ultraTree1.Nodes[0].Selected = true;
		}
		#region 私有函数
		#region 	初始化下拉列表
		private void InitComboBox()
		{
			// Each department is added with its ID as the value and its name as the text. A row
			// that fails to add is skipped.
			if (_departmentData!=null && _departmentData.Tables.Count>0)
			{
				// The loop reads from a copy, so the shared table's rows are never touched while
				// the items are built.
				System.Data.DataTable dtItem=_departmentData.Tables[0].Copy();

				// Clearing first lets this run again after each reload, here and in the
				// editor-button and Del paths, without duplicating items.
				edit1.Items.Clear();
				//遍历datatable
				foreach(System.Data.DataRow dr in dtItem.Rows)
				{
					try
					{
						//设定部门级次关系
						edit1.Items.Add(dr["DEPARTMENTID"],(dr["DEPARTMENTNAME"].ToString()));
					}
					catch
					{}
				}
			}
		}
		#endregion

		#region	初始化grid
		/// <summary>
		/// Binds the grid and sets up its columns by position. The first table must therefore
		/// return code, name, remark and parent ID in that order. Column 3, the parent ID, stays
		/// hidden but is still read by AfterRowActivate.
		/// </summary>
		private void InitGrid()
		{
			ultraGrid1.DataSource=_departmentData.Tables[0];
			//部门编码
			((ultraGrid1.DisplayLayout.Bands[0].Columns[0])).Header.Caption="部门编码";//"部门编码";
			((ultraGrid1.DisplayLayout.Bands[0].Columns[0])).Width=100;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[0])).CellAppearance.TextHAlign=HAlign.Left;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[0])).CellActivation=Activation.NoEdit;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[0])).CellAppearance.BackColor= System.Drawing.Color.LightGoldenrodYellow;

			//部门名称
			((ultraGrid1.DisplayLayout.Bands[0].Columns[1])).Header.Caption="部门名称";//"部门名称";
			((ultraGrid1.DisplayLayout.Bands[0].Columns[1])).Width=200;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[1])).CellAppearance.TextHAlign=HAlign.Left;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[1])).CellActivation=Activation.NoEdit;

			//备注
			((ultraGrid1.DisplayLayout.Bands[0].Columns[2])).Header.Caption="备注";
			((ultraGrid1.DisplayLayout.Bands[0].Columns[2])).Width=100;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[2])).CellAppearance.TextHAlign=HAlign.Left;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[2])).CellActivation=Activation.NoEdit;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[2])).CellAppearance.BackColor= System.Drawing.Color.LightGoldenrodYellow;

			//隐藏列
			((ultraGrid1.DisplayLayout.Bands[0].Columns[3])).Header.Caption="所属部门";
			((ultraGrid1.DisplayLayout.Bands[0].Columns[3])).Width=100;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[3])).CellAppearance.TextHAlign=HAlign.Left;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[3])).CellActivation=Activation.NoEdit;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[3])).CellAppearance.BackColor= System.Drawing.Color.LightGoldenrodYellow;
			((ultraGrid1.DisplayLayout.Bands[0].Columns[3])).Hidden=true;

			// The designer already subscribed this handler. Removing it and then adding it again
			// leaves exactly one subscription, even if this method runs more than once.
			ultraGrid1.AfterRowActivate -= new EventHandler(ultraGrid1_AfterRowActivate);
			ultraGrid1.AfterRowActivate += new EventHandler(ultraGrid1_AfterRowActivate);

		}
		#endregion

		#region	left 树 单击事件 处理
		private void ultraTree1_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			string sFilter;
			string sDepartid;
			System.Data.DataTable dt;

			try
			{
				// With nothing selected, every department except the ROOT node is shown.
				if (e.NewSelections == null || e.NewSelections.Count==0)
					sFilter = "departmentid <> '" + DEPARTMENT_BASE + "'";
				else
				{
					// The filter covers the selected node and all of its descendants. For example,
					// node 'A' with children 'B' and 'C' (and 'D' under 'C') gives "departmentid
					// in ('A','B','C','D')".
					sDepartid="'"+e.NewSelections[0].Key+"'";
					// If the key walk fails, GetSelectedID returns an empty string. The filter
					// then becomes "departmentid in ()", the RowFilter assignment throws, and the
					// catch shows no rows.
					sDepartid=GetSelectedID(ref sDepartid,e.NewSelections[0]);
					sFilter = "departmentid in ("+sDepartid+")";
				}
				// The filter is set on the table's DefaultView, which is the view the grid
				// displays. Only the visible rows change; the data itself does not.
				dt=ultraGrid1.DataSource as System.Data.DataTable;
				dt.DefaultView.RowFilter =sFilter; 
		
				// Passing nulls reloads the edit boxes from whichever row is active after the new
				// filter.
				ultraGrid1_AfterRowActivate(null, null);
			}
			catch
			{
				// On any failure the filter "1=2" matches no rows, so the grid shows nothing
				// instead of stale rows.
				dt=ultraGrid1.DataSource as System.Data.DataTable;
				dt.DefaultView.RowFilter="1=2"; 
			}
		}
		#endregion

		#region 	获得全部选中的子ID
		/// <summary>
		/// Appends the keys of every descendant of utn, depth first, as quoted and comma-separated
		/// values. str must already hold the starting key in quotes. Returns an empty string if
		/// anything throws.
		/// </summary>
		private string	GetSelectedID(ref string str,Infragistics.Win.UltraWinTree.UltraTreeNode utn)
		{
			try
			{
				foreach(Infragistics.Win.UltraWinTree.UltraTreeNode utnChild in utn.Nodes)
				{
					str=str+",'"+utnChild.Key+"'";
					// Children are appended through the shared ref string. The recursive call's
					// return value is not needed because str already holds the result.
					if (utnChild.Nodes.Count>0)
						GetSelectedID(ref str,utnChild);
				}
				return str;
			}
			catch
			{
				return "";
			}
		}
		#endregion

		#region 检索部门数据
		private void GetDepartmentData()
		{
			try
			{
				CallingMessage cmsg=new CallingMessage();
				cmsg.ServerName = "PurviewManager";
				cmsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
				cmsg.MethodName = "SelectUAM_DEPARTMENT";
				// The only argument is an ORDER BY clause, so the rows, and the tree and combo
				// built from them, come sorted by department ID.
				cmsg.args = new object[] {" order by DEPARTMENTID "};
				cmsg.ServerType = MesServerType.PurviewManager;
				string errInfo="";
				
				// If the call throws, the previous data is kept. A result that is not a DataSet
				// leaves the field null and shows errInfo.
				_departmentData=ClientCommon._RemotingHelp.ExecuteMethod(cmsg,ref errInfo) as DataSet;
				// A null result also means InitComboBox and the tree refresh in the callers get
				// nothing to work with. Load stops at its null check.
				if (_departmentData == null) MessageBox.Show("查询失败! \n" +errInfo);


			}
			catch
			{}
		}
		#endregion

		#region		//edit下拉列表点击事件处理
		private void edit1_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			FrmSetDepart fsd = new FrmSetDepart();
			fsd.GetChildIDFlag = false;
			// Opens the dialog next to the mouse, using the screen-fitting rule in
			// GetChildWindowLocation.
			fsd.Location = this.GetChildWindowLocation(fsd.Size); 
			fsd.ShowDialog();
			InitComboBox();
			// InitComboBox clears and reloads the items, so the chosen value is set only after the
			// reload. A dialog closed without a choice leaves the current value unchanged.
			if (fsd.SelectedID != "" && fsd.SelectedName != "")
			{
				edit1.Value = fsd.SelectedID;
				// Tag keeps the dialog's ParentID. Activating another grid row later overwrites it
				// with ucDepartment1.ParentID.
				edit1.Tag = fsd.ParentID;
			}
			fsd.Dispose();
	
		}

		/// <summary>
		/// Places a dialog at the mouse, shifted so it stays on the primary screen. Example: screen
		/// 1920x1080, mouse at (1800,500), dialog 400x300. The overhang is 1800+400-1920=280, so
		/// X=1520. For Y, 500+300-1080+30 is at most 0, so Y=500+10=510.
		/// </summary>
		private Point GetChildWindowLocation(Size ChildWindowSize)
		{
			int newX,newY;
			newX = Control.MousePosition.X+ChildWindowSize.Width - Screen.PrimaryScreen.Bounds.Width;
			// Y also keeps an extra 30 pixels of margin from the bottom edge. Only the primary
			// screen's bounds are used for both axes.
			newY = Control.MousePosition.Y+ChildWindowSize.Height - Screen.PrimaryScreen.Bounds.Height + 30;
			if (newX<=0)
				newX = Control.MousePosition.X;
			else
				newX = Control.MousePosition.X - newX;
			if (newY<=0)
				newY = Control.MousePosition.Y + 10;
			else
				newY = Control.MousePosition.Y - newY + 10;

			return new Point(newX,newY);

		}
		#endregion

		#endregion

		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// The keys match the designer's tool keys. The "query" and "all" tools are registered,
			// but no case here handles them, so clicking them does nothing.
			switch(e.Tool.Key)
			{
				case "add":
					Add();
					break;
				case "del":
					Del();
					break;
				case "edit":
					Edit();
					break;
				case "close":
					this.Close();
					break;
				case "al":
					// Clearing the selection leaves no selected node. With an empty selection,
					// AfterSelect shows every department except ROOT.
					ultraTree1.SelectedNodes.Clear();
					break;
			}
		}
		#region 	新增部门信息
		private void Add()
		{

			// The rights check uses the chosen parent department. It runs before the code and name
			// are validated. A null item is passed on as null.
			string parent=RightsComm.CheckNullStr(edit1.SelectedItem == null ? null : edit1.SelectedItem.DataValue);

			// The service is not called when the check fails. Any message comes from RightsComm,
			// not from this method.
			if (!RightsComm.CheckRole(parent)) return;
			
			if (text1.Text.Trim() =="")
			{
				MessageBox.Show("请录入部门编号！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			if (text2.Text.Trim() =="")
			{
				MessageBox.Show("请录入部门名称！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			System.Collections.ArrayList objList=new System.Collections.ArrayList();

			// The code, name and remark are trimmed before they are sent and before they are
			// copied into the new grid row, so the grid shows the same values that were sent.
			objList.Add(text1.Text.Trim());
			objList.Add(text2.Text.Trim());
			objList.Add(text3.Text.Trim());
			// The list order is code, name, remark, parent ID. Cells 0 to 3 below are filled from
			// the same positions, so the order must also match the grid columns. With no parent
			// chosen, an empty string is sent.
			if (edit1.SelectedIndex !=-1)
			{
				objList.Add(edit1.SelectedItem.DataValue);}
			else
			{
				objList.Add("");
			}

			
			try
			{
				CallingMessage cmsg=new CallingMessage();
				cmsg.ServerName = "PurviewManager";
				cmsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
				cmsg.MethodName = "InsertUAM_DEPARTMENT";
				cmsg.args = new object[] {objList};
				cmsg.ServerType = MesServerType.PurviewManager;
				string errInfo="";

				object ReturnValue= ClientCommon._RemotingHelp.ExecuteMethod(cmsg, ref errInfo);
				// A non-empty errInfo counts as failure even if a value was returned. That case
				// shows the service's text, while a return other than 1 shows only the generic
				// message.
				if (errInfo !="")
				{
					MessageBox.Show("新增失败! \n" +errInfo);
					return;
				}

				// Only a return of 1 counts as success. A null or non-int return makes the cast
				// throw, and the catch then returns without a message.
				if (((int) ReturnValue)!=1)
				{
					MessageBox.Show("新增失败!");
					return;
				};
			}
			catch
			{return;}

			//新增提交成功，则重新加载数据
			//第一步检索部门数据
			GetDepartmentData();
			//第二步先保存grid的选中，重新刷新部门左树形结构，选中刚才的行
			string strKey=(ultraTree1.ActiveNode == null?"":ultraTree1.ActiveNode.Key);
			//第三步重新加载数据
			ucDepartment1._departmentData = _departmentData;
			// Detach AfterSelect while the tree is rebuilt so that selection changes during the
			// rebuild do not run the grid filter against a half-built tree. It is reattached
			// straight after. Edit and Del repeat this pattern.
			ultraTree1.AfterSelect -= new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ultraTree1_AfterSelect);
			ucDepartment1.RefreshTree();
			ultraTree1.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ultraTree1_AfterSelect);

			//第四步激活一个节点
			if (strKey != "" && ultraTree1.Nodes.Count>0)
			{
				// AfterSelect is attached again by now. activeNode sets Selected on the match,
				// which runs the handler and refilters the grid for that node.
				Infragistics.Win.UltraWinTree.UltraTreeNode treeNode=activeNode(strKey,ultraTree1.Nodes);
				if (treeNode != null) 
				{
					if (treeNode.Parent != null) treeNode.Parent.Expanded = true;
					treeNode.Expanded = true;
					ultraTree1.ActiveNode = treeNode;
				}
			}

			// AddNew activates the new row. With AfterRowActivate detached, that activation does
			// not copy the still-empty cells into the edit boxes and wipe the values just saved.
			ultraGrid1.AfterRowActivate -= new EventHandler(this.ultraGrid1_AfterRowActivate);
			// AddNew creates the row in the grid's bound table. The cell assignments that follow
			// must use the objList order of code, name, remark and parent.
			Infragistics.Win.UltraWinGrid.UltraGridRow ugr=ultraGrid1.DisplayLayout.Bands[0].AddNew();
			ultraGrid1.AfterRowActivate += new EventHandler(this.ultraGrid1_AfterRowActivate);
			ugr.Cells[0].Value=objList[0];
			ugr.Cells[1].Value=objList[1];
			ugr.Cells[2].Value=objList[2];
			ugr.Cells[3].Value=objList[3];
			// UpdateData commits the cell values to the bound DataTable, so the new row counts
			// when the next RowFilter is applied.
			ultraGrid1.UpdateData();
		}
		#endregion

		#region 	删除部门信息
		private void Del()
		{
			int currIndex=0;
			Infragistics.Win.UltraWinGrid.UltraGridRow ugrCurr = ultraGrid1.ActiveRow;
			if (ugrCurr == null) 
			{
				MessageBox.Show("请选择要删除的部门!","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			if (MessageBox.Show("是否确认删除选中的部门?","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
				return;

			
			try
			{
				 // Keep the index before the delete. The row after the deleted one then moves into
				 // this index and is activated at the end.
				 currIndex=ugrCurr.Index;
				// The department ID is read from cell 0 of the active row. The rights check
				// therefore applies to the department being deleted, whereas Add and Edit check
				// the chosen parent.
				string departmentid=ugrCurr.Cells[0].Value.ToString();
				if (!RightsComm.CheckRole(departmentid)) return;
				CallingMessage cmsg=new CallingMessage();
				cmsg.ServerName = "PurviewManager";
				cmsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
				cmsg.MethodName = "DeleteUAM_DEPARTMENT";
				cmsg.args = new object[] {departmentid};
				cmsg.ServerType = MesServerType.PurviewManager;
				string errInfo="";

				object ReturnValue= ClientCommon._RemotingHelp.ExecuteMethod(cmsg, ref errInfo);
				if (errInfo !="")
				{
					MessageBox.Show("删除失败! \n" +errInfo);
					return;
				}

				if (((int) ReturnValue)!=1)
				{
					MessageBox.Show("删除失败!");
					return;
				};
			}
			catch
			{return;}

			// 先删除刷新grid
			ultraGrid1.ActiveRow.Delete(false);
			// Delete(false) on the previous line skips the grid's own prompt, because the user has
			// already confirmed. UpdateData then commits the removal to the bound table.
			ultraGrid1.UpdateData();
			
			//删除提交成功，则重新加载数据
			//第一步检索部门数据
			GetDepartmentData();
			//初始化下拉列表
			InitComboBox();
			//第二步,start刷新树
			//先保存grid的选中，重新刷新部门左树形结构，选中刚才的行
			string strKey=(ultraTree1.ActiveNode == null?"":ultraTree1.ActiveNode.Key);
			//第三步重新加载数据
			ucDepartment1._departmentData = _departmentData;
			ultraTree1.AfterSelect -= new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ultraTree1_AfterSelect);
			ucDepartment1.RefreshTree();
			ultraTree1.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ultraTree1_AfterSelect);

			//第四步激活一个节点
			if (strKey != "" && ultraTree1.Nodes.Count>0)
			{
				Infragistics.Win.UltraWinTree.UltraTreeNode treeNode=activeNode(strKey,ultraTree1.Nodes);
				if (treeNode != null) 
				{
					if (treeNode.Parent != null) treeNode.Parent.Expanded = true;
					treeNode.Expanded = true;
					ultraTree1.ActiveNode = treeNode;
				}
			}
			//激活删除的下一个
			try
			{
				// Example: deleting the row at index 2 of 5 activates the row that was at index 3.
				// Deleting the last row makes this index out of range, so the catch activates the
				// new last row, if any rows remain.
				ultraGrid1.Rows[currIndex].Activate();
			}
			catch
			{
				// This runs only when the first Activate throws. With no rows left, nothing is
				// activated and the edit boxes keep the deleted row's values.
				int iCount=ultraGrid1.Rows.Count;
				if (iCount>0)
					ultraGrid1.Rows[iCount-1].Activate();
			}
		}
		#endregion

		#region 	修改部门信息
		private void Edit()
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow ugrCurr = ultraGrid1.ActiveRow;
			if (ugrCurr == null) 
			{
				MessageBox.Show("请选择要修改的部门!");
				return;
			}
			// With no parent chosen, an empty string is sent, as Add does.
			string parent=RightsComm.CheckNullStr(edit1.SelectedItem == null ? null : edit1.SelectedItem.DataValue);
			// A department cannot be its own parent.
			if(ugrCurr.Cells["DEPARTMENTID"].Value.ToString()==parent)
			{
				MessageBox.Show("所属部门不可选自己！");
				edit1.Focus();
				return ;
			}

			// The rights check runs only after the self-parent test, so choosing itself as parent
			// is reported even if the user lacks rights.
			if (!RightsComm.CheckRole(parent)) return;

			
			System.Collections.ArrayList objList=new System.Collections.ArrayList();

			// The ID comes from the grid row, not from text1. Edit therefore cannot change a
			// department's code; only the name, remark and parent are taken from the edit area.
			objList.Add(ugrCurr.Cells["DEPARTMENTID"].Value.ToString());
			objList.Add(text2.Text.Trim());
			objList.Add(text3.Text.Trim());
			objList.Add(parent);

			try
			{
				CallingMessage cmsg=new CallingMessage();
				cmsg.ServerName = "PurviewManager";
				cmsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
				cmsg.MethodName = "UpdateUAM_DEPARTMENT";
				cmsg.args = new object[] {objList};
				cmsg.ServerType = MesServerType.PurviewManager;
				string errInfo="";

				object res=  ClientCommon._RemotingHelp.ExecuteMethod(cmsg,ref errInfo);
				if(errInfo!="")
				{
					MessageBox.Show("修改失败 \n" + errInfo);
					return;
				}

				if (((int) res)!=1)
				{
					MessageBox.Show("修改失败");
					return;
				}
			}
			catch{return;}

			#region 更新grid
			//更新grid
			ugrCurr.Cells[0].Value=objList[0];
			ugrCurr.Cells[1].Value=objList[1];
			ugrCurr.Cells[2].Value=objList[2];
			// Cell 0 gets the same ID back, so only the name, remark and parent ID actually
			// change.
			ugrCurr.Cells[3].Value=objList[3];
			ultraGrid1.UpdateData();
			#endregion

			#region 重新刷新树
			//修改提交成功，则重新加载数据
			//第一步检索部门数据
			GetDepartmentData();
			//第二步start刷新树，先保存grid的选中，重新刷新部门左树形结构，选中刚才的行
			string strKey=(ultraTree1.ActiveNode == null?"":ultraTree1.ActiveNode.Key);
			//第三步重新加载数据
			ucDepartment1._departmentData = _departmentData;
			// The row was updated before this point. With AfterSelect detached during the rebuild,
			// the stale tree cannot refilter the grid.
			ultraTree1.AfterSelect -= new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ultraTree1_AfterSelect);
			ucDepartment1.RefreshTree();
			ultraTree1.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ultraTree1_AfterSelect);

			//第四步激活一个节点
			if (strKey != "" && ultraTree1.Nodes.Count>0)
			{
				Infragistics.Win.UltraWinTree.UltraTreeNode treeNode=activeNode(strKey,ultraTree1.Nodes);
				if (treeNode != null) 
				{
					if (treeNode.Parent != null) treeNode.Parent.Expanded = true;
					treeNode.Expanded = true;
					ultraTree1.ActiveNode = treeNode;
				}
			}
			#endregion
		}
		#endregion

		#region 	激活节点
		/// <summary>
		/// Searches depth first by key, selects the first match and returns it. Returns null when
		/// no node has the key.
		/// </summary>
		private Infragistics.Win.UltraWinTree.UltraTreeNode activeNode(string sKey,Infragistics.Win.UltraWinTree.TreeNodesCollection nodes)
		{
			Infragistics.Win.UltraWinTree.UltraTreeNode found;
			foreach(Infragistics.Win.UltraWinTree.UltraTreeNode utn in nodes)
			{
				if (utn.Key == sKey) 
				{
					// Selecting the node fires AfterSelect whenever that handler is attached. In
					// Add, Edit and Del it is attached, so the grid refilters to the found node.
					utn.Selected = true;
					return utn;
				}
				// Children are searched before the next sibling. With duplicate keys, the first
				// match in that order wins.
				found=activeNode(sKey,utn.Nodes);
				if (found != null) return found;
			}
			return null;
		}
		#endregion

		#region 界面相关事件方法
		private void ultraGrid1_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
		}
		#endregion

		#region 当前行改变时刷新
		/// <summary>
		/// Loads the active row into the edit boxes. The cell order is code, name, remark, parent
		/// ID. Errors go only to the console.
		/// </summary>
		private void ultraGrid1_AfterRowActivate(object sender, EventArgs e)
		{
			try
			{
				if(ultraGrid1.ActiveRow == null) return; 
				Infragistics.Win.UltraWinGrid.UltraGridRow ugr=ultraGrid1.ActiveRow;
				text1.Text=ugr.Cells[0].Value.ToString();
				text2.Text=ugr.Cells[1].Value.ToString();
				text3.Text=ugr.Cells[2].Value.ToString();
				// The combo value is set from the hidden parent ID cell. The combo then shows that
				// department's name if an item with that ID exists.
				edit1.Value=ugr.Cells[3].Value;
				// The Tag takes the user control's ParentID, not a value from the active row.
				edit1.Tag=ucDepartment1.ParentID;
			}
			catch(Exception ex)
			{
				// Errors are only written to the console, so a missing or null cell leaves the
				// edit boxes partly updated with no message to the user.
				Console.WriteLine(ex.Message);
			}
		}
		#endregion

	}

}
