/*
 * Provides a screen for listing, posting, editing and deleting question reports, and for opening a
 * reply dialog on one of them. All server work goes through
 * ClientCommon._RemotingHelp.ExecuteMethod on the PurviewManager service. Toolbar clicks dispatch
 * to doQuery, doAdd, doEdit and doDelete, and the grid binds a two-band DataSet with report rows
 * in band 0 and replies in band 1. The shared field curTopRow is set when a grid row is activated
 * and is read by edit, delete and the reply dialog. After an add or edit the grid is patched
 * locally, while after a delete or a reply the grid is queried again and a row is reactivated by
 * position or by ID_.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Core.Mes.ClientFrameWork;

namespace Core.Mes.ClientPurviewManager
{
/// <summary>
/// Form built on FrmBase whose load sequence fills the department list, widens the date range and
/// then runs the first query.
/// </summary>
public class frmQuestionFeedback : Core.Mes.ClientFrameWork.FrmBase
{
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Left;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Right;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Top;
	private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Bottom;
	private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
	private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
	private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
	private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
	private System.Windows.Forms.CheckBox chbxTime_Q;
	private System.Windows.Forms.RadioButton rdbtnAll;
	private System.Windows.Forms.CheckBox chbxCreator_Q;
	private System.Windows.Forms.RadioButton rdbtnComplete;
	private System.Windows.Forms.RadioButton rdbtnNoComplete;
	private System.Windows.Forms.RadioButton rdbtnNoReply;
	private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor uldtpTime1_Q;
	private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor uldtpTime2_Q;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.TextBox txtCreator_Q;
	private System.Windows.Forms.TextBox txtQuestion;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.TextBox txtPrincipal;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.Label label3;
	private Infragistics.Win.UltraWinEditors.UltraComboEditor ulcmeDepartment;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.MaskedTextBox mtxtPhono;
	private Infragistics.Win.UltraWinEditors.UltraComboEditor ulcmeQuestionType;
	private System.Windows.Forms.Label label7;
	private System.Windows.Forms.Label label6;
	/// <summary>
	/// Band-0 report row that the edit box, the Edit and Delete buttons and the reply dialog act
	/// on. It is assigned only by ultraGrid1_AfterRowActivate and cleared by doDelete before its
	/// requery. It stays null until a row is first activated, which doEdit, doDelete and the
	/// double-click handler check before using it.
	/// </summary>
	UltraGridRow curTopRow=null;
	private System.ComponentModel.IContainer components = null;

	public frmQuestionFeedback()
	{
		// Builds the controls and wires ToolClick, the grid events and Load; no data is fetched
		// until Load runs.
		InitializeComponent();
	}

	/// <summary>
	/// Builds the four query slots: start time, end time, poster and reply status. Slots whose
	/// filter is unchecked stay null.
	/// </summary>
	private void doQuery()
	{
		// The whole array is wrapped as the single element of the argument array, so getAllData
		// receives one string[] rather than four arguments.
		string[] strParams=new string[4];

		// At least one filter must be on; when neither is, the date filter is switched on and the
		// query continues with it.
		if(!chbxTime_Q.Checked && !chbxCreator_Q.Checked)
		{
			MessageBox.Show("至少选择1个查询条件！系统自动选择1个条件。");
			chbxTime_Q.Checked=true;
		}

		if(chbxTime_Q.Checked)
		{
			// A start date after the end date is rejected before the span check, so that check
			// only ever sees a zero or positive span.
			if(uldtpTime1_Q.DateTime>uldtpTime2_Q.DateTime)
			{
				uldtpTime1_Q.Focus();
				MessageBox.Show("请选择合理的时间范围！");
				return ;
			}

			// Limits the span to 31 whole days, e.g. 2024-01-01 to 2024-02-01 is accepted and to
			// 2024-02-02 (32 days) is rejected.
			if((uldtpTime2_Q.DateTime-uldtpTime1_Q.DateTime).Days>31)
			{
				uldtpTime1_Q.Focus();
				MessageBox.Show("不能查时间范围超过1个月的数据！");
				return ;
			}

			// The displayed dates are widened to cover whole days, from 00:00:00 of the first to
			// 23:59:59 of the last.
			strParams[0]=uldtpTime1_Q.Text+" 00:00:00";
			strParams[1]=uldtpTime2_Q.Text+" 23:59:59";
		}

		if(chbxCreator_Q.Checked)
		{
			// Trim means a poster name of only spaces is rejected the same as an empty one.
			if(txtCreator_Q.Text.Trim()=="")
			{
                txtCreator_Q.Focus();
				MessageBox.Show("请输入查询内容！");
				return ;
			}
			strParams[2]=txtCreator_Q.Text.Trim();
		}

		// If no radio button were checked slot 3 would stay null; the designer starts with
		// rdbtnNoComplete checked.
		if(rdbtnAll.Checked)
			strParams[3]="All";
		else if(rdbtnNoReply.Checked)
			strParams[3]="NoReply";
		else if(rdbtnNoComplete.Checked)
			strParams[3]="NoComplete";
		else if(rdbtnComplete.Checked)
			strParams[3]="Complete";

		DataSet dsResult=null;
		string sErr="";
        // Rebinding replaces every grid row, so row objects taken before this call are no longer
        // in the grid; callers that need a position save an index or ID_ first.
        dsResult = (DataSet)ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.QuestionReply", "getAllData", new object[] { strParams }, ref sErr);

		// A null result leaves the grid bound to its previous data.
		if(dsResult!=null)
		{
			// Binding raises InitializeRow for each row, which sets the QUESTION colour from FLAG.
			ultraGrid1.DataSource=dsResult;
		}
	}

	/// <summary>
	/// Posts a new report for the logged-in user. It sends user name, user department, question,
	/// responsible department, principal, client IP, phone and type, in that order, to addQuestion.
	/// </summary>
	private void doAdd()
	{
		if(txtQuestion.Text.Trim()=="")
		{
            txtQuestion.Focus();
			MessageBox.Show("请输入内容！");
			return ;
		}

		string[] strParams=new string[8];
		strParams[0]=ClientCommon._UserInfo.UserName;
		strParams[1]=ClientCommon._UserInfo.UserDepName;
		strParams[2]=txtQuestion.Text.Trim();
        strParams[3] = ulcmeDepartment.Text.Trim();
		strParams[4]=txtPrincipal.Text.Trim();
		strParams[5]=Core.Mes.ClientFrameWork.ClientCommon.GetIp();		
		// Sent untrimmed; the designer gives this box an eleven-digit mask.
		strParams[6]=mtxtPhono.Text;
        strParams[7] = ulcmeQuestionType.Text;

		string sErr="";
        object iExecRtn =Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.QuestionReply", "addQuestion", new object[] { strParams }, ref sErr);

		// The service result is read as a count of affected rows; only a positive count updates
		// the grid, anything else shows the service error.
		if(iExecRtn is int && (int)iExecRtn>0)
		{
			// Relies on an earlier query having bound a DataSet to the grid.
			DataSet ds=(DataSet)ultraGrid1.DataSource;
			
			// A new report is not closed, so it is shown locally only when the list is not
			// filtered to closed reports; otherwise the user is told to query again.
			if(!rdbtnComplete.Checked)
			{
				DataRow row=ds.Tables[0].NewRow();
				// Values must follow the band-0 column order: ID_ (returned by the service through
				// sErr), CREATOR, CREATEDEPARTMENT, QUESTION, DEPARTMENT, PRINCIPAL, CREATETIME,
				// LASTANSWERER, LASTTIME, IPADDRESS, FLAG '0', PHONE, QUESTIONTYPE.
				row.ItemArray=new object[] { sErr, strParams[0],
											  strParams[1], strParams[2],
											  strParams[3], strParams[4], 
											  DateTime.Now, "", null,
											  strParams[5], '0', strParams[6],strParams[7]};
				// Inserted at index 0 so the new report appears first without a round trip to the
				// service.
				ds.Tables[0].Rows.InsertAt(row,0);            
				// Activating the row raises AfterRowActivate, which points curTopRow at the new
				// report and refreshes the edit box and button states.
				ultraGrid1.Rows[0].Activate();

				foreach(UltraGridRow curRow in ultraGrid1.Selected.Rows)
					curRow.Selected=false;

				// Moves any cell selection onto the same column of the new top row so the
				// selection follows the activated row.
				int col=-1;

				if(ultraGrid1.Selected.Cells.Count>0)
					col=ultraGrid1.Selected.Cells[0].Column.Index;
			

				// Walks backwards because clearing Selected takes the cell out of Selected.Cells,
				// which would shift the later indexes under a forward loop.
				for(int i=ultraGrid1.Selected.Cells.Count-1;i>=0;i--)
				{
					ultraGrid1.Selected.Cells[i].Selected=false;
				}
				if(col>-1)
					ultraGrid1.Rows[0].Cells[col].Selected=true;
			}
			else
			{
				MessageBox.Show("操作成功！请更改查询条件后重新查询。");
			}
		}
		else
			MessageBox.Show("新增失败！" + sErr);
	}

	/// <summary>
	/// Sends only the report's ID_ and the five editable fields to editQuestion; poster, times, IP
	/// and FLAG are left as they are.
	/// </summary>
	private void doEdit()
	{
		if(curTopRow==null)
			return ;	

		if(txtQuestion.Text.Trim()=="")
		{
            txtQuestion.Focus();
			MessageBox.Show("请输入内容！");
			return ;
		}

		string[] strParams=new string[6];
		// ID_ is a hidden band-0 column, so it is read from the cell rather than from anything
		// shown on screen.
		strParams[0]=curTopRow.Cells["ID_"].Text;
		strParams[1]=txtQuestion.Text.Trim();
        strParams[2] = ulcmeDepartment.Text.Trim();
		strParams[3]=txtPrincipal.Text.Trim();
		strParams[4]=mtxtPhono.Text;
        strParams[5] = ulcmeQuestionType.Text;

		string sErr="";
        object iExecRtn =Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.QuestionReply", "editQuestion", new object[] { strParams }, ref sErr);

		// On success the grid row is updated in place instead of requerying, so the current
		// position is kept.
		if(iExecRtn is int && (int)iExecRtn>0)
		{
			curTopRow.Cells["QUESTION"].Value=strParams[1];
			curTopRow.Cells["DEPARTMENT"].Value=strParams[2];
			curTopRow.Cells["PRINCIPAL"].Value=strParams[3];
			curTopRow.Cells["PHONE"].Value=strParams[4];
			curTopRow.Cells["QUESTIONTYPE"].Value=strParams[5];
		}
		else
			MessageBox.Show("修改失败！" + sErr);
	}

	private void doDelete()
	{
		if(curTopRow==null)
			return ;	

		// Button2 is the default, so pressing Enter at the prompt answers No.
		if(MessageBox.Show("您确定要删除？","选择",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)==DialogResult.No)
			return ;

		string[] strParams=new string[1];
		strParams[0]=curTopRow.Cells["ID_"].Text;
		
		string sErr="";
        object iExecRtn = Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.QuestionReply", "delQuestion", new object[] { strParams }, ref sErr);
			
		if(iExecRtn is int && (int)iExecRtn>0)
		{
			// The index is read before the requery because the old row object no longer belongs to
			// the rebound grid; curTopRow is cleared so nothing refers to it.
			int curIndex=curTopRow.Index;
			curTopRow=null;			
			doQuery();

			// Reactivates the row now at the same position, or the last row when the deleted one
			// was at the end; an empty result activates nothing.
			if(curIndex<ultraGrid1.Rows.Count)
			{
				// Example: deleting index 4 of 6 rows leaves 5, so index 4, the row that followed,
				// is activated; deleting index 5 of 6 gives curIndex equal to Count, so index 4 is
				// activated.
				ultraGrid1.Rows[curIndex].Activate();
			}
			else if(curIndex==ultraGrid1.Rows.Count && ultraGrid1.Rows.Count > 0)
			{
				ultraGrid1.Rows[curIndex-1].Activate();
			}			
		}
		else
			MessageBox.Show("删除失败！" + sErr);
	}

	private void frmQuestionFeedback_Load(object sender, System.EventArgs e)
	{
        // Item 0 is the blank entry, so a new report starts with no question type.
        ulcmeQuestionType.SelectedIndex = 0;

        // The grid-wide minimum row height applies to both bands.
        ultraGrid1.DisplayLayout.Override.MinRowHeight = 21;

        ultraGrid1.DisplayLayout.Bands[0].Override.HeaderAppearance.BackColor = Color.LightSteelBlue;
        ultraGrid1.DisplayLayout.Bands[0].Override.RowSelectorAppearance.BackColor = Color.LightSteelBlue;
        ultraGrid1.DisplayLayout.Bands[0].Override.RowAppearance.BackColor = Color.LightGray;   
         
        // Band 1 is styled here, so the layout must keep a second band for replies.
        ultraGrid1.DisplayLayout.Bands[1].Override.HeaderAppearance.BackColor = Color.FromArgb(233, 242, 199);
        ultraGrid1.DisplayLayout.Bands[1].Override.HeaderAppearance.BackColor2 = Color.FromArgb(170, 184, 131);
        ultraGrid1.DisplayLayout.Bands[1].Override.HeaderAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
        ultraGrid1.DisplayLayout.Bands[1].Override.RowSelectorAppearance.BackColor = Color.FromArgb(233, 242, 199);
        ultraGrid1.DisplayLayout.Bands[1].Override.RowSelectorAppearance.BackColor2 = Color.FromArgb(170, 184, 131);
        ultraGrid1.DisplayLayout.Bands[1].Override.RowSelectorAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;       
        ultraGrid1.DisplayLayout.Bands[1].Override.RowAppearance.BorderColor = Color.FromArgb(170, 184, 131);

        string sErr = "";      

        // Fills the responsible-department list from the service; a null result leaves it empty
        // while free text can still be typed.
        DataSet ds = (DataSet)(Core.Mes.ClientFrameWork.ClientCommon._RemotingHelp.ExecuteMethod("PurviewManager", "Core.Mes.PurviewManager.UAM_DEPARTMENT", "SelectUAM_DEPARTMENT", new object[] { "" }, ref sErr));
        if (ds != null)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Only the DEPARTMENTNAME column is used; the items are plain strings, so the
                // combo's Text is what doAdd and doEdit send.
                ulcmeDepartment.Items.Add(dr["DEPARTMENTNAME"].ToString());
            }
        }

        // The default query covers the last two days up to today.
        uldtpTime1_Q.DateTime = uldtpTime1_Q.DateTime.AddDays(-2);

		// Runs last so the department list and date range are set before the first query.
		doQuery();
	}

	/// <summary>
	/// Each case key matches a ButtonTool key created in InitializeComponent; any other key is
	/// ignored.
	/// </summary>
	private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
	{
		switch(e.Tool.Key)
		{
			case "tlbtnQuery":
				doQuery();
				break;
			case "tlbtnAdd":
				doAdd();
				break;
			case "tlbtnEdit":
				doEdit();
				break;
			case "tlbtnDelete":
				doDelete();
				break;
			case "tlbtnClose":
				this.Close();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Keeps curTopRow on the band-0 report row; activating a reply row in band 1 maps back to its
	/// parent report, so edit, delete and the reply dialog always act on a report.
	/// </summary>
	private void ultraGrid1_AfterRowActivate(object sender, System.EventArgs e)
	{

        UltraGridRow actRow = ultraGrid1.ActiveRow;
		// Band index 0 is a report row; any other band is a reply row whose ParentRow is its
		// report.
		if(actRow.Band.Index==0)
		{
			if(actRow!=curTopRow)
			{
				curTopRow=actRow;
			}
		}
		else
		{
			curTopRow=actRow.ParentRow;
		}

        // Edit and delete are enabled only when the current user created the report and nobody has
        // answered it yet (LASTANSWERER empty).
        ultraToolbarsManager1.Tools["tlbtnEdit"].SharedProps.Enabled = curTopRow.Cells["CREATOR"].Text.Trim() == Core.Mes.ClientFrameWork.ClientCommon._UserInfo.UserName && curTopRow.Cells["LASTANSWERER"].Text.Trim()==""; //最後答復人為空 創建者為本人才可以編輯問題
        ultraToolbarsManager1.Tools["tlbtnDelete"].SharedProps.Enabled = curTopRow.Cells["CREATOR"].Text.Trim() == Core.Mes.ClientFrameWork.ClientCommon._UserInfo.UserName && curTopRow.Cells["LASTANSWERER"].Text.Trim()==""; //最後答復人為空 創建者為本人才可以刪除

		// The edit box is refilled from the report row, so with a reply row active it still shows,
		// and Edit still sends, the parent report's values.
		txtQuestion.Text=curTopRow.Cells["QUESTION"].Text.Trim();
        ulcmeDepartment.Text = curTopRow.Cells["DEPARTMENT"].Text.Trim();
		txtPrincipal.Text=curTopRow.Cells["PRINCIPAL"].Text.Trim();
		mtxtPhono.Text=curTopRow.Cells["PHONE"].Text.Trim();
        ulcmeQuestionType.Text = curTopRow.Cells["QUESTIONTYPE"].Text.Trim();
	}

	/// <summary>
	/// Opens the reply dialog modally for curTopRow, passing ID_, FLAG, creator, principal and
	/// question, and disposes it once closed.
	/// </summary>
	private void ultraGrid1_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
	{
		if(curTopRow!=null)
		{
			// FLAG is passed as its cell value, not its display text.
			frmReply fReply=new frmReply(curTopRow.Cells["ID_"].Text,curTopRow.Cells["FLAG"].Value.ToString(),curTopRow.Cells["CREATOR"].Text,curTopRow.Cells["PRINCIPAL"].Text,curTopRow.Cells["QUESTION"].Text);
			fReply.ShowDialog();
			fReply.Dispose();

			// The ID is kept because doQuery rebinds the grid, after which the report is found
			// again by ID_ and reactivated.
			string oriId=curTopRow.Cells["ID_"].Text;

			doQuery();

			// Only top-level band-0 rows are searched; if the report no longer matches the
			// filters, no row is activated.
			foreach(UltraGridRow curRow in ultraGrid1.Rows)
			{
				if(curRow.Cells["ID_"].Text==oriId)
				{
					curRow.Activate();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Runs for every row in both bands as it is bound, and again for the row doAdd inserts.
	/// </summary>
	private void ultraGrid1_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
	{
		if(e.Row.Band.Index==0)
		{
			// FLAG "1" shows the question in green, any other value in black; only report rows in
			// band 0 are coloured.
			if(e.Row.Cells["FLAG"].Value.ToString()=="1")
				e.Row.Cells["QUESTION"].Appearance.ForeColor=Color.Green;
			else
				e.Row.Cells["QUESTION"].Appearance.ForeColor=Color.Black;
		}
	}

	/// <summary>
	/// Disposes the designer container that owns the toolbars manager, then lets FrmBase dispose
	/// the rest.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if(disposing && components!=null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the designer layout. The toolbar holds five buttons whose keys ToolClick reads, the
	/// query bar is docked at the top and the edit panel at the bottom. The grid fills the rest,
	/// with the report columns in band 0, a chapter column "Band 1" that leads to the reply band,
	/// and the grid's three event handlers plus Load wired at the end.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tlbtnQuery");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tlbtnAdd");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tlbtnEdit");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tlbtnDelete");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tlbtnClose");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tlbtnAdd");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tlbtnEdit");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tlbtnClose");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tlbtnDelete");
		Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tlbtnQuery");
		Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID_");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CREATOR");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CREATEDEPARTMENT");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("QUESTION");
		Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DEPARTMENT");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PRINCIPAL");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CREATETIME");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LASTANSWERER");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LASTTIME");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IPADDRESS");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FLAG", -1, 43567860);
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PHONE");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("QUESTIONTYPE");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Band 1");
		Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 1", 0);
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID_");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("XH");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ANSWERER");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("REPLYINFO");
		Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TIME_");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IPADDRESS");
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ISCOMPLETE", -1, 43567860);
		Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DEPARTMENT");
		Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(43567860);
		Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
		Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
		this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
		this._FrmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this._FrmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this._FrmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this._FrmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
		this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
		this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
		this.ulcmeQuestionType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
		this.label7 = new System.Windows.Forms.Label();
		this.label6 = new System.Windows.Forms.Label();
		this.mtxtPhono = new System.Windows.Forms.MaskedTextBox();
		this.ulcmeDepartment = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
		this.txtPrincipal = new System.Windows.Forms.TextBox();
		this.label4 = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.txtQuestion = new System.Windows.Forms.TextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
		this.label5 = new System.Windows.Forms.Label();
		this.txtCreator_Q = new System.Windows.Forms.TextBox();
		this.uldtpTime2_Q = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
		this.label1 = new System.Windows.Forms.Label();
		this.uldtpTime1_Q = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
		this.rdbtnComplete = new System.Windows.Forms.RadioButton();
		this.rdbtnNoComplete = new System.Windows.Forms.RadioButton();
		this.rdbtnNoReply = new System.Windows.Forms.RadioButton();
		this.rdbtnAll = new System.Windows.Forms.RadioButton();
		this.chbxCreator_Q = new System.Windows.Forms.CheckBox();
		this.chbxTime_Q = new System.Windows.Forms.CheckBox();
		this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
		((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
		this.ultraExpandableGroupBox1.SuspendLayout();
		this.ultraExpandableGroupBoxPanel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.ulcmeQuestionType)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ulcmeDepartment)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
		this.ultraGroupBox1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.uldtpTime2_Q)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.uldtpTime1_Q)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
		this.SuspendLayout();
		// 
		// ultraToolbarsManager1
		// 
		this.ultraToolbarsManager1.DesignerFlags = 1;
		this.ultraToolbarsManager1.DockWithinContainer = this;
		this.ultraToolbarsManager1.LockToolbars = true;
		this.ultraToolbarsManager1.MdiMergeable = false;
		this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
		this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
		this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
		ultraToolbar1.DockedColumn = 0;
		ultraToolbar1.DockedRow = 0;
		ultraToolbar1.Text = "UltraToolbar1";
		buttonTool2.InstanceProps.IsFirstInGroup = true;
		buttonTool5.InstanceProps.IsFirstInGroup = true;
		ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool1,
			buttonTool2,
			buttonTool3,
			buttonTool4,
			buttonTool5});
		this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			ultraToolbar1});
		buttonTool6.SharedProps.Caption = "增加(&A)";
		buttonTool6.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
		buttonTool7.SharedProps.Caption = "修改(&E)";
		buttonTool7.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
		buttonTool8.SharedProps.Caption = "关闭(&C)";
		buttonTool8.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
		buttonTool9.SharedProps.Caption = "删除(&D)";
		buttonTool9.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
		buttonTool10.SharedProps.Caption = "查询(&Q)";
		buttonTool10.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
		this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool6,
			buttonTool7,
			buttonTool8,
			buttonTool9,
			buttonTool10});
		this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
		// 
		// _FrmBase_Toolbars_Dock_Area_Left
		// 
		this._FrmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._FrmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
		this._FrmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
		this._FrmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
		this._FrmBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
		this._FrmBase_Toolbars_Dock_Area_Left.Name = "_FrmBase_Toolbars_Dock_Area_Left";
		this._FrmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 708);
		this._FrmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
		// 
		// _FrmBase_Toolbars_Dock_Area_Right
		// 
		this._FrmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._FrmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
		this._FrmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
		this._FrmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
		this._FrmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1012, 25);
		this._FrmBase_Toolbars_Dock_Area_Right.Name = "_FrmBase_Toolbars_Dock_Area_Right";
		this._FrmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 708);
		this._FrmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
		// 
		// _FrmBase_Toolbars_Dock_Area_Top
		// 
		this._FrmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._FrmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
		this._FrmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
		this._FrmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
		this._FrmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
		this._FrmBase_Toolbars_Dock_Area_Top.Name = "_FrmBase_Toolbars_Dock_Area_Top";
		this._FrmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1012, 25);
		this._FrmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
		// 
		// _FrmBase_Toolbars_Dock_Area_Bottom
		// 
		this._FrmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._FrmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
		this._FrmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
		this._FrmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
		this._FrmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 733);
		this._FrmBase_Toolbars_Dock_Area_Bottom.Name = "_FrmBase_Toolbars_Dock_Area_Bottom";
		this._FrmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1012, 0);
		this._FrmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
		// 
		// ultraExpandableGroupBox1
		// 
		this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
		this.ultraExpandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(1012, 94);
		this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(0, 639);
		this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
		this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(1012, 94);
		this.ultraExpandableGroupBox1.SupportThemes = false;
		this.ultraExpandableGroupBox1.TabIndex = 4;
		this.ultraExpandableGroupBox1.Text = "问题编辑";
		this.ultraExpandableGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
		// 
		// ultraExpandableGroupBoxPanel1
		// 
		this.ultraExpandableGroupBoxPanel1.Controls.Add(this.ulcmeQuestionType);
		this.ultraExpandableGroupBoxPanel1.Controls.Add(this.label7);
		this.ultraExpandableGroupBoxPanel1.Controls.Add(this.label6);
		this.ultraExpandableGroupBoxPanel1.Controls.Add(this.mtxtPhono);
		this.ultraExpandableGroupBoxPanel1.Controls.Add(this.ulcmeDepartment);
		this.ultraExpandableGroupBoxPanel1.Controls.Add(this.txtPrincipal);
		this.ultraExpandableGroupBoxPanel1.Controls.Add(this.label4);
		this.ultraExpandableGroupBoxPanel1.Controls.Add(this.label3);
		this.ultraExpandableGroupBoxPanel1.Controls.Add(this.txtQuestion);
		this.ultraExpandableGroupBoxPanel1.Controls.Add(this.label2);
		this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 20);
		this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
		this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(1008, 72);
		this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
		// 
		// ulcmeQuestionType
		// 
		this.ulcmeQuestionType.AutoSize = true;
		this.ulcmeQuestionType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
		valueListItem1.DataValue = "ValueListItem0";
		valueListItem1.DisplayText = " ";
		valueListItem2.DataValue = "ValueListItem2";
		valueListItem2.DisplayText = "计划";
		valueListItem3.DataValue = "ValueListItem3";
		valueListItem3.DisplayText = "作业管理";
		valueListItem4.DataValue = "ValueListItem5";
		valueListItem4.DisplayText = "实绩管理";
		valueListItem5.DataValue = "ValueListItem6";
		valueListItem5.DisplayText = "基础数据维护";
		valueListItem6.DataValue = "ValueListItem4";
		valueListItem6.DisplayText = "炼钢工器具";
		valueListItem7.DataValue = "ValueListItem7";
		valueListItem7.DisplayText = "综合查询";
		valueListItem8.DataValue = "ValueListItem8";
		valueListItem8.DisplayText = "统计报表";
		valueListItem9.DataValue = "ValueListItem11";
		valueListItem9.DisplayText = "其它";
		this.ulcmeQuestionType.Items.Add(valueListItem1);
		this.ulcmeQuestionType.Items.Add(valueListItem2);
		this.ulcmeQuestionType.Items.Add(valueListItem3);
		this.ulcmeQuestionType.Items.Add(valueListItem4);
		this.ulcmeQuestionType.Items.Add(valueListItem5);
		this.ulcmeQuestionType.Items.Add(valueListItem6);
		this.ulcmeQuestionType.Items.Add(valueListItem7);
		this.ulcmeQuestionType.Items.Add(valueListItem8);
		this.ulcmeQuestionType.Items.Add(valueListItem9);
		this.ulcmeQuestionType.Location = new System.Drawing.Point(853, 38);
		this.ulcmeQuestionType.Name = "ulcmeQuestionType";
		this.ulcmeQuestionType.Size = new System.Drawing.Size(144, 21);
		this.ulcmeQuestionType.TabIndex = 9;
		// 
		// label7
		// 
		this.label7.AutoSize = true;
		this.label7.BackColor = System.Drawing.Color.Transparent;
		this.label7.Location = new System.Drawing.Point(796, 42);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(53, 12);
		this.label7.TabIndex = 8;
		this.label7.Text = "问题类别";
		// 
		// label6
		// 
		this.label6.AutoSize = true;
		this.label6.BackColor = System.Drawing.Color.Transparent;
		this.label6.Location = new System.Drawing.Point(506, 42);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(89, 12);
		this.label6.TabIndex = 7;
		this.label6.Text = "发布人联系电话";
		// 
		// mtxtPhono
		// 
		this.mtxtPhono.Location = new System.Drawing.Point(596, 38);
		this.mtxtPhono.Mask = "00000000000";
		this.mtxtPhono.Name = "mtxtPhono";
		this.mtxtPhono.Size = new System.Drawing.Size(100, 21);
		this.mtxtPhono.TabIndex = 6;
		// 
		// ulcmeDepartment
		// 
		this.ulcmeDepartment.AutoSize = true;
		this.ulcmeDepartment.Location = new System.Drawing.Point(88, 38);
		this.ulcmeDepartment.Name = "ulcmeDepartment";
		this.ulcmeDepartment.Size = new System.Drawing.Size(144, 21);
		this.ulcmeDepartment.TabIndex = 5;
		// 
		// txtPrincipal
		// 
		this.txtPrincipal.Location = new System.Drawing.Point(338, 38);
		this.txtPrincipal.Name = "txtPrincipal";
		this.txtPrincipal.Size = new System.Drawing.Size(100, 21);
		this.txtPrincipal.TabIndex = 4;
		// 
		// label4
		// 
		this.label4.AutoSize = true;
		this.label4.BackColor = System.Drawing.Color.Transparent;
		this.label4.Location = new System.Drawing.Point(270, 42);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(65, 12);
		this.label4.TabIndex = 3;
		this.label4.Text = "指定负责人";
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.BackColor = System.Drawing.Color.Transparent;
		this.label3.Location = new System.Drawing.Point(9, 42);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(77, 12);
		this.label3.TabIndex = 2;
		this.label3.Text = "指定负责部门";
		// 
		// txtQuestion
		// 
		this.txtQuestion.AcceptsReturn = true;
		this.txtQuestion.Location = new System.Drawing.Point(88, 8);
		this.txtQuestion.Name = "txtQuestion";
		this.txtQuestion.Size = new System.Drawing.Size(910, 21);
		this.txtQuestion.TabIndex = 1;
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.BackColor = System.Drawing.Color.Transparent;
		this.label2.Location = new System.Drawing.Point(52, 12);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(29, 12);
		this.label2.TabIndex = 0;
		this.label2.Text = "问题";
		// 
		// ultraGroupBox1
		// 
		this.ultraGroupBox1.Controls.Add(this.label5);
		this.ultraGroupBox1.Controls.Add(this.txtCreator_Q);
		this.ultraGroupBox1.Controls.Add(this.uldtpTime2_Q);
		this.ultraGroupBox1.Controls.Add(this.label1);
		this.ultraGroupBox1.Controls.Add(this.uldtpTime1_Q);
		this.ultraGroupBox1.Controls.Add(this.rdbtnComplete);
		this.ultraGroupBox1.Controls.Add(this.rdbtnNoComplete);
		this.ultraGroupBox1.Controls.Add(this.rdbtnNoReply);
		this.ultraGroupBox1.Controls.Add(this.rdbtnAll);
		this.ultraGroupBox1.Controls.Add(this.chbxCreator_Q);
		this.ultraGroupBox1.Controls.Add(this.chbxTime_Q);
		this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
		this.ultraGroupBox1.Location = new System.Drawing.Point(0, 25);
		this.ultraGroupBox1.Name = "ultraGroupBox1";
		this.ultraGroupBox1.Size = new System.Drawing.Size(1012, 40);
		this.ultraGroupBox1.SupportThemes = false;
		this.ultraGroupBox1.TabIndex = 6;
		// 
		// label5
		// 
		this.label5.AutoSize = true;
		this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
		this.label5.ForeColor = System.Drawing.Color.MediumVioletRed;
		this.label5.Location = new System.Drawing.Point(876, 14);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(97, 12);
		this.label5.TabIndex = 10;
		this.label5.Text = "(双击记录回复)";
		// 
		// txtCreator_Q
		// 
		this.txtCreator_Q.Location = new System.Drawing.Point(390, 10);
		this.txtCreator_Q.Name = "txtCreator_Q";
		this.txtCreator_Q.Size = new System.Drawing.Size(100, 21);
		this.txtCreator_Q.TabIndex = 9;
		// 
		// uldtpTime2_Q
		// 
		this.uldtpTime2_Q.FormatString = "";
		this.uldtpTime2_Q.Location = new System.Drawing.Point(193, 10);
		this.uldtpTime2_Q.MaskInput = "yyyy-mm-dd";
		this.uldtpTime2_Q.Name = "uldtpTime2_Q";
		this.uldtpTime2_Q.Size = new System.Drawing.Size(90, 21);
		this.uldtpTime2_Q.TabIndex = 8;
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(182, 15);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(11, 12);
		this.label1.TabIndex = 7;
		this.label1.Text = "-";
		// 
		// uldtpTime1_Q
		// 
		this.uldtpTime1_Q.FormatString = "";
		this.uldtpTime1_Q.Location = new System.Drawing.Point(90, 10);
		this.uldtpTime1_Q.MaskInput = "yyyy-mm-dd";
		this.uldtpTime1_Q.Name = "uldtpTime1_Q";
		this.uldtpTime1_Q.Size = new System.Drawing.Size(90, 21);
		this.uldtpTime1_Q.TabIndex = 6;
		// 
		// rdbtnComplete
		// 
		this.rdbtnComplete.AutoSize = true;
		this.rdbtnComplete.Location = new System.Drawing.Point(760, 12);
		this.rdbtnComplete.Name = "rdbtnComplete";
		this.rdbtnComplete.Size = new System.Drawing.Size(59, 16);
		this.rdbtnComplete.TabIndex = 5;
		this.rdbtnComplete.Text = "已关闭";
		this.rdbtnComplete.UseVisualStyleBackColor = true;
		// 
		// rdbtnNoComplete
		// 
		this.rdbtnNoComplete.AutoSize = true;
		this.rdbtnNoComplete.Checked = true;
		this.rdbtnNoComplete.Location = new System.Drawing.Point(690, 12);
		this.rdbtnNoComplete.Name = "rdbtnNoComplete";
		this.rdbtnNoComplete.Size = new System.Drawing.Size(59, 16);
		this.rdbtnNoComplete.TabIndex = 4;
		this.rdbtnNoComplete.TabStop = true;
		this.rdbtnNoComplete.Text = "未关闭";
		this.rdbtnNoComplete.UseVisualStyleBackColor = true;
		// 
		// rdbtnNoReply
		// 
		this.rdbtnNoReply.AutoSize = true;
		this.rdbtnNoReply.Location = new System.Drawing.Point(620, 12);
		this.rdbtnNoReply.Name = "rdbtnNoReply";
		this.rdbtnNoReply.Size = new System.Drawing.Size(59, 16);
		this.rdbtnNoReply.TabIndex = 3;
		this.rdbtnNoReply.Text = "未回复";
		this.rdbtnNoReply.UseVisualStyleBackColor = true;
		// 
		// rdbtnAll
		// 
		this.rdbtnAll.AutoSize = true;
		this.rdbtnAll.Location = new System.Drawing.Point(562, 12);
		this.rdbtnAll.Name = "rdbtnAll";
		this.rdbtnAll.Size = new System.Drawing.Size(47, 16);
		this.rdbtnAll.TabIndex = 2;
		this.rdbtnAll.Text = "全部";
		this.rdbtnAll.UseVisualStyleBackColor = true;
		// 
		// chbxCreator_Q
		// 
		this.chbxCreator_Q.AutoSize = true;
		this.chbxCreator_Q.Location = new System.Drawing.Point(330, 12);
		this.chbxCreator_Q.Name = "chbxCreator_Q";
		this.chbxCreator_Q.Size = new System.Drawing.Size(60, 16);
		this.chbxCreator_Q.TabIndex = 1;
		this.chbxCreator_Q.Text = "发布人";
		this.chbxCreator_Q.UseVisualStyleBackColor = true;
		// 
		// chbxTime_Q
		// 
		this.chbxTime_Q.AutoSize = true;
		this.chbxTime_Q.Checked = true;
		this.chbxTime_Q.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chbxTime_Q.Location = new System.Drawing.Point(12, 12);
		this.chbxTime_Q.Name = "chbxTime_Q";
		this.chbxTime_Q.Size = new System.Drawing.Size(72, 16);
		this.chbxTime_Q.TabIndex = 0;
		this.chbxTime_Q.Text = "提出时间";
		this.chbxTime_Q.UseVisualStyleBackColor = true;
		// 
		// ultraGrid1
		// 
		ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn1.Header.VisiblePosition = 0;
		ultraGridColumn1.Hidden = true;
		ultraGridColumn2.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn2.Header.Caption = "发布人";
		ultraGridColumn2.Header.VisiblePosition = 1;
		ultraGridColumn2.Width = 100;
		ultraGridColumn3.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn3.Header.Caption = "部门";
		ultraGridColumn3.Header.VisiblePosition = 2;
		ultraGridColumn3.Width = 150;
		ultraGridColumn4.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn4.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
		ultraGridColumn4.CellAppearance = appearance1;
		ultraGridColumn4.Header.Caption = "问题";
		ultraGridColumn4.Header.VisiblePosition = 3;
		ultraGridColumn4.Width = 500;
		ultraGridColumn5.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn5.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn5.Header.Caption = "负责部门";
		ultraGridColumn5.Header.VisiblePosition = 4;
		ultraGridColumn5.Width = 150;
		ultraGridColumn6.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn6.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn6.Header.Caption = "负责人";
		ultraGridColumn6.Header.VisiblePosition = 5;
		ultraGridColumn6.Width = 100;
		ultraGridColumn7.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn7.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn7.Format = "yyyy-MM-dd HH:mm";
		ultraGridColumn7.Header.Caption = "发布时间";
		ultraGridColumn7.Header.VisiblePosition = 6;
		ultraGridColumn7.Width = 120;
		ultraGridColumn8.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn8.Header.Caption = "最后回复";
		ultraGridColumn8.Header.VisiblePosition = 7;
		ultraGridColumn8.Width = 100;
		ultraGridColumn9.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn9.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn9.Format = "yyyy-MM-dd HH:mm";
		ultraGridColumn9.Header.Caption = "最后回复时间";
		ultraGridColumn9.Header.VisiblePosition = 8;
		ultraGridColumn9.Width = 120;
		ultraGridColumn10.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn10.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn10.Header.Caption = "IP";
		ultraGridColumn10.Header.VisiblePosition = 9;
		ultraGridColumn10.Width = 100;
		ultraGridColumn11.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn11.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn11.Header.Caption = "关闭完成";
		ultraGridColumn11.Header.VisiblePosition = 10;
		ultraGridColumn11.Width = 60;
		ultraGridColumn12.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn12.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn12.Header.Caption = "电话";
		ultraGridColumn12.Header.VisiblePosition = 11;
		ultraGridColumn12.Width = 100;
		ultraGridColumn13.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
		ultraGridColumn13.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn13.Header.Caption = "类别";
		ultraGridColumn13.Header.VisiblePosition = 13;
		ultraGridColumn13.Width = 150;
		ultraGridColumn14.Header.VisiblePosition = 12;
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
			ultraGridColumn12,
			ultraGridColumn13,
			ultraGridColumn14});
		ultraGridBand1.UseRowLayout = true;
		ultraGridColumn15.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn15.Header.VisiblePosition = 0;
		ultraGridColumn15.Hidden = true;
		ultraGridColumn16.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn16.Header.VisiblePosition = 1;
		ultraGridColumn16.Hidden = true;
		ultraGridColumn17.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn17.Header.Caption = "答复人";
		ultraGridColumn17.Header.VisiblePosition = 2;
		ultraGridColumn17.Width = 100;
		ultraGridColumn18.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
		ultraGridColumn18.CellAppearance = appearance2;
		ultraGridColumn18.Header.Caption = "答复内容";
		ultraGridColumn18.Header.VisiblePosition = 3;
		ultraGridColumn18.Width = 500;
		ultraGridColumn19.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn19.Format = "yyyy-MM-dd HH:mm";
		ultraGridColumn19.Header.Caption = "答复时间";
		ultraGridColumn19.Header.VisiblePosition = 4;
		ultraGridColumn19.Width = 120;
		ultraGridColumn20.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn20.Header.Caption = "IP";
		ultraGridColumn20.Header.VisiblePosition = 5;
		ultraGridColumn20.Width = 100;
		ultraGridColumn21.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn21.Header.Caption = "完成关闭";
		ultraGridColumn21.Header.VisiblePosition = 6;
		ultraGridColumn21.Width = 60;
		ultraGridColumn22.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
		ultraGridColumn22.Header.Caption = "部门";
		ultraGridColumn22.Header.VisiblePosition = 7;
		ultraGridColumn22.Width = 150;
		ultraGridBand2.Columns.AddRange(new object[] {
			ultraGridColumn15,
			ultraGridColumn16,
			ultraGridColumn17,
			ultraGridColumn18,
			ultraGridColumn19,
			ultraGridColumn20,
			ultraGridColumn21,
			ultraGridColumn22});
		this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
		this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
		this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
		this.ultraGrid1.DisplayLayout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.VisibleIndex;
		this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
		this.ultraGrid1.DisplayLayout.Override.RowSelectorWidth = 30;
		valueListItem11.DataValue = "0";
		valueListItem11.DisplayText = "否";
		valueListItem12.DataValue = "1";
		valueListItem12.DisplayText = "是";
		valueListItem10.DataValue = new Infragistics.Win.ValueListItem[] {
			valueListItem11,
			valueListItem12};
		valueListItem10.DisplayText = "ValueListItem[] Array";
		valueList1.ValueListItems.Add(valueListItem10);
		this.ultraGrid1.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
			valueList1});
		this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.ultraGrid1.Location = new System.Drawing.Point(0, 65);
		this.ultraGrid1.Name = "ultraGrid1";
		this.ultraGrid1.Size = new System.Drawing.Size(1012, 574);
		this.ultraGrid1.TabIndex = 7;
		this.ultraGrid1.Text = "ultraGrid1";
		this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid1_InitializeRow);
		this.ultraGrid1.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.ultraGrid1_DoubleClickCell);
		this.ultraGrid1.AfterRowActivate += new System.EventHandler(this.ultraGrid1_AfterRowActivate);
		// 
		// frmQuestionFeedback
		// 
		this.ClientSize = new System.Drawing.Size(1012, 733);
		this.Controls.Add(this.ultraGrid1);
		this.Controls.Add(this.ultraGroupBox1);
		this.Controls.Add(this.ultraExpandableGroupBox1);
		this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Left);
		this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Right);
		this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Top);
		this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Bottom);
		this.Name = "frmQuestionFeedback";
		this.Text = "问题反馈";
		this.Load += new System.EventHandler(this.frmQuestionFeedback_Load);
		((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
		this.ultraExpandableGroupBox1.ResumeLayout(false);
		this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
		this.ultraExpandableGroupBoxPanel1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.ulcmeQuestionType)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ulcmeDepartment)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
		this.ultraGroupBox1.ResumeLayout(false);
		this.ultraGroupBox1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.uldtpTime2_Q)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.uldtpTime1_Q)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
		this.ResumeLayout(false);
	}
}
}
