using System;
using System.Data;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
        /// <summary>
        /// Renames the imported table's columns from their translated headers back to the internal
        /// names of the comma separated list, so the import reads them by name.
        /// </summary>
        public void BackTranslateDatatableColumns(string ColumnNamesForImport, DORVOTRO_Interface pDORVOTRO_Interface, string DLL_Name, DataTable ImportedDataTable)
        {
            if (ImportedDataTable == null || String.IsNullOrEmpty(ColumnNamesForImport)) return;
            foreach (string Name in ColumnNamesForImport.Split(','))
            {
                string ColumnName = Name.Trim();
                string Translated = TranslateString(ColumnName, pDORVOTRO_Interface, DLL_Name);
                if (!ImportedDataTable.Columns.Contains(ColumnName) && ImportedDataTable.Columns.Contains(Translated))
                    ImportedDataTable.Columns[Translated].ColumnName = ColumnName;
            }
        }

        /// <summary>
        /// Selects the grid rows whose IDFieldName is one of the comma separated IDs; the first
        /// found becomes the current row.
        /// </summary>
        public void SelectMultipleCellsByID(string IDs, DataTreeGridView pDataTreeGridView, string IDFieldName)
        {
            if (String.IsNullOrEmpty(IDs) || pDataTreeGridView == null) return;
            DataGridView Grid = pDataTreeGridView.treeGridView1;
            bool First = true;
            foreach (string ID in IDs.Split(','))
            {
                int RowIndex = FindInDataGridView(Grid, IDFieldName, ID.Trim(), -1, false);
                if (RowIndex < 0) continue;
                if (First)
                {
                    pDataTreeGridView.CurrentRowIndex = RowIndex;
                    Grid.ClearSelection();
                    First = false;
                }
                Grid.Rows[RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Headers of the equivalent columns name the register currency they are kept in: the
        /// first register currency for "... equivalent", the second for "... equivalent2".
        /// </summary>
        public void ChangeEquivalentColumns(DataGridView pDataGridView, DORVOTRO_Interface pDORVOTRO_Interface, string RegisterCurrencies, GalmeBex.DPCCstruct pDPCCstruct = default(GalmeBex.DPCCstruct))
        {
            if (pDataGridView == null) return;
            string[] Currencies = (RegisterCurrencies ?? "").Split(',');
            foreach (DataGridViewColumn Column in pDataGridView.Columns)
                if (Column.Name.IndexOf("equivalent", StringComparison.OrdinalIgnoreCase) >= 0)
                    Column.HeaderText = ChangeEquivalentColumndName(Column.Name, pDORVOTRO_Interface, Currencies, Column.Name.EndsWith("2") ? 1 : 0);
        }

        /// <summary>
        /// The same headers as captions of an exported table.
        /// </summary>
        public void ChangeEquivalentColumns(DataTable pDataTable, DORVOTRO_Interface pDORVOTRO_Interface, string RegisterCurrencies, GalmeBex.DPCCstruct pDPCCstruct = default(GalmeBex.DPCCstruct))
        {
            if (pDataTable == null) return;
            string[] Currencies = (RegisterCurrencies ?? "").Split(',');
            foreach (DataColumn Column in pDataTable.Columns)
                if (Column.ColumnName.IndexOf("equivalent", StringComparison.OrdinalIgnoreCase) >= 0)
                    Column.Caption = ChangeEquivalentColumndName(Column.ColumnName, pDORVOTRO_Interface, Currencies, Column.ColumnName.EndsWith("2") ? 1 : 0);
        }

        /// <summary>
        /// The translated column name followed by the register currency of the given position.
        /// </summary>
        public string ChangeEquivalentColumndName(string ColumnName, DORVOTRO_Interface pDORVOTRO_Interface, string[] Currencies, int CurrencyIndex)
        {
            string Translated = TranslateString(ColumnName, pDORVOTRO_Interface, "VELVETRO");
            if (Currencies == null || CurrencyIndex >= Currencies.Length || Currencies[CurrencyIndex].Trim() == "") return Translated;
            return Translated + " (" + Currencies[CurrencyIndex].Trim() + ")";
        }
    }
}
