/*
 * Handles HTTP requests that create, change and remove accept operation documents, each through an
 * OA_BusinessObject.AcceptOperation object working over a per-request OA_BusinessObject.DataBase
 * connection. Every action starts with LogOn.Connect, which takes the request token and sets up
 * the connection and Tag. The document is then prepared: AddNew for POST, Get for PUT, nothing for
 * DELETE. For POST and PUT, request values are copied onto the document and into its item and
 * invoice-expense DataTables, entries are rebuilt by CreateTransactionEntries unless turned off,
 * and Update saves; DELETE calls Delete. Failures at any step end with Tools.CombineErrors
 * gathering the errors from the connection into the list sent back with 400, while success returns
 * 200 with a ReturnID. Apart from the injected logger, nothing lives beyond a single call, and
 * each exit closes and disposes the connection.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using Microsoft.AspNetCore.Authorization;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name without its Controller suffix, so all
    /// three actions share the route api/AcceptOperation and are told apart only by HTTP verb.
    /// [ApiController] binds each complex parameter from the JSON body, DELETE included, and can
    /// answer 400 on its own when model validation fails, before any action code runs.
    /// </summary>
    [Route("api/[controller]")]
    [Produces("application/json")]
    [Consumes("application/json")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]

    public class AcceptOperationController : ControllerBase
    {
        /// <summary>
        /// Logger handed in by dependency injection and kept for the lifetime of this controller
        /// instance, which ASP.NET Core creates per request.
        /// </summary>
        private readonly ILogger<AcceptOperationController> _logger;
        /// <summary>
        /// ASP.NET Core builds the controller through this constructor, resolving the typed logger
        /// from the service container.
        /// </summary>
        public AcceptOperationController(ILogger<AcceptOperationController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a new accept operation document from the request and answers 200 with its id or
        /// 400 with the collected errors. The steps run in a fixed order: connect, AddNew, header
        /// fields, item rows, expense-sharing rows, optional entries, then Update; Update is the
        /// last call on the object, so every table must be filled before it.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostAcceptOperation(OAWebAPI.Models.AcceptOperationAdd acceptOperation)
        {
            // Declared outside the try block so that the shared exit after the catch can reach it
            // on every path.
            OA_BusinessObject.DataBase database;
            // Tag is written by Connect through its ref parameter and is later handed, with the
            // connection, to every CombineErrors call in this method.
            string AppName = "", UserName = "", Tag = "";
            // i is the loop counter reused by the item loop and the expense-sharing loop below.
            int Result = 0, i;
            DateTime dt = DateTime.MinValue;
            // Starts empty and is replaced by the list CombineErrors builds just before a 400 is
            // returned.
            List<OAWebAPI.Models.Error> errorList = new List<OAWebAPI.Models.Error>();

            // Created before Connect, which receives it by ref and so can set it up or replace it;
            // the shared exit closes whatever instance the variable holds at the end.
            database = new OA_BusinessObject.DataBase();
            // Created before the try so that the shared exit can dispose it even when Connect
            // fails and AddNew is never called.
            OA_BusinessObject.AcceptOperation oaAcceptOperation = new OA_BusinessObject.AcceptOperation();
            // Tools supplies AddError and CombineErrors as instance methods; the GetIntValue,
            // GetBooleanValue and FindInDataTable helpers used in PUT are static.
            OAWebAPI.Controllers.Tools oawTools = new OAWebAPI.Controllers.Tools();
            bool bo;

            // LogOn is used only for its Connect call at the start of the try block.
            OAWebAPI.Controllers.LogOn oawLogOn = new OAWebAPI.Controllers.LogOn();

            // The try block covers every call that touches the connection or the request, so a
            // thrown exception skips any remaining assignments and goes to the catch block instead
            // of escaping as an unhandled error.
            try
            {
                // Connect validates the token and opens the database; when it returns false,
                // control falls through to the shared error path, which reports the errors it
                // recorded under Tag.
                if (oawLogOn.Connect(acceptOperation.Token, ref database, ref Tag))
                {
                    // AddNew must run before any field is set, since it prepares the object and
                    // its row tables for a new document.
                    oaAcceptOperation.AddNew(database);

                    // Each header value is copied only when the request carries one; any field
                    // left null keeps the value AddNew gave it. A name and its matching id, such
                    // as CostCentreName and OA_CostCentreID, are set separately, so a request may
                    // send either or both.
                    if (acceptOperation.CostCentreName != null)
                    {
                        oaAcceptOperation.CostCentreName = (string)acceptOperation.CostCentreName;
                    }
                    // The null check above guarantees a value, so the cast only unwraps the
                    // nullable and cannot throw.
                    if (acceptOperation.OA_CostCentreID != null)
                    {
                        oaAcceptOperation.OA_CostCentreID = (int)acceptOperation.OA_CostCentreID;
                    }

                    // Currency follows the same name-and-id pattern, with the name assigned before
                    // the id.
                    if (acceptOperation.Currency != null)
                    {
                        oaAcceptOperation.Currency = (string)acceptOperation.Currency;
                    }
                    if (acceptOperation.OA_CurrenciesID != null)
                    {
                        oaAcceptOperation.OA_CurrenciesID = (int)acceptOperation.OA_CurrenciesID;
                    }

                    // IsRateFixed has to be set before the rate check below, since that check
                    // reads the object's property rather than the request's.
                    if (acceptOperation.IsRateFixed != null)
                    {
                        oaAcceptOperation.IsRateFixed = (bool)acceptOperation.IsRateFixed;
                    }

                    // A rate sent without IsRateFixed true is ignored without any error.
                    if ((acceptOperation.Rate != null) && (oaAcceptOperation.IsRateFixed == true))
                    {
                        // Example: IsRateFixed true with Rate 2.7 stores 2.7, while IsRateFixed
                        // false with Rate 2.7 leaves the rate untouched.
                        oaAcceptOperation.Rate = (double)acceptOperation.Rate;
                    }

                    if (acceptOperation.DocumentComment != null)
                    {
                        oaAcceptOperation.DocumentComment = (string)acceptOperation.DocumentComment;
                    }

                    // A DocumentDate left out keeps whatever date AddNew assigned rather than
                    // failing.
                    if (acceptOperation.DocumentDate != null)
                    {
                        oaAcceptOperation.DocumentDate = (DateTime)acceptOperation.DocumentDate;
                    }

                    // The request's DocumentNumber is stored in the object's
                    // TransactionDocumentNumber property; the names differ on each side.
                    if (acceptOperation.DocumentNumber != null)
                    {
                        oaAcceptOperation.TransactionDocumentNumber = (string)acceptOperation.DocumentNumber;
                    }

                    // When a due date is supplied, IsDueDateNULL is not touched here, so it keeps
                    // the value it had after AddNew.
                    if (acceptOperation.DueDate != null)
                    {
                        oaAcceptOperation.DueDate = (DateTime)acceptOperation.DueDate;
                    }
                    else
                    {
                        // Leaving DueDate out marks it as null in storage rather than leaving a
                        // default date.
                        oaAcceptOperation.IsDueDateNULL = true;
                    }

                    // The four account fields come here as codes and further down as ids; both
                    // forms are passed on as given, and this method does not check that a code and
                    // an id name the same account.
                    if (acceptOperation.IncomesAccountForFreeAccept != null)
                    {
                        oaAcceptOperation.IncomesAccountForFreeAccept = (string)acceptOperation.IncomesAccountForFreeAccept;
                    }

                    if (acceptOperation.ParentAccountForSeller != null)
                    {
                        oaAcceptOperation.ParentAccountForSeller = (string)acceptOperation.ParentAccountForSeller;
                    }

                    if (acceptOperation.PayedExciseAccount != null)
                    {
                        oaAcceptOperation.PayedExciseAccount = (string)acceptOperation.PayedExciseAccount;
                    }

                    if (acceptOperation.PayedVATAccount != null)
                    {
                        oaAcceptOperation.PayedVATAccount = (string)acceptOperation.PayedVATAccount;
                    }

                    // The account ids are cast from nullable ints only after their null checks, in
                    // the same order as the codes above.
                    if (acceptOperation.OA_IncomesAccountForFreeAcceptID != null)
                    {
                        oaAcceptOperation.OA_IncomesAccountForFreeAcceptID = (int)acceptOperation.OA_IncomesAccountForFreeAcceptID;
                    }

                    if (acceptOperation.OA_ParentAccountForSellerID != null)
                    {
                        oaAcceptOperation.OA_ParentAccountForSellerID = (int)acceptOperation.OA_ParentAccountForSellerID;
                    }

                    if (acceptOperation.OA_PayedExciseAccountID != null)
                    {
                        oaAcceptOperation.OA_PayedExciseAccountID = (int)acceptOperation.OA_PayedExciseAccountID;
                    }

                    if (acceptOperation.OA_PayedVATAccountID != null)
                    {
                        oaAcceptOperation.OA_PayedVATAccountID = (int)acceptOperation.OA_PayedVATAccountID;
                    }

                    // Status needs no cast, unlike the ids around it, because the request value
                    // can be assigned to the object's property as it is.
                    if (acceptOperation.Status != null)
                    {
                        oaAcceptOperation.Status = acceptOperation.Status;
                    }

                    if (acceptOperation.OA_StatusID != null)
                    {
                        oaAcceptOperation.OA_StatusID = (int)acceptOperation.OA_StatusID;
                    }

                    // The receiver address is taken both as an id and as text, each copied only
                    // when present.
                    if (acceptOperation.ReceiverAddressesID != null)
                    {
                        oaAcceptOperation.ReceiverAddressesID = (int)acceptOperation.ReceiverAddressesID;
                    }

                    if (acceptOperation.ReceiverAddress != null)
                    {
                        oaAcceptOperation.ReceiverAddress = (string)acceptOperation.ReceiverAddress;
                    }

                    // The RS_ fields come in id and number pairs for the tax document, the VAT
                    // document and the waybill; the ids are cast to int, while the tax and VAT
                    // numbers are assigned without a cast.
                    if (acceptOperation.RS_TaxDocument_ID != null)
                    {
                        oaAcceptOperation.RS_TaxDocument_ID = (int)acceptOperation.RS_TaxDocument_ID;
                    }

                    if (acceptOperation.RS_TaxDocument_Number != null)
                    {
                        oaAcceptOperation.RS_TaxDocument_Number = acceptOperation.RS_TaxDocument_Number;
                    }

                    if (acceptOperation.RS_VAT_ID != null)
                    {
                        oaAcceptOperation.RS_VAT_ID = (int)acceptOperation.RS_VAT_ID;
                    }

                    if (acceptOperation.RS_VAT_Number != null)
                    {
                        oaAcceptOperation.RS_VAT_Number = acceptOperation.RS_VAT_Number;
                    }

                    if (acceptOperation.RS_Waybill_ID != null)
                    {
                        oaAcceptOperation.RS_Waybill_ID = (int)acceptOperation.RS_Waybill_ID;
                    }

                    if (acceptOperation.RS_Waybill_Number != null)
                    {
                        oaAcceptOperation.RS_Waybill_Number = (string)acceptOperation.RS_Waybill_Number;
                    }

                    // Seller and supplier are each identified by a code and an id, and the
                    // supplier also by an address id and address text.
                    if (acceptOperation.SellerCode != null)
                    {
                        oaAcceptOperation.SellerCode = (string)acceptOperation.SellerCode;
                    }

                    if (acceptOperation.SellerID != null)
                    {
                        oaAcceptOperation.SellerID = (int)acceptOperation.SellerID;
                    }

                    if (acceptOperation.SupplierCode != null)
                    {
                        oaAcceptOperation.SupplierCode = (string)acceptOperation.SupplierCode;
                    }

                    if (acceptOperation.SupplierID != null)
                    {
                        oaAcceptOperation.SupplierID = (int)acceptOperation.SupplierID;
                    }

                    if (acceptOperation.SupplierAddressID != null)
                    {
                        oaAcceptOperation.SupplierAddressID = (int)acceptOperation.SupplierAddressID;
                    }

                    if (acceptOperation.SupplierAddress != null)
                    {
                        oaAcceptOperation.SupplierAddress = (string)acceptOperation.SupplierAddress;
                    }

                    //ITEM POST
                    System.Data.DataTable dtt;
                    // A new document starts from an empty items table; every incoming item becomes
                    // a new row, and fields left null stay unset in that row.
                    dtt = oaAcceptOperation.GetDataTableItems();
                    // Clear removes every row but keeps the columns, so the column names written
                    // below still resolve.
                    dtt.Clear();

                    // An empty item list leaves the document with no items; Count is read
                    // directly, so the list itself must not be null.
                    if (acceptOperation.AcceptOperationItems.Count > 0)
                    {
                        // Items are added in request order, so after the Clear above the first
                        // item becomes the first row of the table.
                        for (i = 0; i < acceptOperation.AcceptOperationItems.Count; i++)
                        {
                            // NewRow gives a detached row with the table's columns and their
                            // defaults; it joins the table only when Rows.Add runs next.
                            System.Data.DataRow dr = dtt.NewRow();
                            // Adding the row before filling it lets the fields be written through
                            // dtt.Rows[index], the same way the PUT handler writes to rows it
                            // finds by id.
                            dtt.Rows.Add(dr);
                            // The row was appended just above, so its index is always the last one
                            // in the table.
                            int index = dtt.Rows.Count - 1;

                            // A value the column cannot store raises an exception, which the catch
                            // block records, so one bad item fails the whole request and Update is
                            // never reached.
                            if (acceptOperation.AcceptOperationItems[i].Code != null)
                            {
                                dtt.Rows[index]["Code"] = acceptOperation.AcceptOperationItems[i].Code;
                            }

                            if (acceptOperation.AcceptOperationItems[i].OA_ItemsID != null)
                            {
                                dtt.Rows[index]["OA_ItemsID"] = acceptOperation.AcceptOperationItems[i].OA_ItemsID;
                            }

                            // Quantity, Price and Amount are copied independently; this method
                            // computes none of them from the others.
                            if (acceptOperation.AcceptOperationItems[i].Quantity != null)
                            {
                                dtt.Rows[index]["Quantity"] = acceptOperation.AcceptOperationItems[i].Quantity;
                            }

                            if (acceptOperation.AcceptOperationItems[i].Unit != null)
                            {
                                dtt.Rows[index]["Unit"] = acceptOperation.AcceptOperationItems[i].Unit;
                            }

                            if (acceptOperation.AcceptOperationItems[i].OA_StockUnitsID != null)
                            {
                                dtt.Rows[index]["OA_StockUnitsID"] = acceptOperation.AcceptOperationItems[i].OA_StockUnitsID;
                            }

                            if (acceptOperation.AcceptOperationItems[i].Price != null)
                            {
                                dtt.Rows[index]["Price"] = acceptOperation.AcceptOperationItems[i].Price;
                            }

                            if (acceptOperation.AcceptOperationItems[i].Amount != null)
                            {
                                dtt.Rows[index]["Amount"] = acceptOperation.AcceptOperationItems[i].Amount;
                            }

                            // VATRate and VAT, and ExciseRate and Excise below, are likewise
                            // passed through separately, without being derived from each other
                            // here.
                            if (acceptOperation.AcceptOperationItems[i].VATRate != null)
                            {
                                dtt.Rows[index]["VATRate"] = acceptOperation.AcceptOperationItems[i].VATRate;
                            }

                            if (acceptOperation.AcceptOperationItems[i].VAT != null)
                            {
                                dtt.Rows[index]["VAT"] = acceptOperation.AcceptOperationItems[i].VAT;
                            }

                            if (acceptOperation.AcceptOperationItems[i].ExciseRate != null)
                            {
                                dtt.Rows[index]["ExciseRate"] = acceptOperation.AcceptOperationItems[i].ExciseRate;
                            }

                            if (acceptOperation.AcceptOperationItems[i].Excise != null)
                            {
                                dtt.Rows[index]["Excise"] = acceptOperation.AcceptOperationItems[i].Excise;
                            }

                            if (acceptOperation.AcceptOperationItems[i].QuantityInRegisterUnit != null)
                            {
                                // The DataTable column names below contain spaces and must match
                                // the table returned by the business object exactly, or the
                                // assignment throws and the request fails through the catch block.
                                dtt.Rows[index]["Quantity in register unit"] = acceptOperation.AcceptOperationItems[i].QuantityInRegisterUnit;
                            }

                            // The supplier's own code, name, unit and VAT type for the item are
                            // kept in columns separate from the item's Code and Unit.
                            if (acceptOperation.AcceptOperationItems[i].SupplierItemCode != null)
                            {
                                dtt.Rows[index]["Supplier item code"] = acceptOperation.AcceptOperationItems[i].SupplierItemCode;
                            }

                            if (acceptOperation.AcceptOperationItems[i].SupplierItemName != null)
                            {
                                dtt.Rows[index]["Supplier item name"] = acceptOperation.AcceptOperationItems[i].SupplierItemName;
                            }

                            if (acceptOperation.AcceptOperationItems[i].SupplierItemUnit != null)
                            {
                                dtt.Rows[index]["Supplier item unit"] = acceptOperation.AcceptOperationItems[i].SupplierItemUnit;
                            }

                            // IsInvoiceExpense and FreeAccept are stored per row as sent, with no
                            // check here against the other columns.
                            if (acceptOperation.AcceptOperationItems[i].IsInvoiceExpense != null)
                            {
                                dtt.Rows[index]["Is invoice expense"] = acceptOperation.AcceptOperationItems[i].IsInvoiceExpense;
                            }

                            if (acceptOperation.AcceptOperationItems[i].RegisterParentAccount != null)
                            {
                                dtt.Rows[index]["Register parent account"] = acceptOperation.AcceptOperationItems[i].RegisterParentAccount;
                            }

                            if (acceptOperation.AcceptOperationItems[i].SupplierItemVATType != null)
                            {
                                dtt.Rows[index]["Supplier item VAT type"] = acceptOperation.AcceptOperationItems[i].SupplierItemVATType;
                            }

                            if (acceptOperation.AcceptOperationItems[i].FreeAccept != null)
                            {
                                dtt.Rows[index]["Free accept"] = acceptOperation.AcceptOperationItems[i].FreeAccept;
                            }

                            // Each item row can carry its own cost centre, as a name and as
                            // OA_CostCentreID, separate from the header cost centre set earlier.
                            if (acceptOperation.AcceptOperationItems[i].CostCentre != null)
                            {
                                dtt.Rows[index]["Cost centre"] = acceptOperation.AcceptOperationItems[i].CostCentre;
                            }

                            if (acceptOperation.AcceptOperationItems[i].OA_CostCentreID != null)
                            {
                                dtt.Rows[index]["OA_CostCentreID"] = acceptOperation.AcceptOperationItems[i].OA_CostCentreID;
                            }

                            if (acceptOperation.AcceptOperationItems[i].Comment != null)
                            {
                                dtt.Rows[index]["Comment"] = acceptOperation.AcceptOperationItems[i].Comment;
                            }
                        }
                    }

                    //INVOICE EXPENSES SHARING POST
                    System.Data.DataTable dts;
                    dts = oaAcceptOperation.GetDataTableInvoiceExpensesSharingItems();
                    // Emptying the table here means a new document holds only the expense rows
                    // sent in this request.
                    dts.Clear();

                    // Expense-sharing rows follow the same pattern as items: all rows are new on
                    // create, and only non-null fields are written.
                    if (acceptOperation.AcceptOperationInvoiceExpensesSharingItems.Count > 0)
                    {
                        // The shared counter i is reset to zero here, so reusing it after the item
                        // loop does not carry over its final value.
                        for (i = 0; i < acceptOperation.AcceptOperationInvoiceExpensesSharingItems.Count; i++)
                        {
                            System.Data.DataRow dr = dts.NewRow();
                            dts.Rows.Add(dr);
                            int index = dts.Rows.Count - 1;

                            // OA_EntriesID, ManagerialEntrySequenceNumber and the expense amount
                            // are the only columns written for a sharing row; other columns keep
                            // the defaults from NewRow.
                            if (acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].OA_EntriesID != null)
                            {
                                dts.Rows[index]["OA_EntriesID"] = acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].OA_EntriesID;
                            }

                            if (acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].ManagerialEntrySequenceNumber != null)
                            {
                                dts.Rows[index]["ManagerialEntrySequenceNumber"] = acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].ManagerialEntrySequenceNumber;
                            }

                            if (acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].ExpenseAmount != null)
                            {
                                dts.Rows[index]["Expense amount"] = acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].ExpenseAmount;
                            }
                        }
                    }

                    // When the caller does not say otherwise, accounting entries are generated, so
                    // leaving the flag out has the same effect as sending true.
                    if (acceptOperation.CreateAccountingEntries == null)
                    {
                        // The default is written back onto the request model itself, so the check
                        // just below sees true.
                        acceptOperation.CreateAccountingEntries = true;
                    }
                    // Comparing a nullable bool with true gives false for both false and null;
                    // null was replaced above, so only an explicit false skips the entries.
                    if (acceptOperation.CreateAccountingEntries == true)
                    {
                        //ENTRIES POST
                        System.Data.DataTable dte;
                        // Entries are cleared and then rebuilt from the items and expenses set
                        // above, so CreateTransactionEntries must run after both tables are
                        // filled.
                        dte = oaAcceptOperation.GetDataTableTransactionEntries();
                        // Clear empties the entry table, whatever it held, before new entries are
                        // built.
                        dte.Clear();
                        // A failure here returns the errors gathered on the connection without
                        // calling Update, so nothing of the new document is saved.
                        bo = oaAcceptOperation.CreateTransactionEntries();
                        // bo is false when entries could not be built; the errors are then read
                        // from the connection at once.
                        if (bo == false)
                        {
                            errorList = oawTools.CombineErrors(database, Tag);
                            // This early exit releases in the same order as the success path: the
                            // document object first, then the connection is closed, then disposed.
                            oaAcceptOperation.Dispose();
                            database.CloseDatabase();
                            database.Dispose();
                            // BadRequest sends status 400 with the error list serialized as JSON
                            // in the body.
                            return BadRequest(errorList);
                        }
                    }

                    // Update saves the header and every table; on success the new record's id and
                    // its id field name are returned, and on failure control drops to the shared
                    // error path below.
                    bo = oaAcceptOperation.Update();
                    // Only a true result from Update produces a 200; false continues past this
                    // block.
                    if (bo == true)
                    {
                        var itemToReturn = new OAWebAPI.Models.ReturnID();
                        // ID and IDFieldName are read after Update has run, so they reflect the
                        // object's state after saving.
                        itemToReturn.ID = oaAcceptOperation.ID;
                        itemToReturn.IDFieldName = oaAcceptOperation.IDFieldName;

                        // Resources are released before returning, so the connection does not
                        // outlive the request.
                        oaAcceptOperation.Dispose();
                        database.CloseDatabase();
                        database.Dispose();
                        // Ok sends status 200 with the ReturnID serialized as JSON.
                        return Ok(itemToReturn);
                    }
                    // With Update false, the object is released here and control passes to the
                    // shared exit, which gathers the errors from the connection and returns 400.
                    oaAcceptOperation.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast or a null item list, is recorded as an
                // error on the connection and reported through the same BadRequest path as other
                // failures.
                oawTools.AddError(database, -1, ex.Message, "", "", "AcceptOperationsController", "PostAcceptOperation", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Shared exit for every failure that did not return early: the collected errors are
            // returned and the object and the connection are always released.
            errorList = oawTools.CombineErrors(database, Tag);
            // If Connect failed, no document was ever prepared, yet the object created earlier is
            // released here all the same.
            oaAcceptOperation.Dispose();
            // CloseDatabase runs before Dispose, in the same order as on every other exit.
            database.CloseDatabase();
            database.Dispose();
            return BadRequest(errorList);
        }


        /// <summary>
        /// Changes an existing accept operation document identified by OA_TransactionsID. Header
        /// fields follow the same copy-when-present rule as POST, while item and expense-sharing
        /// rows are matched by id and then edited, deleted or appended. The tables are committed
        /// with AcceptChanges, entries are rebuilt unless turned off, and Update saves.
        /// ProducesResponseType documents only the 200 response for the API explorer; the 400
        /// responses below are still returned.
        /// </summary>
        [HttpPut]
        [ProducesResponseType(200)]
        public async Task<IActionResult> PutAcceptOperation(OAWebAPI.Models.AcceptOperationUpdate acceptOperation)
        {
            // The null here is replaced by a new instance before the try block starts.
            OA_BusinessObject.DataBase database = null;
            string AppName = "";
            string UserName = "";
            // Tag is filled by Connect and passed, together with the connection, to each
            // CombineErrors call in this method.
            string Tag = "";
            DateTime dt1 = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errorList = new List<OAWebAPI.Models.Error>();

            // Created ahead of the try for the same reason as in POST: the shared exit closes and
            // disposes it.
            database = new OA_BusinessObject.DataBase();
            // The document object is created up front, but it holds nothing from storage until Get
            // runs.
            OA_BusinessObject.AcceptOperation oaAcceptOperation = new OA_BusinessObject.AcceptOperation();
            OAWebAPI.Controllers.Tools oawTools = new OAWebAPI.Controllers.Tools();
            bool bo;

            OAWebAPI.Controllers.LogOn oawLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                // A false result from Connect skips all editing and goes straight to the shared
                // exit.
                if (oawLogOn.Connect(acceptOperation.Token, ref database, ref Tag))
                {
                    // The stored document is loaded first; every field below is then changed only
                    // when the request supplies a value, so a null in the request keeps the stored
                    // value.
                    bool Result = oaAcceptOperation.Get(acceptOperation.OA_TransactionsID, database, false);
                    // A failed Get returns at once, before any field is touched, with the errors
                    // gathered from the connection.
                    if (!Result)
                    {
                        errorList = oawTools.CombineErrors(database, Tag);
                        oaAcceptOperation.Dispose();
                        database.CloseDatabase();
                        database.Dispose();
                        return BadRequest(errorList);
                    }

                    // From here on, a null in the request means keep the stored value, whereas in
                    // POST a null means keep the AddNew default.
                    if (acceptOperation.CostCentreName != null)
                    {
                        oaAcceptOperation.CostCentreName = (string)acceptOperation.CostCentreName;
                    }
                    if (acceptOperation.OA_CostCentreID != null)
                    {
                        oaAcceptOperation.OA_CostCentreID = (int)acceptOperation.OA_CostCentreID;
                    }

                    // Currency and its id can be changed independently; sending only one leaves
                    // the other as stored.
                    if (acceptOperation.Currency != null)
                    {
                        oaAcceptOperation.Currency = (string)acceptOperation.Currency;
                    }
                    if (acceptOperation.OA_CurrenciesID != null)
                    {
                        oaAcceptOperation.OA_CurrenciesID = (int)acceptOperation.OA_CurrenciesID;
                    }

                    // Left null, IsRateFixed keeps its stored value, and the rate check below then
                    // uses that stored value.
                    if (acceptOperation.IsRateFixed != null)
                    {
                        oaAcceptOperation.IsRateFixed = (bool)acceptOperation.IsRateFixed;
                    }

                    // The rate is accepted only while the document's rate is fixed, and this check
                    // reads the document after IsRateFixed has been applied, so a request that
                    // sets IsRateFixed true and sends a rate in the same call gets that rate.
                    if ((acceptOperation.Rate != null) && (oaAcceptOperation.IsRateFixed == true))
                    {
                        // Example: a stored document with a fixed rate and a request holding only
                        // Rate 3.1 gets 3.1; if the stored rate is not fixed, the same request
                        // leaves the rate unchanged.
                        oaAcceptOperation.Rate = (double)acceptOperation.Rate;
                    }

                    if (acceptOperation.DocumentComment != null)
                    {
                        oaAcceptOperation.DocumentComment = (string)acceptOperation.DocumentComment;
                    }

                    if (acceptOperation.DocumentDate != null)
                    {
                        oaAcceptOperation.DocumentDate = (DateTime)acceptOperation.DocumentDate;
                    }

                    // DocumentNumber again maps to TransactionDocumentNumber.
                    if (acceptOperation.DocumentNumber != null)
                    {
                        oaAcceptOperation.TransactionDocumentNumber = (string)acceptOperation.DocumentNumber;
                    }

                    // DueDate is the one header field where null is not "leave unchanged": leaving
                    // it out of the request clears the stored due date.
                    if (acceptOperation.DueDate != null)
                    {
                        oaAcceptOperation.DueDate = (DateTime)acceptOperation.DueDate;
                    }
                    else
                    {
                        // This is set whenever DueDate is missing, so a caller who wants to keep
                        // the stored due date has to send it again.
                        oaAcceptOperation.IsDueDateNULL = true;
                    }

                    // The four account codes and their ids below follow the keep-when-null rule
                    // like the other header fields.
                    if (acceptOperation.IncomesAccountForFreeAccept != null)
                    {
                        oaAcceptOperation.IncomesAccountForFreeAccept = (string)acceptOperation.IncomesAccountForFreeAccept;
                    }

                    if (acceptOperation.ParentAccountForSeller != null)
                    {
                        oaAcceptOperation.ParentAccountForSeller = (string)acceptOperation.ParentAccountForSeller;
                    }

                    if (acceptOperation.PayedExciseAccount != null)
                    {
                        oaAcceptOperation.PayedExciseAccount = (string)acceptOperation.PayedExciseAccount;
                    }

                    if (acceptOperation.PayedVATAccount != null)
                    {
                        oaAcceptOperation.PayedVATAccount = (string)acceptOperation.PayedVATAccount;
                    }

                    if (acceptOperation.OA_IncomesAccountForFreeAcceptID != null)
                    {
                        oaAcceptOperation.OA_IncomesAccountForFreeAcceptID = (int)acceptOperation.OA_IncomesAccountForFreeAcceptID;
                    }

                    if (acceptOperation.OA_ParentAccountForSellerID != null)
                    {
                        oaAcceptOperation.OA_ParentAccountForSellerID = (int)acceptOperation.OA_ParentAccountForSellerID;
                    }

                    if (acceptOperation.OA_PayedExciseAccountID != null)
                    {
                        oaAcceptOperation.OA_PayedExciseAccountID = (int)acceptOperation.OA_PayedExciseAccountID;
                    }

                    if (acceptOperation.OA_PayedVATAccountID != null)
                    {
                        oaAcceptOperation.OA_PayedVATAccountID = (int)acceptOperation.OA_PayedVATAccountID;
                    }

                    // The receiver and RS_ fields are updated the same way as in POST, each only
                    // when present.
                    if (acceptOperation.ReceiverAddressesID != null)
                    {
                        oaAcceptOperation.ReceiverAddressesID = (int)acceptOperation.ReceiverAddressesID;
                    }

                    if (acceptOperation.ReceiverAddress != null)
                    {
                        oaAcceptOperation.ReceiverAddress = (string)acceptOperation.ReceiverAddress;
                    }

                    if (acceptOperation.RS_TaxDocument_ID != null)
                    {
                        oaAcceptOperation.RS_TaxDocument_ID = (int)acceptOperation.RS_TaxDocument_ID;
                    }

                    if (acceptOperation.RS_TaxDocument_Number != null)
                    {
                        oaAcceptOperation.RS_TaxDocument_Number = acceptOperation.RS_TaxDocument_Number;
                    }

                    if (acceptOperation.RS_VAT_ID != null)
                    {
                        oaAcceptOperation.RS_VAT_ID = (int)acceptOperation.RS_VAT_ID;
                    }

                    if (acceptOperation.RS_VAT_Number != null)
                    {
                        oaAcceptOperation.RS_VAT_Number = acceptOperation.RS_VAT_Number;
                    }

                    if (acceptOperation.RS_Waybill_ID != null)
                    {
                        oaAcceptOperation.RS_Waybill_ID = (int)acceptOperation.RS_Waybill_ID;
                    }

                    if (acceptOperation.RS_Waybill_Number != null)
                    {
                        oaAcceptOperation.RS_Waybill_Number = (string)acceptOperation.RS_Waybill_Number;
                    }

                    if (acceptOperation.SellerCode != null)
                    {
                        oaAcceptOperation.SellerCode = (string)acceptOperation.SellerCode;
                    }

                    if (acceptOperation.SellerID != null)
                    {
                        oaAcceptOperation.SellerID = (int)acceptOperation.SellerID;
                    }

                    // Status and OA_StatusID can be changed on an existing document the same way
                    // as on a new one.
                    if (acceptOperation.Status != null)
                    {
                        oaAcceptOperation.Status = acceptOperation.Status;
                    }

                    if (acceptOperation.OA_StatusID != null)
                    {
                        oaAcceptOperation.OA_StatusID = (int)acceptOperation.OA_StatusID;
                    }

                    // Supplier code, id and address can each be replaced separately; sending a new
                    // SupplierID without a new SupplierAddressID keeps the stored address id.
                    if (acceptOperation.SupplierCode != null)
                    {
                        oaAcceptOperation.SupplierCode = (string)acceptOperation.SupplierCode;
                    }

                    if (acceptOperation.SupplierID != null)
                    {
                        oaAcceptOperation.SupplierID = (int)acceptOperation.SupplierID;
                    }

                    if (acceptOperation.SupplierAddressID != null)
                    {
                        oaAcceptOperation.SupplierAddressID = (int)acceptOperation.SupplierAddressID;
                    }

                    if (acceptOperation.SupplierAddress != null)
                    {
                        oaAcceptOperation.SupplierAddress = (string)acceptOperation.SupplierAddress;
                    }

                    //ITEM POST
                    System.Data.DataTable dtt;
                    // Update keeps the stored item rows unless ClearItems is true, so each
                    // incoming item either edits, deletes or appends a row; with ClearItems set
                    // every incoming item is treated as a new row even if it carries an id, and
                    // the id lookup would then fail.
                    dtt = oaAcceptOperation.GetDataTableItems();
                    // Only an explicit true clears the table; false or a missing flag keeps the
                    // loaded rows.
                    if (acceptOperation.ClearItems == true)
                    {
                        // Clear drops the rows outright rather than marking them deleted, so the
                        // rows loaded by Get are gone from the table at once.
                        dtt.Clear();
                    }

                    // The list must be present even when no items change; an empty list leaves the
                    // table exactly as it was loaded or cleared.
                    if (acceptOperation.AcceptOperationItems.Count > 0)
                    {
                        // Both branches in the loop assign index before any field is written, so
                        // this starting value is never read.
                        int index = dtt.Rows.Count - 1;
                        for (int i = 0; i < acceptOperation.AcceptOperationItems.Count; i++)
                        {
                            // An item with no OA_ManagerialEntriesID, or one that reads as zero,
                            // is added as a new row; any other value must match an existing row by
                            // that column or the whole request is rejected before anything is
                            // saved.
                            int id = OAWebAPI.Controllers.Tools.GetIntValue(acceptOperation.AcceptOperationItems[i].OA_ManagerialEntriesID.ToString());
                            // Zero signals a new row. Example: items with ids 0, 0 and 57 add two
                            // rows and then edit the row whose OA_ManagerialEntriesID is 57.
                            if (id == 0)
                            {
                                // A new row gets only the fields this item sends; its
                                // OA_ManagerialEntriesID is not set here.
                                System.Data.DataRow datarow = dtt.NewRow();
                                dtt.Rows.Add(datarow);
                                index = dtt.Rows.Count - 1;
                            }
                            else
                            {
                                // The search runs over rows already in the table, including rows
                                // appended earlier in this same loop, so two items with the same
                                // nonzero id both land on one row and the later one wins field by
                                // field.
                                index = OAWebAPI.Controllers.Tools.FindInDataTable(dtt, "OA_ManagerialEntriesID", id.ToString(), 0, false);
                                // FindInDataTable returns -1 when no row has the id; any other
                                // result is used as a row index.
                                if (index == -1)
                                {
                                    // A missing row aborts the call with this error and returns
                                    // early, so earlier items in the request that were already
                                    // applied to the table are never saved.
                                    oawTools.AddError(database, -1, "OA_ManagerialEntriesID=" + id.ToString() + " not found in Items list!  AcceptOperation (OA_TransactionsID=" + acceptOperation.OA_TransactionsID.ToString() + ").", "", "", "AcceptOperationController", "Putitem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                                    // The error just added is combined with anything else on the
                                    // connection under Tag before the early return.
                                    errorList = oawTools.CombineErrors(database, Tag);
                                    // This early exit releases the object and the connection in
                                    // the same order as every other exit.
                                    oaAcceptOperation.Dispose();
                                    database.CloseDatabase();
                                    database.Dispose();
                                    return BadRequest(errorList);
                                }
                                // DeleteRow only takes effect for rows found by id; a new row with
                                // DeleteRow set is still added, because this branch is never
                                // reached when the id is zero.
                                if (OAWebAPI.Controllers.Tools.GetBooleanValue(acceptOperation.AcceptOperationItems[i].DeleteRow.ToString()) == true)
                                {
                                    // Delete marks an existing row as deleted and a row added in
                                    // this request is removed at once; either way the remaining
                                    // fields of this item are skipped.
                                    dtt.Rows[index].Delete();
                                    // continue also keeps the field copies below from writing to
                                    // the row: setting a value on a row in the Deleted state
                                    // throws DeletedRowInaccessibleException, and for a row
                                    // removed outright the same index would now point at a
                                    // different row.
                                    continue;
                                }
                            }
                            // For a row found by id, only the fields the request sends overwrite
                            // the loaded values; a null leaves the cell as it was, so this path
                            // cannot blank out a field.
                            if (acceptOperation.AcceptOperationItems[i].Code != null)
                            {
                                dtt.Rows[index]["Code"] = acceptOperation.AcceptOperationItems[i].Code;
                            }

                            if (acceptOperation.AcceptOperationItems[i].OA_ItemsID != null)
                            {
                                dtt.Rows[index]["OA_ItemsID"] = acceptOperation.AcceptOperationItems[i].OA_ItemsID;
                            }

                            // Quantity, Price and Amount are updated independently; changing
                            // Quantity alone does not recompute Amount in this method.
                            if (acceptOperation.AcceptOperationItems[i].Quantity != null)
                            {
                                dtt.Rows[index]["Quantity"] = acceptOperation.AcceptOperationItems[i].Quantity;
                            }

                            if (acceptOperation.AcceptOperationItems[i].Unit != null)
                            {
                                dtt.Rows[index]["Unit"] = acceptOperation.AcceptOperationItems[i].Unit;
                            }

                            if (acceptOperation.AcceptOperationItems[i].OA_StockUnitsID != null)
                            {
                                dtt.Rows[index]["OA_StockUnitsID"] = acceptOperation.AcceptOperationItems[i].OA_StockUnitsID;
                            }

                            if (acceptOperation.AcceptOperationItems[i].Price != null)
                            {
                                dtt.Rows[index]["Price"] = acceptOperation.AcceptOperationItems[i].Price;
                            }

                            if (acceptOperation.AcceptOperationItems[i].Amount != null)
                            {
                                dtt.Rows[index]["Amount"] = acceptOperation.AcceptOperationItems[i].Amount;
                            }

                            if (acceptOperation.AcceptOperationItems[i].VATRate != null)
                            {
                                dtt.Rows[index]["VATRate"] = acceptOperation.AcceptOperationItems[i].VATRate;
                            }

                            if (acceptOperation.AcceptOperationItems[i].VAT != null)
                            {
                                dtt.Rows[index]["VAT"] = acceptOperation.AcceptOperationItems[i].VAT;
                            }

                            if (acceptOperation.AcceptOperationItems[i].ExciseRate != null)
                            {
                                dtt.Rows[index]["ExciseRate"] = acceptOperation.AcceptOperationItems[i].ExciseRate;
                            }

                            if (acceptOperation.AcceptOperationItems[i].Excise != null)
                            {
                                dtt.Rows[index]["Excise"] = acceptOperation.AcceptOperationItems[i].Excise;
                            }

                            // These column names contain spaces, as in POST, and must be spelled
                            // exactly as the table defines them.
                            if (acceptOperation.AcceptOperationItems[i].QuantityInRegisterUnit != null)
                            {
                                dtt.Rows[index]["Quantity in register unit"] = acceptOperation.AcceptOperationItems[i].QuantityInRegisterUnit;
                            }

                            if (acceptOperation.AcceptOperationItems[i].SupplierItemCode != null)
                            {
                                dtt.Rows[index]["Supplier item code"] = acceptOperation.AcceptOperationItems[i].SupplierItemCode;
                            }

                            if (acceptOperation.AcceptOperationItems[i].SupplierItemName != null)
                            {
                                dtt.Rows[index]["Supplier item name"] = acceptOperation.AcceptOperationItems[i].SupplierItemName;
                            }

                            if (acceptOperation.AcceptOperationItems[i].SupplierItemUnit != null)
                            {
                                dtt.Rows[index]["Supplier item unit"] = acceptOperation.AcceptOperationItems[i].SupplierItemUnit;
                            }

                            if (acceptOperation.AcceptOperationItems[i].IsInvoiceExpense != null)
                            {
                                dtt.Rows[index]["Is invoice expense"] = acceptOperation.AcceptOperationItems[i].IsInvoiceExpense;
                            }

                            if (acceptOperation.AcceptOperationItems[i].RegisterParentAccount != null)
                            {
                                dtt.Rows[index]["Register parent account"] = acceptOperation.AcceptOperationItems[i].RegisterParentAccount;
                            }

                            if (acceptOperation.AcceptOperationItems[i].SupplierItemVATType != null)
                            {
                                dtt.Rows[index]["Supplier item VAT type"] = acceptOperation.AcceptOperationItems[i].SupplierItemVATType;
                            }

                            if (acceptOperation.AcceptOperationItems[i].FreeAccept != null)
                            {
                                dtt.Rows[index]["Free accept"] = acceptOperation.AcceptOperationItems[i].FreeAccept;
                            }

                            // The per-row cost centre can be edited by name, by id or both,
                            // separately from the header cost centre.
                            if (acceptOperation.AcceptOperationItems[i].CostCentre != null)
                            {
                                dtt.Rows[index]["Cost centre"] = acceptOperation.AcceptOperationItems[i].CostCentre;
                            }

                            if (acceptOperation.AcceptOperationItems[i].OA_CostCentreID != null)
                            {
                                dtt.Rows[index]["OA_CostCentreID"] = acceptOperation.AcceptOperationItems[i].OA_CostCentreID;
                            }

                            if (acceptOperation.AcceptOperationItems[i].Comment != null)
                            {
                                dtt.Rows[index]["Comment"] = acceptOperation.AcceptOperationItems[i].Comment;
                            }
                        }
                    }

                    //INVOICE EXPENSES SHARING POST
                    System.Data.DataTable dts;
                    // The expense-sharing table is taken from the loaded document and edited under
                    // the same rules as the item table.
                    dts = oaAcceptOperation.GetDataTableInvoiceExpensesSharingItems();
                    // ClearInvExpenses works like ClearItems but for this table only; the two
                    // flags are independent.
                    if (acceptOperation.ClearInvExpenses == true)
                    {
                        dts.Clear();
                    }

                    // As with items, the list must be present, and an empty list leaves the
                    // expense rows as they are.
                    if (acceptOperation.AcceptOperationInvoiceExpensesSharingItems.Count > 0)
                    {
                        // This starting index is taken from the items table, not the expense
                        // table, but it is always overwritten inside the loop before any field is
                        // written.
                        int index = dtt.Rows.Count - 1;
                        // The loop variable is declared here, separate from the one in the item
                        // loop.
                        for (int i = 0; i < acceptOperation.AcceptOperationInvoiceExpensesSharingItems.Count; i++)
                        {
                            // Expense-sharing rows follow the same rule as items: a zero or
                            // missing OA_InvoiceExpensesItemsID appends a row, a nonzero one must
                            // already exist in the table or the call fails.
                            int id = OAWebAPI.Controllers.Tools.GetIntValue(acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].OA_InvoiceExpensesItemsID.ToString());
                            // Example: rows with ids 0 and 12 append one new row and edit the
                            // loaded row whose OA_InvoiceExpensesItemsID is 12.
                            if (id == 0)
                            {
                                System.Data.DataRow datarow = dts.NewRow();
                                dts.Rows.Add(datarow);
                                // The new row's own OA_InvoiceExpensesItemsID is left unset here,
                                // just as it is for a new item row.
                                index = dts.Rows.Count - 1;
                            }
                            else
                            {
                                // The search runs over the expense table only, so an expense id is
                                // never matched against item rows.
                                index = OAWebAPI.Controllers.Tools.FindInDataTable(dts, "OA_InvoiceExpensesItemsID", id.ToString(), 0, false);
                                // Not finding the id ends the whole request, even if item rows
                                // were already edited above.
                                if (index == -1)
                                {
                                    // The message names the missing expense id and the document
                                    // id, so the caller can see which row was rejected.
                                    oawTools.AddError(database, -1, "OA_InvoiceExpensesItemsID=" + id.ToString() + " not found in Invoice expenses sharing list!  AcceptOperation (OA_TransactionsID=" + acceptOperation.OA_TransactionsID.ToString() + ").", "", "", "AcceptOperationController", "PutInvoiceExpenses", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                                    errorList = oawTools.CombineErrors(database, Tag);
                                    oaAcceptOperation.Dispose();
                                    database.CloseDatabase();
                                    database.Dispose();
                                    return BadRequest(errorList);
                                }
                                // Only rows that already exist can be deleted this way; the flag
                                // is ignored for new rows.
                                if (OAWebAPI.Controllers.Tools.GetBooleanValue(acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].DeleteRow.ToString()) == true)
                                {
                                    // A loaded row stays in place marked Deleted until
                                    // AcceptChanges drops it, so indices of the other loaded rows
                                    // do not shift here.
                                    dts.Rows[index].Delete();
                                    // Skipping the field copies keeps them off the deleted row.
                                    continue;
                                }
                            }
                            // For an edited expense row, only the non-null values below replace
                            // what was loaded.
                            if (acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].OA_EntriesID != null)
                            {
                                dts.Rows[index]["OA_EntriesID"] = acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].OA_EntriesID;
                            }

                            if (acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].ManagerialEntrySequenceNumber != null)
                            {
                                dts.Rows[index]["ManagerialEntrySequenceNumber"] = acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].ManagerialEntrySequenceNumber;
                            }

                            if (acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].ExpenseAmount != null)
                            {
                                dts.Rows[index]["Expense amount"] = acceptOperation.AcceptOperationInvoiceExpensesSharingItems[i].ExpenseAmount;
                            }
                        }
                    }

                    // AcceptChanges commits the edits made above, so deleted rows are dropped from
                    // the tables and added or changed rows are marked unchanged before entries are
                    // built and Update runs; moving this after Update could change what Update
                    // sees as modified.
                    dtt.AcceptChanges();
                    // After this call the tables no longer keep their original row versions, so
                    // RejectChanges could not bring back the rows loaded by Get.
                    dts.AcceptChanges();

                    // A missing CreateAccountingEntries means true, so entries are rebuilt on
                    // every update unless the caller sends false explicitly.
                    if (acceptOperation.CreateAccountingEntries == null)
                    {
                        // As in POST, the default is written onto the request model so that the
                        // test below sees true.
                        acceptOperation.CreateAccountingEntries = true;
                    }
                    // Sending false keeps the stored entries as they are, since the entry table is
                    // then neither cleared nor rebuilt here.
                    if (acceptOperation.CreateAccountingEntries == true)
                    {
                        //ENTRIES POST
                        System.Data.DataTable dte;
                        // The entry table is fetched only when entries are to be rebuilt.
                        dte = oaAcceptOperation.GetDataTableTransactionEntries();
                        // Existing entry rows are cleared before CreateTransactionEntries rebuilds
                        // them from the current items, so entries never pile up across updates.
                        dte.Clear();
                        // If entries cannot be built the call stops here and Update is never
                        // reached, so the document is left unchanged in storage.
                        bo = oaAcceptOperation.CreateTransactionEntries();
                        // The errors are read from the connection and returned before the object
                        // is disposed.
                        if (bo == false)
                        {
                            errorList = oawTools.CombineErrors(database, Tag);
                            oaAcceptOperation.Dispose();
                            database.CloseDatabase();
                            database.Dispose();
                            return BadRequest(errorList);
                        }
                    }

                    // Update is reached only after both tables are committed and, when requested,
                    // the entries are rebuilt; a false result falls through to the shared exit.
                    bo = oaAcceptOperation.Update();
                    if (bo == true)
                    {
                        var itemToReturn = new OAWebAPI.Models.ReturnID();
                        // The ID is read back from the object after saving, so the response names
                        // the document that was changed.
                        itemToReturn.ID = oaAcceptOperation.ID;
                        itemToReturn.IDFieldName = oaAcceptOperation.IDFieldName;
                        oaAcceptOperation.Dispose();
                        database.CloseDatabase();
                        database.Dispose();
                        return Ok(itemToReturn);
                    }
                    // A false Update releases the object here; the connection is closed at the
                    // shared exit below.
                    oaAcceptOperation.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The method name passed to AddError tells errors thrown during PUT apart from
                // those raised by the POST and DELETE handlers.
                oawTools.AddError(database, -1, ex.Message, "", "", "AcceptOperationsController", "PutAcceptOperation", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Shared exit for a failed Connect, a false Update or a caught exception; errors from
            // all of these are gathered from the connection the same way.
            errorList = oawTools.CombineErrors(database, Tag);
            oaAcceptOperation.Dispose();
            database.CloseDatabase();
            database.Dispose();
            return BadRequest(errorList);
        }


        /// <summary>
        /// Removes the accept operation document whose OA_TransactionsID the request carries, after
        /// connecting with the request token. Success answers 200 with a ReturnID, and any failure
        /// answers 400 with the collected errors.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteAcceptOperation(OAWebAPI.Models.AcceptOperationDelete acceptOperation)
        {
            // As in PUT, the null is replaced by a new connection object before the try block.
            OA_BusinessObject.DataBase database = null;
            string AppName = "";
            string UserName = "";
            string Tag = "";
            DateTime dt1 = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errorList = new List<OAWebAPI.Models.Error>();

            database = new OA_BusinessObject.DataBase();
            // Only AddError and CombineErrors are needed here, since no rows are edited.
            OAWebAPI.Controllers.Tools oawTools = new OAWebAPI.Controllers.Tools();
            bool bo;

            OAWebAPI.Controllers.LogOn oawLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                // A false Connect skips the delete and leads straight to the shared exit.
                if (oawLogOn.Connect(acceptOperation.Token, ref database, ref Tag))
                {
                    // The document object exists only inside this block, so it is created only
                    // after a successful Connect.
                    OA_BusinessObject.AcceptOperation oaAcceptOperation = new OA_BusinessObject.AcceptOperation();

                    // Delete works straight from the id and does not load the document first; a
                    // false result falls through to the error path, which returns the errors
                    // recorded under Tag.
                    bo = oaAcceptOperation.Delete(acceptOperation.OA_TransactionsID, database, false);
                    // Only a true result from Delete produces a 200.
                    if (bo == true)
                    {
                        var itemToReturn = new OAWebAPI.Models.ReturnID();
                        // On success the response carries the id and id field name as the business
                        // object reports them after Delete.
                        itemToReturn.ID = oaAcceptOperation.ID;
                        itemToReturn.IDFieldName = oaAcceptOperation.IDFieldName;

                        // The object and the connection are released before the response is sent,
                        // in the same order as in the other handlers.
                        oaAcceptOperation.Dispose();
                        database.CloseDatabase();
                        database.Dispose();
                        return Ok(itemToReturn);
                    }
                    // On a false Delete the object is released here, while it is still in scope;
                    // the connection is closed at the shared exit.
                    oaAcceptOperation.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The catch records the exception message against the connection under this
                // method's name.
                oawTools.AddError(database, -1, ex.Message, "", "", "AcceptOperationsController", "DeleteAcceptOperation", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This exit does not dispose the document object, because that object is created only
            // inside the try block.
            errorList = oawTools.CombineErrors(database, Tag);
            // The connection is closed and disposed on every failure path, whether or not Connect
            // succeeded.
            database.CloseDatabase();
            database.Dispose();
            // BadRequest answers 400 with the error list as the JSON body.
            return BadRequest(errorList);
        }
    }
}
