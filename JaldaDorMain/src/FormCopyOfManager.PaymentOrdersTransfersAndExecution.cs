/*
 * Copies payment orders, money transfers and production execution records from OM source tables
 * into OA_Transactions, with one Fill_ method for each source. Each Fill_ method refills the
 * shared _columnMappings list with source-to-target column pairs and creates the staging table
 * OA_Transactions_Temp from those target columns. It then passes the mappings and a list of
 * SpecialActions delegates to CopyTableOM2OA; each delegate takes the source DataTable and adds or
 * rewrites columns in it, mostly through related OM tables or MakeIDSynchronisation. The staged
 * rows are then written to the target by UpdateOATable, matched on
 * OM_Table_ID_Field_TransactionsID. Because _columnMappings and the staging table name are shared,
 * the Fill_ methods must run one after another, never interleaved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_FormCopy;
using GalmeBex;
using GalmeBex.Forms;
using GalmeBex.Objects;
using GalmeBex.Tools;
using DorvotroDTS;
using DORVOTRO_Controller;
using DORVOTRO_Controller.Classes;
using DORVOTRO_Controller.Interfaces;
using DORVOTRO_Controller.Interfaces.Base;
using DORVOTRO_Controller.Objects;
using DORVOTRO_Controller.Objects.Base;
using DORVOTRO_Controller.Tools;
using ClassBomReport = OA_BusinessObject.ClassBomReport;

namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        #region Fill_TransactionsFromPaymentOrders

        /// <summary>
        /// Заполнение OA_Transactions данными о платежных документах из таблицы OMPaymentOrders
        /// </summary>
        private bool Fill_TransactionsFromPaymentOrders(string omTableName, string oaTableName)
        {
            // Shows the source and target table pair in the status bar, together with this step's
            // fixed progress label.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". " + "81/120");
            // Ensures the target table has a column for the OM row ID and returns its name, which
            // becomes the target of the first mapping below.
            var OM_ID = AddOMTableIDField2OATable(omTableName, oaTableName);

            #region Сопоставление таблиц
            // _columnMappings is shared by every Fill_ method, so it is cleared before this
            // source's pairs are added; each entry is a two-element array holding the source
            // column, then the target column.
            _columnMappings.Clear();
            // The first pair is special: its target is the OM ID column, which is left out of the
            // staging column list below and is added by AddOMTableIDField2OATable instead.
            _columnMappings.Add(new[] { "PaymentOrdersID", OM_ID });
            _columnMappings.Add(new[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new[] { "Code", "PayerCode" });
            _columnMappings.Add(new[] { "Amount", "Amount" });
            _columnMappings.Add(new[] { "Comment", "Comment" });
            // The same source Comment feeds both Comment and DocumentComment.
            _columnMappings.Add(new[] { "Comment", "DocumentComment" });
            _columnMappings.Add(new[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new[] { "ProjectsID", "OA_CostCentreID" });
            _columnMappings.Add(new[] { "DeductFromAccount", "DebitAmountAccount" });
            _columnMappings.Add(new[] { "DeductFromOurAccount", "DebitTransfersAccount" });
            _columnMappings.Add(new[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new[] { "MediatorBank", "IntermediateBankName" });
            _columnMappings.Add(new[] { "MediatorBankSWIFT", "IntermediateBankSWIFT" });
            _columnMappings.Add(new[] { "Number", "DocumentNumber" });
            _columnMappings.Add(new[] { "Payer", "Payer" });
            _columnMappings.Add(new[] { "Currency", "Currency" });
            _columnMappings.Add(new[] { "DefaultUserAddress", "PayerAddress" });
            _columnMappings.Add(new[] { "PayerBankCode", "PayerBankCode" });
            _columnMappings.Add(new[] { "ReceiverBankSWIFT", "ReceiverBankSWIFT" });
            _columnMappings.Add(new[] { "PayerBank", "PayerBankName" });
            _columnMappings.Add(new[] { "PayerBankID", "PayerBankID" });
            _columnMappings.Add(new[] { "PayerID", "PayerID" });
            _columnMappings.Add(new[] { "PaymentDate", "DocumentDate" });
            _columnMappings.Add(new[] { "Receiver", "Receiver" });
            _columnMappings.Add(new[] { "ReceiverCode", "ReceiverCode" });
            _columnMappings.Add(new[] { "ReceiverAccount", "ReceiverBankAccount" });
            _columnMappings.Add(new[] { "ReceiverBank", "ReceiverBankName" });
            _columnMappings.Add(new[] { "ReceiverBankID", "ReceiverBankID" });
            _columnMappings.Add(new[] { "ReceiverID", "ReceiverID" });
            _columnMappings.Add(new[] { "PayerBankAccount", "PayerBankAccount" });
            _columnMappings.Add(new[] { "NumericDocNumber", "NumericDocumentNumber" });
            _columnMappings.Add(new[] { "MediatorBankServiceType", "IntermediateBankServiceType" });
            _columnMappings.Add(new[] { "BeneficiaryActualCountryCode", "CountryCode" });
            _columnMappings.Add(new[] { "BeneficiaryAddress", "ReceiverAddress" });
            _columnMappings.Add(new[] { "BeneficiaryCity", "City" });
            _columnMappings.Add(new[] { "BeneficiaryRegistrationCountryCode", "RegistrationCountryCode" });
            _columnMappings.Add(new[] { "RegReportingValue", "ReportingValue" });
            _columnMappings.Add(new[] { "Delay", "Delay" });
            _columnMappings.Add(new[] { "BankAccountsID", "BankAccountsID" });
            _columnMappings.Add(new[] { "ReceiverParentAccountsID", "ReceiverParentAccountsID" });
            // TransactionsID is copied into OM_Table_ID_Field_TransactionsID, which UpdateOATable
            // uses as the key to match staged rows to target rows.
            _columnMappings.Add(new[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });
            #endregion
            // Delegates handed to CopyTableOM2OA with the source DataTable; some add columns the
            // mappings read, such as HasEntries and ProjectsID. The code lookups for ReceiverCode
            // and PayerBankCode sit ahead of the actions that apply MakeIDSynchronisation to
            // ReceiverID and PayerBankID.
            var specialActionsList = new List<SpecialActions>
                                     {
                                         SpecialActionsForTransactionTypesIDForPaymentOrders,
                                         SpecialActionsForHasEntries,
                                         SpecialActionsForCostCentreIDFromTransactionIDProjectsID,
                                         SpecialActionsForPaymentOrdersCurrency,
                                         SpecialActionsForDefaultUserAddress,
                                         SpecialActionsForPaymentOrdersPayerBankCode,
                                         SpecialActionsForPayerBankID,
                                         SpecialActionsForPayerID,
                                         SpecialActionsForReceiverBankID,
                                         SpecialActionsForPaymentOrdersReceiverCode,
                                         SpecialActionsForReceiverIDForPaymentOrders,
                                         SpecialActionsForTransactionDelay,
                                         SpecialActionsForPaymentOrdersBankAccountsID,
                                         SpecialActionsForPaymentOrdersReceiverParentAccountsID
                                     };
           
            // Comma-separated target names with index 0 (the OM ID column) skipped; for the
            // mappings above the list starts OA_TransactionTypesID,PayerCode,Amount and ends with
            // OM_Table_ID_Field_TransactionsID.
            var columns = string.Join(",",_columnMappings.Where((item, index) => index > 0).Select(item => item[1]).ToList());
            // The staging table name is shared by all three Fill_ methods; a false result abandons
            // this source before anything is copied.
            if (!CreateTempOATransactionTable("OA_Transactions_Temp", columns))
                return false;
            // Adds the OM ID column to the staging table as well, since the column list above left
            // it out.
            OM_ID = AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");
            // Fills the staging table from the source using the mappings and special actions; on
            // failure the method returns before the target table is updated.
            if (!CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, null, null, specialActionsList))
                return false;
            var OA_ColumnList = new List<string>();
            // Every mapped target column except the matching key is updated; the key only locates
            // the row to change.
            OA_ColumnList.AddRange(_columnMappings.Where(item => item[1] != "OM_Table_ID_Field_TransactionsID").Select(item => item[1]).ToList());
            // Writes staged values into the target, matching OM_Table_ID_Field_TransactionsID in
            // both tables.
            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", OA_ColumnList, "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID"))
                return false;
            return true;
        }
     
        /// <summary>
        /// Fills ReceiverParentAccountsID from OM_Accounts through the Account and
        /// TransactionReceiverAccount columns and reads AccountsID; the transfers version of this
        /// action reads ParentID instead.
        /// </summary>
        private void SpecialActionsForPaymentOrdersReceiverParentAccountsID(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverParentAccountsID", "OM_Accounts", "PaymentOrdersID", "Account",
                                          "TransactionReceiverAccount", "AccountsID");
            // Translation to OA_Accounts runs on the same column, so it must follow the lookup
            // that puts an OM_Accounts value there.
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable,
                                  "ReceiverParentAccountsID");
        }


        /// <summary>
        /// The same two-step pattern on the payer side: a lookup through PayerBankAccount, then
        /// translation of BankAccountsID from OM_Accounts to OA_Accounts.
        /// </summary>
        private void SpecialActionsForPaymentOrdersBankAccountsID(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "BankAccountsID", "OM_Accounts", "PaymentOrdersID", "Account",
                                          "PayerBankAccount", "AccountsID");

            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable,
                                  "BankAccountsID");
        }

        /// <summary>
        /// Reads Code from OMPClients by matching ReceiverID to OMPClientsID, with PaymentOrdersID
        /// as the row key; it is listed before SpecialActionsForReceiverIDForPaymentOrders, which
        /// changes ReceiverID.
        /// </summary>
        private void SpecialActionsForPaymentOrdersReceiverCode(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable,"ReceiverCode", "OMPClients", "PaymentOrdersID", "OMPClientsID", "ReceiverID", "Code");
        }
       
        /// <summary>
        /// Reads Code from OMPBanks by matching PayerBankID to OMPBanksID, and fills PayerBankCode.
        /// </summary>
        private void SpecialActionsForPaymentOrdersPayerBankCode(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable,"PayerBankCode", "OMPBanks", "PaymentOrdersID", "OMPBanksID", "PayerBankID", "Code");
          
        }

        /// <summary>
        /// Fills the Currency text from OM_Currencies by CurrenciesID, with PaymentOrdersID as the
        /// row key.
        /// </summary>
        private void SpecialActionsForPaymentOrdersCurrency(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "Currency", "OM_Currencies","PaymentOrdersID", "CurrenciesID", "CurrenciesID", "Currency");
        }
    
        /// <summary>
        /// A receiver is either a person (HR_PersonsID set) or a client (HR_PersonsID null); each
        /// group's ReceiverID is translated against its own source table into OA_DebitorCreditor
        /// IDs and then copied back onto the source rows.
        /// </summary>
        private void SpecialActionsForReceiverIDForPaymentOrders(DataTable omSourceTable)
        {
            var hrTable = new DataTable();
            var omClients = new DataTable();
            // CopyToDataTable throws on an empty row set, so each split is made only when it has
            // rows; otherwise the empty DataTable created above is kept.
            if (omSourceTable.Select("HR_PersonsID IS NOT NULL").Count() > 0)
            {
                hrTable = omSourceTable.Select("HR_PersonsID IS NOT NULL").CopyToDataTable();
            }
            if(omSourceTable.Select("HR_PersonsID IS NULL").Count() > 0)
            {
                omClients = omSourceTable.Select("HR_PersonsID IS NULL").CopyToDataTable();
            }

            // Person receivers are translated from HR_Persons and client receivers from
            // OMPClients, both against OA_DebitorCreditor.
            MakeIDSynchronisation("HR_Persons", "OA_DebitorCreditor", "HR_PersonsID", "OA_DebitorCreditorID", hrTable, "ReceiverID");
            MakeIDSynchronisation("OMPClients", "OA_DebitorCreditor", "OMPClientsID", "OA_DebitorCreditorID", omClients, "ReceiverID");
            
            // Combines the two translated groups into one lookup table; with
            // MissingSchemaAction.Add the client rows keep their columns even when the person
            // table stayed empty and has none.
            var connectedTable = hrTable.Copy();
            connectedTable.Merge(omClients, false, MissingSchemaAction.Add);

            // Both groups are empty only when the source table has no rows, so there is nothing to
            // copy back.
            if (connectedTable.Rows.Count == 0)
                return;

            foreach (DataRow row in omSourceTable.Rows)
            {
                // Rows are matched back by PaymentOrdersID: a source row with PaymentOrdersID 7
                // takes the ReceiverID of the merged row whose PaymentOrdersID is 7, and a blank
                // translated ReceiverID leaves the source value as it is.
                DataRow findRow = connectedTable.AsEnumerable().FirstOrDefault(r => r.Field<int>("PaymentOrdersID") == row.Field<int>("PaymentOrdersID"));
                if (!string.IsNullOrWhiteSpace(findRow["ReceiverID"].ToString()))
                    row.SetField("ReceiverID", findRow.Field<int>("ReceiverID"));
            }
            
        }

        /// <summary>
        /// Translates PayerBankID between OMPBanks and OA_Banks IDs with MakeIDSynchronisation.
        /// </summary>
        private void SpecialActionsForPayerBankID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OMPBanks", "OA_Banks", "OMPBanksID", "OA_BanksID", omSourceTable, "PayerBankID");
        }

        private void SpecialActionsForTransactionTypesIDForPaymentOrders(DataTable omSourceTable)
        {
            // Payment orders pass their own fixed type GUID here; transfers pass a different one.
            GenerateTransactionTypesIDForOperations(omSourceTable, "229D16CA-96C9-4AB2-8BE9-C61FA8B724E6");
        }
        #endregion

        #region Fill_TransactionsFromTransfers

        /// <summary>
        /// Заполнение OA_Transactions данными о перемещениях ДС выписках из таблицы OMPTransfers
        /// </summary>
        private bool Fill_TransactionsFromTransfers(string omTableName, string oaTableName)
        {
            // Follows the same flow as payment orders, with OMPTransfers columns and its own set
            // of special actions.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". " + "80/120");
            var OM_ID = AddOMTableIDField2OATable(omTableName, oaTableName);

            #region Сопоставление таблиц
            _columnMappings.Clear();
            // OMPTransfersID pairs with the returned OM ID column name and is skipped when the
            // staging column list is built.
            _columnMappings.Add(new[] { "OMPTransfersID", OM_ID });
            _columnMappings.Add(new[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new[] { "Amount", "Amount" });
            _columnMappings.Add(new[] { "Comment", "Comment" });
            // Comment is fed to both targets; SpecialActionsForComment, in the list below,
            // prefixes DestinationCode to it.
            _columnMappings.Add(new[] { "Comment", "DocumentComment" });
            _columnMappings.Add(new[] { "DocDate", "DocumentDate" });
            _columnMappings.Add(new[] { "DocNumber", "DocumentNumber" });
            _columnMappings.Add(new[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new[] { "Memo", "AdditionalInfo" });
            _columnMappings.Add(new[] { "Receiver", "Receiver" });
            _columnMappings.Add(new[] { "ReceiverBankCode", "ReceiverBankCode" });
            _columnMappings.Add(new[] { "ReceiverAccount", "ReceiverBankAccount" });
            _columnMappings.Add(new[] { "ReceiverBank", "ReceiverBankName" });
            _columnMappings.Add(new[] { "ReceiverBankID", "ReceiverBankID" });
            _columnMappings.Add(new[] { "ProjectsID", "OA_CostCentreID" });
            _columnMappings.Add(new[] { "ReceiverCode", "ReceiverCode" });
            _columnMappings.Add(new[] { "ReceiverID", "ReceiverID" });
            // The sender fields of a transfer fill the Payer columns of OA_Transactions.
            _columnMappings.Add(new[] { "Sender", "Payer" });
            _columnMappings.Add(new[] { "SenderAccount", "PayerBankAccount" });
            _columnMappings.Add(new[] { "BankAccountsID", "BankAccountsID" });
            _columnMappings.Add(new[] { "SenderBank", "PayerBankName" });
            _columnMappings.Add(new[] { "SenderBankCode", "PayerBankCode" });
            _columnMappings.Add(new[] { "SenderBankID", "PayerBankID" });
            _columnMappings.Add(new[] { "SenderCode", "PayerCode" });
            _columnMappings.Add(new[] { "SenderID", "PayerID" });
            _columnMappings.Add(new[] { "ReceiverParentAccountsID", "ReceiverParentAccountsID" });
            _columnMappings.Add(new[] { "TreasuryCode", "TreasuryCode" });
            _columnMappings.Add(new[] { "NumericDocNumber", "NumericDocumentNumber" });
            // Sender2 and SenderCode2 fill the tax payer name and code.
            _columnMappings.Add(new[] { "Sender2", "TaxPayerName" });
            _columnMappings.Add(new[] { "SenderCode2", "TaxPayerCode" });
            _columnMappings.Add(new[] { "Currency", "Currency" });
            _columnMappings.Add(new[] { "Delay", "Delay" });
            _columnMappings.Add(new[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });
            #endregion
            // Several entries are shared with payment orders;
            // SpecialActionsForTransfersReceiverCode is listed before SpecialActionsForReceiverID,
            // which applies MakeIDSynchronisation to the ReceiverID the code lookup reads.
            var specialActionsList = new List<SpecialActions>
                                     {
                                         SpecialActionsForTransactionTypesIDForTransfers,
                                         SpecialActionsForHasEntries,
                                         SpecialActionsForComment,
                                         SpecialActionsForReceiverBankID,
                                         SpecialActionsForCostCentreIDFromTransactionIDProjectsID,
                                         SpecialActionsForTransfersReceiverCode,
                                         SpecialActionsForReceiverID,
                                         SpecialActionsForBankAccountsID,
                                         SpecialActionsForSenderBankID,
                                         SpecialActionsForSenderID,
                                         SpecialActionsForReceiverParentAccountsID,
                                        SpecialActionsForTransactionDelay
                                     };
            // Target names without the index 0 OM ID column, used to create the staging table.
            var columns = string.Join(",", _columnMappings.Where((item, index) => index > 0).Select(item => item[1]).ToList());
            if (!CreateTempOATransactionTable("OA_Transactions_Temp", columns))
                return false;
            // The OM ID column is added to the staging table separately, because the column list
            // skipped it.
            OM_ID = AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");
            if (!CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, null, null, specialActionsList))
                return false;
            var OA_ColumnList = new List<string>();
            // Leaves out only the matching key, so every other mapped column is overwritten in the
            // target.
            OA_ColumnList.AddRange(_columnMappings.Where(item => item[1] != "OM_Table_ID_Field_TransactionsID").Select(item => item[1]).ToList());
            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", OA_ColumnList, "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID"))
                return false;
            return true;
        }
       
        private void SpecialActionsForTransfersReceiverCode(DataTable omSourceTable)
        {
            // Reads Code from OMPClients by matching ReceiverID to OMPClientsID, with
            // OMPTransfersID as the row key.
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverCode", "OMPClients", "OMPTransfersID", "OMPClientsID", "ReceiverID", "Code");
        }

        /// <summary>
        /// Adds ProjectsID to the source and sets it from an OM_Entries row with the same
        /// TransactionsID; rows with no TransactionsID or no entries stay null at this point.
        /// </summary>
        private void SpecialActionsForCostCentreIDFromTransactionIDProjectsID(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("ProjectsID", typeof (int));
            var omEntries = new DataTable();
            GetOMTable(omEntries, "OM_Entries");
            foreach (DataRow row in omSourceTable.Select("TransactionsID IS NOT NULL"))
            {
              // The ID is concatenated into the filter expression, and only the first row Select
              // returns gives ProjectsID, even when several entries share the TransactionsID.
              if (omEntries.Select("TransactionsID = " + row["TransactionsID"]).Count() > 0)
                row["ProjectsID"] =  omEntries.Select("TransactionsID = " + row["TransactionsID"])[0]["ProjectsID"];
            }

            // Rows still without a project go through the default cost centre routine; any
            // ProjectsID still null after that is set to 1, so the column mapped to
            // OA_CostCentreID ends up with no nulls.
            SpecialActionsForCostCentreIDFromProjectsIDWithDefaultCostCentreID(omSourceTable);
            foreach (DataRow row in omSourceTable.Select("ProjectsID IS NULL"))
            {
                row["ProjectsID"] = 1;
            }

        }

        private void SpecialActionsForComment(DataTable omSourceTable)
        {
            // Prefixes the trimmed DestinationCode and a space to Comment; DestinationCode " A1 "
            // with Comment "rent" gives "A1 rent", and a null Comment gives "A1 ".
            foreach (DataRow row in omSourceTable.Select("DestinationCode IS NOT NULL AND DestinationCode <> ''"))
            {
                row["Comment"] = row["DestinationCode"].ToString().Trim() + " " + row["Comment"];
            }
        }

        private void SpecialActionsForReceiverParentAccountsID(DataTable omSourceTable)
        {
            // Transfers version: the lookup through TransactionReceiverAccount reads ParentID from
            // OM_Accounts, and the next line translates that value to OA_Accounts.
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverParentAccountsID", "OM_Accounts", "OMPTransfersID", "Account", "TransactionReceiverAccount", "ParentID");
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "ReceiverParentAccountsID");
        }

        private void SpecialActionsForHasEntries(DataTable omSourceTable)
        {
              // Adds HasEntries to the source; it is used by both payment orders and transfers.
              omSourceTable.Columns.Add("HasEntries", typeof (bool));

            var omEntries = new DataTable();
            GetOMTable(omEntries, "OM_Entries");

            foreach (DataRow row in omSourceTable.Rows)
            {
                // A DBNull TransactionsID converts to an empty string, so rows with no transaction
                // get false without querying OM_Entries.
                if (row["TransactionsID"].ToString() == "")
                    row["HasEntries"] = false;
                else if (omEntries.Select("TransactionsID = " + row["TransactionsID"]).Count() > 0)
                {
                    row["HasEntries"] = true;
                }
                else
                {
                    row["HasEntries"] = false;
                }
            }
        }

        private void SpecialActionsForSenderID(DataTable omSourceTable)
        {
            // Sender IDs are translated from OMPClients to OA_DebitorCreditor, like client
            // receivers.
            MakeIDSynchronisation("OMPClients", "OA_DebitorCreditor", "OMPClientsID", "OA_DebitorCreditorID", omSourceTable, "SenderID");
        }

        private void SpecialActionsForSenderBankID(DataTable omSourceTable)
        {
            // Translates SenderBankID between OMPBanks and OA_Banks IDs.
            MakeIDSynchronisation("OMPBanks", "OA_Banks", "OMPBanksID", "OA_BanksID", omSourceTable, "SenderBankID");
        }

        private void SpecialActionsForBankAccountsID(DataTable omSourceTable)
        {
            // A lookup through SenderBankAccount fills BankAccountsID from OM_Accounts, and the
            // next line translates it to OA_Accounts.
            GetFieldValueFromRelatedTable(omSourceTable, "BankAccountsID", "OM_Accounts", "OMPTransfersID", "Account", "SenderBankAccount", "AccountsID");
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "BankAccountsID");
        }

        private void SpecialActionsForReceiverID(DataTable omSourceTable)
        {
            // Treats every transfer receiver as an OMPClients ID, unlike payment orders, which
            // also allow HR_Persons.
            MakeIDSynchronisation("OMPClients", "OA_DebitorCreditor", "OMPClientsID", "OA_DebitorCreditorID", omSourceTable, "ReceiverID");
        }

        private void SpecialActionsForReceiverBankID(DataTable omSourceTable)
        {
            // Used by both payment orders and transfers, since both map ReceiverBankID.
            MakeIDSynchronisation("OMPBanks", "OA_Banks", "OMPBanksID", "OA_BanksID", omSourceTable, "ReceiverBankID");
        }

        private void SpecialActionsForTransactionTypesIDForTransfers(DataTable omSourceTable)
        {
            // Transfers pass their own fixed type GUID.
            GenerateTransactionTypesIDForOperations(omSourceTable, "1C4345B5-D0C3-448C-BF64-CA76E5E124EE");
        }
        #endregion
        #region Fill_TransactionsFromExecution

        /// <summary>
        /// Заполнение OA_Transactions данными об операциях выполнения производства из таблицы OMF_Execution
        /// </summary>
        private bool Fill_TransactionsFromExecution(string omTableName, string oaTableName)
        {
            // Follows the same flow as the other sources, but one execution row updates several
            // target transactions.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". " + "79/120");
            var OM_ID = AddOMTableIDField2OATable(omTableName, oaTableName);

            #region Сопоставление таблиц
            _columnMappings.Clear();
            // OMF_ExecutionID pairs with the OM ID column name and is skipped for the staging
            // columns.
            _columnMappings.Add(new[] { "OMF_ExecutionID", OM_ID });
            _columnMappings.Add(new[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new[] { "Comment", "Comment" });
            _columnMappings.Add(new[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new[] { "Date", "DocumentDate" });
            _columnMappings.Add(new[] { "DocumentNumber", "DocumentNumber" });
            // Done, handled by SpecialActionsForDone, fills HasEntries here instead of an
            // OM_Entries lookup.
            _columnMappings.Add(new[] { "Done", "HasEntries" });
            _columnMappings.Add(new[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new[] { "OMF_ExecutionOrderID", "OA_ManufacturingExecutionOrderID" });
            _columnMappings.Add(new[] { "OMF_PlanningOrdersID", "OA_ManufacturingPlanningOrderID" });
            _columnMappings.Add(new[] { "Quantity", "Quantity" });
            _columnMappings.Add(new[] { "StockUnitsID", "OA_StockUnitsID" });
            // For execution records the warehouse, not the project, supplies the cost centre.
            _columnMappings.Add(new[] { "WarehousesID", "OA_CostCentreID" });
            _columnMappings.Add(new[] { "LastUpdate", "LastUpdateDate" });
            _columnMappings.Add(new[] { "UsersID", "OA_UsersID" });

            // These five mapped columns are also added to OA_Transactions below, as INT columns
            // and one BIT column.
            _columnMappings.Add(new[] { "OMF_ExecutionIDFrom_OMF_ExecutionBomID", "OMF_ExecutionIDFrom_OMF_ExecutionBomID" });
            _columnMappings.Add(new[] { "OMF_ExecutionIDFrom_OMF_ExecutionDirExpencesID", "OMF_ExecutionIDFrom_OMF_ExecutionDirExpencesID" });
            _columnMappings.Add(new[] { "OMF_ExecutionIDFrom_OMF_ExecutionScrapID", "OMF_ExecutionIDFrom_OMF_ExecutionScrapID" });
            _columnMappings.Add(new[] { "OMF_ExecutionIDFrom_HR_WorkloadID", "OMF_ExecutionIDFrom_HR_WorkloadID" });
            _columnMappings.Add(new[] { "AdditionaIDFieldsWithNullValue", "AdditionaIDFieldsWithNullValue" });
            // The column list is taken before the five *TransactionsID mappings below are added,
            // so the staging table is created without them and they are added later as INT
            // columns.
            var columns = string.Join(",", _columnMappings.Where((item, index) => index > 0).Select(item => item[1]).ToList());
            // Each source row has five transaction ID columns (BOM, MOH, scrap, finished goods,
            // routings), each copied into its own key column.
            _columnMappings.Add(new[] { "BOMTransactionsID", "OM_Table_ID_Field_BOMTransactionsID" });
            _columnMappings.Add(new[] { "MOHTransactionsID", "OM_Table_ID_Field_MOHTransactionsID" });
            _columnMappings.Add(new[] { "ScrapTransactionsID", "OM_Table_ID_Field_ScrapTransactionsID" });
            _columnMappings.Add(new[] { "FGTransactionsID", "OM_Table_ID_Field_FGTransactionsID" });
            _columnMappings.Add(new[] { "RoutingsTransactionsID", "OM_Table_ID_Field_RoutingsTransactionsID" });
            #endregion

            var specialActionsList = new List<SpecialActions>
                {
                    SpecialActionsForTransactionTypesIDForExecution,
                    SpecialActionsForCurrenciesID,
                    SpecialActionsForDone,
                    SpecialActionsForItemsIDFromCommodityID,
                    SpecialActionsForExecutionOrderID,
                    SpecialActionsForPlanningOrdersID,
                    SpecialActionsForStockUnitsID,
                    SpecialActionsForCostCentreIDFromWarehousesID,
                    SpecialActionsForUsersID,
                    SpecialActionsForAdditionaIDFieldsAreNull
                };
            // The target gets the extra columns as well, so staged values and the inserted rows
            // have columns to land in.
            AddColumn2OATable("OA_Transactions", "OMF_ExecutionIDFrom_OMF_ExecutionBomID", "INT");
            AddColumn2OATable("OA_Transactions", "OMF_ExecutionIDFrom_OMF_ExecutionDirExpencesID", "INT");
            AddColumn2OATable("OA_Transactions", "OMF_ExecutionIDFrom_OMF_ExecutionScrapID", "INT");
            AddColumn2OATable("OA_Transactions", "OMF_ExecutionIDFrom_HR_WorkloadID", "INT");
            AddColumn2OATable("OA_Transactions", "AdditionaIDFieldsWithNullValue", "BIT");

            if (!CreateTempOATransactionTable("OA_Transactions_Temp", columns))
                return false;
            OM_ID = AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");
            // The finished goods key comes first, and that order matters: only the first update
            // writes Quantity.
            string[] additionalIDFileds = { "OM_Table_ID_Field_FGTransactionsID", "OM_Table_ID_Field_BOMTransactionsID", "OM_Table_ID_Field_MOHTransactionsID", "OM_Table_ID_Field_ScrapTransactionsID", "OM_Table_ID_Field_RoutingsTransactionsID" };
            foreach (var idField in additionalIDFileds)
            {
                // Adds the key columns to the staging table, which was created without them.
                AddColumn2OATable("OA_Transactions_Temp", idField, "INT");
            }

            if (!CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, null, null, specialActionsList))
                return false;
            
            var OA_ColumnList = new List<string>();
            // FilterColumnList, given the five key names, decides which mapped target columns are
            // updated.
            OA_ColumnList.AddRange(_columnMappings.Where(item => FilterColumnList(item[1], additionalIDFileds)).Select(item => item[1]).ToList());
            // Rows flagged AdditionaIDFieldsWithNullValue are inserted into OA_Transactions before
            // the update loop runs.
            AddAdditionalIDFieldsWithNullValue2SQLTable(additionalIDFileds);
            // One update for each key column, each matching the target's
            // OM_Table_ID_Field_TransactionsID to one staged key, with true passed only on the
            // last call. Example: index 0 (FG) writes Quantity; then Quantity is removed, so the
            // BOM, MOH, Scrap and Routings updates at indexes 1 to 4 leave it alone.
            for (var index = 0; index < additionalIDFileds.Length; index++)
            {
                if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", OA_ColumnList,
                                   "OM_Table_ID_Field_TransactionsID", additionalIDFileds[index],
                                   (index == additionalIDFileds.Length - 1)))
                    return false;
                if (index == 0)
                {
                    OA_ColumnList.Remove("Quantity");
                }
            }
           
            return true;
        }


        /// <summary>
        /// Copies the flagged staging rows straight into OA_Transactions, giving
        /// InsertRows2SQLTable the five key names as a list.
        /// </summary>
        private void AddAdditionalIDFieldsWithNullValue2SQLTable(string[] additionalIDFileds)
        {
            
            var oaTransactionsTable = new DataTable();
            // The BIT flag is compared with the string 'True' in the filter.
            GetOATable(oaTransactionsTable, "OA_Transactions_Temp", "AdditionaIDFieldsWithNullValue = 'True'");
            // An expression column, so each row's TransactionDate equals its DocumentDate with no
            // copy loop.
            oaTransactionsTable.Columns.Add("TransactionDate", typeof (DateTime), "DocumentDate");
            InsertRows2SQLTable(oaTransactionsTable.Rows, "OA_Transactions",
                                new List<string>(additionalIDFileds));
        }

        #endregion
    }
}
