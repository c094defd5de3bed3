/*
 * Hosts a DataTreeGridView under a prompt label and two toolbars, and turns most toolbar clicks
 * into direct calls on that grid. Its own logic is the check-mark column named by
 * CheckBoxFieldName: marking handlers write booleans straight into SourceDataTable rows, redraw
 * the grid, move its current column to that field and call UfterUpdateEvent. Mark All and Unmark
 * All, whether started from the toolbar or by keyboard, also raise OUCTablePromptMarkUnmarkKeys.
 * Imports append rows to the grid's table, and deletes first record the SavedTableID values of the
 * selected rows. ShowToolBar must be called before Load, and the font-scaling constructor flag
 * makes Paint resize the control to fit its parent.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using OA_InterfaceOptions;
using GalmeBex;

namespace VELVETRO
{
    public partial class OUCTablePrompt : UserControl
    {
        /// <summary>
        /// Passed to ImportDataTable when an import is confirmed; nothing here assigns it, so the
        /// owner must set it before importing.
        /// </summary>
        public DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// When true, marking works as a single choice: one row is checked and every other row is
        /// cleared, and the sub-level buttons do nothing.
        /// </summary>
        public bool CheckOneRecord = false;

        /// <summary>
        /// Filled by SaveDeletedRowIDs, one entry per selected row index in the same order, with 0
        /// where a row had no id.
        /// </summary>
        public int[] SavedTableIDSelRows;

        #region Events Section
        /// <summary>
        /// Raised only by the Mark All and Unmark All paths, carrying the grid's wizard ids and the
        /// new checked state; cell clicks and sub-level buttons do not raise it.
        /// </summary>
        public event OUCTablePromptMarkUnmarkKeysEventHandler OUCTablePromptMarkUnmarkKeys;

        protected virtual void OnOUCTablePromptMarkUnmarkKeys(OUCTablePromptMarkUnmarkKeysEventArgs e)
        {
            // With no subscribers the delegate is null, so the call is skipped.
            if (OUCTablePromptMarkUnmarkKeys != null)
            {
                OUCTablePromptMarkUnmarkKeys(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Set only by the parameterised constructor; when false, the Paint handler makes no
        /// adjustments.
        /// </summary>
        private bool lAutoScaleModeFont;
        /// <summary>
        /// In font-scaling mode, makes Paint stretch the height down to the parent's bottom edge.
        /// </summary>
        private bool lIsObjectLastOnPage;
        /// <summary>
        /// When false in font-scaling mode, Paint keeps the width at the parent's width minus 15.
        /// </summary>
        public bool HasLocationSizeAnchor;

        /// <summary>
        /// Leaves the grid's wizard ids and its two behaviour flags unset, and turns off
        /// font-scaling mode.
        /// </summary>
        public OUCTablePrompt()
        {
            InitializeComponent();
        }
        //################################################################################################
        public OUCTablePrompt(int pWizardID = 0, int WizardTableID = 0, bool AutoScaleModeFont = false, bool IsObjectLastOnPage = false)
        {
            // Must run first because the lines below use dataTreeGridView1, which is created
            // there.
            InitializeComponent();

            lAutoScaleModeFont = AutoScaleModeFont;
            if (lAutoScaleModeFont == true)
            {
                // Replaces the designer's Inherit mode, so this control scales with its font;
                // Paint then copies that font to the inner grid.
                this.AutoScaleMode = AutoScaleMode.Font;
            }
            lIsObjectLastOnPage = IsObjectLastOnPage;

            // These ids identify the table and are sent back in
            // OUCTablePromptMarkUnmarkKeysEventArgs.
            dataTreeGridView1.WizardID = pWizardID;
            dataTreeGridView1.WizardTableID = WizardTableID;
            dataTreeGridView1.EnableClearRedundantEvents = true;
            dataTreeGridView1.OmmitSettingAutoScrollBars = true;
        }
        //################################################################################################
        public bool VisibleInPage = true;
        /// <summary>
        /// While empty, every marking handler returns without doing anything. It must match a
        /// SourceDataTable column (checked by ColunExists) and a grid column name (used by
        /// MarkUnMark).
        /// </summary>
        public string CheckBoxFieldName = "";

        //################################################################################################
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            // Disables the control, lets DoEvents process pending messages, and then re-enables it
            // before the grid acts. DoEvents can run other handlers at this point.
            ClearRedundantEvents();
            dataTreeGridView1.InsertNewRecord();
        }
        //################################################################################################
        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            ClearRedundantEvents();
            dataTreeGridView1.InsertNewRecordChild();
        }
        //################################################################################################
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            ClearRedundantEvents();
            dataTreeGridView1.StartEditing();
        }
        //################################################################################################
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            ClearRedundantEvents();
            // The BeforeDelete handler below records SavedTableID values whenever the grid raises
            // that event.
            dataTreeGridView1.DeleteMarkedRecords();
        }
        //################################################################################################
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        //################################################################################################
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        //################################################################################################
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        //################################################################################################
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        //################################################################################################
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            // Called with an empty string argument.
            dataTreeGridView1.ShowFormExport("");
        }
        //###############################################################
        public int GetColumnIndexByName(DataGridView _dataGridView, String ColumnName)
        {
            // Does a linear, case-sensitive match on Column.Name and returns -1 when nothing
            // matches. For example, with columns Name and Checked, asking for "Checked" gives 1.
            for (int i = 0; i < _dataGridView.Columns.Count; i++)
            {
                if (_dataGridView.Columns[i].Name.ToString() == ColumnName) { return i; }
            }
            return -1;
        }

        //#####################################################################################################################################
        private void toolStripButtonMarkAll_Click(object sender, EventArgs e)
        {
            // With no check column set, nothing happens and no event is raised.
            if (CheckBoxFieldName != "")
            {
                if (CheckOneRecord == false)
                {
                    int[] SelRows;
                    // The returned indexes are used directly as SourceDataTable row positions, and
                    // any -1 entries are skipped.
                    SelRows = dataTreeGridView1.GetSelectedRowIndexes();
                    if (SelRows.Length > 0 && ColunExists())
                    {
                        for (int i = 0; i < SelRows.Length; i++)
                        {
                            if (SelRows[i] != -1)
                            {
                                // Writes to the data table rather than to grid cells, so the
                                // Refresh below is needed to show the change.
                                dataTreeGridView1.SourceDataTable.Rows[SelRows[i]][CheckBoxFieldName] = true;
                            }
                        }
                        dataTreeGridView1.Refresh();
                        // Moves the grid's current column to the check column, or to -1 if the
                        // grid has no such column, before UfterUpdateEvent receives the new value
                        // as text.
                        dataTreeGridView1.CurrentColumnIndex = GetColumnIndexByName(dataTreeGridView1.treeGridView1, CheckBoxFieldName);
                        dataTreeGridView1.UfterUpdateEvent("true");
                    }
                } else 
                {
                    // Only the first selected row counts. For example, with selection [4, 7],
                    // every row is set to false and then row 4 is set to true.
                    int[] SelRows;
                    SelRows = dataTreeGridView1.GetSelectedRowIndexes();
                    // SelRows[0] is checked against -1 here because it is used as a row index
                    // without any further check.
                    if (SelRows.Length > 0 && SelRows[0] != -1 && ColunExists())
                    {
                        for (int i = 0; i < dataTreeGridView1.SourceDataTable.Rows.Count; i++)
                        {
                            dataTreeGridView1.SourceDataTable.Rows[i][CheckBoxFieldName] = false;
                        }
                        dataTreeGridView1.SourceDataTable.Rows[SelRows[0]][CheckBoxFieldName] = true;
                        dataTreeGridView1.Refresh();
                        dataTreeGridView1.CurrentColumnIndex = GetColumnIndexByName(dataTreeGridView1.treeGridView1, CheckBoxFieldName);
                        dataTreeGridView1.UfterUpdateEvent("true");
                    }
                }
                // These two lines run, and the event fires, even when no row changed (empty
                // selection or missing column), provided CheckBoxFieldName is set.
                ClearRedundantEvents();
                OnOUCTablePromptMarkUnmarkKeys(new OUCTablePromptMarkUnmarkKeysEventArgs(dataTreeGridView1.WizardID, dataTreeGridView1.WizardTableID, true));
            }
        }
        //#####################################################################################################################################
        private bool ColunExists()
        {
            // Compares each column's ToString() with the field name, using exact case.
            for (int i = 0; i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                if (dataTreeGridView1.SourceDataTable.Columns[i].ToString() == CheckBoxFieldName)
                {
                    return true;
                }
            }

            return false;
        }
        //#####################################################################################################################################
        private void toolStripButtonUnMarkAll_Click(object sender, EventArgs e)
        {
            // There is no single-choice branch here, so every selected row is cleared even when
            // CheckOneRecord is true.
            if (CheckBoxFieldName != "")
            {
                int[] SelRows;
                SelRows = dataTreeGridView1.GetSelectedRowIndexes();                            
                if (SelRows.Length > 0 && ColunExists() )
                {
                    for (int i = 0; i < SelRows.Length; i++)
                    {
                        if (SelRows[i] != -1)
                        {
                            dataTreeGridView1.SourceDataTable.Rows[SelRows[i]][CheckBoxFieldName] = false;
                        }
                    }
                    dataTreeGridView1.Refresh();
                    dataTreeGridView1.CurrentColumnIndex = GetColumnIndexByName(dataTreeGridView1.treeGridView1, CheckBoxFieldName);
                    dataTreeGridView1.UfterUpdateEvent("false");
                }
                ClearRedundantEvents();
                OnOUCTablePromptMarkUnmarkKeys(new OUCTablePromptMarkUnmarkKeysEventArgs(dataTreeGridView1.WizardID, dataTreeGridView1.WizardTableID, false));
            }
        }
        //#####################################################################################################################################
        private void dataTreeGridView1_CellMouseClick(object sender, MouseEventArgs e)
        {
            // Every cell click comes here; MarkUnMark acts only if the current column is the check
            // column.
            MarkUnMark();
        }
        //#####################################################################################################################################
        private void MarkUnMark()
        {
            if (CheckBoxFieldName != "")
            {
                if (CheckOneRecord == false)
                {
                    // Relies on the grid having already moved CurrentColumnIndex and
                    // CurrentRowIndex to the clicked cell, and uses them as indexes without
                    // checking them.
                    if (dataTreeGridView1.treeGridView1.Columns[dataTreeGridView1.CurrentColumnIndex].Name == CheckBoxFieldName)
                    {
                        // Three-way toggle: DBNull becomes true, "False" (Boolean.ToString text)
                        // becomes true, and anything else such as "True" becomes false.
                        if (System.DBNull.Value.Equals(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][CheckBoxFieldName]))
                        {
                            dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][CheckBoxFieldName] = true;
                        }
                        else if (dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][CheckBoxFieldName].ToString() == "False")
                        {
                            dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][CheckBoxFieldName] = true;
                        }
                        else
                        {
                            dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][CheckBoxFieldName] = false;
                        }
                        dataTreeGridView1.CurrentColumnIndex = GetColumnIndexByName(dataTreeGridView1.treeGridView1, CheckBoxFieldName);
                        // Passes the stored value as text, "True" or "False", whereas the other
                        // paths pass lowercase literals.
                        dataTreeGridView1.UfterUpdateEvent(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][CheckBoxFieldName].ToString());
                        // Returns without calling Refresh, unlike the single-choice branch below.
                        return;
                    }
                }
                else
                {
                    if (dataTreeGridView1.treeGridView1.Columns[dataTreeGridView1.CurrentColumnIndex].Name == CheckBoxFieldName)
                    {
                        // The clicked row always ends up as the only checked row; clicking a row
                        // that is already checked leaves it checked.
                        for (int i = 0; i < dataTreeGridView1.SourceDataTable.Rows.Count; i++)
                        {
                           dataTreeGridView1.SourceDataTable.Rows[i][CheckBoxFieldName] = false;      
                        }
                        dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][CheckBoxFieldName] = true;
                        dataTreeGridView1.Refresh();
                        dataTreeGridView1.CurrentColumnIndex = GetColumnIndexByName(dataTreeGridView1.treeGridView1, CheckBoxFieldName);
                        dataTreeGridView1.UfterUpdateEvent("true");
                    }
                }
            }        
        }
        //#####################################################################################################################################
        private void ClearRedundantEvents()
        {
            // Processes the pending message queue while the control is disabled.
            this.Enabled = false;
            Application.DoEvents();
            this.Enabled = true;
        }
        //#####################################################################################################################################
        private void dataTreeGridView1_AfterInsert(object sender, AfterInsertArgs e)
        {
            int CurrRowCount;

            CurrRowCount = dataTreeGridView1.SourceDataTable.Rows.Count;
        }
        //#####################################################################################################################################
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Any edit of the check column is cancelled, so the grid's own editor never changes
            // it. Only the space key toggles the value, through MarkUnMark; other keys are simply
            // dropped.
            if (e.ColumnName == CheckBoxFieldName)
            {
                e.Cancel = true;
                if (e.KeyChar == " ")
                {
                    MarkUnMark();
                }
            }
        }

        //#####################################################################################################################################
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // The actual loading of the chosen file happens in dataTreeGridView1_ImporFormOKClick.
            dataTreeGridView1.ShowFormImport("", true, false, true, true);
        }
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            // The wait cursor covers only ImportDataTable and is restored before the result is
            // checked.
            Cursor.Current = Cursors.WaitCursor;
            DataTable ImportedTable = new DataTable();
            ImportData lImportData = new ImportData();
            OA_BusinessObject.Account LocalAccount = new OA_BusinessObject.Account();


            bool result = true;
            // Fills ImportedTable by reference from the chosen file and type. A false result
            // leaves SourceDataTable unchanged.
            result = lImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedTable, e.ImportType, e.ImportFilePathAndName, "", true);
            Cursor.Current = Cursors.Default;
            if (result == false)
            {
                return;
            }

            // DataTable.ImportRow copies values into columns with matching names and keeps each
            // row's state; rows are added, not replaced, in line with the BeforeImport setting.
            foreach (DataRow row in ImportedTable.Rows)
            {
                dataTreeGridView1.SourceDataTable.ImportRow(row);
            }
        }
        //#####################################################################################################################################
        private void dataTreeGridView1_RecordMarkKeyDown(object sender, RecordMarkKeyDownArgs e)
        {
            // Keyboard marking reuses the toolbar handlers with null arguments, so the same rules
            // apply and the same event is raised.
            if (e.Checked == true)
            {
                toolStripButtonMarkAll_Click(null, null);
            }
            else
            {
                toolStripButtonUnMarkAll_Click(null, null);
            }
        }

        //#####################################################################################################################################
        private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
        {
            // Tells the grid to add imported records rather than replace the existing ones.
            e.ReplaceImportedRecords = false;
        }


        //#####################################################################################################################################
        private bool lShowToolBar = true;
        /// <summary>
        /// Only OUCTablePrompt_Load reads this value, so calls made after Load have no effect.
        /// </summary>
        public void ShowToolBar(bool pShowToolBar)
        {
            lShowToolBar = pShowToolBar;
        }
        //#####################################################################################################################################
        private void OUCTablePrompt_Load(object sender, EventArgs e)
        {
            if (lShowToolBar == false)
            {
                // Moves the panel to 2 px below the label and grows it by one toolbar height. With
                // the designer sizes the label is at y 0 and 17 high, so the panel moves to (0,
                // 19) and 172 + 25 = 197 high.
                panel1.Location = new Point(0, labelPrompt.Location.Y + labelPrompt.Size.Height + 2);
                panel1.Size = new Size(panel1.Width, (panel1.Height + toolStripAction.Height));
                toolStripAction.Visible = false;
                toolStripTools.Visible = false;
            }
        }
        //##########################################################################################
        private void toolStripButtonMarkSubCostCentre_Click(object sender, EventArgs e)
        {
            // Sub-level marking is off in single-choice mode.
            if (CheckBoxFieldName != "" && CheckOneRecord == false)
            {
                int[] SelRows;
                SelRows = dataTreeGridView1.GetSelectedRowIndexes();
                if (SelRows.Length > 0 && ColunExists())
                {
                    for (int i = 0; i < SelRows.Length; i++)
                    {
                        if (SelRows[i] != -1)
                        {
                            // Goes down through descendants only when the tree is shown and an id
                            // column is named; otherwise only the selected row itself is checked.
                            if (dataTreeGridView1.ShowTreeStructure == true && AutoIncrementFielName != "")
                            {
                                MarkUnmarkSubs(dataTreeGridView1.SourceDataTable.Rows[SelRows[i]], true);
                            }
                            else
                            {
                                dataTreeGridView1.SourceDataTable.Rows[SelRows[i]][CheckBoxFieldName] = true;
                            }
                            
                        }
                    }
                    dataTreeGridView1.Refresh();
                    // Unlike Mark All, this leaves the current column unchanged and does not raise
                    // OUCTablePromptMarkUnmarkKeys.
                    dataTreeGridView1.UfterUpdateEvent("true");
                }
            }                  
        }
        //##########################################################################################
        private void toolStripButtonUnMarkSubs_Click(object sender, EventArgs e)
        {
            if (CheckBoxFieldName != "" && CheckOneRecord == false)
            {
                int[] SelRows;
                SelRows = dataTreeGridView1.GetSelectedRowIndexes();
                if (SelRows.Length > 0 && ColunExists())
                {
                    for (int i = 0; i < SelRows.Length; i++)
                    {
                        if (SelRows[i] != -1)
                        {
                            if (dataTreeGridView1.ShowTreeStructure == true && AutoIncrementFielName != "")
                            {
                                MarkUnmarkSubs(dataTreeGridView1.SourceDataTable.Rows[SelRows[i]], false);
                            }
                            else
                            {
                                dataTreeGridView1.SourceDataTable.Rows[SelRows[i]][CheckBoxFieldName] = false;
                            } 
                        }
                    }
                    dataTreeGridView1.Refresh();
                    dataTreeGridView1.UfterUpdateEvent("false");
                }
            }
        }
        //#####################################################################################################################################
        private void MarkUnmarkSubs(DataRow CurrentDR, bool Checked)
        {
            // Sets the row first, then selects the rows whose ParentID equals this row's id and
            // repeats the process for each of them. For example, a row with id 5 runs
            // "[ParentID]=5", and each child's own id is then used in turn. The id is inserted
            // unquoted, so it is read as a number, and a blank id stops the descent.
            CurrentDR[CheckBoxFieldName] = Checked;
            string CurrAutoIncrementId = CurrentDR[AutoIncrementFielName].ToString();
            if (CurrAutoIncrementId.Trim() != "")
            {
                DataRow[] SubDataRows = dataTreeGridView1.SourceDataTable.Select("[ParentID]=" + CurrAutoIncrementId);
                for (int i = 0; i < SubDataRows.Length; i++)
                {
                    MarkUnmarkSubs(SubDataRows[i], Checked);
                }
            }       
        }
        /// <summary>
        /// Names the column holding each row's id, which child rows refer to through ParentID.
        /// </summary>
        public string AutoIncrementFielName = "";

        //#####################################################################################################################################
        private void dataTreeGridView1_AfterSort(object sender, AfterSortArgs e)
        {
        }
        //#####################################################################################################################################
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            // This button starts disabled in the designer, so the owner must enable it before this
            // can run.
            dataTreeGridView1.ShowFormFilter();
        }
        //#####################################################################################################################################
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            // Only a column named exactly "SavedTableID" is looked for. Without it,
            // SavedTableIDSelRows keeps whatever it held before.
            if (CheckColumnExistanceInDataTable("SavedTableID") == false)
            {
                return;
            }
            SaveDeletedRowIDs();
        }
        //#####################################################################################################################################
        private bool CheckColumnExistanceInDataTable(string ColumnName)
        {
            foreach (DataColumn column in dataTreeGridView1.SourceDataTable.Columns)
            {
                if (column.ColumnName == "SavedTableID")
                {
                    return true;
                }
            }
            return false;
        }
        

        //#####################################################################################################################################
        private void SaveDeletedRowIDs()
        {
            int[] SelRows;
            SelRows = dataTreeGridView1.GetSelectedRowIndexes();
            // Builds the array in step with the selection. For example, selection [2, -1] where
            // row 2 has SavedTableID 40 gives [40, 0]. int.Parse throws if the stored text is not
            // an integer.
            SavedTableIDSelRows = new int[SelRows.Length];
            for (int i = 0; i < SelRows.Length; i++)
            {
                if (SelRows[i] != -1 && !System.DBNull.Value.Equals(dataTreeGridView1.SourceDataTable.Rows[SelRows[i]]["SavedTableID"]))
                {
                    SavedTableIDSelRows[i] = int.Parse(dataTreeGridView1.SourceDataTable.Rows[SelRows[i]]["SavedTableID"].ToString());
                }
                else
                {
                    SavedTableIDSelRows[i] = 0;
                }
            }
        }
        //#####################################################################################################################################
        private void OUCTablePrompt_Paint(object sender, PaintEventArgs e)
        {
            // All of these adjustments apply only in font-scaling mode.
            if (lAutoScaleModeFont == true)
            {
                // Copies this control's font to the inner grid when the sizes differ, so font
                // scaling also reaches the grid's cells.
                if (dataTreeGridView1.treeGridView1.Font.Size != this.Font.Size)
                {
                    dataTreeGridView1.treeGridView1.Font = this.Font;
                }
                if (HasLocationSizeAnchor == false)
                {
                    // Keeps the width at the parent's width minus 15, so a 600 px parent gives
                    // 585. The comparison stops the width being set again on every repaint.
                    if (this.Width != this.Parent.Width - 15)
                    {
                        this.Width = this.Parent.Width - 15;
                    }
                }
                if (lIsObjectLastOnPage == true)
                {
                    // Fills the space down to the parent's bottom edge. For example, a parent 500
                    // high with Top at 120 gives a height of 380.
                    if (this.Height != this.Parent.Height - this.Top)
                    {
                        this.Height = this.Parent.Height - this.Top;
                    }
                }
            }            
        }
    }
}
