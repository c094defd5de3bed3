/*
 * Borderless, topmost popup that shows column 0 of a caller's DataTable in a grid and reports the
 * user's pick through ComboButtonListChoose. The table needs at least five columns: 1 and 2 give
 * the returned text and tag, and 3 and 4 hold optional ARGB text and background colors. A click,
 * Enter or Tab goes through ChooseRow, which reads the current row, raises the event and then
 * hides the form. Alt+B and Escape hide the form and raise the event with empty strings. Hovering
 * makes the row under the pointer current, so the later click or key acts on it.
 */
namespace VELVETRO {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormComboButtonList : Form 
    {
        private TextBox _TextBox;
        private DataTable _DataTable;
        /// <summary>
        /// Area where MouseDown counts as a pick. Load sets it with the form's Location as origin,
        /// and GotFocus replaces it with a box at (0,0). MouseDown ignores clicks while it is
        /// Rectangle.Empty.
        /// </summary>
        public Rectangle dragBoxFromMouseDown;
        private System.ComponentModel.IContainer components;

        public event ComboButtonListChooseEventHandler ComboButtonListChoose;
        protected virtual void OnComboButtonListChoose(ComboButtonListChooseEventArgs e)//定义此类中才可以使用Raise...这个方法
		{
			// With no handler attached, the pick is dropped, but callers still hide the form.
			if(ComboButtonListChoose!=null)
				ComboButtonListChoose(this, e);  		
		}
        public DataGridView dataGridView1;
        /// <summary>
        /// Row under the pointer from the last HitTest. It is -1 over space that is not a row, and
        /// both MouseDown and MouseMove write it.
        /// </summary>
        public int rowIndexFromMouseDown = -1;

        //构造函数
        public FormComboButtonList(ref DataTable pDataTable, TextBox pTextBox)
        {
            // Columns 1 to 4 are hidden by index, so a table with fewer than five columns throws
            // here. Only column 0 stays visible, filling the width.
            _TextBox = pTextBox;
            _DataTable = pDataTable;
            this.InitializeComponent();
            //显示记忆列中的内容
            this.dataGridView1.DataSource = pDataTable;
            dataGridView1.Columns[1].Visible = false;
            dataGridView1.Columns[2].Visible = false;
            dataGridView1.Columns[3].Visible = false;
            dataGridView1.Columns[4].Visible = false;
            dataGridView1.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridView1.GotFocus += new EventHandler(dataGridView1_GotFocus);
        }

        private void dataGridView1_GotFocus(object sender, EventArgs e)
        {
            // Box sized to the form with origin (0,0), which MouseDown tests against grid-relative
            // pointer coordinates.
            this.dragBoxFromMouseDown = new Rectangle(0, 0, this.Width, this.Height);
        }

        private void FormComboButtonList_Load(object sender, EventArgs e)
        {
            this.dragBoxFromMouseDown = new Rectangle(this.Location.X, this.Location.Y, this.Width, this.Height);
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
        }

        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)//单击确定选择
        {
            // HitTest gives -1 for empty space below the last row, and the range check rejects
            // that.
            if (dragBoxFromMouseDown != Rectangle.Empty &&
                dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                rowIndexFromMouseDown = dataGridView1.HitTest(e.X, e.Y).RowIndex;
                if (rowIndexFromMouseDown > -1 && rowIndexFromMouseDown < dataGridView1.RowCount)
                {
                    // ChooseRow reads CurrentCell, so the clicked row must become current first.
                    dataGridView1.CurrentCell = dataGridView1.Rows[rowIndexFromMouseDown].Cells[0];
                    ChooseRow(false, false);
                }
            }
        }

        /// <summary>
        /// The grid row index is used directly as the DataTable row index, with row 0 when no cell
        /// is current. On an empty table, 0 is not below Rows.Count, so the event still fires with
        /// empty text and tag.
        /// </summary>
        private void ChooseRow(bool PressTabKey, bool PressShift)
        {
            int rowIndex = 0;
            if (dataGridView1.CurrentCell != null)
            {
                rowIndex = int.Parse(dataGridView1.CurrentCell.RowIndex.ToString());
            }
            string textValue = "";
            string textTag = "";
            if (rowIndex < _DataTable.Rows.Count)
            {
                textValue = _DataTable.Rows[rowIndex][1].ToString();
                // A DBNull tag passes this test, and its ToString gives an empty string.
                if (_DataTable.Rows[rowIndex][2] != null)
                {
                    textTag = _DataTable.Rows[rowIndex][2].ToString();
                }
            }
            OnComboButtonListChoose(new ComboButtonListChooseEventArgs(textValue, textTag, PressTabKey, PressShift, false, false));
            // Raises the event before hiding, so handlers run while the form is still visible.
            this.Visible = false;
        }

        private void dataGridView1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Alt+B and Escape return early without reading any row. Other keys that are not Enter
            // or Tab fall through to the grid.
            if (e.KeyCode == Keys.B && e.Alt)
            {
                // Hides first, unlike ChooseRow, so handlers see the form already hidden.
                this.Visible = false;
                OnComboButtonListChoose(new ComboButtonListChooseEventArgs("", "", false, false, true, false));
                return;
            }
            if (e.KeyCode == Keys.Escape)
            {
                this.Visible = false;
                OnComboButtonListChoose(new ComboButtonListChooseEventArgs("", "", false, false, false, true));
                return;
            }
            if (e.KeyCode == Keys.Enter) { ChooseRow(false, false); }
            // Tab sets PressTab, and Shift+Tab also sets Shift.
            if (e.KeyCode == Keys.Tab) {
                if (e.Shift)
                {
                    ChooseRow(true, true);
                }
                else
                {
                    ChooseRow(true, false);
                }
            }
        }

        private void dataGridView1_MouseMove(object sender, MouseEventArgs e)
        {
            if (dataGridView1.CurrentCell == null)
            {//可能因结果集空出现此情况
                return;
            }
            // Hovering makes the row under the pointer current and selected, so Enter or a click
            // picks that row.
            rowIndexFromMouseDown = dataGridView1.HitTest(e.X, e.Y).RowIndex;
            if (rowIndexFromMouseDown > -1)
            {
                dataGridView1.CurrentCell = dataGridView1.Rows[rowIndexFromMouseDown].Cells[0];
                dataGridView1.Rows[rowIndexFromMouseDown].Selected = true;
            }
            if (e.Y <= 5)
            {//当移动到控件边缘时,自动向上滚一行
                // Each move event within 5 pixels of the top steps the current row up by one, for
                // example row 3 to row 2. Row 0 stays as it is.
                int cellIndex = dataGridView1.CurrentCell.RowIndex;
                if (cellIndex > 0)
                {
                    cellIndex--;
                    dataGridView1.CurrentCell = dataGridView1.Rows[cellIndex].Cells[0];
                }
            }
        }

        private void FormComboButtonList_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        #region Windows Form Designer generated code
       
       

        //设置单元格颜色.
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Column 3 sets the text color and column 4 the background. Each is unboxed as int, so
            // a value stored as another type such as long throws and the empty catch ignores it. A
            // value of 0 keeps the default color, and -65536 gives opaque red.
            if (!DBNull.Value.Equals(_DataTable.Rows[e.RowIndex][3]))
            {
                try
                {
                    int fontColor = 0;
                    fontColor = (int)_DataTable.Rows[e.RowIndex][3];
                    if (fontColor != 0)
                    {
                        e.CellStyle.ForeColor = Color.FromArgb(fontColor);
                    }
                }
                catch
                {

                }
            }
            if (!DBNull.Value.Equals(_DataTable.Rows[e.RowIndex][4]))
            {
                try
                {
                    int dcolor = 0;
                    dcolor = (int)_DataTable.Rows[e.RowIndex][4];
                    if (dcolor != 0)
                    {
                        e.CellStyle.BackColor = Color.FromArgb(dcolor);
                    }
                }
                catch
                {

                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // After optional components, base disposal also releases the grid as a child control.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a read-only, headerless, full-row-select grid filling a borderless, topmost form
        /// with a minimum size of 235x224 that is hidden from the taskbar. With Manual start
        /// position, the form appears at whatever Location is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            base.SuspendLayout();
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = Color.White;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.GridColor = Color.White;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(235, 224);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.MouseDown += new MouseEventHandler(this.dataGridView1_MouseDown);
            this.dataGridView1.MouseMove += new MouseEventHandler(this.dataGridView1_MouseMove);
            this.dataGridView1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.dataGridView1_PreviewKeyDown);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            base.ClientSize = new Size(235, 224);
            base.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(235, 224);
            base.Name = "FormComboButtonList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.Manual;
            base.TopMost = true;
            base.FormClosing += new FormClosingEventHandler(this.FormComboButtonList_FormClosing);
            base.Load += new EventHandler(this.FormComboButtonList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            base.ResumeLayout(false);
        }
        #endregion
    }
}
