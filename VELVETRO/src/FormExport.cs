/*
 * Builds an export dialog in code and, on OK, copies the chosen format, the trimmed file path and
 * the checkbox answers into its public fields for the caller to read. The radio buttons and two
 * parallel arrays share one index, so SelectedType, Extension and the change handler all derive
 * the format from whichever button is checked. The file box starts as a folder plus the default
 * name and the format's extension, and each format change rewrites only the extension. Cancel
 * closes without touching the public fields. OK closes only when a path is present or the format
 * is Clipboard.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace VELVETRO
{
    /// <summary>
    /// Asks how the grid is exported: format (Excel, XML, CSV, clipboard, text), file, and whether
    /// only the selected records or visible columns go, with relation hyperlinks, and whether the
    /// file is opened afterwards. The grid reads the answers after OK.
    /// </summary>
    public class FormExport : Form
    {
        /// <summary>
        /// Written only by buttonOK_Click, so these fields hold the user's answers only after the
        /// dialog closed with DialogResult.OK.
        /// </summary>
        public ExportTypeENUM ResultExportType;
        public string ExportFilePathAndName = "";
        public bool ExportSelectedRecords;
        public bool AdddRelationHyperlins;
        public bool ExportVisibleColumns;
        public bool ShowExportedFile;

        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private string ExportFileNameDefault;
        private RadioButton[] radioButtons;
        /// <summary>
        /// Parallel to radioTexts and to the radioButtons array built from both: index i is one
        /// button, its label and its format, so reordering one array alone mislabels the formats.
        /// </summary>
        private ExportTypeENUM[] radioTypes = { ExportTypeENUM.ExportTypeToExcell, ExportTypeENUM.ExportTypeToXML, ExportTypeENUM.ExportTypeToCSV, ExportTypeENUM.ExportTypeToClipboard, ExportTypeENUM.ExportTypeToTxt };
        private string[] radioTexts = { "Excel", "XML", "CSV", "Clipboard", "Text" };
        private TextBox textBoxFile;
        private CheckBox checkBoxShowExportFile;
        private CheckBox checkBoxExportSelectedRecords;
        private CheckBox checkBoxAddRelationHyperlinks;
        private CheckBox checkBoxExportVisibleColumns;

        public FormExport(string pExportFileNameDefault, DataTable pSourceDataTable, DORVOTRO_Interface pDORVOTRO_Interface,
            bool ExistsTreeColumn, string AutoIncrementFieldName, ExportTypeENUM pExportType, string pExportFileName,
            bool ShowExportFileIsVisible, bool ShowExportFileValue,
            bool ExportSelectedRecordsIsVisible, bool ExportSelectedRecordsValue,
            bool AddRelationHyperlinks, bool ExportVisibleColumnsIsVisible, bool ExportVisibleColumnsValue)
        {
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            ExportFileNameDefault = String.IsNullOrEmpty(pExportFileNameDefault) ? "Export" : pExportFileNameDefault;

            Name = "FormExport";
            Text = "Export";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 250);

            radioButtons = new RadioButton[radioTypes.Length];
            for (int i = 0; i < radioTypes.Length; i++)
            {
                radioButtons[i] = new RadioButton();
                radioButtons[i].Text = radioTexts[i];
                // Buttons sit 80 pixels apart from x = 12, so the fifth (i = 4) starts at 332 and
                // ends at 410, inside the 420-pixel client width.
                radioButtons[i].Location = new Point(12 + i * 80, 12);
                radioButtons[i].Width = 78;
                // Checked is set before the handler is attached, so this initial state does not
                // run radioButton_CheckedChanged.
                radioButtons[i].Checked = radioTypes[i] == pExportType;
                radioButtons[i].CheckedChanged += new EventHandler(radioButton_CheckedChanged);
                Controls.Add(radioButtons[i]);
            }
            // A format missing from radioTypes leaves every button unchecked, so Excel is checked
            // instead. Its handler returns early because textBoxFile does not exist yet.
            if (Array.IndexOf(radioTypes, pExportType) < 0) radioButtons[0].Checked = true;

            textBoxFile = new TextBox();
            textBoxFile.Location = new Point(12, 44);
            textBoxFile.Width = 360;
            Button buttonBrowse = new Button();
            buttonBrowse.Text = "...";
            buttonBrowse.Location = new Point(378, 43);
            buttonBrowse.Width = 30;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            Controls.Add(textBoxFile);
            Controls.Add(buttonBrowse);

            checkBoxShowExportFile = AddCheckBox("Open the exported file", 76, ShowExportFileIsVisible, ShowExportFileValue);
            checkBoxExportSelectedRecords = AddCheckBox("Export selected records only", 102, ExportSelectedRecordsIsVisible, ExportSelectedRecordsValue);
            checkBoxExportVisibleColumns = AddCheckBox("Export visible columns only", 128, ExportVisibleColumnsIsVisible, ExportVisibleColumnsValue);
            // Visibility is fixed to true, so this option is always offered and buttonOK_Click
            // reads it without a visibility check.
            checkBoxAddRelationHyperlinks = AddCheckBox("Add relation hyperlinks", 154, true, AddRelationHyperlinks);

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Location = new Point(252, 210);
            // OK has no DialogResult of its own, so Enter or a click only runs buttonOK_Click,
            // which decides whether the form closes.
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.Location = new Point(333, 210);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;

            // Only the folder of pExportFileName is kept, and the name always comes from
            // ExportFileNameDefault. For example, "C:\Data\old.csv" with default "Orders" and
            // Excel checked gives "C:\Data\Orders.xlsx". GetDirectoryName can return null, hence
            // the empty-string fallback.
            string folder = String.IsNullOrEmpty(pExportFileName) ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : Path.GetDirectoryName(pExportFileName);
            textBoxFile.Text = Path.Combine(folder ?? "", ExportFileNameDefault + Extension(SelectedType()));
        }

        private CheckBox AddCheckBox(string text, int top, bool visible, bool value)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Text = text;
            checkBox.Location = new Point(12, top);
            checkBox.Width = 380;
            checkBox.Visible = visible;
            checkBox.Checked = value;
            Controls.Add(checkBox);
            return checkBox;
        }

        private ExportTypeENUM SelectedType()
        {
            for (int i = 0; i < radioButtons.Length; i++)
                if (radioButtons[i].Checked) return radioTypes[i];
            return radioTypes[0];
        }

        private static string Extension(ExportTypeENUM type)
        {
            switch (type)
            {
                case ExportTypeENUM.ExportTypeToExcell: return ".xlsx";
                case ExportTypeENUM.ExportTypeToXML: return ".xml";
                case ExportTypeENUM.ExportTypeToCSV: return ".csv";
                // Clipboard falls here too, so it gets ".txt" as well.
                default: return ".txt";
            }
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being unchecked as well as the one being
            // checked, and only the newly checked one acts. The null check covers calls made while
            // the constructor is still building controls.
            if (textBoxFile == null || !((RadioButton)sender).Checked) return;
            textBoxFile.Enabled = SelectedType() != ExportTypeENUM.ExportTypeToClipboard;
            // Only the extension is swapped: "C:\x\Export.xlsx" becomes "C:\x\Export.csv" when CSV
            // is chosen, and an empty box stays empty.
            if (textBoxFile.Text != "")
                textBoxFile.Text = Path.ChangeExtension(textBoxFile.Text, Extension(SelectedType()));
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = textBoxFile.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                textBoxFile.Text = dialog.FileName;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            ResultExportType = SelectedType();
            ExportFilePathAndName = textBoxFile.Text.Trim();
            // Returning without setting DialogResult keeps the dialog open for a path, but the two
            // fields above already hold the new values.
            if (ResultExportType != ExportTypeENUM.ExportTypeToClipboard && ExportFilePathAndName == "")
                return;
            // A hidden checkbox always yields false, whatever Checked value the caller gave it.
            ShowExportedFile = checkBoxShowExportFile.Visible && checkBoxShowExportFile.Checked;
            ExportSelectedRecords = checkBoxExportSelectedRecords.Visible && checkBoxExportSelectedRecords.Checked;
            ExportVisibleColumns = checkBoxExportVisibleColumns.Visible && checkBoxExportVisibleColumns.Checked;
            AdddRelationHyperlins = checkBoxAddRelationHyperlinks.Checked;
            // Setting DialogResult on a modal form closes it and hands OK back to ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
