/*
 * Holds the form's state and its grid logic. Init lays the form out for MDI-child or selection
 * mode, restores the saved filter and sort, loads the list and binds it to the grid together with
 * the tool strips and Tools menu. The grid reports user actions through events. Insert and update
 * are cancelled in the grid and redone in a modal edit form, after which the changed record is
 * re-read into the grid's source table. Filter and refresh events reload the list with the current
 * WHERE text. Choose collects the selected IDs, and FormClosing saves filter, sort, grid style and
 * form options and raises the selection event.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormBankTransfersTaxDepartCodes : Form, TranslateMDI
    {
        /// <summary>
        /// Forms part of the settings keys. With the designer name and a database called Main, the
        /// keys are "FormBankTransfersTaxDepartCodes/Main" in MDI mode and
        /// "FormBankTransfersTaxDepartCodes/SelectionMain" in selection mode.
        /// </summary>
        private string DBName;
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Set by TranslateMDIForm. dataTreeGridView1_BeforeStartDelete reads LocRM.BaseName, so it
        /// relies on Init having run translation first.
        /// </summary>
        System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Decides which of the two connections the constructors copy from the database object.
        /// </summary>
        private bool isDBCompactEdition = false;
        // SQL
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Only one of DBConnection and DBCeConnection is assigned, depending on
        /// isDBCompactEdition.
        /// </summary>
        private System.Data.SqlClient.SqlConnection DBConnection;
        // Compact
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        /// <summary>
        /// Set only by the selection constructor. It controls whether Choose and Close are shown
        /// and whether Enter triggers Choose.
        /// </summary>
        private bool ShowChooseButton = false;

        OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After Choose, this holds the ID of the last selected row, while SelectedIDs holds all of
        /// them.
        /// </summary>
        public int SelectedID = 0;
        public string SelectedIDs = "";
        /// <summary>
        /// Becomes true only when Choose succeeds. It is passed to subscribers when the form
        /// closes.
        /// </summary>
        private bool OKClicked = false;

        private void Init()
        {
            // As an MDI child the form has no Choose or Close buttons, and the grid fills the
            // whole client area.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else 
            {
                // Sets a wait cursor for the whole application, and DoEvents lets it appear before
                // the list is loaded.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;

                // Turning off AutoSize keeps the designer widths, so the strips chain left to
                // right. Action sits at X 0 with width 156, Tools at 156 with width 322, and
                // Miscellaneous at 478.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize = false;
                toolStripTools.AutoSize = false;
                toolStripMiscellaneous.AutoSize = false;
                                
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // Places the grid directly under the action strip, at Y = 0 + 25 = 25.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without buttons, the grid also covers the button row. With the designer
                    // values (button Y 391, height 24, strip height 25), the height is 391 - 25 +
                    // 24 - 2 = 388, compared with 364 when the buttons are shown.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height) + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height) - 2;
                }
            }
        
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            
            // An MDI child restores the last filter and sort that FormClosing saved. Selection
            // mode uses the caller's filter XML and falls back to the saved selection sort only
            // when no sort was passed.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);

                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);

                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }            
                    
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else 
            {
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "") SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
            }

            // If loading fails, the errors are shown but binding still continues with whatever
            // DataTable holds.
            if( MyBankTransfersTaxDepartCodes.ListFillData(
                  ActiveDatabase, 
                  ref DataTable, 
                  0,
                  Filter, 
                  "", 0) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, 
                                              ActiveDatabase, 
                                              Assembly.GetExecutingAssembly().FullName, 
                                              true);
            }

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The grid receives both tool strips and the Tools menu. Their items are all created
            // disabled in the designer.
            dataTreeGridView1.SetDataSourse(DataTable, 
                                            ActiveDatabase, 
                                            null, 
                                            MyBankTransfersTaxDepartCodes.ViewName, 
                                            this.Name,
                                            MyDORVOTRO_Interface,
                                            FilterXML,
                                            SORT_String,
                                            toolStripTools,
                                            toolStripMiscellaneous,
                                            toolsToolStripMenuItem,
                                            TaskMenuGUID);

            // Runs after binding. It also sets LocRM, which the delete handler needs.
            TranslateMDIForm();

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else 
            {
                Application.UseWaitCursor = false;
            }

            // Displays any errors collected during Init that have not already been shown.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, 
                                           ActiveDatabase,
                                           Assembly.GetExecutingAssembly().FullName, 
                                           true);
        }

        /// <summary>
        /// Drops the old table and lets ListRefresh fill a new one by ref with the current Filter.
        /// Callers then hand DataTable back to the grid.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") System.GC.Collect();

            MyBankTransfersTaxDepartCodes.ListRefresh(ref DataTable, Filter, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, 
                                          ActiveDatabase,
                                          Assembly.GetExecutingAssembly().FullName, 
                                          true);
        }

        #region TranslateMDIForm
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }
        #endregion

        #region Events

        /// <summary>
        /// Restores saved form options and shows any errors queued during construction, including a
        /// caught Init exception. It then focuses the grid and preselects the rows whose IDs are in
        /// SelectedIDs.
        /// </summary>
        private void FormBankTransfersTaxDepartCodes_Load(object sender, EventArgs e)
        {
            // Load form options
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyBankTransfersTaxDepartCodes.IDFieldName);
        }

        /// <summary>
        /// The settings keys here match the ones Init reads, so the next opening restores them. The
        /// event is raised on every close, including Close and Escape, when OKClicked is still
        /// false.
        /// </summary>
        private void FormBankTransfersTaxDepartCodes_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            dataTreeGridView1.SaveGridStyle(); 

            // Save form options
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // Event
            OnGetBankTransfersTaxDepartCodesID(new GetBankTransfersTaxDepartCodesIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// FilterXML is kept so FormClosing can save it. The list is reloaded with the new WHERE
        /// text and handed back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            FilterXML = e.FilterXML;            
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);            
            RefreshGrid();
            e.pDatatable = DataTable;                        
            
            Cursor.Current = Cursors.Default;
        }

        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // The grid's own insert is cancelled, and the edit form is opened with action 0
            // (insert) instead.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs once per row being deleted, and the progress bar starts only when e.IsProgressStart
        /// is true. A failed delete closes the progress bar, cancels the deletion and shows the
        /// errors; otherwise AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart == true) MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // The ID is read from the source table row at e.RowIndex. int.Parse throws if that
            // cell is not numeric.
            if (MyBankTransfersTaxDepartCodes.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]
                [MyBankTransfersTaxDepartCodes.IDFieldName].ToString()), ActiveDatabase, true) == false)
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,
                                              ActiveDatabase,
                                              LocRM.BaseName,
                                              true);
            }

            MyDORVOTRO_Interface.Progress();
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Also called by the Enter key from the Designer's KeyDown handler. If rows with IDs 5 and
        /// 9 are selected, SelectedIDs becomes "5,9" and SelectedID becomes 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] SelectedIndexes = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedIndexes != null && SelectedIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedIndexes.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]]
                        [MyBankTransfersTaxDepartCodes.IDFieldName];

                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[i]]
                          [MyBankTransfersTaxDepartCodes.IDFieldName].ToString());
                }
            }

            // With no selection the grid signals the user and the form stays open, with
            // SelectedIDs left empty.
            if (SelectedIndexes == null || SelectedIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            OKClicked = true;
            // DialogResult OK informs ShowDialog callers. Close then runs FormClosing, which
            // raises the event with OKClicked true.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close(); // Exit
        }

        /// <summary>
        /// The menu items and toolbar buttons below simply forward to the matching grid methods, in
        /// pairs that do the same thing.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        #endregion

        #region Implementation

        /// <param name="pUpdateAction">
        /// UpdateAction: 
        /// 0 -Insert
        /// 1 -Update
        /// 2  -ReadOnly
        /// </param>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            // Action 2 (read-only) opens nothing.
            if (pUpdateAction == 2) return;

            // The column and row are captured before the dialog so the cursor can return to the
            // same column afterwards.
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int BankTransfersTaxDepartCodesID = 0;

            // Update reads the ID from the grid's current row; insert starts from 0 and takes the
            // new ID from the dialog.
            if (pUpdateAction > 0) 
            {
                BankTransfersTaxDepartCodesID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]
                    [MyBankTransfersTaxDepartCodes.IDFieldName].ToString());
            }

            FormBankTransfersTaxDepartCodesUpdate MyFormBankTransfersTaxDepartCodesUpdate 
                = new FormBankTransfersTaxDepartCodesUpdate(pUpdateAction, 
                                                            BankTransfersTaxDepartCodesID, 
                                                            ActiveDatabase, 
                                                            MyDORVOTRO_Interface);

            // Only OK changes the grid; cancelling the dialog leaves everything as it was.
            if (MyFormBankTransfersTaxDepartCodesUpdate.ShowDialog() == DialogResult.OK)
            {
                BankTransfersTaxDepartCodesID = MyFormBankTransfersTaxDepartCodesUpdate.ID;

                // A row holding only the new ID is added so that ListSynchronizeOneRecord can find
                // it and fill its other columns from the view.
                if (pUpdateAction == 0) 
                {
                    DataRow Row = dataTreeGridView1.SourceDataTable.NewRow();
                    Row[MyBankTransfersTaxDepartCodes.IDFieldName] = MyFormBankTransfersTaxDepartCodesUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add( Row );                    
                }

                MyBankTransfersTaxDepartCodes.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyBankTransfersTaxDepartCodes.ViewName,
                    MyBankTransfersTaxDepartCodes.IDFieldName, BankTransfersTaxDepartCodesID);


                // The row is located again by ID after synchronising, and the cursor is placed
                // there in the remembered column.
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyBankTransfersTaxDepartCodes.IDFieldName,
                    BankTransfersTaxDepartCodesID.ToString(), 0, false, false);
                
                dataTreeGridView1.SetCursor(ColIndex, RowIndex);
                dataTreeGridView1.Focus();
            }
        }

        #endregion

        /// <summary>
        /// Stored here so FormClosing can save the sort for the next opening.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // A newly created style is saved to settings immediately, without waiting for the form
            // to close.
            if (e.IsStyleNew == true) dataTreeGridView1.SaveGridStyle();
        }

    }
}
