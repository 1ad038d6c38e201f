/*
 * Shows one sample record in a read-only grid. The grid holds a block of sample settings, then
 * head numbers, serial numbers and units, then one row per measured value, and for the temperature
 * routine extra snapshot rows. Setting RelatedSampleRecord stores a copy of the record, retitles
 * the form and rebuilds the whole grid through FillDataTableMVals. The form's own menu and toolbar
 * stay hidden and carry merge settings so their items can be merged into another strip. Save
 * writes CSV text from Program.g_export, and copy puts tab-separated grid text on the clipboard.
 * Print and preview both have to pass through SetupPrinting first, because it creates the
 * m_dgvPrinter that the PrintPage handler draws with.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VallaTor;
using System.Drawing.Printing;
using ZendaRio;

namespace AchatOC
{
    public partial class FormDocMeasVals : Form, IChildForm
    {
        #region public members

        public FormDocMeasVals()
        {
            InitializeComponent();

            // Starts with an empty record so that members reading m_curSampleRec, such as the save
            // file name, have an object before RelatedSampleRecord is first set.
            m_curSampleRec = new CSampleRec();

            ShowIcon = false;

            // set texts from resource for determined text
            Text = Program.g_resMan.GetString("strDocMeasValsCaption");
            mtsMenuFile.Text = Program.g_resMan.GetString("strMenuFile");
            mtsMenuMergeSave.Text = Program.g_resMan.GetString("strMenuSave");
            mtsMenuMergeCopy.Text = Program.g_resMan.GetString("strMenuCopy");
            mtsMenuMergePrintPreview.Text = Program.g_resMan.GetString("strMenuPrintPreview");
            mtsMenuMergePrint.Text = Program.g_resMan.GetString("strMenuPrint");
            ptcMergeSave.ToolTipText = Program.g_resMan.GetString("strToolTipSave");
            ptcMergeCopy.ToolTipText = Program.g_resMan.GetString("strToolTipCopy");
            ptcMergePrintPreview.ToolTipText = Program.g_resMan.GetString("strToolTipPrintPreview");
            ptcMergePrint.ToolTipText = Program.g_resMan.GetString("strToolTipPrint");

            // Set up docking, local toolbar visibilty (only file menu is useful) and merge tools
            mstMenuSubDocMVals.Visible = false;
            // MatchOnly makes this File item stand for the target's File item of the same text.
            // Each Insert item below is then placed at its MergeIndex in that item's drop-down, in
            // the order separator, save, copy, separator, preview, print at indices 1 to 6.
            mtsMenuFile.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            toolStripSeparator1Merge.MergeAction = System.Windows.Forms.MergeAction.Insert;
            toolStripSeparator1Merge.MergeIndex = 1;
            mtsMenuMergeSave.MergeAction = System.Windows.Forms.MergeAction.Insert;
            mtsMenuMergeSave.MergeIndex = 2;
            mtsMenuMergeSave.ShortcutKeys = Keys.Control | Keys.S;
            mtsMenuMergeCopy.MergeAction = System.Windows.Forms.MergeAction.Insert;
            mtsMenuMergeCopy.MergeIndex = 3;
            mtsMenuMergeCopy.ShortcutKeys = Keys.Control | Keys.C;
            toolStripSeparator2Merge.MergeAction = System.Windows.Forms.MergeAction.Insert;
            toolStripSeparator2Merge.MergeIndex = 4;
            mtsMenuMergePrintPreview.MergeAction = System.Windows.Forms.MergeAction.Insert;
            mtsMenuMergePrintPreview.MergeIndex = 5;
            // The preview and print items take their images from limIcons by position, so the
            // image list must keep those images at indices 13 and 12.
            mtsMenuMergePrintPreview.Image = limIcons.Images[13];
            mtsMenuMergePrint.MergeAction = System.Windows.Forms.MergeAction.Insert;
            mtsMenuMergePrint.MergeIndex = 6;
            mtsMenuMergePrint.ShortcutKeys = Keys.Control | Keys.P;
            mtsMenuMergePrint.Image = limIcons.Images[12];
            subToolBarMVals.Visible = false;
            // The toolbar buttons use Append rather than Insert, so they are added after the
            // target toolbar's existing items instead of at fixed positions.
            ptcMergeSave.MergeAction = System.Windows.Forms.MergeAction.Append;
            ptcMergeSave.MergeIndex = 1;
            ptcMergeCopy.MergeAction = System.Windows.Forms.MergeAction.Append;
            ptcMergeCopy.MergeIndex = 2;
            ptcMergePrintPreview.MergeAction = System.Windows.Forms.MergeAction.Append;
            ptcMergePrintPreview.MergeIndex = 3;
            ptcMergePrintPreview.Image = limIcons.Images[13];
            ptcMergePrint.MergeAction = System.Windows.Forms.MergeAction.Append;
            ptcMergePrint.MergeIndex = 4;
            ptcMergePrint.Image = limIcons.Images[12];

            // Set up the DataGridView.
            dgvMeasVals.AllowUserToAddRows = false;
            dgvMeasVals.AllowUserToDeleteRows = false;
            dgvMeasVals.AllowUserToOrderColumns = false;
            dgvMeasVals.AllowUserToResizeRows = false;
            dgvMeasVals.ColumnHeadersVisible = false;
            dgvMeasVals.RowHeadersVisible = false;
            dgvMeasVals.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvMeasVals.EditMode = DataGridViewEditMode.EditProgrammatically;
            // Places the grid for the initial form size. SizeChanged repeats this on every resize.
            ResizeDataGrid();
        }
        #endregion public members

        #region public properties

        /// <summary>
        /// Exposes the hidden toolbar so another form can merge its buttons. The setter only
        /// replaces the field reference and does not touch the form's Controls collection.
        /// </summary>
        public ToolStrip ChildToolStrip
        {
            get { return subToolBarMVals; }
            set { subToolBarMVals = value; }
        }

        /// <summary>
        /// The getter returns the stored record object itself. The setter stores a new CSampleRec
        /// built from value, so later changes to the caller's object are not shown here.
        /// </summary>
        public CSampleRec RelatedSampleRecord
        {
            get { return m_curSampleRec; }
            set
            {
                DataTable dt = new DataTable();
                string strSampleName = "";

                m_curSampleRec = new CSampleRec(value);
                Program.g_format.FormatSampleName(ref strSampleName, m_curSampleRec.m_strName);
                Text = Program.g_resMan.GetString("strDocMeasValsCaption")
                    + " " + strSampleName;
                // A fresh DataTable is built on every assignment and replaces the previous
                // DataSource, so the grid is rebuilt rather than merged with old rows.
                FillDataTableMVals(ref dt, m_curSampleRec);
                dgvMeasVals.DataSource = dt;
                foreach (DataGridViewColumn dgvColumn in dgvMeasVals.Columns)
                {
                    // The table's columns are added without names and get default ones. The
                    // headers are cleared as well, although the header bar is hidden.
                    dgvColumn.HeaderText = "";
                }

                // Widths are fitted once more after binding so every column fits its longest cell.
                dgvMeasVals.AutoResizeColumns();
            }
        }

        #endregion public properties

        #region private event handlers

        /// <summary>
        /// Removes any row or cell selection the grid may show once the form first appears, so no
        /// cell looks highlighted.
        /// </summary>
        private void FormDocMeasVals_Shown(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgvr in dgvMeasVals.Rows)
            {
                dgvr.Selected = false;
                foreach (DataGridViewCell dgvc in dgvr.Cells)
                {
                    dgvc.Selected = false;
                }
            }
        }

        private void FormDocMeasVals_SizeChanged(object sender, EventArgs e)
        {
            ResizeDataGrid();
        }

        private void mtsMenuMergeSave_Click(object sender, EventArgs e)
        {
            HandleSave2File();
        }

        private void mtsMenuMergeCopy_Click(object sender, EventArgs e)
        {
            HandleCopyGrid2Clipboard();
        }

        /// <summary>
        /// Opens the preview only if the user confirms the print dialog. The preview dialog is
        /// disposed right after it closes because a new one is made on each click.
        /// </summary>
        private void mtsMenuMergePrintPreview_Click(object sender, EventArgs e)
        {
            if (SetupPrinting(false))
            {
                PrintPreviewDialog ppDlg = new PrintPreviewDialog();
                ppDlg.Document = printDoc;
                ppDlg.ShowDialog();
                ppDlg.Dispose();
            }
        }

        /// <summary>
        /// SetupPrinting returns false when the dialog is cancelled, and then nothing is printed.
        /// </summary>
        private void mtsMenuMergePrint_Click(object sender, EventArgs e)
        {
            if (SetupPrinting(true))
            {
                printDoc.Print();
            }
        }

        private void ptcMergeSave_Click(object sender, EventArgs e)
        {
            HandleSave2File();
        }

        private void ptcMergeCopy_Click(object sender, EventArgs e)
        {
            HandleCopyGrid2Clipboard();
        }

        /// <summary>
        /// Same steps as the preview menu item, reached from the toolbar button.
        /// </summary>
        private void ptcMergePrintPreview_Click(object sender, EventArgs e)
        {
            if (SetupPrinting(false))
            {
                PrintPreviewDialog ppDlg = new PrintPreviewDialog();
                ppDlg.Document = printDoc;
                ppDlg.ShowDialog();
                ppDlg.Dispose();
            }
        }

        /// <summary>
        /// Same steps as the print menu item, reached from the toolbar button.
        /// </summary>
        private void ptcMergePrint_Click(object sender, EventArgs e)
        {
            if (SetupPrinting(true))
            {
                printDoc.Print();
            }
        }

        /// <summary>
        /// Clears the selection on every change, so the grid never keeps a selected cell.
        /// </summary>
        private void dgvMeasVals_SelectionChanged(object sender, EventArgs e)
        {
            // For the moment this is sufficient to avoid for continous flickering
            dgvMeasVals.ClearSelection();
        }

        /// <summary>
        /// Called once per page while printDoc prints or previews. It relies on m_dgvPrinter having
        /// been created by SetupPrinting for this job.
        /// </summary>
        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Continue drawing the DataGridView until the method
            // returns false, which means that it's finished.
            bool bDone = m_dgvPrinter.DrawDataGridView(e.Graphics);
            // When DrawDataGridView returns false, HasMorePages keeps its default of false and the
            // job ends after this page.
            if (bDone)
            {// a new page was created --> continue
                e.HasMorePages = true;
            }
        }
        #endregion private event handlers

        #region private methods

        /// <summary>
        /// Lays out the grid 10 pixels from the top-left, with fixed margins taken from the outer
        /// form size. For example, a 558 by 405 form gives a 532 by 353 grid. Top is 10 rather than
        /// the designer's 64 because the menu and toolbar above are hidden. It always returns true.
        /// </summary>
        private bool ResizeDataGrid()
        {
            dgvMeasVals.Left = 10;
            dgvMeasVals.Top = 10;
            dgvMeasVals.Width = this.Width - 26;
            dgvMeasVals.Height = this.Height - 52;

            return true;
        }

        //------------------------------------------------------------------------
        // Name: FillDataTableMVals()
        // Desc: fills data table with lab data
        //------------------------------------------------------------------------
        private bool FillDataTableMVals(ref DataTable dt, CSampleRec sampleRec)
        {
            // Builds the table for the grid from the sample record, row by row. Columns 0 and 1
            // hold labels, row numbers and times, and from column 2 on there is one column per
            // head. Rows 0 to 9 are the settings block, rows 10 and 11 are blank, rows 12 to 14
            // are head numbers, serial numbers and units, and measured values start at row 15.
            string strMVal = "";
            string strText = "";
            // number of columns
            int nColNum = 0;
            int nCol = 0;
            int nRow = 0;
            int nHeadStart = 0;
            int nMValNumActual = 0;
            int nSnapshot = 0;

            // There is one column per head plus two label columns, with at least 5 so the settings
            // block fits its columns 0, 1, 3 and 4. For example, 1 head gives 3 columns, raised to
            // 5, and 6 heads give 8.
            nColNum = sampleRec.m_lHeadRecords.Count + 2;
            if (nColNum < 5)
            {
                nColNum = 5;
            }

            for (nCol = 0; nCol < nColNum; nCol++)
            {
                dt.Columns.Add();
            }

            // In the settings rows, column 2 is left empty as a gap between the two label and
            // value pairs.
            string[] strRowArray = new string[nColNum];

            strRowArray[0] = Program.g_resMan.GetString("strMValsSample") + ":";
            Program.g_format.FormatSampleName(ref strRowArray[1], sampleRec.m_strName);
            strRowArray[3] = Program.g_resMan.GetString("strMValsCurrentDate") + ":";
            strRowArray[4] = sampleRec.m_dtCurrent.ToShortDateString();
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            strRowArray[0] = Program.g_resMan.GetString("strMValsID") + ":";
            // Pads the ID to at least three digits, so 7 is shown as 007.
            strRowArray[1] = String.Format("{0:D3}", sampleRec.m_sID);
            strRowArray[3] = Program.g_resMan.GetString("strMValsReady") + ":";
            strRowArray[4] = Program.g_resMan.GetString("strCommonNo");
            if (sampleRec.m_bReady)
            {
                strRowArray[4] = Program.g_resMan.GetString("strCommonYes");
            }
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            strRowArray[0] = Program.g_resMan.GetString("strMValsType") + ":";
            Program.g_format.FormatType(ref strRowArray[1], sampleRec.m_bCalTest, sampleRec.m_byRoutine, sampleRec.m_nDuration_min);
            strRowArray[3] = Program.g_resMan.GetString("strMValsMeasRange") + ":";
            strRowArray[4] = sampleRec.m_nMeasRange_mgl.ToString();
            // For the temperature routine, the range pair is replaced by a fixed unit label with
            // no value.
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
            {// barometric pressure -->
                strRowArray[3] = "hPa (mbar)";
                strRowArray[4] = "";
            }
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            strRowArray[0] = Program.g_resMan.GetString("strMValsStartDate") + ":";
            strRowArray[1] = sampleRec.m_dtStart.ToShortDateString();
            strRowArray[3] = Program.g_resMan.GetString("strMValsStartTime") + ":";
            strRowArray[4] = sampleRec.m_dtStart.ToShortTimeString();
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            strRowArray[0] = Program.g_resMan.GetString("strMValsStopDate") + ":";
            strRowArray[1] = sampleRec.m_dtStop.ToShortDateString();
            strRowArray[3] = Program.g_resMan.GetString("strMValsHeadNumber") + ":";
            strRowArray[4] = sampleRec.m_lHeadRecords.Count.ToString();
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            strRowArray[0] = Program.g_resMan.GetString("strMValsGLP") + ":";
            strRowArray[1] = Program.g_resMan.GetString("strCommonOff");
            if(sampleRec.m_bGLP)
            {
                strRowArray[1] = Program.g_resMan.GetString("strCommonOn");
            }
            strRowArray[3] = Program.g_resMan.GetString("strMValsAutoTemp") + ":";
            strRowArray[4] = Program.g_resMan.GetString("strCommonOff");
            if(sampleRec.m_bAutoTemp)
            {
                strRowArray[4] = Program.g_resMan.GetString("strCommonOn");
            }
            // The temperature routine hides the auto-temperature pair. The next row hides both
            // volume pairs in the same way.
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
            {// barometric pressure --> no leght info
                strRowArray[3] = "";
                strRowArray[4] = "";
            }
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            strRowArray[0] = Program.g_resMan.GetString("strMValsVolumeBottle") + ":";
            strRowArray[1] = sampleRec.m_dVolBottle_ml.ToString();
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
            {// barometric pressure --> no leght info
                strRowArray[0] = "";
                strRowArray[1] = "";
            }
            strRowArray[3] = Program.g_resMan.GetString("strMValsVolumeFill") + ":";
            strRowArray[4] = sampleRec.m_dVolFill_ml.ToString();
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
            {// barometric pressure --> no leght info
                strRowArray[3] = "";
                strRowArray[4] = "";
            }
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            strRowArray[0] = Program.g_resMan.GetString("strMValsNumDesired") + ":";
            strRowArray[1] = sampleRec.m_nMeasNumDesired.ToString();
            strRowArray[3] = Program.g_resMan.GetString("strMValsNumActual") + ":";
            strRowArray[4] = "";
            // The actual count is only shown when the record has heads. It is GetMValNumActual()
            // minus one, with a minimum of 0. For example, 5 values show as 4 and 0 values show as
            // 0, which is one less than the number of value rows listed below, since those start
            // at index 0.
            if (sampleRec.m_lHeadRecords.Count > 0)
            {
                nRow = sampleRec.GetMValNumActual() - 1;
                if (nRow < 0)
                {
                    nRow = 0;
                }
                strRowArray[4] = nRow.ToString();
            }
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            // Only the BSBiStirrTemp routine fills these two rows. For every other routine the
            // rows are still added empty, so the value rows always start at the same row index.
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.BSBiStirrTemp)
            {// COD/COVadis ---> display some additional information 
                strRowArray[0] = Program.g_resMan.GetString("strMValsDilution");
                strRowArray[1] = sampleRec.m_dDilution.ToString();
                strRowArray[3] = Program.g_resMan.GetString("strMValsTemperature") + ":";
                strRowArray[4] = sampleRec.m_nTemperature_C.ToString();
            }
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.BSBiStirrTemp)
            {// COD/COVadis ---> display some additional information 
                strRowArray[0] = Program.g_resMan.GetString("strMValsHeight") + ":";
                strRowArray[1] = sampleRec.m_nHeight_m.ToString();
                strRowArray[3] = Program.g_resMan.GetString("strMValsBarPressure") + ":";
                strRowArray[4] = sampleRec.m_nBarPres_hPa.ToString();
            }
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            strRowArray[0] = "";
            strRowArray[1] = Program.g_resMan.GetString("strMValsHead");
            // The head columns start at index 2. Since nColNum is at least the head count plus 2,
            // every index written here is inside the array.
            for (nRow = 0; nRow < sampleRec.m_lHeadRecords.Count; nRow++)
            {
                strRowArray[nRow + 2] = (nRow + 1).ToString();
            }
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            strRowArray[0] = "";
            strRowArray[1] = Program.g_resMan.GetString("strMValsSerNo");
            for (nRow = 0; nRow < sampleRec.m_lHeadRecords.Count; nRow++)
            {
                strRowArray[nRow + 2] = sampleRec.m_lHeadRecords[nRow].m_strSerNo;
            }
            dt.Rows.Add(strRowArray);

            strRowArray = new string[nColNum];
            strRowArray[0] = Program.g_resMan.GetString("strMValsNumber") + ":";
            // A time factor of 60 labels the time column in seconds, and any other value labels it
            // in minutes. The snapshot rows below use the same test.
            if (sampleRec.m_nTimeFactor == 60)
            {
                strRowArray[1] = Program.g_resMan.GetString("strMValsTime") + " [s]";
            }
            else
            {
                strRowArray[1] = Program.g_resMan.GetString("strMValsTime") + " [min]";
            }
            for (nRow = 0; nRow < sampleRec.m_lHeadRecords.Count; nRow++)
            {
                // Each head column gets the unit row: hPa for the temperature routine and mg/l for
                // the others.
                if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
                {
                    strRowArray[nRow + 2] = "hPa";
                }
                else
                {
                    strRowArray[nRow + 2] = "mg/l";
                }
            }
            dt.Rows.Add(strRowArray);

            // recalculate values
            sampleRec.RecalculateMVals();

            nMValNumActual = sampleRec.GetMValNumActual();
            for (nRow = 0; nRow < nMValNumActual; nRow++)
            {
                strRowArray = new string[nColNum];
                strRowArray[0] = nRow.ToString();
                // The time is the row index times the interval. An interval of 0.5 gives 0, 0.5,
                // 1, 1.5, and so on.
                strRowArray[1] = (nRow * sampleRec.m_dInterval).ToString();
                nHeadStart = 2;
                foreach (CHeadRecord head in sampleRec.m_lHeadRecords)
                {
                    // A head with fewer calculated values than nRow leaves its cell null, which
                    // shows empty. nHeadStart still advances, so later heads stay in their own
                    // columns.
                    if (head.m_ldMValsCalc.Count > nRow)
                    {
                        strText = "{0:F0}";
                        if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
                        {// barometric pressure always without decimal places --> nothing to test
                            strMVal = String.Format(strText, head.m_ldMValsCalc[nRow]);
                        }
                        else
                        {
                            // Negative values show as UFL. Otherwise values below 99.95 get one
                            // decimal place and larger ones none. For example, 12.34 gives 12.3,
                            // 99.94 gives 99.9, 99.95 gives 100 instead of 100.0, and 250.6 gives
                            // 251.
                            if (head.m_ldMValsCalc[nRow] < 0.0)
                            {// undercut of measuring range
                                strMVal = "UFL";
                            }
                            else
                            {
                                if (head.m_ldMValsCalc[nRow] < 99.95)
                                {// precision to one place
                                    strText = "{0:F1}";
                                }
                                strMVal = String.Format(strText, head.m_ldMValsCalc[nRow]);
                            }
                        }
                        strRowArray[nHeadStart] = strMVal;
                    }
                    nHeadStart++;
                }
                dt.Rows.Add(strRowArray);
            }

            // Each snapshot becomes one extra row labelled M1, M2 and so on. Its value goes only
            // into column 2, the first head's column, with no decimals.
            if (sampleRec.m_byRoutine == (byte)CGlobal.ERoutType.Temperature && sampleRec.m_lmvSnapshots.Count > 0)
            {// for BOM are snapshots available --> append them
                strText = "{0:F0}";
                nSnapshot = 1;
                foreach (CMeasVal snapshot in sampleRec.m_lmvSnapshots)
                {
                    strRowArray = new string[nColNum];
                    strRowArray[0] = "M" + nSnapshot.ToString();
                    // With a time factor of 60 the elapsed seconds are shown as they are.
                    // Otherwise they are divided by 60 to match the minutes label.
                    if (sampleRec.m_nTimeFactor == 60)
                    {// seconds
                        strRowArray[1] = snapshot.m_nTimeElapsed_s.ToString();
                    }
                    else
                    {// minutes
                        strRowArray[1] = (snapshot.m_nTimeElapsed_s / 60).ToString();
                    }
                    strRowArray[2] = String.Format(strText, snapshot.m_dValueCalc);
                    nSnapshot++;
                    dt.Rows.Add(strRowArray);
                }
            }

            return true;
        }

        /// <summary>
        /// Asks for a CSV path, suggesting MeasData_ followed by the sample name. An existing file
        /// is deleted first, and if that fails an error is shown and nothing is written.
        /// </summary>
        private void HandleSave2File()
        {
            SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
            string strCSVText = "";

            fileDialog.Filter = "csv files (*.csv)|*.csv";

            fileDialog.CheckPathExists = true;
            fileDialog.RestoreDirectory = true;
            fileDialog.FileName = "MeasData_" + m_curSampleRec.m_strName;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                if (System.IO.File.Exists(fileDialog.FileName))
                {
                    try
                    {
                        System.IO.File.Delete(fileDialog.FileName);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(Program.g_resMan.GetString("strErrFileDelete")
                            + "\n" + e.Message, Program.g_resMan.GetString("strMsgBoxError"),
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                try
                {
                    // The writer is opened before the CSV text is produced. A failure from
                    // SampleRec2CSV shows an error and returns, and the using block closes the
                    // writer on that path too.
                    using (System.IO.StreamWriter swExport = new System.IO.StreamWriter(fileDialog.FileName))
                    {
                        using (new CHourGlass())
                        {
                            if (!Program.g_export.SampleRec2CSV(ref strCSVText, m_curSampleRec))
                            {
                                MessageBox.Show(Program.g_resMan.GetString("strErrFileSave"),
                                    Program.g_resMan.GetString("strMsgBoxError"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        swExport.Write(strCSVText);
                        swExport.Flush();
                        swExport.Close();
                    }
                }
                catch (Exception e)
                {
                    // Any exception from opening or writing the file ends up here and is shown
                    // together with its message.
                    MessageBox.Show(Program.g_resMan.GetString("strErrFileSave") + "\n" + e.Message, Program.g_resMan.GetString("strMsgBoxError"),
                      MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Copies every grid row as text: cells are separated by tabs and each row ends with a
        /// newline. Null cells add only their separator, so the row [ID:, 007, null, Ready:, Yes]
        /// becomes ID:, tab, 007, tab, tab, Ready:, tab, Yes, newline. With no rows the text is
        /// empty, and Clipboard.SetText throws for empty text, which the catch reports.
        /// </summary>
        private void HandleCopyGrid2Clipboard()
        {
            StringBuilder strCBTextBldr = new StringBuilder();
            try
            {
                foreach (DataGridViewRow dgvr in dgvMeasVals.Rows)
                {
                    for (int i = 0; i < dgvr.Cells.Count; i++)
                    {
                        if (i == dgvr.Cells.Count - 1)
                        {
                            strCBTextBldr.Append(dgvr.Cells[i].Value + Environment.NewLine);
                        }
                        else
                        {
                            strCBTextBldr.Append(dgvr.Cells[i].Value + "\t");
                        }
                    }
                }

                // Any exception here leaves the clipboard as it was and shows its message.
                Clipboard.SetText(strCBTextBldr.ToString());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Program.g_resMan.GetString("strMsgBoxError"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Shows a print dialog limited to the whole document and returns false if it is cancelled.
        /// On OK it sets up printDoc and a new m_dgvPrinter, and both printing and preview depend
        /// on these. The argument only decides whether the preview title is passed on.
        /// </summary>
        private bool SetupPrinting(bool bPrint)
        {
            PrintDialog setupdialog = new System.Windows.Forms.PrintDialog();

            setupdialog.AllowCurrentPage = false;
            setupdialog.AllowPrintToFile = false;
            setupdialog.AllowSelection = false;
            setupdialog.AllowSomePages = false;
            setupdialog.PrintToFile = false;
            setupdialog.ShowHelp = false;
            setupdialog.ShowNetwork = false;

            if (!bPrint)
            {// it's only a preview
                try
                {// if the parent form exists, we set hin the title of the dialog on preview
                    // Searches the open forms for the first one named Form1 and sets its print
                    // dialog title properties. Any exception, such as a failed cast, is ignored so
                    // the preview still goes ahead.
                    foreach (Form openForm in Application.OpenForms)
                    {
                        if (openForm.Name == "Form1")
                        {
                            ((Form1)openForm).SetPrintDialogTitle = true;
                            ((Form1)openForm).PrintDialogTitle = Program.g_resMan.GetString("strToolTipPrintPreview");
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            if (setupdialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            printDoc.DocumentName = Program.g_resMan.GetString("strDocMeasValsCaption");
            printDoc.PrinterSettings = setupdialog.PrinterSettings;
            // Page settings start from the chosen printer's defaults. The margins are then fixed
            // at 40 hundredths of an inch on every side.
            printDoc.DefaultPageSettings = setupdialog.PrinterSettings.DefaultPageSettings;
            printDoc.DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);
            // A new printer object and print controller are set on each call, so every print or
            // preview starts from the first row, and a print after a preview goes to the printer
            // (Mono's preview leaves its own controller on the document).
            printDoc.PrintController = new StandardPrintController();
            m_dgvPrinter = new CDataGridViewPrinter(dgvMeasVals, printDoc, false, true,
                    Program.g_resMan.GetString("strDocMeasValsCaption"),
                    new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point), Color.Black, true);

            return true;
        }

        #endregion private methods

        //----------------------------- private members -----------------------------------

        private System.Windows.Forms.ContextMenu ctmMenuDataGridView = new System.Windows.Forms.ContextMenu();
        /// <summary>
        /// Holds the record shown in the grid. RelatedSampleRecord replaces it with a new copy, and
        /// FillDataTableMVals recalculates its values.
        /// </summary>
        private CSampleRec m_curSampleRec;
        /// <summary>
        /// This is null until the first SetupPrinting call. It is replaced on each later call, so
        /// its page position starts over for every job.
        /// </summary>
        private CDataGridViewPrinter m_dgvPrinter;   // Our printer Class

    }
}
