/*
 * Holds one user's profile as flat data: identity, department, database settings, two register
 * currencies, cost centre and unit, a block of retail-sale settings, and the POS terminals open to
 * the user. Only the constructor has logic, creating the terminal list.
 */
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class UserProfileListItem
    {
        public int? OA_UsersID { get; set; }
        public string User { get; set; }
        public string Department { get; set; }
        public int? OA_DepartmentsID { get; set; }
        public string DatabaseName { get; set; }
        public string DatabaseType { get; set; }
        public string DatabaseLanguage { get; set; }


        public int? RegisterCurrenciesID { get; set; }
        public string RegisterCurrency { get; set; }
        public int? RegisterCurrenciesID2 { get; set; }
        public string RegisterCurrency2 { get; set; }

        public int? OA_CostCentreID { get; set; }
        public string CostCentre { get; set; }
        public int? OA_CostUnitID { get; set; }
        public string CostUnit { get; set; }

        /// <summary>
        /// Every RetailSale_ setting, the flag-like ones included, is typed as string, so readers
        /// get text rather than bool or int and must parse it themselves.
        /// </summary>
        public string RetailSale_CashAccount { get; set; }
        public string RetailSale_CardAccount { get; set; }
        public string RetailSale_DebitorCreditorCode { get; set; }
        /// <summary>
        /// Unlike OA_CostCentreID above, this id is held as a string.
        /// </summary>
        public string RetailSale_OA_CostCentreID { get; set; }
        public string RetailSale_CostCentre { get; set; }

        public string RetailSale_ChooseItemByCode { get; set; }
        public string RetailSale_ChooseItemByName { get; set; }
        public string RetailSale_EnableUpdatePrice { get; set; }
        public string RetailSale_ShowComment { get; set; }

        public string RetailSale_EnableUploadWaybill { get; set; }
        public string RetailSale_PrintCheck { get; set; }
        public string RetailSale_ShowCheck { get; set; }
        public string RetailSale_UseCashRegister { get; set; }
        public string RetailSale_ShowTransactionDate { get; set; }
        public string RetailSale_ShowBuyer { get; set; }

        public string RetailSale_MoveCursorOnQuantityField { get; set; }

        public List<POSTerminal> POSTerminals { get; set; }


        public UserProfileListItem()
        {
            // Starting with an empty list lets code add or enumerate terminals without a null
            // check, though the public setter still allows null to be assigned over it.
            POSTerminals = new List<POSTerminal>();
        }

        ~UserProfileListItem()
        {

        }
    }
}
