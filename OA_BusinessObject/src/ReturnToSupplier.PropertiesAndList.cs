/*
 * Keeps each account ID property of a return-to-supplier operation in step with its account text
 * by looking one up from the other in OA_Accounts. It also loads the list of operations from the
 * view, filtered by the user's view permissions, and can load the related item rows as well.
 * GetDataTable calls ListFillData, which stores the database handle and builds the read
 * descriptors. ListFillData then calls ListRefresh, which sets sorting and filtering, reads the
 * data and, when items are wanted, copies both tables into ListDataSet. Every setter queries
 * through ActiveDatabase, so ListFillData, Get or GetByID must run first. Failures are written to
 * ActiveDatabase.ErrorAdd instead of being thrown.
 */
namespace OA_BusinessObject
{
    #region Imports
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using System.IO;
    using System.Reflection;
    using GalmeBex;
    #endregion

    /// <summary>
    /// OA_BusinessObject.ReturnToSupplier.cs
    /// Return to supplier business object class definition file.
    /// </summary>
    public partial class ReturnToSupplier : IDisposable
    {

    #region Variables Declaration

        /// <summary>
        /// "Event" is a keyword that we use here to declare the event.
        /// "TotalsChangedEvent" is any arbitrary identifier we use to refer to this event.
        /// "TotalsChange" is the Delegate that will handle this event (the 'signature' of the event, if you will).
        /// </summary>
        public event TotalsChange TotalsChangedEvent
        {
            // Adds a handler without a lock. It reads the backing field ae, builds the combined
            // delegate, and stores it only if ae is still the value it read. If another thread
            // changed ae in between, the loop starts again from the value it found.
            add
            {
                TotalsChange Handle_TotalsChangedEvent;
                TotalsChange e;
                Handle_TotalsChangedEvent = ae;
                do
                {
                    e = Handle_TotalsChangedEvent;
                    TotalsChange HandlerValueChanged;
                    // Delegate.Combine returns a new delegate and leaves e unchanged, so comparing
                    // references afterwards shows whether the swap took place.
                    HandlerValueChanged = (TotalsChange)System.Delegate.Combine(e, value);
                    // CompareExchange writes HandlerValueChanged only when ae still equals e, and
                    // it always returns the value it found in ae.
                    Handle_TotalsChangedEvent = System.Threading.Interlocked.CompareExchange(ref ae, HandlerValueChanged, e);
                }
                while ((object)Handle_TotalsChangedEvent != (object)e);
            }
            // Removes a handler with the same retry loop. Delegate.Remove leaves the list as it is
            // when value is not in it, and it returns null once the last handler is gone.
            remove
            {
                TotalsChange Handle_AmountChangedEvent;
                TotalsChange e;
                Handle_AmountChangedEvent = ae;
                do
                {
                    e = Handle_AmountChangedEvent;
                    TotalsChange HandlerValueChanged;
                    HandlerValueChanged = (TotalsChange)System.Delegate.Remove(e, value);
                    Handle_AmountChangedEvent = System.Threading.Interlocked.CompareExchange(ref ae, HandlerValueChanged, e);
                }
                while ((object)Handle_AmountChangedEvent != (object)e);
            }
        }

    #endregion

    #region Class properties

            /// <summary>
            /// Returns the value of the ParentAccountOfSupplier
            /// </summary>
            public string ParentAccountOfSupplier
            {
                // Looks up the account ID for the typed account text. Known text is stored
                // together with saved copies. Unknown non-empty text is logged and the last saved
                // account is put back. Empty text takes the last branch.
                set
                {
                    // Single quotes in the text are doubled so the value stays inside the N'...'
                    // literal. For example, O'Neil becomes O''Neil.
                    _OA_ParentAccountOfSupplierID 
                        = MyORIS_Tools.GetIntValue(
                            MyORIS_Tools.GetValue(
                                "OA_AccountsID"
                                , "OA_Accounts"
                                , "[Account]=N'" + value.Trim().Replace("'", "''") + "'"
                                , ActiveDatabase.DBCeConnection
                                , ActiveDatabase.DBConnection
                                , ActiveDatabase.CommandTimeout
                                , ActiveDatabase.oCeTrans
                                , ActiveDatabase.oTrans
                                )
                            )
                        ;

                    // A non-zero ID means the account exists, so its text and ID become the new
                    // values that later failures fall back to.
                    if (_OA_ParentAccountOfSupplierID != 0)
                    {
                        _ParentAccountOfSupplier = value.Trim();
                        _ParentAccountOfSupplierSaved = _ParentAccountOfSupplier;
                        _OA_ParentAccountOfSupplierIDSaved = _OA_ParentAccountOfSupplierID;
                    }
                    else if (value.Trim() != "")
                    {
                        // Logs the rejected text together with the record description from
                        // RecordVisualizer.
                        ActiveDatabase.ErrorAdd(
                                51190
                                , ""
                                , RecordVisualizer() + " <T>Parent account of supplier</T>=[" + value.Trim() + "]"
                                , MyORIS_Tools.ErrorCommand
                                , ErrorTypeENUM.ErrorType_Error
                                , Path.GetFileName(Assembly.GetExecutingAssembly().Location)
                                , GetType().Name
                                , "set property"
                                , "JaldaDor"
                                , 0
                                );

                        // Restores the last accepted pair, because the lookup above has already
                        // overwritten the ID with its result.
                        _ParentAccountOfSupplier = _ParentAccountOfSupplierSaved;
                        _OA_ParentAccountOfSupplierID = _OA_ParentAccountOfSupplierIDSaved;
                    }
                    else if (value.Trim() == "")
                    {
                        _ParentAccountOfSupplierSaved = "";
                        _OA_ParentAccountOfSupplierIDSaved = 0;

                        _ParentAccountOfSupplierSaved = _ParentAccountOfSupplier;
                        _OA_ParentAccountOfSupplierIDSaved = _OA_ParentAccountOfSupplierID;
                    }

                }
                get
                {
                    return _ParentAccountOfSupplier;
                }
            }

            /// <summary>
            /// Read/Write local variable property mapped for the field [OA_ReturnToSupplierOperations.OA_PurchasedItemReturnAccountID]
            /// /// </summary>
            public int OA_PurchasedItemReturnAccountID
            {
                get
                {
                    return _OA_PurchasedItemReturnAccountID;
                }
                // Clears the ID, then looks up the account text for the given ID. The ID is kept
                // only when some text comes back. When no text comes back, the ID stays 0, and a
                // non-zero value is logged as an error. Setting 0 therefore clears the field
                // without an error whenever the lookup gives empty text.
                set
                {
                    _OA_PurchasedItemReturnAccountID = 0;
                    _PurchasedItemReturnAccount 
                        = MyORIS_Tools.GetStringValue(
                            MyORIS_Tools.GetValue(
                                "Account"
                                , "OA_Accounts"
                                , "[OA_AccountsID]="+value.ToString()
                                , ActiveDatabase.DBCeConnection
                                , ActiveDatabase.DBConnection
                                , ActiveDatabase.CommandTimeout
                                , ActiveDatabase.oCeTrans
                                , ActiveDatabase.oTrans
                                )
                            )
                        ;
                    // The text returned by the lookup decides whether the account exists.
                    if (_PurchasedItemReturnAccount != "")
                    {
                        _OA_PurchasedItemReturnAccountID = value;
                    }
                    else if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(
                            51190
                            , ""
                            , RecordVisualizer() + "[OA_PurchasedItemReturnAccountID]=" + value.ToString()
                            , MyORIS_Tools.ErrorCommand
                            , ErrorTypeENUM.ErrorType_Error
                            , Path.GetFileName(Assembly.GetExecutingAssembly().Location)
                            , GetType().Name
                            , "set property"
                            , "JaldaDor"
                            , 0
                            );
                    }

                }
            }

            /// <summary>
            /// Read/Write local variable property mapped for the field [OA_ReturnToSupplierOperations.OA_PurchasedItemReturnAccountID]
            /// /// </summary>
            public string PurchasedItemReturnAccount
            {
                get
                {
                    return _PurchasedItemReturnAccount;
                }
                // Looks up the ID for the trimmed, quote-doubled text and stores it directly in
                // the backing field. The text is replaced only when the ID is non-zero. For
                // unknown non-empty text, the ID is already 0 while the text keeps its earlier
                // value, and the error is logged.
                set
                {
                    _OA_PurchasedItemReturnAccountID = MyORIS_Tools.GetIntValue(
                        MyORIS_Tools.GetValue(
                            "OA_AccountsID"
                            , "OA_Accounts"
                            , "[Account]=N'" + value.Trim().Replace("'", "''") + "'"
                            , ActiveDatabase.DBCeConnection
                            , ActiveDatabase.DBConnection
                            , ActiveDatabase.CommandTimeout
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.oTrans
                            )
                        )
                        ;
                    // Only a found account updates the stored text.
                    if (_OA_PurchasedItemReturnAccountID != 0)
                    {
                        _PurchasedItemReturnAccount = value.Trim();
                    }
                    else if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(
                                51190
                                , ""
                                , RecordVisualizer() + " <T>Purchased item return account</T>=[" + value.Trim() + "]"
                                , MyORIS_Tools.ErrorCommand
                                , ErrorTypeENUM.ErrorType_Error
                                , Path.GetFileName(Assembly.GetExecutingAssembly().Location)
                                , GetType().Name
                                , "set property"
                                , "JaldaDor"
                                , 0
                                );
                    }
                }
            }


            /// <summary>
            /// Read/Write local variable property mapped for the field [OA_ReturnToSupplierOperations.OA_ExpenseForWriteOffAccountsID]
            /// /// </summary>
            public int OA_ExpenseForWriteOffAccountsID
            {
                get
                {
                    return _OA_ExpenseForWriteOffAccountsID;
                }
                // Works like the other ID setters, resetting to 0 and keeping value only when the
                // lookup returns account text. An unknown ID is not logged here; it silently
                // leaves 0.
                set
                {
                    _OA_ExpenseForWriteOffAccountsID = 0;
                    _ExpenseForWriteOffAccount = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                            "Account"
                            , "OA_Accounts"
                            , "[OA_AccountsID]="+ value.ToString()
                            , ActiveDatabase.DBCeConnection
                            , ActiveDatabase.DBConnection
                            , ActiveDatabase.CommandTimeout
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.oTrans
                            )
                        )
                        ;
                    if (_ExpenseForWriteOffAccount != "")
                    {
                        _OA_ExpenseForWriteOffAccountsID = value;
                    }
                }
            }

            /// <summary>
            /// Read/Write local variable property mapped for the field [OA_ReturnToSupplierOperations.OA_ExpenseForWriteOffAccount]
            /// /// </summary>
            public string ExpenseForWriteOffAccount
            {
                get
                {
                    return _ExpenseForWriteOffAccount;
                }
                set
                {
                    // Goes through the public ID property, so its setter runs a second lookup by
                    // ID and also rewrites _ExpenseForWriteOffAccount from the database.
                    OA_ExpenseForWriteOffAccountsID = MyORIS_Tools.GetIntValue(
                        MyORIS_Tools.GetValue(
                            "OA_AccountsID"
                            , "OA_Accounts"
                            , "[Account]=N'" + value.Trim().Replace("'", "''") + "'"
                            , ActiveDatabase.DBCeConnection
                            , ActiveDatabase.DBConnection
                            , ActiveDatabase.CommandTimeout
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.oTrans
                            )
                        )
                        ;
                    // The trimmed input then replaces the text whatever the lookups found. An
                    // unknown text " 601 " therefore ends with ID 0 and text "601".
                    _ExpenseForWriteOffAccount = value.Trim();
                }
            }

            /// <summary>
            /// Read/Write local variable property mapped for the field [OA_ReturnToSupplierOperations.OA_ExpenseAccountForFixedAssetWriteOffID]
            /// /// </summary>
            public int OA_ExpenseAccountForFixedAssetWriteOffID
            {
                get
                {
                    return _OA_ExpenseAccountForFixedAssetWriteOffID;
                }
                // Same pattern for the fixed-asset write-off expense account: reset to 0, look up
                // text by ID, keep the ID only when text is found, and log nothing.
                set
                {
                    _OA_ExpenseAccountForFixedAssetWriteOffID = 0;
                    _ExpenseAccountForFixedAssetWriteOff 
                        = MyORIS_Tools.GetStringValue(
                            MyORIS_Tools.GetValue(
                                "Account"
                                , "OA_Accounts"
                                , "[OA_AccountsID]="+ value.ToString()
                                , ActiveDatabase.DBCeConnection
                                , ActiveDatabase.DBConnection
                                , ActiveDatabase.CommandTimeout
                                , ActiveDatabase.oCeTrans, ActiveDatabase.oTrans
                                )
                            )
                        ;
                    if (_ExpenseAccountForFixedAssetWriteOff != "")
                    {
                        _OA_ExpenseAccountForFixedAssetWriteOffID = value;
                    }
                }
            }

            /// <summary>
            /// Read/Write local variable property mapped for the field [OA_ReturnToSupplierOperations.OA_ExpenseAccountForFixedAssetWriteOffID]
            /// /// </summary>
            public string ExpenseAccountForFixedAssetWriteOff
            {
                get
                {
                    return _ExpenseAccountForFixedAssetWriteOff;
                }
                set
                {
                    // As with the write-off account, the public ID setter runs and looks the
                    // account up again by ID before the text is overwritten below.
                    OA_ExpenseAccountForFixedAssetWriteOffID = MyORIS_Tools.GetIntValue(
                        MyORIS_Tools.GetValue(
                            "OA_AccountsID"
                            , "OA_Accounts"
                            , "[Account]=N'" + value.Trim().Replace("'", "''") + "'"
                            , ActiveDatabase.DBCeConnection
                            , ActiveDatabase.DBConnection
                            , ActiveDatabase.CommandTimeout
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.oTrans
                            )
                        )
                        ;
                    // The stored text is always the trimmed input, even when no account matched
                    // and the ID ended up 0.
                    _ExpenseAccountForFixedAssetWriteOff = value.Trim();
                }
            }

            /// <summary>
            /// Read/Write local variable property mapped for the field [OA_ReturnToSupplierOperations.OA_PayedVATAccountID]
            /// /// </summary>
            public int OA_PayedVATAccountID
            {
                get
                {
                    return _OA_PayedVATAccountID;
                }
                // Paid VAT account by ID: reset, look up the text, keep the ID when text is found,
                // and log a non-zero unknown ID.
                set
                {
                    _OA_PayedVATAccountID = 0;
                    _PayedVATAccount = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                            "Account"
                            , "OA_Accounts"
                            , "[OA_AccountsID]="+ value.ToString()
                            , ActiveDatabase.DBCeConnection
                            , ActiveDatabase.DBConnection
                            , ActiveDatabase.CommandTimeout
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.oTrans
                            )
                        )
                        ;
                    if (_PayedVATAccount != "")
                    {
                        _OA_PayedVATAccountID = value;
                    }
                    else if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(
                            51190
                            , ""
                            , RecordVisualizer() + "[OA_PayedVATAccountID]=" + value.ToString()
                            , MyORIS_Tools.ErrorCommand
                            , ErrorTypeENUM.ErrorType_Error
                            , Path.GetFileName(Assembly.GetExecutingAssembly().Location)
                            , GetType().Name
                            , "set property"
                            , "JaldaDor"
                            , 0
                            );
                    }
                }
            }

            /// <summary>
            /// Read/Write local variable property mapped for the field [OA_ReturnToSupplierOperations.OA_PayedVATAccountID]
            /// /// </summary>
            public string PayedVATAccount
            {
                get
                {
                    return _PayedVATAccount;
                }
                set
                {
                    // Writes the backing field directly, so no second lookup by ID happens.
                    _OA_PayedVATAccountID = MyORIS_Tools.GetIntValue(
                        MyORIS_Tools.GetValue(
                            "OA_AccountsID", 
                            "OA_Accounts", 
                            "[Account]=N'" + value.Trim().Replace("'", "''") + "'"
                            ,ActiveDatabase.DBCeConnection
                            , ActiveDatabase.DBConnection
                            , ActiveDatabase.CommandTimeout
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.oTrans
                            )
                        )
                        ;
                    // The text changes only for a known account. Unknown non-empty text is logged
                    // and leaves the ID at 0 with the old text.
                    if (_OA_PayedVATAccountID != 0)
                    {
                        _PayedVATAccount = value.Trim();
                    }
                    else if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(
                            51190
                            , ""
                            , RecordVisualizer() + " <T>Payed VAT account</T>=" + value.ToString() + "]"
                            , MyORIS_Tools.ErrorCommand
                            , ErrorTypeENUM.ErrorType_Error
                            , Path.GetFileName(Assembly.GetExecutingAssembly().Location)
                            , GetType().Name
                            , "set property"
                            , "JaldaDor"
                            , 0
                            );
                    }
                }
            }

            /// <summary>
            /// Read/Write local variable property mapped for the field [OA_ReturnToSupplierOperations.OA_PayedExciseAccountsID]
            /// /// </summary>
            public int OA_PayedExciseAccountsID
            {
                get
                {
                    return _OA_PayedExciseAccountsID;
                }
                // Paid excise account by ID: reset, look up the text, keep the ID only when text
                // is found, and log nothing.
                set
                {
                    _OA_PayedExciseAccountsID = 0;
                    _PayedExciseAccount = MyORIS_Tools.GetStringValue(
                        MyORIS_Tools.GetValue(
                            "Account"
                            , "OA_Accounts"
                            , "[OA_AccountsID]="+ value.ToString()
                            , ActiveDatabase.DBCeConnection
                            , ActiveDatabase.DBConnection
                            , ActiveDatabase.CommandTimeout
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.oTrans
                            )
                        )
                        ;
                    if (_PayedExciseAccount != "")
                    {
                        _OA_PayedExciseAccountsID = value;
                    }
                }
            }

            /// <summary>
            /// Read/Write local variable property mapped for the field [OA_ReturnToSupplierOperations.OA_PayedExciseAccountsID]
            /// /// </summary>
            public string PayedExciseAccount
            {
                get
                {
                    return _PayedExciseAccount;
                }
                set
                {
                    // The public ID setter runs and repeats the lookup by ID, which also rewrites
                    // _PayedExciseAccount.
                    OA_PayedExciseAccountsID = MyORIS_Tools.GetIntValue(
                        MyORIS_Tools.GetValue(
                            "OA_AccountsID"
                            , "OA_Accounts"
                            , "[Account]=N'" + value.Trim().Replace("'", "''") + "'"
                            , ActiveDatabase.DBCeConnection
                            , ActiveDatabase.DBConnection
                            , ActiveDatabase.CommandTimeout
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.oTrans
                            )
                        )
                        ;
                    // The trimmed input is stored as the text even when the account was not found.
                    _PayedExciseAccount = value.Trim();
                }
            }

            /// <summary>
            /// Read/Write ReturnToSupplier OwnerVATType property mapped representation and calculation.
            /// </summary>
            public int OwnerVATType
            {
                set
                {
                    _OwnerVATType = value;
                }
                get
                {
                    return _OwnerVATType;
                }
            }

            /// <summary>
            /// Read run-time value for DebitorCreditorVATType property mapped representation.
            /// </summary>
            public int DebitorCreditorVATType
            {
                get
                {
                    return _DebitorCreditorVATType;
                }
            }

            /// <summary>
            /// Number of pages in the select statement
            /// </summary>
            public int PageCount
            {
                get
                {
                    // Reads the paging figures left in the first read descriptor by the last list
                    // read. The descriptor array must already exist, so ListFillData has to have
                    // run. An empty array gives 0.
                    if (MySaveDataToDatabaseForList.GetLength(0) > 0)
                    {
                        return MySaveDataToDatabaseForList[0].PageCount;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Number of records in the select statement
            /// </summary>
            public int RowCount
            {
                get
                {
                    // Same source as PageCount: the first descriptor after the last read, or 0
                    // when the array is empty.
                    if (MySaveDataToDatabaseForList.GetLength(0) > 0)
                    {
                        return MySaveDataToDatabaseForList[0].RowCount;
                    }
                    return 0;
                }
            }

    #endregion

    #region List Method Definitions

        /// <summary>
        /// ListFillDataTable Method.
        /// </summary>
        /// <param name="pActiveDataBase">Pointer to a database handler. If its null we are working on the local .sdf database</param>
        /// <param name="SELECT_TOP_RecordsCount">Select Top Records Count</param>
        /// <param name="Filter_String">String to filter data for select</param>
        /// <param name="SORT_String">Sort parametes for list</param>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // The caller always gets a table back. On failure it is whatever ListRefresh left in
            // it, and the reason is on ActiveDatabase's error list.
            DataTable GetListDataTable = new DataTable();
            // Passes false for related information, so only the main view is read and ListDataSet
            // is not rebuilt.
            if (ListFillData(pActiveDataBase, ref GetListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber))
            {
                return GetListDataTable;
            }
            return GetListDataTable;
        }

        /// <summary>
        /// ListFillDataTable Method.
        /// </summary>
        /// <param name="pActiveDataBase">Pointer to a database handler. If its null we are working on the local .sdf database</param>
        /// <param name="ListDataTable">List data table object</param>
        /// <param name="SELECT_TOP_RecordsCount">Select Top Records Count</param>
        /// <param name="Filter_String">String to filter data for select</param>
        /// <param name="SORT_String">Sort parametes for list</param>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0)
        {
            // Every later step, including the account property setters, queries through this
            // handle.
            ActiveDatabase = pActiveDataBase;
            // Two descriptors and two working tables are needed when item rows are wanted,
            // otherwise one. The code indexes them by enum and by the literals 0 and 1, so
            // MainTable and RelatedTable must stay 0 and 1.
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }

            MySaveDataToDatabaseForList[(int)ReturnToSupplierListEnum.MainTable].TableName = ViewName;
            MySaveDataToDatabaseForList[(int)ReturnToSupplierListEnum.MainTable].ID_FieldName = IDFieldName;
            // ListRefresh replaces this WHERE with the permission-checked version of the same
            // filter.
            MySaveDataToDatabaseForList[(int)ReturnToSupplierListEnum.MainTable].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[(int)ReturnToSupplierListEnum.MainTable].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[(int)ReturnToSupplierListEnum.MainTable].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                // Item rows come from their own view, keyed by OA_ManagerialEntriesID, and are
                // marked not for update so they are read only.
                MySaveDataToDatabaseForList[(int)ReturnToSupplierListEnum.RelatedTable].TableName = "ViewOA_ReturnToSupplierOperationItems";
                MySaveDataToDatabaseForList[(int)ReturnToSupplierListEnum.RelatedTable].ID_FieldName = "OA_ManagerialEntriesID";
                MySaveDataToDatabaseForList[(int)ReturnToSupplierListEnum.RelatedTable].TableIsNotForUpdate = true;
            }


            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }

        /// <summary>
        /// ListRefresh Method.
        /// </summary>
        /// <param name="ListDataTable">List data table object</param>
        /// <param name="Filter_String">String to filter data for select</param>
        /// <param name="SORT_String">Sort parametes for list</param>
        /// <returns>
        /// </returns>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            // We need to combine original SELECT STATEMENT with the extra WHERE STRING to
            // freely filter data in the list, recognizing the above mentioned

            // Set the TABLE name (parent grid) to select - make proper view selection handling
            // Set the SORT parameter ORDER BY
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // Set the WHERE clause - make proper view selection definition handling
            // if MySaveDataToDatabaseForList[0].TableName is a real Table
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))  // ... and user has rights to it
            {
                // When the user cannot read the table or view, the always-false condition returns
                // no rows but still delivers the columns.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // Add permissions check to the native sql statement
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            // Set visualization of the realted tables information
            if (GetRelatedTableInfo)
            {
                // SQL Server Compact has no views. The stored view text is read from OA_Views and
                // used as a derived table instead.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string QueryString = MyORIS_Tools.GetValue(
                        "[ViewDeclaration]"
                        ,"[OA_Views]"
                        ," [ViewName] =N'" + ViewName + "'"
                        ,ActiveDatabase.DBCeConnection
                        , ActiveDatabase.CommandTimeout
                        , ActiveDatabase.oCeTrans
                        );
                    // Limits items to operations whose ID passes the same permission-checked WHERE
                    // as the main list. The main list and its items therefore always cover the
                    // same operations.
                    MySaveDataToDatabaseForList[(int)ReturnToSupplierListEnum.RelatedTable].WHERE_String
                        = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + QueryString + ") AS " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")"
                       ;

                }
                else
                {
                    MySaveDataToDatabaseForList[(int)ReturnToSupplierListEnum.RelatedTable].WHERE_String
                        = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")"
                       ;
                }
                // Items are sorted by the operation ID field so each operation's items come out
                // together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName);

            }


            // Read data from DB and handle errors - Version 1 - simle with error handling
            if (!MyORIS_Tools.ReadDataFromDatabase( -1                      // Just read all records to list
                                                  , MySaveDataToDatabaseForList      // Data to store back to DataBase
                                                  , WorkingDataTableForList           // Local object to work with data
                                                  , ActiveDatabase.DBCeConnection
                                                  , ref DBCeSqlCeDataAdapter
                                                  , ActiveDatabase.oCeTrans
                                                  , ActiveDatabase.DBConnection
                                                  , ref DBSqlDataAdapter
                                                  , ActiveDatabase.oTrans
                                                  , ActiveDatabase.CommandTimeout
                                                  , ActiveDatabase.MSSQLProductVersion))
            {
                // A failed read is logged first with the helper's error details.
                ActiveDatabase.ErrorAdd(
                        MyORIS_Tools.ErrorNumber
                        , "Can not get data!"
                        , MyORIS_Tools.ErrorDescription
                        , MyORIS_Tools.ErrorCommand
                        , ErrorTypeENUM.ErrorType_Error
                        , Path.GetFileName(Assembly.GetExecutingAssembly().Location)
                        , GetType().Name
                        , "ListRefresh"
                        , "JaldaDor"
                        , 0
                        );
                // Reads again with an always-false condition and no sorting, so the working table
                // holds at least the empty column layout. The result of this second read is not
                // checked.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase( -1                  // Just read all records to list
                              , MySaveDataToDatabaseForList      // Data to store back to DataBase
                              , WorkingDataTableForList          // Local object to work with data
                              , ActiveDatabase.DBCeConnection
                              , ref DBCeSqlCeDataAdapter
                              , ActiveDatabase.oCeTrans
                              , ActiveDatabase.DBConnection
                              , ref DBSqlDataAdapter
                              , ActiveDatabase.oTrans
                              , ActiveDatabase.CommandTimeout
                              , ActiveDatabase.MSSQLProductVersion);
                // If the working table cannot be taken, the empty catch leaves ListDataTable as
                // the caller passed it. The method returns false either way.
                try
                {
                    ListDataTable = WorkingDataTableForList[(int)ReturnToSupplierListEnum.MainTable];
                }
                catch
                {
                }

                return false;
            }

            // On success the caller's reference now points to the working table itself, not a
            // copy.
            ListDataTable = WorkingDataTableForList[(int)ReturnToSupplierListEnum.MainTable];
            if (GetRelatedTableInfo)
            {
                // The DataSet with operations and items is built only when the related table was
                // read.
                fillAdditionalFields(ref ListDataTable);
            }
            return true;
        }

        /// <summary>
        /// Fill additional fields in the ListDataTable
        /// </summary>
        /// <param name="ListDataTable">Reference to the list data object</param>
        void fillAdditionalFields(ref DataTable ListDataTable)
        {
            // A new DataSet is built on every call. The tables are named before copying so the
            // names carry into it. Copies are added because a DataTable can belong to only one
            // DataSet at a time, and the working tables stay in use elsewhere.
            ListDataSet = new DataSet();
            WorkingDataTableForList[(int)ReturnToSupplierListEnum.MainTable].TableName = "ReturnToSupplierOperations";
            WorkingDataTableForList[(int)ReturnToSupplierListEnum.RelatedTable].TableName = "ReturnToSupplierOperationsItems";

            ListDataSet.Tables.Add(WorkingDataTableForList[
                (int)ReturnToSupplierListEnum.MainTable].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[
                (int)ReturnToSupplierListEnum.RelatedTable].Copy());

        }

        /// <summary>
        /// Synchronize single record in an existing DataTable object with data actually in DB
        /// </summary>
        /// <param name="ActiveDatabase">Pointer to an ActiveDatabase object</param>
        /// <param name="ListDataTable">List data table that should be changed</param>
        /// <param name="ViewName">View name</param>
        /// <param name="ID_FieldName">ID field name</param>
        /// <param name="ID_Values">ID field value in the DataTable row to be changed to synchronize with DB</param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Reads the row for ID_Values from the view again and updates the matching row of
            // ListDataTable in place, using the database passed in.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values
                , ActiveDatabase.DBCeConnection
                , ActiveDatabase.DBConnection
                , ActiveDatabase.oCeTrans
                , ActiveDatabase.oTrans
                , ActiveDatabase.CommandTimeout);
        }

        #endregion

    #region Public functions and procedures

        /// <summary>
        /// "Get" - get property values from current active row of the ReturnToSupplier list.
        /// </summary>
        /// <param name="ActiveDatabase">Pointer to the Database object.</param>
        /// <returns>
        /// True if succesful, False if not
        /// </returns>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Stores the ID and database that GetProperties reads from, then loads the record in
            // update mode straight from the database. pIgnoreError is passed through unchanged.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, GetPropertiesFromTheBase:true, pIgnoreError:pIgnoreError);
        }

        /// <summary>
        /// "GetByID" - get property values by ID passed.
        /// </summary>
        /// <param name="pID">ID of the record to be copied.</param>
        /// <param name="ActiveDatabase">Pointer to the Database object.</param>
        /// <param name="pIgnoreError">Igore error true|false</param>
        /// <returns>
        /// True if succesful, False if not
        /// </returns>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Same steps as Get: set the ID and database, then load the record in update mode from
            // the database.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // Show record values
        return GetProperties(ActionTypeENUM.ActionType_Update, GetPropertiesFromTheBase:true, pIgnoreError:pIgnoreError);
        }

        #endregion

        /// <summary>
        /// Resolves OA_TransactionTypesID from the class's GUID. A result of 0 is treated as not
        /// found: it is logged and false is returned.
        /// </summary>
        private bool GetTransactionTypeForReturnToSupplierOperation()
        {
            // The looked-up value is turned to text and then parsed as an integer, so a missing
            // row is expected to come out as 0.
            OA_TransactionTypesID = MyORIS_Tools.GetIntValue(
                MyORIS_Tools.GetValue("OA_TransactionTypesID"
                    , "OA_TransactionTypes"
                    , "[GUID]=N'" + GUID + "'"
                    , ActiveDatabase.DBCeConnection
                    , ActiveDatabase.DBConnection
                    , ActiveDatabase.CommandTimeout
                    , ActiveDatabase.oCeTrans
                    , ActiveDatabase.oTrans)
                .ToString())
                ;

            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(
                        0
                        , "Can not get data!"
                        , "Unable to define transaction type for ReturnToSupplier operations ([GUID]='" + GUID + "') !"
                        , MyORIS_Tools.ErrorCommand
                        , ErrorTypeENUM.ErrorType_Error
                        , Path.GetFileName(Assembly.GetExecutingAssembly().Location)
                        , GetType().Name
                        , "GetProperties"
                        , "JaldaDor"
                        , 0
                        );
                return false;
            }
            return true;
        }

    }
}
