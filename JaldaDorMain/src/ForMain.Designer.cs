namespace JaldaDor
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using BralaDex;
    using System.IO;
    using OA_InterfaceOptions;

    public partial class ForMain : Form
    {
        #region ==== Protected Methods ====
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region ==== Private Methods ====
        private void BeforeCreateDatabase(object sender, RaiseCreateDatabaseEventArgs e)
        {
            CloseMacrosStartedAtStartUp();
            foreach (Form f in this.MdiChildren)
            {
                f.Close();
            }
            if (this.MdiChildren.Length != 0)
            {
                e.Cancel = true;
            }
        }
        //=====================================
        private void BeforeCreateDatabaseWOB(object sender, RaiseCreateDatabaseWOBEventArgs e)
        {
            foreach (Form f in this.MdiChildren)
            {
                f.Close();
            }
            if (this.MdiChildren.Length != 0)
            {
                e.Cancel = true;
            }
        }
        //========================================
        private void networkToolStripMenuItem_Click(object sender, EventArgs e)
        {
          
            FormConnectToDatabase F = new FormConnectToDatabase(-1, null, null, MyORIS_Interface);
            F.RaiseConnectDatabase += new RaiseConnectDatabaseEventHandler(BeforeConnebtDatabase);
            if (F.ShowDialog() == DialogResult.OK)
            {
                MyVELVETRO_Tools.SetSetting("CurrentDB", "SQLServerName", F.SQLServer, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "DatabaseName", F.DatabaseName, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "IsNetworkDatabase", "True", MyORIS_Interface);
                int CurrentRowInNetworkDB = F.CurrentRowInNetworkDB;
                MyVELVETRO_Tools.SetSetting("CurrentDB", "CurrentRowInNetworkDB", CurrentRowInNetworkDB.ToString(), MyORIS_Interface);

                IsNetworkDatabase = true;
                SQLServer = F.SQLServer;
                DBName = F.DatabaseName;
                UseWindowsAuthentication = F.UseWindowsAuthentication;
                DatabaseUserName = F.DatabaseUserName;
                DatabaseUserPassword = F.DatabaseUserPassword;
                User = "sa";
                ConnectionString = F.ConnectionString;
                this.DBREconection(true, false);
            }
        }

        private void BeforeConnebtDatabase(object sender, RaiseConnectDatabaseEventArgs e)
        {
            CloseMacrosStartedAtStartUp();
            foreach (Form f in this.MdiChildren)
            {
                f.Close();
            }
            if (this.MdiChildren.Length != 0)
            {
                e.Cancel = true;
            }
        }
        //=====================================
        private void BeforeConnebtDatabaseFromWOB(object sender, RaiseConnectDatabaseFromWOBEventArgs e)
        {
            CloseMacrosStartedAtStartUp();
            foreach (Form f in this.MdiChildren)
            {
                f.Close();
            }
            if (this.MdiChildren.Length != 0)
            {
                e.Cancel = true;
            }
        }
        //=========================================
        private string GetExportDirectoryName()
        {
            String StrOut = MyVELVETRO_Tools.GetSetting("CurrentExportImport", "MacroDictionary", "", MyORIS_Interface, true);
            if (StrOut == "")
            {
                StrOut = Application.StartupPath + @"\DataExport";
                if (!Directory.Exists(StrOut))
                {
                    try
                    {
                        Directory.CreateDirectory(StrOut);
                    }
                    catch 
                    {
                        StrOut = Application.StartupPath;
                    }
                }
            }
            return StrOut;
        }
        //======
       
        private void rinMacroFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String MacroName = "";
            OpenFileDialog MyOpenFileDialog = new OpenFileDialog();
            MyOpenFileDialog.InitialDirectory = MyVELVETRO_Tools.GetSetting("CurrentExportImport", "MacroDictionary", GetExportDirectoryName(), MyORIS_Interface, true);
            MyOpenFileDialog.FileName = MacroName;
            MyOpenFileDialog.Title = "Import JaldaDor Macro.";
            MyOpenFileDialog.Filter = "JaldaDor Macro file|*.oam";
            MyOpenFileDialog.CheckFileExists = false;
            if (MyOpenFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                MyVELVETRO_Tools.SetSetting("CurrentExportImport", "MacroDictionary", Path.GetDirectoryName(MyOpenFileDialog.FileName), MyORIS_Interface);
                IxsaLor.ClassRunMacro RunMacro = new IxsaLor.ClassRunMacro();
                RunMacro.RunMacroByName(ActiveDatabase, MyORIS_Interface, MyOpenFileDialog.FileName, true);
            }
        }
        //===============
        private void localFromJaldaDor5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
            FormCreateDatabaseFromWOB F = new FormCreateDatabaseFromWOB(ActiveDatabase, MyORIS_Interface);
            F.RaiseCreateDatabaseWOB += new RaiseCreateDatabaseWOBEventHandler(BeforeCreateDatabaseWOB);
            if (F.ShowDialog() == DialogResult.OK)
            {
                MyVELVETRO_Tools.SetSetting("CurrentDB", "DatabaseName", F.DatabaseName, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "IsNetworkDatabase", "False", MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "CurrentRowInNetworkDB", "0", MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "UserName/Local/" + F.DatabaseName, F.UserName, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "UserName", F.UserName, MyORIS_Interface);
                
                IsNetworkDatabase = false;
                DBName = F.DatabaseName;
                User = F.UserName;
                DatabaseUserName = "სისტემის ადმინისტრატორი";
                this.DBREconection(true, false);
            }
        }
        //==============
        private void BackuptoolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormBackUp MyfForm = new FormBackUp(MyORIS_Interface, ActiveDatabase.EvaluationCopy, true, null);
            MyfForm.ShowDialog();
        }
        //=================
        private void RestoretoolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool NeedReopen = false;
            FormRestore MyfForm = new FormRestore(MyORIS_Interface);
            MyfForm.ShowDialog();
            if (MyfForm.CENeedReopen)
            {
                NeedReopen = true;
            }
            if (NeedReopen)
            {
                ActiveDatabase.TaskMenu.Clear();
                TaskMenuForPanel.Clear();
                dataTreeGridViewTasks.RefreshGrid();
                tasksToolStripMenuItem.DropDownItems.Clear();
                closeAllWindowToolStripMenuItem_Click(sender, e);
                openExistingDataBaseToolStripMenuItem_Click( sender,  e);
            }
         }
        //========================================
        private void MakeConnection()
        {
            int MaxDatabaseSize = MyGalmeBex.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxDatabaseSize", "4091", MyORIS_Interface, true));
            int MaxBufferSize = MyGalmeBex.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxBufferSize", "0", MyORIS_Interface, true));
            if (ActiveDatabase.DatabaseConnection(DBName, ActiveDatabase.OA_UserName, ActiveDatabase.OA_UserPassword, true, true, MaxDatabaseSize, MaxBufferSize, true, false, "", "") == false)
            {
                if (ActiveDatabase.Error_IsErrorNumberExists(50001) != -1)
                {
                    ShowHASPDetectionForm();
                    ActiveDatabase.ErrorClear();
                    return;
                }
                MyMelroRo_Tools.UpgradeAfterDatabaseConnectionCE(ActiveDatabase, MyORIS_Interface, DBName, ActiveDatabase.OA_UserName, ActiveDatabase.OA_UserPassword, true, true, MaxDatabaseSize, MaxBufferSize, true, false, "");
            }
        }
        //========================================
        
        private void networkCopyJaldaDor5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormConnectToDatabaseFromWOB F = new FormConnectToDatabaseFromWOB(ActiveDatabase,MyORIS_Interface);
            F.RaiseConnectDatabaseFromWOB += new RaiseConnectDatabaseFromWOBEventHandler(BeforeConnebtDatabaseFromWOB);
            if (F.ShowDialog() == DialogResult.OK)
            {
                MyVELVETRO_Tools.SetSetting("CurrentDB", "SQLServerName", F.SQLServer, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "DatabaseName", F.DatabaseName, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "IsNetworkDatabase", "True", MyORIS_Interface);
                int CurrentRowInNetworkDB = F.CurrentRowInNetworkDB;
                MyVELVETRO_Tools.SetSetting("CurrentDB", "CurrentRowInNetworkDB", CurrentRowInNetworkDB.ToString(), MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "UserName/Network/" + F.DatabaseName, F.UserName, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentDB", "UserName", F.UserName, MyORIS_Interface);

                IsNetworkDatabase = true;
                SQLServer = F.SQLServer;
                DBName = F.DatabaseName;
                UseWindowsAuthentication = F.UseWindowsAuthentication;
                DatabaseUserName = F.DatabaseUserName;
                DatabaseUserPassword = F.DatabaseUserPassword;
                User = F.UserName;
                this.DBREconection(true, false);
            }
        }
        
        private void remoteAssistanseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessStartInfo ProcessInf = new ProcessStartInfo("TeamviewerStarter.exe");
            Process MyProcess = new Process();
            MyProcess.StartInfo = ProcessInf;
            MyProcess.Start();
        }
       
        private void InterfaceOptionsCatcher(object sender, GetInterfaceOptionsEventArgs e)
        {
            this.RefreshGridAllMDIChiled();
        }

        private void ForMain_Activated(object sender, EventArgs e)
        {
            if (this.TansactionHasBeenPerformed != ActiveDatabase.TansactionHasBeenPerformed)
            {
                this.TansactionHasBeenPerformed = ActiveDatabase.TansactionHasBeenPerformed;
                if (this.ActiveDatabase.isDBCompactEdition == true)
                {
                    this.RefreshGridAllMDIChiled();
                }
                else
                {
                    if (bool.Parse(MyVELVETRO_Tools.GetSetting("CurrentSettings", "ReflectAnaliticalPeriodInOpenedForms/" + DBName, "false", MyORIS_Interface, false)) == true)
                    {
                        this.RefreshGridAllMDIChiled();
                    }
                }
            }
        }
        //================
        
        private void newsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormNews myForm = new FormNews(MyORIS_Interface);
            myForm.Show();
        }
       
        private void videoLessonsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String Language = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyORIS_Interface, true);
            switch (Language)
            {
                case "ka-GE":
                    System.Diagnostics.Process.Start("https://accounting-help.example/ka/video-lessons");
                    break;
                default:
                    System.Diagnostics.Process.Start("https://accounting-help.example/en/video-lessons");
                    break;
            }
        }
      
        private void quickStartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormQuickStart MyfForm = new FormQuickStart(MyORIS_Interface, MyORIS_Interface.LanguageAbreviation);
            MyfForm.Show();
        }
        
        private void copyOfLocalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormCopyOfLocal MyfForm = new FormCopyOfLocal(MyORIS_Interface, this.ActiveDatabase.EvaluationCopy);
            MyfForm.OwnerApp = this.ActiveDatabase.OwnerApp;
            MyfForm.ShowDialog();
        }
       
        private void copyOfNetworkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormCopyOfNetwork MyfForm = new FormCopyOfNetwork(MyORIS_Interface, this.ActiveDatabase.EvaluationCopy);
            MyfForm.OwnerApp = this.ActiveDatabase.OwnerApp;
            MyfForm.ShowDialog();
        }
        //====
        private void restoreFormsStartPositionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClassGalmeBex MyORIS_Tools = new ClassGalmeBex();
            MyORIS_Tools.ClearFormPosition(MyORIS_Interface);
            if (TaskPanelIsClosed == true)
            {
                TaskPanelIsClosed = false;
            }
            else
            {
                TaskPanelIsClosed = true;
            }
            this.SetPanelPositionOrWrapIt();
        }
        //================
        private void networkConvertFromOrisManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // FormCopyOfManager, a screen of another version, is not in this build (see README); the item stays hidden.
            // FormCopyOfManager myfForm = new FormCopyOfManager(MyORIS_Interface, ActiveDatabase.EvaluationCopy);
            // myfForm.ShowDialog();
        }
        //=========================
        
        private void messagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessagesDetection MyMessagesDetection = new MessagesDetection();
            MyMessagesDetection.AfterReceiveMessages += new AfterReceiveMessagesEventHandler(AfterReceiveMessagesCount);
            MyMessagesDetection.Detection(MyORIS_Interface, ActiveDatabase, true);
        }

        private void AfterReceiveMessagesCount(object sender, AfterReceiveMessagesEventArgs e)
        {
            int CurrentCharSpace = messagesToolStripMenuItem.Text.IndexOf(" (");
            if (CurrentCharSpace != -1)
            {
                messagesToolStripMenuItem.Text = messagesToolStripMenuItem.Text.Substring(0, CurrentCharSpace);
            }
            
            if (e.Count != 0)
            {
                messagesToolStripMenuItem.Text = messagesToolStripMenuItem.Text + " (" + e.Count + ")";
            }
        }

        //============================================
        private bool WindowsUpdateNeedsRestartComputer()
        {
            try
            {
                // The class by its ProgID (CLSID C01B9BA0-BEA7-41BA-B604-D0A36F469133): where COM is missing (Mono) that
                // throws into the catch below, while an object made by CLSID there ends the process.
                WUApiLib.ISystemInformation oSystemInfo =
                    (WUApiLib.SystemInformation)Activator.CreateInstance(
                    Type.GetTypeFromProgID("Microsoft.Update.SystemInfo", true));

                if (oSystemInfo.RebootRequired)
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "<T>Windows Update requires a computer restart.</T>\n\n<T>Continuing to do so may result in unexpected errors!</T>", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }

                oSystemInfo = null;
                
            }
            catch 
            {
            }

            return true;
        }
        //_========================================

        private void questionAndAnswerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String Language = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyORIS_Interface, true);
            switch (Language)
            {
                case "ka-GE":
                    System.Diagnostics.Process.Start("https://accounting-help.example/ka/faq");
                    break;
                default:
                    System.Diagnostics.Process.Start("https://accounting-help.example/en/faq");
                    break;
            }
        }

        private void documentationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String Language = MyVELVETRO_Tools.GetSetting("Main form", "Current language", "ka-GE", MyORIS_Interface, true);
            switch (Language)
            {
                case "ka-GE":
                    System.Diagnostics.Process.Start("https://accounting-help.example/ka/textbook");
                    break;
                default:
                    System.Diagnostics.Process.Start("https://accounting-help.example/en/textbook");
                    break;
            }
        }

        //=============
        private void licenseManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.ActiveDatabase.EvaluationCopy == true)
            {
                String MyLicense = MyVELVETRO_Tools.GetRegistry("DemoLicense", "", true);
                FormLicenseType myForm = new FormLicenseType(MyORIS_Interface,MyLicense,false);
                myForm.ShowDialog();
                return;
            }
            FormHASPProperties myForm1 = new FormHASPProperties(MyORIS_Interface, ActiveDatabase);
            myForm1.Owner = this;
            myForm1.Show();
        }
        #endregion
    }
}
