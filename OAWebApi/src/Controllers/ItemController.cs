/*
 * Exposes create, update and delete for stock items at api/Item, each verb taking a request object
 * whose Token must pass LogOn.Connect before any data is touched. A successful connect leaves a
 * usable DataBase handle and a key value. The handler then builds or loads an
 * OA_BusinessObject.Item, copies over only the request fields that were supplied, and edits the
 * item's unit, location and responsible-person DataTables before calling Update, or calls Delete.
 * Success returns a ReturnID with the record's ID and ID field name. Each failure inside a handler
 * is recorded through Tools and ends in CombineErrors and a 400 carrying the error list.
 */
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OA_BusinessObject;
using OAWebAPI.Models;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name without its Controller suffix, so all
    /// three handlers share the route api/Item and differ only by HTTP verb. [ApiController] binds
    /// the complex parameters from the request body, which includes the DELETE body. It also
    /// answers failed model validation with a 400 on its own, before any handler code runs.
    /// GroupName files these endpoints under "Related tables" in the API explorer.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class ItemController : ControllerBase
    {
        private readonly ILogger<ItemController> _logger;

        /// <summary>
        /// ASP.NET Core's dependency injection supplies the logger each time it creates the
        /// controller for a request.
        /// </summary>
        public ItemController(ILogger<ItemController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates an Item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<ActionResult> PostItem(ItemAdd item)
        {
            // keyValue is filled by Connect through ref. It is passed to CombineErrors on every
            // error exit, so it is declared outside the try to stay in scope after the catch.
            DataBase db;
            String keyValue = "";

            //Error details
            List<Error> Errors = new List<Error>();

            // A new DataBase is created for each request. Connect receives it by ref, so
            // everything after that call works with whatever db holds once Connect returns.
            db = new DataBase();

            // Errors are recorded on this Tools instance with AddError against db and collected
            // again with CombineErrors when a 400 is built.
            Tools t = new Tools();
            LogOn l = new LogOn();

            try
            {
                // When Connect returns false the whole body is skipped. Control falls through to
                // CombineErrors, so a refused token still yields a 400 with whatever errors were
                // recorded.
                if (l.Connect(item.Token, ref db, ref keyValue) == true)
                {
                    // The item lives only for this request and is disposed on each exit from the
                    // connected branch, whether Update returns true or false.
                    OA_BusinessObject.Item c = new OA_BusinessObject.Item();
                    // AddNew ties the object to db as a new record, and every property below is
                    // assigned only after this call. A request field that is left out keeps
                    // whatever value the object has after AddNew.
                    c.AddNew(db);

                    // The two date fields are the only ones with an else branch. A missing
                    // CloseDate sets the explicit null flag instead of leaving the property
                    // untouched, so the new item is stored with no close date rather than a
                    // default date.
                    if (item.CloseDate.HasValue)
                    {
                        c.CloseDate = item.CloseDate.Value;
                    }
                    else
                    {
                        c.IsCloseDateNULL = true;
                    }

                    // Reference-typed fields are copied only when not null, and nullable value
                    // fields only when HasValue. Setting a string to an empty value is therefore
                    // possible, but setting it to null through this endpoint is not.
                    if (item.Code != null)
                    {
                        c.Code = item.Code;
                    }

                    if (item.CodeContainsWeight.HasValue)
                    {
                        c.CodeContainsWeight = item.CodeContainsWeight.Value;
                    }

                    if (item.Comment != null)
                    {
                        c.Comment = item.Comment;
                    }

                    if (item.Currencies != null)
                    {
                        c.Currencies = item.Currencies;
                    }

                    // Handled like CloseDate: with no DateOfExpiration in the request, the null
                    // flag is raised rather than any date being written.
                    if (item.DateOfExpiration.HasValue)
                    {
                        c.DateOfExpiration = item.DateOfExpiration.Value;
                    }
                    else
                    {
                        c.IsDateOfExpirationNull = true;
                    }

                    // The request value is converted to double because that is the property type
                    // on the business object. The same conversion applies to
                    // PriceIncreasePercentage and SalePrice below.
                    if (item.ExciseRate.HasValue)
                    {
                        c.ExciseRate = (double)item.ExciseRate.Value;
                    }

                    if (item.ExciseUnit != null)
                    {
                        c.ExciseUnit = item.ExciseUnit;
                    }

                    if (item.HasDoubleRegisterUnit.HasValue)
                    {
                        c.HasDoubleRegisterUnit = item.HasDoubleRegisterUnit.Value;
                    }

                    if (item.InventoryNumber != null)
                    {
                        c.InventoryNumber = item.InventoryNumber;
                    }

                    if (item.ItemGroup != null)
                    {
                        c.ItemGroup = item.ItemGroup;
                    }

                    // The integer is cast straight to ItemTypeENUM. A C# enum cast does not check
                    // the number against the defined members, so an undefined value reaches the
                    // object unchanged, and the same holds for VATType.
                    if (item.ItemType.HasValue)
                    {
                        c.ItemType = (ItemTypeENUM)item.ItemType.Value;
                    }

                    if (item.ItemWriteOffExpenseAccount != null)
                    {
                        c.ItemWriteOffExpenseAccount = item.ItemWriteOffExpenseAccount;
                    }

                    if (item.Manufacturer != null)
                    {
                        c.Manufacturer = item.Manufacturer;
                    }

                    if (item.ManufacturerNumber != null)
                    {
                        c.ManufacturerNumber = item.ManufacturerNumber;
                    }

                    if (item.Name != null)
                    {
                        c.Name = item.Name;
                    }

                    // Each foreign-key ID is assigned only when supplied. Any link the request
                    // omits is left as the object had it after AddNew.
                    if (item.OA_AccountsID.HasValue)
                    {
                        c.OA_AccountsID = item.OA_AccountsID.Value;
                    }

                    if (item.OA_AccountsIDExpenseAccount.HasValue)
                    {
                        c.OA_AccountsIDExpenseAccount = item.OA_AccountsIDExpenseAccount.Value;
                    }

                    if (item.OA_CurrenciesID.HasValue)
                    {
                        c.OA_CurrenciesID = item.OA_CurrenciesID.Value;
                    }

                    if (item.OA_DebitorCreditorID.HasValue)
                    {
                        c.OA_DebitorCreditorID = item.OA_DebitorCreditorID.Value;
                    }

                    if (item.OA_ItemGroupID.HasValue)
                    {
                        c.OA_ItemGroupID = item.OA_ItemGroupID.Value;
                    }

                    if (item.OA_ManufacturersID.HasValue)
                    {
                        c.OA_ManufacturersID = item.OA_ManufacturersID.Value;
                    }

                    if (item.OA_StockUnitsID.HasValue)
                    {
                        c.OA_StockUnitsID = item.OA_StockUnitsID.Value;
                    }

                    if (item.OA_StockUnitsID_ExciseUnit.HasValue)
                    {
                        c.OA_StockUnitsID_ExciseUnit = item.OA_StockUnitsID_ExciseUnit.Value;
                    }

                    if (item.OA_StockUnitsID_SaleUnit.HasValue)
                    {
                        c.OA_StockUnitsID_SaleUnit = item.OA_StockUnitsID_SaleUnit.Value;
                    }

                    if (item.PriceIncreasePercentage.HasValue)
                    {
                        c.PriceIncreasePercentage = (double)item.PriceIncreasePercentage.Value;
                    }

                    if (item.RegisterParentAccount != null)
                    {
                        c.RegisterParentAccount = item.RegisterParentAccount;
                    }

                    if (item.SalePrice.HasValue)
                    {
                        c.SalePrice = (double)item.SalePrice.Value;
                    }

                    if (item.SaleUnit != null)
                    {
                        c.SaleUnit = item.SaleUnit;
                    }

                    if (item.Unit != null)
                    {
                        c.Unit = item.Unit;
                    }

                    if (item.VATType.HasValue)
                    {
                        c.VATType = (VATTypeItemENUM)item.VATType.Value;
                    }

                    if (item.WrittenOff.HasValue)
                    {
                        c.WrittenOff = item.WrittenOff.Value;
                    }

                    // All three child tables are fetched from the item with the argument 0. The
                    // rows below are edited directly on these returned tables, and no table is
                    // passed back to the item before Update.
                    DataTable ItemUnits = c.GetDataTableItemUnits(0);
                    DataTable ItemLocations = c.GetDataTableLocations(0);
                    DataTable ResponsiblePersons = c.GetDataTableResponsiblePerson(0);

                    // The table is emptied first, so after the loop it holds exactly one row per
                    // entry in item.ItemUnits, in request order.
                    ItemUnits.Clear();

                    // Count is read on the list directly. A null ItemUnits list raises a
                    // NullReferenceException, which the catch turns into a 400 carrying the
                    // exception message.
                    if (item.ItemUnits.Count > 0)
                    {
                        for (int n = 0; n < item.ItemUnits.Count; n++)
                        {
                            // NewRow builds a detached row with the table's columns, and Rows.Add
                            // appends it. i is then the last index, which is that new row: on the
                            // emptied table the first pass gives Count 1 and i 0, the second gives
                            // i 1.
                            DataRow dr = ItemUnits.NewRow();
                            ItemUnits.Rows.Add(dr);
                            int i = ItemUnits.Rows.Count - 1;

                            if (item.ItemUnits[n].Measure.HasValue)
                            {
                                // The column names must match the table schema exactly, spaces
                                // included, such as "Related unit quantity". DataRow's string
                                // indexer throws ArgumentException for an unknown column, and the
                                // catch reports that as a 400.
                                ItemUnits.Rows[i]["Measure"] = item.ItemUnits[n].Measure;
                            }

                            if (item.ItemUnits[n].RelatedUnitQuantity.HasValue)
                            {
                                ItemUnits.Rows[i]["Related unit quantity"] = item.ItemUnits[n].RelatedUnitQuantity;
                            }

                            if (item.ItemUnits[n].RelatedUnit != null)
                            {
                                ItemUnits.Rows[i]["Related unit"] = item.ItemUnits[n].RelatedUnit;
                            }

                            if (item.ItemUnits[n].RelatedOA_StockUnitsID.HasValue)
                            {
                                ItemUnits.Rows[i]["RelatedOA_StockUnitsID"] = item.ItemUnits[n].RelatedOA_StockUnitsID;
                            }

                        }

                        // AcceptChanges turns every Added row into Unchanged, so the table carries
                        // no pending row states when Update is called.
                        ItemUnits.AcceptChanges();
                    }

                    // Locations follow the same pattern as the units: clear, append one row per
                    // request entry, copy only supplied values, then accept changes.
                    ItemLocations.Clear();

                    if (item.ItemLocations.Count > 0)
                    {
                        for (int n = 0; n < item.ItemLocations.Count; n++)
                        {
                            DataRow dr = ItemLocations.NewRow();
                            ItemLocations.Rows.Add(dr);
                            int i = ItemLocations.Rows.Count - 1;

                            // The location rows hold both IDs and display text (Location and Cost
                            // centre), and each is written independently. Supplying an ID without
                            // its text, or the reverse, is accepted as is.
                            if (item.ItemLocations[n].OA_CostCentreLocationsID.HasValue)
                            {
                                ItemLocations.Rows[i]["OA_CostCentreLocationsID"] = item.ItemLocations[n].OA_CostCentreLocationsID;
                            }

                            if (item.ItemLocations[n].Location != null)
                            {
                                ItemLocations.Rows[i]["Location"] = item.ItemLocations[n].Location;
                            }

                            if (item.ItemLocations[n].OA_CostCentreID.HasValue)
                            {
                                ItemLocations.Rows[i]["OA_CostCentreID"] = item.ItemLocations[n].OA_CostCentreID;
                            }

                            if (item.ItemLocations[n].CostCentre != null)
                            {
                                ItemLocations.Rows[i]["Cost centre"] = item.ItemLocations[n].CostCentre;
                            }

                            if (item.ItemLocations[n].SequenceNumber.HasValue)
                            {
                                ItemLocations.Rows[i]["SequenceNumber"] = item.ItemLocations[n].SequenceNumber;
                            }

                        }

                        ItemLocations.AcceptChanges();
                    }

                    // Responsible persons are rebuilt the same way as units and locations, one row
                    // per entry in ItemResponsiblePersons.
                    ResponsiblePersons.Clear();

                    if (item.ItemResponsiblePersons.Count > 0)
                    {
                        for (int n = 0; n < item.ItemResponsiblePersons.Count; n++)
                        {
                            DataRow dr = ResponsiblePersons.NewRow();
                            ResponsiblePersons.Rows.Add(dr);
                            int i = ResponsiblePersons.Rows.Count - 1;

                            if (item.ItemResponsiblePersons[n].OA_DebitorCreditorID.HasValue)
                            {
                                ResponsiblePersons.Rows[i]["OA_DebitorCreditorID"] = item.ItemResponsiblePersons[n].OA_DebitorCreditorID;
                            }

                            if (item.ItemResponsiblePersons[n].Transmetted.HasValue)
                            {
                                // "Transmetted" is the column name exactly as the table defines
                                // it; a differently spelled name would throw.
                                ResponsiblePersons.Rows[i]["Transmetted"] = item.ItemResponsiblePersons[n].Transmetted;
                            }

                            if (item.ItemResponsiblePersons[n].OA_CostCentreID.HasValue)
                            {
                                ResponsiblePersons.Rows[i]["OA_CostCentreID"] = item.ItemResponsiblePersons[n].OA_CostCentreID;
                            }

                            if (item.ItemResponsiblePersons[n].ResponsiblePerson != null)
                            {
                                ResponsiblePersons.Rows[i]["Responsible person"] = item.ItemResponsiblePersons[n].ResponsiblePerson;
                            }

                            if (item.ItemResponsiblePersons[n].CostCentre != null)
                            {
                                ResponsiblePersons.Rows[i]["Cost centre"] = item.ItemResponsiblePersons[n].CostCentre;
                            }

                            if (item.ItemResponsiblePersons[n].SequenceNumber.HasValue)
                            {
                                ResponsiblePersons.Rows[i]["SequenceNumber"] = item.ItemResponsiblePersons[n].SequenceNumber;
                            }

                        }

                        ResponsiblePersons.AcceptChanges();
                    }

                    // Only a true result from Update returns 200. On false, the item is disposed
                    // and control falls through to the shared 400 path, which reports whatever
                    // Update recorded.
                    if (c.Update() == true)
                    {
                        // ID and IDFieldName are read after Update returns and before Dispose, so
                        // the client receives the identifiers the object holds after saving.
                        ReturnID ri = new ReturnID();
                        ri.ID = c.ID;
                        ri.IDFieldName = c.IDFieldName;
                        c.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(ri);
                    }

                    c.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded as an error entry against db instead of being
                // rethrown. A failure anywhere in the try therefore reaches the client as a 400
                // with the exception message, not as an unhandled 500.
                t.AddError(db, -1, ex.Message, "", "", "ItemsController", "Postitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // CombineErrors gathers the errors recorded for db and keyValue, including any written
            // by Connect, AddNew or Update, into the list that is returned.
            Errors = t.CombineErrors(db, keyValue);

            // The connection is closed and disposed before the response is built. The success path
            // does the same before returning Ok.
            db.CloseDatabase();
            db.Dispose();

            return BadRequest(Errors);
        }

        /// <summary>
        /// Updates an Item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        [HttpPut]
        public async Task<IActionResult> PutItem(ItemUpdate item)
        {
            // PutItem follows the same connect, edit, Update and cleanup flow as PostItem, but
            // starts from a stored item and merges the child rows instead of rebuilding them.
            DataBase db;
            String keyValue = "";

            //Error details
            List<Error> Errors = new List<Error>();

            db = new DataBase();

            Tools t = new Tools();
            LogOn l = new LogOn();

            try
            {

                // A refused token skips straight to the shared 400 path, exactly as in PostItem.
                if (l.Connect(item.Token, ref db, ref keyValue) == true)
                {
                    OA_BusinessObject.Item c = new OA_BusinessObject.Item();

                    // The existing item is loaded by OA_ItemsID before any field is changed. If
                    // loading fails, the errors are returned at once and nothing is modified.
                    bool success = c.GetByID(item.OA_ItemsID, db, false);
                    if (success == false)
                    {
                        Errors = t.CombineErrors(db, keyValue);
                        c.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return BadRequest(Errors);
                    }

                    // Unlike every other field here, leaving CloseDate out of an update does not
                    // keep the stored value. The null flag is set, so a PUT without CloseDate
                    // clears a close date that was saved before.
                    if (item.CloseDate.HasValue)
                    {
                        c.CloseDate = item.CloseDate.Value;
                    }
                    else
                    {
                        c.IsCloseDateNULL = true;
                    }

                    // For the remaining scalar fields a PUT is a partial update. A null or missing
                    // value leaves the loaded value in place, and only supplied values overwrite
                    // it.
                    if (item.Code != null)
                    {
                        c.Code = item.Code;
                    }

                    if (item.CodeContainsWeight.HasValue)
                    {
                        c.CodeContainsWeight = item.CodeContainsWeight.Value;
                    }

                    if (item.Comment != null)
                    {
                        c.Comment = item.Comment;
                    }

                    if (item.Currencies != null)
                    {
                        c.Currencies = item.Currencies;
                    }

                    // DateOfExpiration behaves like CloseDate: omitting it on update clears the
                    // stored expiration date.
                    if (item.DateOfExpiration.HasValue)
                    {
                        c.DateOfExpiration = item.DateOfExpiration.Value;
                    }
                    else
                    {
                        c.IsDateOfExpirationNull = true;
                    }

                    if (item.ExciseRate.HasValue)
                    {
                        c.ExciseRate = (double)item.ExciseRate.Value;
                    }

                    if (item.ExciseUnit != null)
                    {
                        c.ExciseUnit = item.ExciseUnit;
                    }

                    if (item.HasDoubleRegisterUnit.HasValue)
                    {
                        c.HasDoubleRegisterUnit = item.HasDoubleRegisterUnit.Value;
                    }

                    if (item.InventoryNumber != null)
                    {
                        c.InventoryNumber = item.InventoryNumber;
                    }

                    if (item.ItemGroup != null)
                    {
                        c.ItemGroup = item.ItemGroup;
                    }

                    if (item.ItemType.HasValue)
                    {
                        c.ItemType = (ItemTypeENUM)item.ItemType.Value;
                    }

                    if (item.ItemWriteOffExpenseAccount != null)
                    {
                        c.ItemWriteOffExpenseAccount = item.ItemWriteOffExpenseAccount;
                    }

                    if (item.Manufacturer != null)
                    {
                        c.Manufacturer = item.Manufacturer;
                    }

                    if (item.ManufacturerNumber != null)
                    {
                        c.ManufacturerNumber = item.ManufacturerNumber;
                    }

                    if (item.Name != null)
                    {
                        c.Name = item.Name;
                    }

                    if (item.OA_AccountsID.HasValue)
                    {
                        c.OA_AccountsID = item.OA_AccountsID.Value;
                    }

                    if (item.OA_AccountsIDExpenseAccount.HasValue)
                    {
                        c.OA_AccountsIDExpenseAccount = item.OA_AccountsIDExpenseAccount.Value;
                    }

                    if (item.OA_CurrenciesID.HasValue)
                    {
                        c.OA_CurrenciesID = item.OA_CurrenciesID.Value;
                    }

                    if (item.OA_DebitorCreditorID.HasValue)
                    {
                        c.OA_DebitorCreditorID = item.OA_DebitorCreditorID.Value;
                    }

                    if (item.OA_ItemGroupID.HasValue)
                    {
                        c.OA_ItemGroupID = item.OA_ItemGroupID.Value;
                    }

                    if (item.OA_ManufacturersID.HasValue)
                    {
                        c.OA_ManufacturersID = item.OA_ManufacturersID.Value;
                    }

                    if (item.OA_StockUnitsID.HasValue)
                    {
                        c.OA_StockUnitsID = item.OA_StockUnitsID.Value;
                    }

                    if (item.OA_StockUnitsID_ExciseUnit.HasValue)
                    {
                        c.OA_StockUnitsID_ExciseUnit = item.OA_StockUnitsID_ExciseUnit.Value;
                    }

                    if (item.OA_StockUnitsID_SaleUnit.HasValue)
                    {
                        c.OA_StockUnitsID_SaleUnit = item.OA_StockUnitsID_SaleUnit.Value;
                    }

                    if (item.PriceIncreasePercentage.HasValue)
                    {
                        c.PriceIncreasePercentage = (double)item.PriceIncreasePercentage.Value;
                    }

                    if (item.RegisterParentAccount != null)
                    {
                        c.RegisterParentAccount = item.RegisterParentAccount;
                    }

                    if (item.SalePrice.HasValue)
                    {
                        c.SalePrice = (double)item.SalePrice.Value;
                    }

                    if (item.SaleUnit != null)
                    {
                        c.SaleUnit = item.SaleUnit;
                    }

                    if (item.Unit != null)
                    {
                        c.Unit = item.Unit;
                    }

                    if (item.VATType.HasValue)
                    {
                        c.VATType = (VATTypeItemENUM)item.VATType.Value;
                    }

                    if (item.WrittenOff.HasValue)
                    {
                        c.WrittenOff = item.WrittenOff.Value;
                    }

                    // The child tables come from the loaded item, so they start with the item's
                    // current rows and the request is applied on top of them.
                    DataTable ItemUnits = c.GetDataTableItemUnits(0);
                    DataTable ItemLocations = c.GetDataTableLocations(0);
                    DataTable ResponsiblePersons = c.GetDataTableResponsiblePerson(0);

                    // With ClearItemUnits true the table is emptied first. Only entries whose ID
                    // resolves to 0 then add rows, and an entry with a non-zero ID has no
                    // remaining row to match.
                    if (item.ClearItemUnits == true)
                    {
                        ItemUnits.Clear();
                    }

                    if (item.ItemUnits.Count > 0)
                    {
                        // The initial value is overwritten in each branch of the loop before it is
                        // used as a row index.
                        int i = ItemUnits.Rows.Count - 1;

                        for (int n = 0; n < item.ItemUnits.Count; n++)
                        {
                            // The row ID goes through ToString and GetIntValue. A result of 0
                            // means "append a new row", and any other value means "edit or delete
                            // the existing row with this ID".
                            int globalIDValue = Tools.GetIntValue(item.ItemUnits[n].OA_ItemStockUnitsID.ToString());

                            // Example: an entry whose ID resolves to 0 gets a fresh row at the end
                            // of the table. With three existing rows, Count becomes 4 and i
                            // becomes 3.
                            if (globalIDValue == 0)
                            {
                                DataRow dr = ItemUnits.NewRow();
                                ItemUnits.Rows.Add(dr);
                                i = ItemUnits.Rows.Count - 1;
                            }
                            else
                            {
                                // Example: an entry with OA_ItemStockUnitsID 57 searches the
                                // OA_ItemStockUnitsID column for "57", and i becomes that row's
                                // index or -1.
                                i = Tools.FindInDataTable(ItemUnits, "OA_ItemStockUnitsID", globalIDValue.ToString(), 0, false);
                                // An unknown ID aborts the whole request before Update runs. The
                                // error names both the missing child ID and the parent OA_ItemsID,
                                // and edits already made to the tables in this request are not
                                // saved by this handler.
                                if (i == -1)
                                {
                                    t.AddError(db, -1, "OA_ItemStockUnitsID=" + globalIDValue.ToString() + " not found in related stock unit list! Item (OA_ItemsID=" + item.OA_ItemsID.ToString() + ").", "", "", "ItemsController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    Errors = t.CombineErrors(db, keyValue);
                                    c.Dispose();
                                    db.CloseDatabase();
                                    db.Dispose();
                                    return BadRequest(Errors);
                                }

                                // DeleteRow is examined only for entries that matched an existing
                                // row. On a new entry with ID 0 the flag has no effect and the row
                                // is added anyway.
                                if (Tools.GetBooleanValue(item.ItemUnits[n].DeleteRow.ToString()) == true)
                                {
                                    // DataRow.Delete marks the row Deleted. continue then skips
                                    // the field copying, since values cannot be written to a
                                    // deleted row.
                                    ItemUnits.Rows[i].Delete();
                                    continue;
                                }
                            }

                            // Only supplied values overwrite the row, so an existing unit row
                            // keeps any column the request leaves out.
                            if (item.ItemUnits[n].Measure.HasValue)
                            {
                                ItemUnits.Rows[i]["Measure"] = item.ItemUnits[n].Measure;
                            }

                            if (item.ItemUnits[n].RelatedUnitQuantity.HasValue)
                            {
                                ItemUnits.Rows[i]["Related unit quantity"] = item.ItemUnits[n].RelatedUnitQuantity;
                            }

                            if (item.ItemUnits[n].RelatedUnit != null)
                            {
                                ItemUnits.Rows[i]["Related unit"] = item.ItemUnits[n].RelatedUnit;
                            }

                            if (item.ItemUnits[n].RelatedOA_StockUnitsID.HasValue)
                            {
                                ItemUnits.Rows[i]["RelatedOA_StockUnitsID"] = item.ItemUnits[n].RelatedOA_StockUnitsID;
                            }

                        }

                        // AcceptChanges removes the rows marked Deleted from the table and marks
                        // the rest Unchanged. The table Update sees therefore already lacks the
                        // deleted rows.
                        ItemUnits.AcceptChanges();
                    }

                    // ClearItemLocations works like ClearItemUnits: the stored locations are
                    // dropped, so the request list replaces them instead of merging.
                    if (item.ClearItemLocations == true)
                    {
                        ItemLocations.Clear();
                    }

                    if (item.ItemLocations.Count > 0)
                    {
                        int i = ItemLocations.Rows.Count - 1;

                        for (int n = 0; n < item.ItemLocations.Count; n++)
                        {
                            // The same ID rule as for units applies to locations: 0 adds a row,
                            // and any other value must match an existing OA_ItemLocationsID.
                            int globalIDValue = Tools.GetIntValue(item.ItemLocations[n].OA_ItemLocationsID.ToString());

                            if (globalIDValue == 0)
                            {
                                DataRow dr = ItemLocations.NewRow();
                                ItemLocations.Rows.Add(dr);
                                i = ItemLocations.Rows.Count - 1;
                            }
                            else
                            {
                                i = Tools.FindInDataTable(ItemLocations, "OA_ItemLocationsID", globalIDValue.ToString(), 0, false);
                                if (i == -1)
                                {
                                    // A missing location ID stops the request with a 400 naming
                                    // that ID and the item, and Update is never called.
                                    t.AddError(db, -1, "OA_ItemLocationsID=" + globalIDValue.ToString() + " not found in related Locations list! Item (OA_ItemsID=" + item.OA_ItemsID.ToString() + ").", "", "", "ItemsController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    Errors = t.CombineErrors(db, keyValue);
                                    c.Dispose();
                                    db.CloseDatabase();
                                    db.Dispose();
                                    return BadRequest(Errors);
                                }

                                // Only a matched location row can be deleted; after deletion its
                                // field values in the request are ignored.
                                if (Tools.GetBooleanValue(item.ItemLocations[n].DeleteRow.ToString()) == true)
                                {
                                    ItemLocations.Rows[i].Delete();
                                    continue;
                                }
                            }

                            if (item.ItemLocations[n].OA_CostCentreLocationsID.HasValue)
                            {
                                ItemLocations.Rows[i]["OA_CostCentreLocationsID"] = item.ItemLocations[n].OA_CostCentreLocationsID;
                            }

                            if (item.ItemLocations[n].Location != null)
                            {
                                ItemLocations.Rows[i]["Location"] = item.ItemLocations[n].Location;
                            }

                            if (item.ItemLocations[n].OA_CostCentreID.HasValue)
                            {
                                ItemLocations.Rows[i]["OA_CostCentreID"] = item.ItemLocations[n].OA_CostCentreID;
                            }

                            if (item.ItemLocations[n].CostCentre != null)
                            {
                                ItemLocations.Rows[i]["Cost centre"] = item.ItemLocations[n].CostCentre;
                            }

                            if (item.ItemLocations[n].SequenceNumber.HasValue)
                            {
                                ItemLocations.Rows[i]["SequenceNumber"] = item.ItemLocations[n].SequenceNumber;
                            }

                        }

                        // Committing here drops the deleted location rows and clears the row
                        // states, as with the units.
                        ItemLocations.AcceptChanges();
                    }

                    // ClearItemResponsiblePersons empties the stored list so the request rows
                    // replace it.
                    if (item.ClearItemResponsiblePersons == true)
                    {
                        ResponsiblePersons.Clear();
                    }

                    if (item.ItemResponsiblePersons.Count > 0)
                    {
                        int i = ResponsiblePersons.Rows.Count - 1;

                        for (int n = 0; n < item.ItemResponsiblePersons.Count; n++)
                        {
                            // The same ID rule applies once more: 0 appends a row, and a non-zero
                            // OA_ItemResponsiblePersonID must already exist in the loaded table.
                            int globalIDValue = Tools.GetIntValue(item.ItemResponsiblePersons[n].OA_ItemResponsiblePersonID.ToString());

                            if (globalIDValue == 0)
                            {
                                DataRow dr = ResponsiblePersons.NewRow();
                                ResponsiblePersons.Rows.Add(dr);
                                i = ResponsiblePersons.Rows.Count - 1;
                            }
                            else
                            {
                                i = Tools.FindInDataTable(ResponsiblePersons, "OA_ItemResponsiblePersonID", globalIDValue.ToString(), 0, false);
                                if (i == -1)
                                {
                                    // An unmatched responsible-person ID ends the request the same
                                    // way as unmatched unit and location IDs.
                                    t.AddError(db, -1, "OA_ItemResponsiblePersonID=" + globalIDValue.ToString() + " not found in related Responsible Persons list! Item (OA_ItemsID=" + item.OA_ItemsID.ToString() + ").", "", "", "ItemsController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                                    Errors = t.CombineErrors(db, keyValue);
                                    c.Dispose();
                                    db.CloseDatabase();
                                    db.Dispose();
                                    return BadRequest(Errors);
                                }

                                // Deleting a matched row skips its remaining fields. The DeleteRow
                                // flag is read through ToString and GetBooleanValue, like the ID
                                // above.
                                if (Tools.GetBooleanValue(item.ItemResponsiblePersons[n].DeleteRow.ToString()) == true)
                                {
                                    ResponsiblePersons.Rows[i].Delete();
                                    continue;
                                }
                            }

                            if (item.ItemResponsiblePersons[n].OA_DebitorCreditorID.HasValue)
                            {
                                ResponsiblePersons.Rows[i]["OA_DebitorCreditorID"] = item.ItemResponsiblePersons[n].OA_DebitorCreditorID;
                            }

                            if (item.ItemResponsiblePersons[n].Transmetted.HasValue)
                            {
                                ResponsiblePersons.Rows[i]["Transmetted"] = item.ItemResponsiblePersons[n].Transmetted;
                            }

                            if (item.ItemResponsiblePersons[n].OA_CostCentreID.HasValue)
                            {
                                ResponsiblePersons.Rows[i]["OA_CostCentreID"] = item.ItemResponsiblePersons[n].OA_CostCentreID;
                            }

                            if (item.ItemResponsiblePersons[n].ResponsiblePerson != null)
                            {
                                ResponsiblePersons.Rows[i]["Responsible person"] = item.ItemResponsiblePersons[n].ResponsiblePerson;
                            }

                            if (item.ItemResponsiblePersons[n].CostCentre != null)
                            {
                                ResponsiblePersons.Rows[i]["Cost centre"] = item.ItemResponsiblePersons[n].CostCentre;
                            }

                            if (item.ItemResponsiblePersons[n].SequenceNumber.HasValue)
                            {
                                ResponsiblePersons.Rows[i]["SequenceNumber"] = item.ItemResponsiblePersons[n].SequenceNumber;
                            }

                        }

                        ResponsiblePersons.AcceptChanges();
                    }

                    // As in PostItem, only a true result returns the ReturnID. A false result
                    // disposes the item and falls through to the combined error response.
                    if (c.Update() == true)
                    {
                        ReturnID ri = new ReturnID();
                        ri.ID = c.ID;
                        ri.IDFieldName = c.IDFieldName;
                        c.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(ri);
                    }

                    c.Dispose();
                }
            }
            catch (Exception ex)
            {
                // An exception raised anywhere in the update, including the DataRow column writes,
                // is recorded under "Putitem" and reported as a 400.
                t.AddError(db, -1, ex.Message, "", "", "ItemsController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Errors recorded by GetByID, the row lookups or Update are combined with keyValue
            // into the response body.
            Errors = t.CombineErrors(db, keyValue);

            db.CloseDatabase();
            db.Dispose();

            return BadRequest(Errors);
        }

        /// <summary>
        /// Deletes an Item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        [HttpDelete]
        public async Task<IActionResult> DeleteItem(ItemDelete item)
        {
            // DeleteItem uses the same connect and cleanup pattern, but performs a single Delete
            // call and touches no fields or child tables.
            DataBase db;
            String keyValue = "";

            //Error details
            List<Error> Errors = new List<Error>();

            db = new DataBase();

            Tools t = new Tools();
            LogOn l = new LogOn();

            try
            {

                // A failed Connect leads directly to the shared 400 response.
                if (l.Connect(item.Token, ref db, ref keyValue) == true)
                {
                    bool success;

                    OA_BusinessObject.Item c = new OA_BusinessObject.Item();

                    // The item is not loaded first; Delete receives the OA_ItemsID and db
                    // directly, and its boolean result alone decides between 200 and 400.
                    success = c.Delete(item.OA_ItemsID, db, false);

                    if (success == true)
                    {
                        ReturnID ri = new ReturnID();
                        // The returned identifiers are read from the object after Delete returns,
                        // so they reflect whatever Delete left in ID and IDFieldName.
                        ri.ID = c.ID;
                        ri.IDFieldName = c.IDFieldName;
                        c.Dispose();
                        db.CloseDatabase();
                        db.Dispose();
                        return Ok(ri);
                    }

                    // When Delete returns false, the object is disposed and the errors Delete
                    // recorded are reported through the shared path below.
                    c.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Exceptions during Delete are stored as errors under "Deleteitem" instead of
                // propagating.
                t.AddError(db, -1, ex.Message, "", "", "ItemsController", "Deleteitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // The combined list contains any errors from Connect, Delete or the catch above, keyed
            // by the value Connect produced.
            Errors = t.CombineErrors(db, keyValue);

            db.CloseDatabase();
            db.Dispose();

            return BadRequest(Errors);
        }
    }
}
