/*
 * Shows departments as a tree built from the first table of _departmentData. Rows whose
 * DEPARTMENTPID is ROOT become top-level nodes, and AddTreeNodes recursively hangs each row under
 * the node whose key equals its DEPARTMENTPID. Callers assign _departmentData and then call
 * RefreshTree, which clears the tree and rebuilds it. ParentID reads the current selection and
 * walks up its ancestors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Core.Mes.IBaseInterface;
using System.Diagnostics;

namespace Core.Mes.ClientPurviewManager
{
	/// <summary>
	/// 部门树
	/// </summary>
	public class UcDepartment : System.Windows.Forms.UserControl
	{
		#region 变量/属性
		/// <summary>
		/// 根部门－ＩＤ
		/// </summary>
		private const string DEPARTMENT_BASE = "ROOT";

		public Infragistics.Win.UltraWinTree.UltraTree ultraTree1;

		/// <summary>
		/// 部门数据集
		/// </summary>
		public DataSet _departmentData;

		/// <summary>
		/// Designer variable
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Scratch buffer for the ParentID getter, which rebuilds it on every read.
		/// </summary>
		private string _ParentID = "";

		#endregion
		#region 用户控件窗体
		/// <summary>
		/// 部门树
		/// </summary>
		public UcDepartment()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
			this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
			((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraTree1
			// 
			appearance1.BackColor = System.Drawing.Color.LightYellow;
			this.ultraTree1.Appearance = appearance1;
			this.ultraTree1.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
			this.ultraTree1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraTree1.HideSelection = false;
			this.ultraTree1.Location = new System.Drawing.Point(0, 0);
			this.ultraTree1.Name = "ultraTree1";
			this.ultraTree1.Size = new System.Drawing.Size(272, 408);
			this.ultraTree1.TabIndex = 0;
			// 
			// UcDepartment
			// 
			this.Controls.Add(this.ultraTree1);
			this.Name = "UcDepartment";
			this.Size = new System.Drawing.Size(272, 408);
			this.Load += new System.EventHandler(this.UcDepartment_Load);
			((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 窗体加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UcDepartment_Load(object sender, System.EventArgs e)
		{
		}
		#endregion
		#region 树的创建
		/// <summary>
		/// 无刷新更新树
		/// </summary>
		public void RefreshTree()
		{
			TreeNodeLoadData();
		}

		/// <summary>
		/// 树更新
		/// </summary>
		private void TreeNodeLoadData()
		{
			try
			{
				// Clears old nodes before refilling, so a second refresh does not add duplicates
				// beside the first set.
				if(this.ultraTree1.Nodes.Count > 0)
					RemoveAllTreeNode(ultraTree1);
				UltraTreeFillData();
			}
			catch(Exception Err)
			{
				System.Diagnostics.Debug.WriteLine(Err.ToString());
			}
		}

		/// <summary>
		/// 删除树
		/// </summary>
		/// <param name="ut"></param>
		private void RemoveAllTreeNode(UltraTree ut)
		{
			int n=ut.Nodes.Count;
			// Removes from the last index down so each removal does not shift the nodes still to
			// be visited.
			for(int i=n-1;i>=0;i--)
			{
				ut.Nodes[i].Remove();
			}
		}

		/// <summary>
		/// 查询数据，创建树
		/// </summary>
		private void UltraTreeFillData()
		{
			if((this._departmentData!=null)&&(this._departmentData.Tables.Count>0))
			{
				DataTable dt=this._departmentData.Tables[0];
				// Top-level departments are only those whose parent id is exactly ROOT; with no
				// table, or no tables, the tree stays empty.
				DataRow[] drs=dt.Select("DEPARTMENTPID = '"+ DEPARTMENT_BASE +"'");
				foreach(DataRow dr in drs)
				{
					try
					{
					// An exception for one row is logged and skips only that department, leaving
					// its siblings in place.
					UltraTreeNode tn=new UltraTreeNode();
					tn.Text=dr["DEPARTMENTNAME"].ToString();
					tn.Key=dr["DEPARTMENTID"].ToString();
					AddTreeNodes(tn);
					this.ultraTree1.Nodes.Add(tn);
					}
					catch (Exception Err)
					{
						System.Diagnostics.Debug.WriteLine(Err.ToString());
					}
				}
			}
		}

		/// <summary>
		/// 递归添加子
		/// </summary>
		/// <param name="tn"></param>
		private void AddTreeNodes(UltraTreeNode tn)
		{
			DataTable dt=this._departmentData.Tables[0];
			// The key is quote-escaped so a department id containing an apostrophe still forms a
			// valid filter expression.
			DataRow[] drs=dt.Select("DEPARTMENTPID = '"+(tn.Key ?? "").Replace("'", "''")+"'");
			foreach(DataRow dr in drs)
			{
				try
				{
					UltraTreeNode tnchild=new UltraTreeNode();
					tnchild.Text=dr["DEPARTMENTNAME"].ToString();
					tnchild.Key=dr["DEPARTMENTID"].ToString();
					// Children are filled before the node is attached, so the whole subtree is
					// added in one step.
					AddTreeNodes(tnchild);
					tn.Nodes.Add(tnchild);
				}
				catch (Exception Err)
				{
					System.Diagnostics.Debug.WriteLine(Err.ToString());
				}
			}
		}

		#endregion 树的创建

		public string ParentID
		{
            get
            {
                try
                {
                    _ParentID = "";
                    if (this.ultraTree1.SelectedNodes.Count > 0)
                    {
                        GetParenID(ultraTree1.SelectedNodes[0]);
                    }
                }
                catch (Exception Err)
                {
                    Debug.WriteLine(Err.ToString());
                }
                return _ParentID;
            }
		}


		public void GetParenID(UltraTreeNode TreeNode)
		{
			// A top-level node is never appended. For selection C under B under top-level A, the
			// result is "C;B;". Selecting A gives "".
			if (TreeNode.Parent == null)
			{
				return;
			}
                _ParentID += TreeNode.Key + ";";
                GetParenID(TreeNode.Parent);
		}
	}
}
