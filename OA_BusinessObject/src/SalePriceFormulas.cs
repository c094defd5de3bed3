/*
 * Loads, repairs, saves and evaluates the sale-price formulas kept in the OA_SalePriceFormulas
 * table, one row per price field that a formula computes. ListFillData stores the paging and
 * filter settings, and ListRefresh then reads three tables in one batch: the formulas, the view
 * fields of ViewOA_Items and the open sale price types. After a good read, ListRefresh rebuilds
 * SalePriceVariables and calls CheckFormulaDR, which inserts missing formula rows and deletes
 * orphaned ones, and then re-reads if anything changed. SaveFormulas writes back, inside a
 * transaction, only the rows that differ from the database. CalculatePrices runs each enabled
 * formula on one row of a price table through CalculatePrice. ListFillData or GetDataTable must
 * run first, because only they set ActiveDatabase and the list arrays.
 */
using GalmeBex;
using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Data.SqlServerCe;


namespace OA_BusinessObject
{
    /// <summary>
    /// Marked ComVisible so COM clients can create and call it.
    /// </summary>
    [ComVisible(true)]
    public class SalePriceFormulas : IDisposable
    {
        /// <summary>
        /// Both helper objects are disposed in Dispose(bool), so the instance must not be used
        /// after disposal.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private DataTable DataTable_ = new DataTable();
        private Tools MyTools = new Tools();

        /// <summary>
        /// ViewName is used for permission checks and TableName for the data itself. Both are
        /// public and can be changed by callers.
        /// </summary>
        public string ViewName = "OA_SalePriceFormulas";
        public string TableName = "OA_SalePriceFormulas";
        public string IDFieldName = "OA_SalePriceFormulasID";
        /// <summary>
        /// These one-slot arrays serve only the single-table read in SaveFormulas.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
        private DataTable[] WorkingDataTable = new DataTable[1];
        /// <summary>
        /// Set only by ListFillData. Every other member that touches the database or records errors
        /// depends on it.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// DB_BeginTransaction fills this flag by ref, and the matching commit or rollback reads it
        /// back. Each begin must therefore be paired with one of those calls on this instance.
        /// </summary>
        private bool IsExternalDBTransaction;

        /// <summary>
        /// ItemFields and SalePriceTypes are filled by ListRefresh from read slots 1 and 2.
        /// SalePriceVariables is built from them by CreateVariableDT.
        /// </summary>
        public DataTable ItemFields;
        public DataTable SalePriceTypes;
        public DataTable SalePriceVariables;

        /// <summary>
        /// Three-slot read settings and results. Slot 0 holds the formulas, slot 1 the view fields
        /// and slot 2 the sale price types.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// The adapters are passed by ref to ReadDataFromDatabase, so they are kept on the instance
        /// between reads.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the managed path does work. It drops the references to the working tables and the
        /// variable list, and disposes both helper objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTable_ = null;
                SalePriceVariables = null;
                MyDORVOTRO_Tools.Dispose();
                MyTools.Dispose();
            }
        }

        public int PageCount
        {
            get
            {
                // The array is created only in ListFillData, so this needs a list read first. The
                // page and row counts come from slot 0, the formula table.
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// The bool result of ListFillData is discarded. On failure the caller gets whatever table
        /// ListRefresh left, which may be empty.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable cDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref cDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return cDataTable;
        }

        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Methode pro vyplneni dat do Listview, DataTable se pouziva jen jako RetValue
            ActiveDatabase = pActiveDataBase;
            // Fresh arrays on every call, so settings from an earlier list read never carry over.
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTableForList = new DataTable[3];
            MySaveDataToDatabaseForList[0].TableName = TableName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // This filter is overwritten in ListRefresh by the permission-checked filter, so it
            // only matters if ListRefresh is skipped.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        //-------------------------------------------------------------------------------------------
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // When the view is not readable, the filter "1=2" returns no rows but still yields a
            // table with the right columns.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission combines the caller's filter with the row permissions for
                // ViewName.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }
            // Slot 1 is read-only. It lists the fields of the ViewOA_Items view, and their
            // Description values become formula variables.
            MySaveDataToDatabaseForList[1].TableName = "OA_ViewFields";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ViewFieldsID";
            MySaveDataToDatabaseForList[1].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'ViewOA_Items')";
            MySaveDataToDatabaseForList[1].ORDERBY_String = "[SequenceNumber]";
            MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            // Slot 2 holds only sale price types that are not closed. The second ORDERBY
            // assignment replaces the first, so the types arrive sorted by ID.
            MySaveDataToDatabaseForList[2].TableName = "ViewOA_SalePriceTypes";
            MySaveDataToDatabaseForList[2].ORDERBY_String = "[Sale price type],[Description]";
            MySaveDataToDatabaseForList[2].WHERE_String = "[ViewOA_SalePriceTypes].[Is closed] IS NULL OR [ViewOA_SalePriceTypes].[Is closed]=0";
            MySaveDataToDatabaseForList[2].ORDERBY_String = "[OA_SalePriceTypesID]";
            MySaveDataToDatabaseForList[2].TableIsNotForUpdate = true;
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // The failure is recorded on ActiveDatabase's error list. It is then retried with
                // an empty filter, so the caller still receives a column layout.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                // The result of this second read is ignored, and the method returns false either
                // way.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }
            else
            {
                // ItemFields and SalePriceTypes must be assigned before CreateVariableDT, which
                // reads them.
                ListDataTable = WorkingDataTableForList[0];
                ItemFields = WorkingDataTableForList[1];
                SalePriceTypes = WorkingDataTableForList[2];
                CreateVariableDT();
                // CheckFormulaDR returns false when it inserted or deleted rows or hit errors. The
                // re-read makes the list and lookup tables reflect the database after those
                // changes.
                if (!CheckFormulaDR(ref ListDataTable))
                {
                    MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                    ListDataTable = WorkingDataTableForList[0];
                    ItemFields = WorkingDataTableForList[1];
                    SalePriceTypes = WorkingDataTableForList[2];
                }
            }

            return true;
        }

        //-------------------------------------------------------------------------------------------
        private bool CheckFormulaDR(ref DataTable ListDataTable)
        {
            // The inserts and deletes below share one transaction. The error count at the end
            // decides between commit and rollback.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                                    ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool retValue = true;
            // Sequence numbers for inserted rows start from the current row count minus one. For
            // example, 4 existing rows give 3.
            int MaxSequenceNumber = ListDataTable.Rows.Count - 1;
            int rows;
            string Formula;
            int j;

            // FindInDataTable returns a negative index when no row matches, which here means the
            // default Sale price formula is missing.
            rows = MyDORVOTRO_Tools.FindInDataTable(ListDataTable, "SalePriceField", "Sale price");
            if (rows < 0)
            {
                ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Insert, ViewName, TableName, ListDataTable);
                retValue = false;
                // With Prime cost 100 and Price increase percentage 20, this gives 100 + (100 * 20
                // / 100) = 120. When either value is not positive, the current Sale price is kept.
                // This row is inserted enabled ("1").
                Formula = "[Prime cost]>0 AND [Price increase percentage]>0 ?[Prime cost] + ( [Prime cost] * [Price increase percentage] / 100 ) : [Sale price]";
                InserFormulaRecord("Sale price", Formula, "1", MaxSequenceNumber);
            }

            foreach (DataRow dataRow in SalePriceTypes.Rows)
            {
                // Each open price type needs a formula row keyed by its Description. A missing one
                // is added with an empty, disabled formula, and MaxSequenceNumber grows by one
                // after each insert.
                rows = MyDORVOTRO_Tools.FindInDataTable(ListDataTable, "SalePriceField", dataRow["Description"].ToString());
                if (rows < 0)
                {
                    ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Insert, ViewName, TableName, ListDataTable);
                    retValue = false;
                    InserFormulaRecord(dataRow["Description"].ToString(), "", "0", MaxSequenceNumber++);
                }
            }

            // ListDataTable was read before the inserts above, so rows just inserted are not
            // visited here.
            foreach (DataRow dataRow in ListDataTable.Rows)
            {
                // The Sale price row is never deleted, even though no price type matches it.
                if (dataRow["SalePriceField"].ToString() != "Sale price")
                {
                    j = MyDORVOTRO_Tools.FindInDataTable(SalePriceTypes, "Description", dataRow["SalePriceField"].ToString());
                    // A formula whose field no longer matches any open price type is deleted by
                    // its ID.
                    if (j < 0)
                    {
                        ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Delete, ViewName, TableName, ListDataTable);
                        retValue = false;
                        // invalid formula
                        MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_SalePriceFormulas] WHERE [OA_SalePriceFormulasID]=" + dataRow["OA_SalePriceFormulasID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                ActiveDatabase.CommandTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, Path.GetFileName(Assembly.GetExecutingAssembly().Location), "OA_SalePriceFormulas", 0, false);

                    }
                }

            }
            // Any error recorded on ActiveDatabase rolls back all the inserts and deletes from
            // this pass.
            if (ActiveDatabase.ErrorsCount() != 0)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // A false result here, with no errors, means rows were changed and the caller should
            // re-read.
            return retValue;
        }

        //-------------------------------------------------------------------------------------------
        private void InserFormulaRecord(string VariableName, string FormulaConsistance, string EnableFormula, int SequenceNumber)
        {
            // Single quotes in the name and formula are doubled for the N'' literals.
            // EnableFormula is passed as the literal text "1" or "0", and Equals is always '='.
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalePriceFormulas] (SalePriceField,Formula,SequenceNumber,EnableFormula,Equals) VALUES " +
                        "(N'" + VariableName.Replace("'", "''") + "',N'" + FormulaConsistance.Replace("'", "''") + "'," + SequenceNumber + "," + EnableFormula + ",'=')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        "OA_SalePriceFormulas", 0, false);

        }

        //-------------------------------------------------------------------------------------------
        private void CreateVariableDT()
        {
            DataRow dataRow;

            // The table is created once with its two columns. Later calls only clear the rows, so
            // references handed out earlier stay valid.
            if (SalePriceVariables == null)
            {
                SalePriceVariables = new DataTable();
                SalePriceVariables.Columns.Add("Variable", typeof(string));
                SalePriceVariables.Columns.Add("Description", typeof(string));
            }
            else
            {
                SalePriceVariables.Clear();
            }

            // Each item field's Description becomes a variable name. The Description column of
            // SalePriceVariables is left empty.
            foreach (DataRow itemfield in ItemFields.Rows)
            {
                dataRow = SalePriceVariables.NewRow();
                dataRow["Variable"] = itemfield["Description"];
                SalePriceVariables.Rows.Add(dataRow);
            }
            
                // Prime cost sits between the item fields and the price types in the variable
                // list.
                dataRow = SalePriceVariables.NewRow();
                dataRow["Variable"] = "Prime cost";
                SalePriceVariables.Rows.Add(dataRow);
            foreach (DataRow salepricetype in SalePriceTypes.Rows)
            {
                dataRow = SalePriceVariables.NewRow();
                dataRow["Variable"] = salepricetype["Description"];
                SalePriceVariables.Rows.Add(dataRow);
            }
        }

        //-------------------------------------------------------------------------------------------
        public bool SaveFormulas(DataTable SalePriceFormulas)
        {
            // The update permission is checked before any transaction is opened, so a refusal
            // needs no rollback.
            if (!ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Update, ViewName, TableName, SalePriceFormulas))
            {
                return false;
            }
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans,
                                                ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // This overload takes no adapters. The current table contents are compared with the
            // caller's rows by ID.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            // Rows whose ID is not in the database are skipped. New rows are not inserted here,
            // and rows missing from the caller's table are not deleted.
            for (int i = 0; i < SalePriceFormulas.Rows.Count; i++)
            {
                int idx = MyDORVOTRO_Tools.FindInDataTable(WorkingDataTable[0], "OA_SalePriceFormulasID", SalePriceFormulas.Rows[i]["OA_SalePriceFormulasID"].ToString());
                if (idx != -1)
                {
                    // Values are compared as strings. An update is issued only when the field,
                    // formula or enable flag differs.
                    if (WorkingDataTable[0].Rows[idx]["SalePriceField"].ToString() != SalePriceFormulas.Rows[i]["SalePriceField"].ToString()
                        || WorkingDataTable[0].Rows[idx]["Formula"].ToString() != SalePriceFormulas.Rows[i]["Formula"].ToString()
                        || WorkingDataTable[0].Rows[idx]["EnableFormula"].ToString() != SalePriceFormulas.Rows[i]["EnableFormula"].ToString())
                        MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_SalePriceFormulas] SET [SalePriceField]=N'" + SalePriceFormulas.Rows[i]["SalePriceField"].ToString().Replace("'", "''") + "'," +
                                                            "[Formula]=N'" + SalePriceFormulas.Rows[i]["Formula"].ToString().Replace("'", "''") + "'," +
                                                            "[EnableFormula]=" + (MyDORVOTRO_Tools.GetBooleanValue(SalePriceFormulas.Rows[i]["EnableFormula"].ToString()) ? "1" : "0") + " WHERE [OA_SalePriceFormulasID]=" +
                                                                SalePriceFormulas.Rows[i]["OA_SalePriceFormulasID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, true, 
                                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, Path.GetFileName(Assembly.GetExecutingAssembly().Location), 
                                                                "OA_SalePriceFormulas", MyDORVOTRO_Tools.GetIntValue(SalePriceFormulas.Rows[i]["OA_SalePriceFormulasID"].ToString()), false);
                    // ErrorNumber is checked after each row. Copying it to ActiveDatabase makes
                    // the error count below trigger a rollback.
                    if (MyDORVOTRO_Tools.ErrorNumber != 0)
                    {
                        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor");

                    }
                }
            }

            // One failed row rolls back every update from this call.
            if (ActiveDatabase.ErrorsCount() != 0)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        //----------------
        public bool CalculatePrice(DataTable SalePricesDataTable, int Index, string SalePriceField, string Formula)
        {



            // The target column must exist before anything is evaluated. Error 51136 names the
            // missing field.
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(SalePricesDataTable, SalePriceField))
            {
                ActiveDatabase.ErrorAdd(51136, "", "<T>Sale price field</T> [" + SalePriceField + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CalculatePrice", "JaldaDor");
                return false;
            }

            string ParsedFormula = Formula;
            int i;
            string ColumnName;
            double FieldValue;
            for (i = 0; i < SalePricesDataTable.Columns.Count; i++)

            {
                ColumnName = SalePricesDataTable.Columns[i].ColumnName;
                // Each column's value in row Index is read as a double. A name is substituted only
                // if the formula contains it.
                FieldValue = MyDORVOTRO_Tools.GetDoubleValue(SalePricesDataTable.Rows[Index][ColumnName].ToString());
                if(ParsedFormula.IndexOf(ColumnName) != -1)
                {
                    // Negative values are wrapped in parentheses. With Discount -5, "[Prime
                    // cost]-[Discount]" becomes "100-(-5)" rather than "100--5".
                    if(FieldValue < 0)
                    {
                        ParsedFormula = ParsedFormula.Replace("[" + ColumnName + "]", "(" + FieldValue.ToString() + ")");
                    }
                    else
                    {
                        // With Prime cost 100 and Price increase percentage 20, the default
                        // formula becomes "100>0 AND 20>0 ?100 + ( 100 * 20 / 100 ) : " followed
                        // by the current Sale price.
                        ParsedFormula = ParsedFormula.Replace("[" + ColumnName + "]", FieldValue.ToString());
                    }
                }
               

            }
            // Tools.Calculate signals failure with an empty result and a non-empty Tools.Error.
            // The error entry keeps both the original and the substituted formula.
            string RetValue = Tools.Calculate(ParsedFormula);
            if (RetValue == "" && Tools.Error != "")
            {
                ActiveDatabase.ErrorAdd(-1, "Error in formula", Tools.Error + "\n" + Formula, ParsedFormula, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CalculatePrice", "JaldaDor");
                return false;
            }

            // The result is written back into the same row, so a later formula in CalculatePrices
            // that refers to this field sees the new value.
            SalePricesDataTable.Rows[Index][SalePriceField] = MyDORVOTRO_Tools.GetDoubleValue(RetValue);
            return true;
        }

        //----------
        public void CalculatePrices(DataTable SalePricesDataTable, int Index, DataTable FormulasDataTable)
        {
            int i;
            // A null table or an Index of -1 leaves the prices unchanged.
            if (SalePricesDataTable == null || Index == -1 || FormulasDataTable == null)
            {
                return;
            }
            // Formulas run in the order of the formula table's rows. A failed formula records its
            // error on ActiveDatabase, and the loop goes on to the next one.
            for (i = 0; i < FormulasDataTable.Rows.Count; i++)
            {
                if(MyDORVOTRO_Tools.GetBooleanValue(FormulasDataTable.Rows[i]["EnableFormula"].ToString()))
                {
                    CalculatePrice(SalePricesDataTable, Index, FormulasDataTable.Rows[i]["SalePriceField"].ToString(), FormulasDataTable.Rows[i]["Formula"].ToString());
                }
               
            }


        }

    }
}
