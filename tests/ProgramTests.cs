/*
 * Drives the whole program through App, from the start and Form1's menus, toolbar and mouse
 * messages, with a Controller on a different COM name in each test so that no two tests share a
 * link. Results are checked by reading the cells of a window's first DataGridView back as strings
 * and picking rows by their first two cells. Device values come from samples.json, through the
 * same records that DeviceTests reads. File values come from data/sample.oxt or from files that a
 * test writes into the temp folder and deletes once they are opened.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZendaRio;

namespace AchatOC.Tests
{
    /// <summary>
    /// The jobs of the program, each from its start through Form1's menus and toolbar.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Lies in a data folder beside the test binaries.
        /// </summary>
        private static readonly string m_strSampleFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sample.oxt");

        /// <summary>
        /// Window message numbers and the caption hit-test code passed to App.Mouse. Messages below
        /// 0x200 get a screen point, the others a client point.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1, WM_NCLBUTTONUP = 0xA2, HTCAPTION = 2;
        private const int WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, WM_LBUTTONDBLCLK = 0x203;

        /// <summary>
        /// Read on the UI thread. Convert.ToString turns an empty cell's null into "", so every row
        /// compares as plain strings.
        /// </summary>
        private static string[][] Cells(App app, Form form)
        {
            DataGridView dgv = App.Controls(form).OfType<DataGridView>().First();
            return app.Ui(() => dgv.Rows.Cast<DataGridViewRow>()
                                   .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray())
                                   .ToArray());
        }

        /// <summary>
        /// Single fails when no row or more than one row matches, so a duplicated row fails the
        /// test too.
        /// </summary>
        private static string[] Row(string[][] cells, string strFirst, string strSecond)
        {
            return cells.Single(r => r[0] == strFirst && r[1] == strSecond);
        }

        /// <summary>
        /// No Controller runs, so COM20 does not open. App closes the start warning and keeps its
        /// text.
        /// </summary>
        [Fact]
        public void Start_WarnsWhenThePortWontOpen_AndFetchThenReportsTheErrorCode()
        {
            using (App app = new App("COM20", true))
            {
                Assert.Contains("serial port could not be opened", app.StartMessage);

                app.Click(m => App.ToolItem(m, "ptcFetchSampleList"));
                string strError = app.CloseMessageBox();
                Assert.Contains("Error 21", strError);
                // The error box shows both the number and the enum name, so 21 and
                // ERR_ACTIVATE_V24_MODE are the same error.
                Assert.Contains(EErrQUALAREL.ERR_ACTIVATE_V24_MODE.ToString(), strError);
            }
        }

        [Fact]
        public void FetchSampleList_OpensTheDeviceSamplesAndMergesTheirCommands()
        {
            using (new Controller("COM21"))
            using (App app = new App("COM21"))
            {
                Assert.Equal("Form1", app.Main.Name);
                Assert.True(app.Main.IsMdiContainer);

                // As .NET checks under a debugger: the worker thread touches no window.
                Form list;
                // The flag is static and applies to every later test in the process, so it is
                // turned off again in finally.
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    app.Click(m => App.MenuItem(m, 0, "mtsMenuFetchSampleList"));
                    list = app.WaitFor(f => f is FormDocSampleList);
                }
                finally
                {
                    Control.CheckForIllegalCrossThreadCalls = false;
                }

                Assert.Equal(new[] { "INFLOW", "OUTFLOW", "PRESSURE" }, Cells(app, list).Select(r => r[0]));
                // Skip(1) drops the name, and the index filter then drops the next column. This
                // leaves columns 1, 3, 4 and 5 of INFLOW: "001", "Yes", "BOD batch, 7200 min",
                // "2".
                Assert.Equal(new[] { "001", "Yes", "BOD batch, 7200 min", "2" }, Cells(app, list)[0].Skip(1).Where((c, i) => i != 1));
                // Opening the list merges its commands into Form1's menu and toolbar.
                Assert.NotNull(app.Ui(() => App.MenuItem(app.Main, 0, "mtsMenuMergeGetMVals")));
                Assert.NotNull(app.Ui(() => App.ToolItem(app.Main, "ptcMergeGetMVals")));
            }
        }

        [Fact]
        public void MeasuredValues_FromTheDeviceShowTheComputedResults()
        {
            using (Controller controller = new Controller("COM22"))
            using (App app = new App("COM22"))
            {
                Form list;
                app.Click(m => App.ToolItem(m, "ptcFetchSampleList"));
                list = app.WaitFor(f => f is FormDocSampleList);

                // A double-click on the current row, as Mono receives it from the mouse.
                DataGridView dgvList = App.Controls(list).OfType<DataGridView>().First();
                Rectangle cell = app.Ui(() => dgvList.GetCellDisplayRectangle(0, 0, false));
                // The first row is current, so the double-click opens INFLOW.
                Assert.Equal(0, app.Ui(() => dgvList.CurrentCell.RowIndex));
                // Down, up, double-click, up at 5, 5 inside the first cell: the order in which
                // Mono's X11 driver delivers a double-click.
                app.Mouse(dgvList, cell.Location + new Size(5, 5), WM_LBUTTONDOWN, 1, WM_LBUTTONUP, 0, WM_LBUTTONDBLCLK, 1, WM_LBUTTONUP, 0);
                string[][] inflow = Cells(app, app.WaitFor(f => f is FormDocMeasVals && f.Text.EndsWith("INFLOW")));
                // 510 and 250 are INFLOW's bottle and fill volumes. Each expected value is a whole
                // number times this factor, formatted with one decimal as the grid shows it.
                double dFactor = new CMathBOD().CalculateBSB(20.0, 1.0, 510, 250, 0);
                // Row 0 at 0 min has 0.0 in both head columns.
                Assert.Equal(new[] { "0.0", "0.0" }, Row(inflow, "0", "0").Skip(2).Take(2));
                Assert.Equal(new[] { (10 * dFactor).ToString("F1"), (5 * dFactor).ToString("F1") }, Row(inflow, "1", "1440").Skip(2).Take(2));
                Assert.Equal(new[] { (40 * dFactor).ToString("F1"), (22 * dFactor).ToString("F1") }, Row(inflow, "5", "7200").Skip(2).Take(2));

                app.Ui(() =>
                {
                    // The list has to be the active child before the merged command runs, because
                    // the command acts on its current row, here row 2, PRESSURE.
                    list.Activate();
                    DataGridView dgv = App.Controls(list).OfType<DataGridView>().First();
                    dgv.CurrentCell = dgv.Rows[2].Cells[0];
                });
                app.Click(m => App.MenuItem(m, 0, "mtsMenuMergeGetMVals"));
                string[][] pressure = Cells(app, app.WaitFor(f => f is FormDocMeasVals && f.Text.EndsWith("PRESSURE")));
                Assert.Equal("16", Row(pressure, "4", "14400")[2]);
                // Snapshots appear as rows M1 and M2 at 30 s and 90 s, the same times that
                // DeviceTests reads from DEVGetSnapshots.
                Assert.Equal("1", Row(pressure, "M1", "30")[2]);
                Assert.Equal("3", Row(pressure, "M2", "90")[2]);

                // Without the device the values can't be fetched.
                controller.Dispose();
                // Explicit Dispose kills the controller and removes the link. The later Dispose of
                // the using statement then finds the process ended and deletes a missing file,
                // which does not throw.
                app.Ui(() => list.Activate());
                app.Click(m => App.ToolItem(m, "ptcMergeGetMVals"));
                Assert.Contains("could not be loaded from the device", app.CloseMessageBox());
            }
        }

        [Fact]
        public void MainToolbar_HoldsTheToolsOfTheActiveChild()
        {
            using (new Controller("COM30"))
            using (App app = new App("COM30"))
            {
                // Reads the toolbar's item names on the UI thread each time it is called, for
                // polling.
                Func<string[]> tools = () => app.Ui(() => App.ToolBar(app.Main).Items.Cast<ToolStripItem>().Select(i => i.Name).ToArray());
                string[] listTools = { "ptcFetchSampleList", "ptcOpen", "ptcMergeGetMVals" };
                app.Click(m => App.ToolItem(m, "ptcFetchSampleList"));
                Form list = app.WaitFor(f => f is FormDocSampleList);
                Form values = app.OpenSampleFile(m_strSampleFile);
                // With the values window active, the toolbar shows its Save tool and not the
                // list's GetMVals tool.
                Assert.True(App.Until(() => tools().Contains("ptcMergeSave") && !tools().Contains("ptcMergeGetMVals")));

                // Closed as by its close box.
                app.Ui(() => values.Close());
                // Closing the values window leaves exactly the list's tools, in that order.
                Assert.True(App.Until(() => tools().SequenceEqual(listTools), 5), string.Join(", ", tools()));

                // The list activated by a click on its title bar.
                app.OpenSampleFile(m_strSampleFile);
                // y = -8 is above the client area, in the list's title bar. Both messages carry
                // HTCAPTION as wParam.
                app.Mouse(list, new Point(40, -8), WM_NCLBUTTONDOWN, HTCAPTION, WM_NCLBUTTONUP, HTCAPTION);
                Assert.True(App.Until(() => app.Ui(() => app.Main.ActiveMdiChild) == list, 5));
                Assert.True(App.Until(() => tools().SequenceEqual(listTools), 5), string.Join(", ", tools()));
            }
        }

        /// <summary>
        /// Opens the shipped file, a pressure file written with CR LF line ends, and a JSON file
        /// that the reader must refuse.
        /// </summary>
        [Fact]
        public void OpenSampleFile_ShowsTheRecordOfTheFile_AndRejectsOtherFiles()
        {
            using (new Controller("COM23"))
            using (App app = new App("COM23"))
            {
                string[][] cells = Cells(app, app.OpenSampleFile(m_strSampleFile));
                Assert.Equal("FILESAMPLE", Row(cells, "Sample:", "FILESAMPLE")[1]);
                // Row 2 at 2880 min holds the two head values with one decimal.
                Assert.Equal(new[] { "28.2", "14.1" }, Row(cells, "2", "2880").Skip(2).Take(2));
                // "nein" in the GLP and auto temperature lines.
                Assert.Equal("Off", Row(cells, "GLP:", "Off")[4]);

                // A pressure file with CR LF line ends and its snapshots.
                string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".oxt");
                // The two empty strings at the end make the file end with a blank line followed by
                // CR LF. The rows after 10031 are the value rows and then the snapshot rows.
                File.WriteAllText(strFile, string.Join("\r\n", "QUALAREL ACHAT OC 1.10/3/240", "POND", "3", "CAL", "02.12.2026",
                    "02.12.2026", "off", "0", "4", "14.12.2026", "no", "0", "10:00", "1", "off", "0", "1", "10031", "0\t0", "60\t4",
                    "30\t1", "90\t3", "", ""));
                cells = Cells(app, app.OpenSampleFile(strFile));
                File.Delete(strFile);
                Assert.Equal("4", Row(cells, "1", "3600")[2]);
                Assert.Equal("3", Row(cells, "M2", "90")[2]);

                app.Click(m => App.MenuItem(m, 0, "mtsMenuOpen"));
                // A file that is not a sample file ends in the read error message.
                app.AnswerFileDialog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xunit.runner.json"));
                Assert.Contains("could not be read", app.CloseMessageBox());
            }
        }

        [Fact]
        public void SaveAsCsv_WritesTheMeasuredValues()
        {
            // Both files are read and deleted only after the program has ended at the end of the
            // using.
            string strCsv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            string strCsvOutflow = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            using (new Controller("COM24"))
            using (App app = new App("COM24"))
            {
                app.OpenSampleFile(m_strSampleFile);
                app.Click(m => App.ToolItem(m, "ptcMergeSave"));
                app.AnswerFileDialog(strCsv);
                // Saving happens after the dialog closes, so the test waits up to 5 s for the
                // file.
                App.Until(() => File.Exists(strCsv), 5);

                // OUTFLOW's first head holds one value less than its second.
                app.Click(m => App.ToolItem(m, "ptcFetchSampleList"));
                Form list = app.WaitFor(f => f is FormDocSampleList);
                app.Ui(() =>
                {
                    DataGridView dgv = App.Controls(list).OfType<DataGridView>().First();
                    // Row 1 is OUTFLOW.
                    dgv.CurrentCell = dgv.Rows[1].Cells[0];
                });
                app.Click(m => App.MenuItem(m, 0, "mtsMenuMergeGetMVals"));
                app.WaitFor(f => f is FormDocMeasVals && f.Text.EndsWith("OUTFLOW"));
                app.Click(m => App.MenuItem(m, 0, "mtsMenuMergeSave"));
                app.AnswerFileDialog(strCsvOutflow);
                App.Until(() => File.Exists(strCsvOutflow), 5);
            }
            string[] lines = File.ReadAllLines(strCsv);
            string[] linesOutflow = File.ReadAllLines(strCsvOutflow);
            File.Delete(strCsv);
            File.Delete(strCsvOutflow);
            // The first line begins with the program header, version, routine 0 and duration 7200.
            Assert.StartsWith("QUALAREL ACHAT OC;Version;1.0.0.0;0;7200;", lines[0]);
            Assert.StartsWith("SampleName;FILESAMPLE;;CurDate;", lines[2]);
            Assert.Contains(";Head;1;2;", lines);
            Assert.Contains("2;2880;28.2;14.1;", lines);
            // OUTFLOW's row 5 lies at 5 × 3600 = 18000 and has an empty first-head field followed
            // by one number.
            Assert.Matches("^5;18000;;[0-9.]+;$", linesOutflow.Single(l => l.StartsWith("5;")));
        }

        [Fact]
        public void Copy_PutsTheGridOnTheClipboard()
        {
            using (new Controller("COM25"))
            using (App app = new App("COM25"))
            {
                app.OpenSampleFile(m_strSampleFile);
                app.Click(m => App.ToolItem(m, "ptcMergeCopy"));
                string strText = "";
                // The copy happens after the click, so the clipboard is polled for up to 5 s until
                // it holds the grid.
                App.Until(() => (strText = app.Ui(() => Clipboard.GetText())).Contains("2880"), 5);
                Assert.Contains("Sample:\tFILESAMPLE\t", strText);
                // Cells are separated by tabs and each row ends with Environment.NewLine.
                Assert.Contains("2\t2880\t28.2\t14.1\t" + Environment.NewLine, strText);
            }
        }

        [Fact]
        public void InterfaceDialog_ListsThePortsPreselectsTheLastAndStoresTheChoice()
        {
            // The real ports of the machine, which the dialog must list in the same order.
            string[] ports = SerialPort.GetPortNames();
            using (new Controller("COM26"))
            using (App app = new App("COM26"))
            {
                // The last listed port is stored so that the dialog has to preselect it; COM26 is
                // the fallback when none exist.
                app.Ui(() => Properties.Settings.Default.strLastCOMPort = ports.LastOrDefault() ?? "COM26");
                app.Click(m => App.MenuItem(m, 1, "mtsMenuInterface"));
                // With no port at all, a message comes before the dialog, and the dialog opens
                // with its list and Accept disabled.
                if (ports.Length == 0)
                {
                    Assert.Contains("No serial port", app.CloseMessageBox());
                }
                Form dlg = app.WaitFor(f => f is FormInterface);
                ComboBox cmbPorts = App.Field<ComboBox>(dlg, "cmbCOMPorts");
                Button cmdAccept = App.Field<Button>(dlg, "cmdAccept");
                Assert.Equal(ports, app.Ui(() => cmbPorts.Items.Cast<string>().ToArray()));
                if (ports.Length == 0)
                {
                    Assert.False(app.Ui(() => cmbPorts.Enabled || cmdAccept.Enabled));
                    app.Ui(() => App.Field<Button>(dlg, "cmdCancel").PerformClick());
                    return;
                }

                // The last port is preselected, index ports.Length - 1.
                Assert.Equal(ports.Length - 1, app.Ui(() => cmbPorts.SelectedIndex));
                app.Ui(() => cmbPorts.SelectedIndex = 0);
                // Accept is clicked through BeginInvoke because it leads to a message box that
                // would block Invoke.
                app.Main.BeginInvoke((Action)(() => cmdAccept.PerformClick()));
                // The ports of this OS are no COMn names, so the new port won't open.
                Assert.Contains("serial port could not be opened", app.CloseMessageBox());
                // The choice is stored even though the port does not open.
                Assert.Equal(ports[0], app.Ui(() => Properties.Settings.Default.strLastCOMPort));
            }
        }

        [Fact]
        public void About_ShowsTheAssemblyInfo_AndTheLinkReportsWhenTheAddressWontOpen()
        {
            using (new Controller("COM27"))
            using (App app = new App("COM27"))
            {
                app.Click(m => App.MenuItem(m, 2, "mtsMenuAbout"));
                Form about = app.WaitFor(f => f is FormAbout);
                Assert.Equal("AchatOC", App.Field<Label>(about, "lblProductName").Text);
                Assert.EndsWith(" 1.0.0.0", App.Field<Label>(about, "lblVersion").Text);
                Assert.Equal("Copyright © Lab Instruments 2026", App.Field<Label>(about, "lblCopyright").Text);

                // Mono on Debian can't hand an address to a browser, so the link shows its message.
                LinkLabel lnk = App.Field<LinkLabel>(about, "lnkInternetAddress");
                // OnLinkClicked is called through reflection, as a click on the link would call
                // it. BeginInvoke is used because it leads to a message box.
                about.BeginInvoke((Action)(() => typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                                                     .Invoke(lnk, new object[] { new LinkLabelLinkClickedEventArgs(lnk.Links[0]) })));
                Assert.Contains("address could not be opened", app.CloseMessageBox());
                // The link is marked visited even though opening the address failed.
                Assert.True(app.Ui(() => lnk.LinkVisited));
                app.Ui(() => App.Field<Button>(about, "cmdOK").PerformClick());
            }
        }

        [Fact]
        public void Exit_EndsTheProgramAndSavesThePort()
        {
            using (new Controller("COM28"))
            using (App app = new App("COM28"))
            {
                // Set on the UI thread, where the program reads its settings.
                app.Ui(() => Properties.Settings.Default.strLastCOMPort = "COM29");
                app.Click(m => App.MenuItem(m, 0, "mtsMenuExit"));
                Assert.True(app.Ended());
                Properties.Settings.Default.strLastCOMPort = "";
                // The in-memory value is cleared and reloaded from storage, so COM29 can only come
                // back if the program saved it on exit.
                Properties.Settings.Default.Reload();
                Assert.Equal("COM29", Properties.Settings.Default.strLastCOMPort);
            }
        }
    }
}
