/*
 * Loads, edits, lists and saves one manufacturing design record together with its
 * bill-of-materials rows. Get, GetByID, AddNew or Delete first stores the database and ID, then
 * GetProperties reads the design row, the base BOM table and the BOM view into WorkingDataTable
 * and copies the design fields into this object. Callers edit the BOM through the view table,
 * whose ColumnChanging and TableNewRow handlers fill lookup columns and sequence numbers. Update
 * writes the fields back into the design row, mirrors the view into the base BOM table and saves
 * both inside one transaction. ListFillData and ListRefresh fill paged list tables through a
 * separate set of descriptors and adapters.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. One instance keeps the state of the last loaded record, so a load call must
    /// come before Update, the property setters or any edit of the BOM view.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ManufacturingDesign : IDisposable
    {
        /// <summary>
        /// Shared helper for every query, save, transaction call and value parse in this class.
        /// Dispose releases it.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Set by ListFillData, Get, GetByID, AddNew and Delete. The property setters, ListRefresh
        /// and the column event handlers all read connections and transactions from it, so one of
        /// those entry points must run first.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Holds the single design row that GetProperties reads from TableName. SetProperties
        /// writes into Rows[0] of this table, and the save step reads that row back to get the new
        /// ID.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Editable BOM table handed to callers. GetProperties attaches the column, new-row and
        /// delete handlers to it, and its rows are what Update saves.
        /// </summary>
        public DataTable ManufacturingDesignBOMView = new DataTable();
        /// <summary>
        /// Base BOM table that is actually written. Fill_ManufacturingDesignBOMDataTable rebuilds
        /// its content from ManufacturingDesignBOMView before each save.
        /// </summary>
        public DataTable ManufacturingDesignBOMDataTable = new DataTable();

        private Item MyItem = new Item();

        /// <summary>
        /// The view is used for reading and permission checks, the table for writes, and the ID
        /// field for filters and for key lookups in results.
        /// </summary>
        public string ViewName = "ViewOA_ManufacturingDesign";
        public string TableName = "OA_ManufacturingDesign";
        public string IDFieldName = "OA_ManufacturingDesignID";
        /// <summary>
        /// Set by GetProperties and RealDelete. Its numeric value is passed to the read and save
        /// helpers, and it selects the permission check in IsActionEnable.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Filled only when ListFillData is called with GetRelatedTableInfo true, and replaced by a
        /// new DataSet on each such call.
        /// </summary>
        public DataSet ListDataSet;
        /// <summary>
        /// List read descriptors. Slot 0 is the design view and the optional slot 1 is the BOM
        /// view. PageCount and RowCount read slot 0.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by ref into every list read, so the same adapters carry over from one ListRefresh
        /// to the next.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Created once with three slots on the first GetProperties and reused afterwards. Slot 0
        /// also receives the permission filter from IsActionEnable.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MeasureMySaveDataToDatabaseForList;
        private DataTable[] MeasureWorkingDataTableForList;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed unchanged to the matching commit or rollback
        /// call.
        /// </summary>
        private bool IsExternalDBTransaction;

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches the event handlers and drops the references held by this object. The DataTables
        /// themselves are not disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ManufacturingDesignBOMView != null)
                {
                    // Callers may still hold this table after disposal through
                    // GetDataTableManufacturingDesignBOM, so the handlers are removed to stop it
                    // from calling back into this object.
                    ManufacturingDesignBOMView.ColumnChanging -= OnColumnChanging;
                    ManufacturingDesignBOMView.TableNewRow -= OnTableNewRow;
                    ManufacturingDesignBOMView.RowDeleted -= OnRowDeleting;
                }
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTable_ = null;

                ListDataSet = null;

                MyDORVOTRO_Tools.Dispose();
            }
        }
        #endregion

        #region Properties

        private ItemTypeENUM _ItemType;
        private int _ID;
        /// <summary>
        /// Set by the load entry points (0 for AddNew), then refreshed from the saved row after
        /// Update, so an insert ends with the key assigned by the database.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        private int _OA_ItemsID;
        private int _OA_StockUnitsID;
        private string _Unit;
        private string _Code;
        private string _Name;
        /// <summary>
        /// ClearPublicVariables resets this to 1, and GetProperties parses it from the row with 8
        /// passed as the second argument.
        /// </summary>
        public double Quantity;
        public string Comment;

        public string Code
        {
            get { return _Code; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public int OA_ItemsID
        {
            get
            {
                return _OA_ItemsID;
            }
            // The setter clears all five item fields before the query, so an ID that matches no
            // item leaves the getter at 0 and Code, Name and Unit empty. For example, setting a
            // missing ID 42 reads back 0.
            set
            {
                _OA_ItemsID = 0;
                _Code = "";
                _Name = "";
                _OA_StockUnitsID = 0;
                _Unit = "";

                DataTable MyTable = new DataTable();
                // The RIGHT JOIN keeps every matching OA_Items row even when it has no stock unit,
                // so such an item still loads, just with an empty Unit.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_Items].[Code],[OA_Items].[Name],[OA_Items].[OA_StockUnitsID],[OA_StockUnits].[Unit]" +
                                  " FROM [OA_StockUnits] RIGHT JOIN [OA_Items] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_Items].[OA_StockUnitsID] WHERE [OA_ItemsID]=" + value.ToString(),
                                  MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_ItemsID = value;
                    _Code = MyTable.Rows[0]["Code"].ToString();
                    _Name = MyTable.Rows[0]["Name"].ToString();
                    // This replaces any stock unit chosen earlier with the item's default unit.
                    _OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_StockUnitsID"].ToString());
                    _Unit = MyTable.Rows[0]["Unit"].ToString();
                }
                MyTable = null;
            }
        }

        public int OA_StockUnitsID
        {
            get
            {
                return _OA_StockUnitsID;
            }
            // Stores the ID as given and then reads the matching unit text. The ID is kept even if
            // the lookup finds no unit.
            set
            {
                _OA_StockUnitsID = value;
                _Unit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                              ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        public string Unit
        {
            get
            {
                return _Unit;
            }
            // Reverse lookup of the unit ID by its text, with single quotes doubled for the SQL
            // literal. When the ID resolves to 0, Unit is cleared so both fields agree. For
            // example, an unknown "box" leaves ID 0 and Unit "".
            set
            {
                _Unit = value;
                _OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_StockUnitsID == 0)
                    _Unit = "";
            }
        }

        /// <summary>
        /// The descriptor array is created in ListFillData, so a list fill must run before this is
        /// read.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                else
                    return 0;
            }
        }

        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                else
                    return 0;
            }
        }

        #endregion

        /// <summary>
        /// Convenience list read with no related tables. The table returned is the one ListRefresh
        /// assigns through the ref parameter, not the empty table created here.
        /// </summary>
        public System.Data.DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", int PageNumber = 0)
        {
            DataTable MyTable = new DataTable();
            ListFillData(pActiveDataBase, ref MyTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return MyTable;
        }

        /// <summary>
        /// Builds fresh list descriptors (two slots when related BOM rows are wanted, otherwise
        /// one) and then runs ListRefresh. ListRefresh replaces the WHERE set here with a
        /// permission-adjusted version built from Filter_String.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            if (GetRelatedTableInfo == true)
            {
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            if (GetRelatedTableInfo == true)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_ManufacturingDesignBOM";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManufacturingDesignBOMID";
                // Marks the BOM view slot as read-only for the helper.
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            };
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }

        /// <summary>
        /// Can be called again after ListFillData to re-run the list with a new filter or sort
        /// order. It reuses the descriptors and adapters, so ListFillData must have run at least
        /// once.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, String Filter_String, String SORT_String, bool GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // Without read rights, the impossible condition still returns an empty table with
                // the view's columns instead of failing.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The -1 is passed through unchanged. The result merges the caller's filter with
                // the user's row permissions.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            // BOM rows are limited to designs that the main query returns, by using an IN subquery
            // over the same view with the same WHERE. The rows are ordered by design ID.
            if (GetRelatedTableInfo == true)
            {
                if (ActiveDatabase.isDBCompactEdition == true)
                {
                    // On the compact edition, the view's SQL text is read from OA_Views and
                    // inlined as a derived table under the view's name, so the subquery has the
                    // same shape as the server branch.
                    String MyViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + MyViewDeclaration + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
            }
            if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                // After logging, the read is repeated with "1=2" and no ordering so the caller
                // still gets an empty table with the right columns. The try keeps a failing second
                // read from throwing, and the method returns false either way.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                };
                return false;
            }
            // The caller's reference now points at the working table itself.
            ListDataTable = WorkingDataTableForList[0];
            if (GetRelatedTableInfo == true)
            {
                fillAdditionalFields(ref ListDataTable);
            };
            return true;
        }

        #region fillAdditionalFields
        /// <summary>
        /// Names the two working tables and adds copies of them to a new DataSet. A DataTable can
        /// belong to only one DataSet, and copying leaves the working tables outside it.
        /// </summary>
        void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();

            WorkingDataTableForList[0].TableName = "ManufacturingDesign";
            WorkingDataTableForList[1].TableName = "ManufacturingDesignBOM";

            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }
        #endregion

        #region Synchronization methods for updates outside object

        /// <summary>
        /// Refreshes one row of a list table after a change made elsewhere. The row is located by
        /// this object's IDFieldName together with the ViewName argument, using the connections of
        /// the database passed in.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName, String ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        #endregion

        #region Get methods
        /// <summary>
        /// Get and GetByID behave the same: they load the record for editing. With pIgnoreError
        /// true, a record that is not found returns false without logging an error.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        /// <summary>
        /// Central loader for every action. Public fields are reset first, so a failed or refused
        /// load leaves the defaults from ClearPublicVariables in place.
        /// </summary>
        bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            ClearPublicVariables();
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            if (MySaveDataToDatabase == null)
            {
                // Slot 0 is the design table, slot 1 the base BOM table ordered by its key, and
                // slot 2 the read-only BOM view. All three are filtered by the same design ID.
                MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
                WorkingDataTable = new DataTable[3];
            }
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // For AddNew, _ID is 0, so the filter selects design ID 0.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "OA_ManufacturingDesignBOM";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManufacturingDesignBOMID";
            MySaveDataToDatabase[1].ORDERBY_String = "OA_ManufacturingDesignBOMID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[2].TableName = "ViewOA_ManufacturingDesignBOM";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManufacturingDesignBOMID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            // The enum's numeric value tells the helper which action the read is for.
            if (MyDORVOTRO_Tools.ReadDataFromDatabase(UpdateAction.GetHashCode(), MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
               ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "GetProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            ManufacturingDesignBOMDataTable = WorkingDataTable[1];
            ManufacturingDesignBOMView = WorkingDataTable[2];

            ManufacturingDesignBOMView.ColumnChanging += OnColumnChanging;
            ManufacturingDesignBOMView.TableNewRow += OnTableNewRow;
            ManufacturingDesignBOMView.RowDeleted += OnRowDeleting;

            // A missing row counts as not found only for a non-insert action with a nonzero ID.
            // Error 51051 is logged only when pIgnoreError is false. A zero ID under Update falls
            // through and returns true with no fields loaded.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) & (DataTable_.Rows.Count == 0) & (_ID != 0))
            {
                if (pIgnoreError == false) { ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                    "GetProperties", "JaldaDor", 0); };
                return false;
            }

            // Fields are copied only for Update. A Delete keeps the cleared defaults because it
            // needs just the row in DataTable_.
            if ((UpdateAction == ActionTypeENUM.ActionType_Update) & (DataTable_.Rows.Count != 0))
            {
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ItemsID"].ToString().Trim());
                // Must follow OA_ItemsID, whose setter overwrites the stock unit with the item's
                // default. Setting it afterwards makes the stored unit of the record win.
                OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StockUnitsID"].ToString().Trim());
                Quantity = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Quantity"].ToString().Trim(), 8);
                Comment = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["Comment"].ToString());
            }
            return true;
        }

        #endregion

        #region AddNew method

        /// <summary>
        /// Prepares an insert with ID 0 and default fields (Quantity 1). The caller then sets the
        /// fields and calls Update.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = 0;
            return GetProperties(ActionTypeENUM.ActionType_Insert);
        }

        #endregion

        #region Clear public variables (for choosing new variables but not yet saved in database)
        /// <summary>
        /// Default values for a new record. The private fields are set directly to skip the lookups
        /// that the property setters run.
        /// </summary>
        private void ClearPublicVariables()
        {
            _OA_ItemsID = 0;
            _OA_StockUnitsID = 0;
            _Unit = "";
            _Code = "";
            _Name = "";
            Quantity = 1;
            Comment = "";
        }
        #endregion

        #region SetProperties and Update methods

        /// <summary>
        /// Requires a row at DataTable_.Rows[0]. Zero foreign keys become DBNull, so an unset item
        /// or unit is stored as empty rather than as 0.
        /// </summary>
        void SetProperties()
        {
            //----------------------------
            if (_OA_ItemsID == 0)
            {
                DataTable_.Rows[0]["OA_ItemsID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ItemsID"] = _OA_ItemsID;
            }
            //----------------------------
            if (_OA_StockUnitsID == 0)
            {
                DataTable_.Rows[0]["OA_StockUnitsID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_StockUnitsID"] = _OA_StockUnitsID;
            }

            DataTable_.Rows[0]["Quantity"] = Quantity;
            DataTable_.Rows[0]["Comment"] = Comment;
        }

        /// <summary>
        /// Order matters: the fields go into the row first, so the permission check sees the values
        /// about to be saved. Permission and license checks then run before any write, and BOM sync
        /// happens before the transaction starts.
        /// </summary>
        public bool Update(bool FillIDsInManufacturingDesignBOM = false)
        {
            SetProperties();

            // Also fills slot 0's permission filter, which the save step receives.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;

            if (!CheckProperties(UpdateAction)) return false;

            Fill_ManufacturingDesignBOMDataTable();

            // Everything after this point must end in exactly one commit or rollback.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // _ID is passed by ref, and the design row and the base BOM table are saved together
            // from WorkingDataTable.
            bool Saved = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,
                                ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (Saved == false)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "Update", "MelroRo", 0);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // Reading the key back from the saved row gives an insert its new database ID.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            // Copies the database keys of the saved BOM rows back into both tables, matching on
            // SequenceNumber. Without this, view rows still holding ID 0 would be added as new
            // base rows by the next Fill_ManufacturingDesignBOMDataTable call. Example: view rows
            // with sequence 1 and 2 get keys 101 and 102.
            if (FillIDsInManufacturingDesignBOM == true)
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_ManufacturingDesignBOMID],[SequenceNumber] FROM [OA_ManufacturingDesignBOM] WHERE [" + IDFieldName + "]=" + _ID.ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                for (int i = 0; i < MyTable.Rows.Count; i++)
                {
                    // The match relies on sequence numbers being unique within a design, which
                    // OnTableNewRow keeps by using max+1.
                    int foundRow = MyDORVOTRO_Tools.FindInDataTable(ManufacturingDesignBOMView, "SequenceNumber", MyTable.Rows[i]["SequenceNumber"].ToString(), 0, false);
                    if (foundRow != -1)
                    {
                        ManufacturingDesignBOMView.Rows[foundRow]["OA_ManufacturingDesignBOMID"] = MyTable.Rows[i]["OA_ManufacturingDesignBOMID"];
                    }

                    foundRow = MyDORVOTRO_Tools.FindInDataTable(ManufacturingDesignBOMDataTable, "SequenceNumber", MyTable.Rows[i]["SequenceNumber"].ToString(), 0, false);
                    if (foundRow != -1)
                    {
                        ManufacturingDesignBOMDataTable.Rows[foundRow]["OA_ManufacturingDesignBOMID"] = MyTable.Rows[i]["OA_ManufacturingDesignBOMID"];
                    }
                }
                // Marks the view rows as unchanged after the keys are filled in. The base table is
                // not accepted here.
                ManufacturingDesignBOMView.AcceptChanges();
                MyTable = null;
            }

            return true;
        }

        /// <summary>
        /// Stops when the database object already holds an error, or when the manufacturing license
        /// is 0 (error 51228).
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError()) return false;
            if (ActiveDatabase.LicenseManufacturing == 0)
            {
                ActiveDatabase.ErrorAdd(51228, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                        "ListRefresh", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        #endregion

        #region RecordVisualizer method

        /// <summary>
        /// Prefix for error text, for example "OA_ManufacturingDesignID=7" followed by a newline.
        /// </summary>
        private String RecordVisualizer()
        {
            return (IDFieldName + "=" + _ID.ToString() + "\n");
        }
        #endregion

        #region Methods for DataTable access
        /// <summary>
        /// Returns the same view object that has the handlers attached, so edits made through it
        /// are what Update saves.
        /// </summary>
        public DataTable GetDataTableManufacturingDesignBOM()
        {
            return ManufacturingDesignBOMView;
        }
        #endregion

        #region Delete method
        /// <summary>
        /// Loads the record with the Delete action (fields are not copied) and deletes only if that
        /// load succeeds.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError)) return false;
            return RealDelete();
        }

        /// <summary>
        /// Same permission and license checks as Update, but without the IsError check, followed by
        /// a transactional save under the Delete action.
        /// </summary>
        bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;

            if (ActiveDatabase.LicenseManufacturing == 0)
            {
                ActiveDatabase.ErrorAdd(51228, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                        "ListRefresh", "JaldaDor", 0);
                return false;
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool Saved = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,
                                ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (Saved == false)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "RealDelete", "MelroRo", 0);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }
        #endregion

        /// <summary>
        /// Makes the base BOM table mirror the view in two passes. The first pass walks backwards,
        /// deleting base rows with no key and base rows whose key no longer appears in the view.
        /// The second pass updates a base row for each keyed view row or adds a new one. Example:
        /// the view holds keys 5 and 0 and the base table holds 5 and 9, so 9 is deleted, 5 is
        /// updated and a new row is added.
        /// </summary>
        public void Fill_ManufacturingDesignBOMDataTable()
        {
            for (int i = ManufacturingDesignBOMDataTable.Rows.Count - 1; i >= 0; i--)
            {
                // Fields of an already deleted row cannot be read, so such rows are skipped.
                // Walking backwards keeps the indexes valid when Delete removes an added row
                // outright.
                if (ManufacturingDesignBOMDataTable.Rows[i].RowState == DataRowState.Deleted) continue;
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingDesignBOMDataTable.Rows[i]["OA_ManufacturingDesignBOMID"].ToString()) == 0)
                {
                    ManufacturingDesignBOMDataTable.Rows[i].Delete();
                }
                else
                if (MyDORVOTRO_Tools.FindInDataTable(ManufacturingDesignBOMView, "OA_ManufacturingDesignBOMID", ManufacturingDesignBOMDataTable.Rows[i]["OA_ManufacturingDesignBOMID"].ToString(), 0, false) == -1)
                {
                    ManufacturingDesignBOMDataTable.Rows[i].Delete();
                }
            }
            DataRow MyRow;
            bool NewID = false;
            for (int i = 0; i < ManufacturingDesignBOMView.Rows.Count; i++)
            {
                NewID = false;
                int foundRow = -1;
                // Only a positive key is looked up. View rows with key 0 always become new base
                // rows.
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingDesignBOMView.Rows[i]["OA_ManufacturingDesignBOMID"].ToString()) > 0)
                {
                    foundRow = MyDORVOTRO_Tools.FindInDataTable(ManufacturingDesignBOMDataTable, "OA_ManufacturingDesignBOMID", ManufacturingDesignBOMView.Rows[i]["OA_ManufacturingDesignBOMID"].ToString(), 0, false);
                };
                if (foundRow == -1)
                {
                    NewID = true;
                };
                if (NewID == true)
                {
                    MyRow = ManufacturingDesignBOMDataTable.NewRow();
                }
                else
                {
                    MyRow = ManufacturingDesignBOMDataTable.Rows[foundRow];
                }
                //------------------------------------
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingDesignBOMView.Rows[i]["OA_ItemsID"].ToString()) == 0)
                {
                    MyRow["OA_ItemsID"] = System.DBNull.Value;
                }
                else
                {
                    MyRow["OA_ItemsID"] = ManufacturingDesignBOMView.Rows[i]["OA_ItemsID"];
                }
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingDesignBOMView.Rows[i]["OA_StockUnitsID"].ToString()) == 0)
                {
                    MyRow["OA_StockUnitsID"] = System.DBNull.Value;
                }
                else
                {
                    MyRow["OA_StockUnitsID"] = ManufacturingDesignBOMView.Rows[i]["OA_StockUnitsID"];
                }
                MyRow["Quantity"] = ManufacturingDesignBOMView.Rows[i]["Quantity"];
                MyRow["SequenceNumber"] = ManufacturingDesignBOMView.Rows[i]["SequenceNumber"];
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingDesignBOMView.Rows[i]["OA_CostDriverID"].ToString()) == 0)
                {
                    MyRow["OA_CostDriverID"] = System.DBNull.Value;
                }
                else
                {
                    MyRow["OA_CostDriverID"] = ManufacturingDesignBOMView.Rows[i]["OA_CostDriverID"];
                }
                // The view column "Is a scrap" maps to IsAScrap. False is stored as DBNull and
                // true is copied over.
                if (MyDORVOTRO_Tools.GetBooleanValue(ManufacturingDesignBOMView.Rows[i]["Is a scrap"].ToString()) == false)
                {
                    MyRow["IsAScrap"] = System.DBNull.Value;
                }
                else
                {
                    MyRow["IsAScrap"] = ManufacturingDesignBOMView.Rows[i]["Is a scrap"];
                }
                //------------------------------------
                if (NewID == true)
                {
                    ManufacturingDesignBOMDataTable.Rows.Add(MyRow);
                }
            }
        }
        /// <summary>
        /// Re-entry guard. The column setters write other columns of the same row, which raises
        /// ColumnChanging again, and this flag makes those nested events return at once.
        /// </summary>
        private bool SecondSetValue = false;
        #region OnColumnChanging
        /// <summary>
        /// For four columns, this runs a check or lookup before the value changes. When the check
        /// returns false, the proposed value is replaced by the current one, so the edit has no
        /// effect. Exceptions are swallowed, and the guard is always reset at the end.
        /// </summary>
        private void OnColumnChanging(Object sender, DataColumnChangeEventArgs args)
        {
            if (SecondSetValue == true) return;
            try
            {
                switch (args.Column.ColumnName)
                {
                    // SetOA_ItemsID and SetOA_StockUnitsID always return true, so only the cost
                    // driver and scrap cases can be reverted.
                    case "OA_ItemsID": if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }; break;

                    case "OA_StockUnitsID": if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }; break;

                    case "OA_CostDriverID": if (!SetOA_CostDriverID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }; break;

                    case "Is a scrap": if (!SetIsAScrap(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }; break;

                }
            }
            catch { };
            SecondSetValue = false;
        }
        #endregion
        #region SetIsAScrap
        /// <summary>
        /// Refuses to mark a row as scrap when its item type equals Service, and logs error 51269
        /// with the material name. Clearing the flag is always accepted.
        /// </summary>
        private bool SetIsAScrap(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (MyDORVOTRO_Tools.GetBooleanValue(NewValue) &&
                (MyDORVOTRO_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == (int)ItemTypeENUM.Service))
            {
                ActiveDatabase.ErrorAdd(51269, "", "<T>Material name</T> [" + MyDORVOTRO_Tools.GetStringValue(CurrentRow["Material name"].ToString()) + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                       "SetIsAScrap", "JaldaDor", 0);
                return false;
            };
            return true;
        }
        #endregion
        #region SetOA_ItemsID
        /// <summary>
        /// Fills code, name, unit and unit ID from the chosen item. A cost driver that belongs to a
        /// different item is cleared. Example: moving a row from item 5 to item 8 clears a driver
        /// owned by item 5. Because of the guard, the unit ID written here does not trigger
        /// SetOA_StockUnitsID, which is why Unit is filled here directly.
        /// </summary>
        private bool SetOA_ItemsID(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if ((NewValue != "") && (NewValue != "0"))
            {
                // If the item cannot be loaded, the dependent columns keep their old values while
                // the ID itself still changes.
                if (MyItem.GetByID(MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase, true, 0))
                {
                    CurrentRow["Code"] = MyItem.Code;
                    CurrentRow["Material name"] = MyItem.Name;
                    CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
                    CurrentRow["Unit"] = MyItem.Unit;
                    if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostDriverID"].ToString()) != 0)
                    {
                        String MyOA_ItemsID = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_CostDriver", "[OA_CostDriverID]=" + MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostDriverID"].ToString()), ActiveDatabase.DBCeConnection
                           , ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        if (MyOA_ItemsID != NewValue)
                        {
                            CurrentRow["OA_CostDriverID"] = 0;
                            CurrentRow["Cost driver"] = "";
                        }
                    }
                }
            }
            else
            {
                CurrentRow["Code"] = "";
                CurrentRow["Material name"] = "";
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["OA_CostDriverID"] = 0;
                CurrentRow["Cost driver"] = "";
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Looks up the unit text for the new ID, or clears it when the ID is empty or zero.
        /// </summary>
        private bool SetOA_StockUnitsID(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if ((NewValue != "") && (NewValue != "0"))
            {
                CurrentRow["Unit"] = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection
                   , ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
            else
            {
                CurrentRow["Unit"] = "";
            }
            return true;
        }
        /// <summary>
        /// A cost driver is accepted only if its OA_ItemsID, compared as text, equals the row's
        /// item. Otherwise false makes OnColumnChanging revert the value. Example: a driver owned
        /// by item 3 is rejected on a row with item 8.
        /// </summary>
        private bool SetOA_CostDriverID(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if ((NewValue != "") && (NewValue != "0"))
            {
                String MyOA_ItemsID = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_CostDriver", "[OA_CostDriverID]=" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection
                   , ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyOA_ItemsID != CurrentRow["OA_ItemsID"].ToString())
                {
                    return false;
                }
                CurrentRow["Cost driver"] = MyDORVOTRO_Tools.GetValue("Description", "OA_CostDriver", "[OA_CostDriverID]=" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection
                   , ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
            else
            {
                CurrentRow["Cost driver"] = "";
            }
            return true;
        }
        /// <summary>
        /// Runs when the view's NewRow is called, before the row is added. It gives the row the
        /// next sequence number over the existing rows (1, 2, 5 gives 6; an empty table gives 1)
        /// and links it to the current design ID, which is 0 until an inserted design is saved.
        /// </summary>
        private void OnTableNewRow(Object sender, DataTableNewRowEventArgs args)
        {
            int MaxValue = 0;
            for (int i = 0; i < ManufacturingDesignBOMView.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingDesignBOMView.Rows[i]["SequenceNumber"].ToString()) > MaxValue)
                {
                    MaxValue = MyDORVOTRO_Tools.GetIntValue(ManufacturingDesignBOMView.Rows[i]["SequenceNumber"].ToString());
                }
            }
            args.Row["SequenceNumber"] = MaxValue + 1;
            args.Row["OA_ManufacturingDesignID"] = _ID;
        }

        private void OnRowDeleting(Object sender, DataRowChangeEventArgs args)
        {
        }
    }
}
