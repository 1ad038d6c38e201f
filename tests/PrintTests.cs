/*
 * Checks the printing of a measured values window from end to end. A generated sample file with
 * three heads and 81 value rows is opened, shown in the print preview and printed to the default
 * queue. The PDF that results is read back with pdftotext to check that no word runs into the next
 * one or past the right margin. A separate test runs CDataGridViewPrinter straight onto a bitmap
 * to check its page loop. App answers the dialogs, and the preview's pages are read from a private
 * field of PrintPreviewControl.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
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
        // The routine with its own temperature, three heads and 80 value rows: wider than the page
        // and longer than one.
        private static string LongSampleFile()
        {
            // The header lines are the sample record that the file reader parses, and the last one
            // names the three heads whose value columns follow.
            StringBuilder sb = new StringBuilder("QUALAREL ACHAT OC 1.10/2/7200\nLONGSAMPLE\n8\nBOD\n30.11.2026\n05.12.2026\noff\n510\n80\n1\n300\n"
                                               + "14.12.2026\nyes\n400\n08:00\n3\non\n250\n80\n25\n985\n10011\t10012\t10013\n");
            // Writes rows for i = 0 to 80, 81 in all, each at i × 90 s with three values. For
            // example, i = 2 gives 180, 2.5, 2.25 and 2.75.
            for (int i = 0; i <= 80; i++)
            {
                sb.AppendFormat("{0}\t{1}.5\t{1}.25\t{1}.75\n", i * 90, i);
            }
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".oxt");
            File.WriteAllText(strFile, sb.Append("\n").ToString());
            return strFile;
        }

        /// <summary>
        /// Accepts the print dialog; returns its caption.
        /// </summary>
        private static string AnswerPrintDialog(App app)
        {
            // Only a modal form from the WinForms assembly with an accept button counts, which
            // rules out the program's own windows.
            Form dlg = app.WaitFor(f => f.Modal && f.AcceptButton != null && f.GetType().Assembly == typeof(Form).Assembly);
            Thread.Sleep(200);
            string strTitle = app.Ui(() => dlg.Text);
            // Clicked through BeginInvoke so that the test thread is not held while the click
            // starts the preview or the print job on the UI thread.
            app.Main.BeginInvoke((Action)(() => ((Button)dlg.AcceptButton).PerformClick()));
            return strTitle;
        }

        /// <summary>
        /// Print preview from the toolbar: the print dialog has the preview title, and the preview
        /// shows more than one page, each with text (black; the grid lines are gray).
        /// </summary>
        private static void Preview(App app)
        {
            app.Click(m => App.ToolItem(m, "ptcMergePrintPreview"));
            Assert.Equal("Print preview", AnswerPrintDialog(app));

            Form preview = app.WaitFor(f => f is PrintPreviewDialog);
            PrintPreviewControl ctl = App.Controls(preview).OfType<PrintPreviewControl>().First();
            PreviewPageInfo[] pages = null;
            // Polls until the control holds its page images and no Printing progress window is
            // visible, so the array has every page.
            App.Until(() => (pages = app.Ui(() => App.Field<PreviewPageInfo[]>(ctl, "page_infos"))) != null
                            && !Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Text == "Printing"));
            Assert.True(pages.Length > 1);
            foreach (PreviewPageInfo page in pages)
            {
                Bitmap bmp = (Bitmap)page.Image;
                int nDark = 0;
                // Samples every third pixel in both directions. A page counts as having text when
                // more than 200 of the sampled pixels have a red part below 100.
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

        [Fact]
        public void PreviewThenPrint_ShowEveryPage_AndPrintEachTextInsideItsCell()
        {
            // Taken before printing so that only a PDF written by this run is picked up, with one
            // second of slack for the file time.
            DateTime dtStart = DateTime.Now;
            string strPdf = null;
            using (new Controller("COM31"))
            using (App app = new App("COM31"))
            {
                string strFile = LongSampleFile();
                app.OpenSampleFile(strFile);
                File.Delete(strFile);

                Preview(app);
                app.Click(m => App.ToolItem(m, "ptcMergePrint"));
                Assert.Equal("Print", AnswerPrintDialog(app));
                // cups-pdf may write to its spool folder or to PDF under the home folder, so both
                // are searched, for up to 30 s.
                App.Until(() => (strPdf = new[] { "/var/spool/cups-pdf", Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF") }
                        .Where(Directory.Exists)
                        .SelectMany(d => Directory.GetFiles(d, "*.pdf", SearchOption.AllDirectories))
                        .FirstOrDefault(f => File.GetLastWriteTime(f) >= dtStart.AddSeconds(-1))) != null, 30);
                Assert.NotNull(strPdf);
                // A second preview after the print must still show every page.
                Preview(app);
            }
            Thread.Sleep(500);
            // pdftotext -bbox prints HTML with one page element per page, carrying its width in
            // points, and one word element for each word with its box.
            Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "-bbox \"" + strPdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string strBbox = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            File.Delete(strPdf);

            // Per page, the words (xMin, yMin, xMax, text) and the right margin (40/100 inch).
            string[] pages = strBbox.Split(new[] { "<page " }, StringSplitOptions.None).Skip(1).ToArray();
            Assert.True(pages.Length > 1);
            foreach (string strPage in pages)
            {
                // The width is in points, so the margin is 40/100 inch × 72 pt = 28.8 pt.
                double dRight = double.Parse(Regex.Match(strPage, "width=\"([0-9.]+)\"").Groups[1].Value, CultureInfo.InvariantCulture) - 28.8;
                var words = Regex.Matches(strPage, "<word xMin=\"([0-9.]+)\" yMin=\"([0-9.]+)\" xMax=\"([0-9.]+)\"[^>]*>([^<]*)<").Cast<Match>()
                                 .Select(m => new { X = Num(m, 1), Y = Num(m, 2), XMax = Num(m, 3), Text = m.Groups[4].Value }).ToList();
                // On each line, each word ends before the next one starts, and the last within the margin.
                foreach (var line in words.GroupBy(w => w.Y))
                {
                    // Words with exactly the same yMin count as one line and are checked in order
                    // from left to right.
                    var sorted = line.OrderBy(w => w.X).ToList();
                    for (int i = 0; i < sorted.Count; i++)
                    {
                        Assert.True(sorted[i].XMax <= (i + 1 < sorted.Count ? sorted[i + 1].X : dRight), string.Join(" ", sorted.Select(w => w.Text)));
                    }
                }
                // Only the first page carries the header, with the sample name and 7200.
                if (strPage == pages[0])
                {
                    Assert.Contains(words, w => w.Text == "LONGSAMPLE");
                    Assert.Contains(words, w => w.Text == "7200");
                }
            }
        }

        private static double Num(Match m, int nGroup)
        {
            return double.Parse(m.Groups[nGroup].Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void DrawDataGridView_ReturnsTrueExactlyWhileRowsRemain()
        {
            // Controls made on this thread would make it Mono's first UI thread.
            App.OnUiThread(() =>
            {
                // With 0 rows and 1 row the grid fits on one 1100 pixel page, and 300 rows need
                // more than one.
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
                        // Each call draws one page. Its result must equal whether m_nCurRow is
                        // still below the row count, and the cap of 100 pages ends a loop that
                        // never returns false.
                        do
                        {
                            bMore = printer.DrawDataGridView(g);
                            nPages++;
                            Assert.Equal(App.Field<int>(printer, "m_nCurRow") < nRows, bMore);
                        }
                        while (bMore && nPages < 100);
                    }
                    // After the last page every row has been drawn, and only the 300-row grid
                    // (nRows > 100) takes more than one page.
                    Assert.Equal(nRows, App.Field<int>(printer, "m_nCurRow"));
                    Assert.Equal(nRows > 100, nPages > 1);
                }
            });
        }
    }
}
