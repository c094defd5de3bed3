/*
 * Creates, updates and deletes return-to-supplier transactions over HTTP. Each action opens a
 * database session from the request token, works on an OA_BusinessObject.ReturnToSupplier object,
 * and closes the session before replying. POST and PUT copy every non-null header property from
 * the input model onto the business object, then rebuild or patch its item DataTable row by row,
 * optionally regenerate accounting entries, and call Update. DELETE passes the transaction ID
 * straight to the business object. On success the reply is a ReturnID holding the record's ID and
 * ID field name; on failure the errors gathered from the session for this connection are returned
 * as a 400.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.OpenApi.Expressions;

using OA_BusinessObject;

using OAWebAPI.Models;

using OAWebAPI.Models;

using System.Data;

using OAWebAPI.Controllers;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// With [controller] the route becomes api/ReturnToSupplier, and all three actions share it,
    /// told apart only by HTTP verb. [ApiController] binds each complex action parameter from the
    /// request body, DELETE included. It also answers a body that fails model validation with an
    /// automatic 400 before the action runs. GroupName places these endpoints in the named OpenAPI
    /// document group.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]  
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class ReturnToSupplierController : ControllerBase
    {
        /// <summary>
        /// Set once by dependency injection in the constructor and readonly afterwards.
        /// </summary>
        private readonly ILogger<ReturnToSupplierController> _logger;       

        #region Constr
        /// <summary>
        /// ASP.NET Core creates a controller for each request and passes the logger from its
        /// service container.
        /// </summary>
        public ReturnToSupplierController(ILogger<ReturnToSupplierController> logger)
        {
            _logger = logger;
        }
        #endregion

        #region PostReturnToSupplier
        /// <summary>
        /// Creates a new return-to-supplier document from the request body. The steps run in a
        /// fixed order: log on with the token, start a new record, copy header fields, rebuild the
        /// item rows, optionally regenerate accounting entries, then save with Update. Replies 200
        /// with the new ID on success, otherwise 400 with the errors gathered for this connection.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostReturnToSupplier(ReturnToSupplierInputAdd returnToSupplier)
        {
            // Constructed here, before Connect, so that the catch block and the error tail after
            // the try can always call AddError and CombineErrors on a non-null session, even when
            // login fails or throws.
            OA_BusinessObject.DataBase s;
            // strConnectionID starts empty, is filled by Connect through ref, and is passed to
            // every CombineErrors call below.
            string strPassword = "", strLoginTime = "", strConnectionID = "";
            DateTime dtTimeLogin = DateTime.MinValue ;
            // Reassigned from CombineErrors on every failure path, so the empty list created here
            // is never returned as it stands.
            List<Error> errors = new List<Error>();
            s = new DataBase();
            Tools tools = new Tools();

            LogOn logOn = new LogOn();
            try
            {
                // Uses the token to connect s to a database and writes the connection ID back
                // through ref. When it returns false nothing inside runs, and control drops to the
                // shared tail, which returns the errors recorded on s as a 400.
                if (logOn.Connect(returnToSupplier.Token, ref s, ref strConnectionID))
                {
                    OA_BusinessObject.ReturnToSupplier transaction = new OA_BusinessObject.ReturnToSupplier();
                    // AddNew puts the business object into new-record mode on session s. The
                    // header and item assignments that follow act on that fresh record, and Update
                    // later saves it.
                    transaction.AddNew(s);

                    // Every header property follows the same rule: a null in the request means
                    // "not supplied", and the business object's current value, for a new record
                    // whatever AddNew set, is left alone. Nullable numbers and dates are unboxed
                    // by a cast only after the null check, so the cast cannot throw.
                    if (returnToSupplier.CostCentreName != null)
                    {
                        transaction.CostCentreName = returnToSupplier.CostCentreName;
                    }
                    if (returnToSupplier.OA_CostCentreID != null)
                    {
                        transaction.OA_CostCentreID = (int)returnToSupplier.OA_CostCentreID;
                    }
                    if (returnToSupplier.Currency != null)
                    {
                        transaction.Currency = returnToSupplier.Currency;
                    }
                    if (returnToSupplier.OA_CurrenciesID != null)
                    {
                        transaction.OA_CurrenciesID = (int)returnToSupplier.OA_CurrenciesID;
                    }
                    // IsRateFixed must be assigned before Rate, because the Rate condition reads
                    // the transaction's flag, not the request's. Example: a body with
                    // IsRateFixed=true and Rate=2.7 sets the flag first, so the rate is stored. A
                    // body with only Rate=2.7 keeps the flag AddNew left, and the rate is taken
                    // only if that flag is already true.
                    if (returnToSupplier.IsRateFixed != null)
                    {
                        transaction.IsRateFixed = (bool)returnToSupplier.IsRateFixed;
                    }
                    // A Rate sent while the flag is false is dropped without any error being
                    // recorded.
                    if (returnToSupplier.Rate != null && transaction.IsRateFixed)
                    {
                        transaction.Rate = (double)returnToSupplier.Rate;
                    }
                    if (returnToSupplier.DocumentComment != null)
                    {
                        transaction.DocumentComment = returnToSupplier.DocumentComment;
                    }
                    if (returnToSupplier.DocumentDate != null)
                    {
                        // DocumentDate keeps its AddNew value when omitted; unlike DueDate it has
                        // no explicit null marker.
                        transaction.DocumentDate = (DateTime)returnToSupplier.DocumentDate;
                    }
                    if (returnToSupplier.DocumentNumber != null)
                    {
                        // The model's DocumentNumber lands in TransactionDocumentNumber, so the
                        // names differ between the request and the business object.
                        transaction.TransactionDocumentNumber = returnToSupplier.DocumentNumber;
                    }
                    // DueDate is the one header field where a null is acted on: a missing due date
                    // sets IsDueDateNULL, so the record is marked as having no due date.
                    if (returnToSupplier.DueDate != null)
                    {
                        transaction.DueDate = (DateTime)returnToSupplier.DueDate;
                    }
                    else
                    {
                        transaction.IsDueDateNULL = true;
                    }
                    if (returnToSupplier.ExpenseAccountForFixedAssetWriteOff != null)
                    {
                        transaction.ExpenseAccountForFixedAssetWriteOff = returnToSupplier.ExpenseAccountForFixedAssetWriteOff;
                    }
                    if (returnToSupplier.ExpenseForWriteOffAccount != null)
                    {
                        transaction.ExpenseForWriteOffAccount = returnToSupplier.ExpenseForWriteOffAccount;
                    }
                    if (returnToSupplier.ParentAccountOfSupplier != null)
                    {
                        transaction.ParentAccountOfSupplier = returnToSupplier.ParentAccountOfSupplier;
                    }
                    if (returnToSupplier.PayedExciseAccount != null)
                    {
                        transaction.PayedExciseAccount = returnToSupplier.PayedExciseAccount;
                    }
                    if (returnToSupplier.PayedVATAccount != null)
                    {
                        transaction.PayedVATAccount = returnToSupplier.PayedVATAccount;
                    }
                    if (returnToSupplier.PurchasedItemReturnAccount != null)
                    {
                        transaction.PurchasedItemReturnAccount = returnToSupplier.PurchasedItemReturnAccount;
                    }
                    // Each account appears twice in the model, once as a text value and once as an
                    // ID. The two are copied independently, so a request may set either, both or
                    // neither.
                    if (returnToSupplier.OA_ExpenseAccountForFixedAssetWriteOffID != null)
                    {
                        transaction.OA_ExpenseAccountForFixedAssetWriteOffID = (int)returnToSupplier.OA_ExpenseAccountForFixedAssetWriteOffID;
                    }
                    if (returnToSupplier.OA_ExpenseForWriteOffAccountsID != null)
                    {
                        transaction.OA_ExpenseForWriteOffAccountsID = (int)returnToSupplier.OA_ExpenseForWriteOffAccountsID;
                    }
                    if (returnToSupplier.OA_ParentAccountOfSupplierID != null)
                    {
                        transaction.OA_ParentAccountOfSupplierID = (int)returnToSupplier.OA_ParentAccountOfSupplierID;
                    }
                    if (returnToSupplier.OA_PayedExciseAccountsID != null)
                    {
                        transaction.OA_PayedExciseAccountsID = (int)returnToSupplier.OA_PayedExciseAccountsID;
                    }
                    if (returnToSupplier.OA_PayedVATAccountID != null)
                    {
                        transaction.OA_PayedVATAccountID = (int)returnToSupplier.OA_PayedVATAccountID;
                    }
                    if (returnToSupplier.OA_PurchasedItemReturnAccountID != null)
                    {
                        transaction.OA_PurchasedItemReturnAccountID = (int)returnToSupplier.OA_PurchasedItemReturnAccountID;
                    }
                    // Status text and OA_StatusID are also separate properties; here the text is
                    // written first and the ID second.
                    if (returnToSupplier.Status != null)
                    {
                        transaction.Status = returnToSupplier.Status;
                    }
                    if (returnToSupplier.OA_StatusID != null)
                    {
                        transaction.OA_StatusID = (int)returnToSupplier.OA_StatusID;
                    }
                    if (returnToSupplier.ReceiverAddressesID != null)
                    {
                        transaction.ReceiverAddressesID = (int)returnToSupplier.ReceiverAddressesID;
                    }
                    if (returnToSupplier.ReceiverAddress != null)
                    {
                        transaction.ReceiverAddress = returnToSupplier.ReceiverAddress;
                    }
                    if (returnToSupplier.RS_TaxDocument_ID != null)
                    {
                        transaction.RS_TaxDocument_ID = (int)returnToSupplier.RS_TaxDocument_ID;
                    }
                    if (returnToSupplier.RS_TaxDocument_Number != null)
                    {
                        transaction.RS_TaxDocument_Number = returnToSupplier.RS_TaxDocument_Number;
                    }
                    if (returnToSupplier.RS_VAT_ID != null)
                    {
                        transaction.RS_VAT_ID = (int)returnToSupplier.RS_VAT_ID;
                    }
                    if (returnToSupplier.RS_VAT_Number != null)
                    {
                        transaction.RS_VAT_Number = returnToSupplier.RS_VAT_Number;
                    }
                    if (returnToSupplier.RS_Waybill_ID != null)
                    {
                        transaction.RS_Waybill_ID = (int)returnToSupplier.RS_Waybill_ID;
                    }
                    if (returnToSupplier.RS_Waybill_Number != null)
                    {
                        transaction.RS_Waybill_Number = returnToSupplier.RS_Waybill_Number;
                    }

                    if (returnToSupplier.SellerCode != null)
                    {
                        transaction.SellerCode = returnToSupplier.SellerCode;
                    }
                    if (returnToSupplier.SellerID != null)
                    {
                        transaction.SellerID = (int)returnToSupplier.SellerID;
                    }
                    if (returnToSupplier.SupplierCode != null)
                    {
                        transaction.SupplierCode = returnToSupplier.SupplierCode;
                    }
                    if (returnToSupplier.SupplierID != null)
                    {
                        transaction.SupplierID = (int)returnToSupplier.SupplierID;
                    }
                    if (returnToSupplier.SupplierAddressID != null)
                    {
                        transaction.SupplierAddressID = (int)returnToSupplier.SupplierAddressID;
                    }
                    if (returnToSupplier.SupplierAddress != null)
                    {
                        transaction.SupplierAddress = returnToSupplier.SupplierAddress;
                    }

                    // Rows are never handed back to the transaction after this call, so the item
                    // rows reach Update only through the table this getter returns.
                    DataTable dataTableItems = transaction.GetDataTableItems();
                    // Cleared first so the new document holds exactly the items in the request, in
                    // request order, whatever rows the table had after AddNew.
                    dataTableItems.Clear();
                    // An empty list skips the loop and leaves the document with no item rows. The
                    // list itself must not be null: reading Count on null throws, and the catch
                    // turns that into a 400.
                    if (returnToSupplier.ReturnToSupplierItems.Count > 0)
                    {
                        for (int i = 0; i < returnToSupplier.ReturnToSupplierItems.Count; i++)
                        {
                            // The row is added to the table before its columns are filled, and its
                            // index is then taken as the last row. Example: with two rows already
                            // added, the third lands at index 2, and every assignment in this pass
                            // writes to Rows[2].
                            DataRow r = dataTableItems.NewRow();
                            dataTableItems.Rows.Add(r);
                            int row = dataTableItems.Rows.Count - 1;
                            // Item columns follow the header rule: a null property leaves the
                            // column at the value a new DataRow starts with, which is DBNull
                            // unless the column defines a DefaultValue.
                            if (returnToSupplier.ReturnToSupplierItems[i].Code != null)
                            {
                                dataTableItems.Rows[row]["Code"] = returnToSupplier.ReturnToSupplierItems[i].Code;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].OA_ItemsID != null)
                            {
                                dataTableItems.Rows[row]["OA_ItemsID"] = returnToSupplier.ReturnToSupplierItems[i].OA_ItemsID;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Quantity != null)
                            {
                                dataTableItems.Rows[row]["Quantity"] = returnToSupplier.ReturnToSupplierItems[i].Quantity;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Unit != null)
                            {
                                dataTableItems.Rows[row]["Unit"] = returnToSupplier.ReturnToSupplierItems[i].Unit;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].OA_StockUnitsID != null)
                            {
                                dataTableItems.Rows[row]["OA_StockUnitsID"] = returnToSupplier.ReturnToSupplierItems[i].OA_StockUnitsID;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Price != null)
                            {
                                dataTableItems.Rows[row]["Price"] = returnToSupplier.ReturnToSupplierItems[i].Price;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Amount != null)
                            {
                                dataTableItems.Rows[row]["Amount"] = returnToSupplier.ReturnToSupplierItems[i].Amount;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].VATRate != null)
                            {
                                dataTableItems.Rows[row]["VATRate"] = returnToSupplier.ReturnToSupplierItems[i].VATRate;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].VAT != null)
                            {
                                dataTableItems.Rows[row]["VAT"] = returnToSupplier.ReturnToSupplierItems[i].VAT;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].ExciseRate != null)
                            {
                                dataTableItems.Rows[row]["ExciseRate"] = returnToSupplier.ReturnToSupplierItems[i].ExciseRate;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Excise != null)
                            {
                                dataTableItems.Rows[row]["Excise"] = returnToSupplier.ReturnToSupplierItems[i].Excise;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].QuantityInRegisterUnit != null)
                            {
                                // Several column names contain spaces and differ from the model
                                // property names, so renaming a column in the business object's
                                // table means changing these string indexers. An unknown column
                                // name throws ArgumentException and ends the request as a 400.
                                dataTableItems.Rows[row]["Quantity in register unit"] = returnToSupplier.ReturnToSupplierItems[i].QuantityInRegisterUnit;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].SupplierItemCode != null)
                            {
                                dataTableItems.Rows[row]["Supplier item code"] = returnToSupplier.ReturnToSupplierItems[i].SupplierItemCode;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].SupplierItemName != null)
                            {
                                dataTableItems.Rows[row]["Supplier item name"] = returnToSupplier.ReturnToSupplierItems[i].SupplierItemName;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].SupplierItemUnit != null)
                            {
                                dataTableItems.Rows[row]["Supplier item unit"] = returnToSupplier.ReturnToSupplierItems[i].SupplierItemUnit;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].OA_AccountsID != null)
                            {
                                dataTableItems.Rows[row]["OA_AccountsID"] = returnToSupplier.ReturnToSupplierItems[i].OA_AccountsID;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].RegisterParentAccount != null)
                            {
                                dataTableItems.Rows[row]["Register parent account"] = returnToSupplier.ReturnToSupplierItems[i].RegisterParentAccount;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].SupplierItemVATType != null)
                            {
                                dataTableItems.Rows[row]["Supplier item VAT type"] = returnToSupplier.ReturnToSupplierItems[i].SupplierItemVATType;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].CostCentre != null)
                            {
                                dataTableItems.Rows[row]["Cost centre"] = returnToSupplier.ReturnToSupplierItems[i].CostCentre;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].OA_CostCentreID != null)
                            {
                                dataTableItems.Rows[row]["OA_CostCentreID"] = returnToSupplier.ReturnToSupplierItems[i].OA_CostCentreID;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].OA_AccountsIDExpenseAccount != null)
                            {
                                dataTableItems.Rows[row]["OA_AccountsIDExpenseAccount"] = returnToSupplier.ReturnToSupplierItems[i].OA_AccountsIDExpenseAccount;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].ItemWriteOffExpenseAccount != null)
                            {
                                dataTableItems.Rows[row]["Item write-off expense account"] = returnToSupplier.ReturnToSupplierItems[i].ItemWriteOffExpenseAccount;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Comment != null)
                            {
                                dataTableItems.Rows[row]["Comment"] = returnToSupplier.ReturnToSupplierItems[i].Comment;
                            }
                        }
                    }

                    // A missing CreateAccountingEntries is treated as true, so entries are
                    // regenerated unless the caller explicitly sends false.
                    if (returnToSupplier.CreateAccountingEntries == null)
                    {
                        returnToSupplier.CreateAccountingEntries = true;
                    }
                    if (returnToSupplier.CreateAccountingEntries != null)
                    {
                        if ((bool)returnToSupplier.CreateAccountingEntries == true)
                        {
                            // Existing entry rows are cleared before CreateTransactionEntries
                            // runs. That call happens after the header and item table are final,
                            // so whatever it reads from the transaction reflects this request.
                            DataTable dataTableEntries = transaction.GetDataTableTransactionEntries();
                            dataTableEntries.Clear();
                            // On false the request stops before Update, so the document is not
                            // saved, and the 400 body is whatever CombineErrors gathers from s.
                            bool b = transaction.CreateTransactionEntries();
                            if (!b)
                            {
                                errors = tools.CombineErrors(s, strConnectionID);
                                // Each early exit releases the transaction and closes and disposes
                                // the session itself, since it returns before the shared tail
                                // would do that.
                                transaction.Dispose();
                                s.CloseDatabase();
                                s.Dispose();
                                return BadRequest(errors);
                            }
                        }
                    }
                    // Update saves the transaction. Its bool result chooses between the success
                    // reply and the shared error tail.
                    bool result = transaction.Update();
                    if (result == true)
                    {
                        var success = new ReturnID();
                        // ID is read only after a successful Update, once the record has been
                        // saved. The caller receives it together with IDFieldName, which names the
                        // field the ID belongs to.
                        success.ID = (int)transaction.ID;
                        success.IDFieldName = transaction.IDFieldName;

                        transaction.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(success);
                    }
                    else
                    {
                        // Only the transaction is released here; the session stays open so the
                        // tail can collect its errors before closing it.
                        transaction.Dispose();
                    }
                }
            }
            catch (Exception e1)
            {
                // The exception message is logged on s as an error entry with fixed source labels
                // for this controller and action. It therefore comes back in the same 400 error
                // list as business-rule failures rather than as an unhandled 500.
                tools.AddError(s, -1, e1.Message, "", "", "ReturnToSuppliersController", "PostTransaction", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }
            // Shared exit for a failed login, a failed Update or any exception: collect the errors
            // from s, close and dispose the session, and answer 400.
            errors = tools.CombineErrors(s, strConnectionID);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(errors);
        }
        #endregion

        #region PutReturnToSupplier
        /// <summary>
        /// Changes an existing document identified by OA_TransactionsID. Unlike POST, it loads the
        /// stored record first, so header fields omitted from the body keep their saved values.
        /// Item rows are patched by OA_ManagerialEntriesID instead of being rebuilt, unless
        /// ClearItems is set.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutReturnToSupplier(ReturnToSupplierInputUpdate returnToSupplier)
        {
            OA_BusinessObject.DataBase s;
            string strPassword = "", strLoginTime = "", strConnectionID = "";
            DateTime dtTimeLogin = DateTime.MinValue;
            List<Error> errors = new List<Error>();
            s = new DataBase();
            Tools tools = new Tools();

            LogOn logOn = new LogOn();
            try
            {
                // Same login step as POST; a false result skips straight to the error tail.
                if (logOn.Connect(returnToSupplier.Token, ref s, ref strConnectionID))
                {
                    OA_BusinessObject.ReturnToSupplier transaction = new OA_BusinessObject.ReturnToSupplier();
                    // A missing OA_TransactionsID makes the cast throw InvalidOperationException,
                    // which the catch handles. When Get returns false, the request ends here with
                    // the errors gathered from s, before anything is changed.
                    bool result = transaction.Get((int)returnToSupplier.OA_TransactionsID, s, false);
                    if (!result)
                    {
                        errors = tools.CombineErrors(s, strConnectionID);
                        transaction.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return BadRequest(errors);
                    }

                    // From here the null-skip rule patches the loaded record: only properties
                    // present in the body overwrite stored values.
                    if (returnToSupplier.CostCentreName != null)
                    {
                        transaction.CostCentreName = returnToSupplier.CostCentreName;
                    }
                    if (returnToSupplier.OA_CostCentreID != null)
                    {
                        transaction.OA_CostCentreID = (int)returnToSupplier.OA_CostCentreID;
                    }
                    if (returnToSupplier.Currency != null)
                    {
                        transaction.Currency = returnToSupplier.Currency;
                    }
                    if (returnToSupplier.OA_CurrenciesID != null)
                    {
                        transaction.OA_CurrenciesID = (int)returnToSupplier.OA_CurrenciesID;
                    }
                    if (returnToSupplier.IsRateFixed != null)
                    {
                        transaction.IsRateFixed = (bool)returnToSupplier.IsRateFixed;
                    }
                    // As in POST, the Rate test reads the flag after the assignment above, so an
                    // update that leaves out IsRateFixed uses the stored flag. Example: a saved
                    // record with a fixed rate accepts Rate=1.5 on its own. A record without a
                    // fixed rate ignores it unless the same body also sends IsRateFixed=true.
                    if (returnToSupplier.Rate != null && transaction.IsRateFixed)
                    {
                        transaction.Rate = (double)returnToSupplier.Rate;
                    }
                    if (returnToSupplier.DocumentComment != null)
                    {
                        transaction.DocumentComment = returnToSupplier.DocumentComment;
                    }
                    if (returnToSupplier.DocumentDate != null)
                    {
                        transaction.DocumentDate = (DateTime)returnToSupplier.DocumentDate;
                    }
                    if (returnToSupplier.DocumentNumber != null)
                    {
                        transaction.TransactionDocumentNumber = returnToSupplier.DocumentNumber;
                    }
                    // A null DueDate sets IsDueDateNULL, so an update body that omits DueDate
                    // marks the due date as null instead of keeping the stored one. A caller that
                    // wants to keep it must send it again.
                    if (returnToSupplier.DueDate != null)
                    {
                        transaction.DueDate = (DateTime)returnToSupplier.DueDate;
                    }
                    else
                    {
                        transaction.IsDueDateNULL = true;
                    }
                    if (returnToSupplier.ExpenseAccountForFixedAssetWriteOff != null)
                    {
                        transaction.ExpenseAccountForFixedAssetWriteOff = returnToSupplier.ExpenseAccountForFixedAssetWriteOff;
                    }
                    if (returnToSupplier.ExpenseForWriteOffAccount != null)
                    {
                        transaction.ExpenseForWriteOffAccount = returnToSupplier.ExpenseForWriteOffAccount;
                    }
                    if (returnToSupplier.ParentAccountOfSupplier != null)
                    {
                        transaction.ParentAccountOfSupplier = returnToSupplier.ParentAccountOfSupplier;
                    }
                    if (returnToSupplier.PayedExciseAccount != null)
                    {
                        transaction.PayedExciseAccount = returnToSupplier.PayedExciseAccount;
                    }
                    if (returnToSupplier.PayedVATAccount != null)
                    {
                        transaction.PayedVATAccount = returnToSupplier.PayedVATAccount;
                    }
                    if (returnToSupplier.PurchasedItemReturnAccount != null)
                    {
                        transaction.PurchasedItemReturnAccount = returnToSupplier.PurchasedItemReturnAccount;
                    }
                    if (returnToSupplier.OA_ExpenseAccountForFixedAssetWriteOffID != null)
                    {
                        transaction.OA_ExpenseAccountForFixedAssetWriteOffID = (int)returnToSupplier.OA_ExpenseAccountForFixedAssetWriteOffID;
                    }
                    if (returnToSupplier.OA_ExpenseForWriteOffAccountsID != null)
                    {
                        transaction.OA_ExpenseForWriteOffAccountsID = (int)returnToSupplier.OA_ExpenseForWriteOffAccountsID;
                    }
                    if (returnToSupplier.OA_ParentAccountOfSupplierID != null)
                    {
                        transaction.OA_ParentAccountOfSupplierID = (int)returnToSupplier.OA_ParentAccountOfSupplierID;
                    }
                    if (returnToSupplier.OA_PayedExciseAccountsID != null)
                    {
                        transaction.OA_PayedExciseAccountsID = (int)returnToSupplier.OA_PayedExciseAccountsID;
                    }
                    if (returnToSupplier.OA_PayedVATAccountID != null)
                    {
                        transaction.OA_PayedVATAccountID = (int)returnToSupplier.OA_PayedVATAccountID;
                    }
                    if (returnToSupplier.OA_PurchasedItemReturnAccountID != null)
                    {
                        transaction.OA_PurchasedItemReturnAccountID = (int)returnToSupplier.OA_PurchasedItemReturnAccountID;
                    }
                    if (returnToSupplier.OA_StatusID != null)
                    {
                        transaction.OA_StatusID = (int)returnToSupplier.OA_StatusID;
                    }
                    if (returnToSupplier.Status != null)
                    {
                        transaction.Status = returnToSupplier.Status;
                    }
                    if (returnToSupplier.ReceiverAddressesID != null)
                    {
                        transaction.ReceiverAddressesID = (int)returnToSupplier.ReceiverAddressesID;
                    }
                    if (returnToSupplier.ReceiverAddress != null)
                    {
                        transaction.ReceiverAddress = returnToSupplier.ReceiverAddress;
                    }
                    if (returnToSupplier.RS_TaxDocument_ID != null)
                    {
                        transaction.RS_TaxDocument_ID = (int)returnToSupplier.RS_TaxDocument_ID;
                    }
                    if (returnToSupplier.RS_TaxDocument_Number != null)
                    {
                        transaction.RS_TaxDocument_Number = returnToSupplier.RS_TaxDocument_Number;
                    }
                    if (returnToSupplier.RS_VAT_ID != null)
                    {
                        transaction.RS_VAT_ID = (int)returnToSupplier.RS_VAT_ID;
                    }
                    if (returnToSupplier.RS_VAT_Number != null)
                    {
                        transaction.RS_VAT_Number = returnToSupplier.RS_VAT_Number;
                    }
                    if (returnToSupplier.RS_Waybill_ID != null)
                    {
                        transaction.RS_Waybill_ID = (int)returnToSupplier.RS_Waybill_ID;
                    }
                    if (returnToSupplier.RS_Waybill_Number != null)
                    {
                        transaction.RS_Waybill_Number = returnToSupplier.RS_Waybill_Number;
                    }

                    if (returnToSupplier.SellerCode != null)
                    {
                        transaction.SellerCode = returnToSupplier.SellerCode;
                    }
                    if (returnToSupplier.SellerID != null)
                    {
                        transaction.SellerID = (int)returnToSupplier.SellerID;
                    }
                    if (returnToSupplier.SupplierCode != null)
                    {
                        transaction.SupplierCode = returnToSupplier.SupplierCode;
                    }
                    if (returnToSupplier.SupplierID != null)
                    {
                        transaction.SupplierID = (int)returnToSupplier.SupplierID;
                    }
                    if (returnToSupplier.SupplierAddressID != null)
                    {
                        transaction.SupplierAddressID = (int)returnToSupplier.SupplierAddressID;
                    }
                    if (returnToSupplier.SupplierAddress != null)
                    {
                        transaction.SupplierAddress = returnToSupplier.SupplierAddress;
                    }

                    // After Get, this table holds the transaction's current item rows. The loop
                    // below finds existing rows by their OA_ManagerialEntriesID column.
                    DataTable dataTableItems = transaction.GetDataTableItems();

                    // With ClearItems true all current rows are dropped, so incoming items can
                    // only be appended. Items that still carry a row ID will not be matched
                    // against the emptied table and take the not-found error path.
                    if (returnToSupplier.ClearItems != null && (bool)returnToSupplier.ClearItems == true)
                    {
                        dataTableItems.Clear();
                    }
                    // An empty item list leaves the rows as they are, or empty after ClearItems.
                    // As in POST, a null list throws on Count and ends as a 400.
                    if (returnToSupplier.ReturnToSupplierItems.Count > 0)
                    {
                        // j holds the target row for the current item. Its starting value is
                        // replaced in every pass before any column is written.
                        int j = dataTableItems.Rows.Count - 1;
                        for (int i = 0; i < returnToSupplier.ReturnToSupplierItems.Count; i++)
                        {
                            // The item's row ID is turned into text and parsed back with
                            // Tools.GetIntValue. A result of 0 is how the loop recognises an item
                            // that is not yet in the table.
                            int inDocumentRowID = Tools.GetIntValue(returnToSupplier.ReturnToSupplierItems[i].OA_ManagerialEntriesID.ToString());
                            if (inDocumentRowID == 0)
                            {
                                // New rows are appended and targeted at the last index, as in
                                // POST. Example: against three loaded rows, an item with no row ID
                                // becomes Rows[3].
                                DataRow r = dataTableItems.NewRow();
                                dataTableItems.Rows.Add(r);
                                j = dataTableItems.Rows.Count - 1;
                            }
                            else
                            {
                                // For an existing row the index is found by matching the ID as
                                // text in the OA_ManagerialEntriesID column, and -1 means no
                                // match. The lookup is repeated for every item, so an earlier
                                // append or delete leaves no stale index behind.
                                j = Tools.FindInDataTable(dataTableItems, "OA_ManagerialEntriesID", inDocumentRowID.ToString(), 0, false);
                                if (j == -1)
                                {
                                    // The message names both the missing row ID and the
                                    // transaction ID, so the caller can tell which item failed.
                                    // Nothing is saved, because the method returns before Update.
                                    tools.AddError(s, -1, "OA_ManagerialEntriesID=" + inDocumentRowID.ToString() + " not found in Items list!  Order From Byuer (OA_TransactionsID=" + returnToSupplier.OA_TransactionsID.ToString() + ").", "", "", "returnToSupplierController", "Putitem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                                    errors = tools.CombineErrors(s, strConnectionID);
                                    s.Dispose();
                                    s.CloseDatabase();
                                    s.Dispose();
                                    return BadRequest(errors);
                                }
                                else
                                {
                                    // DeleteRow is read through its text form with
                                    // Tools.GetBooleanValue. When it is true, the row is deleted
                                    // and the item's other fields are ignored.
                                    if (Tools.GetBooleanValue(returnToSupplier.ReturnToSupplierItems[i].DeleteRow.ToString()))
                                    {
                                        dataTableItems.Rows[j].Delete();
                                        // continue is required: after Delete on a row loaded as
                                        // unchanged, the row stays in the table in Deleted state,
                                        // and writing to its columns would throw
                                        // DeletedRowInaccessibleException.
                                        continue;
                                    }
                                }
                            }

                            // Field copies follow the null-skip rule and write into Rows[j], which
                            // is either the newly appended row or the matched existing row.
                            // Example: with loaded rows whose IDs are 10, 11 and 12, the items {ID
                            // 11, DeleteRow true}, {ID 12, Quantity 5} and {no ID, Code set}
                            // delete row 1, set Quantity on row 2, and fill Code on a new row 3.
                            if (returnToSupplier.ReturnToSupplierItems[i].Code != null)
                            {
                                dataTableItems.Rows[j]["Code"] = returnToSupplier.ReturnToSupplierItems[i].Code;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].OA_ItemsID != null)
                            {
                                dataTableItems.Rows[j]["OA_ItemsID"] = returnToSupplier.ReturnToSupplierItems[i].OA_ItemsID;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Quantity != null)
                            {
                                dataTableItems.Rows[j]["Quantity"] = returnToSupplier.ReturnToSupplierItems[i].Quantity;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Unit != null)
                            {
                                dataTableItems.Rows[j]["Unit"] = returnToSupplier.ReturnToSupplierItems[i].Unit;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].OA_StockUnitsID != null)
                            {
                                dataTableItems.Rows[j]["OA_StockUnitsID"] = returnToSupplier.ReturnToSupplierItems[i].OA_StockUnitsID;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Price != null)
                            {
                                dataTableItems.Rows[j]["Price"] = returnToSupplier.ReturnToSupplierItems[i].Price;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Amount != null)
                            {
                                dataTableItems.Rows[j]["Amount"] = returnToSupplier.ReturnToSupplierItems[i].Amount;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].VATRate != null)
                            {
                                dataTableItems.Rows[j]["VATRate"] = returnToSupplier.ReturnToSupplierItems[i].VATRate;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].VAT != null)
                            {
                                dataTableItems.Rows[j]["VAT"] = returnToSupplier.ReturnToSupplierItems[i].VAT;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].ExciseRate != null)
                            {
                                dataTableItems.Rows[j]["ExciseRate"] = returnToSupplier.ReturnToSupplierItems[i].ExciseRate;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Excise != null)
                            {
                                dataTableItems.Rows[j]["Excise"] = returnToSupplier.ReturnToSupplierItems[i].Excise;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].QuantityInRegisterUnit != null)
                            {
                                dataTableItems.Rows[j]["Quantity in register unit"] = returnToSupplier.ReturnToSupplierItems[i].QuantityInRegisterUnit;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].SupplierItemCode != null)
                            {
                                dataTableItems.Rows[j]["Supplier item code"] = returnToSupplier.ReturnToSupplierItems[i].SupplierItemCode;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].SupplierItemName != null)
                            {
                                dataTableItems.Rows[j]["Supplier item name"] = returnToSupplier.ReturnToSupplierItems[i].SupplierItemName;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].SupplierItemUnit != null)
                            {
                                dataTableItems.Rows[j]["Supplier item unit"] = returnToSupplier.ReturnToSupplierItems[i].SupplierItemUnit;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].RegisterParentAccount != null)
                            {
                                dataTableItems.Rows[j]["Register parent account"] = returnToSupplier.ReturnToSupplierItems[i].RegisterParentAccount;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].SupplierItemVATType != null)
                            {
                                dataTableItems.Rows[j]["Supplier item VAT type"] = returnToSupplier.ReturnToSupplierItems[i].SupplierItemVATType;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].CostCentre != null)
                            {
                                dataTableItems.Rows[j]["Cost centre"] = returnToSupplier.ReturnToSupplierItems[i].CostCentre;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].OA_CostCentreID != null)
                            {
                                dataTableItems.Rows[j]["OA_CostCentreID"] = returnToSupplier.ReturnToSupplierItems[i].OA_CostCentreID;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].OA_AccountsIDExpenseAccount != null)
                            {
                                dataTableItems.Rows[j]["OA_AccountsIDExpenseAccount"] = returnToSupplier.ReturnToSupplierItems[i].OA_AccountsIDExpenseAccount;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].ItemWriteOffExpenseAccount != null)
                            {
                                dataTableItems.Rows[j]["Item write-off expense account"] = returnToSupplier.ReturnToSupplierItems[i].ItemWriteOffExpenseAccount;
                            }
                            if (returnToSupplier.ReturnToSupplierItems[i].Comment != null)
                            {
                                dataTableItems.Rows[j]["Comment"] = returnToSupplier.ReturnToSupplierItems[i].Comment;
                            }
                        }
                    }
                    // AcceptChanges removes rows marked Deleted from the table and marks every
                    // remaining row, added or modified, as Unchanged. The table that
                    // CreateTransactionEntries and Update see therefore holds exactly the
                    // surviving rows.
                    dataTableItems.AcceptChanges();

                    // Same default as POST: an omitted value means the entries are regenerated.
                    if (returnToSupplier.CreateAccountingEntries == null)
                    {
                        returnToSupplier.CreateAccountingEntries = true;
                    }
                    if (returnToSupplier.CreateAccountingEntries != null)
                    {
                        if ((bool)returnToSupplier.CreateAccountingEntries == true)
                        {
                            DataTable dataTableEntries = transaction.GetDataTableTransactionEntries();
                            dataTableEntries.Clear();
                            // Entries are rebuilt from the patched document. On failure nothing is
                            // saved, and the errors gathered from s are returned.
                            bool b = transaction.CreateTransactionEntries();
                            if (!b)
                            {
                                errors = tools.CombineErrors(s, strConnectionID);
                                transaction.Dispose();
                                s.CloseDatabase();
                                s.Dispose();
                                return BadRequest(errors);
                            }
                        }
                    }
                    // Reuses the result variable from Get; here it carries the outcome of saving
                    // the changes.
                    result = transaction.Update();
                    if (result == true)
                    {
                        var success = new ReturnID();
                        success.ID = (int)transaction.ID;
                        success.IDFieldName = transaction.IDFieldName;

                        transaction.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(success);
                    }
                    else
                    {
                        // As in POST, a failed Update falls through to the tail with the session
                        // still open.
                        transaction.Dispose();
                    }
                }
            }
            catch (Exception e1)
            {
                // Exceptions, such as a failed cast of OA_TransactionsID or an unknown column
                // name, are recorded on s under this action's label and returned in the 400 error
                // list.
                tools.AddError(s, -1, e1.Message, "", "", "ReturnToSuppliersController", "PutTransaction", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Shared exit for a failed login, a failed Update or an exception: collect the errors,
            // close and dispose the session, answer 400.
            errors = tools.CombineErrors(s, strConnectionID);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(errors);
        }
        #endregion

        #region DeleteReturnToSupplier
        /// <summary>
        /// Deletes the transaction named by OA_TransactionsID in the request body; under
        /// [ApiController] the parameter is bound from the body even for DELETE. No item or entry
        /// handling happens here; what the removal covers is left to the business object's Delete.
        /// </summary>
        [HttpDelete]       
        public async Task<IActionResult> DeleteReturnToSupplier(ReturnToSupplierInputDelete returnToSupplier)
        {
            OA_BusinessObject.DataBase s;
            string strPassword = "", strLoginTime = "", strConnectionID = "";
            DateTime dtTimeLogin = DateTime.MinValue;
            List<Error> errors = new List<Error>();
            s = new DataBase();
            Tools tools = new Tools();

            LogOn logOn = new LogOn();
            try
            {
                if (logOn.Connect(returnToSupplier.Token, ref s, ref strConnectionID))
                {
                    OA_BusinessObject.ReturnToSupplier transaction = new OA_BusinessObject.ReturnToSupplier();
                    // Delete takes the ID and the session directly, with no Get beforehand. A null
                    // OA_TransactionsID makes the cast throw and ends in the catch, and a false
                    // result leads to the error tail, which reads its errors from s.
                    bool result = transaction.Delete((int)returnToSupplier.OA_TransactionsID, s, false);
                    if (result == true)
                    {
                        var success = new ReturnID();
                        // ID and IDFieldName are read from the object after Delete, so the reply
                        // reports whatever values Delete left on it.
                        success.ID = (int)transaction.ID;
                        success.IDFieldName = transaction.IDFieldName;

                        transaction.Dispose();
                        s.CloseDatabase();
                        s.Dispose();
                        return Ok(success);
                    }
                    else
                    {
                        // The session is left open here so the tail can gather errors before
                        // closing it.
                        transaction.Dispose();
                    }
                }
            }
            catch (Exception e1)
            {
                // The exception message joins the session's error list under this action's label.
                tools.AddError(s, -1, e1.Message, "", "", "ReturnToSuppliersController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Shared exit for a failed login, a false Delete or an exception: gather the errors,
            // close and dispose the session, return 400.
            errors = tools.CombineErrors(s, strConnectionID);
            s.CloseDatabase();
            s.Dispose();
            return BadRequest(errors);
        }
        #endregion
    }
}
