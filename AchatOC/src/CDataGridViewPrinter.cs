using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace AchatOC
{
    /// <summary>
    /// Prints the rows and columns of a DataGridView as shown, one page per DrawDataGridView call,
    /// with an optional title and page numbers.
    /// </summary>
    class CDataGridViewPrinter
    {
        private DataGridView m_dgv;
        private PrintDocument m_printDoc;
        private bool m_bCenterOnPage;
        private bool m_bWithTitle;
        private string m_strTitle;
        private Font m_fontTitle;
        private Color m_colorTitle;
        private bool m_bWithPaging;

        // Without NoClip, Mono drops text drawn in a rectangle on a printer page.
        private StringFormat m_sfCell = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);

        private int m_nCurRow;
        private int m_nPageNumber;
        // The visible columns in display order, their printed widths and the cell font, from the
        // first page.
        private List<DataGridViewColumn> m_columns;
        private List<float> m_widths;
        private Font m_fontCell;

        public CDataGridViewPrinter(DataGridView dgv, PrintDocument printDoc, bool bCenterOnPage,
                                    bool bWithTitle, string strTitle, Font fontTitle, Color colorTitle,
                                    bool bWithPaging)
        {
            m_dgv = dgv;
            m_printDoc = printDoc;
            m_bCenterOnPage = bCenterOnPage;
            m_bWithTitle = bWithTitle;
            m_strTitle = strTitle;
            m_fontTitle = fontTitle;
            m_colorTitle = colorTitle;
            m_bWithPaging = bWithPaging;

            // Every run of the document (preview, then print from the preview) starts at row 0.
            m_printDoc.BeginPrint += delegate { m_nCurRow = 0; m_nPageNumber = 0; };
        }

        /// <summary>
        /// Draws the next page; returns true while rows remain for another page.
        /// </summary>
        public bool DrawDataGridView(Graphics g)
        {
            // Mono draws text in the device's own unit whatever the page unit: pixels on a preview
            // page, points on a printer page. The page is laid out in that unit (fUnit to a
            // hundredth of an inch). Mono's PageSettings.Bounds leaves the margins out, so the
            // page comes from the paper size.
            bool bPreview = m_printDoc.PrintController != null && m_printDoc.PrintController.IsPreview;
            float fUnit = bPreview ? 1.0f : 0.72f;
            g.PageUnit = bPreview ? GraphicsUnit.Display : GraphicsUnit.Point;
            PageSettings ps = m_printDoc.DefaultPageSettings;
            float fPageWidth = (ps.Landscape ? ps.PaperSize.Height : ps.PaperSize.Width) * fUnit;
            float fPageHeight = (ps.Landscape ? ps.PaperSize.Width : ps.PaperSize.Height) * fUnit;
            float fLeft = ps.Margins.Left * fUnit;
            float fTop = ps.Margins.Top * fUnit;
            float fWidth = fPageWidth - (ps.Margins.Left + ps.Margins.Right) * fUnit;
            float fBottom = fPageHeight - ps.Margins.Bottom * fUnit;
            Font font = m_dgv.DefaultCellStyle.Font ?? m_dgv.Font;
            float fRowHeight = font.GetHeight(g) + 4;

            // Each column as wide as on screen (a pixel taken as 1/96 inch) or as its widest text
            // in print, measured once for all pages of a run. A table wider than the page is
            // shrunk with its text and measured again, as text doesn't shrink in proportion.
            if (m_nPageNumber == 0)
            {
                m_columns = m_dgv.Columns.Cast<DataGridViewColumn>().Where(col => col.Visible)
                                 .OrderBy(col => col.DisplayIndex).ToList();
                float fScale = 1.0f;
                do
                {
                    m_fontCell = new Font(font.FontFamily, font.Size * fScale, font.Style, font.Unit);
                    m_widths = new List<float>();
                    foreach (DataGridViewColumn col in m_columns)
                    {
                        float fColWidth = col.Width * fUnit * 100 / 96 * fScale;
                        foreach (DataGridViewRow row in m_dgv.Rows)
                        {
                            fColWidth = Math.Max(fColWidth, g.MeasureString(CellText(row, col), m_fontCell).Width + 4);
                        }
                        m_widths.Add(fColWidth);
                    }
                    fScale *= Math.Min(1.0f, fWidth / m_widths.Sum());
                }
                while (m_widths.Sum() > fWidth);
            }
            if (m_bCenterOnPage)
            {
                fLeft += (fWidth - m_widths.Sum()) / 2;
            }

            m_nPageNumber++;
            if (m_bWithPaging)
            {
                fBottom -= fRowHeight;
                string strPage = m_nPageNumber.ToString();
                SizeF size = g.MeasureString(strPage, font);
                g.DrawString(strPage, font, Brushes.Black, (fPageWidth - size.Width) / 2, fBottom + 4);
            }

            float fY = fTop;
            if (m_bWithTitle)
            {
                using (Brush brush = new SolidBrush(m_colorTitle))
                {
                    g.DrawString(m_strTitle, m_fontTitle, brush, fLeft, fY);
                }
                fY += m_fontTitle.GetHeight(g) + fRowHeight;
            }

            if (m_dgv.ColumnHeadersVisible)
            {
                DrawRow(g, fLeft, fY, fRowHeight, col => col.HeaderText);
                fY += fRowHeight;
            }

            // At least one row goes on each page, so a row higher than the page can't stall.
            int nRowsOnPage = 0;
            while (m_nCurRow < m_dgv.Rows.Count && (nRowsOnPage == 0 || fY + fRowHeight <= fBottom))
            {
                DataGridViewRow row = m_dgv.Rows[m_nCurRow];
                if (row.Visible)
                {
                    DrawRow(g, fLeft, fY, fRowHeight, col => CellText(row, col));
                    fY += fRowHeight;
                    nRowsOnPage++;
                }
                m_nCurRow++;
            }

            return m_nCurRow < m_dgv.Rows.Count;
        }

        private static string CellText(DataGridViewRow row, DataGridViewColumn col)
        {
            return Convert.ToString(row.Cells[col.Index].FormattedValue);
        }

        private void DrawRow(Graphics g, float fLeft, float fY, float fRowHeight, Func<DataGridViewColumn, string> cellText)
        {
            float fX = fLeft;
            for (int i = 0; i < m_columns.Count; i++)
            {
                RectangleF cell = new RectangleF(fX, fY, m_widths[i], fRowHeight);
                g.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
                g.DrawString(cellText(m_columns[i]), m_fontCell, Brushes.Black, new RectangleF(cell.X + 2, cell.Y + 2, cell.Width - 4, cell.Height - 2), m_sfCell);
                fX += cell.Width;
            }
        }
    }
}
