using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AchatOC.Tests
{
    /// <summary>
    /// Print preview and print of the measured values on the default printer queue (a cups-pdf
    /// queue, which .ci/run sets up).
    /// </summary>
    public class PrintTests
    {
        // The batch routine with one head and 80 value rows, more than a page holds.
        private static string LongSampleFile()
        {
            StringBuilder sb = new StringBuilder("QUALAREL ACHAT OC 1.10/0/7200\nLONGSAMPLE\n8\nBOD\n30.11.2026\n05.12.2026\noff\n510\n80\n"
                                               + "14.12.2026\nyes\n400\n08:00\n1\non\n250\n80\n10011\n");
            for (int i = 0; i <= 80; i++)
            {
                sb.AppendFormat("{0}\t{1}.5\n", i * 90, i);
            }
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".oxt");
            File.WriteAllText(strFile, sb.Append("\n").ToString());
            return strFile;
        }

        private static Form OpenLongSample(App app)
        {
            string strFile = LongSampleFile();
            Form form = app.OpenSampleFile(strFile);
            File.Delete(strFile);
            return form;
        }

        /// <summary>
        /// Accepts the print dialog; returns its caption.
        /// </summary>
        private static string AnswerPrintDialog(App app)
        {
            Form dlg = app.WaitFor(f => f.Modal && f.AcceptButton != null && f.GetType().Assembly == typeof(Form).Assembly);
            Thread.Sleep(200);
            string strTitle = app.Ui(() => dlg.Text);
            app.Main.BeginInvoke((Action)(() => ((Button)dlg.AcceptButton).PerformClick()));
            return strTitle;
        }

        [Fact]
        public void Preview_OpensTheTitledPrintDialogThenShowsEveryPage()
        {
            using (new Controller("COM31"))
            using (App app = new App("COM31"))
            {
                OpenLongSample(app);
                app.Click(m => App.ToolItem(m, "ptcMergePrintPreview"));
                Assert.Equal("Print preview", AnswerPrintDialog(app));

                Form preview = app.WaitFor(f => f is PrintPreviewDialog);
                PrintPreviewControl ctl = App.Controls(preview).OfType<PrintPreviewControl>().First();
                PreviewPageInfo[] pages = null;
                App.Until(() => (pages = app.Ui(() => App.Field<PreviewPageInfo[]>(ctl, "page_infos"))) != null
                                && !Application.OpenForms.Cast<Form>().Any(f => f.Text == "Printing"));
                Assert.True(pages.Length > 1);
                // Every page holds text (black; the grid lines are gray).
                foreach (PreviewPageInfo page in pages)
                {
                    Bitmap bmp = (Bitmap)page.Image;
                    int nDark = 0;
                    for (int y = 0; y < bmp.Height; y += 3)
                    {
                        for (int x = 0; x < bmp.Width; x += 3)
                        {
                            nDark += bmp.GetPixel(x, y).R < 100 ? 1 : 0;
                        }
                    }
                    Assert.True(nDark > 200);
                }
                app.Ui(() => preview.Close());
            }
        }

        [Fact]
        public void Print_SendsEveryPageToTheQueue()
        {
            DateTime dtStart = DateTime.Now;
            using (new Controller("COM32"))
            using (App app = new App("COM32"))
            {
                OpenLongSample(app);
                app.Click(m => App.ToolItem(m, "ptcMergePrint"));
                Assert.Equal("Print", AnswerPrintDialog(app));
            }
            string strPdf = null;
            App.Until(() => (strPdf = new[] { "/var/spool/cups-pdf", Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF") }
                    .Where(Directory.Exists)
                    .SelectMany(d => Directory.GetFiles(d, "*.pdf", SearchOption.AllDirectories))
                    .FirstOrDefault(f => File.GetLastWriteTime(f) >= dtStart.AddSeconds(-1))) != null, 30);
            Assert.NotNull(strPdf);
            Thread.Sleep(500);
            Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + strPdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string strText = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            File.Delete(strPdf);
            Assert.Contains("LONGSAMPLE", strText);
            Assert.Contains("7200", strText);
            Assert.Contains("\f", strText.TrimEnd('\f'));
        }

        [Fact]
        public void DrawDataGridView_ReturnsTrueExactlyWhileRowsRemain()
        {
            // Controls made on this thread would make it Mono's first UI thread.
            App.OnUiThread(() =>
            {
                foreach (int nRows in new[] { 0, 1, 300 })
                {
                    DataGridView dgv = new DataGridView { ColumnCount = 2, AllowUserToAddRows = false };
                    for (int i = 0; i < nRows; i++)
                    {
                        dgv.Rows.Add(i.ToString(), "value");
                    }
                    PrintDocument doc = new PrintDocument();
                    CDataGridViewPrinter printer = new CDataGridViewPrinter(dgv, doc, false, true, "Title",
                        new Font("Arial", 12, FontStyle.Bold), Color.Black, true);
                    int nPages = 0;
                    using (Bitmap bmp = new Bitmap(850, 1100))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        bool bMore;
                        do
                        {
                            bMore = printer.DrawDataGridView(g);
                            nPages++;
                            Assert.Equal(App.Field<int>(printer, "m_nCurRow") < nRows, bMore);
                        }
                        while (bMore && nPages < 100);
                    }
                    Assert.Equal(nRows, App.Field<int>(printer, "m_nCurRow"));
                    Assert.Equal(nRows > 100, nPages > 1);
                }
            });
        }
    }
}
