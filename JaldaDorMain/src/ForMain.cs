/*
 * Builds and starts the main window: the constructor shows a splash form, sets up menus and
 * toolstrips through MyVELVETRO_Tools, and checks the interface database. It then reads the
 * version, interface and database settings and connects to the current database. ConnectToDB
 * retries DatabaseConnection until it succeeds or ShowErrorMessage ends the loop. Once connected
 * it fills the status labels, seeds the global period and builds the menus. After that the
 * constructor builds the language and task panel UI and starts a background STA thread that checks
 * for a new version and for messages. Smaller helpers load a documents menu from XML, split the
 * system version into four numbers, and sync the language menu's check marks with the stored
 * setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BralaDex;
using VELVETRO;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;




namespace JaldaDor
{
    public partial class ForMain : Form
    {
       
        #region Connection Variables

        /// <summary>
        /// The constructor fills this through a ref argument of GetCurrentDatabasePropertiesFromUI.
        /// ConnectToDB uses it to choose between the server overload and the local overload of
        /// DatabaseConnection, and ForceOpenDB_WithoutPasswordForm returns false whenever it is
        /// set.
        /// </summary>
        bool IsNetworkDatabase;
        bool UseWindowsAuthentication;
        /// <summary>
        /// Filled by the same ref call as the other connection fields in the constructor.
        /// </summary>
        int CurrentRowInNetworkDB;
        /// <summary>
        /// Passed only to the server overload of DatabaseConnection, together with
        /// ConnectionTimeout.
        /// </summary>
        int CommandTimeout;

        #endregion Connection Variables

        #region Global Variables

        /// <summary>
        /// These start empty and are overwritten by the ref call to
        /// GetCurrentDatabasePropertiesFromUI. DBName is also part of the per-database settings
        /// keys used by SetFirstAnaliticPerio, such as "GlobalPeriod/" + DBName.
        /// </summary>
        string DBName = "";
        string User = "";
        string SQLServer = "";
        string DatabaseUserName = "";
        string DatabaseUserPassword = "";
        /// <summary>
        /// Keeps 30 unless the ref call in the constructor replaces it, and is used only by the
        /// server connection overload.
        /// </summary>
        int ConnectionTimeout = 30;
        string ConnectionString = "";

        string ChoosedLangiageItemTextFromOpenDB = "";

        #endregion Global Variables

        #region Classes

        /// <summary>
        /// InterfaceDB and MyClassInterfaceDB are separate instances of one class. The first
        /// supplies the interface database connection through CheckInterfaceDB, and the second
        /// reads the current database's properties.
        /// </summary>
        ClassInterfaceDB InterfaceDB;
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools;
        /// <summary>
        /// Passed to almost every settings, registry and message call. It carries the interface
        /// database connection, the main form, the version numbers and the language abbreviation.
        /// </summary>
        OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        GalmeBex.ORIS_Tools MyGalmeBex;
        OA_BusinessObject.Tools MyBoTools;
        /// <summary>
        /// The working database. ConnectToDB opens it and then inspects its error list, and the
        /// constructor reads its EvaluationCopy, SystemVersion and DBConnection state.
        /// </summary>
        OA_BusinessObject.DataBase ActiveDatabase;
        OA_BusinessObject.OperationPeriod MyCheckOperationPeriod;
        IxsaLor.ClassRunMacro MyClassRunMacro;
        /// <summary>
        /// Scratch object that SetFirstAnaliticPerio fills and serialises to XML when no global
        /// period is stored yet.
        /// </summary>
        OA_BusinessObject.DPCC TMP_DPCC;
        ClassGalmeBex MyClassGalmeBex;
        ClassInterfaceDB MyClassInterfaceDB;
        /// <summary>
        /// Used only when a local database is connected with a version check, to run the upgrade
        /// step after the connection attempt.
        /// </summary>
        MelroRo.MelroRo_Tools MyMelroRo_Tools = new MelroRo.MelroRo_Tools();
        IxsaLor.ClassRunMacro[] MyStartupClassRunMacro;

        /// <summary>
        /// Copied from the menu item's Checked state in ConnectToDB, which is itself loaded from
        /// the "MDI Window multiple open" setting.
        /// </summary>
        bool MultipleMDIChild;

        #endregion Classes

        #region <Forms>

        FormDataBases MyFormDataBases;
        FormSystemOptions MyFormSystemOptions;
        FormUserTools MyFormUserTools;

        Form MyForm;

        List<ToolStrip> CustomToolStrip = new List<ToolStrip>();
        List<ToolStripButton> CustomButtoms = new List<ToolStripButton>();

        #endregion </Forms>

        #region Task Panel Variables

        bool StartResizeTaskPanel = false;
        bool TaskPanelIsClosed = false;
        bool dataTreeGridViewTasksAlreadyLoaded = false;

        int Y_PozForTaskPanel = 170;

        DataTable TaskDTDescription = new DataTable();

        DataTable TaskMenuForPanel;

        #endregion Task Panel Variables
        
        /// <summary>
        /// ConnectToDB reads this from the registry and clears it when HASP_IsLocal says the key is
        /// on this computer.
        /// </summary>
        string HASPIPAddress = "";
        bool HASPIsOnThisComputer = true;
        /// <summary>
        /// Created and shown on a separate thread by showHASPDetectoinForm, and disposed by that
        /// method's catch block.
        /// </summary>
        FormHASPDetection myFormHASPDetection;
        DateTime TansactionHasBeenPerformed;

        string NewVersionHeader;
        string DownloadText;
        string ShowNewsText;
        string DoNotShowText;
        string DoNotShowTextTipText = "";

        #region Controls

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem createNewDtatBaseToolStripMenuItem;
        private ToolStripMenuItem openExistingDataBaseToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem systemOprionsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem tasksToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem WindowToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem addRecordToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStrip toolStripAction;
        private ToolStripButton toolStripButtonAddNewRecord;
        private ToolStripButton toolStripButtonUpdate;
        private ToolStripButton toolStripButtonDeleteRecord;
        private ToolStripPanel toolStripPanel1;
        private ToolStripPanel toolStripPanel2;
        private ToolStrip toolStripTools;
        private ToolStripButton toolStripButtonFined;
        private ToolStripPanel toolStripPanel3;
        private ToolStrip toolStripOperPeriod;
        private ToolStripPanel toolStripPanel4;
        private ToolStripSplitButton toolStripButtonSort;
        private ToolStripSplitButton toolStripButtonFilter;
        private ToolStripSplitButton toolStripButtonStyle;
        private ToolStripButton toolStripButtonExport;
        private ToolStripMenuItem finedToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripButton toolStripButton1;
        private ToolStripMenuItem tileHorizontalyToolStripMenuItem;
        private ToolStripMenuItem tileVerticallyToolStripMenuItem;
        private ToolStripMenuItem cascadeToolStripMenuItem;
        private ToolStripMenuItem closeAllWindowToolStripMenuItem;
        private ToolStripMenuItem MultiMDIToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        public ToolStripStatusLabel toolStripStatusLabelDBName;
        public ToolStripStatusLabel toolStripStatusLabelUser;
        public StatusStrip statusStrip1;
        private ToolStripMenuItem addChildToolStripMenuItem;
        private ToolStripButton toolStripButtonAddChild;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem languageToolStripMenuItem;
        private ToolStripMenuItem englishToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripSplitButton toolStripButtonPrint;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSplitButton toolStripButtonDrillDown;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem drillDownToolStripMenuItem;
        private Panel panelTaskPanel;
        private VELVETRO.DataTreeGridView dataTreeGridViewTasks;
        private Panel panelTaskPanelResize;
        private Button buttonTaskPanelWrop;
        private ToolStripMenuItem userToolsToolStripMenuItem;
        private ToolStripMenuItem aboutJaldaDorToolStripMenuItem;
        private ToolStripButton toolStripButtonRecordLog;
        private ToolStripMenuItem recordLogToolStripMenuItem;
        private ToolStripButton toolStripButtonImport;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripButton toolStripButtonFormOptions;
        private ToolStripMenuItem formOptionsToolStripMenuItem;
        private ToolStrip toolStripMiscellaneous;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem menuBarToolStripMenuItem;
        private ToolStripMenuItem actionBarToolStripMenuItem;
        private ToolStripMenuItem toolBarToolStripMenuItem;
        private ToolStripMenuItem operationPeriodBarToolStripMenuItem;
        private ToolStripMenuItem additionalBarToolStripMenuItem;
        private ToolStripMenuItem statusBarToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem taskPanelToolStripMenuItem;
        private ToolStripMenuItem localToolStripMenuItem;
        private ToolStripMenuItem networkToolStripMenuItem;
        private ToolStripProgressBar toolStripProgressBar1;
        private ToolTip toolTip1;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem rinMacroFromFileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        public ToolStripStatusLabel toolStripStatusLabelProgressText;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem localFromJaldaDor5ToolStripMenuItem;
        private ToolStripMenuItem networkCopyJaldaDor5ToolStripMenuItem;
        private ToolStripMenuItem mainBackuptoolStripMenuItem;
        private ToolStripMenuItem BackuptoolStripMenuItem;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem RestoretoolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem remoteAssistanseToolStripMenuItem;
        private ToolStripButton toolStripButton2;
        private ToolStripMenuItem duplicateToolStripMenuItem;
        private ToolStripButton toolStripButtonDuplicate;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem newsToolStripMenuItem;
        private ToolStripMenuItem videoLessonsToolStripMenuItem;
        private ToolStripMenuItem quickStartToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem copyOfLocalToolStripMenuItem;
        private ToolStripMenuItem copyOfNetworkToolStripMenuItem;
        private ToolStripButton toolStripButtonAttach;
        private ToolStripMenuItem toolStripMenuItemAttach;
        private ToolStripMenuItem miscellaneousToolStripMenuItem;
        private ToolStripSplitButton toolStripButtonGroup;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem restoreFormsStartPositionsToolStripMenuItem;
        private ToolStripButton toolStripButtonMoveUp;
        private ToolStripButton toolStripButtonMoveDown;
        private ToolStripMenuItem moveUpToolStripMenuItem;
        private ToolStripMenuItem moveDownToolStripMenuItem;
        private ToolStripMenuItem networkConvertFromOrisManagerToolStripMenuItem;
        private ToolStripMenuItem messagesToolStripMenuItem;
        private ToolStripMenuItem questionAndAnswerToolStripMenuItem;
        private ToolStripMenuItem documentationToolStripMenuItem;
        private ToolStripMenuItem licenseManagerToolStripMenuItem;

        #endregion Controls


        public ForMain()
        {
            // Makes relative paths resolve against the executable's folder, however the program
            // was started.
            Directory.SetCurrentDirectory(Application.StartupPath);

            MyClassInterfaceDB = new ClassInterfaceDB();
            InterfaceDB = new ClassInterfaceDB();
            ActiveDatabase = new OA_BusinessObject.DataBase();
            MyCheckOperationPeriod = new OA_BusinessObject.OperationPeriod();
            TMP_DPCC = new OA_BusinessObject.DPCC();
            MyClassRunMacro = new IxsaLor.ClassRunMacro();
            MyClassGalmeBex = new ClassGalmeBex();
            MyBoTools = new OA_BusinessObject.Tools();
            MyGalmeBex = new GalmeBex.ORIS_Tools();
            MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
            // Each SetRegistry("Debug", n) call overwrites the same value, so the number left in
            // the registry is the last startup checkpoint that was reached: 1 to 6, then 7 or 8
            // depending on the branch taken.
            MyVELVETRO_Tools.SetRegistry("Debug", "1");
            System.Windows.Forms.Application.UseWaitCursor = true;
            // The splash form is owned by this form and refreshed right away because the message
            // loop is not running yet during construction. It is closed once the database
            // properties are read.
            FormStart MyFormStart = new FormStart();
            MyFormStart.Owner = this;
            MyFormStart.Show();
            MyFormStart.Refresh();
            
            MyVELVETRO_Tools.SetRegistry("Debug", "2");
            InitializeComponent();
            MyVELVETRO_Tools.SetRegistry("Debug", "3");
            // These calls receive the designer-created strips, so they must come after
            // InitializeComponent. Index 0 is passed for every strip.
            MyVELVETRO_Tools.InitializeMenu(0,this.menuStrip1);
            MyVELVETRO_Tools.InitializeTools(0, this.toolStripAction);
            MyVELVETRO_Tools.InitializeTools(0, this.toolStripTools);
            MyVELVETRO_Tools.InitializeTools(0, toolStripOperPeriod);
            MyVELVETRO_Tools.InitializeTools(0, toolStripMiscellaneous);


            MyORIS_Interface = new OA_InterfaceOptions.ORIS_Interface();

            MyORIS_Interface.GetInterfaceOptions += new OA_InterfaceOptions.GetInterfaceOptionsEventHandler(this.InterfaceOptionsCatcher);
            // A null connection stops the constructor right after the cursor is reset and the
            // error is shown. Language, database, menus and the update thread are then never set
            // up.
            MyORIS_Interface.InterfaceDBConnection = InterfaceDB.CheckInterfaceDB();

            if (MyORIS_Interface.InterfaceDBConnection==null)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.Application.UseWaitCursor = false;
                MessageBox.Show("Interface database connection is null!", "Error.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            MyORIS_Interface.MainForm = this;
            MyVELVETRO_Tools.SetRegistry("Debug", "4");

            GetSystemVersion();

            if (ActiveDatabase.EvaluationCopy) this.Text = this.Text + "(Evaluation copy)";
            // Only when the registry "Programming" value equals this fixed key does the conversion
            // menu item become visible.
            if (MyVELVETRO_Tools.GetRegistry("Programming", "", false) == "<PROGRAMMING_KEY>")
            {
                this.networkConvertFromOrisManagerToolStripMenuItem.Visible = true;
            }

            // Tag keeps the title as built so far, including the evaluation suffix when it
            // applies.
            this.Tag = this.Text;

            GetInterfaceSettings();


            // Reads the stored language with "ka-GE" as the default. The same setting is read
            // again after the splash closes to set LanguageAbreviation.
            InitInterface(MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyORIS_Interface, true));
            MyVELVETRO_Tools.SetRegistry("Debug", "5");

            // The document menu is filtered by MyORIS_Interface.LanguageAbreviation as it stands
            // at this point. The explicit assignment from the settings comes a few lines later.
            InitMiscellaneousDocumentsMenu();
            // Fills the connection fields through ref parameters. Everything that connects later,
            // from ForceOpenDB_WithoutPasswordForm onward, depends on these values.
            MyClassInterfaceDB.GetCurrentDatabasePropertiesFromUI(ref IsNetworkDatabase, ref CurrentRowInNetworkDB, 
                ref DBName, ref User, ref SQLServer, ref UseWindowsAuthentication, ref DatabaseUserName, 
                ref DatabaseUserPassword, ref ConnectionTimeout, ref CommandTimeout, MyORIS_Interface,ref ConnectionString);


            System.Windows.Forms.Application.UseWaitCursor = false;
            MyFormStart.Close();
            MyORIS_Interface.LanguageAbreviation = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyORIS_Interface, true);

            string _DemoNumber;
            FormLicenseType _f;
            // The license type dialog is shown modally only for an evaluation copy that has no
            // DemoLicense registry value yet. An empty string is passed as the demo number.
            if (ActiveDatabase.EvaluationCopy)
            {
                _DemoNumber = MyVELVETRO_Tools.GetRegistry("DemoLicense", "", true);
                if (_DemoNumber == "")
                {

                    _f = new FormLicenseType(MyORIS_Interface, _DemoNumber, true);
                    _f.ShowDialog();
                }
            }
            MyVELVETRO_Tools.SetRegistry("Debug", "6");

            // When a local database may be opened without the password form, ConnectToDB
            // reconnects itself with a version check. Otherwise OpenDatabase(true) runs first, and
            // ConnectToDB(false, ...) skips DatabaseConnection and only inspects ActiveDatabase's
            // errors before updating the UI.
            if (!ForceOpenDB_WithoutPasswordForm(MyORIS_Interface.InterfaceDBConnection))
            {
                MyVELVETRO_Tools.SetRegistry("Debug", "7");
                if (OpenDatabase(true))
                {
                    ConnectToDB(false, false, false);
                }
            }
            else
            {
                MyVELVETRO_Tools.SetRegistry("Debug", "8");
                ConnectToDB(true, false, true);
            }
            WindowsUpdateNeedsRestartComputer();
            // The backup reminder is checked only when the connection ended up open.
            if (ActiveDatabase.DBConnection.State==ConnectionState.Open) LastBackupMessage();
            // These steps rebuild the language menu, translate the interface, toolstrips and menu,
            // show the task panel, and put the operation period on its button, all after the
            // connection attempt.
            BuildLangiageMenu();
            TranslateInterface(true);
            TranslateToolstripTools();
            TranslateMenu();
            ShowTaskPanel();
            SetOperPeriodToButton(false);

            VersionNews MyVersionNews = new VersionNews();
            MyVersionNews.Show(MyORIS_Interface,ActiveDatabase);

            // Version and message detection run on a separate thread so the constructor can
            // finish. STA is the apartment state Windows Forms needs for any window created on
            // that thread.
            System.Threading.Thread m=new System.Threading.Thread(RealDetevtNewVersion);
            m.SetApartmentState(System.Threading.ApartmentState.STA);
            m.Start();

            System.Windows.Forms.Application.UseWaitCursor = false;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Warns when the last backup is more than seven days old. For example, 8 days shows the
        /// warning, while exactly 7 shows nothing. The day count and date are joined outside the
        /// &lt;T&gt; segments of the message text.
        /// </summary>
        private void LastBackupMessage()
        {
            string LabbupDate = GetLastBackupDate();
            int days = DaysAfterLastBackup(LabbupDate);
            if (days > 7)
            {
                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", days + " <T>days has been passed since the date, last backup was done for current database.</T>\n\n<T>Last backup date:</T> " + LabbupDate, "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }


        }

        /// <summary>
        /// Runs on the STA worker thread started by the constructor. Version detection finishes
        /// first. The AfterReceiveMessagesCount handler is attached before message detection
        /// starts, so every count it raises reaches this form, on whatever thread raises the event.
        /// </summary>
        void RealDetevtNewVersion()
        {
            NewVersionDetection MyNewVersionDetection = new NewVersionDetection();
            MyNewVersionDetection.Detection(MyORIS_Interface, ActiveDatabase);
            MessagesDetection MyMessagesDetection = new MessagesDetection();
            MyMessagesDetection.AfterReceiveMessages += new AfterReceiveMessagesEventHandler(AfterReceiveMessagesCount);
            MyMessagesDetection.Detection(MyORIS_Interface, ActiveDatabase,false);
        }

        /// <summary>
        /// Loads Docs\Docs.xml under the startup folder into a DataSet and fills the documents menu
        /// from it. Any exception, such as a missing file, bad XML or a missing table or column, is
        /// swallowed and leaves the menu as far as it got.
        /// </summary>
        private void InitMiscellaneousDocumentsMenu()
        {
            try
            {
                 DataSet ms = new DataSet();
                 ms.ReadXml(
                     System.Windows.Forms.Application.StartupPath + "\\Docs\\Docs.xml");

                 FillMenuMiscelaneous(ms);
                 
                 ms.Dispose();
             }
            catch
            {

            }
        }
        /// <summary>
        /// Rebuilds the documents submenu from the first table. It keeps only the rows whose
        /// LanguageAbreviation matches the current language, or "en-EN" when that is empty, and
        /// orders them by SequenceNumber. For example, a row with SequenceNumber 2, Title "Guide"
        /// and FileName "guide.pdf" becomes the item "2. Guide" with Tag "guide.pdf".
        /// </summary>
        private void FillMenuMiscelaneous(DataSet MiscMenu)
        {
            miscellaneousToolStripMenuItem.DropDownItems.Clear();
            DataTable MummyMenu = MiscMenu.Tables[0];
            // The language value is placed inside the filter expression between single quotes.
            DataRow[] RowMenu =
                MummyMenu.Select("[LanguageAbreviation]='" + 
                (MyORIS_Interface.LanguageAbreviation=="" ? "en-EN":MyORIS_Interface.LanguageAbreviation ) + "'", "[SequenceNumber]");
            for (int i = 0; i < RowMenu.Length;i++)
            {
                ToolStripMenuItem MyItem = new ToolStripMenuItem(RowMenu[i]["SequenceNumber"].ToString() + ". " + RowMenu[i]["Title"].ToString(), 
                    null, new EventHandler(this.DocsLanguageClick));
                MyItem.Tag = RowMenu[i]["FileName"].ToString();
                miscellaneousToolStripMenuItem.DropDownItems.Add(MyItem);

            }

        }

        /// <summary>
        /// Shared click handler for every document item. It opens a non-modal FormDocument owned by
        /// this form, with the item's text as the title and the Docs folder path joined with the
        /// item's Tag as the file.
        /// </summary>
        public void DocsLanguageClick(object sender, EventArgs e)
        {
            ToolStripMenuItem MyToolStripMenuItem = (ToolStripMenuItem)sender;
            FormDocument frmDocument = new FormDocument(MyORIS_Interface, MyToolStripMenuItem.Text, Application.StartupPath + "\\Docs\\" + MyToolStripMenuItem.Tag.ToString());
            frmDocument.Owner = this;
            frmDocument.Show();

        }

        void GetSystemVersion()
        {
            MyORIS_Interface.Major = 6;
            MyORIS_Interface.Minor = 0;
            MyORIS_Interface.Revision = 0;
            MyORIS_Interface.BuildNumber = 0;
            try
            {
                MyORIS_Interface.Major = MyGalmeBex.GetIntValue(ActiveDatabase.SystemVersion.Split('.')[0].ToString());
                MyORIS_Interface.Minor = MyGalmeBex.GetIntValue(ActiveDatabase.SystemVersion.Split('.')[1].ToString());
                MyORIS_Interface.Revision = MyGalmeBex.GetIntValue(ActiveDatabase.SystemVersion.Split('.')[2].ToString());
                MyORIS_Interface.BuildNumber = MyGalmeBex.GetIntValue(ActiveDatabase.SystemVersion.Split('.')[3].ToString());
            }
            catch
            {
            }

        }

        /// <summary>
        /// Never lets a network database skip the password form. For a local one, GalmeBex decides
        /// from the database name, the user, the interface connection and the startup path.
        /// </summary>
        private bool ForceOpenDB_WithoutPasswordForm(SqlCeConnection InterfaceDBCeConnection)
        {
            if (IsNetworkDatabase) return false;

            return (MyGalmeBex.ForceOpenDB_WithoutPasswordForm(DBName, User, InterfaceDBCeConnection, Application.StartupPath.ToString()));
        }

        /// <summary>
        /// Runs on its own thread, started by ConnectToDB. ShowDialog blocks that thread until the
        /// dialog closes or the thread is aborted, and in the abort case the catch disposes the
        /// dialog.
        /// </summary>
        private void showHASPDetectoinForm()
        {
            try
            {
                myFormHASPDetection = new FormHASPDetection(MyORIS_Interface,ActiveDatabase);
                myFormHASPDetection.ShowDialog();
            }
            catch
            {
                // the abort that ends the thread leaves the window open under Mono
                if (myFormHASPDetection != null) myFormHASPDetection.Dispose();
            }

        }

        /// <summary>
        /// MakeReconect controls whether DatabaseConnection is called at all.
        /// pShowHASPDetectionForm shows the detection dialog during the attempt, and CheckVersion
        /// picks the version-checking local connection and the upgrade path. The loop repeats while
        /// ShowErrorMessage returns false. A connection without errors, or a successful upgrade,
        /// ends the loop as connected. Errors 50001 or 51108, or a failed upgrade, return without
        /// touching the UI.
        /// </summary>
        private void ConnectToDB(bool MakeReconect = false,bool pShowHASPDetectionForm=false, bool CheckVersion=false)
        {
            HASPIPAddress = MyVELVETRO_Tools.GetRegistry("HASP_IP_Address","", true);
            // The HASP_IsLocal registry value defaults to "true", in which case the stored IP
            // address is discarded.
            HASPIsOnThisComputer = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetRegistry("HASP_IsLocal", "true", true));
            if (HASPIsOnThisComputer) HASPIPAddress = "";
            bool DatabaseIsConnected = false;
            do
            {
                System.Threading.Thread _MyShowHASPDetectoinForm;
                if (MakeReconect == true)
                {
                    if (pShowHASPDetectionForm == true)
                    {
                        _MyShowHASPDetectoinForm = new System.Threading.Thread(showHASPDetectoinForm);
                        _MyShowHASPDetectoinForm.Start();

                        // This branch shows the detection dialog. The local connection here passes
                        // 0 for both size limits when the version is checked, while the unchecked
                        // local call passes 4091 and 0.
                        if (IsNetworkDatabase)
                        {
                            ActiveDatabase.DatabaseConnection(SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, DBName, ConnectionTimeout, CommandTimeout, User, "", true, true, false, false, "", "", ConnectionString);
                        }

                        if (!IsNetworkDatabase)
                        {
                            if (CheckVersion==false)
                            {
                                if (ActiveDatabase.DatabaseConnection(DBName, User, "", true, true, 4091, 0, false, false, "", ""))
                                {
                                }
                            }
                            else
                            {
                                ActiveDatabase.DatabaseConnection(DBName, User, "", true, true, 0, 0, true, false, "", "");
                            }

                        }
                        // DatabaseConnection has returned by this point. Abort raises
                        // ThreadAbortException inside showHASPDetectoinForm, where the catch
                        // disposes the dialog.
                        _MyShowHASPDetectoinForm.Abort();
                    }
                    else
                    {
                        if (IsNetworkDatabase)
                        {
                            ActiveDatabase.DatabaseConnection(SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, DBName, ConnectionTimeout, CommandTimeout, User, "", true, true, false, false,"","", ConnectionString);
                        }
                        if (!IsNetworkDatabase)
                        {
                            if (CheckVersion==false)
                            {
                                if (ActiveDatabase.DatabaseConnection(DBName, User, "", true, true, 4091, 0, false, false,"",""))
                                {
                                }
                            }
                            else
                            {
                                // This branch has no detection dialog and takes the size limits
                                // from the CurrentDB settings, with defaults of "4091" and "0",
                                // instead of fixed values.
                                int _MaxDatabaseSize = MyGalmeBex.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxDatabaseSize", "4091", MyORIS_Interface, true));
                                int _MaxBufferSize = MyGalmeBex.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxBufferSize", "0", MyORIS_Interface, true));
                                ActiveDatabase.DatabaseConnection(DBName, User, "", true, true, _MaxDatabaseSize, _MaxBufferSize, true, false, "", "");
                            }
                        }
                    }
                }
                if ( ActiveDatabase.ErrorsCount() > 0) 
                {
                    // Error_IsErrorNumberExists returns -1 when none of the listed numbers is
                    // present. Either number stops the connection attempt after the error is
                    // shown.
                    if ( ActiveDatabase.Error_IsErrorNumberExists("50001,51108")!=-1)
                    {
                        ShowHASPDetectionForm();
                        return;
                    }
                    // For a local database opened with a version check, errors are handed to the
                    // upgrade routine. Its success counts as connected, and its failure leaves the
                    // method.
                    if (CheckVersion == true && IsNetworkDatabase==false)
                    {
                        if (!MyMelroRo_Tools.UpgradeAfterDatabaseConnectionCE(ActiveDatabase, MyORIS_Interface, DBName, User, "", true, true, 0, 0, true, false, ""))
                        {
                            return;
                        }
                        DatabaseIsConnected = true;
                        break;
                    }
                }
                else
                {
                    DatabaseIsConnected = true;
                    break;
                }
            } while (!(MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface,ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName,true)));

            if (DatabaseIsConnected)
            {
                // This local variable reads the type from settings and hides the IsNetworkDatabase
                // field for the rest of this block.
                bool IsNetworkDatabase = Convert.ToBoolean(MyVELVETRO_Tools.GetSetting("CurrentDB", "IsNetworkDatabase", "False", MyORIS_Interface, true).ToString());
                if (IsNetworkDatabase)
                {
                    // The server name sits in parentheses, and Trim removes the trailing space
                    // before the database name is appended. For example, server "SRV" and database
                    // "Acc" give "(SRV)Acc".
                    toolStripStatusLabelDBName.Text = "(" + MyVELVETRO_Tools.GetSetting("CurrentDB", "SQLServerName", "", MyORIS_Interface, true) + ") ";
                    toolStripStatusLabelDBName.Text = toolStripStatusLabelDBName.Text.Trim() + MyVELVETRO_Tools.GetSetting("CurrentDB", "DatabaseName", "", MyORIS_Interface, true);
                }
                else
                    toolStripStatusLabelDBName.Text = MyVELVETRO_Tools.GetSetting("CurrentDB", "DatabaseName", "", MyORIS_Interface, true);

                toolStripStatusLabelUser.Text = MyVELVETRO_Tools.GetSetting("CurrentDB", "UserName", "", MyORIS_Interface, true);
                MultiMDIToolStripMenuItem.Checked =  Convert.ToBoolean(MyVELVETRO_Tools.GetSetting("Main form", "MDI Window multiple open", "False", MyORIS_Interface, true));
                MultipleMDIChild = MultiMDIToolStripMenuItem.Checked;

                // The global period is set up before BuildMenus runs.
                SetFirstAnaliticPerio();
                BuildMenus();
            }
        }

        /// <summary>
        /// Applies only when the per-database SetGlobalPeriod setting is true, which is also its
        /// default, and no GlobalPeriod is stored for this database. Because of that, an existing
        /// period is never overwritten here.
        /// </summary>
        private void SetFirstAnaliticPerio()
        {
            bool _SetGlobalPeriod = MyGalmeBex.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));
            if (_SetGlobalPeriod == true)
            {
                string _GlobalPeriod = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
                if (_GlobalPeriod == "")
                {
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(_GlobalPeriod);

                    DateTime _StartDate = DateTime.Now;
                    DateTime _EndDate = _StartDate;

                    // The full period is fetched from the database only when either range date is
                    // still unset after parsing. Only its start date is used below.
                    if (TMP_DPCC.DiapazonStartDate == DateTime.MinValue || TMP_DPCC.DiapazonEndDate == DateTime.MinValue) MyBoTools.GetFullPeriod(ref _StartDate, ref _EndDate,ActiveDatabase);
                    if (TMP_DPCC.DiapazonStartDate == DateTime.MinValue) TMP_DPCC.DiapazonStartDate = _StartDate.Date; else TMP_DPCC.DiapazonStartDate = TMP_DPCC.DiapazonStartDate.Date;
                    // The range always ends on 1 January of the year after the start, and Date
                    // becomes the day before that. For example, a start in March of year Y gives
                    // an end of 1 January of Y+1 and a Date of 31 December of Y.
                    TMP_DPCC.DiapazonEndDate = new DateTime(TMP_DPCC.DiapazonStartDate.Date.Year + 1, 1, 1);
                    TMP_DPCC.Date = TMP_DPCC.DiapazonEndDate.AddDays(-1);
                    MyVELVETRO_Tools.SetSetting("CurrentSettings", "GlobalPeriod/" + DBName, TMP_DPCC.GetXML_FromDPCCstruct(TMP_DPCC.Structure), MyORIS_Interface);
                }
            }
        }

        /// <summary>
        /// Shows ActiveDatabase's error through ShowErrorMessage and always returns false. The
        /// caller in ConnectToDB returns right after it.
        /// </summary>
        private bool ShowHASPDetectionForm()
        {
           MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "JaldaDor", true);

            return false;
        }


        /// <summary>
        /// Ticks the language menu item whose Tag equals the stored language, defaulting to
        /// "ka-GE", and unticks the others. OfType skips separators. With an empty setting, the
        /// item tagged ",,Original" is ticked and left alone while the loop continues.
        /// </summary>
        private void CheckLangiageInMenu()
        {
            string _currentLang = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyORIS_Interface, true);

            foreach(ToolStripMenuItem item in
              languageToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (_currentLang == "" && item.Tag.ToString() == ",,Original")
                {
                    item.Checked = true;
                    continue;
                }

                if (item.Tag.ToString() == _currentLang)
                {
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }
            }
        }

    }
}
