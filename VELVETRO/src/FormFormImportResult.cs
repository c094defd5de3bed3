/*
 * Shows imported data read-only, with one tab and grid per table, and lets a double click on a row
 * move the caller's grid to the record with the same ID. Every constructor overload funnels into
 * the last one: a lone table becomes a DataSet, and a single column-name string becomes a
 * one-element array. The grids are bound straight to the tables of ResultDataSet, so callers
 * reading that field see the same objects the form displays.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace VELVETRO
{
    /// <summary>
    /// The result of an import: the imported rows with OA_ImportSucceeded, OA_ImportErrorCode and
    /// OA_ImportErrorDescriprion. A double click on an imported row shows that record in the
    /// caller's grid (by IDFieldName).
    /// </summary>
    public class FormFormImportResult : Form
    {
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private DataTreeGridView CallerDataTreeGridView;
        private string IDFieldName;
        /// <summary>
        /// Stored from the constructor and exposed as given, since nothing in this form changes
        /// them.
        /// </summary>
        public bool InsertImportedRecords;
        public string[] ColumnNamesForImport;
        public DataSet ResultDataSet;
        private TabControl tabControl1;

        /// <summary>
        /// A single column-name string becomes a one-element array, and null becomes an array
        /// holding one empty string, never a null array.
        /// </summary>
        public FormFormImportResult(DataTable pImportedDataTable, DORVOTRO_Interface pDORVOTRO_Interface, DataTreeGridView pDataTreeGridView, string pIDFieldName,
            bool pInsertImportedRecords = true, string pColumnNamesForImport = "", string pHeaderText = "")
            : this(ToDataSet(pImportedDataTable), pDORVOTRO_Interface, pDataTreeGridView, pIDFieldName, pInsertImportedRecords, new string[] { pColumnNamesForImport ?? "" }, pHeaderText)
        {
        }

        public FormFormImportResult(DataTable pImportedDataTable, DORVOTRO_Interface pDORVOTRO_Interface, DataTreeGridView pDataTreeGridView, string pIDFieldName,
            bool pInsertImportedRecords, string[] pColumnNamesForImport, string pHeaderText = "")
            : this(ToDataSet(pImportedDataTable), pDORVOTRO_Interface, pDataTreeGridView, pIDFieldName, pInsertImportedRecords, pColumnNamesForImport, pHeaderText)
        {
        }

        public FormFormImportResult(DataSet pImportedDataSet, DORVOTRO_Interface pDORVOTRO_Interface, DataTreeGridView pDataTreeGridView, string pIDFieldName,
            bool pInsertImportedRecords = true, string pColumnNamesForImport = "", string pHeaderText = "")
            : this(pImportedDataSet, pDORVOTRO_Interface, pDataTreeGridView, pIDFieldName, pInsertImportedRecords, new string[] { pColumnNamesForImport ?? "" }, pHeaderText)
        {
        }

        public FormFormImportResult(DataSet pImportedDataSet, DORVOTRO_Interface pDORVOTRO_Interface, DataTreeGridView pDataTreeGridView, string pIDFieldName,
            bool pInsertImportedRecords, string[] pColumnNamesForImport, string pHeaderText = "")
        {
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            CallerDataTreeGridView = pDataTreeGridView;
            IDFieldName = pIDFieldName;
            InsertImportedRecords = pInsertImportedRecords;
            ColumnNamesForImport = pColumnNamesForImport;
            // A null data set becomes an empty one, which yields a form with no tabs.
            ResultDataSet = pImportedDataSet ?? new DataSet();

            tabControl1 = new TabControl();
            tabControl1.Dock = DockStyle.Fill;
            foreach (DataTable table in ResultDataSet.Tables)
            {
                TabPage page = new TabPage(table.TableName);
                DataGridView grid = new DataGridView();
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                grid.DataSource = table;
                grid.CellDoubleClick += new DataGridViewCellEventHandler(grid_CellDoubleClick);
                page.Controls.Add(grid);
                tabControl1.TabPages.Add(page);
            }
            Controls.Add(tabControl1);
            Name = "FormFormImportResult";
            Text = "Import result" + (String.IsNullOrEmpty(pHeaderText) ? "" : ": " + pHeaderText);
            Size = new Size(800, 450);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }

        private static DataSet ToDataSet(DataTable table)
        {
            DataSet ds = new DataSet();
            if (table != null)
            {
                // A DataTable can belong to only one DataSet, and adding one that already has an
                // owner throws, so such a table is copied. A table without an owner is added
                // itself and from then on belongs to the new set.
                if (table.DataSet != null) table = table.Copy();
                ds.Tables.Add(table);
            }
            return ds;
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            // Row index -1 is the header row. Without a caller grid or an ID field name there is
            // nothing to move to.
            if (e.RowIndex < 0 || CallerDataTreeGridView == null || String.IsNullOrEmpty(IDFieldName)) return;
            DataRowView row = grid.Rows[e.RowIndex].DataBoundItem as DataRowView;
            // Tables lacking the ID column are ignored, so only tables that carry it link back to
            // the caller's grid.
            if (row == null || !row.Row.Table.Columns.Contains(IDFieldName)) return;
            int ID;
            // The ID cell must parse as an Int32: a cell holding "42" calls SetCurrentCellByID(42,
            // IDFieldName), while DBNull, which prints as an empty string, or a non-number does
            // nothing.
            if (Int32.TryParse(row[IDFieldName].ToString(), out ID))
                CallerDataTreeGridView.SetCurrentCellByID(ID, IDFieldName);
        }
    }
}
