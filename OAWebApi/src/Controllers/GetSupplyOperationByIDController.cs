/*
 * Loads one supply operation by its transaction ID and returns it over HTTP POST as a
 * SupplyOperationListItem holding the header and the item lines. The request's token goes to
 * LogOn.Connect, which receives the DataBase connection and user name by reference. The same
 * oaBase is then used by SupplyOperation.Get and by Tools.CombineErrors when it builds error
 * replies. Header properties are copied one by one from the business object, and each row of its
 * item DataTable becomes one SupplyOperationItem. Every return path closes and disposes oaBase,
 * and a failure at any step comes back as BadRequest carrying the combined error list.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing.Constraints;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// With the [controller] token the route resolves to api/GetSupplyOperationByID, which is the
    /// class name without its Controller suffix.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetSupplyOperationByIDController : ControllerBase
    {
        private readonly ILogger<GetSupplyOperationByIDController> _logger;

        /// <summary>
        /// ASP.NET Core dependency injection supplies the logger each time the controller is
        /// created for a request.
        /// </summary>
        public GetSupplyOperationByIDController(ILogger<GetSupplyOperationByIDController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// [ApiController] binds the Transaction from the request body, and only its Token and
        /// OA_TransactionsID are read. The declared result type lets the method return either the
        /// item directly or a BadRequest ActionResult.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<SupplyOperationListItem>> PostSupplyOperation(OAWebAPI.Models.Transaction supplyOperation)
        {
            DataBase oaBase;
            string sQuery = "", sResult = "", sUser="";
            int i;
            DateTime DateValue = DateTime.MinValue;
            List<Error> errors = new List<Error>();

            // oaBase is created before the try so that the catch block can still record errors on
            // it, combine them and close it.
            oaBase = new DataBase();
            Tools tool = new Tools();
            LogOn logOn = new LogOn();
            try
            {
                // Connect takes oaBase and sUser by reference, so it can hand back the connection
                // and the user name that every later call here uses. When it returns false,
                // control falls to the combined-error reply below the block.
                if (logOn.Connect(supplyOperation.Token,ref oaBase, ref sUser))
                {
                    SupplyOperationListItem s;
                    SupplyOperationItem si;
                    OA_BusinessObject.SupplyOperation so = new OA_BusinessObject.SupplyOperation();
                    // Get loads the record with the requested ID into so through the connection. A
                    // false result is answered with the errors that CombineErrors collects from
                    // oaBase and sUser.
                    bool bSuccess = so.Get(supplyOperation.OA_TransactionsID, oaBase, false);
                    if(!bSuccess)
                    {
                        errors = tool.CombineErrors(oaBase, sUser);
                        // The business object is disposed before the connection is closed, the
                        // same order used on the success path.
                        so.Dispose();
                        oaBase.CloseDatabase();
                        oaBase.Dispose();                        
                        return BadRequest(errors);
                    }
                    // Header values are copied field by field, so a property added to
                    // SupplyOperation is not returned until it is also mapped here.
                    s = new SupplyOperationListItem();
                    s.OA_TransactionsID = so.ID;
                    s.Amount= so.Amount;
                    s.BuyerCode= so.BuyerCode;
                    s.BuyerID= so.BuyerID;
                    s.BuyerName= so.BuyerName;
                    s.CostCentreName= so.CostCentreName;
                    s.Currency= so.Currency;
                    s.DebitorCreditorVATType = so.DebitorCreditorVATType;
                    s.DocumentalConfirm = so.DocumentalConfirm;
                    s.DocumentComment=so.DocumentComment;
                    s.DocumentDate= so.DocumentDate;
                    s.DocumentNumber= so.DocumentNumber;
                    // DueDate is copied only when the business object flags it as not null, so a
                    // missing due date leaves s.DueDate at its default instead of whatever
                    // so.DueDate holds.
                    if(!so.IsDueDateNULL)
                    {
                        s.DueDate = so.DueDate;
                    }
                    s.Excise= so.Excise;
                    s.ExpenseAccountForFixedAssetWriteOff= so.ExpenseAccountForFixedAssetWriteOff;
                    s.ExpenseAccountForFreeSupply = so.ExpenseAccountForFreeSupply;
                   s.ExpenseForWriteOffAccount = so.ExpenseForWriteOffAccount;
                   s.IncomesAccountForSupply = so.IncomesAccountForSupply;
                   s.IncomesAccountForUntaxed = so.IncomesAccountForUntaxed;
                   s.IncomesAccountForZeroVAT = so.IncomesAccountForZeroVAT;
                   s.IsRateFixed= so.IsRateFixed;
                   s.OA_CostCentreID= so.OA_CostCentreID;
                   s.OA_CurrenciesID= so.OA_CurrenciesID;
                   s.OA_ExpenseAccountForFixedAssetWriteOffID = so.OA_ExpenseAccountForFixedAssetWriteOffID;
                   s.OA_ExpenseAccountForFreeSupplyID = so.OA_ExpenseAccountForFreeSupplyID;
                   s.OA_ExpenseForWriteOffAccountsID = so.OA_ExpenseForWriteOffAccountsID;
                   s.OA_IncomesAccountForSupplyID = so.OA_IncomesAccountForSupplyID;
                   s.OA_IncomesAccountForUntaxedID = so.OA_IncomesAccountForUntaxedID;
                   s.OA_IncomesAccountForZeroVATID = so.OA_IncomesAccountForZeroVATID;
                   s.OA_ParentForBuyerAccountsID = so.OA_ParentForBuyerAccountsID;
                   s.OA_PayableExciseAccountsID = so.OA_PayableExciseAccountsID;
                   s.OA_PayableVATAccountsID = so.OA_PayableVATAccountsID;
                   s.OA_SalePriceTypesID = so.OA_SalePriceTypesID;
                   s.OA_StatusID = so.OA_StatusID;
                   s.OA_TransactionTypesID = so.OA_TransactionTypesID;
                   s.OwnerVATType = so.OwnerVATType;
                   s.ParentForBuyerAccount = so.ParentForBuyerAccount;
                   s.PayableExciseAccount = so.PayableExciseAccount;
                   s.PayableVATAccount = so.PayableVATAccount;
                   s.Rate = so.Rate;
                   s.ReceiverAddress = so.ReceiverAddress;
                   s.ReceiverAddressesID = so.ReceiverAddressesID;
                   s.ReceiverCode = so.ReceiverCode;
                   s.ReceiverID=so.ReceiverID;
                   s.ReceiverName=so.ReceiverName;
                   s.ReflectInformationInEntries= so.ReflectInformationInEntries;
                   s.RS_TaxDocument_ID= so.RS_TaxDocument_ID;
                   s.RS_TaxDocument_Number = so.RS_TaxDocument_Number;
                   s.RS_VAT_ID =so.RS_VAT_ID;
                   s.RS_VAT_Number = so.RS_VAT_Number;
                   s.RS_Waybill_ID= so.RS_Waybill_ID;
                   s.RS_Waybill_Number = so.RS_Waybill_Number;
                   // Cast to int because the response model stores this reason as a number.
                   s.SalePriceChangingLastReason= (int)so.SalePriceChangingLastReason;
                   s.SalePriceType= so.SalePriceType;
                   s.Status = so.Status;
                   s.Supplier = so.Supplier;
                   s.SupplierAddress = so.SupplierAddress;
                   s.SupplierAddressesID = so.SupplierAddressesID;
                   s.SupplierID=so.SupplierID;
                   s.VAT = so.VAT;
                   // Each row of the item table becomes one SupplyOperationItem, appended to
                   // s.SupplyOperationItems in row order. When there are no rows, nothing is
                   // added.
                   System.Data.DataTable dTable = so.GetDataTableItems();
                   if (dTable.Rows.Count > 0)
                   {                      
                       for(i=0;i<dTable.Rows.Count;i++)
                       {
                           si = new SupplyOperationItem();
                           // These two IDs are cast directly with no fallback, so a DBNull value
                           // here throws InvalidCastException and the request ends in the catch
                           // block.
                           si.OA_ManagerialEntriesID = (int)dTable.Rows[i]["OA_ManagerialEntriesID"];
                           si.OA_TransactionsID = (int)dTable.Rows[i]["OA_TransactionsID"];
                           si.Code=(string)Tools.NullValue( dTable.Rows[i]["Code"],"");
                           si.Item= (string)Tools.NullValue(dTable.Rows[i]["Item"],"");
                           si.OA_ItemsID=Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["OA_ItemsID"], "0"));
                           si.Quantity = Convert.ToDouble(Tools.NullValue(dTable.Rows[i]["Quantity"], "0"));
                           si.Unit= (string)Tools.NullValue(dTable.Rows[i]["Unit"], "");
                           si.OA_StockUnitsID= Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["OA_StockUnitsID"], "0"));
                           si.Price = Convert.ToDouble(Tools.NullValue(dTable.Rows[i]["Price"], "0"));
                           si.Amount = Convert.ToDouble(Tools.NullValue(dTable.Rows[i]["Amount"], "0"));
                           si.VATRate = Convert.ToDouble(Tools.NullValue(dTable.Rows[i]["VATRate"], "0"));
                           si.VAT = Convert.ToDouble(Tools.NullValue(dTable.Rows[i]["VAT"], "0"));
                           si.ExciseRate = Convert.ToDouble(Tools.NullValue(dTable.Rows[i]["ExciseRate"], "0"));
                           si.Excise = Convert.ToDouble(Tools.NullValue(dTable.Rows[i]["Excise"], "0"));
                           // Column names with spaces, such as "Quantity in register unit", must
                           // match the table's column names exactly, because a missing column
                           // makes the DataRow indexer throw ArgumentException.
                           si.QuantityInRegisterUnit = Convert.ToDouble(Tools.NullValue(dTable.Rows[i]["Quantity in register unit"], "0"));
                           si.RSItemCode= (string)Tools.NullValue(dTable.Rows[i]["RS item code"], "");
                           si.RSItemName= (string)Tools.NullValue(dTable.Rows[i]["RS item name"], "");
                           si.RSItemUnit= (string)Tools.NullValue(dTable.Rows[i]["RS item unit"], "");
                           si.OA_AccountsID= Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["OA_AccountsID"],"0"));
                           si.OA_EntriesID= Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["OA_EntriesID"], "0"));
                           si.RegisterParentAccount= (string)Tools.NullValue( dTable.Rows[i]["Register parent account"],"");
                           si.ErrorPointer = Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["ErrorPointer"], "0"));
                           si.ItemVATType= Convert.ToInt32(Tools.NullValue( dTable.Rows[i]["Item VAT type"],"0"));
                           si.RSItemVATType = Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["RS item VAT type"], "0"));
                           // Convert.ToBoolean is case-insensitive, so both the "False" and
                           // "false" fallbacks give false.
                           si.FreeSupply = Convert.ToBoolean(Tools.NullValue(dTable.Rows[i]["Free supply"], "False"));
                           si.ItemSalePrice = Convert.ToDouble(Tools.NullValue(dTable.Rows[i]["Item sale price"], "0"));
                           si.ItemSalePriceOA_CurrenciesID = Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["ItemSalePriceOA_CurrenciesID"], "0"));
                           si.ItemSalePriceCurrency = (string)Tools.NullValue(dTable.Rows[i]["Item sale price currency"], "");
                           si.ItemSalePriceOA_StockUnitsID = Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["ItemSalePriceOA_StockUnitsID"], "0"));
                           si.ItemSalePriceUnit= (string)Tools.NullValue(dTable.Rows[i]["Item sale price unit"],"");
                           si.ItemSalePriceInSaleCurrencyAndUnit = Convert.ToDouble(Tools.NullValue(dTable.Rows[i]["Item sale price in sale currency and unit"], "0"));
                           si.HasADoubleRegistrationUnit= Convert.ToBoolean(Tools.NullValue(dTable.Rows[i]["Has a double registration unit"], "false"));
                           si.OA_StockUnitsIDRegisterUnit= Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                           si.RegisterUnit= (string)Tools.NullValue(dTable.Rows[i]["Register unit"],"");
                           si.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["OA_CostCentreID"], "0"));
                           si.CostCentre= (string)Tools.NullValue(dTable.Rows[i]["Cost centre"],"");
                           si.SequenceNumber = Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["SequenceNumber"], "0"));
                           si.OA_AccountsIDExpenseAccount = Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["OA_AccountsIDExpenseAccount"], "0"));
                           si.ItemWriteOffExpenseAccount= (string)Tools.NullValue(dTable.Rows[i]["Item write-off expense account"],"");
                           si.ItemType= Convert.ToInt32(Tools.NullValue(dTable.Rows[i]["Item type"], "0"));
                           si.Comment= (string)Tools.NullValue(dTable.Rows[i]["Comment"], "");
                           s.SupplyOperationItems.Add(si);
                       }
                   }
                   // On success the business object is disposed and the connection closed and
                   // disposed, then s is returned, which ASP.NET Core sends as a 200 response.
                   so.Dispose();
                   oaBase.CloseDatabase();
                   oaBase.Dispose();
                   return s;
                }

                // This point is reached only when Connect returns false. No SupplyOperation exists
                // yet on this path, so only the connection is released.
                errors = tool.CombineErrors(oaBase, sUser);
                oaBase.CloseDatabase();
                oaBase.Dispose();
                return BadRequest(errors);
            }
            catch (Exception ex)
            {
                // The exception message is recorded on oaBase together with the class and method
                // names, and CombineErrors then gathers it into the list returned as BadRequest.
                tool.AddError(oaBase, -1, ex.Message, "", "", this.GetType().Name, "PostSupplyOperation", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                errors = tool.CombineErrors(oaBase, sUser);
                oaBase.CloseDatabase();
                oaBase.Dispose();
                return BadRequest(errors);
            }
        }
    }
}
