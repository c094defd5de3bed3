/*
 * Runs the main MDI window's menus, language switching and child windows. The language menu is
 * built from culture-named folders next to the executable, and the task menu is built recursively
 * from the TaskMenu table; picking a language retranslates the interface. Each task item's Tag is
 * resolved back to a TaskMenu row by ChildClick, and ActivateMDIChildForm loads form types by
 * reflection from DLLs in the startup folder, reusing an open child or creating one depending on
 * MultipleMDIChild. Each time the active child changes, HandleChildMerge undoes and redoes the
 * merge of the child's three named tool strips into the main ones. Opening a database goes through
 * OpenDatabase and DBREconection, which restore the per-database menu layout under a "Local/" or
 * "Netwirk/" key and then run startup macros, the diary check and the account-update check.
 */
using System;
using System.Linq;
using System.Reflection;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using JaldaDor;
using MelroRo;
using IxsaLor;
using System.IO;
using System.Windows.Forms;
using BralaDex;
using System.Drawing;
using VELVETRO;
using System.Resources;
using System.Data;
using System.Globalization;
using System.ServiceProcess;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace JaldaDor
{
    public partial class ForMain : Form
    {
        /// <summary>
        /// Adds one checkable item to the language menu for each startup-folder subdirectory whose
        /// name is a specific culture, ticking the item that matches the stored language.
        /// </summary>
        private void BuildLangiageMenu()
        {
            String DefCulture;
            // An empty stored language stands for English, which has its own fixed menu item
            // rather than a folder-built one.
            DefCulture = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyORIS_Interface, true);              
            if (DefCulture == "")
            {                     
                englishToolStripMenuItem.Checked = true;
            }
            CultureInfo CI;

            String CurentDirrectory;
            CurentDirrectory = System.Windows.Forms.Application.StartupPath;
            String[] Folders;
            Folders = Directory.GetDirectories(CurentDirrectory);
            String CultureName;
            String AbrName;

            // Any folder that is not a usable culture is skipped through the empty catch. That
            // includes a name the CultureInfo constructor rejects, and a neutral culture such as
            // "de", whose NativeName "Deutsch" has no "(" so that IndexOf returns -1 and Substring
            // throws.
            foreach (String Path in Folders)
            {
                CultureName = System.IO.Path.GetFileName(Path);
                try
                {
                    CI = new CultureInfo(CultureName, false);
                    // Keeps the native name up to the opening bracket, trailing space included:
                    // "de-DE" gives "Deutsch (Deutschland)" and so the caption "Deutsch ".
                    AbrName = CI.NativeName.Substring(0, CI.NativeName.IndexOf("("));
                    ToolStripMenuItem MySet = new ToolStripMenuItem(AbrName, null, this.LanguageClick);
                    MySet.CheckOnClick = true;
                    // The Tag holds the folder's culture name, which LanguageClick stores as the
                    // current language and passes to MyORIS_Interface.
                    MySet.Tag = CultureName;
                    if (DefCulture == CultureName)
                    {
                        MySet.Checked = true;
                    }
                    languageToolStripMenuItem.DropDownItems.Add(MySet);
                }
                catch { }
            }
        }

        /// <summary>
        /// Loads the task panel's vertical position and closed state. Int32.Parse and Boolean.Parse
        /// throw if a stored value is not a number or not "True"/"False".
        /// </summary>
        public void GetInterfaceSettings()
        {
            Y_PozForTaskPanel = Int32.Parse(MyVELVETRO_Tools.GetSetting("Main form", "Y Pozition for task panel", "150", MyORIS_Interface, true));
            TaskPanelIsClosed =  Boolean.Parse(MyVELVETRO_Tools.GetSetting("Main form", "Task panel is closed", "false", MyORIS_Interface, true));
            // Clamps the position to a minimum of 12, so a stored 5 becomes 12 while 150 is kept
            // as is.
            if (Y_PozForTaskPanel < 12)
            {
                Y_PozForTaskPanel = 12;
            }
        }
        
        /// <summary>
        /// Writes the two values that GetInterfaceSettings reads, under the same section and keys,
        /// as strings produced by ToString.
        /// </summary>
        public void SaveInterfaceSettings()
        {
            MyVELVETRO_Tools.SetSetting("Main form", "Y Pozition for task panel", Y_PozForTaskPanel.ToString(), MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("Main form", "Task panel is closed", TaskPanelIsClosed.ToString(), MyORIS_Interface);
        }
        /// <summary>
        /// Switches to English by storing an empty language, then runs the same retranslation
        /// sequence as LanguageClick. The difference is that this handler also clears
        /// Application.UseWaitCursor at the end.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            MyVELVETRO_Tools.SetSetting("Main form", "Current language", "", MyORIS_Interface);
            MyORIS_Interface.LanguageAbreviation = "";
            // The clicked item is already in the language dropdown's checked state through its own
            // handling; this call only unchecks the other items whose text differs.
            CheckUncheckLanguageItem(englishToolStripMenuItem);
            InitMiscellaneousDocumentsMenu();
            TranslateInterface(true);
            TranslateAllMDIChiled();
            TranslateToolstripTools();
            TranslateMenu();
            ActivateAllMDIChiled();
            Cursor.Current = Cursors.Default;
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Handles clicks on the culture items built in BuildLangiageMenu; sender must be a
        /// ToolStripMenuItem whose Tag is a culture name.
        /// </summary>
        public void LanguageClick(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ToolStripMenuItem MyItem = (ToolStripMenuItem)sender;
            MyVELVETRO_Tools.SetSetting("Main form", "Current language", MyItem.Tag.ToString(), MyORIS_Interface);
            // The language abbreviation is set on MyORIS_Interface before the Translate calls
            // below, which run with it.
            MyORIS_Interface.LanguageAbreviation = MyItem.Tag.ToString();
            // CheckOnClick has already ticked the clicked item; this unticks every other item
            // whose caption differs.
            CheckUncheckLanguageItem((ToolStripMenuItem)(sender));
            InitMiscellaneousDocumentsMenu();
            TranslateInterface(true);
            TranslateAllMDIChiled();
            TranslateToolstripTools();
            TranslateMenu();
            ActivateAllMDIChiled();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Applies the stored interface font to the menu and task grid, then fills each TaskMenu
        /// row's MenuText_Translated column from the resource manager of the DLL that row names.
        /// </summary>
        private void TranslateTaskNames()
        {
            String DefFontName = MyVELVETRO_Tools.GetSetting("Interface font", "Font name", "Sylfaen", MyORIS_Interface, true);
            float DefFontSize = float.Parse(MyVELVETRO_Tools.GetSetting("Interface font", "Font size", "10", MyORIS_Interface, true));
            String DefFontStyle = MyVELVETRO_Tools.GetSetting("Interface font", "Font style", "Regular", MyORIS_Interface, true);

            // A stored size of 0 falls back to 10, because a Font cannot be built with size 0.
            if (DefFontSize == 0)
            {
                DefFontSize = 10;
            }
            // Enum.Parse accepts a comma-separated list for the flags enum, so a stored "Bold,
            // Italic" combines both styles.
            Font FM = new Font(DefFontName, DefFontSize, (FontStyle)Enum.Parse(typeof(FontStyle), DefFontStyle));


            menuStrip1.Font = FM;

            toolStripButton1.Font = new Font(toolStripButton1.Font.Name, 7, FontStyle.Regular);
            // The second button takes the font name of the first, which has just been reassigned
            // with the same name and size 7.
            toolStripButton2.Font = new Font(toolStripButton1.Font.Name, 7, FontStyle.Regular);
            
            dataTreeGridViewTasks.Font = FM;
            dataTreeGridViewTasks.LanguageAbreviation = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "", MyORIS_Interface, true);

            // Without loaded resource managers the fonts stay applied, but MenuText_Translated is
            // left as it was and the grid is not refreshed.
            if (MyORIS_Interface.GlobalRM == null)
            {
                return;
            }
            dataTreeGridViewTasks.LocRM = MyORIS_Interface.GlobalRM[0];

            int DllIndex=0;
            for (int i = 0; i < ActiveDatabase.TaskMenu.Rows.Count; i++)
            {
                
                String MenuCaption = ActiveDatabase.TaskMenu.Rows[i]["MenuText"].ToString();

                // Separator rows ("-" with no surrounding spaces) are shown in the grid as a blank
                // caption of 20 spaces.
                if (MenuCaption == "-")
                {
                    MenuCaption = new String(' ', 20);
                }
                else
                {
                    // Picks the resource manager registered for the row's DLL name; the looked-up
                    // string is keyed by the untranslated MenuText.
                    DllIndex = MyORIS_Interface.GetGlobalRM_IndexByName(ActiveDatabase.TaskMenu.Rows[i]["DLL"].ToString());
                    String TempCapton = "";
                    // A lookup that throws leaves TempCapton empty. The row then keeps its
                    // untranslated text, just as it does when GetString returns null or "".
                    try
                    {
                        TempCapton = MyORIS_Interface.GlobalRM[DllIndex].GetString(MenuCaption);
                    }
                    catch { }
                    if (TempCapton!=null)
                    {
                        if (TempCapton != "")
                        {
                            MenuCaption = TempCapton;
                        }                        
                    }
                }
                ActiveDatabase.TaskMenu.Rows[i]["MenuText_Translated"] = MenuCaption;
            }
            // Accepting the changes means the translated captions are not kept as pending row
            // modifications of TaskMenu.
            ActiveDatabase.TaskMenu.AcceptChanges();
            dataTreeGridViewTasks.RefreshGrid();
            // The grid is collapsed after every retranslation, so expanded branches are not kept.
            dataTreeGridViewTasks.CollapsAll();
        }

        /// <summary>
        /// Unticks every language item whose caption differs from CurrItem's. It never ticks
        /// anything itself, and items with the same caption keep their state. OfType skips
        /// separators in the dropdown.
        /// </summary>
        private void CheckUncheckLanguageItem(ToolStripMenuItem CurrItem)
        {
            String Name1 = CurrItem.Text;
            foreach (ToolStripMenuItem OneItem in languageToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (OneItem.Text != Name1)
                {
                    OneItem.Checked = false;
                }
            }            
        }

        /// <summary>
        /// Ticks exactly the items whose caption equals CurrMenuText and unticks the rest; if no
        /// caption matches, every item ends up unticked.
        /// </summary>
        private void CheckUncheckLanguageItem(String CurrMenuText)
        {
            foreach (ToolStripMenuItem OneItem in languageToolStripMenuItem.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (OneItem.Text == CurrMenuText)
                {
                    OneItem.Checked = true;
                }
                else
                {
                    OneItem.Checked = false;
                }

                
            }
        }
//----------------------------------------------------------------------------------------------------------------------------------
        private void BuildMenus()
        {
            // Clearing first keeps items from a previous database from piling up; top-level task
            // rows are those with ParentID 0.
            tasksToolStripMenuItem.DropDownItems.Clear();
            SubMenu(tasksToolStripMenuItem, 0);
        }

        /// <summary>
        /// Adds the TaskMenu rows whose ParentID equals ParentID under MnuItems, recursing
        /// depth-first into each new item's own children before attaching it to the parent.
        /// </summary>
        private void SubMenu(ToolStripMenuItem MnuItems, int ParentID)
        {
            if (ActiveDatabase.TaskMenu.Rows.Count == 0)
            {
                return;
            }
            
            String MenuName = "";
            // The filter compares ParentID with a quoted literal, e.g. "ParentID = '17'", which
            // DataTable.Select converts to the column's type.
            DataRow[] MyRows = ActiveDatabase.TaskMenu.Select("ParentID = '" + ParentID + "'");
            int ind = 0;

            foreach (DataRow mRow in MyRows)
            {
                // Here the caption is trimmed before the "-" test, so " - " also becomes a
                // separator.
                if (mRow["MenuText"].ToString().Trim() == "-")
                {
                    MnuItems.DropDownItems.Add(new ToolStripSeparator());
                    continue;
                }
                MenuName = mRow["MenuText"].ToString().Trim();
                if (MenuName == null)
                {
                    MenuName = mRow["MenuText"].ToString().Trim();
                }
                ToolStripMenuItem MyNew;

                // A non-null Image column is taken as the bytes of a picture; ImageScaling.None
                // keeps its stored size instead of scaling it to the menu's image size.
                if (!System.DBNull.Value.Equals(mRow["Image"]))
                {
                    MyNew = new ToolStripMenuItem(MenuName, MyGalmeBex.byteArrayToImage((byte[])mRow["Image"]), this.ChildClick);
                    MyNew.ImageScaling = ToolStripItemImageScaling.None;
                }
                else
                {
                    MyNew = new ToolStripMenuItem(MenuName, null, this.ChildClick);
                }
                
                
                ind = MyORIS_Interface.GetGlobalRM_IndexByName(mRow["DLL"].ToString().Trim());
                // The Tag packs the resource-manager index and the row ID with a trailing comma,
                // e.g. "2,17,". ChildClick splits this into "2", "17" and "" and reads the second
                // part.
                MyNew.Tag = ind + "," + mRow["OA_TaskMenuID"].ToString().Trim() + ",";                
                // Every item, including one with children, gets ChildClick, so the recursion that
                // fills its dropdown does not stop it from launching a task when clicked.
                SubMenu(MyNew, Int32.Parse(mRow["OA_TaskMenuID"].ToString()));

                MnuItems.DropDownItems.Add(MyNew);
            }
        }

        private string GetCaptionByHighPath(int Index)
        {            
            string retRezult;
            retRezult = "";
            return retRezult;            
        }

        /// <summary>
        /// Launches the task behind a menu item by finding the TaskMenu row whose OA_TaskMenuID is
        /// the second comma-separated part of the Tag; an empty Tag does nothing.
        /// </summary>
        public void ChildClick(object sender, EventArgs e)
        {
            ToolStripItem MyTem = sender as ToolStripItem;
            if (MyTem.Tag.ToString() != "")
            {
                string[] MyItemTAgs;
                MyItemTAgs = MyTem.Tag.ToString().Split(",".ToCharArray());
                int Index = MyGalmeBex.FindInDataTable(ActiveDatabase.TaskMenu, "OA_TaskMenuID",MyItemTAgs[1].ToString(), 0,false);
                // A negative index means no row has that ID, and nothing is launched.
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
        /// Opens the databases window. When MultipleMDIChild is off, the first FormDataBases child
        /// that is not disposed is brought forward instead and no new one is created.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (MultipleMDIChild == false)
            {
                foreach (FormDataBases frm in this.MdiChildren.OfType<FormDataBases>())
                {
                    if (!frm.IsDisposed)
                    {
                        acivateForm(frm);
                        return;
                    }
                }
            }
            MyFormDataBases = new FormDataBases(MyORIS_Interface, OAFormShowModeENUM.MDIChildForm, -1, "",ActiveDatabase.EvaluationCopy, -1,-1);
            MyFormDataBases.MdiParent = this;
            MyFormDataBases.Show();
            // Clearing the field when the window closes stops it from pointing at a closed form.
            MyFormDataBases.Closed += delegate
            {
                MyFormDataBases = null;
            };
        }

        private void createNewDtatBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same reuse-or-create pattern as the databases window, applied to FormSystemOptions.
        /// </summary>
        private void systemOprionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MultipleMDIChild == false)
            {
                foreach (FormSystemOptions frm in this.MdiChildren.OfType<FormSystemOptions>())
                {
                    if (!frm.IsDisposed)
                    {
                        acivateForm(frm);
                        return;
                    }
                }
            }
            
            MyFormSystemOptions = new FormSystemOptions(MyORIS_Interface);
            MyFormSystemOptions.MdiParent = this;
            MyFormSystemOptions.Show();
            MyFormSystemOptions.Closed += delegate { MyFormSystemOptions = null; };
        }

        private void userToolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog receives the custom tool strip, its buttons and all four tool-strip
            // panels, and can change them while it is open.
            MyFormUserTools = new FormUserTools(this,MyORIS_Interface, ActiveDatabase,CustomToolStrip,CustomButtoms, toolStripPanel1, toolStripPanel2, toolStripPanel3, toolStripPanel4);
            MyFormUserTools.ShowDialog();
            // Runs only after the modal dialog closes, so button handlers are rebound and the
            // layout is saved with the user's edits.
            SetButtonCatcher();
            // The key is "Local/" or "Netwirk/" plus database name and user, e.g.
            // "Local/Sales/admin". It must match the key that SetMainFormMenuAndToolStrip reads in
            // DBREconection and ForMain_Load, or the saved layout is not found.
            MyVELVETRO_Tools.SaveMainFormMenuAndToolStrip(this, (IsNetworkDatabase ? "Netwirk/" : "Local/") + DBName + "/" + User, MyORIS_Interface, MultipleMDIChild);
        }

        /// <summary>
        /// Redoes the strip merge on each activation change and then retranslates the tool strips
        /// and the menu.
        /// </summary>
        protected override void OnMdiChildActivate(EventArgs e)
        {
            base.OnMdiChildActivate(e);
            HandleChildMerge();
            TranslateToolstripTools();
            TranslateMenu();
        }

        // Mono raises no MdiChildActivate when the last child closes, so its merge is taken back here; .NET still counts
        // the closing child and takes the merge back in OnMdiChildActivate.
        private void ChildClosed(object sender, FormClosedEventArgs e)
        {
            if (MdiChildren.Length == 0)
                HandleChildMerge();
        }

        // Mono raises no MdiChildActivate either when a child becomes active through a click on one of its controls or
        // the Window menu (its Activated only when the main window's active control was not that child); the MdiClient
        // brings the child to the front and so lays itself out, and the merge follows the active child here.
        private Form MergedChild;
        /// <summary>
        /// Runs on every MdiClient layout, but only redoes the merge when the active child differs
        /// from the one last merged, so a plain relayout costs nothing.
        /// </summary>
        private void MdiClientLayout(object sender, LayoutEventArgs e)
        {
            if (ActiveMdiChild != MergedChild)
                HandleChildMerge();
        }

        /// <summary>
        /// Undoes any earlier merge, then merges the active child's strips named toolStripAction,
        /// toolStripTools and toolStripMiscellaneous into the main strips of the same names.
        /// </summary>
        private void HandleChildMerge()
        {            
            // Remove previous merge
            // A strip with nothing merged into it has nothing to revert: .NET returns false, Mono throws.
            foreach (ToolStrip Strip in new ToolStrip[] { toolStripAction, toolStripTools, toolStripMiscellaneous })
                try { ToolStripManager.RevertMerge(Strip); } catch (ArgumentNullException) { }
            // Apply new merge (if any)
            Form activeChild = ActiveMdiChild;
            // Recorded before the null check, so with no active child MergedChild becomes null and
            // MdiClientLayout stops re-merging until a child is active again.
            MergedChild = activeChild;
            if (activeChild != null)
            {
                // Removing each handler before adding it keeps one subscription per child and per
                // MdiClient, even though this method runs on every activation; activeChild.Parent
                // is the MdiClient hosting the child.
                activeChild.FormClosed -= ChildClosed;
                activeChild.FormClosed += ChildClosed;
                activeChild.Parent.Layout -= MdiClientLayout;
                activeChild.Parent.Layout += MdiClientLayout;
                Boolean Stop = false;
                Boolean FindActionStrip = false;
                Boolean FindToolsStrip = false;
                Boolean FindMiscellaneousStrip = false;

                // Only direct controls of the child are searched, and the loop ends once all three
                // strips have been merged.
                foreach (Control ctl in activeChild.Controls)
                {
                    if (ctl is ToolStrip)
                    {
                        if (ctl.Name == "toolStripAction")
                        {
                            ToolStripManager.Merge((ToolStrip)ctl, toolStripAction);
                            FindActionStrip = true;
                        }
                        if (ctl.Name == "toolStripTools")
                        {
                            ToolStripManager.Merge((ToolStrip)ctl, toolStripTools);
                            FindToolsStrip = true;
                        }
                        if (ctl.Name == "toolStripMiscellaneous")
                        {
                            ToolStripManager.Merge((ToolStrip)ctl, toolStripMiscellaneous);
                            FindMiscellaneousStrip = true;
                        }
                    
                        if (FindActionStrip && FindToolsStrip && FindMiscellaneousStrip)
                        {
                            Stop = true;
                        }
                    }
                    if (Stop)
                    {
                        break;
                    }
                }
            }
            // Mono's Merge leaves the items it puts in with MergeAction.Replace parented to the child's
            // hidden strip, so they count as hidden and a mouse click passes them by; .NET parents them
            // to the main strip, as done here.
            foreach (ToolStrip Strip in new ToolStrip[] { toolStripAction, toolStripTools, toolStripMiscellaneous })
                foreach (ToolStripItem Item in Strip.Items)
                    typeof(ToolStripItem).GetProperty("Parent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Item, Strip, null);
            // Runs after the tool strips are merged, with the main edit and tools menu items
            // passed in.
            MyVELVETRO_Tools.SwitchMdiChildMenus(this, editToolStripMenuItem, toolsToolStripMenuItem);
        }

        /// <summary>
        /// Saves the menu layout under the current key. If a user is logged in (OA_UsersID
        /// non-zero), it then logs the logout and calls HASP_LogOut and ElecronicKeyExists, and
        /// finally stops startup macros.
        /// </summary>
        private void ForMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            MyVELVETRO_Tools.SaveMainFormMenuAndToolStrip(this, (IsNetworkDatabase ? "Netwirk/" : "Local/") + DBName + "/" + User, MyORIS_Interface, MultipleMDIChild);

            if (ActiveDatabase.OA_UsersID != 0)
            {
                ActiveDatabase.MakeLog("LogOut", ActiveDatabase.OA_UsersID, "", "", "", false, false);

                ActiveDatabase.HASP_LogOut();
                MyGalmeBex.ElecronicKeyExists(false, true);
            }
            CloseMacrosStartedAtStartUp();
        }
        /// <summary>
        /// Saves the current database's layout first, because OpenDatabase overwrites DBName and
        /// User, and those fields form the save key.
        /// </summary>
        private void openExistingDataBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveDatabase.DatabaseName != "")
            {
                MyVELVETRO_Tools.SaveMainFormMenuAndToolStrip(this, (IsNetworkDatabase ? "Netwirk/" : "Local/") + DBName + "/" + User, MyORIS_Interface, MultipleMDIChild);
            }
            // Reconnects only when the dialog returned OK.
            if (OpenDatabase())
            {            
                DBREconection();
            }

            // Runs even after a cancelled open, as long as the SQL Server connection is open;
            // OpenDatabase keeps the fields of an open database for this.
            if (ActiveDatabase.DBConnection.State == ConnectionState.Open)
            {
                LastBackupMessage();
            }

        }
        /// <summary>
        /// Connects and then rebuilds the window for the new database. The language setting is read
        /// before ConnectToDB, and the stored layout is loaded under the same key that
        /// SaveMainFormMenuAndToolStrip writes.
        /// </summary>
        private void DBREconection(bool MakeReconect = false,bool pShowHASPDetectionForm=false)
        {
            Cursor.Current = Cursors.WaitCursor;
            MyORIS_Interface.LanguageAbreviation = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyORIS_Interface, true);

            ConnectToDB(MakeReconect, pShowHASPDetectionForm);
            // Ticks the language item whose caption matches the one chosen in the open dialog;
            // OpenDatabase sets that text only on OK.
            CheckUncheckLanguageItem(ChoosedLangiageItemTextFromOpenDB);
                            
            MyVELVETRO_Tools.SetMainFormMenuAndToolStrip(this, (IsNetworkDatabase ? "Netwirk/" : "Local/") + DBName + "/" + User, MyORIS_Interface, ref MultipleMDIChild,CustomToolStrip,CustomButtoms,ActiveDatabase.TaskMenu, toolStripPanel1, toolStripPanel2, toolStripPanel3, toolStripPanel4);
            TranslateInterface(true);
            TranslateToolstripTools();
            TranslateMenu();
            CheckLangiageInMenu();
            ShowTaskPanel();
            SetTaskPanelPosition();
            SetButtonCatcher();
            SetOperPeriodToButton();

            // Startup macros and the diary and account checks run after the interface is
            // translated and laid out.
            RunStartupMacrosAndDiaryJobsDetection();

            GetBarsView();
            Cursor.Current = Cursors.Default;
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Reads three things in one call: visible startup macros, the count of undone diary
        /// entries up to today, and the user's NeedsChange flag. It acts on each result only if
        /// ReadDataFromDatabase returns true.
        /// </summary>
        private void RunStartupMacrosAndDiaryJobsDetection()
        {
            DateTime Today = DateTime.Today;
            GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MyDataSet = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            DataTable[] MyTables = new DataTable[3];

            MyDataSet[0].SQL_SELECT_String = "SELECT [Name] FROM [OA_Macros] WHERE ([RunAtSystemStartup] IS NOT NULL AND [RunAtSystemStartup]=1) AND ([Hide]=0 OR [Hide] IS NULL)";
            // For a Today of day D, the bound is day D+1 formatted yyyy-MM-dd, so undone entries
            // dated D and every earlier day are counted, while times later on D still fall below
            // the bound.
            MyDataSet[1].SQL_SELECT_String = "SELECT COUNT(*) FROM OA_Diary WHERE [OA_UsersID]=" + ActiveDatabase.OA_UsersID + " AND [Done]=0 AND [Date]<'" + Today.AddDays(1).ToString("yyyy-MM-dd") + "'";
            MyDataSet[2].SQL_SELECT_String = "SELECT [NeedsChange] FROM [OA_Users] WHERE [OA_UsersID]=" + ActiveDatabase.OA_UsersID;

            if (MyGalmeBex.ReadDataFromDatabase(-1, MyDataSet, MyTables, ActiveDatabase.DBCeConnection, null, ActiveDatabase.DBConnection, null, ActiveDatabase.CommandTimeout))
            {
                if (MyTables[0].Rows.Count != 0)
                {
                    // The runners are kept in MyStartupClassRunMacro so that
                    // CloseMacrosStartedAtStartUp can stop each one later.
                    MyStartupClassRunMacro = new ClassRunMacro[MyTables[0].Rows.Count];
                    for (int i = 0; i < MyTables[0].Rows.Count; i++)
                    {
                        MyStartupClassRunMacro[i] = new ClassRunMacro();
                        MyStartupClassRunMacro[i].RunMacroByName(ActiveDatabase, MyORIS_Interface, MyTables[0].Rows[i]["Name"].ToString(), false);
                    }
                }

                if (MyTables[1].Rows.Count != 0)
                {
                    // The diary window opens modeless and owned by the main form when the count is
                    // not zero.
                    if (MyGalmeBex.GetIntValue(MyTables[1].Rows[0][0].ToString()) != 0)
                    {
                        new FormDiary(OAFormShowModeENUM.Show, ActiveDatabase, MyORIS_Interface, Today) { Owner = this }.Show();
                    }
                }
                if (MyTables[2].Rows.Count != 0)
                {
                    bool NeedsChange=MyGalmeBex.GetBooleanValue(MyTables[2].Rows[0][0].ToString());
                    if (NeedsChange)
                    {
                        // A user flagged NeedsChange must complete the account-update dialog; any
                        // result other than OK closes the main form.
                        if (new FormUsersUpdate((int)ActionTypeENUM.ActionType_Update, ActiveDatabase.OA_UsersID, 0, ActiveDatabase, MyORIS_Interface, true) { Owner = this }.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        {
                            this.Close();
                        }
                    }
                }
            }
        }

        private Boolean OpenDatabase(Boolean ShowExitMenu = false)
        {
            // With no database open, state is reset before the dialog opens, so a cancelled open leaves all fields blank;
            // an open database keeps its fields, which the backup check after a cancelled open reads.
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

                ConnectionString = "";
            }

            // ActiveDatabase is passed by ref, so the dialog can replace the instance this form
            // uses.
            FormOpenDatabase MyForm = new FormOpenDatabase(MyORIS_Interface, ref ActiveDatabase, ShowExitMenu);
            // Through this handler the dialog can ask the main form to stop startup macros and
            // close its children before a database is opened.
            MyForm.RaiseOpenDatabase += new RaiseOpenDatabaseEventHandler(this.BeforeOpenDatabase);
            DialogResult DlgRez = MyForm.ShowDialog();

            // Only an OK result copies the connection details, language caption and timeouts from
            // the dialog.
            if (DlgRez == DialogResult.OK)
            {                
                IsNetworkDatabase = MyForm.IsNetworkDatabase;
                DBName = MyForm.DBName;
                User = MyForm.User;
                SQLServer = MyForm.SQLServer;
                UseWindowsAuthentication = MyForm.UseWindowsAuthentication;
                DatabaseUserName = MyForm.DatabaseUserName;
                DatabaseUserPassword = MyForm.DatabaseUserPassword;
                ConnectionTimeout = MyForm.ConnectionTimeout;
                CommandTimeout = MyForm.CommandTimeout;
                ConnectionString = MyForm.ConnectionString;
                ChoosedLangiageItemTextFromOpenDB = MyForm.ChoosedLangiageItemText;
                return true;
             }
            else if (ShowExitMenu && DlgRez == DialogResult.Ignore)
            {
                this.Close();
            }
           return false;
        }
        /// <summary>
        /// Counts whole days from the given date to now, truncated toward zero, so 2.9 days gives
        /// 2. A string that does not parse leaves result at DateTime.MinValue, giving the number of
        /// days since year 1.
        /// </summary>
        private int DaysAfterLastBackup(string lastBackupDate)
        {
            DateTime result;
            DateTime.TryParse(lastBackupDate, out result);
            DateTime now = DateTime.Now;
            TimeSpan timeDiff = now - result;
            return (int)timeDiff.TotalDays;
        }
        /// <summary>
        /// Connects to msdb on the same server with the same credentials and reads the most recent
        /// backup finish time for DBName, as text.
        /// </summary>
        private String GetLastBackupDate()
        {
            string connectionString;
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder();
            connectionBuilder.DataSource = SQLServer ?? "";
            connectionBuilder.InitialCatalog = "msdb";
            if (UseWindowsAuthentication)
            {
                connectionBuilder.IntegratedSecurity = true;
            }
            else
            {
                connectionBuilder.UserID = DatabaseUserName ?? "";
                connectionBuilder.Password = DatabaseUserPassword ?? "";
                connectionBuilder.IntegratedSecurity = false;
            }
            connectionString = connectionBuilder.ConnectionString;

            // The using block and the finally both close the connection; an open or query error is
            // shown in a message box and gives "".
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    connection.Open();

                    SqlCommand sqlCommand = new SqlCommand("SELECT backup_finish_date FROM backupset WHERE database_name = @DatabaseName ORDER BY backup_finish_date DESC", connection);
                    sqlCommand.Parameters.AddWithValue("@DatabaseName", DBName ?? "");
                    // ExecuteScalar returns the first column of the newest row, or null when there
                    // are no rows; in that case "" is returned.
                    return sqlCommand.ExecuteScalar() == null ? "" : sqlCommand.ExecuteScalar().ToString();
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return "";
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Stops every runner created by RunStartupMacrosAndDiaryJobsDetection. Setting the array
        /// to null makes a second call do nothing.
        /// </summary>
        private void CloseMacrosStartedAtStartUp()
        {
            // Close macros started at start-up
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
        /// Called from the open dialog. It stops startup macros and asks each MDI child to close,
        /// then cancels the open if any child stays open, for example because it refused to close.
        /// </summary>
        private void BeforeOpenDatabase(object sender, RaiseOpenDatabaseEventArgs e)
        {
            // Close any Macros started at start up-
            CloseMacrosStartedAtStartUp();
            // MdiChildren returns an array, so closing children inside the loop does not change
            // the sequence being walked.
            foreach (Form childForm in this.MdiChildren)
            {
                childForm.Close();
                
            }
            if (this.MdiChildren.Count() != 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies the stored menu layout for whatever key the fields hold at load, syncs the
        /// multi-window menu item, places the task panel and bars, and runs the startup jobs only
        /// if the connection that fits the database edition is open.
        /// </summary>
        private void ForMain_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetMainFormMenuAndToolStrip(this, (IsNetworkDatabase ? "Netwirk/" : "Local/") + DBName + "/" + User, MyORIS_Interface, ref MultipleMDIChild, CustomToolStrip, CustomButtoms, ActiveDatabase.TaskMenu, toolStripPanel1, toolStripPanel2, toolStripPanel3, toolStripPanel4);
            SetButtonCatcher();
            MultiMDIToolStripMenuItem.Checked = MultipleMDIChild;
            TaskSetPanelStartPosition();
            GetBarsView();
            if ((ActiveDatabase.isDBCompactEdition && ActiveDatabase.DBCeConnection.State == System.Data.ConnectionState.Open) || (!ActiveDatabase.isDBCompactEdition && ActiveDatabase.DBConnection.State == System.Data.ConnectionState.Open))
            {
                RunStartupMacrosAndDiaryJobsDetection();
            }
        }      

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
        /// Records whether any child was maximized in the "MDI Window State" setting before closing
        /// them, since no child is left to inspect afterwards.
        /// </summary>
        private void closeAllWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            CloseMacrosStartedAtStartUp();
            bool WasMaximized=false;
            foreach (Form child in MdiChildren)
            {
                if (child.WindowState == FormWindowState.Maximized)
                {
                    WasMaximized = true;
                    break;
                }                 
            }
            if (WasMaximized)
            {
                MyVELVETRO_Tools.SetSetting("Main form", "MDI Window State", FormWindowState.Maximized.ToString(),MyORIS_Interface);
                
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("Main form", "MDI Window State", FormWindowState.Normal.ToString(), MyORIS_Interface);
            }

            foreach (Form child in MdiChildren)
            {
                child.Close();
            } 
            Cursor.Current = Cursors.Default;
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Reads the item's Checked state after the click and stores it as the multiple-window
        /// setting.
        /// </summary>
        private void MultMDIToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
            MultipleMDIChild = MultiMDIToolStripMenuItem.Checked;
            MyVELVETRO_Tools.SetSetting("Main form", "MDI Window multiple open", MultipleMDIChild.ToString(), MyORIS_Interface);
        }

        /// <summary>
        /// Brings an MDI child to the front by hiding it, raising it and showing it again; any
        /// other form is just activated.
        /// </summary>
        private void acivateForm(System.Windows.Forms.Form childs)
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
        /// Opens or reuses a child window. OA_StylesID selects a group browser, Form_Name selects a
        /// named form in DLL_Name, and View_Name selects a view browser, in that order of priority.
        /// </summary>
        private void ActivateMDIChildForm(String DLL_Name,String Form_Name,String View_Name,String ViewBrowsHeaderText,String OA_StylesID, String GUID)         
        {
            
            if (MultipleMDIChild == false)
            {
                foreach (Form frm in this.MdiChildren)
                {
                    if (!frm.IsDisposed)
                    {
                        // The && tests bind before the ||, so a child matches by its own form
                        // name, by "FormViewBrows/" plus the view, or by "FormGroupBrows/" plus
                        // the header, each only when that parameter is non-empty.
                        if (Form_Name != "" && frm.Name == Form_Name || View_Name != "" && frm.Name == "FormViewBrows/" + View_Name || OA_StylesID != "" && frm.Name == "FormGroupBrows/" + ViewBrowsHeaderText)
                        {
                            // When the match is the only child, the method returns without
                            // reactivating it.
                            if (MdiChildren.Count() != 1)
                            {
                                acivateForm(frm);
                            }
                            return;
                        }
                    }
                }
            }

            string CurrMyex = System.Windows.Forms.Application.StartupPath;

            if (OA_StylesID.Trim() != "")
            {
                // A missing DLL ends the call silently, with no message.
                if (!(System.IO.File.Exists(CurrMyex + "\\" + "VELVETRO" + ".dll")))
                {
                    return;
                }

                Assembly assembly = Assembly.LoadFile(CurrMyex + "\\" + "VELVETRO" + ".dll");

                // GetType returns null for an unknown name. CreateInstance then throws, both tries
                // fail, and the message box is shown.
                Type type = assembly.GetType("VELVETRO.FormGroupBrows");

                try
                {
                    MyForm = Activator.CreateInstance(type, new object[] { OA_StylesID, DLL_Name, ViewBrowsHeaderText, ActiveDatabase, MyORIS_Interface }) as Form;
                    if (MyForm != null)
                    {
                        MyForm.MdiParent = this;
                        MyForm.Show();
                    }
                }
                catch
                {
                    // The fallback puts ViewBrowsHeaderText after ActiveDatabase and shows the
                    // form without an MDI parent.
                    try
                    {
                        MyForm = Activator.CreateInstance(type, new object[] { OA_StylesID, DLL_Name, ActiveDatabase, ViewBrowsHeaderText, MyORIS_Interface }) as Form;

                        if (MyForm != null)
                        {
                            MyForm.Show();
                        }
                    }
                    catch (Exception myExc)
                    {
                        MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Cant't call MDI form. Check parameters.</T>\n" + myExc.Message, MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Attention!", MyORIS_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                return;
            }

            if (Form_Name.Trim() != "")
            {
                // The DLL file name and the namespace of the form type are both taken from
                // DLL_Name, e.g. "Sales" loads Sales.dll and its type Sales.FormOrders.
                if (!(System.IO.File.Exists(CurrMyex + "\\" + DLL_Name.Trim() + ".dll")))
                {
                    return;
                }

                Assembly assembly = Assembly.LoadFile(CurrMyex + "\\" + DLL_Name.Trim() + ".dll");

                Type type = assembly.GetType(DLL_Name.Trim() + "." + Form_Name.Trim());

                try
                {
                    // As a C# call with these three arguments: the constructor that takes just them, or else the one whose
                    // further parameters are optional, with their defaults.
                    object[] Arguments = new object[] { OAFormShowModeENUM.MDIChildForm, ActiveDatabase, MyORIS_Interface };
                    MyForm = (type.GetConstructor(Type.GetTypeArray(Arguments)) != null ? Activator.CreateInstance(type, Arguments) : Activator.CreateInstance(type, BindingFlags.OptionalParamBinding | BindingFlags.Public | BindingFlags.Instance | BindingFlags.CreateInstance, null, Arguments, null)) as Form;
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
                        // The fallback constructor takes only the database and the interface, and
                        // the form it creates is shown as a standalone window.
                        MyForm = Activator.CreateInstance(type, new object[] { ActiveDatabase, MyORIS_Interface }) as Form;

                        if (MyForm != null)
                        {
                            MyForm.Show();
                        }
                    }
                    catch (Exception myExc)
                    {
                        MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Cant't call MDI form. Check parameters.</T>\n" + myExc.Message, MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Attention!", MyORIS_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                if (View_Name.Trim() != "")
                {
                    
                    if (!(System.IO.File.Exists(CurrMyex + "\\" + "VELVETRO" + ".dll")))
                    {
                        return;
                    }

                    Assembly assembly = Assembly.LoadFile(CurrMyex + "\\" + "VELVETRO" + ".dll");

                    Type type = assembly.GetType("VELVETRO.FormViewBrows");

                    try
                    {
                        // The browser is created with the view, DLL, header and GUID, followed by
                        // two empty strings; the fallback below again opens a standalone form.
                        MyForm = Activator.CreateInstance(type, new object[] { OAFormShowModeENUM.MDIChildForm, ActiveDatabase, MyORIS_Interface, View_Name, DLL_Name, ViewBrowsHeaderText, GUID, "", "" }) as Form;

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
                            MyForm = Activator.CreateInstance(type, new object[] { ActiveDatabase, MyORIS_Interface }) as Form;

                            if (MyForm != null)
                            {
                                MyForm.Show();
                            }
                        }
                        catch (Exception myExc)
                        {
                            MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Cant't call MDI form. Check parameters.</T>\n" + myExc.Message, MyORIS_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Attention!", MyORIS_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
        }
    }
}
