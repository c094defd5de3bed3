// Stand-in for the tax authority's SOAP services (waybills WayBillsSoap; VAT invoices NtosServiceSoap at a path holding "ntos"; special invoices SpecInvoicesServiceSoap at a path holding "spec")
// and for its JSON service's organisation lookup (Users/Authenticate, Org/GetOrgInfoByTin): usage `RevenueService PORT DATAFILE`, the file holding lines `org;TIN;NAME`, `user;NAME;PASSWORD;TIN` and the special invoices `spec;SELLER_TIN;BUYER_TIN;yyyy-MM-dd;GOODS;UNIT;QUANTITY;AMOUNT`.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace T = "http://tempuri.org/";

var Orgs = new List<Org>();
var SpecInvoices = new SortedDictionary<long, Invoice>();
var Users = new List<User>();
foreach (string[] F in File.ReadAllLines(args[1]).Where(l => l.Trim() != "").Select(l => l.Split(';')))
{
    if (F[0] == "org") Orgs.Add(new Org { UnId = 1000 + Orgs.Count + 1, Tin = F[1], Name = F[2] });
    if (F[0] == "user") Users.Add(new User { Id = Users.Count + 1, Name = F[1], Password = F[2], Org = Orgs.First(o => o.Tin == F[3]) });
    if (F[0] == "spec")
    {
        DateTime Date = DateTime.ParseExact(F[3], "yyyy-MM-dd", CultureInfo.InvariantCulture);
        Invoice I = new Invoice { Id = SpecInvoices.Count + 1, FNumber = SpecInvoices.Count + 1, OperationDt = Date, RegDt = Date, Status = 1, SellerUnId = Orgs.First(o => o.Tin == F[1]).UnId, BuyerUnId = Orgs.First(o => o.Tin == F[2]).UnId };
        I.Descs.Add(new Desc { Id = I.Id, Goods = F[4], Unit = F[5], Number = decimal.Parse(F[6], CultureInfo.InvariantCulture), FullAmount = decimal.Parse(F[7], CultureInfo.InvariantCulture) });
        SpecInvoices[I.Id] = I;
    }
}
// Waybills, VAT invoices and their counters live only in this process's memory, so each start
// begins again from the data file with none of them saved, unlike the real service, which keeps
// what was saved.
var Waybills = new SortedDictionary<int, XElement>();
var VATInvoices = new SortedDictionary<long, Invoice>();
int NextWaybill = 1, NextNumber = 1, NextGoods = 1, NextInvoice = 1, NextDesc = 1, NextInvNo = 1;

var Builder = WebApplication.CreateBuilder();
Builder.WebHost.UseUrls("http://127.0.0.1:" + args[0]);
Builder.Logging.SetMinimumLevel(LogLevel.Warning);
var App = Builder.Build();

// the JSON service: a user's sign-in gives a token, with which an organisation is looked up by its TIN
var Tokens = new Dictionary<string, User>();
var Json = new System.Text.Json.JsonSerializerOptions();
App.MapPost("/Users/Authenticate", async (HttpContext Context) =>
{
    var Request = await System.Text.Json.JsonDocument.ParseAsync(Context.Request.Body);
    User U = Login(Request.RootElement.GetProperty("USERNAME").GetString(), Request.RootElement.GetProperty("PASSWORD").GetString());
    if (U == null) return Results.Json(new { STATUS = new { ID = -1, TEXT = "Wrong user name or password" } }, Json);
    string Token = Guid.NewGuid().ToString("N");
    lock (Tokens) Tokens[Token] = U;
    return Results.Json(new { STATUS = new { ID = 0, TEXT = "" }, DATA = new { ACCESS_TOKEN = Token } }, Json);
});
App.MapPost("/Org/GetOrgInfoByTin", async (HttpContext Context) =>
{
    var Request = await System.Text.Json.JsonDocument.ParseAsync(Context.Request.Body);
    bool SignedIn;
    lock (Tokens) SignedIn = Tokens.ContainsKey(Context.Request.Headers.Authorization.ToString().Replace("Bearer ", ""));
    Org O = OrgByTin(Request.RootElement.GetProperty("Tin").GetString());
    if (!SignedIn || O == null) return Results.Json(new { STATUS = new { ID = -1, TEXT = SignedIn ? "Organization not found" : "Not signed in" } }, Json);
    return Results.Json(new { STATUS = new { ID = 0, TEXT = "" }, DATA = new { O.Tin, Address = "", IsVatPayer = false, IsDiplomat = false, UnID = O.UnId, O.Name } }, Json);
});
App.MapPost("/{**path}", async (HttpContext Context) =>
{
    XDocument Request = await XDocument.LoadAsync(Context.Request.Body, LoadOptions.None, default);
    XElement Body = Request.Root.Element(Soap + "Body").Elements().First();
    string Path = Context.Request.Path.Value.ToLowerInvariant();
    XElement Reply;
    lock (Waybills)
        Reply = Path.Contains("ntos") ? NtosOperation(Body, VATInvoices) : Path.Contains("spec") ? NtosOperation(Body, SpecInvoices) : WaybillOperation(Body);
    if (Reply == null)
    {
        Context.Response.StatusCode = 500;
        Reply = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", "Unknown operation " + Body.Name.LocalName));
    }
    Context.Response.ContentType = "text/xml; charset=utf-8";
    await Context.Response.WriteAsync(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", Reply)).ToString(SaveOptions.DisableFormatting), Encoding.UTF8);
});
App.Run();

string Arg(XElement Body, string Name) => (string)Body.Element(T + Name) ?? "";
int IntArg(XElement Body, string Name) => int.TryParse(Arg(Body, Name), out int V) ? V : 0;
DateTime? DateArg(XElement Body, string Name) => Arg(Body, Name) == "" ? null : XmlConvert.ToDateTime(Arg(Body, Name), XmlDateTimeSerializationMode.Unspecified);
string Field(XElement W, string Name) => (string)W.Element(Name) ?? "";
string Text(object Value) => Value switch
{
    bool B => B ? "true" : "false",
    DateTime D => XmlConvert.ToString(D, XmlDateTimeSerializationMode.Unspecified),
    IFormattable F => F.ToString(null, CultureInfo.InvariantCulture),
    _ => Value?.ToString() ?? ""
};

// <opResponse xmlns="http://tempuri.org/"> with its result and out values in the order the client's message contract gives
XElement Response(XElement Body, params (string Name, object Value)[] Members)
{
    XElement R = new XElement(T + (Body.Name.LocalName + "Response"));
    foreach (var M in Members)
    {
        if (M.Value == null) continue;
        XElement E = new XElement(T + M.Name);
        if (M.Value is XElement X) E.Add(X);
        else if (M.Value is DataTable Table)
        {
            // the table's schema and diffgram inside its element, as a DataTable result travels
            StringWriter Xml = new StringWriter();
            using (XmlWriter Writer = XmlWriter.Create(Xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                Writer.WriteStartElement(M.Name, T.NamespaceName);
                ((IXmlSerializable)Table).WriteXml(Writer);
                Writer.WriteEndElement();
            }
            E = XElement.Parse(Xml.ToString());
        }
        else E.Value = Text(M.Value);
        R.Add(E);
    }
    return R;
}

User Login(string Name, string Password) => Users.FirstOrDefault(u => u.Name == Name && u.Password == Password);
Org OrgByTin(string Tin) => Orgs.FirstOrDefault(o => o.Tin == Tin);

// get_tin_from_un_id, the same on the waybill and the invoice services: the TIN and name of an organization, for a user logged in
XElement TinFromUnId(XElement Body, User U)
{
    Org O = U == null ? null : Orgs.FirstOrDefault(o => o.UnId == IntArg(Body, "un_id"));
    return Response(Body, ("get_tin_from_un_idResult", O?.Tin ?? ""), ("name", O?.Name ?? ""));
}

void Set(XElement W, string Name, object Value)
{
    if (W.Element(Name) == null) W.Add(new XElement(Name));
    W.Element(Name).Value = Text(Value);
}

bool InDates(string Value, DateTime? From, DateTime? To)
{
    if (Value == "") return From == null && To == null;
    DateTime D = DateTime.Parse(Value, CultureInfo.InvariantCulture);
    return (From == null || D >= From) && (To == null || D <= To);
}

// the waybills of a list: the scalar fields of each, filtered by the statuses, number, party and create dates asked
XElement WaybillList(XElement Body, Func<XElement, bool> Owned, string PartyField, string PartyArg)
{
    int[] Statuses = Arg(Body, "statuses").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
    XElement List = new XElement("WAYBILL_LIST");
    foreach (XElement W in Waybills.Values.Where(Owned))
    {
        if (Statuses.Length > 0 && !Statuses.Contains(int.Parse(Field(W, "STATUS")))) continue;
        if (Arg(Body, "waybill_number") != "" && Field(W, "WAYBILL_NUMBER") != Arg(Body, "waybill_number")) continue;
        if (Arg(Body, PartyArg) != "" && Field(W, PartyField) != Arg(Body, PartyArg)) continue;
        if (!InDates(Field(W, "CREATE_DATE"), DateArg(Body, "create_date_s"), DateArg(Body, "create_date_e"))) continue;
        List.Add(new XElement("WAYBILL", W.Elements().Where(e => !e.HasElements).Select(e => new XElement(e))));
    }
    return List;
}

XElement WaybillOperation(XElement Body)
{
    string Op = Body.Name.LocalName;
    if (Op == "get_service_users")
    {
        User Owner = Login(Arg(Body, "user_name"), Arg(Body, "user_password"));
        return Response(Body, ("get_service_usersResult", new XElement("ServiceUsers", Users.Where(u => Owner != null && u.Org == Owner.Org)
            .Select(u => new XElement("ServiceUser", new XElement("ID", u.Id), new XElement("USER_NAME", u.Name), new XElement("UN_ID", u.Org.UnId), new XElement("NAME", u.Org.Name))))));
    }
    User U = Login(Arg(Body, "su"), Arg(Body, "sp"));
    if (Op == "chek_service_user")
        return Response(Body, ("chek_service_userResult", U != null), ("un_id", U?.Org.UnId ?? 0), ("s_user_id", U?.Id ?? 0));
    if (Op == "get_tin_from_un_id")
        return TinFromUnId(Body, U);

    int Id = IntArg(Body, "waybill_id");
    XElement Own = U != null && Waybills.TryGetValue(Id, out XElement Found) && Field(Found, "SELER_UN_ID") == U.Org.UnId.ToString() ? Found : null;
    int Status = Own == null ? -100 : int.Parse(Field(Own, "STATUS"));
    switch (Op)
    {
        case "save_waybill":
        {
            XElement Sent = Body.Element(T + "waybill")?.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName == "WAYBILL");
            if (U == null || Sent == null)
                return Response(Body, ("save_waybillResult", new XElement("RESULT", new XElement("STATUS", U == null ? -100 : -1))));
            XElement W = new XElement(Sent);
            foreach (XElement E in W.DescendantsAndSelf()) E.Name = E.Name.LocalName;
            int.TryParse(Field(W, "ID"), out int WaybillId);
            if (WaybillId > 0 && !(Waybills.TryGetValue(WaybillId, out XElement Old) && Field(Old, "SELER_UN_ID") == U.Org.UnId.ToString() && Field(Old, "STATUS") == "0"))
                return Response(Body, ("save_waybillResult", new XElement("RESULT", new XElement("STATUS", -1))));
            if (WaybillId <= 0) WaybillId = NextWaybill++;
            Set(W, "ID", WaybillId);
            Set(W, "SELER_UN_ID", U.Org.UnId);
            Set(W, "SELLER_TIN", U.Org.Tin); // the seller as the buyer's list shows it and filters it by
            Set(W, "SELLER_NAME", U.Org.Name);
            Set(W, "S_USER_ID", U.Id);
            Set(W, "STATUS", 0);
            Set(W, "WAYBILL_NUMBER", "");
            Set(W, "IS_CONFIRMED", 0);
            Set(W, "CREATE_DATE", DateTime.Now);
            XElement GoodsIds = new XElement("GOODS_LIST");
            foreach (XElement G in W.Descendants("GOODS"))
            {
                if (!int.TryParse(Field(G, "ID"), out int GoodsId) || GoodsId <= 0) Set(G, "ID", NextGoods++);
                GoodsIds.Add(new XElement("GOODS", new XElement("ID", Field(G, "ID"))));
            }
            Waybills[WaybillId] = W;
            return Response(Body, ("save_waybillResult", new XElement("RESULT", new XElement("STATUS", 0), new XElement("ID", WaybillId), GoodsIds)));
        }
        case "send_waybill":
            if (Status != 0) return Response(Body, ("send_waybillResult", Status == -100 ? "-100" : "-1"));
            Set(Own, "STATUS", 1);
            Set(Own, "WAYBILL_NUMBER", (NextNumber++).ToString("D10"));
            Set(Own, "ACTIVATE_DATE", DateTime.Now);
            return Response(Body, ("send_waybillResult", Field(Own, "WAYBILL_NUMBER")));
        case "close_waybill":
            if (Status != 1) return Response(Body, ("close_waybillResult", Status == -100 ? -100 : -1));
            Set(Own, "STATUS", 2);
            Set(Own, "CLOSE_DATE", DateTime.Now);
            return Response(Body, ("close_waybillResult", 1));
        case "del_waybill":
            if (Status != 0) return Response(Body, ("del_waybillResult", Status == -100 ? -100 : -1));
            Waybills.Remove(Id);
            return Response(Body, ("del_waybillResult", 1));
        case "get_waybill":
        {
            XElement W = U != null && Waybills.TryGetValue(Id, out XElement Any) && (Any == Own || (Field(Any, "BUYER_TIN") == U.Org.Tin && Field(Any, "STATUS") != "0")) ? Any : null;
            return Response(Body, ("get_waybillResult", W == null ? null : new XElement(W)));
        }
        case "confirm_waybill":
        {
            bool Confirmed = U != null && Waybills.TryGetValue(Id, out XElement Bought) && Field(Bought, "BUYER_TIN") == U.Org.Tin && Field(Bought, "STATUS") != "0";
            if (Confirmed) Set(Waybills[Id], "IS_CONFIRMED", 1);
            return Response(Body, ("confirm_waybillResult", Confirmed));
        }
        case "get_waybills":
            return Response(Body, ("get_waybillsResult", U == null ? null : WaybillList(Body, w => Field(w, "SELER_UN_ID") == U.Org.UnId.ToString(), "BUYER_TIN", "buyer_tin")));
        case "get_buyer_waybills":
            return Response(Body, ("get_buyer_waybillsResult", U == null ? null : WaybillList(Body, w => Field(w, "BUYER_TIN") == U.Org.Tin && Field(w, "STATUS") != "0",
                "SELLER_TIN", "seller_tin")));
        case "save_invoice":
        {
            // the VAT invoice of an activated waybill: its parties, number and goods
            if (Status < 1) return Response(Body, ("save_invoiceResult", Status == -100 ? -100 : -1), ("out_inv_id", 0));
            Org Buyer = OrgByTin(Field(Own, "BUYER_TIN"));
            Invoice I = new Invoice { Id = NextInvoice++, FNumber = NextInvoice, OperationDt = DateTime.Now, RegDt = DateTime.Now, SellerUnId = U.Org.UnId, BuyerUnId = Buyer?.UnId ?? -1 };
            I.InvNos.Add(new InvNo { Id = NextInvNo++, OverheadNo = Field(Own, "WAYBILL_NUMBER"), OverheadDt = DateTime.Now });
            foreach (XElement G in Own.Descendants("GOODS"))
                I.Descs.Add(new Desc { Id = NextDesc++, Goods = Field(G, "W_NAME"), Unit = Field(G, "UNIT_TXT"), Number = decimal.Parse(Field(G, "QUANTITY") == "" ? "0" : Field(G, "QUANTITY"), CultureInfo.InvariantCulture),
                    FullAmount = decimal.Parse(Field(G, "AMOUNT") == "" ? "0" : Field(G, "AMOUNT"), CultureInfo.InvariantCulture) });
            VATInvoices[I.Id] = I;
            Set(Own, "INVOICE_ID", I.Id);
            return Response(Body, ("save_invoiceResult", 1), ("out_inv_id", I.Id));
        }
    }
    return null;
}

DataTable InvoiceTable(IEnumerable<Invoice> List)
{
    DataTable Table = new DataTable("invoices");
    foreach (string C in new[] { "ID", "F_SERIES", "F_NUMBER", "OPERATION_DT", "REG_DT", "SELLER_UN_ID", "BUYER_UN_ID", "STATUS", "SEQ_NUM_S", "SEQ_NUM_B", "K_ID", "K_TYPE", "B_S_USER_ID", "DEC_STATUS" })
        Table.Columns.Add(C, C.EndsWith("_DT") ? typeof(DateTime) : C.StartsWith("F_SERIES") || C.StartsWith("SEQ") ? typeof(string) : typeof(long));
    foreach (Invoice I in List)
        Table.Rows.Add(I.Id, I.FSeries, I.FNumber, I.OperationDt, I.RegDt, I.SellerUnId, I.BuyerUnId, I.Status, "", "", I.KId, I.KType, I.BSUserId, 0);
    return Table;
}

// the VAT invoices, and the special ones under the same names ending in _n
XElement NtosOperation(XElement Body, SortedDictionary<long, Invoice> Invoices)
{
    string Op = Body.Name.LocalName;
    string Name = Op.EndsWith("_n") ? Op.Substring(0, Op.Length - 2) : Op;
    User U = Login(Arg(Body, "su"), Arg(Body, "sp"));
    Invoice Inv = null;
    long InvId = long.TryParse(Arg(Body, Arg(Body, "inv_id") != "" ? "inv_id" : "invois_id"), out long V) ? V : 0;
    if (U != null) Invoices.TryGetValue(InvId, out Inv);
    bool Seller = Inv != null && Inv.SellerUnId == U.Org.UnId, Buyer = Inv != null && Inv.BuyerUnId == U.Org.UnId && Inv.Status >= 1;
    switch (Name)
    {
        case "chek":
            return Response(Body, ("chekResult", U != null), ("user_id", U?.Id ?? 0), ("sua", U?.Id ?? 0));
        case "get_un_id_from_user_id":
            return Response(Body, ("get_un_id_from_user_idResult", U?.Org.UnId ?? -1));
        case "get_tin_from_un_id":
            return TinFromUnId(Body, U);
        case "get_un_id_from_tin":
        {
            Org O = U == null ? null : OrgByTin(Arg(Body, "tin"));
            return Response(Body, ("get_un_id_from_tinResult", O?.UnId ?? -1), ("name", O?.Name ?? ""));
        }
        case "save_invoice":
        case "save_invoice_a":
        {
            // a new invoice when invois_id is 0, else a change of a saved one of the seller's
            if (U == null || IntArg(Body, "seller_un_id") != U.Org.UnId || (InvId != 0 && !(Seller && Inv.Status == 0)))
                return Response(Body, (Op + "Result", false), ("invois_id", InvId));
            if (InvId == 0) { Inv = new Invoice { Id = NextInvoice++, FNumber = NextInvoice, RegDt = DateTime.Now }; Invoices[Inv.Id] = Inv; }
            Inv.OperationDt = DateArg(Body, "operation_date") ?? DateTime.Now;
            Inv.SellerUnId = U.Org.UnId;
            Inv.BuyerUnId = IntArg(Body, "buyer_un_id");
            Inv.BSUserId = IntArg(Body, "b_s_user_id");
            return Response(Body, (Op + "Result", true), ("invois_id", Inv.Id));
        }
        case "get_invoice" when Op != Name:
            return Response(Body, (Op + "Result", InvoiceTable(Seller || Buyer ? new[] { Inv } : new Invoice[0])));
        case "get_invoice":
            if (!Seller && !Buyer) return Response(Body, ("get_invoiceResult", false));
            return Response(Body, ("get_invoiceResult", true), ("f_series", Inv.FSeries), ("f_number", Inv.FNumber), ("operation_dt", Inv.OperationDt), ("reg_dt", Inv.RegDt),
                ("seller_un_id", Inv.SellerUnId), ("buyer_un_id", Inv.BuyerUnId), ("overhead_no", Inv.InvNos.FirstOrDefault()?.OverheadNo ?? ""),
                ("overhead_dt", Inv.InvNos.FirstOrDefault()?.OverheadDt ?? DateTime.MinValue), ("status", Inv.Status), ("seq_num_s", ""), ("seq_num_b", ""),
                ("k_id", Inv.KId), ("r_un_id", 0), ("k_type", Inv.KType), ("b_s_user_id", Inv.BSUserId), ("dec_status", 0));
        case "save_invoice_desc":
        {
            if (!Seller || Inv.Status != 0) return Response(Body, ("save_invoice_descResult", false), ("id", Arg(Body, "id")));
            Desc D = Inv.Descs.FirstOrDefault(d => d.Id.ToString() == Arg(Body, "id"));
            if (D == null) { D = new Desc { Id = NextDesc++ }; Inv.Descs.Add(D); }
            D.Goods = Arg(Body, "goods");
            D.Unit = Arg(Body, "g_unit");
            D.Number = XmlConvert.ToDecimal(Arg(Body, "g_number"));
            D.FullAmount = XmlConvert.ToDecimal(Arg(Body, "full_amount"));
            D.VatAmount = XmlConvert.ToDecimal(Arg(Body, "drg_amount"));
            D.ExciseAmount = XmlConvert.ToDecimal(Arg(Body, "aqcizi_amount"));
            D.ExciseId = IntArg(Body, "akciz_id");
            return Response(Body, ("save_invoice_descResult", true), ("id", D.Id));
        }
        case "get_invoice_desc":
        {
            DataTable Table = new DataTable("invoice_desc");
            foreach (string C in new[] { "ID", "INV_ID", "GOODS", "G_UNIT", "G_NUMBER", "FULL_AMOUNT", "DRG_AMOUNT", "AQCIZI_AMOUNT", "AKCIZ_ID" })
                Table.Columns.Add(C, C == "GOODS" || C == "G_UNIT" ? typeof(string) : C.EndsWith("ID") ? typeof(long) : typeof(decimal));
            if (Seller || Buyer)
                foreach (Desc D in Inv.Descs) Table.Rows.Add(D.Id, Inv.Id, D.Goods, D.Unit, D.Number, D.FullAmount, D.VatAmount, D.ExciseAmount, D.ExciseId);
            return Response(Body, (Op + "Result", Table));
        }
        case "delete_invoice_desc":
        {
            bool Deleted = Seller && Inv.Status == 0 && Inv.Descs.RemoveAll(d => d.Id.ToString() == Arg(Body, "id")) > 0;
            return Response(Body, ("delete_invoice_descResult", Deleted));
        }
        case "get_ntos_invoices_inv_nos":
        {
            DataTable Table = new DataTable("ntos_invoices_inv_nos");
            Table.Columns.Add("ID", typeof(long)); Table.Columns.Add("INV_ID", typeof(long));
            Table.Columns.Add("OVERHEAD_NO", typeof(string)); Table.Columns.Add("OVERHEAD_DT", typeof(DateTime));
            if (Seller || Buyer)
                foreach (InvNo N in Inv.InvNos) Table.Rows.Add(N.Id, Inv.Id, N.OverheadNo, N.OverheadDt);
            return Response(Body, ("get_ntos_invoices_inv_nosResult", Table));
        }
        case "save_ntos_invoices_inv_nos":
            if (Seller && Inv.Status == 0) Inv.InvNos.Add(new InvNo { Id = NextInvNo++, OverheadNo = Arg(Body, "overhead_no"), OverheadDt = DateArg(Body, "overhead_dt") ?? DateTime.Now });
            return Response(Body, ("save_ntos_invoices_inv_nosResult", Seller && Inv.Status == 0));
        case "change_invoice_status":
        {
            // the seller moves its own invoice on (1 sent, 5 corrected, ...) or deletes it (-1); a deleted one stays deleted
            bool Changed = Seller && Inv.Status != -1;
            if (Changed) Inv.Status = IntArg(Body, "status");
            return Response(Body, ("change_invoice_statusResult", Changed));
        }
        case "acsept_invoice_status":
        {
            // the buyer confirms an invoice sent to it
            bool Accepted = Buyer && Inv.Status == 1;
            if (Accepted) Inv.Status = IntArg(Body, "status");
            return Response(Body, ("acsept_invoice_statusResult", Accepted));
        }
        case "get_seller_invoices":
        case "get_buyer_invoices":
        {
            int UnId = IntArg(Body, "un_id");
            bool Sold = Name == "get_seller_invoices";
            DateTime? RegFrom = DateArg(Body, "s_dt"), RegTo = DateArg(Body, "e_dt"), OpFrom = DateArg(Body, "op_s_dt"), OpTo = DateArg(Body, "op_e_dt");
            var List = Invoices.Values.Where(i => U != null && UnId == U.Org.UnId && (Sold ? i.SellerUnId == UnId && i.Status != -1 : i.BuyerUnId == UnId && i.Status >= 1)
                && (RegFrom == null || i.RegDt >= RegFrom) && (RegTo == null || i.RegDt <= RegTo)
                && (OpFrom == null || i.OperationDt >= OpFrom) && (OpTo == null || i.OperationDt <= OpTo)
                && (Arg(Body, "invoice_no") == "" || i.FNumber.ToString() == Arg(Body, "invoice_no")));
            return Response(Body, (Op + "Result", InvoiceTable(List)));
        }
    }
    return null;
}

class Org { public int UnId; public string Tin; public string Name; }
class User { public int Id; public string Name; public string Password; public Org Org; }
class Desc { public long Id; public string Goods; public string Unit; public decimal Number, FullAmount, VatAmount, ExciseAmount; public int ExciseId; }
class InvNo { public long Id; public string OverheadNo; public DateTime OverheadDt; }
class Invoice
{
    public long Id; public string FSeries = "A"; public int FNumber; public DateTime OperationDt, RegDt; public int SellerUnId, BuyerUnId, Status, BSUserId, KType; public long KId;
    public List<Desc> Descs = new List<Desc>();
    public List<InvNo> InvNos = new List<InvNo>();
}
