/*
 * Holds header and item changes for an existing proforma invoice, named by OA_TransactionsID. Its
 * header fields match ProformaInvoiceInputAdd, and it adds ClearItems and a list of
 * ProformaInvoiceItemUpdate rows. The constructor sets Token to an empty string and creates that
 * list empty.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class ProformaInvoiceInputUpdate
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_StatusID { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public string ReceiverBankAccount { get; set; }
        public string ReceiverBankCode { get; set; }
        public int? ReceiverBankID { get; set; }
        public string ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        public string SalePriceType { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public string SupplierBankAccount { get; set; }
        public string SupplierBankCode { get; set; }
        public int? SupplierBankID { get; set; }
        public string SupplierBankName { get; set; }
        public string SupplierCode { get; set; }
        /// <summary>
        /// ClearItems is a nullable bool, so it can be true, false or null when not set.
        /// </summary>
        public bool? ClearItems { get; set; }
        /// <summary>
        /// Each ProformaInvoiceItemUpdate pairs an OA_ManagerialEntriesID and a DeleteRow flag with
        /// the item fields.
        /// </summary>
        public List<ProformaInvoiceItemUpdate> ProformaInvoiceItems { get; set; }

        public ProformaInvoiceInputUpdate()
        {
            Token = "";
            ProformaInvoiceItems = new List<ProformaInvoiceItemUpdate>();
        }
        ~ProformaInvoiceInputUpdate()
        {
            ProformaInvoiceItems = null;
        }
    }
}
