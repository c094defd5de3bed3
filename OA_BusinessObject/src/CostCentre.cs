/*
 * Manages cost centres, which form a tree through a ParentID column, and exposes them to COM
 * clients. ListFillData and ListRefresh read permission-filtered lists from the view into a
 * DataTable. Get, GetByID and AddNew load an existing row, or prepare a new one, into shared
 * descriptor and result arrays, together with the parent row. The caller then edits the public
 * fields and properties, and Update writes them back inside a transaction and refreshes the tree's
 * leaf and level data. Delete reloads a record and removes it only when it has no children. Every
 * path needs ActiveDatabase, which is set by whichever entry method is called first; Update and
 * the lookup setters depend on a prior Get, GetByID or AddNew.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM; because record state lives in instance fields, one instance edits one cost
    /// centre at a time.
    /// </summary>
    [ComVisible(true)]
    public class CostCentre : IDisposable
    {
        #region "Dispose"
        /// <summary>
        /// Connection, transaction and error sink cached by ListFillData, Get, GetByID, AddNew and
        /// Delete. Update, UpdateTreeStructure and the CityName, SalePriceType and
        /// OA_SalePriceTypesID setters dereference it, so one of those entry methods must run
        /// first.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Set to Update by Get and GetByID, to Insert by AddNew and to Delete by Delete. Update
        /// passes it to the save helper as its integer value via GetHashCode, and SetProperties
        /// assigns a sequence number only when it is Insert.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Standard dispose pattern: managed cleanup runs once here, and finalization is
        /// suppressed.
        /// </summary>
        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// After this runs, DataTable_ is null and the helper is disposed, so a later Update on the
        /// same instance fails when SetProperties reads DataTable_.Rows.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyORIS_Tools.Dispose();
            }
        }
        #endregion

        #region Public variables
        /// <summary>
        /// Performs every read and write. After a failing call, its ErrorNumber, ErrorDescription
        /// and ErrorCommand describe that failure, which is why they are read right after each
        /// false result.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Holds the editable record: WorkingDataTable[0] after a load or AddNew. SetProperties
        /// writes to Rows[0].
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Holds the parent's row (WorkingDataTable[1]), which FillParentProperties reads. It is
        /// empty for a root cost centre.
        /// </summary>
        private DataTable ParentDataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// The view is used for list reads and permission checks, the table for lookups and writes,
        /// and IDFieldName as the key column everywhere. Because these fields are public and
        /// writable, changing them redirects every query.
        /// </summary>
        public string ViewName = "ViewOA_CostCentre";
        public string TableName = "OA_CostCentre";
        public string IDFieldName = "OA_CostCentreID";

        /// <summary>
        /// 0 for a record prepared by AddNew until Update stores the key of the saved row.
        /// </summary>
        private int _ID;
        /// <summary>
        /// The ParentID as loaded. Update and Delete pass it to SetLeafAndLevelProperties together
        /// with CostCentreParentID, so the helper receives both the old parent and the new one.
        /// </summary>
        public int PreviousParentID;
        public string CostCentreComment;
        /// <summary>
        /// 0 means a top-level cost centre; CheckParent verifies existence only for non-zero
        /// values. FillParentProperties overwrites it from the parent row after every load.
        /// </summary>
        public int CostCentreParentID;
        private string _CostCentreName;
        public string ParentCostCentre;
        public string Address;
        public int OA_CityID;
        private string _CityName;
        /// <summary>
        /// The description and its ID are kept together by the SalePriceType and
        /// OA_SalePriceTypesID setters; both are cleared before any lookup.
        /// </summary>
        private string _SalePriceType;
        private int _OA_SalePriceTypesID;
        public string Zip;
        /// <summary>
        /// 0 is written to the database as DBNull rather than as a key.
        /// </summary>
        public int CostCentreGroupID;
        public string CostCentreGroup;
        /// <summary>
        /// On insert, 0 means the record is placed after its siblings (see SetProperties).
        /// </summary>
        public int SequenceNumber;


        public string CostCentreName
        {
            get {return _CostCentreName;}
            // Strips Environment.NewLine, so on Windows "North\r\nDepot" becomes "NorthDepot",
            // while a lone "\n" is kept. Assigning null throws, because Replace is called on the
            // value.
            set {_CostCentreName=value.Replace(Environment.NewLine, "");}           //Only one line for name!
        }

        /// <summary>
        /// One-element descriptor for the list query. ListFillData creates it and ListRefresh
        /// reuses it, so ListRefresh, PageCount and RowCount need ListFillData to have run first.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// The adapters are passed by ref to the list read, so the helper can assign them and
        /// receive the same ones on the next ListRefresh.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        public int PageCount
        {
            get
            {
                // Reads the paging figures the helper left in the list descriptor after the last
                // list read; the length check covers only an empty array, not a null one.
                if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].PageCount;
                else return 0;
            }
        }
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].RowCount;
                else return 0;
            }
        }
        #endregion

        #region "List functions"
        #region "DataTable interface function(s)"
        /// <summary>
        /// The bool result of ListFillData is discarded. Callers who need to tell a failed read
        /// from an empty list must check the errors recorded on the DataBase.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable MyDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref MyDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return MyDataTable;
        }
        #endregion

        /// <summary>
        /// Fill a predefined table with requested data
        /// </summary>
        /// <param name="pActiveDataBase">CurrentConnection</param>
        /// <param name="ListDataTable">Result list data</param>
        /// <param name="SELECT_TOP_RecordsCount">Select top count of records</param>
        /// <param name="Filter_String">Filter</param>
        /// <param name="SORT_String">Sort</param>
        /// <returns>true if success</returns>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Cached so that ListRefresh can later be called with only a filter and a sort.
            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // Overwritten in ListRefresh, where the Filter_String passed to that call is the one
            // that takes effect.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // An unreadable table turns the query into WHERE 1=2, which matches no rows. The list
            // shows as empty and true is still returned when the read succeeds.
            if (!(ActiveDatabase.IsTableReadable(TableName, ViewName) == true))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The WHERE clause comes from GetViewPermission, given the view and the caller's
                // filter, rather than from the filter alone.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }

            if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                // The error is logged first, while the helper's error fields still describe the
                // failed read.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                // Re-reads with a condition that matches nothing and no ORDER BY, so the caller
                // still gets the view's table, and a bad sort string cannot make this second read
                // fail. Its result is not checked.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Any exception from this assignment is swallowed; false is returned either way.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        /// <summary>
        /// Synhronize One Record in ListDataTable with database
        /// </summary>
        /// <param name="ListDataTable">List Datatable</param>
        /// <param name="ViewName">ViewName</param>
        /// <param name="ID_FieldName">ID field name </param>
        /// <param name="ID_Values">ID value to synchronize</param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Refreshes one row of an already loaded list in place, using the connections and
            // transactions of the DataBase passed in rather than the cached ActiveDatabase.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion

        #region "Maintenance"
        /// <summary>
        /// Parameterless, as COM creation requires. It touches no database; state comes from Get,
        /// GetByID, AddNew or ListFillData.
        /// </summary>
        public CostCentre(){}

        public bool Get(string pCostCentreName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Goes through the CostCentreName setter, so the name is looked up with its line
            // breaks removed. With pIgnoreError true, a missing record returns false without
            // logging an error.
            CostCentreName = pCostCentreName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Same as Get(int, ...): it loads by key in update mode.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Descriptor and result arrays shared by GetProperties and PrepareNewProperties and
        /// consumed by Update and Delete. Index 0 is the editable record; later entries are
        /// read-only lookups marked TableIsNotForUpdate.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed back unchanged to commit or rollback, so both
        /// see the value the begin call set.
        /// </summary>
        private bool IsExternalDBTransaction;
        
        /// <summary>
        /// Get CostCentre Properties from database
        /// </summary>
        /// <param name="pUpdateAction">UpdateAction</param>
        /// <param name="GetValueByID">Set if ID or Name Is GetValue</param>
        /// <param name="pIgnoreError">if true no error is added when no record is found</param>
        /// <returns></returns>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Keeps whichever key is used for the lookup (the ID or the name) and clears the other
            // one, plus the address and lookup fields.
            ClearPublicVariables(GetValueByID);
            // An unreadable table returns false here without adding an error.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                return false;
            }

            // Three reads: [0] the record itself for editing, [1] its parent through a subquery on
            // ParentID, and [2] the view row, which supplies the group name.
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTable = new DataTable[3];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID == true)
            {
                // For example, _ID = 42 gives "WHERE OA_CostCentreID = 42".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // Single quotes are doubled, so O'Brien becomes N'O''Brien'. The N prefix makes
                // the literal Unicode.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + CostCentreName.Replace("'", "''") + "'";
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;

            // For ID 42 this reads "WHERE OA_CostCentreID IN (SELECT ParentID FROM OA_CostCentre
            // WHERE OA_CostCentreID=42)". A root whose ParentID matches no row yields an empty
            // parent table.
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT ParentID FROM " + TableName;
            if (GetValueByID == true)
            {
                MySaveDataToDatabase[1].WHERE_String += " WHERE " + IDFieldName + "=" + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String += " WHERE [Name]=N'" + CostCentreName.Replace("'", "''") + "')";
            }

            MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            // The view's "Cost centre group" column is the only value read from this result.
            MySaveDataToDatabase[2].TableName = "ViewOA_CostCentre";
            MySaveDataToDatabase[2].ID_FieldName = IDFieldName;
            if (GetValueByID == true)
            {
                MySaveDataToDatabase[2].WHERE_String = " WHERE " + IDFieldName + "=" + _ID;
            }
            else
            {
                MySaveDataToDatabase[2].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(CostCentreName).Replace("'", "''") + "'";
            }

            if (MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            
            // A missing record fails the load. Error 51051, carrying the lookup condition, is
            // logged only when the caller passed pIgnoreError false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", ((GetValueByID == true) ? IDFieldName + " = " + _ID : "[Name]=N'" + CostCentreName), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                }
                return false;
            }

            if (DataTable_.Rows.Count > 0)
            {
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                // PreviousParentID and CostCentreParentID both start from the stored ParentID;
                // only the latter is later changed by the caller or by FillParentProperties.
                PreviousParentID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
                CostCentreComment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                CostCentreParentID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
                CostCentreName = DataTable_.Rows[0]["Name"].ToString();
                Address = DataTable_.Rows[0]["Address"].ToString().Trim();
                OA_CityID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CityID"].ToString().Trim());
                // Goes through the CityName setter, which resets OA_CityID and looks the ID up
                // again by name. OA_CityID therefore ends as the ID found for that name, or 0 when
                // the name is empty or not found.
                CityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + OA_CityID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // Both sale price fields are assigned directly, so the license check in the
                // OA_SalePriceTypesID setter is not applied on load.
                _OA_SalePriceTypesID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString().Trim());
                _SalePriceType = MyORIS_Tools.GetValue("Description", "OA_SalePriceTypes", "OA_SalePriceTypesID=" + _OA_SalePriceTypesID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                Zip = DataTable_.Rows[0]["Zip"].ToString().Trim();
                CostCentreGroupID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreGroupID"].ToString());
                CostCentreGroup = MyORIS_Tools.GetStringValue(WorkingDataTable[2].Rows[0]["Cost centre group"].ToString());
                SequenceNumber = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["SequenceNumber"].ToString());
            }
            // Replaces CostCentreParentID and ParentCostCentre with the values from the parent
            // row, or with 0 and "" for a root.
            FillParentProperties();
            return true;
        }

        private void FillParentProperties()
        {
            ParentCostCentre = "";
            CostCentreParentID=0;
            if(ParentDataTable_.Rows.Count>0)
            {
                ParentCostCentre = ParentDataTable_.Rows[0]["Name"].ToString().Trim();
                // int.Parse throws if the key column ever holds a non-integer value. GetIntValue
                // is used elsewhere.
                CostCentreParentID = int.Parse(ParentDataTable_.Rows[0][IDFieldName].ToString());
            }
        }

        /// <summary>
        /// An empty name prepares a top-level record; otherwise the parent must exist by exact
        /// name.
        /// </summary>
        public bool AddNew(string pParentCostCentreName, DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            ParentCostCentre = pParentCostCentreName;
            return PrepareNewProperties(false);
        }

        /// <summary>
        /// 0 prepares a top-level record; any other value must match an existing row.
        /// </summary>
        public bool AddNew(int pParentID, DataBase pActiveDataBase)
        {
            ActiveDatabase=pActiveDataBase;
            CostCentreParentID = pParentID;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// CostCentreParentID, CostCentreGroupID, CostCentreGroup, SequenceNumber and
        /// PreviousParentID are not reset, so values from an earlier load stay until they are
        /// overwritten.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID) CostCentreName="";
            else _ID = 0;
            CostCentreComment = "";
            Address = "";
            OA_CityID=0;
            // Goes through the setter, which also sets OA_CityID to 0 and returns before touching
            // the database because the value is empty.
            CityName = "";
            _OA_SalePriceTypesID=0;
            _SalePriceType = "";
            Zip = "";
        }

        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);
            // Needed because ClearPublicVariables(true) keeps _ID, which a previous load on this
            // instance may have set.
            _ID = 0;

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // No stored record has key 0, so this read supplies the table's columns for the record
            // to be inserted.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            if (GetByID == true)
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + "=" + CostCentreParentID;
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE [Name]=N'" + ParentCostCentre.Replace("'", "''") + "'";
            }

            if (MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];

            // The parent is validated only when one was given. For example, AddNew(7, db) with no
            // row 7 logs error 51001 naming "Parent ID [7]" and returns false.
            if ((GetByID && CostCentreParentID > 0) || (!GetByID && ParentCostCentre != ""))
            {
                if (ParentDataTable_.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T>" + ((GetByID == true) ? " ID [" + CostCentreParentID.ToString() + "]" : "[" + ParentCostCentre + "]"), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                    return false;
                }
            }
            FillParentProperties();
            return true;
        }

        private void SetProperties()
        {
            // Copies the public fields into the record row. Zero foreign keys become DBNull,
            // whereas ParentID is stored as 0.
            DataTable_.Rows[0]["Comment"] = CostCentreComment;
            DataTable_.Rows[0]["Name"] = CostCentreName;
            DataTable_.Rows[0]["ParentID"] = CostCentreParentID;
            DataTable_.Rows[0]["Address"] = Address;
            if (CostCentreGroupID == 0) DataTable_.Rows[0]["OA_CostCentreGroupID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_CostCentreGroupID"] = CostCentreGroupID;
            if (_OA_SalePriceTypesID > 0) DataTable_.Rows[0]["OA_SalePriceTypesID"] = _OA_SalePriceTypesID;
            else DataTable_.Rows[0]["OA_SalePriceTypesID"] = DBNull.Value;
            if (OA_CityID > 0) DataTable_.Rows[0]["OA_CityID"] = OA_CityID;
            else DataTable_.Rows[0]["OA_CityID"] = DBNull.Value;
            DataTable_.Rows[0]["Zip"] = Zip;
            DataTable_.Rows[0]["SequenceNumber"] = SequenceNumber;
            // For an insert without an explicit position, the record takes the highest sibling
            // number plus one. With siblings numbered 1, 2 and 5 under the same parent, it gets 6.
            if(UpdateAction==ActionTypeENUM.ActionType_Insert && SequenceNumber==0)     //Insert sequence number as last 
            {
                string SeqNumberString=MyORIS_Tools.GetValue("SELECT MAX([SequenceNumber]) FROM [OA_CostCentre] WHERE [ParentID]=" + CostCentreParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                int SeqNumberInt=MyORIS_Tools.GetIntValue(SeqNumberString);
                SeqNumberInt++;
                DataTable_.Rows[0]["SequenceNumber"]=SeqNumberInt;
            }
        }

        public bool Update()
        {
            // Must run before IsActionEnable, which is given DataTable_ and so sees the edited
            // values. A prior Get, GetByID or AddNew is required, because the descriptor arrays
            // and DataTable_ come from there.
            SetProperties();
            // The permission check also fills the permission WHERE clause into descriptor 0 by
            // ref, where the save reads it.
            if(ActiveDatabase.IsActionEnable(UpdateAction,ViewName,TableName,ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)==false) return false;
            // Also fails if any error is already recorded on the DataBase, for example one from
            // the CityName setter.
            if (CheckProperties(UpdateAction)==false) return false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // _ID is passed by ref, so an insert can receive the new key from the helper.
            bool Success = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID,this.GetType().Name);
            // Runs inside the same transaction as the save, so the record change and the tree data
            // commit or roll back together.
            if (Success) Success = MyORIS_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, CostCentreParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            if (Success==false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // The record's ID and name are prefixed to the helper's description, so the logged
                // error shows which cost centre failed.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Re-reads the key from the saved row, so after an insert ID returns the new value.
            _ID=MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }

        /// <summary>
        /// Create record text for use in logging, exception or error handling
        /// </summary>
        /// <returns>Returns first fields with values</returns>
        private string RecordVisualizer()
        {
            // For example, this returns "OA_CostCentreID=42 [Sales]\n".
            return IDFieldName + "=" + _ID + " [" + CostCentreName + "]\n";
        }

        /// <summary>
        /// Loads the record by ID, checks permission, refuses if it has child cost centres, then
        /// deletes it and updates the tree data in one transaction.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true) //Alleen verwijderen van een parent is niet nodig. Alleen een leaf kan weg
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) return false;
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if(ActiveDatabase.IsActionEnable(UpdateAction,ViewName,TableName,ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)==false) return false;
            // Only a leaf can be deleted; error 51015 asks the user to delete the children first.
            if(CheckSubAccountExistance()==false) return false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool Success = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID,this.GetType().Name);
            if (Success) Success = MyORIS_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, CostCentreParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            if (Success == false) 
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // Logged under the method name "RealDelete".
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already recorded on this DataBase blocks the save, including errors from
            // earlier calls that used the same DataBase.
            if (ActiveDatabase.IsError() == true) return false;

            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // The name is required. For updates, the error detail includes the record ID.
                if (CostCentreName.Trim() == "")
                {
                    ActiveDatabase.ErrorAdd(51257, "", ((UpdateAction==ActionTypeENUM.ActionType_Update)?"OA_CostCentreID [" + ID + "]" : ""), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
                // Names must be unique across the whole table, excluding this record. On insert
                // the ID is 0, so every existing row with that name counts as a clash.
                string SearchID = MyORIS_Tools.GetValue("SELECT [OA_CostCentreID] FROM [OA_CostCentre] WHERE [Name]=N'" + CostCentreName.Replace("'", "''") + "' AND " + IDFieldName + "<>" + ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (SearchID!="")
                {
                    ActiveDatabase.ErrorAdd(51130, "", "<T>Name</T> [" + CostCentreName + "]\nOA_CostCentreID [" + SearchID + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }

            if (CheckParent()==false) return false;

            // Only a move can create a cycle; a new record has no descendants.
            if (UpdateAction == ActionTypeENUM.ActionType_Update) if (CheckParentInProgeny() == false) return false;     //Alleen bij een update nodig, niet bij het toevoegen
           
            return true;
        }

        private bool CheckParentInProgeny()
        {
            // Fails when the proposed parent lies among this record's descendants. For example,
            // with 1 as the parent of 2, making 2 the parent of 1 is refused.
            if (MyORIS_Tools.ExistsIDInProgeny(CostCentreParentID, TableName, IDFieldName, _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(51006, "", "<T>Parent can not be descendant!</T>\n" + "<T>Parent ID</T> " + CostCentreParentID + "\n<T>CostCentre</T> [" + CostCentreName + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckParentInProgeny", "JaldaDor");
                return false;
            }
            return true;
        }

        private bool CheckParent()
        {
            // For example, ID 42 with ParentID 42 is refused; a new record (ID 0) skips this
            // check.
            if (CostCentreParentID == ID && _ID>0)
            {
                ActiveDatabase.ErrorAdd(51008, "", "<T>Parent can not be itself.</T>\n" + " ID = " + _ID + " ,  ParentID = " + CostCentreParentID + " ", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckParent", "JaldaDor");
                return false;
            }
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Applies only when a parent is set and the operation is not a delete; it rejects
                // a ParentID that matches no row.
                if (CostCentreParentID != 0 && MyORIS_Tools.GetValue(IDFieldName, TableName, IDFieldName + "=" + CostCentreParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == "")
                {
                    ActiveDatabase.ErrorAdd(51001, "", "CostCentreParentID=" + CostCentreParentID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckParent", "JaldaDor");
                    return false;
                }
            }
            return true;
        }

        private bool CheckSubAccountExistance() 
        {
            string Result;  
            // The server query returns "1" or "0" through IF EXISTS. The compact-edition query
            // returns "1" when a child row exists. Either way, only "1" means there are children.
            if(ActiveDatabase.isDBCompactEdition==true) 
            {
                Result = MyORIS_Tools.GetValue("1", TableName, " [ParentID] =" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                Result = MyORIS_Tools.GetValue(" IF EXISTS(SELECT * FROM " + TableName + " WHERE [ParentID] =" + _ID + " ) SELECT 1 ELSE SELECT 0", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            if(Result=="1")
            {
                ActiveDatabase.ErrorAdd(51015, "", "[" + CostCentreName.Trim() + "] <T>Cost Centre has sub CostCentre(s).</T>\n<T>First delete sub CostCentre(s).</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckSubAccountExistance", "JaldaDor");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Read-only; it changes only through loading, AddNew or Update.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        public bool UpdateTreeStructure(DataTable pDatatable)
        {
            // Checks update permission against the currently loaded record, so ActiveDatabase must
            // already be set.
            if(ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Update, ViewName, TableName, DataTable_)==false) return false;
            // Null is passed for both transactions, so the tree save is not given this object's
            // transaction, and no transaction is begun here.
            bool Success=MyORIS_Tools.SaveTreeStructure(pDatatable, TableName, IDFieldName, ActiveDatabase.DBCeConnection, null, ActiveDatabase.DBConnection, null, ActiveDatabase.CommandTimeout, ActiveDatabase.OA_UsersID,this.GetType().Name);
            if ( Success==false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateTreeStructure");
                return false;
            }
            return true;
        }
        #endregion

        #region "Related fields"
        /// <summary>
        /// CityName
        /// </summary>
        public string CityName        {
            get { return _CityName; }
            set 
            { 
                // Both values are cleared first, so an empty or unknown name leaves the city
                // unset.
                OA_CityID=0;
                _CityName = "";
                if (value.Trim() == "") return;
                string Result= MyORIS_Tools.GetValue("OA_CityID","OA_City","Name = N'" + value.Trim().Replace("'","''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // An unknown name logs error 51147 and leaves the city cleared. Because
                // CheckProperties checks IsError, the next Update then fails.
                if (Result=="")
                {
                    ActiveDatabase.ErrorAdd(51147, "", "[" + value.Trim() + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CityName", "JaldaDor");
                    return;
                }
                    
                _CityName = value.Trim();
                OA_CityID = MyORIS_Tools.GetIntValue(Result);
            }
        }

        /// <summary>
        /// SalePriceType
        /// </summary>
        public string SalePriceType
        {
            get { return _SalePriceType; }
            set
            {
                // Goes through that property's setter, which clears both the ID and the
                // description.
                OA_SalePriceTypesID = 0;
                if (value.Trim() == "") return;
                string Result = MyORIS_Tools.GetValue("OA_SalePriceTypesID", "OA_SalePriceTypes", "Description = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    ActiveDatabase.ErrorAdd(51226, "", "[" + value.Trim() + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SalePriceType", "JaldaDor");
                    return;
                }
                _SalePriceType = value.Trim();
                // Goes through the OA_SalePriceTypesID setter, which runs the license check and
                // re-reads the description by ID, replacing the value just stored.
                OA_SalePriceTypesID = MyORIS_Tools.GetIntValue(Result);
            }
        }

        /// <summary>
        /// OA_SalePriceTypesID
        /// </summary>
        public int OA_SalePriceTypesID
        {
            get { return _OA_SalePriceTypesID; }
            set
            {
                _SalePriceType = "";
                _OA_SalePriceTypesID = 0;
                // 0 simply clears the sale price type.
                if (value == 0) return;

                // Without the managerial accounting license, setting any non-zero ID logs error
                // 51214 and leaves both values cleared.
                if (ActiveDatabase.LicenseManagerialAccounting == 0)
                {
                    ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                    return;
                }

                _SalePriceType = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Description]", "OA_SalePriceTypes", "[OA_SalePriceTypesID]=" + value, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                // The ID is kept only when a description was found. For example, 3 with no
                // matching row leaves both values cleared and logs no error.
                if (_SalePriceType != "") _OA_SalePriceTypesID = value;
            }
        }
        #endregion  
    }
}
