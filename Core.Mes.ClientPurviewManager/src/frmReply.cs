using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Core.Mes.ClientFrameWork;

namespace Core.Mes.ClientPurviewManager
{
/// <summary>
/// 问题答复：显示问题及其答复（QuestionReply.getReplyData），新增答复（addReply）、删除本人的答复（delReply）。
/// </summary>
public class frmReply : System.Windows.Forms.Form
{
	private System.Windows.Forms.Label lblInfo;
	private System.Windows.Forms.TextBox txtQuestion;
	private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
	private System.Windows.Forms.TextBox txtReply;
	private System.Windows.Forms.CheckBox chbxComplete;
	private System.Windows.Forms.Button btnReply;
	private System.Windows.Forms.Button btnDelete;
	private System.Windows.Forms.Button btnClose;
	private string id;

	public frmReply(string id, string completeFlag, string creator, string principal, string question)
	{
		InitializeComponent();
		this.id = id;
		lblInfo.Text = "提出人：" + creator + "    负责人：" + principal;
		txtQuestion.Text = question;
		chbxComplete.Checked = completeFlag == "1";
	}

	private void doQuery()
	{
		string sErr = "";
		DataSet ds = (DataSet)ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.QuestionReply", "getReplyData", new object[] { id }, ref sErr);
		if(ds != null)
		{
			ultraGrid1.DataSource = ds;
			string[] captions = { "", "序号", "答复人", "答复内容", "答复时间", "IP", "完成关闭", "部门" };
			for(int i = 0; i < captions.Length; i++)
				ultraGrid1.DisplayLayout.Bands[0].Columns[i].Header.Caption = captions[i];
			ultraGrid1.DisplayLayout.Bands[0].Columns["ID_"].Hidden = true;
		}
		ultraGrid1_AfterRowActivate(ultraGrid1, EventArgs.Empty);
	}

	private void doReply()
	{
		if(txtReply.Text.Trim() == "")
		{
			txtReply.Focus();
			MessageBox.Show("请输入内容！");
			return;
		}

		// v0 question ID, v1 answerer, v2 reply, v3 IP, v4 complete flag, v5 department
		string[] strParams = new string[6];
		strParams[0] = id;
		strParams[1] = ClientCommon._UserInfo.UserName;
		strParams[2] = txtReply.Text.Trim();
		strParams[3] = ClientCommon.GetIp();
		strParams[4] = chbxComplete.Checked ? "1" : "0";
		strParams[5] = ClientCommon._UserInfo.UserDepName;

		string sErr = "";
		object iExecRtn = ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.QuestionReply", "addReply", new object[] { strParams }, ref sErr);
		if(iExecRtn is int && (int)iExecRtn > 0)
		{
			txtReply.Text = "";
			doQuery();
		}
		else
			MessageBox.Show("答复失败！" + sErr);
	}

	private void doDelete()
	{
		UltraGridRow row = ultraGrid1.ActiveRow;
		if(row == null)
			return;
		if(MessageBox.Show("您确定要删除？", "选择", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
			return;

		// v0 question ID, v1 reply number
		string[] strParams = new string[] { id, row.Cells["XH"].Text };
		string sErr = "";
		object iExecRtn = ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.QuestionReply", "delReply", new object[] { strParams }, ref sErr);
		if(iExecRtn is int && (int)iExecRtn > 0)
			doQuery();
		else
			MessageBox.Show("删除失败！" + sErr);
	}

	private void frmReply_Load(object sender, System.EventArgs e)
	{
		doQuery();
	}

	private void btn_Click(object sender, System.EventArgs e)
	{
		if(sender == btnReply)
			doReply();
		else if(sender == btnDelete)
			doDelete();
		else
			this.Close();
	}

	/// <summary>
	/// Only the answerer may delete a reply.
	/// </summary>
	private void ultraGrid1_AfterRowActivate(object sender, System.EventArgs e)
	{
		UltraGridRow row = ultraGrid1.ActiveRow;
		btnDelete.Enabled = row != null && row.Cells["ANSWERER"].Text.Trim() == ClientCommon._UserInfo.UserName;
	}

	private void InitializeComponent()
	{
		this.lblInfo = new System.Windows.Forms.Label();
		this.txtQuestion = new System.Windows.Forms.TextBox();
		this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
		this.txtReply = new System.Windows.Forms.TextBox();
		this.chbxComplete = new System.Windows.Forms.CheckBox();
		this.btnReply = new System.Windows.Forms.Button();
		this.btnDelete = new System.Windows.Forms.Button();
		this.btnClose = new System.Windows.Forms.Button();
		((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
		this.SuspendLayout();
		this.lblInfo.Location = new System.Drawing.Point(8, 8);
		this.lblInfo.Size = new System.Drawing.Size(560, 18);
		this.txtQuestion.Location = new System.Drawing.Point(8, 30);
		this.txtQuestion.Multiline = true;
		this.txtQuestion.ReadOnly = true;
		this.txtQuestion.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.txtQuestion.Size = new System.Drawing.Size(560, 60);
		this.ultraGrid1.Location = new System.Drawing.Point(8, 98);
		this.ultraGrid1.Size = new System.Drawing.Size(560, 200);
		this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
		this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
		this.ultraGrid1.DisplayLayout.Override.HeaderAppearance.BackColor = Color.FromArgb(233, 242, 199);
		this.ultraGrid1.AfterRowActivate += new System.EventHandler(this.ultraGrid1_AfterRowActivate);
		this.txtReply.Location = new System.Drawing.Point(8, 306);
		this.txtReply.Multiline = true;
		this.txtReply.Size = new System.Drawing.Size(560, 60);
		this.chbxComplete.Location = new System.Drawing.Point(8, 374);
		this.chbxComplete.Size = new System.Drawing.Size(120, 24);
		this.chbxComplete.Text = "问题已解决";
		this.btnReply.Location = new System.Drawing.Point(330, 374);
		this.btnReply.Text = "答复";
		this.btnDelete.Location = new System.Drawing.Point(410, 374);
		this.btnDelete.Text = "删除";
		this.btnClose.Location = new System.Drawing.Point(490, 374);
		this.btnClose.Text = "关闭";
		this.btnReply.Click += new System.EventHandler(this.btn_Click);
		this.btnDelete.Click += new System.EventHandler(this.btn_Click);
		this.btnClose.Click += new System.EventHandler(this.btn_Click);
		this.ClientSize = new System.Drawing.Size(576, 406);
		this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblInfo, this.txtQuestion, this.ultraGrid1, this.txtReply, this.chbxComplete, this.btnReply, this.btnDelete, this.btnClose });
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmReply";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "问题答复";
		this.Load += new System.EventHandler(this.frmReply_Load);
		((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
}
