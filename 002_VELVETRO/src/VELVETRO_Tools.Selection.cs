using System.Data;
using OA_InterfaceOptions;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
        /// <summary>
        /// Selects the grid rows whose IDFieldName value is one of the comma-separated IDs, as a
        /// chooser restores the IDs it was opened with.
        /// </summary>
        public void SelectMultipleCellsByID(string IDs, DataTreeGridView pDataTreeGridView, string IDFieldName)
        {
            if (IDs == null || IDs.Trim() == "") return;
            pDataTreeGridView.treeGridView1.ClearSelection();
            foreach (string ID in IDs.Split(','))
            {
                int RowIndex = FindInDataGridView(pDataTreeGridView.treeGridView1, IDFieldName, ID.Trim(), -1, false);
                if (RowIndex >= 0) pDataTreeGridView.treeGridView1.Rows[RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Gives the columns of an imported table their own names back when the file carries the
        /// translated headers: each name of ColumnNames (comma-separated) whose translation is a
        /// column of the table renames that column.
        /// </summary>
        public void BackTranslateDatatableColumns(string ColumnNames, DORVOTRO_Interface pDORVOTRO_Interface, string DLL_Name, DataTable ImportedDataTable)
        {
            foreach (string Name in ColumnNames.Split(','))
            {
                string Translated = TranslateString(Name, pDORVOTRO_Interface, DLL_Name);
                if (Translated != Name && ImportedDataTable.Columns.Contains(Translated) && !ImportedDataTable.Columns.Contains(Name))
                {
                    ImportedDataTable.Columns[Translated].ColumnName = Name;
                }
            }
        }
    }
}
