/*
 * Builds folder-browser prompt controls on wizard tab pages, and lets macro code find a table grid
 * by page number and table name so it can move the cursor, select rows by ID, refresh, clear or
 * rebuild column descriptions, and read back selected rows, IDs and current positions. Every grid
 * method scans oucTablePrompt and uses each grid's WizardID as a row index into
 * WizardVariablesAndTablesForShow. It then compares that row's PageNumber text with PageNumber
 * minus 1 and its VariableName with TableName. Row and column numbers that callers pass in or get
 * back are 1-based, and the grid calls take 0-based indexes. AddFolderBrowserDialogPrompt shares
 * Index and yPos with its caller by ref, so successive calls fill the array and stack controls
 * down the page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VELVETRO;
using GalmeBex;

namespace IxsaLor
{
    public partial class FormWizard : Form
    {
        /// <summary>
        /// Here PageNumber is used directly as a tab index, so it is 0-based, unlike the 1-based
        /// PageNumber of the public methods below. Index must be a free slot in
        /// oucFolderBrowserDialogPrompt and is advanced by one at the end.
        /// </summary>
        private void AddFolderBrowserDialogPrompt(int DTIndex, int PageNumber, ref int Index, ref int yPos)
        {
            oucFolderBrowserDialogPrompt[Index] = 
                new OUCFolderBrowserDialogPrompt(DTIndex, Index, MyORIS_Tools.GetBooleanValue(WizardVariablesAndTablesForShow.Rows[DTIndex]["Required"].ToString()),
                    WizardVariablesAndTablesForShow.Rows[DTIndex]["Filter"].ToString(),WizardFormAutoScaleMode);

            // The width is taken from the tab page so that, with the Right anchor set below, the
            // prompt stretches with the page; the height keeps the control's own value.
            int oucFolderBrowserDialogPromptWidth = tabControl1.TabPages[PageNumber].Width;
            int oucFolderBrowserDialogPromptHeight = oucFolderBrowserDialogPrompt[Index].Height;
            oucFolderBrowserDialogPrompt[Index].labelPrompt.Font = new Font(MyFont.Name, MyFont.Size, FontStyle.Bold);
            oucFolderBrowserDialogPrompt[Index].Size = new Size(oucFolderBrowserDialogPromptWidth, oucFolderBrowserDialogPromptHeight);
            oucFolderBrowserDialogPrompt[Index].Location = new Point(0, yPos);
            oucFolderBrowserDialogPrompt[Index].Name = WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString();
            oucFolderBrowserDialogPrompt[Index].labelPrompt.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["Propmpt"].ToString();
            oucFolderBrowserDialogPrompt[Index].oucTextBoxButton1.textBox1.Text = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            oucFolderBrowserDialogPrompt[Index].Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            // The row's Value is seeded with DefaultValue, so the wizard row holds a value even if
            // the user never edits the text box.
            WizardVariablesAndTablesForShow.Rows[DTIndex]["Value"] = WizardVariablesAndTablesForShow.Rows[DTIndex]["DefaultValue"].ToString();
            oucFolderBrowserDialogPrompt[Index].oucTextBoxButton1.OUCTextBoxChanged += new OUCTextBoxEventHandler(FolderBrowserDialogPromptEventHandler);

            // אם טקסט השאלתא ריק אז להפוך את התצוגה של הטקסט לבלתי נראה
            if (oucFolderBrowserDialogPrompt[Index].labelPrompt.Text == "")
            {
                // With no prompt text the label is hidden and the text box moves to the top, and
                // the control shrinks to the text box height so no empty band is left.
                oucFolderBrowserDialogPrompt[Index].labelPrompt.Visible = false;
                oucFolderBrowserDialogPrompt[Index].oucTextBoxButton1.Top = 0;
                oucFolderBrowserDialogPrompt[Index].Height = oucFolderBrowserDialogPrompt[Index].oucTextBoxButton1.Height;
            }

            // When SetLocationSizeAnchor returns false, the prompt is stacked: yPos moves past it
            // with a 1 pixel gap, e.g. yPos 10 and height 40 give 51 for the next control. A true
            // result flags HasLocationSizeAnchor and leaves yPos unchanged, so the next stacked
            // prompt takes this slot.
            if (!SetLocationSizeAnchor(oucFolderBrowserDialogPrompt[Index], WizardVariablesAndTablesForShow.Rows[DTIndex]["VariableName"].ToString(), PageNumber))
            {
                yPos = yPos + oucFolderBrowserDialogPrompt[Index].Height + 1;
            }
            else
            {
                oucFolderBrowserDialogPrompt[Index].HasLocationSizeAnchor = true;
            }
            tabControl1.TabPages[PageNumber].Controls.Add(oucFolderBrowserDialogPrompt[Index]);
            Index = Index + 1;
        }

        // פונקציה זאת נקראת ממקרו כדי להציב את הסמן בטבלה מסויימת
        /// <summary>
        /// הצבת הסמן בטבלה
        /// </summary>
        /// <param name="PageNumber">מספר הדף שהטבלה נמצאת בו. מספור דפים מתחיל ממס' 1</param>
        /// <param name="TableName">שם הטבלה</param>
        /// <param name="GridRowIndex">מספר השורה (אינדקס פלוס 1) אליה רוצים להציב את הסמן.
        /// אם מועבר 0 אז הסמן יישאר בשורה הנוכחית</param>
        /// <param name="GridColumnIndex">מספר העמודה (אינדקס פלוס 1) אליה רוצים להציב את הסמן.
        /// אם מועבר 0 אז העמודה נקבעת לפי GridColumnName</param>
        /// <param name="GridColumnName">שם העמודה, כאשר GridColumnIndex הוא 0</param>
        public void SetCurrentCell(int PageNumber, string TableName, int GridRowIndex = 0, int GridColumnIndex = 0, string GridColumnName = "")
        {
            int r, c;
            int i;
            r = 0;
            c = 0;
            // Page numbers are stored 0-based and compared as text, so PageNumber 1 matches a
            // stored "0".
            int w_idx = PageNumber - 1;
            // The loop does not stop at a match, so every grid with the same page and name gets
            // the same cell.
            for (int idx = 0; idx < oucTablePrompt.Length; idx++)
            {
                i = oucTablePrompt[idx].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == w_idx.ToString() && WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == TableName)
                {
                    if (GridRowIndex == 0)
                    {
                        // A GridRowIndex of 0 keeps the grid's current row; otherwise the 1-based
                        // number is converted, e.g. 3 becomes row index 2.
                        r = oucTablePrompt[idx].dataTreeGridView1.CurrentRowIndex;
                    }
                    else
                    {
                        r = GridRowIndex - 1;
                    }
                    if (GridColumnIndex == 0)
                    {
                        // c starts at 0, so an empty GridColumnName skips the lookup, fails the -1
                        // test, and selects the first column. A name that the lookup maps to -1
                        // falls back to the current column instead.
                        if (GridColumnName != "")
                        {
                            c = MyVELVETRO_Tools.GetColumnIndexByName(oucTablePrompt[idx].dataTreeGridView1.treeGridView1, GridColumnName);
                        }
                        if (c == -1)
                        {
                            c = oucTablePrompt[idx].dataTreeGridView1.CurrentColumnIndex;
                        }
                    }
                    else
                    {
                        c = GridColumnIndex - 1;
                    }

                    // The grid's SetCurrentCell takes the column first and then the row.
                    oucTablePrompt[idx].dataTreeGridView1.SetCurrentCell(c, r);
                }
            }
        }

        public void SetGridCurrentCellsByID(int PageNumber, string TableName, string IDs = "",int GridColumnIndex = 0, string IDFieldName = "")
        {
            int w_idx = PageNumber - 1;
            for (int idx = 0; idx < oucTablePrompt.Length; idx++)
            {
                int i = oucTablePrompt[idx].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == w_idx.ToString() && WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == TableName)
                {
                    // An empty IDFieldName means the IDs are matched against the grid's
                    // AutoIncrementFieldName. The IDs string is passed through unchanged.
                    if (IDFieldName == "")
                    {
                        MyVELVETRO_Tools.SelectMultipleCellsByID(IDs, oucTablePrompt[idx].dataTreeGridView1, oucTablePrompt[idx].dataTreeGridView1.AutoIncrementFieldName);
                    }
                    else
                    {
                        MyVELVETRO_Tools.SelectMultipleCellsByID(IDs, oucTablePrompt[idx].dataTreeGridView1, IDFieldName);
                    }
                }
            }
        }

        /// <summary>
        /// Refresh Table Data
        /// קוראים לה ממקרו שצריך לרענן טבלה מסויימת
        /// </summary>
        /// <param name="PageNumber">מספר הדף שהטבלה נמצאת בו. מספור דפים מתחיל ממס' 1</param>
        /// <param name="TableName">שם הטבלה</param>
        /// <param name="GridRowIndex">מספר (אינדקס פלוס 1) שורה שרוצים להציב בה את הסמן</param>
        /// <param name="ColumnIndex">מספר (אינדקס פלוס 1) עמודה שרוצים להציב בה את הסמן</param>
        /// <param name="RecalculateStatistic">-חישוב מחדש של סטטיסטיקת הגריד </param>
        public void RefreshTable(int PageNumber, string TableName, int GridRowIndex = 0, int ColumnIndex = 0, bool RecalculateStatistic = true)
        {
            int w_idx = PageNumber - 1;
            for (int idx = 0; idx < oucTablePrompt.Length; idx++)
            {
                int i = oucTablePrompt[idx].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == w_idx.ToString() && WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == TableName)
                {
                    // A positioning branch runs only when a row or column is given. The
                    // last-update positions read next are the fallback for whichever of the two is
                    // 0.
                    if (GridRowIndex > 0 || ColumnIndex > 0)
                    {
                        int r = MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[i]["LastUpdateGridRowIndex"].ToString());
                        int c = MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[i]["LastUpdateColIndex"].ToString());

                        // The selection is cleared and the grid repainted before the cursor is
                        // placed, so the old selection does not remain next to the new current
                        // cell.
                        oucTablePrompt[idx].dataTreeGridView1.treeGridView1.ClearSelection();
                        oucTablePrompt[idx].dataTreeGridView1.treeGridView1.Refresh();
                        if (RecalculateStatistic)
                        {
                            oucTablePrompt[idx].dataTreeGridView1.RecalculateStatistics();
                        }

                        // The row number is clamped to the last row. With 10 rows, GridRowIndex 12
                        // gives r 9, GridRowIndex 10 also gives 9, and GridRowIndex 4 gives 3.
                        // GridRowIndex 0 keeps the stored LastUpdateGridRowIndex.
                        if (GridRowIndex >= oucTablePrompt[idx].dataTreeGridView1.treeGridView1.Rows.Count)
                        {
                            r = oucTablePrompt[idx].dataTreeGridView1.treeGridView1.Rows.Count - 1;
                        }
                        else if (GridRowIndex > 0 && GridRowIndex < oucTablePrompt[idx].dataTreeGridView1.treeGridView1.Rows.Count)
                        {
                            r = GridRowIndex - 1;
                        }

                        // Columns follow the same rule as rows: a number past the end selects the
                        // last column, and 0 keeps LastUpdateColIndex.
                        if (ColumnIndex >= oucTablePrompt[idx].dataTreeGridView1.treeGridView1.Columns.Count)
                        {
                            c = oucTablePrompt[idx].dataTreeGridView1.treeGridView1.Columns.Count - 1;
                        }
                        else if (ColumnIndex > 0 && ColumnIndex < oucTablePrompt[idx].dataTreeGridView1.treeGridView1.Columns.Count)
                        {
                            c = ColumnIndex - 1;
                        }
                        oucTablePrompt[idx].dataTreeGridView1.SetCurrentCell(c, r);
                    }
                    else
                    {

                        // With no target row or column, the grid is only repainted and, if asked,
                        // its statistics recalculated; the cursor is not moved.
                        oucTablePrompt[idx].dataTreeGridView1.treeGridView1.Refresh();
                        if (RecalculateStatistic)
                        {
                            oucTablePrompt[idx].dataTreeGridView1.RecalculateStatistics();
                        }
                    }
                }
            }
        }

        public void ClearGridTable(int PageNumber, string TableName)
        {

            // Unlike the other methods, this one clears only the first matching grid and then
            // stops.
            int w_idx = PageNumber - 1;
            for (int idx = 0; idx < oucTablePrompt.Length; idx++)
            {
                int i = oucTablePrompt[idx].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == w_idx.ToString() && WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == TableName)
                {
                    // הטבלה תהיה ריקה עד לשימוש הבא
                    oucTablePrompt[idx].dataTreeGridView1.treeGridView1.DataSource = null;
                    oucTablePrompt[idx].dataTreeGridView1.treeGridView1.DataTable = null;
                    break;
                }
            }
        }

        public void RefreshGrid(int PageNumber, string TableName, int GridRowIndex = 0, int ColumnIndex = 0)
        {
            int w_idx = PageNumber - 1;
            for (int idx = 0; idx < oucTablePrompt.Length; idx++)
            {
                int i = oucTablePrompt[idx].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == w_idx.ToString() && WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == TableName)
                {
                    // A fresh field-description table is made for each matching grid, and
                    // CreateFieldDescriptionTable sets up the schema that the positional Rows.Add
                    // calls below depend on.
                    DataTable wFieldsDesc = new DataTable();

                    MyVELVETRO_Tools.CreateFieldDescriptionTable(ref wFieldsDesc);
                    // The column-property rows are chosen by the trimmed table name in quotes and
                    // the 0-based page number, the same page key used to match the grid.
                    DataRow[] dr = WizardTableColumnProperties.Select("[TableName]='" + WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString().Trim() + "' AND " +
                                                "[PageNumber]=" + w_idx.ToString());
                    for (int j = 0; j < dr.Length; j++)
                    {
                        // int.Parse throws if FieldUpdateType is not numeric text, and that stops
                        // the whole refresh.
                        int wFieldUpdateType = int.Parse(dr[j]["FieldUpdateType"].ToString());
                        int wFieldIndex = MyORIS_Tools.FindInDataTable(wFieldsDesc, "Field", dr[j]["ColumnName"].ToString());

                        // A field not yet described is added with the header text as its caption,
                        // or with the column name when no header text is set. The values must stay
                        // in the order of the table's columns.
                        if (wFieldIndex == -1)
                        {
                            // השדה לא קיים בטבלת תיאור השדות אז הכנס שדה חדש
                            if (MyORIS_Tools.GetStringValue(dr[j]["ColumnHeaderText"].ToString()) != "")
                            {
                                wFieldsDesc.Rows.Add(dr[j]["ColumnName"].ToString(), dr[j]["ColumnName"].ToString(),
                                                     dr[j]["ColumnHeaderText"].ToString(), "", "", "", false,
                                                     bool.Parse(dr[j]["IsAutoIncrement"].ToString()), false, false,
                                                     false, wFieldUpdateType);
                            }
                            else
                            {
                                wFieldsDesc.Rows.Add(dr[j]["ColumnName"].ToString(), dr[j]["ColumnName"].ToString(),
                                                     dr[j]["ColumnName"].ToString(), "", "", "", false,
                                                     bool.Parse(dr[j]["IsAutoIncrement"].ToString()), false, false,
                                                     false, wFieldUpdateType);
                            }
                        }
                        else
                        {
                            // עדכון הכותרת, AutoIncrement וסוג העדכון של שדה קיים
                            if (MyORIS_Tools.GetStringValue(dr[j]["ColumnHeaderText"].ToString()) != "")
                            {
                                // An existing field keeps its caption unless new header text is
                                // given, and keeps its update type when the new FieldUpdateType is
                                // 0. IsAutoIncrement is always overwritten.
                                wFieldsDesc.Rows[wFieldIndex]["Caption"] = dr[j]["ColumnHeaderText"].ToString();
                            }

                            wFieldsDesc.Rows[wFieldIndex]["IsAutoIncrement"] =
                                bool.Parse(dr[j]["IsAutoIncrement"].ToString());
                            if (wFieldUpdateType != 0)
                            {
                                wFieldsDesc.Rows[wFieldIndex]["FieldUpdateType"] = wFieldUpdateType;
                            }
                            // AutoIncrementFielName is cleared and set again for each existing
                            // field, so after the loop it reflects only the last existing field
                            // that was processed.
                            oucTablePrompt[idx].AutoIncrementFielName = "";
                            if (MyORIS_Tools.GetBooleanValue(wFieldsDesc.Rows[wFieldIndex]["IsAutoIncrement"].ToString()))
                            {
                                oucTablePrompt[idx].AutoIncrementFielName =
                                    MyORIS_Tools.GetStringValue(wFieldsDesc.Rows[wFieldIndex]["Field"].ToString());
                            }
                        }
                        // Non-empty header text is also written to the grid column of the same
                        // name. Any exception from the lookup or the assignment is ignored, so one
                        // bad column does not stop the rest.
                        string wNewText = MyORIS_Tools.GetStringValue(dr[j]["ColumnHeaderText"].ToString());
                        if (wNewText != "") // הייתה כתובת עמודה חדשה
                        {
                            try
                            {
                                // check the new HeaderText is different than the existing one.
                                string wCurrText = oucTablePrompt[idx].dataTreeGridView1.treeGridView1.Columns[dr[j]["ColumnName"].ToString()].HeaderText;
                                if (wNewText != wCurrText)
                                {
                                    oucTablePrompt[idx].dataTreeGridView1.treeGridView1.Columns[
                                        dr[j]["ColumnName"].ToString()].HeaderText = wNewText;
                                }

                            }
                            catch
                            {
                            }
                        }
                    }

                    // EnableRefresh is set before RefreshGrid is called, and this order is kept
                    // for every refresh in this method.
                    oucTablePrompt[idx].dataTreeGridView1.EnableRefresh = true;
                    oucTablePrompt[idx].dataTreeGridView1.RefreshGrid();
                    // הצבת הסמן בתא המבוקש
                    for (int j = 0; j < DS.Tables.Count; j++)
                    {
                        // The cursor is placed only if DS holds a table named TableName and both
                        // numbers are above 0. The return then ends the method, so later grids
                        // with the same name are not refreshed.
                        if (DS.Tables[j].TableName == TableName)
                        {
                            if (GridRowIndex > 0 && ColumnIndex > 0)
                            {
                                oucTablePrompt[idx].dataTreeGridView1.SetCurrentCell(ColumnIndex - 1, GridRowIndex - 1);
                            }
                            return;
                        }
                    }
                }
            }
        }

        public void GetSelectedCells(int PageNumber, string TableName, ref DataTable GridSelectedRows)
        {
            // The caller's table is emptied first, so it holds only this call's result. Rows from
            // every matching grid are appended to it.
            GridSelectedRows.Clear();
            int w_idx = PageNumber - 1;
            for (int idx = 0; idx < oucTablePrompt.Length; idx++)
            {
                int i = oucTablePrompt[idx].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == w_idx.ToString() && WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == TableName)
                {
                    int[] wSelectedRowIndexes = oucTablePrompt[idx].dataTreeGridView1.GetSelectedRowIndexes();
                    if (wSelectedRowIndexes != null && wSelectedRowIndexes.Length > 0)
                    {
                        for (int jj = 0; jj < wSelectedRowIndexes.Length; jj++)
                        {
                            // Each selected row is added as a one-value row holding its 1-based
                            // number, e.g. index 0 becomes 1. This needs a table with at least one
                            // column that accepts an integer.
                            GridSelectedRows.Rows.Add(wSelectedRowIndexes[jj] + 1);
                        }
                    }
                }
            }
        }

        public void GetIDsBySelectedRows(int PageNumber, string TableName, ref string IDs, string pIDFieldName = "")
        {
            // IDs is reset first, so a call that matches no grid or finds no selection returns an
            // empty string.
            IDs = "";
            string wIDFieldName = "";
            wIDFieldName = pIDFieldName;

            int w_idx = PageNumber - 1;
            for (int idx = 0; idx < oucTablePrompt.Length; idx++)
            {
                int i = oucTablePrompt[idx].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == w_idx.ToString() && WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == TableName)
                {
                    // The fallback to the grid's AutoIncrementFieldName happens once, at the first
                    // matching grid, and that name is then kept for any later matching grids.
                    if (wIDFieldName == "")
                    {
                        wIDFieldName = oucTablePrompt[idx].dataTreeGridView1.AutoIncrementFieldName;
                    }
                    int[] wSelectedRowIndexes = oucTablePrompt[idx].dataTreeGridView1.GetSelectedRowIndexes();
                    if (wSelectedRowIndexes != null && wSelectedRowIndexes.Length > 0)
                    {
                        for (int jj = 0; jj < wSelectedRowIndexes.Length; jj++)
                        {
                            if (IDs != "")
                            {
                                IDs = IDs + ",";
                            }
                            // The selected indexes are used directly as row indexes into
                            // SourceDataTable, and the IDs are joined with commas, e.g. rows 0 and
                            // 2 with IDs 7 and 9 give "7,9".
                            IDs = IDs + oucTablePrompt[idx].dataTreeGridView1.SourceDataTable.Rows[wSelectedRowIndexes[jj]][wIDFieldName].ToString();
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Returns a 1-based row number, or 0 when no grid matches. The flag chooses between the
        /// stored LastUpdateGridRowIndex and the grid's live current row.
        /// </summary>
        public int GridCurrentRowIndex(int PageNumber, string TableName, bool GetLastUpdateRowIndex)
        {
            int w_idx = PageNumber - 1;
            for (int idx = 0; idx < oucTablePrompt.Length; idx++)
            {
                int i = oucTablePrompt[idx].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == w_idx.ToString() && WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == TableName)
                {
                    if (GetLastUpdateRowIndex)
                    {
                        // The stored index is 0-based, so a stored 4 is returned as 5.
                        int ri = MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[i]["LastUpdateGridRowIndex"].ToString()) + 1;
                        return ri;
                    }
                    else
                    {
                        return oucTablePrompt[idx].dataTreeGridView1.CurrentRowIndex + 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Same as GridCurrentRowIndex except that the stored value comes from LastUpdateRowIndex
        /// rather than LastUpdateGridRowIndex. The live branch is the same.
        /// </summary>
        public int TableCurrentRowIndex(int PageNumber, string TableName, bool GetLastUpdateRowIndex)
        {
            int w_idx = PageNumber - 1;
            for (int idx = 0; idx < oucTablePrompt.Length; idx++)
            {
                int i = oucTablePrompt[idx].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == w_idx.ToString() && WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == TableName)
                {
                    if (GetLastUpdateRowIndex)
                    {
                        int ri = MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[i]["LastUpdateRowIndex"].ToString()) + 1;
                        return ri;
                    }
                    else
                    {
                        return oucTablePrompt[idx].dataTreeGridView1.CurrentRowIndex + 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns a 1-based column number from the stored LastUpdateColIndex or from the grid's
        /// current column, or 0 when no grid matches the page and name.
        /// </summary>
        public int TableCurrentColumnIndex(int PageNumber, string TableName, bool GetLastUpdateColumnIndex)
        {
            int w_idx = PageNumber - 1;
            for (int idx = 0; idx < oucTablePrompt.Length; idx++)
            {
                int i = oucTablePrompt[idx].dataTreeGridView1.WizardID;
                if (WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString() == w_idx.ToString() && WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == TableName)
                {
                    if (GetLastUpdateColumnIndex)
                    {
                        int ri = MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[i]["LastUpdateColIndex"].ToString()) + 1;
                        return ri;
                    }
                    else
                    {
                        return oucTablePrompt[idx].dataTreeGridView1.CurrentColumnIndex + 1;
                    }
                }
            }
            return 0;
        }
    }



}
