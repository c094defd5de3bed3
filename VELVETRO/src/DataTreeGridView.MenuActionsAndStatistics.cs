/*
 * Routes tagged menu and toolbar choices on a tree-grid user control and keeps the statistics row
 * under the grid in step with the data. A two-character tag prefix picks the action: report marks,
 * filter, sort, style, drill-down, miscellaneous item or group. The rest of the tag is an index
 * into the matching options table, where -1 and -2 pick built-in entries. Filter, sort, style and
 * group definitions are read as text from OA_Styles by StyleType, table name and description.
 * Drill-down and miscellaneous items raise an event that can change the macro parameters, then
 * RunMacro loads IxsaLor.dll by reflection and passes it the source table with 1-based selected
 * rows and cells. The statistics part clones the source schema into a one-row table, fills it
 * through the tools class and resizes the main grid around it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Resources;
using System.IO.Ports;
using System.Data.SqlClient;

using Microsoft.Win32;
using VELVETRO.Properties;

using GalmeBex;
using OA_InterfaceTools;
using OA_BusinessObject;

using TreeGridViewLib;
using DevExpress.XtraReports.UI;

using DevExpress.XtraPrinting;

namespace VELVETRO
{
    public partial class DataTreeGridView : UserControl
    {
        
        /// <summary>
        /// Splits a tag into a two-character prefix and an index parsed from the remainder. For
        /// example "[S3" selects the sort branch with index 3, the fourth row of SortsDataTable,
        /// and "[T-1" selects the default style. Checked is used only by the report branch.
        /// </summary>
        private void AnalizeDropDowns(string TagValue, bool Checked = false)
        {
            // A tag with no characters after its prefix returns here, so the Substring calls below
            // always have at least three characters to work on.
            if ((TagValue == "") || (TagValue.Length <= 2)) return;

            string strFirstTwoChars = TagValue.Substring(0, 2);
            int intItemIndex = MyGalmeBex.GetIntValue(TagValue.Substring(2));

            switch (strFirstTwoChars)
            {
                // The close entry only closes the report dropdowns and leaves every print mark
                // unchanged.
                case "[C":  //Close report dropdown
                    CloseReportDropdownMenus();
                    break;
                // The order matters. The mark is changed first and the empty-selection fallback
                // runs next. Only then are the toolbar dropdown and both menus synced and the
                // result saved, so the stored string and the check marks show the same final
                // state.
                case "[R":  //Report
                    PrintItemAnalize(intItemIndex, Checked);
                    //Check uncheck buttons!
                    ChekAllItemsOnUnmark();
                    CheckUncheckPrintItems();
                    CheckUncheckPrintMenuItems(ReportMenu);
                    CheckUncheckPrintMenuItems(printToolStripMenuItem);
                    //Save markers to style
                    SaveMarksToStyle();
                    break;
                // The filter form is built on whichever connection kind is active. With neither
                // kind active, the break also skips RealFilterSet, so the current filter stays in
                // force.
                case "[F":
                    FormFilter f;
                    if (SQLCE_Connection)
                    {
                        f = new FormFilter(ref SourceDataTable, ref _FieldTable, this, _CeConnection
                                    , _TableName, _FilterXML, _StyleName_Default, MyDORVOTRO_Interface, FieldsNotVisible);
                    }
                    else if (SQL_Connection)
                    {
                        f = new FormFilter(ref SourceDataTable, ref _FieldTable, this, _Connection
                                    , _TableName, _FilterXML, _StyleName_Default, MyDORVOTRO_Interface, FieldsNotVisible);
                    }
                    else
                    {
                        break;
                    }
                    // Only the wizard path sets ConstructForDotNet on the form.
                    if (CalledFromWizard)
                    {
                        f.ConstructForDotNet = true;
                    }
                    // The empty catch leaves the form's default count when ActiveDatabase is null
                    // or the read fails, rather than aborting the filter action.
                    try
                    {
                        f.ComboButtonListItemsCount = ActiveDatabase.ComboButtonListItemsCount;
                    }
                    catch
                    {}
                    //--
                    if (intItemIndex == -1)
                    {
                        f._SQLManual = false;
                        f.EmptyFilter();

                        _SQL_WHERESring = f._SQL_WHERESring;
                        _FilterXML = f._FilterXML;
                        _SQL_WHEREManual = f._SQLManual;
                    }
                    else if (intItemIndex == -2)
                    {
                        f._SQLManual = false;
                        f.FilterByCellValues();

                        _SQL_WHERESring = f._SQL_WHERESring;
                        _FilterXML = f._FilterXML;
                        _SQL_WHEREManual = f._SQLManual;
                    }
                    else
                    {
                        // With no filter table, or an index past its last row, the three filter
                        // fields keep their values and RealFilterSet still runs with the existing
                        // filter.
                        if ((FiltrsDataTable != null) && (intItemIndex < FiltrsDataTable.Rows.Count))
                        {
                            string strSelDescription = FiltrsDataTable.Rows[intItemIndex]["Description"].ToString();
                            // StyleType=2 rows hold saved filters keyed by table name and
                            // description. Single quotes are doubled so each name stays inside its
                            // N'...' literal. For example a description Q1 'open' becomes N'Q1
                            // ''open'''.
                            f._FilterXML = MyGalmeBex.GetValue("Style"
                                , "OA_Styles"
                                , "StyleType=2 AND " +
                                    "TableName =N'" + _StyleName_Default.Replace("'", "''") + "' AND " +
                                    "Description=N'" + strSelDescription.Replace("'", "''") + "'"
                                , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null);
                            
                            //Load saved where statement
                            f.XML_To_Grid();
                            
                            _SQL_WHERESring = f._SQL_WHERESring;
                            _FilterXML = f._FilterXML;
                            _SQL_WHEREManual = f._SQLManual;
                        }
                    }
                    RealFilterSet();
                    break;
                // -1 empties SortResult. A valid index loads the StyleType=3 text, and an
                // out-of-range index leaves SortResult as it was. SortAction(false) runs in every
                // case.
                case "[S":  //Sort
                    //--
                    if (intItemIndex == -1)
                    {
                        SortResult = "";
                    }
                    else
                    {
                        if ((SortsDataTable != null) && (intItemIndex < SortsDataTable.Rows.Count))
                        {
                            string strSelDescription = SortsDataTable.Rows[intItemIndex]["Description"].ToString();
                            SortResult = MyGalmeBex.GetValue("Style"
                                , "OA_Styles"
                                , "StyleType=3 AND " +
                                    "TableName =N'" + _StyleName_Default.Replace("'", "''") + "' AND " +
                                    "Description=N'" + strSelDescription.Replace("'", "''") + "'"
                                , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null);
                        }
                    }
                    SortAction(false);
                    break;
                // Without a style table nothing happens. -1 uses the default style held in memory
                // and makes no database query.
                case "[T":  //Style
                    if (StyleDataTable == null) break;
                    //Loading style
                    string strSelDescription_T = "";
                    // GriStyleXML is cleared first, so an index past the last style row leaves it
                    // empty and the block that applies a style is skipped.
                    GriStyleXML = "";
                    if (intItemIndex == -1)
                    {
                        strSelDescription_T = DefaultGriStyleName;
                        GriStyleXML = DefaultGriStyle;
                    }
                    else
                    {
                        if (intItemIndex < StyleDataTable.Rows.Count)
                        {
                            strSelDescription_T = StyleDataTable.Rows[intItemIndex]["Description"].ToString();
                            GriStyleXML = MyGalmeBex.GetValue("Style"
                                    , "OA_Styles"
                                    , "StyleType=1 AND " +
                                        "TableName =N'" + _StyleName_Default.Replace("'", "''") + "' AND " +
                                        "Description=N'" + strSelDescription_T.Replace("'", "''") + "'"
                                    , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout, null);
                        }
                    }
                    // The three saved copies are taken before SetGridStyle overwrites the fields
                    // by ref. That is how a change in the collapsed setting is detected below.
                    if (GriStyleXML != "")
                    {
                        _ShowCollapsedTreeSaved = _ShowCollapsedTree;
                        _ShowCheckBoxInGridPreviewSaved = _ShowCheckBoxInGridPreview;
                        _CollapsLevelSaved = _CollapsLevel;
                        // SetGridStyle writes the row-number, colour, tree-column, statistics,
                        // new-column and collapse settings back through its ref parameters.
                        MyVELVETRO_Tools.SetGridStyle(treeGridView1, StatisticFuncionts, ref _ShowRowHeadeNumber, ref EvenRowBackColor
                                    , ref _TreeColumnName, ref _ImageColumnNameForTreeColumn
                                    , ref _ShowStatistic, GriStyleXML, ActiveDatabase != null
                                    , ref NewColumnsList, ref _ShowCollapsedTree
                                    , ref _ShowCheckBoxInGridPreview
                                    , ref _CollapsLevel);

                        // Statistics are rebuilt after the style is applied because the style can
                        // change _ShowStatistic, which sets the statistics grid layout.
                        StatisticsAnalizer();
                        HideNotVisibleAndShowColumns();
                        // The tree is only collapsed or expanded when the style changed the
                        // collapsed flag, so an unchanged flag keeps the user's current expansion.
                        // For example, if the flag goes from true to false with a tree column and
                        // level 2, ExpandToLevel(2) runs. With no tree column or a level of 0,
                        // ExpandAll runs.
                        if (_ShowCollapsedTreeSaved != _ShowCollapsedTree)
                        {
                            if (_ShowCollapsedTree)
                            {
                                treeGridView1.CollapseAll();
                            }
                            else
                            {
                                //Expand to level from style XML
                                if ((ExistsTreeColumn) && (_CollapsLevel > 0))
                                {
                                    treeGridView1.ExpandToLevel(_CollapsLevel);
                                }
                                else
                                {
                                    treeGridView1.ExpandAll();
                                }
                            }
                        }
                        //Call After Set Style event
                        if (AfterSetStyle != null)
                        {
                            AfterSetStyleArgs args = new AfterSetStyleArgs(true);
                            OnAfterSetStyle(args);
                        }
                    }
                    break;
                // The index goes straight to DrillDownsDataTable.Rows, with no range check in this
                // branch.
                case "[D"://DrillDow options
                    RealAnalizeDrillDown(DrillDownsDataTable, intItemIndex);
                    break;
                // The index goes straight to ToolBarButtonsDataTable.Rows in the same way.
                case "[M"://Miscelenious options
                    RealAnalizeMiscelenious(ToolBarButtonsDataTable, intItemIndex);
                    break;
                case "[G":  //Group
                    RealAnalizeGroup(intItemIndex);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Resets the WHERE text, filter XML and manual flag together. It does not reapply the
        /// filter or update the filter icons.
        /// </summary>
        public void FilterErase()
        {
            _SQL_WHERESring = "";
            _FilterXML = "";
            _SQL_WHEREManual = false;
        }

        /// <summary>
        /// Opens a group browser for the chosen group definition. It reads the StyleType=6 text for
        /// the description and builds a table of the grid's columns in display order. The tools
        /// class parses the definition into that table and into the output strings. If
        /// DrillDownButtonClick has a subscriber, the handler supplies the DPCC structure. Only
        /// DPCC is taken from the event args here, and Cancel is not read.
        /// </summary>
        private void RealAnalizeGroup(int ItemIndex)
        {
            string strSelDescription_T = GroupDataTable.Rows[ItemIndex]["Description"].ToString();

            string strGroupXML = "";
            bool DontShowGroupField = false;
            string GroupStatisticFields = "";
            string strGroupFields = "";
            string strGroupKeyFields = MyGalmeBex.GetValue("Style"
                                        , "OA_Styles"
                                        , "StyleType=6 AND " +
                                            "TableName=N'" + _StyleName_Default.Replace("'", "''") + "' AND " +
                                            "Description=N'" + strSelDescription_T.Replace("'", "''") + "'"
                                        , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null);

            System.Data.DataTable GroupFieldsDataTable = new System.Data.DataTable();
            //Create field
            MyVELVETRO_Tools.CreateGroupDataField(ref GroupFieldsDataTable);
            //--
            MyVELVETRO_Tools.FillGroupTypes(MyDORVOTRO_Interface);

            //Create new columns
            for (int j = 0; j < this.treeGridView1.ColumnCount; j++)
            {
                for (int k = 0; k < this.treeGridView1.ColumnCount; k++)
                {
                    if (this.treeGridView1.Columns[k].DisplayIndex == j)
                    {
                        GroupFieldsDataTable.Rows.Add(new object[] { "", this.treeGridView1.Columns[k].HeaderText, "", this.treeGridView1.Columns[k].Name });
                        break;
                    }
                }
            }

            // The parse fills the group XML, the hide-group-field flag, the statistic fields and
            // the group field list through ref parameters. These are all passed to FormGroupBrows
            // below.
            MyVELVETRO_Tools.GroupXML_ToGroupDataTable(strGroupKeyFields, ref GroupFieldsDataTable
                                                , ref strGroupXML
                                                , ref DontShowGroupField, ref GroupStatisticFields
                                                , ref strGroupFields);

            //DrillDown call
            GalmeBex.DPCCstruct DPCC = new DPCCstruct();
            // getCurrentPosition runs just before the event so CurrTreeRow and CurrColumn describe
            // the current cell.
            if (DrillDownButtonClick != null)
            {
                //Set current positions
                getCurrentPosition();
                string strMacroName = "";
                string strDLLName = "";
                string strFormName = "";
                //Call event for user
                DrillDownButtonClickArgs DrillDownArgs = new DrillDownButtonClickArgs(CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), strMacroName, strDLLName, strFormName, DPCC);
                OnDrillDownButtonClick(DrillDownArgs);
                DPCC = DrillDownArgs.DPCC;
            }
            //---------------------------
            FormGroupBrows FGB = new FormGroupBrows(ActiveDatabase, strGroupFields, MyDORVOTRO_Interface, GroupFieldsDataTable, DontShowGroupField, strGroupXML, DPCC
                                , _FilterXML
                                , _StyleName_Default
                                , "VELVETRO", strSelDescription_T);
            // Show is non-modal, so this method returns while the browser stays open. The browser
            // gets the current _FilterXML as it is at this moment.
            FGB.Show();
        }

        /// <summary>
        /// Reads the Macro, DLL and FormName fields of the chosen row. If DrillDownButtonClick has
        /// a subscriber, the handler can cancel the action or replace the macro name and DPCC. The
        /// DLL and form name only go to the handler. The macro runs only when its final name is
        /// non-empty, and no return value is awaited.
        /// </summary>
        private void RealAnalizeDrillDown(System.Data.DataTable optionDT, int ItemIndex)
        {
            System.Data.DataRow DrillDownRow = optionDT.Rows[ItemIndex];
            string strMacroName = MyGalmeBex.GetStringValue(DrillDownRow["Macro"].ToString());
            string strDLLName = MyGalmeBex.GetStringValue(DrillDownRow["DLL"].ToString());
            string strFormName = MyGalmeBex.GetStringValue(DrillDownRow["FormName"].ToString());
            //DPCC
            DPCCstruct DPCC = new DPCCstruct();

            //DrillDownEvent Fire - Analize return parameters
            if (DrillDownButtonClick != null)
            {
                //Set current positions
                getCurrentPosition();
                //Call event for user
                DrillDownButtonClickArgs DrillDownArgs = new DrillDownButtonClickArgs(CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), strMacroName, strDLLName, strFormName, DPCC);
                OnDrillDownButtonClick(DrillDownArgs);
                //Analize cancel
                if (DrillDownArgs.Cancel) return;
                //Set options
                strMacroName = DrillDownArgs.MacroName;
                DPCC = DrillDownArgs.DPCC;
            }
            //----------------------
            //Call Macro
            if (strMacroName != "")
            {
                RunMacro(strMacroName, DPCC);
            }
        }

        

        /// <summary>
        /// Works like the drill-down path, with three differences: Cancel is not checked, and the
        /// handler's macro name is not read back, only its DPCC. The macro then runs with
        /// GetReturnValue true, so a value returned on completion reaches
        /// AdditionalButtonReturnsValue.
        /// </summary>
        private void RealAnalizeMiscelenious(System.Data.DataTable optionDT, int ItemIndex)
        {
            System.Data.DataRow Row = optionDT.Rows[ItemIndex];
            string strMacroName = MyGalmeBex.GetStringValue(Row["Macro"].ToString());
            string strDLLName = MyGalmeBex.GetStringValue(Row["DLL"].ToString());
            string strFormName = MyGalmeBex.GetStringValue(Row["FormName"].ToString());
            //DPCC
            DPCCstruct DPCC = new DPCCstruct();
            //Event Fire - Analize return parameters
            if (MisceleniousButtonClick != null)
            {
                //Set current positions
                getCurrentPosition();
                //Call event for user
                MisceleniousButtonClickArgs MiscelInfoArgs = new MisceleniousButtonClickArgs(CurrTreeRow, CurrColumn, GetColumnNameForEventParameter(), strMacroName, strDLLName, strFormName, DPCC);
                OnMisceleniousButtonClick(MiscelInfoArgs);
                //Set options
                DPCC = MiscelInfoArgs.DPCC;
            }
            //----------------------
            //Call Macro
            if (strMacroName != "")
            {
                RunMacro(strMacroName, DPCC, true);
            }
        }

        
        /// <summary>
        /// Collects the selection into two reused tables, wraps DPCC and invokes
        /// IxsaLor.ClassRunMacro.RunMacro by reflection. The table schemas are created on the first
        /// call and only cleared on later calls, so the column layout never changes between runs.
        /// Any failure while loading or running shows a message box and does not throw.
        /// </summary>
        public void RunMacro(string MacroName, DPCCstruct pDPCC, bool GetReturnValue = false, string MainFunctionParameters="")
        
        {
            //SelectedRows
            if (SelectedDT.Columns.Count == 0)
            {
                SelectedDT.TableName = "SelectedRows";
                SelectedDT.Columns.Add("RowIndex", typeof(System.Int32));
            }
            else
            {
                SelectedDT.Clear();
            }
            // SelectedRows is read right after GetSelectedRowIndexes, and indexes are stored
            // 1-based. For example, selected rows 0 and 4 are passed as 1 and 5. With an empty
            // source table the selection table stays empty.
            GetSelectedRowIndexes();
            if ((SelectedRows != null) && (SourceDataTable.Rows.Count != 0))
            {
                for (int i = 0; i < SelectedRows.Length; i++)
                {
                    SelectedDT.Rows.Add(new object[] { SelectedRows[i] + 1 });
                }
            }
            //SelectedCell
            if (SelectedCellsDT.Columns.Count == 0)
            {
                SelectedCellsDT.TableName = "SelectedCells";
                SelectedCellsDT.Columns.Add("RowIndex", typeof(System.Int32));
                SelectedCellsDT.Columns.Add("ColIndex", typeof(System.Int32));
            }
            else
            {
                SelectedCellsDT.Clear();
            }
            if ((SelectedCells != null) && (SourceDataTable.Rows.Count != 0))
            {
                // In full-row selection only the current cell is recorded. In a tree view its grid
                // row is first mapped through GetTableIndex to its source-table row, and both
                // indexes are then made 1-based.
                if (treeGridView1.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                {
                    System.Data.DataRow NewRow = SelectedCellsDT.NewRow();
                    {
                        if (ExistsTreeColumn)
                        {
                            NewRow["RowIndex"] = treeGridView1.GetTableIndex(treeGridView1.CurrentCell.RowIndex) + 1;
                        }
                        else
                        {
                            NewRow["RowIndex"] = treeGridView1.CurrentCell.RowIndex + 1;
                        }
                        NewRow["ColIndex"] = treeGridView1.CurrentCell.ColumnIndex + 1;
                    }
                    SelectedCellsDT.Rows.Add(NewRow);
                }
                else
                {
                    // The cell array is walked from its last entry to its first. Column 0 holds
                    // the column index and column 1 the row index. For example, [i,0]=2 and
                    // [i,1]=7 become RowIndex 8 and ColIndex 3.
                    for (int i = SelectedCells.GetLength(0) - 1; i >= 0; i--)
                    {
                        System.Data.DataRow NewRow = SelectedCellsDT.NewRow();
                        {
                            NewRow["RowIndex"] = SelectedCells[i, 1] + 1;
                            NewRow["ColIndex"] = SelectedCells[i, 0] + 1;
                        }
                        SelectedCellsDT.Rows.Add(NewRow);
                    }
                }
            }
            //DPCC CONVERT TO BUS.OBJ
            DPCC DPCC = new DPCC();
            DPCC.Structure = pDPCC; 
            //-------------------
            try
            {
                //Run Macro
                string path = System.Windows.Forms.Application.StartupPath;
                // The library is loaded from the application startup folder on each call. The
                // assembly and instance are kept in fields so MyEventHandlerMethod can later read
                // ReturnValue from the same instance.
                AssemblyRunMacro = Assembly.LoadFile(path + "\\IxsaLor.dll");
                Type ClassType = AssemblyRunMacro.GetType("IxsaLor.ClassRunMacro");
                MethodInfo RunMacroMethod = ClassType.GetMethod("RunMacro");
                InstanceRunMacro = Activator.CreateInstance(ClassType);
                //Need wait result!
                if (GetReturnValue)
                {
                    EventInfo TestEvent = ClassType.GetEvent("MacroCompleteEvent");
                    Type ET = TestEvent.EventHandlerType;
                    //Create event delegate
                    MethodInfo mEvent = typeof(DataTreeGridView).GetMethod("MyEventHandlerMethod"
                        , BindingFlags.NonPublic | BindingFlags.Instance);
                    Delegate del = Delegate.CreateDelegate(ET, this, mEvent);

                    MethodInfo addhandler = TestEvent.GetAddMethod();
                    object[] addHandlerArgs = { del };
                    addhandler.Invoke(InstanceRunMacro, addHandlerArgs);
                }
                // The order and count of these ten arguments must match the RunMacro signature in
                // IxsaLor.ClassRunMacro, because Invoke matches them by position only.
                object[] parameters5 = new object[] { ActiveDatabase
                                                    , MyDORVOTRO_Interface
                                                    , MacroName
                                                    , SourceDataTable
                                                    , SelectedDT
                                                    , DPCC
                                                    , false
                                                    , true
                                                    , SelectedCellsDT
                                                    , MainFunctionParameters};

                RunMacroMethod.Invoke(InstanceRunMacro, parameters5);
            }
            catch (Exception macroEx)
            {
                MessageBox.Show("ERROR: Can't call IxsaLor.RunMacro.\r\n" + macroEx.Message);
             }
        }

        /// <summary>
        /// Scans every type in the loaded assembly for a property named ReturnValue and reads it
        /// from InstanceRunMacro. The first match ends the search. A non-empty value is passed to
        /// AdditionalButtonReturnsValue subscribers, and an empty one raises nothing.
        /// </summary>
        private void MyEventHandlerMethod(object sender, System.EventArgs e)
        {
            //Check return parameters
            foreach (Type T in AssemblyRunMacro.GetTypes())
            {
                //Get properties
                foreach (PropertyInfo pi in T.GetProperties())
                {
                    if (pi.Name == "ReturnValue")
                    {
                        string ReturnVal = pi.GetValue(InstanceRunMacro, null).ToString();
                        //---
                        if (ReturnVal != "")
                        {
                            if (AdditionalButtonReturnsValue != null)
                            {
                                AdditionalButtonReturnsValueArgs args = new AdditionalButtonReturnsValueArgs(ReturnVal);
                                OnMacroReturnsValue(args);
                            }
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// -1 marks printing of the whole grid and -2 printing of the selected rows. Checking
        /// either one unchecks the other, and unchecking leaves the other alone. A non-negative
        /// index in range sets that report row's Checked column. Because the second test is a
        /// separate if, -1 also reaches the else, where the &gt;= 0 test stops it.
        /// </summary>
        private void PrintItemAnalize(int ItemIndex, bool Checked)
        {
            if (ItemIndex == -1)
            {
                PrintDataGrid = Checked;
                if (Checked)
                {
                    PrintDataGridSelectedRows = false;
                }
            }
            if (ItemIndex == -2)
            {
                PrintDataGridSelectedRows = Checked;
                if (Checked)
                {
                    PrintDataGrid = false;
                }
            }
            else
            {
                if ((ItemIndex >= 0)
                    && (ItemIndex < ReportsDataTable.Rows.Count))
                {
                    ReportsDataTable.Rows[ItemIndex]["Checked"] = Checked;
                }
            }
        }

        private void SaveMarksToStyle()
        {
            // The saved string is "grid/selected" followed by ",F" plus form name and ",M" plus
            // macro name for each checked report. For example, grid printing plus a checked row
            // with form Inv and no macro gives "True/False,FInv". It is stored under the table
            // name joined to the database name, or to an empty name when there is no database.
            string CurrentPrint = PrintDataGrid.ToString() + "/" + PrintDataGridSelectedRows.ToString();

            foreach(System.Data.DataRow Row in ReportsDataTable.Rows)
            {
                if (MyGalmeBex.GetBooleanValue(Row["Checked"].ToString()))
                {
                    if (MyGalmeBex.GetStringValue(Row["FormName"].ToString()) != "")
                    {
                        CurrentPrint = CurrentPrint + ",F" + Row["FormName"].ToString();
                    }
                    if (MyGalmeBex.GetStringValue(Row["Macro"].ToString()) != "")
                    {
                        CurrentPrint = CurrentPrint + ",M" + Row["Macro"].ToString();
                    }
                }
            }

            MyVELVETRO_Tools.SetSetting("CurrentPrint", _TableName + "/" + (ActiveDatabase != null ? ActiveDatabase.DatabaseName : ""), CurrentPrint.Trim(), MyDORVOTRO_Interface);
        }

        private void CheckUncheckPrintItems()
        {
            ToolStripButton Btn;
            int ItemIndex;
            // Items that are not ToolStripButton, or whose tag is shorter than two characters,
            // throw inside the try and are skipped. The close item is excluded by its "[C" prefix.
            foreach(Object ItemObj in ReportButton.DropDown.Items)
            {
                try
                {
                    Btn = (ToolStripButton)ItemObj;
                    if ((Btn != null) && (Btn.Tag.ToString().Substring(0,2) != "[C"))
                    {
                        ItemIndex = MyGalmeBex.GetIntValue(Btn.Tag.ToString().Substring(2));
                        // The checks mirror PrintItemAnalize. -1 and -2 follow the two print
                        // flags, and an index in range follows that report row's Checked value.
                        if (ItemIndex == -1)
                        {
                            Btn.Checked = PrintDataGrid;
                        }
                        if (ItemIndex == -2)
                        {
                            Btn.Checked = PrintDataGridSelectedRows;
                        }
                        else
                        {
                            if ((ItemIndex >= 0)
                                && (ItemIndex < ReportsDataTable.Rows.Count))
                            {
                                Btn.Checked = MyGalmeBex.GetBooleanValue(ReportsDataTable.Rows[ItemIndex]["Checked"].ToString());
                            }
                        }
                    }
                }
                catch { }
            }
        }

        private void CheckUncheckPrintMenuItems(ToolStripMenuItem lToolStripMenuItem)
        {
            // The same sync runs for each menu passed in. A null menu is ignored, and entries that
            // are not ToolStripMenuItem, such as separators, throw inside the try and are skipped.
            if (lToolStripMenuItem == null) return;
            ToolStripMenuItem Btn;
            int ItemIndex;
            foreach (Object ItemObj in lToolStripMenuItem.DropDown.Items)
            {
                try
                {
                    Btn = (ToolStripMenuItem)ItemObj;
                    if ((Btn != null) && (Btn.Tag.ToString().Substring(0, 2) != "[C"))
                    {
                        ItemIndex = MyGalmeBex.GetIntValue(Btn.Tag.ToString().Substring(2));
                        if (ItemIndex == -1)
                        {
                            Btn.Checked = PrintDataGrid;
                        }
                        if (ItemIndex == -2)
                        {
                            Btn.Checked = PrintDataGridSelectedRows;
                        }
                        else
                        {
                            if ((ItemIndex >= 0)
                                && (ItemIndex < ReportsDataTable.Rows.Count))
                            {
                                Btn.Checked = MyGalmeBex.GetBooleanValue(ReportsDataTable.Rows[ItemIndex]["Checked"].ToString());
                            }
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Keeps at least one print choice active. When the grid, the selected rows and every
        /// report are all unmarked, grid printing is turned back on. This is why unchecking the
        /// last mark leaves the grid option checked.
        /// </summary>
        private void ChekAllItemsOnUnmark()
        {
            if (PrintDataGrid) return;
            if (PrintDataGridSelectedRows) return;
            foreach (System.Data.DataRow Row in ReportsDataTable.Rows)
            {
                if (MyGalmeBex.GetBooleanValue(Row["Checked"].ToString()))
                {
                    return;
                }
            }
            PrintDataGrid = true;
        }
        //--
        private void MarkToolstripFormOption()
        {
            // Caches the first item named ToolStripButtonFormOptionsName. The cast expects that
            // item to be a ToolStripButton.
            if (toolStripMiscellaneous != null)
            {
                for (int i = 0; i < toolStripMiscellaneous.Items.Count; i++)
                {
                    if (toolStripMiscellaneous.Items[i].Name == ToolStripButtonFormOptionsName)
                    {
                        FormOptionButton = (ToolStripButton)toolStripMiscellaneous.Items[i];
                        break;
                    }
                }
            }
        }
        private void MarkToolstripDrillDown()
        {
            // Both lookups use fixed item names and run again on every call, replacing any earlier
            // cached reference.
            if (toolStripTools != null)
            {
                for (int i = 0; i < toolStripTools.Items.Count; i++)
                {
                    if (toolStripTools.Items[i].Name == "toolStripButtonDrillDown")
                    {
                        DrillDownButton = (ToolStripSplitButton)toolStripTools.Items[i];
                        break;
                    }
                }
            }
            if (toolStripMenu != null)
            {
                for (int i = 0; i < toolStripMenu.DropDownItems.Count; i++)
                {
                    if (toolStripMenu.DropDownItems[i].Name == "drillDownToolStripMenuItem")
                    {
                        DrillDownMenu = (ToolStripMenuItem)toolStripMenu.DropDownItems[i];
                        break;
                    }
                }
            }
        }
        private void MarkToolstripGroup()
        {
            // Each lookup is skipped once its reference is cached. The return below only skips the
            // menu search and leaves the button part unaffected.
            if ((GroupButton == null) && (toolStripTools != null))
            {
                for (int i = 0; i < toolStripTools.Items.Count; i++)
                {
                    if (toolStripTools.Items[i].Name == ToolStripButtonGroupName)
                    {
                        GroupButton = (ToolStripSplitButton)toolStripTools.Items[i];
                        break;
                    }
                }
            }
            if (GroupMenu != null) return;
            if (toolStripMenu != null)
            {
                for (int i = 0; i < toolStripMenu.DropDownItems.Count; i++)
                {
                    if (toolStripMenu.DropDownItems[i].Name == ToolStripMenuItemGroupName)
                    {
                        GroupMenu = (ToolStripMenuItem)toolStripMenu.DropDownItems[i];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds and caches the filter button and filter menu item, then refreshes their icons.
        /// Cached references skip the search, so each call only updates the images.
        /// </summary>
        public void MarkToolstripFilter()
        {
            if (FilterButton != null)
            {
                setFilterButtonCheck(FilterButton);
            }
            else
            {
                if (toolStripTools != null)
                {
                    for (int i = 0; i < toolStripTools.Items.Count; i++)
                    {
                        if (toolStripTools.Items[i].Name == ToolStripButtonFilterName)
                        {
                            FilterButton = (ToolStripSplitButton)toolStripTools.Items[i];
                            setFilterButtonCheck((ToolStripSplitButton)toolStripTools.Items[i]);
                            break;
                        }
                    }
                }
            }
            if (FilterMenu != null)
            {
                setFilterMenuCheck(FilterMenu);
            }
            else
            {
                if (toolStripMenu != null)
                {
                    for (int i = 0; i < toolStripMenu.DropDownItems.Count; i++)
                    {
                        if (toolStripMenu.DropDownItems[i].Name == ToolStripMenuItemFilterName)
                        {
                            FilterMenu = (ToolStripMenuItem)toolStripMenu.DropDownItems[i];
                            setFilterMenuCheck((ToolStripMenuItem)toolStripMenu.DropDownItems[i]);
                            break;
                        }
                    }
                }
            }
        }
        //--
        private void setFilterMenuCheck(ToolStripMenuItem pFilterItem)
        {
            //Mark Filter button
            Bitmap FilterImage;
            // The menu icon reflects the WHERE text derived from _FilterXML. The button path
            // reflects _SQL_WHERESring and also sets filterToolStripMenuItem, so the two sources
            // decide the menu image depending on which method ran last.
            string lstrWhereTXT = MyVELVETRO_Tools.GetWHERE_From_FilterXML(_FilterXML);
            if ( lstrWhereTXT != "")
            {
                FilterImage = Resources.FilterMarked;
            }
            else
            {
                FilterImage = Resources.Filter;
            }
            pFilterItem.Image = (Image)FilterImage;
        }

        private void setFilterButtonCheck(ToolStripSplitButton pFilterButton)
        {
            //Mark Filter button
            Bitmap FilterImage;
            // GetStringValue and Trim make whitespace-only WHERE text count as no filter and show
            // the plain icon.
            if (MyGalmeBex.GetStringValue(_SQL_WHERESring).Trim() != "")
            {
                FilterImage = Resources.FilterMarked;
                pFilterButton.Image = (Image)FilterImage;
                //menu
                filterToolStripMenuItem.Image = (Image)FilterImage;
            }
            else
            {
                FilterImage = Resources.Filter;
                pFilterButton.Image = (Image)FilterImage;
                //menu
                filterToolStripMenuItem.Image = (Image)FilterImage;
            }
        }

        private void TranslatePopupMenu()
        {
            //--------------------------------
            if (MyDORVOTRO_Interface == null) return;

            //--
            //'Reports','Groups','Filters','Sorts','Styles'
            ResourceManager LocRM = new ResourceManager("VELVETRO.Dictionary", typeof(DataTreeGridView).Assembly);
            //Change culture
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(MyDORVOTRO_Interface.LanguageAbreviation);
            // Every non-separator item is cast to ToolStripMenuItem. Items tagged "[M" keep their
            // text. The other top-level items take their text from the Tag key, while submenu
            // items use their current Text as the key.
            for (int i = 0; i < contextMenuStrip1.Items.Count; i++)
            {
                //SubMenu's
                if (!(contextMenuStrip1.Items[i] is ToolStripSeparator))
                {
                    if ((contextMenuStrip1.Items[i].Tag.ToString().Substring(0, 2) != "[M"))
                    {
                        #region sub_menu
                        contextMenuStrip1.Items[i].Text = TextTranslate(contextMenuStrip1.Items[i].Tag.ToString(), LocRM);
                        TranslateSubMenu((ToolStripMenuItem)contextMenuStrip1.Items[i], LocRM);
                        #endregion

                    }
                }
            }
        }

        //DrillDown options
        private void TranslateDrillDownPopupMenu()
        {
            //--------------------------------
            if (MyDORVOTRO_Interface == null) return;
            //--
            for (int i = 0; i < contextMenuStrip2.Items.Count; i++)
            {
                //SubMenu's
                if (!(contextMenuStrip2.Items[i] is ToolStripSeparator))
                {
                    // Non-negative tag indexes address DrillDownsDataTable rows. Each MenuText is
                    // translated together with its row's DLL name, and negative indexes leave the
                    // text as it is.
                    int ItemIndex = MyGalmeBex.GetIntValue(contextMenuStrip2.Items[i].Tag.ToString().Substring(2));
                    if (ItemIndex >= 0)
                    {
                        #region sub_menu
                        contextMenuStrip2.Items[i].Text = MyVELVETRO_Tools.TranslateString(DrillDownsDataTable.Rows[ItemIndex]["MenuText"].ToString(), MyDORVOTRO_Interface, DrillDownsDataTable.Rows[ItemIndex]["DLL"].ToString());
                        #endregion
                    }
                }
            }
        }
        //--
        private void TranslateSubMenu(ToolStripMenuItem MnuItems, ResourceManager LocRM)
        {
            // Recurses through nested menus. OfType skips separators and other non-menu items.
            // Because Text is replaced by its translation, a second pass looks up the translated
            // text, which stays unchanged when it has no resource entry.
            foreach (ToolStripMenuItem Item in MnuItems.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (Item.Text != null)
                {
                    Item.Text = TextTranslate(Item.Text, LocRM);
                    TranslateSubMenu(Item, LocRM);
                }
            }
        }
        //--
        private string TextTranslate(string TextForTranslate, ResourceManager LocRM)
        {
            // GetString returns null for a missing key, and any lookup exception is swallowed.
            // Both null and empty results fall back to the input, so "Reports" with no resource
            // entry comes back as "Reports".
            string ReturnVal;

            ReturnVal = TextForTranslate;
            try
            {
                ReturnVal = LocRM.GetString(TextForTranslate);
            }
            catch
            {
            }
            if ((ReturnVal == null) || (ReturnVal == "")) return TextForTranslate;
            return ReturnVal;
        }

        public void EraseDatatableFromGrid()
        {
            // Errors while unbinding are swallowed, so the grid may stay partly cleared. Both the
            // tree DataTable and the DataSource are set to null before the columns are removed.
            try
            {
                treeGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
                treeGridView1.DataTable = null;
                treeGridView1.DataSource = null;
                treeGridView1.Columns.Clear();
            }
            catch
            { }
        }

        /// <summary>
        /// Tree binding is tried only when a tree column exists and both the parent-ID and
        /// auto-increment positions are set, not -1. Otherwise, or when tree binding throws, the
        /// table is bound flat. SetStatistics false lets a caller skip rebuilding the statistics
        /// row.
        /// </summary>
        public void SetDatatableToGrid(bool SetStatistics=true)
        {

            if (ExistsTreeColumn && treeGridViewItemParentID!=-1 && AutoIncrementField!=-1)
            {
                try
                {
                    treeGridView1.DataTable = SourceDataTable;
                }
                catch
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "<T>Error in building tree structure!</T>\n\n<T>See black color column and uncheck [Show tree] in grid the style.</T>", "VELVETRO", "",  MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    // Clearing the flag makes later calls bind flat directly instead of failing
                    // again on the same data.
                    ExistsTreeColumn = false; //Запретить формировать иерархическую структуру
                    treeGridView1.DataSource = SourceDataTable;
                }
            }
            else
            {
                treeGridView1.DataSource = SourceDataTable;
            }
            if (SetStatistics) StatisticsAnalizer();
        }

        /// <summary>
        /// Refills the existing Statistics table without rebuilding its schema. A
        /// BeforeFillStatistics handler can cancel the fill and keep its own values. Each
        /// statistics column's visibility is then copied from the main grid column with the same
        /// name.
        /// </summary>
        public void RefreshStatistics()
        {
            bool CancelFill = false;
            if (BeforeFillStatistics != null)
            {
                BeforeFillStatisticsArgs args = new BeforeFillStatisticsArgs(false, Statistics);
                OnBeforeFillStatistics(args);
                if (args.Cancel) CancelFill = true;
            }
            if (!CancelFill)
            {
                MyVELVETRO_Tools.FillStatistics(SourceDataTable, Statistics, StatisticFuncionts, StatisticsSavedForRestore);
            }
            for (int i = 0; i < treeGridView1.ColumnCount; i++)
            {
                int ColIndex = MyVELVETRO_Tools.GetColumnIndexByName(dataGridViewStat, treeGridView1.Columns[i].Name);
                dataGridViewStat.Columns[ColIndex].Visible = treeGridView1.Columns[i].Visible;
            }
            dataGridViewStat.Refresh();
        }

        private void StatisticsAnalizer()
        {
            if (SourceDataTable == null) return;
            if (SourceDataTable.Columns.Count == 0) return;
            // Clone copies the schema with no rows. Because the tables are empty, Boolean columns
            // can still be switched to Byte in Statistics only, and StatisticsSavedForRestore
            // keeps the original types.
            Statistics = SourceDataTable.Clone();
            //Запретить байтам возвращать Tru\False;
            for (int i = 0; i < Statistics.Columns.Count; i++)
            {
                if (Statistics.Columns[i].DataType == typeof(Boolean)) Statistics.Columns[i].DataType = typeof(Byte);
            }
            StatisticsSavedForRestore = SourceDataTable.Clone();
            try
            {
                //
                foreach (DataColumn Column in Statistics.Columns)
                {
                    // Every column accepts nulls so the empty object array below adds one all-null
                    // row to each table. If that fails, the method returns and the statistics grid
                    // keeps its previous state.
                    Column.AllowDBNull = true;
                }
                foreach (DataColumn Column in StatisticsSavedForRestore.Columns)
                {
                    Column.AllowDBNull = true;
                }
                //--
                Statistics.Rows.Add(new object[] { });
                StatisticsSavedForRestore.Rows.Add(new object[] { });
            }
            catch
            {
                return;
            }

            bool CancelFill = false;
            if (BeforeFillStatistics != null)
            {
                BeforeFillStatisticsArgs args = new BeforeFillStatisticsArgs(false, Statistics);
                OnBeforeFillStatistics(args);
                if (args.Cancel) CancelFill = true;
            }
            if (!CancelFill)
            {
                MyVELVETRO_Tools.FillStatistics(SourceDataTable, Statistics, StatisticFuncionts, StatisticsSavedForRestore);
            }
            else
            {
                // When the fill is cancelled, the handler's values in Statistics are copied into
                // the restore row so both single rows match.
                for (int i = 0; i < Statistics.Columns.Count; i++)
                {
                    StatisticsSavedForRestore.Rows[0][i] = Statistics.Rows[0][i];
                }
            }
            // DataSource is cleared first so the grid rebinds to the new table. A binding error
            // only shows a message, and styling and column visibility still run.
            dataGridViewStat.DataSource = null;
            try
            {
                dataGridViewStat.DataSource = Statistics;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Set tatistic datagrid:" + ex.Message);
            }
            SetStatisticStyle();
            HideNotVisibleAndShowColumns();
            
            try
            {
                if (treeGridView1.Parent != null)
                {
                    if (_ShowStatistic)
                    {
                        // The statistics grid sits under the main grid. For example, a parent 500
                        // high and a statistics grid 40 high give a main grid 459 high and a
                        // statistics grid top at 460. With statistics hidden the main grid is 498
                        // high.
                        treeGridView1.Height = treeGridView1.Parent.Height - dataGridViewStat.Height - 1;
                        dataGridViewStat.Top = treeGridView1.Parent.Height - dataGridViewStat.Height;
                    }
                    else
                    {
                        treeGridView1.Height = treeGridView1.Parent.Height - 2;
                    }
                    dataGridViewStat.Visible = _ShowStatistic;
                }
            }            
            catch 
            { }
        }

        private bool ExistsColumnInStatGrid(string CA_ColumnName)
        {
            // A linear search on exact column Name, which returns false for an empty statistics
            // grid.
            for (int i = 0; i < dataGridViewStat.Columns.Count; i++)
            {
                if (dataGridViewStat.Columns[i].Name == CA_ColumnName)
                {
                    return true;
                }
            }
            return false;
        }
    }    
}
