/*
 * Holds a proforma invoice as written by a caller, with the same header, receiver and supplier
 * fields as ProformaInvoice. It leaves out Amount, VAT, Excise, both VAT types, the transaction
 * type and names such as ReceiverName, Supplier and the bank names. Its items reuse the full
 * ProformaInvoiceItem type rather than the Add or Update item models. The constructor sets Token
 * to an empty string and creates an empty item list.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class ProformaInvoiceInput
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        public string CostCentreName { get; set; }
		public string Currency { get; set; }
		public string DocumentComment { get; set; }
		public DateTime? DocumentDate { get; set; }
		/// <summary>
		/// DocumentNumber is a string here, unlike the int? in ProformaInvoice.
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
		public string SupplierCode { get; set; }
		public int? SupplierID { get; set; }
		public string TransactionDocumentNumber { get; set; }
		public List<ProformaInvoiceItem> ProformaInvoiceItems { get; set; }

        public ProformaInvoiceInput()
        {
            Token = "";
            ProformaInvoiceItems = new List<ProformaInvoiceItem>();
        }
        ~ProformaInvoiceInput()
        {
            ProformaInvoiceItems = null;
        }
    }
}
