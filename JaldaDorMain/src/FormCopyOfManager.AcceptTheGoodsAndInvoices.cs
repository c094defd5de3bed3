/*
 * Moves rows from OM source tables into OA tables for accepted-goods operations, invoices, start
 * parameters and item stock units. Each Fill_ method shows progress in the status bar and takes
 * the OA column that receives the OM row ID from AddOMTableIDField2OATable. It then rebuilds the
 * shared _columnMappings list of {source column, destination column} pairs, plus _columnTypes or
 * _duplicateFieldNames where needed, registers SpecialActions delegates and hands everything to
 * CopyTableOM2OA. The delegates reshape the OM source DataTable in place: they add looked-up or
 * computed columns, swap OM keys for OA keys, fill blanks from fallback columns and, for stock
 * units, replace rows. Accepted-goods operations go through OA_Transactions_Temp and are merged by
 * UpdateOATable, while the other three Fill_ methods copy straight into their OA table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Windows.Forms;


namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        //accept the goods operations header
        private bool Fill_TransactionsFromAcceptTheGoodsOperations(string omTableName, string oaTableName)
        {
            // The status text is the source and destination table names followed by a fixed
            // progress marker.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 72/120");
            string oaTemporaryIDFieldName; //custom field name


            //************************OMTable ---> OATable************************//

            //copy the correct rows and columns from the correct om table to the correct oa table
            oaTemporaryIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);


            // _columnMappings is a class field that every Fill_ method reuses, so it must be
            // cleared first or the previous table's pairs would be copied too. Each entry is {OM
            // source column, OA destination column}, and entry 0 must be the OM ID column because
            // later code skips index 0.
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "SAP_AcceptTheGoodsOperationsID", oaTemporaryIDFieldName });
            // SpecialActionsForTransactionTypesIDForAcceptTheGoodsOperations overwrites this
            // source column with an OA transaction type ID, which is why it lands in
            // OA_TransactionTypesID.
            _columnMappings.Add(new string[] { "Advance Order ID", "OA_TransactionTypesID" });
            _columnMappings.Add(new string[] { "Amount", "Amount" });
          
            // The same source Comment feeds both Comment and DocumentComment;
            // SpecialActionsForCommentComment2 replaces an empty Comment with Comment2 in the
            // source table.
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "Comment", "DocumentComment" });

            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new string[] { "DocumentNumber", "DocumentNumber" });
            _columnMappings.Add(new string[] { "DocumentNumberNumeric", "NumericDocumentNumber" });
            // OMPClientsID is mapped twice, to SupplierID here and to SellerID below, so both
            // destination columns receive the same source value.
            _columnMappings.Add(new string[] { "OMPClientsID", "SupplierID" });
            _columnMappings.Add(new string[] { "SupplierAddress", "SupplierAddress" });
            _columnMappings.Add(new string[] { "Receiver", "Receiver" });
            _columnMappings.Add(new string[] { "ReceiverAddress", "ReceiverAddress" });
            _columnMappings.Add(new string[] { "OMPClientsID", "SellerID" });
            _columnMappings.Add(new string[] { "Parent Account for Supplier", "OA_ParentAccountForSellerID" });
            _columnMappings.Add(new string[] { "RevenueAccForCommitmentDecreasingForFreeAcceptedGoods", "OA_IncomeAccountForFreeSupplyID" });
            _columnMappings.Add(new string[] { "PaymentDate", "DueDate" });
            _columnMappings.Add(new string[] { "HasEntries", "HasEntries" });
            // SpecialActionsForCostCentreIDFromWarehousesID rewrites WarehousesID in the source
            // table, and this mapping carries the result into OA_CostCentreID.
            _columnMappings.Add(new string[] { "WarehousesID", "OA_CostCentreID" });
            _columnMappings.Add(new string[] { "TransactionDate", "DocumentDate" });
            _columnMappings.Add(new string[] { "VAT Account Paid", "OA_PayedVATAccountID" });
            _columnMappings.Add(new string[] { "Customer_OMPVatTypesID", "OwnerVATType" });
            _columnMappings.Add(new string[] { "Supplier_OMPVatTypesID", "DebitorCreditorVATType" });
            _columnMappings.Add(new string[] { "Memorial", "Memorial" });
            _columnMappings.Add(new string[] { "UsersID", "OA_UsersID" });
            _columnMappings.Add(new string[] { "StatusOrderSupplierID", "OA_StatusID" });
            // RS_WAYBILL_ID and RS_WAYBILL_NUMBER are not source columns;
            // SpecialActionsForRSWAYBILLs adds and fills them on the source table.
            _columnMappings.Add(new string[] { "RS_WAYBILL_ID", "RS_Waybill_ID" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_NUMBER", "RS_Waybill_Number" });
            // DevenueDepartmentID and "Blank serial" are added to the source table by
            // SpecialActionsForRSVATs.
            _columnMappings.Add(new string[] { "DevenueDepartmentID", "RS_VAT_ID" });
            _columnMappings.Add(new string[] { "Blank serial", "RS_VAT_Number" });
            // Delay and PayedExciseAccountID are also columns that special actions add to the
            // source table.
            _columnMappings.Add(new string[] { "Delay", "Delay" });
            _columnMappings.Add(new string[] { "PayedExciseAccountID", "OA_PayedExciseAccountID" });
            // TransactionsID ends up in OM_Table_ID_Field_TransactionsID, the column UpdateOATable
            // later uses to match temp rows with OA rows.
            _columnMappings.Add(new string[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });

            // _columnTypes is also shared, so it is cleared as well; only Amount is given an
            // explicit type (decimal) for this copy.
            _columnTypes.Clear();
            _columnTypes.Add("Amount", typeof(decimal));

            //********************************copy table OM to OA************************//
            List<SpecialActions> specialActions = new List<SpecialActions>();
            // Each delegate receives the OM source DataTable and adds or rewrites the columns
            // named on the source side of the mappings above; they are kept in registration order
            // in this list.
            specialActions.Add(SpecialActionsForTransactionTypesIDForAcceptTheGoodsOperations);
            specialActions.Add(SpecialActionsForAcceptTheGoodsOperationsSupplierAddress);
            specialActions.Add(SpecialActionsForAcceptTheGoodsOperationsReceiver);
            specialActions.Add(SpecialActionsForAcceptTheGoodsOperationsReceiverAddress);
            specialActions.Add(SpecialActionsForCurrenciesID);
            specialActions.Add(SpecialActionsForHasEntries);
            specialActions.Add(SpecialActionsForDebitorCreditorIDFromOMPClients);
            specialActions.Add(SpecialActionsForParentAccountForSupplier);
            specialActions.Add(SpecialActionsForRevenueAccForCommitmentDecreasingForFreeAcceptedGoods);
            specialActions.Add(SpecialActionsForCostCentreIDFromWarehousesID);
            specialActions.Add(SpecialActionsForVATAccountPaid);
            specialActions.Add(SpecialActionsForCustomer_OMPVatTypesID);
            specialActions.Add(SpecialActionsForSupplier_OMPVatTypesID);
            specialActions.Add(SpecialActionsForUsersID);
            specialActions.Add(SpecialActionsForStatusOrderSupplierID);
            specialActions.Add(SpecialActionsForRSWAYBILLs);
            specialActions.Add(SpecialActionsForRSVATs);
            specialActions.Add(SpecialActionsForTransactionDelay);
            specialActions.Add(SpecialActionsForCommentComment2);
            specialActions.Add(SpecialActionsForPayedExciseAccountID);

            // Joins the destination names of every mapping except entry 0, the temporary ID field.
            // For example, the first names produced are
            // "OA_TransactionTypesID,Amount,Comment,DocumentComment".
            string oaTableColumnsNames = string.Join(",", _columnMappings.Where((item, index) => index > 0).Select(item => item[1]).ToList()); ;

            // The temp table is built from that name list; a false result stops the whole fill.
            if (!CreateTempOATransactionTable("OA_Transactions_Temp", oaTableColumnsNames))
            {
                return false;
            }

            // Because entry 0 was left out of the column list, this adds the OM ID column to the
            // temp table so the copy has a target for it; the returned name is not used.
            AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");

            // Rows are copied into the temp table rather than into oaTableName, so the OA table is
            // changed only through UpdateOATable below.
            if (!CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, _columnTypes, null, specialActions))
            {
                return false;
            }

            // The list holds every mapped destination column, including the temporary ID field,
            // except the match key OM_Table_ID_Field_TransactionsID.
            List<string> oaTable_FieldNamesToSyncWithTemporaryTable = new List<string>();
            oaTable_FieldNamesToSyncWithTemporaryTable.AddRange(_columnMappings.Where(item => item[1] != "OM_Table_ID_Field_TransactionsID").Select(item => item[1]).ToList());
            // The same column name is passed as the key for both tables, so OA rows and temp rows
            // are paired by the OM TransactionsID they carry; a false result aborts the fill.
            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", oaTable_FieldNamesToSyncWithTemporaryTable, "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID", true))
            {
                return false;
            }
            //oa_temp inserted/updated to oa
            return true;
        }

        /// <summary>
        /// Adds PayedExciseAccountID and looks up the OA_Accounts row whose Account text is '3360'.
        /// If one is found, its ID becomes the column's Expression, turning it into a computed
        /// constant: an ID of 57 gives Expression "57", so every row reads 57. Without a match the
        /// column stays an ordinary column with null in every row.
        /// </summary>
        private void SpecialActionsForPayedExciseAccountID(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("PayedExciseAccountID", typeof(int));
            DataTable tempTable = new DataTable();
            GetOATable(tempTable, "OA_Accounts", "Account = N'3360'");
            if (tempTable.Rows.Count > 0)
            {
                omSourceTable.Columns["PayedExciseAccountID"].Expression = tempTable.Rows[0]["OA_AccountsID"].ToString();
            }
        }

        /// <summary>
        /// Passes the OM and OA account tables with their key columns to MakeIDSynchronisation for
        /// this column; the same call pattern is repeated for the other account columns below.
        /// </summary>
        private void SpecialActionsForRevenueAccForCommitmentDecreasingForFreeAcceptedGoods(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "RevenueAccForCommitmentDecreasingForFreeAcceptedGoods");
        }

        /// <summary>
        /// Reads each supplier's Street from OMPClients, linked through OMPClientsID, into
        /// SupplierAddress, and LegalAddress into the extra column SupplierLegalAddress.
        /// </summary>
        private void SpecialActionsForAcceptTheGoodsOperationsSupplierAddress(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "SupplierAddress", "OMPClients", "SAP_AcceptTheGoodsOperationsID",
                "OMPClientsID", "OMPClientsID", "Street");
            GetFieldValueFromRelatedTable(omSourceTable, "SupplierLegalAddress", "OMPClients", "SAP_AcceptTheGoodsOperationsID",
                "OMPClientsID", "OMPClientsID", "LegalAddress");
            // This runs after both lookups, so any row with a null or empty street takes the legal
            // address; a row with neither keeps the legal address value, which may be null.
            foreach (DataRow sourceRow in omSourceTable.Select("SupplierAddress IS NULL OR SupplierAddress = ''"))
            {
                sourceRow["SupplierAddress"] = sourceRow["SupplierLegalAddress"];
            }
        }

        /// <summary>
        /// Requires a Comment2 column in the source table. A row whose Comment is null or "" takes
        /// Comment2, so Comment "" with Comment2 "x" becomes "x"; a non-empty Comment is left
        /// untouched.
        /// </summary>
        private void SpecialActionsForCommentComment2(DataTable omSourceTable)
        {
            foreach (DataRow sourceRow in omSourceTable.Select("Comment IS NULL OR Comment = ''"))
            {
                sourceRow["Comment"] = sourceRow["Comment2"];
            }
        }

        /// <summary>
        /// Same street-then-legal-address pattern as the supplier address, except the client is
        /// found through ReceiverID instead of OMPClientsID.
        /// </summary>
        private void SpecialActionsForAcceptTheGoodsOperationsReceiverAddress(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverAddress", "OMPClients", "SAP_AcceptTheGoodsOperationsID",
                "OMPClientsID", "ReceiverID", "Street");
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverLegalAddress", "OMPClients", "SAP_AcceptTheGoodsOperationsID",
                "OMPClientsID", "ReceiverID", "LegalAddress");
            foreach (DataRow sourceRow in omSourceTable.Select("ReceiverAddress IS NULL OR ReceiverAddress = ''"))
            {
                sourceRow["ReceiverAddress"] = sourceRow["ReceiverLegalAddress"];
            }

        }

        /// <summary>
        /// Fills Receiver with the Name of the OMPClients row that ReceiverID points to.
        /// </summary>
        private void SpecialActionsForAcceptTheGoodsOperationsReceiver(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "Receiver", "OMPClients", "SAP_AcceptTheGoodsOperationsID",
                "OMPClientsID", "ReceiverID", "Name");

        }

        /// <summary>
        /// Adds a bool Delay column and loads the whole OM_Transactions table once. Each row then
        /// takes false if its TransactionsID is empty or has no match, and otherwise takes true
        /// only when the first matching row's Delay parses to 1, so "1" gives true and "0" gives
        /// false. A non-numeric Delay in the matched row makes int.Parse throw.
        /// </summary>
        private void SpecialActionsForTransactionDelay(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("Delay", typeof(bool));
            DataTable tableCash = new DataTable();
            GetOMTable(tableCash, "OM_Transactions", string.Empty);
            foreach (DataRow sourceRow in omSourceTable.Rows)
            {
                if (sourceRow["TransactionsID"].ToString() == "")
                {
                    sourceRow["Delay"] = false;
                }
                else if (tableCash.Select("TransactionsID = " + sourceRow["TransactionsID"]).Count() > 0)
                {
                    sourceRow["Delay"] = int.Parse(tableCash.Select("TransactionsID = " +
                        sourceRow["TransactionsID"])[0]["Delay"].ToString()) == 1;
                }
                else
                {
                    sourceRow["Delay"] = false;
                }
            }

        }

        /// <summary>
        /// Builds a ", "-separated list of the non-empty TransactionsID values, such as "5, 9, 12",
        /// and passes it to DeleteOMTransactionIDsFromOATransactionTable. A table with no IDs
        /// yields an empty string.
        /// </summary>
        private void SpecialActionsForDeleteOMTransactionIDsFromOATransactionsTable(DataTable omSourceTable)
        {

            string transactionIDsForDeletion = string.Join(", ", omSourceTable.AsEnumerable().Where(
                item => item["TransactionsID"].ToString() != "").Select(r => r["TransactionsID"].ToString()));
            DeleteOMTransactionIDsFromOATransactionTable(transactionIDsForDeletion);
        }

        /// <summary>
        /// Fills null TransactionDate values with the start balance date.
        /// </summary>
        private void SpecialActionsForTransactionDateFromTransactionDate(DataTable omSourceTable)
        {
            SetTransactionDateNotNull(omSourceTable, "TransactionDate");
        }

        /// <summary>
        /// Takes the date from the first OA_Transactions row flagged IsStartBalance and writes it
        /// into every row where the named column is null. At least one flagged row must exist, or
        /// Rows[0] throws. Fill_TransactionsFromParameters writes such a row, with its
        /// TransactionDate set one day before StartDate.
        /// </summary>
        private void SetTransactionDateNotNull(DataTable omSourceTable, string omSourceTableTransactionDateFieldName)
        {
            DateTime transactionDate;
            //retrieve the start balance date
            DataTable tableCatch = new DataTable();
            GetOATable(tableCatch, "OA_Transactions", "IsStartBalance = 'True'");
            transactionDate = DateTime.Parse(tableCatch.Rows[0]["TransactionDate"].ToString());
            foreach (DataRow dataRow in omSourceTable.Select(omSourceTableTransactionDateFieldName + " IS NULL"))
            {
                dataRow[omSourceTableTransactionDateFieldName] = transactionDate;
            }
        }

        /// <summary>
        /// Adds DevenueDepartmentID and "Blank serial" and loads all of GJ_Vat, so the source table
        /// must already have a GJ_VatID column.
        /// </summary>
        private void SpecialActionsForRSVATs(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("DevenueDepartmentID", typeof(int));
            omSourceTable.Columns.Add("Blank serial", typeof(string));

            DataTable tableCatch = new DataTable();
            GetOMTable(tableCatch, "GJ_Vat", String.Empty);

            foreach (DataRow sourceRow in omSourceTable.Rows)
            {
                // Only rows with a non-empty GJ_VatID that matches a GJ_Vat row are filled; the
                // rest keep null in both new columns.
                if (!string.IsNullOrEmpty(sourceRow["GJ_VatID"].ToString()) &&
                    tableCatch.Select("GJ_VatID = '" + sourceRow["GJ_VatID"] + "'").Count() > 0)
                {
                    DataRow tableCatchRow = tableCatch.Select("GJ_VatID = '" + sourceRow["GJ_VatID"] + "'")[0];
                    // Both columns are set only when the matched DevenueDepartmentID is not blank.
                    // "Blank serial" joins serial and number with a space, so "AB" and "123"
                    // become "AB 123".
                    if (!string.IsNullOrWhiteSpace(tableCatchRow["DevenueDepartmentID"].ToString()))
                    {
                        sourceRow["DevenueDepartmentID"] = int.Parse(tableCatchRow["DevenueDepartmentID"].ToString());
                        sourceRow["Blank serial"] = tableCatchRow["Blank serial"] + " " + tableCatchRow["Blank number"];
                    }
                }
            }
        }

        /// <summary>
        /// Calls GenerateRSWAYBILLs with enableAdditionalFields left false. SpecialActionsForRSVATs
        /// adds "Blank serial" itself, and DataColumnCollection throws on a duplicate name if both
        /// were to add it to the same table.
        /// </summary>
        private void SpecialActionsForRSWAYBILLs(DataTable omSourceTable)
        {
            GenerateRSWAYBILLs(omSourceTable);
        }

        /// <summary>
        /// Adds the waybill columns, plus "Blank serial" when enableAdditionalFields is true, and
        /// loads all of SAP_InvoiceStandard.
        /// </summary>
        private void GenerateRSWAYBILLs(DataTable omSourceTable, bool enableAdditionalFields = false)
        {
            omSourceTable.Columns.Add("RS_WAYBILL_ID", typeof(int));
            omSourceTable.Columns.Add("RS_WAYBILL_NUMBER", typeof(string));
            if (enableAdditionalFields)
            {
                omSourceTable.Columns.Add("Blank serial", typeof(string));
            }

            DataTable tableCatch = new DataTable();
            GetOMTable(tableCatch, "SAP_InvoiceStandard", string.Empty);

            foreach (DataRow sourceRow in omSourceTable.Rows)
            {
                // A row is filled only when its SAP_InvoiceStandardID is non-empty and matches;
                // the first match supplies the waybill ID and number, and unmatched rows keep
                // null.
                if (!string.IsNullOrEmpty(sourceRow["SAP_InvoiceStandardID"].ToString()) &&
                    tableCatch.Select("SAP_InvoiceStandardID = '" + sourceRow["SAP_InvoiceStandardID"] + "'").Count() > 0)
                {
                    DataRow tableCatchRow = tableCatch.Select("SAP_InvoiceStandardID = '" + sourceRow["SAP_InvoiceStandardID"] + "'")[0];
                    sourceRow["RS_WAYBILL_ID"] = tableCatchRow["RS_WAYBILL_ID"];
                    sourceRow["RS_WAYBILL_NUMBER"] = tableCatchRow["RS_WAYBILL_NUMBER"];
                    if (enableAdditionalFields)
                    {
                        // Uses the same serial-space-number format as SpecialActionsForRSVATs.
                        sourceRow["Blank serial"] = tableCatchRow["Blank serial"] + " " + tableCatchRow["Blank number"];
                    }
                }
            }
        }

        /// <summary>
        /// Translates StatusOrderSupplierID using the StatusOrderSupplier and OA_Status tables and
        /// their ID columns.
        /// </summary>
        private void SpecialActionsForStatusOrderSupplierID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("StatusOrderSupplier", "OA_Status", "StatusOrderSupplierID", "OA_StatusID", omSourceTable, "StatusOrderSupplierID");
        }

        /// <summary>
        /// Supplier and customer VAT types both go through GenerateVatTypes, each with its own
        /// column name.
        /// </summary>
        private void SpecialActionsForSupplier_OMPVatTypesID(DataTable omSourceTable)
        {
            GenerateVatTypes(omSourceTable, "Supplier_OMPVatTypesID");
        }

        private void SpecialActionsForCustomer_OMPVatTypesID(DataTable omSourceTable)
        {
            GenerateVatTypes(omSourceTable, "Customer_OMPVatTypesID");
        }

        private void SpecialActionsForVATAccountPaid(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "VAT Account Paid");
        }

        private void SpecialActionsForCostCentreIDFromWarehousesID(DataTable omSourceTable)
        {
            // The default is applied after the synchronisation, so a value taken from OA
            // parameters is not passed through the OM-to-OA translation.
            MakeIDSynchronisation("OM_Warehouses", "OA_CostCentre", "WarehousesID", "OA_CostCentreID", omSourceTable, "WarehousesID");
            WarehousesIDIsNotNull(omSourceTable);
        }

        /// <summary>
        /// Writes the OA_Parameters default for OA_CostCentreID into every row whose WarehousesID
        /// is still null; rows that already have a value keep it.
        /// </summary>
        private void WarehousesIDIsNotNull(DataTable omSourceTable)
        {
            // retrieve parameters default value for cost centre
            DataTable tableCatch = new DataTable();
            GetOATable(tableCatch, "OA_Parameters", "");
            string defaultValueForCostCentreID = GetDefaultValueFromOAParameters("OA_CostCentreID");
            foreach (DataRow dataRow in omSourceTable.Select("WarehousesID IS NULL"))
            {
                dataRow["WarehousesID"] = defaultValueForCostCentreID;
            }
        }

        private void SpecialActionsForParentAccountForSupplier(DataTable omSourceTable)
        {
            // Same account translation as the other account columns, applied to "Parent Account
            // for Supplier".
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "Parent Account for Supplier");
        }

        private void SpecialActionsForTransactionTypesIDForAcceptTheGoodsOperations(DataTable omSourceTable)
        {
            // Uses "Advance Order ID" as the selector: its value decides which of the two GUIDs
            // picks the transaction type.
            GenerateTransactionTypesIDForGoodsOperations(omSourceTable, "Advance Order ID", "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9", "DBE6D069-453E-4DB5-A010-D528DD66227D");
        }

        private void GenerateTransactionTypesIDForGoodsOperations(DataTable omSourceTable, string omSourceTableField, string GUIDIf1, string GUIDElse)
        {
            // Adds OA_TransactionTypesID to the source table, but the looked-up ID is written back
            // into omSourceTableField, which the mapping then carries to OA_TransactionTypesID.
            omSourceTable.Columns.Add("OA_TransactionTypesID", typeof(int));
            //assigning value to this field we will get:
            // 1. when the value of the om field omSourceTableField will be 1 = 'Аванс';
            // 2. When the value of the  om field omSourceTableField is different from 1 = "Стоки.";" В наличност и по банка" 
            // values retrieving from OA_TransactionTypes by GUID field
            DataTable tableCatch = new DataTable();
            GetOATable(tableCatch, "OA_TransactionTypes", "");
            string transactionTypesID = "";
            foreach (DataRow sourceRow in omSourceTable.Rows)
            {
                // Only the text "1" selects GUIDIf1; any other value, including null (which prints
                // as ""), selects GUIDElse.
                if (sourceRow[omSourceTableField].ToString() == "1")
                {
                    if (tableCatch.Select("GUID = '" + GUIDIf1 + "'").Count() > 0)
                    {
                        transactionTypesID = tableCatch.Select("GUID = '" + GUIDIf1 +
                            "'")[0]["OA_TransactionTypesID"].ToString();
                    }
                }
                else
                {
                    if (tableCatch.Select("GUID = '" + GUIDElse + "'").Count() > 0)
                    {
                        transactionTypesID = tableCatch.Select("GUID = '" + GUIDElse +
                            "'")[0]["OA_TransactionTypesID"].ToString();
                    }
                }
                // The source field now holds the OA transaction type ID in place of the original
                // selector value.
                sourceRow[omSourceTableField] = transactionTypesID;
            }
        }

        //gj_invoice
        private bool Fill_TransactionsFromInvoice(string omTableName, string oaTableName)
        {
            // The invoice fill copies straight into oaTableName, with no temp table and no update
            // step.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 71/120");
            string oaTemporaryIDFieldName; //custom field name


            //************************OMTable ---> OATable************************//

            //copy the correct rows and columns from the correct om table to the correct oa table
            //omSourceTable --->  oaDestinationTable
            // from gj_InvoiceID --> OM_Table_ID_Field_TransactionsID
            //copy the values from omSourceTable:gj_InvoiceID to oaDestinationTable:OM_Table_ID_Field_TransactionsID
            //copy the values from omTable_gj_InvoiceID to oaTable_OM_Table_ID_Field_TransactionsID
            oaTemporaryIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            // Cleared for the same reason as in the accepted-goods fill; entry 0 maps GJ_InvoiceID
            // to the temporary ID field.
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "GJ_InvoiceID", oaTemporaryIDFieldName });
            _columnMappings.Add(new string[] { "Amount", "Amount" });
            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            // Date feeds both TransactionDate and DocumentDate, and further down PayerAccount,
            // SupplierBank and Comment each feed two destination columns as well.
            _columnMappings.Add(new string[] { "Date", "TransactionDate" });
            _columnMappings.Add(new string[] { "Date", "DocumentDate" });
            _columnMappings.Add(new string[] { "DocumentNumber", "DocumentNumber" });
            _columnMappings.Add(new string[] { "Payer", "ReceiverName" });
            _columnMappings.Add(new string[] { "PayerAccount", "ReceiverAccount" });
            _columnMappings.Add(new string[] { "PayerAddress", "ReceiverAddress" });
            _columnMappings.Add(new string[] { "ReceiverBankName", "ReceiverBankName" });
            _columnMappings.Add(new string[] { "PayerAccount", "ReceiverBankAccount" });
            _columnMappings.Add(new string[] { "PayerBank", "ReceiverBankCode" });
            // ReceiverCode, SupplierCode, Supplier, ReceiverBankName, OA_CostCentreID and
            // OA_TransactionTypesID are not original source columns; special actions listed below
            // add them.
            _columnMappings.Add(new string[] { "ReceiverCode", "ReceiverCode" });
            _columnMappings.Add(new string[] { "SupplierCode", "SupplierCode" });
            _columnMappings.Add(new string[] { "Supplier", "Supplier" });
            _columnMappings.Add(new string[] { "SupplierBank", "SupplierBankCode" });
            _columnMappings.Add(new string[] { "OA_CostCentreID", "OA_CostCentreID" });
            _columnMappings.Add(new string[] { "PayerID", "ReceiverID" });
            _columnMappings.Add(new string[] { "SupplierAccount", "SupplierBankAccount" });
            _columnMappings.Add(new string[] { "SupplierAddress", "SupplierAddress" });
            _columnMappings.Add(new string[] { "SupplierBank", "SupplierBankName" });
            _columnMappings.Add(new string[] { "SupplierID", "SupplierID" });
            _columnMappings.Add(new string[] { "NumericDocNumber", "NumericDocumentNumber" });
            _columnMappings.Add(new string[] { "Comment", "DocumentComment" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });

            // Only Amount gets an explicit type, decimal, as in the accepted-goods fill.
            _columnTypes.Clear();
            _columnTypes.Add("Amount", typeof(decimal));


            //********************************copy table OM to OA************************//
            List<SpecialActions> specialActions = new List<SpecialActions>();
            // The person actions come in a fixed order: SpecialActionsForPayerHR_PersonsID
            // translates the person ID first, and only then does
            // SpecialActionsForMergePayerIDPayerHR_PersonsID copy it over PayerID.
            specialActions.Add(SpecialActionsForCurrenciesID);
            specialActions.Add(SpecialActionsForInvoiceReceiverCode);
            specialActions.Add(SpecialActionsForInvoiceSupplierCode);
            specialActions.Add(SpecialActionsForInvoiceSupplier);
            specialActions.Add(SpecialActionsForInvoiceReceiverBankName);
            specialActions.Add(SpecialActionsForInvoiceCostCentre);
            specialActions.Add(SpecialActionsForPayerID);
            specialActions.Add(SpecialActionsForTransactionDateFromDate);
            specialActions.Add(SpecialActionsForPayerHR_PersonsID);
            specialActions.Add(SpecialActionsForMergePayerIDPayerHR_PersonsID);
            specialActions.Add(SpecialActionsForSupplierID);
            specialActions.Add(SpecialActionsForTransactionTypesIDForProformaInvoice);

            // Passes no duplicate-field map, so the copy is given only the mappings, types and
            // special actions.
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions))
            {
                return false;
            }

            return true;
        }
        private void SpecialActionsForInvoiceReceiverBankName(DataTable omSourceTable)
        {
            // Looks up the bank Name in OMPBanks by matching its Code against the row's PayerBank.
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverBankName", "OMPBanks", "GJ_InvoiceID", "Code", "PayerBank", "Name");
        }

        private void SpecialActionsForInvoiceSupplier(DataTable omSourceTable)
        {
            // Fills Supplier with the OMPClients Name of the row that SupplierID points to.
            GetFieldValueFromRelatedTable(omSourceTable, "Supplier", "OMPClients", "GJ_InvoiceID",
                "OMPClientsID", "SupplierID", "Name");

        }

        private void SpecialActionsForInvoiceCostCentre(DataTable omSourceTable)
        {
            // Added as an expression column with the constant "1", so every row reads 1 and the
            // column cannot be assigned row by row.
            omSourceTable.Columns.Add("OA_CostCentreID", typeof(int), "1");
        }

        private void SpecialActionsForInvoiceSupplierCode(DataTable omSourceTable)
        {
            // Fills SupplierCode with the OMPClients Code of the row that SupplierID points to.
            GetFieldValueFromRelatedTable(omSourceTable, "SupplierCode", "OMPClients", "GJ_InvoiceID",
                "OMPClientsID", "SupplierID", "Code");

        }

        private void SpecialActionsForInvoiceReceiverCode(DataTable omSourceTable)
        {
            // Fills ReceiverCode with the OMPClients Code of the client that PayerID points to.
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverCode", "OMPClients", "GJ_InvoiceID",
                "OMPClientsID", "PayerID", "Code");

        }

        private void SpecialActionsForTransactionTypesIDForProformaInvoice(DataTable omSourceTable)
        {
            // Every invoice row gets the single transaction type found by this GUID.
            GenerateTransactionTypesIDForOperations(omSourceTable, "34B0FE1C-94A0-4F47-8266-29FF87F10EE6");
        }

        /// <summary>
        /// The found ID becomes the Expression of the new column, so all rows share it. When the
        /// GUID is not found the expression is an empty string, which leaves an ordinary column
        /// whose values stay null.
        /// </summary>
        private void GenerateTransactionTypesIDForOperations(DataTable omSourceTable, string GUID)
        {
            string transactionTypesID = GetTransactionTypeID(GUID);
            omSourceTable.Columns.Add("OA_TransactionTypesID", typeof(int), transactionTypesID);
        }

        /// <summary>
        /// Loads all of OA_TransactionTypes and returns, as text, the ID of the first row whose
        /// GUID matches, or "" when none does.
        /// </summary>
        private string GetTransactionTypeID(string GUID)
        {
            DataTable tableCatch = new DataTable();
            GetOATable(tableCatch, "OA_TransactionTypes", "");
            string transactionTypesID = "";
            if (tableCatch.Select("GUID = '" + GUID + "'").Count() > 0)
            {
                transactionTypesID = tableCatch.Select("GUID = '" + GUID + "'")[0]["OA_TransactionTypesID"].ToString();
            }
            return transactionTypesID;
        }

        private void SpecialActionsForSupplierID(DataTable omSourceTable)
        {
            // Translates SupplierID using OMPClients and OA_DebitorCreditor and their ID columns.
            MakeIDSynchronisation("OMPClients", "OA_DebitorCreditor", "OMPClientsID", "OA_DebitorCreditorID", omSourceTable, "SupplierID");
        }


        /// <summary>
        /// Wherever PayerHR_PersonsID is set, it replaces PayerID, so a person reference takes
        /// precedence over a client reference; rows without one keep the PayerID from
        /// SpecialActionsForPayerID.
        /// </summary>
        private void SpecialActionsForMergePayerIDPayerHR_PersonsID(DataTable omSourceTable)
        {
            foreach (DataRow sourceRow in omSourceTable.Select("PayerHR_PersonsID IS NOT NULL"))
            {
                sourceRow["PayerID"] = sourceRow["PayerHR_PersonsID"];
            }
        }

        private void SpecialActionsForPayerHR_PersonsID(DataTable omSourceTable)
        {
            // Translates PayerHR_PersonsID using HR_Persons and OA_DebitorCreditor, so the merge
            // copies an OA ID rather than an OM one.
            MakeIDSynchronisation("HR_Persons", "OA_DebitorCreditor", "HR_PersonsID", "OA_DebitorCreditorID", omSourceTable, "PayerHR_PersonsID");
        }

        private void SpecialActionsForPayerID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OMPClients", "OA_DebitorCreditor", "OMPClientsID", "OA_DebitorCreditorID", omSourceTable, "PayerID");
        }

        /// <summary>
        /// Produces the OA_Transactions row flagged IsStartBalance that SetTransactionDateNotNull
        /// reads.
        /// </summary>
        private bool Fill_TransactionsFromParameters(string omTableName, string oaTableName)
        {
            // Sets the same kind of progress text as the other fills.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 69/120");
            string oaTemporaryIDFieldName; //custom field name


            //************************OMTable ---> OATable************************//

            //copy the correct rows and columns from the correct om table to the correct oa table
            oaTemporaryIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            // Only the ID, the start date (as TransactionDate) and the start-balance flag are
            // mapped.
            _columnMappings.Add(new string[] { "ParametersID", oaTemporaryIDFieldName });
            _columnMappings.Add(new string[] { "StartDate", "TransactionDate" });
            _columnMappings.Add(new string[] { "IsStartBalance", "IsStartBalance" });

            //********************************copy table OM to OA************************//
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForStartDate);
            specialActions.Add(SpecialActionsForIsStartBalance);

            // No type map and no duplicate map are passed, so only the mappings and special
            // actions shape this copy.
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions))
            {
                return false;
            }

            return true;
        }

        private void SpecialActionsForIsStartBalance(DataTable omSourceTable)
        {
            // A constant expression column, so every copied parameters row carries IsStartBalance
            // = True.
            omSourceTable.Columns.Add("IsStartBalance", typeof(bool), "True");
        }

        /// <summary>
        /// Only the first row's StartDate is moved back one day, so a StartDate of day N becomes
        /// day N-1; other rows are unchanged and an empty table is skipped. A null StartDate would
        /// make DateTime.Parse throw.
        /// </summary>
        private void SpecialActionsForStartDate(DataTable omSourceTable)
        {
            if (omSourceTable.Rows.Count > 0)
            {
                omSourceTable.Rows[0]["StartDate"] = DateTime.Parse(omSourceTable.Rows[0]["StartDate"].ToString()).AddDays(-1);
            }
        }

        private bool Fill_ItemStockUnits(string omTableName, string oaTableName)
        {
            // Item stock units are copied straight into oaTableName after the source rows have
            // been rebuilt by the special actions.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 68/120");
            string oaTemporaryIDFieldName; //custom field name


            //************************OMTable ---> OATable************************//

            //copy the correct rows and columns from the correct om table to the correct oa table
            oaTemporaryIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            // Measure feeds both Measure and StockRegisterRate, StockUnitsID becomes
            // RelatedOA_StockUnitsID and GJ_CommodityID becomes OA_ItemsID.
            _columnMappings.Add(new string[] { "StockRelationsID", oaTemporaryIDFieldName });
            _columnMappings.Add(new string[] { "Measure", "Measure" });
            _columnMappings.Add(new string[] { "Measure", "StockRegisterRate" });
            _columnMappings.Add(new string[] { "StockUnitsID", "RelatedOA_StockUnitsID" });
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            // _duplicateFieldNames is shared and is cleared before this fill names the
            // GJ_CommodityID,StockUnitsID column pair for the copy.
            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("GJ_CommodityID,StockUnitsID", true);

            //********************************copy table OM to OA************************//
            List<SpecialActions> specialActions = new List<SpecialActions>();
            // This first action deletes and renumbers source rows, so the actions after it work on
            // the rebuilt set.
            specialActions.Add(SpecialActionsForOA_ItemsIDFromStockUnitSystemsID);
            specialActions.Add(SpecialActionsForStockUnitsID);
            specialActions.Add(SpecialActionsForItemsIDFromCommodityID);
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, specialActions))
            {
                return false;
            }

            return true;
        }

        private void SpecialActionsForOA_ItemsIDFromStockUnitSystemsID(DataTable omSourceTable)
        {
            // Adds GJ_CommodityID and loads all of GJ_Commodity once, so it can be searched per
            // stock unit system.
            omSourceTable.Columns.Add("GJ_CommodityID", typeof(int));
            DataTable tableCatch = new DataTable();
            GetOMTable(tableCatch, "GJ_Commodity", "");
            Dictionary<int, List<Chain>> chains = new Dictionary<int, List<Chain>>();
            // GenerateChains gets a copy holding only rows with a StockUnitSystemsID and fills
            // chains, keyed by that ID. CopyToDataTable throws when no row qualifies, so at least
            // one row must have a stock unit system.
            GenerateChains(omSourceTable.Select("StockUnitSystemsID IS NOT NULL").CopyToDataTable(), chains);

            //go through the distinct stock unit systems
            foreach (DataRow relatedStockUnitRow in omSourceTable.DefaultView.ToTable(true, "StockUnitSystemsID").Rows)
            {
                // Rows without a stock unit system have no chain to collect.
                if (relatedStockUnitRow.IsNull("StockUnitSystemsID"))
                {
                    continue;
                }
                // The distinct system ID is put into the filter as a bare number, so the lookup is
                // a numeric comparison on GJ_Commodity.StockUnitSystemsID.
                DataRow[] foundItems = tableCatch.Select("StockUnitSystemsID = " + relatedStockUnitRow["StockUnitSystemsID"].ToString());
                // The chain list is fetched with the same ID parsed as int, so every non-null
                // distinct system value must exist as a key in chains.
                RelatedStockUnitDataCollector(omSourceTable, foundItems, chains[int.Parse(relatedStockUnitRow["StockUnitSystemsID"].ToString())]);
            }

            // Deletion comes after collection so the collector can still read the original rows;
            // afterwards only rows whose StockRelationsID is null remain.
            DeleteOldStockUnits(omSourceTable);

            // Numbering runs last so it covers exactly the rows left after deletion.
            FillStockUnitsIDs(omSourceTable);
        }

        /// <summary>
        /// Writes sequential numbers into the table's first column by position. currentId starts at
        /// 1 and is incremented before it is assigned, so three rows get 2, 3 and 4.
        /// </summary>
        private void FillStockUnitsIDs(DataTable omSourceTable)
        {
            int currentId = 1;
            foreach (DataRow item in omSourceTable.Rows)
            {
                item[0] = currentId += 1;
            }
        }

        /// <summary>
        /// Select returns an array, so rows can be deleted while iterating over it. AcceptChanges
        /// then removes them for good, which keeps later loops over Rows from reaching deleted
        /// rows, whose values cannot be read.
        /// </summary>
        private void DeleteOldStockUnits(DataTable omSourceTable)
        {
            //delete old stock unit systems IDs
            foreach (DataRow item in omSourceTable.Select("StockRelationsID IS NOT NULL"))
            {
                item.Delete();
            }

            omSourceTable.AcceptChanges();
        }
    }
}
