/*
 * Handles a POST that logs on with a client token, builds a new transaction in memory from the
 * header and entry values in the request, and sends back the header and entries as they then
 * stand. After logon, AddNew sets the header defaults, header values the client sent overwrite
 * them, and the disbalance correction runs. The entry view is then cleared and rebuilt row by row
 * from the input. The Function field can then append a blank entry or re-apply one named field of
 * one entry. Finally, header and rows are copied into the result and the database is closed and
 * disposed, while a failed logon or any exception returns the collected errors as a 400.
 */
using System.Data;
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;
using OAWebAPI.Models;
namespace OAWebAPI.Controllers;

/// <summary>
/// The route template takes the class name without its Controller suffix, so this action answers at
/// api/GetTransactionData. With ApiController, ASP.NET Core binds the complex InputData parameter
/// from the request body and rejects an invalid model before the action runs. GroupName files the
/// endpoint under the Accounting - Entries group in the API explorer.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = @"Accounting - Entries")]
public class GetTransactionDataController : Controller
{
    private readonly ILogger<GetTransactionDataController> _logger;

    /// <summary>
    /// ASP.NET Core creates a controller instance for each request and supplies the logger from its
    /// service container, so this class keeps no state that is shared between requests.
    /// </summary>
    public GetTransactionDataController(ILogger<GetTransactionDataController> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// With no template, HttpPost maps the action to POST on the controller route itself.
    /// ActionResult&lt;T&gt; lets the body return either a GetTransactionDataResult, sent as 200,
    /// or the BadRequest results used on both failure paths.
    /// </summary>
    [HttpPost]
    public async Task<ActionResult<GetTransactionDataResult>> PostTransactionDataResult(GetTransactionDataInput InputData)
    {
        // MyBase is passed by ref to Connect, which can replace it. Every later call, including
        // the close and dispose on each exit path, uses whatever instance is in the variable at
        // that point.
        OA_BusinessObject.DataBase MyBase;

        // Connect fills this through ref. It is later passed to CombineErrors to pick the errors
        // that go back to the client.
        string UserGUID = "";

        // The list is filled only on the two failure paths, from CombineErrors, and becomes the
        // body of the 400 response.
        List<Error> ErrorList = new List<Error>();

        // This instance is created before the try block, so the catch block always has a database
        // object to pass to AddError and CombineErrors and to close, even when Connect itself
        // throws.
        MyBase = new OA_BusinessObject.DataBase();

        // The transaction stays empty until AddNew runs after a successful logon. It holds the
        // header properties and the EntriesListView table that the rest of the action writes and
        // then reads back.
        OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();

        // Tools supplies AddError and CombineErrors, which the failure paths use to record an
        // error against MyBase and collect the errors for UserGUID.
        Tools MyTools = new Tools();

        // A single variable is reused for every row made by NewRow, both in the rebuild loop and
        // for the blank AddNewEntry row.
        DataRow MyRow;

        // The LogOn object checks the token, and its Connect result chooses between the main path
        // and the failed-logon branch.
        LogOn MyLogOn = new LogOn();
        // Logon, rebuild and read-back all run inside one try. Any exception along the way, such
        // as an unknown column name or a value a column rejects, therefore ends in the single
        // catch block below.
        try
        {
            // Connect fills MyBase and UserGUID through ref. Everything below relies on both being
            // set when it returns true.
            if (MyLogOn.Connect(InputData.Token, ref MyBase, ref UserGUID))
            {
                // AddNew runs before the header assignments so the client's values overwrite its
                // defaults rather than the other way round. Its header values are what the
                // response shows for any header field the request leaves null.
                MyTransaction.AddNew(MyBase, true);

                // Each header value is overwritten only when the client sent it. Otherwise the
                // value set by AddNew stays.
                if (InputData.TransactionComment != null)
                {
                    // The comment text is copied as sent, with no trimming or length check in this
                    // action.
                    MyTransaction.TransactionComment = InputData.TransactionComment;
                }
                // TransactionDate is nullable on the input, and .Value is read only after the null
                // check, so the unwrap cannot throw here.
                if (InputData.TransactionDate!=null)
                {
                    MyTransaction.TransactionDate = InputData.TransactionDate.Value;
                }
                // TransactionDelay and the confirmation flag below follow the same pattern: a
                // nullable input that is unwrapped only when present.
                if (InputData.TransactionDelay!=null)
                {
                    MyTransaction.TransactionDelay = InputData.TransactionDelay.Value;
                }
                if (InputData.TransactionDocumentalConfirm != null)
                {
                    MyTransaction.TransactionDocumentalConfirm = InputData.TransactionDocumentalConfirm.Value;
                }
                // The document number is a reference value, so the plain null check is enough
                // before it is copied.
                if (InputData.TransactionDocumentNumber != null)
                {
                    MyTransaction.TransactionDocumentNumber = InputData.TransactionDocumentNumber;
                }
                // The type GUID is passed through as given. This action does no format check on
                // it.
                if (InputData.TransactionTypeGUID != null)
                {
                    MyTransaction.TransactionTypeGUID = InputData.TransactionTypeGUID;
                }

                // Correction is on unless the caller explicitly sends false.
                bool CorrectDisbalance = true;
                // For example, a request with CorrectDisbalance set to false passes false to the
                // correction step, while a request that leaves it out passes true.
                if(InputData.CorrectDisbalance != null)
                {
                    CorrectDisbalance = InputData.CorrectDisbalance.Value;
                }

                // This runs before line 81 clears the entry view, so any entry rows it adds or
                // changes are thrown away. The entries returned are only those rebuilt from the
                // input below. Only header values it sets on the transaction can reach the
                // response, through lines 560-565.
                MyTransaction.CorrectDisbalanceAndCheckProperties(CorrectDisbalance);

                // Clearing removes every row but keeps the columns. After this, row i is filled
                // only from input entry i, so output order matches input order.
                MyTransaction.EntriesListView.Clear();

                // A null TransactionEntries list throws here. The catch block turns that into a
                // BadRequest with the logged error.
                for (int i = 0; i < InputData.TransactionEntries.Count; i++)
                {
                    // The view is empty after the Clear, so this is always true here and each
                    // input entry gets a fresh row at the same index. The check would only matter
                    // if rows were left in the view before the loop.
                    if (i>MyTransaction.EntriesListView.Rows.Count-1)
                    {
                        // NewRow builds a row with the view's columns and their default values but
                        // does not attach it. A column with no default value stays DBNull, and the
                        // read-back later turns that into null.
                        MyRow= MyTransaction.EntriesListView.NewRow();
                        // Adding the row puts it at the end of the view, so its index equals i and
                        // the Rows[i] writes below reach it.
                        MyTransaction.EntriesListView.Rows.Add(MyRow);
                    }



                    // Null input fields are skipped, so the column keeps whatever the new row
                    // holds. This differs from the single-field path below, where a null value is
                    // written to the row.
                    if (InputData.TransactionEntries[i].MainEntry!=null)
                    {
                        // The name in the row indexer is the view's column name, which ADO.NET
                        // looks up without regard to case. A name the view does not have, or a
                        // value the column's type cannot take, throws ArgumentException and ends
                        // as a BadRequest.
                        MyTransaction.EntriesListView.Rows[i]["Main entry"] = InputData.TransactionEntries[i].MainEntry.Value;
                    }
                    if (InputData.TransactionEntries[i].Account != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Account"] = InputData.TransactionEntries[i].Account;
                    }
                    // The debit and credit amounts are set separately. The loop neither checks
                    // that only one side is filled nor checks that the entries balance.
                    if (InputData.TransactionEntries[i].DebitAmount != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Debit amount"] = InputData.TransactionEntries[i].DebitAmount.Value;
                    }
                    if (InputData.TransactionEntries[i].CreditAmount != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Credit amount"] = InputData.TransactionEntries[i].CreditAmount.Value;
                    }
                    if (InputData.TransactionEntries[i].Currency != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Currency"] = InputData.TransactionEntries[i].Currency;
                    }

                    // Quantity columns are filled the same way as the amounts, without reference
                    // to the Unit value set a few lines further down.
                    if (InputData.TransactionEntries[i].DebitQuantity != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Debit quantity"] = InputData.TransactionEntries[i].DebitQuantity.Value;
                    }
                    if (InputData.TransactionEntries[i].CreditQuantity != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Credit quantity"] = InputData.TransactionEntries[i].CreditQuantity.Value;
                    }
                    if (InputData.TransactionEntries[i].Unit != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Unit"] = InputData.TransactionEntries[i].Unit;
                    }
                    // The cost centre and cost unit appear both as text here and as the numeric
                    // OA_CostCentreID and OA_CostUnitID below. Each is copied on its own, and the
                    // loop does not keep the two forms in agreement.
                    if (InputData.TransactionEntries[i].CostCentre != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Cost centre"] = InputData.TransactionEntries[i].CostCentre;
                    }
                    if (InputData.TransactionEntries[i].CostUnit != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Cost unit"] = InputData.TransactionEntries[i].CostUnit;
                    }
                    // The calculation type is written as the raw integer from the input, with no
                    // range check before it reaches the column.
                    if (InputData.TransactionEntries[i].AmountCalculationType != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Amount calculation type"] = InputData.TransactionEntries[i].AmountCalculationType.Value;
                    }

                    if (InputData.TransactionEntries[i].Comment != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Comment"] = InputData.TransactionEntries[i].Comment;
                    }
                    if (InputData.TransactionEntries[i].CashFlow != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Cash flow"] = InputData.TransactionEntries[i].CashFlow;
                    }
                    // Memorial is later read back with Convert.ToInt32, so it goes out as an
                    // integer code even though Main entry and the other flags go out as booleans.
                    if (InputData.TransactionEntries[i].Memorial != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Memorial"] = InputData.TransactionEntries[i].Memorial.Value;
                    }
                    // Rate, Rate2 and the equivalent columns are stored as sent. The loop itself
                    // derives no equivalent from amount and rate.
                    if (InputData.TransactionEntries[i].Rate != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Rate"] = InputData.TransactionEntries[i].Rate.Value;
                    }
                    if (InputData.TransactionEntries[i].IsRateFixed != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Is rate fixed"] = InputData.TransactionEntries[i].IsRateFixed.Value;
                    }

                    if (InputData.TransactionEntries[i].DebitEquivalent != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Debit equivalent"] = InputData.TransactionEntries[i].DebitEquivalent.Value;
                    }
                    if (InputData.TransactionEntries[i].CreditEquivalent != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Credit equivalent"] = InputData.TransactionEntries[i].CreditEquivalent.Value;
                    }

                    if (InputData.TransactionEntries[i].Rate2 != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Rate2"] = InputData.TransactionEntries[i].Rate2.Value;
                    }
                    if (InputData.TransactionEntries[i].DebitEquivalent2 != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Debit equivalent2"] = InputData.TransactionEntries[i].DebitEquivalent2.Value;
                    }
                    if (InputData.TransactionEntries[i].CreditEquivalent2 != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Credit equivalent2"] = InputData.TransactionEntries[i].CreditEquivalent2.Value;
                    }

                    // The stock columns follow the same rule as the rest of the entry: a null
                    // input leaves the new row's value in place.
                    if (InputData.TransactionEntries[i].StockRegisterRate != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Stock register rate"] = InputData.TransactionEntries[i].StockRegisterRate.Value;
                    }
                    if (InputData.TransactionEntries[i].DebitStock != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Debit stock"] = InputData.TransactionEntries[i].DebitStock.Value;
                    }
                    if (InputData.TransactionEntries[i].CreditStock != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Credit stock"] = InputData.TransactionEntries[i].CreditStock.Value;
                    }
                    if (InputData.TransactionEntries[i].InternalTurnover != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Internal turnover"] = InputData.TransactionEntries[i].InternalTurnover.Value;
                    }
                    // This per-entry value is written after the correction step has already run on
                    // the transaction, so that step never saw it in this request.
                    if (InputData.TransactionEntries[i].ActionInCaseDisbalance != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Action in case disbalance"] = InputData.TransactionEntries[i].ActionInCaseDisbalance.Value;
                    }

                    // The OA_ ID columns take integer keys as sent. This loop does not check that
                    // a key points to an existing record.
                    if (InputData.TransactionEntries[i].OA_AccountsID != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["OA_AccountsID"] = InputData.TransactionEntries[i].OA_AccountsID.Value;
                    }
                    if (InputData.TransactionEntries[i].OA_CashflowCategoriesID != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["OA_CashflowCategoriesID"] = InputData.TransactionEntries[i].OA_CashflowCategoriesID.Value;
                    }
                    if (InputData.TransactionEntries[i].OA_CurrenciesID != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["OA_CurrenciesID"] = InputData.TransactionEntries[i].OA_CurrenciesID.Value;
                    }
                    if (InputData.TransactionEntries[i].OA_CostCentreID != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["OA_CostCentreID"] = InputData.TransactionEntries[i].OA_CostCentreID.Value;
                    }
                    if (InputData.TransactionEntries[i].OA_CostUnitID != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["OA_CostUnitID"] = InputData.TransactionEntries[i].OA_CostUnitID.Value;
                    }
                    if (InputData.TransactionEntries[i].OA_StockUnitsID != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["OA_StockUnitsID"] = InputData.TransactionEntries[i].OA_StockUnitsID.Value;
                    }
                    // The column is named "Related OA_EntriesID", with a space, which differs from
                    // the input property name. The field switch further down matches the property
                    // spelling instead.
                    if (InputData.TransactionEntries[i].RelatedOA_EntriesID != null)
                    {
                        MyTransaction.EntriesListView.Rows[i]["Related OA_EntriesID"] = InputData.TransactionEntries[i].RelatedOA_EntriesID.Value;
                    }
                }

                // The result is created before the Function branches so they can set its Warning.
                // Header and entries are copied into it after those branches finish.
                GetTransactionDataResult RTR = new GetTransactionDataResult();


                // Function is compared exactly and case-sensitively. Any value other than these
                // two strings, including null, returns the rebuilt entries with nothing added or
                // re-applied.
                if(InputData.Function == "AddNewEntry")
                {
                    // The empty row is appended after every input entry. Its columns are unset, so
                    // it comes back as the last entry with its fields left null.
                    MyRow = MyTransaction.EntriesListView.NewRow();
                    // For example, with two input entries the view holds rows 0 and 1, this call
                    // adds row 2, and the response carries three entries.
                    MyTransaction.EntriesListView.Rows.Add(MyRow);
                }
                // This re-applies one field of one entry after the full rebuild. Unlike the loop
                // above, a null input value is written to the row instead of skipped, so a client
                // can clear a field this way.
                if (InputData.Function == "LastUpdateEntryField")
                {
                    // The two Function checks are separate ifs, but one string cannot equal both,
                    // so at most one branch runs for each request.
                    if(InputData.EntryIndex!=null)
                    {
                        // EntryIndex is 1-based. Zero and negative values are rejected here and
                        // only produce a warning.
                        if (InputData.EntryIndex.Value >0)
                        {
                            // The upper bound is the input entry count, not the row count. With
                            // three input entries, EntryIndex 3 is accepted and maps to row 2
                            // below, while 4 gives the same out-of-range warning as 0.
                            if (InputData.EntryIndex.Value <= InputData.TransactionEntries.Count)
                            {
                                // This converts the 1-based index to a row index. Rows were built
                                // in input order, so row i is input entry i.
                                int i = InputData.EntryIndex.Value - 1;
                                // A null LastUpdateEntryFieldName throws here and ends in the
                                // catch block's BadRequest. The name is matched after ToLower, so
                                // any casing of the property names below is accepted.
                                switch(InputData.LastUpdateEntryFieldName.ToLower())
                                {
                                    // The rebuild loop has already written every non-null input
                                    // value, so a case here changes the row only when the named
                                    // input field is null. The labels are the entry property names
                                    // in lower case, so a column spelling such as "main entry"
                                    // with its space matches nothing and reaches default.
                                    case "mainentry":
                                        if(InputData.TransactionEntries[i].MainEntry!=null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Main entry"] = InputData.TransactionEntries[i].MainEntry.Value;
                                        } else
                                        {
                                            // DBNull.Value marks the column as empty. Because the
                                            // read-back checks for DBNull, this field then comes
                                            // back as null.
                                            MyTransaction.EntriesListView.Rows[i]["Main entry"] = DBNull.Value;
                                        }
                                        break;
                                    case "account":
                                        // String fields are copied as they are, null included,
                                        // with no null check.
                                        MyTransaction.EntriesListView.Rows[i]["Account"] = InputData.TransactionEntries[i].Account;
                                        break;
                                    // Nullable numeric fields need the explicit branch because
                                    // .Value on an empty Nullable throws
                                    // InvalidOperationException. The else writes DBNull instead.
                                    case "debitamount":
                                        if (InputData.TransactionEntries[i].DebitAmount != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Debit amount"] = InputData.TransactionEntries[i].DebitAmount.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Debit amount"] = DBNull.Value;
                                        }
                                        break;
                                    case "creditamount":
                                        if (InputData.TransactionEntries[i].CreditAmount != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Credit amount"] = InputData.TransactionEntries[i].CreditAmount.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Credit amount"] = DBNull.Value;
                                        }
                                        break;
                                    // Currency text is handled like Account, and the numeric
                                    // OA_CurrenciesID has its own case. Re-applying one leaves the
                                    // other as the loop wrote it.
                                    case "currency":
                                        MyTransaction.EntriesListView.Rows[i]["Currency"] = InputData.TransactionEntries[i].Currency;
                                        break;

                                    case "debitquantity":
                                        if (InputData.TransactionEntries[i].DebitQuantity != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Debit quantity"] = InputData.TransactionEntries[i].DebitQuantity.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Debit quantity"] = DBNull.Value;
                                        }
                                        break;
                                    case "creditquantity":
                                        if (InputData.TransactionEntries[i].CreditQuantity != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Credit quantity"] = InputData.TransactionEntries[i].CreditQuantity.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Credit quantity"] = DBNull.Value;
                                        }
                                        break;
                                    // The Unit, Cost centre and Cost unit text cases pass the
                                    // input value straight to the row setter, so a null input is
                                    // not turned into DBNull first the way the numeric cases do
                                    // it.
                                    case "unit":
                                        MyTransaction.EntriesListView.Rows[i]["Unit"] = InputData.TransactionEntries[i].Unit;
                                        break;
                                    case "costcentre":
                                        MyTransaction.EntriesListView.Rows[i]["Cost centre"] = InputData.TransactionEntries[i].CostCentre;
                                        break;
                                    case "costunit":
                                        MyTransaction.EntriesListView.Rows[i]["Cost unit"] = InputData.TransactionEntries[i].CostUnit;
                                        break;
                                    // For example, if entry 2 has AmountCalculationType null and
                                    // EntryIndex is 2, row 1 loses the value that NewRow may have
                                    // given that column, and the response shows null.
                                    case "amountcalculationtype":
                                        if (InputData.TransactionEntries[i].AmountCalculationType != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Amount calculation type"] = InputData.TransactionEntries[i].AmountCalculationType.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Amount calculation type"] = DBNull.Value;
                                        }
                                        break;

                                    // The comment and cash flow text cases pass the input value
                                    // through without a null check, like the other text cases.
                                    case "comment":
                                        MyTransaction.EntriesListView.Rows[i]["Comment"] = InputData.TransactionEntries[i].Comment;
                                        break;
                                    case "cashflow":
                                        MyTransaction.EntriesListView.Rows[i]["Cash flow"] = InputData.TransactionEntries[i].CashFlow;
                                        break;
                                    case "memorial":
                                        if (InputData.TransactionEntries[i].Memorial != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Memorial"] = InputData.TransactionEntries[i].Memorial.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Memorial"] = DBNull.Value;
                                        }
                                        break;
                                    // Rate has a second copy, Rate2, which has its own case.
                                    // Clearing one leaves the other as rebuilt.
                                    case "rate":
                                        if (InputData.TransactionEntries[i].Rate != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Rate"] = InputData.TransactionEntries[i].Rate.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Rate"] = DBNull.Value;
                                        }
                                        break;
                                    case "isratefixed":
                                        if (InputData.TransactionEntries[i].IsRateFixed != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Is rate fixed"] = InputData.TransactionEntries[i].IsRateFixed.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Is rate fixed"] = DBNull.Value;
                                        }
                                        break;

                                    // The equivalent cases only copy the sent value or clear it.
                                    // Nothing here recomputes an equivalent after a rate or amount
                                    // changes.
                                    case "debitequivalent":
                                        if (InputData.TransactionEntries[i].DebitEquivalent != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Debit equivalent"] = InputData.TransactionEntries[i].DebitEquivalent.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Debit equivalent"] = DBNull.Value;
                                        }
                                        break;
                                    case "creditequivalent":
                                        if (InputData.TransactionEntries[i].CreditEquivalent != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Credit equivalent"] = InputData.TransactionEntries[i].CreditEquivalent.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Credit equivalent"] = DBNull.Value;
                                        }
                                        break;

                                    case "rate2":
                                        if (InputData.TransactionEntries[i].Rate2 != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Rate2"] = InputData.TransactionEntries[i].Rate2.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Rate2"] = DBNull.Value;
                                        }
                                        break;
                                    case "debitequivalent2":
                                        if (InputData.TransactionEntries[i].DebitEquivalent2 != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Debit equivalent2"] = InputData.TransactionEntries[i].DebitEquivalent2.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Debit equivalent2"] = DBNull.Value;
                                        }
                                        break;
                                    case "creditequivalent2":
                                        if (InputData.TransactionEntries[i].CreditEquivalent2 != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Credit equivalent2"] = InputData.TransactionEntries[i].CreditEquivalent2.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Credit equivalent2"] = DBNull.Value;
                                        }
                                        break;

                                    // The stock register rate and the two stock amounts are
                                    // separate cases, so re-applying one leaves the other two as
                                    // the loop wrote them.
                                    case "stockregisterrate":
                                        if (InputData.TransactionEntries[i].StockRegisterRate != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Stock register rate"] = InputData.TransactionEntries[i].StockRegisterRate.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Stock register rate"] = DBNull.Value;
                                        }
                                        break;
                                    case "debitstock":
                                        if (InputData.TransactionEntries[i].DebitStock != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Debit stock"] = InputData.TransactionEntries[i].DebitStock.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Debit stock"] = DBNull.Value;
                                        }
                                        break;
                                    case "creditstock":
                                        if (InputData.TransactionEntries[i].CreditStock != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Credit stock"] = InputData.TransactionEntries[i].CreditStock.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Credit stock"] = DBNull.Value;
                                        }
                                        break;
                                    // Internal turnover is cleared with DBNull like the other
                                    // nullable fields, and the read-back then skips
                                    // Convert.ToBoolean for it.
                                    case "internalturnover":
                                        if (InputData.TransactionEntries[i].InternalTurnover != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Internal turnover"] = InputData.TransactionEntries[i].InternalTurnover.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Internal turnover"] = DBNull.Value;
                                        }
                                        break;

                                    // Clearing this per-entry action only changes the returned
                                    // row. The correction step has already run and is not called
                                    // again.
                                    case "actionincasedisbalance":
                                        if (InputData.TransactionEntries[i].ActionInCaseDisbalance != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Action in case disbalance"] = InputData.TransactionEntries[i].ActionInCaseDisbalance.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Action in case disbalance"] = DBNull.Value;
                                        }
                                        break;
                                    // The ID labels keep the OA_ prefix and the underscore from
                                    // the property names, so a client must send a name such as
                                    // "OA_AccountsID", in any case, to reach this branch.
                                    case "oa_accountsid":
                                        if (InputData.TransactionEntries[i].OA_AccountsID != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_AccountsID"] = InputData.TransactionEntries[i].OA_AccountsID.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_AccountsID"] = DBNull.Value;
                                        }
                                        break;
                                    case "oa_cashflowcategoriesid":
                                        if (InputData.TransactionEntries[i].OA_CashflowCategoriesID != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_CashflowCategoriesID"] = InputData.TransactionEntries[i].OA_CashflowCategoriesID.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_CashflowCategoriesID"] = DBNull.Value;
                                        }
                                        break;
                                    case "oa_currenciesid":
                                        if (InputData.TransactionEntries[i].OA_CurrenciesID != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_CurrenciesID"] = InputData.TransactionEntries[i].OA_CurrenciesID.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_CurrenciesID"] = DBNull.Value;
                                        }
                                        break;
                                    case "oa_costcentreid":
                                        if (InputData.TransactionEntries[i].OA_CostCentreID != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_CostCentreID"] = InputData.TransactionEntries[i].OA_CostCentreID.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_CostCentreID"] = DBNull.Value;
                                        }
                                        break;
                                    case "oa_costunitid":
                                        if (InputData.TransactionEntries[i].OA_CostUnitID != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_CostUnitID"] = InputData.TransactionEntries[i].OA_CostUnitID.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_CostUnitID"] = DBNull.Value;
                                        }
                                        break;

                                    case "oa_stockunitsid":
                                        if (InputData.TransactionEntries[i].OA_StockUnitsID != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_StockUnitsID"] = InputData.TransactionEntries[i].OA_StockUnitsID.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["OA_StockUnitsID"] = DBNull.Value;
                                        }
                                        break;
                                    // The label comes from the property name RelatedOA_EntriesID.
                                    // Sending the column's spelling, with its space, ends in
                                    // default.
                                    case "relatedoa_entriesid":
                                        if (InputData.TransactionEntries[i].RelatedOA_EntriesID != null)
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Related OA_EntriesID"] = InputData.TransactionEntries[i].RelatedOA_EntriesID.Value;
                                        }
                                        else
                                        {
                                            MyTransaction.EntriesListView.Rows[i]["Related OA_EntriesID"] = DBNull.Value;
                                        }
                                        break;

                                    // An unknown field name is reported only as a warning. The
                                    // response still succeeds and carries the rebuilt entries
                                    // unchanged.
                                    default:
                                        // The warning quotes the name as it was sent, before
                                        // ToLower, so the client sees its own spelling in the
                                        // message.
                                        RTR.Warning = "Wrong LastUpdateEntryFieldName [" + InputData.LastUpdateEntryFieldName + "] is specified  !";
                                        break;
                                }
                            } else
                            {
                                // Index above the input entry count.
                                RTR.Warning = "EntryIndex is out of range !";
                            }
                        } else
                        {
                            // Index zero or negative.
                            RTR.Warning = "EntryIndex is out of range !";
                        }
                    } else
                    {
                        // LastUpdateEntryField was requested without an EntryIndex. Only a warning
                        // is returned, and the rebuilt entries are still sent back.
                        RTR.Warning = "EntryIndex not specified !";
                    }
                }



                // Header values are read back from the transaction object rather than echoed from
                // the input. Fields the input left null therefore show what AddNew or the
                // correction step set.
                RTR.TransactionComment = MyTransaction.TransactionComment;
                // For example, if the request leaves out TransactionDate, the response carries the
                // date AddNew assigned, unless the correction step changed it afterwards.
                RTR.TransactionDate = MyTransaction.TransactionDate;
                RTR.TransactionDelay= MyTransaction.TransactionDelay;
                RTR.TransactionDocumentalConfirm= MyTransaction.TransactionDocumentalConfirm;
                RTR.TransactionDocumentNumber= MyTransaction.TransactionDocumentNumber;
                RTR.TransactionTypeGUID= MyTransaction.TransactionTypeGUID;

                // This walks every row in the view, so the row added by AddNewEntry is included as
                // the last entry.
                for (int i = 0; i < MyTransaction.EntriesListView.Rows.Count; i++)
                {
                    // One result entry is built for each row and added at the end of the loop
                    // body, so the response keeps the row order, which is the input order plus any
                    // appended blank row.
                    TransactionEntryAdd TE = new TransactionEntryAdd();
                    // Each column is copied only when it is not DBNull. Unset columns come back as
                    // null in the response, not as zero or false.
                    if(MyTransaction.EntriesListView.Rows[i]["Main entry"]!= DBNull.Value)
                    {
                        // Convert.ToBoolean accepts a stored bool directly, treats any non-zero
                        // number as true, and parses "True" or "False" text. Any other text throws
                        // FormatException and ends as a BadRequest.
                        TE.MainEntry= Convert.ToBoolean(MyTransaction.EntriesListView.Rows[i]["Main entry"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Account"] != DBNull.Value)
                    {
                        // The DBNull guard matters for text columns too, because Convert.ToString
                        // turns DBNull into String.Empty rather than null.
                        TE.Account= Convert.ToString(MyTransaction.EntriesListView.Rows[i]["Account"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Debit amount"] != DBNull.Value)
                    {
                        // Amounts, quantities, rates and equivalents are returned as double,
                        // whatever type the column holds.
                        TE.DebitAmount= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Debit amount"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Credit amount"] != DBNull.Value)
                    {
                        TE.CreditAmount= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Credit amount"]);
                    }

                    if (MyTransaction.EntriesListView.Rows[i]["Currency"] != DBNull.Value)
                    {
                        TE.Currency= Convert.ToString(MyTransaction.EntriesListView.Rows[i]["Currency"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Debit quantity"] != DBNull.Value)
                    {
                        // Quantities go out as double whatever numeric type the column uses, so a
                        // decimal value loses any digits beyond double precision.
                        TE.DebitQuantity= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Debit quantity"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Credit quantity"] != DBNull.Value)
                    {
                        TE.CreditQuantity= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Credit quantity"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Unit"] != DBNull.Value)
                    {
                        TE.Unit= Convert.ToString(MyTransaction.EntriesListView.Rows[i]["Unit"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Cost centre"] != DBNull.Value)
                    {
                        TE.CostCentre= Convert.ToString(MyTransaction.EntriesListView.Rows[i]["Cost centre"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Cost unit"] != DBNull.Value)
                    {
                        TE.CostUnit= Convert.ToString(MyTransaction.EntriesListView.Rows[i]["Cost unit"]);
                    }

                    if (MyTransaction.EntriesListView.Rows[i]["Amount calculation type"] != DBNull.Value)
                    {
                        // Codes and IDs are converted with Convert.ToInt32, which throws if a
                        // stored value is out of Int32 range. The catch block then turns that into
                        // a BadRequest.
                        TE.AmountCalculationType= Convert.ToInt32(MyTransaction.EntriesListView.Rows[i]["Amount calculation type"]);
                    }

                    if (MyTransaction.EntriesListView.Rows[i]["Comment"] != DBNull.Value)
                    {
                        TE.Comment= Convert.ToString(MyTransaction.EntriesListView.Rows[i]["Comment"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Cash flow"] != DBNull.Value)
                    {
                        TE.CashFlow= Convert.ToString(MyTransaction.EntriesListView.Rows[i]["Cash flow"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Memorial"] != DBNull.Value)
                    {
                        // Convert.ToInt32 rounds a fractional value to the nearest integer and
                        // sends halves to the even neighbour, so 2.5 comes back as 2 and 3.5 as 4.
                        TE.Memorial= Convert.ToInt32(MyTransaction.EntriesListView.Rows[i]["Memorial"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Rate"] != DBNull.Value)
                    {
                        TE.Rate= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Rate"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Is rate fixed"] != DBNull.Value)
                    {
                        // The fixed-rate flag is converted the same way as Main entry, so a
                        // numeric column value such as 2 comes back as true.
                        TE.IsRateFixed= Convert.ToBoolean(MyTransaction.EntriesListView.Rows[i]["Is rate fixed"]);
                    }

                    if (MyTransaction.EntriesListView.Rows[i]["Debit equivalent"] != DBNull.Value)
                    {
                        TE.DebitEquivalent= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Debit equivalent"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Credit equivalent"] != DBNull.Value)
                    {
                        TE.CreditEquivalent= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Credit equivalent"]);
                    }

                    if (MyTransaction.EntriesListView.Rows[i]["Rate2"] != DBNull.Value)
                    {
                        TE.Rate2= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Rate2"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Debit equivalent2"] != DBNull.Value)
                    {
                        TE.DebitEquivalent2= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Debit equivalent2"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Credit equivalent2"] != DBNull.Value)
                    {
                        TE.CreditEquivalent2= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Credit equivalent2"]);
                    }

                    if (MyTransaction.EntriesListView.Rows[i]["Stock register rate"] != DBNull.Value)
                    {
                        TE.StockRegisterRate= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Stock register rate"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Debit stock"] != DBNull.Value)
                    {
                        TE.DebitStock= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Debit stock"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Credit stock"] != DBNull.Value)
                    {
                        TE.CreditStock= Convert.ToDouble(MyTransaction.EntriesListView.Rows[i]["Credit stock"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Internal turnover"] != DBNull.Value)
                    {
                        // Internal turnover goes out as bool through Convert.ToBoolean, matching
                        // how the loop wrote it from the input's bool value.
                        TE.InternalTurnover= Convert.ToBoolean(MyTransaction.EntriesListView.Rows[i]["Internal turnover"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Action in case disbalance"] != DBNull.Value)
                    {
                        TE.ActionInCaseDisbalance= Convert.ToInt32(MyTransaction.EntriesListView.Rows[i]["Action in case disbalance"]);
                    }

                    if (MyTransaction.EntriesListView.Rows[i]["OA_AccountsID"] != DBNull.Value)
                    {
                        // ID columns go out as int, the same form the rebuild loop and the switch
                        // wrote them in from the input.
                        TE.OA_AccountsID= Convert.ToInt32(MyTransaction.EntriesListView.Rows[i]["OA_AccountsID"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["OA_CashflowCategoriesID"] != DBNull.Value)
                    {
                        TE.OA_CashflowCategoriesID= Convert.ToInt32(MyTransaction.EntriesListView.Rows[i]["OA_CashflowCategoriesID"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["OA_CurrenciesID"] != DBNull.Value)
                    {
                        TE.OA_CurrenciesID= Convert.ToInt32(MyTransaction.EntriesListView.Rows[i]["OA_CurrenciesID"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["OA_CostCentreID"] != DBNull.Value)
                    {
                        TE.OA_CostCentreID= Convert.ToInt32(MyTransaction.EntriesListView.Rows[i]["OA_CostCentreID"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["OA_CostUnitID"] != DBNull.Value)
                    {
                        TE.OA_CostUnitID = Convert.ToInt32(MyTransaction.EntriesListView.Rows[i]["OA_CostUnitID"]);
                    }

                    if (MyTransaction.EntriesListView.Rows[i]["OA_StockUnitsID"] != DBNull.Value)
                    {
                        TE.OA_StockUnitsID= Convert.ToInt32(MyTransaction.EntriesListView.Rows[i]["OA_StockUnitsID"]);
                    }
                    if (MyTransaction.EntriesListView.Rows[i]["Related OA_EntriesID"] != DBNull.Value)
                    {
                        TE.RelatedOA_EntriesID= Convert.ToInt32(MyTransaction.EntriesListView.Rows[i]["Related OA_EntriesID"]);
                    }



                    // Nothing in this action creates the TransactionEntries list, so the result
                    // type must already have one before Add is called.
                    RTR.TransactionEntries.Add(TE);

                }

                // The success path closes and then disposes the database only after all output has
                // been built, the same close-then-dispose order that both error paths use.
                MyBase.CloseDatabase();
                MyBase.Dispose();
                // The returned RTR converts to ActionResult<GetTransactionDataResult> and ASP.NET
                // Core sends it as a 200 response, even when Warning has been set.
                return RTR;


            }
            else
            {
                // A failed logon gathers the errors recorded for this user, closes and disposes
                // the database, and returns them as a 400 response.
                ErrorList = MyTools.CombineErrors(MyBase, UserGUID);
                // Connect returned false here, so MyBase is whatever Connect left through ref.
                // CombineErrors has already read from it, and only then is it closed and disposed.
                MyBase.CloseDatabase();
                MyBase.Dispose();
                // BadRequest with a value produces a 400 whose body is the serialized list of
                // Error objects. The catch block below returns the same shape.
                return BadRequest(ErrorList);

            }

        }
        catch (Exception ex)
        {
            // Any exception is stored as an error with code -1 and the exception message. Then the
            // errors for UserGUID are combined and returned as a 400. UserGUID is still empty if
            // the failure happened before Connect set it.
            MyTools.AddError(MyBase, -1, ex.Message, "", "", "GetTransactionDataController", "PostTransactionDataResult", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            // AddError runs first, so the exception's error is recorded before the errors are
            // collected for UserGUID.
            ErrorList = MyTools.CombineErrors(MyBase, UserGUID);
            // The database is closed and disposed only after the errors are read from it, because
            // CombineErrors takes MyBase.
            MyBase.CloseDatabase();
            MyBase.Dispose();
            // The catch block answers with the same 400 and error-list body as a failed logon, so
            // a client cannot tell the two apart by status code alone.
            return BadRequest(ErrorList);
        }

    }




}
