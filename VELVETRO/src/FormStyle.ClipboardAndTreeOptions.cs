/*
 * Handlers on the style-editing form that copy the grid style to and from the clipboard, open a
 * dialog to save it to a database, and apply display options such as clipboard header mode, header
 * height, selection mode and tree collapse level directly to the previewed grid. Most handlers
 * return at once while FormAlreadyActivated is false, so setting controls from code does not
 * reapply options. The collapse checkbox and the collapse level clear that flag while they update
 * each other's control, which keeps the two in step without re-entering. The style text comes from
 * GetGridStyle, built from the grid and the form's underscore fields, and SetGridStyle reads it
 * back, writing those fields by reference.
 */
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TreeGridViewLib;

namespace VELVETRO
{
    public partial class FormStyle : Form
    {
        private void updateDatabaseStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without the compact or the server database there is nowhere to save the style.
            if ((IsDBCe == false) && (IsDB == false)) return;

            string GridStyle = "";
            // Built from the same arguments as the clipboard copy below, so the text saved here
            // matches what would be copied.
            GridStyle = MyVELVETRO_Tools.GetGridStyle(_dataGridView, _StatisticFuncionts, _ShowRowHeadeNumber, _EvenRowBackColor, _TreeColumnName, _ImageColumnNameForTreeColumn, _ShowStatistic, true, true, false, _ShowCollapsedTree, _ShowCheckBoxInGridPreview, _CollapsLevel);

            FormLoadSaveStyle MyFormLoadSaveStyle;
            // When both flags are set, the compact database is used.
            if (IsDBCe == true)
            {
                MyFormLoadSaveStyle = new FormLoadSaveStyle(true, StyleTypeENUM.GridStyle, StyleName, GridStyle, DBCeConnection, MyDORVOTRO_Interface);
            }
            else
            {
                if (IsDB == true)
                {
                    MyFormLoadSaveStyle = new FormLoadSaveStyle(true, StyleTypeENUM.GridStyle, StyleName, GridStyle, DBConnection, MyDORVOTRO_Interface);
                }
                else
                {
                    return;
                }
            }
            // Owning the dialog by the parent form keeps it above that form while it is modal.
            MyFormLoadSaveStyle.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormLoadSaveStyle.ShowDialog();
        }

        private void comboBoxImageColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            // The "--NotSet--" entry clears the image column instead of looking it up.
            if (comboBoxImageColumn.Text == "--NotSet--")
            {
                _ImageColumnNameForTreeColumn = "";
                return;
            }
            // The combo shows the display Name, but the style stores OriginalName, so the row is
            // looked up first; if no row matches (-1), the field keeps its earlier value.
            int Row = MyORIS_Tools.FindInDataTable(StyleTypes, "Name", comboBoxImageColumn.Text, 0, false);
            if (Row != -1) _ImageColumnNameForTreeColumn = StyleTypes.Rows[Row]["OriginalName"].ToString();
        }

        private void treeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Only the IsAutoIncrement column gets an icon: a row with a non-empty
                // OriginalName and a SourceIndex equal to SourceIndexAutoinc shows image 1 of
                // imageList1 as bytes, and every other row shows the empty image. An exception
                // while reading the cells leaves the value unchanged.
                if (treeGridView1.Columns[e.ColumnIndex].Name == "IsAutoIncrement")
                {
                    if ((treeGridView1.Rows[e.RowIndex].Cells["OriginalName"].Value.ToString() != "") && (treeGridView1.Rows[e.RowIndex].Cells["SourceIndex"].Value.ToString() == SourceIndexAutoinc.ToString()))
                    {
                        e.Value = MyORIS_Tools.imageToByteArray(imageList1.Images[1], "");
                    }
                    else
                    {
                        e.Value = VELVETRO.Properties.Resources.EmptyImage;
                    }
                }
            }
            catch 
            {;}
        }

#region " Saving and Loading GridStyle "

        private void loadToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string GridStyle = MyVELVETRO_Tools.GetGridStyle(_dataGridView, _StatisticFuncionts, _ShowRowHeadeNumber, _EvenRowBackColor, _TreeColumnName, _ImageColumnNameForTreeColumn, _ShowStatistic, true, true, false, _ShowCollapsedTree, _ShowCheckBoxInGridPreview, _CollapsLevel);
            // An empty style leaves the clipboard as it was.
            if (GridStyle != "")
            {
                Clipboard.SetText(GridStyle, TextDataFormat.UnicodeText);
            }
        }

        private void loadFromClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The clipboard text is kept in GriStyleXML before it is applied.
            GriStyleXML = Clipboard.GetText(TextDataFormat.UnicodeText);

            // Stores openFileDialog1's current file name under this table's StyleFile setting.
            MyVELVETRO_Tools.SetSetting("CurrentExportImport", TableName + "/StyleFile", openFileDialog1.FileName, MyDORVOTRO_Interface);

            // SetEmptyStyle runs before the text is applied, and SetGridStyle then writes the
            // option fields back through its ref parameters.
            SetEmptyStyle();
            MyVELVETRO_Tools.SetGridStyle(_dataGridView, _StatisticFuncionts, ref _ShowRowHeadeNumber, ref _EvenRowBackColor, ref _TreeColumnName, ref _ImageColumnNameForTreeColumn, ref _ShowStatistic, GriStyleXML, false, ref NewColumnsList, ref _ShowCollapsedTree, ref _ShowCheckBoxInGridPreview, ref _CollapsLevel);

            // The property table is refilled from the restyled grid, and AcceptChanges then marks
            // its rows unchanged.
            FillPropertiesFromDatGridView();
            _DataTable.AcceptChanges();
            ReorderColumns(0);
        }

#endregion " Saving and Loading GridStyle"

        private void SetAutoFit()
        {
            if (treeGridView1 != null)
            {
                // Column widths 9 and 3 come from "Form options" settings keyed by form name plus
                // Width1 or Width2; an empty setting leaves the width as it is.
                string StyleWidth = MyVELVETRO_Tools.GetSetting("Form options", this.Name + "Width1", "", MyDORVOTRO_Interface, false);
                string StyleForImageColWidth = MyVELVETRO_Tools.GetSetting("Form options", this.Name + "Width2", "", MyDORVOTRO_Interface, false);
                if (StyleWidth != "") treeGridView1.Columns[9].Width = MyORIS_Tools.GetIntValue(StyleWidth);
                if (StyleForImageColWidth != "") treeGridView1.Columns[3].Width = MyORIS_Tools.GetIntValue(StyleForImageColWidth);
            }
        }

        private void checkBox9_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            // Checked always includes header text when copying; unchecked uses the automatic
            // header choice.
            if (checkBox9.Checked == true) _dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            else _dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;
        }

        private void comboBox8_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            MyVELVETRO_Tools.SetColumnHeadersHeightSizeMode(_dataGridView, comboBox8.Text.ToString());
        }

        private void checkBoxShowCollapsedTree_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            if (checkBoxShowCollapsedTree.Checked == true)
            {
                _dataGridView.CollapseAll();
            }
            else
            {
                _dataGridView.ExpandAll();
            }
            _ShowCollapsedTree = checkBoxShowCollapsedTree.Checked;

            // The flag is cleared so that setting the level to -1 does not run the level handler,
            // which would collapse or expand the tree again.
            FormAlreadyActivated = false;
            _CollapsLevel = -1;
            numericUpDownCollapsLevel.Value = -1;
            FormAlreadyActivated = true;
        }

        private void checkBoxShowCheckBoxInGridPreview_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            _ShowCheckBoxInGridPreview = checkBoxShowCheckBoxInGridPreview.Checked;
        }

        private void FormStyle_FormClosed(object sender, FormClosedEventArgs e)
        {
            StyleTypes = null;

            _DataTable = null;
            _FieldTable = null;
            _Statistics = null;
            _StatisticFuncionts = null;
            _StatisticsSavedForRestore = null;
        }

        private void numericUpDownCollapsLevel_ValueChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            // Collapse levels only apply when the grid has a "Level" column.
            bool IsHaveLevel = MyVELVETRO_Tools.IsColumnExists(_dataGridView, "Level");
            if (IsHaveLevel == false) return;

            FormAlreadyActivated = false;
            _CollapsLevel = numericUpDownCollapsLevel.Value;
            // Example: a level of 0 or -1 collapses everything and checks the box; a level of 2
            // expands to level 2 and unchecks it.
            if (_CollapsLevel <= 0)
            {
                checkBoxShowCollapsedTree.Checked = true;
                _ShowCollapsedTree = true;
                _dataGridView.CollapseAll();
            }
            else
            {
                checkBoxShowCollapsedTree.Checked = false;
                _ShowCollapsedTree = false;
                _dataGridView.ExpandToLevel(_CollapsLevel);
            }

            FormAlreadyActivated = true;
        }

        private void checkBoxFullRowSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            try
            {
                if (checkBoxFullRowSelect.Checked == true)
                {
                    _dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                }
                else
                {
                    _dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                }

                // Moving the current cell to null and back to the same cell refreshes the
                // selection under the new mode; with no current row the exception is caught and
                // only the mode change stays.
                int CurrentRow = _dataGridView.CurrentRow.Index;
                int CurrentColumn = _dataGridView.CurrentCell.ColumnIndex;
                _dataGridView.CurrentCell = null;
                _dataGridView.CurrentCell = _dataGridView.Rows[CurrentRow].Cells[CurrentColumn];
            }
            catch { ;}
        }

        private void toolStripButtonArrowDown_Click(object sender, EventArgs e)
        {
            // Keeps numericUpDown3 within 0 to ColumnCount - 1; with 5 columns it stops at 4.
            if (numericUpDown3.Value < _dataGridView.ColumnCount - 1)
            {
                numericUpDown3.Value = numericUpDown3.Value + 1;
            }
        }

        private void toolStripButtonArrowUp_Click(object sender, EventArgs e)
        {
            if (numericUpDown3.Value > 0)
            {
                numericUpDown3.Value = numericUpDown3.Value - 1;
            }
        }

        private void checkBoxQuickSearchInGridBySelectedColumn_CheckedChanged(object sender, EventArgs e)
        {
            // Apart from the activation check, this handler does nothing.
            if (!FormAlreadyActivated) return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Releases the designer-created components before the base form disposes.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
