using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using GalmeBex;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class TableBrows : System.IDisposable
    {
        private DataBase ActiveDatabase;
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        public ActionTypeENUM UpdateAction;

        // Here you will declare a private variable for each property in the object.
        private int _ID = 0;

        // Here you will declare a public string property for the name of the SQL View.
        public string ViewName = "";

        // Here you will declare a public string property for the name of the SQL Table.
        public string TableName = "";

        // Here you will declare a public string property for name of the Primary_Key and Identity fields in the Table.
        public string IDFieldName = "";

        // Tools for List.
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;

        // Tools for Property Get, Update & Delete.
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        private bool IsExternalDBTransaction = false;


        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free any other managed objects here.
                WorkingDataTableForList = null;

                WorkingDataTable = null;

                DataTableForCheckProps = null;

                DataTable_ = null;

                MyDORVOTRO_Tools.Dispose();
            }
        }


        // RecordSet
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "")
        {
            this.ActiveDatabase = pActiveDataBase;

            // Make the Working Data Table.
            this.MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTableForList = new DataTable[1];

            // Setup the AddNew Save Data Tool.
            this.MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            this.MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;
            this.MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            // Fill the working table.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // Fill the working table.
            this.MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            if (this.ActiveDatabase.IsTableReadable(this.TableName, this.ViewName) == false)
            {
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                this.MySaveDataToDatabaseForList[0].WHERE_String = this.ActiveDatabase.GetViewPermission(this.ViewName, Filter_String, -1);
            }
            if (!this.MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList, this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MSSQLProductVersion) == true)
            {
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }
            ListDataTable = this.WorkingDataTableForList[0];
            return true;
        }
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            this.MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        // Here you will get the row of the given table where the Primary Key (ID) match with the parameter.
        public bool Get(int pID, DataBase pActiveDataBase)
        {
            this._ID = pID; 
            this.ActiveDatabase = pActiveDataBase;

            // Get the row of the given table at which the primary Key (ID) match with the parameter.
            return GetProperties(ActionTypeENUM.ActionType_Update);
        }
        private bool GetProperties(ActionTypeENUM pUpdateAction)
        {
            this.UpdateAction = pUpdateAction;       
             
            // Clear public variables.
            this.ClearPublicVariables();

            if (!this.ActiveDatabase.IsTableReadable(this.TableName, this.ViewName)) { return false; };

             // Make the Working Data Table.
            this.MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTable = new DataTable[1];

            this.MySaveDataToDatabase[0].TableName = this.TableName;
            this.MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            this.MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + this._ID;
            this.MySaveDataToDatabase[0].ViewForPermission = this.ViewName;

            if (this.MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout) == false)
            {
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // Convert temp table to public class variables.
            this.DataTable_ = this.WorkingDataTable[0];

            if (this.DataTable_.Rows.Count == 0) { return false; };

            this._ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());

            return true;
        }

        // Here you will add a new empty record to the database and getting it properties.
        // You can use the other functions to update the fields and save it to the database then.
        public bool AddNew(DataBase pActiveDataBase)
        {
            this.ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }
        private void ClearPublicVariables()
        {
            // RichiederÃ  la cancellazione di tutte le variabili se non devono rimanere in memoria io layer BO.
            if (this.UpdateAction == ActionTypeENUM.ActionType_Insert) { this._ID = 0; };
        }
        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            // This function prepare an empty recordset to add a new empty record.
            // You can use the other function to update the fields then.
            this.UpdateAction = ActionTypeENUM.ActionType_Insert;

            // Clear public variables.
            this.ClearPublicVariables();

            // Make a temporary data table and get a new empty record from the database.
            this.MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTable = new DataTable[1];
            this.MySaveDataToDatabase[0].TableName = this.TableName;
            this.MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            this.MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            this.MySaveDataToDatabase[0].ViewForPermission = this.ViewName; 

            if (this.MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout) == false)
            {
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }

            // Convert temp table to public class variables.
            this.DataTable_ = this.WorkingDataTable[0];

            return true;
        }

        // Here you will delete the record in the database where the key (ID) match.
        public bool Delete(int pID, DataBase pActiveDataBase)
        {
            // at first the values of the parameters to the object are issued
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;

            // and after it get the properties of the object.
            if (this.GetProperties(ActionTypeENUM.ActionType_Delete) == false) { return false; };

            this.UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Check the delete permissions.
            if (this.ActiveDatabase.IsActionEnable(this.UpdateAction, this.ViewName, this.TableName) == false) { return false; };

            this.MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout);
            bool ret = this.MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)this.UpdateAction, ref this._ID, -1, "", this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MakeActionLog, this.ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (ret == false)
            {
                this.MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Error!", this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
            this.MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);

            return true;
        }
        public bool Update()
        {
            // Check the record Update permissions.
            if (this.ActiveDatabase.IsActionEnable(this.UpdateAction, this.ViewName, this.TableName) == false) { return false; };

            // Check the values of the properties.
            if (this.CheckProperties(this.UpdateAction) == false) { return false; };

            this.MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout);
            bool ret = this.MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)this.UpdateAction, ref this._ID, -1, "", this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MakeActionLog, this.ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (ret == false)
            {
                this.MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Error!", this.RecordVisualizer() + this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }
            this.MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        private string RecordVisualizer()
        {

            return IDFieldName + "=" + this._ID.ToString() + " [" + this.TableName + "]\n";
        }
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (this.ActiveDatabase.IsError() == true) { return false; };

            return true;
        }

        public int ID { get { return _ID; } }
    }
    [ComVisible(true)]
    public class StockUnits : System.IDisposable
    {
        private DataBase ActiveDatabase;
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        public ActionTypeENUM UpdateAction;

        // Here you will declare a private variable for each property in the object.
        private int _ID = 0;
        public string Unit;        
        public string Comment;

        // Here you will declare a public string property for the name of the SQL View.
        public string ViewName = "ViewOA_StockUnits";

        // Here you will declare a public string property for the name of the SQL Table.
        public string TableName = "OA_StockUnits";

        // Here you will declare a public string property for name of the Primary_Key and Identity fields in the Table.
        public string IDFieldName = "OA_StockUnitsID";


        // Tools for List.
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;

        // Tools for Property Get, Update & Delete.
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        private bool IsExternalDBTransaction = false;


        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free any other managed objects here.
                WorkingDataTableForList = null;

                WorkingDataTable = null;

                DataTableForCheckProps = null;

                DataTable_ = null;

                MyDORVOTRO_Tools.Dispose();
            }
        }
        
        
        // RecordSet
        public int PageCount { get { if (this.MySaveDataToDatabaseForList.Length > 0) { return this.MySaveDataToDatabaseForList[0].PageCount; } else { return 0; } } }
        public int RowCount { get { if (this.MySaveDataToDatabaseForList.Length > 0) { return this.MySaveDataToDatabaseForList[0].RowCount; } else { return 0; } } }

        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable dt = new DataTable();
            this.ListFillData(pActiveDataBase, ref dt, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber); 
            return dt;
        }

        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            this.ActiveDatabase = pActiveDataBase;

            // Make the Working Data Table.
            this.MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTableForList = new DataTable[1];

            // Setup the AddNew Save Data Tool.
            this.MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            this.MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            this.MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            this.MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            
            // Fill the working table.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // Fill the working table.
            this.MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            if (this.ActiveDatabase.IsTableReadable(this.TableName, this.ViewName) == false)
            {
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                this.MySaveDataToDatabaseForList[0].WHERE_String = this.ActiveDatabase.GetViewPermission(this.ViewName, Filter_String, -1);
            }

            if (this.MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList, this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MSSQLProductVersion) == false)
            {
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                this.MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList, this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = this.WorkingDataTableForList[0];
                }
                catch
                {
                }
                return false;
            }
            ListDataTable = this.WorkingDataTableForList[0];
            return true;
        }
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            this.MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        
        // Here you will get the row of the given table where the Primary Key (ID) match with the parameter.
        public bool Get(string pUnit, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this.Unit = pUnit;
            this.ActiveDatabase = pActiveDataBase;

            // Get the row of the given table at which the primary Key (ID) match with the parameter.
            return this.GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID; 
            this.ActiveDatabase = pActiveDataBase;

            // Get the row of the given table at which the primary Key (ID) match with the parameter.
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;

            // Get the row of the given table at which the primary Key (ID) match with the parameter.
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            this.UpdateAction = pUpdateAction;       
             
            // Clear public variables.
            this.ClearPublicVariables(GetValueByID);

            if (this.ActiveDatabase.IsTableReadable(this.TableName, this.ViewName) == false) { return false; };

             // Make the Working Data Table.
            this.MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTable = new DataTable[1];

            this.MySaveDataToDatabase[0].TableName = this.TableName;
            this.MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            if (GetValueByID == true)
            {
                this.MySaveDataToDatabase[0].WHERE_String = "WHERE " + this.IDFieldName + " = " + this._ID;
            }
            else
            {
                this.MySaveDataToDatabase[0].WHERE_String = "WHERE [Unit]=N'" + this.MyDORVOTRO_Tools.GetStringValue(this.Unit).Replace("'", "''") + "'";
            }
            this.MySaveDataToDatabase[0].ViewForPermission = this.ViewName;

            if (this.MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout) == false)
            {
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // Convert temp table to public class variables.
            this.DataTable_ = this.WorkingDataTable[0];

            if (this.UpdateAction != ActionTypeENUM.ActionType_Insert && this.DataTable_.Rows.Count == 0)
            {
                if (pIgnoreError == false)
                {
                    if (GetValueByID == true)
                    {
                        this.ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + this._ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                    }
                    else
                    {
                        this.ActiveDatabase.ErrorAdd(51051, "", "[Unit]=" + this.MyDORVOTRO_Tools.GetStringValue(this.Unit), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                    }
                }
                return false;
            }
            else
            {
                if (this.DataTable_.Rows.Count >= 0)
                { 
                    this._ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim()); 
                    this.Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                    this.Unit = DataTable_.Rows[0]["Unit"].ToString().Trim();
                }
            }
            return true;
        }

        // Here you will add a new empty record to the database and getting it properties.
        // You can use the other functions to update the fields and save it to the database then.
        public bool AddNew(DataBase pActiveDataBase)
        {
            this.ActiveDatabase = pActiveDataBase;

            return PrepareNewProperties(true);
        }
        private void ClearPublicVariables(bool GetValueByID)
        {
            // RichiederÃ  la cancellazione di tutte le variabili se non devono rimanere in memoria io layer BO.
            if (GetValueByID == true) {  this.Unit = ""; } else { this._ID = 0; };
            this.Comment = "";
        }
        private bool PrepareNewProperties(bool GetByID)
        {
            // This function prepare an empty recordset to add a new empty record.
            // You can use the other function to update the fields then.
            this.UpdateAction = ActionTypeENUM.ActionType_Insert;

            // Clear public variables.
            this.ClearPublicVariables(GetByID);
            this._ID = 0;

            // Make a temporary data table and get a new empty record from the database.
            this.MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTable = new DataTable[1];
            this.MySaveDataToDatabase[0].TableName = this.TableName;
            this.MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            this.MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            this.MySaveDataToDatabase[0].ViewForPermission = this.ViewName;

            if (this.MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout) == false)
            {
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }

            // Convert temp table to public class variables.
            this.DataTable_ = this.WorkingDataTable[0];

            return true;
        }

        private void SetProperties()
        {
            // Converte le variabili della classe nella DataTable prima di apportare modifiche.
            this.DataTable_.Rows[0]["Comment"] = this.Comment;
            this.DataTable_.Rows[0]["Unit"] = this.Unit;
        }

        // Here you will update the properties in the database.
        public bool Update()
        {
            this.SetProperties();

            // Check the record Update permissions.
            if (this.ActiveDatabase.IsActionEnable(this.UpdateAction, this.ViewName, this.TableName, ref this.MySaveDataToDatabase[0].PermissionWHERE_String, this.DataTable_) == false) { return false; };

            // Check the values of the properties.
            if (this.CheckProperties(this.UpdateAction) == false) { return false; };

            this.MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout);
            bool ret = this.MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)this.UpdateAction, ref this._ID, -1, "Unit", this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MakeActionLog, this.ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (ret == false)
            {
                this.MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Error!", this.RecordVisualizer() + this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }
            this.MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
            this._ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        // Here you will delete the record in the database where the key (ID) match.
        public bool Delete(string pUnit, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // at first the values of the parameters to the object are issued
            this.Unit = pUnit;
            this.ActiveDatabase = pActiveDataBase;

            // and after it get the properties of the object.
            if (this.GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError) == false) { return false; };
            return RealDelete();
        }
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // at first the values of the parameters to the object are issued
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;

            // and after it get the properties of the object.
            if (this.GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError) == false) { return false; };
            return RealDelete();
        }
        private bool RealDelete()
        {
            this.UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Check the delete permissions.
            if (this.ActiveDatabase.IsActionEnable(this.UpdateAction, this.ViewName, this.TableName, ref this.MySaveDataToDatabase[0].PermissionWHERE_String, this.DataTable_) == false) { return false; };

            this.MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout);
            bool ret = this.MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)this.UpdateAction, ref this._ID, -1, "Unit", this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MakeActionLog, this.ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (ret == false)
            {
                this.MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Error!", this.RecordVisualizer() + this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
            this.MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);

            return true;
        }

        private string RecordVisualizer()
        {
            return IDFieldName + "=" + this._ID.ToString() + " [" + this.Unit + "]\n";
        }
        // Check if the unit is not already used.
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (this.ActiveDatabase.IsError() == true) { return false; };

            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Nome non uguale ad un altro giÃ  immesso.
                string Result = MyDORVOTRO_Tools.GetValue("SELECT [OA_StockUnitsID] FROM [OA_StockUnits] WHERE [Unit]=N'" + this.Unit.Replace("'", "''") + "' AND " + IDFieldName + "<>" + this.ID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (Result != "")
                {
                    this.ActiveDatabase.ErrorAdd(51133, "", "<T>Unit</T> [" + this.Unit + "]\nOA_StockUnitsID [" + Result + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }
            return true;
        }
        public int ID { get { return _ID; } }
    }
}
