using System;

namespace OA_BusinessObject
{
    // The numbers DataBase.IsError (0, 1, 3 are errors) and the error window's colours read.
    public enum ErrorTypeENUM { ErrorType_Notdetermined = 0, ErrorType_Error = 1, ErrorType_Warning = 2, ErrorType_Permission = 3, ErrorType_Information = 4 }
    // Values are the numbers the tables store ([Category], [Type], [WriteOffMethod], [ItemType], [VATType], ...).
    public enum AccountCategoryENUM { Financial = 0, Item = 1, DebitorCreditor = 2 }
    public enum AccountTypeENUM { Active = 0, Passive = 1 }
    public enum AccountWriteOffMethodENUM { None = 0, FIFO = 1, LIFO = 2, Avarage = 3 }
    public enum ItemTypeENUM { Commodity = 0, FixedAsset = 1, Service = 2 }
    public enum VATTypeItemENUM { Standard = 0, ZeroRate = 1, Untaxed = 2 }
    // Entry [Amount calculation type]: the texts of Tools.AmountCalculationType.
    public enum AmountCalculationTypeENUM { Credit = 0, Debit = 1, fromEquivalent = 2 }
    public enum DepreciationAccrueMethodENUM { None = 0, Taxation = 1, Linear = 2, WithProduction = 3, SumOfNumbers = 4, Doubled = 5, Budgetary = 6 }
    // [WorkingDays] byte: one bit per day, Sunday first (bit n is DayOfWeek n).
    [Flags]
    public enum WeekDays : byte { Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64 }
    public enum PrimeCostChangingReasonENUM { CreateEntries = 0, DocumentDate = 1, Currency = 2, CostCentre = 3 }
    // Accept operation [ExpenseSharingType]: 0 by amount, 1 by quantity, 2 by stock (the screen's checkmarks).
    public enum ExpenseSharingTypeEnum { EST_ByAmount = 0, EST_ByQuantity = 1, EST_ByStock = 2 }
    // OA_Transactions [BudgetTransactionType]: 0 approved budget, 1 its modification, 2 commitment.
    public enum BudgetTransactionTypeENUM { BudgetTransactionType_Approved = 0, BudgetTransactionType_Modification = 1, BudgetTransactionType_Commitment = 2 }
    // OA_DebitorCreditor [IsPerson].
    public enum DebitorCteditorTypeENUM { Organization = 0, Person = 1 }
    // Slots of ReturnToSupplier's list read.
    public enum ReturnToSupplierListEnum { MainTable = 0, RelatedTable = 1 }
}

namespace GalmeBex
{
    public enum SalePriceChangingReasonENUM
    {
        None = 0,
        ChangingBuyerOrReceiver = 1,
        ChangingBuyerOrReceiverVATType = 2,
        CostCentre = 3,
        Currency = 4,
        CurrencyRate = 5,
        InsteadCostCentreFieldSalePriceType = 6,
        SupplierVATType = 7,
        CostCentrePriceTypeSpecified = 8
    }
}
