using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace VELVETRO
{
    /// <summary>
    /// The Windows Forms print preview of a grid (setting ShowGridPreviewByMSPrintPreview): header
    /// text and comment, the visible columns with their header texts and widths, the rows in the
    /// grid's order, and the footer text.
    /// </summary>
    public class FormPrintPreview : Form
    {
        private DataGridView Grid;
        private string HeaderText, HeaderComment, FooterText;
        private PrintDocument printDocument1 = new PrintDocument();
        private PrintPreviewControl printPreviewControl1;
        private int NextRow;

        public FormPrintPreview(DataTable pSourceDataTable, DataGridView pGrid, DORVOTRO_Interface pDORVOTRO_Interface,
            string pHeaderText, string pHeaderComment, string pFooterText, string pStyleName)
        {
            Grid = pGrid;
            HeaderText = pHeaderText ?? "";
            HeaderComment = pHeaderComment ?? "";
            FooterText = pFooterText ?? "";
            Name = "FormPrintPreview";
            Text = HeaderText;
            Size = new Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;

            printDocument1.BeginPrint += delegate { NextRow = 0; };
            printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
            printPreviewControl1 = new PrintPreviewControl();
            printPreviewControl1.Dock = DockStyle.Fill;
            printPreviewControl1.Document = printDocument1;
            ToolStrip toolStrip1 = new ToolStrip();
            ToolStripButton buttonPrint = new ToolStripButton("Print");
            buttonPrint.Click += delegate { new PrintDialog { Document = printDocument1 }.ShowDialog(this); };
            toolStrip1.Items.Add(buttonPrint);
            Controls.Add(printPreviewControl1);
            Controls.Add(toolStrip1);
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font font = Grid.Font;
            Font bold = new Font(font, FontStyle.Bold);
            float x = e.MarginBounds.Left, y = e.MarginBounds.Top;
            float lineHeight = font.GetHeight(e.Graphics) + 4;
            if (NextRow == 0)
            {
                if (HeaderText != "") { e.Graphics.DrawString(HeaderText, bold, Brushes.Black, x, y); y += lineHeight; }
                if (HeaderComment != "") { e.Graphics.DrawString(HeaderComment, font, Brushes.Black, x, y); y += lineHeight; }
            }
            DrawRow(e.Graphics, bold, y, lineHeight, -1);
            y += lineHeight;
            while (NextRow < Grid.Rows.Count && y + lineHeight * 2 < e.MarginBounds.Bottom)
            {
                DrawRow(e.Graphics, font, y, lineHeight, NextRow);
                y += lineHeight;
                NextRow++;
            }
            if (FooterText != "")
                e.Graphics.DrawString(FooterText, font, Brushes.Black, x, e.MarginBounds.Bottom - lineHeight);
            e.HasMorePages = NextRow < Grid.Rows.Count;
        }

        private void DrawRow(Graphics g, Font font, float y, float lineHeight, int rowIndex)
        {
            float x = printDocument1.DefaultPageSettings.Margins.Left;
            foreach (DataGridViewColumn column in Grid.Columns)
            {
                if (!column.Visible) continue;
                string text = rowIndex < 0 ? column.HeaderText : Convert.ToString(Grid.Rows[rowIndex].Cells[column.Index].FormattedValue);
                RectangleF cell = new RectangleF(x, y, column.Width, lineHeight);
                g.DrawRectangle(Pens.Gainsboro, cell.X, cell.Y, cell.Width, cell.Height);
                g.DrawString(text, font, Brushes.Black, cell);
                x += column.Width;
            }
        }
    }
}
