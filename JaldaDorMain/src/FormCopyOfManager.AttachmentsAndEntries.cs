/*
 * Copies rows from the OM database into OA tables: binary documents from three attachment tables,
 * profit-and-loss categories, managerial entries and entries. Each Fill_ method sets a progress
 * label, gets the name of the OM-ID column on the target table from AddOMTableIDField2OATable, and
 * refills the shared _columnMappings field with pairs of source and target column names. It then
 * passes a list of SpecialActions callbacks to CopyTableOM2OA. Those callbacks rewrite the OM
 * source DataTable in place: they turn OM IDs into OA IDs, add derived or constant columns, fill
 * nulls with defaults and drop rows. Fill_Entries also merges start-balance rows into the source,
 * and after the copy it writes cost-centre and MainEntryID corrections back to SQL.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        /// <summary>
        /// Every Fill_ method follows the same pattern and returns false only when CopyTableOM2OA
        /// fails. Because _columnMappings is a single field that is cleared and refilled on each
        /// call, these methods must run one after another and never overlap.
        /// </summary>
        private bool Fill_BinaryDocumentsFromPersonAttachments(string omTableName, string oaTableName) {
            // The label text shows the step number out of 120; this table is step 104.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 104/120");
            string oA_Transaction_OM_Table_ID_FieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            // Each pair is the OM source column and then the OA target column; the first pair
            // carries the OM row ID into the OM-ID column named by AddOMTableIDField2OATable.
            _columnMappings.Clear();
            _columnMappings.Add(new[] { "HR_PersonAttachmentsID", oA_Transaction_OM_Table_ID_FieldName });
            _columnMappings.Add(new[] { "AttachmentImage", "Image" });
            // No AttacheType column exists in the source; SpecialActionsForPersonAttachmentDecrypt
            // adds it before the copy, so removing that action leaves this mapping without a
            // source column.
            _columnMappings.Add(new[] { "AttacheType", "Type" });
            _columnMappings.Add(new[] { "Comment", "Comment" });
            _columnMappings.Add(new[] { "PersonsID", "OA_DebitorCreditorID" });

            List<SpecialActions> specialAction = new List<SpecialActions>();

            specialAction.Add(SpecialActionsForBinaryDocumentsComment);
            specialAction.Add(SpecialActionsForBinaryDocumentsPersonsID);
            specialAction.Add(SpecialActionsForPersonAttachmentDecrypt);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialAction, false)) return false;
            return true;
        }
        private void SpecialActionsForPersonAttachmentDecrypt(DataTable omSourceTable) {
            AttachmentDecrypt(omSourceTable, "AttachmentImage");
        }
        private void SpecialActionsForBinaryDocumentsComment(DataTable omSourceTable) {
            foreach (DataRow row in omSourceTable.Rows) {
                // The attachment's Name is appended to its comment. A DBNull Comment adds nothing,
                // so a row with no comment and the name "scan" becomes "; scan".
                row["Comment"] = row["Comment"] + "; " + row["Name"];
            }
        }
        private void SpecialActionsForBinaryDocumentsPersonsID(DataTable omSourceTable) {
            // Replaces the HR_Persons IDs in PersonsID with the matching OA_DebitorCreditor IDs,
            // so the mapped OA_DebitorCreditorID refers to OA rows.
            MakeIDSynchronisation("HR_Persons", "OA_DebitorCreditor", "HR_PersonsID", "OA_DebitorCreditorID", omSourceTable, "PersonsID");
        }

        /// <summary>
        /// Same pattern as the person attachments. Here each document is linked to its
        /// accept-the-goods operation through OA_TransactionsID.
        /// </summary>
        private bool Fill_BinaryDocumentsFromAcceptTheGoodsAttachDocs(string omTableName, string oaTableName) {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 103/120");
            string oA_Transaction_OM_Table_ID_FieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new[] { "SAP_AcceptTheGoodsAttachDocsID", oA_Transaction_OM_Table_ID_FieldName });
            _columnMappings.Add(new[] { "AttachDocument", "Image" });
            _columnMappings.Add(new[] { "AttacheType", "Type" });
            _columnMappings.Add(new[] { "Comment", "Comment" });
            _columnMappings.Add(new[] { "SAP_AcceptTheGoodsOperationsID", "OA_TransactionsID" });

            List<SpecialActions> specialAction = new List<SpecialActions>();

            specialAction.Add(SpecialActionsForBinaryDocumentsAcceptTheGoodsOperationsID);
            specialAction.Add(SpecialActionsForAcceptTheGoodsAttachmentDecrypt);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialAction, false)) return false;
            return true;
        }

        private void SpecialActionsForAcceptTheGoodsAttachmentDecrypt(DataTable omSourceTable) {
            AttachmentDecrypt(omSourceTable, "AttachDocument");
        }
        private void SpecialActionsForBinaryDocumentsAcceptTheGoodsOperationsID(DataTable omSourceTable) {
            // The OM operation ID is translated to the OA_Transactions ID in place, in the same
            // column that the mapping sends to OA_TransactionsID.
            MakeIDSynchronisation("SAP_AcceptTheGoodsOperations", "OA_Transactions", "SAP_AcceptTheGoodsOperationsID", "OA_TransactionsID", omSourceTable, "SAP_AcceptTheGoodsOperationsID");
        }

        /// <summary>
        /// Same pattern for supply-the-goods attachments, step 102 of 120.
        /// </summary>
        private bool Fill_BinaryDocumentsFromSupplyTheGoodsAttachDocs(string omTableName, string oaTableName) {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 102/120");
            string oA_Transaction_OM_Table_ID_FieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new[] { "SAP_SupplyTheGoodsAttachDocsID", oA_Transaction_OM_Table_ID_FieldName });
            _columnMappings.Add(new[] { "AttachDocument", "Image" });
            _columnMappings.Add(new[] { "AttacheType", "Type" });
            _columnMappings.Add(new[] { "Comment", "Comment" });
            _columnMappings.Add(new[] { "SAP_SupplyTheGoodsOperationsID", "OA_TransactionsID" });

            List<SpecialActions> specialAction = new List<SpecialActions>();

            specialAction.Add(SpecialActionsForBinaryDocumentsSupplyTheGoodsOperationsID);
            specialAction.Add(SpecialActionsForSupplyTheGoodsAttachmentDecrypt);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialAction, false)) return false;
            return true;
        }
        private void SpecialActionsForSupplyTheGoodsAttachmentDecrypt(DataTable omSourceTable) {
            AttachmentDecrypt(omSourceTable, "AttachDocument");
        }
        /// <summary>
        /// Unpacks each stored attachment blob. The blob is read as a PropertyBag; its "obj" value
        /// replaces the blob, and the file extension of its "Name" value goes into a new
        /// AttacheType column. For example, a Name of "invoice.pdf" gives ".pdf", including the
        /// dot.
        /// </summary>
        private void AttachmentDecrypt(DataTable omSourceTable, string omFieldName)
        {
            // DataTable.Columns.Add throws if AttacheType already exists, so this action may run
            // only once per source table.
            omSourceTable.Columns.Add("AttacheType", typeof (string));
            // Rows whose blob is null are skipped, and their AttacheType stays null.
            foreach (DataRow row in omSourceTable.Select("[" + omFieldName + "] IS NOT NULL"))
            {
                PropertyBag binDoc = new PropertyBag((byte[])row[omFieldName]);
                string attacheType = Path.GetExtension(binDoc.ReadValue("Name", null).ToString());
                object obj = binDoc.ReadValue("obj", null);

                // The column keeps its original byte[] type, so this assignment relies on "obj"
                // holding a value that fits that column.
                row[omFieldName] = obj;
                row["AttacheType"] = attacheType;
            }
        }

        private void SpecialActionsForBinaryDocumentsSupplyTheGoodsOperationsID(DataTable omSourceTable) {
            MakeIDSynchronisation("SAP_SupplyTheGoodsOperations", "OA_Transactions", "SAP_SupplyTheGoodsOperationsID", "OA_TransactionsID", omSourceTable, "SAP_SupplyTheGoodsOperationsID");
        }

        /// <summary>
        /// Copies profit-and-loss categories into OA_ProfitAndLossCategories. ParentID, Level and
        /// Leaf do not exist in the source;
        /// SpecialActionsForProfitAndLossCategoriesAdditionalFields creates them.
        /// </summary>
        private bool Fill_ProfitAndLossCategories(string omTableName, string oaTableName) {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 101/120");
            string oA_Transaction_OM_Table_ID_FieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new[] { "GJ_AccountsForPLID", oA_Transaction_OM_Table_ID_FieldName });
            _columnMappings.Add(new[] { "AccountsID", "OA_AccountsID" });
            _columnMappings.Add(new[] { "ParentID", "ParentID" });
            _columnMappings.Add(new[] { "Level", "Level" });
            _columnMappings.Add(new[] { "Leaf", "Leaf" });

            List<SpecialActions> specialAction = new List<SpecialActions>();

            specialAction.Add(SpecialActionsForAccountsID);
            specialAction.Add(SpecialActionsForProfitAndLossCategoriesAdditionalFields);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialAction, false)) return false;
            return true;
        }
        
        /// <summary>
        /// Links each category to a parent that has already been copied. The lookup finds the OA
        /// row whose OM-ID field equals the category's GJ_ProfitAndLossListID, and takes its ID and
        /// its Level plus one.
        /// </summary>
        private void SpecialActionsForProfitAndLossCategoriesAdditionalFields(DataTable omSourceTable) {
            omSourceTable.Columns.Add("ParentID"   , typeof(int));
            omSourceTable.Columns.Add("Level"      , typeof(int));
            // Leaf is an expression column with the constant "TRUE". Every row reads true, and the
            // column cannot be assigned per row.
            omSourceTable.Columns.Add("Leaf"       , typeof(bool), "TRUE");

            DataTable oaTable = new DataTable();

            // The target table is read as it stands now, so only parents that earlier steps have
            // already written to OA_ProfitAndLossCategories can be found.
            GetOATable(oaTable, "OA_ProfitAndLossCategories", "");

            foreach (DataRow omRow in omSourceTable.Select("GJ_ProfitAndLossListID IS NOT NULL"))
            {
                // A row with no matching OA parent keeps ParentID and Level null.
                if (oaTable.Select("OM_Table_ID_Field_GJ_ProfitAndLossListID = " + omRow["GJ_ProfitAndLossListID"]).Count() > 0) {
                    DataRow oaRow = oaTable.Select("OM_Table_ID_Field_GJ_ProfitAndLossListID = " + omRow["GJ_ProfitAndLossListID"])[0];
                    omRow["ParentID"] = oaRow["OA_ProfitAndLossCategoriesID"];
                    // For example, a parent stored with Level 2 gives this row Level 3.
                    omRow["Level"] = int.Parse(oaRow["Level"].ToString()) + 1;
                }
            }
        }

        /// <summary>
        /// Copies managerial entries (OMBdg rows) into an OA table at step 100 of 120. Item,
        /// account, transaction and currency IDs are translated to OA IDs by the special actions.
        /// </summary>
        private bool Fill_ManagerialEntries(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 100/120");
            string oA_Transaction_OM_Table_ID_FieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new[] { "OMBdgWhyID", oA_Transaction_OM_Table_ID_FieldName });
            _columnMappings.Add(new[] { "ItemsID", "OA_ItemsID" });
            _columnMappings.Add(new[] { "StockUnitsID", "OA_StockUnitsID" });
            _columnMappings.Add(new[] { "Item", "Item" });
            _columnMappings.Add(new[] { "AccountsID", "OA_AccountsID" });
            _columnMappings.Add(new[] { "Amount", "Amount" });
            _columnMappings.Add(new[] { "OMBdgAdvanceAccountID", "OA_TransactionsID" });
            _columnMappings.Add(new[] { "CurrenciesID", "OA_CurrenciesID" });
            

            List<SpecialActions> specialAction = new List<SpecialActions>();

            // The actions are listed in dependency order. Row removal comes first so that later
            // loops see no deleted rows. The AccountsID action reads the original
            // OMBdgAdvanceAccountID before the action after it overwrites that column with
            // OA_Transactions IDs.
            specialAction.Add(SpecialActionsForManagerialEntriesAmountISNotNull);
            specialAction.Add(SpecialActionsForManagerialEntriesItemsIDStockUnitsIDItem);
            specialAction.Add(SpecialActionsForManagerialEntriesAccountsID);
            specialAction.Add(SpecialActionsForManagerialEntriesOMBdgAdvanceAccountID);
            specialAction.Add(SpecialActionsForManagerialEntriesCurrenciesID);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialAction, false)) return false;
            return true;
        }

        /// <summary>
        /// Fills a missing AccountsID from the OMBdgAdvanceAccount row that the entry refers to,
        /// then translates all AccountsID values from OM_Accounts to OA_Accounts.
        /// </summary>
        private void SpecialActionsForManagerialEntriesAccountsID(DataTable omSourceTable) {
            DataTable omAdvanceTransactionsTable = new DataTable();
            GetOMTable(omAdvanceTransactionsTable, "OMBdgAdvanceAccount", "", null, null, false);

            // Only rows without an account are filled, and only when the advance-account row is
            // found; otherwise AccountsID stays null.
            foreach (DataRow omRow in omSourceTable.Select("AccountsID IS NULL"))
            {
                if (omAdvanceTransactionsTable.Select("OMBdgAdvanceAccountID = " + omRow["OMBdgAdvanceAccountID"].ToString()).Count() > 0) {
                    omRow["AccountsID"] = omAdvanceTransactionsTable.Select("OMBdgAdvanceAccountID = " + omRow["OMBdgAdvanceAccountID"].ToString())[0]["AccountsID"];
                }
            }

            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "AccountsID");
        }

        /// <summary>
        /// Gives every row the OA currency ID of the row whose Currency is 'GEL'. If no such row
        /// exists, every row gets 0 instead.
        /// </summary>
        private void SpecialActionsForManagerialEntriesCurrenciesID(DataTable omSourceTable) {
            DataTable oaCurrenciesTable = new DataTable();
            GetOATable(oaCurrenciesTable, "OA_Currencies", "");

            string oa_GEL_CurrencyID = "0";
            if (oaCurrenciesTable.Select("Currency = 'GEL'").Count() > 0) {
                oa_GEL_CurrencyID = oaCurrenciesTable.Select("Currency = 'GEL'")[0]["OA_CurrenciesID"].ToString();
            }
            //default value for all rows
            omSourceTable.Columns.Add("CurrenciesID", typeof(int), oa_GEL_CurrencyID);

        }

        /// <summary>
        /// Replaces each OM advance-account ID with the OA_Transactions ID that was stored against
        /// it in OM_Table_ID_Field_OMBdgAdvanceAccountID. Unmatched rows keep their OM value.
        /// </summary>
        private void SpecialActionsForManagerialEntriesOMBdgAdvanceAccountID(DataTable omSourceTable) {
            DataTable oaTransactionTable = new DataTable();
            GetOATable(oaTransactionTable, "OA_Transactions", "");

            foreach (DataRow omRow in omSourceTable.Rows)
            {
                if (oaTransactionTable.Select("OM_Table_ID_Field_OMBdgAdvanceAccountID = " + omRow["OMBdgAdvanceAccountID"].ToString()).Count() > 0) {
                    omRow["OMBdgAdvanceAccountID"] = oaTransactionTable.Select("OM_Table_ID_Field_OMBdgAdvanceAccountID = " + omRow["OMBdgAdvanceAccountID"].ToString())[0]["OA_TransactionsID"];
                }
            }
        }

        /// <summary>
        /// Drops entries whose Amount is null, zero or negative; for example, rows with 0 or -5 are
        /// removed.
        /// </summary>
        private void SpecialActionsForManagerialEntriesAmountISNotNull(DataTable omSourceTable) {
            foreach (DataRow omRow in omSourceTable.Select("Amount IS NULL OR Amount <= 0"))
            {
                omRow.Delete();
            }
            // AcceptChanges removes the deleted rows from the table. Without it, the later loops
            // over Rows would reach deleted rows, and reading their fields throws.
            omSourceTable.AcceptChanges();
        }
        /// <summary>
        /// Adds ItemsID, StockUnitsID and Item columns and fills them from the OA_Items row whose
        /// OM-ID field matches the entry's OMBdgWhyListID. Unmatched rows keep all three null.
        /// </summary>
        private void SpecialActionsForManagerialEntriesItemsIDStockUnitsIDItem(DataTable omSourceTable) {
            omSourceTable.Columns.Add("ItemsID", typeof(int));
            omSourceTable.Columns.Add("StockUnitsID", typeof(int));
            omSourceTable.Columns.Add("Item", typeof(string));

            DataTable oaItemsTable = new DataTable();

            GetOATable(oaItemsTable, "OA_Items", "");

            foreach (DataRow omRow in omSourceTable.Rows)
            {
                if (oaItemsTable.Select("OM_Table_ID_Field_OMBdgWhyListID = " + omRow["OMBdgWhyListID"]).Count() > 0) {
                    DataRow oaRow = oaItemsTable.Select("OM_Table_ID_Field_OMBdgWhyListID = " + omRow["OMBdgWhyListID"])[0];
                    omRow["ItemsID"] = oaRow["OA_ItemsID"];
                    omRow["StockUnitsID"] = oaRow["OA_StockUnitsID"];
                    omRow["Item"] = oaRow["Name"];
                }
            }
        }

        /// <summary>
        /// Creates an empty table with the given columns of OA_Transactions. SELECT TOP 0 ... INTO
        /// copies the column definitions without any rows. It returns true when the table is
        /// created or already exists, and false after showing the error.
        /// </summary>
        private bool CreateTempOATransactionTable(string oaTableName, string columnList)
        {
            using (SqlConnection cnn = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    cnn.Open();

                    // An existing table is left as it is, even if its columns differ from
                    // columnList.
                    if (SQLTableExists(cnn, _connectionDataOA.CommandTimeout, oaTableName)) return true;

                    using (SqlCommand cmd = new SqlCommand("SELECT TOP 0 " + columnList + " INTO " + oaTableName + " FROM OA_Transactions", cnn) {CommandTimeout = _connectionDataOA.CommandTimeout})
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                finally
                {
                    cnn.Close();
                }
            }
            return true;
        }



        /// <summary>
        /// Copies entries into an OA table, step 85 of 120. The source also receives the
        /// OM_StartBalance rows, so the target gets one OM-ID column for each of the two OM tables.
        /// </summary>
        private bool Fill_Entries(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 85/120");
            string oA_Transaction_OM_Table_ID_FieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            string oA_StartBalance_OM_Table_ID_FieldName = AddOMTableIDField2OATable("OM_StartBalance", oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new[] { "EntriesID", oA_Transaction_OM_Table_ID_FieldName });
            // Start-balance rows carry StartBalanceID and leave EntriesID empty; entry rows do the
            // opposite. Each OA row therefore keeps the ID of the OM table it came from.
            _columnMappings.Add(new[] { "StartBalanceID", oA_StartBalance_OM_Table_ID_FieldName });
            _columnMappings.Add(new[] { "AccountsID", "OA_AccountsID" });
            _columnMappings.Add(new[] { "AnalyticalFieldID", "OA_CashflowCategoriesID" });
            _columnMappings.Add(new[] { "Comment", "Comment" });
            _columnMappings.Add(new[] { "Amount", "Amount" });
            _columnMappings.Add(new[] { "Equivalent", "Equivalent" });
            _columnMappings.Add(new[] { "Equivalent2", "Equivalent2" });

            _columnMappings.Add(new[] { "Quantity", "Quantity" });
            _columnMappings.Add(new[] { "Stock", "Stock" });
            _columnMappings.Add(new[] { "StockAvailable", "StockAvailable" });

            _columnMappings.Add(new[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new[] { "MainEntry", "MainEntry" });

            _columnMappings.Add(new[] { "Rate", "Rate" });
            _columnMappings.Add(new[] { "Rate2", "Rate2" });

            _columnMappings.Add(new[] { "SequenceNumber", "SequenceNumber" });
            
            _columnMappings.Add(new[] { "StockUnitsID", "OA_StockUnitsID" });
            _columnMappings.Add(new[] { "Memorial", "Memorial" });
            _columnMappings.Add(new[] { "IsRateFixed", "IsRateFixed" });
            
            _columnMappings.Add(new[] { "InternalTurnOver", "InternalTurnOver" });
            _columnMappings.Add(new[] { "WarehousesID", "OA_CostCentreID" });
            _columnMappings.Add(new[] { "RelatedTransactionsID", "RelatedOA_TransactionsID" });
            _columnMappings.Add(new[] { "OA_CostUnitID", "OA_CostUnitID" });
            _columnMappings.Add(new[] { "MainEntryID", "MainEntryID" });
            _columnMappings.Add(new[] { "TransactionsID", "OA_TransactionsID" });
            _columnMappings.Add(new[] { "AmountCalculationType", "AmountCalculationType" });
            _columnMappings.Add(new[] { "IsReverseEntry", "IsReverseEntry" });

            List<SpecialActions> specialAction = new List<SpecialActions>();

            // Given this order, TransactionsID is translated to OA IDs before the start-balance
            // rows are merged in. Those rows already hold an OA transaction ID, so the translation
            // does not touch them. SpecialActionsForAccountRegisterCurrenciesIDIsNotNull sets
            // Rate, Rate2 and IsRateFixed before the actions that default those columns run.
            specialAction.Add(SpecialActionsForTransactionsID);
            specialAction.Add(SpecialActionsForMergedEntriesStartBalanceTables);
            specialAction.Add(SpecialActionsForAnalyticalFieldID);
            specialAction.Add(SpecialActionsForDebitCredit);
            specialAction.Add(SpecialActionsForStartBalanceIDIsNotNull);
            specialAction.Add(SpecialActionsForAccountRegisterCurrenciesIDIsNotNull);
            specialAction.Add(SpecialActionsForCurrenciesID);
            specialAction.Add(SpecialActionsForStock);
            specialAction.Add(SpecialActionsForMainEntry);
            specialAction.Add(SpecialActionsForRateRate2);
            specialAction.Add(SpecialActionsForStockUnitsID);
            specialAction.Add(SpecialActionsForIsRateFixed);
            specialAction.Add(SpecialActionsForInternalTurnOver);
            specialAction.Add(SpecialActionsForCostCentreIDForEntries);
            specialAction.Add(SpecialActionsForRelatedTransactionsID);
            specialAction.Add(SpecialActionsForAmountCalculationType);
            specialAction.Add(SpecialActionsForAccountsID);
            specialAction.Add(SpecialActionsForDefaultCostUnitID);

            // The corrections run only after a successful copy, because they update rows that the
            // copy has already written to the SQL table.
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialAction, true)) return false;

            //some corrections
            UpdateCostCentreIDs2SQLTable(oaTableName);
            UpdateMainEntryIDs(omTableName, oaTableName);
            return true;
        }

        /// <summary>
        /// Marks rows whose account's RelatedTable is 'ViewGJ_Commodity' with AmountCalculationType
        /// 0; all other rows keep null. The Select below depends on GetFieldValueFromRelatedTable
        /// having produced the RelatedTableValue column.
        /// </summary>
        private void SpecialActionsForAmountCalculationType(DataTable omSourceTable) {
            GetFieldValueFromRelatedTable(omSourceTable, "RelatedTableValue", "OM_Accounts", "EntriesID", "AccountsID", "AccountsID", "RelatedTable");
            omSourceTable.Columns.Add("AmountCalculationType", typeof(int));
            foreach (DataRow omRow in omSourceTable.Select("RelatedTableValue = 'ViewGJ_Commodity'"))
            {
                omRow["AmountCalculationType"] = 0;
            }
        }

        /// <summary>
        /// For accounts kept in a register currency, the entry is restated in that currency. Amount
        /// comes from the register-currency debit or credit, and the rates are derived from the
        /// equivalents.
        /// </summary>
        private void SpecialActionsForAccountRegisterCurrenciesIDIsNotNull(DataTable omSourceTable) {
            DataTable omAccountsTable = new DataTable();
            GetOMTable(omAccountsTable, "OM_Accounts", "", null, null, false);

            foreach (DataRow omRow in omSourceTable.Select("AccountRegisterCurrenciesID > 0"))
            {
                // Entries without an account are skipped. For the rest, OM_Accounts must contain a
                // row with that AccountsID, because indexing [0] on an empty result throws.
                if (omRow["AccountsID"].ToString() == "") continue;
                DataRow accountRow = omAccountsTable.Select("AccountsID = " + omRow["AccountsID"])[0];

                // The currency is switched only when the account's CurrencyCategory is "3" and the
                // account's register currency equals the entry's.
                if (accountRow["CurrencyCategory"].ToString() != "3" || accountRow["AccountRegisterCurrenciesID"].ToString() != omRow["AccountRegisterCurrenciesID"].ToString()) continue;

                omRow["CurrenciesID"] = omRow["AccountRegisterCurrenciesID"];

                // If both the debit and the credit are empty or 0, Amount becomes 0. Otherwise a
                // non-zero debit wins, and a credit is stored as negative: a credit of 50 gives
                // Amount -50.
                if ((omRow["DebitAccountRegisterCurrency"].ToString() == "" || double.Parse(omRow["DebitAccountRegisterCurrency"].ToString()) == 0) &&
                    (omRow["CreditAccountRegisterCurrency"].ToString() == "" || double.Parse(omRow["CreditAccountRegisterCurrency"].ToString()) == 0))
                {
                    //Both values is null or 0;
                    omRow["Amount"] = 0;
                }
                else if (omRow["DebitAccountRegisterCurrency"].ToString() != "" && double.Parse(omRow["DebitAccountRegisterCurrency"].ToString()) != 0)
                {
                    omRow["Amount"] = omRow["DebitAccountRegisterCurrency"];
                }
                else if (omRow["CreditAccountRegisterCurrency"].ToString() != "" && double.Parse(omRow["CreditAccountRegisterCurrency"].ToString()) != 0)
                {
                    omRow["Amount"] = -1 * double.Parse(omRow["CreditAccountRegisterCurrency"].ToString());
                }
                else if (omRow["DebitAccountRegisterCurrency"].ToString() == "" && double.Parse(omRow["DebitAccountRegisterCurrency"].ToString()) == 0 &&
                         omRow["CreditAccountRegisterCurrency"].ToString() == "" && double.Parse(omRow["CreditAccountRegisterCurrency"].ToString()) == 0)
                {
                    //Both values is null or 0;
                    omRow["Amount"] = 0;
                }
              
                // The rate is fixed and computed as equivalent divided by amount, rounded to 8
                // decimals. For example, Amount 100 and Equivalent 270 give Rate 2.7. When Amount
                // is 0 the rates are left as they were, to avoid dividing by zero.
                omRow["IsRateFixed"] = true;
                if (double.Parse(omRow["Amount"].ToString()) != 0) {
                    omRow["rate"] = Math.Round((double.Parse(omRow["Equivalent"].ToString()) / double.Parse(omRow["Amount"].ToString())), 8, MidpointRounding.AwayFromZero);
                    omRow["rate2"] = Math.Round((double.Parse(omRow["Equivalent2"].ToString()) / double.Parse(omRow["Amount"].ToString())), 8, MidpointRounding.AwayFromZero);
                }
            }
        }

        /// <summary>
        /// Every row gets cost unit 1 through a constant expression column.
        /// </summary>
        private void SpecialActionsForDefaultCostUnitID(DataTable omSourceTable) {
            omSourceTable.Columns.Add("OA_CostUnitID", typeof(int), "1");
        }

        /// <summary>
        /// A null CreditStock is replaced with 0.
        /// </summary>
        private void SpecialActionsForStock(DataTable omSourceTable) {
            foreach (DataRow omRow in omSourceTable.Select("CreditStock IS NULL"))
            {
                omRow["CreditStock"] = 0;
            }
        }
        private void SpecialActionsForIsRateFixed(DataTable omSourceTable) {
            foreach (DataRow omRow in omSourceTable.Select("IsRateFixed IS NULL"))
            {
                omRow["IsRateFixed"] = false;
            }
        }
        /// <summary>
        /// Null rates are set to 0, and rates of 1E+29 or more are reset to 0. For example, a Rate
        /// of 5E+30 becomes 0.
        /// </summary>
        private void SpecialActionsForRateRate2(DataTable omSourceTable) {
            foreach (DataRow omRow in omSourceTable.Select("Rate IS NULL"))
            {
                omRow["Rate"] = 0;
            }
            foreach (DataRow omRow in omSourceTable.Select("Rate2 IS NULL"))
            {
                omRow["Rate2"] = false;
            }
            foreach (DataRow omRow in omSourceTable.Select("Rate >= 1E+29"))
            {
                // The string "0" is converted to the column's type when it is stored.
                omRow["Rate"] = "0";
            }
            foreach (DataRow omRow in omSourceTable.Select("Rate2 >= 1E+29"))
            {
                omRow["Rate2"] = "0";
            }
        }
        /// <summary>
        /// A null MainEntry becomes false.
        /// </summary>
        private void SpecialActionsForMainEntry(DataTable omSourceTable) {
            foreach (DataRow omRow in omSourceTable.Select("MainEntry IS NULL"))
            {
                omRow["MainEntry"] = false;
            }
        }
        /// <summary>
        /// Start-balance rows supply their amounts from balance columns that came in through the
        /// merge. Quantity, Stock and StockAvailable all take the same StockBalance value.
        /// </summary>
        private void SpecialActionsForStartBalanceIDIsNotNull(DataTable omSourceTable) {
            foreach (DataRow omRow in omSourceTable.Select("StartBalanceID IS NOT NULL"))
            {
                omRow["Amount"] = omRow["BookBalance"];
                omRow["Equivalent"] = omRow["EquivalentBalance"];
                omRow["Equivalent2"] = omRow["EquivalentBalance2"];
                omRow["Quantity"] = omRow["StockBalance"];
                omRow["Stock"] = omRow["StockBalance"];

                omRow["StockAvailable"] = omRow["StockBalance"];
            }
        }
        /// <summary>
        /// Appends every OM_StartBalance row to the entries source. MissingSchemaAction.Add brings
        /// in columns the entries table lacks, such as BookBalance. Each appended row is attached
        /// to the OA transaction that is flagged as the start balance.
        /// </summary>
        private void SpecialActionsForMergedEntriesStartBalanceTables(DataTable omSourceTable) {
            DataTable omStartBalanceTable = new DataTable();
            
            GetOMTable(omStartBalanceTable, "OM_StartBalance", "", null, null, false);
            
            // The ID is read once and shared by all start-balance rows.
            string isStartBalanceRowID = GetIsStartBalanceRowID();

            omStartBalanceTable.Columns.Add("TransactionsID", typeof (int));
            foreach (DataRow row in omStartBalanceTable.Rows)
            {
                row["TransactionsID"] = int.Parse(isStartBalanceRowID);
            }
            omSourceTable.Merge(omStartBalanceTable, false, MissingSchemaAction.Add);
        }

        /// <summary>
        /// Returns the ID of the first OA_Transactions row whose IsStartBalance is true. At least
        /// one such row must exist; otherwise indexing [0] throws.
        /// </summary>
        private string GetIsStartBalanceRowID() {
            DataTable oaTransactionsTable = new DataTable();
        
            GetOATable(oaTransactionsTable, "OA_Transactions", "");

            string isStartBalanceRowID = oaTransactionsTable.Select("IsStartBalance = 'True'")[0][GetOATableIDFiledName("OA_Transactions")].ToString();
            return isStartBalanceRowID;
        }

        /// <summary>
        /// Translates each row's TransactionsID to the OA_Transactions ID stored against it. Only
        /// OA rows that have an OM-ID are loaded. A row with no match gets DBNull rather than
        /// keeping its OM ID.
        /// </summary>
        private void SpecialActionsForTransactionsID(DataTable omSourceTable) {
            DataTable oaTransactionsTable = new DataTable();

            GetOATable(oaTransactionsTable, "OA_Transactions", "OM_Table_ID_Field_TransactionsID IS NOT NULL");

            foreach (DataRow omRow in omSourceTable.Rows)
            {
                if(oaTransactionsTable.Select("OM_Table_ID_Field_TransactionsID = " + omRow["TransactionsID"]).Count() > 0) {
                    DataRow oaRow = oaTransactionsTable.Select("OM_Table_ID_Field_TransactionsID = " + omRow["TransactionsID"])[0];
                    omRow["TransactionsID"] = oaRow["OA_TransactionsID"];
                } else {
                    omRow["TransactionsID"] = DBNull.Value;
                }
            }
        }
        /// <summary>
        /// A null InternalTurnOver becomes false.
        /// </summary>
        private void SpecialActionsForInternalTurnOver(DataTable omSourceTable) {
            foreach (DataRow omRow in omSourceTable.Select("InternalTurnOver IS NULL"))
            {
                omRow["InternalTurnOver"] = false;
            }
        }

        /// <summary>
        /// Computes the MainEntryID values that belong in the copied entries and writes them into
        /// the OA table, keyed by OA_EntriesID.
        /// </summary>
        private void UpdateMainEntryIDs(string omTableName, string oaTableName) {
            DataTable oaGeneratedMainEntriesTable = GenerateMainEntryIDs(omTableName, oaTableName, "EntriesID", "OA_EntriesID");
            UpdateMainEntryIDs2SQLTable(oaGeneratedMainEntriesTable, oaTableName, "OA_EntriesID");
        }
        /// <summary>
        /// Runs one parameterised UPDATE per row over a single open connection. The first failure
        /// shows the error and skips the remaining rows, while the updates already executed stay in
        /// place.
        /// </summary>
        private void UpdateMainEntryIDs2SQLTable(DataTable oaTable, string oaTableName, string oaTableIDFieldName) {
            string oaTransactionUpdateCommandTextTableEdition = "UPDATE " + oaTableName +
                                                                " SET MainEntryID = @MainEntryID WHERE " + oaTableIDFieldName + " = @" +
                                                                oaTableIDFieldName;

            using (SqlConnection oaCnn = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    oaCnn.Open();

                    foreach (DataRow oaRow in oaTable.Rows)
                    {
                        SqlCommand oaUpdateCommand = oaCnn.CreateCommand();
                        oaUpdateCommand.CommandText = oaTransactionUpdateCommandTextTableEdition;
                        oaUpdateCommand.CommandTimeout = _connectionDataOA.CommandTimeout;
                        oaUpdateCommand.Parameters.AddWithValue("@MainEntryID", oaRow["MainEntryID"]);
                        oaUpdateCommand.Parameters.AddWithValue("@" + oaTableIDFieldName, oaRow[oaTableIDFieldName]);
                        oaUpdateCommand.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    oaCnn.Close();
                }
            }
        }
        
        /// <summary>
        /// Delegates to OrganizeOATableSpecificIDs; the DataTable it returns must contain
        /// MainEntryID and the OA ID column that UpdateMainEntryIDs2SQLTable reads.
        /// </summary>
        private DataTable GenerateMainEntryIDs(string omTableName, string oaTableName, string omTableIDFieldName, string oaTableIDFieldName) {
            DataTable oaGeneratedMainEntriesTable = OrganizeOATableSpecificIDs(omTableName, oaTableName, omTableIDFieldName, oaTableIDFieldName, "MainEntryID", true);
            return oaGeneratedMainEntriesTable;
        }
        /// <summary>
        /// RelatedTransactionsID holds OM_Transactions IDs, and this call translates them to
        /// OA_Transactions IDs in place.
        /// </summary>
        private void SpecialActionsForRelatedTransactionsID(DataTable omSourceTable) {
            MakeIDSynchronisation("OM_Transactions", "OA_Transactions", "TransactionsID", "OA_TransactionsID", omSourceTable, "RelatedTransactionsID");
        }

        /// <summary>
        /// Sets the cost centre that is mapped from WarehousesID. Project and warehouse IDs are
        /// first translated to OA_CostCentre IDs. A row with neither value gets cost centre 1.
        /// </summary>
        private void SpecialActionsForCostCentreIDForEntries(DataTable omSourceTable) {
            DataTable omAccountTable = new DataTable();
            GetOMTable(omAccountTable, "OM_Accounts", "", null, null, false);

            MakeIDSynchronisation("OM_Projects", "OA_CostCentre", "ProjectsID", "OA_CostCentreID", omSourceTable, "ProjectsID");
            MakeIDSynchronisation("OM_Warehouses", "OA_CostCentre", "WarehousesID", "OA_CostCentreID", omSourceTable, "WarehousesID");

            foreach (DataRow omRow in omSourceTable.Rows)
            {
                if (omRow["WarehousesID"].ToString() == "" && omRow["ProjectsID"].ToString() == "") {
                    omRow["WarehousesID"] = 1;
                } else if (omRow["WarehousesID"].ToString() == "" && omRow["ProjectsID"].ToString() != "") {
                    if (omRow["AccountsID"].ToString() == "") {
                        omRow["WarehousesID"] = omRow["ProjectsID"];
                    } else if (omAccountTable.Select("AccountsID = " + omRow["AccountsID"])[0]["StockRegister"].ToString() == "0") {
                        omRow["WarehousesID"] = omRow["ProjectsID"];
                    } else {
                        omRow["WarehousesID"] = 1;
                    }
                }
            }
        }
    }
}
