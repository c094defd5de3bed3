/*
 * Answers POST api/GetTransactionLinkByID with the IDs of the transactions related to the one
 * named in the request. After LogOn.Connect accepts the token, TransactionLinks.GetByID loads the
 * links for OA_TransactionsID, each row of GetDataTableRelatedTransactions becomes a
 * RelatedTransaction, and the list is returned under the requested ID. Each exit disposes the
 * business object where one exists and closes and disposes the DataBase. Failures return 400 with
 * the errors from Tools.CombineErrors.
 */
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;

using Microsoft.AspNetCore.Mvc;
using System.Data;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class GetTransactionLinkByIDController : ControllerBase
    {
        private readonly ILogger<GetTransactionLinkByIDController> _logger;

        public GetTransactionLinkByIDController(ILogger<GetTransactionLinkByIDController> logger)
        {
            _logger = logger;
        }

        // POST: api/GetTransactionLinkByID
        [HttpPost]
        public async Task<ActionResult<TransactionLinkListItem>> PostTransactionLink(TransactionLink transactionLink)
        {
            DataBase db;
            string str = "";
            string CoordinatesString = "";
            string sessionID = "";

            int i;

            DateTime date1 = DateTime.MinValue;
            List<Error> Errors = new List<Error>();

            // Created outside the try so the catch block can log into it and close it.
            db = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                if (logOn.Connect(transactionLink.Token, ref db, ref sessionID))
                {
                    RelatedTransaction listItem;
                    TransactionLinkListItem listItems;

                    TransactionLinks tlinks = new TransactionLinks();
                    bool isFetched = tlinks.GetByID(transactionLink.OA_TransactionsID, db, false);

                    if (!isFetched)
                    {
                        Errors = tools.CombineErrors(db, sessionID);

                        tlinks.Dispose();
                        db.CloseDatabase();
                        db.Dispose();

                        return BadRequest(Errors);
                    }

                    listItems = new TransactionLinkListItem();
                    // The response echoes the requested ID rather than one read back from the
                    // loaded links.
                    listItems.OA_TransactionsID = transactionLink.OA_TransactionsID;

                    DataTable table = tlinks.GetDataTableRelatedTransactions();

                    if (table.Rows.Count > 0)
                    {
                        for (i = 0; i < table.Rows.Count; i++)
                        {
                            listItem = new RelatedTransaction();

                            // Only OA_TransactionsID is read from each row; it is unboxed to int,
                            // so DBNull or a non-Int32 value throws and the request ends in the
                            // catch block.
                            listItem.OA_TransactionsID = (int)table.Rows[i]["OA_TransactionsID"];

                            listItems.RelatedTransactions.Add(listItem);
                        }
                    }

                    tlinks.Dispose();
                    db.CloseDatabase();
                    db.Dispose();

                    return listItems;
                }
                else
                {
                    Errors = tools.CombineErrors(db, sessionID);
                    db.CloseDatabase();
                    db.Dispose();

                    return BadRequest(Errors);
                }
            }
            catch (Exception Ex)
            {
                // Logs the exception message with code -1 before the error list is combined; db is
                // then closed and disposed on this path as on the others.
                tools.AddError(db, -1, Ex.Message, "", "", "GetTransactionLinkByIDController", "PostTransactionLink", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);

                Errors = tools.CombineErrors(db, sessionID);
                db.CloseDatabase();
                db.Dispose();

                return BadRequest(Errors);
            }
        }
    }
}
