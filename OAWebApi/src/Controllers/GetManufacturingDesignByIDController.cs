/*
 * Checks the request token, loads a manufacturing design by ID, and returns its header fields with
 * its bill-of-materials rows. Connect fills Database and LogOns_GUID by ref. GetByID loads the
 * design, and GetDataTableManufacturingDesignBOM then gives the rows that are copied one by one
 * into ManufacturingDesignBOM objects. A failed Connect, a failed GetByID and any exception each
 * return BadRequest with the errors combined for LogOns_GUID. Every return path closes and
 * disposes Database first.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    ///  
    ///   1. Receive Manufacturing design ID and return manufacturing design object
    /// 
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class GetManufacturingDesignByIDController : ControllerBase
	{
        private readonly ILogger<GetManufacturingDesignByIDController> _logger;

        public GetManufacturingDesignByIDController(ILogger<GetManufacturingDesignByIDController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Returns design by ID
        /// </summary>
        /// <param name="manufacturingDesign"></param>
        /// <returns></returns>
        /// 
        [HttpPost]
        public async Task<ActionResult<ManufacturingDesignListItem>> PostManufacturingDesign(OAWebAPI.Models.ManufacturingDesign manufacturingDesign)
        {
			DataBase Database = null;
			string CompanyGUID = "";
			string LogOns_GUID = "";
			string Msg = "";
			int i;
			DateTime dtDateOfExpiration = DateTime.MinValue;
			List<Error> Errors = new List<Error>();

            // Created before the try so the catch block can pass the same instance to AddError and
            // CombineErrors.
            Database = new DataBase();
            Tools tl = new Tools();
			LogOn log = new LogOn();
            try
            {
				if (log.Connect(manufacturingDesign.Token, ref Database, ref LogOns_GUID))
				{
					OA_BusinessObject.ManufacturingDesign md = new OA_BusinessObject.ManufacturingDesign();
					// This early return disposes the design and closes the connection itself,
					// because it skips the cleanup at the end of the success path.
					if (!md.GetByID(manufacturingDesign.OA_ManufacturingDesignID, Database, false))
					{
						Errors = tl.CombineErrors(Database, LogOns_GUID);
						md.Dispose();
						Database.CloseDatabase();
						Database.Dispose();
						return BadRequest(Errors);
					}
					ManufacturingDesignListItem re = new ManufacturingDesignListItem();
					re.OA_ManufacturingDesignID = md.ID;
					re.Code = md.Code;
					re.Comment = md.Comment;
					re.Name = md.Name;
					re.OA_ItemsID = md.OA_ItemsID;
					re.OA_StockUnitsID = md.OA_StockUnitsID;
					re.Quantity = md.Quantity;
					re.Unit = md.Unit;
					
					// The BOM table is read from md only after GetByID has succeeded on it.
					DataTable DataTableManufacturingDesignBOM = md.GetDataTableManufacturingDesignBOM();

					// An empty table leaves ManufacturingDesignBOMs with no rows added.
					if (DataTableManufacturingDesignBOM.Rows.Count > 0)
					{
						for (i = 0; i < DataTableManufacturingDesignBOM.Rows.Count; i++)
						{
							ManufacturingDesignBOM mdb = new ManufacturingDesignBOM();
							// Both key columns are cast directly with no DBNull check, so a null
							// or non-Int32 cell throws InvalidCastException and the request ends
							// in the catch block with BadRequest.
							mdb.OA_ManufacturingDesignBOMID = (int)DataTableManufacturingDesignBOM.Rows[i]["OA_ManufacturingDesignBOMID"];
							mdb.OA_ManufacturingDesignID = (int)DataTableManufacturingDesignBOM.Rows[i]["OA_ManufacturingDesignID"];
							// The other numeric columns go through Tools.NullValue with "0" as the
							// fallback before Convert.ToInt32; text that does not parse as a
							// number throws FormatException into the catch block.
							mdb.OA_ItemsID = (Convert.ToInt32(Tools.NullValue(DataTableManufacturingDesignBOM.Rows[i]["OA_ItemsID"], "0")));
							mdb.OA_StockUnitsID = (Convert.ToInt32(Tools.NullValue(DataTableManufacturingDesignBOM.Rows[i]["OA_StockUnitsID"], "0")));
							mdb.Code = Tools.NullValue(DataTableManufacturingDesignBOM.Rows[i]["Code"], "");
                            mdb.Unit = Tools.NullValue(DataTableManufacturingDesignBOM.Rows[i]["Unit"], "");
                            mdb.SequenceNumber = (Convert.ToInt32(Tools.NullValue(DataTableManufacturingDesignBOM.Rows[i]["SequenceNumber"], "0")));
                            // The stored item type is cast to ItemTypeENUM without a range check,
                            // because C# enum casts accept any integer. For example, a cell
                            // holding 99 yields an enum value of 99 even if no member has that
                            // number.
                            int itemType = (Convert.ToInt32(Tools.NullValue(DataTableManufacturingDesignBOM.Rows[i]["Item type"], "0")));
                            mdb.ItemType = (ItemTypeENUM)itemType;
                            mdb.MaterialName = Tools.NullValue(DataTableManufacturingDesignBOM.Rows[i]["Material name"], "");
							// Quantity is parsed as a double, so fractional amounts such as 2.5
							// units of a material are kept.
							mdb.Quantity = (Convert.ToDouble(Tools.NullValue(DataTableManufacturingDesignBOM.Rows[i]["Quantity"], "0")));
							mdb.OA_CostDriverID = (Convert.ToInt32(Tools.NullValue(DataTableManufacturingDesignBOM.Rows[i]["OA_CostDriverID"], "0")));
							mdb.CostDriver = Tools.NullValue(DataTableManufacturingDesignBOM.Rows[i]["Cost driver"], "");
							re.ManufacturingDesignBOMs.Add(mdb);
						}
					}

					// The design and the connection are released before returning; returning re
					// gives a 200 response with the design and its BOM list as the body.
					md.Dispose();
					Database.CloseDatabase();
					Database.Dispose();
					return re;
				}
				else
				{
					// Connect failed, so no design was created and only the connection needs
					// closing before the errors are returned.
					Errors = tl.CombineErrors(Database, LogOns_GUID);
					Database.CloseDatabase();
					Database.Dispose();
					return BadRequest(Errors);
				}
            }
            catch (Exception ex)
            {
				// The exception message is recorded through the same Database that CombineErrors
				// then receives along with LogOns_GUID to build the 400 response.
				tl.AddError(Database, -1, ex.Message, "", "", "GetManufacturingDesignByIDController", "PostManufacturingDesign",
					"JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
				Errors = tl.CombineErrors(Database, LogOns_GUID);
				Database.CloseDatabase();
				Database.Dispose();
				return BadRequest(Errors);
			}
		}
	}
}
