/*
 * Builds a two-tab import dialog: a Standard tab with format, file and the insert-or-replace
 * choice, and a Macros tab listing the MenuText of each macro row. On OK, the tab in front decides
 * which public fields are filled: the standard fields from the controls, or MacroName from the
 * Macro column of the selected row. Because list positions equal row positions, the list index
 * picks the macro row directly. The dialog closes only when the chosen path has the input it
 * needs, and otherwise stays open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace VELVETRO
{
    /// <summary>
    /// Asks what is imported: the standard import of a file (format, file, insert or replace) or
    /// one of the form's import macros. The grid reads the answers after OK.
    /// </summary>
    public class FormImport : Form
    {
        /// <summary>
        /// Defaults come from the constructor. buttonOK_Click overwrites only the fields of the
        /// path taken, so after a macro choice the standard fields keep their earlier values.
        /// </summary>
        public bool IsStandard = true;
        public bool InsertImportedRecords;
        public bool ReplaceImportedRecords;
        public ExportTypeENUM exportType;
        public string ImportFilePathAndName = "";
        public string MacroName = "";

        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private DataTable ImportMacrosDataTable;
        private TabControl tabControl1;
        private ComboBox comboBoxType;
        private TextBox textBoxFile;
        private RadioButton radioButtonInsert;
        private RadioButton radioButtonReplace;
        private ListBox listBoxMacros;
        /// <summary>
        /// Same order as the combo items added below, so comboBoxType.SelectedIndex indexes this
        /// array.
        /// </summary>
        private ExportTypeENUM[] types = { ExportTypeENUM.ExportTypeToExcell, ExportTypeENUM.ExportTypeToXML, ExportTypeENUM.ExportTypeToCSV, ExportTypeENUM.ExportTypeToClipboard, ExportTypeENUM.ExportTypeToTxt };

        public FormImport(DORVOTRO_Interface pDORVOTRO_Interface, string pImportFileNameDefault, bool pInsertImportedRecords, bool pReplaceImportedRecords,
            ExportTypeENUM pExportType, DataTable pImportMacrosDataTable, bool ShowStandardImportPage = true, bool ShowMacroImportPage = true)
        {
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // A null macro table becomes an empty one, which keeps the Macros tab hidden.
            ImportMacrosDataTable = pImportMacrosDataTable ?? new DataTable();
            InsertImportedRecords = pInsertImportedRecords;
            ReplaceImportedRecords = pReplaceImportedRecords;
            exportType = pExportType;

            Name = "FormImport";
            Text = "Import";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 230);

            tabControl1 = new TabControl();
            tabControl1.Location = new Point(0, 0);
            tabControl1.Size = new Size(420, 190);
            TabPage pageStandard = new TabPage("Standard");
            comboBoxType = new ComboBox();
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.Items.AddRange(new object[] { "Excel", "XML", "CSV", "Clipboard", "Text" });
            // A format not in the list gives IndexOf -1, which Math.Max turns into 0, Excel.
            comboBoxType.SelectedIndex = Math.Max(0, Array.IndexOf(types, pExportType));
            comboBoxType.Location = new Point(8, 10);
            textBoxFile = new TextBox();
            textBoxFile.Location = new Point(8, 40);
            textBoxFile.Width = 360;
            textBoxFile.Text = pImportFileNameDefault ?? "";
            Button buttonBrowse = new Button();
            buttonBrowse.Text = "...";
            buttonBrowse.Location = new Point(372, 39);
            buttonBrowse.Width = 30;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            radioButtonInsert = new RadioButton();
            radioButtonInsert.Text = "Insert imported records";
            radioButtonInsert.Location = new Point(8, 72);
            radioButtonInsert.Width = 300;
            // Insert wins unless only replace was asked for: false/false and true/true both check
            // Insert, and only false/true checks Replace.
            radioButtonInsert.Checked = pInsertImportedRecords || !pReplaceImportedRecords;
            radioButtonReplace = new RadioButton();
            radioButtonReplace.Text = "Replace records";
            radioButtonReplace.Location = new Point(8, 98);
            radioButtonReplace.Width = 300;
            // Exactly one of the two ends up checked, the opposite of Insert's state.
            radioButtonReplace.Checked = !radioButtonInsert.Checked;
            pageStandard.Controls.AddRange(new Control[] { comboBoxType, textBoxFile, buttonBrowse, radioButtonInsert, radioButtonReplace });
            TabPage pageMacro = new TabPage("Macros");
            listBoxMacros = new ListBox();
            listBoxMacros.Dock = DockStyle.Fill;
            // Without a MenuText column the list stays empty, so no macro can be selected and OK
            // on that tab does nothing.
            if (ImportMacrosDataTable.Columns.Contains("MenuText"))
                foreach (DataRow row in ImportMacrosDataTable.Rows)
                    listBoxMacros.Items.Add(row["MenuText"].ToString());
            pageMacro.Controls.Add(listBoxMacros);
            if (ShowStandardImportPage) tabControl1.TabPages.Add(pageStandard);
            // The Macros tab appears only when there are macro rows, so with
            // ShowStandardImportPage false and no rows the control has no tabs at all.
            if (ShowMacroImportPage && ImportMacrosDataTable.Rows.Count > 0) tabControl1.TabPages.Add(pageMacro);
            Controls.Add(tabControl1);

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Location = new Point(252, 198);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.Location = new Point(333, 198);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.FileName = textBoxFile.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                textBoxFile.Text = dialog.FileName;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The tab is recognised by its caption. With no tabs, SelectedTab is null and the
            // standard path is taken.
            IsStandard = tabControl1.SelectedTab == null || tabControl1.SelectedTab.Text == "Standard";
            if (IsStandard)
            {
                // Math.Max guards against SelectedIndex -1, which maps to Excel.
                exportType = types[Math.Max(0, comboBoxType.SelectedIndex)];
                ImportFilePathAndName = textBoxFile.Text.Trim();
                InsertImportedRecords = radioButtonInsert.Checked;
                ReplaceImportedRecords = radioButtonReplace.Checked;
                // Returning here keeps the dialog open for a path, though the fields above already
                // took the new values.
                if (exportType != ExportTypeENUM.ExportTypeToClipboard && ImportFilePathAndName == "")
                    return;
            }
            else
            {
                if (listBoxMacros.SelectedIndex < 0 || !ImportMacrosDataTable.Columns.Contains("Macro"))
                    return;
                // List index i is row i of ImportMacrosDataTable, because the list was filled from
                // the rows in order.
                MacroName = ImportMacrosDataTable.Rows[listBoxMacros.SelectedIndex]["Macro"].ToString();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
