/*
 * Main MDI window of the application. On construction it loads the resource dictionaries, opens or
 * reconnects a database (a local compact file or a network SQL Server), then builds the Tasks menu
 * and the task panel tree from the database's TaskMenu table and translates menus and toolstrips
 * into the chosen language. Task menu items, task panel rows and custom toolbar buttons all lead
 * to RealLaunchForm, which either loads a form type from a DLL in the startup folder and shows it
 * as an MDI child, or runs a named macro. Whenever the active child changes, that child's
 * toolstrips are merged into the main ones. Switching databases goes through DBREconection, which
 * reruns the build, layout and translate steps in a fixed order, and window layout, bar
 * visibility, language and task panel width are kept as settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;
using OA_InterfaceOptions;
using VELVETRO;
using System.IO;
using IxsaLor;
using System.Data;
using OA_BusinessObject;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Threading;
using JaldaDor;
using System.Drawing;

namespace BralaDex
{
    public partial class ForMain : Form
    {
        /// <summary>
        /// Connection description of the current database. GetCurrentDatabasePropertiesFromUI fills
        /// these at startup; OpenDatabase and the create/connect menu handlers replace them.
        /// IsNetworkDatabase, DBName and User also make up the key ("Netwirk/" or "Local/" + DBName
        /// + "/" + User) under which the window's menu and toolstrip layout is saved and restored.
        /// </summary>
        bool IsNetworkDatabase = false;
        string DBName = "";
        string User = "";
        string SQLServer = "";

        /// <summary>
        /// Credentials and timeouts used only for a network connection; ConnectToDB passes them to
        /// the server overload of DatabaseConnection.
        /// </summary>
        bool UseWindowsAuthentication = true;
        string DatabaseUserName = "";
        string DatabaseUserPassword = "";
        int ConnectionTimeout = 30;
        /// <summary>
        /// Set by GetCurrentDatabasePropertiesFromUI and not read elsewhere in this class; the
        /// connect handlers store their own row index straight into the settings.
        /// </summary>
        int CurrentRowInNetworkDB = 0;
        int CommandTimeout = 0;
        string ConnectionString = "";

        /// <summary>
        /// Text of the language item picked in the open-database dialog; DBREconection checks the
        /// menu item whose text matches it.
        /// </summary>
        string ChoosedLangiageItemTextFromOpenDB = "";

        /// <summary>
        /// Two separate ClassInterfaceDB instances: InterfaceDB only supplies the interface
        /// database connection, and MyClassInterfaceDB only reads the stored current-database
        /// properties.
        /// </summary>
        ClassInterfaceDB InterfaceDB;
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools;
        ORIS_Interface MyDORVOTRO_Interface;
        GalmeBex.DORVOTRO_Tools MyGalmeBex;
        Tools MyBoTools;
        /// <summary>
        /// The open database. The open, create, restore and HASP forms receive it, and its TaskMenu
        /// table drives the Tasks menu, the task panel and the custom buttons.
        /// </summary>
        DataBase ActiveDatabase;
        OperationPeriod MyCheckOperationPeriod;
        ClassRunMacro MyClassRunMacro;
        /// <summary>
        /// Scratch period structure shared by SetFirstAnaliticPerio and SetOperPeriodToButton; each
        /// of them reloads it from the "GlobalPeriod/" setting before use.
        /// </summary>
        DPCC TMP_DPCC;

        /// <summary>
        /// Despite the name, this is a horizontal position: the x of the splitter inside the task
        /// panel, and so the task grid's width plus 5. GetInterfaceSettings replaces the initial
        /// 170 with the stored value, whose default is 150.
        /// </summary>
        int Y_PozForTaskPanel = 170;
        /// <summary>
        /// True only between MouseDown and MouseUp on the splitter panel, so MouseMove resizes only
        /// while the button is held.
        /// </summary>
        bool StartResizeTaskPanel = false;
        bool TaskPanelIsClosed = false;
        /// <summary>
        /// Guards callingForm: it is false while ShowTaskPanel rebinds the grid, and stays false
        /// when TaskMenu is empty, so clicks and Enter keys are ignored then.
        /// </summary>
        bool dataTreeGridViewTasksAlreadyLoaded = false;
        /// <summary>
        /// Copy of ActiveDatabase.TaskMenu that the task grid is bound to. RealLaunchForm indexes
        /// the grid's source table with row positions found in TaskMenu, so the two tables must
        /// keep the same row order.
        /// </summary>
        DataTable TaskMenuForPanel;
        /// <summary>
        /// Field description table for the task grid; ShowTaskPanel fills its columns and rows on
        /// the first call only, and a column count of zero marks "not yet built".
        /// </summary>
        DataTable TaskDTDescription = new DataTable();

        /// <summary>
        /// User-defined toolstrips and buttons. SetMainFormMenuAndToolStrip and FormUserTools
        /// receive these lists. Translation walks CustomToolStrip, and SetButtonCatcher hooks Click
        /// on each entry of CustomButtoms.
        /// </summary>
        List<ToolStrip> CustomToolStrip = new List<ToolStrip>();
        List<ToolStripButton> CustomButtoms = new List<ToolStripButton>();

        ClassGalmeBex MyClassGalmeBex;
        ClassInterfaceDB MyClassInterfaceDB;

        /// <summary>
        /// Macros started by RunStartupMacrosAndDiaryJobsDetection, kept so
        /// CloseMacrosStartedAtStartUp can stop them; null when none are running.
        /// </summary>
        ClassRunMacro[] MyStartupClassRunMacro;

        /// <summary>
        /// When false, opening a form that already has a live instance activates that instance
        /// instead of creating another. It mirrors the Multiple open menu check and is stored under
        /// "MDI Window multiple open".
        /// </summary>
        bool MultipleMDIChild = false;

        /// <summary>
        /// References to the last opened instances; each one's Closed handler sets it back to null.
        /// </summary>
        FormDataBases MyFormDataBases = null;
        FormSystemOptions MyFormSystemOptions = null;
        FormUserTools MyFormUserTools = null;
        /// <summary>
        /// Last form created by ActivateMDIChildForm.
        /// </summary>
        Form MyForm = null;

        /// <summary>
        /// Created and shown on a worker thread by showHASPDetectoinForm while ConnectToDB
        /// connects.
        /// </summary>
        FormHASPDetection myFormHASPDetection;

        /// <summary>
        /// Last transaction stamp seen from ActiveDatabase; it starts at DateTime's default, so the
        /// first activation after a transaction sees a change.
        /// </summary>
        DateTime TansactionHasBeenPerformed;
        string HASPIPAddress = "";
        bool HASPIsOnThisComputer = true;

        /// <summary>
        /// Startup sequence. The current directory is set first because later code loads DLLs and
        /// starts a program by bare file names. The splash form stays up until the stored database
        /// properties are read. It then either force-opens a local database without the password
        /// form or shows the open dialog, and finally translates and fills the menus, panel and
        /// period buttons.
        /// </summary>
        public ForMain()
        {
            // Relative paths, such as the Assembly.LoadFrom calls in InitInterface and
            // "TeamviewerStarter.exe" in remoteAssistanseToolStripMenuItem_Click, resolve against
            // this folder from here on.
            Directory.SetCurrentDirectory(Application.StartupPath);

            MyClassInterfaceDB = new ClassInterfaceDB();
            InterfaceDB = new ClassInterfaceDB();
            ActiveDatabase = new DataBase();
            MyCheckOperationPeriod = new OperationPeriod();
            TMP_DPCC = new DPCC();

            MyClassRunMacro = new ClassRunMacro();
            MyClassGalmeBex = new ClassGalmeBex();

            MyBoTools = new Tools();
            MyGalmeBex = new GalmeBex.DORVOTRO_Tools();
            MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();

            // Step markers "1" to "8" are written to the registry value "Debug" as the constructor
            // proceeds; marker 7 or 8 shows which of the two open branches was taken.
            MyVELVETRO_Tools.SetRegistry("Debug", "1");

            Application.UseWaitCursor = true;
            FormStart MyFormStart = new FormStart();
            MyFormStart.Show();
            MyFormStart.Refresh();

            MyVELVETRO_Tools.SetRegistry("Debug", "2");
            InitializeComponent();
            MyVELVETRO_Tools.SetRegistry("Debug", "3");
            // These calls need the controls that InitializeComponent has just created, so they
            // cannot move above it.
            MyVELVETRO_Tools.InitializeMenu(0, menuStrip1);
            MyVELVETRO_Tools.InitializeTools(0, toolStripAction);
            MyVELVETRO_Tools.InitializeTools(0, toolStripTools);
            MyVELVETRO_Tools.InitializeTools(0, toolStripOperPeriod);
            MyVELVETRO_Tools.InitializeTools(0, toolStripMiscellaneous);

            MyDORVOTRO_Interface = new ORIS_Interface();
            // Any interface-options event from the shared interface object refreshes the grids of
            // all MDI children that support it.
            MyDORVOTRO_Interface.GetInterfaceOptions += new GetInterfaceOptionsEventHandler(InterfaceOptionsCatcher);
            // Without an interface database connection the constructor stops here. The form still
            // shows, but no database is opened and no menus are built or translated.
            MyDORVOTRO_Interface.InterfaceDBConnection = InterfaceDB.CheckInterfaceDB();
            if (MyDORVOTRO_Interface.InterfaceDBConnection == null)
            {
                MessageBox.Show("Interface database connection is null!", "Error.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Set before any child form is created, since the interface object is handed to
            // children.
            MyDORVOTRO_Interface.MainForm = this;

            MyVELVETRO_Tools.SetRegistry("Debug", "4");

            // Reads ActiveDatabase.SystemVersion, which is still the state of a freshly
            // constructed DataBase at this point.
            GetSystemVersion();

            // An evaluation copy cannot create network databases or copy older databases, and its
            // title gets a suffix.
            if (ActiveDatabase.EvaluationCopy == true)
            {
                networkToolStripMenuItem.Enabled = false;
                localFromJaldaDor5ToolStripMenuItem.Enabled = false;
                networkCopyJaldaDor5ToolStripMenuItem.Enabled = false;
                this.Text = this.Text + "(Evaluation copy)";
            }
            // Tag keeps the untranslated base title. TranslateInterface rebuilds the title from it
            // on every call, so " (beta)" and the date are not appended again each time.
            this.Tag = this.Text;

            // The task panel settings must be loaded before ForMain_Load calls
            // TaskSetPanelStartPosition.
            GetInterfaceSettings();
            // Loads every dictionary into GlobalRM in the stored language; "ka-GE" is the default
            // when no language setting exists.
            InitInterface(MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyDORVOTRO_Interface,true));

            MyVELVETRO_Tools.SetRegistry("Debug", "5");

            // Fills the connection fields from the stored current-database settings, so the two
            // open branches below know what to open.
            MyClassInterfaceDB.GetCurrentDatabasePropertiesFromUI(ref IsNetworkDatabase, ref CurrentRowInNetworkDB, ref DBName, ref User, ref SQLServer, ref UseWindowsAuthentication, ref DatabaseUserName, ref DatabaseUserPassword, ref ConnectionTimeout, ref CommandTimeout, MyDORVOTRO_Interface, ref ConnectionString);
            Application.UseWaitCursor = false;
            MyFormStart.Close();

            // Reread so that the interface language matches the setting even if InitInterface
            // changed nothing.
            MyDORVOTRO_Interface.LanguageAbreviation = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyDORVOTRO_Interface, true);

            MyVELVETRO_Tools.SetRegistry("Debug", "6");

            // A network database never takes the forced path. When the forced local open succeeds,
            // ConnectToDB(true, true) reconnects while the HASP detection form is shown. Otherwise
            // the open dialog runs, and ConnectToDB() without a reconnect relies on the connection
            // that FormOpenDatabase made through the ActiveDatabase reference.
            if (ForceOpenDB_WithoutPasswordForm(MyDORVOTRO_Interface.InterfaceDBConnection) == false)
            {
                MyVELVETRO_Tools.SetRegistry("Debug", "7");

                if (OpenDatabase() == true)
                {
                    ConnectToDB();
                }
            }
            else
            {
                MyVELVETRO_Tools.SetRegistry("Debug", "8");

                ConnectToDB(true, true);
            }

            // Translation comes after the connection because task captions are read from the
            // TaskMenu of the opened database. TranslateInterface also fills MenuText_Translated,
            // which TranslateMenu then reads.
            BuildLangiageMenu();
            TranslateInterface(true);
            TranslateToolstripTools();
            TranslateMenu();
            ShowTaskPanel();
            SetOperPeriodToButton();
            // Asks on every start whether to open the information window for users of the previous
            // major version.
            ShowMessageForWOBUsers();

            Cursor.Current = Cursors.Default;
            Application.UseWaitCursor = false;
        }

        private void GetSystemVersion()
        {
            MyDORVOTRO_Interface.Major = 6;
            MyDORVOTRO_Interface.Minor = 0;
            MyDORVOTRO_Interface.Revision = 0;
            MyDORVOTRO_Interface.BuildNumber = 0;
            try
            {
                MyDORVOTRO_Interface.Major = MyGalmeBex.GetIntValue(ActiveDatabase.SystemVersion.Split('.')[0].ToString());
                MyDORVOTRO_Interface.Minor = MyGalmeBex.GetIntValue(ActiveDatabase.SystemVersion.Split('.')[1].ToString());
                MyDORVOTRO_Interface.Revision = MyGalmeBex.GetIntValue(ActiveDatabase.SystemVersion.Split('.')[2].ToString());
                MyDORVOTRO_Interface.BuildNumber = MyGalmeBex.GetIntValue(ActiveDatabase.SystemVersion.Split('.')[3].ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Network databases always go through the password form. For a local database the stored
        /// DBName and User are tried against the interface database and the startup folder.
        /// </summary>
        private bool ForceOpenDB_WithoutPasswordForm(SqlCeConnection InterfaceDBCeConnection)
        {
            if (IsNetworkDatabase == true)
                return false;

            return MyGalmeBex.ForceOpenDB_WithoutPasswordForm(DBName, User, InterfaceDBCeConnection, Application.StartupPath.ToString());
        }

        /// <summary>
        /// Runs on the worker thread started by ConnectToDB. ShowDialog blocks that thread until
        /// the dialog closes or ConnectToDB aborts the thread, and the catch then disposes the
        /// dialog.
        /// </summary>
        private void showHASPDetectoinForm()
        {
            try
            {
                myFormHASPDetection = new FormHASPDetection(MyDORVOTRO_Interface, ActiveDatabase);
                myFormHASPDetection.ShowDialog();
            }
            catch
            {
                // the abort that ends the thread leaves the window open under Mono
                if (myFormHASPDetection != null) myFormHASPDetection.Dispose();
            }
        }
        
        /// <summary>
        /// Connects (when MakeReconect is set) and loops until ActiveDatabase reports no errors. It
        /// then shows the database and user in the status bar, restores the multiple-open flag,
        /// sets the first analytical period and rebuilds the Tasks menu. With MakeReconect false,
        /// it only checks the error state that the open dialog left behind.
        /// </summary>
        private void ConnectToDB(bool MakeReconect = false, bool pShowHASPDetectionForm = false)
        {
            // HASP location is read from the registry, and a local HASP clears the address. The
            // value is not used again in this method.
            HASPIPAddress = MyVELVETRO_Tools.GetRegistry("HASP_IP_Address", "", true);
            HASPIsOnThisComputer = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetRegistry("HASP_IsLocal", "true", true));
            if (HASPIsOnThisComputer)
            {
                HASPIPAddress = "";
            }

            while (true)
            {
                // Only the reconnect path calls DatabaseConnection. The local and network
                // overloads take different arguments, and exactly one of the two if-branches runs
                // for a given IsNetworkDatabase.
                if (MakeReconect == true)
                {
                    if (pShowHASPDetectionForm == true)
                    {
                        // The detection window is shown on its own thread so it stays visible
                        // while this thread blocks in DatabaseConnection. The thread is aborted as
                        // soon as the connection attempt returns.
                        Thread t = new Thread(new ThreadStart(showHASPDetectoinForm));
                        t.Start();
                        if (IsNetworkDatabase)
                        {
                            ActiveDatabase.DatabaseConnection(SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, DBName, ConnectionTimeout, CommandTimeout, User, "", true, true, false);
                        }
                        if (!IsNetworkDatabase)
                        {
                            ActiveDatabase.DatabaseConnection(DBName, User, "", true, true, 4091, 0, false);
                        }
                        t.Abort();
                    }
                    else
                    {
                        if (IsNetworkDatabase)
                            ActiveDatabase.DatabaseConnection(SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, DBName, ConnectionTimeout, CommandTimeout, User, "", true, true, false);
                        if (!IsNetworkDatabase)
                            ActiveDatabase.DatabaseConnection(DBName, User, "", true, true, 4091, 0, false);
                    }
                }
                // On errors 50001 or 51108 the HASP properties dialog is offered first, and
                // cancelling it leaves the method. If ShowErrorMessage then returns true the
                // method returns without finishing setup; a false result repeats the loop and,
                // when MakeReconect is set, the connection attempt.
                if (ActiveDatabase.ErrorsCount() > 0)
                {
                    if (ActiveDatabase.Error_IsErrorNumberExists("50001,51108") != -1 && ShowHASPDetectionForm() == false)
                        return;

                    if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
                    {
                        return;
                    }
                }
                else
                {
                    break;
                }
            }
            
            // The status text is built from stored settings, not from the fields. For a network
            // database the trailing space is trimmed before the name is added, so server SRV and
            // database Acc show as "(SRV)Acc".
            if (Boolean.Parse(MyVELVETRO_Tools.GetSetting("CurrentDB", "IsNetworkDatabase", "False", MyDORVOTRO_Interface, true)) == true)
            {
                toolStripStatusLabelDBName.Text = "(" + MyVELVETRO_Tools.GetSetting("CurrentDB", "SQLServerName", "", MyDORVOTRO_Interface, true) + ") ";
                toolStripStatusLabelDBName.Text = toolStripStatusLabelDBName.Text.Trim() + MyVELVETRO_Tools.GetSetting("CurrentDB", "DatabaseName", "", MyDORVOTRO_Interface, true);
            }
            else
            {
                toolStripStatusLabelDBName.Text = MyVELVETRO_Tools.GetSetting("CurrentDB", "DatabaseName", "", MyDORVOTRO_Interface, true);
            }

            toolStripStatusLabelUser.Text = MyVELVETRO_Tools.GetSetting("CurrentDB", "UserName", "", MyDORVOTRO_Interface, true);
            // Boolean.Parse throws on anything other than "True"/"False" (case-insensitive), so
            // the stored value must keep that form; the default is "False".
            MultiMDIToolStripMenuItem.Checked = Boolean.Parse(MyVELVETRO_Tools.GetSetting("Main form", "MDI Window multiple open", "False", MyDORVOTRO_Interface, true));
            MultipleMDIChild = MultiMDIToolStripMenuItem.Checked;

            // Runs before BuildMenus, and both run only on the success path; every early return
            // above skips them.
            SetFirstAnaliticPerio();
            
            BuildMenus();
        }

        /// <summary>
        /// When the per-database "SetGlobalPeriod/" setting is true (the default) and no
        /// "GlobalPeriod/" value has been saved yet for this DBName, it creates a starting
        /// analytical period and saves it. The start is taken from the database's full period when
        /// the parsed structure has none, and the end is the first day of the next year.
        /// </summary>
        private void SetFirstAnaliticPerio()
        {
            bool SetGlobalPeriod = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface, true));
            if (SetGlobalPeriod)
            {
                string pXMLDPCCstruct = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "",  MyDORVOTRO_Interface, true);
                // Only an empty setting leads into this block, so the structure below is parsed
                // from an empty string.
                if (pXMLDPCCstruct == "")
                {
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(pXMLDPCCstruct);

                    DateTime OperationPeriodStartDate = DateTime.Now;
                    DateTime OperationPeriodEndDate = OperationPeriodStartDate;

                    // GetFullPeriod is consulted only when a start or end date is missing. Its
                    // start date replaces a missing start, and its end date is not used here.
                    if (TMP_DPCC.DiapazonStartDate == DateTime.MinValue || TMP_DPCC.DiapazonEndDate == DateTime.MinValue)
                    {
                        MyBoTools.GetFullPeriod(ref OperationPeriodStartDate, ref OperationPeriodEndDate, ActiveDatabase);
                    }

                    if (TMP_DPCC.DiapazonStartDate == DateTime.MinValue)
                    {
                        TMP_DPCC.DiapazonStartDate = OperationPeriodStartDate.Date;
                    }
                    else
                    {
                        TMP_DPCC.DiapazonStartDate = TMP_DPCC.DiapazonStartDate.Date;
                    }

                    // End is January 1 of the year after the start and the reference Date is the
                    // day before. A start anywhere in year Y gives end 1 January Y+1 and Date 31
                    // December Y.
                    TMP_DPCC.DiapazonEndDate = new DateTime(TMP_DPCC.DiapazonStartDate.Date.Year + 1, 1, 1);

                    TMP_DPCC.Date = TMP_DPCC.DiapazonEndDate.AddDays(-1);

                    MyVELVETRO_Tools.SetSetting("CurrentSettings", "GlobalPeriod/" + DBName, TMP_DPCC.GetXML_FromDPCCstruct(TMP_DPCC.Structure), MyDORVOTRO_Interface);
                }
            }
        }


        /// <summary>
        /// Returns true only when the HASP properties dialog is closed with OK. ConnectToDB leaves
        /// on false and retries on true.
        /// </summary>
        private bool ShowHASPDetectionForm()
        {
            FormHASPProperties myFormHASPProperties = new FormHASPProperties(MyDORVOTRO_Interface, ActiveDatabase);
            if (myFormHASPProperties.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Checks the language item whose Tag equals the stored language and unchecks the rest.
        /// When the stored language is empty, the item tagged ",,Original" is checked. Every item's
        /// Tag must be non-null, since ToString is called on it.
        /// </summary>
        private void CheckLangiageInMenu()
        {
            string CurrLanguage = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyDORVOTRO_Interface, true);

            foreach (ToolStripMenuItem miFile in languageToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (CurrLanguage == "" && miFile.Tag.ToString() == ",,Original")
                {
                    miFile.Checked = true;
                }
                else
                {
                    if (miFile.Tag.ToString() == CurrLanguage)
                    {
                        miFile.Checked = true;
                    }
                    else
                    {
                        miFile.Checked = false;   
                    }
                }
            }
        }

        /// <summary>
        /// Adds one language item per startup subfolder whose name is a culture name. The caption
        /// is the culture's native name up to the first "(", so "de-DE" gives "Deutsch " with a
        /// trailing space. Folders that are not culture names, or whose native name has no "(" (a
        /// neutral culture such as "de"), throw inside the try and are skipped.
        /// </summary>
        private void BuildLangiageMenu()
        {
            string CurrLanguage = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyDORVOTRO_Interface, true);
            if (CurrLanguage == "")
            {
                // An empty language setting means the Original item.
                englishToolStripMenuItem.Checked = true;
            }

            string StartUpPath = Application.StartupPath;
            string[] AvailableLanguages = Directory.GetDirectories(StartUpPath);
            foreach (string Dir in AvailableLanguages)
            {
                string CI = Dir.Substring(Dir.LastIndexOf("\\") + 1);
                try
                {
                    System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(CI, false);
                    string LanguageCaption = cultureInfo.NativeName.Substring(0, cultureInfo.NativeName.IndexOf("("));
                    ToolStripMenuItem LanguageMenu = new ToolStripMenuItem(LanguageCaption, null, LanguageClick);
                    LanguageMenu.CheckOnClick = true;
                    // The culture name in Tag is what LanguageClick stores as the current language
                    // and what CheckLangiageInMenu compares against.
                    LanguageMenu.Tag = CI;
                    if (CurrLanguage == CI)
                        LanguageMenu.Checked = true;
                    languageToolStripMenuItem.DropDownItems.Add(LanguageMenu);
                }
                catch
                {
                }
            }
          
        }

        /// <summary>
        /// bool.Parse and int.Parse throw on a stored value that is not in their format, so
        /// SaveInterfaceSettings writes them with ToString.
        /// </summary>
        public void GetInterfaceSettings()
        {
            Y_PozForTaskPanel = int.Parse(MyVELVETRO_Tools.GetSetting("Main form", "Y Pozition for task panel", "150", MyDORVOTRO_Interface, true));
            TaskPanelIsClosed = bool.Parse(MyVELVETRO_Tools.GetSetting("Main form", "Task panel is closed", "false", MyDORVOTRO_Interface, true));
        }

        /// <summary>
        /// Called after each splitter drag and each wrap/unwrap toggle.
        /// </summary>
        public void SaveInterfaceSettings()
        {
            MyVELVETRO_Tools.SetSetting("Main form", "Y Pozition for task panel", Y_PozForTaskPanel.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "Task panel is closed", TaskPanelIsClosed.ToString(), MyDORVOTRO_Interface);
        }

        /// <summary>
        /// An empty language abbreviation selects the untranslated texts. The steps below follow
        /// the same order as LanguageClick.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            MyVELVETRO_Tools.SetSetting("Main form", "Current language", "", MyDORVOTRO_Interface);
            MyDORVOTRO_Interface.LanguageAbreviation = "";

            CheckUncheckLanguageItem(englishToolStripMenuItem);
            TranslateInterface(true);
            TranslateAllMDIChiled();
            TranslateToolstripTools();
            TranslateMenu();
            ActivateAllMDIChiled();

            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Handler shared by all language items built in BuildLangiageMenu; the item's Tag holds
        /// the culture name.
        /// </summary>
        public void LanguageClick(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            ToolStripMenuItem LanguageMenu = (ToolStripMenuItem)sender;
            MyVELVETRO_Tools.SetSetting("Main form", "Current language", LanguageMenu.Tag.ToString(), MyDORVOTRO_Interface);
            MyDORVOTRO_Interface.LanguageAbreviation = LanguageMenu.Tag.ToString();

            // Order matters: TranslateInterface fills MenuText_Translated before TranslateMenu
            // reads it, and reactivating the active child last re-merges its toolstrips and menus
            // in the new language.
            CheckUncheckLanguageItem((ToolStripMenuItem)sender);
            TranslateInterface(true);
            TranslateAllMDIChiled();
            TranslateToolstripTools();
            TranslateMenu();
            ActivateAllMDIChiled();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Applies the interface font from settings, then writes a translated caption into
        /// MenuText_Translated for each TaskMenu row. The caption is looked up in the resource
        /// manager of the DLL named in that row, and the untranslated MenuText is kept when the
        /// lookup throws or returns null or empty. A "-" row becomes 20 spaces. The grid is then
        /// refreshed and collapsed.
        /// </summary>
        private void TranslateTaskNames()
        {
            string FontName = MyVELVETRO_Tools.GetSetting("Interface font", "Font name", "Microsoft Sans Serif", MyDORVOTRO_Interface, true);
            float FontSize = float.Parse(MyVELVETRO_Tools.GetSetting("Interface font", "Font size", "10", MyDORVOTRO_Interface, true));
            string FontStyleName = MyVELVETRO_Tools.GetSetting("Interface font", "Font style", "Regular", MyDORVOTRO_Interface, true);
            // Enum.Parse throws unless the stored style name is a FontStyle member name, such as
            // the default "Regular".
            Font AppFont = new Font(FontName, FontSize, (FontStyle)Enum.Parse(typeof(FontStyle), FontStyleName));

            menuStrip1.Font = AppFont;
            dataTreeGridViewTasks.Font = AppFont;
            dataTreeGridViewTasks.LanguageAbreviation = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "", MyDORVOTRO_Interface, true);

            // Without dictionaries no caption is written; the font has already been applied above.
            if (MyDORVOTRO_Interface.GlobalRM == null)
            {
                return;
            }
            dataTreeGridViewTasks.LocRM = MyDORVOTRO_Interface.GlobalRM[0];
             
            int TaskMenu_GlobalRMIndex = 0;
            string TaskName;
            string MenuText_Translated;
            for (int i = 0; i < ActiveDatabase.TaskMenu.Rows.Count; i++)
            {
                TaskName = ActiveDatabase.TaskMenu.Rows[i]["MenuText"].ToString();
                if (TaskName == "-")
                {
                    TaskName = new string(' ', 20); 
                }
                else
                {
                    // GetGlobalRM_IndexByName maps the row's DLL name to its slot in GlobalRM, as
                    // assigned by InitInterface.
                    TaskMenu_GlobalRMIndex = MyDORVOTRO_Interface.GetGlobalRM_IndexByName(ActiveDatabase.TaskMenu.Rows[i]["DLL"].ToString());

                    MenuText_Translated = "";
                    try
                    {
                        MenuText_Translated = MyDORVOTRO_Interface.GlobalRM[TaskMenu_GlobalRMIndex].GetString(TaskName);                        
                    }
                    catch
                    {
                    }
                    if (MenuText_Translated != null && MenuText_Translated != "")
                    {
                        TaskName = MenuText_Translated;
                    }

                }
                 
                ActiveDatabase.TaskMenu.Rows[i]["MenuText_Translated"] = TaskName;
            }

            // Accepting changes keeps the caption writes from being counted as edits of the table.
            ActiveDatabase.TaskMenu.AcceptChanges();
            dataTreeGridViewTasks.RefreshGrid();
            dataTreeGridViewTasks.CollapsAll();
        }

        /// <summary>
        /// Unchecks every language item except the one clicked; the clicked one checks itself
        /// through CheckOnClick. Items are matched by Text, so two languages with the same caption
        /// are treated as one.
        /// </summary>
        private void CheckUncheckLanguageItem(ToolStripMenuItem CurrItem)
        {
            string CurrMenuText = CurrItem.Text;

            foreach (ToolStripMenuItem miFile in languageToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (miFile.Text != CurrMenuText)
                {
                    miFile.Checked = false;
                }
            }
        }

        /// <summary>
        /// Checks the item whose Text equals the given caption and unchecks the rest. DBREconection
        /// follows this with CheckLangiageInMenu, which sets the checks again from the stored
        /// language.
        /// </summary>
        private void CheckUncheckLanguageItem(string CurrMenuText)
        {
            foreach (ToolStripMenuItem miFile in languageToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (miFile.Text == CurrMenuText )
                {
                    miFile.Checked = true;
                }
                else
                {
                    miFile.Checked = false;
                }
            }
        }
         
        /// <summary>
        /// Rebuilds the Tasks menu from TaskMenu, starting at the root rows, whose ParentID is 0.
        /// </summary>
        private void BuildMenus()
        {
            tasksToolStripMenuItem.DropDownItems.Clear();
            SubMenu(tasksToolStripMenuItem, 0);
        } 

        /// <summary>
        /// Recursive: each non-separator row becomes an item whose children are the rows with
        /// ParentID equal to its OA_TaskMenuID. The recursion ends at rows that nobody references
        /// as a parent. A row that names itself or an ancestor as its parent would recurse without
        /// end.
        /// </summary>
        private void SubMenu(ToolStripMenuItem MnuItems, int ParentID)
        {
            if (ActiveDatabase.TaskMenu.Rows.Count == 0)
                return;

            string CurrMenuItem_Text = "";

            // The filter is built by string concatenation from an int, so it is always a numeric
            // comparison.
            DataRow[] drarr = ActiveDatabase.TaskMenu.Select("ParentID = " + ParentID);
            int Item_GlobalRMIndex = 0;
            ToolStripMenuItem MenuItem;
            foreach (DataRow dr in drarr)
            {
                if (dr["MenuText"].ToString().Trim() == "-")
                {
                    MnuItems.DropDownItems.Add(new ToolStripSeparator());
                }
                else
                {
                    CurrMenuItem_Text = dr["MenuText"].ToString().Trim();
                    if (CurrMenuItem_Text == null)
                        CurrMenuItem_Text = dr["MenuText"].ToString().Trim();

                    if (DBNull.Value.Equals(dr["Image"]) == false)
                    {
                        MenuItem = new ToolStripMenuItem(CurrMenuItem_Text, MyGalmeBex.byteArrayToImage((byte[])dr["Image"]), ChildClick);
                        MenuItem.ImageScaling = ToolStripItemImageScaling.None;
                    }
                    else
                    {
                        MenuItem = new ToolStripMenuItem(CurrMenuItem_Text, null, ChildClick);
                    }

                    Item_GlobalRMIndex = MyDORVOTRO_Interface.GetGlobalRM_IndexByName(dr["DLL"].ToString().Trim());
                    // Tag format "GlobalRM index,OA_TaskMenuID," with an empty third part. For
                    // example index 3 and id 17 give "3,17,". ChildClick reads the id from part 1,
                    // and SetTextToMenuText sees a non-empty id and takes the caption from
                    // MenuText_Translated.
                    MenuItem.Tag = Item_GlobalRMIndex.ToString() + "," + dr["OA_TaskMenuID"].ToString().Trim() + ",";
                    // The children are added before the item itself is added to its parent; the
                    // order of siblings follows the order of the selected rows.
                    SubMenu(MenuItem, int.Parse(dr["OA_TaskMenuID"].ToString()));
                    MnuItems.DropDownItems.Add(MenuItem);
                }
            }

        }

        private string GetCaptionByHighPath(int Index)
        {
            string RetValue = ""; 
             
             return RetValue;
        }

        /// <summary>
        /// Finds the TaskMenu row with the id stored in part 1 of the Tag. Its position is passed
        /// to RealLaunchForm, which reads the task grid's source table at that same position.
        /// </summary>
        public void ChildClick(object sender, EventArgs e)
        {
            ToolStripItem clickedMenu = sender as ToolStripItem;
            if (clickedMenu.Tag.ToString() != "")
            {
                string[] Tags = clickedMenu.Tag.ToString().Split(',');

                int Index = MyGalmeBex.FindInDataTable(ActiveDatabase.TaskMenu, "OA_TaskMenuID", Tags[1].ToString(), 0);
                if (Index > -1)
                {
                    RealLaunchForm(Index);
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the database list. Unless multiple open is on, an existing undisposed list window
        /// is activated instead.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (!MultipleMDIChild)
            {
                foreach (Form child in MdiChildren.OfType<FormDataBases>())
                {
                    if (!child.IsDisposed)
                    {
                        acivateForm(child);
                        return;
                    }
                }
            }

            // The Closed handler clears the field, so MyFormDataBases is null once no list window
            // is open.
            MyFormDataBases = new FormDataBases(MyDORVOTRO_Interface, OAFormShowModeENUM.MDIChildForm, -1, "", ActiveDatabase.EvaluationCopy);
            MyFormDataBases.MdiParent = this;
            MyFormDataBases.Show();
            MyFormDataBases.Closed += delegate
            {
                MyFormDataBases = null;
            };

        }

        private void createNewDtatBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
         
        /// <summary>
        /// Same single-instance rule as the database list, applied to the system options window.
        /// </summary>
        private void systemOprionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!MultipleMDIChild)
            {
                foreach (Form child in MdiChildren.OfType<FormSystemOptions>())
                {
                    if (!child.IsDisposed)
                    {
                        acivateForm(child);
                        return;
                    }
                }
            }

            MyFormSystemOptions = new FormSystemOptions(MyDORVOTRO_Interface);
            MyFormSystemOptions.MdiParent = this;
            MyFormSystemOptions.Show();
            MyFormSystemOptions.Closed += delegate
            {
                MyFormSystemOptions = null;
            };
        }

        /// <summary>
        /// The user tools dialog edits the shared custom toolstrip and button lists. Afterwards the
        /// buttons are hooked to tsb_Click, and the layout is saved under the current database/user
        /// key.
        /// </summary>
        private void userToolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MyFormUserTools = new FormUserTools(this, MyDORVOTRO_Interface, ActiveDatabase, CustomToolStrip, CustomButtoms, toolStripPanel1, toolStripPanel2, toolStripPanel3, toolStripPanel4);
            MyFormUserTools.ShowDialog();
            SetButtonCatcher();

            MyVELVETRO_Tools.SaveMainFormMenuAndToolStrip(this, (this.IsNetworkDatabase == true ? "Netwirk/" : "Local/") + this.DBName + "/" + this.User, MyDORVOTRO_Interface, MultipleMDIChild);
        }

        /// <summary>
        /// Each activation change re-merges the child's toolstrips, then translates the main strips
        /// and menu, because merged items arrive in the child's language state.
        /// </summary>
        protected override void OnMdiChildActivate(EventArgs e)
        {
            base.OnMdiChildActivate(e);
            HandleChildMerge();
            TranslateToolstripTools();
            TranslateMenu();
        }

        // Mono raises no MdiChildActivate when the last child closes, so its merge is taken back here. .NET still
        // counts the closing child and takes the merge back in OnMdiChildActivate.
        private void ChildClosed(object sender, FormClosedEventArgs e)
        {
            if (MdiChildren.Length == 0)
                HandleChildMerge();
        }

        // Mono raises no MdiChildActivate either when a child becomes active through a click on one of its controls or
        // the Window menu (its Activated only when the main window's active control was not that child); the MdiClient
        // brings the child to the front and so lays itself out, and the merge follows the active child here.
        private Form MergedChild;
        private void MdiClientLayout(object sender, LayoutEventArgs e)
        {
            if (ActiveMdiChild != MergedChild)
                HandleChildMerge();
        }

        /// <summary>
        /// Reverts all earlier merges, then merges the active child's toolstrips named
        /// toolStripAction, toolStripTools and toolStripMiscellaneous into the main strips of the
        /// same names. Only the child's direct controls are searched, and the loop stops once all
        /// three are found.
        /// </summary>
        private void HandleChildMerge()
        {
            // Items merged from the previously active child are taken back first, or they would
            // stay on the main toolstrips after switching children. The operation period strip is
            // never merged.
            // A strip with nothing merged into it has nothing to revert: .NET returns false, Mono throws.
            foreach (ToolStrip Strip in new ToolStrip[] { toolStripAction, toolStripTools, toolStripMiscellaneous })
                try { ToolStripManager.RevertMerge(Strip); } catch (ArgumentNullException) { }

            // Remembered so MdiClientLayout can tell when the active child has changed without an
            // activation event.
            MergedChild = ActiveMdiChild;
            if (ActiveMdiChild != null)
            {
                // Each handler is removed before it is added, so repeated activations of the same
                // child keep a single subscription.
                ActiveMdiChild.FormClosed -= ChildClosed;
                ActiveMdiChild.FormClosed += ChildClosed;
                ActiveMdiChild.Parent.Layout -= MdiClientLayout;
                ActiveMdiChild.Parent.Layout += MdiClientLayout;
                bool ActionFound = false;
                bool ToolsFound = false;
                bool AdditionalFound = false;
                foreach (Control c in ActiveMdiChild.Controls)
                {

                    if (c is ToolStrip)
                    {
                        if (c.Name == "toolStripAction")
                        {
                            ToolStripManager.Merge(c as ToolStrip, toolStripAction);
                            ActionFound = true;
                        }

                        if (c.Name == "toolStripTools")
                        {
                            ToolStripManager.Merge(c as ToolStrip, toolStripTools);
                            ToolsFound = true;
                        }

                        if (c.Name == "toolStripMiscellaneous")
                        {
                            ToolStripManager.Merge(c as ToolStrip, toolStripMiscellaneous);
                            AdditionalFound = true;
                        }

                        if (ActionFound == true && ToolsFound == true && AdditionalFound == true)
                        {
                            break; //mr ToolStrip-s naxa anu ukve merge vuketi
                        }
                    }
                }
            }
            // Mono's Merge leaves the items it puts in with MergeAction.Replace parented to the child's
            // hidden strip, so they count as hidden and a mouse click passes them by; .NET parents them
            // to the main strip, as done here.
            foreach (ToolStrip Strip in new ToolStrip[] { toolStripAction, toolStripTools, toolStripMiscellaneous })
                foreach (ToolStripItem Item in Strip.Items)
                    typeof(ToolStripItem).GetProperty("Parent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Item, Strip, null);
            // The Edit and Tools menus are switched for the active child after the toolstrips are
            // merged.
            MyVELVETRO_Tools.SwitchMdiChildMenus(this, editToolStripMenuItem, toolsToolStripMenuItem);
        }

        /// <summary>
        /// Saves the layout under the current key. If a user is logged in (a non-zero id), it
        /// writes a LogOut log entry and logs out of HASP. Macros started at startup are stopped
        /// last.
        /// </summary>
        private void ForMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            MyVELVETRO_Tools.SaveMainFormMenuAndToolStrip(this, (this.IsNetworkDatabase == true ? "Netwirk/" : "Local/") + this.DBName + "/" + this.User, MyDORVOTRO_Interface, MultipleMDIChild);

            if (ActiveDatabase.OA_UsersID != 0)
            {
                ActiveDatabase.MakeLog("LogOut", ActiveDatabase.OA_UsersID, "", "", "",false,false);
                ActiveDatabase.HASP_LogOut();
            }

            CloseMacrosStartedAtStartUp();
        }

        private void openExistingDataBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The current database's layout is saved under its key before OpenDatabase opens
            // another database.
            if (ActiveDatabase.DatabaseName != "")
            {
                MyVELVETRO_Tools.SaveMainFormMenuAndToolStrip(this, (this.IsNetworkDatabase == true ? "Netwirk/" : "Local/") + this.DBName + "/" + this.User, MyDORVOTRO_Interface, MultipleMDIChild);
            }

            // DBREconection is called without a reconnect, since the open dialog has already
            // connected.
            if (OpenDatabase() == true)
            {
                DBREconection();
            }
        }

        /// <summary>
        /// The message text uses &lt;T&gt; tags that TranslateString translates piece by piece; a
        /// Yes answer opens the information window modelessly.
        /// </summary>
        private void ShowMessageForWOBUsers()
        {
            if (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",MyVELVETRO_Tools.TranslateString("<T>Information for Dorvotro Accounting 5 user</T>\n<T>Terms and technical differences between 5 and 6 versions, data convertation details, etceteras.</T>\n\n<T>Do you want read it?</T>", MyDORVOTRO_Interface ,"BralaDex"), "BralaDex" ,"Information for Dorvotro Accounting-5 user", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
            {
                FormWOB5Info frm = new FormWOB5Info(MyDORVOTRO_Interface, MyDORVOTRO_Interface.LanguageAbreviation);
                frm.Show();
            }
        }


        /// <summary>
        /// Re-initialises the window for the database in the connection fields: connect, restore
        /// the saved layout for the new key, translate, rebuild the task panel, hook buttons,
        /// refresh the period buttons, run startup macros and reapply bar visibility. The language
        /// is read before ConnectToDB, and translation runs only after the layout is restored, so
        /// that restored items get translated too.
        /// </summary>
        private void DBREconection(bool MakeReconect = false, bool pShowHASPDetectionForm = false)
        {
            Cursor.Current = Cursors.WaitCursor;
             
            MyDORVOTRO_Interface.LanguageAbreviation = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyDORVOTRO_Interface, true);
            ConnectToDB(MakeReconect, pShowHASPDetectionForm);
            CheckUncheckLanguageItem(ChoosedLangiageItemTextFromOpenDB);
            MyVELVETRO_Tools.SetMainFormMenuAndToolStrip(this, (this.IsNetworkDatabase == true ? "Netwirk/" : "Local/") + this.DBName + "/" + this.User, MyDORVOTRO_Interface, ref MultipleMDIChild, CustomToolStrip, CustomButtoms, ActiveDatabase.TaskMenu, toolStripPanel1, toolStripPanel2, toolStripPanel3, toolStripPanel4);

            TranslateInterface(true);
            TranslateToolstripTools();
            TranslateMenu();
            CheckLangiageInMenu();
            ShowTaskPanel();
            SetTaskPanelPosition();
            SetButtonCatcher();             
            SetOperPeriodToButton();

            RunStartupMacrosAndDiaryJobsDetection();
            GetBarsView();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs two queries on the open database. The first lists visible macros marked to run at
        /// startup, and each is started and kept in MyStartupClassRunMacro. The second counts this
        /// user's unfinished diary entries dated before tomorrow, and a non-zero count opens the
        /// diary for today. For a day D the cutoff is D+1 formatted yyyy-MM-dd, so every entry up
        /// to the end of D counts.
        /// </summary>
        private void RunStartupMacrosAndDiaryJobsDetection()
        {
            DateTime today = DateTime.Today;

            // Two default-initialised structs, one per query; ReadDataFromDatabase fills dttmp in
            // the same order.
            GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] ResultSaveDataToDatabaseStruct = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            DataTable[] dttmp = new DataTable[2];

            ResultSaveDataToDatabaseStruct[0].SQL_SELECT_String = "SELECT [Name] FROM [OA_Macros] WHERE ([RunAtSystemStartup] IS NOT NULL AND [RunAtSystemStartup]=1) AND ([Hide]=0 OR [Hide] IS NULL)";
            ResultSaveDataToDatabaseStruct[1].SQL_SELECT_String = "SELECT COUNT(*) FROM OA_Diary WHERE [OA_UsersID]=" + ActiveDatabase.OA_UsersID + " AND [Done]=0 AND [Date]<'" + today.AddDays(1).ToString("yyyy-MM-dd") + "'";

            // Both the compact and the server connections are passed in, and ReadDataFromDatabase
            // is given both to choose from. If it returns false, neither macros nor diary are
            // handled.
            if (MyGalmeBex.ReadDataFromDatabase(-1, ResultSaveDataToDatabaseStruct, dttmp, ActiveDatabase.DBCeConnection, null, ActiveDatabase.DBConnection, null, ActiveDatabase.CommandTimeout))
            {
                if (dttmp[0].Rows.Count != 0)
                {
                    MyStartupClassRunMacro = new ClassRunMacro[dttmp[0].Rows.Count];
                    for (int i = 0; i < dttmp[0].Rows.Count; i++)
                    {
                        MyStartupClassRunMacro[i] = new ClassRunMacro();
                        MyStartupClassRunMacro[i].RunMacroByName(ActiveDatabase, MyDORVOTRO_Interface, dttmp[0].Rows[i]["Name"].ToString());
                    }
                }

                if (dttmp[1].Rows.Count != 0)
                {
                    // COUNT(*) returns one row, so the check on row 0 reads the count itself.
                    if (MyGalmeBex.GetIntValue(dttmp[1].Rows[0][0].ToString()) != 0)
                    {
                        JaldaDor.FormDiary MyFormDiary = new JaldaDor.FormDiary(OAFormShowModeENUM.Show, ActiveDatabase, MyDORVOTRO_Interface, today);
                        MyFormDiary.Owner = this;
                        MyFormDiary.Show();
                    }
                }
            }
        }

        private bool OpenDatabase()
        {
            // With no database open, the fields are cleared before the dialog opens, so a cancelled
            // open leaves them cleared; an open database keeps its fields, which the layout key used
            // on close is built from.
            if (ActiveDatabase.DatabaseName == "")
            {
                IsNetworkDatabase = false;
                DBName = "";
                User = "";
                SQLServer = "";

                UseWindowsAuthentication = false;
                DatabaseUserName = "";
                DatabaseUserPassword = "";
                ConnectionTimeout = 30;
                CommandTimeout = 0;
            }

            // The dialog receives ActiveDatabase by reference and connects it itself. Before it
            // opens another database it raises RaiseOpenDatabase, which BeforeOpenDatabase uses to
            // close the child windows.
            FormOpenDatabase MyFormOpenDatabase = new FormOpenDatabase(MyDORVOTRO_Interface, ref ActiveDatabase);
            MyFormOpenDatabase.RaiseOpenDatabase += new RaiseOpenDatabaseEventHandler(BeforeOpenDatabase);
            if (MyFormOpenDatabase.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only an OK result copies the chosen connection into the fields; a cancel leaves
                // them as described above.
                IsNetworkDatabase = MyFormOpenDatabase.IsNetworkDatabase;
                DBName = MyFormOpenDatabase.DBName;
                User = MyFormOpenDatabase.User;
                SQLServer = MyFormOpenDatabase.SQLServer;

                UseWindowsAuthentication = MyFormOpenDatabase.UseWindowsAuthentication;
                DatabaseUserName = MyFormOpenDatabase.DatabaseUserName;
                DatabaseUserPassword = MyFormOpenDatabase.DatabaseUserPassword;
                ConnectionTimeout = MyFormOpenDatabase.ConnectionTimeout;
                CommandTimeout = MyFormOpenDatabase.CommandTimeout;

                ChoosedLangiageItemTextFromOpenDB = MyFormOpenDatabase.ChoosedLangiageItemText;
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Stops every running startup macro and drops the array, so later calls do nothing until
        /// new startup macros are run.
        /// </summary>
        private void CloseMacrosStartedAtStartUp()
        {
            if (MyStartupClassRunMacro != null)
            {
                for (int i = 0; i < MyStartupClassRunMacro.Length; i++)
                {
                    if (MyStartupClassRunMacro[i] != null)
                    {
                        MyStartupClassRunMacro[i].StopRuningScript();
                    }
                }
                MyStartupClassRunMacro = null;
            }
        }

        /// <summary>
        /// Stops startup macros and asks each child to close. A child that cancels its own close
        /// stays in MdiChildren, and the open is then cancelled so no form is left bound to the old
        /// database.
        /// </summary>
        private void BeforeOpenDatabase(object sender, RaiseOpenDatabaseEventArgs e)
        {
            CloseMacrosStartedAtStartUp();
            // MdiChildren returns a new array on each call, so closing forms inside the loop does
            // not disturb it; the count is read again afterwards.
            foreach (Form child in MdiChildren)
            {
                child.Close();
            }

            if (MdiChildren.Length != 0)
                e.Cancel = true;
        }

        /// <summary>
        /// Restores the saved menu/toolstrip layout for the current key, hooks the custom buttons,
        /// places the task panel and applies bar visibility. Startup macros and diary detection run
        /// here only when the active connection (compact or server) is open, since the constructor
        /// does not run them.
        /// </summary>
        private void ForMain_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetMainFormMenuAndToolStrip(this, (this.IsNetworkDatabase == true ? "Netwirk/" : "Local/") + this.DBName + "/" + this.User, MyDORVOTRO_Interface, ref MultipleMDIChild, CustomToolStrip, CustomButtoms, ActiveDatabase.TaskMenu, toolStripPanel1, toolStripPanel2, toolStripPanel3, toolStripPanel4);
            SetButtonCatcher();

            MultiMDIToolStripMenuItem.Checked = MultipleMDIChild;
            TaskSetPanelStartPosition();
            GetBarsView();

            if ((ActiveDatabase.isDBCompactEdition == true && ActiveDatabase.DBCeConnection.State == ConnectionState.Open) || ((ActiveDatabase.isDBCompactEdition == false) && ActiveDatabase.DBConnection.State == ConnectionState.Open))
            {
                RunStartupMacrosAndDiaryJobsDetection();
            }
        }

        #region Window menu
        /// <summary>
        /// The three layout commands arrange the open MDI children in the given pattern.
        /// </summary>
        private void tileHorizontalyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void tileVerticallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void cascadeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        /// <summary>
        /// Stops startup macros and records whether any child was maximized as the "MDI Window
        /// State" setting before closing all children; a child that cancels its close stays open.
        /// </summary>
        private void closeAllWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            CloseMacrosStartedAtStartUp();
            bool MaximizedFounf = false;
            foreach (Form child in MdiChildren)
            {
                if (child.WindowState == FormWindowState.Maximized)
                {
                    MaximizedFounf = true;
                    break;
                }
            }
            if (MaximizedFounf)
            {
                MyVELVETRO_Tools.SetSetting("Main form", "MDI Window State", FormWindowState.Maximized.ToString(), MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("Main form", "MDI Window State", FormWindowState.Normal.ToString(), MyDORVOTRO_Interface);
            }

            foreach (Form child in MdiChildren)
            {
                child.Close();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The menu item toggles its own check through CheckOnClick, so the new state is read back
        /// from it and saved.
        /// </summary>
        private void MultMDIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MultipleMDIChild = MultiMDIToolStripMenuItem.Checked;
            MyVELVETRO_Tools.SetSetting("Main form", "MDI Window multiple open", MultipleMDIChild.ToString(), MyDORVOTRO_Interface);
        }
        #endregion

        /// <summary>
        /// An MDI child is hidden, brought to the front and shown again to make it the visible top
        /// child; a form that is not an MDI child is simply activated.
        /// </summary>
        private void acivateForm(Form childs)
        {
            if (childs.IsMdiChild)
            {
                childs.Visible = false;
                childs.BringToFront();
                childs.Visible = true;
            }
            else
            {
                childs.Activate();
            }
        }

        /// <summary>
        /// Shows form Form_Name from Form_Name's namespace inside DLL_Name.dll in the startup
        /// folder. For DLL "Foo" and form "FormBar" it loads Foo.dll and the type "Foo.FormBar".
        /// Blank names or a missing DLL file do nothing. With multiple open off, an existing child
        /// with that Name is reused.
        /// </summary>
        private void ActivateMDIChildForm(string DLL_Name, string Form_Name)
        {
            if (DLL_Name.Trim() == "" || Form_Name.Trim() == "")
                return;

            if (!MultipleMDIChild)
            {
                foreach (Form child in MdiChildren)
                {
                    if (!child.IsDisposed)
                        if (child.Name == Form_Name)
                        {
                            // With only one child open, that child is already the active one, so
                            // it is not reactivated.
                            if (MdiChildren.Count() > 1)
                                acivateForm(child);
                            return;
                        }
                }
            }

            string ApplicationPath = Application.StartupPath;
            if (File.Exists(ApplicationPath + @"\" + DLL_Name.Trim() + ".dll") == false)
            {
                return;
            }

            // LoadFile takes the full path built above.
            Assembly MyAssembly = Assembly.LoadFile(ApplicationPath + @"\" + DLL_Name.Trim() + ".dll");
            Type MyType = MyAssembly.GetType(DLL_Name.Trim() + "." + Form_Name.Trim());
            try
            {
                // The MDI constructor (show mode, database, interface) is tried first. Any
                // exception, including a missing type or one thrown by Show, falls back to a
                // non-MDI form built from (database, interface). If that also fails, the message
                // includes the exception text.
                // As a C# call with these three arguments: the constructor that takes just them, or else the one whose
                // further parameters are optional, with their defaults.
                object[] Arguments = new object[] { OAFormShowModeENUM.MDIChildForm, ActiveDatabase, MyDORVOTRO_Interface };
                MyForm = (MyType.GetConstructor(Type.GetTypeArray(Arguments)) != null ? Activator.CreateInstance(MyType, Arguments) : Activator.CreateInstance(MyType, BindingFlags.OptionalParamBinding | BindingFlags.Public | BindingFlags.Instance | BindingFlags.CreateInstance, null, Arguments, null)) as Form;
                if (MyForm != null)
                {
                    MyForm.MdiParent = this;
                    MyForm.Show();
                }
            }
            catch
            {
                try
                {
                    // The fallback form gets no MdiParent, so it opens as a separate top-level
                    // window.
                    MyForm = Activator.CreateInstance(MyType, new object[] { ActiveDatabase, MyDORVOTRO_Interface }) as Form;
                    if (MyForm != null)
                    {
                        MyForm.Show();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Cant't call MDI form. Check parameters.</T>\n" + ex.Message, MyDORVOTRO_Interface, "BralaDex"), MyVELVETRO_Tools.TranslateString("Attention!", MyDORVOTRO_Interface, "BralaDex"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Builds GlobalRM: slot 0 is this assembly's "BralaDex.Dictionary", followed by one slot
        /// per startup-folder DLL whose name starts with "DORVOTRO_" (compared upper-case, with
        /// more than nine characters). The first pass only counts the DLLs to size the array, and
        /// the second fills it in the same file order. With two matching DLLs the count reaches 3:
        /// slot 0 holds this assembly's dictionary and slots 1 and 2 hold "&lt;name&gt;.Dictionary"
        /// of each DLL.
        /// </summary>
        private void InitInterface(string LanguageAbreviation)
        {
            // The interface object gets the status bar controls so other components can show
            // progress on this window.
            MyDORVOTRO_Interface.ProgressBar = toolStripProgressBar1;
            MyDORVOTRO_Interface.StatusBarLabel = toolStripStatusLabelProgressText;
            MyDORVOTRO_Interface.MainFormStatusBar = statusStrip1;

            string ApplicationPath = Application.StartupPath;
            string[] DLLList = Directory.GetFiles(ApplicationPath + @"\", "*.dll");

            Assembly MyAssembly;
            int DLLCount = 1;
            for (int i = 0; i < DLLList.Length; i++)
            {
                try
                {
                    var RefrencedDLL = Path.GetFileNameWithoutExtension(DLLList[i]);
                    if (RefrencedDLL.Length > 9 && RefrencedDLL.Substring(0, 9).ToUpper() == "DORVOTRO_")
                    {
                        // LoadFrom gets a bare file name and resolves it against the current
                        // directory, which the constructor set to the startup folder.
                        MyAssembly = Assembly.LoadFrom(RefrencedDLL + ".dll");
                        DLLCount++;
                    }
                }
                catch
                {
                }
            }

            MyDORVOTRO_Interface.LanguageAbreviation = LanguageAbreviation;

            // The array is built only once; later calls only change the language abbreviation.
            if (MyDORVOTRO_Interface.GlobalRM == null)
            {
                MyDORVOTRO_Interface.GlobalRM = new System.Resources.ResourceManager[DLLCount];
                MyDORVOTRO_Interface.GlobalRM[0] = new System.Resources.ResourceManager("BralaDex.Dictionary", typeof(ForMain).Assembly);

                DLLCount = 1;
                for (int i = 0; i < DLLList.Length; i++)
                {
                    try
                    {
                        var RefrencedDLL = Path.GetFileNameWithoutExtension(DLLList[i]);
                        if (RefrencedDLL.Length > 9 && RefrencedDLL.Substring(0, 9).ToUpper() == "DORVOTRO_")
                        {
                            MyAssembly = Assembly.LoadFrom(RefrencedDLL + ".dll");
                            MyDORVOTRO_Interface.GlobalRM[DLLCount] = new System.Resources.ResourceManager(RefrencedDLL + ".Dictionary", MyAssembly);
                            DLLCount++;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Sets the UI culture, then rebuilds the title from the base title in Tag: translated,
        /// with " (beta)" appended, and with the HASP date in brackets when that date is at least
        /// one full year old. It then retranslates the task captions. A null language skips
        /// everything. An empty language gives the invariant culture.
        /// </summary>
        private void TranslateInterface(bool AllMenuItems)
        {
            if (MyDORVOTRO_Interface.LanguageAbreviation == null)
                return;

            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(MyDORVOTRO_Interface.LanguageAbreviation);

            if (MyDORVOTRO_Interface.GlobalRM == null)
            {
                return;
            }

            string FormTitlePrefix = this.Tag.ToString();
            try
            {
                // A missing translation (null) keeps the untranslated title.
                FormTitlePrefix = MyDORVOTRO_Interface.GlobalRM[0].GetString(this.Tag.ToString()) ?? FormTitlePrefix;
            }
            catch
            {
            }
            
            FormTitlePrefix = FormTitlePrefix + " (beta)";

            if (ActiveDatabase.HASPDate != DateTime.MinValue)
            {
                DateTime systemCurrentDate = DateTime.Now;
                // YearsDiff counts whole years, so the date is shown from the anniversary day
                // onward.
                if (YearsDiff(ActiveDatabase.HASPDate, systemCurrentDate) >= 1)
                {
                    string DateFormat = "";
                    if (MyDORVOTRO_Interface != null)
                    {
                        // DateFormat stays empty when the interface object is null, and an empty
                        // format gives DateTime's general format.
                        DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);
                    }

                    FormTitlePrefix = FormTitlePrefix + " [" + ActiveDatabase.HASPDate.ToString(DateFormat) + "]";
                }
            }

            this.Text = FormTitlePrefix;
            TranslateTaskNames();
        }

        /// <summary>
        /// Whole years from start to end: the year difference minus one, plus one once the end's
        /// month/day has reached the start's month/day. From month 3 day 10 of year Y: month 3 day
        /// 9 of Y+1 gives 0 + 0 = 0, and month 3 day 10 of Y+1 gives 0 + 1 = 1.
        /// </summary>
        private int YearsDiff(DateTime start, DateTime end)
        {
            var baseDiff = end.Year - start.Year - 1;

            var end1 = end.Month > start.Month ||
                       (end.Month == start.Month && end.Day >= start.Day) ? 1 : 0;
            return baseDiff + end1;
        }

        /// <summary>
        /// Only children that implement TranslateMDI are retranslated; others keep their texts
        /// until reopened.
        /// </summary>
        private void TranslateAllMDIChiled()
        {
            TranslateMDI TransltedChildMdi;
            foreach (Form child in MdiChildren)
            {
                TransltedChildMdi = child as TranslateMDI;
                if (TransltedChildMdi != null)
                {
                    TransltedChildMdi.TranslateMDIForm();
                }
            }
        }

        private void ActivateAllMDIChiled()
        {
            if (ActiveMdiChild != null)
            {
                Form ActiveForm = ActiveMdiChild;
                // Activating null and then the same form makes OnMdiChildActivate run again. That
                // redoes the merge and translates the toolstrips and menu into the new language.
                // Mono's MdiClient takes no null child (NullReferenceException).
                try { ActivateMdiChild(null); } catch (NullReferenceException) { }
                ActivateMdiChild(ActiveForm);
            }
        }

        /// <summary>
        /// Retranslates the three mergeable main strips, the operation period buttons and every
        /// user-defined strip. The operation period strip is handled separately because its texts
        /// come from period values.
        /// </summary>
        private void TranslateToolstripTools()
        {
            TranslateToolstripButoonTiphelp(toolStripAction);
            TranslateToolstripButoonTiphelp(toolStripTools);
            TranslateToolstripButoonTiphelp(toolStripMiscellaneous);

            TranslateOperPeriodButton();

            foreach (ToolStrip item in CustomToolStrip)
            {
                TranslateUserToolstripButoonTiphelp(item);
            }
        }

        /// <summary>
        /// Custom buttons carry a task GUID in Tag. The matching TaskMenu row gives the caption,
        /// which is translated with the GlobalRM entry whose BaseName is "&lt;DLL&gt;.Dictionary".
        /// Without a matching row or dictionary the text is left unchanged, and an empty
        /// translation keeps the untranslated caption.
        /// </summary>
        private void TranslateUserToolstripButoonTiphelp(ToolStrip toolStripBut)
        {
            for (int tsBtnCount = 0; tsBtnCount <= toolStripBut.Items.Count - 1; tsBtnCount++)
            {
                    if (toolStripBut.Items[tsBtnCount].Tag != null)
                    {
                        if (toolStripBut.Items[tsBtnCount].Tag.ToString() != "") //CustomButton
                        {
                            int Index = MyGalmeBex.FindInDataTable(ActiveDatabase.TaskMenu, "GUID", toolStripBut.Items[tsBtnCount].Tag.ToString(), 0);
                            if (Index > -1)
                            {
                                for (int i = 0; i < MyDORVOTRO_Interface.GlobalRM.Length; i++)
                                {
                                    if (MyDORVOTRO_Interface.GlobalRM[i].BaseName == ActiveDatabase.TaskMenu.Rows[Index]["DLL"].ToString() + ".Dictionary")
                                    {
                                        toolStripBut.Items[tsBtnCount].Text = ActiveDatabase.TaskMenu.Rows[Index]["MenuText"].ToString();
                                        string Cb_MenuText = toolStripBut.Items[tsBtnCount].Text;
                                        try
                                        {
                                            Cb_MenuText = MyDORVOTRO_Interface.GlobalRM[i].GetString(Cb_MenuText);
                                        }
                                        catch
                                        {
                                        }
                                        if (Cb_MenuText != null && Cb_MenuText != "")
                                        {
                                            toolStripBut.Items[tsBtnCount].Text = Cb_MenuText;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Items whose Tag holds "GlobalRM index,task id,text" get their text and tooltip from the
        /// dictionary, using the key in part 2. Items merged with MergeAction.Replace are looked up
        /// in GlobalRM[0] instead of their own index. A null or failed lookup falls back to the
        /// untranslated key. Items without a comma in the Tag keep their text.
        /// </summary>
        private void TranslateToolstripButoonTiphelp(ToolStrip toolStripBut)
        {
            for (int tsBtnCount = 0; tsBtnCount <= toolStripBut.Items.Count - 1; tsBtnCount++)
            {
                    if (toolStripBut.Items[tsBtnCount].Tag != null)
                    {
                        if (toolStripBut.Items[tsBtnCount].Tag.ToString() != "")
                        {
                            if (toolStripBut.Items[tsBtnCount].Tag.ToString().IndexOf(",") != -1)
                            {
                                string TranslatedText = "";
                                int GlobalRM_Index = 0;
                                string[] Tags = toolStripBut.Items[tsBtnCount].Tag.ToString().Split(',');  //0 Index N global RM, 1 oa_global taskID, 2 oa_global text
                                TranslatedText = Tags[2];

                                GlobalRM_Index = int.Parse(Tags[0]);

                                string StringFromDict = TranslatedText;
                                try
                                {
                                    if (toolStripBut.Items[tsBtnCount].MergeAction != MergeAction.Replace)
                                    {
                                        StringFromDict = MyDORVOTRO_Interface.GlobalRM[GlobalRM_Index].GetString(Tags[2].ToString());
                                    }
                                    else
                                    {
                                        //mainform ati axali item
                                        StringFromDict = MyDORVOTRO_Interface.GlobalRM[0].GetString(Tags[2].ToString());
                                    }
                                }
                                catch
                                {
                                }

                                if (StringFromDict != null)
                                {
                                    toolStripBut.Items[tsBtnCount].Text = StringFromDict;
                                    toolStripBut.Items[tsBtnCount].ToolTipText = toolStripBut.Items[tsBtnCount].Text;
                                }
                                else
                                {
                                    toolStripBut.Items[tsBtnCount].Text = TranslatedText;
                                    toolStripBut.Items[tsBtnCount].ToolTipText = TranslatedText;
                                }
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Walks the whole main menu tree, including items merged in from the active child, and
        /// retitles every item through SetTextToMenuText.
        /// </summary>
        private void TranslateMenu()
        {
            foreach (ToolStripMenuItem item in menuStrip1.Items)
            {
                SetTextToMenuText(item);
                TranslateSubMenu(item);
            }
        }

        /// <summary>
        /// Separators and other non-menu items are skipped by OfType, and their sub-items are not
        /// visited.
        /// </summary>
        private void TranslateSubMenu(ToolStripMenuItem MnuItems)
        {
            foreach (ToolStripMenuItem menu in MnuItems.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (menu.Text != null)
                {
                    SetTextToMenuText(menu);
                    TranslateSubMenu(menu);
                }
            }

        }

        /// <summary>
        /// Only items with a comma in their Tag are retitled. A task item (non-empty part 1) takes
        /// MenuText_Translated from its TaskMenu row, so TranslateTaskNames must run first.
        /// Otherwise the key in part 2 is looked up as in TranslateToolstripButoonTiphelp, falling
        /// back to the key when the lookup returns null or throws.
        /// </summary>
        private void SetTextToMenuText(ToolStripMenuItem cntrl)
        {
            string TranslatedText;
            int GlobalRM_Index = 0;
            if (cntrl.Tag == null)
            {
                if (cntrl.Text != "")
                {
                    TranslatedText = cntrl.Text;
                    try
                    {
                        TranslatedText = MyDORVOTRO_Interface.GlobalRM[0].GetString(cntrl.Text);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                if (cntrl.Tag.ToString().IndexOf(",") != -1)
                {
                    string[] Tags = cntrl.Tag.ToString().Split(',');  //0 Index N global RM, 1 oa_global taskID, 2 oa_global text
                    TranslatedText = Tags[2];

                    GlobalRM_Index = int.Parse(Tags[0]);
                    
                    if (Tags[1].ToString() != "")
                    {                        
                        // If the task id is no longer in TaskMenu, the item gets the text from
                        // part 2, which is empty for items built by SubMenu.
                        int Index = MyGalmeBex.FindInDataTable(ActiveDatabase.TaskMenu, "OA_TaskMenuID", Tags[1].ToString(), 0);
                        if (Index > -1)
                        {
                            TranslatedText = ActiveDatabase.TaskMenu.Rows[Index]["MenuText_Translated"].ToString();
                        }
                    }
                    else
                    {
                        try
                        {
                            if (cntrl.MergeAction != MergeAction.Replace)
                            {
                                TranslatedText = MyDORVOTRO_Interface.GlobalRM[GlobalRM_Index].GetString(Tags[2].ToString());
                            }
                            else
                            {
                                //mainform-tan mimatebuli Menu yvelaferi anu vinc sheiceba menut mxolod tarjuma gadaeqnos mainshi
                                TranslatedText = MyDORVOTRO_Interface.GlobalRM[0].GetString(Tags[2].ToString());
                            }
                            if (TranslatedText == null)
                            {
                                TranslatedText = Tags[2];
                            }
                        }
                        catch
                        {
                            TranslatedText = Tags[2].ToString();
                        }
                    }
                    cntrl.Text = TranslatedText;
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Binds the task grid to a copy of TaskMenu on the first call, with a fixed style (only
        /// the tree column MenuText_Translated is visible) and a description table. Later calls
        /// refresh the existing grid. The load flag is cleared for the duration, and an empty
        /// TaskMenu leaves it false so task clicks do nothing.
        /// </summary>
        private void ShowTaskPanel()
        {
            dataTreeGridViewTasksAlreadyLoaded = false;
            if (ActiveDatabase.TaskMenu.Rows.Count == 0)
                return;

            if (TaskDTDescription.Columns.Count == 0) // elvyobit mxolod ertxel sheiqmnas da vlaganebt analizts sachiro xelan
            {
                dataTreeGridViewTasks.DefaultGriStyle = @"<?xml version=""1.0"" encoding=""utf-8""?><Style><GridStyle><TreeColumnName TreeColumnName=""MenuText_Translated"" ImageColumnNameForTreeColumn=""Image"" /><ColumnHeader HeadersVisible=""False"" Alignment=""MiddleLeft"" Height=""18"" BorderStyle=""Raised"" /><RowHeader Visible=""False"" ShowRowHeadeNumber=""False"" Width=""41"" BorderStyle=""Raised"" /><Row AutoSizeRowsMode=""None"" Height=""22"" EvenRowBackColor=""-657931"" /></GridStyle><Grid BorderStyle=""SingleHorizontal"" /><GridColor ForeColor=""0"" BackColor=""0"" SelectionForeColor=""0"" SelectionBackColor=""0"" GridColor=""-4144960"" BackgroundColor=""-1"" /><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=""Fill"" /><Column Name=""MenuText_Translated"" Visible=""True"" Frozen=""False"" DisplayIndex=""0"" Width=""300""></Column><Column Name=""Image"" Visible=""False"" Frozen=""False"" DisplayIndex=""1"" Width=""20""></Column><Column Name=""MenuText"" Visible=""False"" Frozen=""False"" DisplayIndex=""2"" Width=""300""></Column><Column Name=""OA_TaskMenuID"" Visible=""False"" Frozen=""False"" DisplayIndex=""3"" Width=""80""></Column><Column Name=""ParentID"" Visible=""False"" Frozen=""False"" DisplayIndex=""4"" Width=""100""></Column><Column Name=""Level"" Visible=""False"" Frozen=""False"" DisplayIndex=""5"" Width=""100""></Column><Column Name=""GUID"" Visible=""False"" Frozen=""False"" DisplayIndex=""6"" Width=""380""></Column><Column Name=""DLL"" Visible=""False"" Frozen=""False"" DisplayIndex=""7"" Width=""380""></Column><Column Name=""FormName"" Visible=""False"" Frozen=""False"" DisplayIndex=""8"" Width=""380""></Column><Column Name=""SequenceNumber"" Visible=""False"" Frozen=""False"" DisplayIndex=""9"" Width=""380""></Column><Column Name=""Macro"" Visible=""False"" Frozen=""False"" DisplayIndex=""10"" Width=""380""></Column><Column Name=""MacroType"" Visible=""False"" Frozen=""False"" DisplayIndex=""11"" Width=""380""></Column><Column Name=""IsMDI"" Visible=""False"" Frozen=""False"" DisplayIndex=""12"" Width=""380""></Column></ColumnStyle></Style>";
                // The description rows give OA_TaskMenuID and Image their own entries; the other
                // columns are set only by the style XML above.
                MyVELVETRO_Tools.CreateFieldDescriptionTable(ref TaskDTDescription);
                TaskDTDescription.Rows.Add("OA_TaskMenuID", "OA_TaskMenuID", "OA_TaskMenuID", "", "", "", false, true, false, false, false, 0);
                TaskDTDescription.Rows.Add("Image", "Image", "Image", "", "", "", false, false, false, false, false, 70);

                dataTreeGridViewTasks.EnableQuickSearch = true;
                dataTreeGridViewTasks.EnableExpandAll = true;
                dataTreeGridViewTasks.EnableCollapsAll = true;
                dataTreeGridViewTasks.EnableFined = true;
                dataTreeGridViewTasks.EnableRefresh = true;

                TaskMenuForPanel = ActiveDatabase.TaskMenu.Copy();
                dataTreeGridViewTasks.SetDataSourse(TaskMenuForPanel, TaskDTDescription, MyDORVOTRO_Interface);
            }
            else
            {
                dataTreeGridViewTasks.RefreshGrid();
            }

            if (TaskMenuForPanel.Rows.Count > 0)
            {
                dataTreeGridViewTasks.CollapsAll();
            }

            dataTreeGridViewTasksAlreadyLoaded = true;
        }


        #region Actions Panel
        /// <summary>
        /// MouseDown stores the cursor offset inside the splitter; MouseMove then replaces it with
        /// the absolute x within the task panel.
        /// </summary>
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            Y_PozForTaskPanel = e.X;
            StartResizeTaskPanel = true;
        }

        private void panel2_MouseMove(object sender, MouseEventArgs e)
        {
            if (StartResizeTaskPanel)
            {
                // The splitter's x plus the cursor's x inside it gives the new position. With the
                // splitter at 74 and the cursor 3 pixels into it, the position is 77, the panel
                // becomes 89 wide and the grid 72.
                Y_PozForTaskPanel = panelTaskPanelResize.Location.X + e.X;
                SetTaskPanelPosition();
            }
        }

        private void panel2_MouseUp(object sender, MouseEventArgs e)
        {
            // The position reached is saved only on release, not on each move.
            StartResizeTaskPanel = false;
            SaveInterfaceSettings();
        }

        /// <summary>
        /// Collapses the panel to a 12-pixel strip that holds only the toggle button, centred
        /// vertically and showing "&gt;"; the grid and splitter are hidden.
        /// </summary>
        private void WrapTaskPanelPosition()
        {
            this.panelTaskPanel.Width = 12;
            panelTaskPanelResize.Location = new Point(1, 0);
            dataTreeGridViewTasks.Visible = false;
            panelTaskPanelResize.Visible = false;
            buttonTaskPanelWrop.Location = new Point(0, panelTaskPanel.Height / 2 - buttonTaskPanelWrop.Height / 2);
            buttonTaskPanelWrop.Text = ">"; 
            panelTaskPanel.Focus(); 

        }

        /// <summary>
        /// Lays the panel out around the position: panel width position + 12, splitter and toggle
        /// button at the position, grid 5 pixels narrower, button showing "&lt;". Positions below
        /// 12 are ignored and leave the layout unchanged.
        /// </summary>
        private void SetTaskPanelPosition()
        {
            if (Y_PozForTaskPanel < 12)
                return;
            this.panelTaskPanel.Width = Y_PozForTaskPanel + 12;
            panelTaskPanelResize.Location = new Point(Y_PozForTaskPanel, 0);
            panelTaskPanelResize.Width = 12;
            panelTaskPanelResize.Visible = true;
            dataTreeGridViewTasks.Width = Y_PozForTaskPanel - 5;
            buttonTaskPanelWrop.Location = new Point(Y_PozForTaskPanel, panelTaskPanel.Height / 2 - buttonTaskPanelWrop.Height / 2);
            buttonTaskPanelWrop.Text = "<";
            dataTreeGridViewTasks.Visible = true;
            menuStrip1.Focus();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            SetPanelPositionOrWrapIt();
        }

        /// <summary>
        /// Toggles between collapsed and expanded and saves the state. A stored position below 12
        /// is raised to 12 when expanding, so SetTaskPanelPosition does not ignore it.
        /// </summary>
        private void SetPanelPositionOrWrapIt()
        {
            if (TaskPanelIsClosed)
            {
                if (Y_PozForTaskPanel < 12) Y_PozForTaskPanel = 12;
                TaskPanelIsClosed = false;
                SetTaskPanelPosition();
            }
            else
            {
                TaskPanelIsClosed = true;
                WrapTaskPanelPosition();
            }
            SaveInterfaceSettings();

        }

        /// <summary>
        /// Applies the stored open/closed state once at load.
        /// </summary>
        private void TaskSetPanelStartPosition()
        {
            if (TaskPanelIsClosed)
            {
                WrapTaskPanelPosition();
            }
            else
            {
                SetTaskPanelPosition(); 
            }
        }
        /// <summary>
        /// Keeps the toggle button vertically centred when the window height changes; a collapsed
        /// panel keeps its button where WrapTaskPanelPosition put it.
        /// </summary>
        private void ForMain_Resize(object sender, EventArgs e)
        {
            if (!TaskPanelIsClosed)
            {
                buttonTaskPanelWrop.Location = new Point(Y_PozForTaskPanel, panelTaskPanel.Height / 2 - buttonTaskPanelWrop.Height / 2);
            }
        }

        private void dataTreeGridViewTasks_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void dataTreeGridViewTasks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                callingForm();
            }
        }

        /// <summary>
        /// Launches the task at the grid's current row once the grid has finished loading; with no
        /// current row (index -1) nothing happens.
        /// </summary>
        private void callingForm()
        {
            if (dataTreeGridViewTasksAlreadyLoaded == false)
                return;
            
            if (dataTreeGridViewTasks.CurrentRowIndex < 0)
                return;

            RealLaunchForm(dataTreeGridViewTasks.CurrentRowIndex);

        }
        #endregion

        /// <summary>
        /// Adds a Click handler to every custom button on each call.
        /// </summary>
        private void SetButtonCatcher()
        {
            foreach (ToolStripButton tsb in CustomButtoms)
            {
                tsb.Click += new EventHandler(tsb_Click);
            }
        }

        /// <summary>
        /// The button's Tag holds a task GUID. It is looked up in TaskMenu, and an empty Tag or an
        /// unknown GUID does nothing.
        /// </summary>
        void tsb_Click(object sender, EventArgs e)
        {
            ToolStripButton item = sender as ToolStripButton;
            if (item == null)
                return;
            if (item.Tag.ToString() == "")
                return;

            int Index = MyGalmeBex.FindInDataTable(ActiveDatabase.TaskMenu, "GUID", item.Tag.ToString(), 0);

            if (Index == -1)
                return;

            RealLaunchForm(Index);
        }

        /// <summary>
        /// Reads DLL, FormName and Macro from the task grid's source table at the given position. A
        /// form is shown when both DLL and FormName are set; otherwise a non-empty Macro is run if
        /// the user may run macros. A row with neither does nothing.
        /// </summary>
        private void RealLaunchForm(int Index)
        {
            string DLL_Name = dataTreeGridViewTasks.SourceDataTable.Rows[Index]["DLL"].ToString();
            string Form_Name = dataTreeGridViewTasks.SourceDataTable.Rows[Index]["FormName"].ToString();
            string Macro = dataTreeGridViewTasks.SourceDataTable.Rows[Index]["Macro"].ToString();
            if (DLL_Name != "" && Form_Name != "")
            {
                if (Form_Name != "")
                {
                    ActivateMDIChildForm(DLL_Name, Form_Name);
                }
            }
            else if (Macro != "")
            {
                // Any OA_MacroDesable row for this user or for one of the user's department
                // ancestors blocks macros; an empty result means no such row, so the macro runs.
                string HasPermisionToStartMacro = MyGalmeBex.GetValue("Select [OA_MacroDesableID] FROM [OA_MacroDesable] WHERE [OA_UsersID]=" + ActiveDatabase.OA_UsersID + " OR [OA_DepartmentsID] IN(" + ActiveDatabase.DepartmentAncestryIDs + ")", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout);
                if (HasPermisionToStartMacro == "")
                {
                    MyClassRunMacro.RunMacroByName(ActiveDatabase, MyDORVOTRO_Interface, Macro);
                }
                else
                {
                    // A blocked macro is reported as warning 51051, naming the macro, through the
                    // usual error message.
                    ActiveDatabase.ErrorAdd(51051, "", "<T>Macro</T> [" + Macro + "]", "", ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                }
            }
        }

        #region OperPeriod
        /// <summary>
        /// Both period buttons open the same period dialog.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            SetOperPeriodToButton(true);
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            SetOperPeriodToButton(true);
        }

        /// <summary>
        /// Refreshes the operation period button (date range, or "Unlimited" for type "" or "U")
        /// and the analytical period button (the saved global period, with missing ends taken from
        /// the database's full period). Both buttons are disabled when no database version is
        /// known. With ShowOPerperiod set, the period dialog is shown first, and if it asks for it
        /// the open children's grids are refreshed at the end.
        /// </summary>
        private void SetOperPeriodToButton(bool ShowOPerperiod = false)
        {
            if (ActiveDatabase == null)
                return;

            if (ActiveDatabase.DataBaseVersion == "")
            {
                toolStripButton1.Enabled = false;
                toolStripButton2.Enabled = false;
                return;
            }

            toolStripButton1.Enabled = true;
            toolStripButton2.Enabled = true;

            bool ReflectPeriodInOpenedForms = false;
            if (ShowOPerperiod)
            {
                MelroRo.FormOperPeriodUpdate MyFormOperPeriodUpdate = new MelroRo.FormOperPeriodUpdate(0, 0, 0, ActiveDatabase.OA_UsersID, ActiveDatabase, MyDORVOTRO_Interface, true); //analitikuri periodis shecvla gaxsnaze mainshi da operperiodzec
                if (MyFormOperPeriodUpdate.ShowDialog() == DialogResult.OK && MyFormOperPeriodUpdate.ReflectPeriodInOpenedForms)
                {
                    ReflectPeriodInOpenedForms = true;
                }
            }

            string DateFormat = "";
            if (MyDORVOTRO_Interface != null)
            {
                 DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);
            }

            MyCheckOperationPeriod.Get(ActiveDatabase);
            if (MyCheckOperationPeriod.OperationPeriodType == "" || MyCheckOperationPeriod.OperationPeriodType == "U")
            {
                toolStripButton1.Text = "Unlimited";
            }
            else
            {
                toolStripButton1.Text = MyCheckOperationPeriod.DateFrom.ToString(DateFormat) + "-" + MyCheckOperationPeriod.DateTo.ToString(DateFormat);
            }

            string pXMLDPCCstruct = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(pXMLDPCCstruct);
            // Called after the operation button's text is set, so for an unlimited period it
            // replaces "Unlimited" with its translation.
            TranslateOperPeriodButton();

            DateTime OperationPeriodStartDate = DateTime.Now;
            DateTime OperationPeriodEndDate = OperationPeriodStartDate;

            // GetFullPeriod fills both dates whenever either end is missing, and each missing end
            // then takes the matching date.
            if (TMP_DPCC.DiapazonStartDate == DateTime.MinValue || TMP_DPCC.DiapazonEndDate == DateTime.MinValue)
            {
                MyBoTools.GetFullPeriod(ref OperationPeriodStartDate, ref OperationPeriodEndDate, ActiveDatabase);
            }

            if (TMP_DPCC.DiapazonStartDate == DateTime.MinValue)
            {
                TMP_DPCC.DiapazonStartDate = OperationPeriodStartDate;
            }
            if (TMP_DPCC.DiapazonEndDate == DateTime.MinValue)
            {
                TMP_DPCC.DiapazonEndDate = OperationPeriodEndDate;
            }

            toolStripButton2.Text = TMP_DPCC.DiapazonStartDate.ToString(DateFormat) + "-" + TMP_DPCC.DiapazonEndDate.ToString(DateFormat);
            if (ReflectPeriodInOpenedForms)
            {
                RefreshGridAllMDIChiled();
            }
        }
        /// <summary>
        /// Only children implementing RefreshGridMDIForm are refreshed.
        /// </summary>
        public void RefreshGridAllMDIChiled()
        {
           VELVETRO.RefreshGridMDIForm TransltedChildMdi;
            foreach (Form child in MdiChildren)
            {
                TransltedChildMdi = child as VELVETRO.RefreshGridMDIForm;
                if (TransltedChildMdi != null)
                {
                    TransltedChildMdi.RefreshGridMDIForm();
                }
            }
        }

        private void TranslateOperPeriodButton()
        {
            int GlobRM_Index = MyDORVOTRO_Interface.GetGlobalRM_IndexByName("BralaDex");
            // Without the BralaDex dictionary the buttons keep their current texts. When no
            // database is open, each button shows its translated tooltip as its text.
            if (GlobRM_Index >= 0)
            {
                toolStripButton1.ToolTipText = MyVELVETRO_Tools.TranslateBySecondDimmentionValue(toolStripButton1.Tag.ToString(), MyDORVOTRO_Interface.GlobalRM[GlobRM_Index]);
                toolStripButton2.ToolTipText = MyVELVETRO_Tools.TranslateBySecondDimmentionValue(toolStripButton2.Tag.ToString(), MyDORVOTRO_Interface.GlobalRM[GlobRM_Index]);
                if (ActiveDatabase.DataBaseVersion == "")
                {
                    toolStripButton1.Text = toolStripButton1.ToolTipText;
                    toolStripButton2.Text = toolStripButton2.ToolTipText;
                    return;
                }
                else
                {
                    // A dated operation period keeps the date range set by SetOperPeriodToButton;
                    // only the "Unlimited" text is translated.
                    if (MyCheckOperationPeriod.OperationPeriodType == "" || MyCheckOperationPeriod.OperationPeriodType == "U")
                    {
                        toolStripButton1.Text = MyVELVETRO_Tools.TranslateBySecondDimmentionValue("Unlimited", MyDORVOTRO_Interface.GlobalRM[GlobRM_Index]);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Each refresh of the task grid gets a fresh copy of TaskMenu, so new captions and rows
        /// appear, and TaskMenuForPanel is replaced with it.
        /// </summary>
        private void dataTreeGridViewTasks_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
             TaskMenuForPanel = ActiveDatabase.TaskMenu.Copy();
             e.pDatatable = TaskMenuForPanel;
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewTasks.ShowFormFind();
        }

        private void aboutJaldaDorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HASPIPAddress = MyVELVETRO_Tools.GetRegistry("HASP_IP_Address", "", true);
             
            // The HASP address is reread from the registry here because the About window shows the
            // current registry value.
            FormAbout aboutDialog = new FormAbout(MyDORVOTRO_Interface, ActiveDatabase, HASPIPAddress, ActiveDatabase.EvaluationCopy);
            aboutDialog.Show();
        } 

        private void dataTreeGridViewTasks_MouseDown_1(object sender, MouseEventArgs e)
        { 
        }

        private void dataTreeGridViewTasks_CellMouseClick(object sender, MouseEventArgs e)
        {
            callingForm();
        }

        private void dataTreeGridViewTasks_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void dataTreeGridViewTasks_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the grid 2 pixels shorter than its panel as the panel resizes.
        /// </summary>
        private void panelTaskPanel_Resize(object sender, EventArgs e)
        {
            dataTreeGridViewTasks.Height = panelTaskPanel.Height-2;
        }



        private void acctionToolBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }

        /// <summary>
        /// Hiding the menu bar asks for confirmation first, because only a right click on the title
        /// bar (see WndProc) brings it back. Answering No restores the check and returns without
        /// saving anything.
        /// </summary>
        private void menuBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!menuBarToolStripMenuItem.Checked)
            {
                if (System.Windows.Forms.MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>To make visible maneu bar after it hidden, right click on 'Dorvotro Accounting' application title.</T>\r\n\r\n<T>Would you like to hide menu bar?</T>", MyDORVOTRO_Interface, "BralaDex"), MyVELVETRO_Tools.TranslateString("Hide manue bar.", MyDORVOTRO_Interface, "BralaDex"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    menuBarToolStripMenuItem.Checked = true;
                    return;
                }
            }
            ShowBars();
        }
        /// <summary>
        /// Makes each bar visible according to its View menu check and stores every visibility as a
        /// setting that GetBarsView reads back.
        /// </summary>
        private void ShowBars()
        {
            menuStrip1.Visible = menuBarToolStripMenuItem.Checked;
            toolStripAction.Visible = actionBarToolStripMenuItem.Checked;
            statusStrip1.Visible = statusBarToolStripMenuItem.Checked;
            toolStripTools.Visible = toolBarToolStripMenuItem.Checked;
            toolStripOperPeriod.Visible = operationPeriodBarToolStripMenuItem.Checked;
            toolStripMiscellaneous.Visible = additionalBarToolStripMenuItem.Checked;
            panelTaskPanel.Visible = taskPanelToolStripMenuItem.Checked;

            MyVELVETRO_Tools.SetSetting("Main form", "View menu bar", menuStrip1.Visible.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View action bar", toolStripAction.Visible.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View status bar", statusStrip1.Visible.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View toolbar", toolStripTools.Visible.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View operation period bar", toolStripOperPeriod.Visible.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View additional bar", toolStripMiscellaneous.Visible.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "View task panel", panelTaskPanel.Visible.ToString(), MyDORVOTRO_Interface);
            menuStrip1.Focus();
        }

        /// <summary>
        /// Reads each bar's visibility setting (default "True"), then sets the View menu checks to
        /// match. Boolean.Parse throws on a stored value other than "True"/"False".
        /// </summary>
        private void GetBarsView()
        {
            menuStrip1.Visible = Boolean.Parse(MyVELVETRO_Tools.GetSetting("Main form", "View menu bar", "True", MyDORVOTRO_Interface, true));
            toolStripAction.Visible = Boolean.Parse(MyVELVETRO_Tools.GetSetting("Main form", "View action bar", "True", MyDORVOTRO_Interface, true));
            statusStrip1.Visible = Boolean.Parse(MyVELVETRO_Tools.GetSetting("Main form", "View status bar", "True", MyDORVOTRO_Interface, true));
            toolStripTools.Visible = Boolean.Parse(MyVELVETRO_Tools.GetSetting("Main form", "View toolbar", "True", MyDORVOTRO_Interface, true));
            toolStripOperPeriod.Visible = Boolean.Parse(MyVELVETRO_Tools.GetSetting("Main form", "View operation period bar", "True", MyDORVOTRO_Interface, true));
            toolStripMiscellaneous.Visible = Boolean.Parse(MyVELVETRO_Tools.GetSetting("Main form", "View additional bar", "True", MyDORVOTRO_Interface, true));
            panelTaskPanel.Visible = Boolean.Parse(MyVELVETRO_Tools.GetSetting("Main form", "View task panel", "True", MyDORVOTRO_Interface, true));
            
            menuBarToolStripMenuItem.Checked = menuStrip1.Visible;
            actionBarToolStripMenuItem.Checked = toolStripAction.Visible;
            statusBarToolStripMenuItem.Checked = statusStrip1.Visible;
            toolBarToolStripMenuItem.Checked = toolStripTools.Visible;
            operationPeriodBarToolStripMenuItem.Checked = toolStripOperPeriod.Visible;
            additionalBarToolStripMenuItem.Checked = toolStripMiscellaneous.Visible;
            taskPanelToolStripMenuItem.Checked = panelTaskPanel.Visible;    
        }

        private void toolBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }

        private void operationPeriodBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }

        private void additionalBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }

        private void statusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }

        private void taskPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowBars();
        }

        /// <summary>
        /// When the menu bar is hidden and the user agrees, the bar is shown, its setting saved,
        /// and the message is not passed on to the base handler. Every other message, and a No
        /// answer, goes through base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0xA4) //right click on title bar
            {
                if (menuStrip1.Visible == false)
                {
                    if (System.Windows.Forms.MessageBox.Show(MyVELVETRO_Tools.TranslateString("Would you like to show menu bar?", MyDORVOTRO_Interface, "BralaDex"), MyVELVETRO_Tools.TranslateString("Manue bar is hidden.", MyDORVOTRO_Interface, "BralaDex"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        menuBarToolStripMenuItem.Checked = true;
                        menuStrip1.Visible = menuBarToolStripMenuItem.Checked;
                        MyVELVETRO_Tools.SetSetting("Main form", "View menu bar", menuStrip1.Visible.ToString(), MyDORVOTRO_Interface);
                        return;
                    }
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Creates a new local database. On OK it stores it as the current database, switches the
        /// fields to it with user "sa", and reconnects through DBREconection(true). The create form
        /// raises RaiseCreateDatabase so child windows are closed before creation.
        /// </summary>
        private void localToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormCreateDataBase MyFormCreateDataBase = new FormCreateDataBase(MyDORVOTRO_Interface, ActiveDatabase.EvaluationCopy);
            MyFormCreateDataBase.RaiseCreateDatabase += new RaiseCreateDatabaseEventHandler(BeforeCreateDatabase);
            if (MyFormCreateDataBase.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                MyVELVETRO_Tools.SetSetting("CurrentDB", "DatabaseName", MyFormCreateDataBase.DatabaseName, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "IsNetworkDatabase", "False", MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "CurrentRowInNetworkDB", "0", MyDORVOTRO_Interface);

                this.IsNetworkDatabase = false;
                this.DBName = MyFormCreateDataBase.DatabaseName;
                this.User = "sa";

                DBREconection(true);
            }
        }

        /// <summary>
        /// Same rule as BeforeOpenDatabase: creation is cancelled if any child refuses to close.
        /// </summary>
        private void BeforeCreateDatabase(object sender, RaiseCreateDatabaseEventArgs e)
        {
            CloseMacrosStartedAtStartUp();
            foreach (Form child in MdiChildren)
            {
                child.Close();
            }

            if (MdiChildren.Length != 0)
                e.Cancel = true;
        }

        /// <summary>
        /// Children are closed before a database is created from an older-version database; the
        /// operation is cancelled if any stays open.
        /// </summary>
        private void BeforeCreateDatabaseWOB(object sender, RaiseCreateDatabaseWOBEventArgs e)
        {
            foreach (Form child in MdiChildren)
            {
                child.Close();
            }

            if (MdiChildren.Length != 0)
                e.Cancel = true;
        }


        /// <summary>
        /// Connects to an existing network database. On OK the server, name and row index are
        /// stored as current, the fields are set with user "sa", and DBREconection(true) reconnects
        /// with those credentials.
        /// </summary>
        private void networkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormConnectToDatabase MyFormConnectToDatabase = new FormConnectToDatabase(-1, null, null , MyDORVOTRO_Interface);
            MyFormConnectToDatabase.RaiseConnectDatabase += new RaiseConnectDatabaseEventHandler(BeforeConnebtDatabase);
            if (MyFormConnectToDatabase.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                MyVELVETRO_Tools.SetSetting("CurrentDB", "SQLServerName", MyFormConnectToDatabase.SQLServer, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "DatabaseName", MyFormConnectToDatabase.DatabaseName, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "IsNetworkDatabase", "True", MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "CurrentRowInNetworkDB", MyFormConnectToDatabase.CurrentRowInNetworkDB.ToString(), MyDORVOTRO_Interface);

                this.IsNetworkDatabase = true;
                this.SQLServer = MyFormConnectToDatabase.SQLServer;
                this.DBName = MyFormConnectToDatabase.DatabaseName;

                this.UseWindowsAuthentication = MyFormConnectToDatabase.UseWindowsAuthentication;
                this.DatabaseUserName = MyFormConnectToDatabase.DatabaseUserName;
                this.DatabaseUserPassword = MyFormConnectToDatabase.DatabaseUserPassword;

                this.User = "sa";

                DBREconection(true);
            }
        }

        /// <summary>
        /// Cancels the network connection if any child refuses to close, after startup macros are
        /// stopped.
        /// </summary>
        private void BeforeConnebtDatabase(object sender, RaiseConnectDatabaseEventArgs e)
        {
            CloseMacrosStartedAtStartUp();
            foreach (Form child in MdiChildren)
            {
                child.Close();
            }

            if (MdiChildren.Length != 0)
                e.Cancel = true;
        }

        private void BeforeConnebtDatabaseFromWOB(object sender, RaiseConnectDatabaseFromWOBEventArgs e)
        {
            CloseMacrosStartedAtStartUp();
            foreach (Form child in MdiChildren)
            {
                child.Close();
            }

            if (MdiChildren.Length != 0)
                e.Cancel = true;
        }

        /// <summary>
        /// Returns the stored export/import folder if one is set. Otherwise it returns DataExport
        /// under the startup folder, creating it if needed, or the startup folder itself if the
        /// creation fails. The value is not written to the settings here.
        /// </summary>
        private string GetExportDirectoryName()
        {
            string ExportImportDir = MyVELVETRO_Tools.GetSetting("CurrentExportImport", "MacroDictionary", "", MyDORVOTRO_Interface, true);
            if (ExportImportDir == "")
            {
                ExportImportDir = Application.StartupPath + "\\DataExport";
                if (!Directory.Exists(ExportImportDir))
                {
                    try
                    {
                        Directory.CreateDirectory(ExportImportDir);
                    }
                    catch
                    {
                        ExportImportDir = Application.StartupPath;
                    }
                }
            }
            return ExportImportDir;
        }

        /// <summary>
        /// Runs a macro file chosen by the user. The dialog opens in the last folder used (or the
        /// export folder), and the chosen file's folder is stored for next time.
        /// </summary>
        private void rinMacroFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string CurrFileName = "";

            OpenFileDialog dlg = new OpenFileDialog();
            // The default passed here comes from GetExportDirectoryName, which reads the same
            // setting, so the two agree when the setting is set.
            dlg.InitialDirectory = MyVELVETRO_Tools.GetSetting("CurrentExportImport", "MacroDictionary", GetExportDirectoryName(), MyDORVOTRO_Interface, true);
            dlg.FileName = CurrFileName;
            dlg.Title = "Import Dorvotro Accounting Macro.";
            dlg.Filter = "Dorvotro Accounting Macro file|*.oam";
            // The dialog does not check that the file exists; RunMacroByName gets the path exactly as
            // entered.
            dlg.CheckFileExists = false;
            if (dlg.ShowDialog() != DialogResult.Cancel)
            {
                MyVELVETRO_Tools.SetSetting("CurrentExportImport", "MacroDictionary", Path.GetDirectoryName(dlg.FileName), MyDORVOTRO_Interface);
                // A new local instance is used for each file run, separate from the
                // MyClassRunMacro field used by RealLaunchForm.
                ClassRunMacro MyClassRunMacro = new ClassRunMacro();
                MyClassRunMacro.RunMacroByName(ActiveDatabase, MyDORVOTRO_Interface, dlg.FileName, true);
            }
        }

        /// <summary>
        /// Creates a local database from an older-version one. On OK the current database and its
        /// user are stored, both in the general UserName and under "UserName/Local/&lt;name&gt;",
        /// before DBREconection(true) reconnects as that user.
        /// </summary>
        private void localFromJaldaDor5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormCreateDatabaseFromWOB MyFormCreateDatabaseFromWOB = new FormCreateDatabaseFromWOB(ActiveDatabase, MyDORVOTRO_Interface);
            MyFormCreateDatabaseFromWOB.RaiseCreateDatabaseWOB += new RaiseCreateDatabaseWOBEventHandler(BeforeCreateDatabaseWOB);
            if (MyFormCreateDatabaseFromWOB.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                MyVELVETRO_Tools.SetSetting("CurrentDB", "DatabaseName", MyFormCreateDatabaseFromWOB.DatabaseName, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "IsNetworkDatabase", "False", MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "CurrentRowInNetworkDB", "0", MyDORVOTRO_Interface);

                MyVELVETRO_Tools.SetSetting("CurrentDB", "UserName/Local/" + MyFormCreateDatabaseFromWOB.DatabaseName, MyFormCreateDatabaseFromWOB.UserName, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "UserName", MyFormCreateDatabaseFromWOB.UserName, MyDORVOTRO_Interface);

                this.IsNetworkDatabase = false;
                this.DBName = MyFormCreateDatabaseFromWOB.DatabaseName;
                this.User = MyFormCreateDatabaseFromWOB.UserName;
                this.DatabaseUserName = "სისტემის ადმინისტრატორი";

                DBREconection(true);
            }
           }

        /// <summary>
        /// The backup dialog is modal and leaves the current connection untouched.
        /// </summary>
        private void BackuptoolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormBackUp MyFormFormBackUp = new FormBackUp(MyDORVOTRO_Interface, ActiveDatabase.EvaluationCopy, true, null);
            MyFormFormBackUp.ShowDialog();
        }

        /// <summary>
        /// An open compact-edition connection is closed while the restore dialog runs, so this
        /// window does not hold the local file open, and is reopened afterwards. Network
        /// connections are left open.
        /// </summary>
        private void RestoretoolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool IsOpened = false;
            if (ActiveDatabase.isDBCompactEdition == true && ActiveDatabase.DBCeConnection.State == ConnectionState.Open)
            {
                ActiveDatabase.DBCeConnection.Close();
                IsOpened = true;
            }

            FormRestore MyFormRestore = new FormRestore(MyDORVOTRO_Interface);
            MyFormRestore.ShowDialog();

            if (IsOpened == true)
            {
                ActiveDatabase.DBCeConnection.Open();
            }


        }

        /// <summary>
        /// Network counterpart of localFromJaldaDor5ToolStripMenuItem_Click: stores server,
        /// database, row index and user (also under "UserName/Network/&lt;name&gt;"), copies the
        /// credentials into the fields and reconnects.
        /// </summary>
        private void networkCopyJaldaDor5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormConnectToDatabaseFromWOB MyFormConnectToDatabaseFromWOB = new FormConnectToDatabaseFromWOB(ActiveDatabase, MyDORVOTRO_Interface);
            MyFormConnectToDatabaseFromWOB.RaiseConnectDatabaseFromWOB += new RaiseConnectDatabaseFromWOBEventHandler(BeforeConnebtDatabaseFromWOB);
            if (MyFormConnectToDatabaseFromWOB.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                MyVELVETRO_Tools.SetSetting("CurrentDB", "SQLServerName", MyFormConnectToDatabaseFromWOB.SQLServer, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "DatabaseName", MyFormConnectToDatabaseFromWOB.DatabaseName, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "IsNetworkDatabase", "True", MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "CurrentRowInNetworkDB", MyFormConnectToDatabaseFromWOB.CurrentRowInNetworkDB.ToString(), MyDORVOTRO_Interface);

                MyVELVETRO_Tools.SetSetting("CurrentDB", "UserName/Network/" + MyFormConnectToDatabaseFromWOB.DatabaseName, MyFormConnectToDatabaseFromWOB.UserName, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "UserName", MyFormConnectToDatabaseFromWOB.UserName, MyDORVOTRO_Interface);

                this.IsNetworkDatabase = true;
                this.SQLServer = MyFormConnectToDatabaseFromWOB.SQLServer;
                this.DBName = MyFormConnectToDatabaseFromWOB.DatabaseName;

                this.UseWindowsAuthentication = MyFormConnectToDatabaseFromWOB.UseWindowsAuthentication;
                this.DatabaseUserName = MyFormConnectToDatabaseFromWOB.DatabaseUserName;
                this.DatabaseUserPassword = MyFormConnectToDatabaseFromWOB.DatabaseUserPassword;

                this.User = MyFormConnectToDatabaseFromWOB.UserName;

                DBREconection(true);
            }
        }

        private void remoteAssistanseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The program is started by bare file name with default start settings.
            ProcessStartInfo startInfo = new ProcessStartInfo("TeamviewerStarter.exe");
            Process teamviewerProcess = new Process();
            teamviewerProcess.StartInfo = startInfo;
            teamviewerProcess.Start();
        }

        private void InterfaceOptionsCatcher(object sender, GetInterfaceOptionsEventArgs e)
        {
            RefreshGridAllMDIChiled();
        }

        /// <summary>
        /// Refreshes the children's grids when the database's transaction stamp has changed since
        /// the last activation. A compact database always refreshes on a change; a network one
        /// refreshes only if the per-database "ReflectAnaliticalPeriodInOpenedForms/" setting is
        /// true.
        /// </summary>
        private void ForMain_Activated(object sender, EventArgs e)
        {
            if (TansactionHasBeenPerformed != ActiveDatabase.TansactionHasBeenPerformed)
            {
                TansactionHasBeenPerformed = ActiveDatabase.TansactionHasBeenPerformed;
                if (ActiveDatabase.isDBCompactEdition)
                {
                    RefreshGridAllMDIChiled();
                    return;
                }

                if (Boolean.Parse(MyVELVETRO_Tools.GetSetting("CurrentSettings", "ReflectAnaliticalPeriodInOpenedForms/" + DBName, "false", MyDORVOTRO_Interface, false)))
                {
                    RefreshGridAllMDIChiled();
                }
            }
        }

        /// <summary>
        /// The help windows below are opened modelessly, and a new instance is created on each
        /// click.
        /// </summary>
        private void newsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormNews frm = new FormNews(MyDORVOTRO_Interface);
            frm.Show();
        }

        private void videoLessonsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormLessons frm = new FormLessons(MyDORVOTRO_Interface);
            frm.Show();
        }

        private void quickStartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormQuickStart frm = new FormQuickStart(MyDORVOTRO_Interface, MyDORVOTRO_Interface.LanguageAbreviation);
            frm.Show();
        }

        private void informationForJaldaDor5UserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormWOB5Info frm = new FormWOB5Info(MyDORVOTRO_Interface, MyDORVOTRO_Interface.LanguageAbreviation);
            frm.Show();
        }
    }
}
