// Stand-in for the national bank's currency-rate SOAP service (GetRates) that TELRELIN.CurrencyRates.Download calls: usage `RatesService PORT RATESFILE`, the file holding lines ISO;yyyy-MM-dd;Items;Amount.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

var Rates = new List<(string ISO, DateTime Date, string Items, string Amount)>();
if (args.Length > 1)
    foreach (string Line in File.ReadAllLines(args[1]).Where(l => l.Trim() != ""))
    {
        string[] F = Line.Split(';');
        Rates.Add((F[0].Trim(), DateTime.ParseExact(F[1].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture), F[2].Trim(), F[3].Trim()));
    }

var Builder = WebApplication.CreateBuilder();
Builder.WebHost.UseUrls("http://127.0.0.1:" + args[0]);
Builder.Logging.SetMinimumLevel(LogLevel.Warning);
var App = Builder.Build();
XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace Bank = "http://www.tbcbank.ge/";

App.MapPost("/{**path}", async (HttpContext Context) =>
{
    XDocument Request = await XDocument.LoadAsync(Context.Request.Body, LoadOptions.None, default);
    XElement GetRates = Request.Descendants(Bank + "GetRates").First();
    string ISO = (string)GetRates.Element(Bank + "ISO");
    DateTime From = DateTime.Parse((string)GetRates.Element(Bank + "startdate"), CultureInfo.InvariantCulture).Date;
    DateTime To = DateTime.Parse((string)GetRates.Element(Bank + "enddate"), CultureInfo.InvariantCulture).Date;

    // each day asked gets the rate in force that day: the latest one held on or before it
    var Held = Rates.Where(r => string.Equals(r.ISO, ISO, StringComparison.OrdinalIgnoreCase)).OrderBy(r => r.Date).ToList();
    XElement Response = new XElement(Bank + "GetRatesResponse");
    for (DateTime Day = From; Day <= To; Day = Day.AddDays(1))
    {
        int Last = Held.FindLastIndex(r => r.Date <= Day);
        if (Last < 0) continue;
        var Rate = Held[Last];
        Response.Add(new XElement(Bank + "Rate", new XElement(Bank + "ISO", Rate.ISO), new XElement(Bank + "Date", Day.ToString("yyyy-MM-dd")),
            new XElement(Bank + "Items", Rate.Items), new XElement(Bank + "Amount", Rate.Amount)));
    }
    Context.Response.ContentType = "text/xml; charset=utf-8";
    await Context.Response.WriteAsync(new XElement(Soap + "Envelope", new XElement(Soap + "Body", Response)).ToString(SaveOptions.DisableFormatting), Encoding.UTF8);
});
App.Run();
