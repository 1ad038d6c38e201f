using System;
using System.IO;
using System.Windows.Forms;
using VallaTor;
using ZendaRio;

namespace AchatOC
{
    /// <summary>
    /// The main window: an MDI container for the sample list and the measured values. The File
    /// menu and the toolbar of the active child are merged into its own.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// While true, the next print dialog that opens gets PrintDialogTitle as its caption.
        /// </summary>
        public bool SetPrintDialogTitle { get; set; }

        public string PrintDialogTitle { get; set; }

        // The toolbar of the active child, merged into tstToolBarMain.
        private ToolStrip m_tstMerged;

        public Form1()
        {
            InitializeComponent();

            Text = ProductName;
            mtsMenuFile.Text = Program.g_resMan.GetString("strMenuFile");
            mtsMenuFetchSampleList.Text = Program.g_resMan.GetString("strMenuFetchSampleList");
            mtsMenuOpen.Text = Program.g_resMan.GetString("strMenuOpen");
            mtsMenuExit.Text = Program.g_resMan.GetString("strMenuExit");
            mtsMenuSettings.Text = Program.g_resMan.GetString("strMenuSettings");
            mtsMenuInterface.Text = Program.g_resMan.GetString("strMenuInterface");
            mtsMenuHelp.Text = Program.g_resMan.GetString("strMenuHelp");
            mtsMenuAbout.Text = Program.g_resMan.GetString("strMenuAbout");
            ptcFetchSampleList.Text = Program.g_resMan.GetString("strMenuFetchSampleList").Replace("&", "");
            ptcFetchSampleList.ToolTipText = Program.g_resMan.GetString("strToolTipFetchSampleList");
            ptcOpen.Text = Program.g_resMan.GetString("strMenuOpen").Replace("&", "");
            ptcOpen.ToolTipText = Program.g_resMan.GetString("strToolTipOpen");

            Application.Idle += Application_Idle;
        }

        /// <summary>
        /// Shows the record in a measured values window; with bFetch the values of each head and,
        /// for the snapshot routine, the snapshots are loaded from the device first. False when a
        /// fetch fails.
        /// </summary>
        public bool ShowDocMeasVals(CSampleRec sampleRec, bool bFetch)
        {
            CSampleRec sampleRecShown = new CSampleRec(sampleRec);
            int nErrCode = 0;

            if (bFetch)
            {
                for (int i = 0; i < sampleRecShown.m_lHeadRecords.Count; i++)
                {
                    CHeadRecord headRecord = new CHeadRecord();
                    if (!Program.g_com2Device.DEVGetHeadRecord(ref headRecord, ref nErrCode, sampleRecShown.m_strName,
                                                               sampleRecShown.m_lHeadRecords[i].m_strSerNo))
                    {
                        return false;
                    }
                    sampleRecShown.m_lHeadRecords[i] = headRecord;
                }
                if (sampleRecShown.m_byRoutine == (byte)CGlobal.ERoutType.Temperature)
                {
                    CListMVals lmvSnapshots = new CListMVals();
                    if (!Program.g_com2Device.DEVGetSnapshots(ref lmvSnapshots, ref nErrCode, sampleRecShown.m_strName))
                    {
                        return false;
                    }
                    sampleRecShown.m_lmvSnapshots = lmvSnapshots;
                }
            }

            FormDocMeasVals formMeasVals = new FormDocMeasVals();
            formMeasVals.MdiParent = this;
            formMeasVals.RelatedSampleRecord = sampleRecShown;
            formMeasVals.Show();
            return true;
        }

        private void FetchSampleList_Click(object sender, EventArgs e)
        {
            CListSampleRec lstSampleRecs = new CListSampleRec();
            int nErrCode = 0;

            if (!Program.g_com2Device.DEVFetchSampleList(ref lstSampleRecs, ref nErrCode))
            {
                MessageBox.Show(string.Format(Program.g_resMan.GetString("strErrFetchSampleList"), Environment.NewLine,
                                              nErrCode, (EErrQUALAREL)nErrCode),
                                Program.g_resMan.GetString("strMsgBoxError"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            FormDocSampleList formSampleList = new FormDocSampleList();
            formSampleList.MdiParent = this;
            formSampleList.RelatedSampleRecs = lstSampleRecs;
            formSampleList.Show();
        }

        private void Open_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            CSampleRec sampleRec = new CSampleRec();
            string strFileStream;

            fileDialog.Filter = "oxt files (*.oxt)|*.oxt|All files (*.*)|*.*";
            if (fileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                strFileStream = File.ReadAllText(fileDialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Program.g_resMan.GetString("strErrFileOpen") + Environment.NewLine + ex.Message,
                                Program.g_resMan.GetString("strMsgBoxError"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (!Program.g_import.OXT2SampleRec(ref sampleRec, strFileStream))
            {
                MessageBox.Show(Program.g_resMan.GetString("strErrFileOpen"), Program.g_resMan.GetString("strMsgBoxError"),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            ShowDocMeasVals(sampleRec, false);
        }

        private void mtsMenuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mtsMenuInterface_Click(object sender, EventArgs e)
        {
            new FormInterface().ShowDialog(this);
        }

        private void mtsMenuAbout_Click(object sender, EventArgs e)
        {
            new FormAbout().ShowDialog(this);
        }

        private void Form1_MdiChildActivate(object sender, EventArgs e)
        {
            IChildForm childForm = ActiveMdiChild as IChildForm;

            if (m_tstMerged != null)
            {
                ToolStripManager.RevertMerge(tstToolBarMain, m_tstMerged);
                m_tstMerged = null;
            }
            if (childForm != null)
            {
                m_tstMerged = childForm.ChildToolStrip;
                ToolStripManager.Merge(m_tstMerged, tstToolBarMain);
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Idle -= Application_Idle;
            Program.g_com2Device.DEVDisconnect();
            // Mono saves a setting that still holds its default as empty; set, it is saved as it is.
            Properties.Settings.Default.strLastCOMPort = Properties.Settings.Default.strLastCOMPort;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Mono raises MdiChildActivate when a child is shown, but not when a child is activated by
        /// its title bar or the active child closes, so the merged toolbar follows ActiveMdiChild
        /// here. The print dialog is the framework's modal window that opens after
        /// SetPrintDialogTitle.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if ((ActiveMdiChild as IChildForm)?.ChildToolStrip != m_tstMerged)
            {
                Form1_MdiChildActivate(this, EventArgs.Empty);
            }
            if (!SetPrintDialogTitle)
            {
                return;
            }
            foreach (Form openForm in Application.OpenForms)
            {
                if (openForm.Modal && openForm.Visible && openForm.GetType().Assembly != GetType().Assembly)
                {
                    openForm.Text = PrintDialogTitle;
                    SetPrintDialogTitle = false;
                    break;
                }
            }
        }
    }
}
