/*
 * Holds one session's database object, its last update time, its token and language, and defaults
 * for retail sales; the constructor starts every string as empty rather than null, so readers need
 * no null checks.
 */
using System;

namespace OAWebAPI
{
    public class Connections
    {
        public OA_BusinessObject.DataBase dataBase { get; set; }
        public DateTime LastUpdate { get; set; }

        public string Token { get; set; }
        public string Language { get; set; }

        public string RetailSaleCostCentre { get; set; }
        public string RetailSaleDebitorCreditorCode { get; set; }
        public string RetailSalePriceType { get; set; }

        public string RetailSaleCardAccount { get; set; }

        public Connections()
        {
            this.Token = "";
            this.Language = "";
            this.RetailSaleCostCentre = "";
            this.RetailSaleDebitorCreditorCode = "";
            this.RetailSalePriceType = "";
            this.RetailSaleCardAccount = "";
        }
    }
}
