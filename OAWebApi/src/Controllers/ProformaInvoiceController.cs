/*
 * Provides create, update and delete endpoints for proforma invoices, and every request body
 * carries a token. Each action follows the same path. It builds a DataBase, lets LogOn.Connect
 * prepare it from the token, and drives a ProformaInvoices object against it. On success it closes
 * and disposes the database and returns a ReturnID holding the record's ID and the name of its ID
 * field. Any failure falls through to Tools.CombineErrors, which builds the error list from DB and
 * ErrorText for a 400 response; this covers Connect returning false, Get, Update or Delete
 * returning false, and exceptions caught and recorded with Tools.AddError. Request fields that are
 * null leave the matching invoice value as it is, so a caller sends only what it wants set.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;
using Newtonsoft.Json;
using OAWebAPI.Controllers;
using System.Data;
using OA_BusinessObject;
using System.Text.Json;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/ProformaInvoice from the controller name, and the three actions
    /// are told apart only by their HTTP verb.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class ProformaInvoiceController : ControllerBase
    {
        private readonly ILogger<ProformaInvoiceController> _logger;

        public ProformaInvoiceController(ILogger<ProformaInvoiceController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// Creates a new invoice. AddNew binds M to DB as a fresh record, header fields are copied
        /// when present, the item table is refilled with one row per request item, and Update saves
        /// everything. Returns 200 with the new ID or 400 with the collected errors.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostProformaInvoice(OAWebAPI.Models.ProformaInvoiceInputAdd proformaInvoice)
        {
            DataBase DB;
            string AppURL = "";
            string AssemblyName = "";
            string ErrorText = "";
            int LogOnResult = 0;
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            Tools t = new Tools();
            LogOn l = new LogOn();

            try
            {
                // Connect uses the token to set up DB through the ref parameter. When it returns
                // false, no invoice is touched and control drops to the shared error exit with
                // whatever Connect left in ErrorText.
                if (l.Connect(proformaInvoice.Token, ref DB, ref ErrorText))
                {
                    bool UpdateResult;
                    DataRow item;

                    ProformaInvoices M = new ProformaInvoices();
                    // AddNew runs before any property is assigned, so the assignments below land
                    // on a new record bound to DB.
                    M.AddNew(DB);

                    // Each name/ID pair (cost centre, currency, status, receiver, sale price type)
                    // is copied on its own, so a request may set either half, both or neither.
                    if (proformaInvoice.CostCentreName != null) { M.CostCentreName = proformaInvoice.CostCentreName; }
                    if (proformaInvoice.OA_CostCentreID != null) { M.OA_CostCentreID = proformaInvoice.OA_CostCentreID.Value; }

                    if (proformaInvoice.Currency != null) { M.Currency = proformaInvoice.Currency; }
                    if (proformaInvoice.OA_CurrenciesID != null) { M.OA_CurrenciesID = proformaInvoice.OA_CurrenciesID.Value; }

                    if (proformaInvoice.IsRateFixed != null) { M.IsRateFixed = proformaInvoice.IsRateFixed.Value; }
                    // Rate is applied only when M.IsRateFixed is true after the line above. A rate
                    // sent while the flag is false or unset is dropped. The decimal is narrowed to
                    // double, so 1.2345m is stored as 1.2345.
                    if (proformaInvoice.Rate != null && M.IsRateFixed == true) { M.Rate = (double)proformaInvoice.Rate.Value; }

                    if (proformaInvoice.DocumentComment != null) { M.DocumentComment = proformaInvoice.DocumentComment; }
                    if (proformaInvoice.DocumentDate != null) { M.DocumentDate = proformaInvoice.DocumentDate.Value; }
                    // DocumentNumber from the request is stored in M.TransactionDocumentNumber.
                    if (proformaInvoice.DocumentNumber != null) { M.TransactionDocumentNumber = proformaInvoice.DocumentNumber; }

                    if (proformaInvoice.Status != null) { M.Status = proformaInvoice.Status; }
                    if (proformaInvoice.OA_StatusID != null) { M.OA_StatusID = proformaInvoice.OA_StatusID.Value; }

                    if (proformaInvoice.ReceiverCode != null) { M.ReceiverCode = proformaInvoice.ReceiverCode; }
                    if (proformaInvoice.ReceiverID != null) { M.ReceiverID = proformaInvoice.ReceiverID.Value; }
                    if (proformaInvoice.ReceiverAddress != null) { M.ReceiverAddress = proformaInvoice.ReceiverAddress; }
                    if (proformaInvoice.ReceiverBankAccount != null) { M.ReceiverBankAccount = proformaInvoice.ReceiverBankAccount; }
                    if (proformaInvoice.ReceiverBankCode != null) { M.ReceiverBankCode = proformaInvoice.ReceiverBankCode; }
                    if (proformaInvoice.ReceiverBankID != null) { M.ReceiverBankID = proformaInvoice.ReceiverBankID.Value; }

                    if (proformaInvoice.SalePriceType != null) { M.SalePriceType = proformaInvoice.SalePriceType; }
                    if (proformaInvoice.OA_SalePriceTypesID != null) { M.OA_SalePriceTypesID = proformaInvoice.OA_SalePriceTypesID.Value; }

                    if (proformaInvoice.SupplierCode != null) { M.SupplierCode = proformaInvoice.SupplierCode; }
                    if (proformaInvoice.SupplierAddress != null) { M.SupplierAddress = proformaInvoice.SupplierAddress; }
                    if (proformaInvoice.SupplierBankAccount != null) { M.SupplierBankAccount = proformaInvoice.SupplierBankAccount; }
                    if (proformaInvoice.SupplierBankCode != null) { M.SupplierBankCode = proformaInvoice.SupplierBankCode; }
                    if (proformaInvoice.SupplierBankID != null) { M.SupplierBankID = proformaInvoice.SupplierBankID.Value; }
                    if (proformaInvoice.SupplierBankName != null) { M.SupplierBankName = proformaInvoice.SupplierBankName; }

                    // Item rows are written straight into the table returned here, and the table
                    // is not handed back to M before Update.
                    DataTable Items = M.GetDataTableItems();

                    // Clearing first means a new invoice holds exactly the items sent in this
                    // request.
                    Items.Clear();
                    // If ProformaInvoiceItems is null, reading Count throws and the catch below
                    // reports it as a 400.
                    if (proformaInvoice.ProformaInvoiceItems.Count > 0)
                    {
                        for (int i = 0; i < proformaInvoice.ProformaInvoiceItems.Count; i++)
                        {
                            // The row is added before its values are set, so Row is always the
                            // last index. With three items the loop fills rows 0, 1 and 2.
                            item = Items.NewRow();
                            Items.Rows.Add(item);
                            int Row = Items.Rows.Count - 1;

                            // Only non-null item fields are written. Any column left unset keeps
                            // the default that NewRow took from the table schema.
                            if (proformaInvoice.ProformaInvoiceItems[i].Code != null) { Items.Rows[Row]["Code"] = proformaInvoice.ProformaInvoiceItems[i].Code; }
                            if (proformaInvoice.ProformaInvoiceItems[i].OA_ItemsID != null) { Items.Rows[Row]["OA_ItemsID"] = proformaInvoice.ProformaInvoiceItems[i].OA_ItemsID; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Quantity != null) { Items.Rows[Row]["Quantity"] = proformaInvoice.ProformaInvoiceItems[i].Quantity; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Unit != null) { Items.Rows[Row]["Unit"] = proformaInvoice.ProformaInvoiceItems[i].Unit; }
                            if (proformaInvoice.ProformaInvoiceItems[i].OA_StockUnitsID != null) { Items.Rows[Row]["OA_StockUnitsID"] = proformaInvoice.ProformaInvoiceItems[i].OA_StockUnitsID; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Price != null) { Items.Rows[Row]["Price"] = proformaInvoice.ProformaInvoiceItems[i].Price; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Amount != null) { Items.Rows[Row]["Amount"] = proformaInvoice.ProformaInvoiceItems[i].Amount; }
                            if (proformaInvoice.ProformaInvoiceItems[i].VATRate != null) { Items.Rows[Row]["VATRate"] = proformaInvoice.ProformaInvoiceItems[i].VATRate; }
                            if (proformaInvoice.ProformaInvoiceItems[i].VAT != null) { Items.Rows[Row]["VAT"] = proformaInvoice.ProformaInvoiceItems[i].VAT; }
                            if (proformaInvoice.ProformaInvoiceItems[i].ExciseRate != null) { Items.Rows[Row]["ExciseRate"] = proformaInvoice.ProformaInvoiceItems[i].ExciseRate; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Excise != null) { Items.Rows[Row]["Excise"] = proformaInvoice.ProformaInvoiceItems[i].Excise; }
                            // Some column names contain spaces ("Quantity in register unit", "Cost
                            // centre") and must match the table schema exactly.
                            if (proformaInvoice.ProformaInvoiceItems[i].QuantityInRegisterUnit != null) { Items.Rows[Row]["Quantity in register unit"] = proformaInvoice.ProformaInvoiceItems[i].QuantityInRegisterUnit; }
                            if (proformaInvoice.ProformaInvoiceItems[i].CostCentre != null) { Items.Rows[Row]["Cost centre"] = proformaInvoice.ProformaInvoiceItems[i].CostCentre; }
                            if (proformaInvoice.ProformaInvoiceItems[i].OA_CostCentreID != null) { Items.Rows[Row]["OA_CostCentreID"] = proformaInvoice.ProformaInvoiceItems[i].OA_CostCentreID; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Comment != null) { Items.Rows[Row]["Comment"] = proformaInvoice.ProformaInvoiceItems[i].Comment; }

                        }
                    }

                    // Update saves the header and the items together. A false result sends control
                    // to the shared error exit below.
                    UpdateResult = M.Update();
                    if (UpdateResult)
                    {
                        // ID and IDFieldName are read after Update, so they describe the saved
                        // record.
                        ReturnID ID = new ReturnID();
                        ID.ID = M.ID;
                        ID.IDFieldName = M.IDFieldName;

                        // The success path releases M and the database itself, because the shared
                        // cleanup below runs only on failure.
                        M.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ID);
                    }
                    else
                    {
                        M.Dispose();
                    }
                }

            }
            catch (Exception exc)
            {
                // The exception message is recorded against DB so that CombineErrors below returns
                // it along with any other errors.
                t.AddError(DB, -1, exc.Message, "", "", "ProformaInvoicesController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            // This is the shared failure exit. It is reached when Connect fails, when Update
            // returns false, or after an exception.
            Errors = t.CombineErrors(DB, ErrorText);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);
        }

        /// <summary>
        /// Updates the invoice identified by OA_TransactionsID. It loads the invoice with Get,
        /// applies the non-null header fields, edits the items row by row, then saves with Update.
        /// Items without an OA_ManagerialEntriesID are appended. Items with one are matched to an
        /// existing row and then either changed or, when DeleteRow is true, deleted.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutProformaInvoice(OAWebAPI.Models.ProformaInvoiceInputUpdate proformaInvoice)
        {
            DataBase DB;
            string AppURL = "";
            string AssemblyName = "";
            string ErrorText = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            Tools t = new Tools();
            LogOn l = new LogOn();

            try
            {
                if (l.Connect(proformaInvoice.Token, ref DB, ref ErrorText))
                {
                    ProformaInvoices M = new ProformaInvoices();
                    // Get loads the stored invoice into M, so header fields not sent below keep
                    // their saved values.
                    bool SelectResult = M.Get(proformaInvoice.OA_TransactionsID, DB, false);

                    bool UpdateResult;
                    DataRow item;

                    // When the invoice cannot be loaded, the method returns 400 at once and does
                    // its own cleanup instead of using the shared exit.
                    if (SelectResult == false)
                    {
                        Errors = t.CombineErrors(DB, ErrorText);

                        M.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return BadRequest(Errors);
                    }


                    if (proformaInvoice.CostCentreName != null) { M.CostCentreName = proformaInvoice.CostCentreName; }
                    if (proformaInvoice.OA_CostCentreID != null) { M.OA_CostCentreID = proformaInvoice.OA_CostCentreID.Value; }

                    if (proformaInvoice.Currency != null) { M.Currency = proformaInvoice.Currency; }
                    if (proformaInvoice.OA_CurrenciesID != null) { M.OA_CurrenciesID = proformaInvoice.OA_CurrenciesID.Value; }

                    if (proformaInvoice.IsRateFixed != null) { M.IsRateFixed = proformaInvoice.IsRateFixed.Value; }
                    // Because M was loaded, a stored IsRateFixed of true lets a Rate through even
                    // when the request omits IsRateFixed.
                    if (proformaInvoice.Rate != null && M.IsRateFixed == true) { M.Rate = (double)proformaInvoice.Rate.Value; }

                    if (proformaInvoice.DocumentComment != null) { M.DocumentComment = proformaInvoice.DocumentComment; }
                    if (proformaInvoice.DocumentDate != null) { M.DocumentDate = proformaInvoice.DocumentDate.Value; }
                    if (proformaInvoice.DocumentNumber != null) { M.TransactionDocumentNumber = proformaInvoice.DocumentNumber; }

                    if (proformaInvoice.Status != null) { M.Status = proformaInvoice.Status; }
                    if (proformaInvoice.OA_StatusID != null) { M.OA_StatusID = proformaInvoice.OA_StatusID.Value; }

                    if (proformaInvoice.ReceiverAddress != null) { M.ReceiverAddress = proformaInvoice.ReceiverAddress; }
                    if (proformaInvoice.ReceiverBankAccount != null) { M.ReceiverBankAccount = proformaInvoice.ReceiverBankAccount; }
                    if (proformaInvoice.ReceiverBankCode != null) { M.ReceiverBankCode = proformaInvoice.ReceiverBankCode; }
                    if (proformaInvoice.ReceiverBankID != null) { M.ReceiverBankID = proformaInvoice.ReceiverBankID.Value; }
                    if (proformaInvoice.ReceiverCode != null) { M.ReceiverCode = proformaInvoice.ReceiverCode; }
                    if (proformaInvoice.ReceiverID != null) { M.ReceiverID = proformaInvoice.ReceiverID.Value; }

                    if (proformaInvoice.SalePriceType != null) { M.SalePriceType = proformaInvoice.SalePriceType; }
                    if (proformaInvoice.OA_SalePriceTypesID != null) { M.OA_SalePriceTypesID = proformaInvoice.OA_SalePriceTypesID.Value; }

                    if (proformaInvoice.SupplierCode != null) { M.SupplierCode = proformaInvoice.SupplierCode; }
                    if (proformaInvoice.SupplierAddress != null) { M.SupplierAddress = proformaInvoice.SupplierAddress; }
                    if (proformaInvoice.SupplierBankAccount != null) { M.SupplierBankAccount = proformaInvoice.SupplierBankAccount; }
                    if (proformaInvoice.SupplierBankCode != null) { M.SupplierBankCode = proformaInvoice.SupplierBankCode; }
                    if (proformaInvoice.SupplierBankID != null) { M.SupplierBankID = proformaInvoice.SupplierBankID.Value; }
                    if (proformaInvoice.SupplierBankName != null) { M.SupplierBankName = proformaInvoice.SupplierBankName; }

                    DataTable Items = M.GetDataTableItems();

                    // With ClearItems true every stored row is removed first. After that only
                    // request items without an OA_ManagerialEntriesID can be applied; an item
                    // carrying an ID will not be found and ends the request.
                    if (proformaInvoice.ClearItems == true) { Items.Clear(); }

                    if (proformaInvoice.ProformaInvoiceItems.Count > 0)
                    {
                        // Row starts at the last index, but the loop always reassigns it before
                        // use.
                        int Row = Items.Rows.Count - 1;

                        for (int i = 0; i < proformaInvoice.ProformaInvoiceItems.Count; i++)
                        {
                            // The entry ID is converted through its string form. A result of 0
                            // marks a new item to append, and any other value must match a row
                            // already in the table.
                            int ID = Tools.GetIntValue(proformaInvoice.ProformaInvoiceItems[i].OA_ManagerialEntriesID.ToString());
                            if (ID == 0)
                            {
                                item = Items.NewRow();
                                Items.Rows.Add(item);
                                Row = Items.Rows.Count - 1;
                            }
                            else
                            {

                                // FindInDataTable searches the OA_ManagerialEntriesID column for
                                // the ID as text and gives the row index, or -1 when no row
                                // matches. For example, ID 57 selects the row whose column reads
                                // 57.
                                Row = Tools.FindInDataTable(Items, "OA_ManagerialEntriesID", ID.ToString(), 0, false);
                                // An unknown ID aborts the whole request with a 400. Nothing is
                                // saved, because Update has not run yet.
                                if (Row == -1)
                                {
                                    t.AddError(DB, -1, "OA_ManagerialEntriesID=" + ID.ToString() + " not found in Items list!  Order From Byuer (OA_TransactionsID=" + proformaInvoice.OA_TransactionsID.ToString() + ").", "", "", "proformaInvoiceController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    Errors = t.CombineErrors(DB, ErrorText);

                                    DB.Dispose();
                                    DB.CloseDatabase();
                                    DB.Dispose();

                                    return BadRequest(Errors);
                                }

                                // A deleted row skips the field copying for that item. DeleteRow
                                // is checked only here in the lookup branch, so it has no effect
                                // on new items.
                                if (Tools.GetBooleanValue(proformaInvoice.ProformaInvoiceItems[i].DeleteRow.ToString()))
                                {
                                    Items.Rows[Row].Delete();
                                    continue;
                                }

                            }

                            // Field copying works as in PostProformaInvoice and targets either the
                            // newly added row or the matched existing row.
                            if (proformaInvoice.ProformaInvoiceItems[i].Code != null) { Items.Rows[Row]["Code"] = proformaInvoice.ProformaInvoiceItems[i].Code; }
                            if (proformaInvoice.ProformaInvoiceItems[i].OA_ItemsID != null) { Items.Rows[Row]["OA_ItemsID"] = proformaInvoice.ProformaInvoiceItems[i].OA_ItemsID; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Quantity != null) { Items.Rows[Row]["Quantity"] = proformaInvoice.ProformaInvoiceItems[i].Quantity; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Unit != null) { Items.Rows[Row]["Unit"] = proformaInvoice.ProformaInvoiceItems[i].Unit; }
                            if (proformaInvoice.ProformaInvoiceItems[i].OA_StockUnitsID != null) { Items.Rows[Row]["OA_StockUnitsID"] = proformaInvoice.ProformaInvoiceItems[i].OA_StockUnitsID; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Price != null) { Items.Rows[Row]["Price"] = proformaInvoice.ProformaInvoiceItems[i].Price; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Amount != null) { Items.Rows[Row]["Amount"] = proformaInvoice.ProformaInvoiceItems[i].Amount; }
                            if (proformaInvoice.ProformaInvoiceItems[i].VATRate != null) { Items.Rows[Row]["VATRate"] = proformaInvoice.ProformaInvoiceItems[i].VATRate; }
                            if (proformaInvoice.ProformaInvoiceItems[i].VAT != null) { Items.Rows[Row]["VAT"] = proformaInvoice.ProformaInvoiceItems[i].VAT; }
                            if (proformaInvoice.ProformaInvoiceItems[i].ExciseRate != null) { Items.Rows[Row]["ExciseRate"] = proformaInvoice.ProformaInvoiceItems[i].ExciseRate; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Excise != null) { Items.Rows[Row]["Excise"] = proformaInvoice.ProformaInvoiceItems[i].Excise; }
                            if (proformaInvoice.ProformaInvoiceItems[i].QuantityInRegisterUnit != null) { Items.Rows[Row]["Quantity in register unit"] = proformaInvoice.ProformaInvoiceItems[i].QuantityInRegisterUnit; }
                            if (proformaInvoice.ProformaInvoiceItems[i].CostCentre != null) { Items.Rows[Row]["Cost centre"] = proformaInvoice.ProformaInvoiceItems[i].CostCentre; }
                            if (proformaInvoice.ProformaInvoiceItems[i].OA_CostCentreID != null) { Items.Rows[Row]["OA_CostCentreID"] = proformaInvoice.ProformaInvoiceItems[i].OA_CostCentreID; }
                            if (proformaInvoice.ProformaInvoiceItems[i].Comment != null) { Items.Rows[Row]["Comment"] = proformaInvoice.ProformaInvoiceItems[i].Comment; }

                        }
                    }
                    // AcceptChanges commits the table edits before Update runs. Rows marked
                    // deleted are removed, and every remaining row takes the Unchanged state.
                    Items.AcceptChanges();

                    // Update saves the loaded invoice with its edited header and item table.
                    UpdateResult = M.Update();

                    if (UpdateResult)
                    {
                        ReturnID ID = new ReturnID();
                        ID.ID = M.ID;
                        ID.IDFieldName = M.IDFieldName;

                        M.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ID);
                    }
                    else
                    {
                        M.Dispose();
                    }
                }

            }
            catch (Exception exc)
            {
                // The exception message is recorded against DB so that CombineErrors below
                // includes it.
                t.AddError(DB, -1, exc.Message, "", "", "ProformaInvoicesController", "PutTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            // This is the shared failure exit, used when Connect fails, when Update returns false,
            // or after an exception.
            Errors = t.CombineErrors(DB, ErrorText);

            DB.CloseDatabase();
            DB.Dispose();

            return BadRequest(Errors);

        }

        /// <summary>
        /// Deletes the invoice with the given OA_TransactionsID. There is no separate load step,
        /// because Delete takes the ID and the database directly. On success it returns M's ID and
        /// ID field name.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteProformaInvoice(OAWebAPI.Models.ProformaInvoiceInputDelete proformaInvoice)
        {
            DataBase DB;
            string AppURL = "";
            string AssemblyName = "";
            string ErrorText = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            DB = new DataBase();
            Tools t = new Tools();
            LogOn l = new LogOn();

            try
            {
                if (l.Connect(proformaInvoice.Token, ref DB, ref ErrorText))
                {
                    bool DeleteResult;

                    ProformaInvoices M = new ProformaInvoices();

                    // A false result from Delete routes to the shared 400 exit below.
                    DeleteResult = M.Delete(proformaInvoice.OA_TransactionsID, DB, false);

                    if (DeleteResult)
                    {
                        ReturnID ID = new ReturnID();
                        // ID is read from M after Delete, so its value depends on what Delete
                        // leaves in M.
                        ID.ID = M.ID;
                        ID.IDFieldName = M.IDFieldName;

                        M.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ID);
                    }
                    else
                    {
                        M.Dispose();
                    }
                }

            }

            catch (Exception exc)
            {
                // The exception message is recorded against DB so that CombineErrors below
                // includes it.
                t.AddError(DB, -1, exc.Message, "", "", "ProformaInvoicesController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // This exit is reached when Connect fails, when Delete returns false, or after an
            // exception.
            Errors = t.CombineErrors(DB, ErrorText);

            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
