/*
 * Commits the document-picker editor on Return or Tab, writes a presence marker into the bound
 * DataTable cell, and moves the grid cursor afterwards; it also builds and styles the grid columns
 * from SourceDataTable. ColumsAnalizer is the setup path: it finds the ParentID, Level and
 * autoincrement columns, calls InsertColumnsInGrid to add one tree-grid column and one statistics
 * column for each data column, applies style XML, unhides and hides columns, sets up the tree IDs
 * and binds the data. Tab navigation walks columns by DisplayIndex, and its helpers pass the
 * chosen column through the CurrColumn field. DonotRiseSelectionChange is set to true around
 * cursor moves made by code, and ReSetStyle reapplies a style at run time.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Imaging;

using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceTools;

using TreeGridViewLib;
using VELVETRO.Properties;
using OA_InterfaceOptions;
using DevExpress.XtraReports.UI;
namespace VELVETRO
{
    public partial class DataTreeGridView : UserControl
    {
        /// <summary>
        /// Return and Tab first raise BeforeStartUpdate, passing only the strings "NULL" or "NOT
        /// NULL" for the old and new values, never the bytes. A handler that sets Cancel stops the
        /// write to the table and the database, but the after-update event and the cursor move
        /// still run. Escape only hides the picker, and any other key falls through every branch
        /// with no effect.
        /// </summary>
        private void oucDocumentPicker1_OUCDocumentPickerChanged(object sender, OUCDocumentPickerEventArgs e)
        {
            bool Cancel = false;

            if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Example: an empty cell given a picked document reports "NULL" as old and "NOT
                // NULL" as new; a non-empty cell cleared reports the reverse.
                string eOldValue = "NULL";
                string eNewValue = "NULL";
                if (!DBNull.Value.Equals(SourceDataTable.Rows[CurrTreeRow][CurrColumn]))
                {
                    eOldValue = "NOT NULL";
                }
                if (e.ResultDocumentPickerValue != null)
                {
                    eNewValue = "NOT NULL";
                }

                bool eFinishEditing = false;

                if (BeforeStartUpdate != null)
                {
                    string TagSt="";
                    if (oucDocumentPicker1.Tag!=null)
                    {
                        TagSt = oucDocumentPicker1.Tag.ToString();
                    }
                    // The handler may move the selection, so the column is saved first and
                    // restored afterwards with DonotRiseSelectionChange set, which keeps the
                    // restore from being treated as a user selection change.
                    SaveCurrColumn = CurrColumn;
                    BeforeStartUpdateArgs MyBeforeStartUpdateArgs = new BeforeStartUpdateArgs(false, CurrTreeRow, CurrColumn,
                                                                                          GetColumnNameForEventParameter(),
                                                                                          eOldValue, eNewValue,
                                                                                          eFinishEditing,
                                                                                          TagSt
                                                                                            , WizardID, WizardTableID
                                                                                         );

                    // FinishEditing is set to true after construction, whatever eFinishEditing
                    // held when the args were built.
                    MyBeforeStartUpdateArgs.FinishEditing = true;
                    OnBeforeStartUpdate(MyBeforeStartUpdateArgs);
                    DonotRiseSelectionChange = true;
                    CurrentColumnIndex = SaveCurrColumn;
                    CurrColumn = SaveCurrColumn;
                    DonotRiseSelectionChange = false;

                    if (MyBeforeStartUpdateArgs.Cancel)
                    {
                        Cancel = true;
                    }
                }
            }

            if (e.PressedKey == Keys.Return)
            {
                if (!Cancel)
                {
                    // If the cell write or the database update fails, the method returns at once.
                    // The picker stays visible with focus on its open button, so the entered value
                    // remains and the user can retry.
                    if (!SetByteValueToDatatableCell(e.ResultDocumentPickerValue))
                    {
                        oucDocumentPicker1.buttonOpen.Focus();// За да не изчиства полето!!!
                        return;
                    }
                    if (!UpdateDB())
                    {
                        oucDocumentPicker1.buttonOpen.Focus();// За да не изчиства полето!!!
                        return;
                    }
                }
                
                // Return order: raise the after-update event, save the selection, then move down
                // one row if configured, and only then hide the picker.
                UfterUpdateEvent("");
                SaveSelctedCells();
                SetCellAfterEnterKey();
                oucDocumentPicker1.RaiseDocumentChanged = false;
                oucDocumentPicker1.Visible = false;
                return;
            }
            //--------------
            if (e.PressedKey == Keys.Tab)
            {
                if (!Cancel)
                {
                    if (!SetByteValueToDatatableCell(e.ResultDocumentPickerValue))
                    {
                        oucDocumentPicker1.buttonOpen.Focus();// За да не изчиства полето!!!
                        return;
                    }
                    if (!UpdateDB())
                    {
                        oucDocumentPicker1.buttonOpen.Focus();// За да не изчиства полето!!!
                        return;
                    }
                }
                // Tab hides the picker before moving. Passing !e.Shift makes Shift+Tab step to the
                // previous editable column and plain Tab to the next one.
                oucDocumentPicker1.RaiseDocumentChanged = false;
                oucDocumentPicker1.Visible = false;
                UfterUpdateEvent("");
                SaveSelctedCells();
                SetNextCellAfterTabKey(!e.Shift);
                // CallVELVETRO runs only on the Tab path, after the cursor has reached its new
                // column.
                CallVELVETRO();
                return;
            }
            //--------------
            if (e.PressedKey == Keys.Escape)
            {
                // The table, the database and the update events are all left untouched on Escape.
                oucDocumentPicker1.RaiseDocumentChanged = false;
                oucDocumentPicker1.Visible = false;
                return;
            }
        }
        // Връща false - при грешка. 
        private bool SetByteValueToDatatableCell(byte[] e_Value)
        {
            // Returns false when there is no table or the assignment throws. A null array stores
            // DBNull, and any non-null array, even an empty one, stores the integer 1; this method
            // never writes the bytes into the cell.
            if (SourceDataTable == null)
                return false;

            bool ErrorHasOccured = false;

            // CurrColumn is saved here and put back after the try block, whether or not the
            // assignment succeeded.
            SaveCurrColumn = CurrColumn;
            try
            {
                SourceDataTable.Rows[CurrTreeRow].BeginEdit();
                if (e_Value == null)
                {
                    SourceDataTable.Rows[CurrTreeRow][CurrColumn] = System.DBNull.Value;
                }
                else
                {
                    SourceDataTable.Rows[CurrTreeRow][CurrColumn] = 1;
                }
            }
            catch (Exception exe)
            {
                // On failure the error goes to ActiveDatabase.ErrorAdd with code 51068 and the
                // method name "UpdateDB", or to a message box when there is no database.
                SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                ErrorHasOccured = true;
                if (ActiveDatabase != null)
                {
                    ActiveDatabase.ErrorAdd(51068, "", exe.Message, ""
                                      , ErrorTypeENUM.ErrorType_Error
                                      , Path.GetFileName(Assembly.GetExecutingAssembly().Location)
                                      , this.GetType().Name, "UpdateDB");
                }
                else
                {
                    MessageBox.Show(exe.Message);
                }
            }
            CurrColumn = SaveCurrColumn;

            if (ErrorHasOccured)
            {
                // CancelEdit runs here as well as in the catch block, so the row is rolled back to
                // its values from before BeginEdit.
                SourceDataTable.Rows[CurrTreeRow].CancelEdit();
                return false;
            }
            // EndEdit commits the new value to the row. The caller then runs UpdateDB to write it
            // to the database.
            SourceDataTable.Rows[CurrTreeRow].EndEdit();
            return true;
        }
        //-----------------------------------------------------------

        // Постваната на курсора в грида след като натиснем Enter 
        private void SetCellAfterEnterKey()
        {
            try
            {
                // Acts only when AfterUpdateMoveCursorOnNextRow is set. On the last row CurrRow is
                // not increased, so CurrentCell is set again on the same row. Any exception from
                // the assignment is swallowed, and the cursor stays where it was.
                if (AfterUpdateMoveCursorOnNextRow)
                {
                    if (CurrRow < (treeGridView1.RowCount - 1))
                    {
                        CurrRow++;
                    }
                    treeGridView1.CurrentCell = treeGridView1[CurrColumn, CurrRow];
                }
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Steps the display index once in the chosen direction, then loops until a column at that
        /// index is visible in the current row and its edit type is not Disable. Example: going
        /// forward from display index 2, with index 3 hidden and index 4 editable,
        /// FindVisibleDisplayIndexColumn(3) is false, the index moves to 4, the column is found and
        /// IsFindVisibleDisplayIndexColumnEditable is true, so the loop breaks.
        /// </summary>
        private void SetNextCellAfterTabKey(bool IsForvard)
        {
            DonotRiseSelectionChange = true;
            int CurDisplayIndex = treeGridView1.Columns[CurrColumn].DisplayIndex;
            int SaveColumnIndex = CurrColumn;

            if (IsForvard && CurDisplayIndex < treeGridView1.ColumnCount) CurDisplayIndex = CurDisplayIndex + 1;
            if (!IsForvard && CurDisplayIndex > 0) CurDisplayIndex = CurDisplayIndex - 1;

            while (true)
            {
                // On success FindVisibleDisplayIndexColumn has already changed CurrColumn and
                // CurrentCell. A visible column whose type is Disable is therefore selected for a
                // moment before the scan moves past it, and DonotRiseSelectionChange keeps those
                // interim moves from raising selection handling.
                if (FindVisibleDisplayIndexColumn(CurDisplayIndex))
                {
                    if (IsFindVisibleDisplayIndexColumnEditable())
                        break;
                }
                if (IsForvard)
                {
                    // When the scan passes either end, CurrColumn goes back to the starting
                    // column, so the cursor does not move.
                    if (CurDisplayIndex >= treeGridView1.ColumnCount)
                    {
                        CurrColumn = SaveColumnIndex;
                        break;
                    }
                    else
                    {
                        CurDisplayIndex = CurDisplayIndex + 1;
                    }
                }
                if (!IsForvard)
                {
                    if (CurDisplayIndex < 0)
                    {
                        CurrColumn = SaveColumnIndex;
                        break;
                    }
                    else
                    {
                        CurDisplayIndex = CurDisplayIndex - 1;
                    }
                }
            }
            
            // Sets the final cell on the grid's current row index. The helper methods use CurrRow
            // to choose the row.
            treeGridView1.CurrentCell = treeGridView1[CurrColumn, treeGridView1.CurrentCell.RowIndex];
            DonotRiseSelectionChange = false;
        }
        /// <summary>
        /// Checks every column for the one whose DisplayIndex matches. It returns false both when
        /// that column's cell in CurrRow is hidden and when no column has that index, for example
        /// one past the last column. Only on success does it write CurrColumn and CurrentCell.
        /// </summary>
        private bool FindVisibleDisplayIndexColumn(int CurDisplayIndex)
        {
            for (int i = 0; i < treeGridView1.ColumnCount; i++)
            {
                if (treeGridView1.Columns[i].DisplayIndex == CurDisplayIndex)
                {
                    // A cell's Visible is false when either its column or its row is hidden.
                    if (treeGridView1[i, CurrRow].Visible)
                    {
                        CurrColumn = i;
                        treeGridView1.CurrentCell = treeGridView1[CurrColumn, CurrRow];
                        return true;
                    }
                    else
                    {
                        return false; 
                    }
                }
            }
            return false;
        }
        private bool IsFindVisibleDisplayIndexColumnEditable()
        {
            // Reads the column that FindVisibleDisplayIndexColumn stored in CurrColumn. Only the
            // Disable edit type counts as not editable.
            bool NumrBoxOrCheckBox = false;
            string TitleCaption = "";
            if (MyVELVETRO_Tools.GetColumnEditTypeAndCaption(SourceDataTable, _FieldTable, SourceDataTable.Columns[CurrColumn].ColumnName, ref TitleCaption, ref NumrBoxOrCheckBox) == ColumnEditTypeENUM.Disable)
                return false;
            return true;
        }
        //--

        private bool CheckIDFieldTyepe(string IDName)
        {
            // Accepts an identity column only when its standard type is NumericBox. Otherwise it
            // shows a translated warning with the field name, adds the table name only when
            // _TableName is not empty, and returns false, so ColumsAnalizer does not take that
            // column as the tree ID.
            if (MyVELVETRO_Tools.DetectStandatdColumnType(SourceDataTable, IDName) == ColumnEditTypeENUM.NumericBox)
            {
                return true;
            }
            else
            {
                MessageBox.Show(
                     MyVELVETRO_Tools.TranslateString("<T>AutoIncrement field must be numeric type for showing tree structure.</T>\n" +
                     (_TableName == ""
                     ? ""
                     : "<T>Table name</T>[" + _TableName + "].\n") +
                     "<T>AutoIncrement field name</T>[" + IDName + "].", MyDORVOTRO_Interface, "VELVETRO"),
                     MyVELVETRO_Tools.TranslateString("Attention!", 
                     MyDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }


        //-------------------------------------------------
        // ColumsAnalizer
        private void ColumsAnalizer(bool ReloadGrid=false)
        {
            // Rebuilds both grids from scratch: it clears their columns, recreates them from
            // SourceDataTable, styles them, sets up tree mode and binds the data unless ReloadGrid
            // is true. It finishes by refreshing the menu and toolstrip states.
            ClassDatagridTools.DoubleBuffered(treeGridView1, true);
            ClassDatagridTools.DoubleBuffered(dataGridViewStat, true);

            if (MyDORVOTRO_Interface != null)
            {
                // The date format and the quick-search-in-selected-column option are read only
                // when a MyDORVOTRO_Interface is present; otherwise they keep their current
                // values.
                DateTimeFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", @"dd.MM.yyyy", MyDORVOTRO_Interface, true);
                ouQuickSearch1.QuickSearchInSelectedColumn = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentFind", "QuickSearchInGridBySelectedColumn", "False", MyDORVOTRO_Interface, true));
            }

            this.ExistsTreeColumn = false;

            // Null tree and image column names become empty strings, so the later Trim and
            // equality checks cannot throw.
            if (_TreeColumnName == null)
            {
                _TreeColumnName = "";
            }

            if (_ImageColumnNameForTreeColumn == null)
            {
                _ImageColumnNameForTreeColumn = "";
            }

            // Scrollbars stay off while the columns are rebuilt. They are turned back on below
            // unless OmmitSettingAutoScrollBars is set, and removed again at the end for wizard
            // calls.
            this.treeGridView1.ScrollBars = ScrollBars.None;
            treeGridView1.AutoGenerateColumns = false;// Важно е тази опция да е на false! иначе към автоколоните се добавя надпис AddNewRow
            treeGridView1.VirtualMode = true;
            // Both collections start empty, so InsertColumnsInGrid adds columns in table order and
            // grid column i matches table column i. The code below indexes Columns[i] on that
            // basis.
            treeGridView1.Columns.Clear();
            //---
            dataGridViewStat.AutoGenerateColumns = false;
            dataGridViewStat.VirtualMode = true;
            dataGridViewStat.Columns.Clear();

            if (SourceDataTable != null)
            {
                for (int i = 0; i < SourceDataTable.Columns.Count; i++)
                {
                    // ParentID and Level are found by exact name. This loop never sets
                    // treeGridViewItemParentID back to -1, so it stays -1 only if it was -1
                    // before.
                    if (SourceDataTable.Columns[i].ColumnName == "ParentID")
                    {
                        treeGridViewItemParentID = i;
                    }

                    if (SourceDataTable.Columns[i].ColumnName == "Level")
                    {
                        LevelFieldExists=true;
                    }

                    // With no preset name, the first identity column that also passes the numeric
                    // check becomes the ID, and later columns then go to the name comparison and
                    // do not match. With a preset name, only that column is taken, and only if it
                    // is numeric.
                    if (AutoIncrementFieldName == "")
                    {
                        if (MyVELVETRO_Tools.IsColumnIdentityIncrement(SourceDataTable, _FieldTable, SourceDataTable.Columns[i].ColumnName) && CheckIDFieldTyepe(SourceDataTable.Columns[i].ColumnName))
                        {
                            AutoIncrementField = i;
                            AutoIncrementFieldName = SourceDataTable.Columns[i].ColumnName;
                        }
                    }
                    else
                    {
                        if (SourceDataTable.Columns[i].ColumnName == AutoIncrementFieldName && CheckIDFieldTyepe(AutoIncrementFieldName))
                        {
                            AutoIncrementField = i;
                        }
                    }
                }
                InsertColumnsInGrid();
            }

            treeGridView1.VirtualMode = true;

            if (!OmmitSettingAutoScrollBars)
            {
                treeGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            }

            // The style XML can change many settings through the ref parameters, including the
            // tree column names, the collapse options and NewColumnsList, which ShowUnhideColumns
            // reads on the next line.
            MyVELVETRO_Tools.SetGridStyle(treeGridView1, StatisticFuncionts, ref _ShowRowHeadeNumber, ref EvenRowBackColor, ref _TreeColumnName, ref _ImageColumnNameForTreeColumn, ref _ShowStatistic, GriStyleXML, ActiveDatabase != null, ref NewColumnsList, ref _ShowCollapsedTree, ref _ShowCheckBoxInGridPreview, ref _CollapsLevel);
            ShowUnhideColumns(NewColumnsList);

            HideNotVisibleAndShowColumns();

            if (AfterSetStyle != null)
            {
                AfterSetStyleArgs MyAfterSetStyleArgs = new AfterSetStyleArgs(false);
                OnAfterSetStyle(MyAfterSetStyleArgs);
            }


            // Tree mode needs all three: a tree column created by InsertColumnsInGrid, a ParentID
            // column and an autoincrement column. If any is missing, the tree wiring is reset to
            // -1 and ExistsTreeColumn is cleared.
            if (ExistsTreeColumn && treeGridViewItemParentID!=-1 && AutoIncrementField!=-1)
            {
                this.treeGridView1.ItemID = AutoIncrementField;
                treeGridView1.ItemParentID = treeGridViewItemParentID;
                ImageColumnForTree = -1;
                // The image column is matched by exact trimmed name; ItemImage stays -1 when the
                // name is empty or not found.
                if (_ImageColumnNameForTreeColumn.Trim() != "")
                {
                    for (int i = 0; i < SourceDataTable.Columns.Count; i++)
                    {
                        if (SourceDataTable.Columns[i].ColumnName == _ImageColumnNameForTreeColumn.Trim())
                        {
                            ImageColumnForTree = i;
                            break;
                        }
                    }
                }
                treeGridView1.ItemImage = ImageColumnForTree; 
            }
            else
            {
                this.ExistsTreeColumn = false;
                this.treeGridView1.ItemID = -1; 
                treeGridView1.ItemParentID = -1;
                treeGridView1.ItemImage = -1;
            }

           
            // Sorting runs before binding. With ReloadGrid true the rows are not bound again and
            // only the columns and style are rebuilt.
            sortDataGrid(false);

            if (!ReloadGrid)
            {
                SetDatatableToGrid(true);
            }

            // A collapsed tree overrides _CollapsLevel. Otherwise the tree expands to that level
            // only in tree mode and when the level is positive.
            if (_ShowCollapsedTree)
            {
                this.treeGridView1.CollapseAll();
            }
            else
            {
                if (ExistsTreeColumn && _CollapsLevel > 0)
                {
                    this.treeGridView1.ExpandToLevel(_CollapsLevel);
                }
            }


            if (CalledFromWizard)
            {
                this.treeGridView1.ScrollBars = ScrollBars.None;

            }



            TranslatePopupMenu();
            // FormAlreadyActivated is set only after the grid is built and bound.
            FormAlreadyActivated = true;


            MarkToolstripFilter();
            MarkToolstripSort();
            MarkToolstripStyle();
            MarkToolstripReport();
            MarkToolstripDrillDown();
            MarkToolstripFormOption();
            MarkToolstripGroup();


            // Menu and toolbar enable states are updated only when ReflectEnablesOnToolsAndMenus
            // is set.
            if (ReflectEnablesOnToolsAndMenus)
            {
                EnableStandardMenuItemsAndToolButtons();
            }
        }

        private void InsertColumnsInGrid()
        {
            // TitleCaption and NumrBoxOrCheckBox are shared by all iterations and refilled by ref
            // for each column.
            bool NumrBoxOrCheckBox = false;
            string TitleCaption = "";
            // Adds exactly one column to each grid for every data column not already present by
            // name, so the two grids stay aligned. The type is chosen in this order: tree column,
            // image or document picker, check box, Auto with the flag, the flag alone, plain text.
            for (int i = 0; i < SourceDataTable.Columns.Count; i++)
            {
                CA_ColumnName = SourceDataTable.Columns[i].ColumnName;
                if (!ExistsColumnInGrid(CA_ColumnName))
                {
                    ColumnEditType = MyVELVETRO_Tools.GetColumnTypeAndCaption(SourceDataTable, _FieldTable, SourceDataTable.Columns[i].ColumnName, ref TitleCaption, ref NumrBoxOrCheckBox);

                    // The tree column is used only when ParentID and an autoincrement column were
                    // already found. With ShowTreeStructure false it becomes a plain text column
                    // and ExistsTreeColumn stays false, so tree mode is not set up later.
                    if (CA_ColumnName.Trim() == _TreeColumnName.Trim() && treeGridViewItemParentID != -1 && AutoIncrementField!=-1)
                    {
                        if (ShowTreeStructure)
                        {
                            this.ExistsTreeColumn = true;
                            treeGridView1.Columns.Add(new TreeGridViewLib.TreeGridViewColumn());
                        }
                        else
                        {
                            
                            treeGridView1.Columns.Add(new DataGridViewColumn { CellTemplate = new DataGridViewTextBoxCell() });
                        }
                        dataGridViewStat.Columns.Add(new DataGridViewTextBoxColumn());
                    }
                    else if (ColumnEditType == ColumnEditTypeENUM.ImagePicker ||
                        ColumnEditType == ColumnEditTypeENUM.DocumentPicker)
                    {

                        treeGridView1.Columns.Add(new DataGridViewImageColumn
                        {
                            ImageLayout = DataGridViewImageCellLayout.Normal
                        });
                        // A null NullValue makes an empty image cell draw nothing instead of the
                        // default placeholder image that DataGridViewImageColumn shows.
                        treeGridView1.Columns[i].DefaultCellStyle.NullValue = null;
                        dataGridViewStat.Columns.Add(new DataGridViewTextBoxColumn());
                    }
                    else if (ColumnEditType == ColumnEditTypeENUM.CheckBox)
                    {
                        // When the flag is set, a combined check box and image column is used
                        // instead of the standard check box column.
                        if (NumrBoxOrCheckBox)
                        {
                            treeGridView1.Columns.Add(new CheckBoxAndImageColumn
                            {
                                FlatStyle = FlatStyle.Flat
                            });
                            dataGridViewStat.Columns.Add(new DataGridViewTextBoxColumn());
                        }
                        else
                        {
                            treeGridView1.Columns.Add(new DataGridViewCheckBoxColumn
                            {
                                CellTemplate = new DataGridViewCheckBoxCell(),
                                FlatStyle = FlatStyle.Flat
                            });
                            dataGridViewStat.Columns.Add(new DataGridViewTextBoxColumn());
                        }
                    }
                    else if (ColumnEditType == ColumnEditTypeENUM.Auto && NumrBoxOrCheckBox != false)// Изображение
                    {
                        treeGridView1.Columns.Add(new DataGridViewImageColumn
                        {
                            ImageLayout = DataGridViewImageCellLayout.Normal
                        });
                        treeGridView1.Columns[i].DefaultCellStyle.NullValue = null;
                        dataGridViewStat.Columns.Add(new DataGridViewTextBoxColumn());
                    }
                    else if (NumrBoxOrCheckBox) // TextBox & Image!!!
                    {
                        treeGridView1.Columns.Add(new TextBoxAndImageColumn());
                        dataGridViewStat.Columns.Add(new DataGridViewTextBoxColumn());
                    }
                    else
                    {
                        treeGridView1.Columns.Add(new DataGridViewColumn { CellTemplate = new DataGridViewTextBoxCell() });
                        dataGridViewStat.Columns.Add(new DataGridViewColumn { CellTemplate = new DataGridViewTextBoxCell() });
                    }
                    // Columns[i] assumes that the column just added sits at index i. The Name set
                    // here is what ExistsColumnInGrid and the name-based hide and show lists use
                    // to find the column.
                    treeGridView1.Columns[i].Name = CA_ColumnName;
                    treeGridView1.Columns[i].HeaderText = TitleCaption;
                    treeGridView1.Columns[i].Tag = TitleCaption;
                    dataGridViewStat.Columns[i].Name = CA_ColumnName;
                }
            }
        }

        /// <summary>
        /// NewColumnsList is a comma-separated list of column names. Nothing is done when it is
        /// empty or there is no database. Each listed column is made visible and aligned by type,
        /// then hidden again if the view's field list marks it as hidden. After that, the default
        /// style and then GriStyleXML are applied, so settings in GriStyleXML override the default
        /// style.
        /// </summary>
        private void ShowUnhideColumns(string NewColumnsList)
        {
            if (NewColumnsList == "")
                return;

            if (ActiveDatabase == null)
                return;

            DataTable ShowColumns = new DataTable();
            // With an empty _TableName no query runs, and ShowColumns stays a DataTable with no
            // columns.
            if (_TableName != "")
            {
                MyGalmeBex.FillDataTableFromDatabase(@"SELECT [Description] FROM [OA_ViewFields] WHERE  [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]='" + _TableName.Replace("'", "''") + @"') AND [Hide]=1", ShowColumns, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);
            }

            // Names are split on commas and not trimmed, so "A, B" matches "A" but not "B".
            string[] Colls = NewColumnsList.Split(new char[] { ',' });
            for (int o = 0; o < treeGridView1.Columns.Count; o++)
            {          
                string TreeCol= treeGridView1.Columns[o].Name;
             
                for (int i = 0; i < Colls.Length; i++)
                {
                    if (Colls[i] == TreeCol)
                    {
                        ((DataGridView)treeGridView1).Columns[o].Visible = true;

                        ColumnEditTypeENUM MszVariantType = MyVELVETRO_Tools.DetectStandatdColumnType(SourceDataTable, TreeCol);
                        switch (MszVariantType)
                        {
                            case ColumnEditTypeENUM.NumericBox:
                                // Numeric columns are right-aligned and check box columns
                                // centered; all other types keep their current alignment.
                                treeGridView1.Columns[o].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;

                            case ColumnEditTypeENUM.CheckBox:
                                treeGridView1.Columns[o].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                break;
                        }

                        int jj = MyGalmeBex.FindInDataTable(ShowColumns, "Description", TreeCol, 0, false);
                        if (jj == -1)// Няма я тази колона
                            break;
                        try
                        {
                            ((DataGridView)treeGridView1).Columns[o].Visible = false;
                        }
                        catch
                        { }
                        // Stops at the first list entry that matches, so repeated names in the
                        // list are handled once.
                        break;
                    }
                }
            }

            string MasSt = "";
            // DefaultGriStyle, when not blank, is used instead of the stored default style.
            // Otherwise the default style row is read for _StyleName with "/MDI" removed.
            if (DefaultGriStyle.Trim() != "")
            {
                MasSt = DefaultGriStyle;
            }
            else
            {
                MasSt = MyGalmeBex.GetValue(@"Style", "OA_Styles", @"TableName='" + _StyleName.Trim().Replace("/MDI", "").Replace("'", "''") + @"' AND IsDefaultStyle IS NOT NULL AND IsDefaultStyle <> 0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            }

            // Two passes: first the default style, then GriStyleXML on top. NewColumnsList here is
            // the method's parameter, so any change SetGridStyle makes to it by ref stays local
            // and does not reach the field.
            MyVELVETRO_Tools.SetGridStyle(treeGridView1, StatisticFuncionts, ref _ShowRowHeadeNumber, ref EvenRowBackColor, ref _TreeColumnName, ref _ImageColumnNameForTreeColumn, ref _ShowStatistic, MasSt, ActiveDatabase != null, ref NewColumnsList, ref _ShowCollapsedTree, ref _ShowCheckBoxInGridPreview, ref _CollapsLevel);

            MyVELVETRO_Tools.SetGridStyle(treeGridView1, StatisticFuncionts, ref _ShowRowHeadeNumber, ref EvenRowBackColor, ref _TreeColumnName, ref _ImageColumnNameForTreeColumn, ref _ShowStatistic, GriStyleXML, ActiveDatabase != null, ref NewColumnsList, ref _ShowCollapsedTree, ref _ShowCheckBoxInGridPreview, ref _CollapsLevel);
        }

        /// <summary>
        /// Applies three comma lists in order: FieldsNotVisible hides, FieldsShow shows, FieldsHide
        /// hides. Later lists win; for example a name in FieldsNotVisible and FieldsShow ends up
        /// visible, but if it is also in FieldsHide it ends up hidden. The statistics grid is
        /// updated only while it is visible.
        /// </summary>
        private void HideNotVisibleAndShowColumns()
        {
            if (FieldsNotVisible.Trim() != "")
            {
                string[] ColumnsForHide1 = FieldsNotVisible.Split(new char[] { ',' });
                for (int i = 0; i < ColumnsForHide1.Length; i++)
                {
                    try
                    {
                        ((DataGridView)treeGridView1).Columns[ColumnsForHide1[i]].Visible = false;
                    }
                    catch
                    {
                    }
                }

                if (dataGridViewStat.Visible)
                {
                    for (int i = 0; i < ColumnsForHide1.Length; i++)
                    {
                        try
                        {
                            ((DataGridView)dataGridViewStat).Columns[ColumnsForHide1[i]].Visible = false;
                        }
                        catch
                        { }
                    }
                }
            }

            if (FieldsShow != "")
            {
                string[] ColumnsForHide = FieldsShow.Split(new char[] { ',' });
                for (int i = 0; i < ColumnsForHide.Length; i++)
                {
                    try
                    {
                        ((DataGridView)treeGridView1).Columns[ColumnsForHide[i]].Visible = true;
                    }
                    catch
                    {
                    }
                }

                if (dataGridViewStat.Visible)
                {
                    for (int i = 0; i < ColumnsForHide.Length; i++)
                    {
                        try
                        {
                            ((DataGridView)dataGridViewStat).Columns[ColumnsForHide[i]].Visible = true;
                        }
                        catch
                        { }
                    }
                }
            }

            if (FieldsHide != "")
            {
                string[] ColumnsForHide = FieldsHide.Split(new char[] { ',' });
                for (int i = 0; i < ColumnsForHide.Length; i++)
                {
                    try
                    {
                        ((DataGridView)treeGridView1).Columns[ColumnsForHide[i]].Visible = false;
                    }
                    catch
                    {
                    }
                }

                if (dataGridViewStat.Visible)
                {
                    for (int i = 0; i < ColumnsForHide.Length; i++)
                    {
                        try
                        {
                            ((DataGridView)dataGridViewStat).Columns[ColumnsForHide[i]].Visible = false;
                        }
                        catch
                        { }
                    }
                }
            }
        }


        // Функцията може да се извика от външната програма 
        public void ReSetStyle(string pGriStyleXML)
        {
            // Copies are passed for row numbering, even-row color, tree column names and the
            // statistics flag, so a style applied here cannot change those fields. The collapse
            // settings and NewColumnsList are passed directly and can change. The columns in
            // NewColumnsList are not unhidden here.
            bool ShowRowHeadeNumber = _ShowRowHeadeNumber;
            int pEvenRowBackColor = EvenRowBackColor;
            string pTreeColumnName = _TreeColumnName;
            string pImageColumnNameForTreeColumn = _ImageColumnNameForTreeColumn;
            bool pShowStatistic = _ShowStatistic;
            // The collapse setting is saved so the tree is collapsed or expanded again only when
            // the new style changes it.
            _ShowCollapsedTreeSaved = _ShowCollapsedTree;
            _CollapsLevelSaved = _CollapsLevel;
            _ShowCheckBoxInGridPreviewSaved = _ShowCheckBoxInGridPreview;
            MyVELVETRO_Tools.SetGridStyle(treeGridView1, StatisticFuncionts, ref ShowRowHeadeNumber, ref pEvenRowBackColor, ref pTreeColumnName, ref pImageColumnNameForTreeColumn, ref pShowStatistic, pGriStyleXML, ActiveDatabase != null, ref NewColumnsList, ref _ShowCollapsedTree, ref _ShowCheckBoxInGridPreview, ref _CollapsLevel);

            HideNotVisibleAndShowColumns();

            if (_ShowCollapsedTreeSaved != _ShowCollapsedTree)
            {
                if (_ShowCollapsedTree)
                {
                    this.treeGridView1.CollapseAll();
                }
                else
                {
                    // Expanding goes to _CollapsLevel in tree mode with a positive level;
                    // otherwise every node is expanded.
                    if (ExistsTreeColumn && _CollapsLevel > 0)
                    {
                        this.treeGridView1.ExpandToLevel(_CollapsLevel);
                    }
                    else
                    {
                        this.treeGridView1.ExpandAll();
                    }
                }
            }

            if (AfterSetStyle != null)
            {
                // true marks a restyle, unlike the false passed by ColumsAnalizer when the grid is
                // first built.
                AfterSetStyleArgs MyAfterSetStyleArgs = new AfterSetStyleArgs(true);
                OnAfterSetStyle(MyAfterSetStyleArgs);
            }
        }

        private bool ExistsColumnInGrid(string CA_ColumnName)
        {
            // Compares names exactly, with case, against the Name values set by
            // InsertColumnsInGrid, and returns on the first match.
            for (int i = 0; i < ((DataGridView)treeGridView1).Columns.Count; i++)
            {
                if (((DataGridView)treeGridView1).Columns[i].Name == CA_ColumnName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
