/*
 * Writes a value, and optionally a matching ID value, into one row of a wizard table's grid source
 * data table, either an existing row or a freshly appended one.
 */
using System.Data;
using System.Windows.Forms;
using OA_InterfaceTools;
using VELVETRO;
using IxsaLor;
using TreeGridViewLib;
using DevExpress.XtraReports.UI;
using OA_BusinessObject;
using JaldaDor;
using MelroRo;
namespace IxsaLor
{
    public partial class FormWizard : Form
    {
        private void SetFiledValues(int IDIndex, int WizardTableID, int pGridRowIndex, string ColumnName, string IDColumnName, string ColumnValue, string IDColumnValue)
        {
            int gridRowIndex = pGridRowIndex;
            DataRow dataRow;
            // Any exception, such as an unknown column name, is caught and discarded.
            try
            {
                if (IDIndex != 0)
                {
                    dataRow = this.oucTablePrompt[WizardTableID].dataTreeGridView1.SourceDataTable.NewRow();
                    this.oucTablePrompt[WizardTableID].dataTreeGridView1.SourceDataTable.Rows.Add(dataRow);
                    // The new row is last, so with three rows after the add, the target index is
                    // 2.
                    gridRowIndex = this.oucTablePrompt[WizardTableID].dataTreeGridView1.SourceDataTable.Rows.Count - 1;
                }

               this.oucTablePrompt[WizardTableID].dataTreeGridView1.SourceDataTable.Rows[gridRowIndex][ColumnName] = ColumnValue;
                // The ID column is written only when both its name and value are non-empty.
                if (IDColumnName != "" && IDColumnValue != "")
                {
                    this.oucTablePrompt[WizardTableID].dataTreeGridView1.SourceDataTable.Rows[gridRowIndex][IDColumnName] = IDColumnValue; 
                }
            }
            catch { }
        }
    }
}
