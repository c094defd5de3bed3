/*
 * Prepares a new accept operation and supplies the yearly numbering helpers it relies on.
 * PrepareNewProperties marks the object as an insert and gets the next document number. It then
 * fills the slots of MySaveDataToDatabase, reads them all into WorkingDataTable and hooks events
 * on the two views. Last, it copies defaults from the parameters row and calls FillAccountsProps
 * to turn configured account codes into account IDs. SetInitialValues separately overlays values
 * stored as XML for this view in ActiveDatabase.ViewPermissions, using InitialValueExist to find
 * each key. All database reads go through MyDORVOTRO_Tools with ActiveDatabase's connections,
 * transactions and timeout.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class AcceptOperation : IDisposable
    {
        /// <summary>
        /// Accept operation prepares new properties
        /// </summary>
        /// <param name="GetByID"></param>
        /// <returns></returns>
        private bool PrepareNewProperties(bool GetByID)
        {
            // Runs before any read below, and every read passes ActiveDatabase's transaction
            // objects (oCeTrans, oTrans); the second argument is passed as false.
            BOTransaction.AddNew(ActiveDatabase, false);

            // Marks the object as a new record rather than one loaded by ID.
            UpdateAction = ActionTypeENUM.ActionType_Insert;



            //
            //Clear public variables
            //
            ClearPublicVariables();

            //
            //Get new numeric document number
            //
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);



            //
            //Prepare save data to database structure
            //
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);



            //
            //Table OA_AcceptOperation
            //
            MySaveDataToDatabase[0].TableName = TableName;
            // Slot 0 is the document's own table. Slot indexes matter: WorkingDataTable comes back
            // in the same order and is taken apart by index further down.
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Only slot 0 takes its SELECT from a class member; slots 1 to 5 give just a table
            // name, a key field and a filter.
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // With ID 0 the read yields the table's columns and, where no row has ID 0, no rows,
            // so the new document starts from an empty structure of the right shape.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            // The permission view is the same ViewName that SetInitialValues uses to look up this
            // user's initial values.
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            //
            //Table OA_ManagerialEntries
            //
            MySaveDataToDatabase[1].TableName = "ViewOA_AcceptOperationItems";
            // Slot 1 is the items view, which later becomes ItemsView and gets the row and column
            // event handlers.
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            // Read-only, so the save pass does not write it back; item rows are saved through slot
            // 2 instead.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            //
            //Table OA_ManagerialEntries
            //
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            // Slot 2 is the writable entries table behind the items view, with the same key field
            // as slot 1.
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            // Permission for this writable table is checked against the items view, not against
            // the table name.
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_AcceptOperationItems";

            //
            //Table OA_InvoiceExpensesItems
            //
            MySaveDataToDatabase[3].TableName = "OA_InvoiceExpensesItems";
            // Slot 3 holds invoice expense items, filtered by the parent transaction ID rather
            // than the item's own ID. A value of 0 gives the items of a transaction not yet saved,
            // so the table starts empty.
            MySaveDataToDatabase[3].ID_FieldName = "OA_InvoiceExpensesItemsID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_TransactionsID = 0";
            // Writes to this table are checked against the expense items view loaded in slot 4.
            MySaveDataToDatabase[3].ViewForPermission = "ViewOA_InvoiceExpensesItems";

            //
            //Table ViewOA_InvoiceExpensesItems
            //
            MySaveDataToDatabase[4].TableName = "ViewOA_InvoiceExpensesItems";
            // Slot 4 is the read-only expense items view that later gets
            // OnInvoiceExpensesColumnChanging; it uses the same transaction filter as slot 3.
            MySaveDataToDatabase[4].ID_FieldName = "OA_InvoiceExpensesItemsID";
            MySaveDataToDatabase[4].WHERE_String = "WHERE OA_TransactionsID = 0";
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;



            //
            //Parameters
            //
            MySaveDataToDatabase[5].TableName = "ViewOA_ParametersBrief";
            // Slot 5 reads the parameters row with ID 1, the source of the cost centre, register
            // currency and owner defaults set after the read.
            MySaveDataToDatabase[5].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[5].WHERE_String = "WHERE OA_ParametersID = 1";
            // Read only for defaults, never saved.
            MySaveDataToDatabase[5].TableIsNotForUpdate = true;



            //
            //System options
            //
            MySaveDataToDatabase[6].SQL_SELECT_String = "SELECT " +
                                                            "[A].[KeyName]," +
                                                            "[A].[ValueString] " +
                                                        "FROM [OA_SystemOptions] AS [A] " +
                                                            "RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] " +
                                                        "WHERE [B].[SectionName]='Accept operations'";
            // Slot 6 has no table name, only its own SELECT. The RIGHT JOIN keeps every section
            // row named 'Accept operations', so a section with no child options still returns one
            // row whose KeyName and ValueString are empty. FillAccountsProps then sees a count of
            // 1, not 0.
            MySaveDataToDatabase[6].TableIsNotForUpdate = true;



            //
            //Read data from database
            //
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, // Action type
                                                    MySaveDataToDatabase, // Save data to database structure
                                                    WorkingDataTable, // Working data tables
                                                    ActiveDatabase.DBCeConnection, // Database SQL CE
                                                    ActiveDatabase.oCeTrans, // Transaction SQL CE
                                                    ActiveDatabase.DBConnection, // Database
                                                    ActiveDatabase.oTrans, // Transaction
                                                    ActiveDatabase.CommandTimeout // Command timeout
                                                ))
            {
                // The tool's own error number, description and failing command are passed on to
                // ActiveDatabase, which keeps the error for the caller.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, // MyDORVOTRO_Tools error number
                                        "Can not get data!", // Error name string
                                        MyDORVOTRO_Tools.ErrorDescription, // MyDORVOTRO_Tools error description string
                                        MyDORVOTRO_Tools.ErrorCommand, // MyDORVOTRO_Tools SQL select string
                                        ErrorTypeENUM.ErrorType_Error, // Error type
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), // File name
                                        GetType().Name, // Class name
                                        "PrepareNewProperties", // Procedure or function name
                                        "JaldaDor", // Module name
                                        0
                                        );

                // Returning here leaves DataTable_, the views and the item tables as they were
                // before this call, and attaches no handlers.
                return false;
            }
            // The indexes below must match the slot numbers set above: 0 document, 1 items view, 2
            // items table, 3 expense items, 4 expense items view. Slots 5 and 6 are read in place
            // further down.
            DataTable_ = WorkingDataTable[0];
            // Edits are made on this view; the writable table for the same rows is kept separately
            // in ItemsDataTable.
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            InvoiceExpensesItemsDataTable = WorkingDataTable[3];
            // Read-only counterpart of InvoiceExpensesItemsDataTable, used as the editable surface
            // for expense lines.
            InvoiceExpensesItemsView = WorkingDataTable[4];



            //
            //Events of data table
            //
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            // Along with the new-row handler above, column edits on the items view go to
            // OnColumnChanging and deletions to OnRowDelete. Handlers are added to the tables just
            // read, so each successful call wires up its own fresh tables.
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);

            // The expense items view gets only a column-changing handler; new rows and deletions
            // there raise nothing in this class.
            InvoiceExpensesItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnInvoiceExpensesColumnChanging);



            //
            //Prepare new data
            //

            //
            //Cost Centre
            //
            if (WorkingDataTable[5].Rows.Count > 0)
            {
                // Runs only when the parameters row exists; otherwise the cost centre, currency,
                // rate and receiver fields keep whatever values they already had.
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[5].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentreName = WorkingDataTable[5].Rows[0]["Cost centre name"].ToString();

                // The document currency starts as the register currency from the parameters row.
                _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[5].Rows[0]["RegisterCurrenciesID"].ToString());
                _Currency = WorkingDataTable[5].Rows[0]["Register currency"].ToString();

                // Because the starting currency is the register currency itself, its rate is 1.0.
                _Rate = 1.0;
                // The receiver defaults to the owner's name and address, trimmed. Unlike the
                // fields above, these are set through properties, not backing fields.
                Receiver = WorkingDataTable[5].Rows[0]["Owner name"].ToString().Trim();
                ReceiverAddress = WorkingDataTable[5].Rows[0]["Owner Address"].ToString().Trim();
            }

            //
            //Fill accounts attributes
            //
            if (!FillAccountsProps(WorkingDataTable[6], false))
            {
                // FillAccountsProps has already recorded its own error on ActiveDatabase. With
                // OmmitAccount false it resolves every account code and ID, not just the saved
                // parent account.
                return false;
            }

            // Success means all seven slots were read, the handlers are attached and the accounts
            // were filled.
            return true;
        }

        /// <summary>
        /// Initial values
        /// </summary>
        private void SetInitialValues()
        {
            // Takes every permission row for this view that carries initial-value XML, sorted by
            // user ID then department ID. Each row is applied in turn and a later row overwrites
            // fields an earlier one set, so the sort order decides which row's values win.
            DataRow[] dataRows = ActiveDatabase.ViewPermissions.Select("[ViewName]='" + ViewName + "' AND [XML_InitialValues] IS NOT NULL", "[OA_UsersID],[OA_DepartmentsID]");
            if (dataRows.Length == 0)
            {
                // With no matching rows, every property keeps the default set when the object was
                // prepared.
                return;
            }

            for (int i = 0; i < dataRows.Length; i++)
            {
                // Each permission row is parsed into its own DataSet, so keys from one row never
                // leak into the next.
                DataSet TempDataSet = new DataSet();
                // The outer catch covers bad XML or a missing column in one row and moves on to
                // the next row. That row's fields already applied stay applied.
                try
                {
                    // Tables[0] is expected to have a "Description" column holding the key and an
                    // "Initial value" column holding the text to apply.
                    StringReader StringreaderReturnDataString = new StringReader(dataRows[i]["XML_InitialValues"].ToString());
                    TempDataSet.ReadXml(StringreaderReturnDataString);

                    // An XML document with no table or no rows contributes nothing.
                    if (TempDataSet.Tables.Count != 0 && TempDataSet.Tables[0].Rows.Count != 0)
                    {
                        // This first-row value only seeds the variable; every InitialValueExist
                        // call below replaces it with the matching row or with null.
                        DataRow CurrDataRow = TempDataSet.Tables[0].Rows[0];

                        // Each key sits in its own try with an empty catch, so one bad value skips
                        // only that field. For example, "Document date" with unparsable text makes
                        // DateTime.Parse, which uses the current culture, throw; the exception is
                        // swallowed and "Document number" is still tried.
                        try { if (InitialValueExist("Document date", TempDataSet, ref CurrDataRow)) { DocumentDate = DateTime.Parse(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // If this runs after PrepareNewProperties, a stored document number
                        // replaces the yearly number computed there.
                        try { if (InitialValueExist("Document number", TempDataSet, ref CurrDataRow)) { DocumentNumber = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // Code and ID are separate keys and are applied independently; nothing
                        // here checks that a stored SellerCode and SellerID refer to the same
                        // seller.
                        try { if (InitialValueExist("Seller code", TempDataSet, ref CurrDataRow)) { SellerCode = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("SellerID", TempDataSet, ref CurrDataRow)) { SellerID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // The same code-and-ID pairing applies to supplier, accounts, currency,
                        // status and agreement below: both keys must be stored to keep the pair
                        // consistent.
                        try { if (InitialValueExist("Supplier code", TempDataSet, ref CurrDataRow)) { SupplierCode = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("SupplierID", TempDataSet, ref CurrDataRow)) { SupplierID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        try { if (InitialValueExist("Supplier address", TempDataSet, ref CurrDataRow)) { SupplierAddress = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        try { if (InitialValueExist("Receiver", TempDataSet, ref CurrDataRow)) { Receiver = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("Receiver address", TempDataSet, ref CurrDataRow)) { ReceiverAddress = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // Setting the cost centre ID and name here overrides the values taken from
                        // the parameters row in PrepareNewProperties.
                        try { if (InitialValueExist("OA_CostCentreID", TempDataSet, ref CurrDataRow)) { OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("Cost centre", TempDataSet, ref CurrDataRow)) { CostCentreName = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        try { if (InitialValueExist("Comment", TempDataSet, ref CurrDataRow)) { DocumentComment = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // Account codes and IDs stored here replace the ones FillAccountsProps
                        // resolved from the system options, when SetInitialValues runs after it.
                        try { if (InitialValueExist("Parent account for seller", TempDataSet, ref CurrDataRow)) { ParentAccountForSeller = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("OA_ParentAccountForSellerID", TempDataSet, ref CurrDataRow)) { OA_ParentAccountForSellerID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        try { if (InitialValueExist("Payed VAT account", TempDataSet, ref CurrDataRow)) { PayedVATAccount = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("OA_PayedVATAccountID", TempDataSet, ref CurrDataRow)) { OA_PayedVATAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // Currency, currency ID, rate and the fixed-rate flag are separate keys,
                        // so a stored currency without a stored rate keeps the rate already set,
                        // such as the 1.0 from PrepareNewProperties.
                        try { if (InitialValueExist("Currency", TempDataSet, ref CurrDataRow)) { Currency = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("OA_CurrenciesID", TempDataSet, ref CurrDataRow)) { OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        // GetDoubleValue receives 8 as its second argument for the rate only; the
                        // other numeric keys go through GetIntValue.
                        try { if (InitialValueExist("Rate", TempDataSet, ref CurrDataRow)) { Rate = MyDORVOTRO_Tools.GetDoubleValue(CurrDataRow["Initial value"].ToString(), 8); } } catch { };
                        try { if (InitialValueExist("Is rate fixed", TempDataSet, ref CurrDataRow)) { IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        try { if (InitialValueExist("Redistributable invoice expense", TempDataSet, ref CurrDataRow)) { SellerCode = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // The waybill and tax-document IDs and numbers are kept as separate ID and
                        // number keys, like the account pairs.
                        try { if (InitialValueExist("RS_Waybill_ID", TempDataSet, ref CurrDataRow)) { RS_Waybill_ID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("RS Waybill number", TempDataSet, ref CurrDataRow)) { RS_Waybill_Number = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        try { if (InitialValueExist("RS_VAT_ID", TempDataSet, ref CurrDataRow)) { RS_VAT_ID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("RS VAT number", TempDataSet, ref CurrDataRow)) { RS_VAT_Number = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // The supplier address ID is applied apart from the "Supplier address"
                        // text key above.
                        try { if (InitialValueExist("SupplierAddressID", TempDataSet, ref CurrDataRow)) { SupplierAddressID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // Status text and status ID are applied independently in the same way as
                        // the other pairs.
                        try { if (InitialValueExist("Status", TempDataSet, ref CurrDataRow)) { Status = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("OA_StatusID", TempDataSet, ref CurrDataRow)) { OA_StatusID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // Parsed with DateTime.Parse like the document date, so it depends on the
                        // current culture in the same way.
                        try { if (InitialValueExist("Due date", TempDataSet, ref CurrDataRow)) { DueDate = DateTime.Parse(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // The owner VAT type is read as an integer through GetIntValue.
                        try { if (InitialValueExist("Owner VAT type", TempDataSet, ref CurrDataRow)) { OwnerVATType = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };



                        // Tax document ID and number form another independent pair.
                        try { if (InitialValueExist("RS_TaxDocument_ID", TempDataSet, ref CurrDataRow)) { RS_TaxDocument_ID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("RS Tax document number", TempDataSet, ref CurrDataRow)) { RS_TaxDocument_Number = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };



                        // This key sets the free-accept income account code; the matching ID comes
                        // from the next key.
                        try { if (InitialValueExist("Incomes account for free accept", TempDataSet, ref CurrDataRow)) { IncomesAccountForFreeAccept = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        // The key read here is "OA_IncomeAccountForFreeSupplyID". The XML must use
                        // that exact text for OA_IncomesAccountForFreeAcceptID to be set.
                        try { if (InitialValueExist("OA_IncomeAccountForFreeSupplyID", TempDataSet, ref CurrDataRow)) { OA_IncomesAccountForFreeAcceptID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // The expense sharing type is read as an integer through GetIntValue.
                        try { if (InitialValueExist("Expense sharing type", TempDataSet, ref CurrDataRow)) { ExpenseSharingType = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // Agreement number text and agreement ID are applied independently.
                        try { if (InitialValueExist("Agreement number", TempDataSet, ref CurrDataRow)) { AgreementNumber = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("OA_AgreementsID", TempDataSet, ref CurrDataRow)) { OA_AgreementsID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };

                        // The income tax, pension and excise accounts follow the same code-then-ID
                        // pattern as the accounts FillAccountsProps resolves from system options.
                        try { if (InitialValueExist("Income tax account", TempDataSet, ref CurrDataRow)) { IncomeTaxAccount = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("OA_IncomeTaxAccountID", TempDataSet, ref CurrDataRow)) { OA_IncomeTaxAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("Income tax expense account", TempDataSet, ref CurrDataRow)) { IncomeTaxExpenseAccount = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("OA_IncomeTaxExpenseAccountID", TempDataSet, ref CurrDataRow)) { OA_IncomeTaxExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("Accumulated pension account", TempDataSet, ref CurrDataRow)) { AccumulatedPensionAccount = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("OA_AccumulatedPensionAccountID", TempDataSet, ref CurrDataRow)) { OA_AccumulatedPensionAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("Accumulated pension expense account", TempDataSet, ref CurrDataRow)) { AccumulatedPensionExpenseAccount = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("OA_AccumulatedPensionExpenseAccountID", TempDataSet, ref CurrDataRow)) { OA_AccumulatedPensionExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        try { if (InitialValueExist("Payed excise account", TempDataSet, ref CurrDataRow)) { PayedExciseAccount = MyDORVOTRO_Tools.GetStringValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                        // The last key. Keys in the XML that none of the lines above ask for are
                        // ignored.
                        try { if (InitialValueExist("OA_PayedExciseAccountID", TempDataSet, ref CurrDataRow)) { OA_PayedExciseAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["Initial value"].ToString()); } } catch { };
                    }
                }
                catch
                {
                }
                // The parsed DataSet is dropped before the next row is read, whether parsing
                // succeeded or not.
                TempDataSet = null;
            }
        }

        /// <summary>
        /// Initial value exist
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="TS"></param>
        /// <param name="CDR"></param>
        /// <returns></returns>
        private bool InitialValueExist(string FieldName, DataSet TS, ref DataRow CDR)
        {
            // Searches the "Description" column of the first table, starting at row 0, for the
            // exact key text. Any result other than -1 is taken as the index of the matching row.
            int RowIndex = MyDORVOTRO_Tools.FindInDataTable(TS.Tables[0], "Description", FieldName, 0, false);

            if (RowIndex != -1)
            {
                // On a match the caller's row is replaced by the matching row, so its "Initial
                // value" belongs to this key.
                CDR = TS.Tables[0].Rows[RowIndex];
                return true;
            }
            else
            {
                // On a miss the caller's row becomes null rather than keeping the row from a
                // previous key, so a stale value is never applied to the wrong field.
                CDR = null;
                return false;
            }
        }

        /// <summary>
        /// Fill accounts properties
        /// </summary>
        private bool FillAccountsProps(DataTable ParDT, bool OmmitAccount = false)
        {
            // No rows means the 'Accept operations' section itself was not found. As the SELECT in
            // slot 6 shows, a section with no options still yields one row and passes this check.
            if (ParDT.Rows.Count == 0)
            {
                // Error 51208 has no name or description here; the options SELECT is attached so
                // the missing section can be traced.
                ActiveDatabase.ErrorAdd(51208, // Error number
                                        "", // Error name string
                                        "", // Error description string
                                        MySaveDataToDatabase[6].SQL_SELECT_String, // SQL select string
                                        ErrorTypeENUM.ErrorType_Error, // Error type
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), // File name
                                        GetType().Name, // Class name
                                        "PrepareNewProperties", // Procedure or function name
                                        "JaldaDor", // Module name
                                        0
                                        );

                // No account field or reflection flag is changed when the options are missing.
                return false;
            }

            // Each option row is compared with every known key using exact, case-sensitive text.
            // If a key appears twice, the later row's value wins.
            foreach (DataRow CurrDataRow in ParDT.Rows)
            {
                // When OmmitAccount is true, the current account codes are kept. Only the
                // reflection flag and the saved parent account are refreshed from the options.
                if (!OmmitAccount)
                {
                    // Values are trimmed here, so the trimmed text is what the ID lookup below
                    // both queries and compares against.
                    if (CurrDataRow["KeyName"].ToString() == "Parent account for seller") { _ParentAccountForSeller = CurrDataRow["ValueString"].ToString().Trim(); }
                    if (CurrDataRow["KeyName"].ToString() == "Payed VAT account") { _PayedVATAccount = CurrDataRow["ValueString"].ToString().Trim(); }
                    if (CurrDataRow["KeyName"].ToString() == "Incomes account for free accept") { _IncomesAccountForFreeAccept = CurrDataRow["ValueString"].ToString().Trim(); }
                    if (CurrDataRow["KeyName"].ToString() == "Payed excise account") { _PayedExciseAccount = CurrDataRow["ValueString"].ToString().Trim(); }
                    if (CurrDataRow["KeyName"].ToString() == "Income tax account") { _IncomeTaxAccount = CurrDataRow["ValueString"].ToString().Trim(); }
                    if (CurrDataRow["KeyName"].ToString() == "Income tax expense account") { _IncomeTaxExpenseAccount = CurrDataRow["ValueString"].ToString().Trim(); }
                    if (CurrDataRow["KeyName"].ToString() == "Accumulated pension account") { _AccumulatedPensionAccount = CurrDataRow["ValueString"].ToString().Trim(); }
                    if (CurrDataRow["KeyName"].ToString() == "Accumulated pension expense account") { _AccumulatedPensionExpenseAccount = CurrDataRow["ValueString"].ToString().Trim(); }
                }

                // The reflection flag is read in both modes, through the property rather than a
                // backing field.
                if (CurrDataRow["KeyName"].ToString() == "Always reflect information in accounting entries after performing a managerial operation") { ReflectInformationInEntries = MyDORVOTRO_Tools.GetBooleanValue(CurrDataRow["ValueString"].ToString()); }
                // The configured parent account is always copied to its "Saved" field, so the
                // option's value stays available even after the current parent account is changed
                // by initial values or by the user.
                if (CurrDataRow["KeyName"].ToString() == "Parent account for seller") { _ParentAccountForSellerSaved = CurrDataRow["ValueString"].ToString().Trim(); }

            }

            //
            //Saved account ID
            //
            if (OmmitAccount)
            {
                // In OmmitAccount mode only the saved parent account's ID is looked up, by its
                // code in OA_Accounts. Apostrophes are doubled and the N prefix marks a Unicode
                // literal. No other account ID is touched.
                _OA_ParentAccountForSellerIDSaved = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                                                                                                    "OA_Accounts",
                                                                                                    "[Account]=N'" + _ParentAccountForSellerSaved.Trim().Replace("'", "''") + "'",
                                                                                                    ActiveDatabase.DBCeConnection,
                                                                                                    ActiveDatabase.DBConnection,
                                                                                                    ActiveDatabase.CommandTimeout,
                                                                                                    ActiveDatabase.oCeTrans,
                                                                                                    ActiveDatabase.oTrans
                                                                                                    )
                                                            );

                // The full lookup below is skipped in this mode, so the eight current account IDs
                // keep their previous values.
                return true;
            }


            //
            //Get account ID from database
            //
            DataTable TempDT = new DataTable();
            // One query fetches the IDs of all eight configured codes at once. Each code is
            // trimmed and its apostrophes doubled. A code that matches no account returns no row,
            // leaving its ID field unchanged.
            if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT " +
                                                        "[OA_AccountsID]," +
                                                        "[Account] " +
                                                    "FROM [OA_Accounts] " +
                                                    "WHERE [Account] IN " +
                                                        "(N'" + _ParentAccountForSeller.Trim().Replace("'", "''") + "'," +
                                                        "N'" + _PayedVATAccount.Trim().Replace("'", "''") + "'," +
                                                        "N'" + _IncomesAccountForFreeAccept.Trim().Replace("'", "''") + "'," +
                                                        "N'" + _PayedExciseAccount.Trim().Replace("'", "''") + "'," +
                                                        "N'" + _IncomeTaxAccount.Trim().Replace("'", "''") + "'," +
                                                        "N'" + _IncomeTaxExpenseAccount.Trim().Replace("'", "''") + "'," +
                                                        "N'" + _AccumulatedPensionAccount.Trim().Replace("'", "''") + "'," +
                                                        "N'" + _AccumulatedPensionExpenseAccount.Trim().Replace("'", "''") + "')",
                                                    TempDT,
                                                    ActiveDatabase.DBCeConnection,
                                                    ActiveDatabase.DBConnection,
                                                    ActiveDatabase.CommandTimeout,
                                                    ActiveDatabase.oCeTrans,
                                                    ActiveDatabase.oTrans
                                                    )
                )
            {
                // Uses the tool's error details, as the read failure in PrepareNewProperties does.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, // MyDORVOTRO_Tools error number
                                        "Can not get data!", // Error name string
                                        MyDORVOTRO_Tools.ErrorDescription, // MyDORVOTRO_Tools error description string
                                        MyDORVOTRO_Tools.ErrorCommand, // MyDORVOTRO_Tools SQL select string
                                        ErrorTypeENUM.ErrorType_Error, // Error type
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), // File name
                                        GetType().Name, // Class name
                                        "PrepareNewProperties", // Procedure or function name
                                        "JaldaDor", // Module name
                                        0
                                        );
                TempDT = null;
                // On failure the account codes have already been updated but none of their IDs
                // have.
                return false;
            }
            // Each returned row is matched back to its code by exact text. If two options hold the
            // same code, both IDs are set from the same row.
            foreach (DataRow CurrDataRow in TempDT.Rows)
            {
                // The parent account's ID is also copied to the saved ID, keeping the saved code
                // and saved ID pair in step with the freshly configured account.
                if (CurrDataRow["Account"].ToString() == _ParentAccountForSeller) { _OA_ParentAccountForSellerID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["OA_AccountsID"].ToString()); _OA_ParentAccountForSellerIDSaved = _OA_ParentAccountForSellerID; }
                if (CurrDataRow["Account"].ToString() == _PayedVATAccount) { _OA_PayedVATAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["OA_AccountsID"].ToString()); }
                if (CurrDataRow["Account"].ToString() == _IncomesAccountForFreeAccept) { _OA_IncomesAccountForFreeAcceptID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["OA_AccountsID"].ToString()); }
                if (CurrDataRow["Account"].ToString() == _PayedExciseAccount) { _OA_PayedExciseAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["OA_AccountsID"].ToString()); }
                if (CurrDataRow["Account"].ToString() == _IncomeTaxAccount) { _OA_IncomeTaxAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["OA_AccountsID"].ToString()); }
                if (CurrDataRow["Account"].ToString() == _IncomeTaxExpenseAccount) { _OA_IncomeTaxExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["OA_AccountsID"].ToString()); }
                if (CurrDataRow["Account"].ToString() == _AccumulatedPensionAccount) { _OA_AccumulatedPensionAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["OA_AccountsID"].ToString()); }
                if (CurrDataRow["Account"].ToString() == _AccumulatedPensionExpenseAccount) { _OA_AccumulatedPensionExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(CurrDataRow["OA_AccountsID"].ToString()); }
            }
            // The lookup table is dropped once the IDs have been copied out.
            TempDT = null;

            // True means the option rows were read and the ID query ran, even if some codes
            // matched no account.
            return true;
        }

        /// <summary>
        /// Get new numeric document number
        /// </summary>
        /// <param name="DocumentDate"></param>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            // Numbering restarts each calendar year, so only the year of the given date is used.
            // The parameter hides the class's DocumentDate.
            int _BeginingYear = DocumentDate.Year;

            //
            //Get transaction type
            //
            if (!GetTransactionTypeForAcceptOperation())
            {
                // Without a transaction type, 0 is returned, and PrepareNewProperties stores it as
                // the document number.
                return 0;
            }

            // Finds the highest number among transactions of this type dated on or after January 1
            // of year Y and before January 1 of Y+1.
            string SQLString = "SELECT " +
                                    "MAX(NumericDocumentNumber) " +
                                "FROM [OA_Transactions] " +
                                "WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                                " AND [DocumentDate]>='" + _BeginingYear.ToString() + "-1-1' AND [DocumentDate]<'" + (_BeginingYear + 1).ToString() + "-1-1'";

            // The next number is that maximum plus one; for example, a year whose highest number
            // is 41 gives 42.
            int NumericDocumentNumber = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLString,
                                                                                        ActiveDatabase.DBCeConnection,
                                                                                        ActiveDatabase.DBConnection,
                                                                                        ActiveDatabase.CommandTimeout,
                                                                                        ActiveDatabase.oCeTrans,
                                                                                        ActiveDatabase.oTrans
                                                                                        ).ToString()
                                                                    ) + 1;

            // The number is only computed here, not reserved; nothing is written to
            // OA_Transactions.
            return NumericDocumentNumber;
        }

        /// <summary>
        /// Check is already existe numeric document number
        /// </summary>
        /// <param name="ExcludeOA_TransactionsID"></param>
        /// <param name="DocumentDate"></param>
        /// <param name="NumericDocumentNumber"></param>
        /// <returns></returns>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            // The duplicate check uses the same calendar-year window as
            // GetNewNumericDocumentNumber.
            int _BeginingYear = DocumentDate.Year;

            //
            //Get transaction type
            //
            if (!GetTransactionTypeForAcceptOperation())
            {
                // An unknown transaction type is reported as "no duplicate".
                return false;
            }

            // Counts transactions of this type in the same year whose DocumentNumber text equals
            // TransactionDocumentNumber, with null treated as an empty string and apostrophes
            // doubled. A nonzero ExcludeOA_TransactionsID leaves that transaction out, so a saved
            // document being edited does not count as its own duplicate.
            string SQLString = "SELECT " +
                                    "COUNT(*) AS CNT " +
                                "FROM [OA_Transactions] " +
                                "WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "'" +
                                    " AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                                    " AND [DocumentDate]>='" + _BeginingYear.ToString() + "-1-1' AND [DocumentDate]<'" + (_BeginingYear + 1).ToString() + "-1-1'" +
                                    (ExcludeOA_TransactionsID != 0 ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");

            // The count comes back through GetValue and is turned into an integer by GetIntValue.
            int RecordCount = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLString,
                                                                            ActiveDatabase.DBCeConnection,
                                                                            ActiveDatabase.DBConnection,
                                                                            ActiveDatabase.CommandTimeout,
                                                                            ActiveDatabase.oCeTrans,
                                                                            ActiveDatabase.oTrans
                                                                            ).ToString()
                                                        );

            // Any count above zero means another transaction in that year and type already uses
            // the number.
            if (RecordCount > 0)
            {
                return true;
            }

            return false;
        }
    }
}
