using System;
using System.Data;

namespace GalmeBex
{
    /// <summary>
    /// Mode of an update screen or business object. The numbers are the UpdateAction values that
    /// SaveOneToManyDataToDatabase and ReadDataFromDatabase take: 0 inserts, 1 updates, 2 deletes.
    /// </summary>
    public enum ActionTypeENUM
    {
        ActionType_Insert = 0,
        ActionType_Update = 1,
        ActionType_Delete = 2,
        ActionType_Get = 3,
        ActionType_GetDefaultValues = 4,
        ActionType_View = 5,
        ActionType_None = -1,
    }

    /// <summary>
    /// Period split of a DPCC filter; 0..7 as stored in the budget's SplitCriteria column.
    /// </summary>
    public enum SplitPeiodTypeENUM
    {
        None = 0,
        Year = 1,
        Quarter = 2,
        Month = 3,
        TenDay = 4,
        Week = 5,
        FiveDay = 6,
        Day = 7,
    }

    /// <summary>
    /// The DPCC filter (Date, Period, Currencies, Cost centres, cost units, budgets, purchase
    /// plans) that reports and lists take. Comma separated ID lists; CurrenciesIDs "0" means
    /// the equivalent, "-1" the second equivalent.
    /// </summary>
    public struct DPCCstruct
    {
        public bool ShowDiapazonTab;
        public bool ShowCurrencyTab;
        public bool ShowCostCentreTab;
        public bool ShowCostUnitTab;
        public bool ShowBudgetTab;
        public bool ShowPurchasePlanTab;

        public bool ShowDiapazon;
        public string PeriodDatePrompt;
        public string PeriodDatePromptDLL_NameForTranslate;
        public bool ShowDate;
        public bool ShowDiapazonSplit;

        public bool ShowZeroResultsCheckBox;
        public bool ShowStockValuesCheckBox;
        public bool ShowFinanceValuesCheckBox;
        public bool ShowIncludeInternalTurnsCheckBox;
        public bool ShowShowableUnitsCheckBox;
        public bool ShowStockAccountBalanceAveragingCheckBox;
        public bool ShowCrossRateCheckBox;
        public bool ShowEquivalentCheckBox;
        public bool ShowEquivalentCheckBox2;

        public bool ShowZeroResults;
        public bool ShowStockValues;
        public bool ShowFinanceValues;
        public bool IncludeInternalTurns;
        public bool ShowableUnits;
        public bool StockAccountBalanceAveraging;
        public bool ShowEquivalent;
        public bool ShowEquivalent2;

        public DateTime DiapazonStartDate;
        public DateTime DiapazonEndDate;
        public SplitPeiodTypeENUM DiapazonSplitPeriod;
        public DateTime Date;

        public bool ShowConsolidateCurrencies;
        public bool ShowCrossRate;
        public string CrossRateCurrency;

        public bool ChooseOneCurrency;
        public bool ChooseOneCostCentre;
        public bool ChooseOneCostUnit;
        public bool ChooseOneBudget;
        public bool ChooseOnePurchasePlan;

        public string CurrenciesIDs;
        public string CostCentreIDs;
        public string CostUnitIDs;
        public string BudgetIDs;
        public string PurchasePlanIDs;

        public string CurrenciesForShow;
        public string CostCentreForShow;
        public string CostUnitForShow;
        public string BudgetForShow;
        public string PurchasePlanForShow;

        public string AdditionalParameters;
    }

    /// <summary>
    /// Passed to BeforeUpdateDataBase subscribers with the rows as read from the database;
    /// setting Cancel stops the save.
    /// </summary>
    public class BeforeUpdateDataBaseArgs : EventArgs
    {
        public bool Cancel;
        public int UpdateAction;
        public DataTable[] DataBaseTables;

        public BeforeUpdateDataBaseArgs(bool pCancel, int pUpdateAction, DataTable[] pDataBaseTables)
        {
            Cancel = pCancel;
            UpdateAction = pUpdateAction;
            DataBaseTables = pDataBaseTables;
        }
    }

    public delegate void BeforeUpdateDataBaseEventHandler(object sender, BeforeUpdateDataBaseArgs e);

    /// <summary>
    /// Values the screens pass to an owner or organization screen opened to choose an address:
    /// the index of its addresses tab page.
    /// </summary>
    public static class OA_Constants
    {
        public enum OwnerTypes
        {
            Owner = 1,
        }

        public enum DebitorCreditorAddresses_Type
        {
            debitor_creditor = 1,
        }
    }

    /// <summary>
    /// The second name of the tool class: the same class, kept for the callers that use it.
    /// </summary>
    public class ORIS_Tools : DORVOTRO_Tools
    {
    }
}
