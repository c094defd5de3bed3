/*
 * Holds the header and items for creating a proforma invoice. It has no OA_TransactionsID,
 * SupplierID or TransactionDocumentNumber, and it adds SupplierBankName, which
 * ProformaInvoiceInput lacks. The constructor sets Token to an empty string and creates an empty
 * list of ProformaInvoiceItemAdd rows, so ProformaInvoiceItems is not null on a new instance.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class ProformaInvoiceInputAdd
    {
        public string Token { get; set; }        
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// DocumentNumber is a string, as in the other proforma input models.
        /// </summary>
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
        /// Uses ProformaInvoiceItemAdd, whose rows carry no row or transaction ids.
        /// </summary>
        public List<ProformaInvoiceItemAdd> ProformaInvoiceItems { get; set; }

        public ProformaInvoiceInputAdd()
        {
            Token = "";
            ProformaInvoiceItems = new List<ProformaInvoiceItemAdd>();
        }
        ~ProformaInvoiceInputAdd()
        {
            ProformaInvoiceItems = null;
        }
    }
}
