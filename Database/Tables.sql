-- Tables of every InitDatabase<Type><Language>.sdf (SQLite: an .sdf file is a SQLite file); the columns are those the code reads and writes.
-- Text compares case-insensitively (COLLATE NOCASE), as in SQL Server Compact's default collation.
CREATE TABLE [OA_Accounts] (
    [OA_AccountsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [BackColor] int NULL,
    [Account] nvarchar(50) COLLATE NOCASE NULL,
    [Close] bit NULL,
    [Leaf] bit NULL,
    [ParentID] int NULL,
    [Category] int NULL,
    [OA_ItemsID] int NULL,
    [OA_DebitorCreditorID] int NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Type] int NULL,
    [Nonbalance] bit NULL,
    [WriteOffMethod] int NULL,
    [EnableMinusStockBalance] bit NULL,
    [Level] int NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [OA_EntriesID] int NULL,
    [OA_TransactionsID] int NULL,
    [Amount] numeric(38, 8) NULL,
    [Equivalent] numeric(38, 8) NULL,
    [Equivalent2] numeric(38, 8) NULL,
    [OA_StockUnitsID] int NULL,
    [Stock] numeric(38, 8) NULL,
    [StockAvailable] numeric(38, 8) NULL,
    [Quantity] numeric(38, 8) NULL,
    [StockRegisterRate] numeric(38, 8) NULL,
    [IsRateFixed] bit NULL,
    [MainEntry] nvarchar(255) COLLATE NOCASE NULL,
    [Rate] numeric(38, 8) NULL,
    [Rate2] numeric(38, 8) NULL,
    [ActionInCaseDisbalance] nvarchar(255) COLLATE NOCASE NULL,
    [InternalTurnOver] nvarchar(255) COLLATE NOCASE NULL,
    [TransferWithinCostCentreGroup] nvarchar(255) COLLATE NOCASE NULL,
    [IsReverseEntry] bit NULL,
    [OA_CurrenciesID] int NULL,
    [OA_CostCentreID] int NULL,
    [OA_CostUnitID] int NULL
);
CREATE TABLE [OA_AccountsMatchingInBankStatement] (
    [OA_AccountsMatchingInBankStatementID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [CorrespondentAccountName] nvarchar(255) COLLATE NOCASE NULL,
    [OperType] nvarchar(100) COLLATE NOCASE NULL,
    [AccountInBank] nvarchar(50) COLLATE NOCASE NULL,
    [CorrespondentAccount] nvarchar(50) COLLATE NOCASE NULL,
    [AccountInOA] nvarchar(50) COLLATE NOCASE NULL,
    [AccountNameInOA] nvarchar(255) COLLATE NOCASE NULL,
    [IsDebitAmount] bit NULL,
    [IsCreditAmount] bit NULL,
    [DebitorCreditorCode] nvarchar(50) COLLATE NOCASE NULL
);
CREATE TABLE [OA_AgreementItems] (
    [OA_AgreementItemsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [BudgetTransactionDate] datetime NULL,
    [OA_AgreementsID] int NULL,
    [OA_PurchasePlanID] int NULL,
    [OA_CostCentreID] int NULL,
    [OA_ItemGroupID] int NULL,
    [OA_ItemGroupIDCommitment] int NULL,
    [OA_StockUnitsID] int NULL,
    [OA_BudgetID] int NULL,
    [OA_CostUnitIDApprovedBudget] int NULL,
    [OA_ItemsID] int NULL,
    [Quantity] numeric(38, 8) NULL,
    [Price] numeric(38, 8) NULL,
    [Amount] numeric(38, 8) NULL,
    [Comment] nvarchar(255) COLLATE NOCASE NULL,
    [SequenceNumber] int NULL,
    [DeliveryDate] datetime NULL,
    [ReflectInBudgetResource] bit NULL
);
CREATE TABLE [OA_Agreements] (
    [OA_AgreementsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [TermOfValidityFrom] datetime NULL,
    [TermOfValidityTo] datetime NULL,
    [TermOfValidityDays] int NULL,
    [Basis] nvarchar(255) COLLATE NOCASE NULL,
    [PurposeDate] nvarchar(255) COLLATE NOCASE NULL,
    [NameOfPurchaseObject] nvarchar(255) COLLATE NOCASE NULL,
    [AdditionalInformation] nvarchar(255) COLLATE NOCASE NULL,
    [PurchaseType] nvarchar(255) COLLATE NOCASE NULL,
    [FieldDouble] numeric(38, 8) NULL,
    [Date] datetime NULL,
    [Number] nvarchar(50) COLLATE NOCASE NULL,
    [Comment] nvarchar(255) COLLATE NOCASE NULL,
    [CreateDate] datetime NULL,
    [LastUpdateDate] datetime NULL,
    [Amount] numeric(38, 8) NULL,
    [Close] bit NULL,
    [OA_DebitorCreditorID] int NULL,
    [OA_UsersID] int NULL,
    [OA_DepartmentsID] int NULL,
    [OA_StatusID] int NULL,
    [DocumentNumber] int NULL,
    [OA_TransactionTypesID] int NULL,
    [BudgetTransactionType] tinyint NULL,
    [TransactionDate] datetime NULL,
    [Approved] bit NULL
);
CREATE TABLE [OA_AgreementsLog] (
    [OA_AgreementsLogID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Comment] nvarchar(255) COLLATE NOCASE NULL,
    [OA_UsersID] int NULL,
    [Date] datetime NULL,
    [XML] ntext COLLATE NOCASE NULL,
    [RecordID] int NULL
);
CREATE TABLE [OA_BankTransfersTaxDepartCodes] (
    [OA_BankTransfersTaxDepartCodesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Code] nvarchar(50) COLLATE NOCASE NULL
);
CREATE TABLE [OA_BankTransfersTransitCodes] (
    [OA_BankTransfersTransitCodesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Code] nvarchar(50) COLLATE NOCASE NULL
);
CREATE TABLE [OA_BankTransfersTreasuryCodes] (
    [OA_BankTransfersTreasuryCodesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Code] nvarchar(50) COLLATE NOCASE NULL,
    [BackTaxation] bit NULL
);
CREATE TABLE [OA_Banks] (
    [OA_BanksID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Code] nvarchar(50) COLLATE NOCASE NULL
);
CREATE TABLE [OA_BinaryDocuments] (
    [OA_BinaryDocumentsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_AgreementsID] int NULL,
    [OA_ItemGroupID] int NULL,
    [IsDefaultImage] bit NULL,
    [OA_DocumentsID] int NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [Type] nvarchar(50) COLLATE NOCASE NULL,
    [OA_DebitorCreditorID] int NULL,
    [OA_ItemsID] int NULL,
    [OA_TransactionsID] int NULL,
    [Image] image NULL,
    [Attach document] image NULL
);
CREATE TABLE [OA_Budget] (
    [OA_BudgetID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_SourceOfFinancingID] int NULL,
    [Comment] nvarchar(250) COLLATE NOCASE NULL,
    [Close] bit NULL,
    [OA_CurrenciesID] int NULL,
    [Name] nvarchar(100) COLLATE NOCASE NULL,
    [PeriodStartDate] datetime NULL,
    [PeriodEndDate] datetime NULL,
    [SplitCriteria] int NULL
);
CREATE TABLE [OA_Calendars] (
    [OA_CalendarsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(50) COLLATE NOCASE NULL
);
CREATE TABLE [OA_CalendarsDedicatedDays] (
    [OA_CalendarsDedicatedDaysID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Date] datetime NULL,
    [OA_CalendarsID] int NULL,
    [Comment] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_CalendarsWeekWorkingDays] (
    [OA_CalendarsWeekWorkingDaysID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CalendarsID] int NULL,
    [WorkingDays] tinyint NULL
);
CREATE TABLE [OA_CashFlowAccounts] (
    [OA_CashFlowAccountsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [NotMoneyAccount] bit NULL,
    [OA_AccountsID] int NULL
);
CREATE TABLE [OA_CashflowCategories] (
    [OA_CashflowCategoriesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [FieldDouble] numeric(38, 8) NULL,
    [FieldInteger] int NULL,
    [FieldBoolean] bit NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [Abridgment] nvarchar(255) COLLATE NOCASE NULL,
    [AlternativeComment] nvarchar(255) COLLATE NOCASE NULL,
    [ParentID] int NULL,
    [Leaf] bit NULL,
    [Level] int NULL
);
CREATE TABLE [OA_CashflowCategoriesMatchingInBankStatement] (
    [OA_CashflowCategoriesMatchingInBankStatementID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [AccountInOA] nvarchar(50) COLLATE NOCASE NULL,
    [AccountNameInOA] nvarchar(50) COLLATE NOCASE NULL,
    [IsDebitAmount] bit NULL,
    [IsCreditAmount] bit NULL,
    [OperType] nvarchar(50) COLLATE NOCASE NULL,
    [CashflowCategory] nvarchar(50) COLLATE NOCASE NULL
);
CREATE TABLE [OA_City] (
    [OA_CityID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CountryID] int NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_Comments] (
    [OA_CommentsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Comment] ntext COLLATE NOCASE NULL,
    [OA_UsersID] int NULL
);
CREATE TABLE [OA_CostCentre] (
    [OA_CostCentreID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [FieldDouble] numeric(38, 8) NULL,
    [FieldBoolean] bit NULL,
    [OA_CityID] int NULL,
    [Zip] nvarchar(50) COLLATE NOCASE NULL,
    [SequenceNumber] int NULL,
    [OA_SalePriceTypesID] int NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Address] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [ParentID] int NULL,
    [OA_CostCentreGroupID] int NULL,
    [Level] int NULL,
    [Leaf] bit NULL
);
CREATE TABLE [OA_CostCentreGroup] (
    [OA_CostCentreGroupID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Comment] ntext COLLATE NOCASE NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_CostCentreLocations] (
    [OA_CostCentreLocationsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CostCentreID] int NULL,
    [Location] nvarchar(100) COLLATE NOCASE NULL,
    [Comment] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_CostDriver] (
    [OA_CostDriverID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_ItemsID] int NULL,
    [OA_StockUnitsID] int NULL,
    [Description] nvarchar(500) COLLATE NOCASE NULL,
    [Quantity] numeric(38, 8) NULL,
    [FieldDouble] numeric(38, 8) NULL,
    [FieldBoolean] bit NULL
);
CREATE TABLE [OA_CostDriverProducts] (
    [OA_CostDriverProductsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CostDriverID] int NULL,
    [OA_ItemsID] int NULL,
    [Coefficient] numeric(38, 8) NULL,
    [OA_StockUnitsID] int NULL,
    [SequenceNumber] int NULL,
    [Quantity] numeric(38, 8) NULL
);
CREATE TABLE [OA_CostUnit] (
    [OA_CostUnitID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [FieldDouble] numeric(38, 8) NULL,
    [FieldBoolean] bit NULL,
    [Code] nvarchar(50) COLLATE NOCASE NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [ParentID] int NULL,
    [OA_TransactionsID] int NULL,
    [Level] int NULL,
    [Leaf] bit NULL
);
CREATE TABLE [OA_Country] (
    [OA_CountryID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [CountryCode] nvarchar(2) COLLATE NOCASE NULL,
    [NumericCode] nvarchar(3) COLLATE NOCASE NULL,
    [Name] nvarchar(50) COLLATE NOCASE NULL
);
CREATE TABLE [OA_Currencies] (
    [OA_CurrenciesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Currency] nvarchar(255) COLLATE NOCASE NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Image] image NULL
);
CREATE TABLE [OA_DatabaseReadOnlyMode] (
    [OA_DatabaseReadOnlyModeID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_UsersID] int NULL,
    [OA_DepartmentsID] int NULL
);
CREATE TABLE [OA_DebitorCreditor] (
    [OA_DebitorCreditorID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [IncomeTaxRate] numeric(38, 8) NULL,
    [VATType] int NULL,
    [IncomeTax] bit NULL,
    [AccumulatedPension] bit NULL,
    [OA_GenderID] int NULL,
    [OA_AccountsID] int NULL,
    [OA_DebitorCreditorGroupID] int NULL,
    [OA_SalePriceTypesID] int NULL,
    [OA_CountryID] int NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Code] nvarchar(50) COLLATE NOCASE NULL,
    [BirthDay] datetime NULL,
    [ClockNumber] nvarchar(255) COLLATE NOCASE NULL,
    [IsForeigner] bit NULL,
    [OA_CityID] int NULL,
    [Address] nvarchar(255) COLLATE NOCASE NULL,
    [Zip] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [IsPerson] bit NULL,
    [SWIFT_Code] nvarchar(255) COLLATE NOCASE NULL,
    [FirstPerson] nvarchar(255) COLLATE NOCASE NULL,
    [SecondPerson] nvarchar(255) COLLATE NOCASE NULL,
    [TreasuryCode] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_DebitorCreditorAddresses] (
    [OA_DebitorCreditorAddressesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CountryID] int NULL,
    [OA_CityID] int NULL,
    [Zip] nvarchar(50) COLLATE NOCASE NULL,
    [OA_DebitorCreditorID] int NULL,
    [Address] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [SequenceNumber] int NULL
);
CREATE TABLE [OA_DebitorCreditorBankAccounts] (
    [OA_DebitorCreditorBankAccountsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Code] nvarchar(50) COLLATE NOCASE NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [OA_DebitorCreditorGroupID] int NULL,
    [OA_SalePriceTypesID] int NULL,
    [OA_CityID] int NULL,
    [OA_CountryID] int NULL,
    [OA_AccountsID] int NULL,
    [Address] nvarchar(255) COLLATE NOCASE NULL,
    [Zip] nvarchar(255) COLLATE NOCASE NULL,
    [IsForeigner] bit NULL,
    [SWIFT_Code] nvarchar(255) COLLATE NOCASE NULL,
    [FirstPerson] nvarchar(255) COLLATE NOCASE NULL,
    [SecondPerson] nvarchar(255) COLLATE NOCASE NULL,
    [TreasuryCode] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [VATType] int NULL,
    [IsPerson] bit NULL,
    [OA_DebitorCreditorID] int NULL,
    [OA_BanksID] int NULL,
    [Account] nvarchar(50) COLLATE NOCASE NULL
);
CREATE TABLE [OA_DebitorCreditorGroup] (
    [OA_DebitorCreditorGroupID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_DebitorCreditorPhones] (
    [OA_DebitorCreditorPhonesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Phone] nvarchar(255) COLLATE NOCASE NULL,
    [OA_DebitorCreditorID] int NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [SequenceNumber] int NULL
);
CREATE TABLE [OA_Departments] (
    [OA_DepartmentsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [ParentID] int NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [SequenceNumber] int NULL,
    [Level] int NULL,
    [Leaf] bit NULL
);
CREATE TABLE [OA_Diary] (
    [OA_DiaryID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_UsersID] int NULL
);
CREATE TABLE [OA_DiaryDedicatedDays] (
    [OA_DiaryDedicatedDaysID] INTEGER PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE [OA_DifferentChartOfAccounts] (
    [OA_DifferentChartOfAccountsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_DifferentChartOfAccountsTypeID] int NULL,
    [Account] nvarchar(100) COLLATE NOCASE NULL,
    [ParentID] int NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Level] int NULL,
    [Comment] nvarchar(500) COLLATE NOCASE NULL,
    [Leaf] bit NULL,
    [Type] tinyint NULL,
    [Nonbalance] bit NULL,
    [FieldString] nvarchar(1) COLLATE NOCASE NULL,
    [FieldDouble] numeric(38, 8) NULL,
    [FieldInt] int NULL,
    [FieldBoolean] bit NULL
);
CREATE TABLE [OA_DifferentChartOfAccountsRelatedAccounts] (
    [OA_DifferentChartOfAccountsRelatedAccountsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [SequenceNumber] int NULL,
    [OA_DifferentChartOfAccountsID] int NULL,
    [OA_AccountsID] int NULL
);
CREATE TABLE [OA_DifferentChartOfAccountsType] (
    [OA_DifferentChartOfAccountsTypeID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_DocumentLinkedPersons] (
    [OA_DocumentLinkedPersonsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_DocumentsID] int NULL,
    [OA_DebitorCreditorID] int NULL,
    [SequenceNumber] int NULL
);
CREATE TABLE [OA_DocumentTypes] (
    [OA_DocumentTypesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_Documents] (
    [OA_DocumentsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Date] datetime NULL,
    [Number] nvarchar(50) COLLATE NOCASE NULL,
    [Subject] nvarchar(255) COLLATE NOCASE NULL,
    [Description] ntext COLLATE NOCASE NULL,
    [TermOfValidityFrom] datetime NULL,
    [TermOfValidityTo] datetime NULL,
    [Comment] nvarchar(255) COLLATE NOCASE NULL,
    [OA_DocumentTypesID] int NULL
);
CREATE TABLE [OA_Employee] (
    [OA_EmployeeID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CostUnitID] int NULL,
    [FiredDate] datetime NULL,
    [OA_CalendarsID] int NULL,
    [TypeOfConsumption] int NULL,
    [Freelancer] bit NULL,
    [CloseDate] datetime NULL,
    [OA_DebitorCreditorID] int NULL,
    [OA_EmployeeDepartmentID] int NULL,
    [OA_EmployeePositionTitleID] int NULL,
    [ValidFrom] datetime NULL,
    [OA_DebitorCreditorPhonesID] int NULL,
    [OA_DebitorCreditorBankAccountsID] int NULL,
    [OA_LegalIdentifiersID] int NULL,
    [OA_CostCentreID] int NULL,
    [Comment] ntext COLLATE NOCASE NULL
);
CREATE TABLE [OA_EmployeeDepartment] (
    [OA_EmployeeDepartmentID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Comment] nvarchar(500) COLLATE NOCASE NULL,
    [Leaf] bit NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [ParentID] int NULL,
    [Level] int NULL
);
CREATE TABLE [OA_EmployeePositionTitle] (
    [OA_EmployeePositionTitleID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [SequenceNumber] int NULL,
    [NominalWage] numeric(38, 8) NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [OA_EmployeeDepartmentID] int NULL
);
CREATE TABLE [OA_EmploymentHistory] (
    [OA_EmploymentHistoryID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Comment] nvarchar(255) COLLATE NOCASE NULL,
    [EmploymentStartDate] datetime NULL,
    [EmploymentEndDate] datetime NULL,
    [SequenceNumber] int NULL,
    [OA_DebitorCreditorID] int NULL
);
CREATE TABLE [OA_Entries] (
    [OA_EntriesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Comment] nvarchar(500) COLLATE NOCASE NULL,
    [OA_SalaryResultsID] int NULL,
    [RelatedOA_TransactionsID] int NULL,
    [BudgetTransactionDate] datetime NULL,
    [OA_ManagerialEntriesIDCommitment] int NULL,
    [OA_CostUnitIDApprovedBudget] int NULL,
    [OA_BudgetID] int NULL,
    [OA_AgreementsID] int NULL,
    [OA_StockUnitsID] int NULL,
    [OA_AccountsID] int NULL,
    [OA_TransactionsID] int NULL,
    [SequenceNumber] int NULL,
    [OA_CostCentreID] int NULL,
    [MainEntryID] int NULL,
    [InternalTurnOver] bit NULL,
    [TransferWithinCostCentreGroup] bit NULL,
    [RelatedOA_EntriesID] int NULL,
    [OA_CurrenciesID] int NULL,
    [OA_CostUnitID] int NULL,
    [IsReverseEntry] bit NULL,
    [TransactionDate] datetime NULL,
    [Delay] bit NULL,
    [DocumentalConfirm] bit NULL,
    [DocumentNumber] nvarchar(255) COLLATE NOCASE NULL,
    [Amount] numeric(38, 8) NULL,
    [OA_TransactionTypesID] int NULL,
    [Equivalent] numeric(38, 8) NULL,
    [Equivalent2] numeric(38, 8) NULL,
    [WOB_RelatedDocNumber] nvarchar(255) COLLATE NOCASE NULL,
    [Quantity] numeric(38, 8) NULL,
    [Stock] numeric(38, 8) NULL,
    [StockRegisterRate] numeric(38, 8) NULL,
    [OA_DebitorCreditorID] int NULL,
    [OA_CashflowCategoriesID] int NULL,
    [StockAvailable] numeric(38, 8) NULL,
    [IsRateFixed] bit NULL,
    [Rate] numeric(38, 8) NULL,
    [Rate2] numeric(38, 8) NULL,
    [MainEntry] bit NULL,
    [Memorial] int NULL,
    [AmountCalculationType] int NULL,
    [ActionInCaseDisbalance] int NULL,
    [RelatedSequenceNumber] int NULL,
    [FieldBoolean] bit NULL
);
CREATE TABLE [OA_EntriesAudit] (
    [OA_EntriesAuditID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_TransactionsID] int NULL,
    [IsReverseEntry] bit NULL,
    [OA_AccountsID] int NULL,
    [OA_CostCentreID] int NULL,
    [Stock] numeric(38, 8) NULL
);
CREATE TABLE [OA_FIFOLIFO] (
    [OA_FIFOLIFOID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Equivalent] numeric(38, 8) NULL,
    [Equivalent2] numeric(38, 8) NULL,
    [InvoiceOA_EntriesID] int NULL,
    [OA_EntriesID] int NULL,
    [Stock] numeric(38, 8) NULL,
    [OA_TransactionsID] int NULL,
    [SequenceNumber] int NULL,
    [InvoiceSequenceNumber] int NULL
);
CREATE TABLE [OA_FixedAssetsFormula] (
    [OA_FixedAssetsFormulaID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [E] nvarchar(255) COLLATE NOCASE NULL,
    [G] nvarchar(255) COLLATE NOCASE NULL,
    [S] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_Gender] (
    [OA_GenderID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Code] int NULL,
    [Name] nvarchar(50) COLLATE NOCASE NULL
);
CREATE TABLE [OA_InvoiceExpensesItems] (
    [OA_InvoiceExpensesItemsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CostCentreID] int NULL,
    [OA_EntriesID] int NULL,
    [Related_OA_TransactionsID] int NULL,
    [OA_AccountsID] int NULL,
    [OA_StockUnitsID] int NULL,
    [ExpenseAmount] numeric(38, 8) NULL,
    [InvoiceNo] nvarchar(255) COLLATE NOCASE NULL,
    [InvoiceDate] datetime NULL,
    [InvoiceQuantity] numeric(38, 8) NULL,
    [InvoiceAmount] numeric(38, 8) NULL,
    [OA_InvoiceCurrenciesID] int NULL,
    [InvoiceEquivalent] numeric(38, 8) NULL,
    [InvoiceEquivalent2] numeric(38, 8) NULL,
    [InvoiceStock] numeric(38, 8) NULL,
    [OA_InvoiceStockUnitsID] int NULL,
    [ManagerialEntrySequenceNumber] int NULL
);
CREATE TABLE [OA_ItemChangeOfResponsiblePerson] (
    [OA_ItemChangeOfResponsiblePersonID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_ItemsID] int NULL,
    [OA_DebitorCreditorIDNext] int NULL,
    [OA_DebitorCreditorIDPrevious] int NULL,
    [OA_CostCentreID] int NULL,
    [Comment] nvarchar(500) COLLATE NOCASE NULL,
    [Transmetted] datetime NULL
);
CREATE TABLE [OA_ItemGroup] (
    [OA_ItemGroupID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [FieldBoolean] bit NULL,
    [FieldDouble] numeric(38, 8) NULL,
    [Code] nvarchar(50) COLLATE NOCASE NULL,
    [ParentID] int NULL,
    [Level] int NULL,
    [Leaf] bit NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_ItemLocations] (
    [OA_ItemLocationsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CostCentreLocationsID] int NULL,
    [OA_ItemsID] int NULL,
    [SequenceNumber] int NULL
);
CREATE TABLE [OA_ItemMinimumStock] (
    [OA_ItemMinimumStockID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_ItemsID] int NULL,
    [OA_CostCentreID] int NULL,
    [MinimumStock] numeric(38,8) NULL,
    [SequenceNumber] int NULL
);
CREATE TABLE [OA_ItemRelations] (
    [OA_ItemRelationsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_ItemsIDRelated] int NULL,
    [OA_ItemsID] int NULL,
    [OA_StockUnitsID] int NULL,
    [Quantity] numeric(38, 8) NULL,
    [Comment] nvarchar(255) COLLATE NOCASE NULL,
    [Amount] numeric(38, 8) NULL,
    [Price] numeric(38, 8) NULL
);
CREATE TABLE [OA_ItemResponsiblePerson] (
    [OA_ItemResponsiblePersonID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CostCentreID] int NULL,
    [OA_DebitorCreditorID] int NULL,
    [OA_ItemsID] int NULL,
    [Transmetted] datetime NULL,
    [SequenceNumber] int NULL
);
CREATE TABLE [OA_ItemStockUnits] (
    [OA_ItemStockUnitsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_ItemsID] int NULL,
    [RelatedOA_StockUnitsID] int NULL,
    [StockRegisterRate] numeric(38, 8) NULL,
    [Measure] numeric(38, 8) NULL,
    [RelatedUnitQuantity] numeric(38, 8) NULL,
    [Unit] nvarchar(255) COLLATE NOCASE NULL,
    [SequenceNumber] int NULL
);
CREATE TABLE [OA_Items] (
    [OA_ItemsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CostUnitID] int NULL,
    [OA_AccountsIDExpenseAccount] int NULL,
    [VATType] int NULL,
    [OA_ManufacturersID] int NULL,
    [OA_CurrenciesID] int NULL,
    [OA_StockUnitsID_SaleUnit] int NULL,
    [CodeContainsWeight] bit NULL,
    [DateOfExpiration] datetime NULL,
    [FieldCurrency] nvarchar(3) COLLATE NOCASE NULL,
    [FieldInt] int NULL,
    [CodeContainsQuantity] bit NULL,
    [DepreciationAccrueMethod2] int NULL,
    [BalanceCost2] numeric(38, 8) NULL,
    [LiquidationValue2] numeric(38, 8) NULL,
    [ServiceLife2] numeric(38, 8) NULL,
    [ProductionQuantityServiceLife2] numeric(38, 8) NULL,
    [ProductionQuantityChargingPeriod2] numeric(38, 8) NULL,
    [RemainedMonthsQuantityServiceLife2] numeric(38, 8) NULL,
    [YearDepreciationCoefficient2] numeric(38, 8) NULL,
    [ChargingMonthsQuantity2] numeric(38, 8) NULL,
    [DepreciationCost2] numeric(38, 8) NULL,
    [DepreciationAccrueAmount2] numeric(38, 8) NULL,
    [BalanceCostRevaluationAmount2] numeric(38, 8) NULL,
    [TotalWear2] numeric(38, 8) NULL,
    [TotalWearRevaluationAmount2] numeric(38, 8) NULL,
    [OA_CostCentreID2] int NULL,
    [ExciseRate] numeric(38, 8) NULL,
    [OA_StockUnitsID_ExciseUnit] int NULL,
    [HasDoubleRegisterUnit] bit NULL,
    [PriceIncreasePercentage] numeric(38,8) NULL,
    [Code] nvarchar(50) COLLATE NOCASE NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [CloseDate] datetime NULL,
    [ItemType] int NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [OA_StockUnitsID] int NULL,
    [OA_AccountsID] int NULL,
    [SalePrice] numeric(38, 8) NULL,
    [OA_ItemGroupID] int NULL,
    [OA_DebitorCreditorID] int NULL,
    [TechnicalDatas] nvarchar(255) COLLATE NOCASE NULL,
    [DepreciationAccrueMethod] int NULL,
    [InventoryNumber] nvarchar(255) COLLATE NOCASE NULL,
    [ProductionDate] datetime NULL,
    [IncomeDate] datetime NULL,
    [DateFunctioningBegan] datetime NULL,
    [BalanceCost] numeric(38, 8) NULL,
    [Quantity] numeric(38, 8) NULL,
    [LiquidationValue] nvarchar(255) COLLATE NOCASE NULL,
    [ServiceLife] nvarchar(255) COLLATE NOCASE NULL,
    [ProductionQuantityServiceLife] nvarchar(255) COLLATE NOCASE NULL,
    [ProductionQuantityChargingPeriod] nvarchar(255) COLLATE NOCASE NULL,
    [RemainedMonthsQuantityServiceLife] nvarchar(255) COLLATE NOCASE NULL,
    [YearDepreciationCoefficient] numeric(38, 8) NULL,
    [ChargingMonthsQuantity] numeric(38, 8) NULL,
    [DepreciationCost] numeric(38, 8) NULL,
    [DepreciationAccrueAmount] numeric(38, 8) NULL,
    [TotalWearRevaluationAmount] numeric(38, 8) NULL,
    [TotalWear] nvarchar(255) COLLATE NOCASE NULL,
    [BalanceCostRevaluationAmount] numeric(38, 8) NULL,
    [VAT] numeric(38, 8) NULL,
    [ClosedByDesintegration] nvarchar(255) COLLATE NOCASE NULL,
    [ClosedByIntegration] nvarchar(255) COLLATE NOCASE NULL,
    [TotalWearOA_AccountsID] int NULL,
    [OA_EmployeeDepartmentID] int NULL,
    [ManufacturerNumber] nvarchar(255) COLLATE NOCASE NULL,
    [WrittenOff] bit NULL DEFAULT 0,
    [TotalWearByPurchaseDocument] nvarchar(255) COLLATE NOCASE NULL,
    [Transmetted] datetime NULL,
    [OA_CostCentreID] int NULL,
    [NotValuable] nvarchar(255) COLLATE NOCASE NULL,
    [TechnicalDatasTMP] nvarchar(255) COLLATE NOCASE NULL,
    [FieldBoolean] bit NULL,
    [OA_SalePricesID] int NULL,
    [OA_SalePriceTypesID] int NULL,
    [InventaryNumber] nvarchar(255) COLLATE NOCASE NULL,
    [IsProductForRetailSale] bit NULL
);
CREATE TABLE [OA_LegalIdentifiers] (
    [OA_LegalIdentifiersID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Date] datetime NULL,
    [IssuedBy] nvarchar(255) COLLATE NOCASE NULL,
    [Number] nvarchar(50) COLLATE NOCASE NULL,
    [OA_DebitorCreditorID] int NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [SequenceNumber] int NULL
);
CREATE TABLE [OA_Log] (
    [OA_LogID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Action] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [ActionSource] nvarchar(255) COLLATE NOCASE NULL,
    [RecordID] int NULL,
    [Date] datetime NULL,
    [TableName] nvarchar(255) COLLATE NOCASE NULL,
    [OA_UsersID] int NULL
);
CREATE TABLE [OA_MacroDesable] (
    [OA_MacroDesableID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [OA_DepartmentsID] int NULL,
    [OA_UsersID] int NULL
);
CREATE TABLE [OA_Macros] (
    [OA_MacrosID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Comment] ntext COLLATE NOCASE NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [MacroCode] image NULL,
    [ParentID] int NULL,
    [Level] int NULL,
    [Leaf] bit NULL,
    [MacroType] int NULL,
    [SequenceNumber] int NULL,
    [IsDefault] bit NULL,
    [RunAtSystemStartup] bit NULL,
    [Hide] bit NULL,
    [rate] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_ManagerialEntries] (
    [OA_ManagerialEntriesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CostDriverID] int NULL,
    [OA_CostUnitID] int NULL,
    [OA_CurrenciesID] int NULL,
    [Comment] nvarchar(255) COLLATE NOCASE NULL,
    [OA_AccountsIDExpenseAccount] int NULL,
    [FreeSupply] bit NULL,
    [StockBalance] numeric(38, 8) NULL,
    [OA_StockUnitsIDStockBalance] int NULL,
    [Excess] numeric(38, 8) NULL,
    [Shortage] numeric(38, 8) NULL,
    [OA_DebitorCreditorID] int NULL,
    [ActualStockBalance] numeric(38, 8) NULL,
    [BalanceStockInActualUnit] numeric(38, 8) NULL,
    [ItemVATType] int NULL,
    [SupplierItemVATType] int NULL,
    [RSItemVATType] int NULL,
    [OA_AccountsID] int NULL,
    [ItemType] int NULL,
    [FieldInt] int NULL,
    [OA_AccountsIDTo] int NULL,
    [IsAScrap] bit NULL,
    [ItemSalePrice] numeric(38, 8) NULL,
    [ItemSalePriceOA_CurrenciesID] int NULL,
    [ItemSalePriceOA_StockUnitsID] int NULL,
    [ItemSalePriceInSaleCurrencyAndUnit] numeric(38, 8) NULL,
    [OA_TransactionsIDPurchasePlan] int NULL,
    [OA_CostUnitIDCommitment] int NULL,
    [OA_ItemGroupID] int NULL,
    [OA_ItemGroupIDCommitment] int NULL,
    [OA_BudgetID] int NULL,
    [OA_PurchasePlanID] int NULL,
    [OA_AgreementsID] int NULL,
    [Equivalent] numeric(38, 8) NULL,
    [FieldDouble] numeric(38, 8) NULL,
    [OA_TransactionsIDApprovedBudget] int NULL,
    [QuantityInRegisterUnit] numeric(38, 8) NULL,
    [UnitPrimeCost] numeric(38, 8) NULL,
    [PrimeCost] numeric(38, 8) NULL,
    [ToOA_CostCentreID] int NULL,
    [DocumentDate] datetime NULL,
    [DueDate] datetime NULL,
    [SupplierAddress] nvarchar(255) COLLATE NOCASE NULL,
    [Receiver] nvarchar(255) COLLATE NOCASE NULL,
    [ReceiverAddress] nvarchar(255) COLLATE NOCASE NULL,
    [Rate] numeric(38, 8) NULL,
    [IsRateFixed] bit NULL,
    [Amount] numeric(38, 8) NULL,
    [VAT] numeric(38, 8) NULL,
    [Excise] numeric(38, 8) NULL,
    [RedistributableInvoiceExpense] numeric(38, 8) NULL,
    [OA_TransactionTypesID] int NULL,
    [DocumentComment] ntext COLLATE NOCASE NULL,
    [NumericDocumentNumber] int NULL,
    [DocumentNumber] nvarchar(255) COLLATE NOCASE NULL,
    [SellerID] int NULL,
    [SupplierID] int NULL,
    [OA_CostCentreID] int NULL,
    [OA_StatusID] int NULL,
    [OA_ParentAccountForSellerID] int NULL,
    [OA_PayedVATAccountID] int NULL,
    [SupplierAddressID] int NULL,
    [OA_IncomeAccountForFreeSupplyID] int NULL,
    [OA_PayedExciseAccountID] int NULL,
    [OA_IncomeTaxAccountID] int NULL,
    [OA_IncomeTaxExpenseAccountID] int NULL,
    [OA_AccumulatedPensionAccountID] int NULL,
    [OA_AccumulatedPensionExpenseAccountID] int NULL,
    [ReceiverAddressID] int NULL,
    [RS_Waybill_ID] int NULL,
    [RS_Waybill_Number] nvarchar(255) COLLATE NOCASE NULL,
    [RS_VAT_ID] int NULL,
    [RS_VAT_Number] nvarchar(255) COLLATE NOCASE NULL,
    [RS_TaxDocument_ID] int NULL,
    [RS_TaxDocument_Number] nvarchar(255) COLLATE NOCASE NULL,
    [OwnerVATType] int NULL,
    [DebitorCreditorVATType] int NULL,
    [OA_ItemsID] int NULL,
    [OA_TransactionsID] int NULL,
    [Supplier] nvarchar(255) COLLATE NOCASE NULL,
    [OA_ParentAccountForBuyerID] int NULL,
    [OA_IncomeAccountForEqualizeID] int NULL,
    [OA_IncomeAccountForZeroVATID] int NULL,
    [OA_IncomeAccountForUntaxedID] int NULL,
    [OA_ReturnedGoodLossAccountID] int NULL,
    [BuyerID] int NULL,
    [ReceiverID] int NULL,
    [IsStartBalance] bit NULL,
    [TransactionDate] datetime NULL,
    [OrderDate] datetime NULL,
    [OrderNumber] nvarchar(255) COLLATE NOCASE NULL,
    [OA_ParentForBuyerAccountsID] int NULL,
    [OA_IncomesAccountForSupplyID] int NULL,
    [OA_NonOperatingProfitAccountID] int NULL,
    [OA_ProfitTaxPayableAccountID] int NULL,
    [OA_CorrespondentExpenseAccountID] int NULL,
    [ProfitTaxRate] numeric(38, 8) NULL,
    [OA_ExpenseForWriteOffAccountsID] int NULL,
    [OA_ExpenseAccountForFixedAssetWriteOffID] int NULL,
    [OA_PayableVATAccountsID] int NULL,
    [OA_PayableExciseAccountsID] int NULL,
    [OA_SalePriceTypesID] int NULL,
    [OA_StockUnitsID] int NULL,
    [Price] numeric(38, 8) NULL,
    [Item] nvarchar(255) COLLATE NOCASE NULL,
    [Unit] nvarchar(255) COLLATE NOCASE NULL,
    [ExciseRate] numeric(38, 8) NULL,
    [Quantity] numeric(38, 8) NULL,
    [VATRate] numeric(38, 8) NULL,
    [ItemCode] nvarchar(255) COLLATE NOCASE NULL,
    [OA_EntriesID] int NULL,
    [SequenceNumber] int NULL
);
CREATE TABLE [OA_Manufacturers] (
    [OA_ManufacturersID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_ManufacturingAccounts] (
    [OA_ManufacturingAccountsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Description] nvarchar(255) COLLATE NOCASE NULL,
    [OA_AccountsID] int NULL
);
CREATE TABLE [OA_ManufacturingDesign] (
    [OA_ManufacturingDesignID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_ItemsID] int NULL,
    [OA_StockUnitsID] int NULL,
    [Quantity] numeric(38, 8) NULL DEFAULT 0,
    [Comment] ntext COLLATE NOCASE NULL
);
CREATE TABLE [OA_ManufacturingDesignBOM] (
    [OA_ManufacturingDesignBOMID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CostDriverID] int NULL,
    [IsAScrap] bit NULL,
    [SequenceNumber] int NULL,
    [OA_ItemsID] int NULL
);
CREATE TABLE [OA_ManufacturingExecutionOrder] (
    [OA_ManufacturingExecutionOrderID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_AccountsID] int NULL,
    [NumericDocumentNumber] int NULL,
    [RedistributeTotalCost] numeric(38, 8) NULL,
    [Date] datetime NULL,
    [Comment] ntext COLLATE NOCASE NULL
);
CREATE TABLE [OA_ManufacturingPlanning] (
    [OA_ManufacturingPlanningID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_ItemsID] int NULL,
    [OA_StockUnitsID] int NULL,
    [Quantity] numeric(38,8) NULL DEFAULT 0,
    [Comment] nvarchar(255) COLLATE NOCASE NULL,
    [OA_ManufacturingPlanningOrderID] int NULL,
    [QuantityInRegisterUnit] numeric(38,8) NULL,
    [StockRegisterRate] numeric(38,8) NULL,
    [OA_StatusID] int NULL
);
CREATE TABLE [OA_ManufacturingPlanningBOM] (
    [OA_ManufacturingPlanningBOMID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_ManufacturingPlanningID] int NULL,
    [OA_ItemsID] int NULL,
    [OA_StockUnitsID] int NULL,
    [OA_CostDriverID] int NULL,
    [Quantity] numeric(38,8) NULL,
    [QuantityForOneProduct] numeric(38,8) NULL,
    [SequenceNumber] int NULL,
    [QuantityInRegisterUnit] numeric(38,8) NULL,
    [PurchasePrice] numeric(38,8) NULL,
    [PurchaseAmount] numeric(38,8) NULL,
    [OA_CurrenciesID] int NULL,
    [ItemVATType] int NULL,
    [VATRate] numeric(38,8) NULL,
    [VAT] numeric(38,8) NULL,
    [PurchaseEquivalent] numeric(38,8) NULL,
    [PurchaseEquivalent2] numeric(38,8) NULL,
    [PurchaseAmountWithoutVAT] numeric(38,8) NULL,
    [PurchaseEquivalentWithoutVAT] numeric(38,8) NULL,
    [PurchaseEquivalent2WithoutVAT] numeric(38,8) NULL,
    [StockRegisterRate] numeric(38,8) NULL,
    [PriceLastUpdateDate] datetime NULL,
    [PurchaseRate] numeric(38,8) NULL,
    [PurchaseRate2] numeric(38,8) NULL,
    [PurchaseRateIsFixed] bit NULL,
    [IsAScrap] bit NULL
);
CREATE TABLE [OA_ManufacturingPlanningOrder] (
    [OA_ManufacturingPlanningOrderID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Date] datetime NULL,
    [NumericDocumentNumber] int NULL,
    [Comment] nvarchar(255) COLLATE NOCASE NULL,
    [OA_DebitorCreditorID] int NULL
);
CREATE TABLE [OA_MenuDesable] (
    [OA_MenuDesableID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [GUID] nvarchar(40) COLLATE NOCASE NULL,
    [OA_DepartmentsID] int NULL,
    [OA_UsersID] int NULL
);
CREATE TABLE [OA_OperPeriods] (
    [OA_OperPeriodsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Type] nvarchar(1) COLLATE NOCASE NULL,
    [DateFrom] datetime NULL,
    [DateTo] datetime NULL,
    [OA_DepartmentsID] int NULL,
    [OA_UsersID] int NULL,
    [CanChangeOperationPeriod] nvarchar(255) COLLATE NOCASE NULL,
    [ProgPeriodSQLStart] nvarchar(255) COLLATE NOCASE NULL,
    [ProgPeriodSQLEnd] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL
);
CREATE TABLE [OA_OwnerAddresses] (
    [OA_OwnerAddressesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CountryID] int NULL,
    [OA_CityID] int NULL,
    [Zip] nvarchar(50) COLLATE NOCASE NULL,
    [Address] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_OwnerBankAccounts] (
    [OA_OwnerBankAccountsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CurrenciesID] int NULL,
    [OA_AccountsID] int NULL,
    [OA_BanksID] int NULL,
    [Account] nvarchar(50) COLLATE NOCASE NULL,
    [OA_ParametersID] int NULL
);
CREATE TABLE [OA_OwnerPhones] (
    [OA_OwnerPhonesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Phone] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [OA_ParametersID] int NULL
);
CREATE TABLE [OA_POSTerminals] (
    [OA_POSTerminalsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_BanksID] int NULL,
    [OA_AccountsID] int NULL,
    [Comment] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_Parameters] (
    [OA_ParametersID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [ComboButtonListItemsCount] int NULL,
    [WOBConvertorStatus] bit NULL,
    [ComboButtonListEnableItemCodeContecstSearch] bit NULL,
    [VATType] int NULL,
    [BuildNumber] int NULL,
    [OA_CityID] int NULL,
    [OwnerZip] nvarchar(50) COLLATE NOCASE NULL,
    [MakeActionLog] bit NULL,
    [SetTransactionCreateAndLastUpdateDateTime] bit NULL,
    [DatabaseType] int NULL,
    [DatabaseLanguage] int NULL,
    [OA_CountryID] int NULL,
    [OwnerCode] nvarchar(255) COLLATE NOCASE NULL,
    [OwnerName] nvarchar(255) COLLATE NOCASE NULL,
    [OwnerAddress] nvarchar(255) COLLATE NOCASE NULL,
    [OwnerFirstPerson] nvarchar(255) COLLATE NOCASE NULL,
    [OwnerSecondPerson] nvarchar(255) COLLATE NOCASE NULL,
    [RegisterCurrenciesID] int NULL,
    [RegisterCurrenciesID2] int NULL,
    [OA_CostCentreID] int NULL,
    [OA_CostUnitID] int NULL,
    [Major] int NULL,
    [Minor] int NULL,
    [Revision] int NULL,
    [CostCentreID] int NULL,
    [OA_UsersIDUpgrader] int NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [CostUnit] nvarchar(255) COLLATE NOCASE NULL,
    [CostUnitCode] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_ProfitAndLossCategories] (
    [OA_ProfitAndLossCategoriesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [FieldDouble] numeric(38, 8) NULL,
    [FieldBoolean] bit NULL,
    [OA_AccountsID] int NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [ParentID] int NULL,
    [Leaf] bit NULL,
    [Level] int NULL
);
CREATE TABLE [OA_PurchaseMeans] (
    [OA_PurchaseMeansID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(100) COLLATE NOCASE NULL
);
CREATE TABLE [OA_PurchasePlan] (
    [OA_PurchasePlanID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_PurchaseMeansID] int NULL,
    [OA_PurchaseTypesID] int NULL,
    [Year] int NULL,
    [Name] nvarchar(100) COLLATE NOCASE NULL,
    [Close] bit NULL,
    [Comment] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_PurchaseTypes] (
    [OA_PurchaseTypesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(100) COLLATE NOCASE NULL
);
CREATE TABLE [OA_Rates] (
    [OA_RatesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_CurrenciesID] int NULL,
    [Date] datetime NULL,
    [NumberOfUnits] numeric(38, 8) NULL,
    [NumberOfUnits2] numeric(38, 8) NULL,
    [Rate] numeric(38, 8) NULL,
    [Rate2] numeric(38, 8) NULL,
    [SaleRate] numeric(38, 8) NULL,
    [BuyRate] numeric(38, 8) NULL,
    [Comment] ntext COLLATE NOCASE NULL
);
CREATE TABLE [OA_SalaryAccounts] (
    [OA_SalaryAccountsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [IsDefault] bit NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Description] nvarchar(255) COLLATE NOCASE NULL,
    [OA_AccountsID] int NULL,
    [CreateSubAccounts] bit NULL
);
CREATE TABLE [OA_SalaryAccruedFields] (
    [OA_SalaryAccruedFieldsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [RepeatableField] bit NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Declaration] ntext COLLATE NOCASE NULL
);
CREATE TABLE [OA_SalaryAccrueds] (
    [OA_SalaryAccruedsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [AM] numeric(38, 8) NULL,
    [AI] numeric(38, 8) NULL,
    [OA_I] numeric(38, 8) NULL,
    [OA_J] numeric(38, 8) NULL,
    [OA_K] numeric(38, 8) NULL,
    [OA_L] numeric(38, 8) NULL,
    [OA_M] numeric(38, 8) NULL,
    [OA_N] numeric(38, 8) NULL,
    [AF] numeric(38, 8) NULL,
    [K] int NULL,
    [AJ] numeric(38, 8) NULL,
    [AK] numeric(38, 8) NULL,
    [AL] numeric(38, 8) NULL,
    [AN] numeric(38, 8) NULL,
    [AO] numeric(38, 8) NULL,
    [OA_G] numeric(38, 8) NULL,
    [OA_H] numeric(38, 8) NULL,
    [AP] nvarchar(255) COLLATE NOCASE NULL,
    [AQ] numeric(38, 8) NULL,
    [OA_A] numeric(38, 8) NULL,
    [OA_B] datetime NULL,
    [OA_C] datetime NULL,
    [OA_D] numeric(38, 8) NULL,
    [OA_E] numeric(38, 8) NULL,
    [OA_F] numeric(38, 8) NULL,
    [MAT_A] datetime NULL,
    [MAT_B] datetime NULL,
    [MAT_C] bit NULL,
    [MAT_D] bit NULL,
    [MAT_E] numeric(38, 8) NULL,
    [MAT_F] int NULL,
    [MAT_G] int NULL,
    [MAT_H] numeric(38, 8) NULL,
    [AG] numeric(38, 8) NULL,
    [AH] numeric(38, 8) NULL,
    [J] numeric(38, 8) NULL,
    [AA] nvarchar(255) COLLATE NOCASE NULL,
    [OA_EmployeeID] int NULL,
    [Year] int NULL,
    [Month] int NULL,
    [A] nvarchar(255) COLLATE NOCASE NULL,
    [B] nvarchar(255) COLLATE NOCASE NULL,
    [C] nvarchar(255) COLLATE NOCASE NULL,
    [D] nvarchar(255) COLLATE NOCASE NULL,
    [E] nvarchar(255) COLLATE NOCASE NULL,
    [F] nvarchar(255) COLLATE NOCASE NULL,
    [G] nvarchar(255) COLLATE NOCASE NULL,
    [H] nvarchar(255) COLLATE NOCASE NULL,
    [I] nvarchar(255) COLLATE NOCASE NULL,
    [L] nvarchar(255) COLLATE NOCASE NULL,
    [M] nvarchar(255) COLLATE NOCASE NULL,
    [O] nvarchar(255) COLLATE NOCASE NULL,
    [P] nvarchar(255) COLLATE NOCASE NULL,
    [Q] nvarchar(255) COLLATE NOCASE NULL,
    [R] nvarchar(255) COLLATE NOCASE NULL,
    [S] nvarchar(255) COLLATE NOCASE NULL,
    [T] nvarchar(255) COLLATE NOCASE NULL,
    [U] nvarchar(255) COLLATE NOCASE NULL,
    [V] nvarchar(255) COLLATE NOCASE NULL,
    [W] nvarchar(255) COLLATE NOCASE NULL,
    [X] int NULL,
    [Y] int NULL,
    [Z] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_SalaryDepartmentAccounts] (
    [OA_SalaryDepartmentAccountsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_EmployeeDepartmentID] int NULL,
    [CreateSubAccounts] bit NULL DEFAULT 0,
    [OA_AccountsID] int NULL,
    [OA_SalaryAccountsID] int NULL
);
CREATE TABLE [OA_SalaryMonthList] (
    [OA_SalaryMonthListID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [MonthNumber] int NULL
);
CREATE TABLE [OA_SalaryParameters] (
    [OA_SalaryParametersID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [IncomeTaxRate] numeric(38,8) NULL,
    [SaveReportRezultInArchiveIfEmployeeSumAccruedValueIsZero] bit NULL,
    [CalculateBulletinInSeparateReport] bit NULL,
    [MissEmployerPensionFundAccruingEntries] bit NULL,
    [Year] int NULL,
    [Month] int NULL,
    [MonthWorkingDays] int NULL,
    [ReportNumber] nvarchar(255) COLLATE NOCASE NULL,
    [MonthWorkingDaysColumnInAccruedTable] nvarchar(255) COLLATE NOCASE NULL,
    [WorkedDaysColumnInAccruedTable] nvarchar(255) COLLATE NOCASE NULL,
    [OA_EmployeeID] int NULL,
    [OA_MacrosID] int NULL
);
CREATE TABLE [OA_SalaryResultFields] (
    [OA_SalaryResultFieldsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [PrintSequenceNumber] int NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Declaration] ntext COLLATE NOCASE NULL,
    [EnablePrint] bit NULL
);
CREATE TABLE [OA_SalaryResults] (
    [OA_SalaryResultsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [BG] numeric(38, 8) NULL,
    [OA_CostUnitID] int NULL,
    [AJ] numeric(38, 8) NULL,
    [AK] numeric(38, 8) NULL,
    [AG] numeric(38, 8) NULL,
    [AO] numeric(38, 8) NULL,
    [OA_I] numeric(38, 8) NULL,
    [OA_I1] numeric(38, 8) NULL,
    [OA_J] numeric(38, 8) NULL,
    [OA_K] numeric(38, 8) NULL,
    [OA_K1] numeric(38, 8) NULL,
    [OA_L] numeric(38, 8) NULL,
    [OA_M] numeric(38, 8) NULL,
    [OA_M1] numeric(38, 8) NULL,
    [OA_N] numeric(38, 8) NULL,
    [BA] numeric(38, 8) NULL,
    [BB] numeric(38, 8) NULL,
    [BC] numeric(38, 8) NULL,
    [BF] numeric(38, 8) NULL,
    [AF] numeric(38, 8) NULL,
    [AL] numeric(38, 8) NULL,
    [AM] numeric(38, 8) NULL,
    [AN] numeric(38, 8) NULL,
    [OA_AccountsID_AccruedSalary] int NULL,
    [OA_AccountsID_AccruedBulletin] int NULL,
    [AP] numeric(38, 8) NULL,
    [AQ] numeric(38, 8) NULL,
    [AR] numeric(38, 8) NULL,
    [OA_G] numeric(38, 8) NULL,
    [OA_H] numeric(38, 8) NULL,
    [OA_CostCentreID] int NULL,
    [Freelancer] bit NULL,
    [OA_A] numeric(38, 8) NULL,
    [OA_B] numeric(38, 8) NULL,
    [OA_C] numeric(38, 8) NULL,
    [OA_D] numeric(38, 8) NULL,
    [OA_F] numeric(38, 8) NULL,
    [MAT_A] datetime NULL,
    [MAT_B] datetime NULL,
    [MAT_C] int NULL,
    [MAT_D] int NULL,
    [MAT_E] numeric(38, 8) NULL,
    [MAT_F] numeric(38, 8) NULL,
    [AH] numeric(38, 8) NULL,
    [AI] numeric(38, 8) NULL,
    [OA_EmployeeID] int NULL,
    [Year] int NULL,
    [Month] int NULL,
    [OA_MacrosID] int NULL,
    [ReportNumber] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_SalePriceFormulas] (
    [OA_SalePriceFormulasID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [SalePriceField] nvarchar(255) COLLATE NOCASE NULL,
    [Formula] ntext COLLATE NOCASE NULL,
    [SequenceNumber] int NULL,
    [EnableFormula] bit NULL,
    [Equals] nvarchar(1) COLLATE NOCASE NULL
);
CREATE TABLE [OA_SalePriceTypes] (
    [OA_SalePriceTypesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Description] nvarchar(100) COLLATE NOCASE NULL,
    [OA_CostCentreID] int NULL,
    [OA_DebitorCreditorGroupID] int NULL,
    [OA_DebitorCreditorID] int NULL,
    [IsClosed] bit NULL
);
CREATE TABLE [OA_SalePrices] (
    [OA_SalePricesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_SalePriceTypesID] int NULL,
    [OA_CurrenciesID] int NULL,
    [OA_ItemsID] int NULL,
    [SalePrice] numeric(38, 8) NULL
);
CREATE TABLE [OA_SourceOfFinancing] (
    [OA_SourceOfFinancingID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(100) COLLATE NOCASE NULL
);
CREATE TABLE [OA_Status] (
    [OA_StatusID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Name] nvarchar(50) COLLATE NOCASE NULL
);
CREATE TABLE [OA_StockUnits] (
    [OA_StockUnitsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Unit] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL
);
CREATE TABLE [OA_Styles] (
    [OA_StylesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Style] ntext COLLATE NOCASE NULL,
    [TableName] nvarchar(255) COLLATE NOCASE NULL,
    [Description] nvarchar(255) COLLATE NOCASE NULL,
    [IsDefaultStyle] bit NULL,
    [StyleType] int NULL
);
CREATE TABLE [OA_SystemOptions] (
    [OA_SystemOptionsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [ValueString] ntext COLLATE NOCASE NULL,
    [SectionName] nvarchar(255) COLLATE NOCASE NULL,
    [ParentID] int NULL,
    [KeyName] nvarchar(255) COLLATE NOCASE NULL,
    [ValueBinary] image NULL,
    [Level] int NULL
);
CREATE TABLE [OA_TablePermissions] (
    [OA_TablePermissionsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [TableName] nvarchar(255) COLLATE NOCASE NULL,
    [DenyRead] bit NULL,
    [DenyInsert] bit NULL,
    [DenyUpdate] bit NULL,
    [DenyDelete] bit NULL,
    [XML_InsertCondition] ntext COLLATE NOCASE NULL,
    [XML_UpdateCondition] ntext COLLATE NOCASE NULL,
    [XML_DeleteCondition] ntext COLLATE NOCASE NULL,
    [OA_UsersID] int NULL,
    [OA_DepartmentsID] int NULL
);
CREATE TABLE [OA_TaskMenu] (
    [OA_TaskMenuID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_StylesID] int NULL,
    [ViewName] nvarchar(100) COLLATE NOCASE NULL,
    [IsDefault] bit NULL,
    [Leaf] bit NULL,
    [ViewUpdateOA_MacrosID] int NULL,
    [ParentID] int NULL,
    [MenuText] nvarchar(255) COLLATE NOCASE NULL,
    [DLL] nvarchar(255) COLLATE NOCASE NULL,
    [FormName] nvarchar(255) COLLATE NOCASE NULL,
    [OA_MacrosID] int NULL,
    [FormOptionType] int NULL,
    [GUID] nvarchar(40) COLLATE NOCASE NULL,
    [SequenceNumber] int NULL,
    [Image] image NULL,
    [Level] int NULL
);
CREATE TABLE [OA_TransactionLinks] (
    [OA_TransactionLinksID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_TransactionsIDLink] int NULL,
    [OA_TransactionsID] int NULL,
    [PaidAmount] numeric(38, 8) NULL
);
CREATE TABLE [OA_TransactionTypes] (
    [OA_TransactionTypesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [ContainsManagerialInformation] bit NULL,
    [GUID] nvarchar(40) COLLATE NOCASE NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [Image] image NULL,
    [OA_ExpenseAccountForFreeSupplyID] int NULL
);
CREATE TABLE [OA_TransactionUpdateDisable] (
    [OA_TransactionUpdateDisableID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [GUID] nvarchar(40) COLLATE NOCASE NULL,
    [OA_DepartmentsID] int NULL,
    [OA_UsersID] int NULL
);
CREATE TABLE [OA_Transactions] (
    [OA_TransactionsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_StatusID] int NULL,
    [SupplierAddressID] int NULL,
    [ReceiverAddressID] int NULL,
    [OA_IncomeAccountForZeroVATID] int NULL,
    [OA_IncomeAccountForUntaxedID] int NULL,
    [OA_IncomeAccountForFreeSupplyID] int NULL,
    [RS_TaxDocument_ID] int NULL,
    [RS_TaxDocument_Number] nvarchar(50) COLLATE NOCASE NULL,
    [OA_ManufacturingPlanningOrderID] int NULL,
    [OA_EntriesIDProduct] int NULL,
    [OA_NonOperatingProfitAccountID] int NULL,
    [OA_ProfitTaxPayableAccountID] int NULL,
    [ProfitTaxRate] numeric(38, 8) NULL,
    [OA_CorrespondentExpenseAccountID] int NULL,
    [OrderNumber] nvarchar(50) COLLATE NOCASE NULL,
    [DeliveryDate] datetime NULL,
    [RegistrationCountryCode] nvarchar(2) COLLATE NOCASE NULL,
    [CountryCode] nvarchar(2) COLLATE NOCASE NULL,
    [City] nvarchar(50) COLLATE NOCASE NULL,
    [ReportingValue] nvarchar(3) COLLATE NOCASE NULL,
    [OwnerVATType] int NULL,
    [DebitorCreditorVATType] int NULL,
    [SupplierCode] nvarchar(50) COLLATE NOCASE NULL,
    [Comment] nvarchar(300) COLLATE NOCASE NULL,
    [OA_IncomeTaxAccountID] int NULL,
    [OA_IncomeTaxExpenseAccountID] int NULL,
    [OA_AccumulatedPensionAccountID] int NULL,
    [OA_AccumulatedPensionExpenseAccountID] int NULL,
    [DocumentComment] nvarchar(300) COLLATE NOCASE NULL,
    [TransactionDate] datetime NULL,
    [ExpenseSharingType] int NULL,
    [Memorial] int NULL,
    [CashierID] int NULL,
    [OA_AccountsID] int NULL,
    [OA_ExpenseAccountForFreeSupplyID] int NULL,
    [OA_ParentAccountOfSupplierID] int NULL,
    [OA_PurchasedItemReturnAccountID] int NULL,
    [OA_PayedExciseAccountsID] int NULL,
    [ReturnToSupplierOperationsSupplierAddressID] int NULL,
    [OA_ParentAReturnToSupplierOperationsReceiverAddressesIDccountOfSupplierID] int NULL,
    [ReturnToSupplierOperationsReceiverAddressesID] int NULL,
    [DueDate] datetime NULL,
    [OA_ManagerialEntriesIDCommitment] int NULL,
    [OA_CostUnitIDApprovedBudget] int NULL,
    [OA_CostUnitID] int NULL,
    [OA_SalePriceTypesID] int NULL,
    [OA_PurchasePlanID] int NULL,
    [OA_AgreementsID] int NULL,
    [OA_OwnerBankAccountsIDReceiver] int NULL,
    [OA_BudgetID] int NULL,
    [BudgetTransactionType] tinyint NULL,
    [OA_ParentAccountForBuyerID] int NULL,
    [OA_IncomeAccountForEqualizeID] int NULL,
    [OA_ReturnedGoodLossAccountID] int NULL,
    [OA_PayedVATAccountID] int NULL,
    [OA_PayedExciseAccountID] int NULL,
    [ReturnFromCustomerOperationsSupplierAddressID] int NULL,
    [ReturnFromCustomerOperationsReceiverAddressID] real NULL,
    [OA_EmployeeID] int NULL,
    [AddvanceAccountNumber] nvarchar(50) COLLATE NOCASE NULL,
    [AddvanceAmount] numeric(38,8) NULL,
    [RecievedAmount] numeric(38,8) NULL,
    [OrderDate] datetime NULL,
    [DateFrom] datetime NULL,
    [DateTo] datetime NULL,
    [Destination] nvarchar(255) COLLATE NOCASE NULL,
    [OA_TransactionTypesID] int NULL,
    [DocumentDate] datetime NULL,
    [IsStartBalance] bit NULL DEFAULT 0,
    [NumericDocumentNumber] int NULL,
    [DocumentNumber] nvarchar(255) COLLATE NOCASE NULL,
    [OA_CostCentreID] int NULL,
    [ToOA_CostCentreID] int NULL,
    [Amount] numeric(38, 8) NULL,
    [CreateDate] datetime NULL,
    [LastUpdateDate] datetime NULL,
    [OA_DepartmentsID] int NULL,
    [OA_UsersID] int NULL,
    [Supplier] nvarchar(255) COLLATE NOCASE NULL,
    [OA_ParentForBuyerAccountsID] int NULL,
    [OA_IncomesAccountForSupplyID] int NULL,
    [Rate] numeric(38, 8) NULL,
    [OA_ExpenseForWriteOffAccountsID] int NULL,
    [IsRateFixed] bit NULL,
    [OA_PayableVATAccountsID] int NULL,
    [OA_PayableExciseAccountsID] int NULL,
    [OA_ExpenseAccountForFixedAssetWriteOffID] int NULL,
    [OA_CurrenciesID] int NULL,
    [VAT] numeric(38, 8) NULL,
    [Excise] numeric(38, 8) NULL,
    [DocumentalConfirm] bit NULL,
    [Delay] bit NULL,
    [HasEntries] bit NULL,
    [PayerID] int NULL,
    [Payer] nvarchar(255) COLLATE NOCASE NULL,
    [PayerCode] nvarchar(255) COLLATE NOCASE NULL,
    [PayerBankID] int NULL,
    [PayerBankCode] nvarchar(255) COLLATE NOCASE NULL,
    [PayerBankName] nvarchar(255) COLLATE NOCASE NULL,
    [PayerBankAccount] nvarchar(255) COLLATE NOCASE NULL,
    [TaxPayerCode] nvarchar(255) COLLATE NOCASE NULL,
    [TaxPayerName] nvarchar(255) COLLATE NOCASE NULL,
    [ReceiverID] int NULL,
    [Receiver] nvarchar(255) COLLATE NOCASE NULL,
    [ReceiverCode] nvarchar(255) COLLATE NOCASE NULL,
    [ReceiverBankID] int NULL,
    [ReceiverBankCode] nvarchar(255) COLLATE NOCASE NULL,
    [ReceiverBankName] nvarchar(255) COLLATE NOCASE NULL,
    [ReceiverBankAccount] nvarchar(255) COLLATE NOCASE NULL,
    [TreasuryCode] nvarchar(255) COLLATE NOCASE NULL,
    [AdditionalInfo] nvarchar(255) COLLATE NOCASE NULL,
    [BankAccountsID] int NULL,
    [ReceiverParentAccountsID] int NULL,
    [OA_CashflowCategoriesID] int NULL,
    [PurposeCode] nvarchar(255) COLLATE NOCASE NULL,
    [TransactionReceiverCashAccountInRegisterCurrencyID] int NULL,
    [TransactionReceiverCashAccountInOtherCurrencyID] int NULL,
    [Document] nvarchar(255) COLLATE NOCASE NULL,
    [DateAndPlace] nvarchar(255) COLLATE NOCASE NULL,
    [RS_VAT_ID] int NULL,
    [RS_Waybill_ID] int NULL,
    [BuyerID] int NULL,
    [ReceiverAddress] nvarchar(255) COLLATE NOCASE NULL,
    [SupplierAddress] nvarchar(255) COLLATE NOCASE NULL,
    [RS_Waybill_Number] nvarchar(255) COLLATE NOCASE NULL,
    [RS_VAT_Number] nvarchar(255) COLLATE NOCASE NULL,
    [SellerID] int NULL,
    [SupplierID] int NULL,
    [RedistributableInvoiceExpense] numeric(38, 8) NULL,
    [OA_ParentAccountForSellerID] int NULL,
    [OA_ItemsID] int NULL,
    [OA_StockUnitsID] int NULL,
    [OA_ManufacturingExecutionOrderID] int NULL,
    [Quantity] numeric(38, 8) NULL,
    [SupplierBankID] int NULL,
    [SupplierBankCode] nvarchar(255) COLLATE NOCASE NULL,
    [SupplierBankName] nvarchar(255) COLLATE NOCASE NULL,
    [SupplierBankAccount] nvarchar(255) COLLATE NOCASE NULL,
    [ReceiverName] nvarchar(255) COLLATE NOCASE NULL,
    [Name] nvarchar(255) COLLATE NOCASE NULL,
    [Number] nvarchar(50) COLLATE NOCASE NULL,
    [OA_DebitorCreditorID] int NULL,
    [Code] nvarchar(50) COLLATE NOCASE NULL,
    [PayerAddress] nvarchar(255) COLLATE NOCASE NULL,
    [Currency] nvarchar(255) COLLATE NOCASE NULL,
    [ReceiverBankSWIFT] nvarchar(255) COLLATE NOCASE NULL,
    [IntermediateBankName] nvarchar(255) COLLATE NOCASE NULL,
    [IntermediateBankSWIFT] nvarchar(255) COLLATE NOCASE NULL,
    [IntermediateBankServiceType] nvarchar(255) COLLATE NOCASE NULL,
    [DebitAmountAccount] nvarchar(255) COLLATE NOCASE NULL,
    [DebitTransfersAccount] nvarchar(255) COLLATE NOCASE NULL,
    [CompanyManager] nvarchar(255) COLLATE NOCASE NULL,
    [ChiefAccountant] nvarchar(255) COLLATE NOCASE NULL,
    [ReceiverAccount] nvarchar(255) COLLATE NOCASE NULL,
    [IntermediateBankAddress] nvarchar(255) COLLATE NOCASE NULL,
    [AnalyticalAccountingCode] nvarchar(255) COLLATE NOCASE NULL,
    [GUID] nvarchar(40) COLLATE NOCASE NULL,
    [Equivalent] numeric(38, 8) NULL,
    [Equivalent2] numeric(38, 8) NULL,
    [Stock] numeric(38, 8) NULL,
    [StockAvailable] numeric(38, 8) NULL,
    [Rate2] numeric(38, 8) NULL,
    [OM_Table_ID_Field_TransactionsID] int NULL
);
CREATE TABLE [OA_TreeBranches] (
    [OA_TreeBranchesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [ID] int NULL,
    [OA_TreeBranchesIdentityID] int NULL
);
CREATE TABLE [OA_TreeBranchesIdentity] (
    [OA_TreeBranchesIdentityID] INTEGER PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE [OA_TrialBalanceAccounts] (
    [OA_TrialBalanceAccountsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [SequenceNumber] int NULL,
    [Comment1] ntext COLLATE NOCASE NULL,
    [OA_AccountsID] int NULL,
    [Comment2] ntext COLLATE NOCASE NULL,
    [Type] int NULL
);
CREATE TABLE [OA_TrialBalanceAccountsRelations] (
    [OA_TrialBalanceAccountsRelationsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [MainAccountID] int NULL,
    [CorrAccountID] int NULL,
    [DebitCredit] bit NULL
);
CREATE TABLE [OA_TrialBalanceCategories] (
    [OA_TrialBalanceCategoriesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [AccountsID1] int NULL,
    [AccountsID2] int NULL,
    [Note] ntext COLLATE NOCASE NULL
);
CREATE TABLE [OA_Users] (
    [OA_UsersID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [ShowUser] bit NULL,
    [Question] int NULL,
    [Answer] image NULL,
    [NeedsChange] bit NULL,
    [OA_DepartmentsID] int NULL,
    [UserName] nvarchar(255) COLLATE NOCASE NULL,
    [Disable] bit NULL,
    [Comment] ntext COLLATE NOCASE NULL,
    [Password] image NULL
);
CREATE TABLE [OA_Vehicles] (
    [OA_VehiclesID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [Number] nvarchar(50) COLLATE NOCASE NULL,
    [Mark] nvarchar(255) COLLATE NOCASE NULL,
    [Trailer] nvarchar(255) COLLATE NOCASE NULL,
    [Comment] ntext COLLATE NOCASE NULL
);
CREATE TABLE [OA_ViewFields] (
    [OA_ViewFieldsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [IsUserField] bit NULL,
    [Field] nvarchar(255) COLLATE NOCASE NULL,
    [Description] nvarchar(255) COLLATE NOCASE NULL,
    [GUID] nvarchar(40) COLLATE NOCASE NULL,
    [ID] int NULL,
    [IsAutoIncrement] bit NULL,
    [OA_ViewsID] int NULL,
    [SequenceNumber] int NULL,
    [ParentID] int NULL,
    [Level] int NULL,
    [Hide] bit NULL,
    [FieldUpdateType] int NULL,
    [Caption] nvarchar(255) COLLATE NOCASE NULL,
    [ViewName] nvarchar(255) COLLATE NOCASE NULL,
    [IsAttachedDocument] bit NULL,
    [IsCustom] bit NULL,
    [IsPicture] bit NULL,
    [RelatedField] nvarchar(255) COLLATE NOCASE NULL,
    [RelatedTable] nvarchar(255) COLLATE NOCASE NULL,
    [RelatedView] nvarchar(255) COLLATE NOCASE NULL,
    [RelationCriteria] nvarchar(255) COLLATE NOCASE NULL,
    [ShowCheckBox] bit NULL,
    [FieldWithImage] bit NULL
);
CREATE TABLE [OA_ViewPermissions] (
    [OA_ViewPermissionsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [DenyRead] bit NULL,
    [DenyInsert] bit NULL,
    [DenyUpdate] bit NULL,
    [DenyDelete] bit NULL,
    [XML_InsertCondition] ntext COLLATE NOCASE NULL,
    [XML_UpdateCondition] ntext COLLATE NOCASE NULL,
    [XML_DeleteCondition] ntext COLLATE NOCASE NULL,
    [ViewName] nvarchar(255) COLLATE NOCASE NULL,
    [XML_WHERE] ntext COLLATE NOCASE NULL,
    [OA_DepartmentsID] int NULL,
    [OA_UsersID] int NULL
);
CREATE TABLE [OA_ViewRelated] (
    [OA_ViewRelatedID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [OA_ViewsID] int NULL,
    [GUID] nvarchar(40) COLLATE NOCASE NULL,
    [RelatedField] nvarchar(255) COLLATE NOCASE NULL,
    [RelatedView] nvarchar(255) COLLATE NOCASE NULL
);
CREATE TABLE [OA_Views] (
    [OA_ViewsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [IsDefault] bit NULL,
    [ViewDeclaration] ntext COLLATE NOCASE NULL,
    [Description] nvarchar(255) COLLATE NOCASE NULL,
    [ViewName] nvarchar(255) COLLATE NOCASE NULL,
    [DLL] nvarchar(255) COLLATE NOCASE NULL,
    [TableName] nvarchar(255) COLLATE NOCASE NULL,
    [Filter] ntext COLLATE NOCASE NULL,
    [AllowManualChange] bit NULL,
    [ParentID] int NULL
);
-- Diary
ALTER TABLE [OA_Diary] ADD COLUMN [Task] ntext COLLATE NOCASE NULL;
ALTER TABLE [OA_Diary] ADD COLUMN [Date] datetime NULL;
ALTER TABLE [OA_Diary] ADD COLUMN [Done] bit NULL;
ALTER TABLE [OA_DiaryDedicatedDays] ADD COLUMN [Date] datetime NULL;
-- Web API stock views
ALTER TABLE [OA_InvoiceExpensesItems] ADD COLUMN [OA_TransactionsID] int NULL;
ALTER TABLE [OA_ManagerialEntries] ADD COLUMN [IsInvoiceExpense] bit NULL;
ALTER TABLE [OA_Items] ADD COLUMN [FieldDouble] numeric(38, 8) NULL;
ALTER TABLE [OA_ManufacturingDesignBOM] ADD COLUMN [OA_ManufacturingDesignID] int NULL;
-- Templates
-- the work columns the balance, turnover, minimum stock and sale price reports fill per item and per debtor/creditor (OA_Items.FieldDouble above)
ALTER TABLE [OA_DebitorCreditor] ADD COLUMN [FieldDouble] numeric(38, 8) NULL;
ALTER TABLE [OA_DebitorCreditor] ADD COLUMN [FieldBoolean] bit NULL;
-- Stock and manufacturing documents
ALTER TABLE [OA_ManufacturingDesignBOM] ADD COLUMN [Quantity] numeric(38, 8) NULL;
ALTER TABLE [OA_ManufacturingDesignBOM] ADD COLUMN [OA_StockUnitsID] int NULL;
ALTER TABLE [OA_ManagerialEntries] ADD COLUMN [QuantityForOneProduct] numeric(38, 8) NULL;
-- Web API reads and saves
-- the owner's addresses, phones and bank accounts as Owner saves them under OA_Parameters (Fill_Owner*DataTable: Comment, SequenceNumber)
ALTER TABLE [OA_OwnerAddresses] ADD COLUMN [Comment] ntext COLLATE NOCASE NULL;
ALTER TABLE [OA_OwnerAddresses] ADD COLUMN [OA_ParametersID] int NULL;
ALTER TABLE [OA_OwnerAddresses] ADD COLUMN [SequenceNumber] int NULL;
ALTER TABLE [OA_OwnerBankAccounts] ADD COLUMN [SequenceNumber] int NULL;
ALTER TABLE [OA_OwnerPhones] ADD COLUMN [SequenceNumber] int NULL;
-- an organisation's bank accounts as Organization saves them (Fill_OrganizationBankAccountsDataTable)
ALTER TABLE [OA_DebitorCreditorBankAccounts] ADD COLUMN [SequenceNumber] int NULL;
-- the work columns ProfitAndLoss fills per account, as the other tables with Field* columns have them
ALTER TABLE [OA_Accounts] ADD COLUMN [FieldDouble] numeric(38, 8) NULL;
ALTER TABLE [OA_Accounts] ADD COLUMN [FieldBoolean] bit NULL;
