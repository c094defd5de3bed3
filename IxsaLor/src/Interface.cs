/*
 * Gives COM-hosted macro scripts a single Interface object for opening the application's list,
 * edit and report dialogs, reading and writing settings and registry values, showing messages,
 * errors and a wait form, driving the host's progress display, and converting text. Lookup methods
 * build a form in dialog mode, show it, and return either the form's whole comma-separated
 * SelectedIDs or only its first entry. Update methods choose a form mode from the record ID and an
 * optional preset object, then return the saved ID. Report lookups first fill missing dates in the
 * caller's DPCC through CheckPeriod or CheckDate, which read the operation period from the
 * database. The host must set MyDORVOTRO_Interface, and where they are used MyTables and
 * ActiveDatabase, before macros call in. A few edit methods leave sub-record IDs in private fields
 * that parameterless getters return afterwards.
 */
using System;
using System.Text;
using OA_InterfaceOptions;
using VELVETRO;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlServerCe;
using GalmeBex;
using JaldaDor;
using System.Threading;
using OA_BusinessObject;
using MelroRo;

namespace IxsaLor
{
    /// <summary>
    /// Exposed to COM so macro scripts can create it and call its public members. Each lookup
    /// method opens a modal dialog and returns "" when the user does not confirm. Each update
    /// method returns the saved record ID, or 0 when the dialog is cancelled.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Interface
    {
        #region Variables
       
        #region public

        /// <summary>
        /// Public fields are set by the host before macros run. Methods that read MyTables,
        /// ActiveDatabase or MyDORVOTRO_Interface fail if the matching field is still null.
        /// </summary>
        public string InputLangName = "en-US";
        public string MacroName = "";
       
        /// <summary>
        /// GetDataTableBudgetLink and GetDataTableSalaryReportList read this to copy a starting
        /// row, and ShowError reads it to find the named error table. Tables are looked up by name
        /// in its DS property, so a macro table must be registered there under the exact name the
        /// caller passes.
        /// </summary>
        public Tables MyTables;
        /// <summary>
        /// ItemsBalances, ItemsTurnover, ItemsTurnoverByPeriods, ItemsMinimumStock, SalePrices and
        /// SalePriceTypes use this in place of their pActiveDataBase argument. ShowError also uses
        /// it as the owner of ErrorDataTable and passes it to the error window.
        /// </summary>
        public OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// This is passed to the dialog forms and tool calls below. Month names, money text,
        /// version numbers, status text and progress are also read from it directly, so almost
        /// every public member depends on it being set.
        /// </summary>
        public ORIS_Interface MyDORVOTRO_Interface;

        #endregion

        #region private

        /// <summary>
        /// This is created together with the Interface object, not supplied by the host. It serves
        /// the settings, translation, message box and error window calls, and Dispose(true)
        /// releases it.
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// This is also created with the object. It serves row copying between tables, SQL table
        /// filling, value conversion for the budget link form, and registry access. Dispose(true)
        /// releases it.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        /// <summary>
        /// These hold the sub-record IDs from the last confirmed edit dialog. Macros read them
        /// through the parameterless getters below, right after the matching update call.
        /// </summary>
        private int lOA_ItemStockUnitsID = 0;
        /// <summary>
        /// OrganizationsUpdate writes this and the two fields below as a group, and only when its
        /// dialog is confirmed. The values therefore always come from the same dialog session.
        /// </summary>
        private int lOA_OrganizationBankAccountsID = 0;
        private int lOA_OrganizationAddressesID = 0;
        private int lOA_OrganizationPhonesID = 0;
        /// <summary>
        /// PersonUpdate writes the four person fields as a group when its dialog is confirmed. They
        /// include a legal identifier ID that has no organization counterpart here.
        /// </summary>
        private int lOA_PersonBankAccountsID = 0;
        private int lOA_PersonAddressesID = 0;
        private int lOA_PersonPhonesID = 0;
        private int lOA_PersonLegalIdentifiersID = 0;
        /// <summary>
        /// Owner fills the three owner fields on confirm. Unlike the person and organization
        /// fields, they belong to a dialog that reports success as a bool rather than a record ID.
        /// </summary>
        private int lOA_OwnerBankAccountsID = 0;
        private int lOA_OwnerAddressesID = 0;
        private int lOA_OwnerPhonesID = 0;
        /// <summary>
        /// This is the thread that shows the wait form. WaitForm and Dispose abort it, so at most
        /// one wait form is open at a time.
        /// </summary>
        private System.Threading.Thread MacroThread = null;
        /// <summary>
        /// WaitForm writes this and RealOpenWait reads it on the wait thread, so it must be set
        /// before the thread starts.
        /// </summary>
        private string WaitMessage = "";
        #endregion


        #endregion
       

        #region  Base Interface Functions

        /// <summary>
        /// The wait thread is aborted first so its form does not outlive the tool objects disposed
        /// below.
        /// </summary>
        public void Dispose()
        {
            // Only a thread created by WaitForm can be present here. If no wait form was ever
            // requested, the field is still null and the abort step is skipped entirely.
            if (MacroThread != null)
            {
                MacroThread.Abort();
            }
            // Passing true lets the overload release the two tool objects. SuppressFinalize then
            // tells the runtime not to run a finalizer for this object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Standard dispose pattern. Only managed tool objects are released, and only when called
        /// from Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // When disposing is false, this method does nothing at all, so the tool objects are
            // released only on the explicit Dispose path.
            if (disposing)
            {
                if (this.MyVELVETRO_Tools != null)
                {
                    this.MyVELVETRO_Tools.Dispose();

                }
                if (this.MyDORVOTRO_Tools != null)
                {
                    this.MyDORVOTRO_Tools.Dispose();

                }
            }


        }
        #endregion

        #region OperationForms

        /// <summary>
        /// Lookup pattern used by every list method in this region. SelectedIDs is a
        /// comma-separated list. With ReturnMultyseletedIDs false, only the text before the first
        /// comma is returned, so "12,15" gives "12". An empty selection gives "".
        /// </summary>
        public string AcceptOperations(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Every caller argument reaches the form unchanged. This method adds only the dialog
            // show mode and the host interface, then waits for the modal dialog to close.
            JaldaDor.FormAcceptOperations FormAcceptOperations = new JaldaDor.FormAcceptOperations(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            // Any result other than OK, such as Cancel or closing the window with its frame
            // button, falls through to the empty-string return below.
            if (FormAcceptOperations.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    // The full list is returned as the form built it, for example "12,15,20", and
                    // the macro splits it itself.
                    return FormAcceptOperations.SelectedIDs;
                }
                // Split on a string with no comma returns the whole string, so a single selection
                // passes through unchanged.
                return FormAcceptOperations.SelectedIDs.Split(',')[0];
            }
            // The empty string is the only cancel signal. A macro therefore cannot tell a
            // cancelled dialog from a confirmed dialog whose selection was empty, because both
            // give "".
            return "";
        }

        /// <summary>
        /// Pattern shared by the transaction-style update methods. With no preset object, an ID of
        /// 0 or less opens the form in mode 0 and a positive ID opens it in mode 1. With a preset
        /// object, the form always opens in mode 0 with that object.
        /// </summary>
        public int AcceptOperationUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.AcceptOperation pAcceptOperation = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.AcceptOperation lAcceptOperation = null;
            try { lAcceptOperation = pAcceptOperation; }
            catch { }
            // The preset object is tested first. The transaction ID decides between mode 0 and
            // mode 1 only when no object was supplied.
            if (lAcceptOperation == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormAcceptOperationUpdate FormAcceptOperationUpdate;
                    // The ID here is 0 or negative, and it is passed on as given. A value such as
                    // -5 still reaches the form alongside mode 0.
                    FormAcceptOperationUpdate = new JaldaDor.FormAcceptOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lAcceptOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormAcceptOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormAcceptOperationUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormAcceptOperationUpdate FormAcceptOperationUpdate;
                    // In this branch lAcceptOperation is known to be null, so the form gets a
                    // positive ID with no preset object.
                    FormAcceptOperationUpdate = new JaldaDor.FormAcceptOperationUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lAcceptOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormAcceptOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormAcceptOperationUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormAcceptOperationUpdate FormAcceptOperationUpdate;
                // The ID is passed even with a preset. With ID 42 and an object, the form still
                // opens in mode 0 and receives both the ID and the object.
                FormAcceptOperationUpdate = new JaldaDor.FormAcceptOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lAcceptOperation, pOA_ManagerialEntriesIDForSetCursor);
                if (FormAcceptOperationUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormAcceptOperationUpdate.ID;
                }
            }
            // Reached only after a cancelled dialog on any of the three branches, because each
            // confirmed path returns earlier.
            return 0;
        }

        public string Account(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowTreeStructure = true, bool ShowChooseButton = true)
        {
            // Unlike AcceptOperations, this lookup forwards ShowTreeStructure. The accounts form
            // receives it just before the choose-button flag.
            JaldaDor.FormAccounts FormAccounts = new JaldaDor.FormAccounts(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowTreeStructure, ShowChooseButton);
            if (FormAccounts.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormAccounts.SelectedIDs;
                }
                // With multiple selection off, a confirmed "7,9" becomes "7". A list such as ",9"
                // becomes "", because the first piece after splitting is empty.
                return FormAccounts.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        /// <summary>
        /// Dictionary-style update. Unlike the transaction methods, only an ID of exactly 0 selects
        /// mode 0. Any other value, including a negative one, selects mode 1.
        /// </summary>
        public int AccountUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_AgreementsID, int ParentID, OA_BusinessObject.Account pAccount = null)
        {
            OA_BusinessObject.Account lAccount = null;
            try { lAccount = pAccount; }
            catch { }
            // OA_AgreementsID is the value tested here and forwarded as the record ID to
            // FormAccountsUpdate in both branches.
            if (OA_AgreementsID == 0)
            {
                JaldaDor.FormAccountsUpdate FormAccountsUpdate;
                // ParentID is forwarded in both modes, so the form receives the caller's parent
                // value whether the ID is 0 or not.
                FormAccountsUpdate = new JaldaDor.FormAccountsUpdate(0, OA_AgreementsID, ParentID, pActiveDataBase, this.MyDORVOTRO_Interface, lAccount);
                if (FormAccountsUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormAccountsUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormAccountsUpdate FormAccountsUpdate;
                // Any non-zero ID lands in this branch. For example, -3 opens the form in mode 1
                // with ID -3 and the same ParentID.
                FormAccountsUpdate = new JaldaDor.FormAccountsUpdate(1, OA_AgreementsID, ParentID, pActiveDataBase, this.MyDORVOTRO_Interface, lAccount);
                if (FormAccountsUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormAccountsUpdate.ID;
                }
            }
            return 0;
        }

        /// <summary>
        /// The form receives the DPCC structure after CheckDate has filled a missing balance date.
        /// The caller's object is changed too.
        /// </summary>
        public string AccountBalances(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string pAccount = "", int pExcludeOA_TransactionsID = 0, bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            this.CheckDate(pActiveDataBase, pDPCC);
            // A pAccount of "" and the literal -1 and false are passed on unchanged. Their meaning
            // belongs to the form.
            JaldaDor.FormAccountBalances FormAccountBalances = new JaldaDor.FormAccountBalances(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, -1, pAccount, pExcludeOA_TransactionsID, false, ShowChooseButton);
            // The SelectedIDs handling is the same as in the other lookups. Only the date
            // preparation before the form is built differs.
            if (FormAccountBalances.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormAccountBalances.SelectedIDs;
                }
                return FormAccountBalances.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string AccountStartBalances(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false)
        {
            // Start balances are read at a single date. CheckDate fills that date from the end of
            // the operation period when the caller left it unset.
            this.CheckDate(pActiveDataBase, pDPCC);
            // This method has no ShowChooseButton parameter, so the form always receives the
            // literal true in that last argument position.
            JaldaDor.FormAllStartBalances FormAllStartBalances = new JaldaDor.FormAllStartBalances(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, true);
            if (FormAllStartBalances.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormAllStartBalances.SelectedIDs;
                }
                return FormAllStartBalances.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string AccountStatement(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string Account, bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // The statement needs a full date range, so any missing start or end date is filled in
            // from the operation period before the form reads pDPCC.Structure.
            this.CheckPeriod(pActiveDataBase, pDPCC);
            // Account is passed through unchanged, and the literals false, 0 and false are the
            // same on every call from this method.
            JaldaDor.FormAccountStatement FormAccountStatement = new JaldaDor.FormAccountStatement(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, Account, false, 0, false, ShowChooseButton);
            if (FormAccountStatement.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormAccountStatement.SelectedIDs;
                }
                return FormAccountStatement.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string AccountStatementDetailed(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string Account, bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            this.CheckPeriod(pActiveDataBase, pDPCC);
            // The detailed statement repeats AccountStatement's steps, period preparation and
            // fixed arguments. Only the form class differs.
            JaldaDor.FormAccountStatementDetailed FormAccountStatement = new JaldaDor.FormAccountStatementDetailed(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, Account, false, 0,false, ShowChooseButton);
            if (FormAccountStatement.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormAccountStatement.SelectedIDs;
                }
                return FormAccountStatement.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public string Agreements(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowTreeStructure = true, bool ShowChooseButton = true)
        {
            JaldaDor.FormAgreements FormAgreements = new JaldaDor.FormAgreements(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormAgreements.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormAgreements.SelectedIDs;
                }
                return FormAgreements.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int AgreementUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_AgreementsID, OA_BusinessObject.Agreement pAgreement = null)
        {
            OA_BusinessObject.Agreement lAgreement = null;
            try { lAgreement = pAgreement; }
            catch { }
            // Agreements follow the dictionary rule, so only an ID of exactly 0 opens mode 0 and
            // every other value opens mode 1.
            if (OA_AgreementsID == 0)
            {
                JaldaDor.FormAgreementsUpdate FormAgreementsUpdate;
                // The trailing 0 is fixed in both modes. lAgreement is forwarded whether or not
                // the caller supplied one.
                FormAgreementsUpdate = new JaldaDor.FormAgreementsUpdate(0, OA_AgreementsID, pActiveDataBase, this.MyDORVOTRO_Interface, lAgreement, 0);
                if (FormAgreementsUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormAgreementsUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormAgreementsUpdate FormAgreementsUpdate;
                FormAgreementsUpdate = new JaldaDor.FormAgreementsUpdate(1, OA_AgreementsID, pActiveDataBase, this.MyDORVOTRO_Interface, lAgreement, 0);
                if (FormAgreementsUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormAgreementsUpdate.ID;
                }
            }
            return 0;
        }
        public string Balances(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowTreeStructure = true, bool ShowChooseButton = true)
        {
            // Balances use one date rather than a range, so CheckDate rather than CheckPeriod
            // prepares the caller's DPCC.
            this.CheckDate(pActiveDataBase, pDPCC);
            // ShowTreeStructure and ShowChooseButton follow the sort string in that order. The
            // structure read here already carries the filled date.
            JaldaDor.FormBalances FormBalances = new JaldaDor.FormBalances(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowTreeStructure, ShowChooseButton);
            if (FormBalances.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormBalances.SelectedIDs;
                }
                return FormBalances.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string Banks(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Bank lookups take no date structure, so no period preparation runs before the form
            // is created.
            JaldaDor.FormBanks FormBanks = new JaldaDor.FormBanks(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormBanks.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormBanks.SelectedIDs;
                }
                return FormBanks.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string BankTransfers(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Bank transfers are listed without date preparation. All five caller arguments reach
            // the form as given.
            JaldaDor.FormBankTransfers FormBankTransfers = new JaldaDor.FormBankTransfers(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormBankTransfers.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormBankTransfers.SelectedIDs;
                }
                return FormBankTransfers.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public int BankTransfersUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.BankTransfers pBankTransfers = null)
        {
            OA_BusinessObject.BankTransfers lBankTransfers = null;
            try { lBankTransfers = pBankTransfers; }
            catch { }
            if (lBankTransfers == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormBankTransfersUpdate FormBankTransfersUpdate;
                    // This branch has no preset, so the literal null passed here is the same value
                    // lBankTransfers holds.
                    FormBankTransfersUpdate = new JaldaDor.FormBankTransfersUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null);
                    if (FormBankTransfersUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormBankTransfersUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormBankTransfersUpdate FormBankTransfersUpdate;
                    FormBankTransfersUpdate = new JaldaDor.FormBankTransfersUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null);
                    if (FormBankTransfersUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormBankTransfersUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormBankTransfersUpdate FormBankTransfersUpdate;
                // A preset always opens mode 0 here, even when OA_TransactionsID is positive. An
                // object with ID 17 still gets mode 0, not mode 1.
                FormBankTransfersUpdate = new JaldaDor.FormBankTransfersUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lBankTransfers);
                if (FormBankTransfersUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormBankTransfersUpdate.ID;
                }
            }
            return 0;
        }

        public string BankTransfersForeign(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            JaldaDor.FormBankTransferForeign FormBankTransferForeign = new JaldaDor.FormBankTransferForeign(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormBankTransferForeign.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormBankTransferForeign.SelectedIDs;
                }
                return FormBankTransferForeign.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public int BankTransferForeignUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.BankTransferForeign pBankTransferForeign = null)
        {            
            OA_BusinessObject.BankTransferForeign lBankTransferForeign = null;
            try { lBankTransferForeign = pBankTransferForeign;}
            catch { }
           // As in BankTransfersUpdate, the preset branch below does not look at the ID when
           // choosing the mode. CashIncomeOrderUpdate does look at it.
           if (lBankTransferForeign==null)
            {
            if (OA_TransactionsID <= 0)
            {
                JaldaDor.FormBankTransferForeignUpdate FormBankTransferForeignUpdate;
                FormBankTransferForeignUpdate = new JaldaDor.FormBankTransferForeignUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null);
                 if (FormBankTransferForeignUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormBankTransferForeignUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormBankTransferForeignUpdate FormBankTransferForeignUpdate;
                FormBankTransferForeignUpdate = new JaldaDor.FormBankTransferForeignUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null);
                if (FormBankTransferForeignUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormBankTransferForeignUpdate.ID;
                }
            }
           }
           else
            {
                JaldaDor.FormBankTransferForeignUpdate FormBankTransferForeignUpdate;
                // The preset object and the caller's ID both reach the form in mode 0. The two
                // null-object branches above pass literal null instead.
                FormBankTransferForeignUpdate = new JaldaDor.FormBankTransferForeignUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lBankTransferForeign);
                if (FormBankTransferForeignUpdate.ShowDialog() == DialogResult.OK)
                { 
                    return FormBankTransferForeignUpdate.ID;
                }
            }
            return 0;
        }

        public void BinaryDocuments(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, int OA_ItemsID, int OA_DebitorCreditorID, bool ReadOnly = false, int OA_AgreementsID = 0, int OA_DocuemntsID = 0, int OA_BinaryDocumentsID = 0)
        {
            // All IDs and ReadOnly reach the form as given, and every optional ID defaults to 0.
            JaldaDor.FormBinaryDocuments FormBinaryDocuments = new JaldaDor.FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, OA_TransactionsID, OA_ItemsID, OA_DebitorCreditorID, ReadOnly, OA_AgreementsID, OA_DocuemntsID, OA_BinaryDocumentsID);
            // The dialog result is discarded and the method returns nothing, so the macro learns
            // nothing about what the user did in the form.
            FormBinaryDocuments.ShowDialog();
        }

        public string Budget(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true )
        {
            // Budget lists take no DPCC, so no date preparation happens here, unlike BudgetEntries
            // and BudgetResults.
            JaldaDor.FormBudget FormBudget = new JaldaDor.FormBudget(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormBudget.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormBudget.SelectedIDs;
                }
                return FormBudget.SelectedIDs.Split(',')[0];
            }
            return "";
        }
         public string BudgetEntries(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", string pSelectedColumnName = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
         {
             // Entries need both ends of the date range, so CheckPeriod fills any missing end
             // before the structure is read.
             this.CheckPeriod(pActiveDataBase, pDPCC);
             // pSelectedColumnName is forwarded between the sort string and the choose flag. Its
             // default "" is passed as is.
             JaldaDor.FormBudgetEntries FormBudgetEntries = new JaldaDor.FormBudgetEntries(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, pSelectedColumnName, ShowChooseButton);
             if (FormBudgetEntries.ShowDialog() == DialogResult.OK)
             {
                 if (ReturnMultyseletedIDs == true)
                 {
                     return FormBudgetEntries.SelectedIDs;
                 }
                 return FormBudgetEntries.SelectedIDs.Split(',')[0];
             }
             return "";
         }
         /// <summary>
         /// Returns a one-row table in the column layout the budget link form uses. On cancel, the
         /// row keeps whatever was copied in from the macro's table, or stays blank if nothing was
         /// copied.
         /// </summary>
         public DataTable GetDataTableBudgetLink(OA_BusinessObject.DataBase pActiveDataBase, string BudgetLinkPropertiesTableName = "")
         {
             // A fresh table is built on every call, so edits a macro makes to a returned table do
             // not carry into the next call.
             DataTable lDataTable = new DataTable();
             // The columns come in groups: each int ID column is followed by its matching number,
             // name or code columns. Callers read them by these exact names.
             lDataTable.Columns.Add("OA_ManagerialEntriesIDCommitment", typeof(int));
             lDataTable.Columns.Add("CommitmentNumber", typeof(string));
             lDataTable.Columns.Add("OA_BudgetID", typeof(int));
             lDataTable.Columns.Add("BudgetName", typeof(string));
             lDataTable.Columns.Add("OA_CostCentreID", typeof(int));
             lDataTable.Columns.Add("CostCentre", typeof(string));
             lDataTable.Columns.Add("OA_CostUnitIDApprovedBudget", typeof(int));
             lDataTable.Columns.Add("ApprovedBudgetCostUnitCode", typeof(string));
             lDataTable.Columns.Add("ApprovedBudgetCostUnit", typeof(string));
             lDataTable.Columns.Add("OA_CostUnitID", typeof(int));
             lDataTable.Columns.Add("CostUnitCode", typeof(string));
             lDataTable.Columns.Add("CostUnit", typeof(string));
             lDataTable.Columns.Add("OA_AgreementsID", typeof(int));
             lDataTable.Columns.Add("AgreementNumber", typeof(string));
             // The table was just created, so this is always true. It guarantees Rows[0] exists
             // for the copy and the reads below.
             if (lDataTable.Rows.Count == 0)
             {
                 lDataTable.Rows.Add();
             }
             // Copies the first row of the macro's named table as the starting values. A missing
             // table name, a missing table or an empty table throws, and the throw is swallowed,
             // which leaves the row blank.
             try { MyDORVOTRO_Tools.CopyDataTableRow(this.MyTables.DS.Tables[BudgetLinkPropertiesTableName], this.MyTables.DS.Tables[BudgetLinkPropertiesTableName].Rows[0], lDataTable.Rows[0]); }
             catch { }
             // Every column is read through ToString, so a blank row passes "" to GetIntValue and
             // GetStringValue rather than DBNull.
             JaldaDor.FormBudgetLink FormBudgetLink = new JaldaDor.FormBudgetLink(pActiveDataBase, this.MyDORVOTRO_Interface, this.MyDORVOTRO_Tools.GetIntValue(lDataTable.Rows[0]["OA_ManagerialEntriesIDCommitment"].ToString()), this.MyDORVOTRO_Tools.GetStringValue(lDataTable.Rows[0]["CommitmentNumber"].ToString()), this.MyDORVOTRO_Tools.GetIntValue(lDataTable.Rows[0]["OA_BudgetID"].ToString()), this.MyDORVOTRO_Tools.GetStringValue(lDataTable.Rows[0]["BudgetName"].ToString()), this.MyDORVOTRO_Tools.GetIntValue(lDataTable.Rows[0]["OA_CostCentreID"].ToString()), this.MyDORVOTRO_Tools.GetStringValue(lDataTable.Rows[0]["CostCentre"].ToString()), this.MyDORVOTRO_Tools.GetIntValue(lDataTable.Rows[0]["OA_CostUnitIDApprovedBudget"].ToString()), this.MyDORVOTRO_Tools.GetStringValue(lDataTable.Rows[0]["ApprovedBudgetCostUnitCode"].ToString()), this.MyDORVOTRO_Tools.GetStringValue(lDataTable.Rows[0]["ApprovedBudgetCostUnit"].ToString()), this.MyDORVOTRO_Tools.GetIntValue(lDataTable.Rows[0]["OA_CostUnitID"].ToString()), this.MyDORVOTRO_Tools.GetStringValue(lDataTable.Rows[0]["CostUnitCode"].ToString()), this.MyDORVOTRO_Tools.GetStringValue(lDataTable.Rows[0]["CostUnit"].ToString()), this.MyDORVOTRO_Tools.GetIntValue(lDataTable.Rows[0]["OA_AgreementsID"].ToString()), this.MyDORVOTRO_Tools.GetStringValue(lDataTable.Rows[0]["AgreementNumber"].ToString()));
             // Only OK writes values back. Any other result returns the table as it stood before
             // the dialog opened.
             if (FormBudgetLink.ShowDialog() == DialogResult.OK)
             {
                 // Results are written back in the same column order as the table layout above, so
                 // callers can read them by name.
                 lDataTable.Rows[0]["OA_ManagerialEntriesIDCommitment"] = FormBudgetLink.OA_ManagerialEntriesIDCommitment;
                 lDataTable.Rows[0]["CommitmentNumber"] = FormBudgetLink.CommitmentNumber;
                 lDataTable.Rows[0]["OA_BudgetID"] = FormBudgetLink.OA_BudgetID;
                 lDataTable.Rows[0]["BudgetName"] = FormBudgetLink.BudgetName;
                 lDataTable.Rows[0]["OA_CostCentreID"] = FormBudgetLink.OA_CostCentreID;
                 lDataTable.Rows[0]["CostCentre"] = FormBudgetLink.CostCentre;
                 lDataTable.Rows[0]["OA_CostUnitIDApprovedBudget"] = FormBudgetLink.OA_CostUnitIDApprovedBudget;
                 lDataTable.Rows[0]["ApprovedBudgetCostUnitCode"] = FormBudgetLink.ApprovedBudgetCostUnitCode;
                 lDataTable.Rows[0]["ApprovedBudgetCostUnit"] = FormBudgetLink.ApprovedBudgetCostUnit;
                 lDataTable.Rows[0]["OA_CostUnitID"] = FormBudgetLink.OA_CostUnitID;
                 lDataTable.Rows[0]["CostUnitCode"] = FormBudgetLink.CostUnitCode;
                 lDataTable.Rows[0]["CostUnit"] = FormBudgetLink.CostUnit;
                 lDataTable.Rows[0]["OA_AgreementsID"] = FormBudgetLink.OA_AgreementsID;
                 lDataTable.Rows[0]["AgreementNumber"] = FormBudgetLink.AgreementNumber;
             }
             // The returned table is not added to MyTables, so the caller keeps the only reference
             // to it.
             return lDataTable;
         }
         public string BudgetResults(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowTreeStructure = true, bool ShowChooseButton = true)
         {
             this.CheckPeriod(pActiveDataBase, pDPCC);
             // An empty string is fixed in the argument slot after the structure and before
             // SelectdID.
             JaldaDor.FormBudgetResults FormBudgetResults = new JaldaDor.FormBudgetResults(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, "", SelectdID, Filter_String, SORT_String, ShowChooseButton);
             if (FormBudgetResults.ShowDialog() == DialogResult.OK)
             {
                 if (ReturnMultyseletedIDs == true)
                 {
                     return FormBudgetResults.SelectedIDs;
                 }
                 return FormBudgetResults.SelectedIDs.Split(',')[0];
             }
             return "";
         }
         public string BudgetTransactions(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", string pSelectedColumnName = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
         {
             // Budget transactions are listed over a date range, so missing range ends are filled
             // from the operation period first.
             this.CheckPeriod(pActiveDataBase, pDPCC);
             JaldaDor.FormBudgetTransactions FormBudgetTransactions = new JaldaDor.FormBudgetTransactions(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowChooseButton);
             if (FormBudgetTransactions.ShowDialog() == DialogResult.OK)
             {
                 if (ReturnMultyseletedIDs == true)
                 {
                     return FormBudgetTransactions.SelectedIDs;
                 }
                 return FormBudgetTransactions.SelectedIDs.Split(',')[0];
             }
             return "";
         }
         /// <summary>
         /// Unlike the other transaction updates, the preset branch opens mode -1 and passes null
         /// instead of the preset object. The edit branch also passes null.
         /// </summary>
         public int BudgetTransactionUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, int OA_ManagerialEntriesIDForSetCursor = 0, string ColumNameForSetCursor = "", OA_BusinessObject.BudgetTransaction pBudgetTransaction = null, int pBudgetTransationType = 0)
         {
             OA_BusinessObject.BudgetTransaction lBudgetTransaction = null;
             try { lBudgetTransaction = pBudgetTransaction; }
             catch { }
             if (lBudgetTransaction == null)
             {
                 if (OA_TransactionsID <= 0)
                 {
                     JaldaDor.FormBudgetTransactionUpdate FormBudgetTransactionUpdate;
                     // lBudgetTransaction is null on this branch, so the form gets mode 0 with no
                     // preset.
                     FormBudgetTransactionUpdate = new JaldaDor.FormBudgetTransactionUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lBudgetTransaction, OA_ManagerialEntriesIDForSetCursor, pBudgetTransationType);
                     if (FormBudgetTransactionUpdate.ShowDialog() == DialogResult.OK)
                     {
                         return FormBudgetTransactionUpdate.ID;
                     }
                 }
                 else
                 {
                     JaldaDor.FormBudgetTransactionUpdate FormBudgetTransactionUpdate;
                     // The cursor entry ID and the transaction type are forwarded in every branch.
                     // Only the mode and the preset argument change between branches.
                     FormBudgetTransactionUpdate = new JaldaDor.FormBudgetTransactionUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null, OA_ManagerialEntriesIDForSetCursor, pBudgetTransationType);
                     if (FormBudgetTransactionUpdate.ShowDialog() == DialogResult.OK)
                     {
                         return FormBudgetTransactionUpdate.ID;
                     }
                 }
             }
             else
             {
                 JaldaDor.FormBudgetTransactionUpdate FormBudgetTransactionUpdate;
                 FormBudgetTransactionUpdate = new JaldaDor.FormBudgetTransactionUpdate(-1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null, OA_ManagerialEntriesIDForSetCursor, pBudgetTransationType);
                 if (FormBudgetTransactionUpdate.ShowDialog() == DialogResult.OK)
                 {
                     return FormBudgetTransactionUpdate.ID;
                 }
             }
             return 0;
         }
         public int BudgetUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_BudgetID = 0)
         {
             // With the default ID of 0 the form opens in mode 0. The budget form takes no preset
             // object and no parent ID.
             if (OA_BudgetID == 0)
             {
                 JaldaDor.FormBudgetUpdate FormBudgetUpdate;
                 FormBudgetUpdate = new JaldaDor.FormBudgetUpdate(0, OA_BudgetID, pActiveDataBase, this.MyDORVOTRO_Interface);
                 if (FormBudgetUpdate.ShowDialog() == DialogResult.OK)
                 {
                     return FormBudgetUpdate.ID;
                 }
             }
             else
             {
                 JaldaDor.FormBudgetUpdate FormBudgetUpdate;
                 // Any non-zero ID, including a negative one, reaches the budget form in mode 1.
                 FormBudgetUpdate = new JaldaDor.FormBudgetUpdate(1, OA_BudgetID, pActiveDataBase, this.MyDORVOTRO_Interface);
                 if (FormBudgetUpdate.ShowDialog() == DialogResult.OK)
                 {
                     return FormBudgetUpdate.ID;
                 }
             }
             return 0;
         }

        /// <summary>
        /// pReporType and the tree and choose flags are passed straight to the form. Only SelectdID
        /// is used to position the cursor.
        /// </summary>
        public string Cashflow(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, int pReporType = 0, bool ReturnMultyseletedIDs = false, bool ShowTreeStructure = true, bool ShowChooseButton = true, string SelectdID = "")
        {
            // The cash-flow report works over a range, so both ends are made present before the
            // form reads the structure.
            this.CheckPeriod(pActiveDataBase, pDPCC);
            // The literal false sits between pReporType and the tree flag and cannot be changed by
            // the caller. SelectdID is passed last.
            JaldaDor.FormCashFlow FormCashFlow = new JaldaDor.FormCashFlow(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, pReporType, false, ShowTreeStructure, ShowChooseButton, SelectdID);
            if (FormCashFlow.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormCashFlow.SelectedIDs;
                }
                return FormCashFlow.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string CashFlowAccounts(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Cash-flow accounts are a plain list, so no date preparation is needed and the five
            // caller arguments pass straight through.
            JaldaDor.FormCashFlowAccounts FormCashFlowAccounts = new JaldaDor.FormCashFlowAccounts(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormCashFlowAccounts.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormCashFlowAccounts.SelectedIDs;
                }
                return FormCashFlowAccounts.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string CashflowCategories(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowTreeStructure = true, bool ShowChooseButton = true)
        {
            // Like Account and CostCentre, this category list forwards ShowTreeStructure to its
            // form before the choose flag.
            JaldaDor.FormCashflowCategories FormCashflowCategories = new JaldaDor.FormCashflowCategories(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowTreeStructure, ShowChooseButton);
            if (FormCashflowCategories.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormCashflowCategories.SelectedIDs;
                }
                return FormCashflowCategories.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string CashIncomeOrders(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Cash income orders are listed without a date structure, and the usual first-ID rule
            // applies on confirm.
            JaldaDor.FormCashIncomeOrders FormCashIncomeOrders = new JaldaDor.FormCashIncomeOrders(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormCashIncomeOrders.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormCashIncomeOrders.SelectedIDs;
                }
                return FormCashIncomeOrders.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public int CashIncomeOrderUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.CashIncomeOrder pCashIncomeOrder=null)
        {
            OA_BusinessObject.CashIncomeOrder lCashIncomeOrder = null;
            try { lCashIncomeOrder = pCashIncomeOrder; }
            catch { }
            if (lCashIncomeOrder == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormCashIncomeOrderUpdate FormCashIncomeOrderUpdate;
                    // Both null-object branches pass literal null, which equals lCashIncomeOrder
                    // at this point.
                    FormCashIncomeOrderUpdate = new JaldaDor.FormCashIncomeOrderUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null);
                    if (FormCashIncomeOrderUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormCashIncomeOrderUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormCashIncomeOrderUpdate FormCashIncomeOrderUpdate;
                    FormCashIncomeOrderUpdate = new JaldaDor.FormCashIncomeOrderUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null);
                    if (FormCashIncomeOrderUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormCashIncomeOrderUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormCashIncomeOrderUpdate FormCashIncomeOrderUpdate;
                // Here the preset branch still chooses mode 0 or 1 by the transaction ID, unlike
                // the operation updates that always use mode 0.
                FormCashIncomeOrderUpdate = new JaldaDor.FormCashIncomeOrderUpdate(OA_TransactionsID <= 0 ? 0 : 1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lCashIncomeOrder);
                if (FormCashIncomeOrderUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormCashIncomeOrderUpdate.ID;
                }
            }
            return 0;
        }

        public string CashOutlayOrders(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Cash outlay orders are listed the same way as cash income orders, with no date
            // preparation.
            JaldaDor.FormCashOutlayOrders FormCashOutlayOrders = new JaldaDor.FormCashOutlayOrders(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormCashOutlayOrders.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormCashOutlayOrders.SelectedIDs;
                }
                return FormCashOutlayOrders.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int CashOutlayOrderUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.CashOutLayOrder pCashOutLayOrder = null)
        {
            OA_BusinessObject.CashOutLayOrder lCashOutLayOrder = null;
            try { lCashOutLayOrder = pCashOutLayOrder; }
            catch { }
            if (lCashOutLayOrder == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormCashOutlayOrderUpdate FormCashOutlayOrderUpdate;
                    // No preset exists here, so literal null and the mode chosen from the ID are
                    // all the form receives besides the ID.
                    FormCashOutlayOrderUpdate = new JaldaDor.FormCashOutlayOrderUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null);
                    if (FormCashOutlayOrderUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormCashOutlayOrderUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormCashOutlayOrderUpdate FormCashOutlayOrderUpdate;
                    FormCashOutlayOrderUpdate = new JaldaDor.FormCashOutlayOrderUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null);
                    if (FormCashOutlayOrderUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormCashOutlayOrderUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormCashOutlayOrderUpdate FormCashOutlayOrderUpdate;
                // For example, a preset with ID 0 opens mode 0 and a preset with ID 25 opens mode
                // 1. The ID is forwarded in either case.
                FormCashOutlayOrderUpdate = new JaldaDor.FormCashOutlayOrderUpdate(OA_TransactionsID <= 0 ? 0 : 1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lCashOutLayOrder);
                if (FormCashOutlayOrderUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormCashOutlayOrderUpdate.ID;
                }
            }
            return 0;
        }

        public string Comments(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Comments are listed without a date structure, and all caller arguments reach the
            // form as given.
            JaldaDor.FormComments FormComments = new JaldaDor.FormComments(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormComments.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormComments.SelectedIDs;
                }
                return FormComments.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string CostCentre(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowTreeStructure = true, bool ShowChooseButton = true)
        {
            // Like Account, this list forwards ShowTreeStructure to its form, followed by the
            // choose flag.
            JaldaDor.FormCostCentre FormCostCentre = new JaldaDor.FormCostCentre(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowTreeStructure, ShowChooseButton);
            if (FormCostCentre.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormCostCentre.SelectedIDs;
                }
                return FormCostCentre.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int CostCentreUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_CostCentreID, int ParentID, OA_BusinessObject.CostCentre pCostCentre = null)
        {
            OA_BusinessObject.CostCentre lCostCentre = null;
            try { lCostCentre = pCostCentre; }
            catch { }
            if (OA_CostCentreID == 0)
            {
                JaldaDor.FormCostCentreUpdate FormCostCentreUpdate;
                // ParentID reaches the form in both modes, along with the optional preset cost
                // centre.
                FormCostCentreUpdate = new JaldaDor.FormCostCentreUpdate(0, OA_CostCentreID, ParentID, pActiveDataBase, this.MyDORVOTRO_Interface, lCostCentre);
                if (FormCostCentreUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormCostCentreUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormCostCentreUpdate FormCostCentreUpdate;
                FormCostCentreUpdate = new JaldaDor.FormCostCentreUpdate(1, OA_CostCentreID, ParentID, pActiveDataBase, this.MyDORVOTRO_Interface, lCostCentre);
                if (FormCostCentreUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormCostCentreUpdate.ID;
                }
            }
            return 0;
        }

        public string CostCentreGroup(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Cost centre groups have no tree flag, so only the choose flag follows the sort
            // string.
            JaldaDor.FormCostCentreGroup FormCostCentreGroup = new JaldaDor.FormCostCentreGroup(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormCostCentreGroup.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormCostCentreGroup.SelectedIDs;
                }
                return FormCostCentreGroup.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int CostCentreGroupUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_CostCentreGroupID, OA_BusinessObject.CostCentreGroup pCostCentreGroup = null)
        {
            OA_BusinessObject.CostCentreGroup lCostCentreGroup = null;
            try { lCostCentreGroup = pCostCentreGroup; }
            catch { }
            if (OA_CostCentreGroupID == 0)
            {
                JaldaDor.FormCostCentreGroupUpdate FormCostCentreGroupUpdate;
                // Groups follow the 0 versus non-zero mode rule and take a preset object but no
                // parent ID.
                FormCostCentreGroupUpdate = new JaldaDor.FormCostCentreGroupUpdate(0, OA_CostCentreGroupID, pActiveDataBase, this.MyDORVOTRO_Interface, lCostCentreGroup);
                if (FormCostCentreGroupUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormCostCentreGroupUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormCostCentreGroupUpdate FormCostCentreGroupUpdate;
                FormCostCentreGroupUpdate = new JaldaDor.FormCostCentreGroupUpdate(1, OA_CostCentreGroupID, pActiveDataBase, this.MyDORVOTRO_Interface, lCostCentreGroup);
                if (FormCostCentreGroupUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormCostCentreGroupUpdate.ID;
                }
            }
            return 0;
        }

        public string CostDriver(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Cost drivers are a plain list with no date preparation or tree flag.
            JaldaDor.FormCostDriver FormCostDriver = new JaldaDor.FormCostDriver(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormCostDriver.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormCostDriver.SelectedIDs;
                }
                return FormCostDriver.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string CostUnit(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Unlike CostUnitUpdate, which takes a parent, this list has no tree flag.
            JaldaDor.FormCostUnit FormCostUnit = new JaldaDor.FormCostUnit(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormCostUnit.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormCostUnit.SelectedIDs;
                }
                return FormCostUnit.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int CostUnitUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_CostUnitID, int ParentID, OA_BusinessObject.CostUnit pCostUnit = null)
        {
            OA_BusinessObject.CostUnit lCostUnit = null;
            try { lCostUnit = pCostUnit; }
            catch { }
            if (OA_CostUnitID == 0)
            {
                JaldaDor.FormCostUnitUpdate FormCostUnitUpdate;
                // ParentID is forwarded in both modes, as it is for cost centres.
                FormCostUnitUpdate = new JaldaDor.FormCostUnitUpdate(0, OA_CostUnitID, ParentID, pActiveDataBase, this.MyDORVOTRO_Interface, lCostUnit);
                if (FormCostUnitUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormCostUnitUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormCostUnitUpdate FormCostUnitUpdate;
                FormCostUnitUpdate = new JaldaDor.FormCostUnitUpdate(1, OA_CostUnitID, ParentID, pActiveDataBase, this.MyDORVOTRO_Interface, lCostUnit);
                if (FormCostUnitUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormCostUnitUpdate.ID;
                }
            }
            return 0;
        }
        
        public string Currency(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // A missing date is replaced with the current moment, not the operation period as in
            // CheckDate. The caller's DPCC is changed.
            if (pDPCC.Date == DateTime.MinValue)
            {
                pDPCC.Date = DateTime.Now;
            }
            JaldaDor.FormCurrencies FormCurrencies = new JaldaDor.FormCurrencies(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormCurrencies.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormCurrencies.SelectedIDs;
                }
                return FormCurrencies.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int CurrenciesUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_CurrenciesID, DateTime DateForCurrencyRate, OA_BusinessObject.Currency pCurrency = null)
        {
            OA_BusinessObject.Currency lCurrency = null;
            try { lCurrency = pCurrency; }
            catch { }
            // With no rate date given, the end of the operation period is used, read from the
            // database on each call.
            if (DateForCurrencyRate == DateTime.MinValue)
            {
                // A new OperationPeriod is loaded on each call that needs one, so nothing about
                // the period is cached between calls.
                OA_BusinessObject.OperationPeriod lOperationPeriod = new OA_BusinessObject.OperationPeriod();
                lOperationPeriod.Get(pActiveDataBase);
                DateForCurrencyRate = lOperationPeriod.DateTo;
            }
            if (OA_CurrenciesID == 0)
            {
                JaldaDor.FormCurrenciesUpdate FormCurrenciesUpdate;
                // The rate date, whether given or filled from the period end, reaches the form
                // together with the optional preset.
                FormCurrenciesUpdate = new JaldaDor.FormCurrenciesUpdate(0, OA_CurrenciesID, pActiveDataBase, this.MyDORVOTRO_Interface, DateForCurrencyRate, lCurrency);
                if (FormCurrenciesUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormCurrenciesUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormCurrenciesUpdate FormCurrenciesUpdate;
                // Mode 1 receives the same rate date and preset. Only the mode number differs from
                // the branch above.
                FormCurrenciesUpdate = new JaldaDor.FormCurrenciesUpdate(1, OA_CurrenciesID, pActiveDataBase, this.MyDORVOTRO_Interface, DateForCurrencyRate, lCurrency);
                if (FormCurrenciesUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormCurrenciesUpdate.ID;
                }
            }
            return 0;
        }

        public string DebitorCreditors(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Debtors and creditors are listed without a date structure, and the usual first-ID
            // rule applies.
            JaldaDor.FormDebitorCreditors FormDebitorCreditors = new JaldaDor.FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormDebitorCreditors.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormDebitorCreditors.SelectedIDs;
                }
                return FormDebitorCreditors.SelectedIDs.Split(',')[0];
            }
            return "";
        }
      
        public string Departments(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // The departments form comes from the MelroRo namespace rather than JaldaDor, but it
            // follows the same selection rules.
            MelroRo.FormDepartments FormDepartments = new MelroRo.FormDepartments(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormDepartments.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormDepartments.SelectedIDs;
                }
                return FormDepartments.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string Documents(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Documents are listed without a date structure, and all caller arguments reach the
            // form as given.
            JaldaDor.FormDocuments FormDocuments = new JaldaDor.FormDocuments(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormDocuments.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormDocuments.SelectedIDs;
                }
                return FormDocuments.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string DualEntries(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool pReadStartBalanceRecords = false, string pSelectedColumnName = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Dual entries need a date range, so missing ends are filled before the form reads the
            // structure.
            this.CheckPeriod(pActiveDataBase, pDPCC);
            // pReadStartBalanceRecords and pSelectedColumnName are forwarded as given, in that
            // order, after the sort string.
            JaldaDor.FormDualEntries FormDualEntries = new JaldaDor.FormDualEntries(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, pReadStartBalanceRecords, pSelectedColumnName, ShowChooseButton);
            if (FormDualEntries.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormDualEntries.SelectedIDs;
                }
                return FormDualEntries.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string Employee(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Employees are listed without date preparation, and the usual first-ID rule applies.
            JaldaDor.FormEmployee FormEmployee = new JaldaDor.FormEmployee(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormEmployee.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormEmployee.SelectedIDs;
                }
                return FormEmployee.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string EmployeeAccrueds(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Accrual lists take no DPCC, so no date filling happens before the form is built.
            JaldaDor.FormEmployeeAccrueds FormEmployeeAccrueds = new JaldaDor.FormEmployeeAccrueds(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormEmployeeAccrueds.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormEmployeeAccrueds.SelectedIDs;
                }
                return FormEmployeeAccrueds.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string EmployeeDepartment(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Employee departments are listed flat here, with no tree flag in this method's
            // arguments.
            JaldaDor.FormEmployeeDepartment FormEmployeeDepartment = new JaldaDor.FormEmployeeDepartment(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormEmployeeDepartment.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormEmployeeDepartment.SelectedIDs;
                }
                return FormEmployeeDepartment.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int EmployeeDepartmentUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_EmployeeDepartmentID, int ParentID, OA_BusinessObject.EmployeeDepartment pEmployeeDepartment = null)
        {
            OA_BusinessObject.EmployeeDepartment lEmployeeDepartment = null;
            try { lEmployeeDepartment = pEmployeeDepartment; }
            catch { }
            if (OA_EmployeeDepartmentID == 0)
            {
                JaldaDor.FormEmployeeDepartmentUpdate FormEmployeeDepartmentUpdate;
                // A fixed -1 sits between the host interface and the preset object. Both modes
                // pass it.
                FormEmployeeDepartmentUpdate = new JaldaDor.FormEmployeeDepartmentUpdate(0, OA_EmployeeDepartmentID, ParentID, pActiveDataBase, this.MyDORVOTRO_Interface, -1, lEmployeeDepartment);
                if (FormEmployeeDepartmentUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormEmployeeDepartmentUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormEmployeeDepartmentUpdate FormEmployeeDepartmentUpdate;
                FormEmployeeDepartmentUpdate = new JaldaDor.FormEmployeeDepartmentUpdate(1, OA_EmployeeDepartmentID, ParentID, pActiveDataBase, this.MyDORVOTRO_Interface, -1, lEmployeeDepartment);
                if (FormEmployeeDepartmentUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormEmployeeDepartmentUpdate.ID;
                }
            }
            return 0;
        }

        public string EmployeePositionTitle(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Position titles are listed without date preparation, and the choose flag is
            // forwarded last.
            JaldaDor.FormEmployeePositionTitle FormEmployeePositionTitle = new JaldaDor.FormEmployeePositionTitle(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormEmployeePositionTitle.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormEmployeePositionTitle.SelectedIDs;
                }
                return FormEmployeePositionTitle.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public string Entries(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool pReadStartBalanceRecords = false, string pSelectedColumnName = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            this.CheckPeriod(pActiveDataBase, pDPCC);
            // Entries take the same arguments in the same order as DualEntries. Only the form
            // class differs.
            JaldaDor.FormEntries FormEntries = new JaldaDor.FormEntries(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, pReadStartBalanceRecords, pSelectedColumnName, ShowChooseButton);
            if (FormEntries.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormEntries.SelectedIDs;
                }
                return FormEntries.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string FixedAssets(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Fixed assets are listed without a date structure, and all caller arguments reach the
            // form as given.
            JaldaDor.FormFixedAssets FormFixedAssets = new JaldaDor.FormFixedAssets(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormFixedAssets.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormFixedAssets.SelectedIDs;
                }
                return FormFixedAssets.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int FixedAssetsUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_FixedAssetsID, OA_BusinessObject.FixedAssets pFixedAssets = null)
        {
            OA_BusinessObject.FixedAssets lFixedAssets = null;
            try { lFixedAssets = pFixedAssets; }
            catch { }
            if (OA_FixedAssetsID == 0)
            {
                JaldaDor.FormFixedAssetsUpdate FormFixedAssetsUpdate;
                // Fixed assets follow the 0 versus non-zero mode rule. They take a preset but no
                // parent ID.
                FormFixedAssetsUpdate = new JaldaDor.FormFixedAssetsUpdate(0, OA_FixedAssetsID, pActiveDataBase, this.MyDORVOTRO_Interface, lFixedAssets);
                if (FormFixedAssetsUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormFixedAssetsUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormFixedAssetsUpdate FormFixedAssetsUpdate;
                FormFixedAssetsUpdate = new JaldaDor.FormFixedAssetsUpdate(1, OA_FixedAssetsID, pActiveDataBase, this.MyDORVOTRO_Interface, lFixedAssets);
                if (FormFixedAssetsUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormFixedAssetsUpdate.ID;
                }
            }
            return 0;
        }

        public string FixedAssetsStatement(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, int OA_ItemsID, bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // The statement covers one item ID over a date range, so missing range ends are filled
            // first.
            this.CheckPeriod(pActiveDataBase, pDPCC);
            // The literal false after OA_ItemsID is fixed for every call from this method.
            JaldaDor.FormFixedAssetsStatement FormFixedAssetsStatement = new JaldaDor.FormFixedAssetsStatement(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, OA_ItemsID, false, ShowChooseButton);
            if (FormFixedAssetsStatement.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormFixedAssetsStatement.SelectedIDs;
                }
                return FormFixedAssetsStatement.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string FixedAssetsStatementDetailed(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, int OA_ItemsID, bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            this.CheckPeriod(pActiveDataBase, pDPCC);
            // The detailed variant passes the same arguments as FixedAssetsStatement to a
            // different form class.
            JaldaDor.FormFixedAssetsStatementDetailed FormFixedAssetsStatementDetailed = new JaldaDor.FormFixedAssetsStatementDetailed(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, OA_ItemsID, false, ShowChooseButton);
            if (FormFixedAssetsStatementDetailed.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormFixedAssetsStatementDetailed.SelectedIDs;
                }
                return FormFixedAssetsStatementDetailed.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string Gender(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Genders are listed without a date structure, and the usual first-ID rule applies on
            // confirm.
            JaldaDor.FormGender FormGender = new JaldaDor.FormGender(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormGender.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormGender.SelectedIDs;
                }
                return FormGender.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int GenderUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_GenderID, OA_BusinessObject.Gender pGender = null)
        {
            if (OA_GenderID == 0)
            {
                JaldaDor.FormGenderUpdate FormGenderUpdate;
                // The gender form takes no preset object, so only the mode, ID, database and host
                // interface reach it.
                FormGenderUpdate = new JaldaDor.FormGenderUpdate(0, OA_GenderID, pActiveDataBase, this.MyDORVOTRO_Interface);
                if (FormGenderUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormGenderUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormGenderUpdate FormGenderUpdate;
                FormGenderUpdate = new JaldaDor.FormGenderUpdate(1, OA_GenderID, pActiveDataBase, this.MyDORVOTRO_Interface);
                if (FormGenderUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormGenderUpdate.ID;
                }
            }
            return 0;
        }

        public string InventoryOperations(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Inventory operations are listed without a date structure, and the five caller
            // arguments pass straight through.
            JaldaDor.FormInventoryOperations FormInventoryOperations = new JaldaDor.FormInventoryOperations(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormInventoryOperations.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormInventoryOperations.SelectedIDs;
                }
                return FormInventoryOperations.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public int InventoryOperationUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.InventoryOperation pInventoryOperation = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.InventoryOperation lInventoryOperation = null;
            try { lInventoryOperation = pInventoryOperation; }
            catch { }
            if (lInventoryOperation == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormInventoryOperationUpdate FormInventoryOperationUpdate;
                    // The cursor entry ID is forwarded unchanged on every branch, alongside the
                    // mode and preset.
                    FormInventoryOperationUpdate = new JaldaDor.FormInventoryOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lInventoryOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormInventoryOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormInventoryOperationUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormInventoryOperationUpdate FormInventoryOperationUpdate;
                    FormInventoryOperationUpdate = new JaldaDor.FormInventoryOperationUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lInventoryOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormInventoryOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormInventoryOperationUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormInventoryOperationUpdate FormInventoryOperationUpdate;
                // A preset opens mode 0 whatever the ID, matching AcceptOperationUpdate rather
                // than the cash order methods.
                FormInventoryOperationUpdate = new JaldaDor.FormInventoryOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lInventoryOperation, pOA_ManagerialEntriesIDForSetCursor);
                if (FormInventoryOperationUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormInventoryOperationUpdate.ID;
                }
            }
            return 0;
        }

        public string Item(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // The local is named FormItems and is built from the items list form. Selection
            // handling is the usual one.
            JaldaDor.FormItems FormItems = new JaldaDor.FormItems(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormItems.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormItems.SelectedIDs;
                }
                return FormItems.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public string ItemsBalances(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true, bool ShowResultsInSaleUnits = true, bool ShowOnlyTotalRezults = false)
        {
            // A missing date becomes the current date and time, and the caller's DPCC keeps that
            // value after the call returns.
            if (pDPCC.Date == DateTime.MinValue)
            {
                pDPCC.Date = DateTime.Now;
            }
            // This form and the other item and price forms below get the ActiveDatabase field, not
            // pActiveDataBase, so the field must be set even when a database is passed in.
            JaldaDor.FormItemsBalances FormItemsBalances = new JaldaDor.FormItemsBalances(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowChooseButton, ShowResultsInSaleUnits, ShowOnlyTotalRezults);
            if (FormItemsBalances.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormItemsBalances.SelectedIDs;
                }
                return FormItemsBalances.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string ItemsTurnover(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true, bool ShowResultsInSaleUnits = true, int OA_DebitorCreditorID = 0)
        {
            // The same date rule applies as in ItemsBalances: DateTime.MinValue means unset and is
            // replaced with DateTime.Now.
            if (pDPCC.Date == DateTime.MinValue)
            {
                pDPCC.Date = DateTime.Now;
            }
            // OA_DebitorCreditorID is forwarded last, and its default of 0 is passed as is.
            JaldaDor.FormItemsTurnover FormItemsTurnover = new JaldaDor.FormItemsTurnover(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowChooseButton, ShowResultsInSaleUnits, OA_DebitorCreditorID);
            if (FormItemsTurnover.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormItemsTurnover.SelectedIDs;
                }
                return FormItemsTurnover.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string ItemsTurnoverByPeriods(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true, int OA_DebitorCreditorID = 0)
        {
            if (pDPCC.Date == DateTime.MinValue)
            {
                pDPCC.Date = DateTime.Now;
            }
            // This variant has no sale-units flag, so the debtor or creditor ID follows the choose
            // flag directly.
            JaldaDor.FormItemsTurnoverByPeriods FormItemsTurnover = new JaldaDor.FormItemsTurnoverByPeriods(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowChooseButton,  OA_DebitorCreditorID);
            if (FormItemsTurnover.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormItemsTurnover.SelectedIDs;
                }
                return FormItemsTurnover.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string ItemsMinimumStock(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true, bool ShowResultsInSaleUnits = true, bool ShowItemsWithLessThanMinimumStock = false)
        {
            if (pDPCC.Date == DateTime.MinValue)
            {
                pDPCC.Date = DateTime.Now;
            }
            // ShowItemsWithLessThanMinimumStock is forwarded after the sale-units flag and
            // defaults to false.
            JaldaDor.FormItemsMinimumStock FormItemsBalances = new JaldaDor.FormItemsMinimumStock(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowChooseButton, ShowResultsInSaleUnits, ShowItemsWithLessThanMinimumStock);
            if (FormItemsBalances.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormItemsBalances.SelectedIDs;
                }
                return FormItemsBalances.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int ItemsUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_ItemsID, OA_BusinessObject.Item pItem = null)
        {
            OA_BusinessObject.Item lItem = null;
            try { lItem = pItem; }
            catch { }
            JaldaDor.FormItemsUpdate FormItemsUpdate;
            // Reset before the dialog opens so that a cancelled edit leaves ItemStockUnitsID() at
            // 0 rather than the previous item's value.
            lOA_ItemStockUnitsID = 0;
            if (OA_ItemsID == 0)
            {
                // ItemsUpdate uses ActionTypeENUM values where most other update methods pass the
                // integers 0 and 1.
                FormItemsUpdate = new JaldaDor.FormItemsUpdate(ActionTypeENUM.ActionType_Insert, OA_ItemsID, pActiveDataBase, this.MyDORVOTRO_Interface, lItem);
                if (FormItemsUpdate.ShowDialog() == DialogResult.OK)
                {
                    // The sub-record ID is stored before returning, so ItemStockUnitsID() can
                    // report it straight after this call.
                    lOA_ItemStockUnitsID = FormItemsUpdate.OA_ItemStockUnitsID;
                    return FormItemsUpdate.ID;
                }
            }
            else
            {
                FormItemsUpdate = new JaldaDor.FormItemsUpdate(ActionTypeENUM.ActionType_Update, OA_ItemsID, pActiveDataBase, this.MyDORVOTRO_Interface, lItem);
                if (FormItemsUpdate.ShowDialog() == DialogResult.OK)
                {
                    lOA_ItemStockUnitsID = FormItemsUpdate.OA_ItemStockUnitsID;
                    return FormItemsUpdate.ID;
                }
            }
            return 0;
        }

        /// <summary>
        /// This only has meaning right after an ItemsUpdate call whose dialog was confirmed.
        /// </summary>
        public int ItemStockUnitsID()
        {
            return this.lOA_ItemStockUnitsID;
        }

        public string ItemGroup(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Item groups are listed without a date structure, and the choose flag is forwarded
            // last.
            JaldaDor.FormItemGroup FormItemGroup = new JaldaDor.FormItemGroup(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormItemGroup.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormItemGroup.SelectedIDs;
                }
                return FormItemGroup.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int ItemGroupUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_ItemGroupID, OA_BusinessObject.ItemGroup pItemGroup = null)
        {
            OA_BusinessObject.ItemGroup lItemGroup = null;
            try { lItemGroup = pItemGroup; }
            catch { }
            if (OA_ItemGroupID == 0)
            {
                JaldaDor.FormItemGroupUpdate FormItemGroupUpdate;
                // Item groups follow the 0 versus non-zero mode rule and take an optional preset.
                FormItemGroupUpdate = new JaldaDor.FormItemGroupUpdate(0, OA_ItemGroupID, pActiveDataBase, this.MyDORVOTRO_Interface, lItemGroup);
                if (FormItemGroupUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormItemGroupUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormItemGroupUpdate FormItemGroupUpdate;
                FormItemGroupUpdate = new JaldaDor.FormItemGroupUpdate(1, OA_ItemGroupID, pActiveDataBase, this.MyDORVOTRO_Interface, lItemGroup);
                if (FormItemGroupUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormItemGroupUpdate.ID;
                }
            }
            return 0;
        }

        public string Manufacturers(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Manufacturers are listed without date preparation, and the usual first-ID rule
            // applies.
            JaldaDor.FormManufacturers FormManufacturers = new JaldaDor.FormManufacturers(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormManufacturers.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormManufacturers.SelectedIDs;
                }
                return FormManufacturers.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string ManufacturingDesigns(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true, int pOA_ManufacturingDesignBOMIDForSetCursor = 0)
        {           
            // pOA_ManufacturingDesignBOMIDForSetCursor is forwarded after the choose flag, and its
            // default is 0.
            JaldaDor.FormManufacturingDesigns FormManufacturingDesigns = new JaldaDor.FormManufacturingDesigns(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String,ShowChooseButton, pOA_ManufacturingDesignBOMIDForSetCursor);
            if (FormManufacturingDesigns.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormManufacturingDesigns.SelectedIDs;
                }
                return FormManufacturingDesigns.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string ManufacturingExecutions(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            // pOA_ManagerialEntriesIDForSetCursor is forwarded last, after the choose flag, with 0
            // as its default.
            JaldaDor.FormManufacturingExecutions FormManufacturingExecutions = new JaldaDor.FormManufacturingExecutions(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton, pOA_ManagerialEntriesIDForSetCursor );
            if (FormManufacturingExecutions.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormManufacturingExecutions.SelectedIDs;
                }
                return FormManufacturingExecutions.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string ManufacturingPlannings(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true, int pOA_ManufacturingPlanningBOMID = 0)
        {
            // pOA_ManufacturingPlanningBOMID is forwarded last, and its default is 0.
            JaldaDor.FormManufacturingPlannings FormManufacturingPlannings = new JaldaDor.FormManufacturingPlannings(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton, pOA_ManufacturingPlanningBOMID);
            if (FormManufacturingPlannings.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormManufacturingPlannings.SelectedIDs;
                }
                return FormManufacturingPlannings.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string OrdersFromByuers(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Orders from buyers are listed without date preparation, and all caller arguments
            // reach the form.
            JaldaDor.FormOrdersFromByuers FormOrdersFromByuers = new JaldaDor.FormOrdersFromByuers(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormOrdersFromByuers.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormOrdersFromByuers.SelectedIDs;
                }
                return FormOrdersFromByuers.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int OrdersFromByuersUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.OrdersFromByuers pOrdersFromByuers = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.OrdersFromByuers lOrdersFromByuers = null;
            try { lOrdersFromByuers = pOrdersFromByuers; }
            catch { }
            if (lOrdersFromByuers == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormOrdersFromByuerUpdate FormOrdersFromByuersUpdate;
                    // The local is null here and is forwarded as the preset, together with the
                    // cursor entry ID.
                    FormOrdersFromByuersUpdate = new JaldaDor.FormOrdersFromByuerUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface,lOrdersFromByuers, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormOrdersFromByuersUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormOrdersFromByuersUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormOrdersFromByuerUpdate FormOrdersFromByuersUpdate;
                    FormOrdersFromByuersUpdate = new JaldaDor.FormOrdersFromByuerUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lOrdersFromByuers, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormOrdersFromByuersUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormOrdersFromByuersUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormOrdersFromByuerUpdate FormOrdersFromByuersUpdate;
                // A preset opens mode 0 regardless of the ID, and the cursor entry ID is still
                // passed.
                FormOrdersFromByuersUpdate = new JaldaDor.FormOrdersFromByuerUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lOrdersFromByuers, pOA_ManagerialEntriesIDForSetCursor);
                if (FormOrdersFromByuersUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormOrdersFromByuersUpdate.ID;
                }
            }
            return 0;
        }

        public string OrdersOfTransfers(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Transfer orders are listed without date preparation, and the usual first-ID rule
            // applies.
            JaldaDor.FormOrdersOfTransfers FormOrdersOfTransfers = new JaldaDor.FormOrdersOfTransfers(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormOrdersOfTransfers.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormOrdersOfTransfers.SelectedIDs;
                }
                return FormOrdersOfTransfers.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int OrdersOfTransfersUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.OrdersOfTransfers pOrdersOfTransfers = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.OrdersOfTransfers lOrdersOfTransfers = null;
            try { lOrdersOfTransfers = pOrdersOfTransfers; }
            catch { }
            if (lOrdersOfTransfers == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormOrdersOfTransfersUpdate FormOrdersOfTransfersUpdate;
                    // This follows the same three-branch pattern as the other order updates, with
                    // the cursor entry ID on every branch.
                    FormOrdersOfTransfersUpdate = new JaldaDor.FormOrdersOfTransfersUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lOrdersOfTransfers, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormOrdersOfTransfersUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormOrdersOfTransfersUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormOrdersOfTransfersUpdate FormOrdersOfTransfersUpdate;
                    FormOrdersOfTransfersUpdate = new JaldaDor.FormOrdersOfTransfersUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lOrdersOfTransfers, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormOrdersOfTransfersUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormOrdersOfTransfersUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormOrdersOfTransfersUpdate FormOrdersOfTransfersUpdate;
                FormOrdersOfTransfersUpdate = new JaldaDor.FormOrdersOfTransfersUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lOrdersOfTransfers, pOA_ManagerialEntriesIDForSetCursor);
                if (FormOrdersOfTransfersUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormOrdersOfTransfersUpdate.ID;
                }
            }
            return 0;
        }
        
        public string OrdersToSupplyers(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Supplier orders are listed without date preparation, and the five caller arguments
            // reach the form unchanged.
            JaldaDor.FormOrdersToSupplyers FormOrdersToSupplyers = new JaldaDor.FormOrdersToSupplyers(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormOrdersToSupplyers.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormOrdersToSupplyers.SelectedIDs;
                }
                return FormOrdersToSupplyers.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int OrdersToSupplyersUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.OrdersToSupplyers pOrdersToSupplyers = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.OrdersToSupplyers lOrdersToSupplyers = null;
            try { lOrdersToSupplyers = pOrdersToSupplyers; }
            catch { }
            if (lOrdersToSupplyers == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormOrdersToSupplyersUpdate FormOrdersToSupplyersUpdate;
                    // The null local is forwarded as the preset in mode 0, along with the cursor
                    // entry ID.
                    FormOrdersToSupplyersUpdate = new JaldaDor.FormOrdersToSupplyersUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lOrdersToSupplyers, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormOrdersToSupplyersUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormOrdersToSupplyersUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormOrdersToSupplyersUpdate FormOrdersToSupplyersUpdate;
                    FormOrdersToSupplyersUpdate = new JaldaDor.FormOrdersToSupplyersUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lOrdersToSupplyers, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormOrdersToSupplyersUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormOrdersToSupplyersUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormOrdersToSupplyersUpdate FormOrdersToSupplyersUpdate;
                // With a preset, mode 0 is used even for a positive ID, as in the other order
                // updates.
                FormOrdersToSupplyersUpdate = new JaldaDor.FormOrdersToSupplyersUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lOrdersToSupplyers, pOA_ManagerialEntriesIDForSetCursor);
                if (FormOrdersToSupplyersUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormOrdersToSupplyersUpdate.ID;
                }
            }
            return 0;
        }

        public string Organization(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Organizations are listed without date preparation, and the usual first-ID rule
            // applies on confirm.
            JaldaDor.FormOrganizations FormOrganizations = new JaldaDor.FormOrganizations(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormOrganizations.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormOrganizations.SelectedIDs;
                }
                return FormOrganizations.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        /// <summary>
        /// ActiveTabIndex is 1-based for macros and 0-based for the form, so the default 1 opens
        /// the first tab. A -1 sub-record ID is passed on unchanged.
        /// </summary>
        public int OrganizationsUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_DebitorCreditorID, int ActiveTabIndex = 1, int OA_DebitorCreditorBankAccountsID = -1, int OA_DebitorCreditorAddressesID = -1, int OA_DebitorCreditorPhonesID = -1, OA_BusinessObject.Organization pOrganization = null)
        {
            OA_BusinessObject.Organization lOrganization = null;
            try { lOrganization = pOrganization; }
            catch { }
            // Organizations use the 0 versus non-zero rule. A new record with ID 0 still receives
            // the caller's sub-record IDs.
            if (OA_DebitorCreditorID == 0)
            {
                JaldaDor.FormOrganizationsUpdate FormOrganizationsUpdate;
                // With ActiveTabIndex 3 the form gets index 2, and an index of 0 passes -1. The
                // sub-record IDs follow in this method's own order.
                FormOrganizationsUpdate = new JaldaDor.FormOrganizationsUpdate(0, OA_DebitorCreditorID, pActiveDataBase, this.MyDORVOTRO_Interface, ActiveTabIndex - 1, OA_DebitorCreditorBankAccountsID, OA_DebitorCreditorAddressesID, OA_DebitorCreditorPhonesID, lOrganization);
                if (FormOrganizationsUpdate.ShowDialog() == DialogResult.OK)
                {
                    // The sub-record IDs are stored only on confirm and are not reset beforehand,
                    // so after a cancel the getters still return the last confirmed values.
                    this.lOA_OrganizationBankAccountsID = FormOrganizationsUpdate.OA_DebitorCreditorBankAccountsID;
                    this.lOA_OrganizationAddressesID = FormOrganizationsUpdate.OA_DebitorCreditorAddressesID;
                    this.lOA_OrganizationPhonesID = FormOrganizationsUpdate.OA_DebitorCreditorPhonesID;
                    return FormOrganizationsUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormOrganizationsUpdate FormOrganizationsUpdate;
                FormOrganizationsUpdate = new JaldaDor.FormOrganizationsUpdate(1, OA_DebitorCreditorID, pActiveDataBase, this.MyDORVOTRO_Interface, ActiveTabIndex - 1, OA_DebitorCreditorBankAccountsID, OA_DebitorCreditorAddressesID, OA_DebitorCreditorPhonesID, lOrganization);
                if (FormOrganizationsUpdate.ShowDialog() == DialogResult.OK)
                {
                    this.lOA_OrganizationBankAccountsID = FormOrganizationsUpdate.OA_DebitorCreditorBankAccountsID;
                    this.lOA_OrganizationAddressesID = FormOrganizationsUpdate.OA_DebitorCreditorAddressesID;
                    this.lOA_OrganizationPhonesID = FormOrganizationsUpdate.OA_DebitorCreditorPhonesID;
                    return FormOrganizationsUpdate.ID;
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns the last confirmed organization bank account ID, or 0 if no organization dialog
        /// has been confirmed on this object.
        /// </summary>
        public int OrganizationBankAccountsID()
        {
            return this.lOA_OrganizationBankAccountsID;
        }
        /// <summary>
        /// This is the address ID from the same confirmed organization dialog as the bank account
        /// ID.
        /// </summary>
        public int OrganizationAddressesID()
        {
            return this.lOA_OrganizationAddressesID;
        }
        /// <summary>
        /// This is the phone ID from the same confirmed organization dialog, starting at 0.
        /// </summary>
        public int OrganizationPhonesID()
        {
            return this.lOA_OrganizationPhonesID;
        }
        
        /// <summary>
        /// Returns true only on confirm. The owner sub-record IDs are then readable through the
        /// three getters below.
        /// </summary>
        public bool Owner(OA_BusinessObject.DataBase pActiveDataBase, int ActiveTabIndex = 1, int OA_OwnerBankAccountsID = -1, int OA_OwnerAddressesID = -1, int OA_OwnerPhonesID = -1)
        {
            // Owner takes no record ID, so the form receives only the 1-based tab index converted
            // to 0-based and the three sub-record IDs.
            JaldaDor.FormOwner FormOwner = new JaldaDor.FormOwner(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, ActiveTabIndex - 1, OA_OwnerBankAccountsID, OA_OwnerAddressesID, OA_OwnerPhonesID);
            if (FormOwner.ShowDialog() == DialogResult.OK)
            {
                // As with organizations, these fields are written only on OK and are not reset
                // when the dialog is cancelled.
                this.lOA_OwnerBankAccountsID = FormOwner.OA_OwnerBankAccountsID;
                this.lOA_OwnerAddressesID = FormOwner.OA_OwnerAddressesID;
                this.lOA_OwnerPhonesID = FormOwner.OA_OwnerPhonesID;
                return true;
            }
            return false;
        }
        /// <summary>
        /// This stays 0 until Owner has been confirmed at least once on this object.
        /// </summary>
        public int OwnerBankAccountsID()
        {
            return this.lOA_OwnerBankAccountsID;
        }
        public int OwnerAddressesID()
        {
            return this.lOA_OwnerAddressesID;
        }
        public int OwnerPhonesID()
        {
            return this.lOA_OwnerPhonesID;
        }

        public string Person(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Persons are listed without date preparation, and the usual first-ID rule applies.
            JaldaDor.FormPerson FormPerson = new JaldaDor.FormPerson(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormPerson.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormPerson.SelectedIDs;
                }
                return FormPerson.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int PersonUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_DebitorCreditorID, int ActiveTabIndex = 1, int OA_DebitorCreditorBankAccountsID = -1, int OA_DebitorCreditorAddressesID = -1, int OA_DebitorCreditorPhonesID = -1, int OA_LegalIdentifiersID = -1, OA_BusinessObject.Person pPerson = null)
        {
            OA_BusinessObject.Person lPerson = null;
            try { lPerson = pPerson; }
            catch { }
            if (OA_DebitorCreditorID == 0)
            {
                JaldaDor.FormPersonUpdate FormPersonUpdate;
                // The form takes phones and legal identifiers before addresses. This order differs
                // from this method's own parameter order, so keep it when editing the call.
                FormPersonUpdate = new JaldaDor.FormPersonUpdate(0, OA_DebitorCreditorID, pActiveDataBase, this.MyDORVOTRO_Interface, ActiveTabIndex - 1, OA_DebitorCreditorBankAccountsID, OA_DebitorCreditorPhonesID, OA_LegalIdentifiersID, OA_DebitorCreditorAddressesID, lPerson, -1);
                if (FormPersonUpdate.ShowDialog() == DialogResult.OK)
                {
                    // The results are stored in this method's own order, not in the form's
                    // argument order shown above.
                    this.lOA_PersonBankAccountsID = FormPersonUpdate.OA_DebitorCreditorBankAccountsID;
                    this.lOA_PersonAddressesID = FormPersonUpdate.OA_DebitorCreditorAddressesID;
                    this.lOA_PersonPhonesID = FormPersonUpdate.OA_DebitorCreditorPhonesID;
                    this.lOA_PersonLegalIdentifiersID = FormPersonUpdate.OA_LegalIdentifiersID;
                    return FormPersonUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormPersonUpdate FormPersonUpdate;
                // The trailing -1 is fixed in both modes, and the 1-based tab index is reduced by
                // one as in OrganizationsUpdate.
                FormPersonUpdate = new JaldaDor.FormPersonUpdate(1, OA_DebitorCreditorID, pActiveDataBase, this.MyDORVOTRO_Interface, ActiveTabIndex - 1, OA_DebitorCreditorBankAccountsID, OA_DebitorCreditorPhonesID, OA_LegalIdentifiersID, OA_DebitorCreditorAddressesID, lPerson, -1);
                if (FormPersonUpdate.ShowDialog() == DialogResult.OK)
                {
                    this.lOA_PersonBankAccountsID = FormPersonUpdate.OA_DebitorCreditorBankAccountsID;
                    this.lOA_PersonAddressesID = FormPersonUpdate.OA_DebitorCreditorAddressesID;
                    this.lOA_PersonPhonesID = FormPersonUpdate.OA_DebitorCreditorPhonesID;
                    this.lOA_PersonLegalIdentifiersID = FormPersonUpdate.OA_LegalIdentifiersID;
                    return FormPersonUpdate.ID;
                }
            }
            return 0;
        }
        /// <summary>
        /// Set only by a confirmed PersonUpdate, and 0 before that.
        /// </summary>
        public int PersonBankAccountsID()
        {
            return this.lOA_PersonBankAccountsID;
        }
        public int PersonAddressesID()
        {
            return this.lOA_PersonAddressesID;
        }
        public int PersonPhonesID()
        {
            return this.lOA_PersonPhonesID;
        }
        /// <summary>
        /// Only PersonUpdate produces a legal identifier ID. The organization dialog stores no such
        /// value here.
        /// </summary>
        public int PersonLegalIdentifiersID()
        {
            return this.lOA_PersonLegalIdentifiersID;
        }

        public string ProfitAndLossCategories(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Profit and loss categories are listed without date preparation, and the choose flag
            // is forwarded last.
            JaldaDor.FormProfitAndLossCategory FormProfitAndLossCategory = new JaldaDor.FormProfitAndLossCategory(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormProfitAndLossCategory.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormProfitAndLossCategory.SelectedIDs;
                }
                return FormProfitAndLossCategory.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public string ProfitAndLoss(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdIDs = "", int ShowTabPage = 0, bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // No CheckPeriod or CheckDate runs here, so the structure reaches the form with
            // whatever dates the caller set. The choose flag precedes SelectdIDs and ShowTabPage.
            JaldaDor.FormProfitAndLoss FormProfitAndLoss = new JaldaDor.FormProfitAndLoss(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, ShowChooseButton, SelectdIDs, ShowTabPage);
            if (FormProfitAndLoss.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormProfitAndLoss.SelectedIDs;
                }
                return FormProfitAndLoss.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string ProformaInvoices(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Proforma invoices are listed without date preparation, and all caller arguments
            // reach the form.
            JaldaDor.FormProformaInvoices FormProformaInvoices = new JaldaDor.FormProformaInvoices(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormProformaInvoices.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormProformaInvoices.SelectedIDs;
                }
                return FormProformaInvoices.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int ProformaInvoicesUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.ProformaInvoices pProformaInvoices = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.ProformaInvoices lProformaInvoices = null;
            try { lProformaInvoices = pProformaInvoices; }
            catch { }
            if (lProformaInvoices == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormProformaInvoicesUpdate FormProformaInvoicesUpdate;
                    // The null local and the cursor entry ID reach the form in mode 0.
                    FormProformaInvoicesUpdate = new JaldaDor.FormProformaInvoicesUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lProformaInvoices, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormProformaInvoicesUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormProformaInvoicesUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormProformaInvoicesUpdate FormProformaInvoicesUpdate;
                    FormProformaInvoicesUpdate = new JaldaDor.FormProformaInvoicesUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lProformaInvoices, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormProformaInvoicesUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormProformaInvoicesUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormProformaInvoicesUpdate FormProformaInvoicesUpdate;
                // A preset opens mode 0 for any ID, with the cursor entry ID forwarded as well.
                FormProformaInvoicesUpdate = new JaldaDor.FormProformaInvoicesUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lProformaInvoices, pOA_ManagerialEntriesIDForSetCursor);
                if (FormProformaInvoicesUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormProformaInvoicesUpdate.ID;
                }
            }
            return 0;
        }

        public string PurchaseMeans(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Purchase means are listed without date preparation, and the usual first-ID rule
            // applies.
            JaldaDor.FormPurchaseMeans FormPurchaseMeans = new JaldaDor.FormPurchaseMeans(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormPurchaseMeans.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormPurchaseMeans.SelectedIDs;
                }
                return FormPurchaseMeans.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int PurchaseMeansUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_PurchaseMeansID = 0)
        {
            if (OA_PurchaseMeansID == 0)
            {
                JaldaDor.FormPurchaseMeansUpdate FormPurchaseMeansUpdate;
                // No preset object is accepted, so the form receives only the mode, ID, database
                // and host interface.
                FormPurchaseMeansUpdate = new JaldaDor.FormPurchaseMeansUpdate(0, OA_PurchaseMeansID, pActiveDataBase, this.MyDORVOTRO_Interface);
                if (FormPurchaseMeansUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormPurchaseMeansUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormPurchaseMeansUpdate FormPurchaseMeansUpdate;
                FormPurchaseMeansUpdate = new JaldaDor.FormPurchaseMeansUpdate(1, OA_PurchaseMeansID, pActiveDataBase, this.MyDORVOTRO_Interface);
                if (FormPurchaseMeansUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormPurchaseMeansUpdate.ID;
                }
            }
            return 0;
        }

        public string PurchasePlan(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Purchase plans are listed flat, without a date structure.
            JaldaDor.FormPurchasePlan FormPurchasePlan = new JaldaDor.FormPurchasePlan(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormPurchasePlan.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormPurchasePlan.SelectedIDs;
                }
                return FormPurchasePlan.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public string PurchasePlanEntries(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", string pSelectedColumnName = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Plan entries use a date range, so missing ends come from the operation period before
            // the structure is read.
            this.CheckPeriod(pActiveDataBase, pDPCC);
            JaldaDor.FormPurchasePlanEntries FormPurchasePlanEntries = new JaldaDor.FormPurchasePlanEntries(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, pSelectedColumnName, ShowChooseButton);
            if (FormPurchasePlanEntries.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormPurchasePlanEntries.SelectedIDs;
                }
                return FormPurchasePlanEntries.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public string PurchasePlanResults(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowTreeStructure = true, bool ShowChooseButton = true)
        {
            this.CheckPeriod(pActiveDataBase, pDPCC);
            // Two fixed zeros come before SelectdID in the form's arguments.
            JaldaDor.FormPurchasePlanResults FormPurchasePlanResults = new JaldaDor.FormPurchasePlanResults(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, 0, 0, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormPurchasePlanResults.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormPurchasePlanResults.SelectedIDs;
                }
                return FormPurchasePlanResults.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string PurchasePlanTransactions(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", string pSelectedColumnName = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            this.CheckPeriod(pActiveDataBase, pDPCC);
            // Plan transactions need a range, so CheckPeriod fills any missing end first.
            JaldaDor.FormPurchasePlanTransactions FormPurchasePlanTransactions = new JaldaDor.FormPurchasePlanTransactions(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormPurchasePlanTransactions.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormPurchasePlanTransactions.SelectedIDs;
                }
                return FormPurchasePlanTransactions.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int PurchasePlanTransactionUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, int OA_ManagerialEntriesIDForSetCursor = 0, string ColumNameForSetCursor = "", OA_BusinessObject.PurchasePlanTransaction pPurchasePlanTransaction = null, int pPurchasePlanTransationType = 0)
        {
            OA_BusinessObject.PurchasePlanTransaction lPurchasePlanTransaction = null;
            try { lPurchasePlanTransaction = pPurchasePlanTransaction; }
            catch { }
            if (lPurchasePlanTransaction == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormPurchasePlanTransactionUpdate FormPurchasePlanTransactionUpdate;
                    // As in BudgetTransactionUpdate, this branch passes the null local, and the
                    // cursor ID and transaction type are forwarded.
                    FormPurchasePlanTransactionUpdate = new JaldaDor.FormPurchasePlanTransactionUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lPurchasePlanTransaction, OA_ManagerialEntriesIDForSetCursor, pPurchasePlanTransationType);
                    if (FormPurchasePlanTransactionUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormPurchasePlanTransactionUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormPurchasePlanTransactionUpdate FormPurchasePlanTransactionUpdate;
                    FormPurchasePlanTransactionUpdate = new JaldaDor.FormPurchasePlanTransactionUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null, OA_ManagerialEntriesIDForSetCursor, pPurchasePlanTransationType);
                    if (FormPurchasePlanTransactionUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormPurchasePlanTransactionUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormPurchasePlanTransactionUpdate FormPurchasePlanTransactionUpdate;
                // The preset branch opens mode -1 and passes literal null instead of the supplied
                // object.
                FormPurchasePlanTransactionUpdate = new JaldaDor.FormPurchasePlanTransactionUpdate(-1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null, OA_ManagerialEntriesIDForSetCursor, pPurchasePlanTransationType);
                if (FormPurchasePlanTransactionUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormPurchasePlanTransactionUpdate.ID;
                }
            }
            return 0;
        }
        public int PurchasePlanUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_PurchasePlanID = 0)
        {
            if (OA_PurchasePlanID == 0)
            {
                JaldaDor.FormPurchasePlanUpdate FormPurchasePlanUpdate;
                // Plans follow the 0 versus non-zero rule, and the default ID of 0 opens mode 0.
                FormPurchasePlanUpdate = new JaldaDor.FormPurchasePlanUpdate(0, OA_PurchasePlanID, pActiveDataBase, this.MyDORVOTRO_Interface);
                if (FormPurchasePlanUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormPurchasePlanUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormPurchasePlanUpdate FormPurchasePlanUpdate;
                FormPurchasePlanUpdate = new JaldaDor.FormPurchasePlanUpdate(1, OA_PurchasePlanID, pActiveDataBase, this.MyDORVOTRO_Interface);
                if (FormPurchasePlanUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormPurchasePlanUpdate.ID;
                }
            }
            return 0;
        }
        public string PurchaseTypes(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            JaldaDor.FormPurchaseTypes FormPurchaseTypes = new JaldaDor.FormPurchaseTypes(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormPurchaseTypes.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormPurchaseTypes.SelectedIDs;
                }
                return FormPurchaseTypes.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int PurchaseTypesUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_PurchaseTypesID = 0)
        {
            if (OA_PurchaseTypesID == 0)
            {
                JaldaDor.FormPurchaseTypesUpdate FormPurchaseTypesUpdate;
                // Purchase types take no preset object. The ID alone picks mode 0 or mode 1.
                FormPurchaseTypesUpdate = new JaldaDor.FormPurchaseTypesUpdate(0, OA_PurchaseTypesID, pActiveDataBase, this.MyDORVOTRO_Interface);
                if (FormPurchaseTypesUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormPurchaseTypesUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormPurchaseTypesUpdate FormPurchaseTypesUpdate;
                FormPurchaseTypesUpdate = new JaldaDor.FormPurchaseTypesUpdate(1, OA_PurchaseTypesID, pActiveDataBase, this.MyDORVOTRO_Interface);
                if (FormPurchaseTypesUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormPurchaseTypesUpdate.ID;
                }
            }
            return 0;
        }

        public string ReturnFromCustomerOperations(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Returns from customers are listed without date preparation, and the usual first-ID
            // rule applies.
            JaldaDor.FormReturnFromCustomers FormReturnFromCustomers = new JaldaDor.FormReturnFromCustomers(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormReturnFromCustomers.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormReturnFromCustomers.SelectedIDs;
                }
                return FormReturnFromCustomers.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int ReturnFromCustomerOperationUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.ReturnFromCustomer pReturnFromCustomerOperation = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.ReturnFromCustomer lReturnFromCustomerOperation = null;
            try { lReturnFromCustomerOperation = pReturnFromCustomerOperation; }
            catch { }
            if (lReturnFromCustomerOperation == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormReturnFromCustomerOperationUpdate FormReturnFromCustomerOperationUpdate;
                    // The null local and the cursor entry ID are forwarded in mode 0.
                    FormReturnFromCustomerOperationUpdate = new JaldaDor.FormReturnFromCustomerOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lReturnFromCustomerOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormReturnFromCustomerOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormReturnFromCustomerOperationUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormReturnFromCustomerOperationUpdate FormReturnFromCustomerOperationUpdate;
                    FormReturnFromCustomerOperationUpdate = new JaldaDor.FormReturnFromCustomerOperationUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lReturnFromCustomerOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormReturnFromCustomerOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormReturnFromCustomerOperationUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormReturnFromCustomerOperationUpdate FormReturnFromCustomerOperationUpdate;
                // With a preset, mode 0 is used for any ID, and both the preset and the cursor
                // entry ID reach the form.
                FormReturnFromCustomerOperationUpdate = new JaldaDor.FormReturnFromCustomerOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lReturnFromCustomerOperation, pOA_ManagerialEntriesIDForSetCursor);
                if (FormReturnFromCustomerOperationUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormReturnFromCustomerOperationUpdate.ID;
                }
            }
            return 0;
        }
        
        public string ReturnToSupplierOperations(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Returns to suppliers are listed without date preparation, and the five caller
            // arguments pass through.
            JaldaDor.FormReturnToSupplierOperations FormReturnToSupplierOperations = new JaldaDor.FormReturnToSupplierOperations(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormReturnToSupplierOperations.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormReturnToSupplierOperations.SelectedIDs;
                }
                return FormReturnToSupplierOperations.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int ReturnToSupplierOperationUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.ReturnToSupplier pReturnToSupplierOperation = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.ReturnToSupplier lReturnToSupplierOperation = null;
            try { lReturnToSupplierOperation = pReturnToSupplierOperation; }
            catch { }
            if (lReturnToSupplierOperation == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormReturnToSupplierOperationUpdate FormReturnToSupplierOperationUpdate;
                    // This mirrors ReturnFromCustomerOperationUpdate branch for branch, with a
                    // different form class.
                    FormReturnToSupplierOperationUpdate = new JaldaDor.FormReturnToSupplierOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lReturnToSupplierOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormReturnToSupplierOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormReturnToSupplierOperationUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormReturnToSupplierOperationUpdate FormReturnToSupplierOperationUpdate;
                    FormReturnToSupplierOperationUpdate = new JaldaDor.FormReturnToSupplierOperationUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lReturnToSupplierOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormReturnToSupplierOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormReturnToSupplierOperationUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormReturnToSupplierOperationUpdate FormReturnToSupplierOperationUpdate;
                // A preset opens mode 0 whatever the ID, and the cursor entry ID is forwarded.
                FormReturnToSupplierOperationUpdate = new JaldaDor.FormReturnToSupplierOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lReturnToSupplierOperation, pOA_ManagerialEntriesIDForSetCursor);
                if (FormReturnToSupplierOperationUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormReturnToSupplierOperationUpdate.ID;
                }
            }
            return 0;
        }

        public string SalaryResultsArchive(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowTreeStructure = true, bool ShowChooseButton = true)
        {
            // The salary archive is read over a range, so missing range ends are filled before the
            // form is built.
            this.CheckPeriod(pActiveDataBase, pDPCC);
            JaldaDor.FormSalaryResultsArchive FormSalaryResultsArchive = new JaldaDor.FormSalaryResultsArchive(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormSalaryResultsArchive.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormSalaryResultsArchive.SelectedIDs;
                }
                return FormSalaryResultsArchive.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string SalaryReportList(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // The salary report list is shown without a date structure, and the usual first-ID
            // rule applies.
            JaldaDor.FormSalaryReportList FormSalaryReportList = new JaldaDor.FormSalaryReportList(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormSalaryReportList.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormSalaryReportList.SelectedIDs;
                }
                return FormSalaryReportList.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        /// <summary>
        /// Returns a one-row table with Year, Month, OA_MacrosID, ReportNumber and Macro. Results
        /// come from the Salary object the form fills through ref, not from the form's properties.
        /// </summary>
        public DataTable GetDataTableSalaryReportList(OA_BusinessObject.DataBase pActiveDataBase, string SalaryReportListTableName = "")
        {
            // Like the budget link table, a fresh one-row table is built and returned on every
            // call.
            DataTable lDataTable = new DataTable();
            lDataTable.Columns.Add("Year", typeof(int));
            lDataTable.Columns.Add("Month", typeof(int));
            lDataTable.Columns.Add("OA_MacrosID", typeof(int));
            lDataTable.Columns.Add("ReportNumber", typeof(string));
            lDataTable.Columns.Add("Macro", typeof(string));
            if (lDataTable.Rows.Count == 0)
            {
                lDataTable.Rows.Add();
            }
            // Starting values come from the first row of the named macro table when it exists. Any
            // failure leaves the row blank.
            try { MyDORVOTRO_Tools.CopyDataTableRow(this.MyTables.DS.Tables[SalaryReportListTableName], this.MyTables.DS.Tables[SalaryReportListTableName].Rows[0], lDataTable.Rows[0]); }
            catch { }
            // This Salary instance is created here and disposed below, whatever the dialog result.
            OA_BusinessObject.Salary lSalary = new OA_BusinessObject.Salary();
            // Because lSalary is passed by ref, the constructor may replace the object. The values
            // read and the object disposed below are whichever one the variable holds afterwards.
            JaldaDor.FormSalaryReportList FormSalaryReportList = new JaldaDor.FormSalaryReportList(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, ref lSalary, "", "", "", true);
            if (FormSalaryReportList.ShowDialog() == DialogResult.OK)
            {
                // Only a confirmed dialog overwrites the copied values. OA_MacrosID and Macro come
                // from the Salary object's macro fields.
                lDataTable.Rows[0]["Year"] = lSalary.SelectedYear;
                lDataTable.Rows[0]["Month"] = lSalary.SelectedMonth;
                lDataTable.Rows[0]["ReportNumber"] = lSalary.SelectedNumber;
                lDataTable.Rows[0]["OA_MacrosID"] = lSalary.SelectedMacroID;
                lDataTable.Rows[0]["Macro"] = lSalary.SelectedMacro;
            }
            // Disposed on both paths, since any values it holds have already been copied into the
            // table.
            lSalary.Dispose();
            lSalary = null;
            return lDataTable;
        }

        public string SalePrices(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // The date rule is the same as for the item forms: an unset date becomes DateTime.Now
            // and stays in the caller's DPCC.
            if (pDPCC.Date == DateTime.MinValue)
            {
                pDPCC.Date = DateTime.Now;
            }
            // Like the item forms, this uses the ActiveDatabase field rather than pActiveDataBase.
            JaldaDor.FormSalePrices FormSalePrices = new JaldaDor.FormSalePrices(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormSalePrices.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormSalePrices.SelectedIDs;
                }
                return FormSalePrices.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string SalePriceTypes(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Sale price types take no date, but like SalePrices they use the ActiveDatabase field
            // rather than the argument.
            JaldaDor.FormSalePriceTypes FormSalePriceTypes = new JaldaDor.FormSalePriceTypes(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormSalePriceTypes.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormSalePriceTypes.SelectedIDs;
                }
                return FormSalePriceTypes.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string Service(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Services are listed without date preparation, and the usual first-ID rule applies.
            JaldaDor.FormService FormService = new JaldaDor.FormService(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormService.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormService.SelectedIDs;
                }
                return FormService.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int ServiceUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_DebitorCreditorID = 0, OA_BusinessObject.Service pService = null)
        {            
            OA_BusinessObject.Service lService = null;
            try { lService = pService; }
            catch { }
            JaldaDor.FormServiceUpdate FormServiceUpdate;
            // Services use ActionTypeENUM like ItemsUpdate, but no sub-record ID is stored
            // afterwards.
            if (OA_DebitorCreditorID == 0)
            {
                FormServiceUpdate = new JaldaDor.FormServiceUpdate(ActionTypeENUM.ActionType_Insert, OA_DebitorCreditorID, pActiveDataBase, this.MyDORVOTRO_Interface, lService);
                if (FormServiceUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormServiceUpdate.ID;
                }
            }
            else
            {
                FormServiceUpdate = new JaldaDor.FormServiceUpdate(ActionTypeENUM.ActionType_Update, OA_DebitorCreditorID, pActiveDataBase, this.MyDORVOTRO_Interface, lService);
                if (FormServiceUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormServiceUpdate.ID;
                }
            }
            return 0;
        }

        public string SourceOfFinancing(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Sources of financing are listed without a date structure, and all caller arguments
            // reach the form.
            JaldaDor.FormSourceOfFinancing FormSourceOfFinancing = new JaldaDor.FormSourceOfFinancing(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormSourceOfFinancing.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormSourceOfFinancing.SelectedIDs;
                }
                return FormSourceOfFinancing.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int SourceOfFinancingUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_SourceOfFinancingID = 0)
        {
            if (OA_SourceOfFinancingID == 0)
            {
                JaldaDor.FormSourceOfFinancingUpdate FormSourceOfFinancingUpdate;
                // The form takes no preset object, so only the ID decides between mode 0 and mode
                // 1.
                FormSourceOfFinancingUpdate = new JaldaDor.FormSourceOfFinancingUpdate(0, OA_SourceOfFinancingID, pActiveDataBase, this.MyDORVOTRO_Interface);
                if (FormSourceOfFinancingUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormSourceOfFinancingUpdate.ID;
                }
            }
            else
            {
                JaldaDor.FormSourceOfFinancingUpdate FormSourceOfFinancingUpdate;
                FormSourceOfFinancingUpdate = new JaldaDor.FormSourceOfFinancingUpdate(1, OA_SourceOfFinancingID, pActiveDataBase, this.MyDORVOTRO_Interface);
                if (FormSourceOfFinancingUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormSourceOfFinancingUpdate.ID;
                }
            }
            return 0;
        }
        
        public string StockUnits(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Stock units are listed without date preparation, and the choose flag is forwarded
            // last.
            JaldaDor.FormStockUnits FormStockUnits = new JaldaDor.FormStockUnits(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormStockUnits.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormStockUnits.SelectedIDs;
                }
                return FormStockUnits.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string SupplyOperations(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Supply operations are listed without date preparation, and the usual first-ID rule
            // applies.
            JaldaDor.FormSupplyOperations FormSupplyOperations = new JaldaDor.FormSupplyOperations(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormSupplyOperations.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormSupplyOperations.SelectedIDs;
                }
                return FormSupplyOperations.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int SupplyOperationUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.SupplyOperation pSupplyOperation = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.SupplyOperation lSupplyOperation = null;
            try { lSupplyOperation = pSupplyOperation; }
            catch { }
            if (lSupplyOperation == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormSupplyOperationUpdate FormSupplyOperationUpdate;
                    // The null local and the cursor entry ID are forwarded in mode 0.
                    FormSupplyOperationUpdate = new JaldaDor.FormSupplyOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lSupplyOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormSupplyOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormSupplyOperationUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormSupplyOperationUpdate FormSupplyOperationUpdate;
                    FormSupplyOperationUpdate = new JaldaDor.FormSupplyOperationUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lSupplyOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormSupplyOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormSupplyOperationUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormSupplyOperationUpdate FormSupplyOperationUpdate;
                // A preset opens mode 0 for any ID, matching the other operation updates.
                FormSupplyOperationUpdate = new JaldaDor.FormSupplyOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lSupplyOperation, pOA_ManagerialEntriesIDForSetCursor);
                if (FormSupplyOperationUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormSupplyOperationUpdate.ID;
                }
            }
            return 0;
        }

        public bool SystemParameters(OA_BusinessObject.DataBase pActiveDataBase, int ActiveTabIndex = 1, string SelectOtherOptionsSection = "", string SelectOtherOptionsKey="")
        {
            // Returns true only when the parameters form closes with OK.
            MelroRo.FormParameters FormParameters = new MelroRo.FormParameters(OAFormShowModeENUM.Show, pActiveDataBase, this.MyDORVOTRO_Interface, ActiveTabIndex, SelectOtherOptionsSection, SelectOtherOptionsKey);
            // The form is built with OAFormShowModeENUM.Show but opened with ShowDialog, so the
            // call still blocks until it closes. ActiveTabIndex is passed unchanged, not reduced
            // by one as in OrganizationsUpdate.
            if (FormParameters.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }
        
        public string TransactionTypes(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // The local is named FormAccounts but holds a transaction types form. The selection
            // rules are the usual ones.
            JaldaDor.FormTransactionTypes FormAccounts = new JaldaDor.FormTransactionTypes(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            
            if (FormAccounts.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormAccounts.SelectedIDs;
                }
                return FormAccounts.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string TrialBalanceAccountsRelations(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Trial balance relations are listed without date preparation, and the five caller
            // arguments pass through.
            JaldaDor.FormTrialBalanceAccountsRelations FormTrialBalanceAccountsRelations = new JaldaDor.FormTrialBalanceAccountsRelations(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormTrialBalanceAccountsRelations.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormTrialBalanceAccountsRelations.SelectedIDs;
                }
                return FormTrialBalanceAccountsRelations.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string TrialBalanceActiveAccounts(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Active accounts are listed the same way as passive accounts, and only the form class
            // differs.
            JaldaDor.FormTrialBalanceActiveAccounts FormTrialBalanceActiveAccounts = new JaldaDor.FormTrialBalanceActiveAccounts(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormTrialBalanceActiveAccounts.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormTrialBalanceActiveAccounts.SelectedIDs;
                }
                return FormTrialBalanceActiveAccounts.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string TrialBalanceCategories(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Trial balance categories are listed flat, and the choose flag is forwarded last.
            JaldaDor.FormTrialBalanceCategories FormTrialBalanceCategories = new JaldaDor.FormTrialBalanceCategories(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormTrialBalanceCategories.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormTrialBalanceCategories.SelectedIDs;
                }
                return FormTrialBalanceCategories.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string TrialBalancePassiveAccounts(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Passive accounts follow the same argument order and result rules as the other trial
            // balance lists.
            JaldaDor.FormTrialBalancePassiveAccounts FormTrialBalancePassiveAccounts = new JaldaDor.FormTrialBalancePassiveAccounts(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormTrialBalancePassiveAccounts.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormTrialBalancePassiveAccounts.SelectedIDs;
                }
                return FormTrialBalancePassiveAccounts.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        /// <summary>
        /// Shows the links for one transaction and always returns "". The result is kept only so
        /// the return type matches the other methods.
        /// </summary>
        public string TransactionLinks(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID)
        {
            // This form takes the transaction ID first, before the database, and has no show-mode
            // argument.
            JaldaDor.FormTransactionLinks FormTransactionLinks = new JaldaDor.FormTransactionLinks(OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface);
            FormTransactionLinks.ShowDialog();
            return "";
        }
        
        public string Transactions(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool pReadStartBalanceRecords = false, string pSelectedColumnName = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Transactions need a range, filled from the operation period when either end is
            // missing.
            this.CheckPeriod(pActiveDataBase, pDPCC);
            JaldaDor.FormTransactions FormTransactions = new JaldaDor.FormTransactions(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, pReadStartBalanceRecords, ShowChooseButton);
            if (FormTransactions.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormTransactions.SelectedIDs;
                }
                return FormTransactions.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        /// <summary>
        /// With a preset transaction, ShowButtons picks mode -2 over mode -1. Without one, the mode
        /// is 0 or 1 by ID, as in the other transaction updates.
        /// </summary>
        public int TransactionUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, int OA_EntriesIDForSetCursor = 0, string ColumNameForSetCursor = "", OA_BusinessObject.Transaction pTransaction = null, bool ShowButtons = false)
        {
            OA_BusinessObject.Transaction lTransaction = null;
            try { lTransaction = pTransaction; }
            catch { }
            if (lTransaction == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormTransactionsUpdate FormTransactionsUpdate;
                    // All four branches pass the entry ID, the column name and a literal true.
                    // Only the mode and the preset differ between them.
                    FormTransactionsUpdate = new JaldaDor.FormTransactionsUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, OA_EntriesIDForSetCursor, ColumNameForSetCursor, lTransaction, true);
                    if (FormTransactionsUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormTransactionsUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormTransactionsUpdate FormTransactionsUpdate;
                    FormTransactionsUpdate = new JaldaDor.FormTransactionsUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, OA_EntriesIDForSetCursor, ColumNameForSetCursor, lTransaction, true);
                    if (FormTransactionsUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormTransactionsUpdate.ID;
                    }
                }
            }
            else
            {
                if (ShowButtons)
                {
                    JaldaDor.FormTransactionsUpdate FormTransactionsUpdate;
                    // A preset with ShowButtons true opens mode -2, and the form still receives
                    // the transaction ID and cursor arguments.
                    FormTransactionsUpdate = new JaldaDor.FormTransactionsUpdate(-2, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, OA_EntriesIDForSetCursor, ColumNameForSetCursor, lTransaction, true);
                    if (FormTransactionsUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormTransactionsUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormTransactionsUpdate FormTransactionsUpdate;
                    FormTransactionsUpdate = new JaldaDor.FormTransactionsUpdate(-1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, OA_EntriesIDForSetCursor, ColumNameForSetCursor, lTransaction, true);
                    if (FormTransactionsUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormTransactionsUpdate.ID;
                    }
                }
            }
            return 0;
        }

        public string TransferOperations(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Transfer operations are listed without date preparation, and the usual first-ID rule
            // applies.
            JaldaDor.FormTransferOperations FormTransferOperations = new JaldaDor.FormTransferOperations(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormTransferOperations.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormTransferOperations.SelectedIDs;
                }
                return FormTransferOperations.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int TransferOperationUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.TransferOperation pTransferOperation = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.TransferOperation lTransferOperation = null;
            try { lTransferOperation = pTransferOperation; }
            catch { }
            if (lTransferOperation == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormTransferOperationUpdate FormTransferOperationUpdate;
                    FormTransferOperationUpdate = new JaldaDor.FormTransferOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lTransferOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormTransferOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormTransferOperationUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormTransferOperationUpdate FormTransferOperationUpdate;
                    // lTransferOperation is null on this branch, so the literal null here gives
                    // the form the same value as the branch above.
                    FormTransferOperationUpdate = new JaldaDor.FormTransferOperationUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, null, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormTransferOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormTransferOperationUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormTransferOperationUpdate FormTransferOperationUpdate;
                // A preset opens mode 0 for any ID, and both the object and the cursor entry ID
                // reach the form.
                FormTransferOperationUpdate = new JaldaDor.FormTransferOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lTransferOperation, pOA_ManagerialEntriesIDForSetCursor);
                if (FormTransferOperationUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormTransferOperationUpdate.ID;
                }
            }
            return 0;
        }

        public string Turnover(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowTreeStructure = true, bool ShowChooseButton = true)
        {
            // Turnover is read over a range, so any missing range end is filled from the operation
            // period first.
            this.CheckPeriod(pActiveDataBase, pDPCC);

            JaldaDor.FormTurnover FormTurnover = new JaldaDor.FormTurnover(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pDPCC.Structure, SelectdID, Filter_String, SORT_String, ShowTreeStructure, ShowChooseButton);
            if (FormTurnover.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormTurnover.SelectedIDs;
                }
                return FormTurnover.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string Users(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // The users form comes from the MelroRo namespace, but the selection rules are the
            // same as for the JaldaDor forms.
            MelroRo.FormUsers FormUsers = new MelroRo.FormUsers(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            
            if (FormUsers.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormUsers.SelectedIDs;
                }
                return FormUsers.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string Vehicles(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Vehicles are listed without date preparation, and the choose flag is forwarded last.
            JaldaDor.FormVehicles FormVehicles = new JaldaDor.FormVehicles(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            
            if (FormVehicles.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormVehicles.SelectedIDs;
                }
                return FormVehicles.SelectedIDs.Split(',')[0];
            }
            return "";
        }

        public string WriteOffOperations(OA_BusinessObject.DataBase pActiveDataBase, string SelectdID = "", string Filter_String = "", string SORT_String = "", bool ReturnMultyseletedIDs = false, bool ShowChooseButton = true)
        {
            // Write-off operations are listed without date preparation, and the usual first-ID
            // rule applies.
            JaldaDor.FormWriteOffOperations FormWriteOffOperations = new JaldaDor.FormWriteOffOperations(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, SelectdID, Filter_String, SORT_String, ShowChooseButton);
            if (FormWriteOffOperations.ShowDialog() == DialogResult.OK)
            {
                if (ReturnMultyseletedIDs == true)
                {
                    return FormWriteOffOperations.SelectedIDs;
                }
                return FormWriteOffOperations.SelectedIDs.Split(',')[0];
            }
            return "";
        }
        public int WriteOffOperationUpdate(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, OA_BusinessObject.WriteOffOperation pWriteOffOperation = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            OA_BusinessObject.WriteOffOperation lWriteOffOperation = null;
            try { lWriteOffOperation = pWriteOffOperation; }
            catch { }
            if (lWriteOffOperation == null)
            {
                if (OA_TransactionsID <= 0)
                {
                    JaldaDor.FormWriteOffOperationUpdate FormWriteOffOperationUpdate;
                    // The null local and the cursor entry ID reach the form in mode 0.
                    FormWriteOffOperationUpdate = new JaldaDor.FormWriteOffOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lWriteOffOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormWriteOffOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormWriteOffOperationUpdate.ID;
                    }
                }
                else
                {
                    JaldaDor.FormWriteOffOperationUpdate FormWriteOffOperationUpdate;
                    FormWriteOffOperationUpdate = new JaldaDor.FormWriteOffOperationUpdate(1, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lWriteOffOperation, pOA_ManagerialEntriesIDForSetCursor);
                    if (FormWriteOffOperationUpdate.ShowDialog() == DialogResult.OK)
                    {
                        return FormWriteOffOperationUpdate.ID;
                    }
                }
            }
            else
            {
                JaldaDor.FormWriteOffOperationUpdate FormWriteOffOperationUpdate;
                // A preset opens mode 0 whatever the ID, as in the other operation updates.
                FormWriteOffOperationUpdate = new JaldaDor.FormWriteOffOperationUpdate(0, OA_TransactionsID, pActiveDataBase, this.MyDORVOTRO_Interface, lWriteOffOperation, pOA_ManagerialEntriesIDForSetCursor);
                if (FormWriteOffOperationUpdate.ShowDialog() == DialogResult.OK)
                {
                    return FormWriteOffOperationUpdate.ID;
                }
            }
            return 0;
        }
        #endregion

        #region Show Managerial Operation
        public void Separator0()
        {
        }

        /// <summary>
        /// ShowBrows picks between the single-operation view and the browse view. A helper is
        /// created for each call.
        /// </summary>
        public void ShowManagerialOperation(OA_BusinessObject.DataBase pActiveDataBase, int OA_TransactionsID, bool ShowBrows = false)
        {
            // A new helper is created for every call and is not kept on the object.
            JaldaDor.JaldaDorTools MyJaldaDorTools = new JaldaDor.JaldaDorTools();
            if (ShowBrows == false)
            {
                MyJaldaDorTools.ShowManagerialOperation(OA_TransactionsID, this.MyDORVOTRO_Interface, pActiveDataBase);
            }
            else
            {
                MyJaldaDorTools.ShowManagerialOperationBrows(OA_TransactionsID, this.MyDORVOTRO_Interface, pActiveDataBase);
            }
            return;
        }
        #endregion

        #region View Browser
        /// <summary>
        /// A non-empty pTaskMenuGUID takes precedence over pViewName for finding the menu entry.
        /// Only the first matching row is used, and if none matches nothing is shown.
        /// </summary>
        public void ViewBrowser(OA_BusinessObject.DataBase pActiveDataBase, string pViewName, string pTaskMenuGUID = "", string Filter_String = "", string SORT_String = "")
        {
            // The table is filled by one of two queries, by GUID or by view name. Each query
            // returns MenuText, DLL and GUID.
            DataTable lPAD1014_OA_TaskMenu_DataTable;
            lPAD1014_OA_TaskMenu_DataTable = new DataTable();
            // A null pTaskMenuGUID also passes this test, and EscapeSqlText turns it into "",
            // giving a query for WHERE [GUID]=N''.
            if (pTaskMenuGUID != "")
            {
                // Values are embedded as N'...' literals with single quotes doubled by
                // EscapeSqlText.
                this.MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [MenuText],[DLL],[GUID] FROM [OA_TaskMenu] WHERE [GUID]=N'" + EscapeSqlText(pTaskMenuGUID) + "'", lPAD1014_OA_TaskMenu_DataTable, pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, pActiveDataBase.CommandTimeout, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans);
            }
            else
            {
                // The view name is escaped the same way, so a name such as Joe's view is sent as
                // N'Joe''s view'.
                this.MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [MenuText],[DLL],[GUID] FROM [OA_TaskMenu] WHERE [ViewName]=N'" + EscapeSqlText(pViewName) + "'", lPAD1014_OA_TaskMenu_DataTable, pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, pActiveDataBase.CommandTimeout, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans);
            }
            // With no matching menu row, the method returns without showing anything and without
            // telling the caller.
            if (lPAD1014_OA_TaskMenu_DataTable.Rows.Count != 0)
            {
                VELVETRO.FormViewBrows FormViewBrows;
                // The menu text is translated with the entry's own DLL as the dictionary, and the
                // view name is passed as given by the caller.
                FormViewBrows = new VELVETRO.FormViewBrows(OAFormShowModeENUM.ShowDialog, pActiveDataBase, this.MyDORVOTRO_Interface, pViewName, lPAD1014_OA_TaskMenu_DataTable.Rows[0]["DLL"].ToString(), this.MyVELVETRO_Tools.TranslateString(lPAD1014_OA_TaskMenu_DataTable.Rows[0]["MenuText"].ToString(), this.MyDORVOTRO_Interface, lPAD1014_OA_TaskMenu_DataTable.Rows[0]["DLL"].ToString()), lPAD1014_OA_TaskMenu_DataTable.Rows[0]["GUID"].ToString(), Filter_String, SORT_String);
                // The result of the browse dialog is not read, and the method returns nothing.
                FormViewBrows.ShowDialog();
            }
        }
        #endregion

        #region Settings
        /// <summary>
        /// With a database and AddDatabaseNameInKeyName, the key becomes KeyName + "/DB_" + the
        /// trimmed database name. For example "Last" with database "Main " becomes "Last/DB_Main",
        /// so each database keeps its own value.
        /// </summary>
        public string GetSetting(string SectionName, string KeyName, string DefaultValue, bool CreateSettingIfNotExists = true, OA_BusinessObject.DataBase pActiveDatabase = null, bool DecreptValue = false, bool AddDatabaseNameInKeyName = true)
        {
            // This starts as the bare key. Without a database, or with AddDatabaseNameInKeyName
            // false, it stays that way.
            string lKeyName = KeyName;
            if (AddDatabaseNameInKeyName && pActiveDatabase != null)
            {
                lKeyName = KeyName + "/DB_" + pActiveDatabase.DatabaseName.Trim();
            }
            // The binary form is decoded as ASCII, so a value stored through SetSetting with
            // EncreptValue reads back as the same ASCII text. DefaultValue and
            // CreateSettingIfNotExists are ignored on this path.
            if (DecreptValue)
            {
                if (pActiveDatabase==null)
                {
                    // With no database, the bare KeyName is used even when
                    // AddDatabaseNameInKeyName is true.
                    return System.Text.Encoding.ASCII.GetString(this.MyVELVETRO_Tools.GetSettingBinary(SectionName, KeyName, this.MyDORVOTRO_Interface));
                }
                else
                {
                    // Read twice, once to test for null and once to decode. A missing binary value
                    // gives "" rather than DefaultValue.
                    if (this.MyVELVETRO_Tools.GetSettingBinary(SectionName, lKeyName, this.MyDORVOTRO_Interface) != null)
                    {
                        return System.Text.Encoding.ASCII.GetString(this.MyVELVETRO_Tools.GetSettingBinary(SectionName, lKeyName, this.MyDORVOTRO_Interface));
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            else
            {
                if (pActiveDatabase==null)
                {
                    // Without a database, the bare key is used, which matches SetSetting's choice
                    // for the same inputs.
                    return this.MyVELVETRO_Tools.GetSetting(SectionName, KeyName, DefaultValue, this.MyDORVOTRO_Interface, CreateSettingIfNotExists);
                }
                else
                {
                    // With a database, lKeyName carries the "/DB_" suffix only when
                    // AddDatabaseNameInKeyName is true.
                    return this.MyVELVETRO_Tools.GetSetting(SectionName, lKeyName, DefaultValue, this.MyDORVOTRO_Interface, CreateSettingIfNotExists);
                }
            }
        }
        /// <summary>
        /// This must build keys exactly as GetSetting does, or values written here will not be
        /// found there.
        /// </summary>
        public void SetSetting(string SectionName, string KeyName, string Value, OA_BusinessObject.DataBase pActiveDatabase = null, bool EncreptValue = false, bool AddDatabaseNameInKeyName = true)
        {
            string lKeyName = KeyName;
            // The key is built with the same rule as in GetSetting. For example, "Last" with
            // database "Main " becomes "Last/DB_Main".
            if (AddDatabaseNameInKeyName && pActiveDatabase != null)
            {
                lKeyName = KeyName + "/DB_" + pActiveDatabase.DatabaseName.Trim();
            }
            // EncreptValue only switches to binary storage of the value's ASCII bytes. No other
            // change to the bytes happens in this method.
            if (EncreptValue)
            {
                
                // ASCII encoding turns any character outside 0-127 into '?', so non-ASCII text
                // does not round-trip through the binary setting.
                byte[] lIArrInput = System.Text.Encoding.ASCII.GetBytes(Value);
                if (pActiveDatabase==null)
                {
                    // Without a database, the binary value is stored under the bare key, matching
                    // GetSetting's null-database branch.
                    this.MyVELVETRO_Tools.SetSettingBinary(SectionName, KeyName, lIArrInput, this.MyDORVOTRO_Interface);
                }
                else
                {
                    this.MyVELVETRO_Tools.SetSettingBinary(SectionName, lKeyName, lIArrInput, this.MyDORVOTRO_Interface);
                }
            }
            else
            {
                if (pActiveDatabase==null)
                {
                    // A plain string value goes to the bare key when no database is given,
                    // matching GetSetting.
                    this.MyVELVETRO_Tools.SetSetting(SectionName, KeyName, Value, this.MyDORVOTRO_Interface);
                }
                else
                {
                    this.MyVELVETRO_Tools.SetSetting(SectionName, lKeyName, Value, this.MyDORVOTRO_Interface);
                }
            }
        }
        /// <summary>
        /// These three read the key "GlobalPeriod/" + the untrimmed database name. This differs
        /// from the "/DB_" form used by GetSetting, so they cannot be read through GetSetting.
        /// </summary>
        public DateTime AnaliticStartDate(OA_BusinessObject.DataBase pActiveDatabase)
        {
            // A fresh DPCC parses the stored period text on each call. The three Analitic methods
            // differ only in the field they return.
            OA_BusinessObject.DPCC lDPCC = new OA_BusinessObject.DPCC();
            // A missing setting yields "", and that is what SetXML_ToDPCCstruct receives.
            string lGlobalPeriod = this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + pActiveDatabase.DatabaseName, "", this.MyDORVOTRO_Interface);
            // The parsed structure is assigned back so that the DiapazonStartDate property below
            // reads from it.
            lDPCC.Structure = lDPCC.SetXML_ToDPCCstruct(lGlobalPeriod);
            return lDPCC.DiapazonStartDate;
        }
        public DateTime AnaliticEndDate(OA_BusinessObject.DataBase pActiveDatabase)
        {
            OA_BusinessObject.DPCC lDPCC = new OA_BusinessObject.DPCC();
            string lGlobalPeriod = this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + pActiveDatabase.DatabaseName, "", this.MyDORVOTRO_Interface);
            lDPCC.Structure = lDPCC.SetXML_ToDPCCstruct(lGlobalPeriod);
            return lDPCC.DiapazonEndDate;
        }
        public DateTime AnaliticBalanceDate(OA_BusinessObject.DataBase pActiveDatabase)
        {
            OA_BusinessObject.DPCC lDPCC = new OA_BusinessObject.DPCC();
            string lGlobalPeriod = this.MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + pActiveDatabase.DatabaseName, "", this.MyDORVOTRO_Interface);
            lDPCC.Structure = lDPCC.SetXML_ToDPCCstruct(lGlobalPeriod);
            return lDPCC.Date;
        }
        #endregion

        #region Show Message Box, Show ErrorForm
        public void Separator1()
        {
        }
        /// <summary>
        /// Button and icon names are parsed as Windows Forms enum names, such as "YesNo" or
        /// "Question". An unknown name silently keeps OK and Asterisk. The result is the
        /// DialogResult name, such as "OK" or "Yes".
        /// </summary>
        public string MessageBox(string HeaderText="", string MessageText="", string MessageBoxDefaultButton = "Button1", string KeyName_DoNotShowThisMessage = "", string DllName = "", OA_BusinessObject.DataBase pActiveDatabase = null, string MessageBoxButtons = "OK", string MsgBoxIcon = "Asterisk")
        {
            // The fallback values are assigned first, so a failed parse leaves them in place.
            System.Windows.Forms.MessageBoxButtons lMessageBoxButtons = System.Windows.Forms.MessageBoxButtons.OK;
            // Enum.Parse is case-sensitive here, so "yesno" fails and keeps OK, while "YesNo"
            // succeeds.
            try  { lMessageBoxButtons = (System.Windows.Forms.MessageBoxButtons)System.Enum.Parse(typeof(System.Windows.Forms.MessageBoxButtons), MessageBoxButtons); }
            catch { }
            System.Windows.Forms.MessageBoxIcon lMsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Asterisk;
            // The icon name is parsed the same way. An unknown or wrongly cased name keeps
            // Asterisk.
            try { lMsgBoxIcon = (System.Windows.Forms.MessageBoxIcon)System.Enum.Parse(typeof(System.Windows.Forms.MessageBoxIcon), MsgBoxIcon); }
            catch { }

            System.Windows.Forms.MessageBoxDefaultButton lMessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton.Button1;
            try
            {
                // Only "Button1" to "Button3" are recognised, and anything else keeps Button1.
                switch (MessageBoxDefaultButton )
                {
                    case "Button1":
                        lMessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton.Button1;
                        break;
                    case "Button2":
                        lMessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton.Button2;
                        break;
                    case "Button3":
                        lMessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton.Button3;
                        break;
                }                
            }
            catch { }
            // Scripts pass line breaks as the two-character text \n or \r, which is turned into
            // real control characters here before translation.
            MessageText = MessageText.Replace("\\n", "\n").Replace("\\r", "\r");

            // Without a database, the don't-show key is passed exactly as given, even when it is
            // empty.
            if (pActiveDatabase == null)
            {
                // The header and message are translated with the DllName dictionary before
                // display, and the DialogResult is turned into its name.
                return MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, this.MyVELVETRO_Tools.TranslateString(HeaderText, this.MyDORVOTRO_Interface, DllName), this.MyVELVETRO_Tools.TranslateString(MessageText, this.MyDORVOTRO_Interface, DllName), DllName, KeyName_DoNotShowThisMessage, lMessageBoxButtons, lMsgBoxIcon, lMessageBoxDefaultButton).ToString();
            }
            else
            {
                // The "do not show again" key is stored per database by appending "/" and the
                // trimmed database name. An empty key skips that choice entirely.
                if (KeyName_DoNotShowThisMessage != "")
                {
                    // For example, key "Warn1" with database "Main " becomes "Warn1/Main". This
                    // uses a plain "/", not the "/DB_" form that GetSetting uses.
                    return MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, this.MyVELVETRO_Tools.TranslateString(HeaderText, this.MyDORVOTRO_Interface, DllName), this.MyVELVETRO_Tools.TranslateString(MessageText, this.MyDORVOTRO_Interface, DllName), DllName, KeyName_DoNotShowThisMessage + "/" + pActiveDatabase.DatabaseName.Trim(), lMessageBoxButtons, lMsgBoxIcon, lMessageBoxDefaultButton).ToString();
                }
                else
                {
                    // An empty key is passed as "", without the database suffix, so the database
                    // name is never appended to an empty key.
                    return MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, this.MyVELVETRO_Tools.TranslateString(HeaderText, this.MyDORVOTRO_Interface, DllName), this.MyVELVETRO_Tools.TranslateString(MessageText, this.MyDORVOTRO_Interface, DllName), DllName, "", lMessageBoxButtons, lMsgBoxIcon, lMessageBoxDefaultButton).ToString();
                }
            }
        }

        /// <summary>
        /// Appends every row of the named macro table to ActiveDatabase.ErrorDataTable and then
        /// shows the error window. With a blank name or no MyTables, only the existing errors are
        /// shown.
        /// </summary>
        public bool ShowError(string DllName = "", string ErrorTable="")
        {
            // Trim makes a name made only of spaces count as blank, so no table is searched for
            // it.
            if (ErrorTable.Trim()!="" && this.MyTables != null)
            {
                // Every table is checked, so all tables whose TableName exactly equals ErrorTable
                // are appended.
                for (int TableIndex = 0; TableIndex <= this.MyTables.DS.Tables.Count - 1; TableIndex++)
                {
                    if (this.MyTables.DS.Tables[TableIndex].TableName == ErrorTable)
                    {
                        for (int RowIndex = 0; RowIndex <= this.MyTables.DS.Tables[TableIndex].Rows.Count - 1; RowIndex++)
                        {
                            // The row is added before its values are copied, so a row whose
                            // ItemArray does not fit the error table's columns stays as a blank
                            // row.
                            this.ActiveDatabase.ErrorDataTable.Rows.Add();
                            // The new row's index is the count minus one. After adding to a 3-row
                            // table the count is 4, and the new row is index 3.
                            int lRowERR_ERRinterface = this.ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                            try
                            {
                                // Assigning ItemArray copies values by position, so the macro
                                // table's first column fills the error table's first column
                                // regardless of column names.
                                this.ActiveDatabase.ErrorDataTable.Rows[lRowERR_ERRinterface].ItemArray = this.MyTables.DS.Tables[TableIndex].Rows[RowIndex].ItemArray;
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            // The error window is shown whether or not any rows were appended, and its bool result
            // is returned.
            return MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, DllName);
        }
        #endregion

        #region Wait
        
        /// <summary>
        /// The wait form runs on its own STA thread because ShowDialog blocks, and the macro must
        /// keep running meanwhile. Show=false only aborts the thread, and calling it with no wait
        /// form open does nothing.
        /// </summary>
        public void WaitForm(bool Show = true, string WaitMessage="")
        {
           

            if (Show)
            {
                // The this. prefix separates the field from the parameter of the same name. The
                // field is what the new thread reads.
                this.WaitMessage = WaitMessage;
                if (MacroThread != null)
                {
                    // An earlier wait form's thread is stopped before a new one starts, so two
                    // wait forms never run together.
                    MacroThread.Abort();
                }
                // The thread is a background thread so an open wait form does not keep the process
                // alive after the macro ends.
                MacroThread = new System.Threading.Thread(this.RealOpenWait);
                MacroThread.IsBackground = true;
                // The apartment state can only be set before Start, so this line must come between
                // construction and Start. Windows Forms dialogs need an STA thread.
                MacroThread.TrySetApartmentState(System.Threading.ApartmentState.STA);
                MacroThread.Start();
            }
            else
            {
                if (MacroThread != null)
                {
                    // Hiding only aborts the thread. The field keeps the reference, and the next
                    // Show or Dispose acts on it again.
                    MacroThread.Abort();
                }
            }
        }

        /// <summary>
        /// Runs on the wait thread. The catch absorbs the abort raised when WaitForm or Dispose
        /// stops the thread.
        /// </summary>
        private void RealOpenWait()
        {
            try
            {
                // The form is created on the wait thread itself, so it belongs to the message loop
                // that ShowDialog runs on that thread.
                FormWait lFormWait = new FormWait(this.WaitMessage);
                lFormWait.ShowDialog();    
            }
            catch
            {
            }
        }
        #endregion

        #region  Other

        public void Separator3()
        {
        }

        public string GetMonthName(int MonthNumber, bool WithNumbers = false, string Laguage = "GE")
        {
            // The literal false is fixed in the second position, and only WithNumbers and Laguage
            // come from the caller.
            return this.MyDORVOTRO_Interface.GetMonthName(MonthNumber, false, WithNumbers, Laguage).ToString();
        }

        public string ConvertMoneyToText(string value, string Laguage = "GE", string Currency = "GEL", string CurrencyName = "", string ChangeName = "", bool IgnoreChangePart = false)
        {
            // All arguments are passed through unchanged, with the amount as text.
            return this.MyDORVOTRO_Interface.ConvertMoneyToText(value, Laguage, Currency, CurrencyName, ChangeName, IgnoreChangePart);
        }

        /// <summary>
        /// Each character is reduced to its low 8 bits and looked up in the fixed table below.
        /// Codes not in the table are passed through as the same code.
        /// </summary>
        public string GeorgianAsciiToUnicode(string AsciiString)
        {
            char[] CharArray;
            CharArray = AsciiString.ToCharArray();
            string lReturnValue = "";
            // Each char is handled on its own, and exactly one character is appended per input
            // char, so the output length equals the input length.
            foreach (char lChar in CharArray)
            {
                // The byte cast discards the high bits, so a character above 255 maps as its value
                // modulo 256.
                byte lByteChar = (byte)lChar;
                // Only codes 192 to 228 are listed, and 199, 206, 213 and 226 are absent from that
                // range, so those codes fall to the default case.
                switch (lByteChar)
                {
                    case 192:
                        lReturnValue = lReturnValue + "ა";
                        break;
                    case 193:
                        lReturnValue = lReturnValue + "ბ";
                        break;
                    case 194:
                        lReturnValue = lReturnValue + "გ";
                        break;
                    case 195:
                        lReturnValue = lReturnValue + "დ";
                        break;
                    case 196:
                        lReturnValue = lReturnValue + "ე";
                        break;
                    case 197:
                        lReturnValue = lReturnValue + "ვ";
                        break;
                    case 198:
                        lReturnValue = lReturnValue + "ზ";
                        break;
                    case 200:
                        lReturnValue = lReturnValue + "თ";
                        break;
                    case 201:
                        lReturnValue = lReturnValue + "ი";
                        break;
                    case 202:
                        lReturnValue = lReturnValue + "კ";
                        break;
                    case 203:
                        lReturnValue = lReturnValue + "ლ";
                        break;
                    case 204:
                        lReturnValue = lReturnValue + "მ";
                        break;
                    case 205:
                        lReturnValue = lReturnValue + "ნ";
                        break;
                    case 207:
                        lReturnValue = lReturnValue + "ო";
                        break;
                    case 208:
                        lReturnValue = lReturnValue + "პ";
                        break;
                    case 209:
                        lReturnValue = lReturnValue + "ჟ";
                        break;
                    case 210:
                        lReturnValue = lReturnValue + "რ";
                        break;
                    case 211:
                        lReturnValue = lReturnValue + "ს";
                        break;
                    case 212:
                        lReturnValue = lReturnValue + "ტ";
                        break;
                    case 214:
                        lReturnValue = lReturnValue + "უ";
                        break;
                    case 215:
                        lReturnValue = lReturnValue + "ფ";
                        break;
                    case 216:
                        lReturnValue = lReturnValue + "ქ";
                        break;
                    case 217:
                        lReturnValue = lReturnValue + "ღ";
                        break;
                    case 218:
                        lReturnValue = lReturnValue + "ყ";
                        break;
                    case 219:
                        lReturnValue = lReturnValue + "შ";
                        break;
                    case 220:
                        lReturnValue = lReturnValue + "ჩ";
                        break;
                    case 221:
                        lReturnValue = lReturnValue + "ც";
                        break;
                    case 222:
                        lReturnValue = lReturnValue + "ძ";
                        break;
                    case 223:
                        lReturnValue = lReturnValue + "წ";
                        break;
                    case 224:
                        lReturnValue = lReturnValue + "ჭ";
                        break;
                    case 225:
                        lReturnValue = lReturnValue + "ხ";
                        break;
                    case 227:
                        lReturnValue = lReturnValue + "ჯ";
                        break;
                    case 228:
                        lReturnValue = lReturnValue + "ჰ";
                        break;

                    default:
                        // Unlisted codes come back as the char with the same number. For example,
                        // 'A' (65) stays 'A', while a char of 321 becomes 65 and so also 'A'.
                        lReturnValue = lReturnValue + (char)(lByteChar);
                        break;
                }
            }
            return lReturnValue;
        }
        /// <summary>
        /// Builds a string with one character per byte, each character's code equal to the byte
        /// value.
        /// </summary>
        public string GeorgianUnicodeToAsciiSting(string UnicodeString)
        {
            byte[] lByteArray;
            lByteArray = GeorgianUnicodeToAscii(UnicodeString);
            string lReturnValue = "";
            // Each byte becomes the char with that code. Byte 63 gives '?', and a listed byte such
            // as 192 gives char 192, which GeorgianAsciiToUnicode turns back into the letter.
            for (int lI1 = 0; lI1 <= lByteArray.Length - 1; lI1++)
            {
                lReturnValue = lReturnValue + (char)(lByteArray[lI1]);
            }
            return lReturnValue;
        }
        /// <summary>
        /// The output has exactly one byte per input char. Characters outside the table are
        /// ASCII-encoded, so any non-ASCII character not listed becomes '?' (63).
        /// </summary>
        public byte[] GeorgianUnicodeToAscii(string UnicodeString)
        {
            byte[] lReturnValue;
            char[] CharArray;
            CharArray = UnicodeString.ToCharArray();
            // Sized by string length, which matches CharArray length, so each index lI1 fills
            // exactly one slot.
            lReturnValue = new byte[UnicodeString.Length];
            
            // One byte is written per input char, using the same 33 letter-to-code pairs as
            // GeorgianAsciiToUnicode, so listed letters round-trip through both methods.
            for (int lI1 = 0; lI1 <= CharArray.Length - 1; lI1++)
            {
                // Each case label is compared against the single-character string, so the labels
                // are exact, case-sensitive matches.
                switch (CharArray[lI1].ToString())
                {
                    case "ა":
                        lReturnValue[lI1] = 192;
                        break;
                    case "ბ":
                        lReturnValue[lI1] = 193;
                        break;
                    case "გ":
                        lReturnValue[lI1] = 194;
                        break;
                    case "დ":
                        lReturnValue[lI1] = 195;
                        break;
                    case "ე":
                        lReturnValue[lI1] = 196;
                        break;
                    case "ვ":
                        lReturnValue[lI1] = 197;
                        break;
                    case "ზ":
                        lReturnValue[lI1] = 198;
                        break;
                    case "თ":
                        lReturnValue[lI1] = 200;
                        break;
                    case "ი":
                        lReturnValue[lI1] = 201;
                        break;
                    case "კ":
                        lReturnValue[lI1] = 202;
                        break;
                    case "ლ":
                        lReturnValue[lI1] = 203;
                        break;
                    case "მ":
                        lReturnValue[lI1] = 204;
                        break;
                    case "ნ":
                        lReturnValue[lI1] = 205;
                        break;
                    case "ო":
                        lReturnValue[lI1] = 207;
                        break;
                    case "პ":
                        lReturnValue[lI1] = 208;
                        break;
                    case "ჟ":
                        lReturnValue[lI1] = 209;
                        break;
                    case "რ":
                        lReturnValue[lI1] = 210;
                        break;
                    case "ს":
                        lReturnValue[lI1] = 211;
                        break;
                    case "ტ":
                        lReturnValue[lI1] = 212;
                        break;
                    case "უ":
                        lReturnValue[lI1] = 214;
                        break;
                    case "ფ":
                        lReturnValue[lI1] = 215;
                        break;
                    case "ქ":
                        lReturnValue[lI1] = 216;
                        break;
                    case "ღ":
                        lReturnValue[lI1] = 217;
                        break;
                    case "ყ":
                        lReturnValue[lI1] = 218;
                        break;
                    case "შ":
                        lReturnValue[lI1] = 219;
                        break;
                    case "ჩ":
                        lReturnValue[lI1] = 220;
                        break;
                    case "ც":
                        lReturnValue[lI1] = 221;
                        break;
                    case "ძ":
                        lReturnValue[lI1] = 222;
                        break;
                    case "წ":
                        lReturnValue[lI1] = 223;
                        break;
                    case "ჭ":
                        lReturnValue[lI1] = 224;
                        break;
                    case "ხ":
                        lReturnValue[lI1] = 225;
                        break;
                    case "ჯ":
                        lReturnValue[lI1] = 227;
                        break;
                    case "ჰ":
                        lReturnValue[lI1] = 228;
                        break;

                    default:
                        byte[] lLatinLetter1;
                        // ASCII.GetBytes returns one byte for one UTF-16 char, so only element 0
                        // is needed. Any char above 127 comes back as 63.
                        lLatinLetter1 = System.Text.Encoding.ASCII.GetBytes( CharArray[lI1].ToString());
                        lReturnValue[lI1] = lLatinLetter1[0];
                        break;
                   
                }
            }
            return lReturnValue;
        }
        public int Major()
        {
            // The version parts are read from the host interface on each call, so
            // MyDORVOTRO_Interface must be set first.
            return MyDORVOTRO_Interface.Major;
        }
        public int Minor()
        {
            return MyDORVOTRO_Interface.Minor;
        }
        public int Revision()
        {
            return MyDORVOTRO_Interface.Revision;
        }
        public int BuildNumber()
        {
            return MyDORVOTRO_Interface.BuildNumber;
        }
        /// <summary>
        /// The translation is read from the form's Text after construction, and the form is
        /// disposed without being shown.
        /// </summary>
        public string Translate(string StringForTranslate, string DictionaryDLLName="JaldaDor")
        { 
            FormTranslate LFormTranslate = new FormTranslate(MyDORVOTRO_Interface, StringForTranslate, DictionaryDLLName);
            string lReslt = LFormTranslate.Text;
            LFormTranslate.Dispose();
            LFormTranslate = null;       
            return lReslt;
        }
        /// <summary>
        /// A blank or whitespace KeyName falls back to the default key rather than writing to an
        /// empty path.
        /// </summary>
        public void SetRegistry(string ValueName, string Value, string KeyName = "HKEY_CURRENT_USER\\JaldaDor")
        {
            // A key made only of spaces counts as blank after Trim, and falls back to the default
            // key.
            if (KeyName.Trim() == "")
            {

                MyDORVOTRO_Tools.SetRegistry(ValueName, Value, "HKEY_CURRENT_USER\\JaldaDor");
            }
            else
            {
                MyDORVOTRO_Tools.SetRegistry(ValueName, Value, KeyName);
            }
        }

        /// <summary>
        /// The same blank-key fallback as SetRegistry, so reads and writes agree on the key.
        /// </summary>
        public string GetRegistry(string ValueName, string DefaultValue = "", bool CreateIfNotExists = false, string KeyName = "HKEY_CURRENT_USER\\JaldaDor")
        {
            if (KeyName.Trim() == "")
            {
                // Reads use the same fallback key as writes, so a value saved with a blank key is
                // found with a blank key.
                return MyDORVOTRO_Tools.GetRegistry(ValueName, DefaultValue, CreateIfNotExists, "HKEY_CURRENT_USER\\JaldaDor");
            }
            else 
            {
                return MyDORVOTRO_Tools.GetRegistry(ValueName, DefaultValue, CreateIfNotExists, KeyName);
            }            
        }
        #endregion

        #region ProgresBar 
        public void Separator2()
        {
        }

        /// <summary>
        /// Status and progress text is translated with the JaldaDor dictionary, whatever
        /// the calling macro.
        /// </summary>
        public void SetStatusBarLabel(string text)
        {
            this.MyDORVOTRO_Interface.SetStatusBarLabelEx(this.MyVELVETRO_Tools.TranslateString(text, this.MyDORVOTRO_Interface, "JaldaDor"));
            return;
        }

        public void ProgressStart(int MaxValue, string StatusBarLabelText = "")
        {
            // The label text is translated with the JaldaDor dictionary before the host starts the
            // progress with MaxValue.
            this.MyDORVOTRO_Interface.ProgressStartEx(MaxValue, this.MyVELVETRO_Tools.TranslateString(StatusBarLabelText, this.MyDORVOTRO_Interface, "JaldaDor"));
            return;
        }
        /// <summary>
        /// Reads and writes go straight to the host's ProgressEx, so this object stores no progress
        /// value of its own.
        /// </summary>
        public int Progress
        {
            get
            {
               return this.MyDORVOTRO_Interface.ProgressEx;
            }
            set
            {
                this.MyDORVOTRO_Interface.ProgressEx = value;
            }
        }

        public void ProgressFinish()
        {
            // The finish call goes straight to the host, with no translation or state kept here.
            this.MyDORVOTRO_Interface.ProgressFinishEx();
            return;
        }

        /// <summary>
        /// Builds a text progress bar of ProgressLength characters from the current and maximum
        /// values. The work is done by the host interface.
        /// </summary>
        public string TextualProgress(int MaxValue, int CurrentValue, int ProgressLength = 20, string ProgressChar = ".", string charProgressLimitChar = "]")
        {
            // All five arguments reach the host unchanged, and its text is returned as is.
            return this.MyDORVOTRO_Interface.TextualProgress(MaxValue, CurrentValue, ProgressLength, ProgressChar, charProgressLimitChar);
        }
        #endregion

        #region MelroRo

        /// <summary>
        /// Passes false and "" as fixed options to the administrative clear routine, and returns
        /// its result.
        /// </summary>
        public bool ClearDatabaseTables(OA_BusinessObject.DataBase pActiveDataBase)
        {
            // A new tool object is created for each call and is not kept.
            MelroRo.MelroRo_Tools as_tools = new MelroRo.MelroRo_Tools();
            return as_tools.ClearDatabaseTables(pActiveDataBase, false, "");
        }

        #endregion
        #region  Functions
        /// <summary>
        /// Fills only the missing ends of the range. A range with a set start keeps it even when
        /// only the end comes from the operation period. The database is read only when at least
        /// one end is missing.
        /// </summary>
        private void CheckPeriod(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC)
        {
          
            // The flag is set when either end equals DateTime.MinValue, the value this code treats
            // as unset.
            bool lSetDiapazonsByOperationPeriod = false;
            if (pDPCC.DiapazonStartDate == DateTime.MinValue)
            {
                lSetDiapazonsByOperationPeriod = true;
            }
            if (pDPCC.DiapazonEndDate == DateTime.MinValue)
            {
                lSetDiapazonsByOperationPeriod = true;
            }
            if (lSetDiapazonsByOperationPeriod == true)
            {
                // The operation period is read only inside this branch, so a DPCC with both ends
                // set costs no database read.
                OA_BusinessObject.OperationPeriod lOperationPeriod = new OA_BusinessObject.OperationPeriod();
                lOperationPeriod.Get(pActiveDataBase);
                if (pDPCC.DiapazonStartDate == DateTime.MinValue)
                {
                    // For example, with the start set and the end unset, only DiapazonEndDate is
                    // replaced, by DateTo.
                    pDPCC.DiapazonStartDate = lOperationPeriod.DateFrom;
                }
                if (pDPCC.DiapazonEndDate == DateTime.MinValue)
                {
                    pDPCC.DiapazonEndDate = lOperationPeriod.DateTo;
                }
            }
        }
        /// <summary>
        /// A missing balance date becomes the end of the operation period. The caller's DPCC object
        /// is modified in place.
        /// </summary>
        private void CheckDate(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC)
        {
            if (pDPCC.Date == DateTime.MinValue)
            {
                // The operation period is read only when the date is unset, and its DateTo becomes
                // the balance date.
                OA_BusinessObject.OperationPeriod lOperationPeriod = new OA_BusinessObject.OperationPeriod();
                lOperationPeriod.Get(pActiveDataBase);
                pDPCC.Date = lOperationPeriod.DateTo;
            }

        }
        /// <summary>
        /// Doubles single quotes for use inside N'...' literals, so O'Neil becomes O''Neil. Null
        /// becomes "".
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Replace cannot be called on null, so null returns "" and the query then compares
            // against N''.
            if (value == null)
            {
                return "";
            }
            return value.Replace("'", "''");
        }
        #endregion

    }
}
