// Stand-in for the card terminal's local HTTP service (v103: openpos, executeposcmd, getEvent, closepos) that SolteLix.POSTerminal calls: usage `POSTerminal PORT`; a card is presented at once and every payment is approved.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

var Events = new Queue<JsonObject>();
var Operations = new Dictionary<string, (long Amount, bool Voided)>();
int NextOperation = 1;
bool Unlocked = false;

var Builder = WebApplication.CreateBuilder();
Builder.WebHost.UseUrls("http://127.0.0.1:" + args[0]);
Builder.Logging.SetMinimumLevel(LogLevel.Warning);
var App = Builder.Build();

JsonObject Event(string Name, JsonObject Properties) => new JsonObject { ["eventName"] = Name, ["properties"] = Properties };
string Result(string Code) => new JsonObject { ["resultCode"] = Code }.ToJsonString();
string Money(long MinorUnits) => (MinorUnits / 100m).ToString("0.00", CultureInfo.InvariantCulture);

App.MapMethods("/{**path}", new[] { "GET", "POST" }, async (HttpContext Context) =>
{
    string Method = Context.Request.Path.Value.TrimEnd('/').Split('/').Last().ToLowerInvariant();
    string Body = await new System.IO.StreamReader(Context.Request.Body).ReadToEndAsync();
    Context.Response.ContentType = "application/json";
    lock (Events)
    {
        switch (Method)
        {
            case "openpos":
                return new JsonObject { ["accessToken"] = Guid.NewGuid().ToString("N") }.ToJsonString();
            case "closepos":
                Unlocked = false;
                return Result("OK");
            case "getevent":
                return Events.Count > 0 ? Events.Dequeue().ToJsonString() : new JsonObject { ["eventName"] = "" }.ToJsonString();
            case "executeposcmd":
                break;
            default:
                Context.Response.StatusCode = 404;
                return "";
        }

        JsonNode Request = JsonNode.Parse(Body);
        JsonNode Params = Request["params"];
        switch ((string)Request["header"]["command"])
        {
            case "UNLOCKDEVICE":
                Unlocked = true;
                // the customer presents the card as soon as a payment unlocks the terminal
                if ((string)Params["posOperation"] == "AUTHORIZE")
                    Events.Enqueue(Event("ONCARD", new JsonObject()));
                return Result("OK");
            case "LOCKDEVICE":
                Unlocked = false;
                return Result("OK");
            case "AUTHORIZE":
            {
                long Amount = (long)Params["amount"];
                if (!Unlocked || Amount <= 0)
                {
                    Events.Enqueue(Event("ONTRNSTATUS", new JsonObject { ["state"] = "Declined", ["operationId"] = "" }));
                    return Result("OK");
                }
                string OperationId = NextOperation++.ToString();
                Operations[OperationId] = (Amount, false);
                Events.Enqueue(Event("ONTRNSTATUS", new JsonObject { ["state"] = "Approved", ["operationId"] = OperationId }));
                Events.Enqueue(Event("ONPRINT", new JsonObject { ["receiptText"] = "SALE\nAMOUNT " + Money(Amount) + "\nOPERATION " + OperationId + "\nDOCUMENT " + (string)Params["documentNr"] }));
                return Result("OK");
            }
            case "PRINT":
                return Result(Unlocked ? "OK" : "ERROR");
            case "CLOSEDOC":
                return Result(Params["operations"].AsArray().All(o => Operations.ContainsKey((string)o)) ? "OK" : "ERROR");
            case "VOID":
            {
                string OperationId = (string)Params["operationId"];
                bool Voidable = Operations.TryGetValue(OperationId, out var Operation) && !Operation.Voided;
                if (Voidable)
                    Operations[OperationId] = (Operation.Amount, true);
                Events.Enqueue(Event("ONTRNSTATUS", new JsonObject { ["state"] = Voidable ? "Approved" : "Declined", ["operationId"] = OperationId }));
                return Result("OK");
            }
            case "CLOSEDAY":
            {
                // the day's report: the approved payments less the voided ones; the day starts anew
                var Paid = Operations.Values.Where(o => !o.Voided).ToList();
                Events.Enqueue(Event("ONPRINT", new JsonObject { ["receiptText"] = "CLOSE DAY\nPAYMENTS " + Paid.Count + "\nTOTAL " + Money(Paid.Sum(o => o.Amount)) }));
                Operations.Clear();
                return Result("OK");
            }
            default:
                return Result("ERROR");
        }
    }
});
App.Run();
