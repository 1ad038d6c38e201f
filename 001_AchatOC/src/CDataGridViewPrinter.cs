using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace AchatOC
{
    /// <summary>
    /// Prints the rows and columns of a DataGridView as shown, one page per DrawDataGridView call,
    /// with an optional title and page numbers. Columns wider than the page are scaled to fit.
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

        private int m_nCurRow;
        private int m_nPageNumber;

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
            PageSettings ps = m_printDoc.DefaultPageSettings;
            Rectangle page = ps.Bounds;
            float fLeft = page.Left + ps.Margins.Left;
            float fTop = page.Top + ps.Margins.Top;
            float fWidth = page.Width - ps.Margins.Left - ps.Margins.Right;
            float fBottom = page.Bottom - ps.Margins.Bottom;
            Font font = m_dgv.DefaultCellStyle.Font ?? m_dgv.Font;
            float fRowHeight = font.GetHeight(g) + 4;

            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            float fTableWidth = 0;
            foreach (DataGridViewColumn col in m_dgv.Columns)
            {
                if (col.Visible)
                {
                    columns.Add(col);
                    fTableWidth += col.Width;
                }
            }
            columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            float fScale = (fTableWidth > fWidth) ? fWidth / fTableWidth : 1.0f;
            if (m_bCenterOnPage)
            {
                fLeft += (fWidth - fTableWidth * fScale) / 2;
            }

            m_nPageNumber++;
            if (m_bWithPaging)
            {
                fBottom -= fRowHeight;
                string strPage = m_nPageNumber.ToString();
                SizeF size = g.MeasureString(strPage, font);
                g.DrawString(strPage, font, Brushes.Black, page.Left + (page.Width - size.Width) / 2, fBottom + 4);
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
                DrawRow(g, columns, font, fLeft, fY, fRowHeight, fScale, col => col.HeaderText);
                fY += fRowHeight;
            }

            // At least one row goes on each page, so a row higher than the page can't stall.
            int nRowsOnPage = 0;
            while (m_nCurRow < m_dgv.Rows.Count && (nRowsOnPage == 0 || fY + fRowHeight <= fBottom))
            {
                DataGridViewRow row = m_dgv.Rows[m_nCurRow];
                if (row.Visible)
                {
                    DrawRow(g, columns, font, fLeft, fY, fRowHeight, fScale,
                            col => Convert.ToString(row.Cells[col.Index].FormattedValue));
                    fY += fRowHeight;
                    nRowsOnPage++;
                }
                m_nCurRow++;
            }

            return m_nCurRow < m_dgv.Rows.Count;
        }

        private void DrawRow(Graphics g, List<DataGridViewColumn> columns, Font font, float fLeft, float fY,
                             float fRowHeight, float fScale, Func<DataGridViewColumn, string> cellText)
        {
            float fX = fLeft;
            foreach (DataGridViewColumn col in columns)
            {
                RectangleF cell = new RectangleF(fX, fY, col.Width * fScale, fRowHeight);
                g.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
                g.DrawString(cellText(col), font, Brushes.Black, new RectangleF(cell.X + 2, cell.Y + 2, cell.Width - 4, cell.Height - 2));
                fX += cell.Width;
            }
        }
    }
}
