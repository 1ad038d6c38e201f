using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VallaTor;
using ZendaRio;

namespace AchatOC {
	/// <summary>
	/// Führt lange Klassen-Methodenaufrufe in einem eigenem Thread aus
	/// </summary>
	public partial class FormCom2Device : Form {
		private bool m_bBusy;

		private enum EDeviceCommand {
			NONE,
			DEV_FETCH_SAMPLELIST,
			DEV_GET_HEADRECORD,
			DEV_GET_SNAPSHOTS
		}
		private EDeviceCommand m_devCmd;

		private CListString m_lstrData;
		private CListULong m_lulData;
		private CListSampleRec m_lsampleRecs;
		private CHeadRecord m_headRecord;
		private CListMVals m_lmvSnapshots;

		/// <summary>
		/// Bezeichner des Tunnels zum mobilen Messgerät
		/// </summary>
		public String Doing {
			set { lblDoing.Text = value; }
		}

		/// <summary>
		/// Liste von zurückgegebenen ULongs
		/// </summary>
		public CListULong DataUL {
			get { return m_lulData; }
		}

		/// <summary>
		/// Liste der vom Messgerät gefundenen Messungen
		/// </summary>
		public CListSampleRec DataSampleRecs {
			get { return m_lsampleRecs; }
		}

		/// <summary>
		/// ein K-Headerrecord
		/// </summary>
		public CHeadRecord DataHeadRecord {
			get { return m_headRecord; }
		}

		/// <summary>
		/// Liste von Schnappschüssen
		/// </summary>
		public CListMVals Snapshots {
			get { return m_lmvSnapshots; }
		}

		/// <summary>
		/// Konstruiert ein Formular, in dem langwierige Klassenmethoden asynchron ausgeführt werden
		/// </summary>
		public FormCom2Device() {
			InitializeComponent();

			m_lstrData = new CListString();
			m_lulData = new CListULong();
			m_lsampleRecs = new CListSampleRec();
			m_headRecord = new CHeadRecord();
			m_lmvSnapshots = new CListMVals();

			// The user cannot close the dialog; it closes itself when the worker completes.
			ControlBox = false;
			ShowInTaskbar = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;

			Text = Program.g_resMan.GetString("strMsgBoxInfo");

			// Prozess-Text initialisieren
			lblPleaseWait.Text = Program.g_resMan.GetString("strCommonPleaseWait") + "...";
			lblDoing.Text = "";

			// Statusleiste initialisieren
			sstStatusBarProgress.SizingGrip = false;

			// 1-s-Timer initialisieren
			timPoll.Interval = 1000;
			timPoll.Start();
		}

		/// <summary>
		/// FETCH_SAMPLELIST-Kommando asynchron ausführen
		/// </summary>
		/// <returns></returns>
		public Boolean AsyncDEVFetchSampleList() {
			// RunWorkerAsync throws while the worker is still running, so a second request is
			// refused with false instead.
			if (m_bBusy) {
				return (false);
			}

			m_bBusy = true;
			UseWaitCursor = true;

			spbProgress.Value = 0;

			// Operation starten
			m_devCmd = EDeviceCommand.DEV_FETCH_SAMPLELIST;
			bgwCom2Device.RunWorkerAsync();

			return (true);
		}

		/// <summary>
		/// GET_HEADRECORD-Kommando asynchron ausführen
		/// </summary>
		/// <param name="strSampleName">siehe GetHeadRecord()</param>
		/// <param name="strSerNoHead">siehe GetHeadRecord()</param>
		/// <returns></returns>
		public Boolean AsyncDEVGetHeadRecord(string strSampleName, string strSerNoHead) {
			if (m_bBusy) {
				return (false);
			}

			m_bBusy = true;
			UseWaitCursor = true;

			// Stale arguments from an earlier command are dropped. Index 0 is the sample name,
			// index 1 the serial number.
			m_lstrData.Clear();
			m_lstrData.Add(strSampleName);
			m_lstrData.Add(strSerNoHead);

			spbProgress.Value = 0;

			// Operation starten
			m_devCmd = EDeviceCommand.DEV_GET_HEADRECORD;
			bgwCom2Device.RunWorkerAsync();

			return (true);
		}

		/// <summary>
		/// GET_SNAPSHOTS-Kommando asynchron ausführen
		/// </summary>
		/// <param name="strSampleName">siehe GetHeadRecord</param>
		/// <returns></returns>
		public Boolean AsyncDEVGetSnapshots(String strSampleName) {
			if (m_bBusy) {
				return (false);
			}

			m_bBusy = true;
			UseWaitCursor = true;

			m_lstrData.Clear();
			m_lstrData.Add(strSampleName);

			spbProgress.Value = 0;

			// Operation starten
			m_devCmd = EDeviceCommand.DEV_GET_SNAPSHOTS;
			bgwCom2Device.RunWorkerAsync();

			return (true);
		}

		private void FormCom2Device_FormClosing(object sender, FormClosingEventArgs e) {
			timPoll.Stop();
		}

		private void timPoll_Tick(object sender, EventArgs e) {
			// The bar is timed, not real progress. It fills in 8 % steps against the default
			// maximum of 100, so after 13 ticks (104, clamped) it stays full until the command
			// ends.
			spbProgress.Increment(8);
		}

		// This event handler is where the actual work is done.
		private void bgwCom2Device_DoWork(object sender, DoWorkEventArgs e) {
			int iErrorcode = 0;

			// Every early return keeps this non-zero result; only reaching the end of the switch
			// sets 0. The completion handler maps anything but 0 to Abort.
			e.Result = (long)255;

			// welches Kommando wird ausgeführt?
			switch (m_devCmd) {
				case EDeviceCommand.DEV_FETCH_SAMPLELIST:
					// The field is passed by ref, so the adapter may replace the instance; read
					// DataSampleRecs only after the dialog closes.
					if (Program.g_curAdapter.TunnelDEVFetchSampleList(ref m_lsampleRecs, ref iErrorcode) == false) {
						m_lulData.Clear();
						m_lulData.Add((ulong)iErrorcode);

						return;
					}

					// Rückgabe
					m_lulData.Clear();
					// DataUL always ends with exactly one entry, the adapter's error code, on
					// success and on failure.
					m_lulData.Add((ulong)iErrorcode);

					break;

				case EDeviceCommand.DEV_GET_HEADRECORD:
					if (m_lstrData.Count < 2) {
						// Rückgabe: Fehlerbehandlung
						m_lulData.Clear();
						// ERR_SEND is reported when the caller stored fewer than two
						// arguments.
						m_lulData.Add((ulong)EErrQUALAREL.ERR_SEND);

						return;
					}

					if (Program.g_curAdapter.TunnelDEVGetHeadRecord(ref m_headRecord, ref iErrorcode, m_lstrData[0], m_lstrData[1]) == false) {
						m_lulData.Clear();
						m_lulData.Add((ulong)iErrorcode);

						return;
					}

					// Rückgabe
					m_lulData.Clear();
					m_lulData.Add((ulong)iErrorcode);

					break;

				case EDeviceCommand.DEV_GET_SNAPSHOTS:
					if (m_lstrData.Count < 1) {
						// Rückgabe: Fehlerbehandlung
						m_lulData.Clear();
						m_lulData.Add((ulong)EErrQUALAREL.ERR_SEND);

						return;
					}

					if (Program.g_curAdapter.TunnelDEVGetSnapshots(ref m_lmvSnapshots, ref iErrorcode, m_lstrData[0]) == false) {
						m_lulData.Clear();
						m_lulData.Add((ulong)iErrorcode);

						return;
					}

					// Rückgabe
					m_lulData.Clear();
					m_lulData.Add((ulong)iErrorcode);

					break;

				// NONE ends as Abort and leaves DataUL unchanged.
				default:
					return;
			}

			#region Works

			e.Result = (long)0;

			#endregion
		}
		private void bgwCom2Device_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e ) {
			// Error must be checked first, because reading e.Result after the worker threw
			// rethrows that exception.
			if (e.Error != null) {
				DialogResult = DialogResult.Abort;
			}
			else if (e.Result.ToString() == "0") {
				spbProgress.Value = 100;

				DialogResult = DialogResult.OK;
			}
			else {
				DialogResult = DialogResult.Abort;
			}

			m_bBusy = false;
			UseWaitCursor = false;

			Close();
		}
	}
}
