/*
 * Lists bank transfer records in a DataTreeGridView and routes the grid's add, edit, delete,
 * import, copy, paste, log and attachment requests to a BankTransferForeign business object. The
 * constructors store the database, the connection and the show mode. Init then loads the saved or
 * passed filter and sort, fills DataTable through ListFillData and binds it to the grid. Edits
 * open FormBankTransferForeignUpdate, whose result event syncs one grid row. Imports and pastes
 * push each row through DetectCodeAndParent, fillPropertiesFromImportRow and Update on a fresh
 * BankTransferForeign. On closing, filter, sort, grid style and form size are saved and
 * GetPaymentOrdersID reports the chosen IDs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using OA_InterfaceOptions;
using OA_InterfaceTools;
using OA_BusinessObject;
using GalmeBex;
using System.Resources;
using System.IO;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormBankTransferForeign : Form, TranslateMDI
    {
        /// <summary>
        /// Raised from FormClosing with SelectedIDs and whether Choose was clicked, so a caller can
        /// read the selection once the form has closed.
        /// </summary>
        public event GetPaymentOrdersIDEventHandler GetPaymentOrdersID;
        /// <summary>
        /// Raises GetPaymentOrdersID only when at least one handler is attached; a derived class
        /// can override it.
        /// </summary>
        protected virtual void OnGetPaymentOrdersID(GetPaymentOrdersIDEventArgs e)
        {
            if (GetPaymentOrdersID != null)
            {
                GetPaymentOrdersID(this, e);
            }
        }

        /// <summary>
        /// Passed to SetDataSourse in Init as the last argument, together with the two tool strips
        /// and the Tools menu item.
        /// </summary>
        private string TaskMenuGUID = "1682baef-ea0b-4431-afe7-87a59814feeb";
       

        /// <summary>
        /// Comma-separated column names the grid offers for import. The same string drives back
        /// translation of imported headers in ListImportData and goes to the import result form.
        /// fillPropertiesFromImportRow reads these names and a few more that are not listed here.
        /// </summary>
        private string ColumnNamesForImport = "OA_TransactionsID,Payer,Receiver,Amount,Payer bank code,Receiver bank code,Receiver bank account,Receiver bank SWIFT," +
                                              "Intermediate bank name,Intermediate bank SWIFT,Intermediate bank service type,Debit amount account,Debit transfers account," +
                                              "Comment,Document date,Currency,Document number,Bank account,Receiver parent account,Cost centre,Has entries,Status," +
                                              "OA_ManagerialEntriesIDCommitment,OA_CostUnitIDApprovedBudget,OA_CostUnitID,OA_BudgetID,OA_AgreementsID,ReceiverID";

        /// <summary>
        /// Holds the filter as XML. It is saved under CurrentFilter and passed to the grid, and
        /// Filter holds the WHERE text derived from it by GetWHERE_From_FilterXML.
        /// </summary>
        private string FilterXML = "";                 //The Filter in XML format
        /// <summary>
        /// Sort clause used by every list fill and by the copy reload. AfterConstructSort updates
        /// it and FormClosing saves it.
        /// </summary>
        private string SORT_String = "";

        /// <summary>
        /// WHERE condition used by ListFillData and ListRefresh. In selection mode it first holds
        /// the constructor's filter argument, which Init treats as XML.
        /// </summary>
        private string Filter = "";               

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Business object behind the grid. It supplies IDFieldName and ViewName, fills and
        /// refreshes DataTable, and deletes and re-syncs single records.
        /// </summary>
        private BankTransferForeign MyPaymentOrders = new BankTransferForeign();
        /// <summary>
        /// Grid data. RefreshGrid replaces it, and the grid handlers hand the new table back
        /// through their event arguments.
        /// </summary>
        private DataTable DataTable = new DataTable();

        private string DBName;

        private DataBase ActiveDatabase;

        /// <summary>
        /// Assigned by TranslateMDIForm, which Init calls. BeforeStartDelete uses its BaseName when
        /// it shows a delete error.
        /// </summary>
        ResourceManager LocRM ;

        /// <summary>
        /// Decides which of the two connection fields the constructors fill; only one of them is
        /// set.
        /// </summary>
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyORIS_Interface;

        //***DATABASE VARIABLES***
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        
        /// <summary>
        /// MDIChildForm hides Choose and Close and docks the grid. Any other mode shows the tool
        /// strips and reads the sort from the Selection settings key.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Set only by the selection constructor. When it is false outside MDI mode, the Choose and
        /// Close buttons are hidden and Enter does not choose.
        /// </summary>
        private bool ShowChooseButton;

        /// <summary>
        /// After Choose, holds the ID of the last selected row in selection order.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Comma-separated IDs. They are preselected in the grid on load and replaced by the chosen
        /// IDs when Choose succeeds.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Set only after Choose succeeds. FormClosing reports it with SelectedIDs, so a plain
        /// close can be told apart from a choice.
        /// </summary>
        private bool OKClicked;

        /// <summary>
        /// Set to true at the start of each paste, so the create-entries question is asked at most
        /// once per paste.
        /// </summary>
        private bool FistrQuesTionInPaste;
        /// <summary>
        /// Whether pasted transfers get transaction entries when the object does not reflect
        /// information in entries by itself. It is reset to false after each paste.
        /// </summary>
        private bool CreateEntriesInCasePaste;

        /// <summary>
        /// A call with only the three required arguments binds to this constructor, because C#
        /// prefers the overload that needs no omitted optional parameter. ShowChooseButton then
        /// stays false, and Filter and SelectedIDs stay empty.
        /// </summary>
        public FormBankTransferForeign(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;            
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // Only the connection that matches the database edition is copied.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyORIS_Interface = pORIS_Interface;           

            //*** This call is required by the Windows Form Designer. ***
            InitializeComponent();

            // Init runs after InitializeComponent because it configures controls the designer
            // created.
            try
            {
                Init();
            }
            catch (Exception Err)
            {                
                // Errors from Init are logged into ActiveDatabase rather than thrown, so the form
                // still opens; the Load handler then shows them.
                ActiveDatabase.ErrorAdd(-1, "Error!", Err.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name,"","",0);
            }
        }

        /// <summary>
        /// Selection constructor. It carries preselected IDs, a filter XML, a sort and the flag for
        /// the Choose button.
        /// </summary>
        public FormBankTransferForeign(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            //***Constructor for SELECTION mode***

            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;            
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // Stored in Filter here, but Init reads it as filter XML outside MDI mode.
            Filter = pFilter_String;
            SORT_String = pSORT_String; 
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyORIS_Interface = pORIS_Interface;          

            //*** This call is required by the Windows Form Designer. ***
            InitializeComponent();

            // Chooses taskbar visibility from whether an owner form is set at this point.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            try
            {
                Init();
            }
            catch (Exception Err)
            {                
                ActiveDatabase.ErrorAdd(-1, "Error!", Err.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Lays out the form for its show mode, switches on the grid features, loads filter and
        /// sort, fills DataTable and binds it to the grid. It must run after InitializeComponent
        /// and before Load, because Load and every grid handler use the data it binds. It also sets
        /// LocRM through TranslateMDIForm.
        /// </summary>
        private void Init()
        {
            //----NEW: CENTRALIZED CONSTRUCTOR CODE(FOR ALL FORMS) BEGIN---------------------
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // In MDI mode only the current cursor changes, and it is reset to the default at
                // the end of Init.
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new Size(0, 0);      //to enable form resizing in Sync mode

                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // UseWaitCursor applies to every open form. DoEvents lets the cursor change show
                // before the fill blocks the thread.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;

                // The strips are hidden in the designer. Here they are shown and their autosize is
                // switched off, so the widths used next stay fixed.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // The strips are placed side by side. With the designer widths 179 and 354, Tools
                // starts at x=179 and Miscellaneous at x=533.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts just below the Action strip, at y=25 with the designer height.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // Without Choose, the grid is stretched down over the button row.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;

                    //In order to be the same as if the buttons were not visible (because of the check toolstrip -15 height is removed)
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With the designer values (button at y=390, strip at y=0 with height 25) this
                    // gives 390 - 0 - 25 - 2 = 363. The branch above adds the button height of 24,
                    // giving 387.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            // Every grid feature is switched on before SetDataSourse binds the data.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableDuplicate = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableGroup = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;


            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);      //to enable form resizing in Sync mode

                // MDI mode restores the last filter XML and sort that FormClosing saved under Name
                // + "/" + DBName, so each database keeps its own view.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);

                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    // Derives the WHERE text used by ListFillData from the restored XML.
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);

            }
            else
            {
                // The constructor's filter argument is moved to FilterXML and replaced by its
                // WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // A sort passed by the caller wins. Only an empty sort falls back to the saved
                // selection sort under Name + "/Selection" + DBName.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }
            //---NEW: CENTRALIZED CONSTRUCTOR CODE(FOR ALL FORMS) END--------------------------


            if (!MyPaymentOrders.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, 0))
            {
                // A failed fill shows the error, but Init continues and binds whatever DataTable
                // holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // Sets the import column list and the namespace used to translate grid texts.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Binds the table and hands the grid the view name, form name, filter XML, sort, the
            // Tools and Miscellaneous strips, the Tools menu item and TaskMenuGUID.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyPaymentOrders.ViewName, this.Name, MyORIS_Interface, 
                                            FilterXML, SORT_String,
                                            toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);                      
            // Translation runs after binding and sets LocRM.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors collected while Init ran.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads DataTable with the current Filter and SORT_String. Callers pass the new table
        /// back to the grid through their event arguments.
        /// </summary>
        private void RefreshGrid()
        {
            // Dropping the reference first lets the optional collection below reclaim the old
            // table if nothing else still holds it.
            DataTable = null;

            // Garbage collection is forced only when the database setting EnableLaunchGCC is the
            // string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // DataTable is passed by ref, so afterwards it holds whatever table ListRefresh
            // assigns.
            MyPaymentOrders.ListRefresh(ref DataTable, Filter, SORT_String);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Translates the form's texts and keeps the returned ResourceManager in LocRM.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        /// <summary>
        /// Restores the saved form size and options, then shows errors left over from construction.
        /// It then focuses the inner tree grid and selects the rows whose IDs are in SelectedIDs.
        /// </summary>
        private void FormPaymentOrders_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Errors logged by a failed Init in the constructor surface here.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            //Set Focus on TreeGridView control
            dataTreeGridView1.treeGridView1.Select();

            //*** SET GRID CURSOR TO PREDEFINED ID's ***
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyPaymentOrders.IDFieldName);
        }

        /// <summary>
        /// Saves state keyed by form and database. MDI mode stores the filter XML and the sort
        /// under Name + "/" + DBName. Other modes store only the sort under the Selection key, so a
        /// filter passed by a caller is not saved.
        /// </summary>
        private void FormPaymentOrders_FormClosing(object sender, FormClosingEventArgs e)
        {
            //*** SAVE SELECTED FILTER IN USER SETTINGS ***
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            // Grid style and form size are saved before the result event is raised.
            dataTreeGridView1.SaveGridStyle();

            //*** SAVE FORM SIZING ***
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Reports SelectedIDs and OKClicked. After a plain close these are the preselected IDs
            // and false.
            OnGetPaymentOrdersID(new GetPaymentOrdersIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Runs after the user builds a filter. It stores the new XML, derives the WHERE text,
        /// reloads the data and returns the new table through e.pDatatable for the grid to show.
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

        /// <summary>
        /// Cancels the grid's own insert and opens the update form instead. Action 0 means Add, and
        /// a duplicate passes the current row's ID as its source.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Refresh started by the grid: reloads with the current filter and sort and gives the
        /// table back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called once for each row being deleted. The first call starts the progress bar with the
        /// row count; each call deletes the record behind e.RowIndex and advances the bar one step.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");    //Initialize progress
            }

            // The ID is read from the source table row and parsed with int.Parse, so a non-numeric
            // ID throws.
            if (!MyPaymentOrders.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyPaymentOrders.IDFieldName].ToString()), ActiveDatabase, true))
            {
                // On failure the bar is finished here and e.Cancel tells the grid to stop.
                // Otherwise AfterEndDelete finishes it.
                MyORIS_Interface.ProgressFinish();                      //*** END PROGRESS BAR ***

                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            // This step runs on success and on failure alike.
            MyORIS_Interface.Progress(-1);                              //*** PROGRESS 1 STEP ***
        }

        /// <summary>
        /// Edits also go through the update form, with action 1 and neither the child nor the
        /// duplicate flag.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }

        /// <summary>
        /// Collects the IDs of the selected rows into SelectedIDs, sets OKClicked and closes with
        /// DialogResult.OK. With nothing selected it raises the grid alarm and keeps the form open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //*** Check if any row is selected. At least 1 row have to be selected before the choose. ***
            //---Getting the selected rows and adding ID's to the selected ID's parameter---            
            SelectedIDs = "";
            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowIndexes != null)
            {
                if (RowIndexes.Length > 0)
                {
                    // Example: selected rows with IDs 12 and 40 give SelectedIDs "12,40" and
                    // SelectedID 40, the last one.
                    for (int i = 0; i < RowIndexes.Length; i++)
                    {
                        if (SelectedIDs != "")
                        {
                            SelectedIDs += ",";
                        }
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyPaymentOrders.IDFieldName];
                        SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyPaymentOrders.IDFieldName].ToString());
                    }
                }
            }

            // SelectedIDs is already cleared at this point, so a choose that finds no rows also
            // drops the preselection.
            if (RowIndexes == null || RowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;                                 //Alarm - no rows selected
            }
            // OKClicked must be set before Close, because FormClosing reports it.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens FormBankTransferForeignUpdate modelessly for add (0) or update (1); action 2
        /// returns at once. Update and duplicate need a current row and return silently without
        /// one, while a plain add passes ID 0. GetUpdateID handles the update form's result event.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate) //0 - Add, 1 - Update, 2 - Delete
        {
            if (pUpdateAction == 2)
            {
                return;
            }

            //---Reset ID and checks---
            int CurrentColIndex = dataTreeGridView1.GetGridViewColIndex();
            int CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int CurrentID = 0;

            // Example: Duplicate with action 0 reads the current row's ID, so the update form
            // opens in add mode with that record's ID.
            if (pUpdateAction > 0 || Duplicate)
            {
                if (dataTreeGridView1.CurrentRowIndex == -1)
                {
                    return;
                }

                // Parsed with int.Parse from the current row of the source table.
                CurrentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPaymentOrders.IDFieldName].ToString());
            }

            FormBankTransferForeignUpdate MyFormUpdate = new FormBankTransferForeignUpdate(pUpdateAction, CurrentID, ActiveDatabase, MyORIS_Interface, null);
            // The update form reports its result through GetUpdateID. Setting Owner keeps it
            // displayed in front of this form.
            MyFormUpdate.GetBankTransferForeignUpdateID += new GetBankTransferForeignUpdateIDEventHandler(GetUpdateID);
            MyFormUpdate.Owner = this;
            MyFormUpdate.Show();
        }

        /// <summary>
        /// Runs when the update form reports back. On OK it adds a placeholder row for a new
        /// record, fills that row from the view by ID, and moves the grid cursor to it in the
        /// column that was active. A cancelled form changes nothing.
        /// </summary>
        private void GetUpdateID(object selder, GetBankTransferForeignUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                //*** Saving Column and Row indexes ***                   
                int columnIndex = dataTreeGridView1.GetGridViewColIndex();

                //*** Insert new DataRow into grid in case Add ***
                if (e.UpdateAction == 0)
                {
                    // The placeholder carries only the ID; ListSynchronizeOneRecord fills the
                    // other columns from the view.
                    DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newRow[MyPaymentOrders.IDFieldName] = MyORIS_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
                }

                //*** Synchronize Grid ***
                MyPaymentOrders.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPaymentOrders.ViewName, MyPaymentOrders.IDFieldName, MyORIS_Tools.GetIntValue(e.IDValue));

                //*** Getting the row index of the syncronized cell  ***
                int NewIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyPaymentOrders.IDFieldName, e.IDValue, 0, false, false);

                // Grid statistics are recalculated after the row change.
                dataTreeGridView1.RefreshStatistics();

                //*** Setting Grid Cursor ***
                dataTreeGridView1.SetCursor(columnIndex, NewIndex);
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Menu items and tool buttons call the same grid methods, so each action behaves the same
        /// from either entry point.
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

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Runs when the user confirms the import form. It parses the chosen file into a table,
        /// saves each row through ListImportData, reloads the saved records and merges them into
        /// the grid. It then shows a result form and puts the cursor on the first reloaded record.
        /// If no record was reloaded, reading the first row throws and the empty catch leaves the
        /// cursor where it is.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable ImportedResultsDataTable = new DataTable();

            //*** PARSE IMPORT FILE / TABLE ***
            ImportData Import = new ImportData();
            // A fresh object is used for the whole batch, so the grid's own MyPaymentOrders keeps
            // its state.
            BankTransferForeign ImportObject = new BankTransferForeign();

            bool Result = true;
            bool Result2 = true;

            // The file path and import type come from the grid, which sets them in its import
            // form.
            Result = Import.ImportDataTable(MyORIS_Interface, ref ImportedResultsDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);
            if (Result)
            {
                // Result2 stays true when parsing fails, so only one error path runs below.
                Result2 = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = Cursors.Default;

            // A parse failure or a failed column check returns before any grid sync. A row-level
            // failure still goes on to sync whatever rows were saved.
            if (!Result)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", Import.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            else if (!Result2)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Reloads the saved records by ID through GetDataTable. The IN list is built by
            // ConcatenateIDs from the results table, using the OA_ImportSucceeded column that
            // ListImportData adds.
            DataTable TMPDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            // A failed grid sync ends the handler without showing the result form.
            if (!MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TMPDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                return;
            }

            //Show import result
            Form MyImportResultForm = new FormFormImportResult(ImportedResultsDataTable, MyORIS_Interface, dataTreeGridView1, MyPaymentOrders.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
            // The result form is owned by the top parent form.
            MyImportResultForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyImportResultForm.Show();

            //Set cursor to the last record
            try
            {
                //*** SET GRID CURSOR ***
                dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, TMPDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
            }
            catch
            { }
        }

        /// <summary>
        /// Saves each imported row as a BankTransferForeign and records each row's outcome in four
        /// added columns. Column names are back-translated first, so the checks and property reads
        /// use the untranslated names. Returns false only when the column check fails; an empty
        /// table returns true. Failed rows leave the return value true and keep their error code
        /// and text on the row.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, BankTransferForeign ImportObject)
        {

            //*** Back translation ***
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);

            //*** Checkings ***
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            int RowsCount = ImportedDataTable.Rows.Count;
            if (RowsCount == 0)
            {
                // Returning before the columns are added leaves an empty table without
                // OA_ImportSucceeded.
                return true;
            }

            //*** Progress bar has to run in another thread ***
            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);      //Initialize progress

            //*** REFLECT ERROR CODE AND DESCRIACION( X TABLE) Columns ***
            bool Result = true;
            int ProgressStep = 0;

            // These columns are added after the checks and the empty test, so they exist only when
            // at least one row is processed.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            int ErrorIndex;
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Every row starts as failed and is marked true only after Update succeeds.
                row["OA_ImportSucceeded"] = false;

                MyORIS_Interface.Progress(ProgressStep);                //Progress step
                ProgressStep++;

                //*** Detecting Code and Parent, IMPORT 1 ROW ***
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject, true) && ImportObject.Update())
                {
                    // The three steps short-circuit, so a failed load or fill skips Update. On
                    // success, the ID assigned by Update is written back for the reload in the
                    // caller.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the newest error is copied onto the row. Clearing the error table
                    // afterwards matters because fillPropertiesFromImportRow fails on any pending
                    // error and would otherwise reject the next row.
                    ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();                        
                    }
                }
            }
            
            MyORIS_Interface.ProgressFinish();                          //End progress bar


            return Result;
        }

        /// <summary>
        /// Prepares ImportObject for one row: a new record through AddNew when inserting, otherwise
        /// the existing record loaded by the row's ID. A failure of either call returns false.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, BankTransferForeign ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase, "", ""))
                {
                    return false;
                }
            }
            else
            {
                // GetIntValue turns the row's ID text into the key of the record to overwrite.
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Passes only when the imported table has the column named by IDFieldName. Otherwise it
        /// logs error 51003 naming that column and returns false.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, BankTransferForeign ImportObject)
        {
            for (int a = 0; a < ColumnNamesForImport.Length; a++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Outside MDI mode, Escape closes the form, and Enter acts as Choose when the Choose
        /// button is shown. Both keys act only when DetectFocusOnFormControll returns true.
        /// KeyPreview, set in the designer, lets the form see keys before the focused control; MDI
        /// mode ignores both keys.
        /// </summary>
        private void FormPaymentOrders_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            }
            if (e.KeyCode == Keys.Enter && ShowChooseButton)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    buttonOK_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Only stores the sort. It takes effect on the next RefreshGrid and is saved when the form
        /// closes.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// A newly created style is saved at once; FormClosing saves the style again in every case.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }


        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Handles a value returned by an extra grid button. "-1" asks for a full refresh. Any
        /// other value is a comma list of IDs, whose records are reloaded from the view and synced
        /// into the grid. Grid work goes through Invoke when the event arrives on another thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                                     {
                                         dataTreeGridView1.RefreshGrid();
                                     });
                }
                return;
            }

            //*** Only numeric IDs go into the filter ***
            string SafeIDs = "";
            // Example: "5, 7,x" yields SafeIDs "5,7", because int.TryParse accepts surrounding
            // spaces and rejects "x". Input with no valid ID returns below with nothing changed.
            foreach (string IDValue in e.ReturnValue.Split(','))
            {
                int ParsedID;
                if (int.TryParse(IDValue, out ParsedID))
                {
                    SafeIDs += (SafeIDs == "" ? "" : ",") + ParsedID.ToString();
                }
            }
            if (SafeIDs == "")
            {
                return;
            }

            BankTransferForeign ForSyncronization = new BankTransferForeign();
            DataTable TMPDataTable = new DataTable();

            // Fetches fresh rows for the valid IDs only.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")", "", 0);
            // A true result from ShowErrorMessage ends the handler before the grid is touched.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            // Syncing walks the comma-split return values, each looked up by ID in TMPDataTable.
            string[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    DataTable dtForSync = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref dtForSync, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    // Repaints once, after all rows are synced.
                    dataTreeGridView1.Refresh();
                });
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the button part opens the drop-down, so both parts show the drill-down
            // list.
            toolStripButtonDrillDown.ShowDropDown();
        }

        


        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();   
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();   
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Reads the IDs of the selected rows, reloads those records in full from the back end with
        /// the current sort, and puts them on the clipboard. They go as a DataSet under the
        /// "System.Data.DataSet" format that PasteFromClipboard looks for.
        /// </summary>
        private void CopyToClipboard()
        {
            //*** To archieve the rows ID ***
            DataTable SourceDataTable = new DataTable();
            SourceDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            //*** Select records from BackEnd   ***           
            BankTransferForeign ObjectForCopy = new BankTransferForeign();          
            string FilterWhere = Filter;

            // The query is limited to the selected IDs; the grid filter is not applied to it.
            FilterWhere = ObjectForCopy.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(SourceDataTable, ObjectForCopy.IDFieldName, true) + ")";

            DataTable TMPTable = new DataTable();           
            if (!ObjectForCopy.ListFillData(ActiveDatabase, ref TMPTable, 0, FilterWhere, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                // A failed reload leaves the clipboard unchanged.
                return;
            }

            DataSet returnTable = new DataSet();

            // A copy of the table is added, so the DataSet owns its own table.
            returnTable.Tables.Add(TMPTable.Copy());
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", returnTable));
        }

        /// <summary>
        /// Takes the DataSet placed by CopyToClipboard and pastes its first table as new records.
        /// Anything else on the clipboard is ignored.
        /// </summary>
        private void PasteFromClipboard()
        {
            // A null clipboard object is replaced by an empty DataObject, which reports no DataSet
            // and ends the paste.
            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();

            DataSet DataSetForPaste;

            if (iData.GetDataPresent("System.Data.DataSet"))
            {
                DataSetForPaste = (DataSet)iData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            //*** Prepare paste data ***
            DataTable DataTableForPaste = DataSetForPaste.Tables[0];

            //*** PASTE(IMPORT) records ***
            ListPasteData(ActiveDatabase, DataTableForPaste);
        }

        /// <summary>
        /// Inserts each pasted row as a new record, adds and syncs a grid row for each one saved,
        /// then shows all collected errors at once. DetectCodeAndParent is called with true here,
        /// so every row goes through AddNew and no existing record is overwritten.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int RowsCount = PastedDataTable.Rows.Count;
            if (RowsCount == 0)
            {
                return;
            }

            //*** Progress bar has to run in another thread ***
            MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);      //Initialize progress

            //*** IMPORT DATA FROM DATATABLE ***
            int ProgressStep = 0;

            BankTransferForeign MyObject = new BankTransferForeign();

            int CurrentColIndex = dataTreeGridView1.CurrentColumnIndex;
            // The row count before pasting is the source index that the first appended row
            // receives.
            int CurrentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Empty copy of the error table's structure that gathers the errors of all rows.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            // Resets the flag so the create-entries question is asked again for this paste.
            FistrQuesTionInPaste = true;

            //***IMPORT RECORDS***
            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyORIS_Interface.Progress(ProgressStep);                //Progress step
                ProgressStep++;
                // Errors from the previous row are moved aside before each row, because
                // fillPropertiesFromImportRow fails on any pending error.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // A failed AddNew skips the row. Its error is collected on the next pass or after
                // the loop.
                if (!DetectCodeAndParent(row, true, MyObject))
                {
                }                
                else if (fillPropertiesFromImportRow(PastedDataTable, row, MyObject, false))
                {
                    if (MyObject.Update())
                    {
                        // Placeholder row with only the new ID, completed from the view by
                        // ListSynchronizeOneRecord.
                        DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
                        newRow[MyObject.IDFieldName] = MyObject.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(newRow); 
                        MyObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyObject.ViewName, MyObject.IDFieldName, MyObject.ID);
                    }
                }                
            }

            //*** Refresh TreeGrid control ***
            dataTreeGridView1.RefreshStatistics();

            //*** SET CURSOR TO THE LAST INSERTED ROW ***
            dataTreeGridView1.SetCurrentCell(CurrentColIndex, CurrentRowIndex);
            // Resets the paste choice, so the next paste asks again or reads the setting.
            CreateEntriesInCasePaste = false;

            MyORIS_Interface.ProgressFinish();                          //End progress bar

            // The collected errors are merged back into the cleared table, so ShowErrorMessage
            // reports every failed row together.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies the row's columns onto ImportObject. Missing columns leave the object's values
        /// unchanged, except the four IDs reset below. On import it sets Status and creates or
        /// clears entries from the Has entries column. On paste it creates entries when the object
        /// reflects information in entries or the user agreed for this paste. Returns false on an
        /// empty ID cell or any pending database error.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, BankTransferForeign ImportObject, bool IsImport)
        {
            //*** Filling properties ***
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The row number is 1-based, so the third row of the table reports [3].
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            ImportObject.PayerID = 0;           //the  Payer field have string value, and is not a comboBox
            ImportObject.PayerBankID = 0;       //the  PayerBank field have string value, and is not a comboBox
            ImportObject.ReceiverID = 0;        //reset from import file
            ImportObject.ReceiverBankID = 0;    //the  ReceiverBank field have string value, and is not a comboBox

            // A date that DateTime.Parse cannot read is skipped silently and the object keeps its
            // current date.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Document date"))
            {
                try
                {
                    ImportObject.DocumentDate = MyORIS_Tools.GetDateTimeValue((DateTime.Parse(row["Document date"].ToString())), true);
                }
                catch { }
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Document number"))
            {
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString();
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Payer"))
            {
                ImportObject.Payer = row["Payer"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Payer bank code"))
            {
                ImportObject.PayerBankCode = row["Payer bank code"].ToString().Trim();
            }
            // ReceiverID is reset to 0 above and set again only when this column exists.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "ReceiverID"))
            {
                ImportObject.ReceiverID = MyORIS_Tools.GetIntValue(row["ReceiverID"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Receiver"))
            {
                ImportObject.Receiver = row["Receiver"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Receiver bank code"))
            {
                ImportObject.ReceiverBankCode = row["Receiver bank code"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Currency"))
            {
                ImportObject.Currency = row["Currency"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Receiver bank account"))
            {
                ImportObject.ReceiverBankAccount = row["Receiver bank account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Amount"))
            {
                ImportObject.Amount = MyORIS_Tools.GetDoubleValue(row["Amount"].ToString(), 8);
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
            {
                ImportObject.Comment = row["Comment"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Receiver bank SWIFT"))
            {
                ImportObject.BeneficiaryBankSWIFT = row["Receiver bank SWIFT"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Intermediate bank name"))
            {
                ImportObject.IntermediateBankName = row["Intermediate bank name"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Intermediate bank SWIFT"))
            {
                ImportObject.IntermediateBankSWIFT = row["Intermediate bank SWIFT"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Intermediate bank service type"))
            {
                ImportObject.IntermediateBankServiceType = row["Intermediate bank service type"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Debit amount account"))
            {
                ImportObject.DebitAmountAccount = row["Debit amount account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Debit transfers account"))
            {
                ImportObject.DebitTransferAccount = row["Debit transfers account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Cost centre"))
            {
                ImportObject.CostCentreName = row["Cost centre"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Bank account"))
            {
                ImportObject.BankAccount = row["Bank account"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Receiver parent account"))
            {
                ImportObject.ReceiverParentAccount = row["Receiver parent account"].ToString().Trim();
            }            
            // Registration country code, Country code, City and Reporting value are read when
            // present, although ColumnNamesForImport does not list them.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Registration country code"))
            {
                ImportObject.RegistrationCountryCode = row["Registration country code"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Country code"))
            {
                ImportObject.CountryCode = row["Country code"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "City"))
            {
                ImportObject.City = row["City"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Reporting value"))
            {
                ImportObject.ReportingValue = row["Reporting value"].ToString().Trim();
            }
                        
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_ManagerialEntriesIDCommitment"))
            {
                ImportObject.OA_ManagerialEntriesIDCommitment = MyORIS_Tools.GetIntValue(row["OA_ManagerialEntriesIDCommitment"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_CostUnitIDApprovedBudget"))
            {
                ImportObject.OA_CostUnitIDApprovedBudget = MyORIS_Tools.GetIntValue(row["OA_CostUnitIDApprovedBudget"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_CostUnitID"))
            {
                ImportObject.OA_CostUnitID = MyORIS_Tools.GetIntValue(row["OA_CostUnitID"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_BudgetID"))
            {
                ImportObject.OA_BudgetID = MyORIS_Tools.GetIntValue(row["OA_BudgetID"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "OA_AgreementsID"))
            {
                ImportObject.OA_AgreementsID = MyORIS_Tools.GetIntValue(row["OA_AgreementsID"].ToString());
            }

            // A missing "Has entries" column counts as false.
            bool HasEntries = MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Has entries") && MyORIS_Tools.GetBooleanValue(row["Has entries"].ToString());

            // Any error raised while setting properties stops the row before entries are touched.
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            //*** In case of paste it has to be asked, if paste records has to create transactions ***
            bool AllowManualEntries;
            DialogResult Result;

            if (IsImport)
            {
                // Status is applied only on import, never on paste.
                if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Status"))
                {
                    ImportObject.Status = MyORIS_Tools.GetStringValue(row["Status"].ToString());
                }
                // Import follows the file: Has entries set to true creates transaction entries,
                // while false or a missing column clears them.
                if (HasEntries)
                {
                    ImportObject.CreateTransactionEntries();
                }
                else
                {
                    ImportObject.ClearTransactionEntries();
                }
            }
            else
            {
                // The question is needed only for objects that do not already reflect information
                // in entries.
                if (!ImportObject.ReflectInformationInEntries)
                {
                    if (FistrQuesTionInPaste)
                    {
                        // If the do-not-show setting is false, the question form is shown. If it
                        // is true, the saved answer under the second key decides.
                        AllowManualEntries = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormBankTransferForeignUpdate-CreateEntries", "False", MyORIS_Interface, true));

                        if (!AllowManualEntries)
                        {
                            FormManagerialEntryQuestion MyForm = new FormManagerialEntryQuestion("FormBankTransferForeignUpdate", ActiveDatabase, MyORIS_Interface, false);
                            Result = MyForm.ShowDialog();
                            // Any result other than OK leaves CreateEntriesInCasePaste unchanged.
                            if (Result == DialogResult.OK)
                            {
                                CreateEntriesInCasePaste = true;
                            }
                        }
                        else
                        {
                            CreateEntriesInCasePaste = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormBankTransferForeignUpdate-CreateEntries. Always create accounting entries.", "False", MyORIS_Interface, true));
                        }
                    }
                    // Cleared after the first row of the paste, so later rows reuse the same
                    // answer.
                    FistrQuesTionInPaste = false;
                }
                // Example: with ReflectInformationInEntries false and the user clicking OK on the
                // first row, every later pasted row also gets entries.
                if (ImportObject.ReflectInformationInEntries || CreateEntriesInCasePaste)
                {
                    ImportObject.CreateTransactionEntries();
                }
            }

            

            // Catches errors raised while entries were created or cleared.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copy and paste requests from the grid go through the same clipboard methods as the menu
        /// and the buttons.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Ends the progress bar that BeforeStartDelete started on the first row.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();                      //*** END PROGRESS BAR ***
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the binary documents form for the record in the current row as a modal dialog,
        /// then resyncs that row so changes made there show in the grid. Does nothing when there is
        /// no current row.
        /// </summary>
        private void ShowAttach()
        {
            //---Reset ID and checks---
            int CurrentID = 0;

            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }

            CurrentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPaymentOrders.IDFieldName].ToString());

            // ShowDialog blocks until the documents form closes, so the resync below sees its
            // changes.
            FormBinaryDocuments MyForm = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, CurrentID, 0,0,false,0,0,0,0);
            MyForm.ShowDialog();
            MyPaymentOrders.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPaymentOrders.ViewName, MyPaymentOrders.IDFieldName, CurrentID);
        }

        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        /// <summary>
        /// Replaces the grid's own log view: e.Cancel stops it, and FormRecordLog opens for the
        /// OA_Transactions record named by the row's OA_TransactionsID. It opens for ID 0 when no
        /// row is given. Restores started from that form go through EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;

            int CurrentID = 0;
            if (e.RowIndex >= 0)
            {
                CurrentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            FormRecordLog MyFormRecordLog = new FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", CurrentID, true, "");
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }

        /// <summary>
        /// Restores the chosen log entries through JaldaDorTools. Restored records are reported
        /// through AfterRestoreLog to GetRestoredRecord.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();

            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyORIS_Interface, e.LogIDs, "BankTransferForeign");
        }

        /// <summary>
        /// Adds a placeholder row with the restored ID and fills it from the view. It then
        /// recalculates statistics and places the cursor on that row in the column that was active.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int CurrentColIndex = dataTreeGridView1.GetGridViewColIndex();

            DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();

            newRow[MyPaymentOrders.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(newRow);

            MyPaymentOrders.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPaymentOrders.ViewName, MyPaymentOrders.IDFieldName, e.IDValue);

            int NewIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyPaymentOrders.IDFieldName, e.IDValue.ToString(), 0, false, false);

            dataTreeGridView1.RefreshStatistics();

            dataTreeGridView1.SetCursor(CurrentColIndex, NewIndex);            
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Releases the helpers, the business object and the grid after the form closes;
        /// FormClosing has already saved the settings.
        /// </summary>
        private void FormBankTransferForeign_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyPaymentOrders.Dispose();
            dataTreeGridView1.Dispose();
            DataTable = null;

            // Uses the same EnableLaunchGCC switch as RefreshGrid.
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
