/*
 * Provides helpers for a WinForms program: single-value and binary reads over SQL Server and SQL
 * Server Compact connections, a table-existence check, file-name validation, and a reset of saved
 * form layouts. It also checks that only one Windows user runs the program across install folders.
 * For that check, a folder list is kept in the local-machine registry with every character shifted
 * by 2, and each folder holds a one-line text file naming the user. After a successful check, the
 * file for the running folder stays open in SheardFileStream. Most failures are swallowed and
 * turned into false, "" or null, and the shared-file helpers leave their last message in
 * ErrorCommand.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Data.SqlClient;

namespace JaldaDor
{
    class ClassGalmeBex
    {
        /// <summary>
        /// CheckWindowsOtherUser clears this, and the shared-file helpers fill it, with the file
        /// path removed from exception messages.
        /// </summary>
        public string ErrorCommand = "";
        /// <summary>
        /// Holds the reader from the last ReadSheardFile call; when that call locks, the reader
        /// stays open so the file stays in use.
        /// </summary>
        private StreamReader SheardFileStream;
        /// <summary>
        /// These two helpers belong to this object and are disposed only through Dispose().
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private ClassInterfaceDB MyClassInterfaceDB = new ClassInterfaceDB();
       /// <summary>
       /// Only CeDatabaseConnection sets this field; CheckWindowsOtherUser declares a local of the
       /// same name instead.
       /// </summary>
       private string thisPath;

        #region "Public functions"
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// With disposing false nothing is released, since the class holds nothing beyond the two
        /// managed helpers.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                MyVELVETRO_Tools.Dispose();
                MyClassInterfaceDB.Dispose();
            }
        }

        // retrun true if table is exists
        public bool IsTableExists(string TableName, SqlConnection Con)
        {
            // object_id yields NULL for an unknown name, so the count is 0 and the method returns
            // false.
            string sqlStr = "SELECT count(*) as IsExists FROM dbo.sysobjects where id = object_id(@ObjectName)";
            SqlCommand MyCommand = new SqlCommand(sqlStr, Con);
            // The name is wrapped into a dbo-qualified form, for example "Orders" becomes
            // "[dbo].[Orders]".
            MyCommand.Parameters.AddWithValue("@ObjectName", "[dbo].[" + TableName + "]");
            int returnValue = 0;
            try
            {
                Object TmpOb = MyCommand.ExecuteScalar();
                if (TmpOb == null)
                    return false;
                returnValue = (int)TmpOb;
                // Only a count of exactly 1 counts as existing.
                if (returnValue != 1)
                    return false;
            }
            catch (Exception err)
            {
                // Query errors are shown to the user and reported as a missing table.
                MessageBox.Show(err.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Closes the caller's connection, then replaces it through ref with a new open one; for
        /// "Main" the file is StartupPath\Data\Main.sdf.
        /// </summary>
        public bool CeDatabaseConnection(ref SqlCeConnection pConnection, string DatabaseName)
        {
            // This call sits outside the try, so a null connection throws to the caller.
            pConnection.Close();
            try
            {
                thisPath = Application.StartupPath;
                string MyConnect = thisPath + @"\Data\" + DatabaseName + @".sdf";
                pConnection = new SqlCeConnection(@"Data Source = " + MyConnect);
                pConnection.Open();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds the SELECT by joining the given strings, leaving out WHERE when WHEREstring is
        /// empty, and returns the first column of the first row as text. With no rows ExecuteScalar
        /// returns null and the ToString call throws; that and any other error end in "".
        /// </summary>
        public string GetValue(string ValueFieldName, string TableName, string WHEREstring, SqlConnection DBConnection)
        {
            string returnValue = "";
            try
            {
                SqlCommand myCommand;
                if (WHEREstring != "")
                {
                    myCommand = new SqlCommand("SELECT  " + ValueFieldName + " FROM " + TableName + " WHERE " + WHEREstring, DBConnection);
                }
                else
                {
                    myCommand = new SqlCommand("SELECT  " + ValueFieldName + " FROM " + TableName, DBConnection);
                }
                Object TmpOb = myCommand.ExecuteScalar().ToString();
                if (TmpOb == null)
                    return returnValue;
                returnValue = TmpOb.ToString();
            }
            catch
            {
            }
            return returnValue;
        }
        /// <summary>
        /// Same as the SQL Server overload, over a SQL Server Compact connection.
        /// </summary>
        public string GetValue(string ValueFieldName, string TableName, string WHEREstring, SqlCeConnection DBConnection)
        {
            string returnValue = "";
            try
            {
                SqlCeCommand myCommand;
                if (WHEREstring != "")
                {
                    myCommand = new SqlCeCommand("SELECT  " + ValueFieldName + " FROM " + TableName + " WHERE " + WHEREstring, DBConnection);
                }
                else
                {
                    myCommand = new SqlCeCommand("SELECT  " + ValueFieldName + " FROM " + TableName, DBConnection);
                }
                Object TmpOb = myCommand.ExecuteScalar().ToString();
                if (TmpOb == null)
                    return returnValue;
                returnValue = TmpOb.ToString();
            }
            catch
            {
            }
            return returnValue;
        }
        /// <summary>
        /// Reads the whole binary value of the first row through a second connection opened from
        /// the same connection string, so the reader does not tie up the caller's connection.
        /// Errors while opening or executing reach the caller; only the byte reads are guarded.
        /// </summary>
        public byte[] GetValueBinary(string ValueFieldName, string TableName, string WHEREstring, SqlConnection DBConnection)
        {
            SqlConnection DBConnection1 = new SqlConnection();
            DBConnection1.ConnectionString = DBConnection.ConnectionString;
            DBConnection1.Open();
            SqlCommand TmpCommand;
            byte[] BinaryValue;
            if (WHEREstring != "")
                TmpCommand = new SqlCommand("SELECT  " + ValueFieldName + " FROM " + TableName + " WHERE " + WHEREstring, DBConnection1);
            else
                TmpCommand = new SqlCommand("SELECT  " + ValueFieldName + " FROM " + TableName, DBConnection1);
            SqlDataReader MyDataReader = TmpCommand.ExecuteReader();
            MyDataReader.Read();
            try
            {
                // GetBytes with a null buffer returns the field length; for a 1024-byte value the
                // array gets 1024 bytes, and the second call copies all of them. With no row or a
                // NULL value it throws, and the method returns null.
                long startpos = MyDataReader.GetBytes(0, 0, null, 0, 0);
                BinaryValue = new byte[startpos];
                MyDataReader.GetBytes(0, 0, BinaryValue, 0, (int)startpos);
            }
            catch
            {
                DBConnection1.Close();
                return null; ;
            }
            DBConnection1.Close();
            return BinaryValue;
        }
        /// <summary>
        /// Same as the SQL Server overload, over a SQL Server Compact connection.
        /// </summary>
        public byte[] GetValueBinary(string ValueFieldName, string TableName, string WHEREstring, SqlCeConnection DBConnection)
        {
            SqlCeConnection DBConnection1 = new SqlCeConnection();
            DBConnection1.ConnectionString = DBConnection.ConnectionString;
            DBConnection1.Open();
            SqlCeCommand TmpCommand;
            byte[] BinaryValue;
            if (WHEREstring != "")
                TmpCommand = new SqlCeCommand("SELECT  " + ValueFieldName + " FROM " + TableName + " WHERE " + WHEREstring, DBConnection1);
            else
                TmpCommand = new SqlCeCommand("SELECT  " + ValueFieldName + " FROM " + TableName, DBConnection1);
            SqlCeDataReader MyDataReader = TmpCommand.ExecuteReader();
            MyDataReader.Read();
            try
            {
                long startpos = MyDataReader.GetBytes(0, 0, null, 0, 0);
                BinaryValue = new byte[startpos];
                MyDataReader.GetBytes(0, 0, BinaryValue, 0, (int)startpos);
            }
            catch
            {
                DBConnection1.Close();
                return null; ;
            }
            DBConnection1.Close();
            return BinaryValue;
        }
        /// <summary>
        /// Returns true when FileName has no characters that are invalid in file names.
        /// InvalidChars lists each bad character, followed by a space, once per occurrence;
        /// "a&lt;b&gt;c" gives "&lt; &gt; " and false.
        /// </summary>
        public bool CheckInvalidFileNameChars(string FileName, out string InvalidChars)
        {
            InvalidChars = "";
            Char[] invalidFileChars = Path.GetInvalidFileNameChars();
            int index = 0;
            while ((index = FileName.IndexOfAny(invalidFileChars, index)) != -1)
            {
                InvalidChars = InvalidChars + FileName[index] + " ";
                // Steps past the match so the search goes on after it instead of finding it again.
                index++;
            }
            if (InvalidChars == "")
                return true;
            return false;
        }
        /// <summary>
        /// After a Yes answer, deletes the child option rows of the level-0 sections for form
        /// options, grid style, current filter and current sort. The two registry subtrees below
        /// are removed whatever the answer.
        /// </summary>
        public void ClearFormPosition(OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface)
        {
            if (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Restore forms start positions", "<T>By this action you will delete last positions and sizes of forms.  Also last saved grid styles, filter and sort will be deleted. Task menu bar positions will be resetted.</T>\n\n" +
                                                    "<T>Are you sure?</T>", "JaldaDor", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                try
                {
                    SqlCeCommand TmpCommand = new SqlCeCommand("DELETE [SystemOptions] WHERE [ParentID] IN (SELECT [SystemOptionsID] FROM [SystemOptions] WHERE [Level]=0 AND ([SectionName] = N'Form options' OR [SectionName] = N'Grid style' OR [SectionName] = N'CurrentFilter' OR [SectionName] = N'CurrentSort'))", MyDORVOTRO_Interface.InterfaceDBConnection);
                    // ExecuteScalar only runs the DELETE here; its result and any error are
                    // ignored.
                    TmpCommand.ExecuteScalar();
                }
                catch
                {
                }
            }
            try
            {
                string KeyName = "Software\\Developer Express\\XtraPrinting";
                // OpenSubKey returns null when the key is absent; the call on null then throws and
                // is caught, so a missing key is skipped.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyName, true))
                {
                    key.DeleteSubKeyTree("FormLayoutData", false);
                }
            }
            catch
            { }

            try
            {
                string KeyName = "Software\\Developer Express\\XtraReports";
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyName, true))
                {
                    key.DeleteSubKeyTree("XRDesignFormData", false);
                }
            }
            catch
            { }

        }
        /// <summary>
        /// Returns true when the current Windows user may go on. First it visits every folder
        /// listed in the registry except this one, and a shared file there naming another user, or
        /// one that can't be read, must be deletable. Then this folder's file must name the current
        /// user, or be rewritten so it does, and it is left open.
        /// </summary>
        public bool CheckWindowsOtherUser()
        {
            string thisWindowsUser = Environment.UserName;
            string PrevWindowsUser = "";
            ErrorCommand = "";
            // From where is called
            string thisPath = Application.StartupPath;
            // File to shear
            string NewSheardFile = thisPath + "\\" + "OA_.txt";
            // Foleders where is/was OA
            string FoldersStr = EasyDecript(GetRegistry("LL", "", false, "HKEY_LOCAL_MACHINE\\SOFTWARE", "OA"));
            // The list is "|"-separated, so "C:\A|D:\B" yields two folders.
            string[] Folders = FoldersStr.Split('|');
            bool OAFolderIsInList = false;
            foreach (string FolderPath in Folders)
            {
                string SheardFile = FolderPath + "\\" + "OA_.txt";
                // Folders are compared without regard to case; a match with the running folder is
                // only noted and not checked.
                if (thisPath.ToUpper() != FolderPath.ToUpper())
                {
                    if (File.Exists(SheardFile))
                    {
                        // A file that stays in use because another instance holds it open can't be
                        // deleted, so the whole check fails.
                        if (!ReadSheardFile(SheardFile, thisWindowsUser, false, ref PrevWindowsUser))
                        {
                            if (!DeleteSheardFile(SheardFile, PrevWindowsUser))
                                return false;
                        }
                    }
                }
                else
                    OAFolderIsInList = true;
            }
            // Check this folder after all of them
            if (File.Exists(NewSheardFile))
            {
                // The same user already owns this folder, so LockFile true keeps the reader open
                // and the check ends here.
                if (ReadSheardFile(NewSheardFile, thisWindowsUser, true, ref PrevWindowsUser))
                {
                    if (!OAFolderIsInList)
                        SetRegistry("LL", EasyEncript(FoldersStr == "" ? thisPath : FoldersStr + "|" + thisPath), "HKEY_LOCAL_MACHINE\\SOFTWARE", "OA");
                    return true;
                }
                // Prepare to testing once more
                if (!DeleteSheardFile(NewSheardFile, PrevWindowsUser))
                    return false;
                if (!WriteSheardFile(NewSheardFile, thisWindowsUser))
                    return false;
            }
            else
            {
                if (!WriteSheardFile(NewSheardFile, thisWindowsUser))
                    return false;
            }
            // Check once more
            if (!ReadSheardFile(NewSheardFile, thisWindowsUser, true, ref PrevWindowsUser))
                return false;
            if (!OAFolderIsInList)
                SetRegistry("LL", EasyEncript(FoldersStr == "" ? thisPath : FoldersStr + "|" + thisPath), "HKEY_LOCAL_MACHINE\\SOFTWARE", "OA");
            return true;
        }
        #endregion

        #region "Private functions"
        /// <summary>
        /// Chooses the key path: with an empty KeyName it is HKEY_CURRENT_USER\JaldaDor, with an
        /// empty VarName it is KeyName\JaldaDor, and otherwise it is KeyName\VarName. A missing key
        /// or value, a null or empty value, or a value that is not a string yields DefaultValue,
        /// which is also written when CreateIfNotExists is true.
        /// </summary>
        private string GetRegistry(string ValueName, string DefaultValue = "", bool CreateIfNotExists = false, string KeyName = "", string VarName = "")
        {
            string returnValue = "";
            try
            {
                // Default folder
                if (KeyName == "")
                    returnValue = (string)Registry.GetValue("HKEY_CURRENT_USER\\JaldaDor", ValueName, null);
                else if (VarName == "")
                    returnValue = (string)Registry.GetValue(KeyName + "\\JaldaDor", ValueName, null);
                else
                    returnValue = (string)Registry.GetValue(KeyName + "\\" + VarName, ValueName, null);
            }
            catch
            { }
            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = DefaultValue;
                // Create value
                if (CreateIfNotExists)
                {
                    try
                    {
                        // Default folder
                        if (KeyName == "")
                            Registry.SetValue("HKEY_CURRENT_USER\\JaldaDor", ValueName, DefaultValue);
                        else if (VarName == "")
                            Registry.SetValue(KeyName + "\\JaldaDor", ValueName, DefaultValue);
                        else
                            Registry.SetValue(KeyName + "\\" + VarName, ValueName, DefaultValue);
                    }
                    catch
                    { }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Uses the same path rules as GetRegistry; a failed write, for instance without rights to
        /// the local-machine key, passes without notice.
        /// </summary>
        private void SetRegistry(string ValueName, string Value, string KeyName = "", string VarName = "")
        {
           try
           {
              // Default folder
              if (KeyName == "")
                 Registry.SetValue("HKEY_CURRENT_USER\\JaldaDor", ValueName, Value);
              else if (VarName == "")
                 Registry.SetValue(KeyName + "\\JaldaDor", ValueName, Value);
              else
                 Registry.SetValue(KeyName + "\\" + VarName, ValueName, Value);
           }
           catch
           {  }
        }
        /// <summary>
        /// Succeeds only when the first line of the file equals WinUser, compared with case. An
        /// empty file reads as null and fails. When LockFile is true and the user matches, the
        /// reader stays open in SheardFileStream.
        /// </summary>
        private bool ReadSheardFile(string PathAndFile, string WinUser, bool LockFile, ref string PrerWinUser)
        {
            try
            {
                // Reads as UTF-16, the same encoding WriteSheardFile uses.
                SheardFileStream = new StreamReader(PathAndFile, System.Text.Encoding.Unicode);
                PrerWinUser = SheardFileStream.ReadLine();
                // If same user
                if (PrerWinUser == WinUser)
                {
                    // Cloce file
                    if (!LockFile)
                        SheardFileStream.Close();
                    return true;
                }
                // On a mismatch ErrorCommand names the user found in the file.
                ErrorCommand = "<T>Windows user</T>: " + PrerWinUser;
            }
            catch (IOException err)
            {
                ErrorCommand = err.Message.Replace(PathAndFile, "");
            }
            catch (Exception err)
            {
                ErrorCommand = err.Message.Replace(PathAndFile, "");
            }
            // Every failing path closes the reader, so only a successful locking read keeps the
            // file open.
            if (SheardFileStream != null)
                SheardFileStream.Close();
            return false;
        }
        /// <summary>
        /// Appends the user name as a line, creating the file if it is absent; this writer is a
        /// local variable and is closed before returning.
        /// </summary>
        private bool WriteSheardFile(string PathAndFile, string WinUser)
        {
            try
            {
                StreamWriter SheardFileStream = new StreamWriter(PathAndFile, true, System.Text.Encoding.Unicode);
                SheardFileStream.WriteLine(WinUser);
                SheardFileStream.Close();
            }
            catch (IOException err)
            {
                ErrorCommand = err.Message.Replace(PathAndFile, "");
                return false;
            }
            catch (Exception err)
            {
                ErrorCommand = err.Message.Replace(PathAndFile, "");
                return false;
            }
            return true;
        }
        private bool DeleteSheardFile(string PathAndFile, string PrevWinUser)
        {
            try
            {
                // Fails, and the method returns false, while another process holds the file open.
                File.Delete(PathAndFile);
            }
            catch (IOException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Raises every character code by 2; "C:" becomes "E&lt;".
        /// </summary>
        private string EasyEncript(string sourcestr)
        {
            string returnstr = "";
            for (int i = 0; i < sourcestr.Length; i++)
            {
                int j = Convert.ToInt32(sourcestr[i]);
                char c = Convert.ToChar(j + 2);
                returnstr = returnstr + c;
            }
            return returnstr;
        }
        /// <summary>
        /// Lowers every character code by 2, undoing EasyEncript; a character below code 2 makes
        /// Convert.ToChar throw OverflowException.
        /// </summary>
        private string EasyDecript(string sourcestr)
        {
            string returnstr = "";
            for (int i = 0; i < sourcestr.Length; i++)
            {
                int j = Convert.ToInt32(sourcestr[i]);
                char c = Convert.ToChar(j - 2);
                returnstr = returnstr + c;
            }
            return returnstr;
        }
        #endregion
    }
}
