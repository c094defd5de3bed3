/*
 * Shows organization structure records in a tree grid, either as an MDI child or as a dialog that
 * hands back the chosen row IDs. Both constructors copy the database, mode and connection into
 * fields, build the designer controls and then call Init. Init loads the DPCC struct, lays out the
 * controls for the mode, hides columns by license type, restores the filter and sort, fills
 * DataTable through ListFillData and binds it to dataTreeGridView1. After that the grid drives the
 * work through events: refresh and filter events call RefreshGrid, which refills DataTable from
 * the shared Filter, SORT_String and DPCC struct and hands it back in the event args. FormClosing
 * saves the filter and sort under keys built from Name and DBName.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using System.Resources;
using System.Drawing;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace JaldaDor
{
    public partial class FormOrganizationStructure : Form, TranslateMDI, RefreshGridMDIForm
    {
        /// <summary>
        /// Passed to SetDataSourse together with the tool strips and the Tools menu.
        /// </summary>
        private string TaskMenuGUID = "d62c80ff-5a7c-4884-9a15-303f7f5fa9bc";

        /// <summary>
        /// Used as the suffix of every setting key, so each database keeps its own saved filter,
        /// sort and DPCC settings.
        /// </summary>
        private string DBName;
        private DataBase ActiveDatabase;

        /// <summary>
        /// Holds the resource manager returned by TranslateForm.
        /// </summary>
        private ResourceManager LocRM;

        /// <summary>
        /// Decides which of DBConnection or DBCeConnection the constructors fill; the other stays
        /// null.
        /// </summary>
        private bool isDBCompactEdition;

        // Filter String
        private string FilterXML = "";

        /// <summary>
        /// Sort expression passed to the list fill; CorrectSORT_String may prefix it with [Level],
        /// and it is saved on close in its final form.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text built from FilterXML by GetWHERE_From_FilterXML. The dialog constructor first
        /// stores the caller's filter string here, and Init then treats that string as filter XML
        /// and converts it.
        /// </summary>
        private string Filter = "";

        /// <summary>
        /// Helper objects kept for the form's lifetime; FormClosed disposes all four.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private OrganizationStructure MyOrganizationStructure = new OrganizationStructure();
        /// <summary>
        /// Used only as a parser for the global period XML; only its Date is copied into
        /// MyDPCCstruct.
        /// </summary>
        private DPCC TMP_DPCC = new DPCC();

        /// <summary>
        /// Replaced on every refresh; RefreshGrid sets it to null and lets ListRefresh fill it, and
        /// the event handlers pass the new table back to the grid.
        /// </summary>
        public DataTable DataTable = new DataTable();
        private DataTable FieldDescription = new DataTable();

        /// <summary>
        /// Needed by every settings read and write, by translation, by error display and by the
        /// delete progress calls.
        /// </summary>
        private DORVOTRO_Interface MyORIS_Interface;    
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        //
        // If Form Show Mode is DIALOG then you get selected Row ID in this LocalVariable
        //
        public string SelectedIDs = "";
        /// <summary>
        /// Chooses between MDI-child and dialog behaviour in Init, KeyDown, FormClosing and the
        /// DPCC change handler.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Copied to the grid in Init; only the dialog constructor can turn it off.
        /// </summary>
        private bool ShowTreeStructure = true;
        /// <summary>
        /// In dialog mode, false hides both buttons and stops Return from acting as Choose.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// The dialog constructor receives this struct from its caller; in MDI mode Init copies it
        /// from oucdpcc1 after loading the saved XML.
        /// </summary>
        private DPCCstruct MyDPCCstruct;

        //
        // This Event is dll External Event - if you generate this event in dll, then you could see this event from main app
        //
        public event GetOrganizationStructureAccountsIDEventHandler GetOrganizationStructureAccountsID;
        
        /// <summary>
        /// Raises the event with this form as sender, and only when it has subscribers.
        /// </summary>
        protected virtual void OnGetOrganizationStructureAccountsID(GetOrganizationStructureAccountsIDEventArgs e)
        {
            if (GetOrganizationStructureAccountsID != null)
                GetOrganizationStructureAccountsID(this, e);
        }

        //
        // Normal
        //
        public FormOrganizationStructure(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // Set Local Vars From Param
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            // MDI constructor; it leaves SelectedIDs, Filter and SORT_String at their defaults
            // because Init reads them from settings in MDI mode.
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // Only the connection matching the edition is copied; the other field stays null.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            // Must run before Init, which reads and resizes the designer controls.
            InitializeComponent();

            // Can't show in TaskBar
            base.ShowInTaskbar = false;

            // Set before Init, because Init reads settings through this interface.
            MyORIS_Interface = pORIS_Interface;

            // Exceptions from Init are logged rather than thrown, so the form is still created,
            // with whatever Init finished before failing.
            try
            {
                /* Proc: - Expand ComboBox (work);
                 *       - Fill DataTable;
                 *       - Set DataGridView Sourse;
                 *       - Set DataGridViewRights for each User;
                 *       - Translate MDI-Form;
                 */
                Init();
            }
            catch (Exception Ex)
            {
                // Records the exception text in the database error list under this form's name;
                // nothing in this catch shows it to the user.
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        //
        // Dialog
        //

        public FormOrganizationStructure
        (
            OAFormShowModeENUM pOAFormShowMode,
            DataBase pActiveDatabase,
            DORVOTRO_Interface pORIS_Interface,
            DPCCstruct pDPCC,
            string pSelectedIDs = "",
            string pFilter_String = "",
            string pSORT_String = "",
            bool pShowTreeStructure = true,
            bool pShowChooseButton = true)
        {
            // Set Local Vars From Param
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            // Dialog constructor: the caller supplies the DPCC struct, preselected IDs, filter
            // XML, sort and display flags.
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // Holds filter XML at this point, not WHERE text; Init converts it.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            // In dialog mode this struct is not overwritten from saved settings, so the caller's
            // period and currencies are used.
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;

            // Structure Toolbar, StatusStrip of Toolbar Visible ???
            ShowTreeStructure = pShowTreeStructure;
            // Close the Form and return TRUE to start task
            ShowChooseButton = pShowChooseButton;

            // Same edition-based choice of connection as in the MDI constructor.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyORIS_Interface = pORIS_Interface;

            // Runs after all fields are set but before the taskbar logic and Init.
            InitializeComponent();

            // Can't show in TaskBar if owner is null 
            ShowInTaskbar = false;

            // The taskbar flag depends on whether an owner is already set while the constructor
            // runs; with no owner the form is shown in the taskbar.
            if (Owner == null)
            {
                // If you call form without ownebr, but with task name - you can see the form in taskbar
                ShowInTaskbar = true;
            }
            else
            {
                // This is OA_MDontroller Dialog -> Don't show form in taskbar
                ShowInTaskbar = false;
            }

            // As in the MDI constructor, failures in Init are only logged, so a half-initialised
            // dialog can still be shown.
            try
            {

                /* Proc: - Expand ComboBox (work);
                 *       - Fill DataTable;
                 *       - Set DataGridView Sourse;
                 *       - Set DataGridViewRights for each User;
                 *       - Translate MDI-Form;
                 */
                Init();

            }
            catch (Exception Ex)
            {
                // Same logging as the MDI constructor, tagged with this form's name.
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        
        //
        // Init - Find Compasite Unit Name and Base Unit Name
        //
        private void Init()
        {
            // MDI branch: hide the dialog buttons, load the saved DPCC settings and, if enabled,
            // take the date from the global period.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Reset to the default cursor near the end of Init.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Removes the designer minimum size so the child can shrink inside the MDI parent.
                this.MinimumSize = new Size(0, 0);

                // Choose and Close are dialog-only; the grid is made one button height taller (24
                // px in the designer) to take their space.
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                //
                // Get last settings from Settings table
                //
                string xmlString = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", Name + "/" + DBName, "", MyORIS_Interface, true);
                // Loads the XML that oucdpcc1_OUCCDPCCChanged saves under the same key; the next
                // line copies the parsed struct out of the control.
                oucdpcc1.SetXML_ToDPCCstruct(xmlString);

                // ===== LOOK AT THE PATTERN BELOW ======
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // Take the period from the global settings
                bool SetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting(
                                        "CurrentSettings",
                                        "SetGlobalPeriod/" + DBName,
                                        "true",
                                        MyORIS_Interface,
                                        true));

                // The setting defaults to "true", so when nothing is stored the global period
                // overrides the saved date.
                if (SetGlobalPeriod)
                {
                // Reads the global period XML from the same key that RefreshGridMDIForm reads
                // later.
                string CurrentPeriodXML_InSettings=MyVELVETRO_Tools.GetSetting(
                        "CurrentSettings",
                        "GlobalPeriod/" + DBName,
                        "",
                        MyORIS_Interface,
                        true);

                    // Only the parsed Date is copied; currencies and other fields of the saved
                    // struct are kept.
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(CurrentPeriodXML_InSettings);

                    MyDPCCstruct.Date = TMP_DPCC.Date;
                }
                                // === END OF PATTERN FOR PERIOD ===

            }
            else
            {
                // Dialog branch: the wait cursor is set for the whole application, and DoEvents
                // lets it appear before the slow load; it is cleared near the end of Init.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                // No minimize button
                MinimizeBox = false;

                //
                // Can't find TaskMenuItems in MainApp - show my Toolbar and MenuItems
                //
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                //
                // NOT AUTOSIZE
                //
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // Places the strips side by side. With designer sizes, Action at X=3 and 156 wide
                // puts Tools at 159, and Tools 276 wide puts Miscellaneous at 435.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // Stacks the DPCC control under the Action strip (Y = 0 + 25 = 25) and the grid
                // under it (Y = 25 + 56 = 81).
                oucdpcc1.Location = new Point(0, (toolStripAction.Location.Y + toolStripAction.Height));
                dataTreeGridView1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);

                // Without Choose, the grid extends over the button row. With designer values this
                // gives 464 − 25 − 56 + 24 − 2 = 405.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With buttons shown, the grid stops 2 px above them: 464 − 25 − 56 − 2 = 381.
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
                }
            }

            // Year 1 is the year of default(DateTime), meaning no date was loaded; it becomes 1
            // January of the year after the current year.
            if (MyDPCCstruct.Date.Year == 1)
            {
                MyDPCCstruct.Date = new DateTime(System.DateTime.Now.Year + 1, 1, 1, 0, 0, 0);
            }

            // An empty or null currency list is replaced by "0" before the license checks below.
            if (MyORIS_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }

            // Enable Export button, particles and Find form options
            dataTreeGridView1.EnableCopy = true;

            // These flags select which grid tools are offered; filter and attach are turned off
            // while the rest are on.
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = false;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableAttach = false;

            // Alwas show expanded. Collups is not nessesary
            dataTreeGridView1.EnableExpandAll = true;
            // Both expand-all and collapse-all are turned on.
            dataTreeGridView1.EnableCollapsAll = true;

            // Fields if Visible or Not Visible depends from Setting
            dataTreeGridView1.FieldsManagedFromDPCC = "Stock balance,Unit,Debit balance,Credit balance,Debit equivalent,Credit equivalent,Debit equivalent2,Credit equivalent2,Unit cost,Unit cost by equivalent";
            // Single-currency license: all equivalent columns are hidden, and any currency other
            // than the register currency is replaced by it with equivalents turned off.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                //
                // Single currency licence type - we can't see only eqivalent
                //
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent,Credit equivalent,Debit equivalent2,Credit equivalent2,Unit cost by equivalent,Unit cost by equivalent2";

                // Compared as text, so a list such as "0" or several IDs is also replaced by the
                // single register currency ID.
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }

            // Multi-currency license: only the equivalent2 columns are hidden, and the currency
            // value "-1" is replaced by "0".
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                // Multi Currency Licence type - we can see valuta and equivalent, but not equivalent2
                dataTreeGridView1.FieldsNotVisible = "Debit equivalent2,Credit equivalent2,Unit cost by equivalent2";
                
                if (MyDPCCstruct.CurrenciesIDs == "-1")
                {
                    // No -1 currency           
                    MyDPCCstruct.CurrenciesIDs = "0";
                }
            }
            
            
            // Sets the control's tab and checkbox flags and pushes the struct into oucdpcc1;
            // SetStructToRichText then builds the summary text that BeforePrint uses as the print
            // header.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            // On Mdi Case
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode restores the filter XML and sort saved by FormClosing under
                // Name/DBName.
                FilterXML = MyVELVETRO_Tools.GetSetting(
                    "CurrentFilter",
                     Name + "/" + DBName,
                    "",
                    MyORIS_Interface,
                    true);

                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)  
                {
                    // Turns the restored filter XML into the WHERE text used by the list fill.
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting(
                    "CurrentSort",
                    Name + "/" + DBName,
                    "",
                    MyORIS_Interface,
                    true);
            }
            else
            // On Dialog Case
            {
                // Dialog mode: the caller's filter string is kept as FilterXML and converted, so
                // the caller must pass filter XML, not WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                

                // A sort given by the caller wins; otherwise the one saved under the "/Selection"
                // key is used. That key has no separator before DBName, and FormClosing writes the
                // same form.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting(
                        "CurrentSort",
                        Name + "/Selection" + DBName,
                         "",
                        MyORIS_Interface,
                        true);
                }
            }

            // OU - by default
            // ListFillData - With DPCCstruct - alwas
            // Filter
            // No Sort
            // NoLimit
            if (!MyOrganizationStructure.ListFillData(
                                                ActiveDatabase,
                                                ref DataTable,
                                                MyDPCCstruct,
                                                0,
                                                Filter,
                                                CorrectSORT_String(),
                                                false,
                                                false,
                                                false,
                                                0,""))
            {
                // On failure the error is shown, but Init still binds whatever DataTable holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            
            // Must be set before SetDataSourse, which receives the data.
            dataTreeGridView1.ShowTreeStructure = ShowTreeStructure;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Gives the grid the table, view name, filter XML, sort, both tool strips, the Tools
            // menu and TaskMenuGUID.
            dataTreeGridView1.SetDataSourse(DataTable,
                            ActiveDatabase,
                            null,
                            MyOrganizationStructure.ViewName,
                            Name,
                            MyORIS_Interface,
                            FilterXML,
                            SORT_String,
                            toolStripTools,
                            toolStripMiscellaneous,
                            toolsToolStripMenuItem,
                            TaskMenuGUID
                            );

            
            // Translation runs after binding, so grid-related text set during binding is also
            // covered.
            TranslateMDIForm();

            // Undoes the cursor that the matching branch set at the start of Init.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }

            // Reports any errors collected during Init that were not shown yet.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Puts [Level] first in the sort when the grid has a tree column. For example "Name DESC"
        /// becomes "[Level],Name DESC", and an empty sort becomes "[Level]". Any sort containing
        /// the text LEVEL, in any case and anywhere, is left unchanged. The result is stored back
        /// into SORT_String, so the saved sort keeps the prefix.
        /// </summary>
        private string CorrectSORT_String()
        {
            if (dataTreeGridView1.ExistsTreeColumn && 
                SORT_String.ToUpper().IndexOf("[LEVEL]") == -1 && 
                SORT_String.ToUpper().IndexOf("LEVEL") == -1)
            {
                SORT_String = "[Level]" + (SORT_String.Trim() != "" ? "," + SORT_String : "");
            }
            return SORT_String;
        }
        //
        // Fill DPCCstruct From DIALOG TO DPCC OUC for User
        //
        private void INIT_MyDPCCstruct()
        {
            // Only the range tab is shown; the currency, cost centre and cost unit tabs are
            // hidden.
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = false;
            MyDPCCstruct.ShowCostCentreTab = false;
            MyDPCCstruct.ShowCostUnitTab = false;

            // OU - SHOW
            // DPCC - SHOW
            // DMY - SHOW 
            // Vrempla - NO SHOW
            MyDPCCstruct.ShowDiapazon = false;

            // OU - SHOW
            // DPCC - SHOW
            // DMY - NO SHOW 
            // Vrempla - NO SHOW
            MyDPCCstruct.ShowDiapazonSplit = false;

            // OU - SHOW
            // DPCC - SHOW
            // DMY - SHOW 
            // Vrempla - SHOW
            MyDPCCstruct.ShowDate = true;

            // OU - SHOW
            // DPCC - NO SHOW
            // DMY - NO SHOW 
            // Vrempla - NO SHOW
            MyDPCCstruct.ShowConsolidateCurrencies = false;

            // One-currency choice and the cross-rate checkbox are both turned off.
            MyDPCCstruct.ChooseOneCurrency = false;
            MyDPCCstruct.ShowCrossRateCheckBox = false;

            // OU - SHOW
            // DPCC - SHOW
            // DMY - NO SHOW 
            // Vrempla - NO SHOW
            // Shows 0 res in reports
            MyDPCCstruct.ShowZeroResultsCheckBox = true;

            // OU - NO SHOW
            // DPCC - SHOW for decency on left
            // DMY - NO SHOW 
            // Vrempla - NO SHOW
            MyDPCCstruct.ShowStockValuesCheckBox = false;

            // OU - NO SHOW
            // DPCC - SHOW for decency on left
            // DMY - NO SHOW 
            // Vrempla - NO SHOW
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;

            // OU - NO SHOW
            // DPCC - SHOW for decency on left
            // DMY - NO SHOW 
            // Vrempla - NO SHOW
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;

            // OU - NO SHOW
            // DPCC - SHOW for decency on left
            // DMY - NO SHOW 
            // Vrempla - NO SHOW
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;

            // OU - NO SHOW
            // DPCC - SHOW for decency on left
            // DMY - NO SHOW 
            // Vrempla - NO SHOW
            MyDPCCstruct.ShowEquivalentCheckBox = false;

            // OU - NO SHOW
            // DPCC - NO SHOW
            // DMY - NO SHOW 
            // Vrempla - NO SHOW
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;        

            // Passes the struct by ref, so the control can update it during init.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
        }

    
   //
        // Refresh DataGridView
        //
        private void RefreshGrid()
        {
            // The old table is dropped so that ListRefresh fills a new one through the ref
            // argument.
            DataTable = null;

            // Collect GCC
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();

            // Get latest from OUM
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;

            // Uses the struct just taken from oucdpcc1, the current Filter and the corrected sort,
            // so filter, sort and DPCC changes all apply here.
            MyOrganizationStructure.ListRefresh(
                ref DataTable,
                Filter,
                CorrectSORT_String(),
                MyDPCCstruct,
                false, false, false, "");
            
            // Shows errors from ListRefresh.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        //
        // Is not visible columns hiding DataGridView
        //
        private void RealHideColumns(string ColName, bool IsVisible)
        {
            // Sets visibility only when the column exists, so the Columns indexer is never called
            // with a missing name.
            if (MyVELVETRO_Tools.IsColumnExists(dataTreeGridView1.treeGridView1, ColName))
            {
                ((DataGridView)dataTreeGridView1.treeGridView1).Columns[ColName].Visible = IsVisible;
            }
        }

        //
        // Program Specific
        //
        public void TranslateMDIForm()
        {
            // Keeps the returned resource manager in LocRM.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        /// <summary>
        /// Re-reads the global period without checking SetGlobalPeriod, copies only its Date,
        /// re-initialises the DPCC control, rebuilds the summary text and then asks the grid to
        /// refresh.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            // === REFRESH PERIOD FROM SETTINGS
            // Reparce global period class
            string CurrentPeriodXML_InSettings = MyVELVETRO_Tools.GetSetting(
                        "CurrentSettings",
                        "GlobalPeriod/" + DBName,
                        "",
                        MyORIS_Interface,
                        true);

            // Same parse as in Init; only Date is copied on the next line.
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(CurrentPeriodXML_InSettings);

            // Refresh Global DPCC
            MyDPCCstruct.Date = TMP_DPCC.Date;

            // The struct must be pushed back into the control, because RefreshGrid reads
            // oucdpcc1.MyDPCCstruct instead of this field.
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            // INIT Global Text and Alternate ColorStyl
            oucdpcc1.SetStructToRichText();

            // Refresh grid
            dataTreeGridView1.RefreshGrid();
        }

        //
        // Execute Coe Before Showing Form
        //
        private void OrganizationStructure_Load(object sender, EventArgs e)
        {
            // Set Form Options From Settings
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyORIS_Interface);

            // Show Errors
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                // Shows the error list only when it has entries.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // Gives the grid focus, then reselects the rows whose IDs match SelectedIDs, compared
            // on IDFieldName.
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyOrganizationStructure.IDFieldName);
        }

        //
        // Execute Code After Form Close
        //
        private void OrganizationStructure_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MDI mode saves both the filter XML and the sort; dialog mode saves only the sort,
            // under the "/Selection" key, so a dialog's filter is never saved.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Save Filter Settings
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                // Save Filter Settings
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            // Save Settings For Proogress
            dataTreeGridView1.SaveGridStyle();
            // Saves the grid style and the form options for the next time the form opens.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyORIS_Interface);
        }

        //
        // Exit Button Click
        //
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Runs FormClosing, which saves the settings.
            Close();
        }

        /// <summary>
        /// The grid supplies new filter XML; it is converted to WHERE text, the data is reloaded
        /// and the new table is returned through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Each menu item and its matching toolbar button call the same grid method.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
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

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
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
        //
        // Drill Down
        //
        private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
        {
            Rectangle r = toolStripButtonDrillDown.Bounds;
        }

        //
        // Drill Down
        //
        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle r = drillDownToolStripMenuItem.Bounds;
        }

        //
        // Sort
        //
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            // Opens the sort dialog; the result comes back through AfterConstructSort.
            dataTreeGridView1.ShowFormSort();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Only stores the sort; it takes effect on the next RefreshGrid and is saved on close.
            SORT_String = e.SortResult;
        }

        private void OrganizationStructure_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are handled only in dialog mode; KeyPreview in the designer lets the form see
            // them before the controls do.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            // Escape closes the dialog only when DetectFocusOnFormControll returns true.
            if ((e.KeyCode == Keys.Escape) && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }

            // Return works like Choose only when the Choose button is enabled for this dialog.
            if ((e.KeyCode == Keys.Return) && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        /// <summary>
        /// Reloads the data for the grid and returns the new table through e.pDatatable, then puts
        /// focus back on the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            dataTreeGridView1.Focus();
        }

        //
        // Als if you pressed Ok button
        //
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Builds a comma-separated ID list from the selected rows. For example, rows 0 and 3
            // with IDs 12 and 40 give "12,40".
            SelectedIDs = "";
            // Check selected OrganizationStructure IDs
            int[] SelectedRows = dataTreeGridView1.GetSelectedRowIndexes();

            if ((SelectedRows != null) && ( SelectedRows.Length > 0))
            {
                for (int Counter = 0; Counter < SelectedRows.Length; Counter++)
                {
                    SelectedIDs += SelectedIDs != "" ? "," : "";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRows[Counter]][MyOrganizationStructure.IDFieldName];
                }
            }

            // With no selection the grid signals that a choice is required, the form stays open
            // and SelectedIDs stays "".
            if (SelectedRows == null || SelectedRows.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // DialogResult is set before Close, so the caller of ShowDialog sees OK and can read
            // SelectedIDs.
            DialogResult = DialogResult.OK;
            Close();
        }

        //
        // Button Close Clicker
        //
        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        private void drillDownToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            Rectangle r = drillDownToolStripMenuItem.Bounds;
        }

        private void dataTreeGridView1_BeforeFillStatistics(object sender, BeforeFillStatisticsArgs e)
        {
            // Always cancels filling statistics for this grid.
            e.Cancel = true;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Saves right away only when the style is new.
            if (e.IsStyleNew)
                dataTreeGridView1.SaveGridStyle();
        }

        private void dataTreeGridView1_BeforePrint(object sender, VELVETRO.BeforePrintArgs e)
        {
            // The print header is the DPCC summary text built by SetStructToRichText.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        //
        // Show Form Options
        //
        private void ShowFormOptions()
        {
            // Shared by the menu item and the toolbar button.
            dataTreeGridView1.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // The grid's drill-down gets the current DPCC struct from the control.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            // Same as drill-down: the current struct from oucdpcc1.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        //
        // External Button Clicked
        // 
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // If Company was deleted
            if (e.ReturnValue.Trim() == "-1")
            {
                // A return value of "-1" only refreshes the grid, through Invoke when called off
                // the grid's thread.
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke(new MethodInvoker(() => { dataTreeGridView1.RefreshGrid();}));
                return;
            }

            // Only numeric IDs are accepted in the filter
            foreach (string ReturnValuePart in e.ReturnValue.Split(','))
            {
                // Every comma-separated part must parse as an int after trimming, or the handler
                // returns without changes. "5, 7" passes; "5;7" and "5," fail. This keeps the IN
                // list below made only of integers.
                int ParsedID;
                if (!int.TryParse(ReturnValuePart.Trim(), out ParsedID))
                    return;
            }

            //Reload Turnover datatable based on returned value)
            Turnover ForSyncronization = new Turnover();
            DataTable TMPDataTable = new DataTable();

            // Loads only the returned IDs into a temporary table, using the current DPCC struct.
            ForSyncronization.ListFillData(
                                ActiveDatabase,
                                ref TMPDataTable, oucdpcc1.MyDPCCstruct,
                                0,
                                ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")",
                                "",
                                "",
                                0);

            // Stops when ShowErrorMessage returns true.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            // Refresh grid
            string[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
                return;

            // The copy step runs inside Invoke on the grid's thread. Each returned ID's row is
            // copied from TMPDataTable into the grid's source table, and then the grid repaints.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable DTWeHaveToSynchronize = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref DTWeHaveToSynchronize, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();
                }));
            }
        }
        // === BEG MULTY CURRENCIES and COST CENTRES ====

        //
        // Update Grid
        // 2 Cases
        // a) From OU constructor
        // b) From attached method
        //
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
                // In MDI mode the new struct is saved under the key Init reads; in both modes the
                // grid is refreshed, which reads the struct from the control again.
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
                }
                dataTreeGridView1.RefreshGrid();
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // GetTableIndex maps the displayed row to its row in the source DataTable; any
                // exception here is swallowed, so formatting never fails.
                int myIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow Row = dataTreeGridView1.SourceDataTable.Rows[myIndex];

                switch (((DataGridView)dataTreeGridView1.treeGridView1).Columns[e.ColumnIndex].Name)
                {
                    case ("Account"):
                        break;
                }
            }
            catch
            {
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens its drop-down.
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // The progress bar starts with the number of rows to delete only when the grid marks
            // the start; Progress(-1) is called on every event, and AfterEndDelete finishes it.
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            MyORIS_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress begun in BeforeStartDelete.
            MyORIS_Interface.ProgressFinish();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
        
        /// <summary>
        /// Handles event with showing binary documents
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();         
        }

        /// <summary>
        /// Shows attach form if it is neccessary
        /// </summary>
        private void ShowAttach()
        {
            // Needs a current row; -1 means none, so nothing opens.
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }

            // Reads the debitor/creditor and item IDs from the current row of the source table.
            int DebitorCreditorID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_DebitorCreditorID"].ToString());
            int ItemsID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_ItemsID"].ToString());
            
            // When both IDs are 0 the row has nothing to attach documents to, so the form is not
            // opened.
            if(DebitorCreditorID == 0 && ItemsID == 0)
            {
                return;
            }

            // Opens the binary documents form as a modal dialog for the row's item and
            // debitor/creditor IDs.
            FormBinaryDocuments MyFormAttach = new FormBinaryDocuments(
                OAFormShowModeENUM.ShowDialog,
                ActiveDatabase,
                MyORIS_Interface,
                0,
                ItemsID,
                DebitorCreditorID,
                true,
                0,
                0,
                0,
                0);
            MyFormAttach.ShowDialog();
        }
        
        // === END MULTY CURRENCIES and COST CENTRES ====

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the toolbar button both copy the marked records.
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        //
        // Free No managed resources
        //
        private void FormOrganizationStructure_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposes the helpers, the business object, the parse helper and the grid, then drops
            // the tables; GC.Collect runs only when EnableLaunchGCC is "1".
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyOrganizationStructure.Dispose();
            TMP_DPCC.Dispose();
            dataTreeGridView1.Dispose();
            DataTable = null;
            FieldDescription = null;

            // Collect GCC
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }

    }
}
