/*
 * Handles several user actions for a tree grid control: opening the options window, context-menu
 * copy, paste, drill-down and attach, copying and pasting inside the active cell editor, and
 * copying a value from the statistics row by double-click. It also gives two kinds of visual
 * alarm, a flashing outline around one cell and a flashing frame around the whole grid, and draws
 * marker controls over the grid's vertical scroll bar. Markers are placed by row index, so each
 * marker's height tracks the current row's share of RowCount. Dispose releases helper objects,
 * drops table references and detaches the grid's data before disposing it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using GalmeBex;
using OA_BusinessObject;
using System.Data;
using System.Drawing;
using TreeGridViewLib;
using OA_InterfaceOptions;
using System.Linq;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;

namespace VELVETRO
{
    public partial class DataTreeGridView : UserControl
    {
        #region FormOptions options

        /// <summary>
        /// Opens the options window modelessly. Nothing opens without a source table and an active
        /// database, but CloseAllVELVETRO has already run by then. A drill-down or miscellaneous
        /// handler may replace DPCC first, and only one of the two events is raised, drill-down
        /// taking precedence.
        /// </summary>
        public void ShowFormOptions()
        {
            CloseAllVELVETRO();

            if (SourceDataTable == null) return;


            if (ActiveDatabase == null)
            {
                return;
            }

            DPCCstruct DPCC = new DPCCstruct();

            // These three strings are always empty when passed to the handlers, and of the event
            // args only DPCC is read back afterwards.
            string Name = "";
            string Season = "";
            string Description = "";

            if (DrillDownButtonClick != null)
            {
                // The args are built from CurrTreeRow and CurrColumn right after this call, so
                // they carry whatever values getCurrentPosition leaves.
                getCurrentPosition();
                DrillDownButtonClickArgs DrillDownButtonClickArg = new DrillDownButtonClickArgs(CurrTreeRow, CurrColumn,GetColumnNameForEventParameter(),Name, Season, Description, DPCC);
                OnDrillDownButtonClick(DrillDownButtonClickArg);
                DPCC = DrillDownButtonClickArg.DPCC;
            }
            else if (MisceleniousButtonClick != null)
            {
                getCurrentPosition();
                MisceleniousButtonClickArgs MisceleniousButtonClickArg = new MisceleniousButtonClickArgs(CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), Name, Season, Description, DPCC);
                OnMisceleniousButtonClick(MisceleniousButtonClickArg);
                DPCC = MisceleniousButtonClickArg.DPCC;
            }



            // The form receives the DPCC as the event handler left it (or the fresh one if no
            // handler is attached) and a reference to this control.
            FormOptions MyFormOptions = new FormOptions(TaskMenuGUID,ActiveDatabase, MyDORVOTRO_Interface, DPCC,this);
            // Show below is modeless, so this method returns at once and the form's result arrives
            // later only through this event.
            MyFormOptions.GetOptionsUpdate += new GetOptionsUpdateEventHandler(GetUpdateID);
            MyFormOptions.Owner = MyVELVETRO_Tools.GetParentForm(this);

            MyFormOptions.Show();

        }
        /// <summary>
        /// Only an OK result rebuilds the additional toolbar buttons; any other result leaves them
        /// as they are.
        /// </summary>
        void GetUpdateID(object selder, GetOptionsUpdateEventArgs e)
        {

            if (e.OKClicked)
            {
                AdditionalButtons();
            }
        }


        #endregion

        private void DataTreeGridView_Resize(object sender, EventArgs e)
        {

        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyMarkedRecords();
        }


        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteMarkedRecords();
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike ShowFormOptions, this raises only the drill-down event with empty Name,
            // Season, Description and a fresh DPCC; nothing reads the args afterwards and no
            // options form opens.
            CloseAllVELVETRO();

            if (DrillDownButtonClick != null)
            {
                string Name = "";
                string Season = "";
                string Description = "";
                DPCCstruct DPCC = new DPCCstruct();
                getCurrentPosition();
                DrillDownButtonClickArgs DrillDownButtonClickArg = new DrillDownButtonClickArgs(CurrTreeRow, CurrColumn,GetColumnNameForEventParameter(),Name, Season, Description, DPCC);
                OnDrillDownButtonClick(DrillDownButtonClickArg);


            }
        }

        /// <summary>
        /// Flashes a one-pixel outline around the cell found by column name and row. Example: a
        /// cell with r.Left 50 in a grid whose Left is 10 gives pX = 50 + 10 - 1 = 59.
        /// </summary>
        public void AlarmIsReaqired(string CurrColumnName, int CurrRow)
        {
            int MyColumnIndex = MyVELVETRO_Tools.GetColumnIndexByName(treeGridView1, CurrColumnName);
            // With cutOverflow false the rectangle is the whole cell, and it is empty when the
            // cell is not displayed.
            System.Drawing.Rectangle r = this.treeGridView1.GetCellDisplayRectangle(MyColumnIndex, CurrRow, false);

            int pX = r.Left + this.treeGridView1.Left-1;
            int pY = r.Top + this.treeGridView1.Top-1;
            int pWidth = r.Width;
            int pHeight = r.Height;

            // Five alternating draws with 100 ms sleeps block the UI thread for about half a
            // second and end on red.
            PaintRegtangle(pX, pY, pWidth, pHeight, Color.Red);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(pX, pY, pWidth, pHeight, Color.White);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(pX, pY, pWidth, pHeight, Color.Red);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(pX, pY, pWidth, pHeight, Color.White);
            System.Threading.Thread.Sleep(100);
            PaintRegtangle(pX, pY, pWidth, pHeight, Color.Red);
            System.Threading.Thread.Sleep(100);

            // The outline is drawn outside the grid's paint cycle, so this repaint removes it.
            this.treeGridView1.Refresh();
        }
        /// <summary>
        /// Draws straight onto the grid's surface through CreateGraphics; any exception is
        /// swallowed so a failed flash never reaches the caller.
        /// </summary>
        private void PaintRegtangle(int pX, int pY, int pWidth, int pHeight, Color _Color)
        {
            try
            {
                Graphics g;
                g = this.treeGridView1.CreateGraphics();
                Rectangle r_RedSquare;
                r_RedSquare = new Rectangle(pX, pY, pWidth, pHeight);

                Pen p_RedSquare = new Pen(_Color, 1);
                g.DrawRectangle(p_RedSquare, r_RedSquare);
                p_RedSquare.Dispose();
                g.Dispose();
            }
            catch { }

        }
        /// <summary>
        /// Flashes a frame around the whole grid: shrinking the grid by 2 pixels on each side
        /// uncovers a strip of this control's BackColor, which is then toggled. Example: a grid at
        /// (0,0) sized 300x200 becomes (2,2) sized 296x196 during the flash.
        /// </summary>
        public void AlarmIsReaqired()
        {
            int wth = treeGridView1.Width;
            int hth = treeGridView1.Height;
            int X, Y;
            Color _Color;
            X = treeGridView1.Location.X;
            Y = treeGridView1.Location.Y;
            // The original background is kept so the last flash step can restore it before the
            // grid's geometry is reset.
            _Color = this.BackColor;

            this.treeGridView1.Location=new Point( X+2 ,Y+2);
            this.treeGridView1.Width = wth-4;
            this.treeGridView1.Height = hth-4;

            PaintRegtangle(Color.White);
            PaintRegtangle(Color.Red);
            PaintRegtangle(Color.White);
            PaintRegtangle(Color.Red);

            PaintRegtangle(_Color);

            this.treeGridView1.Location = new Point(X, Y);
            this.treeGridView1.Width = wth;
            this.treeGridView1.Height = hth;

        }
        /// <summary>
        /// Refresh forces an immediate repaint; the following Sleep blocks the message loop, so a
        /// plain invalidate would not show each color.
        /// </summary>
        private void PaintRegtangle(Color _Color)
        {
            this.BackColor = _Color;
            this.Refresh();
            System.Threading.Thread.Sleep(100);

        }
        /// <summary>
        /// Returns false when no cell is being edited, otherwise true even if nothing was copied.
        /// Visibility decides which editor is read. Text editors copy only their selection, while
        /// the date picker and the combo box copy their whole value. If several editors were
        /// visible, the last SetText would win.
        /// </summary>
        public Boolean CopyToClipboardFromEditingCell()
        {
            if (!IsStartEditingMode())
            {
                return false;
            }

            if (this.oucNumericTextBox1.Visible && this.oucNumericTextBox1.numericTextBox1.SelectedText != "")
            {

                Clipboard.SetText(this.oucNumericTextBox1.numericTextBox1.SelectedText, TextDataFormat.UnicodeText);
            }
            if (this.oucTextBoxButton1.Visible && this.oucTextBoxButton1.textBox1.SelectedText != "")
            {
                Clipboard.SetText(this.oucTextBoxButton1.textBox1.SelectedText, TextDataFormat.UnicodeText);
            }
            if (this.oucDateTimePicker1.Visible)
            {
                // DateTime.ToString uses the current culture's format, which the paste path's
                // DateTime.Parse reads back.
                Clipboard.SetText(this.oucDateTimePicker1.dateTimePicker1.Value.ToString(), TextDataFormat.UnicodeText);
            }
            if (this.oucComboBox1.Visible && this.oucComboBox1.comboBox1.Text != "")
            {
                Clipboard.SetText(this.oucComboBox1.comboBox1.Text, TextDataFormat.UnicodeText);
            }
            if (this.oucComboButton1.Visible && this.oucComboButton1.textBox1.SelectedText != "")
            {
                Clipboard.SetText(this.oucComboButton1.textBox1.SelectedText, TextDataFormat.UnicodeText);
            }

            return true;
        }

        /// <summary>
        /// Returns false when no cell is being edited, otherwise true. The paste goes into each
        /// visible editor.
        /// </summary>
        public Boolean PasteFromClipboardToEditingCell()
        {
            if (!IsStartEditingMode())
            {
                return false;
            }

            Int32 MyCursorIndex;
            if (this.oucNumericTextBox1.Visible)
            {
                string MyText = Clipboard.GetText(TextDataFormat.UnicodeText);
                // Numeric editors accept the clipboard text only when IsStringNumber approves it;
                // otherwise the paste does nothing.
                if (MyGalmeBex.IsStringNumber(MyText))
                {
                    this.oucNumericTextBox1.numericTextBox1.SelectedText = MyText;
                }
            }
            if (this.oucTextBoxButton1.Visible)
            {
                string SelectedTextBeforePaste = this.oucTextBoxButton1.textBox1.SelectedText;
                MyCursorIndex = this.oucTextBoxButton1.textBox1.SelectionStart;
                string clipboardString = Clipboard.GetText(TextDataFormat.UnicodeText);


                // Replaces the selected text with the clipboard text at the caret. Example: Text
                // "abcdef", SelectionStart 2, selected "cd", clipboard "XY" gives "ab" + "XY" +
                // "ef" = "abXYef", and the caret moves to 4.
                this.oucTextBoxButton1.textBox1.Text = this.oucTextBoxButton1.textBox1.Text.Substring(0, MyCursorIndex) + clipboardString + this.oucTextBoxButton1.textBox1.Text.Substring(MyCursorIndex + SelectedTextBeforePaste.Length);
                this.oucTextBoxButton1.textBox1.SelectionStart = MyCursorIndex + clipboardString.Length;

            }
            if (this.oucDateTimePicker1.Visible)
            {
                try
                {
                    // Text that DateTime.Parse cannot read is ignored, so the picker keeps its
                    // value.
                    this.oucDateTimePicker1.dateTimePicker1.Value = DateTime.Parse(Clipboard.GetText(TextDataFormat.UnicodeText));
                }
                catch { }

            }
            if (this.oucComboBox1.Visible)
            {
                string pTPFSRow = Clipboard.GetText(TextDataFormat.UnicodeText);
                // The combo box text is replaced as a whole rather than spliced at the caret.
                this.oucComboBox1.comboBox1.Text = pTPFSRow;
            }
            if (this.oucComboButton1.Visible)
            {
                // RaiseTextChanged is switched on before the Text assignment below, so that
                // assignment happens with the flag set.
                this.oucComboButton1.RaiseTextChanged = true;

                string SelectedTextBeforePaste = this.oucComboButton1.textBox1.SelectedText;
                MyCursorIndex = this.oucComboButton1.textBox1.SelectionStart;
                string clipboardString = Clipboard.GetText(TextDataFormat.UnicodeText);
                this.oucComboButton1.textBox1.Text = this.oucComboButton1.textBox1.Text.Substring(0, MyCursorIndex) + clipboardString + this.oucComboButton1.textBox1.Text.Substring(MyCursorIndex + SelectedTextBeforePaste.Length);
                this.oucComboButton1.textBox1.SelectionStart = MyCursorIndex + clipboardString.Length;

            }

            return true;
        }

        /// <summary>
        /// Hit-tests the mouse position against each cell of the statistics grid's first row. Both
        /// bounds are inclusive, so a point on a shared border matches the left column first.
        /// </summary>
        private void DataTreeGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Control.MousePosition is in screen coordinates and must be converted to the
            // statistics grid's client space to compare with cell rectangles.
            System.Drawing.Point p = dataGridViewStat.PointToClient(Control.MousePosition);

            for (int ColumnClicked = 0; ColumnClicked < dataGridViewStat.ColumnCount; ColumnClicked++)
            {
                System.Drawing.Rectangle r = this.dataGridViewStat.GetCellDisplayRectangle(ColumnClicked, 0, false);

                if (p.X >= r.X && p.X <= r.X + r.Width && p.Y >= r.Y && p.Y <= r.Y + r.Height)
                {
                    string s = "";
                    s = this.dataGridViewStat.Rows[0].Cells[ColumnClicked].FormattedValue.ToString();
                    if (s != "")
                    {
                        Clipboard.SetText(s);
                        int n = 1000;
                        // The translated tooltip appears at the click point relative to this
                        // control and disappears after 1000 ms.
                        toolTip1.Show("  " + MyVELVETRO_Tools.TranslateString("Saved to clipboard", typeof(DataTreeGridView).Assembly, "VELVETRO", MyDORVOTRO_Interface), this, e.X, e.Y, n);
                    }
                    // The loop stops at the first column hit, even when its value was empty and
                    // nothing was copied.
                    break;
                }

            }
        }


        private void attachToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Fresh args are passed, and the event is raised only when there is a subscriber.
            if (BeforeShowAttach != null)
            {
                BeforeShowAttachArgs BeforeShowAttachArg = new BeforeShowAttachArgs();

                OnBeforeShowAttach(BeforeShowAttachArg);
            }
        }

        /// <summary>
        /// DataGridView limits the sum of FillWeight to 65535. At 10 per column about 6553 columns
        /// fit, instead of about 655 at the default of 100.
        /// </summary>
        private void treeGridView1_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            //do not delete
            e.Column.FillWeight = 10;
        }

        private void dataGridViewStat_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            //do not delete
            e.Column.FillWeight = 10;
        }



        /// <summary>
        /// The argument is passed to GetTreeIndexByNodeID as a node ID, despite its name, and that
        /// call's result is returned unchanged.
        /// </summary>
        public int GetGridRowIndexByIDValue(int rowIndex)
        {
            return treeGridView1.GetTreeIndexByNodeID(rowIndex);
        }
        /// <summary>
        /// After each validated cell this restores both scroll bars if something changed the
        /// setting; exceptions are swallowed.
        /// </summary>
        private void treeGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this.treeGridView1.ScrollBars != ScrollBars.Both)
                {
                    this.treeGridView1.ScrollBars = ScrollBars.Both;
                }
            }
            catch { }
        }




        /// <summary>
        /// Element 0 of the marker array is the cursor marker. The loop places the other markers
        /// from their Tags, beginning at StartPosition, so the default of 1 skips the cursor.
        /// </summary>
        public void SetCursorPositionOnVerticalScrillBar(int StartPosition = 1)
        {
            // Nothing is drawn until FromIsShoven is set, when markers are disabled, when the
            // array is missing or when there is no current row.
            if (!FromIsShoven) return;

            if ((!ShowPositionOnVerticalScrillBar) || (MyOUCPositionOnVerticalScrollBar == null) || this.treeGridView1.CurrentRow == null)
            {
                return;
            }

            try
            {
                for (int i = StartPosition; i < MyOUCPositionOnVerticalScrollBar.Length; i++)
                {
                    // Each Tag holds "row,indent,width,height" separated by commas. A Tag with
                    // fewer than four parts throws, and the catch below then also skips placing
                    // the cursor marker.
                    string[] TagArray = MyOUCPositionOnVerticalScrollBar[i].Tag.ToString().Split(',');
                    ShowPositionOnVertScrollBar(MyOUCPositionOnVerticalScrollBar[i],
                        false,
                        (MyGalmeBex.GetIntValue(TagArray[0])),
                        (MyGalmeBex.GetIntValue(TagArray[1])), (MyGalmeBex.GetIntValue(TagArray[2])), (MyGalmeBex.GetIntValue(TagArray[3])));
                }

                ShowPositionOnVertScrollBar(MyOUCPositionOnVerticalScrollBar[0], true,
                    this.treeGridView1.CurrentRow.Index);

            }
            catch { }
        }

        /// <summary>
        /// Places one marker over the vertical scroll bar at a height proportional to the row
        /// index. Any exception, including having no scroll-bar child for First, hides nothing and
        /// is swallowed.
        /// </summary>
        public void ShowPositionOnVertScrollBar(OUCPositionOnVerticalScrollBar pOUCPositionOnVerticalScrollBar,
            Boolean IsCursor, int CurrentRow_Index, int XIndention = 0, int LineWidth = 0, int LineHeight = 0)
        {
            if (pOUCPositionOnVerticalScrollBar == null)
            {
                return;
            }

            try
            {
                int VerticalScrollBarWidth = 0;
                int HorizontalScrollBarHeight = 0;
                // Only the first VScrollBar child of the grid is consulted.
                Boolean VerticalScrollBarIsVisible = ((VScrollBar)this.treeGridView1.Controls.OfType<VScrollBar>().First()).Visible;
                if (VerticalScrollBarIsVisible)
                {
                    VerticalScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
                }

                if (VerticalScrollBarWidth != 0)
                {
                    Boolean HorizontalScrollBarIsVisible = ((HScrollBar)this.treeGridView1.Controls.OfType<HScrollBar>().First()).Visible;
                    if (HorizontalScrollBarIsVisible)
                    {
                        HorizontalScrollBarHeight = SystemInformation.HorizontalScrollBarHeight;
                    }


                    int VScrollArrowUp_Y = SystemInformation.VerticalScrollBarArrowHeight;

                    int VScrollArrowHeight = SystemInformation.VerticalScrollBarArrowHeight;

                    // The track height excludes both arrows and a visible horizontal bar. Example:
                    // Height 400, arrow 17, horizontal bar 17 gives 400 - 34 - 17 = 349.
                    int WorkScrollH = this.treeGridView1.Height - (VScrollArrowHeight * 2) - HorizontalScrollBarHeight;

                    int VScrollBar_X = this.treeGridView1.Width - VerticalScrollBarWidth + 2;

                    // The fraction uses index + 1, so the last row maps to 1.0. Example: index 49
                    // of 100 rows gives 0.5, then 349 * 0.5 = 174.5, and Y = 17 + 174 = 191.
                    float NeeArrowPositioon_Y = (CurrentRow_Index + 1) / (float)this.treeGridView1.RowCount;

                    float MyPossition = WorkScrollH * NeeArrowPositioon_Y;

                    int ScrollArrow_Y = VScrollArrowUp_Y + (int)MyPossition;

                    if (IsCursor)
                    {
                        if (pOUCPositionOnVerticalScrollBar.Size.Width != VerticalScrollBarWidth - 5)
                        {
                            pOUCPositionOnVerticalScrollBar.Size = new Size(VerticalScrollBarWidth - 5, 2);
                        }
                    }
                    else
                    {
                        // Other markers take LineWidth x LineHeight, but only when their width is
                        // not already VerticalScrollBarWidth - 5, the same test as the cursor
                        // branch.
                        if (pOUCPositionOnVerticalScrollBar.Size.Width != VerticalScrollBarWidth - 5)
                        {
                            pOUCPositionOnVerticalScrollBar.Size = new Size(LineWidth, LineHeight);
                        }
                    }
                    // A marker that would cross the grid's right edge keeps its previous location
                    // but is still shown.
                    if (VScrollBar_X + XIndention + pOUCPositionOnVerticalScrollBar.Width < this.treeGridView1.Width)
                    {
                        pOUCPositionOnVerticalScrollBar.Location = new Point(VScrollBar_X + XIndention, ScrollArrow_Y);
                    }
                    pOUCPositionOnVerticalScrollBar.Visible = true;
                    pOUCPositionOnVerticalScrollBar.BringToFront();
                }
                else
                {
                    // With no visible vertical scroll bar every marker passed here is hidden
                    // behind the grid.
                    pOUCPositionOnVerticalScrollBar.Visible = false;
                    pOUCPositionOnVerticalScrollBar.SendToBack();
                }
            }
            catch { }

        }


        /// <summary>
        /// Shows and raises every marker, but only while the grid's vertical scroll bar is visible.
        /// </summary>
        public void BringToFrontPositionOnVertScrollBar()
        {
            int VerticalScrollBarWidth = 0;
            Boolean VerticalScrollBarIsVisible = ((VScrollBar)this.treeGridView1.Controls.OfType<VScrollBar>().First()).Visible;
            if (VerticalScrollBarIsVisible)
            {
                VerticalScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
            }

            if (VerticalScrollBarWidth != 0)
            {
                for (int i = 0; i < MyOUCPositionOnVerticalScrollBar.Length; i++)
                {
                    MyOUCPositionOnVerticalScrollBar[i].Visible = true;
                    MyOUCPositionOnVerticalScrollBar[i].BringToFront();
                }
            }
            else
            {
                return;
            }


        }
        /// <summary>
        /// Hides every marker and sends it behind, whatever the scroll bar's state.
        /// </summary>
        public void SendToBackPositionOnVertScrollBar()
        {
            for (int i = 0; i < MyOUCPositionOnVerticalScrollBar.Length; i++)
            {
                MyOUCPositionOnVerticalScrollBar[i].Visible = false;
                MyOUCPositionOnVerticalScrollBar[i].SendToBack();
            }

        }


        protected override void Dispose(bool disposing)
        {
            // Helper disposal and reference clearing happen only on an explicit dispose with a
            // designer container; base.Dispose runs in every case.
            if (disposing && (components != null))
            {
                MyClassReadTPFSSD.Dispose();
                MyVELVETRO_Tools.Dispose();
                MyGalmeBex.Dispose();

                SelectedDT = null;
                SelectedCellsDT = null;
                StatisticFuncionts = null;
                Statistics = null;
                StatisticsSavedForRestore = null;
                ToolBarButtonsDataTable = null;
                ReportsDataTable = null;
                FiltrsDataTable = null;
                SortsDataTable = null;
                StyleDataTable = null;
                DrillDownsDataTable = null;
                GroupDataTable = null;
                SourceDataTable = null;
                _FieldTable = null;
                StatisticFuncionts = null;
                TableForFined = null;
                TMPDataTable = null;
                TMPDataTableForExport = null;
                SourceDataTableCopy = null;
                SavedSelectedCellsUfterUpdate = null;
                SavedSelectedRowsUfterUpdate = null;

                //Установите для него свойство DataTable равным нулю - тогда datagridview освободит все ссылки и освободит источник данных.
                treeGridView1.DataTable = null;
                // Assigning a null DataSource can throw during teardown; the exception is
                // swallowed so disposal continues.
                try
                {
                    this.treeGridView1.DataSource = null;
                }
                catch { }

                // The grid is disposed explicitly here, before the designer container.
                treeGridView1.Dispose();
                InstanceRunMacro = null;
                AssemblyRunMacro = null;


                // The quick-search box is cleared only if it was created.
                if (ouQuickSearch1 != null)
                {
                    ouQuickSearch1.ClearQuickSearch();
                }


                components.Dispose();
            }
            base.Dispose(disposing);


        }

    }
}
