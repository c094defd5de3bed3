using System;
namespace JaldaDor
{
    /// <summary>
    /// The retail sale settings of the current user (section "RetailSaleEasy", keys ending in the
    /// user's ID) and the supply accounts, as FormCashDeskOperationWithImages reads them, handed on
    /// to FormCashDeskOperationPayment. Flags are the text "True" or "False".
    /// </summary>
    public class RetailSaleParameters
    {
        public string VariableCashAccount;
        public string VariableCardAccount;
        public string VariableDebitorCreditorCode;
        public string VariableOA_CostCentreID;
        public int VariableExecutionOrderID;
        public DateTime VarTransactionDate;

        public string ChooseItemByCode;
        public string ChooseItemByName;
        public string EnableUpdatePrice;
        public string ShowComment;
        public string EnableUploadWaybill;
        public string PrintCheck;
        public string ShowCheck;
        public string UseCashRegister;
        public string ShowTransactionDate;
        public string MoveCursorOnQuantityField;
        public string ShowBuyer;
        public string EnableBOGPosterminal;
        public string EnableTBCPosterminal;

        public string ParentForBuyerAccount;
        public string IncomesAccountForSupply;
        public string ExpenseForWriteOffAccount;
        public string PayableVATAccount;
        public string PayableExciseAccount;
        public string ExpenseAccountForFixedAssetWriteOff;
    }
}
