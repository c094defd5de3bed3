/*
 * Creates, updates and deletes fixed asset records through POST, PUT and DELETE. Each action opens
 * a DataBase from the request token with LogOn.Connect and then works through one FixedAssets
 * business object. AddNew or GetByID binds the object to the database, request fields are copied
 * onto it one by one, and Update or Delete saves the change. Request fields are nullable, and a
 * null field means "not sent": the object keeps its new-record default on create or its stored
 * value on update. Success returns a ReturnID with the record's ID and ID field name. Any other
 * outcome returns BadRequest with the errors Tools.CombineErrors collects from the DataBase, which
 * is closed and disposed on every returning path.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Fixed assets")]
    public class FixedAssetController : ControllerBase
    {
        private readonly ILogger<FixedAssetController> _logger;

        public FixedAssetController(ILogger<FixedAssetController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// Add a new fixed asset
        /// </summary>
        /// <remarks>
        /// It is not necessary to fill in all fields. To fill in, it is necessary to  use the names of the fields in the request given  in the documentation for this command. The fill status of fields is star marked. A field with red star is required, a field with blue star  is required filled if other fields are empty.
        /// <p>
        /// VATType – 0-NotVAT, 1-fromDebitorCreditor,2-fromCompany, 3-8percent.</p>
        /// <p>DepreciationAccrueMethodInt – 0-Straight line, 1-Declining balance.</p>
        /// </remarks>     

        [HttpPost]
        public async Task<ActionResult> PostFixedAsset(FixedAssetAdd FixedAsset)
        {
            // One DataBase serves the whole request. It is passed by ref to Connect, then shared
            // by the business object and the error helpers until it is closed at the end.
            DataBase dataBase;

            string companyName = "";
            string databaseName = "";
            string userName = "";
            DateTime RegDate = DateTime.MinValue;
            int appVersion = 0;

            // errors stays empty until CombineErrors fills it on a failing path.
            List<Error> errors = new List<Error>();

            dataBase = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // A false Connect skips all work and ends at the error exit at the bottom,
                // carrying whatever errors the DataBase holds.
                if (logOn.Connect(FixedAsset.Token, ref dataBase, ref userName))
                {
                    FixedAssets item = new FixedAssets();

                    // AddNew must run before any property is set, because it binds the new item to
                    // dataBase. A field left null in the request keeps whatever value AddNew gave
                    // it.
                    item.AddNew(dataBase);
                    // Nullable numbers are cast to double only inside a HasValue check, because an
                    // explicit cast of a null nullable throws InvalidOperationException.
                    if (FixedAsset.BalanceCost.HasValue)
                    {
                        item.BalanceCost = (double)FixedAsset.BalanceCost;
                    }
                    if (FixedAsset.BalanceCostParentAccount != null)
                    {
                        item.BalanceCostParentAccount = FixedAsset.BalanceCostParentAccount;
                    }
                    if (FixedAsset.BalanceCostParentAccountOA_AccountsID.HasValue)
                    {
                        // Account references use .Value after the HasValue check, which gives the
                        // same result as a cast.
                        item.BalanceCostParentAccountOA_AccountsID = FixedAsset.BalanceCostParentAccountOA_AccountsID.Value;
                    }
                    if (FixedAsset.BalanceCostRevaluationAmount.HasValue)
                    {
                        item.BalanceCostRevaluationAmount = (double)FixedAsset.BalanceCostRevaluationAmount;
                    }
                    if (FixedAsset.ChargingMonthsQuantity.HasValue)
                    {
                        item.ChargingMonthsQuantity = (double)FixedAsset.ChargingMonthsQuantity.Value;
                    }
                    // Dates differ from the other fields: when a date is not sent, the item's
                    // matching NULL flag is set so the new record is marked as having no date.
                    // CloseDate, DateFunctioningBegan, DateOfExpiration, IncomeDate,
                    // ProductionDate and Transmetted all follow this pattern.
                    if (FixedAsset.CloseDate.HasValue)
                    {
                        item.CloseDate = FixedAsset.CloseDate.Value;
                    }
                    else
                    {
                        item.IsCloseDateNULL = true;
                    }
                    // Each closing flag is copied on its own. No check here relates
                    // ClosedByDesintegration to ClosedByIntegration or to CloseDate.
                    if(FixedAsset.ClosedByDesintegration.HasValue)
                    {
                        item.ClosedByDesintegration = FixedAsset.ClosedByDesintegration.Value;
                    }
                    if(FixedAsset.ClosedByIntegration.HasValue)
                    {
                        item.ClosedByIntegration = FixedAsset.ClosedByIntegration.Value;
                    }
                    // String fields are copied whenever they are not null, so an empty string is
                    // stored as sent.
                    if (FixedAsset.Code != null)
                    {
                        item.Code = FixedAsset.Code;
                    }
                    if (FixedAsset.Comment != null)
                    {
                        item.Comment = FixedAsset.Comment;
                    }
                    if (FixedAsset.CostCentre != null)
                    {
                        item.CostCentre = FixedAsset.CostCentre;
                    }
                    // Several references come as both a text field and an ID field, such as
                    // Currencies and OA_CurrenciesID. Each is copied independently, and nothing in
                    // this method makes them agree.
                    if (FixedAsset.Currencies != null)
                    {
                        item.Currencies = FixedAsset.Currencies;
                    }
                    // DateFunctioningBegan follows the date rule: if it is sent it is stored, and
                    // if it is missing its NULL flag is set.
                    if (FixedAsset.DateFunctioningBegan.HasValue)
                    {
                        item.DateFunctioningBegan = FixedAsset.DateFunctioningBegan.Value;
                    }
                    else
                    {
                        item.IsDateFunctioningBeganNULL = true;
                    }
                    if (FixedAsset.DateOfExpiration.HasValue)
                    {
                        item.DateOfExpiration = FixedAsset.DateOfExpiration.Value;
                    }
                    else
                    {
                        item.IsDateOfExpirationNull = true;
                    }
                    if (FixedAsset.Department != null)
                    {
                        item.Department = FixedAsset.Department;
                    }
                    if (FixedAsset.DepreciationAccrueAmount.HasValue)
                    {
                        item.DepreciationAccrueAmount = (double)FixedAsset.DepreciationAccrueAmount;
                    }
                    // The value is passed on as an int. Per the remarks, 0 is straight line and 1
                    // is declining balance, and other values are not rejected in this method.
                    if (FixedAsset.DepreciationAccrueMethodInt.HasValue)
                    {
                        item.DepreciationAccrueMethodInt = (int)FixedAsset.DepreciationAccrueMethodInt;
                    }
                    if (FixedAsset.DepreciationCost.HasValue)
                    {
                        item.DepreciationCost = (double)FixedAsset.DepreciationCost;
                    }
                    if (FixedAsset.IncomeDate.HasValue)
                    {
                        item.IncomeDate = FixedAsset.IncomeDate.Value;
                    }
                    else
                    {
                        item.IsIncomeDateNULL = true;
                    }
                    if (FixedAsset.InventoryNumber != null)
                    {
                        item.InventoryNumber = FixedAsset.InventoryNumber;
                    }
                    if (FixedAsset.ItemGroup != null)
                    {
                        item.ItemGroup = FixedAsset.ItemGroup;
                    }
                    if (FixedAsset.ItemWriteOffExpenseAccount != null)
                    {
                        item.ItemWriteOffExpenseAccount = FixedAsset.ItemWriteOffExpenseAccount;
                    }
                    if (FixedAsset.LiquidationValue.HasValue)
                    {
                        item.LiquidationValue = (double)FixedAsset.LiquidationValue;
                    }
                    if (FixedAsset.Manufacturer != null)
                    {
                        item.Manufacturer = FixedAsset.Manufacturer;
                    }
                    if (FixedAsset.ManufacturerNumber != null)
                    {
                        item.ManufacturerNumber = FixedAsset.ManufacturerNumber;
                    }
                    if (FixedAsset.Name != null)
                    {
                        item.Name = FixedAsset.Name;
                    }
                    if (FixedAsset.NotValuable.HasValue)
                    {
                        item.NotValuable = (bool)FixedAsset.NotValuable;
                    }
                    // The OA_ ID fields are copied as raw values. This method does not check
                    // whether they point to existing records.
                    if (FixedAsset.OA_AccountsIDExpenseAccount.HasValue)
                    {
                        item.OA_AccountsIDExpenseAccount = FixedAsset.OA_AccountsIDExpenseAccount.Value;
                    }
                    if (FixedAsset.OA_CostCentreID.HasValue)
                    {
                        item.OA_CostCentreID = FixedAsset.OA_CostCentreID.Value;
                    }
                    if (FixedAsset.OA_CurrenciesID.HasValue)
                    {
                        item.OA_CurrenciesID = FixedAsset.OA_CurrenciesID.Value;
                    }
                    if (FixedAsset.OA_DebitorCreditorID.HasValue)
                    {
                        item.OA_DebitorCreditorID = FixedAsset.OA_DebitorCreditorID.Value;
                    }
                    if (FixedAsset.OA_EmployeeDepartmentID.HasValue)
                    {
                        item.OA_EmployeeDepartmentID = FixedAsset.OA_EmployeeDepartmentID.Value;
                    }
                    if (FixedAsset.OA_ItemGroupID.HasValue)
                    {
                        item.OA_ItemGroupID = FixedAsset.OA_ItemGroupID.Value;
                    }
                    if (FixedAsset.OA_ManufacturersID.HasValue)
                    {
                        item.OA_ManufacturersID = FixedAsset.OA_ManufacturersID.Value;
                    }
                    if (FixedAsset.OA_StockUnitsID.HasValue)
                    {
                        item.OA_StockUnitsID = FixedAsset.OA_StockUnitsID.Value;
                    }
                    if (FixedAsset.ProductionDate.HasValue)
                    {
                        item.ProductionDate = FixedAsset.ProductionDate.Value;
                    }
                    else
                    {
                        item.IsProductionDateNULL = true;
                    }
                    if (FixedAsset.ProductionQuantityChargingPeriod.HasValue)
                    {
                        item.ProductionQuantityChargingPeriod = (double)FixedAsset.ProductionQuantityChargingPeriod;
                    }
                    if (FixedAsset.ProductionQuantityServiceLife.HasValue)
                    {
                        item.ProductionQuantityServiceLife = (double)FixedAsset.ProductionQuantityServiceLife;
                    }
                    // Quantity, like every numeric field, goes through the HasValue guard. A sent
                    // 0 is stored as 0, while an omitted quantity keeps the default from AddNew.
                    if (FixedAsset.Quantity.HasValue)
                    {
                        item.Quantity = (double)FixedAsset.Quantity;
                    }
                    if (FixedAsset.RemainedMonthsQuantityServiceLife.HasValue)
                    {
                        item.RemainedMonthsQuantityServiceLife = (double)FixedAsset.RemainedMonthsQuantityServiceLife;
                    }
                    if (FixedAsset.ResponsiblePersonIdentityNumber != null)
                    {
                        item.ResponsiblePersonIdentityNumber = FixedAsset.ResponsiblePersonIdentityNumber;
                    }
                    if (FixedAsset.SalePrice.HasValue)
                    {
                        item.SalePrice = (double)FixedAsset.SalePrice;
                    }
                    if (FixedAsset.ServiceLife.HasValue)
                    {
                        item.ServiceLife = (double)FixedAsset.ServiceLife;
                    }
                    if (FixedAsset.TechnicalDatas != null)
                    {
                        item.TechnicalDatas = FixedAsset.TechnicalDatas;
                    }
                    if(FixedAsset.TotalWear.HasValue)
                    {
                        item.TotalWear = (double)FixedAsset.TotalWear;
                    }
                    if (FixedAsset.TotalWearByPurchaseDocument.HasValue)
                    {
                        item.TotalWearByPurchaseDocument = (double)FixedAsset.TotalWearByPurchaseDocument;
                    }
                    if(FixedAsset.TotalWearOA_AccounstID.HasValue)
                    {
                        item.TotalWearOA_AccounstID = FixedAsset.TotalWearOA_AccounstID.Value;
                    }
                    if(FixedAsset.TotalWearRevaluationAmount.HasValue)
                    {
                        item.TotalWearRevaluationAmount = (double)FixedAsset.TotalWearRevaluationAmount;
                    }
                    // Transmetted is a date and follows the same NULL-flag rule as the other dates
                    // on this create path.
                    if (FixedAsset.Transmetted.HasValue)
                    {
                        item.Transmetted = (DateTime)FixedAsset.Transmetted;
                    }
                    else
                    {
                        item.IsTransmettedNULL = true;
                    }
                    if(FixedAsset.Unit != null)
                    {
                        item.Unit = FixedAsset.Unit;
                    }
                    if (FixedAsset.VAT.HasValue)
                    {
                        item.VAT = (double)FixedAsset.VAT;
                    }
                    // The cast to VATTypeItemENUM does not range-check, because an enum cast
                    // accepts any underlying value. Per the remarks, 0 is NotVAT, 1
                    // fromDebitorCreditor, 2 fromCompany and 3 the 8 percent type, and a value
                    // such as 7 passes the cast unchanged.
                    if (FixedAsset.VATType.HasValue)
                    {
                        item.VATType = (VATTypeItemENUM)FixedAsset.VATType;
                    }
                    if(FixedAsset.WearAccrueParentAccount != null)
                    {
                        item.WearAccrueParentAccount = FixedAsset.WearAccrueParentAccount;
                    }
                    // WrittenOff is copied as sent, and no related date or account is required for
                    // it in this method.
                    if (FixedAsset.WrittenOff.HasValue)
                    {
                        item.WrittenOff = FixedAsset.WrittenOff.Value;
                    }
                    if(FixedAsset.YearDepreciationCoefficient.HasValue)
                    {
                        item.YearDepreciationCoefficient = (double)FixedAsset.YearDepreciationCoefficient;
                    }

                    // Update saves the new record and reports success as a bool. On false, the
                    // item is disposed below and the method reaches the error exit.
                    if (item.Update())
                    {
                        // ID and IDFieldName are read from the item after Update and before
                        // Dispose, so the response names the record just created.
                        ReturnID returnID = new ReturnID();
                        returnID.ID = item.ID;
                        returnID.IDFieldName = item.IDFieldName;
                        item.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return Ok(returnID);
                    }

                    item.Dispose();
                }

            }
            catch (Exception ex)
            {

                // An exception becomes one error on dataBase with code -1 and its message, so it
                // is returned in the same list as recorded errors. The source name given is
                // FixedAssetsController, with an s, and log searches should use that.
                tools.AddError(dataBase, -1, ex.Message, "", "", "FixedAssetsController", "PostFixedAsset", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);

            }

            // Shared exit for a false Connect, a false Update or a caught exception. userName,
            // passed by ref to Connect, goes with dataBase to CombineErrors.
            errors = tools.CombineErrors(dataBase, userName);
            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(errors);
        }


        /// <summary>
        /// Update fixed asset
        /// </summary>
        /// <remarks>
        /// For filling of mandatory fields, use the field names and descriptions below. The field turns red when incorrectly filling them.
        /// <p>
        /// VATType – 0-NotVAT, 1-fromDebitorCreditor,2-fromCompany, 3-8percent.</p>
        /// <p>DepreciationAccrueMethodInt – 0-Straight line, 1-Declining balance.</p>
        ///</remarks>
        [HttpPut]
        public async Task<IActionResult> PutFixedAsset(FixedAssetUpdate FixedAsset)
        {
            // Same per-request DataBase lifecycle as PostFixedAsset, with GetByID in place of
            // AddNew.
            DataBase dataBase;

            string companyName = "";
            string databaseName = "";
            string userName = "";
            DateTime RegDate = DateTime.MinValue;

            List<Error> errors = new List<Error>();

            dataBase = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(FixedAsset.Token, ref dataBase, ref userName))
                {
                    // The item is bound by GetByID rather than AddNew, so the Update below writes
                    // to the existing record.
                    FixedAssets item = new FixedAssets();

                    // GetByID loads the stored record by OA_ItemsID. Each field below overwrites
                    // only what the request sends, so a request with every field null still calls
                    // Update with the loaded values unchanged.
                    if (item.GetByID(FixedAsset.OA_ItemsID, dataBase))
                    {
                        if (FixedAsset.BalanceCost.HasValue)
                        {
                            item.BalanceCost = (double)FixedAsset.BalanceCost;
                        }
                        if (FixedAsset.BalanceCostParentAccount != null)
                        {
                            item.BalanceCostParentAccount = FixedAsset.BalanceCostParentAccount;
                        }
                        if (FixedAsset.BalanceCostParentAccountOA_AccountsID.HasValue)
                        {
                            item.BalanceCostParentAccountOA_AccountsID = FixedAsset.BalanceCostParentAccountOA_AccountsID.Value;
                        }
                        if (FixedAsset.BalanceCostRevaluationAmount.HasValue)
                        {
                            item.BalanceCostRevaluationAmount = (double)FixedAsset.BalanceCostRevaluationAmount;
                        }
                        if (FixedAsset.ChargingMonthsQuantity.HasValue)
                        {
                            item.ChargingMonthsQuantity = (double)FixedAsset.ChargingMonthsQuantity.Value;
                        }
                        // Unlike PostFixedAsset, a null date here leaves the stored date in place.
                        // No NULL flag is touched anywhere in this method.
                        if (FixedAsset.CloseDate.HasValue)
                        {
                            item.CloseDate = FixedAsset.CloseDate.Value;
                        }
                        if (FixedAsset.ClosedByDesintegration.HasValue)
                        {
                            item.ClosedByDesintegration = FixedAsset.ClosedByDesintegration.Value;
                        }
                        if (FixedAsset.ClosedByIntegration.HasValue)
                        {
                            item.ClosedByIntegration = FixedAsset.ClosedByIntegration.Value;
                        }
                        // Strings follow the create path: null keeps the stored text, while an
                        // empty string replaces it.
                        if (FixedAsset.Code != null)
                        {
                            item.Code = FixedAsset.Code;
                        }
                        if (FixedAsset.Comment != null)
                        {
                            item.Comment = FixedAsset.Comment;
                        }
                        if (FixedAsset.CostCentre != null)
                        {
                            item.CostCentre = FixedAsset.CostCentre;
                        }
                        if (FixedAsset.Currencies != null)
                        {
                            item.Currencies = FixedAsset.Currencies;
                        }
                        if (FixedAsset.DateFunctioningBegan.HasValue)
                        {
                            item.DateFunctioningBegan = FixedAsset.DateFunctioningBegan.Value;
                        }
                        if (FixedAsset.DateOfExpiration.HasValue)
                        {
                            item.DateOfExpiration = FixedAsset.DateOfExpiration.Value;
                        }
                        if (FixedAsset.Department != null)
                        {
                            item.Department = FixedAsset.Department;
                        }
                        if (FixedAsset.DepreciationAccrueAmount.HasValue)
                        {
                            // Numbers are cast only after HasValue, so a sent 0 overwrites the
                            // stored amount while an omitted one does not. For example, a stored
                            // 500 with 0 sent becomes 0, and with nothing sent it stays 500.
                            item.DepreciationAccrueAmount = (double)FixedAsset.DepreciationAccrueAmount;
                        }
                        if (FixedAsset.DepreciationAccrueMethodInt.HasValue)
                        {
                            // Same unchecked int as on create; 0 and 1 are the documented methods.
                            item.DepreciationAccrueMethodInt = (int)FixedAsset.DepreciationAccrueMethodInt;
                        }
                        if (FixedAsset.DepreciationCost.HasValue)
                        {
                            item.DepreciationCost = (double)FixedAsset.DepreciationCost;
                        }
                        if (FixedAsset.IncomeDate.HasValue)
                        {
                            item.IncomeDate = FixedAsset.IncomeDate.Value;
                        }
                        if (FixedAsset.InventoryNumber != null)
                        {
                            item.InventoryNumber = FixedAsset.InventoryNumber;
                        }
                        if (FixedAsset.ItemGroup != null)
                        {
                            item.ItemGroup = FixedAsset.ItemGroup;
                        }
                        if (FixedAsset.ItemWriteOffExpenseAccount != null)
                        {
                            item.ItemWriteOffExpenseAccount = FixedAsset.ItemWriteOffExpenseAccount;
                        }
                        if (FixedAsset.LiquidationValue.HasValue)
                        {
                            item.LiquidationValue = (double)FixedAsset.LiquidationValue;
                        }
                        if (FixedAsset.Manufacturer != null)
                        {
                            item.Manufacturer = FixedAsset.Manufacturer;
                        }
                        if (FixedAsset.ManufacturerNumber != null)
                        {
                            item.ManufacturerNumber = FixedAsset.ManufacturerNumber;
                        }
                        if (FixedAsset.Name != null)
                        {
                            item.Name = FixedAsset.Name;
                        }
                        if (FixedAsset.NotValuable.HasValue)
                        {
                            item.NotValuable = (bool)FixedAsset.NotValuable;
                        }
                        if (FixedAsset.OA_AccountsIDExpenseAccount.HasValue)
                        {
                            item.OA_AccountsIDExpenseAccount = FixedAsset.OA_AccountsIDExpenseAccount.Value;
                        }
                        if (FixedAsset.OA_CostCentreID.HasValue)
                        {
                            item.OA_CostCentreID = FixedAsset.OA_CostCentreID.Value;
                        }
                        if (FixedAsset.OA_CurrenciesID.HasValue)
                        {
                            item.OA_CurrenciesID = FixedAsset.OA_CurrenciesID.Value;
                        }
                        if (FixedAsset.OA_DebitorCreditorID.HasValue)
                        {
                            item.OA_DebitorCreditorID = FixedAsset.OA_DebitorCreditorID.Value;
                        }
                        if (FixedAsset.OA_EmployeeDepartmentID.HasValue)
                        {
                            item.OA_EmployeeDepartmentID = FixedAsset.OA_EmployeeDepartmentID.Value;
                        }
                        if (FixedAsset.OA_ItemGroupID.HasValue)
                        {
                            item.OA_ItemGroupID = FixedAsset.OA_ItemGroupID.Value;
                        }
                        if (FixedAsset.OA_ManufacturersID.HasValue)
                        {
                            item.OA_ManufacturersID = FixedAsset.OA_ManufacturersID.Value;
                        }
                        if (FixedAsset.OA_StockUnitsID.HasValue)
                        {
                            item.OA_StockUnitsID = FixedAsset.OA_StockUnitsID.Value;
                        }
                        if (FixedAsset.ProductionDate.HasValue)
                        {
                            item.ProductionDate = FixedAsset.ProductionDate.Value;
                        }
                        if (FixedAsset.ProductionQuantityChargingPeriod.HasValue)
                        {
                            item.ProductionQuantityChargingPeriod = (double)FixedAsset.ProductionQuantityChargingPeriod;
                        }
                        if (FixedAsset.ProductionQuantityServiceLife.HasValue)
                        {
                            item.ProductionQuantityServiceLife = (double)FixedAsset.ProductionQuantityServiceLife;
                        }
                        if (FixedAsset.Quantity.HasValue)
                        {
                            item.Quantity = (double)FixedAsset.Quantity;
                        }
                        if (FixedAsset.RemainedMonthsQuantityServiceLife.HasValue)
                        {
                            item.RemainedMonthsQuantityServiceLife = (double)FixedAsset.RemainedMonthsQuantityServiceLife;
                        }
                        if (FixedAsset.ResponsiblePersonIdentityNumber != null)
                        {
                            item.ResponsiblePersonIdentityNumber = FixedAsset.ResponsiblePersonIdentityNumber;
                        }
                        if (FixedAsset.SalePrice.HasValue)
                        {
                            item.SalePrice = (double)FixedAsset.SalePrice;
                        }
                        if (FixedAsset.ServiceLife.HasValue)
                        {
                            item.ServiceLife = (double)FixedAsset.ServiceLife;
                        }
                        if (FixedAsset.TechnicalDatas != null)
                        {
                            item.TechnicalDatas = FixedAsset.TechnicalDatas;
                        }
                        if (FixedAsset.TotalWear.HasValue)
                        {
                            item.TotalWear = (double)FixedAsset.TotalWear;
                        }
                        if (FixedAsset.TotalWearByPurchaseDocument.HasValue)
                        {
                            item.TotalWearByPurchaseDocument = (double)FixedAsset.TotalWearByPurchaseDocument;
                        }
                        if (FixedAsset.TotalWearOA_AccounstID.HasValue)
                        {
                            item.TotalWearOA_AccounstID = FixedAsset.TotalWearOA_AccounstID.Value;
                        }
                        if (FixedAsset.TotalWearRevaluationAmount.HasValue)
                        {
                            item.TotalWearRevaluationAmount = (double)FixedAsset.TotalWearRevaluationAmount;
                        }
                        // Transmetted is cast from its nullable form only after HasValue, so a
                        // missing value keeps the stored one.
                        if (FixedAsset.Transmetted.HasValue)
                        {
                            item.Transmetted = (DateTime)FixedAsset.Transmetted;
                        }
                        if(FixedAsset.Unit != null)
                        {
                            item.Unit = FixedAsset.Unit;
                        }
                        if (FixedAsset.VAT.HasValue)
                        {
                            item.VAT = (double)FixedAsset.VAT;
                        }
                        if (FixedAsset.VATType.HasValue)
                        {
                            // Same unchecked enum cast as on create; any underlying value passes.
                            item.VATType = (VATTypeItemENUM)FixedAsset.VATType;
                        }
                        if (FixedAsset.WearAccrueParentAccount != null)
                        {
                            item.WearAccrueParentAccount = FixedAsset.WearAccrueParentAccount;
                        }
                        if (FixedAsset.WrittenOff.HasValue)
                        {
                            item.WrittenOff = FixedAsset.WrittenOff.Value;
                        }
                        if (FixedAsset.YearDepreciationCoefficient.HasValue)
                        {
                            item.YearDepreciationCoefficient = (double)FixedAsset.YearDepreciationCoefficient;
                        }

                        // If Update returns false, control leaves this block, disposes the item
                        // below and ends at the shared error exit.
                        if (item.Update())
                        {
                            // The returned ID is read back from the item after saving, so it is
                            // the record loaded by GetByID.
                            ReturnID returnID = new ReturnID();
                            returnID.ID = item.ID;
                            returnID.IDFieldName = item.IDFieldName;
                            item.Dispose();
                            dataBase.CloseDatabase();
                            dataBase.Dispose();

                            return Ok(returnID);
                        }

                    }
                    else
                    {
                        // Lookup failure returns here with its errors and nothing is written. This
                        // path closes the DataBase itself instead of using the exit at the bottom.
                        errors = tools.CombineErrors(dataBase, userName);
                        item.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return BadRequest(errors);
                    }

                    // Reached only when Update returned false.
                    item.Dispose();

                }

            }
            catch (Exception ex)
            {

                // Caught exceptions are recorded with code -1 under the method name PutFixedAsset
                // and returned with the other errors.
                tools.AddError(dataBase, -1, ex.Message, "", "", "FixedAssetsController", "PutFixedAsset", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);

            }

            // Shared exit for a false Connect, a false Update or an exception.
            errors = tools.CombineErrors(dataBase, userName);
            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(errors);
        }


        /// <summary>
        /// Delete fixed asset
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteFixedAsset(FixedAssetDelete FixedAsset)
        {
            DataBase dataBase;

            string companyName = "";
            string databaseName = "";
            string userName = "";
            DateTime RegDate = DateTime.MinValue;

            List<Error> errors = new List<Error>();

            dataBase = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(FixedAsset.Token, ref dataBase, ref userName))
                {

                    // Only OA_ItemsID and Token are read from the request in this action.
                    FixedAssets item = new FixedAssets();

                    // Delete takes OA_ItemsID and dataBase directly, with no GetByID first. An
                    // unknown ID is therefore settled inside Delete and shows up here only as a
                    // false result.
                    if (item.Delete(FixedAsset.OA_ItemsID, dataBase))
                    {
                        // ID and IDFieldName are read from the item after Delete, so they hold
                        // whatever Delete left on the object.
                        ReturnID returnID = new ReturnID();
                        returnID.ID = item.ID;
                        returnID.IDFieldName = item.IDFieldName;


                        item.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return Ok(returnID);
                    }

                    // Reached when Delete returns false; the errors go out through the exit below.
                    item.Dispose();
                }

            }
            catch (Exception ex)
            {

                // An exception becomes one error with code -1, recorded under the method name
                // DeleteFixedAsset.
                tools.AddError(dataBase, -1, ex.Message, "", "", "FixedAssetsController", "DeleteFixedAsset", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);

            }

            // Shared exit; dataBase is closed and disposed here on every failing path, including a
            // refused token.
            errors = tools.CombineErrors(dataBase, userName);
            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(errors);
        }
    }
}
