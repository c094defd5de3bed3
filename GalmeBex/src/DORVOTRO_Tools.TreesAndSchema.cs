/*
 * Walks tree tables that link rows through a ParentID column and mark end nodes in a Leaf column.
 * IDs are gathered into comma-separated strings passed by ref, so recursive calls append to one
 * result. Other methods list tables and columns from the schema, turn passwords into padded byte
 * chains and back, and build ID lists from DataTables or queries. SaveTreeStructure writes
 * reordered tree rows back, and IsRecordExists tests for a record. Methods taking both connection
 * kinds use the local SqlCe connection when it is open and the server one otherwise. The tree
 * walks taking both run each open connection in turn.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SqlServerCe;

namespace GalmeBex
{
    public partial class DORVOTRO_Tools
    {
        #region Methods

        /// <summary>
        /// Adds ID_Value, then, depth first, every descendant that is not a leaf. Only rows with
        /// Leaf 0 are selected and followed, so leaves never appear. Take root 1 with a non-leaf
        /// child 4 whose only child 9 is a leaf: an empty string becomes "1,4".
        /// </summary>
        public void GetProgenyParents(ref string CombineParenIDs, string TableName, string ID_FieldName, string ID_Value, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, int CommandTimeout)
        {
            using (DataTable ReTable6ReadSelect = new DataTable())
            {
                CombineParenIDs = CombineParenIDs + (CombineParenIDs == "" ? "" : ",") + ID_Value;
                // TableName and ID_FieldName are placed in the SQL as given; the result holds only
                // the ID column.
                FillDataTableFromDatabase("SELECT " + ID_FieldName + " FROM " + TableName + " WHERE [ParentID]=" + ID_Value + " AND [Leaf]=0 ", ReTable6ReadSelect, DBCeConnection, CommandTimeout, oCeTrans);
                for (int i = 0; i < ReTable6ReadSelect.Rows.Count; i++)
                {
                    GetProgenyParents(ref CombineParenIDs, TableName, ID_FieldName, ReTable6ReadSelect.Rows[i][ID_FieldName].ToString(), DBCeConnection, oCeTrans, CommandTimeout);
                }
            }
        }

        /// <summary>
        /// Returns true when IDForFindInProgeny is ID_Value itself or any row below it. It searches
        /// child by child and descends only into children whose Leaf is false.
        /// </summary>
        public bool ExistsIDInProgeny(int IDForFindInProgeny, string TableName, string ID_FieldName, int ID_Value, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            if (IDForFindInProgeny == ID_Value) return true;
            using (DataTable SourceDataTable = new DataTable())
            {
                FillDataTableFromDatabase("SELECT " + ID_FieldName + ",[Leaf] FROM " + TableName + " WHERE [ParentID]=" + ID_Value, SourceDataTable, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);

                for (int i = 0; i < SourceDataTable.Rows.Count; i++)
                {
                    // Each child is compared before its own children are searched, so a direct
                    // match returns without further queries.
                    if (IDForFindInProgeny == int.Parse(SourceDataTable.Rows[i][ID_FieldName].ToString()))
                    {
                        return true;
                    }
                    else
                    {
                        // Leaf children are not queried further, which saves one query per end
                        // node.
                        if (GetBooleanValue(SourceDataTable.Rows[i]["Leaf"].ToString()) == false)
                        {
                            if (ExistsIDInProgeny(IDForFindInProgeny, TableName, ID_FieldName, GetIntValue(SourceDataTable.Rows[i][ID_FieldName].ToString()), DBCeConnection, oCeTrans, DBConnection, oTrans, CommandTimeout))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;

        }
        public void GetProgeny(ref string CombinedIDs, string TableName, string ID_FieldName, string ID_Value, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            // The SqlCe walk runs when that connection is open, then the server walk when that one
            // is open; both append to the same CombinedIDs.
            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
            {
                GetProgeny(ref CombinedIDs, TableName, ID_FieldName, ID_Value, DBCeConnection, oCeTrans, CommandTimeout);
            }
            if (DBConnection != null && DBConnection.State == ConnectionState.Open)
            {
                GetProgeny(ref CombinedIDs, TableName, ID_FieldName, ID_Value, DBConnection, oTrans, CommandTimeout);
            }
        }
        /// <summary>
        /// Collects ID_Value and every row beneath it. Non-leaf children are added by the recursive
        /// call's first step, leaf children directly in the loop, so each row appears once in
        /// depth-first order. For root 1 with leaf 2 and non-leaf 3 holding leaf 5, an empty string
        /// becomes "1,2,3,5" when the rows return in that order.
        /// </summary>
        public void GetProgeny(ref string CombinedIDs, string TableName, string ID_FieldName, string ID_Value, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            using (DataTable SourceDataTable = new DataTable())
            {
                CombinedIDs = CombinedIDs + (CombinedIDs == "" ? "" : ",") + ID_Value;
                FillDataTableFromDatabase("SELECT " + ID_FieldName + ",[Leaf] FROM " + TableName + " WHERE [ParentID]=" + ID_Value, SourceDataTable, DBConnection, CommandTimeout, oTrans);
                for (int i = 0; i < SourceDataTable.Rows.Count; i++)
                {
                    if (GetBooleanValue(SourceDataTable.Rows[i]["Leaf"].ToString()) == false)
                    {
                        // Brackets are stripped from the table and field names before recursing,
                        // and the child's column is read by the bare name. This works because the
                        // query returns the column under its bare name whether or not brackets
                        // were given.
                        GetProgeny(ref CombinedIDs, TableName.Replace("[", "").Replace("]", ""), ID_FieldName.Replace("[", "").Replace("]", ""), SourceDataTable.Rows[i][ID_FieldName.Replace("[", "").Replace("]", "")].ToString(), DBConnection, oTrans, CommandTimeout);
                    }
                    else
                    {
                        // Leaf rows are added with a plain comma. CombinedIDs is never empty at
                        // this point, because ID_Value was added first.
                        CombinedIDs = CombinedIDs + "," + SourceDataTable.Rows[i][ID_FieldName.Replace("[", "").Replace("]", "")].ToString();
                    }
                }
            }
        }
        /// <summary>
        /// SqlCe twin of the server walk above, with the same order and rules.
        /// </summary>
        public void GetProgeny(ref string CombinedIDs, string TableName, string ID_FieldName, string ID_Value,  SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, int CommandTimeout)
        {
            using (DataTable SourceDataTable = new DataTable())
            {
                CombinedIDs = CombinedIDs + (CombinedIDs == "" ? "" : ",") + ID_Value;
                FillDataTableFromDatabase("SELECT " + ID_FieldName + ",[Leaf] FROM " + TableName + " WHERE [ParentID]=" + ID_Value, SourceDataTable, DBCeConnection, CommandTimeout, oCeTrans);
                for (int i = 0; i < SourceDataTable.Rows.Count; i++)
                {
                    if (GetBooleanValue(SourceDataTable.Rows[i]["Leaf"].ToString()) == false)
                    {
                        GetProgeny(ref CombinedIDs, TableName.Replace("[", "").Replace("]", ""), ID_FieldName.Replace("[", "").Replace("]", ""), SourceDataTable.Rows[i][ID_FieldName.Replace("[", "").Replace("]", "")].ToString(), DBCeConnection, oCeTrans,CommandTimeout);
                    }
                    else
                    {
                        CombinedIDs = CombinedIDs + "," + SourceDataTable.Rows[i][ID_FieldName.Replace("[", "").Replace("]", "")].ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Méthode qui retourne la chaîne des ParentID des ascendants de la ligne avec l'ID en paramètre
        /// </summary>
        public void GetParentAncestryIDs(ref string CombinedIDs, string TableName, string ID_FieldName, string ID_Value, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans,int CommandTimeout)
        {
            // ID_Value comes first, then each ancestor in turn going upward.
            CombinedIDs = CombinedIDs + (CombinedIDs == "" ? "" : ",") + ID_Value;
            var ReTableRead = GetValue("ParentID", TableName, " WHERE " + ID_FieldName + "=" + ID_Value, DBCeConnection, CommandTimeout,oCeTrans);
            // The walk stops at a ParentID of "0" or an empty read. For row 7 under 3 under the
            // root, an empty string becomes "7,3".
            if (ReTableRead != "" && ReTableRead !="0")
            {
                GetParentAncestryIDs(ref CombinedIDs, TableName, ID_FieldName, ReTableRead, DBCeConnection, oCeTrans,CommandTimeout);
            }
        }
        /// <summary>
        /// Server twin of the SqlCe walk above, with the same order and stopping rule.
        /// </summary>
        public void GetParentAncestryIDs(ref string CombinedIDs, string TableName, string ID_FieldName, string ID_Value, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            CombinedIDs = CombinedIDs + (CombinedIDs == "" ? "" : ",") + ID_Value;
            var ReTableRead = GetValue("ParentID", TableName, " WHERE " + ID_FieldName + "=" + ID_Value, DBConnection, CommandTimeout, oTrans);
            if (ReTableRead != "" && ReTableRead != "0")
            {
                GetParentAncestryIDs(ref CombinedIDs, TableName, ID_FieldName, ReTableRead, DBConnection, oTrans, CommandTimeout);
            }
        }
        public int GetRootID(string TableName, string ID_FieldName, int ID_Value, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout, SqlCeTransaction oCeTrans, SqlTransaction oTrans)
        {
            // Each step reads the row's ParentID and recurses until it reads as 0; the row where
            // that happens is the root. For 7 under 3 under the root the result is 3, and a root
            // row returns itself.
            int ReInt = GetIntValue(GetValue("ParentID", TableName, "WHERE " + ID_FieldName + "=" + ID_Value, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans));
            if (ReInt != 0)
            {
                return GetRootID(TableName, ID_FieldName, ReInt, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
            }
            else
            {
                return ID_Value;
            }
        }
        public void GetAncestryIDs(ref string CombinedIDs, string TableName, string ID_FieldName, string ID_Value, bool IncludeID_Value, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout, SqlCeTransaction oCeTrans, SqlTransaction oTrans)
        {
            // Runs the SqlCe walk if that connection is open, then the server walk if that one is
            // open.
            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
            {
                GetAncestryIDs(ref CombinedIDs, TableName, ID_FieldName, ID_Value, DBCeConnection, oCeTrans, CommandTimeout, IncludeID_Value);
            }
            if (DBConnection != null && DBConnection.State == ConnectionState.Open)
            {
                GetAncestryIDs(ref CombinedIDs, TableName, ID_FieldName, ID_Value, DBConnection, oTrans, CommandTimeout, IncludeID_Value);
            }
        }
        /// <summary>
        /// Méthode qui retourne la chaîne des ParentID des ascendants de la ligne avec l'ID en paramètre
        /// </summary>
        public void GetAncestryIDs(ref string CombinedIDs, string TableName, string ID_FieldName, string ID_Value, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans,int CommandTimeout, bool IncludeID_Value=false)
        {
            // With IncludeID_Value, CombinedIDs is replaced by ID_Value, not appended to, so
            // earlier content is lost. Without it, only ancestors are added to whatever
            // CombinedIDs already holds.
            if (IncludeID_Value) CombinedIDs = ID_Value;
            var ReTableRead = GetValue("ParentID", TableName, " WHERE " + ID_FieldName + "=" + ID_Value, DBCeConnection,CommandTimeout, oCeTrans);
            if (ReTableRead != "" && ReTableRead !="0")
            {
                // Each parent is appended before recursing with IncludeID_Value false, so the
                // start row is listed at most once. For 7 under 3 under the root, an empty string
                // gives "3", or "7,3" with IncludeID_Value.
                CombinedIDs = CombinedIDs + (CombinedIDs == "" ? "" : ",") + ReTableRead;
                GetAncestryIDs(ref CombinedIDs, TableName, ID_FieldName, ReTableRead, DBCeConnection, oCeTrans, CommandTimeout, false);
            }
        }
        public void GetAncestryIDs(ref string CombinedIDs, string TableName, string ID_FieldName, string ID_Value, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout, bool IncludeID_Value = false)
        {
            // Server twin of the SqlCe overload: same replacing and appending rules.
            if (IncludeID_Value) CombinedIDs = ID_Value;
            var ReTableRead = GetValue("ParentID", TableName, " WHERE " + ID_FieldName + "=" + ID_Value, DBConnection, CommandTimeout, oTrans);
            if (ReTableRead != "" && ReTableRead != "0")
            {
                CombinedIDs = CombinedIDs + (CombinedIDs == "" ? "" : ",") + ReTableRead;
                GetAncestryIDs(ref CombinedIDs, TableName, ID_FieldName, ReTableRead, DBConnection, oTrans, CommandTimeout, false);
            }
        }
        public int GetColumnIndexInDatatable(DataTable pDataTable, string ColumnName)
        {
            // Names are compared exactly, case included; -1 means no column matches.
            for (int i = 0; i < pDataTable.Columns.Count; i++)
            {
                if (pDataTable.Columns[i].ColumnName == ColumnName)
                {
                    return i;
                }
            }
            return -1;
        }

        public string DecreptPassword(byte[] bytes)
        {
            // Reverses EncreptPassword. Null, an empty array and any decoding error all give an
            // empty string, because exceptions are swallowed.
            if (bytes == null) return "";

            string reS = "";
            if (bytes.Length > 0)
            {
                try
                {
                    Byte[] queue = DecreptBytes(bytes);
                    // The bytes are read as UTF-16 text, the form EncreptPassword copies from the
                    // string's chars.
                    reS = Encoding.Unicode.GetString(queue);
                }
                catch
                {
                }
            }
            return reS;
        }

        public byte[] EncreptPassword(string SourceString)
        {
            // The limit keeps the byte count at 254 or less, because EncreptBytes stores that
            // count in a single byte. 127 characters give 254 bytes; 128 would give 256, which
            // does not fit.
            if (SourceString.Length > 127)
            {
                ErrorDescription = "Encrepted string must be less then 128 char!";
                ErrorNumber = 51216;
                return null;
            }
            // Two bytes per char; Buffer.BlockCopy copies them in the chars' memory order.
            Byte[] ReBytes = new byte[SourceString.Length * 2];
            Buffer.BlockCopy(SourceString.ToCharArray(), 0, ReBytes, 0, ReBytes.Length);
            Byte[] queue = EncreptBytes(ReBytes);
            return queue;
        }

        /// <summary>
        /// Builds a byte chain that DecreptBytes walks. Byte 0 holds a random count F, and random
        /// filler blocks follow. Each block's second-to-last byte carries one value, and that value
        /// plus 2 is the length of the next block. The first value is the source length P, then
        /// come the source bytes. The total size is reserved up front from these same lengths.
        /// </summary>
        private Byte[] EncreptBytes(Byte[] SourceBytes)
        {
            Int32 BytesLength = 1;
            System.Random Rndm = new System.Random();
            Int32 PasswordLength = SourceBytes.Length;
            // Rndm.Next(5, 50) excludes 50, so F lies between 5 and 49 and fits in byte 0.
            Int32 FillRundomLength = (Int32)(Rndm.Next(5, 50));
            BytesLength = BytesLength + FillRundomLength;
            BytesLength = BytesLength + PasswordLength + 2;

            for (int i = 0; i < SourceBytes.Length; i++)
            {
                // Each source byte adds its own value plus 2 to the size.
                BytesLength = BytesLength + SourceBytes[i] + 2;
            }

            Byte[] ReTab = new Byte[BytesLength];
            ReTab[0] = (Byte)(FillRundomLength);
            Int32 CurrentPoz = 1;
            Int32 CurrentLength;
            // Trace with F = 5 and one source byte 3. The first block spans positions 1 to 7 and P
            // = 1 goes at 1 + 7 - 2 = 6. The next block starts at 8 with length 3, and the byte 3
            // goes at 8 + 3 - 2 = 9.
            CurrentLength = EncreptCalcCurrentLength(FillRundomLength);
            EncreptFillRundom(ref ReTab, CurrentPoz, CurrentLength);
            ReTab[CurrentPoz + CurrentLength - 2] = (Byte)PasswordLength;
            CurrentPoz = EncreptCalcCurrentPoz(CurrentPoz, CurrentLength);
            CurrentLength = EncreptCalcCurrentLength(PasswordLength);

            for (int i = 0; i < SourceBytes.Length; i++)
            {
                EncreptFillRundom(ref ReTab, CurrentPoz, CurrentLength);
                // The value is placed after its block's filler is written, so the filler cannot
                // overwrite it.
                ReTab[CurrentPoz + CurrentLength - 2] = SourceBytes[i];
                CurrentPoz = EncreptCalcCurrentPoz(CurrentPoz, CurrentLength);
                CurrentLength = EncreptCalcCurrentLength(SourceBytes[i]);
            }
            return ReTab;
        }
        private Int32 EncreptCalcCurrentPoz(Int32 PrevPos, Int32 PrevLength)
        {
            return PrevPos + PrevLength;
        }
        private Int32 EncreptCalcCurrentLength(Int32 PrevLength)
        {
            return PrevLength + 2;
        }
        private void EncreptFillRundom(ref byte[] queue, Int32 From, Int32 QuantityOfBytes)
        {
            // Filler values run from 1 to 254, since Next(1, 255) excludes 255; a new Random is
            // created on each call.
            System.Random Rndm = new System.Random();
            Int32 j = From;
            for (int i = 0; i < QuantityOfBytes; i++)
            {
                queue[j] = (Byte)(Rndm.Next(1, 255));
                j = j + 1;
            }
        }
        /// <summary>
        /// Follows the chain built by EncreptBytes. With F = 5 it reads P at position 6, then the
        /// first value at 6 + P + 2. Each later value sits at the previous position plus that value
        /// plus 2. For P = 1 the value at 9 is the result.
        /// </summary>
        private Byte[] DecreptBytes(Byte[] SourceBytes)
        {
            Byte[] queue;
            Int32 FillRundomLength = SourceBytes[0];
            Int32 CurrentPos = FillRundomLength + 2 - 1;
            Int32 PasswordLength = SourceBytes[CurrentPos];
            queue = new Byte[PasswordLength];
            CurrentPos = CurrentPos + PasswordLength + 2;
            for (int i = 0; i < PasswordLength; i++)
            {
                queue[i] = SourceBytes[CurrentPos];
                CurrentPos = CurrentPos + queue[i] + 2;
            }
            return queue;
        }

        public DataTable DBTableNames(SqlCeConnection DBCeConnection, SqlConnection DBConnection)
        {
            // The SqlCe list is returned when that connection is open; null is returned when
            // neither connection is open.
            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
            {
                return DBTableNames(DBCeConnection);
            }
            if (DBConnection != null && DBConnection.State == ConnectionState.Open)
            {
                return DBTableNames(DBConnection);
            }
            return null;
        }
        public DataTable DBTableNames(SqlConnection DBConnection)
        {
            DataTable oTableName = new DataTable();
            try
            {
                // GetSchema("Tables") gives one row per table; sorting by TABLE_NAME and calling
                // ToTable produce a sorted copy.
                oTableName = DBConnection.GetSchema("Tables");
                oTableName.DefaultView.Sort = "[TABLE_NAME]";
                oTableName = oTableName.DefaultView.ToTable();
            }
            catch (SqlException SqlErr)
            {
                // On failure an empty table is returned, with ErrorNumber 51109 and the first
                // error's message.
                this.ErrorDescription = SqlErr.Errors[0].Message;
                this.ErrorNumber = 51109;
            }
            catch (Exception Err)
            {
                this.ErrorNumber = 51109;
                this.ErrorDescription = Err.Message;
            }
            return oTableName;
        }
        public DataTable DBTableNames(SqlCeConnection DBCeConnection)
        {
            DataTable oTableName = new DataTable();
            try
            {
                // The SqlCe list comes from INFORMATION_SCHEMA.TABLES and is sorted the same way;
                // errors are handled as in the server version.
                SqlCeDataAdapter oTableNameAdapter = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.TABLES", DBCeConnection);
                oTableNameAdapter.Fill(oTableName);
                oTableName.DefaultView.Sort = "[TABLE_NAME]";
                oTableName = oTableName.DefaultView.ToTable();
            }
            catch (SqlCeException SqlErr)
            {
                this.ErrorDescription = SqlErr.Errors[0].Message;
                this.ErrorNumber = 51109;
            }
            catch (Exception Err)
            {
                this.ErrorNumber = 51109;
                this.ErrorDescription = Err.Message;
            }
            return oTableName;
        }

        public DataTable DBTableColumnNames(string TableName, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout)
        {
            // Same choice of connection as DBTableNames: SqlCe first, null when neither is open.
            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
            {
                return DBTableColumnNames(TableName, DBCeConnection, CommandTimeout);
            }
            if (DBConnection != null && DBConnection.State == ConnectionState.Open)
            {
                return DBTableColumnNames(TableName, DBConnection, CommandTimeout);
            }
            return null;
        }
        public DataTable DBTableColumnNames(string TableName, SqlConnection DBConnection, int CommandTimeout)
        {
            DataTable oTableName = new DataTable();
            try
            {
                SqlDataAdapter oTableNameAdapter = new SqlDataAdapter("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName", DBConnection);
                // The table name is bound as a trimmed parameter and matched as stored in
                // INFORMATION_SCHEMA, so it must be the bare name without brackets.
                oTableNameAdapter.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                oTableNameAdapter.SelectCommand.CommandTimeout = CommandTimeout;
                oTableNameAdapter.Fill(oTableName);
            }
            catch (SqlException SqlErr)
            {
                // Errors leave an empty table and set ErrorNumber 51109, with the first server
                // error's message.
                this.ErrorDescription = SqlErr.Errors[0].Message;
                this.ErrorNumber = 51109;
            }
            catch (Exception Err)
            {
                this.ErrorNumber = 51109;
                this.ErrorDescription = Err.Message;
            }
            return oTableName;
        }
        public DataTable DBTableColumnNames(string TableName, SqlCeConnection DBCeConnection,int CommandTimeout)
        {
            DataTable oTableName = new DataTable();
            try
            {
                SqlCeDataAdapter oTableNameAdapter = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName", DBCeConnection);
                // The SqlCe version binds the same trimmed name but sets no timeout.
                oTableNameAdapter.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                oTableNameAdapter.Fill(oTableName);
            }
            catch (SqlCeException SqlErr)
            {
                this.ErrorDescription = SqlErr.Errors[0].Message;
                this.ErrorNumber = 51109;
            }
            catch (Exception Err)
            {
                this.ErrorNumber = 51109;
                this.ErrorDescription = Err.Message;
            }
            return oTableName;
        }

        /// <summary>
        /// Этот метод создает строку которая будет передана по сортовку таблице что бы правильно отобразить на форме.
        /// Сортовка осуществляется в первую очередь по левелу а после уже по тому что выбрано пользователем.
        /// </summary>
        public string SortForTree(string SORT_String)
        {
            // An empty sort becomes just "[Level]".
            if (SORT_String == "") return "[Level]";
            string ReS = "";
            string[] words = SORT_String.Split(',');
            for (int i=0;i<words.Length;i++)
            {
                // Any term that mentions "[Level]" is dropped, whatever its direction, so Level is
                // listed once and first. "[Name] DESC,[Level]" becomes "[Level],[Name] DESC".
                if (words[i].IndexOf("[Level]")==-1)
                {
                    ReS = ReS + "," + words[i];
                }
            }
            return "[Level]" + ReS;            
        }

        public bool IsDataTableEmpty(DataTable ImportedResultsDataTable)
        {
            bool rSt = false;

            // Null, no rows or no columns all count as empty.
            if(ImportedResultsDataTable==null)rSt=true;
            else
                if (ImportedResultsDataTable.Rows.Count == 0) rSt = true;
            else
                if (ImportedResultsDataTable.Columns.Count == 0) rSt = true;

            if (rSt) return true;
            return false;
        }

        public bool IsFileLocked(string FilePathAndName)
        {
            // A missing file is reported as not locked.
            FileInfo file = new FileInfo(FilePathAndName);
            if (!file.Exists) return false;

            FileStream stream = null;

            try
            {
                // The file is opened for reading and writing with no sharing. If another handle is
                // open this throws an IOException, which is taken to mean locked. Other exceptions
                // are not caught and reach the caller.
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }

            // The probe stream is closed at once, so the check itself leaves no lock behind.
            if (stream != null) stream.Close();

            return false;
        }

        public string GetIDsFromDatatable(DataTable SourceDatatable, string ID_FieldName, bool ReturnZeroIncaseNoRezult = true)
        {
            // With ReturnZeroIncaseNoRezult the list starts with "0", so "0" is always present:
            // IDs 5, 0 and 8 give "0,5,8". Without it they give "5,8".
            string ReS = ReturnZeroIncaseNoRezult == true ? "0" : "";
            // A missing column gives an empty string whatever the flag says.
            if (!CheckColumnExistanceInDataTable(SourceDatatable, ID_FieldName)) return "";
            foreach (DataRow dr in SourceDatatable.Rows)
            {
                // Values that read as 0 are left out.
                if (GetIntValue(dr[ID_FieldName].ToString()) != 0)
                    ReS = ReS + (ReS == "" ? "" : ",") + dr[ID_FieldName].ToString();
            }
            return ReS;
        }
        public string GetIDsFromDatatable(string TableName, string ID_FieldName, string WHEREstring, bool ReturnZeroIncaseNoRezult, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout, SqlCeTransaction oCeTrans, SqlTransaction oTrans)
        {
            string ReS = ""; DataTable DT = new DataTable();
            try
            {
                // WHEREstring goes through GlueWHERE only when it is not empty. The query runs on
                // whichever connection FillDataTableFromDatabase picks.
                FillDataTableFromDatabase("SELECT " + ID_FieldName + " FROM " + TableName + " " + (WHEREstring == "" ? "" : GlueWHERE(WHEREstring)), DT, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
                foreach (DataRow dr in DT.Rows)
                {
                    // Unlike the DataTable overload, every value is kept, zeros included.
                    ReS = ReS + (ReS == "" ? "" : ",") + dr[ID_FieldName].ToString();
                }
            }
            catch
            {
            }
            DT = null;
            // Any exception is swallowed, so a failed query looks like no rows: "0" with the flag,
            // "" without.
            if (ReS == "") if (ReturnZeroIncaseNoRezult) ReS = "0";
            return ReS;
        }

        /// <summary>
        /// Copies tree positions from SourceDataTable onto rows already stored in TableName,
        /// matched by ID_FieldName. ParentID, Level and SequenceNumber are copied, or only
        /// SequenceNumber when ChangeOnlySequenceNumber is set. Source rows with no stored match
        /// are ignored; nothing is inserted or deleted.
        /// </summary>
        public bool SaveTreeStructure(
           DataTable SourceDataTable,
           string TableName,
           string ID_FieldName,           
           SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans,
           SqlConnection DBConnection, SqlTransaction oTrans,
           int CommandTimeout,
           int OA_UsersID, string ActionSource,
           bool ChangeOnlySequenceNumber = false
           )
        {
            // Each required column missing from SourceDataTable gives error 51136 before the
            // database is touched. ParentID and Level are required only when they will be copied.
            if (!CheckColumnExistanceInDataTable(SourceDataTable, ID_FieldName))
            {
                this.ErrorDescription = "Field [" + ID_FieldName + "]. Table [" + TableName + "]";
                this.ErrorCommand = "";
                this.ErrorNumber = 51136;
                return false;
            }
            if (!CheckColumnExistanceInDataTable(SourceDataTable, "SequenceNumber"))
            {
                this.ErrorDescription = "Field [SequenceNumber]. Table [" + TableName + "]";
                this.ErrorCommand = "";
                this.ErrorNumber = 51136;
                return false;
            }
            if (!ChangeOnlySequenceNumber)
            {
                if (!CheckColumnExistanceInDataTable(SourceDataTable, "ParentID"))
                {
                    this.ErrorDescription = "Field [ParentID] Table [" + TableName + "]";
                    this.ErrorCommand = "";
                    this.ErrorNumber = 51136;
                    return false;
                }
                if (!CheckColumnExistanceInDataTable(SourceDataTable, "Level"))
                {
                    this.ErrorDescription = "Field [Level] Table [" + TableName + "]";
                    this.ErrorCommand = "";
                    this.ErrorNumber = 51136;
                    return false;
                }
            }

            // The SqlCe path is taken when that connection is open, else the server path. With
            // neither open, nothing is written and true is returned.
            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
            {
                SqlCeDataAdapter DBCeAdapter = new SqlCeDataAdapter();
                SqlCeCommandBuilder DBCeBuilder = new SqlCeCommandBuilder();
                DataTable DBDataTable = new DataTable();
                SqlCeTransaction TRANS;
                // The caller's transaction is used when given; otherwise one is begun here and
                // only then committed or rolled back here.
                if (oCeTrans != null) TRANS = oCeTrans; else TRANS = DBCeConnection.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    // All stored rows are loaded in ID order, the same order the source rows are
                    // put in below.
                    DBCeAdapter = new SqlCeDataAdapter("SELECT * FROM [" + TableName + "]"
                        + " ORDER BY " + ID_FieldName, DBCeConnection);
                    DBCeAdapter.SelectCommand.Transaction = TRANS;
                    DBCeAdapter.Fill(DBDataTable);
                    // The builder supplies the UPDATE command for Adapter.Update, which needs the
                    // table's primary key in the SELECT.
                    DBCeBuilder = new SqlCeCommandBuilder(DBCeAdapter);

                    // Both sides are ordered by ID, and the previous match's position is passed on
                    // to FindInDataTable with each search.
                    DataRow[] arrRows = SourceDataTable.Select("", ID_FieldName);
                    int PozFind = 0;
                    for (int i = 0; i < arrRows.Length; i++)
                    {
                        var VarID = arrRows[i][ID_FieldName].ToString();
                        // A result of -1 means the ID is not stored and the source row is skipped.
                        int FoundPoz = FindInDataTable(DBDataTable, ID_FieldName, arrRows[i][ID_FieldName].ToString(), PozFind);
                        if (FoundPoz > -1)
                        {
                            if (!ChangeOnlySequenceNumber)
                            {
                                DBDataTable.Rows[FoundPoz]["ParentID"] = arrRows[i]["ParentID"];
                                DBDataTable.Rows[FoundPoz]["Level"] = arrRows[i]["Level"];
                            }
                            // SequenceNumber is copied in both modes.
                            DBDataTable.Rows[FoundPoz]["SequenceNumber"] = arrRows[i]["SequenceNumber"];
                            PozFind = FoundPoz;
                        }
                    }
                    // Only the rows changed above are written.
                    DBCeAdapter.Update(DBDataTable);
                    if (oCeTrans == null)
                        TRANS.Commit();
                    DBDataTable.Dispose();
                    DBCeBuilder.Dispose();
                }
                catch (SqlCeException SqlErr)
                {
                    // The rollback happens only for a transaction begun here.
                    if (oCeTrans == null)
                        TRANS.Rollback();
                    SqlCeErrorCollection ER = SqlErr.Errors;
                    StringBuilder ErrList = new StringBuilder();
                    Exception InnerExceptionIfNotNull = SqlErr.InnerException;
                    this.ErrorDescription = "";
                    foreach (SqlCeError ERR in ER)
                    {
                        this.ErrorDescription = this.ErrorDescription + SqlErr.Errors[0].Message;
                        this.ErrorNumber = 51109;
                    }
                    return false;
                }
                catch (Exception Err)
                {
                    this.ErrorNumber = 51109;
                    this.ErrorDescription = Err.Message;
                    return false;
                }
            }
            else if (DBConnection != null && DBConnection.State == ConnectionState.Open)
            {
                // Server path: the same steps, with CommandTimeout set on the loading SELECT.
                SqlDataAdapter DBAdapter = new SqlDataAdapter();
                SqlCommandBuilder DBBuilder = new SqlCommandBuilder();
                DataTable DBDataTable = new DataTable();
                SqlTransaction TRANS;
                if (oTrans != null) TRANS = oTrans; else TRANS = DBConnection.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    DBAdapter = new SqlDataAdapter("SELECT * FROM [" + TableName + "]"
                        + " ORDER BY " + ID_FieldName, DBConnection);
                    DBAdapter.SelectCommand.CommandTimeout = CommandTimeout;
                    DBAdapter.SelectCommand.Transaction = TRANS;
                    DBAdapter.Fill(DBDataTable);
                    DBBuilder = new SqlCommandBuilder(DBAdapter);

                    DataRow[] arrRows = SourceDataTable.Select("", ID_FieldName);
                    int PozFind = 0;
                    for (int i = 0; i < arrRows.Length; i++)
                    {
                        int FoundPoz = FindInDataTable(DBDataTable, ID_FieldName, arrRows[i][ID_FieldName].ToString(), PozFind);
                        if (FoundPoz > -1)
                        {
                            if (!ChangeOnlySequenceNumber)
                            {
                                DBDataTable.Rows[FoundPoz]["ParentID"] = arrRows[i]["ParentID"];
                                DBDataTable.Rows[FoundPoz]["Level"] = arrRows[i]["Level"];
                            }
                            DBDataTable.Rows[FoundPoz]["SequenceNumber"] = arrRows[i]["SequenceNumber"];
                            PozFind = FoundPoz;
                        }
                    }
                    DBAdapter.Update(DBDataTable);
                    if (oTrans==null)
                        TRANS.Commit();
                    DBDataTable.Dispose();
                    DBBuilder.Dispose();
                }
                catch (SqlException SqlErr)
                {
                    if (oTrans==null)
                        TRANS.Rollback();
                    SqlErrorCollection ER = SqlErr.Errors;
                    StringBuilder ErrList = new StringBuilder();
                    Exception InnerExceptionIfNotNull = SqlErr.InnerException;
                    this.ErrorDescription = "";
                    foreach (SqlError ERR in ER)
                    {
                        this.ErrorDescription = this.ErrorDescription + SqlErr.Errors[0].Message;
                        this.ErrorNumber = 51109;
                    }
                    return false;
                }
                catch (Exception Err)
                {
                    this.ErrorNumber = 51109;
                    this.ErrorDescription = Err.Message;
                    return false;
                }
            }
                
            return true;
        }
        
        public bool IsRecordExists(string TableName, string WHEREstring, SqlCeConnection DBCeConnection, SqlConnection DBConnection, SqlCeTransaction oCeTrans, SqlTransaction oTrans,int CommandTimeout)
        {
            // An empty table name answers false without a query.
            if (TableName == "") return false;
            string ReS = "";
            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
            {
                // On SqlCe the value 1 is selected from the table with the filter, so any matching
                // row gives "1".
                ReS = GetValue("1", TableName, GlueWHERE(WHEREstring), DBCeConnection,CommandTimeout, oCeTrans);
            }
            else if (DBConnection != null && DBConnection.State == ConnectionState.Open)
            {
                // On the server, IF EXISTS returns 1 or 0 in a single query.
                ReS = GetValue(" IF EXISTS(SELECT * FROM " + TableName + " " + GlueWHERE(WHEREstring) + ") SELECT 1 ELSE SELECT 0", DBConnection, CommandTimeout, oTrans);
            }
            // Only "1" counts as found; when no connection is open the result is false.
            if (ReS == "1") return true;
            return false;
        }

        #endregion
    }
}
