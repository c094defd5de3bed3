/*
 * Handles grid events raised by the wizard's table prompts and provides row lookups for its page
 * layout. Each handler finds per-column settings in WizardTableColumnProperties or
 * WizardTableComboValues by table name, page number and column name. Handlers record the last
 * edited cell in the WizardVariablesAndTablesForShow row and report events through OnUpdateStatus
 * as colon-separated strings. e.WizardID indexes WizardVariablesAndTablesForShow rows and
 * e.WizardTableID indexes oucTablePrompt, so both must be in range. The page number placed in each
 * message is the stored PageNumber plus one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VELVETRO;

namespace IxsaLor
{
    public partial class FormWizard: Form
    {
        /// <summary>
        /// Refreshes the grid, points it at the clicked column, reports
        /// "Objectype:VariableName:Column:ButtonClick:page", then marks the edit as finished.
        /// </summary>
        private void dataTreeGridTextBoxButtonButtonClick(object sender, TextBoxButtonEventArgs e)
        {
            oucTablePrompt[e.WizardTableID].dataTreeGridView1.Refresh();
            this.oucTablePrompt[e.WizardTableID].dataTreeGridView1.CurrentColumnIndex = e.ColumnIndex;

            // int.Parse throws if the stored PageNumber is not an integer string; a stored 0
            // becomes "1".
            string Name = (int.Parse(WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1).ToString();
            string s = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"] + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"] + ":" + (e.ColumnName.ToString()) + ":" + "ButtonClick" + ":" + Name;
            ProgressEventArgs arg = new ProgressEventArgs(s);
            OnUpdateStatus(this, arg);
            e.FinishEditing = true;
        }

        private void dataTreeGridComboButtonComboButtonButtonClick(object sender, ComboBoxButtonEventArgs e)
        {
            // Items are cleared first, so a column with no combo row shows an empty list rather
            // than stale values.
            e.CellComboBox.Items.Clear();
                DataRow[] dataRow;

                dataRow = WizardTableComboValues.Select("[TableName]='" + this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString().Trim() + "' AND [PageNumber]=" + this.WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString().Trim() + " " + "AND [ColumnName]='" + e.ColumnName + "'");
                if (dataRow.Length != 0)
                {

                    string[] comboValues;
                    // Only the first matching row is used; "A/B/C" yields three items, and an
                    // empty value yields one empty item.
                    comboValues = dataRow[0]["ComboValues"].ToString().Split('/');
                    for (int i = 0; i < comboValues.Length; i++)
                    {
                        e.CellComboBox.Items.Add(comboValues[i]);
                    }
                }
        }

        private void dataTreeGridBeforeUpdate(object selder, BeforeUpdateArgs e)
        {
            DataRow[] dataRow;

                // Nothing is recorded or raised for columns that have no property row.
                dataRow = WizardTableColumnProperties.Select("[TableName]='" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString().Trim() + "' AND [PageNumber]=" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString().Trim() + " " + "AND [ColumnName]='" + e.ColumnName + "'");
                if (dataRow.Length != 0)
                {
                    oucTablePrompt[e.WizardTableID].dataTreeGridView1.EnableSavedSelectedCellUftedUpdate = true;
                    // These three fields keep the position of the last edit for later use by other
                    // code on this row.
                    WizardVariablesAndTablesForShow.Rows[e.WizardID]["LastUpdateRowIndex"] = e.RowIndex;
                    WizardVariablesAndTablesForShow.Rows[e.WizardID]["LastUpdateColIndex"] = e.ColumnIndex;
                    WizardVariablesAndTablesForShow.Rows[e.WizardID]["LastUpdateGridRowIndex"] = e.GridRowIndex;

                    // Update types "20", "21" and "22" let the update go ahead and report it
                    // tagged "BeforeUpdate"; any other type cancels the update and reports without
                    // the tag.
                    if ((dataRow[0]["FieldUpdateType"].ToString() == "20") || (dataRow[0]["FieldUpdateType"].ToString() == "21") ||
                        (dataRow[0]["FieldUpdateType"].ToString() == "22"))
                    {
                        // The value is compared as text, so a boolean column must render as "True"
                        // for the event to fire.
                        if (dataRow[0]["RaiseEnterEvent"].ToString() == "True")
                        {
                            string Name = (int.Parse(WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1).ToString();
                            string s = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"] + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"] + ":" + "BeforeUpdate" + ":" + (e.ColumnName.ToString()) + ":" + Name;
                            ProgressEventArgs arg = new ProgressEventArgs(s);
                            OnUpdateStatus(this, arg);
                        }
                    }
                    else
                    {
                        if (dataRow[0]["RaiseEnterEvent"].ToString() == "True")
                        {
                            // The cancellation only happens when RaiseEnterEvent is set; otherwise
                            // the update proceeds silently.
                            e.Cancel = true;
                            string Name = (int.Parse(WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1).ToString();
                            string s = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"] + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"] + ":" + (e.ColumnName.ToString()) + ":" + Name;
                            ProgressEventArgs arg = new ProgressEventArgs(s);
                            OnUpdateStatus(this, arg);
                        }
                    }
                }
        }

        private void dataTreeGridBeforeStartUpdate(object selder, BeforeStartUpdateArgs e)
        {
            DataRow[] dataRow;
                // Same column lookup as the BeforeUpdate handler, but it runs when editing starts.
                dataRow = WizardTableColumnProperties.Select("[TableName]='" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"].ToString().Trim() + "' AND [PageNumber]=" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString().Trim() + " " + "AND [ColumnName]='" + e.ColumnName + "'");
                if (dataRow.Length != 0)
                {
                    WizardVariablesAndTablesForShow.Rows[e.WizardID]["LastUpdateRowIndex"] = e.RowIndex;
                    WizardVariablesAndTablesForShow.Rows[e.WizardID]["LastUpdateColIndex"] = e.ColumnIndex;
                    WizardVariablesAndTablesForShow.Rows[e.WizardID]["LastUpdateGridRowIndex"] = e.RowIndex;

                    if ((dataRow[0]["FieldUpdateType"].ToString() == "20") || (dataRow[0]["FieldUpdateType"].ToString() == "21") ||
                        (dataRow[0]["FieldUpdateType"].ToString() == "22"))
                    {
                        // For types 20 to 22 the start of editing is left alone and nothing is
                        // raised.
                        return;
                    }

                    if (dataRow[0]["RaiseEnterEvent"].ToString() == "True")
                    {
                        // Other types with RaiseEnterEvent stop the cell from entering edit mode
                        // and report "Objectype:VariableName:Column:page".
                        e.Cancel = true;
                        string Name = (int.Parse(WizardVariablesAndTablesForShow.Rows[e.WizardID]["PageNumber"].ToString()) + 1).ToString();
                        string s = WizardVariablesAndTablesForShow.Rows[e.WizardID]["Objectype"] + ":" + WizardVariablesAndTablesForShow.Rows[e.WizardID]["VariableName"] + ":" + (e.ColumnName.ToString()) + ":" + Name;
                        ProgressEventArgs arg = new ProgressEventArgs(s);
                        OnUpdateStatus(this, arg);
                    }
                }
        }
        
        /// <summary>
        /// Linear search returning the index of the first row matching both name and page, or -1 if
        /// none; the page is compared as text, so a stored "01" would not match 1.
        /// </summary>
        private int GetTableProperties(string TableName,int PageNumber)
        {
            for (int i = 0; i < this.WizardTableProperties.Rows.Count; i++)
            {
                if ((this.WizardTableProperties.Rows[i]["TableName"].ToString() == TableName) && (this.WizardTableProperties.Rows[i]["PageNumber"].ToString() == PageNumber.ToString()))
                {
                    return i;
                }
            }
            return -1;
        }

        private bool IsObjectSingleOnPage(int DTIndex, int PageNumber)
        {
            // DTIndex is not used; the result is true when the page has zero or one rows.
            DataRow[] dataRow = this.WizardVariablesAndTablesForShow.Select("PageNumber=" + PageNumber);
            if (dataRow.Length > 1)
            {
                return false;
            }
            return true;
        }

        private bool IsObjectLastOnPage(int DTIndex, int PageNumber)
        {
            // Only rows after DTIndex are checked; with pages [0,0,1], DTIndex 1 on page 0 gives
            // true and DTIndex 0 gives false.
            for (int i = DTIndex + 1; i < WizardVariablesAndTablesForShow.Rows.Count; i++)
            {
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == PageNumber.ToString())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
