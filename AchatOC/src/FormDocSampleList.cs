/*
 * Shows a read-only grid of sample records and passes a chosen record to the main form to display
 * its measured values. Setting RelatedSampleRecs stores a new list built from the given one, fills
 * a six-column DataTable from it and binds that table to the grid. The menu item, toolbar button,
 * Enter key and cell double-click all call ShowDocMeasVals with a grid row index. That index is
 * used directly on the stored list, so grid rows must stay in list order.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using VallaTor;

namespace AchatOC
{
	public partial class FormDocSampleList : Form, IChildForm
	{
		/// <summary>
		/// Replaced on each set of RelatedSampleRecs; its indices match the grid's row indices.
		/// </summary>
		private CListSampleRec m_lstSampleRecs;

		public FormDocSampleList()
			: base()
		{
			InitializeComponent();
			
			this.m_lstSampleRecs = new CListSampleRec();

			// Eigenschaften der MDI-Child-Form einstellen
			this.ShowIcon = false;
			
			// Beschriftungen des Formulars einstellen
			this.Text = Program.g_resMan.GetString("strDocSampleListCaption");
			this.mtsMenuFile.Text = Program.g_resMan.GetString("strMenuFile");
			this.mtsMenuMergeGetMVals.Text = Program.g_resMan.GetString("strMenuGetMVals");
			this.ptcMergeGetMVals.ToolTipText = Program.g_resMan.GetString("strToolTipGetMVals");

			// Menuestruktur initialisieren
			this.mstMenuSubDocSamples.Visible = false;
			// MatchOnly lets the File item match a parent menu item of the same text, and Insert
			// with MergeIndex 1 places the command at position 1 inside it, while this strip
			// itself stays hidden.
			this.mtsMenuFile.MergeAction = MergeAction.MatchOnly;
			this.mtsMenuMergeGetMVals.MergeAction = MergeAction.Insert;
			this.mtsMenuMergeGetMVals.MergeIndex = 1;
			this.mtsMenuMergeGetMVals.ShortcutKeys = Keys.M | Keys.Control;
			this.subToolBarSamples.Visible = false;
			this.ptcMergeGetMVals.MergeAction = MergeAction.Append;
			this.ptcMergeGetMVals.MergeIndex = 1;
			
			// Eigenschaften der DataGrid einstellen
			this.dgvSampleList.AllowUserToAddRows = false;
			this.dgvSampleList.AllowUserToDeleteRows = false;
			this.dgvSampleList.AllowUserToOrderColumns = false;
			this.dgvSampleList.RowHeadersVisible = false;
			this.dgvSampleList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			this.dgvSampleList.EditMode = DataGridViewEditMode.EditProgrammatically;
			this.dgvSampleList.ReadOnly = true;
			this.dgvSampleList.AllowUserToResizeRows = false;
			this.dgvSampleList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvSampleList.MultiSelect = false;
			// SizeChanged fires only on later resizes, so the grid is sized once here.
			ResizeDataGrid();
		}


		public ToolStrip ChildToolStrip
		{
			get{ return this.subToolBarSamples; }
			set{ this.subToolBarSamples = value; }
		}

		public CListSampleRec RelatedSampleRecs
		{
			get { return this.m_lstSampleRecs; }
			set {
				DataTable dtSampleOverview = new DataTable();
				this.m_lstSampleRecs = new CListSampleRec(value);
				
				FillDataTable(ref dtSampleOverview, this.m_lstSampleRecs);
				this.dgvSampleList.DataSource = dtSampleOverview;
				this.dgvSampleList.AutoResizeColumns();
				// Sorting is disabled so a row index keeps pointing at the same record in
				// m_lstSampleRecs.
				foreach(DataGridViewColumn dgvColum in this.dgvSampleList.Columns)
				{
					dgvColum.SortMode = DataGridViewColumnSortMode.NotSortable;
				}
			}

		}

		private void FormDocSampleList_SizeChanged(object sender, EventArgs e)
		{
			ResizeDataGrid();
		}

		private void mtsMenuMergeGetMVals_Click(object sender, EventArgs e)
		{
			// CurrentRow is null when the grid has no rows.
			if (this.dgvSampleList.CurrentRow != null && this.dgvSampleList.CurrentRow.Index >= 0)
			{
				ShowDocMeasVals(this.dgvSampleList.CurrentRow.Index);
			}
		}

		private void dgvSampleList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Double-clicks on headers report index -1 and are ignored.
			if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
			{
				ShowDocMeasVals(e.RowIndex);
			}
		}

		private void ptcMergeGetMVals_Click(object sender, EventArgs e)
		{
			if (this.dgvSampleList.CurrentRow != null && this.dgvSampleList.CurrentRow.Index >= 0)
			{
				ShowDocMeasVals(this.dgvSampleList.CurrentRow.Index);
			}
		}

		private void dgvSampleList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (this.dgvSampleList.CurrentRow != null && this.dgvSampleList.CurrentRow.Index >= 0)
				{
					ShowDocMeasVals(this.dgvSampleList.CurrentRow.Index);
				}
				// Marked handled even with no current row, which stops the grid's default Enter
				// move to the next row.
				e.Handled = true;
			}
		}

		private bool ResizeDataGrid()
		{
			this.dgvSampleList.Left = 10;
			this.dgvSampleList.Top = 10;
			// The grid fills the form's outer size minus fixed margins, e.g. a form 560 wide gives
			// a grid 534 wide.
			this.dgvSampleList.Width = this.Width - 26;
			this.dgvSampleList.Height = this.Height - 52;
			return true;
		}

		/// <summary>
		/// Expects an empty table, since names are set on columns 0 to 5 by position; adds one
		/// string row per record and always returns true.
		/// </summary>
		private bool FillDataTable(ref DataTable dt, CListSampleRec lstSampleRecs)
		{
			// Spalten initalisieren
			for (int iIdx = 0; iIdx < 6; iIdx++)
			{
				dt.Columns.Add();
			}
			dt.Columns[0].ColumnName = Program.g_resMan.GetString("strMValsSample");
			dt.Columns[1].ColumnName = Program.g_resMan.GetString("strMValsID");
			dt.Columns[2].ColumnName = Program.g_resMan.GetString("strMValsStopDate");
			dt.Columns[3].ColumnName = Program.g_resMan.GetString("strMValsReady");
			dt.Columns[4].ColumnName = Program.g_resMan.GetString("strMValsType");
			dt.Columns[5].ColumnName = Program.g_resMan.GetString("strMValsHeadNumber");

			// Daten uebernehmen
			string[] row;
			foreach (CSampleRec sampleRecord in lstSampleRecs)
			{
				row = new string[6];
				Program.g_format.FormatSampleName(ref row[0], sampleRecord.m_strName);
				// D3 pads to three digits, e.g. 7 becomes "007"; 1234 stays "1234".
				row[1] = string.Format("{0:D3}", sampleRecord.m_sID);
				row[2] = sampleRecord.m_dtStop.ToShortDateString();
				// Starts as No and is replaced by Yes only for ready records.
				row[3] = Program.g_resMan.GetString("strCommonNo");
				if (sampleRecord.m_bReady)
				{
					row[3] = Program.g_resMan.GetString("strCommonYes");
				}
				Program.g_format.FormatType(ref row[4], sampleRecord.m_bCalTest, sampleRecord.m_byRoutine, 
											sampleRecord.m_nDuration_min);
				row[5] = sampleRecord.m_lHeadRecords.Count.ToString();
				dt.Rows.Add(row);
			}
			return true;
		}

		private bool ShowDocMeasVals(int nCurRecIdx)
		{
			try
			{
				// Looks for an open form named "Form1"; if none is open, nothing is shown. A false
				// result shows an error, and exceptions such as a bad index or a failed cast are
				// reported in a message box, so this always returns true.
				foreach (Form frames in Application.OpenForms)
				{
					if (frames.Name == "Form1")
					{
						if (((Form1)frames).ShowDocMeasVals(this.m_lstSampleRecs[nCurRecIdx], true)) {
							break;
						}
						MessageBox.Show(Program.g_resMan.GetString("strErrShowMeasVals"), 
										Program.g_resMan.GetString("strMsgBoxError"), 
										MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						break;
					}
				}
			}
			catch (Exception ex)
			{
			    MessageBox.Show(ex.Message, Program.g_resMan.GetString("strMsgBoxError"),
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return true;
		}
	}
}
