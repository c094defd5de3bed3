/*
 * Drives the grid control's context menu, its saved style, the chart, export, import and filter
 * dialogs, and the writing of edited rows back to SQL Server or SQL Server CE. The Enable flags
 * are the shared state: EnableAllActions and DisableAllActions set them in bulk, and
 * ReflectEnables copies them onto menu item visibility and separator visibility. Styles travel as
 * XML: LoadSavedStyle fetches it through GetGridStyleXML, FirstStyleAnalizer reads the tree and
 * statistics settings from it, and SaveStyle writes the serialized grid back under the same "Grid
 * style" setting key. Each Show method first calls CloseAllVELVETRO and returns when
 * SourceDataTable is null, and most of them raise Before events whose handlers may cancel or
 * change the arguments. Filtering and standard import leave the actual reloading of data to
 * handlers of AfterConstructFilter and ImporFormOKClick.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using TreeGridViewLib;
using System.Reflection;
using System.Diagnostics;
using OA_BusinessObject;
using System.Data.OleDb;
using GalmeBex;
using OA_InterfaceOptions;



namespace VELVETRO
{
       public partial class DataTreeGridView : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Copies the Enable flags onto the context menu items and then decides which separators to
        /// show between the five menu groups. The right-click flag only matters for the form
        /// options item, which is hidden rather than greyed out when opened by a mouse click.
        /// </summary>
        private void ReflectEnables(bool CalledFromMouseRightClick=false)
        {
            this.addToolStripMenuItem.Visible = EnableInsert;
            this.addSunToolStripMenuItem.Visible = EnableInsertChild;
            this.duplicateToolStripMenuItem.Visible = EnableDuplicate;
            this.updateToolStripMenuItem.Visible = EnableUpdate;
            this.deleteToolStripMenuItem.Visible = EnableDelete;
            this.copyToolStripMenuItem.Visible = EnableCopy;
            this.pasteToolStripMenuItem.Visible = EnablePaste;
            
            this.moveUpToolStripMenuItem.Visible = EnableTreeMoveUp;
            this.moveDownToolStripMenuItem.Visible = EnableTreeMoveDown;

            this.printToolStripMenuItem.Visible = EnablePrint;
            this.finedToolStripMenuItem.Visible = EnableFined;
            this.sortToolStripMenuItem.Visible = EnableSort;
            this.filterToolStripMenuItem.Visible = EnableFilter;
            this.grouptoolStripMenuItem.Visible = EnableGroup;            
            this.styleToolStripMenuItem.Visible = EnableStyle;
            this.exportToolStripMenuItem.Visible = EnableExport;
            this.importToolStripMenuItem.Visible = EnableImport;
            this.recordLogToolStripMenuItem.Visible = EnableRecordLog;
            this.attachToolStripMenuItem.Visible = EnableAttach;

            this.moveUpToolStripMenuItem.Visible = EnableTreeMoveUp;
            this.moveDownToolStripMenuItem.Visible = EnableTreeMoveDown;
            this.moveLeftToolStripMenuItem.Visible = EnableTreeMoveLeft;
            this.moveRightToolStripMenuItem.Visible = EnableTreeMoveRight;

            this.colapsAllToolStripMenuItem.Visible = EnableCollapsAll;
            this.expandAllToolStripMenuItem.Visible = EnableExpandAll;
            this.refreshToolStripMenuItem.Visible = EnableRefresh;
            // Form options start disabled and are enabled only for an administrator of the active
            // database. For that user the item then takes the value of EnableFormOptions, so a
            // non-administrator never gets it enabled here.
            this.formOptionsToolStripMenuItem.Enabled = false;
            if (this.ActiveDatabase != null)
            {
                if (this.ActiveDatabase.UserIsAdministrator == true)
                {
                    this.formOptionsToolStripMenuItem.Enabled = EnableFormOptions;
                }
            }
            // On a right click a disabled form options item is hidden entirely. This method never
            // sets its Visible back to true.
            if (CalledFromMouseRightClick == true)
            {
                if (this.formOptionsToolStripMenuItem.Enabled == false)
                {
                    this.formOptionsToolStripMenuItem.Visible = false;
                }
            }
            drillDownToolStripMenuItem.Visible = EnableDrillDown;
            
            // Separators start hidden, except separator 3, which starts visible and so stays shown
            // whatever the groups below contain.
            toolStripSeparator1.Visible = false;
            toolStripSeparator3.Visible = true;

            toolStripSeparator2.Visible = false;

            toolStripSeparator4.Visible = false;

            // Each Tab flag is true when at least one action of that menu group is enabled; the
            // groups are edit, tools, tree moves, refresh/options and drill down.
            bool TabOne = false;
            bool TabTwo = false;
            bool TabThree = false;
            bool TabFour = false;
            bool TabFive = false;

            // The edit group counts the tree up and down moves too, so enabling only
            // EnableTreeMoveUp makes both TabOne and TabThree true.
            if (EnableInsert || EnableInsertChild || EnableDuplicate || EnableUpdate || EnableDelete || EnableCopy || EnablePaste || EnableTreeMoveDown || EnableTreeMoveUp) TabOne = true;
            if (EnablePrint || EnableFined || EnableSort || EnableFilter || EnableGroup || EnableStyle || EnableExport || EnableImport || EnableChart || EnableRecordLog || EnableAttach) TabTwo = true;

            if (EnableTreeMoveUp || EnableTreeMoveDown || EnableTreeMoveLeft || EnableTreeMoveRight || EnableCollapsAll || EnableExpandAll) TabThree = true;
            if (EnableRefresh) TabFour = true;
            // TabFour follows EnableFormOptions even when the form options item was disabled above
            // for a non-administrator.
            if (EnableFormOptions) TabFour = true;
            if (EnableDrillDown) TabFive = true;

            // A separator is shown only when the groups on both sides of it are non-empty.
            // Example: only EnableInsert and EnableRefresh set gives TabOne and TabFour true, so
            // separators 1, 2 and 4 stay hidden and only separator 3 shows.
            if (TabOne) if (TabTwo) this.toolStripSeparator1.Visible = true;
            if (TabTwo) if (TabThree) this.toolStripSeparator3.Visible = true;
            if (TabThree) if (TabFour) this.toolStripSeparator2.Visible = true;
            if (TabFour) if (TabFive) this.toolStripSeparator4.Visible = true;            
        }
        
        

        /// <summary>
        /// Sets every action flag to true, including EnableDragDrop and EnableChart, which
        /// ReflectEnables does not map to a menu item. Call ReflectEnables afterwards for the menu
        /// to follow.
        /// </summary>
        public void EnableAllActions()
        {
            this.EnableInsert = true;
            this.EnableInsertChild = true;
            this.EnableUpdate = true;
            this.EnableDuplicate = true;
            this.EnableDelete = true;
            this.EnableCopy = true;
            this.EnablePaste = true;
            
            this.EnablePrint = true;
            this.EnableFined = true;
            this.EnableSort = true;
            this.EnableFilter = true;
            this.EnableGroup = true;
            this.EnableStyle = true;
            this.EnableExport = true;
            this.EnableImport = true;
            this.EnableChart = true;
            this.EnableRecordLog = true;
            this.EnableAttach = true;

            this.EnableRefresh = true;
            this.EnableFormOptions = true;
            this.EnableDrillDown = true;

            this.EnableDragDrop = true;
            this.EnableTreeMoveUp = true;
            this.EnableTreeMoveDown = true;

            this.EnableTreeMoveRight = true;
            this.EnableTreeMoveLeft = true;

            this.EnableCollapsAll = true;
            this.EnableExpandAll = true;
        }

        /// <summary>
        /// Mirror of EnableAllActions: clears every action flag. The menu only changes once
        /// ReflectEnables runs.
        /// </summary>
        public void DisableAllActions()
        {
            
            this.EnableInsert = false;
            this.EnableInsertChild = false;
            this.EnableUpdate = false;
            this.EnableDuplicate = false;
            this.EnableDelete = false;
            this.EnableCopy = false;
            this.EnablePaste = false;

            this.EnablePrint = false;
            this.EnableFined = false;
            this.EnableSort = false;
            this.EnableFilter = false;
            this.EnableGroup = false;
            this.EnableStyle = false;
            this.EnableExport = false;
            this.EnableImport = false;
            this.EnableChart = false;
            this.EnableRecordLog = false;
            this.EnableAttach = false;

            this.EnableRefresh = false;
            this.EnableFormOptions = false;
            this.EnableDrillDown = false;

            this.EnableDragDrop = false;
            this.EnableTreeMoveUp = false;
            this.EnableTreeMoveDown = false;

            this.EnableTreeMoveRight = false;
            this.EnableTreeMoveLeft = false;

            this.EnableCollapsAll = false;
            this.EnableExpandAll = false;
        }

        /// <summary>
        /// Loads the grid style XML and applies its first settings. Order matters: the statistic
        /// functions table is built before any event, a BeforeLoadStyle handler can stop the load,
        /// and an AfterLoadStyle handler sees and may overwrite what FirstStyleAnalizer read.
        /// </summary>
        private void LoadSavedStyle()
        {
            TreeGridViewCalibration();
            CreateStatisticFunciontsDataTable();

            if (this.BeforeLoadStyle != null)
            {
                BeforeLoadStyleArgs BeforeLoadStyleArg = new BeforeLoadStyleArgs(false);
                OnBeforeLoadStyle(BeforeLoadStyleArg);
                // A cancelled load returns before _TreeColumnName is reset, so the tree column and
                // XML from the previous load stay in force.
                if (BeforeLoadStyleArg.Cancel == true)
                {
                    return;
                }
            }

            this._TreeColumnName = "";                        
            
            // With header visual styles enabled, WinForms draws headers with the system theme and
            // ignores header cell style colours, so the loaded style's header colours would not
            // show.
            this.treeGridView1.EnableHeadersVisualStyles = false;//this is important.
            
            // Without an active database both connections are null, which makes GetGridStyleXML
            // fall back to DefaultGriStyle only.
            if (this.ActiveDatabase == null)
            {
                this.GriStyleXML = GetGridStyleXML(this._StyleName, this.MyDORVOTRO_Interface, null, null);
            }
            else
            {
                this.GriStyleXML = GetGridStyleXML(this._StyleName, this.MyDORVOTRO_Interface, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection);
            }            

            FirstStyleAnalizer();

            if (this.AfterLoadStyle != null)
            {
                // The handler receives the parsed values and may replace the XML, the tree column
                // name and the statistics flag; whatever it leaves in the arguments is copied
                // back.
                AfterLoadStyleArgs AfterLoadStyleArg = new AfterLoadStyleArgs(this.GriStyleXML, this._TreeColumnName, this._ShowStatistic);
                OnAfterLoadStyle(AfterLoadStyleArg);
                this.GriStyleXML = AfterLoadStyleArg.GriStyleXML;
                this._TreeColumnName = AfterLoadStyleArg.TreeColumnName;
                this._ShowStatistic = AfterLoadStyleArg.ShowStatistic;
            }            
                        
        }

        /// <summary>
        /// Picks the style XML in priority order: the user's saved "Grid style" setting for the
        /// style name, then DefaultGriStyle, then the default style row in the OA_Styles table.
        /// DefaultGriStyle must not be null, since Trim is called on it on every path.
        /// </summary>
        public string GetGridStyleXML(string pStyleName,OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,System.Data.SqlServerCe.SqlCeConnection pDBCeConnection=null,System.Data.SqlClient.SqlConnection pDBConnection=null)
        {
            string GriStyleXML = "";
            // With no connection at all only DefaultGriStyle is used, and an empty or blank
            // default gives an empty string.
            if (pDBCeConnection==null && pDBConnection==null)
            {
                if (this.DefaultGriStyle.Trim() != "")
                {
                    GriStyleXML = this.DefaultGriStyle;
                }
                return GriStyleXML;
            }
            if (pDORVOTRO_Interface != null)
            {
                if (pStyleName != null)
                {
                    // The style name is trimmed before use as the setting key, matching the
                    // trimmed key SaveStyle writes.
                    GriStyleXML = MyVELVETRO_Tools.GetSetting("Grid style", pStyleName.Trim(), "", pDORVOTRO_Interface,false);
                }              
                
            }
            
            if (GriStyleXML.Trim() == "")
            {
                if (this.DefaultGriStyle.Trim() != "")
                {
                    GriStyleXML = this.DefaultGriStyle;                    
                }
                else if (this.ActiveDatabase!=null)
                {
                    if (pStyleName != null)
                    {
                        // Strips "/MDI" from the name and doubles single quotes so the name stays
                        // inside the SQL literal. Example: "Orders/MDI" looks for
                        // TableName='Orders' with a non-zero IsDefaultStyle.
                        GriStyleXML = MyGalmeBex.GetValue("Style", "OA_Styles", "TableName='" + pStyleName.Trim().Replace("/MDI", "").Replace("'", "''") + "' AND IsDefaultStyle IS NOT NULL AND IsDefaultStyle <> 0", pDBCeConnection, pDBConnection, this.ActiveDatabase.CommandTimeout, null);
                    }
                }

            }
            return GriStyleXML;
        }

        /// <summary>
        /// Returns true only when the XML names a non-empty tree column and also lists a Column
        /// element whose Name is exactly "Level" (case-sensitive). Null, empty or unparseable XML
        /// gives false.
        /// </summary>
        public bool StyleContainsShowTreeAndLevelFieldExists(string pGriStyleXML)
        {
            string value = "";
            if (pGriStyleXML == null)
            {
                return false;
            }
            if (pGriStyleXML != "")
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                try
                {
                    // If parsing fails xmlDoc stays empty, the tag lookup below then throws inside
                    // its own try, and value stays empty, so the method returns false.
                    xmlDoc.LoadXml(pGriStyleXML);
                }
                catch { } //nemuze se nahrat - bud je chybna pri serializaci ci je narusena strukrura gridu

                try
                {
                    System.Xml.XmlNodeList element = xmlDoc.GetElementsByTagName("TreeColumnName");
                    // Only the first TreeColumnName element is read, and its value is held in an
                    // attribute of the same name.
                    value = element.Item(0).Attributes["TreeColumnName"].Value.ToString();
                }
                catch { }   //pokud sloupec neexistuje sloupec TreeColumnName

                if (value != "")
                {
                    string ColumnName;
                    System.Xml.XmlNodeList nodes = xmlDoc.GetElementsByTagName("Column");
                    // Scans all Column elements and stops at the first one named "Level".
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        ColumnName = nodes.Item(i).Attributes["Name"].Value.ToString();
                        if (ColumnName == "Level")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void TreeGridViewCalibration()
        {
        }

        /// <summary>
        /// Reads the tree column name and the statistics, collapsed-tree and check-box flags from
        /// GriStyleXML into the control's fields, then sizes the grid. Null XML or XML that does
        /// not parse leaves every field as it was.
        /// </summary>
        private void FirstStyleAnalizer()
        {
            if (GriStyleXML == null)
            {
                return;
            }

            if (this.GriStyleXML != "")
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                try
                {
                    xmlDoc.LoadXml(GriStyleXML);
                }
                catch
                {
                    return;//nemuze se nahrat - bud je chybna pri serializaci ci je narusena strukrura gridu                       
                }
                // Only the tree column and statistics flag are reset; _ShowCollapsedTree and
                // _ShowCheckBoxInGridPreview keep their earlier values unless the XML supplies
                // them.
                this._TreeColumnName = "";
                this._ShowStatistic = false;

                try
                {
                    System.Xml.XmlNodeList xnStatistic = xmlDoc.GetElementsByTagName("Style");
                    // The three flags are parsed in order inside one try, so a missing or
                    // non-boolean attribute stops the later ones. Example: ShowStatistic="True"
                    // with no ShowCollapsedTree sets only _ShowStatistic. bool.Parse accepts
                    // True/False in any letter case.
                    this._ShowStatistic = bool.Parse(xnStatistic.Item(0).Attributes["ShowStatistic"].Value.ToString());
                    this._ShowCollapsedTree = bool.Parse(xnStatistic.Item(0).Attributes["ShowCollapsedTree"].Value.ToString());
                    this._ShowCheckBoxInGridPreview=bool.Parse(xnStatistic.Item(0).Attributes["ShowCheckBoxInGridPreview"].Value.ToString());
                }
                catch { }

                try
                {
                    System.Xml.XmlNodeList xnTreeColumnName = xmlDoc.GetElementsByTagName("TreeColumnName");
                    // A missing TreeColumnName element leaves the name empty, which the rest of
                    // the control treats as having no tree column.
                    this._TreeColumnName = xnTreeColumnName.Item(0).Attributes["TreeColumnName"].Value.ToString();
                }
                catch { } //pokud sloupec neexistuje sloupec TreeColumnName
            }
            else
            {
                // Empty XML clears the tree column but keeps _ShowStatistic from before, so the
                // height step below still depends on the earlier value.
                this._TreeColumnName = "";
            }

            // Without statistics the grid takes the full height of its parent, using the space the
            // statistics grid would otherwise occupy; the parent must not be null here.
            if (this._ShowStatistic == false)
            {                    
                this.treeGridView1.Height = this.treeGridView1.Parent.Height;
            }
        }

        /// <summary>
        /// Public entry point for storing the current layout; all the work is in SaveStyle.
        /// </summary>
        public void SaveGridStyle()
        {
            this.SaveStyle();
            
        }
        
        /// <summary>
        /// Serializes the current grid layout and saves it under "Grid style" with the trimmed
        /// style name, the same key GetGridStyleXML reads first. Nothing is saved without a style
        /// name and an interface object.
        /// </summary>
        private void SaveStyle()
        {
            if (_StyleName != null && MyDORVOTRO_Interface != null)
            {
                string Style = "";                
                // The statistics flag is taken from whether the statistics grid is currently
                // visible, so the saved style records what the user sees.
                this._ShowStatistic = dataGridViewStat.Visible;
                Style = MyVELVETRO_Tools.GetGridStyle(treeGridView1, this.StatisticFuncionts, this._ShowRowHeadeNumber, this.EvenRowBackColor, _TreeColumnName, this._ImageColumnNameForTreeColumn, this._ShowStatistic, true, true, true, this._ShowCollapsedTree, this._ShowCheckBoxInGridPreview, this._CollapsLevel);
                // An empty serialization is not written, so the previously stored style stays in
                // place.
                if (Style != "")
                {
                    MyVELVETRO_Tools.SetSetting("Grid style", _StyleName.Trim(), Style.Trim(), MyDORVOTRO_Interface);                    
                }               
            }
        }

        //  ---------------------------------- Chart stuff -----------------------------
        public void ShowFormChart()
        {
            // Opens the chart window, which is modeless, for the column of the current cell. The
            // chart XML the window sends back is kept in _ChartXML and passed to the next chart
            // window, so chart settings carry over between openings.
            CloseAllVELVETRO();

            if (SourceDataTable == null) return;    //kontrola pro MainMenu;
            // Needs a current cell. With none, the chart is not opened.
            if (treeGridView1.CurrentCell == null) return;
            // The parse of ColumnIndex.ToString() just yields the same column index as an int.
            CurrColumn = int.Parse(treeGridView1.CurrentCell.ColumnIndex.ToString());
            FormChart ChartForm = new FormChart(CurrColumn, SourceDataTable, _FieldTable, treeGridView1, _ChartXML,this.MyDORVOTRO_Interface);

            // The chart form raises OUCSetChartXML to hand back its settings; MyOUCSetChartXML
            // stores them.
            ChartForm.OUCSetChartXML += new OUCSetChartXMLEventHandler(MyOUCSetChartXML);

            ChartForm.Show();
        }

        private void chartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormChart();
        }

        private void MyOUCSetChartXML(object sender, OUCSetChartXMLEventArgs e)
        {
            _ChartXML = e.SetChartXMLValue;
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu passes an empty name, so the export dialog proposes the table name.
            ShowFormExport("");
        }

        /// <summary>
        /// Runs the export dialog, builds the table to export from the selected or all rows, lets
        /// handlers adjust it, writes it out and optionally opens the file. An empty
        /// pExportFileName means the table name is used as the default file name.
        /// </summary>
        public void ShowFormExport(string pExportFileName="")
        {
            CloseAllVELVETRO();

            if (SourceDataTable == null) return;    //zustava zde pro MainMenu kde je this.treeGridView1.DataSource=null;  aneni Contextove MainForm1 ani MainForm1 nemuzou verefikovat tuto null

            bool Cancel = false;
            if (this.BeforeExport != null)
            {
                // A BeforeExport handler can cancel the export or replace the proposed file name.
                BeforeExportArgs e=new BeforeExportArgs(Cancel,pExportFileName);
                OnBeforeExport(e);
                if (e.Cancel == true)
                {                    
                    return;
                }
                else
                {
                    pExportFileName = e.ExportFileName;
                }
           }

            string ExportFileNameDefault = pExportFileName == "" ? this._TableName : pExportFileName;
            // A null stored export file name is turned into an empty string before it reaches the
            // dialog.
            this.exportFileName = this.exportFileName ==null ? "": this.exportFileName;
            // AutoIncrementField is a column index where -1 means none; in that case an empty
            // field name is passed.
            string AutoIncrementFieldName = AutoIncrementField > -1 ? this.SourceDataTable.Columns[AutoIncrementField].ColumnName : "";
            FormExport formExport = new FormExport(ExportFileNameDefault, SourceDataTable, this.MyDORVOTRO_Interface,
                                                    ExistsTreeColumn, AutoIncrementFieldName, this.exportType, this.exportFileName, 
                                                    this.exportCheckBoxShowExportFileIsVisible, this.exportCheckBoxShowExportFileValue,
                                                    this.exportCheckBoxExportSelectedRecordsIsVisible, this.exportCheckBoxExportSelectedRecordsValue,
                                                    this.exportCheckBoxAddRelationHyperlinks, this.ExportCheckBoxExportVisibleColumnsIsVisible,this.ExportCheckBoxExportVisibleColumnsValue
                                                    );
            formExport.Owner = MyVELVETRO_Tools.GetParentForm(this);
            if (formExport.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                System.Data.DataTable TMPDatatable;
                // Clone copies only the schema, so the loops below fill TMPDatatable with
                // ImportRow, which keeps each row's values and row state.
                if (formExport.ExportSelectedRecords == true)
                {
                    GetSelectedRowIndexes();
                    TMPDatatable = this.SourceDataTable.Clone();

                    // In tree mode rows are taken in the grid's display order and mapped back to
                    // source rows with GetTableIndex, so the export follows the tree order, not
                    // the selection order.
                    if (this.ExistsTreeColumn==true)
                    {
                        for (int SelectedGridRowIndex = 0; SelectedGridRowIndex < this.treeGridView1.Rows.Count; SelectedGridRowIndex++)
                        {
                            int SourceRowIndex = this.treeGridView1.GetTableIndex(SelectedGridRowIndex);
                            bool SelectedRowExists = false;
                            // Linear search of the selected source indexes for each grid row; a
                            // match adds that source row once.
                            for (int i = 0; i < SelectedRows.Length; i++)
                            {
                                if (SelectedRows[i] == SourceRowIndex)
                                {
                                    SelectedRowExists = true;
                                    break;
                                }
                            }
                            if (SelectedRowExists == true)
                            {
                                TMPDatatable.ImportRow(this.SourceDataTable.Rows[SourceRowIndex]);
                            }
                        }
                    }
                    else
                    {
                        // Without a tree the rows come out in the order of SelectedRows, and -1
                        // entries are skipped.
                        if (SelectedRows != null)
                        {
                            for (int i = 0; i < SelectedRows.Length; i++)
                            {
                                if (int.Parse(SelectedRows[i].ToString()) != -1)
                                {
                                    TMPDatatable.ImportRow(this.SourceDataTable.Rows[SelectedRows[i]]);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In tree mode an export of everything still walks the grid rows, so only rows
                    // present in the grid are exported, in display order.
                    if (this.ExistsTreeColumn == true)
                    {
                        TMPDatatable = this.SourceDataTable.Clone();
                        for (int SelectedGridRowIndex = 0; SelectedGridRowIndex < this.treeGridView1.Rows.Count; SelectedGridRowIndex++)
                        {
                            int SourceRowIndex = this.treeGridView1.GetTableIndex(SelectedGridRowIndex);
                            TMPDatatable.ImportRow(this.SourceDataTable.Rows[SourceRowIndex]);
                        }
                    }
                    else
                    {
                        // Without a tree the whole source table is copied, with all its rows.
                        TMPDatatable = this.SourceDataTable.Copy();
                    }                    
                }
                Cancel = false;

                if (this.BeforeStartExport != null)
                {
                    // A BeforeStartExport handler may cancel the write or replace the table to
                    // export. A cancelled write still reaches the file-opening step and the
                    // AfterExport event below.
                    BeforeStartExportArgs e = new BeforeStartExportArgs(Cancel, TMPDatatable, formExport.ResultExportType, formExport.ExportFilePathAndName, formExport.ExportSelectedRecords, formExport.AdddRelationHyperlins,formExport.ExportVisibleColumns);
                    OnBeforeStartExport(e);
                    Cancel = e.Cancel;
                    TMPDatatable = e.DataTableForExport;
                }
                if (Cancel==false)
                {
                    // Columns are reduced and reordered to match the grid only when the
                    // visible-columns check box was offered and the user ticked it.
                    if (this.ExportCheckBoxExportVisibleColumnsIsVisible && formExport.ExportVisibleColumns)
                    {
                        MyVELVETRO_Tools.ReorderAndRemoveTableColumns(TMPDatatable, this.AutoIncrementFieldName, treeGridView1, null, null);
                    }

                    ExportData ExpData = new ExportData();
                    // When ExportDataTable reports failure the method returns at once, so the file
                    // is not opened and AfterExport is not raised.
                    if (ExpData.ExportDataTable(this.MyDORVOTRO_Interface, TMPDatatable, formExport.ResultExportType, formExport.ExportFilePathAndName, this.ColumnNamesForImport, true, false, true, "", this.DLL_NameForTranslate)==false)
                    {
                        return;
                    }                    
                    ExpData = null;
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // The file is opened through its shell association only when asked and when the
                // export went to a file rather than the clipboard. A failure to open it is shown
                // as an information message with a translated caption.
                if (formExport.ShowExportedFile == true && formExport.ResultExportType != ExportTypeENUM.ExportTypeToClipboard)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(formExport.ExportFilePathAndName);
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message, MyVELVETRO_Tools.TranslateString("Show exported file", this.MyDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Information); 
                    }
                }
                

                if (this.AfterExport != null)
                {
                    AfterExportArgs e = new AfterExportArgs(formExport.ExportFilePathAndName);
                    OnAfterExport(e);
                }
                TMPDatatable = null;                                   
            }            
        }        

        /// <summary>
        /// Builds a table with the schema of SourceDataTable holding the selected source rows in
        /// the order of SelectedRows, skipping -1 entries. The result is also kept in
        /// TMPDataTableForExport, and the returned object is that same table.
        /// </summary>
        public System.Data.DataTable GetDataTableBySelectedRows()
        {
            GetSelectedRowIndexes();
            TMPDataTableForExport = this.SourceDataTable.Clone();
            for (int i = 0; i < SelectedRows.Length; i++)
            {
                if (int.Parse(SelectedRows[i].ToString()) != -1)
                {
                    TMPDataTableForExport.ImportRow(this.SourceDataTable.Rows[SelectedRows[i]]);
                }
            }
            return TMPDataTableForExport;
        }

        
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu uses all defaults: the table name as file name and both import pages shown.
            ShowFormImport();            
        }

        /// <summary>
        /// Runs the import dialog. The standard page only records the chosen options and hands the
        /// import to the ImporFormOKClick handler; the macro page runs the chosen macro directly.
        /// </summary>
        public void ShowFormImport(string pImportFileName="",bool  InsertImportedRecords=true, bool ReplaceImportedRecords=true, bool ShowStandardImportPage=true, bool ShowMacroImportPage=true)
        {            
            CloseAllVELVETRO();            
            if (SourceDataTable == null) return;

            bool Cancel=false;
            if (this.BeforeImport!=null)
            {
                // A BeforeImport handler can cancel, or change whether records are inserted or
                // replaced and which dialog pages are shown.
                BeforeImportArgs BeforeImportArgs= new BeforeImportArgs(Cancel, InsertImportedRecords, ReplaceImportedRecords, this.WizardID,this.WizardTableID,ShowStandardImportPage,ShowMacroImportPage);
                OnBeforeImport(BeforeImportArgs);
                if (BeforeImportArgs.Cancel==true)
                {
                    return;
                }
                else
                {
                    InsertImportedRecords = BeforeImportArgs.InsertImportedRecords;
                    ReplaceImportedRecords = BeforeImportArgs.ReplaceImportedRecords;
                    ShowStandardImportPage = BeforeImportArgs.ShowStandardImportPage;
                    ShowMacroImportPage = BeforeImportArgs.ShowMacroImportPage;
                }
            }

            string ExportFileNameDefault = pImportFileName == "" ? this._TableName : pImportFileName;
            
            // The flag is cleared before the dialog so it only reads true after OK on the standard
            // page.
            FormImportOKCliked = false;
            this.RemoveItems(this.GroupButton, this.GroupMenu, this.grouptoolStripMenuItem);
                            
            
            //temino zmenit nazev makra dle prepinacu jazyku                        
            for (int i = 0; i < this.ImportMacrosDataTable.Rows.Count; i++)
            {
                // Translates each macro's menu text with the DLL named in its row and writes the
                // result back into the table itself, so a later call starts from the already
                // translated text.
                this.ImportMacrosDataTable.Rows[i]["MenuText"] = MyVELVETRO_Tools.TranslateString(this.ImportMacrosDataTable.Rows[i]["MenuText"].ToString(), this.MyDORVOTRO_Interface, this.ImportMacrosDataTable.Rows[i]["DLL"].ToString());                
            }                             

           
            FormImport formImport = new FormImport(this.MyDORVOTRO_Interface,ExportFileNameDefault, InsertImportedRecords, ReplaceImportedRecords, this.exportType,this.ImportMacrosDataTable,ShowStandardImportPage,ShowMacroImportPage);
            formImport.Owner = MyVELVETRO_Tools.GetParentForm(this);
            if (formImport.ShowDialog() == DialogResult.OK)
            {
                if (formImport.IsStandard == true)
                {
                    // These fields keep the user's choices for later use; ImportType comes from
                    // the dialog's exportType property.
                    FormImportOKCliked = true;
                    InsertImportedRecords = formImport.InsertImportedRecords;
                    ImportType = formImport.exportType;//vyvolane udalosti n anastaveni parametru a nasledne spusteni importu
                    this.ImportFilePathAndName = formImport.ImportFilePathAndName;
                    // With a handler subscribed the import is delegated to it; without one nothing
                    // more happens here beyond the stored fields.
                    if (this.ImporFormOKClick != null)
                    {
                        ImporFormOKClickArgs Arg = new ImporFormOKClickArgs(InsertImportedRecords, ImportType, ImportFilePathAndName, WizardID, WizardTableID);
                        OnImporFormOKClick(Arg);
                        return;
                    }
                }
                else
                {
                    // A macro is run only when the dialog returns a name, and it gets a new
                    // DPCCstruct.
                    if (formImport.MacroName!="")
                    {
                        this.RunMacro(formImport.MacroName, new DPCCstruct());
                    }
                }
            }
        }
       
        
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            ShowFormFilter();            
        }

        /// <summary>
        /// Shows the filter dialog and, on OK, stores the WHERE string, the filter XML and the
        /// manual WHERE text and reloads data through RealFilterSet.
        /// </summary>
        public void ShowFormFilter()
        {
            CloseAllVELVETRO();
            if (SourceDataTable == null) return;
            if (this.BeforeFilterShow != null)
            {
                // A cancelled BeforeFilterShow means the handler supplied the filter itself: its
                // three filter values are taken over and the toolstrip is marked without showing
                // the dialog. Otherwise the handler's table becomes the one the wizard filter
                // works on.
                SourceDataTableFromMacroWizard = null;
                bool Cancel = false;
                BeforeFilterShowArgs BeforeFilterShowArg = new BeforeFilterShowArgs(Cancel, this._SQL_WHERESring, this._FilterXML, this._SQL_WHEREManual, this.SourceDataTable);
                OnBeforeFilterShow(BeforeFilterShowArg);
                if (BeforeFilterShowArg.Cancel == true)
                {
                    _SQL_WHERESring = BeforeFilterShowArg.SQL_WHERESring;
                    _FilterXML = BeforeFilterShowArg.FilterXML;
                    _SQL_WHEREManual = BeforeFilterShowArg.SQL_WHEREManual;
                    MarkToolstripFilter();
                    return;
                }
                else
                {
                    SourceDataTableFromMacroWizard = BeforeFilterShowArg.SourceDataTable;
                }                
            }
            
            FormFilter formFilter;
            // In wizard mode the filter works on the table from the BeforeFilterShow handler, with
            // an empty table name and ConstructForDotNet set. The connection kind picks the
            // constructor, and with neither connection no dialog is shown.
            if (this.CalledFromWizard == true)
            {
                if (this.SQLCE_Connection == true)
                {
                    formFilter = new FormFilter(ref this.SourceDataTableFromMacroWizard, this._CeConnection, "", this._FilterXML,this._StyleName_Default,this.MyDORVOTRO_Interface, FieldsNotVisible + FieldsNotVisibleInFilter);
                }
                else if (this.SQL_Connection == true)
                {
                    formFilter = new FormFilter(ref this.SourceDataTableFromMacroWizard, this._Connection, "", this._FilterXML, this._StyleName_Default, this.MyDORVOTRO_Interface, FieldsNotVisible + FieldsNotVisibleInFilter);
                }
                else
                {
                    return;
                }
                formFilter.ConstructForDotNet = true;
            }
            else if (this.SQLCE_Connection == true)
            {
                // Outside the wizard the source table and field table are passed by ref together
                // with this control, so the dialog can work on them directly.
                formFilter = new FormFilter(ref this.SourceDataTable, ref this._FieldTable, this, this._CeConnection, this._TableName, this._FilterXML, this._StyleName_Default, this.MyDORVOTRO_Interface, FieldsNotVisible + FieldsNotVisibleInFilter);
            }
            else if (this.SQL_Connection == true)
            {
                formFilter = new FormFilter(ref this.SourceDataTable, ref this._FieldTable, this, this._Connection, this._TableName, this._FilterXML, this._StyleName_Default, this.MyDORVOTRO_Interface, FieldsNotVisible + FieldsNotVisibleInFilter);
            }
            else
            {
                return;
            }
            try
            {
                // The exception is swallowed so a missing active database leaves the dialog's
                // default list size.
                formFilter.ComboButtonListItemsCount = this.ActiveDatabase.ComboButtonListItemsCount;
            }
            catch { }
            formFilter.Owner = MyVELVETRO_Tools.GetParentForm(this);
            if (formFilter.ShowDialog() == DialogResult.OK)
            {
                this._SQL_WHERESring = formFilter._SQL_WHERESring;
                this._FilterXML = formFilter._FilterXML;
                this._SQL_WHEREManual = formFilter._SQLManual;
                RealFilterSet();
            }
            // Checked whatever the dialog result, so a style change made in the dialog rebuilds
            // the additional buttons even when the filter is cancelled.
            if (formFilter.StyleHasBeenChenged == true)
            {
                AdditionalButtons();
            }            
        }
                       

        /// <summary>
        /// Reloads data for the current filter through the AfterConstructFilter handler; with no
        /// handler subscribed this method does nothing. The handler returns the new table in
        /// pDatatable, which becomes SourceDataTable and is then sorted and bound to the grid.
        /// </summary>
        private void RealFilterSet()
        {
            if (this.AfterConstructFilter != null)
            {
                bool FromMacro = false; ;
                AfterConstructFilterArgs myEvent = new AfterConstructFilterArgs(_SQL_WHERESring, _FilterXML, _SQL_WHEREManual, SourceDataTable, FromMacro, SortResult, WizardID, WizardTableID);

                // Outside the wizard the old rows are cleared and the grid unbound before the
                // handler runs; in wizard mode the same happens only after the handler has run.
                if (this.CalledFromWizard == false)
                {
                    if (this.SourceDataTable != null)
                    {
                        this.SourceDataTable.Clear();
                    }
                    // The tree is bound through the DataTable property only when a tree column
                    // exists and both the parent ID and auto-increment column indexes are set (not
                    // -1); otherwise through DataSource.
                    if (this.ExistsTreeColumn == true && this.treeGridViewItemParentID != -1 && this.AutoIncrementField != -1)
                    {
                        this.treeGridView1.DataTable = null;
                    }
                    else
                    {
                        this.treeGridView1.DataSource = null;
                    }
                }
                    OnAfterConstructFilter(myEvent);

                if (this.CalledFromWizard == true)
                {
                    if (this.SourceDataTable != null)
                    {
                        this.SourceDataTable.Clear();
                    }
                    if (this.ExistsTreeColumn == true && this.treeGridViewItemParentID != -1 && this.AutoIncrementField != -1)
                    {
                        this.treeGridView1.DataTable = null;
                    }
                    else
                    {
                        this.treeGridView1.DataSource = null;
                    }
                }

                this.SourceDataTable = myEvent.pDatatable;

                SetSourceDataTableEvent();
                // With FeedBack set the handler's versions of the three filter values replace the
                // ones from the dialog.
                if (myEvent.FeedBack == true)
                {
                    _SQL_WHERESring = myEvent.SQL_WHERESring;
                    _FilterXML = myEvent.FilterXML;
                    _SQL_WHEREManual = myEvent.SQL_WHEREManual;
                }
                MarkToolstripFilter();
                sortDataGrid(false);
                SetDatatableToGrid(true);
            }
        }

        /// <summary>
        /// Writes only the current row back through the data adapter of the active database kind.
        /// Tree mode takes the row at CurrTreeRow, otherwise at CurrRow; both are indexes into
        /// SourceDataTable. Returns false on a handled database error and true otherwise, including
        /// when neither update flag is set.
        /// </summary>
        public bool UpdateDB()
        {
            if (this.SQL_Update == true || this.SQLCE_Update == true)
            {
                if (this.ExistsTreeColumn)
                {
                    DataRow InterestDataRow = this.SourceDataTable.Rows[this.CurrTreeRow];
                    // The adapter sends an INSERT, UPDATE or DELETE according to the row's
                    // RowState; an unchanged row sends nothing. If both flags are set the SQL
                    // Server adapter runs first, then the CE adapter.
                    if (SQL_Update == true)
                    {
                        try
                        {
                            this._DataAdapter.Update(new System.Data.DataRow[] { InterestDataRow });
                        }
                        catch (DBConcurrencyException exc)
                        {                            
                            // Errors go to the active database's error log under code 51068 with
                            // this assembly, class and method name; without an active database
                            // they are shown in a message box.
                            if (this.ActiveDatabase != null)
                            {
                                this.ActiveDatabase.ErrorAdd(51068, "", exc.Message, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB", "", 0);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(exc.Message, "Error !", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                            }
                            return false;
                        }
                        catch (System.Data.SqlClient.SqlException exc)
                        {
                            String str = "";
                            // One block per provider error, each starting with its position.
                            // Example: two errors give "Index #0" with its message, line, source
                            // and procedure, followed by "Index #1".
                            for (int i = 0; i < exc.Errors.Count; i++)
                            {
                                str = str
                                            + "Index #" + i + "\n"
                                            + "Message: " + exc.Errors[i].Message + "\n"
                                            + "LineNumber: " + exc.Errors[i].LineNumber + "\n"
                                            + "Source: " + exc.Errors[i].Source + "\n"
                                            + "Procedure: " + exc.Errors[i].Procedure + "\n";
                            }

                            if (this.ActiveDatabase != null)
                            {
                                this.ActiveDatabase.ErrorAdd(51068, "", str, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB", "", 0);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(str);
                            }                            
                            return false;
                        }
                    }
                    if (this.SQLCE_Update == true)
                    {
                        // The CE adapter is used only when one has been created.
                        if (this._CeDataAdapter != null)
                        {
                            try
                            {
                                this._CeDataAdapter.Update(new System.Data.DataRow[] { InterestDataRow });
                            }
                            catch (DBConcurrencyException exc)
                            {
                                if (this.ActiveDatabase != null)
                                {
                                    this.ActiveDatabase.ErrorAdd(51068, "", exc.Message, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB", "", 0);
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show(exc.Message, "Error !", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                                }                                
                                return false;
                            }
                            catch (System.Data.SqlServerCe.SqlCeException exc)
                            {
                                String str = "";
                                // CE errors carry no line number or procedure, so only message and
                                // source are listed.
                                for (int i = 0; i < exc.Errors.Count; i++)
                                {
                                    str = str
                                                + "Index #" + i + "\n"
                                                + "Message: " + exc.Errors[i].Message + "\n"
                                                + "Source: " + exc.Errors[i].Source + "\n";
                                }

                                if (this.ActiveDatabase != null)
                                {
                                    this.ActiveDatabase.ErrorAdd(51068, "", str, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB", "", 0);
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show(str, "Error !", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                                }                                
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // Without a tree only provider exceptions are caught; a concurrency failure
                    // here is not turned into a false result.
                    DataRow InterestDataRow = this.SourceDataTable.Rows[this.CurrRow];
                    if (SQL_Update == true)
                    {
                        try
                        {
                            this._DataAdapter.Update(new System.Data.DataRow[] { InterestDataRow });
                        }
                        catch (System.Data.SqlClient.SqlException exc)
                        {
                            String str = "";
                            for (int i = 0; i < exc.Errors.Count; i++)
                            {
                                str = str
                                            + "Index #" + i + "\n"
                                            + "Message: " + exc.Errors[i].Message + "\n"
                                            + "LineNumber: " + exc.Errors[i].LineNumber + "\n"
                                            + "Source: " + exc.Errors[i].Source + "\n"
                                            + "Procedure: " + exc.Errors[i].Procedure + "\n";
                            }
                            if (this.ActiveDatabase != null)
                            {
                                this.ActiveDatabase.ErrorAdd(51068, "", str, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB", "", 0);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(str); 
                            }                            
                            return false;
                        }
                    }
                    if (this.SQLCE_Update == true)
                    {
                        try
                        {
                            this._CeDataAdapter.Update(new System.Data.DataRow[] { InterestDataRow });
                        }
                        catch (System.Data.SqlServerCe.SqlCeException exc)
                        {
                            String str = "";
                            for (int i = 0; i < exc.Errors.Count; i++)
                            {
                                str = str
                                            + "Index #" + i + "\n"
                                            + "Message: " + exc.Errors[i].Message + "\n"
                                            + "Source: " + exc.Errors[i].Source + "\n";
                            }

                            if (this.ActiveDatabase != null)
                            {
                                this.ActiveDatabase.ErrorAdd(51068, "", str, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateDB", "", 0);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(str);
                            }
                            return false;
                        }
                        catch (System.Exception exc)
                        {
                            System.Windows.Forms.MessageBox.Show(exc.Message);
                            return false;
                        }
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Writes every pending change in SourceDataTable, then clears it and refills it from the
        /// adapter's select, so the table mirrors the database and earlier DataRow references no
        /// longer belong to it. Returns false on a SqlException.
        /// </summary>
        public bool UpdateDB(bool SetOnCurrentPosition)
        {
            if (this.SQL_Update == true || this.SQLCE_Update == true)
            {
                try
                {
                    if (this.SQL_Update == true)
                    {
                        this._DataAdapter.Update(this.SourceDataTable);
                        this.SourceDataTable.Clear();
                        this._DataAdapter.Fill(this.SourceDataTable);                        
                    }
                    if (this.SQLCE_Update == true)
                    {
                        this._CeDataAdapter.Update(this.SourceDataTable);
                        this.SourceDataTable.Clear();
                        this._CeDataAdapter.Fill(this.SourceDataTable);
                    }
                    if (SetOnCurrentPosition == true)
                    {
                        // Puts the current cell back on GridCurrentRowIndex in the same column. It
                        // needs a current cell, and only SqlException is caught in this method.
                        treeGridView1.CurrentCell = treeGridView1[treeGridView1.CurrentCell.ColumnIndex, GridCurrentRowIndex];
                    }
                }
                catch (System.Data.SqlClient.SqlException exc)
                {
                    String str = "";
                    for (int i = 0; i < exc.Errors.Count; i++)
                    {
                        str = str
                            + "Index #" + i + "\n"
                            + "Message: " + exc.Errors[i].Message + "\n"
                            + "LineNumber: " + exc.Errors[i].LineNumber + "\n"
                            + "Source: " + exc.Errors[i].Source + "\n"
                            + "Procedure: " + exc.Errors[i].Procedure + "\n";
                    }
                    return false;
                }
            }
            return true;
        }


        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Plain add from the menu: no child, no duplicate; the result is not used.
            RealInsertNewRecord(false,false);
        }

        /// <summary>
        /// RealInsertNewRecord takes the child flag first and the duplicate flag second.
        /// </summary>
        public bool InsertNewRecord()
        {            
            return RealInsertNewRecord(false,false);
        }

        /// <summary>
        /// Adds the new record as a child of the current one.
        /// </summary>
        public bool InsertNewRecordChild()
        {
            return RealInsertNewRecord(true, false);
        }

        /// <summary>
        /// Lets the caller choose between a sibling and a child insert.
        /// </summary>
        public bool InsertNewRecord(bool pAddChild)
        {            
            return RealInsertNewRecord(pAddChild,false);
        }

        /// <summary>
        /// Inserts a copy of the current record, not as a child.
        /// </summary>
        public bool DuplicateRecord()
        {
            return RealInsertNewRecord(false,true);
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu counterpart of DuplicateRecord; the result is not used.
            RealInsertNewRecord(false, true);
        }
       
    }
}
