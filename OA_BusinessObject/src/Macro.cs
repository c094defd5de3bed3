/*
 * Loads one macro by name from the OA_Macros table, turns its stored MacroCode blob back into a
 * DataTable of code lines, and writes that table back to the same row on save. Get must be called
 * first: it sets ActiveDatabase, builds the one-element MySaveDataToDatabase and WorkingDataTable
 * arrays and fills them, and Update later reuses those same arrays to serialize and save. A macro
 * can carry a password in a second stored table, and it is checked on load and written again on
 * save. Failures are recorded through ActiveDatabase.ErrorAdd and reported to the caller as a
 * false return.
 */
using GalmeBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;


namespace OA_BusinessObject
{
	[ComVisible(true)]
	public class Macro : IDisposable
	{
		
		#region "Fields"
		/// <summary>
		/// Holds MacroCode and the optional password table only while they are being serialized,
		/// and is emptied before each save.
		/// </summary>
		DataSet TMPDataSet = new DataSet();
		/// <summary>
		/// Passed to IsActionEnable in Update; nothing in this class fills it.
		/// </summary>
		DataTable DataTable_ = new DataTable();
		ORIS_Tools MyORIS_Tools = new ORIS_Tools();

		/// <summary>
		/// Set by Get; every other method reads it, so none of them can run before Get.
		/// </summary>
		DataBase ActiveDatabase=null;
		public ActionTypeENUM UpdateAction;

        public string TableName = "OA_Macros";
        public string IDFieldName = "OA_MacrosID";

		int _ID = 0;
		string _Name;

		public string Visualisation = "";
		public string VisualisationP = "";
	    public DataTable MacroCode;
        bool IsExternalDBTransaction = false;
	    bool _IsDefault = false;
        /// <summary>
        /// One-element arrays shared by the read in GetProperties(ActionTypeENUM, string) and the
        /// save in Update; element 0 is always the OA_Macros row.
        /// </summary>
        GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        DataTable[] WorkingDataTable;

        public bool ForceEnableSaveMacro = false;
		#endregion
		#region "Constructor / Destructor"
		public Macro()
		{
			
        }

        public void Dispose()
        {
            // SuppressFinalize stops the runtime from calling a finalizer once cleanup has already
            // run here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
		    if (disposing)
		    {
                // Free any other managed objects here. 
                WorkingDataTable = null;
                DataTable_ = null;

                if (TMPDataSet != null)
                {
                    // Tables are removed from the last index down, so removing one never shifts
                    // the index of a table not yet visited.
                    for (int i = TMPDataSet.Tables.Count - 1; i >= 0; i--)
                    {
                        string TableName = TMPDataSet.Tables[i].TableName.ToString();
                        TMPDataSet.Tables.Remove(TableName);
                    }
                    TMPDataSet.Dispose();
                }

                MacroCode = null;
                MyORIS_Tools.Dispose();
		    }
		}
		#endregion

		#region "Properties"
		public int ID
		{
			get { return _ID; }
		}
		public string Name
		{
			get { return _Name; }
			// Strips Environment.NewLine sequences, so "A" + NewLine + "B" becomes "AB"; the
			// loaded row's Name goes through this setter as well.
			set {_Name = value.Replace(Environment.NewLine, ""); }
		}
		public bool IsDefault
		{
			get { return _IsDefault; }
        }
        #endregion

        #region "Public subs and functions"
        /// <summary>
        /// Loads the macro whose Name column equals pName; Password is only needed when the stored
        /// macro has one and the caller is not the owner app.
        /// </summary>
        public bool Get(string pName, DataBase pActiveDataBase,string Password="")
		{
			ActiveDatabase = pActiveDataBase;

			Name = pName;
			
			// Fixes UpdateAction to ActionType_Update, and Update later saves with that action.
			return GetProperties(ActionTypeENUM.ActionType_Update, Password);
		}
		private bool GetProperties(ActionTypeENUM pUpdateAction, string Password = "")
		{
			UpdateAction = pUpdateAction;

			ClearPublicVariables();
            if (ActiveDatabase.IsTableReadable(TableName, "") == false)
            {
                return false;
            }

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Single quotes are doubled so the name stays inside the literal, for example it's
            // becomes WHERE Name =N'it''s'.
            MySaveDataToDatabase[0].WHERE_String = "WHERE Name =N'" + Name.Replace("'", "''") + "'";

            if (MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!"
                           , MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName((System.Reflection.Assembly.GetExecutingAssembly().Location)), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;                
            }
			// Either no table came back or the table has no rows; both are reported through
			// CanNotGetPropertyInfo as a missing or unreadable record.
			if (WorkingDataTable == null)
			{
			    CanNotGetPropertyInfo(MySaveDataToDatabase[0].WHERE_String);
			    return false;
			}
			else
			{
				if (WorkingDataTable[0].Rows.Count == 0)
				{
				    CanNotGetPropertyInfo(MySaveDataToDatabase[0].WHERE_String);
				    return false;
				}
			}

            if (SetProperties(Password) == false) return false;
			
			return true;
        }

        private void ClearPublicVariables()
        {
        }
        void CanNotGetPropertyInfo(string WHERE_String)
        {
            // Error 51020 carries the WHERE clause so the log shows which name was not found.
            ActiveDatabase.ErrorAdd(51020, "", "[" + WHERE_String + "] <T>Record is not in table or user have no permissions to read this record.</T>"
                , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName((System.Reflection.Assembly.GetExecutingAssembly().Location)), GetType().Name, "GetProperties", "JaldaDor", 0);
        }

		/// <summary>
		/// Copies the ID, Name and IsDefault columns from the first loaded row, then fills
		/// MacroCode from the deserialized blob.
		/// </summary>
		private bool SetProperties(string Password = "")
        {
            _ID = MyORIS_Tools.GetIntValue(WorkingDataTable[0].Rows[0][IDFieldName].ToString());
		    Name = WorkingDataTable[0].Rows[0]["Name"].ToString();
		    _IsDefault = MyORIS_Tools.GetBooleanValue(WorkingDataTable[0].Rows[0]["IsDefault"].ToString());

            VisualisationP = "";

            // Resets MacroCode before the blob is read, so a record with a NULL MacroCode ends up
            // with an empty table of the standard columns.
            InitMacroDataTable();
            try
            {
                if (DBNull.Value.Equals(WorkingDataTable[0].Rows[0]["MacroCode"]) == false)
                {
                    Byte[] Stream = (byte[])WorkingDataTable[0].Rows[0]["MacroCode"];
                    MemoryStream MyStream = new MemoryStream(Stream);
                    BinaryFormatter StreamBinaryFormatter = new BinaryFormatter();
                    StreamBinaryFormatter.Binder = new MacroCodeBinder();
                    DataSet MyRecordSet = new DataSet();

                    MyRecordSet = (DataSet)StreamBinaryFormatter.Deserialize(MyStream);

                    // Table 1 of the stored DataSet, when present, holds the encrypted password in
                    // its first row.
                    if (MyRecordSet.Tables.Count > 1 && MyRecordSet.Tables[1].Rows.Count != 0)
                    {
                        String NewPassword = "";
                        if (DBNull.Value.Equals(MyRecordSet.Tables[1].Rows[0]["Password"]) == false)
                        {
                            NewPassword = MyORIS_Tools.DecreptPassword((byte[])MyRecordSet.Tables[1].Rows[0]["Password"]);
                        }

                        if (NewPassword != "")
                        {
                            // A caller whose Visualisation equals the owner app skips the check
                            // and keeps the password in VisualisationP, so that a later save
                            // writes it back.
                            if (Visualisation != ActiveDatabase.OwnerApp)
                            {
                                if (Password != NewPassword)
                                {
                                    ActiveDatabase.ErrorAdd(51215, "", "Macro Name=[" + Name + "]"
                                        , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName((System.Reflection.Assembly.GetExecutingAssembly().Location)), GetType().Name, "SetProperties", "Macros", 0);
                                    return false;
                                }
                            }
                            else
                            {
                                VisualisationP = NewPassword;
                            }
                        }
                    }

                    // Each stored row is copied into a newly added row at the same index of
                    // MacroCode, which keeps the MacroCode column layout instead of the stored
                    // one.
                    for (int i = 0; i < MyRecordSet.Tables[0].Rows.Count; i++)
                    {
                        MacroCode.Rows.Add();
                        MyORIS_Tools.CopyDataTableRow(MyRecordSet.Tables[0], i, ref MacroCode, i);

                    }
                }

            }
            catch (Exception ex)
            {

                // A failed deserialization is only logged here; the method still returns true,
                // with MacroCode holding whatever rows were copied before the failure.
                ActiveDatabase.ErrorAdd(51087, "Macro Name=[" + Name + "]", ex.Message
                                        , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName((System.Reflection.Assembly.GetExecutingAssembly().Location)), GetType().Name, "SetProperties", "Macros", 0);
            }

            MacroCode.DefaultView.Sort = "[SequenceNumber]";
            // ToTable builds a new table in SequenceNumber order and replaces MacroCode, so
            // references to the previous table do not see the sorted rows.
            MacroCode = MacroCode.DefaultView.ToTable();

            return true;
        }

        // The stored macro code is read only as the DataSet that Serialize writes, with the version its serialization
        // adds; a blob naming any other type is refused.
        private class MacroCodeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(DataSet).FullName) return typeof(DataSet);
                if (typeName == typeof(Version).FullName) return typeof(Version);
                throw new SerializationException("Type not allowed in macro code [" + typeName + "]");
            }
        }

        private void InitMacroDataTable()
        {
            // Builds the column schema only on first use; later calls keep the columns and drop
            // all rows.
            if (MacroCode == null)
            {
                MacroCode = new DataTable();
            }

            if (MacroCode.Columns.Count == 0)
            {
                MacroCode.Columns.Add("Variable", typeof(string));
                MacroCode.Columns.Add("Command line", typeof(string));
                MacroCode.Columns.Add("Comment", typeof(string));
                MacroCode.Columns.Add("Result", typeof(string));
                MacroCode.Columns.Add("ID", typeof(int));
                MacroCode.Columns.Add("ParentID", typeof(int));
                MacroCode.Columns.Add("Level", typeof(int));
                MacroCode.Columns.Add("SequenceNumber", typeof(int));
                MacroCode.Columns.Add("MacroCodeType", typeof(int));
                MacroCode.Columns.Add("Breakpoint", typeof(bool));

                MacroCode.Columns.Add("Stream", typeof(byte[]));
                MacroCode.Columns.Add("BookmarkID", typeof(int));


                MacroCode.Columns["Variable"].DefaultValue = "";
                MacroCode.Columns["Command line"].DefaultValue = "";
                MacroCode.Columns["Comment"].DefaultValue = "";
                MacroCode.Columns["Result"].DefaultValue = "";
                MacroCode.Columns["ID"].DefaultValue = 1;
                MacroCode.Columns["ParentID"].DefaultValue = 0;
                MacroCode.Columns["Level"].DefaultValue = 0;
                MacroCode.Columns["SequenceNumber"].DefaultValue = 0;
                MacroCode.Columns["MacroCodeType"].DefaultValue = 0;
                MacroCode.Columns["Breakpoint"].DefaultValue = false;

                MacroCode.Columns["Stream"].DefaultValue = null;
                MacroCode.Columns["BookmarkID"].DefaultValue = null;
            }
            else
            {
                MacroCode.Clear();
                MacroCode.AcceptChanges();
            }

        }

        /// <summary>
        /// Saves the current MacroCode into the row read by Get, optionally renumbering the code
        /// lines first; a non-blank Password replaces any stored one.
        /// </summary>
        public bool Update(string Password = "", bool ResetIDs = false)
        {
            if (ResetIDs == true)
            {
                RecalculateIDs();
            }

			// Passing a string selects the GetProperties(string) overload, which serializes
			// MacroCode into the row; it does not reread the record.
			if (GetProperties(Password) == false)
			{
				return false;
			}
			if (ActiveDatabase.IsActionEnable(UpdateAction, "", TableName, DataTable_) == false)
			{
				return false;
			}

			if (CheckProperties(UpdateAction) == false)
			{
				return false;
			}
            // IsExternalDBTransaction is filled here and handed back to commit or rollback, so
            // both act on the same transaction state.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                   ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                    ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The action goes in as its hash code, and _ID is passed by ref to the save.
            Boolean MyResult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name"
                                                   , MySaveDataToDatabase, WorkingDataTable,
                                                   ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                   ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

			if (MyResult == false)
			{
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                    ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!"
					, RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName((System.Reflection.Assembly.GetExecutingAssembly().Location)), GetType().Name, "DBUpdateAction", "MelroRo", 0);
				return false;
			}

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

			// The ID is read back from the saved row rather than kept from before the save.
			_ID = MyORIS_Tools.GetIntValue(WorkingDataTable[0].Rows[0][IDFieldName].ToString());
			
			return true;
		}
        /// <summary>
        /// Renumbers ID as 1..n in row order and rewires ParentID to match. New values go into
        /// temporary columns first, because SaveNewParentIDs still searches by the old IDs. For
        /// example, rows with ID 5 (Level 0, ParentID 0) and ID 9 (Level 1, ParentID 5) become 1
        /// and 2, and the second row's ParentID becomes 1.
        /// </summary>
        private void RecalculateIDs()
        {
            if (MyORIS_Tools.CheckColumnExistanceInDataTable(MacroCode, "SavedID") == false)
            {
                MacroCode.Columns.Add("SavedID", typeof(int));
            }
            if (MyORIS_Tools.CheckColumnExistanceInDataTable(MacroCode, "SavedParentID") == false)
            {
                MacroCode.Columns.Add("SavedParentID", typeof(int));
            }


            for (int i = 0; i < MacroCode.Rows.Count; i++)
            {
                int NewID=i+1;
                int NewLevel = MyORIS_Tools.GetIntValue(MacroCode.Rows[i]["Level"].ToString()) + 1;

                MacroCode.Rows[i]["SavedID"] = NewID;

                // Top-level rows get parent 0 directly; a row whose parent is not found keeps
                // SavedParentID empty, so its ParentID becomes DBNull.
                if (MyORIS_Tools.GetIntValue(MacroCode.Rows[i]["ParentID"].ToString()) == 0)
                {
                    MacroCode.Rows[i]["SavedParentID"] = 0;
                }
                // Children are matched by the old ID and by a Level one deeper than this row's
                // Level.
                SaveNewParentIDs(MacroCode.Rows[i]["ID"].ToString(), NewLevel.ToString(), NewID.ToString());
            }
            MacroCode.AcceptChanges();

            // Only now are the old values replaced, once every parent lookup has run against the
            // original IDs.
            for (int i = 0; i < MacroCode.Rows.Count; i++)
            {
                MacroCode.Rows[i]["ID"] = MacroCode.Rows[i]["SavedID"];
                MacroCode.Rows[i]["ParentID"] = MacroCode.Rows[i]["SavedParentID"];
            }

            MacroCode.Columns.Remove("SavedID");
            MacroCode.Columns.Remove("SavedParentID");
            MacroCode.AcceptChanges();

        }

        private void SaveNewParentIDs(string OldParentID, string Level, string NewParentID)
        {
            // The IDs are spliced into the filter text unquoted, so they must be numeric.
            DataRow[] ChildRows = MacroCode.Select("[ParentID]=" + OldParentID + " AND [Level]=" + Level);
            foreach(DataRow MyRow in ChildRows)
            {
                MyRow["SavedParentID"] = NewParentID;
            }

            
        }

        private string RecordVisualizer()
		{
			return IDFieldName+"="+_ID+" [" + Name + "]\n";
		}
		#endregion;
		#region "Form and access to classes collection and methodes"
		/// <summary>
		/// Serializes MacroCode, plus a one-row table holding the encrypted password when there is
		/// one, into the MacroCode column of the loaded row; nothing reaches the database until
		/// Update saves.
		/// </summary>
		private bool GetProperties(string Password="")
		{

            if (TMPDataSet.Tables.Count != 0)
            {
                // A DataTable can belong to only one DataSet at a time, so MacroCode left here by
                // an earlier save must be removed before it is added again.
                TMPDataSet.Tables.Clear();
            }
            TMPDataSet.Tables.Add(MacroCode);
            string Paswd = "";
            // The password chosen is the one kept from load for the owner app, unless the caller
            // passes a non-blank Password, which takes precedence.
            if (Visualisation == ActiveDatabase.OwnerApp)
            {
                if (VisualisationP != "")
                {
                    Paswd = VisualisationP;
                }
            }
            if (Password.Trim() != "")
            {
                Paswd = Password;
            }
            if (Paswd != "")
            {
                DataTable DataTableP = new DataTable();
                DataTableP.Columns.Add("Password", typeof(byte[]));

                Byte[] MyBytes = MyORIS_Tools.EncreptPassword(Paswd);
                // EncreptPassword signals failure through ErrorNumber; the error is copied to
                // ActiveDatabase and then cleared so it does not carry over to later calls.
                if (MyORIS_Tools.ErrorNumber != 0)
                {
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", "Maximum 128 char!"
                                            , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName((System.Reflection.Assembly.GetExecutingAssembly().Location)), GetType().Name, "GetProperties", "JaldaDor", 0);
                    MyORIS_Tools.ClearError();
                    return false;
                }
                DataTableP.Rows.Add(MyBytes);
                DataTableP.AcceptChanges();
                TMPDataSet.Tables.Add(DataTableP);
            }

            MemoryStream MyStream = new MemoryStream();
            BinaryFormatter StreamBinaryFormatter = new BinaryFormatter();
            StreamBinaryFormatter.Serialize(MyStream, TMPDataSet);
            Byte[] Stream = MyStream.ToArray();
            // The byte array has the shape SetProperties reads back: the code lines in table 0 and
            // the password in table 1.
            WorkingDataTable[0].Rows[0]["MacroCode"] = Stream;

			return true;
		}
        /// <summary>
        /// Save checks: any error already recorded on ActiveDatabase blocks the save, and so does a
        /// default macro unless programming is enabled or ForceEnableSaveMacro is set.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {

            if (ActiveDatabase.IsError())
            {
                return false;
            }

            if (MyORIS_Tools.EnableProgramming == false)
            {
                if (ForceEnableSaveMacro == false)
                {
                    if (IsDefault == true)
                    {
                        ActiveDatabase.ErrorAdd(51219, "", "For change macro, make a copy (use export/import) and change in duplicate macro.", ""
                                                , ErrorTypeENUM.ErrorType_Error, Path.GetFileName((System.Reflection.Assembly.GetExecutingAssembly().Location)), GetType().Name, "CheckProperties", "IxsaLor", 0);
                        return false;
                    }
                }
            }

            return true;

		}

		#endregion

	}
}
