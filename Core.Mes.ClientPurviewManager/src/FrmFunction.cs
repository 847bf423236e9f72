using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Core.Mes.ClientFrameWork;
using Core.Mes.IBaseInterface;

namespace Core.Mes.ClientPurviewManager
{
	/// <summary>
	/// 功能维护（UAM_FUNCTION），由角色维护的“权限设置”打开。
	/// </summary>
	public class FrmFunction : Core.Mes.ClientFrameWork.FrmBase
	{
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _panel1_Toolbars_Dock_Area_Top;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor[] editors = new Infragistics.Win.UltraWinEditors.UltraTextEditor[5];
		private static readonly string[] columns = { "FUNCTIONID", "FUNCTIONNAME", "CLASSNAME", "ASSEMBLYNAME", "MEMO" };
		private static readonly string[] captions = { "功能编码", "功能名称", "类名", "程序集", "备注" };
		private System.ComponentModel.IContainer components;

		public FrmFunction()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Toolbar1");
			string[] keys = { "query", "add", "edit", "del", "close" };
			string[] texts = { "查询(&Q)", "新增(&A)", "修改(&U)", "删除(&D)", "关闭(&E)" };
			Infragistics.Win.UltraWinToolbars.ToolBase[] barTools = new Infragistics.Win.UltraWinToolbars.ToolBase[keys.Length];
			Infragistics.Win.UltraWinToolbars.ToolBase[] rootTools = new Infragistics.Win.UltraWinToolbars.ToolBase[keys.Length];
			this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this._panel1_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
			this.SuspendLayout();
			// toolbar
			this.ultraToolbarsManager1.DockWithinContainer = this.panel1;
			this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			for (int i = 0; i < keys.Length; i++)
			{
				barTools[i] = new Infragistics.Win.UltraWinToolbars.ButtonTool(keys[i]);
				barTools[i].InstanceProps.IsFirstInGroup = true;
				rootTools[i] = new Infragistics.Win.UltraWinToolbars.ButtonTool(keys[i]);
				rootTools[i].SharedProps.Caption = texts[i];
				rootTools[i].SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			}
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.Text = "Toolbar1";
			ultraToolbar1.Tools.AddRange(barTools);
			this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] { ultraToolbar1 });
			this.ultraToolbarsManager1.Tools.AddRange(rootTools);
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			this._panel1_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._panel1_Toolbars_Dock_Area_Top.Name = "_panel1_Toolbars_Dock_Area_Top";
			this._panel1_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			this.panel1.Controls.Add(this._panel1_Toolbars_Dock_Area_Top);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Size = new System.Drawing.Size(640, 32);
			// editors
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Size = new System.Drawing.Size(640, 88);
			for (int i = 0; i < columns.Length; i++)
			{
				Infragistics.Win.Misc.UltraLabel label = new Infragistics.Win.Misc.UltraLabel();
				label.Text = captions[i];
				label.Location = new System.Drawing.Point(8 + (i % 3) * 210, 10 + (i / 3) * 36);
				label.Size = new System.Drawing.Size(60, 16);
				this.editors[i] = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
				this.editors[i].Name = "ultraTextEditor" + (i + 1);
				this.editors[i].Location = new System.Drawing.Point(70 + (i % 3) * 210, 6 + (i / 3) * 36);
				this.editors[i].Size = new System.Drawing.Size(i == 4 ? 340 : 130, 21);
				this.panel2.Controls.Add(label);
				this.panel2.Controls.Add(this.editors[i]);
			}
			// grid
			this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.ultraGrid1.Name = "ultraGrid1";
			this.ultraGrid1.AfterRowActivate += new System.EventHandler(this.ultraGrid1_AfterRowActivate);
			// FrmFunction
			this.ClientSize = new System.Drawing.Size(640, 420);
			this.Controls.Add(this.ultraGrid1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "FrmFunction";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "功能维护";
			this.Load += new System.EventHandler(this.FrmFunction_Load);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
			this.ResumeLayout(false);
		}

		private void FrmFunction_Load(object sender, System.EventArgs e)
		{
			this.Query();
		}

		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			switch(e.Tool.Key)
			{
				case "query":
					this.Query();
					break;
				case "add":
					this.Save("InsertUAM_FUNCTION", "新增");
					break;
				case "edit":
					this.Save("UpdateUAM_FUNCTION", "修改");
					break;
				case "del":
					this.Del();
					break;
				case "close":
					this.Close();
					break;
			}
		}

		private object Execute(string methodName, object arg, ref string strException)
		{
			CallingMessage callingMsg = new CallingMessage();
			callingMsg.ServerName = "PurviewManager";
			callingMsg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
			callingMsg.MethodName = methodName;
			callingMsg.args = new object[] { arg };
			callingMsg.ServerType = MesServerType.Execute;
			return ClientCommon._RemotingHelp.ExecuteMethod(callingMsg, ref strException);
		}

		private void Query()
		{
			string strException = "";
			DataSet ds = this.Execute("SelectUAM_FUNCTION", " order by FUNCTIONID", ref strException) as DataSet;
			if(ds == null)
			{
				MessageBox.Show("查询失败! \n" + strException);
				return;
			}
			this.ultraGrid1.DataSource = ds.Tables[0];
			Infragistics.Win.UltraWinGrid.UltraGridBand band = this.ultraGrid1.DisplayLayout.Bands[0];
			band.Columns["IMAGENAME"].Hidden = true;
			for (int i = 0; i < columns.Length; i++)
				band.Columns[columns[i]].Header.Caption = captions[i];
		}

		/// <summary>新增或修改：功能编码为键，图片名沿用选中行的。</summary>
		private void Save(string methodName, string text)
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow row = this.ultraGrid1.ActiveRow;
			if(this.editors[0].Text.Trim() == "" || this.editors[1].Text.Trim() == "")
			{
				MessageBox.Show("请录入功能编码和功能名称！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			if(methodName == "UpdateUAM_FUNCTION" && (row == null || row.Cells["FUNCTIONID"].Text.Trim() != this.editors[0].Text.Trim()))
			{
				MessageBox.Show("请选择要修改的功能，不能修改功能编码！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			ArrayList ar = new ArrayList();
			for (int i = 0; i < columns.Length; i++)
				ar.Add(this.editors[i].Text.Trim());
			ar.Add(methodName == "UpdateUAM_FUNCTION" ? row.Cells["IMAGENAME"].Text : "");
			string strException = "";
			object result = this.Execute(methodName, ar, ref strException);
			if(strException != "" || !(result is int) || (int)result != 1)
			{
				MessageBox.Show(text + "失败! \n" + strException);
				return;
			}
			this.Query();
			this.ActivateFunction(ar[0].ToString());
		}

		private void Del()
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow row = this.ultraGrid1.ActiveRow;
			if(row == null)
			{
				MessageBox.Show("请选择要删除的功能!","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			if(MessageBox.Show("是否确认删除选中的功能?","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
				return;
			string strException = "";
			object result = this.Execute("DeleteUAM_FUNCTION", " where FUNCTIONID = '" + row.Cells["FUNCTIONID"].Text.Replace("'", "''") + "'", ref strException);
			if(strException != "" || !(result is int) || (int)result != 1)
			{
				MessageBox.Show("删除失败! \n" + strException);
				return;
			}
			this.Query();
		}

		private void ActivateFunction(string functionId)
		{
			foreach(Infragistics.Win.UltraWinGrid.UltraGridRow row in this.ultraGrid1.Rows)
			{
				if(row.Cells["FUNCTIONID"].Text == functionId)
				{
					row.Activate();
					break;
				}
			}
		}

		private void ultraGrid1_AfterRowActivate(object sender, System.EventArgs e)
		{
			Infragistics.Win.UltraWinGrid.UltraGridRow row = this.ultraGrid1.ActiveRow;
			if(row == null)
				return;
			for (int i = 0; i < columns.Length; i++)
				this.editors[i].Text = row.Cells[columns[i]].Text;
		}
	}
}
