/*
 * Holds a full proforma invoice: document, currency and rate, cost centre and status, the receiver
 * and supplier with their bank details, totals and a list of ProformaInvoiceItem rows. Almost
 * every value field is nullable, so each can be left null; OA_TransactionsID is a plain int and
 * reads 0 when not set. The constructor sets Token to an empty string and creates an empty item
 * list.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
	public class ProformaInvoice
	{
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        /// <summary>
        /// Amount, Excise and VAT have no counterpart in ProformaInvoiceInput,
        /// ProformaInvoiceInputAdd or ProformaInvoiceInputUpdate.
        /// </summary>
        public double? Amount { get; set; }
		public string CostCentreName { get; set; }
		public string Currency { get; set; }
		public int? DebitorCreditorVATType { get; set; }
		public string DocumentComment { get; set; }
		public DateTime? DocumentDate { get; set; }
		/// <summary>
		/// DocumentNumber is an int? here, while the proforma input models carry it as a string.
		/// </summary>
		public int? DocumentNumber { get; set; }
		public double? Excise { get; set; }
		public bool? IsRateFixed { get; set; }
		public int? OA_CostCentreID { get; set; }
		public int? OA_CurrenciesID { get; set; }
		public int? OA_SalePriceTypesID { get; set; }
		public int? OA_StatusID { get; set; }
		public int? OA_TransactionTypesID { get; set; }
		public int? OwnerVATType { get; set; }
		public double? Rate { get; set; }
		public string ReceiverAddress { get; set; }
		public string ReceiverBankAccount { get; set; }
		public string ReceiverBankCode { get; set; }
		public int? ReceiverBankID { get; set; }
		public string ReceiverBankName { get; set; }
		public string ReceiverCode { get; set; }
		public int? ReceiverID { get; set; }
		public string ReceiverName { get; set; }
        public int? SalePriceChangingLastReason { get; set; }
		public string SalePriceType { get; set; }
		public string Status { get; set; }
		public string Supplier { get; set; }
		public string SupplierAddress { get; set; }
		public string SupplierBankAccount { get; set; }
		public string SupplierBankCode { get; set; }
		public int? SupplierBankID { get; set; }
		public string SupplierBankName { get; set; }
		public string SupplierCode { get; set; }
		public int? SupplierID { get; set; }
		public string TransactionDocumentNumber { get; set; }
		public double? VAT { get; set; }        
		public List<ProformaInvoiceItem> ProformaInvoiceItems { get; set; }

		public ProformaInvoice()
		{
            Token = "";
            ProformaInvoiceItems = new List<ProformaInvoiceItem>();
		}
		~ProformaInvoice()
		{
            ProformaInvoiceItems = null;
		}
	}
}
