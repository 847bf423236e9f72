/*
 * A modal picker for choosing one staff member: the user first picks a department in a tree, then
 * a name in a list. On load the tree is built from _departmentData, fully expanded, and its first
 * node selected. Selecting a node gathers its key and every descendant key, finds the staff in
 * _userData with a matching DEPARTMENTID, and lists them by NAME. Picking a name puts its USERID
 * in the text editor's Tag, which OK compares with _currSelectID to set _changFlag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections ;

using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using Core.Mes.Common;
using System.Data ;
using System.Resources;  



namespace Core.Mes.ClientPurviewManager
{
	public class FrmSelUserID : System.Windows.Forms.Form
	{
        private UltraListBar ultraListBar1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancle;
        private UcDepartment ucDepartment1;

        /// <summary>
        /// Read by the caller after the dialog closes; true only when OK is pressed with a person
        /// other than _currSelectID.
        /// </summary>
        public bool _changFlag = false;
        /// <summary>
        /// USERID of the chosen person. The caller can seed it, and OK overwrites it only when a
        /// different person is picked.
        /// </summary>
        public string _currSelectID;
        /// <summary>
        /// Its first table must have USERID, NAME and DEPARTMENTID columns. Its DefaultView filter
        /// and sort are changed in place by this form.
        /// </summary>
        public DataSet _userData;
        public DataSet _departmentData;	
	
		private System.ComponentModel.Container components = null;


		public FrmSelUserID()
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
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSelUserID));
            Infragistics.Win.UltraWinListBar.Group group1 =
                new Infragistics.Win.UltraWinListBar.Group(true);
            Infragistics.Win.UltraWinListBar.Group group2 =
                new Infragistics.Win.UltraWinListBar.Group();
            Infragistics.Win.UltraWinListBar.Group group3 =
                new Infragistics.Win.UltraWinListBar.Group();
            Infragistics.Win.UltraWinListBar.Group group4 =
                new Infragistics.Win.UltraWinListBar.Group();
            Infragistics.Win.UltraWinListBar.Group group5 =
                new Infragistics.Win.UltraWinListBar.Group();
            Infragistics.Win.UltraWinListBar.Group group6 =
                new Infragistics.Win.UltraWinListBar.Group();
            Infragistics.Win.UltraWinListBar.Group group7 =
                new Infragistics.Win.UltraWinListBar.Group();
            this.ultraListBar1 = new Infragistics.Win.UltraWinListBar.UltraListBar();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancle = new Infragistics.Win.Misc.UltraButton();
            this.ucDepartment1 = new UcDepartment();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraListBar1
            // 
            this.ultraListBar1.DefaultIcon = ((System.Drawing.Icon)(resources.GetObject("ultraListBar1.DefaultIcon")));
            this.ultraListBar1.DefaultStyle = Infragistics.Win.UltraWinListBar.Style.Button;
            this.ultraListBar1.FlatMode = true;
            this.ultraListBar1.GroupHeadersVisible = false;
            group1.Style = Infragistics.Win.UltraWinListBar.Style.Button;
            group1.Text = "员工姓名";
            group2.Style = Infragistics.Win.UltraWinListBar.Style.Button;
            group3.Style = Infragistics.Win.UltraWinListBar.Style.Button;
            group4.Style = Infragistics.Win.UltraWinListBar.Style.Button;
            group5.Style = Infragistics.Win.UltraWinListBar.Style.Button;
            group6.Style = Infragistics.Win.UltraWinListBar.Style.Button;
            group7.Style = Infragistics.Win.UltraWinListBar.Style.Button;
            this.ultraListBar1.Groups.Add(group1);
            this.ultraListBar1.Groups.Add(group2);
            this.ultraListBar1.Groups.Add(group3);
            this.ultraListBar1.Groups.Add(group4);
            this.ultraListBar1.Groups.Add(group5);
            this.ultraListBar1.Groups.Add(group6);
            this.ultraListBar1.Groups.Add(group7);
            this.ultraListBar1.Location = new System.Drawing.Point(196, 1);
            this.ultraListBar1.Name = "ultraListBar1";
            this.ultraListBar1.Size = new System.Drawing.Size(164, 475);
            this.ultraListBar1.ItemSelected += new Infragistics.Win.UltraWinListBar.ItemEventHandler(this.ultraListBar1_ItemSelected);
            // 
            // ultraTextEditor1
            // 
            this.ultraTextEditor1.AutoSize = true;
            this.ultraTextEditor1.Location = new System.Drawing.Point(219, 490);
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.Size = new System.Drawing.Size(120, 21);
            this.ultraTextEditor1.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(205, 524);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 26);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancle
            // 
            this.btnCancle.Location = new System.Drawing.Point(285, 524);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(64, 26);
            this.btnCancle.TabIndex = 3;
            this.btnCancle.Text = "取消";
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // ucDepartment1
            // 
            this.ucDepartment1.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucDepartment1.Location = new System.Drawing.Point(0, 0);
            this.ucDepartment1.Name = "ucDepartment1";
            this.ucDepartment1.Size = new System.Drawing.Size(192, 564);
            this.ucDepartment1.TabIndex = 0;
            // 
            // FrmSelUserID
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(360, 564);
            this.Controls.Add(this.ucDepartment1);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ultraTextEditor1);
            this.Controls.Add(this.ultraListBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSelUserID";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "员工姓名";
            this.Load += new System.EventHandler(this.FrmSelUserID_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            this.ResumeLayout(false);

		}
      
      
		private void ultraListBar1_ItemSelected(object sender, Infragistics.Win.UltraWinListBar.ItemEventArgs e)
		{
			// Text shows the name for display, while Tag holds the item key, which is the USERID
			// that btnOK_Click reads.
			this.ultraTextEditor1.Text = e.Item.Text;
			this.ultraTextEditor1.Tag  = e.Item.Key ; 
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Confirming with no name picked reports no change and keeps the current ID.
			this._changFlag = false ;	
			if(this.ultraTextEditor1.Tag != null)
			{
				if(this._currSelectID == this.ultraTextEditor1.Tag.ToString() )
					this._changFlag = false ;	
				else
				{
					this._changFlag = true ;
					this._currSelectID =  this.ultraTextEditor1.Tag.ToString();
				}
			}

			this.Close();
		}

		private void btnCancle_Click(object sender, System.EventArgs e)
		{
			// Cancel leaves _currSelectID as it was.
			this._changFlag = false ;	
			this.Close();
		}

		private void ChangDepart(string strWhere)
		{
			try
			{
			
				string strWhereUser = this.GetRefreshWhereUser(strWhere) ;
				// Sorting by NAME makes the items below get added in name order.
				this._userData.Tables[0].DefaultView.RowFilter = strWhereUser ;
				this._userData.Tables[0].DefaultView.Sort  = "NAME";

                // The list is cleared before refilling, so only staff of the newly selected
                // departments remain.
                this.ultraListBar1.Groups[0].Items.Clear();	

				foreach(DataRowView drv in this._userData.Tables[0].DefaultView)
				{
					try
					{
						// Rows with a null USERID or NAME fail the cast and are skipped.
						this.ultraListBar1.Groups[0].Items.Add((string)drv["USERID"] ,(string)drv["NAME"]   );			
					}
					catch
					{
					}
				}
			}
			catch(Exception ex )
			{
				System.Console.WriteLine(ex.Message  );	
				// After a failure the list is emptied, as the filter "1=2" leaves no staff.
				this._userData.Tables[0].DefaultView.RowFilter = "1=2";	
                this.ultraListBar1.Groups[0].Items.Clear();

			}
		}

		private  string GetRefreshWhereUser(string strWhere)
		{
			string strWhereDepartmentID = "" ;
			
			ArrayList al = GetUserID(strWhere) ;
			// No matching staff or no user data gives a filter that matches no row, so the list
			// ends up empty.
			if(al == null || al.Count == 0)
				strWhereDepartmentID = "1=2";
			else
			{
				// User IDs go in unescaped; an ID containing a quote breaks the filter expression.
				strWhereDepartmentID = strWhereDepartmentID + " USERID in ('" + al[0].ToString() +"'" ;		 
				// With IDs A, B and C this builds " USERID in ('A', 'B' , 'C' )". The stray spaces
				// are harmless in a DataView expression.
				for(int i=1 ;i<al.Count ;i++)
				{
					strWhereDepartmentID = strWhereDepartmentID + ", '" + al[i].ToString()  + "' "  ;		 
				}
				strWhereDepartmentID += ")" ;
			}

			return strWhereDepartmentID ;		
		}

		private ArrayList GetUserID(string strWhere)
		{
			ArrayList al = new ArrayList() ;
			DataTable dt  =null;
			if(this._userData == null)
				dt = null;
			else
				dt =this._userData.Tables[0] ;
			
			if(dt!= null)
			{
				// This filter is replaced by the USERID filter in ChangDepart, since both use the
				// same DefaultView.
				string str = "DEPARTMENTID in (" + strWhere + ")"; 
				dt.DefaultView.RowFilter = str ;
				for(int i=0 ;i<dt.DefaultView.Count ;i++)
				{
					// The IDs are read while the department filter is active, so al holds only
					// staff of the selected departments. A repeated USERID is added again.
					al.Add(dt.DefaultView[i]["USERID"].ToString()); 
				}
				
				return al ;
			}
			return null;
		}
		
		private void FrmSelUserID_Load(object sender, System.EventArgs e)
		{
			this.ucDepartment1._departmentData = this._departmentData ;
			this.ucDepartment1.RefreshTree();
			this.ucDepartment1.ultraTree1.ExpandAll();
			// The handler is attached before the first node is selected so the initial
			// department's staff are listed on opening.
			this.ucDepartment1.ultraTree1.AfterSelect +=new AfterNodeSelectEventHandler(ultraTree1_AfterSelect);	

			// With an empty tree nothing is selected, so the staff list stays empty.
			if(this.ucDepartment1.ultraTree1.Nodes.Count > 0)
			  this.ucDepartment1.ultraTree1.Nodes[0].Selected = true ;

		}
      
		private void ultraTree1_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			if( e.NewSelections == null || e.NewSelections.Count == 0)
				return ;

			// Keys are quoted and joined into a list for a DataView filter; a selected node "D1"
			// with children "D2" and "D3" gives 'D1','D2','D3'.
			string  strWhere = "'"+ e.NewSelections[0].Key + "'";	
			// Only the first new selection is used. GetSelectedID extends strWhere through the ref
			// parameter and also returns it, so this assignment keeps the full list.
			strWhere = this.GetSelectedID(ref strWhere  , e.NewSelections[0]) ;
			
			this.ChangDepart(strWhere );	

		}

		/// <summary>
		/// Appends the keys of every descendant, depth first, to str. On any error the result is
		/// empty, which makes the department filter invalid and ChangDepart clears the list.
		/// </summary>
		private string GetSelectedID(ref string str , UltraTreeNode utn)
		{
			try
			{
				foreach( UltraTreeNode utn1 in utn.Nodes)
				{
					str = str + ",'" + utn1.Key+ "'";
					// The recursive call appends to the same ref string, which gives depth-first
					// order. Its return value is ignored, so a failure inside a nested call keeps
					// whatever was appended, and the outer loop carries on.
					if(utn1.Nodes.Count > 0)
						this.GetSelectedID(ref str  , utn1) ;
				}	
				return str ;
			}
			catch
			{
				return ""	;
			}

		
		}

	}
}
