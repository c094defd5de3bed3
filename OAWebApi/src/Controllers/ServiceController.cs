/*
 * Creates, updates and deletes service records through POST, PUT and DELETE on one route. Each
 * action logs on with the request token, works on an OA_BusinessObject.Service bound to that
 * DataBase, and on success returns a ReturnID with 200. POST and PUT copy the same set of optional
 * request fields onto the object before Update, with strings and nullable values applied only when
 * present. Any failure is collected from the DataBase and logon text and returned with 400. The
 * DataBase stays open until Update or Delete has finished and the ReturnID has been read, then is
 * closed and disposed.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OA_BusinessObject;
using System.Collections.Generic;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Routed as api/Service; the request models bind from the body under [ApiController], DELETE
    /// included.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class ServiceController : ControllerBase
    {
        private readonly ILogger<ServiceController> _logger;

        public ServiceController(ILogger<ServiceController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Adds a service: AddNew prepares S on DB, request fields are applied, and Update writes
        /// the row.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostService(ServiceAdd service)
        {
            DataBase DB;
            string sError = "", sWarning = "", sLogOn = "";
            int AccountID = 0;
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> lErrors = new List<Error>();
            DB = new DataBase();
            Tools TL = new Tools();
            LogOn LG = new LogOn();

            try
            {
                if (LG.Connect(service.Token, ref DB, ref sLogOn))
                {
                    // The type is written with its namespace, and the same form is used in every
                    // action of this file.
                    OA_BusinessObject.Service S = new OA_BusinessObject.Service();
                    S.AddNew(DB);

                    // CloseDate is the one field with an explicit else: when it is absent,
                    // IsCloseDateNULL is set instead of leaving the value untouched.
                    if (service.CloseDate.HasValue)
                    {
                        S.CloseDate = service.CloseDate.Value;
                    }
                    else
                    {
                        S.IsCloseDateNULL = true;
                    }

                    // A null string means not sent, so the value already on S is kept; the string
                    // fields below follow the same rule.
                    if (service.Code != null)
                    {
                        S.Code = service.Code;
                    }

                    if (service.Comment != null)
                    {
                        S.Comment = service.Comment;
                    }

                    if (service.Currencies != null)
                    {
                        S.Currencies = service.Currencies;
                    }

                    if (service.ExpenseAccountForServicePurchase != null)
                    {
                        S.ExpenseAccountForServicePurchase = service.ExpenseAccountForServicePurchase;
                    }

                    if (service.ItemGroup != null)
                    {
                        S.ItemGroup = service.ItemGroup;
                    }

                    if (service.Name != null)
                    {
                        S.Name = service.Name;
                    }

                    // The ID fields and SalePrice are nullable in the request and are applied only
                    // when HasValue is true.
                    if (service.OA_AccountsID.HasValue)
                    {
                        S.OA_AccountsID = service.OA_AccountsID.Value;
                    }

                    if (service.OA_CurrenciesID.HasValue)
                    {
                        S.OA_CurrenciesID = service.OA_CurrenciesID.Value;
                    }

                    if (service.OA_ItemGroupID.HasValue)
                    {
                        S.OA_ItemGroupID = service.OA_ItemGroupID.Value;
                    }

                    if (service.OA_StockUnitsID.HasValue)
                    {
                        S.OA_StockUnitsID = service.OA_StockUnitsID.Value;
                    }

                    if (service.SalePrice.HasValue)
                    {
                        // The request value is converted with an explicit cast to double before it
                        // is assigned to S.SalePrice.
                        S.SalePrice = (double)(service.SalePrice.Value);
                    }

                    if (service.Unit != null)
                    {
                        S.Unit = service.Unit;
                    }

                    if (service.VATType.HasValue)
                    {
                        // The numeric VATType is cast to VATTypeItemENUM; a C# enum cast accepts
                        // any value of the underlying type, even one that names no member.
                        S.VATType = (VATTypeItemENUM)(service.VATType.Value);
                    }

                    // On false, failure details are expected on DB, where CombineErrors at the
                    // shared exit collects them.
                    bool bUpdate = S.Update();

                    if (bUpdate)
                    {
                        // ID and IDFieldName are copied before S is disposed.
                        ReturnID ReID = new ReturnID();
                        ReID.ID = S.ID;
                        ReID.IDFieldName = S.IDFieldName;

                        S.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReID);
                    }
                    S.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is logged on DB with code -1 so it joins the errors
                // returned below.
                TL.AddError(DB, -1, ex.Message, "", "", "ServicesController", "Postservice", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            lErrors = TL.CombineErrors(DB, sLogOn);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }

        /// <summary>
        /// Loads the service by OA_ItemsID, applies the same field rules as PostService, and calls
        /// Update.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutService(ServiceUpdate service)
        {
            DataBase DB;
            string sError = "", sWarning = "", sLogOn = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> lErrors = new List<Error>();
            DB = new DataBase();
            Tools TL = new Tools();
            LogOn LG = new LogOn();

            try
            {
                if (LG.Connect(service.Token, ref DB, ref sLogOn))
                {
                    OA_BusinessObject.Service S = new OA_BusinessObject.Service();
                    bool bGetByID = S.GetByID(service.OA_ItemsID, DB, false);

                    // On a failed lookup, this branch cleans up and returns before any field is
                    // set or Update is called.
                    if (!bGetByID)
                    {
                        lErrors = TL.CombineErrors(DB, sLogOn);
                        S.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(lErrors);
                    }

                    // As in PostService, leaving CloseDate out of an update sets IsCloseDateNULL,
                    // while other absent fields keep their loaded values.
                    if (service.CloseDate.HasValue)
                    {
                        S.CloseDate = service.CloseDate.Value;
                    }
                    else
                    {
                        S.IsCloseDateNULL = true;
                    }

                    if (service.Code != null)
                    {
                        S.Code = service.Code;
                    }

                    if (service.Comment != null)
                    {
                        S.Comment = service.Comment;
                    }

                    if (service.Currencies != null)
                    {
                        S.Currencies = service.Currencies;
                    }

                    if (service.ExpenseAccountForServicePurchase != null)
                    {
                        S.ExpenseAccountForServicePurchase = service.ExpenseAccountForServicePurchase;
                    }

                    if (service.ItemGroup != null)
                    {
                        S.ItemGroup = service.ItemGroup;
                    }

                    if (service.Name != null)
                    {
                        S.Name = service.Name;
                    }

                    if (service.OA_AccountsID.HasValue)
                    {
                        S.OA_AccountsID = service.OA_AccountsID.Value;
                    }

                    if (service.OA_CurrenciesID.HasValue)
                    {
                        S.OA_CurrenciesID = service.OA_CurrenciesID.Value;
                    }

                    if (service.OA_ItemGroupID.HasValue)
                    {
                        S.OA_ItemGroupID = service.OA_ItemGroupID.Value;
                    }

                    if (service.OA_StockUnitsID.HasValue)
                    {
                        S.OA_StockUnitsID = service.OA_StockUnitsID.Value;
                    }

                    if (service.SalePrice.HasValue)
                    {
                        S.SalePrice = (double)(service.SalePrice.Value);
                    }

                    if (service.Unit != null)
                    {
                        S.Unit = service.Unit;
                    }

                    if (service.VATType.HasValue)
                    {
                        S.VATType = (VATTypeItemENUM)(service.VATType.Value);
                    }

                    bool bUpdate = S.Update();

                    if (bUpdate)
                    {
                        ReturnID ReID = new ReturnID();
                        ReID.ID = S.ID;
                        ReID.IDFieldName = S.IDFieldName;

                        S.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReID);
                    }
                    S.Dispose();
                }
            }
            catch (Exception ex)
            {
                TL.AddError(DB, -1, ex.Message, "", "", "ServicesController", "Putservice", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // A failed Update or a caught exception ends here; a failed lookup has already
            // returned above.
            lErrors = TL.CombineErrors(DB, sLogOn);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }

        /// <summary>
        /// Removes the service named by OA_ItemsID and answers with the same ReturnID shape as POST
        /// and PUT.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteService(ServiceDelete service)
        {
            DataBase DB;
            string sError = "", sWarning = "", sLogOn = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> lErrors = new List<Error>();
            DB = new DataBase();
            Tools TL = new Tools();
            LogOn LG = new LogOn();

            try
            {
                if (LG.Connect(service.Token, ref DB, ref sLogOn))
                {
                    OA_BusinessObject.Service S = new OA_BusinessObject.Service();
                    // Delete takes the ID and DB directly, so no GetByID step comes before it;
                    // false leads to the shared 400 exit.
                    bool bGetByID = S.Delete(service.OA_ItemsID, DB, false);

                    if (bGetByID)
                    {
                        ReturnID ReID = new ReturnID();
                        ReID.ID = S.ID;
                        ReID.IDFieldName = S.IDFieldName;

                        S.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReID);
                    }
                    S.Dispose();
                }
            }
            catch (Exception ex)
            {
                TL.AddError(DB, -1, ex.Message, "", "", "ServicesController", "Deleteservice", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            lErrors = TL.CombineErrors(DB, sLogOn);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }
    }
}
