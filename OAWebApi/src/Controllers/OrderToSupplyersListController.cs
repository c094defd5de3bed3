/*
 * Returns one page of supplier orders as a string. After LogOn.Connect accepts the token,
 * OrdersToSupplyers.GetDataTable runs with the requested top count, filter, sort and page number.
 * If DB then holds no errors, ListResult.GetListResult packs the rows with O.RowCount and
 * O.PageCount into the response; otherwise, or on a rejected token or exception, combined errors
 * return 400.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using GalmeBex;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
namespace OAWebAPI.Controllers
	{ 
	[Route("api/[controller]")]
	[ApiController]
	[ApiExplorerSettings(GroupName = "Menegerial accounting")]
	public class OrderToSupplyersListController : ControllerBase
		{
		private readonly ILogger<OrderToSupplyersListController> _logger;
		public OrderToSupplyersListController(ILogger<OrderToSupplyersListController> logger)
			{
			_logger = logger;
			}
		[HttpPost]
		
		public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
			{
			string ErrorMessage="";
			string ExtendedInfo="";
			string LogOn="";
			string s="";
			DateTime d=DateTime.MinValue;
			List<Error> Errors=new List<Error>();
			DataBase DB=new DataBase();
			Tools T=new Tools();
			LogOn LO=new LogOn();
			try
				{
				if (LO.Connect(LP.Token, ref DB, ref LogOn))
					{
					OrdersToSupplyers O=new OrdersToSupplyers();
					DataTable DT=O.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
					// Success is judged by DB.ErrorsCount being 0, not by DT being non-null.
					if (DB.ErrorsCount()==0)
						{
						ListResult LR=new ListResult();
						s=LR.GetListResult(O.RowCount, O.PageCount, LP.TopRecordsCount, LP.PageNumber, DT);
						LR.Dispose();
						LR=null;
						if (DT!=null) DT=null;
						O.Dispose();
						DB.CloseDatabase();
						DB.Dispose();
						return Ok(s);
						}
					else
						{
						O.Dispose();
						}
					}
				}
			catch (Exception Cex)
				{
				T.AddError(DB, -1, Cex.Message, "", "", "OrderToSupplyersListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
				}
			Errors=T.CombineErrors(DB, LogOn);
			DB.CloseDatabase();
			DB.Dispose();
			return BadRequest(Errors);
			}

		}
	}
