using System;
using System.Data;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace VELVETRO
{
    public partial class VELVETRO_Tools
    {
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
