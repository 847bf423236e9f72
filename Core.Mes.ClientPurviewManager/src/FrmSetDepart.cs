/*
 * Shows a department picker: on load it fetches department rows from the purview server, passes
 * them to the embedded department tree and expands every node. Each tree selection puts the node's
 * text and key into the text editor, rebuilds ParentID, and stores on Button1.Tag a quoted,
 * comma-separated list of the node's key and all its descendants' keys. Confirming, by button or
 * double-click, fills SelectedName and SelectedID and closes the form, so callers read these
 * public fields afterwards.
 */
namespace Core.Mes.ClientPurviewManager
{
    using Core.Mes.ClientFrameWork;
    using Core.Mes.ClientPurviewManager;
    using Core.Mes.IBaseInterface;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinTree;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class FrmSetDepart : Form
    {
        private Infragistics.Win.Misc.UltraButton Button1;
        private Infragistics.Win.Misc.UltraButton Button2;
        private Container components = null;
        /// <summary>
        /// Set by GetDepartmentData and handed to ucDepartment1; it is null when the server call
        /// fails.
        /// </summary>
        private DataSet _departmentData;
        public string SelectedName = "";
        public string SelectedID = "";
        public string ParentID = "";
        public string RootID = "";
        /// <summary>
        /// When true, confirming returns the whole subtree key list; when false, only the selected
        /// node's key.
        /// </summary>
        public bool GetChildIDFlag = true;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private UcDepartment ucDepartment1;//选择部门


        public FrmSetDepart()
        {
            InitializeComponent();
        }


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



        #region
        private void InitializeComponent()
        {
            this.ucDepartment1 = new UcDepartment();
            this.Button1 = new Infragistics.Win.Misc.UltraButton();
            this.Button2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            this.SuspendLayout();
            // 
            // ucDepartment1
            // 
            this.ucDepartment1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucDepartment1.Location = new System.Drawing.Point(0, 0);
            this.ucDepartment1.Name = "ucDepartment1";
            this.ucDepartment1.Size = new System.Drawing.Size(230, 311);
            this.ucDepartment1.TabIndex = 0;
            // 
            // Button1
            // 
            this.Button1.Location = new System.Drawing.Point(24, 359);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(75, 26);
            this.Button1.TabIndex = 1;
            this.Button1.Text = "确定";
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // Button2
            // 
            this.Button2.Location = new System.Drawing.Point(128, 359);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(75, 26);
            this.Button2.TabIndex = 2;
            this.Button2.Text = "取消";
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(28, 330);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(56, 16);
            this.ultraLabel1.TabIndex = 3;
            this.ultraLabel1.Text = "选择部门";
            // 
            // ultraTextEditor1
            // 
            this.ultraTextEditor1.AutoSize = true;
            this.ultraTextEditor1.Location = new System.Drawing.Point(94, 325);
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.Size = new System.Drawing.Size(100, 21);
            this.ultraTextEditor1.TabIndex = 4;
            // 
            // FrmSetDepart
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(230, 395);
            this.Controls.Add(this.ultraTextEditor1);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.ucDepartment1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetDepart";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "选择部门";
            this.Load += new System.EventHandler(this.FrmSetDepart_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        private void FrmSetDepart_Load(object sender, System.EventArgs e)
        {
            GetDepartmentData();
            // The data must be assigned before RefreshTree, which builds the tree from it.
            ucDepartment1._departmentData = _departmentData;
            this.ucDepartment1.RefreshTree();
            this.ucDepartment1.ultraTree1.ExpandAll();
            this.ucDepartment1.ultraTree1.AfterSelect += new AfterNodeSelectEventHandler(this.ultraTree1_AfterSelect);
            this.ucDepartment1.ultraTree1.DoubleClick += new System.EventHandler(this.ultraTree1_DoubleClick);
        }

        //获取部门数据
        private void GetDepartmentData()
        {
            // On any failure _departmentData stays null, the error is shown and the tree is
            // refreshed with no data.
            try
            {
                CallingMessage msg = new CallingMessage();
                msg.ServerName = "PurviewManager";
                msg.ClassName = "Core.Mes.PurviewManager.PurviewManager";
                msg.MethodName = "SelectUAM_DEPARTMENT";
                // The single argument is a SQL ordering clause, so the rows come back sorted by
                // DEPARTMENTID.
                msg.args = new object[] { " order by DEPARTMENTID " };
                msg.ServerType = MesServerType.PurviewServer;
                string strException = "";
                _departmentData = ClientCommon._RemotingHelp.ExecuteMethod(msg, ref strException) as DataSet;
                if (_departmentData == null) MessageBox.Show("查询失败! \n" + strException);
            }
            catch
            {
            }
        }

        private void ultraTree1_AfterSelect(object sender, SelectEventArgs e)
        {
            // An emptied selection returns early, so the values from the previous selection stay
            // in place.
            if (e.NewSelections == null || e.NewSelections.Count == 0)
                return;

            // GetParenID builds ParentID from the selected key up the chain, as UcDepartment's
            // ParentID does.
            ParentID = "";
            this.ultraTextEditor1.Text = e.NewSelections[0].Text;
            this.ultraTextEditor1.Tag = e.NewSelections[0].Key;
            GetParenID(e.NewSelections[0]);

            string str = QuoteKey(e.NewSelections[0].Key);
            this.Button1.Tag = this.GetSelectedID(ref str, e.NewSelections[0]);
        }


        private static string QuoteKey(string key)
        {
            // Wraps the key in single quotes and doubles any quotes inside it, so "a'b" becomes
            // "'a''b'" and a null key becomes "''".
            return "'" + (key ?? "").Replace("'", "''") + "'";
        }


        /// <summary>
        /// Walks the subtree depth-first and appends each key through the ref string; the return
        /// value of the recursive call is ignored. For root A with children B (child D) and C, the
        /// list is 'A','B','D','C'.
        /// </summary>
        private string GetSelectedID(ref string str, UltraTreeNode utn)
        {
            try
            {
                foreach (UltraTreeNode subTreeNode in utn.Nodes)
                {
                    str = str + "," + QuoteKey(subTreeNode.Key);
                    if (subTreeNode.Nodes.Count > 0)
                        GetSelectedID(ref str, subTreeNode);
                }
                return str;
            }
            catch
            {
                return "";
            }

        }



        private void Button1_Click(object sender, System.EventArgs e)
        {
            SelectedName = "";
            SelectedID = "";
            if (GetChildIDFlag)
            {
                SelectedName = this.ultraTextEditor1.Text;
                // Button1.Tag is null until a node has been selected, which gives an empty
                // SelectedID.
                SelectedID = this.Button1.Tag == null ? "" : this.Button1.Tag.ToString();
            }
            else
            {
                // Both fields stay empty unless the editor has non-blank text and a non-empty key
                // in its Tag.
                if (this.ultraTextEditor1.Text.Trim() != "" && this.ultraTextEditor1.Tag != null && this.ultraTextEditor1.Tag.ToString() != "")
                {
                    SelectedName = this.ultraTextEditor1.Text;
                    SelectedID = this.ultraTextEditor1.Tag.ToString();
                }
            }
            this.Close();
        }


        private void Button2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        public void GetParenID(UltraTreeNode node)
        {
            if (node.Parent == null)
                return;
            // Keys are appended from the selected node upward, and the top node is never added.
            // For C under B under root A, ParentID becomes "C;B;".
            ParentID = ParentID + node.Key + ";";
            GetParenID(node.Parent);
        }

        private void ultraTree1_DoubleClick(object sender, System.EventArgs e)
        {
            // A double-click confirms exactly as Button1 does, including closing the form.
            this.Button1_Click(null, new System.EventArgs());
        }

    }
}
