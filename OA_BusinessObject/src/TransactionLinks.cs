/*
 * Loads the link records of one transaction and writes back changes made to them. GetByID stores
 * the transaction ID and database, then GetProperties reads four result sets in one call: this
 * transaction's rows in OA_TransactionLinks, the transactions it links to (RelatedTransactions),
 * the transactions that link to it (DependOnTransaction), and its header row from OA_Transactions.
 * Callers add or remove rows in RelatedTransactions and set its "Paid amount" column. Update then
 * has SetProperties rebuild the link rows to match and saves them inside a database transaction.
 * Update depends on the database, descriptors and tables that GetByID left in the fields, so
 * GetByID must run first.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{

    [ComVisible(true)]
    public class TransactionLinks : IDisposable
    {
        public void Dispose()
        {
            // Require that this object and any aggregated objects are disposed.
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Drops the loaded tables and disposes the shared ORIS_Tools helper, through which every
        /// later read or save would have to go.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTable_ = null;
                RelatedTransactions = null;
                DependOnTransaction = null;
                MyORIS_Tools.Dispose();
            }
        }


        //==private fields=================================
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        //==private fields=================================

        // worker table ****************************************
        private DataTable DataTable_ = new DataTable();
        // return related worker table
        public DataTable RelatedTransactions = new DataTable();
        /// <summary>
        /// Transactions whose own link rows point at this one, that is rows with
        /// OA_TransactionsIDLink equal to the ID; filled by GetProperties.
        /// </summary>
        public DataTable DependOnTransaction = new DataTable();

        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private System.Data.DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Set by GetByID and used by every later query, permission check and error entry,
        /// including those made by Update.
        /// </summary>
        private DataBase ActiveDatabase;
        public string TableName = "OA_TransactionLinks";
        public string IDFieldName = "OA_TransactionLinksID";
        /// <summary>
        /// Four read descriptors built by GetProperties and passed as they are to
        /// SaveDataToDatabase by Update: 0 is the link table, 1 related, 2 depending, 3 the
        /// transaction header.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// Results parallel to MySaveDataToDatabase; DataTable_, RelatedTransactions and
        /// DependOnTransaction become the same objects as entries 0 to 2, so edits made through
        /// those fields are what Update passes to the save.
        /// </summary>
        private System.Data.DataTable[] WorkingDataTable;
        /// <summary>
        /// _ID is the owning transaction's OA_TransactionsID, not a row of OA_TransactionLinks;
        /// zero makes the related and depending queries test for OA_TransactionsID 0, and makes
        /// Update refuse to save.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Header values copied from the OA_Transactions row; if that row is missing they keep
        /// their earlier values, and TransactionDate also keeps its value when the column is NULL.
        /// </summary>
        public DateTime TransactionDate;
        public string TransactionComment;
        public string TransactionDocumentNumber;
        public double Amount;
        public int OA_CurrenciesID;
        public int _OA_TransactionTypesID;
        public string TransactionType;
        /// <summary>
        /// Set by DB_BeginTransaction in Update and handed back to the commit or rollback call, so
        /// both act on the state the begin call reported.
        /// </summary>
        private bool IsExternalDBTransaction;

        // constructors ******************************
        public TransactionLinks() // void constructor
        {
        }

        // properties *******************************
        public int ID
        {
            get
            {
                return _ID;
            }
            // Setting ID reloads nothing; Update and SetProperties then treat the new value as the
            // owner of the link rows already loaded.
            set
            {
                _ID = value;
            }
        }

        // function get data by ID ***************************************
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError=true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(pIgnoreError);
        }

        // function get one record properties ***************************************
        private bool GetProperties(bool pIgnoreError = true)
        {
            // An unreadable link table ends the load before any field or table is replaced, so
            // earlier loaded data stays in place.
            if (ActiveDatabase.IsTableReadable("OA_TransactionLinks", "") == false)
            {
                return false;
            }

            // init tables 
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[4];

            //First table OA_TransactionLinks
            WorkingDataTable = new DataTable[4];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "[OA_TransactionsID]=" + this._ID.ToString();

            // Second table Related Transactions
            if (ActiveDatabase.isDBCompactEdition)
            {
                // For the compact edition, the view's SQL text is read from OA_Views and used as a
                // derived table; the server branch below selects from ViewOA_Transactions by name.
                string Descr = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'ViewOA_Transactions'",
                                                     ActiveDatabase.DBCeConnection,
                                                     ActiveDatabase.DBConnection,
                                                     ActiveDatabase.ConnectionTimeout,
                                                     ActiveDatabase.oCeTrans,
                                                     ActiveDatabase.oTrans);
                // Related rows are the transactions named in OA_TransactionsIDLink of this
                // transaction's links. With ID 42 and links 42→7 and 42→9, this returns the view
                // rows for 7 and 9. Descriptor 2 reverses the direction and returns transactions
                // whose links point at 42. An ID of 0 uses a plain "= 0" test instead of the
                // subquery.
                MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT * FROM (" + Descr + " ) AS RelatedTransactions WHERE [OA_TransactionsID]" +
                                                            (this._ID == 0 ? " = 0" : " IN (SELECT [OA_TransactionsIDLink] FROM [OA_TransactionLinks] WHERE [OA_TransactionsID]=" + this._ID.ToString() + ")");
                MySaveDataToDatabase[1].TableIsNotForUpdate = true;

                // Third table Depending Transactions
                MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT * FROM (" + Descr + " ) AS DependingTransactions WHERE [OA_TransactionsID]" +
                                                            (this._ID == 0 ? " = 0" : " IN (SELECT [OA_TransactionsID] FROM [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + this._ID.ToString() + ")");
                MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            }
            else
            {
                MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT * FROM [ViewOA_Transactions] WHERE [OA_TransactionsID] " +
                                                            (this._ID == 0 ? " = 0" : " IN (SELECT [OA_TransactionsIDLink] FROM [OA_TransactionLinks] WHERE [OA_TransactionsID]=" + this._ID.ToString() + ")");
                MySaveDataToDatabase[1].TableIsNotForUpdate = true;

                // Third table Depending Transactions
                MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT * FROM [ViewOA_Transactions] WHERE [OA_TransactionsID] " +
                                                            (this._ID == 0 ? " = 0" : " IN (SELECT [OA_TransactionsID] FROM [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + this._ID.ToString() + ")");
                MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            }

            // fourth table get data from transactions
            MySaveDataToDatabase[3].TableName = TableName;
            // Descriptor 3 reads the header row of the transaction itself; its columns feed the
            // public header fields after the read.
            MySaveDataToDatabase[3].SQL_SELECT_String = "SELECT OA_TransactionsID,Comment,DocumentalConfirm,Delay,DocumentNumber,TransactionDate,CreateDate,LastUpdateDate,OA_UsersID,OA_TransactionTypesID,OA_DepartmentsID,IsStartBalance,Amount,OA_CurrenciesID,HasEntries FROM OA_Transactions ";
            MySaveDataToDatabase[3].ID_FieldName = "OA_TransactionsID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_TransactionsID= " + this._ID;
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            // All four descriptors are read in one call. On failure, the helper's error details go
            // to the database's error list and no table field is replaced.
            if (MyORIS_Tools.ReadDataFromDatabase(1,
                                                           MySaveDataToDatabase,
                                                           WorkingDataTable,
                                                           ActiveDatabase.DBCeConnection,
                                                           ActiveDatabase.oCeTrans,
                                                           ActiveDatabase.DBConnection,
                                                           ActiveDatabase.oTrans,
                                                           ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                                        MyORIS_Tools.ErrorDescription,
                                        MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // From here on, the public tables refer to the newly read objects; references handed
            // out earlier by the GetDataTable methods still point at the old tables.
            this.DataTable_ = this.WorkingDataTable[0];
            this.RelatedTransactions = this.WorkingDataTable[1];
            this.DependOnTransaction = this.WorkingDataTable[2];

            // Must follow the reassignments above, because it adds a column to the new
            // RelatedTransactions and copies values from the new DataTable_.
            AddFieldsToRelatedTransactions();

            // With no header row, for instance when the ID does not exist, the header fields are
            // left as they were and the load still returns true.
            if (this.WorkingDataTable[3].Rows.Count != 0)
            {
                if (!DBNull.Value.Equals(this.WorkingDataTable[3].Rows[0]["TransactionDate"]))
                {
                    this.TransactionDate = DateTime.Parse(this.WorkingDataTable[3].Rows[0]["TransactionDate"].ToString());
                }

                this.TransactionComment = this.WorkingDataTable[3].Rows[0]["Comment"].ToString().Trim();
                this.TransactionDocumentNumber = this.WorkingDataTable[3].Rows[0]["DocumentNumber"].ToString().Trim();
                this.Amount = MyORIS_Tools.GetDoubleValue(this.WorkingDataTable[3].Rows[0]["Amount"].ToString(), 8);
                this.OA_CurrenciesID = MyORIS_Tools.GetIntValue(this.WorkingDataTable[3].Rows[0]["OA_CurrenciesID"].ToString());

                this._OA_TransactionTypesID = MyORIS_Tools.GetIntValue(this.WorkingDataTable[3].Rows[0]["OA_TransactionTypesID"].ToString());
                this.TransactionType = "";
                // The type name is looked up only for a positive type ID. TransactionType was just
                // reset to empty, so a missing type or a failed lookup leaves it empty.
                if (this._OA_TransactionTypesID > 0)
                {
                    System.Data.DataTable DT = new DataTable();
                    if (MyORIS_Tools.FillDataTableFromDatabase("SELECT Name,GUID,ContainsManagerialInformation FROM OA_TransactionTypes WHERE OA_TransactionTypesID=" + this._OA_TransactionTypesID,
                                                                        DT,
                                                                        ActiveDatabase.DBCeConnection,
                                                                        ActiveDatabase.DBConnection,
                                                                        ActiveDatabase.CommandTimeout,
                                                                        ActiveDatabase.oCeTrans,
                                                                        ActiveDatabase.oTrans))
                    {
                        this.TransactionType = DT.Rows[0]["Name"].ToString();
                    }

                    DT = null;
                }

            }

            return true;
        }

        // add columns to DataTable RelatedTransactions
        private void AddFieldsToRelatedTransactions()
        {
            // The paid amount is stored on the link row, so it is copied onto the matching related
            // row by searching RelatedTransactions for each link's OA_TransactionsIDLink. For
            // example, link 42→7 with PaidAmount 150 puts 150 into the Paid amount cell of
            // transaction 7's row. The column is added without a check, so RelatedTransactions
            // must be freshly read each time this runs.
            this.RelatedTransactions.Columns.Add("Paid amount", typeof(double));

            int Ret;
            foreach (System.Data.DataRow DR in this.DataTable_.Rows)
            {
                Ret = MyORIS_Tools.FindInDataTable(RelatedTransactions, "OA_TransactionsID", DR["OA_TransactionsIDLink"].ToString(), 0, false);
                if (Ret != -1)
                {
                    this.RelatedTransactions.Rows[Ret]["Paid amount"] = DR["PaidAmount"];
                }
            }
            // Marks the copied amounts as unchanged, so only later edits by the caller count as
            // modifications.
            this.RelatedTransactions.AcceptChanges();
        }

        // function update data to object database or compact database ************
        public bool Update()
        {
            // With no owning transaction the save is refused with error 51020, and
            // RecordVisualizer's text is placed in front of the description.
            if (this._ID == 0)
            {
                ActiveDatabase.ErrorAdd(51020, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                                        MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            // SetProperties also returns true when a delete or insert permission check fails, so
            // in that case Update goes on to the error-count and update-permission checks below.
            if (SetProperties() == false)
            {
                // no data changes
                return true;
            }

            // Any error already in the database's error list, including one recorded before this
            // call, stops the save.
            if (ActiveDatabase.ErrorsCount() != 0)
            {
                return false;
            }

            if (ActiveDatabase.IsActionEnable(GalmeBex.ActionTypeENUM.ActionType_Update, "", this.TableName, this.DataTable_) == false)
            {
                return false;
            }

            // start transaction
            MyORIS_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction,
                                                      ActiveDatabase.isDBCompactEdition,
                                                      this.ActiveDatabase.DBCeConnection,
                                                      this.ActiveDatabase.DBConnection,
                                                      ref this.ActiveDatabase.oCeTrans,
                                                      ref this.ActiveDatabase.oTrans,
                                                      this.ActiveDatabase.CommandTimeout
                                                      );

            // Saves the whole descriptor set from GetProperties with WorkingDataTable, whose entry
            // 0 is the DataTable_ that SetProperties changed; entries 1 to 3 carry
            // TableIsNotForUpdate.
            bool Is_OK = this.MyORIS_Tools.SaveDataToDatabase(this.MySaveDataToDatabase,
                                                               this.WorkingDataTable,
                                                               this.ActiveDatabase.DBCeConnection,
                                                               this.ActiveDatabase.oCeTrans,
                                                               this.ActiveDatabase.DBConnection,
                                                               this.ActiveDatabase.oTrans,
                                                               this.ActiveDatabase.CommandTimeout,
                                                               this.ActiveDatabase.MakeActionLog,
                                                               this.ActiveDatabase.OA_UsersID,
                                                               this.GetType().Name);
            if (Is_OK == false)
            {
                // Roll back transaction 
                MyORIS_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction,
                                                              ActiveDatabase.isDBCompactEdition,
                                                              ref this.ActiveDatabase.oCeTrans,
                                                              ref this.ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                                        MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            // Commit transaction 
            MyORIS_Tools.DB_CommitTransaction(this.IsExternalDBTransaction,
                                                 ActiveDatabase.isDBCompactEdition,
                                                 ref this.ActiveDatabase.oCeTrans,
                                                 ref this.ActiveDatabase.oTrans);

            return true;
        }

        // function return record visualizer *************
        private string RecordVisualizer()
        {
            // With _ID 42 this yields "OA_TransactionLinksID=42" plus a newline, which Update
            // places in front of the helper's error description.
            return this.IDFieldName + "=" + this._ID.ToString() + "\n";
        }

        // function set object properties ********
        private bool SetProperties()
        {
            // Aligns DataTable_ with RelatedTransactions in three passes: delete links whose
            // target is no longer listed, insert or update a link for every listed transaction,
            // then drop any link from the transaction to itself. Every already-linked related row
            // sets DataChanged, so false comes only when RelatedTransactions is empty and nothing
            // was deleted. A refused delete or insert permission returns true at once, before this
            // call has changed any row.
            bool DataChanged = false;

            // loop delete rows ***********
            int Ret;
            foreach (System.Data.DataRow DR in this.DataTable_.Rows)
            {
                // Only rows owned by this transaction are checked; a link row survives while
                // RelatedTransactions still holds a row for its OA_TransactionsIDLink.
                if (MyORIS_Tools.GetIntValue(DR["OA_TransactionsID"].ToString()) == this._ID)
                {
                    Ret = MyORIS_Tools.FindInDataTable(RelatedTransactions, "OA_TransactionsID", DR["OA_TransactionsIDLink"].ToString(), 0, false);
                    if (Ret == -1)
                    {
                        // Delete permission is asked only before the first change of this call;
                        // once DataChanged is true, further deletes and inserts go ahead without
                        // asking again.
                        if (DataChanged == false && ActiveDatabase.IsActionEnable(GalmeBex.ActionTypeENUM.ActionType_Delete, "", this.TableName, this.DataTable_) == false)
                        {
                            return true;
                        }
                        DataChanged = true;
                        DR.Delete();
                    }
                }
            }

            // remove delete rows from worker table
            this.DataTable_.AcceptChanges();

            // loop for new and modify rows ******************
            System.Data.DataRow[] DRs;
            System.Data.DataRow Arow;
            foreach (System.Data.DataRow DRR in this.RelatedTransactions.Rows)
            {
                // With ID 42 and a related row for transaction 7, the filter is
                // OA_TransactionsID=42 AND OA_TransactionsIDLink=7. No match means the related row
                // was newly added.
                DRs = this.DataTable_.Select("OA_TransactionsID=" + this._ID + " AND OA_TransactionsIDLink=" + MyORIS_Tools.GetIntValue(DRR["OA_TransactionsID"].ToString()));
                if (DRs.Length == 0)
                {
                    if (DataChanged == false && ActiveDatabase.IsActionEnable(GalmeBex.ActionTypeENUM.ActionType_Insert, "", this.TableName, this.DataTable_) == false)
                    {
                        return true;
                    }
                    DataChanged = true;

                    // The new link takes its owner from _ID and its amount from the Paid amount
                    // column that AddFieldsToRelatedTransactions added.
                    Arow = DataTable_.NewRow();
                    Arow["OA_TransactionsID"] = this._ID;
                    Arow["OA_TransactionsIDLink"] = DRR["OA_TransactionsID"];
                    Arow["PaidAmount"] = DRR["Paid amount"];
                    DataTable_.Rows.Add(Arow);
                }
                else
                {
                    // An existing link counts as a change even when its amount is unchanged. If
                    // duplicates match, only the first one receives the amount.
                    DataChanged = true;
                    for (int i = 0; i < DRs.Length; i++)
                    {
                        if (i == 0)
                        {
                            DRs[0]["PaidAmount"] = DRR["Paid amount"];
                        }
                    }
                }
            }

            // Select() returns an array snapshot, so rows can be deleted inside the loop. This
            // pass removes a link such as 42→42, which the insert pass creates when
            // RelatedTransactions contains transaction 42 itself.
            foreach (System.Data.DataRow DR in this.DataTable_.Select())
            {
                if (MyORIS_Tools.GetIntValue(DR["OA_TransactionsID"].ToString()) == this._ID)
                {
                    if (MyORIS_Tools.GetIntValue(DR["OA_TransactionsIDLink"].ToString()) == this._ID)
                    {
                        DataChanged = true;
                        DR.Delete();
                    }
                }
            }

            // remove delete rows from worker table
            this.DataTable_.AcceptChanges();

            return DataChanged;
        }

        // function return DataTable with related transactions
        public System.Data.DataTable GetDataTableTransactionLinks()
        {
            // Returns the live table that SetProperties edits; each GetByID replaces it with a new
            // object.
            return this.DataTable_;
        }

        // function return DataTables
        public System.Data.DataTable GetDataTableRelatedTransactions()
        {
            // Callers edit this table to change the links that Update saves; a reference taken
            // before a later GetByID points at the replaced table.
            return this.RelatedTransactions;
        }
        public System.Data.DataTable GetDataTableDependingTransactions()
        {
            return this.DependOnTransaction;
        }        
    }
}
