/*
 * Sends accounting transactions to the form of their operation type and rebuilds logged records as
 * prefilled forms. For edits, ShowMessageBeforeUpdateTransaction uses ShowMenegerialTransaction
 * and IsManagerialOperation to classify the type GUID and perhaps ask the user, then
 * ShowManagerialOperation opens the form modally and returns the saved ID. For restores,
 * RestoreOperationFromLog parses the XML in a log row, a GetDatatablesFromLogDataset helper picks
 * its tables, and a ShowRestored helper mostly writes them temporarily, builds the form on that
 * ID, rolls back and shows it. Non-modal forms stay in fields so GetUpdateID handlers can report
 * their saved ID through ActionSucceded and AfterRestoreLog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using System.Data;
using System.Resources;
using System.Xml;
using System.IO;
using System.Reflection;

namespace JaldaDor
{
    /// <summary>
    /// Helper that opens managerial operations for editing or browsing and rebuilds deleted records
    /// from the change log. It keeps the last restore forms in fields so their ID events can read
    /// the saved ID after the form is shown without blocking.
    /// </summary>
    public class JaldaDorTools
    {
        /// <summary>
        /// Shared helper for translated text, settings, message boxes and error display. One
        /// instance lives as long as this object and serves the questions, notices and final error
        /// display of every edit and restore path below.
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Shared data helper for queries, row copying, value conversion and database transactions.
        /// After a failed read or save, the restore helpers read its ErrorNumber, ErrorDescription
        /// and ErrorCommand to build the entry they add to the DataBase error list, so that error
        /// state is read right after the call that failed.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

#region Classes, variables and procedurs for use in manual form

        /// <summary>
        /// Holds the interface for messages that run outside the call that received one, such as
        /// the success notices, the Yes/No/Cancel restore question and the error display after a
        /// failed duplicate. RestoreOperationFromLog overwrites it with its caller's instance
        /// before any restore helper runs. Until then it is the instance created here.
        /// </summary>
        DORVOTRO_Interface MyDORVOTRO_Interface = new DORVOTRO_Interface();
        #endregion //Classes, variables and procedurs for use in manual form

        #region Forms opened for restored log records

        /// <summary>
        /// The restore path opens these forms without blocking. Each one stays in its field so the
        /// matching GetUpdateID handler can read its ID when the form reports a save. Opening a
        /// second form of the same kind replaces the field.
        /// </summary>
        FormAcceptOperationUpdate MyAcceptOperation;
        /// <summary>
        /// Each field from here to MyWriteOffOperation holds the newest non-modal restore form of
        /// its kind. The matching GetUpdateID handler reads the field's ID when that form reports a
        /// save, so the field must be assigned before the form is shown.
        /// </summary>
        FormBankTransferForeignUpdate MyBankTransferForeign;
        FormBankTransfersUpdate MyBankTransfers;
        FormCashIncomeOrderUpdate MyCashIncomeOrders;
        FormCashOutlayOrderUpdate MyCashOutLayOrders;
        FormOrdersFromByuerUpdate MyOrdersFromByuers;
        FormOrdersOfTransfersUpdate MyFormOrdersOfTransfersUpdate;
        FormOrdersToSupplyersUpdate MyFormOrdersToSupplyersUpdate;
        FormProformaInvoicesUpdate MyProformaInvoicesUpdate;
        FormReturnFromCustomerOperationUpdate MyReturnFromCustomer;
        FormReturnToSupplierOperationUpdate MyReturnToSupplier;
        FormSupplyOperationUpdate MySupplyOperation;
        FormInventoryOperationUpdate MyInventoryOperationUpdate;
        FormTransferOperationUpdate MyTransferOperation;
        FormWriteOffOperationUpdate MyWriteOffOperation;
        /// <summary>
        /// The partner, item, fixed asset, service and employee fields hold forms that the restore
        /// helpers show modally. Their ID is read as soon as ShowDialog returns OK, so no
        /// GetUpdateID handler is attached to them.
        /// </summary>
        FormOrganizationsUpdate MyFormOrganizationsUpdate;
        FormPersonUpdate MyFormPersonUpdate;
        FormItemsUpdate MyFormItemsUpdate;
        FormFixedAssetsUpdate MyFormFixedAssetsUpdate;
        FormServiceUpdate MyFormServiceUpdate;
        FormEmployeeUpdate MyFormEmployeeUpdate;
        /// <summary>
        /// Holds the plain accounting transaction form opened without blocking by
        /// ShowRestoredTransactrion. Its GetUpdateID overload reads this field when the form
        /// reports a save.
        /// </summary>
        FormTransactionsUpdate MyFormTransactionsUpdate;

        #endregion //Forms opened for restored log records
              
        #region Events

        /// <summary>
        /// Raised with the ID of a record saved from a restore form. When nobody subscribes, a
        /// message asking the user to refresh open forms is shown instead.
        /// </summary>
        public event AfterRestoreLogEventHandler AfterRestoreLog;
        /// <summary>
        /// Raises the event without a null check. Every caller in this class checks AfterRestoreLog
        /// for null first, and new callers must do the same.
        /// </summary>
        protected virtual void OnAfterRestoreLog(AfterRestoreLogArgs e)
        {
            // Delegate invocation runs every subscriber in turn before returning, so the modal
            // restore helpers and ActionSucceded go on only after all handlers have dealt with the
            // ID.
            AfterRestoreLog(this, e);
        }
        #endregion //Events

        /// <summary>
        /// The body is empty. Forms kept in the fields above are neither closed nor disposed here,
        /// and their event subscriptions stay attached.
        /// </summary>
        public void Dispose()
        {
        }

        #region Base entry from transaction

        /// <summary>
        /// Ask whether start balance equivalent values should be recalculated
        /// </summary>
        /// <param name="StartDateHasBennChanged"></param>
        /// <param name="pMyDORVOTRO_Interface"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="LocRM"></param>
        /// <returns></returns>
        public bool MessageStartBalanceChanging(bool StartDateHasBennChanged, DORVOTRO_Interface pMyDORVOTRO_Interface, DataBase pActiveDatabase, ResourceManager LocRM)
        {
            // Show message
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("Would you like to recalculate start balance equivalent values?", LocRM, "", "")
                , (StartDateHasBennChanged ? MyVELVETRO_Tools.TranslateString("Start date has been changed!", LocRM, "", "") : MyVELVETRO_Tools.TranslateString("Recalculate start balace equivalent values", LocRM, "", ""))
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The last two arguments identify this notice. The UI helper may use them to let
                // the user suppress it, so keep them stable.
                MyVELVETRO_Tools.ShowMessageBox(pMyDORVOTRO_Interface, "Attention!",
                    "<T>1. Recalculate Equivalent values will use currency rate of start date.</T>" + "\n" +
                    "<T>2. Equivalent values will not be recalculated for records which has checked field [Is rate fixed].</T>",
                    "JaldaDor", "RecalculateStartEquivalents");

                // Yes returns true only after the follow-up notice has been shown. That notice is
                // informational and its result is not read, so it cannot change the answer given
                // to the caller.
                return true;
            }

            // No and closing the box both give false, so the caller treats either one as a refusal
            // to recalculate.
            return false;
        }

        /// <summary>
        /// Ask whether manufacturing planning materials purchase price equivalent values should be recalculated
        /// </summary>
        /// <param name="OrderDateHasBennChanged"></param>
        /// <param name="pMyDORVOTRO_Interface"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="LocRM"></param>
        /// <returns></returns>
        public bool MessageManufacturingPlanningOrderDateChanging(bool OrderDateHasBennChanged, DORVOTRO_Interface pMyDORVOTRO_Interface,
            DataBase pActiveDatabase, ResourceManager LocRM)
        {
            // Show message
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("Would you like to recalculate manufacturing planning materials purchase price equivalent values?", LocRM, "", "")
                , (OrderDateHasBennChanged ? MyVELVETRO_Tools.TranslateString("Order date has been changed!", LocRM, "", "") : MyVELVETRO_Tools.TranslateString("Recalculate manufacturing planning materials purchase price equivalent values", LocRM, "", ""))
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // This notice lists only the fixed purchase rate exception. Its last argument is a
                // different key from the start balance notice, so the UI helper can tell the two
                // notices apart.
                MyVELVETRO_Tools.ShowMessageBox(pMyDORVOTRO_Interface, "Attention!",
                    "<T>Equivalent values will not be recalculated for manufacturing planning materials records which has checked field [Purchase rate is fixed].</T>",
                    "JaldaDor", "ManufacturingPlanningOrderDateChanging");

                // As with the start balance question, true follows only a Yes answer, and the
                // notice result is not read.
                return true;
            }

            // Any answer other than Yes, including closing the box, returns false.
            return false;
        }




        #endregion //Base entry from transaction

        #region ExecuteManagerialOperations

        /// <summary>
        /// Looks up the type GUID and name of the transaction's type. Returns true only for the
        /// twelve operation types in the first group. The second group returns false but sets
        /// HasNoAccountingEntries to true. For an unknown type, or a transaction with no type row,
        /// the ref values keep what the caller passed in, apart from OperGUID and OperName being
        /// filled when a row exists.
        /// </summary>
        public bool IsManagerialOperation(int OA_TransactionsID, DORVOTRO_Interface pMyDORVOTRO_Interface, DataBase pActiveDatabase,
            ref string OperGUID, ref string OperName, ref bool HasNoAccountingEntries)
        {
            //  Check type
            DataTable MyDT = new DataTable();

            // The ID is an int, so only digits reach the concatenated SQL.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [GUID],[Name] FROM [OA_TransactionTypes] WHERE [OA_TransactionTypesID] IN (SELECT OA_TransactionTypesID FROM OA_Transactions WHERE OA_TransactionsID=" + OA_TransactionsID + ")",
                MyDT, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout,
                pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

            // No matching type means an unknown or missing transaction. It is treated as not
            // managerial, and HasNoAccountingEntries is left unchanged.
            if (MyDT.Rows.Count == 0)
                return false;

            // Only the first row of the lookup is read. The switch below compares this text with
            // the case labels using C#'s exact, case-sensitive string comparison, so the stored
            // text must match a label character for character. A DBNull GUID becomes an empty
            // string and falls to default.
            OperGUID = MyDT.Rows[0]["GUID"].ToString(); // Manufacturing operation
            // The type name goes back to the caller for display. ShowMenegerialTransaction passes
            // it to the entry question form as the title and text.
            OperName = MyDT.Rows[0]["Name"].ToString(); 

            // This GUID list must match the cases in both ShowManagerialOperation overloads and in
            // the restore switch. A type added here but missing there falls to their default
            // branches.
            switch (OperGUID)
            {
                // Types in this first group post accounting entries. Returning true makes
                // ShowMenegerialTransaction look for the GUID in AccountingTransactionUpdate or
                // ask the user before it opens the operation form. HasNoAccountingEntries is left
                // as passed for these types.
                case "1C4345B5-D0C3-448C-BF64-CA76E5E124EE": // Bank transfer
                case "229D16CA-96C9-4AB2-8BE9-C61FA8B724E6": // Bank transfer (foreign)
                case "FB8EB091-B40A-459E-986B-336C4EEC0E48": // Cash outlay order
                case "E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD": // Cash income order
                case "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6": // Supply operation
                case "0E534767-98E6-452E-A872-406F2114FE0A": // Inventory operation
                case "FD27857F-2AA4-45E6-9C51-C6DF6284D0B9": // Transfer operation
                case "DBE6D069-453E-4DB5-A010-D528DD66227D": // Accept operation
                case "D8EBEA85-FF7A-4459-8293-6F280D17A818": // Write off operation
                case "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8": // Return to supplier operation
                case "D535E216-9A2E-4049-AF77-70B03859F948": // Return from customer operation
                case "B5D522B1-79EE-432C-BAB3-FA42A677128E": // Manufacturing execution
                    return true;

                // These document types carry no accounting entries. The caller still opens their
                // form, because ShowMenegerialTransaction turns this flag into 1.
                case "34B0FE1C-94A0-4F47-8266-29FF87F10EE6": // Proforma invoice
                case "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9": // Orders to supplyers
                case "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3": // Orders from byuers
                case "C996BECD-7441-4D07-988D-4A1C2190383D": // Orders of transfers
                case "58840F4F-1719-423E-927E-2B4983ADE94C": // Budget transaction
                case "001A7FFF-755E-4408-84ED-6B4B94ED0AE2": // Purchase plan transaction
                case "A57E77E8-23E0-4DE5-8D91-1170A749BA04": // Agreement
                    // This is the only assignment to the flag. For every other outcome the ref
                    // value keeps what the caller passed, which ShowMenegerialTransaction sets to
                    // false.
                    HasNoAccountingEntries = true;
                    return false;
                // Any GUID outside both lists, including an empty one, lands here. With the flag
                // still false, ShowMenegerialTransaction then returns 0.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Decides whether to open the operation form before a transaction is edited. Returns 1
        /// when the form was opened and saved, with OA_TransactionsID set to the saved ID. Returns
        /// -1 when the form was opened but not saved, or the user cancelled. Returns 0 when the
        /// caller should go on with plain accounting editing.
        /// </summary>
        public int ShowMessageBeforeUpdateTransaction(int pUpdateAction, DataBase pActiveDatabase, DORVOTRO_Interface pMyDORVOTRO_Interface,
            int pOA_EntriesID, bool Duplicate, ref int OA_TransactionsID)
        {
                // Both are filled by the type lookup inside ShowMenegerialTransaction. OperGUID
                // later chooses which form ShowManagerialOperation opens.
                string OperGUID = "";
                string OperName = "";

                // The type name argument is an empty string, and the lookup works from the
                // transaction ID alone. Example: for a supply operation the question answered OK
                // gives 1, No gives 0, and Cancel or the X button gives -1.
                int Continue = ShowMenegerialTransaction(pActiveDatabase, pMyDORVOTRO_Interface,
                    "", OA_TransactionsID, ref OperGUID, ref OperName);

                // Only 1 leads into the operation form. The values 0 and -1 from the question are
                // passed back unchanged.
                if (Continue == 1) // Open managerial transaction
                {
                    // Starts equal to the caller's ID. ShowManagerialOperation overwrites it with
                    // the ID the form holds on OK, or with -1 on every other outcome.
                    int OA_TransactionsID_new = OA_TransactionsID;

                    // A value of -1 means the caller has no current entry. The first entry of the
                    // transaction (SequenceNumber 1) is used so that stock forms can position on
                    // it.
                    if (pOA_EntriesID == -1)
                    {
                        // Both concatenated values are ints, so only digits and possibly a minus
                        // sign reach the filter text. GetValue returns the entry ID as text, and
                        // GetIntValue turns it back into an int.
                        pOA_EntriesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("[OA_EntriesID]", "[OA_Entries]", "[OA_TransactionsID]=" +
                            OA_TransactionsID + " AND [SequenceNumber]=1",
                            pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout,
                            pActiveDatabase.oCeTrans, pActiveDatabase.oTrans));
                    }

                    // A copy of the ID is passed so that a failed save, which sets the copy to -1,
                    // never overwrites the caller's ID.
                    if (ShowManagerialOperation(pUpdateAction, ref OA_TransactionsID_new, pMyDORVOTRO_Interface, pActiveDatabase,
                        OperGUID, pOA_EntriesID, Duplicate))
                        // true - Managerial operation been updated; false - managerial operation not updated,
                    {
                        // Example: opening transaction 40 where the form holds ID 41 when it
                        // closes with OK returns 1 and leaves 41 in the caller's variable.
                        OA_TransactionsID = OA_TransactionsID_new;
                        return 1;
                    }
                    else
                    {
                        // The form was shown but not confirmed. The caller's ID is untouched
                        // because only the copy was set to -1.
                        return -1;
                    }
                }
                else
                {
                    // 0 sends the caller on to the plain accounting editor, and -1 cancels the
                    // edit. Neither value changes OA_TransactionsID.
                    return Continue;
                }
        }

        /// <summary>
        /// 1 - Open managerial transaction
        /// 0 - Transaction is complete or can't has accounting entries
        /// -1 - Cancel
        /// </summary>
        /// <param name="pActiveDatabase"></param>
        /// <param name="MyDORVOTRO_Interface"></param>
        /// <param name="TransactionTypeName"></param>
        /// <param name="ID"></param>
        /// <param name="OperGUID"></param>
        /// <param name="OperName"></param>
        /// <returns></returns>
        int ShowMenegerialTransaction(DataBase pActiveDatabase, DORVOTRO_Interface MyDORVOTRO_Interface, string TransactionTypeName, int ID,
            ref string OperGUID, ref string OperName)
        {
            // Starts false so that a GUID outside both lists in IsManagerialOperation ends in 0 at
            // the bottom of this method.
            bool HasNoAccountingEntries = false;

            // Only first-group types enter this block. Document types without accounting entries
            // skip it and reach the flag check further down.
            if (IsManagerialOperation(ID, MyDORVOTRO_Interface, pActiveDatabase, ref OperGUID, ref OperName, ref HasNoAccountingEntries))
            {
                // If entry exists, return 1;
                int RowFinded = MyDORVOTRO_Tools.FindInDataTable(pActiveDatabase.AccountingTransactionUpdate, "GUID", OperGUID, 0, false);

                // A row with this GUID in the DataBase's AccountingTransactionUpdate table sends
                // the edit straight to the operation form, without reading any setting or asking
                // the user.
                if (RowFinded != -1)
                {
                    return 1;
                }

                // The global "ignore all" setting forces the question to appear even when the user
                // has ticked "do not show" for this question.
                bool DoNotShowThisMessage = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", " Ignore all DoNotShowThisMessage", "False", MyDORVOTRO_Interface, true));
                // Both settings come from the DoNotShowThisMessage section with "False" as their
                // default, so when neither has been stored the dialog is shown.
                bool Skip = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "Open entry question", "False", MyDORVOTRO_Interface, true));

                // Equivalent to DoNotShowThisMessage || !Skip. The dialog is skipped only when
                // Skip is true and the global override is false.
                if (DoNotShowThisMessage || (!DoNotShowThisMessage && !Skip))
                {
                    // The question form gets the operation name read by IsManagerialOperation,
                    // passed in both the first and the last argument positions.
                    FormAccountingEntryQuestion MyFormAccountingEntryQuestion =
                        new FormAccountingEntryQuestion(OperName, pActiveDatabase, MyDORVOTRO_Interface, OperName);

                    // Shown modally, so this method returns only after the user has answered or
                    // closed the question.
                    DialogResult MyDialogResult = MyFormAccountingEntryQuestion.ShowDialog();

                    // OK opens the operation, No goes on with plain entries, and any other close
                    // (Cancel, the X button) cancels the edit.
                    if (MyDialogResult == DialogResult.OK)
                        return 1;
                    else if (MyDialogResult == DialogResult.No)
                        return 0;
                    else
                        return -1;
                }
                else if (MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "Open entry question. Always open managerial operation.",
                    "False", MyDORVOTRO_Interface, true)))
                {
                    // With the dialog suppressed, this third setting decides. True opens the form.
                    // False falls through to the flag check, which is false for first-group types.
                    // Example: Skip true, override false and always-open false return 0, and the
                    // plain editor is used.
                    return 1;
                }
            }

            // Reached for the non-managerial document types, so that their own form is opened
            // instead of the plain transaction editor.
            if (HasNoAccountingEntries) // No needed entries
                return 1;

            // Reached for GUIDs outside both lists, and for first-group types when the question is
            // suppressed and always-open is off.
            return 0;
        }

        /// <summary>
        /// Open managerial operation form for editing.
        /// true - operation has been saved, <paramref name="OA_TransactionsID"/> holds its ID;
        /// false - operation not saved, <paramref name="OA_TransactionsID"/> is -1
        /// </summary>
        public bool ShowManagerialOperation(int pUpdateAction, ref int OA_TransactionsID, DORVOTRO_Interface pMyDORVOTRO_Interface,
            DataBase pActiveDatabase, string OperGUID, int pOA_EntriesID, bool Duplicate)
        {
            // Every case shows its form modally and copies the form's ID back only on OK. All
            // other outcomes reach the shared tail, which sets the ID to -1.
            switch (OperGUID)
            {
                // Bank and cash forms take five arguments and have no entry parameter, so
                // pOA_EntriesID does not reach them.
                case "1C4345B5-D0C3-448C-BF64-CA76E5E124EE": // Bank transfer
                    FormBankTransfersUpdate MyFormBankTransfersUpdate =
                        new FormBankTransfersUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null);

                    if (MyFormBankTransfersUpdate.ShowDialog() == DialogResult.OK)
                    {
                        // The ID is read from the form after it closes rather than kept from the
                        // argument, so the caller receives whatever ID the form holds at that
                        // point.
                        OA_TransactionsID = MyFormBankTransfersUpdate.ID;
                        return true;
                    }
                    break;

                case "229D16CA-96C9-4AB2-8BE9-C61FA8B724E6": // Bank transfer (foreign)
                    FormBankTransferForeignUpdate MyFormBankTransferForeignUpdate =
                        new FormBankTransferForeignUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null);

                    if (MyFormBankTransferForeignUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormBankTransferForeignUpdate.ID;
                        return true;
                    }
                    break;

                case "FB8EB091-B40A-459E-986B-336C4EEC0E48": // Cash outlay order
                    FormCashOutlayOrderUpdate MyFormCashOutlayOrderUpdate =
                        new FormCashOutlayOrderUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null);

                    if (MyFormCashOutlayOrderUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormCashOutlayOrderUpdate.ID;
                        return true;
                    }
                    break;

                case "E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD": // Cash income order
                    FormCashIncomeOrderUpdate MyFormCashIncomeOrderUpdate =
                        new FormCashIncomeOrderUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null);

                    if (MyFormCashIncomeOrderUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormCashIncomeOrderUpdate.ID;
                        return true;
                    }
                    break;

                case "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6": // Supply operation
                    // Stock operation forms take two more arguments. The second is the entry to
                    // focus, which comes from ShowMessageBeforeUpdateTransaction.
                    FormSupplyOperationUpdate MyFormSupplyOperationUpdate =
                        new FormSupplyOperationUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, pOA_EntriesID);

                    if (MyFormSupplyOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormSupplyOperationUpdate.ID;
                        return true;
                    }
                    break;

                case "0E534767-98E6-452E-A872-406F2114FE0A": // Inventory operation
                    FormInventoryOperationUpdate MyFormInventoryOperationUpdate =
                        new FormInventoryOperationUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, pOA_EntriesID);

                    if (MyFormInventoryOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormInventoryOperationUpdate.ID;
                        return true;
                    }
                    break;

                case "FD27857F-2AA4-45E6-9C51-C6DF6284D0B9": // Transfer operation
                    FormTransferOperationUpdate MyFormTransferOperationUpdate =
                        new FormTransferOperationUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, pOA_EntriesID);

                    if (MyFormTransferOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormTransferOperationUpdate.ID;
                        return true;
                    }
                    break;

                case "DBE6D069-453E-4DB5-A010-D528DD66227D": // Accept operation
                    FormAcceptOperationUpdate MyFormAcceptOperationUpdate =
                        new FormAcceptOperationUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, pOA_EntriesID);

                    if (MyFormAcceptOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormAcceptOperationUpdate.ID;
                        return true;
                    }
                    break;

                case "D8EBEA85-FF7A-4459-8293-6F280D17A818": // Write off operation
                    FormWriteOffOperationUpdate MyFormWriteOffOperationUpdate =
                        new FormWriteOffOperationUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, pOA_EntriesID);

                    if (MyFormWriteOffOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormWriteOffOperationUpdate.ID;
                        return true;
                    }
                    break;

                case "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8": // Return to supplier operation
                    FormReturnToSupplierOperationUpdate MyFormReturnToSupplierOperationUpdate =
                        new FormReturnToSupplierOperationUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, pOA_EntriesID);

                    if (MyFormReturnToSupplierOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormReturnToSupplierOperationUpdate.ID;
                        return true;
                    }
                    break;

                case "D535E216-9A2E-4049-AF77-70B03859F948": // Return from customer operation
                    FormReturnFromCustomerOperationUpdate MyFormReturnFromCustomerOperationUpdate =
                        new FormReturnFromCustomerOperationUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, pOA_EntriesID);

                    if (MyFormReturnFromCustomerOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormReturnFromCustomerOperationUpdate.ID;
                        return true;
                    }
                    break;

                case "B5D522B1-79EE-432C-BAB3-FA42A677128E": // Manufacturing execution
                    // When duplicating, the copy is saved first and the browse form then opens on
                    // the new ID. If the save fails, the errors are shown and the method returns
                    // false with ID -1 without opening any form.
                    if (Duplicate)
                    {
                        ManufacturingExecution MyManufacturingExecution = new ManufacturingExecution();
                        // Duplicate prepares the copy from the given transaction and Update(false)
                        // writes it. Success depends only on Update's result.
                        MyManufacturingExecution.Duplicate(pActiveDatabase, OA_TransactionsID, 0);

                        if (MyManufacturingExecution.Update(false))
                        {
                            // From here on the browse form is filtered on the copy's ID, so the
                            // list shows the new record and not its source.
                            OA_TransactionsID = MyManufacturingExecution.ID;
                        }
                        else
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, pActiveDatabase, "", true);
                            break;
                        }
                    }

                    // Manufacturing executions have no update form. A browse list filtered to this
                    // one transaction is shown, and its SelectedID on OK becomes the result.
                    FormManufacturingExecutions MyFormManufacturingExecutions =
                        new FormManufacturingExecutions(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true, 0);

                    if (MyFormManufacturingExecutions.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormManufacturingExecutions.SelectedID;
                        return true;
                    }
                    break;

                // Document types without accounting entries follow. Proforma invoices and the
                // three order forms take a sixth argument 0, budget and purchase plan forms take 0
                // and 0, and agreements take 0, false and an empty string. None of them receives
                // the entry ID.
                case "34B0FE1C-94A0-4F47-8266-29FF87F10EE6": // Proforma invoice
                    FormProformaInvoicesUpdate MyFormProformaInvoicesUpdate =
                        new FormProformaInvoicesUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0);

                    if (MyFormProformaInvoicesUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormProformaInvoicesUpdate.ID;
                        return true;
                    }
                    break;

                case "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9": // Orders to supplyers
                    FormOrdersToSupplyersUpdate MyFormOrdersToSupplyersUpdate =
                        new FormOrdersToSupplyersUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0);

                    if (MyFormOrdersToSupplyersUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormOrdersToSupplyersUpdate.ID;
                        return true;
                    }
                    break;

                case "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3": // Orders from byuers
                    FormOrdersFromByuerUpdate MyFormOrdersFromByuerUpdate =
                        new FormOrdersFromByuerUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0);

                    if (MyFormOrdersFromByuerUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormOrdersFromByuerUpdate.ID;
                        return true;
                    }
                    break;

                case "C996BECD-7441-4D07-988D-4A1C2190383D": // Orders of transfers
                    FormOrdersOfTransfersUpdate MyFormOrdersOfTransfersUpdateLocal =
                        new FormOrdersOfTransfersUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0);

                    if (MyFormOrdersOfTransfersUpdateLocal.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormOrdersOfTransfersUpdateLocal.ID;
                        return true;
                    }
                    break;

                case "58840F4F-1719-423E-927E-2B4983ADE94C": // Budget transaction
                    FormBudgetTransactionUpdate MyFormBudgetTransactionUpdate =
                        new FormBudgetTransactionUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, 0);

                    if (MyFormBudgetTransactionUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormBudgetTransactionUpdate.ID;
                        return true;
                    }
                    break;

                case "001A7FFF-755E-4408-84ED-6B4B94ED0AE2": // Purchase plan transaction
                    FormPurchasePlanTransactionUpdate MyFormPurchasePlanTransactionUpdate =
                        new FormPurchasePlanTransactionUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, 0);

                    if (MyFormPurchasePlanTransactionUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormPurchasePlanTransactionUpdate.ID;
                        return true;
                    }
                    break;

                case "A57E77E8-23E0-4DE5-8D91-1170A749BA04": // Agreement
                    FormAgreementsUpdate MyFormAgreementsUpdate =
                        new FormAgreementsUpdate(pUpdateAction, OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, false, "");

                    if (MyFormAgreementsUpdate.ShowDialog() == DialogResult.OK)
                    {
                        OA_TransactionsID = MyFormAgreementsUpdate.ID;
                        return true;
                    }
                    break;

                default:
                    break;
            }

            // Any non-OK result or unknown GUID ends here, so a false return always comes with ID
            // -1.
            OA_TransactionsID = -1;
            return false;
        }

        /// <summary>
        /// Opens the form for an existing transaction in UPDATE mode and ignores the result.
        /// Manufacturing execution opens as a filtered browse list. Unknown types get a notice that
        /// no managerial operation exists for them.
        /// </summary>
        public void ShowManagerialOperation(int OA_TransactionsID, DORVOTRO_Interface pMyDORVOTRO_Interface, DataBase pActiveDatabase)
        {
            // GetValue returns the type GUID as text. A transaction without a type does not match
            // any case and takes the default branch.
            string OperGUID = MyDORVOTRO_Tools.GetValue("GUID", "OA_TransactionTypes", "OA_TransactionTypesID IN (SELECT OA_TransactionTypesID FROM OA_Transactions WHERE OA_TransactionsID=" +
                OA_TransactionsID + ") ", pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout,
                            pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

            // Every case opens in update mode and ignores the dialog result, so the caller gets
            // nothing back whether the user saves or cancels.
            switch (OperGUID)
            {
                case "1C4345B5-D0C3-448C-BF64-CA76E5E124EE": // Bank transfer
                    
                    // The enum is converted to int because these constructors take the action as
                    // an int, as the editing overload's pUpdateAction shows.
                    FormBankTransfersUpdate MyFormBankTransfersUpdate =
                        new FormBankTransfersUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null);
                    
                    MyFormBankTransfersUpdate.ShowDialog();

                    break;

                case "229D16CA-96C9-4AB2-8BE9-C61FA8B724E6": // Bank transfer (foreign)
                    FormBankTransferForeignUpdate MyFormBankTransferForeignUpdate =
                        new FormBankTransferForeignUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null);
                    
                    MyFormBankTransferForeignUpdate.ShowDialog();

                    break;

                case "FB8EB091-B40A-459E-986B-336C4EEC0E48": // Cash outlay order
                    FormCashOutlayOrderUpdate MyFormCashOutlayOrderUpdate =
                        new FormCashOutlayOrderUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null);
                    
                    MyFormCashOutlayOrderUpdate.ShowDialog();

                    break;

                case "E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD": // Cash income order
                    FormCashIncomeOrderUpdate MyFormCashIncomeOrderUpdate =
                        new FormCashIncomeOrderUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null);
                    
                    MyFormCashIncomeOrderUpdate.ShowDialog();

                    break;

                case "34B0FE1C-94A0-4F47-8266-29FF87F10EE6": // Proforma invoice
                    FormProformaInvoicesUpdate MyFormFormProformaInvoicesUpdate =
                        new FormProformaInvoicesUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null,0);
                    
                    MyFormFormProformaInvoicesUpdate.ShowDialog();
                    break;

                case "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6": // Supply operation
                    // Stock forms get 0 as the entry to focus here, while the editing overload
                    // passes the entry chosen by the caller.
                    FormSupplyOperationUpdate MyFormSupplyOperationUpdate =
                        new FormSupplyOperationUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0,0);
                    
                    MyFormSupplyOperationUpdate.ShowDialog();

                    break;

                case "0E534767-98E6-452E-A872-406F2114FE0A": // Inventory operation
                    FormInventoryOperationUpdate MyFormInventoryOperationUpdate =
                        new FormInventoryOperationUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0,0);
                    
                    MyFormInventoryOperationUpdate.ShowDialog();

                    break;

                case "FD27857F-2AA4-45E6-9C51-C6DF6284D0B9": // Transfer operation
                    FormTransferOperationUpdate MyFormTransferOperationUpdate =
                        new FormTransferOperationUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface,null, 0,0);
                    
                    MyFormTransferOperationUpdate.ShowDialog();

                    break;

                case "DBE6D069-453E-4DB5-A010-D528DD66227D": // Accept operation
                    FormAcceptOperationUpdate MyFormAcceptOperationUpdate =
                        new FormAcceptOperationUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0,0);
                    
                    MyFormAcceptOperationUpdate.ShowDialog();

                    break;
                    
                // As in the editing overload, manufacturing opens its filtered list instead of an
                // update form. The ID is passed both as text in the fourth argument and inside the
                // OA_TransactionsID filter.
                case "B5D522B1-79EE-432C-BAB3-FA42A677128E": // Manufacturing execution
                    FormManufacturingExecutions MyFormManufacturingExecutions =
                        new FormManufacturingExecutions(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true, 0);
                    
                    MyFormManufacturingExecutions.ShowDialog();
                    break;

                case "D8EBEA85-FF7A-4459-8293-6F280D17A818": // Write off operation
                    FormWriteOffOperationUpdate MyFormWriteOffOperationUpdate =
                        new FormWriteOffOperationUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0,0);
                    
                    MyFormWriteOffOperationUpdate.ShowDialog();

                    break;

                case "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8": // Return to supplier operation
                    FormReturnToSupplierOperationUpdate MyFormReturnToSupplierOperationUpdate =
                        new FormReturnToSupplierOperationUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, 0);
                    
                    MyFormReturnToSupplierOperationUpdate.ShowDialog();

                    break;

                case "D535E216-9A2E-4049-AF77-70B03859F948": // Return from customer operation
                    FormReturnFromCustomerOperationUpdate MyFormReturnFromCustomerOperationUpdate =
                        new FormReturnFromCustomerOperationUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, 0);
                    
                    MyFormReturnFromCustomerOperationUpdate.ShowDialog();

                    break;

                case "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9": // Orders to supplyers
                    FormOrdersToSupplyersUpdate MyFormOrdersToSupplyersUpdate =
                        new FormOrdersToSupplyersUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0);
                    
                    MyFormOrdersToSupplyersUpdate.ShowDialog();

                    break;

                case "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3": // Orders from byuers
                    FormOrdersFromByuerUpdate MyFormOrdersFromByuerUpdate =
                        new FormOrdersFromByuerUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0);
                    
                    MyFormOrdersFromByuerUpdate.ShowDialog();

                    break;

                case "C996BECD-7441-4D07-988D-4A1C2190383D": // Orders of transfers
                    FormOrdersOfTransfersUpdate MyFormOrdersOfTransfersUpdateLocal =
                        new FormOrdersOfTransfersUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0);

                    MyFormOrdersOfTransfersUpdateLocal.ShowDialog();

                    break;

                case "58840F4F-1719-423E-927E-2B4983ADE94C": // Budget transaction
                    FormBudgetTransactionUpdate MyFormBudgetTransactionUpdate =
                        new FormBudgetTransactionUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, 0);

                    MyFormBudgetTransactionUpdate.ShowDialog();

                    break;
                case "001A7FFF-755E-4408-84ED-6B4B94ED0AE2": // Purchase plan transaction
                    FormPurchasePlanTransactionUpdate MyFormPurchasePlanTransactionUpdate =
                        new FormPurchasePlanTransactionUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, 0);

                    MyFormPurchasePlanTransactionUpdate.ShowDialog();

                    break;
                case "A57E77E8-23E0-4DE5-8D91-1170A749BA04": // Agreement
                    FormAgreementsUpdate MyFormAgreementsUpdate =
                        new FormAgreementsUpdate(Convert.ToInt32(ActionTypeENUM.ActionType_Update), OA_TransactionsID,
                        pActiveDatabase, pMyDORVOTRO_Interface, null, 0, false,"");

                    MyFormAgreementsUpdate.ShowDialog();

                    break;
                default:
                    // The type name is read again only here, to show it in the notice.
                    string ManOper = MyDORVOTRO_Tools.GetValue("Name", "OA_TransactionTypes",
                        "OA_TransactionTypesID IN (SELECT OA_TransactionTypesID FROM OA_Transactions WHERE OA_TransactionsID=" +
                        OA_TransactionsID + ") ", pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout,
                                pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

                    // Unlike the recalculation notices, no key argument follows the source name
                    // here.
                    MyVELVETRO_Tools.ShowMessageBox(pMyDORVOTRO_Interface,
                        "Attention!",
                        "<T>Managerial transaction</T> [" + ManOper + "]" + "\n\n" +
                        "<T>The operation is performed manualy or with a macro operation that does not have appropriate managerial operation.</T>",
                        "JaldaDor");

                    break;
            }
        }

        /// <summary>
        /// Perform an action when managerial action with ID=<paramref name="OA_TransactionsID"/> was selected in browse operartion
        /// </summary>
        /// <param name="OA_TransactionsID"></param>
        /// <param name="pMyDORVOTRO_Interface"></param>
        /// <param name="pActiveDatabase"></param>
        public void ShowManagerialOperationBrows(int OA_TransactionsID, DORVOTRO_Interface pMyDORVOTRO_Interface, DataBase pActiveDatabase)
        {
            // Assigned by the lookup below. The text GetValue returns is matched against the same
            // GUID labels as the other switches.
            string OperGUID;

            OperGUID = MyDORVOTRO_Tools.GetValue("GUID", "OA_TransactionTypes", "OA_TransactionTypesID IN (SELECT OA_TransactionTypesID FROM OA_Transactions WHERE OA_TransactionsID=" +
                OA_TransactionsID + ") ", pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout,
                            pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

            // Browse lists exist here for sixteen types. Budget, purchase plan and agreement
            // transactions have no case, so they reach the default notice even though the update
            // overload can open them.
            switch (OperGUID)
            {
                case "1C4345B5-D0C3-448C-BF64-CA76E5E124EE": // Bank transfer
                    // Each list opens as a modal dialog with the ID as text and an
                    // OA_TransactionsID filter built from the same int. The dialog result is not
                    // read.
                    FormBankTransfers MyFormBankTransfers =
                        new FormBankTransfers(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormBankTransfers.ShowDialog();

                    break;

                case "229D16CA-96C9-4AB2-8BE9-C61FA8B724E6": // Bank transfer (foreign)
                    FormBankTransferForeign MyFormBankTransferForeign =
                        new FormBankTransferForeign(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormBankTransferForeign.ShowDialog();

                    break;

                case "FB8EB091-B40A-459E-986B-336C4EEC0E48": // Cash outlay order
                    FormCashOutlayOrders MyFormCashOutlayOrders =
                        new FormCashOutlayOrders(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormCashOutlayOrders.ShowDialog();

                    break;

                case "E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD": // Cash income order
                    FormCashIncomeOrders MyFormCashIncomeOrders =
                        new FormCashIncomeOrders(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormCashIncomeOrders.ShowDialog();

                    break;

                case "34B0FE1C-94A0-4F47-8266-29FF87F10EE6": // Proforma invoice
                    FormProformaInvoices MyFormFormProformaInvoices =
                        new FormProformaInvoices(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormFormProformaInvoices.ShowDialog();

                    break;

                case "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6": // Supply operation
                    FormSupplyOperations MyFormSupplyOperations =
                        new FormSupplyOperations(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormSupplyOperations.ShowDialog();

                    break;

                case "0E534767-98E6-452E-A872-406F2114FE0A": // Inventory operation
                    FormInventoryOperations MyFormInventoryOperations =
                        new FormInventoryOperations(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormInventoryOperations.ShowDialog();

                    break;

                case "FD27857F-2AA4-45E6-9C51-C6DF6284D0B9": // Transfer operation
                    FormTransferOperations MyFormTransferOperations =
                        new FormTransferOperations(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormTransferOperations.ShowDialog();

                    break;

                case "DBE6D069-453E-4DB5-A010-D528DD66227D": // Accept operation
                    FormAcceptOperations MyFormAcceptOperations =
                        new FormAcceptOperations(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormAcceptOperations.ShowDialog();

                    break;

                // The manufacturing list takes one more argument, 0, than the other lists in this
                // switch.
                case "B5D522B1-79EE-432C-BAB3-FA42A677128E": // Manufacturing execution
                    FormManufacturingExecutions MyFormManufacturingExecutions =
                        new FormManufacturingExecutions(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true,0);
                    
                    MyFormManufacturingExecutions.ShowDialog();

                    break;


                case "D8EBEA85-FF7A-4459-8293-6F280D17A818": // Write off operation
                    FormWriteOffOperations MyFormWriteOffOperations =
                        new FormWriteOffOperations(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormWriteOffOperations.ShowDialog();

                    break;

                case "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8": // Return to supplier operation
                    FormReturnToSupplierOperations MyFormReturnToSupplierOperations =
                        new FormReturnToSupplierOperations(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormReturnToSupplierOperations.ShowDialog();

                    break;

                case "D535E216-9A2E-4049-AF77-70B03859F948": // Return from customer operation
                    FormReturnFromCustomers MyFormReturnFromCustomers =
                        new FormReturnFromCustomers(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormReturnFromCustomers.ShowDialog();

                    break;

                case "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3": // Orders from byuers
                    FormOrdersFromByuers MyFormOrdersFromByuers =
                        new FormOrdersFromByuers(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormOrdersFromByuers.ShowDialog();

                    break;
                case "C996BECD-7441-4D07-988D-4A1C2190383D": // Orders of transfers
                    FormOrdersOfTransfers MyFormOrdersOfTransfers =
                        new FormOrdersOfTransfers(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);

                    MyFormOrdersOfTransfers.ShowDialog();

                    break;

                case "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9": // Orders to supplyers
                    FormOrdersToSupplyers MyFormOrdersToSupplyers =
                        new FormOrdersToSupplyers(OAFormShowModeENUM.ShowDialog, pActiveDatabase,
                        pMyDORVOTRO_Interface, OA_TransactionsID.ToString(),
                         "OA_TransactionsID=" + OA_TransactionsID, "", true);
                    
                    MyFormOrdersToSupplyers.ShowDialog();

                    break;

                // As in the update overload, the type name is read only here, for the notice text.
                default:
                    string ManOper = MyDORVOTRO_Tools.GetValue("Name", "OA_TransactionTypes",
                        "OA_TransactionTypesID IN (SELECT OA_TransactionTypesID FROM OA_Transactions WHERE OA_TransactionsID=" +
                        OA_TransactionsID + ") ", pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout,
                            pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

                    MyVELVETRO_Tools.ShowMessageBox(pMyDORVOTRO_Interface,
                        "Attention!",
                        "<T>Managerial transaction</T> [" + ManOper + "]" + "\n\n" +
                        "<T>The operation is performed manualy or with a macro operation that does not have appropriate managerial operation.</T>",
                        "JaldaDor");

                    break;
            }
        }

        #endregion //ExecuteManagerialOperations

        #region Restore operation from log

        /// <summary>
        /// Restore record from LogXml - Open new operation form and show old record as default values.
        /// </summary>
        /// <param name="LogIDs"></param>
        public void RestoreOperationFromLog(DataBase ActiveDatabase, DORVOTRO_Interface pMyDORVOTRO_Interface, string LogIDs, string ActionSource="")
        {
            // Null or empty input returns before any query or message, including the final error
            // display at the end of the method.
            if (string.IsNullOrEmpty(LogIDs))
            {
                return;
            }

            // Keep only numeric log IDs
            List<string> LogIDList = new List<string>();
            // Example: " 12, x7,007 ,-3" keeps 12, 7 and -3. " x7" fails TryParse and is dropped,
            // each part is trimmed first, and "007" is parsed to 7.
            foreach (string OneLogID in LogIDs.Split(','))
            {
                int ParsedLogID;
                if (int.TryParse(OneLogID.Trim(), out ParsedLogID))
                {
                    // The parsed value is written back with ToString, so only the plain decimal
                    // form of an int goes into the IN list.
                    LogIDList.Add(ParsedLogID.ToString());
                }
            }

            // Every part was rejected, so there is nothing to query. This returns without showing
            // any message.
            if (LogIDList.Count == 0)
            {
                return;
            }

            // For the example above, LogIDs becomes "12,7,-3", which is then concatenated into the
            // log filter.
            LogIDs = string.Join(",", LogIDList);

            // Stored so the GetUpdateID handlers, which run later, can show messages against the
            // same interface.
            this.MyDORVOTRO_Interface = pMyDORVOTRO_Interface;
            // The field assigned just above is also read by the Yes/No/Cancel question and the
            // success notices, so it must be set before the switch below runs.
            Log MyOA_Log = new Log();
            DataTable MyDT = new DataTable();


            // Loads the requested log rows. Their Comment, Table name, OA_LogID and Record ID
            // columns are read below. Because the loop stops after the first row that has a
            // Comment, the order of MyDT's rows decides which record is restored when several IDs
            // are given.
            MyOA_Log.ListFillData(ActiveDatabase, ref MyDT, 0, "[OA_LogID] IN (" + LogIDs + ")", "", 0);


            // The loop ends with a break on every path after the first row that has a Comment, so
            // at most one log record is restored per call. Rows with an empty Comment only add an
            // error and move on to the next row.
            foreach (DataRow MyRow in MyDT.Rows)
            {
                // Reset for each row. A helper sets it when the user cancels, and the switch sets
                // it after a Show helper returns true.
                bool RestoreSucceeded = false;             

                // A DBNull Comment turns into an empty string through ToString and takes the error
                // branch below.
                string MyComment = MyRow["Comment"].ToString();


                // The Comment column holds the logged record as DataSet XML. Without it there is
                // nothing to rebuild.
                if (MyComment=="")
                {
                    // The error carries both the log ID and the logged record ID, so the user can
                    // tell which log row held no data.
                    ActiveDatabase.ErrorAdd(-1, "Error!",
                        "OA_LogID=[" + MyRow["OA_LogID"].ToString() + "] <T>Record ID</T>=[" + MyRow["Record ID"].ToString() +  "] <T>No data for restore!</T>", "",
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name,
                        "RestoreOperationFromLog", "JaldaDor");

                    // The next row is tried, so an empty row does not stop a restore from a later
                    // row in the same call.
                    continue;
                }

                // A new DataSet for each log row, so tables parsed from an earlier row cannot mix
                // with this one.
                DataSet DSForShow = new DataSet();
                StringReader MyReader = null;
                XmlTextReader MyXMLTextReader = null;
                
                MyReader = new StringReader(MyComment);
                // The reader works on the in-memory Comment string, so the XML body itself is not
                // read from any file or URL.
                MyXMLTextReader = new XmlTextReader(MyReader);
                // DTD processing is prohibited and the resolver cleared, so reading the logged XML
                // never fetches DTDs or external resources.
                MyXMLTextReader.DtdProcessing = DtdProcessing.Prohibit;
                MyXMLTextReader.XmlResolver = null;

                // Fresh empty tables for each row. The GetDatatablesFromLogDataset helpers replace
                // them with the matching tables of the parsed DataSet. A child table missing from
                // the XML stays empty, so its copy loop adds no rows.
                DataTable TransactionsDT = new DataTable();
                DataTable EntriesDT = new DataTable();
                DataTable ManagerialEntriesDT = new DataTable();
                DataTable InvoiceExpensesItemsDT = new DataTable();
                DataTable ItemsDT = new DataTable();
                DataTable ItemStockUnitsDT = new DataTable();
                DataTable EmployeeDT = new DataTable();
                DataTable SalaryAccruedsDT = new DataTable();
                DataTable DebitorCreditorDT = new DataTable();
                DataTable DebitorCreditorBankAccountsDT = new DataTable();
                DataTable DebitorCreditorAddressesDT = new DataTable();
                DataTable DebitorCreditorPhonesDT = new DataTable();
                DataTable LegalIdentifiersDT = new DataTable();
                DataTable AgreementsDT = new DataTable();
                DataTable AgreementItemsDT = new DataTable();

                // Stays empty unless the transaction helper resolves and keeps the logged type.
                // Empty selects the plain transaction path.
                string OperGUID = "";
                // Stays 0 when the logged item table has no rows, and 0 selects the items form in
                // ShowRestoredItem.
                int ItemType = 0;
                bool IsPersone = false;

                // Any exception while parsing or restoring is swallowed. RestoreSucceeded then
                // stays false, and the check after the try reports "No data for restore" unless
                // errors were already collected.
                try
                {

                    // With no schema supplied here, ReadXml uses a schema written inline in the
                    // XML, or else infers tables and columns from the elements. Malformed XML
                    // throws here and ends in the generic error. So does a log whose parent table
                    // is absent: the helper keeps the empty table passed in, and the later Rows[0]
                    // access throws.
                    DSForShow.ReadXml(MyXMLTextReader);

                    // The logged table name chooses the helper pair. Names outside the five cases
                    // leave RestoreSucceeded false and produce the generic error.
                    switch (MyRow["Table name"].ToString())
                    {
                        // The helper returns false either when the data is unusable or when the
                        // user cancelled. Cancel also sets RestoreSucceeded, so no extra error is
                        // added.
                        case "OA_Transactions": 
                            // First check first datatable in dataset, it will determine manadejeral transaction type.
                            if (!GetDatatablesFromLogDatasetManagarialTransaction(ActiveDatabase, DSForShow,
                                ref TransactionsDT, ref EntriesDT, ref ManagerialEntriesDT, ref InvoiceExpensesItemsDT,
                                ref OperGUID, ref RestoreSucceeded, ActionSource))
                            {
                                // The switch is left with RestoreSucceeded as the helper set it:
                                // true after Cancel, false after a source mismatch or missing
                                // parent table.
                                break;
                            }
                            else
                            {
                                // An empty OperGUID means a plain accounting transaction. Either
                                // the type is not one of the known operations, or the user chose
                                // No in the question.
                                if (OperGUID!="")
                                {                                  
                                    // The operation type GUID is passed as the last argument,
                                    // which that method uses to choose the form.
                                    if (!ShowRestoredManagarialTransactrion(ActiveDatabase, pMyDORVOTRO_Interface, TransactionsDT,
                                        EntriesDT, ManagerialEntriesDT, InvoiceExpensesItemsDT, OperGUID))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // Also set when the helper returned true after only adding
                                        // an error, for example a failed read or save. Those
                                        // errors are still shown by the final ShowErrorMessage.
                                        RestoreSucceeded = true;
                                    }
                                }
                                else
                                {
                                    // The plain path also serves a log whose user answered No to
                                    // the operation question. The same logged transaction and
                                    // entry tables are used.
                                    if (ShowRestoredTransactrion(ActiveDatabase, pMyDORVOTRO_Interface, TransactionsDT, EntriesDT))
                                    {
                                        RestoreSucceeded = true;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            break;

                        // The || short-circuits, so the form is built only when the tables were
                        // found. Either part returning false leaves RestoreSucceeded false.
                        case "OA_DebitorCreditor":
                            if (!GetDatatablesFromLogDatasetDebitorCreditor(DSForShow,
                                ref DebitorCreditorDT,
                                ref DebitorCreditorBankAccountsDT,
                                ref DebitorCreditorAddressesDT,
                                ref DebitorCreditorPhonesDT,
                                ref LegalIdentifiersDT,
                                ref IsPersone)
                                ||
                                !ShowRestoredDebitorCreditor(ActiveDatabase, pMyDORVOTRO_Interface, DebitorCreditorDT,
                                                    DebitorCreditorBankAccountsDT, DebitorCreditorAddressesDT,
                                                    DebitorCreditorPhonesDT, 
                                                    LegalIdentifiersDT, IsPersone))
                            {
                                break;
                            }
                            else
                            {
                                RestoreSucceeded = true;
                            }
                            break;
                        // Items, fixed assets and services share this logged table name. The
                        // ItemType that the helper reads later picks the form.
                        case "OA_Items":
                            if (!GetDatatablesFromLogDatasetItem(DSForShow,
                                ref ItemsDT,
                                ref ItemStockUnitsDT, ref ItemType)
                                ||
                                !ShowRestoredItem(ActiveDatabase, pMyDORVOTRO_Interface, ItemsDT,                                                    
                                                    ItemStockUnitsDT, ItemType))
                            {
                                break;
                            }
                            else
                            {
                                RestoreSucceeded = true;
                            }
                            break;

                        // Employees follow the same pattern: tables first, then the modal form. A
                        // false from either part leaves the flag false.
                        case "OA_Employee":
                            if (!GetDatatablesFromLogDatasetEmployee(DSForShow,
                                ref EmployeeDT,
                                ref SalaryAccruedsDT)
                                ||
                                !ShowRestoredEmployee(ActiveDatabase, pMyDORVOTRO_Interface, EmployeeDT, SalaryAccruedsDT))
                            {
                                break;
                            }
                            else
                            {
                                RestoreSucceeded = true;
                            }
                            break;
                        // Agreements are the only case here whose Show helper can return false,
                        // which happens when Agreement.Duplicate fails.
                        case "OA_Agreements":
                            if (!GetDatatablesFromLogDatasetAgreements(DSForShow,
                                ref AgreementsDT,
                                ref AgreementItemsDT)
                                ||
                                !ShowRestoredAgreement(ActiveDatabase, pMyDORVOTRO_Interface, AgreementsDT, AgreementItemsDT))
                            {
                                break;
                            }
                            else
                            {
                                RestoreSucceeded = true;
                            }
                            break;
                        default:
                            break;
                    }
                }
                catch
                {
                }



                // Errors already collected, for example from CheckActionSource or a failed save,
                // are shown as they are, without adding the generic error.
                if (RestoreSucceeded || ActiveDatabase.ErrorsCount()!=0)
                {
                    // After the first row that got past the Comment check, the loop stops whether
                    // or not the restore worked. Example: for IDs 12 and 7 where the first row
                    // read has a Comment, the other row is left untouched.
                    break;
                }
                else
                {
                    // Added only when the DataBase list is still empty, so the user sees one
                    // specific cause instead of that cause plus a generic message.
                    ActiveDatabase.ErrorAdd(-1, "Error!",
                        "OA_LogID=[" + MyRow["OA_LogID"].ToString() + "] <T>Record ID</T>=[" + MyRow["Record ID"].ToString() + "] <T>No data for restore!</T>", "",
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name,
                        "RestoreOperationFromLog", "JaldaDor");

                    break;
                }

            }

            // Shows every error collected during the restore, including those from the Show...
            // helpers. This call is reached on every path except the early returns at the top.
            MyVELVETRO_Tools.ShowErrorMessage(pMyDORVOTRO_Interface, ActiveDatabase, "", true);

        }

        /// <summary>
        /// Show restored manadgerial transaction
        /// </summary>
        /// <param name="ActiveDatabase"></param>
        /// <param name="pMyDORVOTRO_Interface"></param>
        /// <param name="TransactionsDT"></param>
        /// <param name="EntriesDT"></param>
        /// <param name="ManagerialEntriesDT"></param>
        /// <param name="InvoiceExpensesItemsDT"></param>
        /// <param name="ActionSource"></param>
        /// <returns></returns>
        private bool ShowRestoredManagarialTransactrion(DataBase ActiveDatabase, DORVOTRO_Interface pMyDORVOTRO_Interface,
            DataTable TransactionsDT,
            DataTable EntriesDT, DataTable ManagerialEntriesDT,
            DataTable InvoiceExpensesItemsDT,
            string ActionSource
            )
        {
            #region Create new transaction database

            // Index order matters. Index 0 is the parent row whose new ID the save helper returns,
            // and indexes 1 to 3 are child tables saved under it.
            DORVOTRO_Tools.SaveDataToDatabasestruct[] DataBaseStruct = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            // Parallel to DataBaseStruct. ReadDataFromDatabase fills slot i with the rows and
            // layout for DataBaseStruct[i].TableName.
            DataTable[] DataBaseTables = new DataTable[4];

            // Read structure of all datatables
            #region Init MyTableListStruct

            DataBaseStruct[0].TableName = "OA_Transactions";
            // Reading with ID 0 gives each table's column layout to fill. If a row does come back
            // for the parent, it is reused below instead of adding a second one.
            DataBaseStruct[0].WHERE_String = "WHERE OA_TransactionsID=0";
            DataBaseStruct[0].ID_FieldName = "OA_TransactionsID";          

            // Managerial entries
            DataBaseStruct[1].TableName = "OA_ManagerialEntries";
            DataBaseStruct[1].WHERE_String = "WHERE OA_ManagerialEntriesID=0";
            DataBaseStruct[1].ID_FieldName = "OA_ManagerialEntriesID";

            // Invoice expenses items
            DataBaseStruct[2].TableName = "OA_InvoiceExpensesItems";
            DataBaseStruct[2].WHERE_String = "WHERE OA_InvoiceExpensesItemsID=0";
            DataBaseStruct[2].ID_FieldName = "OA_InvoiceExpensesItemsID";

            // Accounting entries
            DataBaseStruct[3].TableName = "OA_Entries";
            // Entries are selected through their parent column rather than their own ID. With the
            // value 0, both kinds of filter serve to fetch the column layout.
            DataBaseStruct[3].WHERE_String = "WHERE OA_TransactionsID=0";
            DataBaseStruct[3].ID_FieldName = "OA_EntriesID";

            #endregion // Init MyTableListStruct

            // Read data structure to DataBase DataTables
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                    DataBaseStruct, DataBaseTables,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                    ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(
                    MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name,
                    "RestoreOperationFromLog", "JaldaDor");

                // Returns true even though nothing was opened. The failure is reported through
                // ActiveDatabase's error list, which the caller checks after the switch.
                return true;
            }

            // Transactions DT
            DataRow InsertRow;

            // A count of 1 means a transaction with ID 0 was read. Its row is overwritten in place
            // so that only one parent row exists.
            if (DataBaseTables[0].Rows.Count == 1)
            {
                InsertRow = DataBaseTables[0].Rows[0];
                // Only the first logged transaction row is used. Columns are copied by name, so
                // logged columns that no longer exist in the table are dropped.
                MyDORVOTRO_Tools.CopyDataTableRowByColumnName(TransactionsDT, TransactionsDT.Rows[0], InsertRow);
            }
            else
            {
                // Usual case: no row came back, so a new row with the table's columns is filled
                // from the logged values and added.
                InsertRow = DataBaseTables[0].NewRow();
                MyDORVOTRO_Tools.CopyDataTableRowByColumnName(TransactionsDT, TransactionsDT.Rows[0], InsertRow);
                DataBaseTables[0].Rows.Add(InsertRow);
            }

            // Set empty values to 0
            if (DBNull.Value.Equals(DataBaseTables[0].Rows[0]["HasEntries"]))
            {
                // These defaults run after the copy, so they fill only what the logged row left as
                // DBNull. Example: a log without HasEntries saves 0 there, while a logged
                // HasEntries of 1 is kept.
                DataBaseTables[0].Rows[0]["HasEntries"] = 0;
            }
            if (DBNull.Value.Equals(DataBaseTables[0].Rows[0]["DocumentalConfirm"]))
            {
                DataBaseTables[0].Rows[0]["DocumentalConfirm"] = 0;
            }
            if (DBNull.Value.Equals(DataBaseTables[0].Rows[0]["IsStartBalance"]))
            {
                DataBaseTables[0].Rows[0]["IsStartBalance"] = 0;
            }
            if (DBNull.Value.Equals(DataBaseTables[0].Rows[0]["Delay"]))
            {
                DataBaseTables[0].Rows[0]["Delay"] = 0;
            }
            if (DBNull.Value.Equals(DataBaseTables[0].Rows[0]["TransactionDate"]))
            {
                // A missing date becomes the current local date and time of the machine running
                // the restore.
                DataBaseTables[0].Rows[0]["TransactionDate"] = DateTime.Now;
            }

            // Each logged managerial entry row becomes a new row in slot 1. An empty table adds
            // nothing, and slot 1 then holds no rows for the save.
            if (ManagerialEntriesDT.Rows.Count != 0)
            {
                foreach (DataRow MyRow in ManagerialEntriesDT.Rows)
                {
                    InsertRow = DataBaseTables[1].NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRowByColumnName(ManagerialEntriesDT, MyRow, InsertRow);

                    DataBaseTables[1].Rows.Add(InsertRow);
                }
            }

            if (InvoiceExpensesItemsDT.Rows.Count != 0)
            {
                foreach (DataRow MyRow in InvoiceExpensesItemsDT.Rows)
                {
                    InsertRow = DataBaseTables[2].NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRowByColumnName(InvoiceExpensesItemsDT, MyRow, InsertRow);

                    DataBaseTables[2].Rows.Add(InsertRow);
                }
            }

            // The table order inside the XML has no effect. Each logged table was matched by its
            // first column name and is copied into its fixed slot.
            if (EntriesDT.Rows.Count != 0)
            {
                foreach (DataRow MyRow in EntriesDT.Rows)
                {
                    InsertRow = DataBaseTables[3].NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRowByColumnName(EntriesDT, MyRow, InsertRow);

                    DataBaseTables[3].Rows.Add(InsertRow);
                }
            }

            #endregion // Create new transaction database

            #region Start updating

            // Start transaction
            MyDORVOTRO_Tools.DB_BeginTransaction(ActiveDatabase.isDBCompactEdition,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans,
                 ActiveDatabase.CommandTimeout);

                // Receives the new parent ID from the save, and the forms below open on it. The
                // column list given to the save names the same five columns that were defaulted
                // above.
                int ID = 0;

                // Save datatables
                if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)(ActionTypeENUM.ActionType_Insert)
                                    , ref ID
                                    , -1
                                    , "DocumentalConfirm,Delay,TransactionDate,IsStartBalance,HasEntries"
                                    , DataBaseStruct
                                    , DataBaseTables
                                    , ActiveDatabase.DBCeConnection
                                    , ActiveDatabase.oCeTrans
                                    , ActiveDatabase.DBConnection
                                    , ActiveDatabase.oTrans
                                    , ActiveDatabase.CommandTimeout
                                    , ActiveDatabase.MakeActionLog
                                    , ActiveDatabase.OA_UsersID
                                    , this.GetType().Name
                                    ))
                {
                    // Rollback transaction
                    MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    // The save failed. When the helper gave no description, nothing is added to
                    // the error list and the method still returns true.
                    if (MyDORVOTRO_Tools.ErrorDescription != "")
                    {
                        ActiveDatabase.ErrorAdd(
                            MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                            ErrorTypeENUM.ErrorType_Error,
                            Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name,
                            "RestoreOperationFromLog", "JaldaDor");
                    }
                    // The caller treats true as success. A failed save without a description
                    // therefore ends the restore with no form and no message.
                    return true;
                }
                else
                {
                    // The value switched on is the operation type GUID. The forms are shown
                    // without blocking, and saving in them is reported later through the
                    // GetUpdateID handlers.
                    switch (ActionSource)
                    {
                        // The case labels are the operation type GUIDs from IsManagerialOperation,
                        // without name comments. Each case builds the form, subscribes, rolls back
                        // and shows, in that order. The cases differ only in form type, field,
                        // event and constructor arguments.
                        case "DBE6D069-453E-4DB5-A010-D528DD66227D":
                            // The form must be constructed before the rollback. It reads the
                            // temporary rows by ID in its constructor, and after the rollback that
                            // ID no longer exists.
                            this.MyAcceptOperation = new FormAcceptOperationUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0,0);

                            // Subscribe before Show so that a save in the form reaches
                            // ActionSucceded.
                            this.MyAcceptOperation.GetAcceptOperationUpdateID += new GetAcceptOperationUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            // Show returns at once. The form stays open after this method and
                            // RestoreOperationFromLog have both returned.
                            this.MyAcceptOperation.Show();
                            break;

                        case "229D16CA-96C9-4AB2-8BE9-C61FA8B724E6":
                            this.MyBankTransferForeign = new FormBankTransferForeignUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null);

                            this.MyBankTransferForeign.GetBankTransferForeignUpdateID += new GetBankTransferForeignUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyBankTransferForeign.Show();
                            break;

                        case "1C4345B5-D0C3-448C-BF64-CA76E5E124EE":
                            this.MyBankTransfers = new FormBankTransfersUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null);

                            this.MyBankTransfers.GetBankTransfersUpdateID += new GetBankTransfersUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyBankTransfers.Show();
                            break;

                        case "E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD":
                            this.MyCashIncomeOrders = new FormCashIncomeOrderUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null);

                            this.MyCashIncomeOrders.GetCashIncomeOrderUpdateID += new GetCashIncomeOrderUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyCashIncomeOrders.Show();
                            break;

                        case "FB8EB091-B40A-459E-986B-336C4EEC0E48":
                            this.MyCashOutLayOrders = new FormCashOutlayOrderUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null);

                            this.MyCashOutLayOrders.GetCashOutlayOrderUpdateID += new GetCashOutlayOrderUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyCashOutLayOrders.Show();
                            break;

                        case "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3":
                            // Order and proforma forms take a single extra argument 0, while stock
                            // operation forms take two.
                            this.MyOrdersFromByuers = new FormOrdersFromByuerUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0);

                            this.MyOrdersFromByuers.GetOrdersFromByuerUpdateID += new GetOrdersFromByuerUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyOrdersFromByuers.Show();
                            break;

                        case "C996BECD-7441-4D07-988D-4A1C2190383D":
                            this.MyFormOrdersOfTransfersUpdate = new FormOrdersOfTransfersUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0);

                            this.MyFormOrdersOfTransfersUpdate.GetOrdersOfTransfersUpdateID += new GetOrdersOfTransfersUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyFormOrdersOfTransfersUpdate.Show();
                            break;

                        case "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9":
                            this.MyFormOrdersToSupplyersUpdate = new FormOrdersToSupplyersUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0);

                            this.MyFormOrdersToSupplyersUpdate.GetOrdersToSupplyersUpdateID += new GetOrdersToSupplyersUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyFormOrdersToSupplyersUpdate.Show();
                            break;


                        case "34B0FE1C-94A0-4F47-8266-29FF87F10EE6":
                            this.MyProformaInvoicesUpdate = new FormProformaInvoicesUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0);

                            this.MyProformaInvoicesUpdate.GetProformaInvoicesUpdateID += new GetProformaInvoicesUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyProformaInvoicesUpdate.Show();
                            break;

                        case "D535E216-9A2E-4049-AF77-70B03859F948":
                            this.MyReturnFromCustomer = new FormReturnFromCustomerOperationUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0,0);

                            this.MyReturnFromCustomer.GetReturnFromCustomerOperationUpdateID += new GetReturnFromCustomerOperationUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyReturnFromCustomer.Show();
                            break;

                        case "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8":
                            this.MyReturnToSupplier = new FormReturnToSupplierOperationUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0,0);

                            this.MyReturnToSupplier.GetReturnToSupplierOperationUpdateID += new GetReturnToSupplierOperationUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyReturnToSupplier.Show();
                            break;

                        case "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6":
                            this.MySupplyOperation = new FormSupplyOperationUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0,0);

                            this.MySupplyOperation.GetSupplyOperationUpdateID += new GetSupplyOperationUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MySupplyOperation.Show();
                            break;

                        case "0E534767-98E6-452E-A872-406F2114FE0A":
                            this.MyInventoryOperationUpdate = new FormInventoryOperationUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0,0);

                            this.MyInventoryOperationUpdate.GetInventoryOperationUpdateID += new GetInventoryOperationUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyInventoryOperationUpdate.Show();
                            break;

                        case "FD27857F-2AA4-45E6-9C51-C6DF6284D0B9":
                            this.MyTransferOperation = new FormTransferOperationUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0,0);

                            this.MyTransferOperation.GetTransferOperationUpdateID += new GetTransferOperationUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyTransferOperation.Show();
                            break;

                        case "D8EBEA85-FF7A-4459-8293-6F280D17A818":
                            this.MyWriteOffOperation = new FormWriteOffOperationUpdate(
                                Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                                ID,
                                ActiveDatabase,
                                pMyDORVOTRO_Interface, null, 0, 0);

                            this.MyWriteOffOperation.GetWriteOffOperationUpdateID += new GetWriteOffOperationUpdateIDEventHandler(GetUpdateID);
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                            this.MyWriteOffOperation.Show();
                            break;

                        // Other types open no form. The rollback still has to run so the temporary
                        // rows and the open transaction do not stay behind.
                        default:
                            // Rollback transaction
                            MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                            break;
                    }

                    // Returned after the switch for every operation type, including a GUID that
                    // opened no form.
                    return true;
                }

            #endregion // Start updating
        }

        /// <summary>
        /// Events to open ans show forms with ID property
        /// </summary>

        #region GetUpdateID
        private void GetUpdateID(object selder, GetAcceptOperationUpdateIDEventArgs e) 
        {
            // Each handler reads the ID from the form stored in its field, not from the event
            // arguments. A newer form of the same kind replaces the field, and the handler then
            // reads that newer form's ID.
            ActionSucceded(this.MyAcceptOperation.ID);
        }
        /// <summary>
        /// One overload exists per form event type. C# picks the overload from the delegate type
        /// named in each subscription, so every handler here shares the name GetUpdateID.
        /// </summary>
        private void GetUpdateID(object selder, GetBankTransferForeignUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MyBankTransferForeign.ID);
        }
        private void GetUpdateID(object selder, GetBankTransfersUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MyBankTransfers.ID);
        }
        private void GetUpdateID(object selder, GetCashIncomeOrderUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MyCashIncomeOrders.ID);
        }
        private void GetUpdateID(object selder, GetCashOutlayOrderUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MyCashOutLayOrders.ID);
        }
        private void GetUpdateID(object selder, GetOrdersFromByuerUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MyOrdersFromByuers.ID);
        }
        private void GetUpdateID(object selder, GetOrdersOfTransfersUpdateIDEventArgs e)
        {
            ActionSucceded(this.MyFormOrdersOfTransfersUpdate.ID);
        }
        private void GetUpdateID(object selder, GetOrdersToSupplyersUpdateIDEventArgs e)
        {
            ActionSucceded(this.MyFormOrdersToSupplyersUpdate.ID);
        }
        private void GetUpdateID(object selder, GetProformaInvoicesUpdateIDEventArgs e)
        {
            ActionSucceded(this.MyProformaInvoicesUpdate.ID);
        }
        private void GetUpdateID(object selder, GetReturnFromCustomerOperationUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MyReturnFromCustomer.ID);
        }
        private void GetUpdateID(object selder, GetReturnToSupplierOperationUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MyReturnToSupplier.ID);
        }
        private void GetUpdateID(object selder, GetSupplyOperationUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MySupplyOperation.ID);
        }
        private void GetUpdateID(object selder, GetInventoryOperationUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MyInventoryOperationUpdate.ID);
        }
        private void GetUpdateID(object selder, GetTransferOperationUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MyTransferOperation.ID);
        }
        private void GetUpdateID(object selder, GetWriteOffOperationUpdateIDEventArgs e) 
        {
            ActionSucceded(this.MyWriteOffOperation.ID);
        }

        /// <summary>
        /// Handler for the plain accounting transaction form opened by ShowRestoredTransactrion.
        /// </summary>
        private void GetUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
        {
            ActionSucceded(this.MyFormTransactionsUpdate.ID);
        }

        /// <summary>
        /// Raise event with the saved record ID, or show message when nobody listens
        /// </summary>
        /// <param name="LogIDs"></param>
        private void ActionSucceded(int LogIDs)
        {
            // Raise event
            if (AfterRestoreLog != null)
            {
                // Wraps the ID that the GetUpdateID handler read from its form.
                AfterRestoreLogArgs args = new AfterRestoreLogArgs(LogIDs);
                OnAfterRestoreLog(args);
            }
            else
            {
                // Uses the interface stored by RestoreOperationFromLog, because this runs later
                // from a form event and has no interface parameter.
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                    "Attention!", "Action succeded! Refresh open forms to see added operation.", "VELVETRO", "ActionSucceded");
            }
        }

        #endregion // GetUpdateID

        /// <summary>
        /// Show restored transaction
        /// </summary>
        /// <param name="ActiveDatabase"></param>
        /// <param name="pMyDORVOTRO_Interface"></param>
        /// <param name="TransactionsDT"></param>
        /// <param name="EntriesDT"></param>
        /// <returns></returns>
        private bool ShowRestoredTransactrion(DataBase ActiveDatabase, DORVOTRO_Interface pMyDORVOTRO_Interface, DataTable TransactionsDT,
            DataTable EntriesDT
            )
        {
            #region Create new transaction database

            // Plain transaction restore. Index 0 holds the transaction and index 1 its entries.
            // Nothing is defaulted here, unlike the managerial case.
            DORVOTRO_Tools.SaveDataToDatabasestruct[] DataBaseStruct = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            DataTable[] DataBaseTables = new DataTable[2];

            // Read structure of all datatables
            #region Init MyTableListStruct

            DataBaseStruct[0].TableName = "OA_Transactions";
            DataBaseStruct[0].WHERE_String = "WHERE OA_TransactionsID=0";
            DataBaseStruct[0].ID_FieldName = "OA_TransactionsID";

            DataBaseStruct[1].TableName = "OA_Entries";
            // Entries are again selected through their parent column, as in the managerial helper.
            DataBaseStruct[1].WHERE_String = "WHERE OA_TransactionsID=0";
            DataBaseStruct[1].ID_FieldName = "OA_EntriesID";

            #endregion // Init MyTableListStruct

            // Read data structure to DataBase DataTables
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                    DataBaseStruct, DataBaseTables,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                    ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(
                    MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name,
                    "RestoreOperationFromLog", "JaldaDor");

                // A failure to read the structure is reported through the error list and still
                // returns true. The caller then sees the collected errors and stops.
                return true;
            }

            // Transactions DT
            DataRow InsertRow;

            // Only the first logged transaction row is used, and any further transaction rows in
            // the log are ignored.
            if (DataBaseTables[0].Rows.Count == 1)
            {
                InsertRow = DataBaseTables[0].Rows[0];
                MyDORVOTRO_Tools.CopyDataTableRowByColumnName(TransactionsDT, TransactionsDT.Rows[0], InsertRow);
            }
            else
            {
                InsertRow = DataBaseTables[0].NewRow();
                MyDORVOTRO_Tools.CopyDataTableRowByColumnName(TransactionsDT, TransactionsDT.Rows[0], InsertRow);
                DataBaseTables[0].Rows.Add(InsertRow);
            }

            // Every logged entry row becomes a new row in slot 1. An empty table adds none.
            if (EntriesDT.Rows.Count != 0)
            {
                foreach (DataRow MyRow in EntriesDT.Rows)
                {
                    InsertRow = DataBaseTables[1].NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRowByColumnName(EntriesDT, MyRow, InsertRow);

                    DataBaseTables[1].Rows.Add(InsertRow);
                }
            }

            #endregion // Create new transaction database

            #region Start updating

            // Start transaction
            MyDORVOTRO_Tools.DB_BeginTransaction(ActiveDatabase.isDBCompactEdition,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans,
                 ActiveDatabase.CommandTimeout);

                // The same write, open form and roll back sequence as for managerial operations.
                // Here "Comment,TransactionDate" is the column list given to the save helper.
                int ID = 0;

                // Save datatables
                if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)(ActionTypeENUM.ActionType_Insert)
                                    , ref ID
                                    , -1
                                    , "Comment,TransactionDate"
                                    , DataBaseStruct
                                    , DataBaseTables
                                    , ActiveDatabase.DBCeConnection
                                    , ActiveDatabase.oCeTrans
                                    , ActiveDatabase.DBConnection
                                    , ActiveDatabase.oTrans
                                    , ActiveDatabase.CommandTimeout
                                    , ActiveDatabase.MakeActionLog
                                    , ActiveDatabase.OA_UsersID
                                    , this.GetType().Name
                                    ))
                {
                    // Rollback transaction
                    MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    
                    if (MyDORVOTRO_Tools.ErrorDescription != "")
                    {
                        ActiveDatabase.ErrorAdd(
                            MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                            ErrorTypeENUM.ErrorType_Error,
                            Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name,
                            "RestoreOperationFromLog", "JaldaDor");
                    }
                    // As in the managerial helper, true here ends the restore. Any description was
                    // added to the error list above.
                    return true;
                }
                else
                {
                    // This is constructed while the rows still exist, and rolled back afterwards.
                    this.MyFormTransactionsUpdate = new FormTransactionsUpdate((int)ActionTypeENUM.ActionType_Insert,
                        ID,
                        ActiveDatabase, pMyDORVOTRO_Interface,0,"", null, false);
                    
                    // Subscribed before the rollback and Show, as in the managerial cases, so a
                    // save in the form reaches ActionSucceded.
                    this.MyFormTransactionsUpdate.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(GetUpdateID);
                    // Rollback transaction
                    MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                    // Non-modal. A later save reaches ActionSucceded through the
                    // GetTransactionUpdateID overload.
                    this.MyFormTransactionsUpdate.Show();
                    
                    // True whether or not the user later saves the form.
                    return true;
                }

            #endregion // Start updating
        }

        /// <summary>
        /// Generate window for Agreement with restored values
        /// </summary>
        /// <param name="ActiveDatabase"></param>
        /// <param name="pMyDORVOTRO_Interface"></param>
        /// <param name="AgreementsDT"></param>
        /// <param name="AgreementItemsDT"></param>
        /// <returns></returns>
        private bool ShowRestoredAgreement(DataBase ActiveDatabase, DORVOTRO_Interface pMyDORVOTRO_Interface, DataTable AgreementsDT,
            DataTable AgreementItemsDT)
        {
            // Agreements are rebuilt in memory by Agreement.Duplicate and handed to the form
            // directly, so no temporary database write or rollback is needed. A failed Duplicate
            // returns false, and the caller then adds "No data for restore".
            Agreement MyAgreement = new Agreement();

            // Duplicate receives the logged tables directly. Its false result is the only false
            // return among the ShowRestored helpers.
            if (!MyAgreement.Duplicate(ActiveDatabase, AgreementsDT, AgreementItemsDT))
            {
                return false;
            }

            // The form gets ID 0 and the prepared Agreement object, in the argument position where
            // the other restore forms receive null.
            FormAgreementsUpdate MyFormAgreementsUpdate =
                new FormAgreementsUpdate((int)ActionTypeENUM.ActionType_Insert,
                0,
                ActiveDatabase, pMyDORVOTRO_Interface, MyAgreement, 0, false,"");

            // Shown without blocking and with no save handler attached, so no AfterRestoreLog
            // event or success notice follows an agreement restore from this class.
            MyFormAgreementsUpdate.Show();

            return true;
        }

        /// <summary>
        /// Generate window for employee with restored values
        /// </summary>
        /// <param name="ActiveDatabase"></param>
        /// <param name="pMyDORVOTRO_Interface"></param>
        /// <param name="EmployeeDT"></param>
        /// <param name="SalaryAccruedsDT"></param>
        /// <returns></returns>
        private bool ShowRestoredEmployee(DataBase ActiveDatabase, DORVOTRO_Interface pMyDORVOTRO_Interface, DataTable EmployeeDT,
            DataTable SalaryAccruedsDT)
        {
            #region Create new transaction database

            // The employee restore uses the same write and roll back sequence. It shows the form
            // modally and raises AfterRestoreLog itself on OK, because FormEmployeeUpdate is not
            // wired to a GetUpdateID handler.
            DORVOTRO_Tools.SaveDataToDatabasestruct[] DataBaseStruct = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            DataTable[] DataBaseTables = new DataTable[2];

            // Read structure of all datatables
            #region Init MyTableListStruct

            DataBaseStruct[0].TableName = "OA_Employee";
            DataBaseStruct[0].WHERE_String = "WHERE OA_EmployeeID=0";
            DataBaseStruct[0].ID_FieldName = "OA_EmployeeID";

            DataBaseStruct[1].TableName = "OA_SalaryAccrueds";
            DataBaseStruct[1].WHERE_String = "WHERE OA_SalaryAccruedsID=0";
            // Salary accruals are saved as children of the new employee row in slot 0.
            DataBaseStruct[1].ID_FieldName = "OA_SalaryAccruedsID";

            #endregion // Init MyTableListStruct

            // Read data structure to DataBase DataTables
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                    DataBaseStruct, DataBaseTables,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                    ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(
                    MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name,
                    "RestoreOperationFromLog", "JaldaDor");

                // A read failure is reported only through the error list. No form is built or
                // shown.
                return true;
            }

            // Transactions DT
            DataRow InsertRow;

            // Reuses an existing row with ID 0, otherwise adds a new one, as the transaction
            // helpers do.
            if (DataBaseTables[0].Rows.Count == 1)
            {
                InsertRow = DataBaseTables[0].Rows[0];
                MyDORVOTRO_Tools.CopyDataTableRowByColumnName(EmployeeDT, EmployeeDT.Rows[0], InsertRow);
            }
            else
            {
                InsertRow = DataBaseTables[0].NewRow();
                MyDORVOTRO_Tools.CopyDataTableRowByColumnName(EmployeeDT, EmployeeDT.Rows[0], InsertRow);
                DataBaseTables[0].Rows.Add(InsertRow);
            }

            // One new row per logged salary accrual. A missing or empty table adds none.
            if (SalaryAccruedsDT.Rows.Count != 0)
            {
                foreach (DataRow MyRow in SalaryAccruedsDT.Rows)
                {
                    InsertRow = DataBaseTables[1].NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRowByColumnName(SalaryAccruedsDT, MyRow, InsertRow);

                    DataBaseTables[1].Rows.Add(InsertRow);
                }
            }

            #endregion // Create new transaction database

            #region Start updating

            // Start transaction
            MyDORVOTRO_Tools.DB_BeginTransaction(ActiveDatabase.isDBCompactEdition,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans,
                 ActiveDatabase.CommandTimeout);

            // Receives the new employee ID. The save is given an empty column list, unlike the
            // transaction restores.
            int ID = 0;

            // Save datatables
            if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)(ActionTypeENUM.ActionType_Insert)
                                , ref ID
                                , -1
                                , ""
                                , DataBaseStruct
                                , DataBaseTables
                                , ActiveDatabase.DBCeConnection
                                , ActiveDatabase.oCeTrans
                                , ActiveDatabase.DBConnection
                                , ActiveDatabase.oTrans
                                , ActiveDatabase.CommandTimeout
                                , ActiveDatabase.MakeActionLog
                                , ActiveDatabase.OA_UsersID
                                , this.GetType().Name
                                ))
            {
                // Rollback transaction
                MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                if (MyDORVOTRO_Tools.ErrorDescription != "")
                {
                    ActiveDatabase.ErrorAdd(
                        MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name,
                        "RestoreOperationFromLog", "JaldaDor");
                }
                // True ends the restore. Any description was added to the error list above.
                return true;
            }
            else
            {
                // Constructed before the rollback so it can load the temporary employee row. The
                // dialog result is checked only after the rollback.
                this.MyFormEmployeeUpdate = new FormEmployeeUpdate((int)ActionTypeENUM.ActionType_Insert,
                    ID,
                    ActiveDatabase, pMyDORVOTRO_Interface);

                // Rollback transaction
                MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                // Modal, so the result is known here and the saved ID can be reported without a
                // handler.
                if (MyFormEmployeeUpdate.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (AfterRestoreLog != null)
                    {
                        // The same event and fallback notice as ActionSucceded, written out
                        // inline.
                        AfterRestoreLogArgs args = new AfterRestoreLogArgs(MyFormEmployeeUpdate.ID);
                        OnAfterRestoreLog(args);
                    }
                    else
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                            "Attention!", "Action succeded! Refresh open forms to see added operation.", "VELVETRO", "ActionSucceded");
                    }
                }
                
                // A cancelled dialog also returns true, so the caller counts the restore as done
                // and adds no error.
                return true;
            }

            #endregion // Start updating
        }

        /// <summary>
        /// Generate window for Item
        /// </summary>        
        private bool ShowRestoredItem(DataBase ActiveDatabase, DORVOTRO_Interface pMyDORVOTRO_Interface, DataTable ItemsDT,
            DataTable ItemStockUnitsDT, int ItemType)
        {
            #region Create new transaction database

            // The item restore uses the same sequence. The ItemType read from the logged row picks
            // the form: 0 items, 1 fixed assets, 2 services. Any other value only rolls back.
            DORVOTRO_Tools.SaveDataToDatabasestruct[] DataBaseStruct = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            DataTable[] DataBaseTables = new DataTable[2];

            // Read structure of all datatables
            #region Init MyTableListStruct

            DataBaseStruct[0].TableName = "OA_Items";
            DataBaseStruct[0].WHERE_String = "WHERE OA_ItemsID=0";
            DataBaseStruct[0].ID_FieldName = "OA_ItemsID";

            DataBaseStruct[1].TableName = "OA_ItemStockUnits";
            DataBaseStruct[1].WHERE_String = "WHERE OA_ItemStockUnitsID=0";
            DataBaseStruct[1].ID_FieldName = "OA_ItemStockUnitsID";

            #endregion // Init MyTableListStruct

            // Read data structure to DataBase DataTables
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                    DataBaseStruct, DataBaseTables,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                    ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(
                    MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name,
                    "RestoreOperationFromLog", "JaldaDor");

                return true;
            }

            // Transactions DT
            DataRow InsertRow;

            // As in the other helpers, a row read for ID 0 is overwritten instead of a second
            // parent row being added.
            if (DataBaseTables[0].Rows.Count == 1)
            {
                InsertRow = DataBaseTables[0].Rows[0];
                MyDORVOTRO_Tools.CopyDataTableRowByColumnName(ItemsDT, ItemsDT.Rows[0], InsertRow);
            }
            else
            {
                InsertRow = DataBaseTables[0].NewRow();
                MyDORVOTRO_Tools.CopyDataTableRowByColumnName(ItemsDT, ItemsDT.Rows[0], InsertRow);
                DataBaseTables[0].Rows.Add(InsertRow);
            }


            // Stock unit rows become children of the new item row.
            if (ItemStockUnitsDT.Rows.Count != 0)
            {
                foreach (DataRow MyRow in ItemStockUnitsDT.Rows)
                {
                    InsertRow = DataBaseTables[1].NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRowByColumnName(ItemStockUnitsDT, MyRow, InsertRow);

                    DataBaseTables[1].Rows.Add(InsertRow);
                }
            }

            #endregion // Create new transaction database

            #region Start updating

            // Start transaction
            MyDORVOTRO_Tools.DB_BeginTransaction(ActiveDatabase.isDBCompactEdition,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans,
                 ActiveDatabase.CommandTimeout);

            // As for employees, the save gets an empty column list.
            int ID = 0;

            // Save datatables
            if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)(ActionTypeENUM.ActionType_Insert)
                                , ref ID
                                , -1
                                , ""
                                , DataBaseStruct
                                , DataBaseTables
                                , ActiveDatabase.DBCeConnection
                                , ActiveDatabase.oCeTrans
                                , ActiveDatabase.DBConnection
                                , ActiveDatabase.oTrans
                                , ActiveDatabase.CommandTimeout
                                , ActiveDatabase.MakeActionLog
                                , ActiveDatabase.OA_UsersID
                                , this.GetType().Name
                                ))
            {
                // Rollback transaction
                MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                if (MyDORVOTRO_Tools.ErrorDescription != "")
                {
                    // This error is tagged with Update as its method name, unlike the read failure
                    // above.
                    ActiveDatabase.ErrorAdd(
                        MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name,
                        "Update", "JaldaDor");
                }
                return true;
            }
            else
            {
                // Example: a logged ItemType of 2 opens the service form, and a value of 5 opens
                // nothing, only rolls back, and still returns true.
                switch (ItemType)
                {
                    case 0:
                        // Items and services open in ActionTypeENUM.ActionType_Update on the temporary ID,
                        // while fixed assets open in ADD. In every case the form is built before
                        // the rollback.
                        this.MyFormItemsUpdate = new FormItemsUpdate(ActionTypeENUM.ActionType_Update,
                            ID,
                            ActiveDatabase, pMyDORVOTRO_Interface, null);

                        // Rollback transaction
                        MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                        // Modal, so the ID is read as soon as it closes with OK.
                        if (this.MyFormItemsUpdate.ShowDialog() == DialogResult.OK)
                        {
                            // Raise event
                            if (AfterRestoreLog != null)
                            {
                                AfterRestoreLogArgs args = new AfterRestoreLogArgs(MyFormItemsUpdate.ID);
                                OnAfterRestoreLog(args);
                            }
                            else
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                                    "Attention!", "Action succeded! Refresh open forms to see added operation.", "VELVETRO", "ActionSucceded");
                            }
                        }

                        break;

                    case 1:
                        // Fixed assets get the action as an int cast, while items and services get
                        // the enum value directly.
                        this.MyFormFixedAssetsUpdate = new FormFixedAssetsUpdate((int)ActionTypeENUM.ActionType_Insert,
                            ID,
                            ActiveDatabase, pMyDORVOTRO_Interface, null);

                        // Rollback transaction
                        MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                        if (this.MyFormFixedAssetsUpdate.ShowDialog() == DialogResult.OK)
                        {
                            // Raise event
                            if (AfterRestoreLog != null)
                            {
                                AfterRestoreLogArgs args = new AfterRestoreLogArgs(MyFormFixedAssetsUpdate.ID);
                                OnAfterRestoreLog(args);
                            }
                            else
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                                    "Attention!", "Action succeded! Refresh open forms to see added operation.", "VELVETRO", "ActionSucceded");
                            }
                        }

                        break;

                    case 2:
                        this.MyFormServiceUpdate = new FormServiceUpdate(ActionTypeENUM.ActionType_Update,
                            ID,
                            ActiveDatabase, pMyDORVOTRO_Interface, null);

                        // Rollback transaction
                        MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                        if (this.MyFormServiceUpdate.ShowDialog() == DialogResult.OK)
                        {
                            // Raise event
                            if (AfterRestoreLog != null)
                            {
                                AfterRestoreLogArgs args = new AfterRestoreLogArgs(MyFormServiceUpdate.ID);
                                OnAfterRestoreLog(args);
                            }
                            else
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                                    "Attention!", "Action succeded! Refresh open forms to see added operation.", "VELVETRO", "ActionSucceded");
                            }
                        }

                        break;

                    // No form is shown, yet true is returned, so the caller reports neither
                    // success nor an error.
                    default:
                        // Rollback transaction
                        MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                        break;
                }

                return true;
            }

            #endregion // Start updating
        }

        /// <summary>
        /// Generate window for debitor/creditor
        /// </summary>        
        private bool ShowRestoredDebitorCreditor(DataBase ActiveDatabase, DORVOTRO_Interface pMyDORVOTRO_Interface, DataTable DebitorCreditorDT,
            DataTable DebitorCreditorBankAccountsDT, DataTable DebitorCreditorAddressesDT, DataTable DebitorCreditorPhonesDT,
            DataTable LegalIdentifiersDT, bool IsPersone)
        {
            #region Create new transaction database

            // Partner restore. Index 0 is the partner row and indexes 1 to 4 are its bank
            // accounts, addresses, phones and legal identifiers, each saved under the new parent
            // ID.
            DORVOTRO_Tools.SaveDataToDatabasestruct[] DataBaseStruct = new DORVOTRO_Tools.SaveDataToDatabasestruct[5];
            DataTable[] DataBaseTables = new DataTable[5];

            // Read structure of all datatables
            #region Init MyTableListStruct

            DataBaseStruct[0].TableName = "OA_DebitorCreditor";
            DataBaseStruct[0].WHERE_String = "WHERE OA_DebitorCreditorID=0";
            DataBaseStruct[0].ID_FieldName = "OA_DebitorCreditorID";

            DataBaseStruct[1].TableName = "OA_DebitorCreditorBankAccounts";
            DataBaseStruct[1].WHERE_String = "WHERE OA_DebitorCreditorBankAccountsID=0";
            DataBaseStruct[1].ID_FieldName = "OA_DebitorCreditorBankAccountsID";

            DataBaseStruct[2].TableName = "OA_DebitorCreditorAddresses";
            DataBaseStruct[2].WHERE_String = "WHERE OA_DebitorCreditorAddressesID=0";
            DataBaseStruct[2].ID_FieldName = "OA_DebitorCreditorAddressesID";

            DataBaseStruct[3].TableName = "OA_DebitorCreditorPhones";
            DataBaseStruct[3].WHERE_String = "WHERE OA_DebitorCreditorPhonesID=0";
            DataBaseStruct[3].ID_FieldName = "OA_DebitorCreditorPhonesID";

            DataBaseStruct[4].TableName = "OA_LegalIdentifiers";
            DataBaseStruct[4].WHERE_String = "WHERE OA_LegalIdentifiersID=0";
            // Legal identifiers are saved in the last child slot, under the new partner ID like
            // the other three.
            DataBaseStruct[4].ID_FieldName = "OA_LegalIdentifiersID";

            #endregion // Init MyTableListStruct

            // Read data structure to DataBase DataTables
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(Convert.ToInt32(ActionTypeENUM.ActionType_Insert),
                    DataBaseStruct, DataBaseTables,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                    ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(
                    MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name,
                    "RestoreOperationFromLog", "JaldaDor");

                return true;
            }

            // Transactions DT
            DataRow InsertRow;

            // A row read for ID 0 is overwritten in place, as in the other restore helpers.
            if (DataBaseTables[0].Rows.Count == 1)
            {
                InsertRow = DataBaseTables[0].Rows[0];
                MyDORVOTRO_Tools.CopyDataTableRowByColumnName(DebitorCreditorDT, DebitorCreditorDT.Rows[0], InsertRow);
            }
            else
            {
                InsertRow = DataBaseTables[0].NewRow();
                MyDORVOTRO_Tools.CopyDataTableRowByColumnName(DebitorCreditorDT, DebitorCreditorDT.Rows[0], InsertRow);
                DataBaseTables[0].Rows.Add(InsertRow);
            }


            // Bank accounts, addresses, phones and legal identifiers each get one new row per
            // logged row. A missing or empty table adds none.
            if (DebitorCreditorBankAccountsDT.Rows.Count != 0)
            {
                foreach (DataRow MyRow in DebitorCreditorBankAccountsDT.Rows)
                {
                    InsertRow = DataBaseTables[1].NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRowByColumnName(DebitorCreditorBankAccountsDT, MyRow, InsertRow);

                    DataBaseTables[1].Rows.Add(InsertRow);
                }
            }

            if (DebitorCreditorAddressesDT.Rows.Count != 0)
            {
                foreach (DataRow MyRow in DebitorCreditorAddressesDT.Rows)
                {
                    InsertRow = DataBaseTables[2].NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRowByColumnName(DebitorCreditorAddressesDT, MyRow, InsertRow);

                    DataBaseTables[2].Rows.Add(InsertRow);
                }
            }

            if (DebitorCreditorPhonesDT.Rows.Count != 0)
            {
                foreach (DataRow MyRow in DebitorCreditorPhonesDT.Rows)
                {
                    InsertRow = DataBaseTables[3].NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRowByColumnName(DebitorCreditorPhonesDT, MyRow, InsertRow);

                    DataBaseTables[3].Rows.Add(InsertRow);
                }
            }

            if (LegalIdentifiersDT.Rows.Count != 0)
            {
                foreach (DataRow MyRow in LegalIdentifiersDT.Rows)
                {
                    InsertRow = DataBaseTables[4].NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRowByColumnName(LegalIdentifiersDT, MyRow, InsertRow);

                    DataBaseTables[4].Rows.Add(InsertRow);
                }
            }

            #endregion // Create new transaction database

            #region Start updating

            // Start transaction
            MyDORVOTRO_Tools.DB_BeginTransaction(ActiveDatabase.isDBCompactEdition,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans,
                 ActiveDatabase.CommandTimeout);

            // Receives the new partner ID. The save is given "Name" as its column list.
            int ID = 0;

            // Save datatables
            if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)(ActionTypeENUM.ActionType_Insert)
                                , ref ID
                                , -1
                                , "Name"
                                , DataBaseStruct
                                , DataBaseTables
                                , ActiveDatabase.DBCeConnection
                                , ActiveDatabase.oCeTrans
                                , ActiveDatabase.DBConnection
                                , ActiveDatabase.oTrans
                                , ActiveDatabase.CommandTimeout
                                , ActiveDatabase.MakeActionLog
                                , ActiveDatabase.OA_UsersID
                                , this.GetType().Name
                                ))
            {
                // Rollback transaction
                MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                if (MyDORVOTRO_Tools.ErrorDescription != "")
                {
                    ActiveDatabase.ErrorAdd(
                        MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name,
                        "RestoreOperationFromLog", "JaldaDor");
                }
                return true;
            }
            else
            {
                // IsPersone comes from the logged IsPerson column and selects the person form or
                // the organization form. If the logged table has no rows, the default false opens
                // the organization form.
                if (!IsPersone)
                {
                    // Built before the rollback so it can load the temporary rows.
                    this.MyFormOrganizationsUpdate = new FormOrganizationsUpdate((int)ActionTypeENUM.ActionType_Insert,
                        ID,
                        ActiveDatabase, pMyDORVOTRO_Interface, 0, -1, -1, -1, null);

                    // Rollback transaction
                    MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                    // Modal. The ID is read only after an OK close, and any other close reports
                    // nothing.
                    if (this.MyFormOrganizationsUpdate.ShowDialog() == DialogResult.OK)
                    {
                        // Raise event
                        if (AfterRestoreLog != null)
                        {
                            AfterRestoreLogArgs args = new AfterRestoreLogArgs(MyFormOrganizationsUpdate.ID);
                            OnAfterRestoreLog(args);
                        }
                        else
                        {
                            MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                                "Attention!", "Action succeded! Refresh open forms to see added operation.", "VELVETRO", "ActionSucceded");
                        }
                    }
                }
                else if (IsPersone == true)
                {
                    // The person form takes more arguments than the organization form, including
                    // an extra -1 and a trailing -1 after the null.
                    this.MyFormPersonUpdate = new FormPersonUpdate((int)ActionTypeENUM.ActionType_Insert,
                        ID,
                        ActiveDatabase, pMyDORVOTRO_Interface, 0, -1, -1, -1, -1, null, -1);

                    // Rollback transaction
                    MyDORVOTRO_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                    if (this.MyFormPersonUpdate.ShowDialog() == DialogResult.OK)
                    {
                        // Raise event
                        if (AfterRestoreLog != null)
                        {
                            AfterRestoreLogArgs args = new AfterRestoreLogArgs(MyFormPersonUpdate.ID);
                            OnAfterRestoreLog(args);
                        }
                        else
                        {
                            MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                                "Attention!", "Action succeded! Refresh open forms to see added operation.", "VELVETRO", "ActionSucceded");
                        }
                    }
                }

                // True for both forms and for a cancelled dialog.
                return true;
            }

            #endregion // Start updating
        }

        /// <summary>
        /// Перебрать DataSet и выделить оттуда необходимые дататэйблы
        /// </summary>
        /// <param name="DSForShow"></param>
        /// <returns></returns>        
        private bool GetDatatablesFromLogDatasetEmployee(DataSet DSForShow,ref DataTable EmployeeDT,ref DataTable SalaryAccruedsDT)
        {
            // A DataSet with no tables skips the scan and leaves the ref tables as passed.
            if (DSForShow.Tables.Count >= 1)
            {
                // Each table is identified by its first column name. If two tables start with the
                // same column, the later one wins.
                foreach (DataTable OneDataTable in DSForShow.Tables)
                {
                    // The try covers a table with no columns, whose Columns[0] throws. That table
                    // is skipped and the scan goes on.
                    try
                    {
                        if (OneDataTable.Columns[0].ToString() == "OA_EmployeeID")
                        {
                            EmployeeDT = OneDataTable;
                        }
                        if (OneDataTable.Columns[0].ToString() == "OA_SalaryAccruedsID")
                        {
                            SalaryAccruedsDT = OneDataTable;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Only the employee table decides the result. The salary table may be missing.
            if (EmployeeDT == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Перебрать DataSet и выделить оттуда необходимые дататэйблы
        /// </summary>
        /// <param name="DSForShow"></param>
        /// <returns></returns>        
        private bool GetDatatablesFromLogDatasetAgreements(DataSet DSForShow, ref DataTable AgreementsDT, ref DataTable AgreementItemsDT)
        {
            if (DSForShow.Tables.Count >= 1)
            {
                foreach (DataTable OneDataTable in DSForShow.Tables)
                {
                    try
                    {
                        // As in the employee helper, the first column's name identifies the table.
                        if (OneDataTable.Columns[0].ToString() == "OA_AgreementsID")
                        {
                            AgreementsDT = OneDataTable;
                        }
                        if (OneDataTable.Columns[0].ToString() == "OA_AgreementItemsID")
                        {
                            AgreementItemsDT = OneDataTable;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Agreement items are optional. Only the agreement table decides the result.
            if (AgreementsDT == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Перебрать DataSet и выделить оттуда необходимые дататэйблы
        /// </summary>
        /// <param name="DSForShow"></param>
        /// <returns></returns>        
        private bool GetDatatablesFromLogDatasetItem(DataSet DSForShow, 
            ref DataTable ItemsDT, ref DataTable ItemStockUnitsDT, ref int ItemType)
        {
            if (DSForShow.Tables.Count >= 1)
            {
                foreach (DataTable OneDataTable in DSForShow.Tables)
                {
                    try
                    {
                        if (OneDataTable.Columns[0].ToString() == "OA_ItemsID")
                        {
                            ItemsDT = OneDataTable;
                        }
                        if (OneDataTable.Columns[0].ToString() == "OA_ItemStockUnitsID")
                        {
                            ItemStockUnitsDT = OneDataTable;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            
            if (ItemsDT == null)
            {
                return false;
            }
            
            // An empty item table leaves ItemType as passed, which the restore caller sets to 0.
            if (ItemsDT.Rows.Count != 0)
            {
                // GetIntValue is applied to the text form, so a DBNull or empty ItemType gives
                // whatever that helper returns for empty input.
                ItemType = MyDORVOTRO_Tools.GetIntValue(ItemsDT.Rows[0]["ItemType"].ToString());                
            }

            return true;
        }

        /// <summary>
        /// Перебрать DataSet и выделить оттуда необходимые дататэйблы
        /// </summary>
        /// <param name="DSForShow"></param>
        /// <returns></returns>        
        private bool GetDatatablesFromLogDatasetDebitorCreditor(DataSet DSForShow,
            ref DataTable DebitorCreditorDT, ref DataTable DebitorCreditorBankAccountsDT,
            ref DataTable DebitorCreditorAddressesDT, ref DataTable DebitorCreditorPhonesDT, 
            ref DataTable LegalIdentifiersDT, ref bool IsPerson)
        {
            if (DSForShow.Tables.Count >= 1)
            {
                foreach (DataTable OneDataTable in DSForShow.Tables)
                {
                    try
                    {
                        if (OneDataTable.Columns[0].ToString() == "OA_DebitorCreditorID")
                        {
                            DebitorCreditorDT = OneDataTable;
                        }
                        if (OneDataTable.Columns[0].ToString() == "OA_DebitorCreditorBankAccountsID")
                        {
                            DebitorCreditorBankAccountsDT = OneDataTable;
                        }
                        if (OneDataTable.Columns[0].ToString() == "OA_DebitorCreditorAddressesID")
                        {
                            DebitorCreditorAddressesDT = OneDataTable;
                        }
                        if (OneDataTable.Columns[0].ToString() == "OA_DebitorCreditorPhonesID")
                        {
                            DebitorCreditorPhonesDT = OneDataTable;
                        }
                        if (OneDataTable.Columns[0].ToString() == "OA_LegalIdentifiersID")
                        {
                            LegalIdentifiersDT = OneDataTable;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            if (DebitorCreditorDT == null)
            {
                return false;
            }

            // An empty partner table keeps the caller's IsPerson value, which the restore caller
            // sets to false.
            if (DebitorCreditorDT.Rows.Count != 0)
            {
                // The value is read as text from the first row and converted by GetBooleanValue.
                IsPerson = MyDORVOTRO_Tools.GetBooleanValue(DebitorCreditorDT.Rows[0]["IsPerson"].ToString());
            }

            return true;
        }

        /// <summary>
        /// Перебрать DataSet и выделить оттуда необходимые дататэйблы
        /// </summary>
        /// <param name="DSForShow"></param>
        /// <returns></returns>        
        private bool GetDatatablesFromLogDatasetManagarialTransaction(DataBase ActiveDatabase, DataSet DSForShow,
            ref DataTable TransactionsDT, 
            ref DataTable EntriesDT, ref DataTable ManagerialEntriesDT, ref DataTable InvoiceExpensesItems,
            ref string OperGUID, ref bool RestoreSucceeded, string ActionSource)
        {
            if (DSForShow.Tables.Count >= 1)
            {
                foreach (DataTable OneDataTable in DSForShow.Tables)
                {
                    try
                    {
                        // Transaction, entry, managerial entry and invoice expense tables are told
                        // apart by their first column, as in the other helpers.
                        if (OneDataTable.Columns[0].ToString() == "OA_TransactionsID")
                        {
                            TransactionsDT = OneDataTable;
                        }
                        if(OneDataTable.Columns[0].ToString() == "OA_EntriesID")
                        {
                            EntriesDT = OneDataTable;
                        }
                        if(OneDataTable.Columns[0].ToString() == "OA_ManagerialEntriesID")
                        {
                            ManagerialEntriesDT = OneDataTable;
                        }
                        if(OneDataTable.Columns[0].ToString() == "OA_InvoiceExpensesItemsID")
                        {
                            InvoiceExpensesItems = OneDataTable;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            if (TransactionsDT == null)
            {
                return false;
            }

            // An empty transaction table skips the type lookup, so OperGUID stays as passed, which
            // is empty from the restore caller.
            if (TransactionsDT.Rows.Count != 0)
            {
                // Older log records may lack the type column. OperGUID then stays empty and the
                // record is restored as a plain transaction.
                if (MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(TransactionsDT, "OA_TransactionTypesID"))
                {
                    // The type ID passes through GetIntValue, so only a number reaches the
                    // concatenated WHERE clause.
                    OperGUID = MyDORVOTRO_Tools.GetValue("[GUID]", "[OA_TransactionTypes]",
                        "WHERE [OA_TransactionTypesID]=" + MyDORVOTRO_Tools.GetIntValue(TransactionsDT.Rows[0]["OA_TransactionTypesID"].ToString()),
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
            }
           
            // Only a resolved type can lead to a source check or the question. An empty GUID goes
            // straight to the final true for the plain path.
            if (OperGUID != "")
            {
                string MyOperGUID = "";

                // Each known type must match the menu the restore was started from (see
                // CheckActionSource). MyOperGUID holds the label for the question, not a GUID.
                switch (OperGUID)
                {
                    // Example: a logged bank transfer restored from the BankTransfers menu passes
                    // the source check, keeps its GUID and asks the question labelled New bank
                    // transfer.
                    case "1C4345B5-D0C3-448C-BF64-CA76E5E124EE": // Bank transfer
                        MyOperGUID = "New bank transfer";
                        
                        // An empty ActionSource always passes, so a restore started without a menu
                        // accepts any operation type.
                        if (!CheckActionSource(ActiveDatabase, ActionSource, "BankTransfers",
                            "Bank transfers"))
                        {
                            // The mismatch warning is already in the error list, so the caller
                            // adds no generic error, and the final display shows the warning.
                            return false;
                        }
                        break;
                    case "229D16CA-96C9-4AB2-8BE9-C61FA8B724E6": // Bank transfer (foreign)
                        MyOperGUID = "New bank transfer (foreign)";
                        
                        if (!CheckActionSource(ActiveDatabase, ActionSource, "BankTransferForeign",
                            "Bank transfers (foreign currency)"))
                        {
                            return false;
                        }
                        break;
                    case "FB8EB091-B40A-459E-986B-336C4EEC0E48": // Cash outlay order
                        MyOperGUID = "New cash outlay order";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "CashOutLayOrder",
                            "Cash outlay orders"))
                        {
                            return false;
                        }
                        break;
                    case "E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD": // Cash income order
                        MyOperGUID = "New cash income order";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "CashIncomeOrder",
                            "Cash income orders"))
                        {
                            return false;
                        }
                        break;
                    case "34B0FE1C-94A0-4F47-8266-29FF87F10EE6": // Proforma invoice
                        MyOperGUID = "New proforma invoice";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "ProformaInvoices",
                            "Proforma invoices"))
                        {
                            return false;
                        }
                        // Proforma invoices and the three order types return here without the
                        // Yes/No/Cancel question, so they are always restored as their own
                        // document and never as a plain transaction.
                        return true;
                    // Stock and cash types continue to the question after a passed source check.
                    case "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6": // Supply operation
                        MyOperGUID = "New supply operation";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "SupplyOperation",
                            "Supply operations"))
                        {
                            return false;
                        }
                        break;
                    case "0E534767-98E6-452E-A872-406F2114FE0A": // Inventory operation
                        MyOperGUID = "New inventory operation";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "InventoryOperations",
                            "Inventory operations"))
                        {
                            return false;
                        }
                        break;
                    case "FD27857F-2AA4-45E6-9C51-C6DF6284D0B9": // Transfer operation
                        MyOperGUID = "New transfer operation";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "TransferOperation",
                            "Transfer operations"))
                        {
                            return false;
                        }
                        break;
                    case "DBE6D069-453E-4DB5-A010-D528DD66227D": // Accept operation
                        MyOperGUID = "New accept operation";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "AcceptOperation",
                            "Accept operations"))
                        {
                            return false;
                        }
                        break;
                    case "D8EBEA85-FF7A-4459-8293-6F280D17A818": // Write off operation
                        MyOperGUID = "New write Off operation";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "WriteOffOperation",
                            "Write off operations"))
                        {
                            return false;
                        }
                        break;
                    case "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8": // Return to supplier operation
                        MyOperGUID = "New return to supplier operation";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "ReturnToSupplier",
                            "Return to supplier operations"))
                        {
                            return false;
                        }
                        break;
                    case "D535E216-9A2E-4049-AF77-70B03859F948": // Return from customer operation
                        MyOperGUID = "New return from customer operation";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "ReturnFromCustomer",
                            "Return from customer operations"))
                        {
                            return false;
                        }
                        break;
                    case "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3": // Orders from byuers
                        MyOperGUID = "New orders from byuers operation";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "OrdersFromByuers",
                            "Orders from byuers"))
                        {
                            return false;
                        }

                        // Like proforma invoices, this returns before the question and keeps
                        // OperGUID.
                        return true;
                    case "C996BECD-7441-4D07-988D-4A1C2190383D": // Orders of transfers
                        MyOperGUID = "New orders of transfers operation";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "OrdersOfTransfers",
                            "Transfer Orders"))
                        {
                            return false;
                        }

                        return true;
                    case "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9": // Orders to supplyers
                        MyOperGUID = "New orders to supplyers";

                        if (!CheckActionSource(ActiveDatabase, ActionSource, "OrdersToSupplyers",
                            "Orders to supplyers"))
                        {
                            return false;
                        }

                        return true;
                    default:
                        // Unknown types are cleared here so the caller restores them as a plain
                        // accounting transaction.
                        OperGUID = "";
                        break;
                }

                // MyOperGUID is empty only after the default branch, so types outside this switch
                // skip the question.
                if (MyOperGUID != "")
                {
                    // Show question
                    DialogResult MyDialogResult = MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,
                        "Attention!", "<T>Create:</T> <T>" + MyOperGUID + "</T>? [Yes]\n<T>Otherwise, an accounting transaction will be created.</T> [No]\n<T>Cancel</T> [Cancel]", 
                        "JaldaDor", "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    // Cancel sets RestoreSucceeded so that the caller does not treat this as a
                    // restore failure, and returns false so nothing is opened.
                    if (MyDialogResult == DialogResult.Cancel)
                    {
                        RestoreSucceeded = true;
                        return false;
                    }
                    else if (MyDialogResult == DialogResult.No)
                    {
                        // No asks for a plain accounting transaction built from the same logged
                        // data.
                        OperGUID = "";
                    }
                }
            }


            // Reached after Yes, which keeps OperGUID, after No, which cleared it, or with
            // OperGUID already empty.
            return true;
        }

        /// <summary>
        /// Check match action source and show error
        /// </summary>
        bool CheckActionSource(OA_BusinessObject.DataBase ActiveDatabase, string ActionSource, string OperActionSource, string MenuName)
        {
            // Example: ActionSource "SupplyOperation" with OperActionSource "SupplyOperation"
            // passes. With ActionSource "BankTransfers" the check adds a warning and returns
            // false.
            if (ActionSource == "" || ActionSource == OperActionSource)
            {
                return true;
            }

            // The warning names the record's operation by its readable menu name rather than by
            // the source key.
            ActiveDatabase.ErrorAdd(-1, "Attention!",
                                                        "<T>This log record contains the operation:</T>" + " "  + "<T>"+ MenuName + "</T>" + "\n" +
                                                        "<T>To create a new operation, select the appropriate menu.</T>",
                                                        "", ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                        this.GetType().Name, "RestoreOperationFromLog", "JaldaDor");
            // False makes the transaction helper return false, so nothing is written or opened for
            // this log record.
            return false;
        }

        #endregion // Restore operation from log
    }
}
