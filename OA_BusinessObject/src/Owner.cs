/*
 * Loads, edits and saves the owner record of a one-row parameter table, together with three child
 * lists: bank accounts, phones and addresses. Get reads seven tables in one batch. Slot 0 is the
 * parameter row, and each child list gets an editable table plus a read-only view. Callers change
 * the public fields and edit the view tables. ColumnChanging handlers keep ID columns and their
 * display columns in step by looking the records up. Update writes the fields back, mirrors each
 * view into its editable table, saves everything in one transaction, then re-reads the child
 * tables to copy the new IDs back into the views.
 */
#region

using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using GalmeBex;

#endregion

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. Get must run before Update, because Get sets ActiveDatabase, fills
    /// DataTable_ and builds MySaveDataToDatabase, and Update relies on all three.
    /// </summary>
    [ComVisible(true)]
    public class Owner : IDisposable
    {
        /// <summary>
        /// Helper shared by every read, save, lookup and transaction call below. Its ErrorNumber,
        /// ErrorDescription and ErrorCommand are read right after a failed call to build the logged
        /// error.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Assigned only in Get, from its argument. The column handlers, the CityName and
        /// CountryName setters and Update all use it, so they need a prior Get.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Set by GetProperties. Update uses it for the permission checks, validation and the save
        /// call.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Holds the loaded parameter row. SetProperties and the field loading in GetProperties
        /// address it as Rows[0].
        /// </summary>
        private DataTable DataTable_ = new DataTable();

        private DataTable DataTableForCheckProps =  new DataTable();
        /// <summary>
        /// Each child list comes as a pair. The View table is what callers read and edit, and the
        /// column handlers listen on it. The DataTable is the updatable table that Fill_* rebuilds
        /// from the view before saving.
        /// </summary>
        public DataTable OwnerBankAccountsView = new DataTable();
        public DataTable OwnerBankAccountsDataTable = new DataTable();
        public DataTable OwnerPhonesView = new DataTable();
        public DataTable OwnerPhonesDataTable = new DataTable();

        public DataTable OwnerAddressesView = new DataTable();
        public DataTable OwnerAddressesDataTable = new DataTable();

        /// <summary>
        /// Table and key column of the single owner record. Used in the WHERE clause, the
        /// permission check and error texts.
        /// </summary>
        public String TableName = "OA_Parameters";
        public String IDFieldName = "OA_ParametersID";

        /// <summary>
        /// Set to 1 by Get, ClearPublicVariables, GetProperties and after a save. The save call
        /// also receives it by reference.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Backing field for Code; the setter strips line breaks.
        /// </summary>
        private String _Code;
        public String Name;
        public String Address;
        public int OA_CityID;
        public int OA_CountryID;
        /// <summary>
        /// Display names read back in GetProperties or set through CityName/CountryName.
        /// SetProperties writes only the matching IDs, not these names.
        /// </summary>
        private String _CityName;
        private String _CountryName;
        public String Zip;
        public VATTypeENUM VATType;
        public String FirstPerson;
        public String SecondPerson;

        /// <summary>
        /// Seven read/save descriptors that pair one to one with WorkingDataTable. Slot 0 is the
        /// parameter table; slots 1/2, 3/4 and 5/6 are the editable table and the view of each
        /// child list.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;

        /// <summary>
        /// Three-slot descriptors built after a successful save to re-read only the editable child
        /// tables (slots 1, 3 and 5 of the main array).
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseSQ;
        private DataTable[] WorkingDataTableSQ;

        /// <summary>
        /// Lookup objects reused by the column handlers. Each call to Get or GetByID reloads them,
        /// so their properties reflect only the most recent lookup.
        /// </summary>
        private Banks MyBanks = new Banks();
        private City MyCity = new City();
        private Country MyCountry = new Country();
        private Account MyAccount = new Account();
        private Currency MyCurrency = new Currency();
        /// <summary>
        /// Re-entrancy guard for the ColumnChanging handlers. A Set* method sets it before writing
        /// sibling columns of the same row, so the nested ColumnChanging events those writes raise
        /// return at once instead of starting another lookup.
        /// </summary>
        private bool SecondSetValue;
        /// <summary>
        /// Filled by DB_BeginTransaction through ref and handed back to commit or rollback, so
        /// those two calls know whether the transaction was begun here.
        /// </summary>
        private bool IsExternalDBTransaction;

        public void Dispose()
        {
            // Standard dispose pattern. The true branch releases managed state, and
            // SuppressFinalize skips finalization for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check guards the unsubscription. After a first Dispose the views are
                // null, so a second call skips this block.
                if (OwnerBankAccountsView != null)
                {
                    // Removes the handlers GetProperties attached, so the tables no longer hold a
                    // reference back to this object through their events.
                    OwnerBankAccountsView.ColumnChanging -= OnColumnChanging;
                    OwnerAddressesView.ColumnChanging -= OnColumnChangingAddress;
                }
                // Free other state (managed objects).
                WorkingDataTable = null;
                WorkingDataTableSQ = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                OwnerBankAccountsView = null;
                OwnerBankAccountsDataTable = null;
                OwnerPhonesView = null;
                OwnerPhonesDataTable = null;
                OwnerAddressesView = null;
                OwnerAddressesDataTable = null;

                // Disposes the helper and the five lookup objects that this class created in its
                // field initializers.
                MyDORVOTRO_Tools.Dispose();
                MyBanks.Dispose();
                MyCity.Dispose();
                MyCurrency.Dispose();
                MyCountry.Dispose();
                MyAccount.Dispose();
            }
        }

        public String Code
        {
            get { return _Code; }
            // Removes every Environment.NewLine sequence, so a pasted multi-line code becomes one
            // line. For example, "AB" + NewLine + "C" becomes "ABC". A null value throws
            // NullReferenceException from Replace.
            set { _Code = value.Replace(Environment.NewLine, ""); }
        }

        /// <summary>
        /// Refreshes one record of a caller's list table through the helper. The ActiveDatabase
        /// parameter shadows the field, so this method works without a prior Get.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName,
            String ID_FieldName, int ID_Values)
        {
            // Passes both connection/transaction pairs along with the timeout, which leaves the
            // helper to pick whichever pair the database object uses.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, ID_FieldName, ID_Values,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans,
                ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// The record key is fixed at 1 and the read always runs as an update. With pIgnoreError
        /// true (the default), a missing parameter row returns false without logging an error.
        /// </summary>
        public bool Get(DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = 1;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        /// <summary>
        /// Resets the fields, checks read access, reads all seven tables in one call, then copies
        /// row 0 into the fields. It returns false on no read access, a read failure, or a missing
        /// row outside insert mode.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            ClearPublicVariables();

            // Without read access to the parameter table nothing is loaded. The fields keep the
            // cleared defaults from ClearPublicVariables.
            if (!ActiveDatabase.IsTableReadable(TableName, ""))
                return false;

            // The arrays are allocated once and reused on later calls. The slots are reassigned
            // below each time.
            if (MySaveDataToDatabase == null)
            {
                MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[7];
                WorkingDataTable = new DataTable[7];
            }

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Only the parameter table is filtered, to the fixed key. With the defaults this
            // builds "WHERE OA_ParametersID = 1".
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].TableName = "OA_OwnerBankAccounts";
            MySaveDataToDatabase[1].ID_FieldName = "OA_OwnerBankAccountsID";
            // Empty WHERE strings read the child tables unfiltered. ViewForPermission names the
            // view whose rights govern the editable table.
            MySaveDataToDatabase[1].WHERE_String = "";
            MySaveDataToDatabase[1].ViewForPermission = "ViewOA_OwnerBankAccounts";
            // The view is loaded with the same key column as its editable table so that rows can
            // be matched by ID. TableIsNotForUpdate keeps the save from writing to it.
            MySaveDataToDatabase[2].TableName = "ViewOA_OwnerBankAccounts";
            MySaveDataToDatabase[2].ID_FieldName = "OA_OwnerBankAccountsID";
            MySaveDataToDatabase[2].WHERE_String = "";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            MySaveDataToDatabase[3].TableName = "OA_OwnerPhones";
            MySaveDataToDatabase[3].ID_FieldName = "OA_OwnerPhonesID";
            MySaveDataToDatabase[3].WHERE_String = "";
            MySaveDataToDatabase[3].ViewForPermission = "ViewOA_OwnerPhones";
            MySaveDataToDatabase[4].TableName = "ViewOA_OwnerPhones";
            MySaveDataToDatabase[4].ID_FieldName = "OA_OwnerPhonesID";
            MySaveDataToDatabase[4].WHERE_String = "";
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;

            MySaveDataToDatabase[5].TableName = "OA_OwnerAddresses";
            MySaveDataToDatabase[5].ID_FieldName = "OA_OwnerAddressesID";
            MySaveDataToDatabase[5].WHERE_String = "";
            MySaveDataToDatabase[5].ViewForPermission = "ViewOA_OwnerAddresses";
            MySaveDataToDatabase[6].TableName = "ViewOA_OwnerAddresses";
            MySaveDataToDatabase[6].ID_FieldName = "OA_OwnerAddressesID";
            MySaveDataToDatabase[6].WHERE_String = "";
            MySaveDataToDatabase[6].TableIsNotForUpdate = true;

            // The action enum is passed as an int through GetHashCode. The helper fills
            // WorkingDataTable slot by slot according to the descriptors.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(UpdateAction.GetHashCode(), MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!",
                    MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // Replaces the tables created by the field initializers with the loaded ones. Any
            // earlier references the caller holds now point at stale tables.
            DataTable_ = WorkingDataTable[0];
            OwnerBankAccountsDataTable = WorkingDataTable[1];
            OwnerBankAccountsView = WorkingDataTable[2];
            OwnerPhonesDataTable = WorkingDataTable[3];
            OwnerPhonesView = WorkingDataTable[4];
            OwnerAddressesDataTable = WorkingDataTable[5];
            OwnerAddressesView = WorkingDataTable[6];
            // Subscribes the lookup handlers on the freshly loaded views. The phone view gets no
            // handler because it has no lookup columns.
            OwnerBankAccountsView.ColumnChanging += OnColumnChanging;
            OwnerAddressesView.ColumnChanging += OnColumnChangingAddress;

            // A missing parameter row fails every action except insert. The error is logged only
            // when the caller asked not to ignore it.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // Insert mode skips loading, so the cleared defaults stay in place.
            if (pUpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count != 0)
            {
                _ID = 1;
                // Assigning through the Code property also strips line breaks from the stored
                // value.
                Code = (DataTable_.Rows[0]["OwnerCode"]).ToString().Trim();
                Name = (DataTable_.Rows[0]["OwnerName"]).ToString().Trim();
                Address = (DataTable_.Rows[0]["OwnerAddress"]).ToString().Trim();
                FirstPerson = (DataTable_.Rows[0]["OwnerFirstPerson"]).ToString().Trim();
                // GetIntValue turns the column text into an int. The name is then fetched with a
                // separate query that runs inside the same transaction, if there is one.
                OA_CityID = MyDORVOTRO_Tools.GetIntValue((DataTable_.Rows[0]["OA_CityID"]).ToString().Trim());
                _CityName = MyDORVOTRO_Tools.GetValue("Name", "OA_City",
                    "OA_CityID=" + OA_CityID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, 
                    ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                OA_CountryID = MyDORVOTRO_Tools.GetIntValue((DataTable_.Rows[0]["OA_CountryID"]).ToString().Trim());
                _CountryName = MyDORVOTRO_Tools.GetValue("Name", "OA_Country",
                    "OA_CountryID=" + OA_CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                Zip = (DataTable_.Rows[0]["OwnerZip"]).ToString().Trim();
                SecondPerson = (DataTable_.Rows[0]["OwnerSecondPerson"]).ToString().Trim();
                // Cast without a range check. An out-of-range number in the table is carried into
                // VATType, and CheckProperties rejects it before any save.
                VATType = (VATTypeENUM) (MyDORVOTRO_Tools.GetIntValue((DataTable_.Rows[0]["VATType"]).ToString()));
            }
            return true;
        }

        /// <summary>
        /// Resets every field to its empty default. The key goes back to 1 and VATType to Standard.
        /// </summary>
        private void ClearPublicVariables()
        {
            _ID = 1;
            Code = "";
            Name = "";
            Address = "";
            OA_CityID = 0;
            _CityName = "";
            OA_CountryID = 0;
            _CountryName = "";
            Zip = "";
            FirstPerson = "";
            SecondPerson = "";
            VATType = VATTypeENUM.Standard;
        }

        /// <summary>
        /// Copies the fields into the loaded row. City and country IDs of 0 or less are stored as
        /// DBNull rather than 0. It needs a row at index 0, so it only works after a successful Get
        /// that found the record.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["OwnerCode"] = Code;
            DataTable_.Rows[0]["OwnerName"] = Name;
            DataTable_.Rows[0]["OwnerAddress"] = Address;
            if (OA_CityID > 0)
                DataTable_.Rows[0]["OA_CityID"] = OA_CityID;
            else
                DataTable_.Rows[0]["OA_CityID"] = DBNull.Value;
            if (OA_CountryID > 0)
                DataTable_.Rows[0]["OA_CountryID"] = OA_CountryID;
            else
                DataTable_.Rows[0]["OA_CountryID"] = DBNull.Value;
            DataTable_.Rows[0]["OwnerZip"] = Zip;
            DataTable_.Rows[0]["OwnerFirstPerson"] = FirstPerson;
            DataTable_.Rows[0]["OwnerSecondPerson"] = SecondPerson;
            DataTable_.Rows[0]["VATType"] = VATType;
        }

        /// <summary>
        /// Runs in this order: write the fields, check rights, validate, mirror the views, check
        /// rights on the child tables, save inside a transaction, commit, then re-read and copy the
        /// new child IDs into the views. Each failure returns false with an error recorded on
        /// ActiveDatabase.
        /// </summary>
        public bool Update()
        {
            SetProperties();

            // Checks rights against the row as it stands after SetProperties, so the check sees
            // the values about to be saved.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "", TableName, DataTable_)) 
                return false;

            // Runs before the Fill_* calls. A validation failure therefore leaves the child tables
            // untouched.
            if (!CheckProperties(UpdateAction))
                return false;

            // Each call rewrites its editable table from its view and renumbers SequenceNumber.
            // The child permission checks below then see the rows that will actually be saved.
            Fill_OwnerBankAccountsDataTable("OA_OwnerBankAccountsID");
            Fill_OwnerPhonesDataTable("OA_OwnerPhonesID");
            Fill_OwnerAddressesDataTable("OA_OwnerAddressesID");

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_OwnerBankAccounts", "OA_OwnerBankAccounts", OwnerBankAccountsDataTable)) 
                return false;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_OwnerPhones", "OA_OwnerPhones", OwnerPhonesDataTable))
                return false;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_OwnerAddresses", "OA_OwnerAddresses", OwnerAddressesDataTable))
                return false;

            // The transaction opens only after all checks pass, so each early return above leaves
            // no transaction open.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout); 

            // Saves the parameter row and all child tables through the seven descriptors. The key
            // is passed by reference, and -1 and "OwnerName" go to the helper as they stand.
            if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "OwnerName",
                    MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, 
                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
            {
                // Rolls back before logging. RecordVisualizer prefixes the helper's description
                // with the key, for example "OA_ParametersID=1\n".
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "Update", "MelroRo");
                return false;
            }

            // The commit happens before the re-read. A read failure further down returns false
            // although the save itself is already committed.
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            _ID = 1;
            // Builds a fresh three-slot read covering only the editable child tables (slots 1, 3
            // and 5), because only those rows receive new IDs from the save.
            MySaveDataToDatabaseSQ = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTableSQ = new DataTable[3];

            MySaveDataToDatabaseSQ[0].TableName = MySaveDataToDatabase[1].TableName;
            MySaveDataToDatabaseSQ[0].ID_FieldName = MySaveDataToDatabase[1].ID_FieldName;
            MySaveDataToDatabaseSQ[0].WHERE_String = MySaveDataToDatabase[1].WHERE_String;

            MySaveDataToDatabaseSQ[1].TableName = MySaveDataToDatabase[3].TableName;
            MySaveDataToDatabaseSQ[1].ID_FieldName = MySaveDataToDatabase[3].ID_FieldName;
            MySaveDataToDatabaseSQ[1].WHERE_String = MySaveDataToDatabase[3].WHERE_String;

            MySaveDataToDatabaseSQ[2].TableName = MySaveDataToDatabase[5].TableName;
            MySaveDataToDatabaseSQ[2].ID_FieldName = MySaveDataToDatabase[5].ID_FieldName;
            MySaveDataToDatabaseSQ[2].WHERE_String = MySaveDataToDatabase[5].WHERE_String;

            // Always read as an update, whatever UpdateAction was.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(ActionTypeENUM.ActionType_Update.GetHashCode(), MySaveDataToDatabaseSQ, WorkingDataTableSQ,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
           
            // Copies the stored IDs into the view rows, matching on SequenceNumber. A view row
            // added by the caller with no ID then carries its real ID, so the next Fill_* finds it
            // as existing instead of creating another new row.
            CopyTables(WorkingDataTableSQ[0], OwnerBankAccountsView, "OA_OwnerBankAccountsID");
            CopyTables(WorkingDataTableSQ[1], OwnerPhonesView, "OA_OwnerPhonesID");
            CopyTables(WorkingDataTableSQ[2], OwnerAddressesView, "OA_OwnerAddressesID");

            return true;
        }

        /// <summary>
        /// For each destination row, looks up the source row with the same SequenceNumber and
        /// copies its ID. Rows with no match keep their value. For example, dest row 1 with
        /// SequenceNumber 2 and source row index 3 with SequenceNumber 2 and ID 57 means dest row 1
        /// gets 57. AcceptChanges then marks the edited views unchanged.
        /// </summary>
        private void CopyTables(DataTable SourceTable, DataTable DestTable, string IDFieldName)
        {
            for (var i = 0; i < DestTable.Rows.Count; i++)
            {
                var k = MyDORVOTRO_Tools.FindInDataTable(SourceTable, "SequenceNumber", DestTable.Rows[i]["SequenceNumber"].ToString(), 0);
                if (k != -1)
                    DestTable.Rows[i][IDFieldName] = SourceTable.Rows[k][IDFieldName];
            }
            DestTable.AcceptChanges();
        }

        private String RecordVisualizer()
        {
            // Used only as a prefix for save errors, to identify the record.
            return IDFieldName + "=" + _ID.ToString() + "\n";
        }

        /// <summary>
        /// Returns false if ActiveDatabase already holds an error, for example one logged by the
        /// CityName or CountryName setters. Otherwise it requires a non-blank Code for every action
        /// except delete, and a VATType within -1..2.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
                return false;

            if (UpdateAction != ActionTypeENUM.ActionType_Delete && Code.Trim() == "")
            {
                ActiveDatabase.ErrorAdd(51137, "", "<T>Name</T>[" + Name + "]", "", ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }

            // Checks the numeric range, not the enum's defined names. A value of 3 or -2 is
            // rejected and logged with the permission error type.
            if (((int) VATType < -1 || (int) VATType > 2))
            {
                ActiveDatabase.ErrorAdd(51218, "", "VATType=" + (int)VATType +
                    ". <T>Valid values</T>: <T>Undefined</T> = -1, <T>Standard</T> = 0, <T>ZeroRate</T> = 1, <T>Untaxed</T> = 2", "", ErrorTypeENUM.ErrorType_Permission,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }
            return true;
        }

        #region OwnerBankAccounts 
        /// <summary>
        /// An argument of 0 returns the live view itself, so edits to it are edits to the data
        /// Update will save. A positive ID returns a detached copy of the matching rows. A negative
        /// ID, or an ID with no match, yields a new empty table.
        /// </summary>
        public DataTable GetDataTableOwnerBankAccounts(int lOA_OwnerBankAccountsID = 0)
        {
            var T = new DataTable();
            if (lOA_OwnerBankAccountsID == 0)
                T = OwnerBankAccountsView;
            else
                if (lOA_OwnerBankAccountsID > 0)
                    try
                    {
                        // CopyToDataTable throws when Select finds no rows. The empty catch turns
                        // that case into the empty table T.
                        return OwnerBankAccountsView.Select("[OA_OwnerBankAccountsID]='" + lOA_OwnerBankAccountsID + "'").CopyToDataTable();
                    }
                    catch
                    {
                    }
            return T;
        }

        /// <summary>
        /// Mirrors the view into the editable table in two passes. First it removes editable rows
        /// whose ID is 0 or no longer appears in the view. Then it updates the matching row, or
        /// adds a new one, for each view row. Both tables end up with SequenceNumber 1..n in view
        /// order.
        /// </summary>
        public void Fill_OwnerBankAccountsDataTable(String RelTableIdFieldName)
        {
            for (var i = 0; i < OwnerBankAccountsDataTable.Rows.Count; i++)
                if (MyDORVOTRO_Tools.GetIntValue(OwnerBankAccountsDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                    OwnerBankAccountsDataTable.Rows[i].Delete();
                else
                    if (
                        MyDORVOTRO_Tools.FindInDataTable(OwnerBankAccountsView, RelTableIdFieldName,
                            OwnerBankAccountsDataTable.Rows[i][RelTableIdFieldName].ToString(), 0) == -1)
                        OwnerBankAccountsDataTable.Rows[i].Delete();
            // AcceptChanges physically removes the deleted rows. The indexes that FindInDataTable
            // returns in the next loop then refer only to surviving rows.
            OwnerBankAccountsDataTable.AcceptChanges();
            bool IsNew = false;
            for (var i = 0; i < OwnerBankAccountsView.Rows.Count; i++)
            {
                IsNew = false;
                int k = -1;
                // View rows with ID 0 or less skip the search and always become new rows. For
                // example, two unsaved view rows both with ID 0 give two inserts.
                if (MyDORVOTRO_Tools.GetIntValue(OwnerBankAccountsView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                    k = MyDORVOTRO_Tools.FindInDataTable(OwnerBankAccountsDataTable, RelTableIdFieldName,
                        OwnerBankAccountsView.Rows[i][RelTableIdFieldName].ToString(), 0);
                if (k == -1)
                    IsNew = true;
                DataRow Row;
                if (IsNew)
                    Row = OwnerBankAccountsDataTable.NewRow();
                else
                    Row = OwnerBankAccountsDataTable.Rows[k];

                Row["Account"] = OwnerBankAccountsView.Rows[i]["Account"];
                // Foreign keys of 0 or less are stored as DBNull. This also covers the 0 that the
                // column handlers write when a lookup fails.
                if (MyDORVOTRO_Tools.GetIntValue(OwnerBankAccountsView.Rows[i]["OA_BanksID"].ToString()) > 0)
                    Row["OA_BanksID"] = OwnerBankAccountsView.Rows[i]["OA_BanksID"];
                else
                    Row["OA_BanksID"] = DBNull.Value;
                if (MyDORVOTRO_Tools.GetIntValue(OwnerBankAccountsView.Rows[i]["OA_AccountsID"].ToString()) > 0)
                    Row["OA_AccountsID"] = OwnerBankAccountsView.Rows[i]["OA_AccountsID"];
                else
                    Row["OA_AccountsID"] = DBNull.Value;
                if (MyDORVOTRO_Tools.GetIntValue(OwnerBankAccountsView.Rows[i]["OA_CurrenciesID"].ToString()) > 0)
                    Row["OA_CurrenciesID"] = OwnerBankAccountsView.Rows[i]["OA_CurrenciesID"];
                else
                    Row["OA_CurrenciesID"] = DBNull.Value;
                // Writing SequenceNumber raises the view's ColumnChanging event. The handler's
                // switch has no case for this column, so it only resets SecondSetValue. Rows 0, 1,
                // 2 get 1, 2, 3.
                OwnerBankAccountsView.Rows[i]["SequenceNumber"] = i + 1;
                Row["SequenceNumber"] = i + 1;
                if (IsNew)
                    OwnerBankAccountsDataTable.Rows.Add(Row);
            }
            OwnerBankAccountsDataTable.AcceptChanges();
        }
        #endregion OwnerBankAccounts

        #region OwnerPhones 
        /// <summary>
        /// Same contract as GetDataTableOwnerBankAccounts: 0 returns the live view, a positive ID
        /// returns a copy or an empty table, and a negative ID returns an empty table.
        /// </summary>
        public DataTable GetDataTableOwnerPhones(int lOA_OwnerPhonesID = 0)
        {
            var T = new DataTable();
            if (lOA_OwnerPhonesID == 0)
                T = OwnerPhonesView;
            else
                if (lOA_OwnerPhonesID > 0)
                    try
                    {
                        return OwnerPhonesView.Select("[OA_OwnerPhonesID]='" + lOA_OwnerPhonesID + "'").CopyToDataTable();
                    }
                    catch
                    {
                    }
            return T;
        }

        /// <summary>
        /// Same two-pass mirroring as Fill_OwnerBankAccountsDataTable. Phone and Comment are copied
        /// as they are, with no foreign-key columns to null out.
        /// </summary>
        public void Fill_OwnerPhonesDataTable(String RelTableIdFieldName)
        {
            for (var i = 0; i < OwnerPhonesDataTable.Rows.Count; i++)
                if (MyDORVOTRO_Tools.GetIntValue(OwnerPhonesDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                    OwnerPhonesDataTable.Rows[i].Delete();
                else
                    if (
                        MyDORVOTRO_Tools.FindInDataTable(OwnerPhonesView, RelTableIdFieldName,
                            OwnerPhonesDataTable.Rows[i][RelTableIdFieldName].ToString(), 0) == -1)
                        OwnerPhonesDataTable.Rows[i].Delete();
            OwnerPhonesDataTable.AcceptChanges();
            bool IsNew = false;
            for (var i = 0; i < OwnerPhonesView.Rows.Count; i++)
            {
                IsNew = false;
                int k = -1;
                if (MyDORVOTRO_Tools.GetIntValue(OwnerPhonesView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                    k = MyDORVOTRO_Tools.FindInDataTable(OwnerPhonesDataTable, RelTableIdFieldName,
                        OwnerPhonesView.Rows[i][RelTableIdFieldName].ToString(), 0);
                if (k == -1)
                    IsNew = true;
                DataRow Row;
                if (IsNew)
                    Row = OwnerPhonesDataTable.NewRow();
                else
                    Row = OwnerPhonesDataTable.Rows[k];

                Row["Phone"] = OwnerPhonesView.Rows[i]["Phone"];
                Row["Comment"] = OwnerPhonesView.Rows[i]["Comment"];
                OwnerPhonesView.Rows[i]["SequenceNumber"] = i + 1;
                Row["SequenceNumber"] = i + 1;
                if (IsNew)
                    OwnerPhonesDataTable.Rows.Add(Row);
            }
            OwnerPhonesDataTable.AcceptChanges();
        }
        #endregion OwnerPhones 

        #region OwnerAddresses 
        /// <summary>
        /// Same contract as the other getters: 0 returns the live view, and a positive ID returns a
        /// copied match or an empty table.
        /// </summary>
        public DataTable GetDataTableOwnerAddresses(int OA_OwnerAddressesID = 0)
        {
            DataTable T = new DataTable();
            if (OA_OwnerAddressesID == 0)
                T = OwnerAddressesView;
            else
                if (OA_OwnerAddressesID > 0)
                    try
                    {
                        return OwnerAddressesView.Select("[OA_OwnerAddressesID]='" + OA_OwnerAddressesID + "'").CopyToDataTable();
                    }
                    catch
                    {
                    }
            return T;
        }

        /// <summary>
        /// Same two-pass mirroring as the other Fill_ methods. City and country IDs of 0 or less
        /// become DBNull, and the remaining columns are copied as they are.
        /// </summary>
        public void Fill_OwnerAddressesDataTable(String RelTableIdFieldName)
        {
            for (var i = 0; i < OwnerAddressesDataTable.Rows.Count; i++)
                if (MyDORVOTRO_Tools.GetIntValue(OwnerAddressesDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                    OwnerAddressesDataTable.Rows[i].Delete();
                else
                    if (
                        MyDORVOTRO_Tools.FindInDataTable(OwnerAddressesView, RelTableIdFieldName,
                            OwnerAddressesDataTable.Rows[i][RelTableIdFieldName].ToString(), 0) == -1)
                        OwnerAddressesDataTable.Rows[i].Delete();
            OwnerAddressesDataTable.AcceptChanges();
            bool IsNew = false;
            for (var i = 0; i < OwnerAddressesView.Rows.Count; i++)
            {
                IsNew = false;
                int k = -1;
                if (MyDORVOTRO_Tools.GetIntValue(OwnerAddressesView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                    k = MyDORVOTRO_Tools.FindInDataTable(OwnerAddressesDataTable, RelTableIdFieldName,
                        OwnerAddressesView.Rows[i][RelTableIdFieldName].ToString(), 0);
                if (k == -1)
                    IsNew = true;
                DataRow Row;
                if (IsNew)
                    Row = OwnerAddressesDataTable.NewRow();
                else
                    Row = OwnerAddressesDataTable.Rows[k];

                Row["Address"] = OwnerAddressesView.Rows[i]["Address"];
                Row["Comment"] = OwnerAddressesView.Rows[i]["Comment"];
                if (MyDORVOTRO_Tools.GetIntValue(OwnerAddressesView.Rows[i]["OA_CityID"].ToString()) > 0)
                    Row["OA_CityID"] = OwnerAddressesView.Rows[i]["OA_CityID"];
                else
                    Row["OA_CityID"] = DBNull.Value;
                if (MyDORVOTRO_Tools.GetIntValue(OwnerAddressesView.Rows[i]["OA_CountryID"].ToString()) > 0)
                    Row["OA_CountryID"] = OwnerAddressesView.Rows[i]["OA_CountryID"];
                else
                    Row["OA_CountryID"] = DBNull.Value;
                Row["Zip"] = OwnerAddressesView.Rows[i]["Zip"];
                OwnerAddressesView.Rows[i]["SequenceNumber"] = i + 1;
                Row["SequenceNumber"] = i + 1;
                if (IsNew)
                    OwnerAddressesDataTable.Rows.Add(Row);
            }
            OwnerAddressesDataTable.AcceptChanges();
        }
        #endregion OwnerAddresses 

        /// <summary>
        /// Reacts to edits of a bank-account view row. Changing an ID column looks the record up
        /// and fills its display columns, and changing a code column fills the ID. The guard skips
        /// the events raised by those nested writes. The flag is reset after the switch, so the
        /// next user edit is processed again.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            // Nested events return here without resetting the flag, which the outer call resets
            // after its Set* method finishes.
            if (SecondSetValue)
            {
                return;
            }
            switch (args.Column.ColumnName)
            {
                case "OA_BanksID":
                    SetOA_BanksID(args.ProposedValue.ToString(), args.Row);
                    break;
                case "Bank code":
                    SetOA_BanksCode(args.ProposedValue.ToString(), args.Row);
                    break;
                case "OA_AccountsID":
                    SetOA_AccountsID(args.ProposedValue.ToString(), args.Row);
                    break;
                case "Related accounting account":
                    SetOA_AccountsCode(args.ProposedValue.ToString(), args.Row);
                    break;
                case "OA_CurrenciesID":
                    SetOA_CurrenciesID(args.ProposedValue.ToString(), args.Row);
                    break;
                case "Currency":
                    SetCurrency(args.ProposedValue.ToString(), args.Row);
                    break;
            }
            SecondSetValue = false;
        }

        /// <summary>
        /// Same scheme for address rows. A city change also drives the country columns through
        /// SetOA_CityID or SetOA_City.
        /// </summary>
        private void OnColumnChangingAddress(object sender, DataColumnChangeEventArgs args)
        {
            if (SecondSetValue)
            {
                return;
            }
            switch (args.Column.ColumnName)
            {
                case "City":
                    SetOA_City(args.ProposedValue.ToString(), args.Row);
                    break;
                case "OA_CityID":
                    SetOA_CityID(args.ProposedValue.ToString(), args.Row);
                    break;
                case "Country":
                    SetOA_Country(args.ProposedValue.ToString(), args.Row);
                    break;
                case "OA_CountryID":
                    SetOA_CountryID(args.ProposedValue.ToString(), args.Row);
                    break;
            }
            SecondSetValue = false;
        }

        /// <summary>
        /// Fills Currency from an ID. An ID of 0, or one that fails the lookup, clears the text.
        /// For example, "12" makes MyCurrency.Get load ID 12, and its Currency_ goes into the row.
        /// </summary>
        private void SetOA_CurrenciesID(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            var TempID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            if (TempID != 0)
            {
                if (MyCurrency.Get(TempID, ActiveDatabase, true))
                    CurrentRow["Currency"] = MyCurrency.Currency_;
                else
                    CurrentRow["Currency"] = "";
            }
            else
                CurrentRow["Currency"] = "";
        }

        /// <summary>
        /// Reverse of SetOA_CurrenciesID. A blank or unknown currency text writes 0 to
        /// OA_CurrenciesID, which Fill_OwnerBankAccountsDataTable later stores as DBNull.
        /// </summary>
        private void SetCurrency(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue.Trim() != "")
            {
                if (MyCurrency.Get(NewValue, ActiveDatabase, true))
                    CurrentRow["OA_CurrenciesID"] = MyCurrency.ID;
                else
                    CurrentRow["OA_CurrenciesID"] = 0;
            }
            else
                CurrentRow["OA_CurrenciesID"] = 0;
        }

        /// <summary>
        /// An ID that resolves fills both bank code and bank name. An ID of 0, or one that fails
        /// the lookup, blanks both.
        /// </summary>
        private void SetOA_BanksID(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int TempID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            if (TempID != 0)
            {
                if (MyBanks.GetByID(TempID, ActiveDatabase, true))
                {
                    CurrentRow["Bank code"] = MyBanks.Code;
                    CurrentRow["Bank name"] = MyBanks.Name;
                }
                else
                {
                    CurrentRow["Bank code"] = "";
                    CurrentRow["Bank name"] = "";
                }
            }
            else
            {
                CurrentRow["Bank code"] = "";
                CurrentRow["Bank name"] = "";
            }
        }

        /// <summary>
        /// Looks the bank up by code and fills OA_BanksID and Bank name. A blank or unknown code
        /// writes ID 0 and an empty name.
        /// </summary>
        private void SetOA_BanksCode(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue.Trim() != "")
            {
                if (MyBanks.Get(NewValue, ActiveDatabase, true))
                {
                    CurrentRow["OA_BanksID"] = MyBanks.ID;
                    CurrentRow["Bank name"] = MyBanks.Name;
                }
                else
                {
                    CurrentRow["OA_BanksID"] = 0;
                    CurrentRow["Bank name"] = "";
                }
            }
            else
            {
                CurrentRow["OA_BanksID"] = 0;
                CurrentRow["Bank name"] = "";
            }
        }

        /// <summary>
        /// Besides the city name, also overwrites the row's OA_CountryID and Country with the
        /// city's country. A city change therefore always replaces the country chosen before.
        /// </summary>
        private void SetOA_CityID(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int TempID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            if (TempID != 0)
            {
                if (MyCity.GetByID(TempID, ActiveDatabase, true))
                {
                    CurrentRow["City"] = MyCity.Name;
                    CurrentRow["OA_CountryID"] = MyCity.OA_CountryID;
                    CurrentRow["Country"] = MyCity.CountryName;
                }
                else
                {
                    CurrentRow["City"] = "";
                    CurrentRow["OA_CountryID"] = 0;
                    CurrentRow["Country"] = "";
                }
            }
            else
            {
                CurrentRow["City"] = "";
                CurrentRow["OA_CountryID"] = 0;
                CurrentRow["Country"] = "";
            }
        }

        /// <summary>
        /// Only the country name is refreshed; the city columns are left untouched, so a row can
        /// end up with a city from another country.
        /// </summary>
        private void SetOA_CountryID(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int TempID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            if (TempID != 0)
            {
                if (MyCountry.GetByID(TempID, ActiveDatabase, true))
                    CurrentRow["Country"] = MyCountry.Name;
                else
                    CurrentRow["Country"] = "";
            }
            else
                CurrentRow["Country"] = "";
        }

        /// <summary>
        /// Looks up by name and writes the ID, the stored name and the city's country. A blank or
        /// unknown name resets all four columns to 0 and empty.
        /// </summary>
        private void SetOA_City(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue.Trim() != "")
            {
                if (MyCity.Get(NewValue, ActiveDatabase, true))
                {
                    CurrentRow["OA_CityID"] = MyCity.ID;
                    CurrentRow["City"] = MyCity.Name;
                    CurrentRow["OA_CountryID"] = MyCity.OA_CountryID;
                    CurrentRow["Country"] = MyCity.CountryName;
                }
                else
                {
                    CurrentRow["OA_CityID"] = 0;
                    CurrentRow["City"] = "";
                    CurrentRow["OA_CountryID"] = 0;
                    CurrentRow["Country"] = "";
                }
            }
            else
            {
                CurrentRow["OA_CityID"] = 0;
                CurrentRow["City"] = "";
                CurrentRow["OA_CountryID"] = 0;
                CurrentRow["Country"] = "";
            }
        }

        /// <summary>
        /// A blank or unknown name writes ID 0 and an empty name. The city columns are left
        /// unchanged.
        /// </summary>
        private void SetOA_Country(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue.Trim() != "")
            {
                if (MyCountry.Get(NewValue, ActiveDatabase, true))
                {
                    CurrentRow["OA_CountryID"] = MyCountry.ID;
                    CurrentRow["Country"] = MyCountry.Name;
                }
                else
                {
                    CurrentRow["OA_CountryID"] = 0;
                    CurrentRow["Country"] = "";
                }
            }
            else
            {
                CurrentRow["OA_CountryID"] = 0;
                CurrentRow["Country"] = "";
            }
        }

        /// <summary>
        /// Fills the account number and name from an ID. An ID of 0, or one that fails the lookup,
        /// blanks both.
        /// </summary>
        private void SetOA_AccountsID(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int TempID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            if (TempID != 0)
            {
                if (MyAccount.GetByID(TempID, ActiveDatabase, true))
                {
                    CurrentRow["Related accounting account"] = MyAccount.AccountNumber;
                    CurrentRow["Related accounting name"] = MyAccount.AccountName;
                }
                else
                {
                    CurrentRow["Related accounting account"] = "";
                    CurrentRow["Related accounting name"] = "";
                }
            }
            else
            {
                CurrentRow["Related accounting account"] = "";
                CurrentRow["Related accounting name"] = "";
            }
        }

        /// <summary>
        /// Looks the account up by its number text and fills OA_AccountsID and the name. A blank or
        /// unknown number writes ID 0.
        /// </summary>
        private void SetOA_AccountsCode(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue.Trim() != "")
            {
                if (MyAccount.Get(NewValue, ActiveDatabase, true))
                {
                    CurrentRow["OA_AccountsID"] = MyAccount.ID;
                    CurrentRow["Related accounting name"] = MyAccount.AccountName;
                }
                else
                {
                    CurrentRow["OA_AccountsID"] = 0;
                    CurrentRow["Related accounting name"] = "";
                }
            }
            else
            {
                CurrentRow["OA_AccountsID"] = 0;
                CurrentRow["Related accounting name"] = "";
            }
        }

        /// <summary>
        /// Read-only; after Get or a successful Update it holds 1.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        /// <summary>
        /// Setting a name resolves it to an ID through OA_City. Quotes are doubled and the N prefix
        /// keeps Unicode text, so "O'Neil" is queried as Name = N'O''Neil'.
        /// </summary>
        public String CityName
        {
            get { return _CityName; }
            set
            {
                // The ID is cleared first, so a blank or unknown name leaves OA_CityID at 0.
                // SetProperties then stores that as DBNull.
                OA_CityID = 0;
                if (value.Trim() == "") return;
                String T = MyDORVOTRO_Tools.GetValue("OA_CityID", "OA_City",
                    "Name = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, 
                    ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // An empty lookup result logs error 51147 and keeps the old _CityName. Because the
                // error stays on ActiveDatabase, CheckProperties fails the next Update.
                if (T == "")
                {
                    ActiveDatabase.ErrorAdd(51147, "", "[" + value.Trim() + "] <T>Record is not in table.</T>", "",
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "CityName", "JaldaDor");
                    return;
                }
                // Only a successful lookup stores the trimmed name and its ID together.
                _CityName = value.Trim();
                OA_CityID = MyDORVOTRO_Tools.GetIntValue(T);
            }
        }

        /// <summary>
        /// Same resolution as CityName, through OA_Country. Quotes are doubled in the N'…' literal,
        /// and the ID is cleared before the lookup.
        /// </summary>
        public String CountryName
        {
            get { return _CountryName; }
            set
            {
                OA_CountryID = 0;
                if (value.Trim() == "") return;
                String T = MyDORVOTRO_Tools.GetValue("OA_CountryID", "OA_Country",
                    "Name = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, 
                    ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // Not found logs error 51212 and leaves OA_CountryID at 0. The pending error makes
                // CheckProperties refuse the next Update.
                if (T == "")
                {
                    ActiveDatabase.ErrorAdd(51212, "", "[" + value.Trim() + "] <T>Record is not in table.</T>", "",
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "CountryName", "JaldaDor");
                    return;
                }
                // The name and ID are updated together only when the lookup returns a value.
                _CountryName = value.Trim();
                OA_CountryID = MyDORVOTRO_Tools.GetIntValue(T);
            }
        }
    }
}
