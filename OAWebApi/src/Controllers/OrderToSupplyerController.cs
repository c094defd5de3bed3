/*
 * Exposes create, update and delete operations for supplier orders over HTTP, and each follows the
 * same pattern. LogOn.Connect checks the request token and fills the DataBase passed by ref. An
 * OrdersToSupplyers object is then created, loaded or deleted against that database, and the
 * request fields are copied onto it. Its item lines are edited through the DataTable returned by
 * GetDataTableItems, and only request fields that are not null are applied. Success returns 200
 * with a ReturnID holding the record's ID and ID field name; every failure path gathers errors
 * with Tools.CombineErrors and returns 400 with that list, closing and disposing DB before
 * returning.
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
	/// <summary>
	/// Routed at api/OrderToSupplyer, with POST, PUT and DELETE told apart only by HTTP verb; under
	/// ApiController each complex model parameter is bound from the request body.
	/// </summary>
	[Route("api/[controller]")]
	[ApiController]
	[ApiExplorerSettings(GroupName = "Menegerial accounting")]
	public class OrderToSupplyerController : ControllerBase
		{
		private readonly ILogger<OrderToSupplyerController> _logger;
		public OrderToSupplyerController(ILogger<OrderToSupplyerController> logger)
			{
			_logger = logger;
			}
		/// <summary>
		/// Creates an order: O starts as a new record on DB, header fields and item rows come from
		/// the request, and the result of O.Update chooses between the 200 and 400 responses. When
		/// LogOn.Connect returns false nothing is created and control drops to the shared error
		/// response at the end.
		/// </summary>
		[HttpPost]
		
		public async Task<ActionResult> PostOrderToSupplyer(OAWebAPI.Models.OrderToSupplyerInputAdd orderToSupplyer)
			{
			string ErrorMessage="";
			string ExtendedInfo="";
			string LogOn="";
			int step=0;
			int i;
			DateTime d=DateTime.MinValue;
			List<Error> Errors=new List<Error>();
			// DB is filled by LO.Connect through ref and is shared by O, Tools.AddError and
			// CombineErrors, so it is closed only after the errors have been combined.
			DataBase DB=new DataBase();
			Tools T=new Tools();
			LogOn LO=new LogOn();
			try
				{
				if (LO.Connect(orderToSupplyer.Token, ref DB, ref LogOn))
					{
					OrdersToSupplyers O=new OrdersToSupplyers();
					// O is started as a new record on DB before any field is assigned; PUT uses
					// Get instead to load an existing one.
					O.AddNew(DB);
					if (orderToSupplyer.CostCentreName!=null) O.CostCentreName=orderToSupplyer.CostCentreName;
					// Nullable values are cast only after the null check, so a missing value
					// leaves the object's own one; when a name and an ID for the same thing
					// (CostCentreName and OA_CostCentreID) are both sent, both are assigned, in
					// that order.
					if (orderToSupplyer.OA_CostCentreID!=null) O.OA_CostCentreID=(int)orderToSupplyer.OA_CostCentreID;
					if (orderToSupplyer.Currency!=null) O.Currency=orderToSupplyer.Currency;
					if (orderToSupplyer.OA_CurrenciesID!=null) O.OA_CurrenciesID=(int)orderToSupplyer.OA_CurrenciesID;
					if (orderToSupplyer.IsRateFixed!=null) O.IsRateFixed=(bool)orderToSupplyer.IsRateFixed;
					// Rate is applied only when O.IsRateFixed is true after the line above, so
					// IsRateFixed must be assigned first; for example, Rate 1.25 with IsRateFixed
					// false, or absent while the object's flag is false, leaves Rate unset.
					if (orderToSupplyer.Rate!=null && O.IsRateFixed) O.Rate=(double)orderToSupplyer.Rate;
					if (orderToSupplyer.DocumentComment!=null) O.DocumentComment=orderToSupplyer.DocumentComment;
					if (orderToSupplyer.DocumentDate!=null) O.DocumentDate=(System.DateTime)orderToSupplyer.DocumentDate;
					if (orderToSupplyer.DocumentNumber!=null) O.TransactionDocumentNumber=orderToSupplyer.DocumentNumber;
					// Unlike the other fields, a missing DueDate is not ignored: it sets
					// IsDueDateNULL, marking the due date as null.
					if (orderToSupplyer.DueDate!=null) O.DueDate=(DateTime)orderToSupplyer.DueDate; else O.IsDueDateNULL=true;
					if (orderToSupplyer.Status!=null) O.Status=orderToSupplyer.Status;
					if (orderToSupplyer.OA_StatusID!=null) O.OA_StatusID=(int)orderToSupplyer.OA_StatusID;
					if (orderToSupplyer.ReceiverAddress!=null) O.ReceiverAddress=orderToSupplyer.ReceiverAddress;
					if (orderToSupplyer.ReceiverAddressesID!=null) O.ReceiverAddressesID=(int)orderToSupplyer.ReceiverAddressesID;
					if (orderToSupplyer.SellerCode!=null) O.SellerCode=orderToSupplyer.SellerCode;
					if (orderToSupplyer.SellerID!=null) O.SellerID=(int)orderToSupplyer.SellerID;
					if (orderToSupplyer.SupplierCode!=null) O.SupplierCode=orderToSupplyer.SupplierCode;
					if (orderToSupplyer.SupplierID!=null) O.SupplierID=(int)orderToSupplyer.SupplierID;
					if (orderToSupplyer.SupplierAddressID!=null) O.SupplierAddressID=(int)orderToSupplyer.SupplierAddressID;
					if (orderToSupplyer.SupplierAddress!=null) O.SupplierAddress=orderToSupplyer.SupplierAddress;
					DataTable DT=O.GetDataTableItems();
					// Clearing the item table makes the new order hold exactly the rows sent in
					// the request, whatever GetDataTableItems returned.
					DT.Clear();
					// A null OrderToSupplyerItems list throws here and is reported through the
					// catch block; an empty list goes straight to Update with an empty item table.
					if (orderToSupplyer.OrderToSupplyerItems.Count>0)
						{
						for (i=0;i<orderToSupplyer.OrderToSupplyerItems.Count;i++)
							{
							DataRow DR;
							// The row is appended first and then filled by index, so j is always
							// the last row; with two rows already added, j is 2.
							DR=DT.NewRow();
							DT.Rows.Add(DR);
							int j=DT.Rows.Count-1;
							// Column names must match those of the table from GetDataTableItems,
							// including spaced names such as "Quantity in register unit"; an
							// unknown name throws ArgumentException, reported through the catch,
							// and a null input leaves the cell at its default.
							if (orderToSupplyer.OrderToSupplyerItems[i].Code!=null) DT.Rows[j]["Code"]=orderToSupplyer.OrderToSupplyerItems[i].Code;
							if (orderToSupplyer.OrderToSupplyerItems[i].OA_ItemsID!=null) DT.Rows[j]["OA_ItemsID"]=orderToSupplyer.OrderToSupplyerItems[i].OA_ItemsID;
							if (orderToSupplyer.OrderToSupplyerItems[i].Quantity!=null) DT.Rows[j]["Quantity"]=orderToSupplyer.OrderToSupplyerItems[i].Quantity;
							if (orderToSupplyer.OrderToSupplyerItems[i].Unit!=null) DT.Rows[j]["Unit"]=orderToSupplyer.OrderToSupplyerItems[i].Unit;
							if (orderToSupplyer.OrderToSupplyerItems[i].OA_StockUnitsID!=null) DT.Rows[j]["OA_StockUnitsID"]=orderToSupplyer.OrderToSupplyerItems[i].OA_StockUnitsID;
							if (orderToSupplyer.OrderToSupplyerItems[i].Price!=null) DT.Rows[j]["Price"]=orderToSupplyer.OrderToSupplyerItems[i].Price;
							if (orderToSupplyer.OrderToSupplyerItems[i].Amount!=null) DT.Rows[j]["Amount"]=orderToSupplyer.OrderToSupplyerItems[i].Amount;
							if (orderToSupplyer.OrderToSupplyerItems[i].VATRate!=null) DT.Rows[j]["VATRate"]=orderToSupplyer.OrderToSupplyerItems[i].VATRate;
							if (orderToSupplyer.OrderToSupplyerItems[i].VAT!=null) DT.Rows[j]["VAT"]=orderToSupplyer.OrderToSupplyerItems[i].VAT;
							if (orderToSupplyer.OrderToSupplyerItems[i].ExciseRate!=null) DT.Rows[j]["ExciseRate"]=orderToSupplyer.OrderToSupplyerItems[i].ExciseRate;
							if (orderToSupplyer.OrderToSupplyerItems[i].Excise!=null) DT.Rows[j]["Excise"]=orderToSupplyer.OrderToSupplyerItems[i].Excise;
							if (orderToSupplyer.OrderToSupplyerItems[i].QuantityInRegisterUnit!=null) DT.Rows[j]["Quantity in register unit"]=orderToSupplyer.OrderToSupplyerItems[i].QuantityInRegisterUnit;
							if (orderToSupplyer.OrderToSupplyerItems[i].SupplierItemCode!=null) DT.Rows[j]["Supplier item code"]=orderToSupplyer.OrderToSupplyerItems[i].SupplierItemCode;
							if (orderToSupplyer.OrderToSupplyerItems[i].SupplierItemName!=null) DT.Rows[j]["Supplier item name"]=orderToSupplyer.OrderToSupplyerItems[i].SupplierItemName;
							if (orderToSupplyer.OrderToSupplyerItems[i].SupplierItemUnit!=null) DT.Rows[j]["Supplier item unit"]=orderToSupplyer.OrderToSupplyerItems[i].SupplierItemUnit;
							if (orderToSupplyer.OrderToSupplyerItems[i].SupplierItemVATType!=null) DT.Rows[j]["Supplier item VAT type"]=orderToSupplyer.OrderToSupplyerItems[i].SupplierItemVATType;
							if (orderToSupplyer.OrderToSupplyerItems[i].OA_AccountsID!=null) DT.Rows[j]["OA_AccountsID"]=orderToSupplyer.OrderToSupplyerItems[i].OA_AccountsID;
							if (orderToSupplyer.OrderToSupplyerItems[i].RegisterParentAccount!=null) DT.Rows[j]["Register parent account"]=orderToSupplyer.OrderToSupplyerItems[i].RegisterParentAccount;
							if (orderToSupplyer.OrderToSupplyerItems[i].CostCentre!=null) DT.Rows[j]["Cost centre"]=orderToSupplyer.OrderToSupplyerItems[i].CostCentre;
							if (orderToSupplyer.OrderToSupplyerItems[i].OA_CostCentreID!=null) DT.Rows[j]["OA_CostCentreID"]=orderToSupplyer.OrderToSupplyerItems[i].OA_CostCentreID;
							if (orderToSupplyer.OrderToSupplyerItems[i].Comment!=null) DT.Rows[j]["Comment"]=orderToSupplyer.OrderToSupplyerItems[i].Comment;
							}
						}
					// Update's result alone decides the outcome; on false O is disposed and
					// control falls through to the shared error response built from the errors
					// held for DB and LogOn.
					bool rez=O.Update();
					if (rez)
						{
						ReturnID RID=new ReturnID();
						RID.ID=O.ID;
						RID.IDFieldName=O.IDFieldName;
						O.Dispose();
						DB.CloseDatabase();
						DB.Dispose();
						return Ok(RID);
						}
					else
						{
						O.Dispose();
						}
					}
				}
			catch (Exception Cex)
				{
				// The exception message is added to DB's error list so that CombineErrors below
				// returns it together with any other errors.
				T.AddError(DB, -1, Cex.Message, "", "", "OrderToSupplyersController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
				}
			// Reached when the token is rejected, when Update returns false, or after an exception
			// was caught.
			Errors=T.CombineErrors(DB, LogOn);
			DB.CloseDatabase();
			DB.Dispose();
			return BadRequest(Errors);
			}

		/// <summary>
		/// Updates an existing order found by OA_TransactionsID: header fields follow the same
		/// null-means-keep rule as POST, and item rows are added, changed or deleted according to
		/// each item's OA_ManagerialEntriesID and DeleteRow.
		/// </summary>
		[HttpPut]
		public async Task<IActionResult> PutOrderToSupplyer(OAWebAPI.Models.OrderToSupplyerInputUpdate orderToSupplyer)
			{
			string ErrorMessage="";
			string ExtendedInfo="";
			string LogOn="";
			DateTime d=DateTime.MinValue;
			List<Error> Errors=new List<Error>();
			DataBase DB=new DataBase();
			Tools T=new Tools();
			LogOn LO=new LogOn();
			try
				{
				if (LO.Connect(orderToSupplyer.Token, ref DB, ref LogOn))
					{
					OrdersToSupplyers O=new OrdersToSupplyers();
					// A null OA_TransactionsID makes the cast throw and is reported through the
					// catch block; when Get returns false the errors are returned at once, before
					// any field is touched.
					bool rez=O.Get((int)orderToSupplyer.OA_TransactionsID, DB, false);
					if (!rez)
						{
						Errors=T.CombineErrors(DB, LogOn);
						O.Dispose();
						DB.CloseDatabase();
						DB.Dispose();
						return BadRequest(Errors);
						}
					if (orderToSupplyer.CostCentreName!=null) O.CostCentreName=orderToSupplyer.CostCentreName;
					if (orderToSupplyer.OA_CostCentreID!=null) O.OA_CostCentreID=(int)orderToSupplyer.OA_CostCentreID;
					if (orderToSupplyer.Currency!=null) O.Currency=orderToSupplyer.Currency;
					if (orderToSupplyer.OA_CurrenciesID!=null) O.OA_CurrenciesID=(int)orderToSupplyer.OA_CurrenciesID;
					if (orderToSupplyer.IsRateFixed!=null) O.IsRateFixed=(bool)orderToSupplyer.IsRateFixed;
					// Here O.IsRateFixed may come from the stored order, so Rate is taken for an
					// order that was already rate-fixed even when the request omits IsRateFixed.
					if (orderToSupplyer.Rate!=null && O.IsRateFixed) O.Rate=(double)orderToSupplyer.Rate;
					if (orderToSupplyer.DocumentComment!=null) O.DocumentComment=orderToSupplyer.DocumentComment;
					if (orderToSupplyer.DocumentDate!=null) O.DocumentDate=(System.DateTime)orderToSupplyer.DocumentDate;
					if (orderToSupplyer.DocumentNumber!=null) O.TransactionDocumentNumber=orderToSupplyer.DocumentNumber;
					// Omitting DueDate on update sets IsDueDateNULL, so unlike the other fields
					// the stored due date is not kept.
					if (orderToSupplyer.DueDate!=null) O.DueDate=(DateTime)orderToSupplyer.DueDate; else O.IsDueDateNULL=true;
					if (orderToSupplyer.Status!=null) O.Status=orderToSupplyer.Status;
					if (orderToSupplyer.OA_StatusID!=null) O.OA_StatusID=(int)orderToSupplyer.OA_StatusID;
					if (orderToSupplyer.ReceiverAddress!=null) O.ReceiverAddress=orderToSupplyer.ReceiverAddress;
					if (orderToSupplyer.ReceiverAddressesID!=null) O.ReceiverAddressesID=(int)orderToSupplyer.ReceiverAddressesID;
					if (orderToSupplyer.SellerCode!=null) O.SellerCode=orderToSupplyer.SellerCode;
					if (orderToSupplyer.SellerID!=null) O.SellerID=(int)orderToSupplyer.SellerID;
					if (orderToSupplyer.SupplierCode!=null) O.SupplierCode=orderToSupplyer.SupplierCode;
					if (orderToSupplyer.SupplierID!=null) O.SupplierID=(int)orderToSupplyer.SupplierID;
					if (orderToSupplyer.SupplierAddressID!=null) O.SupplierAddressID=(int)orderToSupplyer.SupplierAddressID;
					if (orderToSupplyer.SupplierAddress!=null) O.SupplierAddress=orderToSupplyer.SupplierAddress;
					DataTable DT=O.GetDataTableItems();
					// Only an explicit true clears the existing rows; null or false keeps them,
					// and the request items are merged in.
					if (orderToSupplyer.ClearItems==true) 
						{
						DT.Clear();
						}
					if (orderToSupplyer.OrderToSupplyerItems.Count>0)
						{
						int ItemIndex=DT.Rows.Count-1;
						for (int i=0;i<orderToSupplyer.OrderToSupplyerItems.Count;i++)
							{
                            // An entry ID of 0, as returned by GetIntValue, means a new line, so
                            // an empty row is appended and filled; any other value selects the
                            // existing row with that ID.
                            int j= Tools.GetIntValue(orderToSupplyer.OrderToSupplyerItems[i].OA_ManagerialEntriesID.ToString());
                            if (j == 0)
                                {
                                DataRow DR;
                                DR = DT.NewRow();
                                DT.Rows.Add(DR);
                                ItemIndex = DT.Rows.Count - 1;
                                }
                            else
                                {
								// FindInDataTable returns -1 when no row has that ID; for example,
								// an item with OA_ManagerialEntriesID 57 is edited only if a row
								// holding "57" in that column exists, otherwise the whole request
								// fails before Update.
								ItemIndex=Tools.FindInDataTable(DT, "OA_ManagerialEntriesID", j.ToString(), 0, false);
								if (ItemIndex==-1)
									{
									T.AddError(DB, -1, "OA_ManagerialEntriesID="+j.ToString()+" not found in Items list!  Order From Byuer (OA_TransactionsID="+orderToSupplyer.OA_TransactionsID.ToString()+").", "", "", "orderToSupplyerController", "Putitem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
									Errors=T.CombineErrors(DB, LogOn);
									DB.Dispose();
									DB.CloseDatabase();
									DB.Dispose();
									return BadRequest(Errors);
									}
								// DeleteRow marks the row deleted and skips the field copies; a
								// row not in the Added state stays in Rows as Deleted until
								// AcceptChanges, so indices found for later items still point at
								// the same rows.
								if (Tools.GetBooleanValue(orderToSupplyer.OrderToSupplyerItems[i].DeleteRow.ToString()))
									{
									DT.Rows[ItemIndex].Delete();
									continue;
									}
								}
							// Fields are copied onto the row at ItemIndex with the same
							// null-means-keep rule as the header, so an existing line can be
							// changed in part.
							if (orderToSupplyer.OrderToSupplyerItems[i].Code!=null) DT.Rows[ItemIndex]["Code"]=orderToSupplyer.OrderToSupplyerItems[i].Code;
							if (orderToSupplyer.OrderToSupplyerItems[i].OA_ItemsID!=null) DT.Rows[ItemIndex]["OA_ItemsID"]=orderToSupplyer.OrderToSupplyerItems[i].OA_ItemsID;
							if (orderToSupplyer.OrderToSupplyerItems[i].Quantity!=null) DT.Rows[ItemIndex]["Quantity"]=orderToSupplyer.OrderToSupplyerItems[i].Quantity;
							if (orderToSupplyer.OrderToSupplyerItems[i].Unit!=null) DT.Rows[ItemIndex]["Unit"]=orderToSupplyer.OrderToSupplyerItems[i].Unit;
							if (orderToSupplyer.OrderToSupplyerItems[i].OA_StockUnitsID!=null) DT.Rows[ItemIndex]["OA_StockUnitsID"]=orderToSupplyer.OrderToSupplyerItems[i].OA_StockUnitsID;
							if (orderToSupplyer.OrderToSupplyerItems[i].Price!=null) DT.Rows[ItemIndex]["Price"]=orderToSupplyer.OrderToSupplyerItems[i].Price;
							if (orderToSupplyer.OrderToSupplyerItems[i].Amount!=null) DT.Rows[ItemIndex]["Amount"]=orderToSupplyer.OrderToSupplyerItems[i].Amount;
							if (orderToSupplyer.OrderToSupplyerItems[i].VATRate!=null) DT.Rows[ItemIndex]["VATRate"]=orderToSupplyer.OrderToSupplyerItems[i].VATRate;
							if (orderToSupplyer.OrderToSupplyerItems[i].VAT!=null) DT.Rows[ItemIndex]["VAT"]=orderToSupplyer.OrderToSupplyerItems[i].VAT;
							if (orderToSupplyer.OrderToSupplyerItems[i].ExciseRate!=null) DT.Rows[ItemIndex]["ExciseRate"]=orderToSupplyer.OrderToSupplyerItems[i].ExciseRate;
							if (orderToSupplyer.OrderToSupplyerItems[i].Excise!=null) DT.Rows[ItemIndex]["Excise"]=orderToSupplyer.OrderToSupplyerItems[i].Excise;
							if (orderToSupplyer.OrderToSupplyerItems[i].QuantityInRegisterUnit!=null) DT.Rows[ItemIndex]["Quantity in register unit"]=orderToSupplyer.OrderToSupplyerItems[i].QuantityInRegisterUnit;
							if (orderToSupplyer.OrderToSupplyerItems[i].SupplierItemCode!=null) DT.Rows[ItemIndex]["Supplier item code"]=orderToSupplyer.OrderToSupplyerItems[i].SupplierItemCode;
							if (orderToSupplyer.OrderToSupplyerItems[i].SupplierItemName!=null) DT.Rows[ItemIndex]["Supplier item name"]=orderToSupplyer.OrderToSupplyerItems[i].SupplierItemName;
							if (orderToSupplyer.OrderToSupplyerItems[i].SupplierItemUnit!=null) DT.Rows[ItemIndex]["Supplier item unit"]=orderToSupplyer.OrderToSupplyerItems[i].SupplierItemUnit;
							if (orderToSupplyer.OrderToSupplyerItems[i].SupplierItemVATType!=null) DT.Rows[ItemIndex]["Supplier item VAT type"]=orderToSupplyer.OrderToSupplyerItems[i].SupplierItemVATType;
							if (orderToSupplyer.OrderToSupplyerItems[i].OA_AccountsID!=null) DT.Rows[ItemIndex]["OA_AccountsID"]=orderToSupplyer.OrderToSupplyerItems[i].OA_AccountsID;
							if (orderToSupplyer.OrderToSupplyerItems[i].RegisterParentAccount!=null) DT.Rows[ItemIndex]["Register parent account"]=orderToSupplyer.OrderToSupplyerItems[i].RegisterParentAccount;
							if (orderToSupplyer.OrderToSupplyerItems[i].CostCentre!=null) DT.Rows[ItemIndex]["Cost centre"]=orderToSupplyer.OrderToSupplyerItems[i].CostCentre;
							if (orderToSupplyer.OrderToSupplyerItems[i].OA_CostCentreID!=null) DT.Rows[ItemIndex]["OA_CostCentreID"]=orderToSupplyer.OrderToSupplyerItems[i].OA_CostCentreID;
							if (orderToSupplyer.OrderToSupplyerItems[i].Comment!=null) DT.Rows[ItemIndex]["Comment"]=orderToSupplyer.OrderToSupplyerItems[i].Comment;
							}
						}
					// AcceptChanges removes rows marked Deleted and sets every remaining row to
					// Unchanged, so the table holds the final set of lines when O.Update runs.
					DT.AcceptChanges();
					rez=O.Update();
					if (rez)
						{
						ReturnID RID=new ReturnID();
						RID.ID=O.ID;
						RID.IDFieldName=O.IDFieldName;
						O.Dispose();
						DB.CloseDatabase();
						DB.Dispose();
						return Ok(RID);
						}
					else
						{
						O.Dispose();
						}
					}
				}
			catch (Exception Cex)
				{
				// As in POST, the message joins DB's error list for the combined 400 response.
				T.AddError(DB, -1, Cex.Message, "", "", "OrderToSupplyersController", "PutTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
				}
			Errors=T.CombineErrors(DB, LogOn);
			DB.CloseDatabase();
			DB.Dispose();
			return BadRequest(Errors);
			}

		/// <summary>
		/// Deletes the order with the given OA_TransactionsID without loading it first; on success
		/// the returned ID and field name are read from O after Delete.
		/// </summary>
		[HttpDelete]
		public async Task<IActionResult> DeleteOrderToSupplyer(OAWebAPI.Models.OrderToSupplyerInputDelete orderToSupplyer)
			{
			string ErrorMessage="";
			string ExtendedInfo="";
			string LogOn="";
			DateTime d=DateTime.MinValue;
			List<Error> Errors=new List<Error>();
			DataBase DB=new DataBase();
			Tools T=new Tools();
			LogOn LO=new LogOn();
			try
				{
				if (LO.Connect(orderToSupplyer.Token, ref DB, ref LogOn))
					{
					bool rez;
					OrdersToSupplyers O=new OrdersToSupplyers();
					// A null OA_TransactionsID makes this cast throw, which the catch block
					// reports.
					rez=O.Delete((int)orderToSupplyer.OA_TransactionsID, DB, false);
					if (rez)
						{
						ReturnID RID=new ReturnID();
						RID.ID=O.ID;
						RID.IDFieldName=O.IDFieldName;
						O.Dispose();
						DB.CloseDatabase();
						DB.Dispose();
						return Ok(RID);
						}
					else
						{
						O.Dispose();
						}
					}
				}
			catch (Exception Cex)
				{
				T.AddError(DB, -1, Cex.Message, "", "", "OrderToSupplyersController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
				}
			Errors=T.CombineErrors(DB, LogOn);
			DB.CloseDatabase();
			DB.Dispose();
			return BadRequest(Errors);
			}

		}
	}
