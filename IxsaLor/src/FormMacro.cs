/*
 * Loads one named macro from the active database, binds its code table to a grid, and writes the
 * edited rows back when Save is clicked. The grid edits MyMacro.MacroCode directly, so Save
 * renumbers and stores the same table the constructor loaded. Load and save failures both go to
 * the shared error dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace IxsaLor
{
    /// <summary>
    /// Code editor of one macro: its rows (Variable, Command line, Comment) in a grid, saved with
    /// the macro. It takes the caller's form table, selected rows, DPCC and selected cells in the
    /// order every caller passes them.
    /// </summary>
    public class FormMacro : Form
    {
        DataBase ActiveDatabase;
        DORVOTRO_Interface MyORIS_Interface;
        string MacroName;

        Macro MyMacro = new Macro();
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

        DataGridView dataGridView1;
        ToolStrip toolStrip1;
        ToolStripButton toolStripButtonSave;

        public FormMacro(DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pMacroName, ref DataTable pFormDataTable,
            ref DataTable pSelectedRowsDataTable, DPCC pFormDPCC, ref DataTable pSelectedCellsDataTable)
        {
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pORIS_Interface;
            MacroName = pMacroName;

            // This must run before the grid is touched below, because it creates dataGridView1.
            InitializeComponent();
            this.Text = MacroName;

            MyMacro.Visualisation = ActiveDatabase.OwnerApp;
            // On a failed load the error is shown and the constructor returns early, so the grid
            // stays unbound and the form is not translated.
            if (!MyMacro.Get(MacroName, ActiveDatabase, ""))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            dataGridView1.DataSource = MyMacro.MacroCode;
            foreach (DataGridViewColumn Column in dataGridView1.Columns)
            {
                // Every column except these four exact names is hidden.
                Column.Visible = Column.Name == "Variable" || Column.Name == "Command line" || Column.Name == "Comment" || Column.Name == "Result";
            }
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited so its value reaches MacroCode before
            // renumbering.
            dataGridView1.EndEdit();
            // Rows keep the order of the grid.
            for (int i = 0; i < MyMacro.MacroCode.Rows.Count; i++)
            {
                // Deleted rows are skipped because writing to a deleted DataRow throws, but they
                // still use up an index: rows A, deleted B, C get 0 and 2.
                if (MyMacro.MacroCode.Rows[i].RowState != DataRowState.Deleted)
                {
                    MyMacro.MacroCode.Rows[i]["SequenceNumber"] = i;
                }
            }
            if (!MyMacro.Update("", false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonSave = new ToolStripButton();
            this.dataGridView1 = new DataGridView();
            this.SuspendLayout();
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Text = "Save";
            this.toolStripButtonSave.Click += new EventHandler(this.toolStripButtonSave_Click);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButtonSave });
            this.toolStrip1.Name = "toolStrip1";
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.ClientSize = new Size(760, 480);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FormMacro";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
