/*
 * Defines the request and response shapes exchanged by the web API: stock operations (supply,
 * transfer, write-off), items with their units, locations and responsible persons, item groups,
 * manufacturers, manufacturing designs with their bill of materials, list filters, and login. They
 * hold data only; the one logic is in constructors, which set Token and other strings to "" and
 * lists to empty. Request classes carry a Token string, and LogInRespDATA returns a Token of the
 * same name and type. Most request fields are nullable, while list rows and lookup results use
 * plain value types that cannot be null.
 */
namespace OAWebAPI.Models
{
    /// <summary>
    /// Input for adding one item line to a supply operation: header data (date, currency, rate,
    /// cost centre, buyer, price type) and the line itself (item, quantity, price, unit) in one
    /// flat object.
    /// </summary>
    public class GetSupplyOperationItemAdd
    {
        /// <summary>
        /// With no constructor, Token and every other field start as null here, while ItemAdd and
        /// other classes below start Token as "".
        /// </summary>
        public string? Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// The currency comes both as text and as a numeric ID; nothing here requires both to be
        /// set, to agree, or says which one wins.
        /// </summary>
        public string? Currency { get; set; }
        public int? OA_CurrenciesID { get; set; }
        /// <summary>
        /// Both are nullable, so a request can leave the rate unset; this class sets no link
        /// between IsRateFixed and Rate.
        /// </summary>
        public bool? IsRateFixed { get; set; }
        public double? Rate { get; set; }
        public string? CostCentreName { get; set; }
        public int? OA_CostCentreID { get; set; }
        /// <summary>
        /// Buyer, like cost centre and sale price type above, is given as a code or name plus a
        /// numeric ID, with no rule here on which is needed.
        /// </summary>
        public string? BuyerCode { get; set; }
        public int? BuyerID { get; set; }
        public string? SalePriceType { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_ItemsID { get; set; }
        public string? ItemCode { get; set; }
        /// <summary>
        /// Quantity and Price are double, so fractional amounts are allowed and no sign or range is
        /// enforced here.
        /// </summary>
        public double? Quantity { get; set; }
        public double? Price { get; set; }
        /// <summary>
        /// The unit pairs a text name with OA_StockUnitsID, the same pairing used by the transfer,
        /// write-off and item classes.
        /// </summary>
        public string? Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
    }

    /// <summary>
    /// Input for adding one item line to a transfer between two cost centres; it has no currency or
    /// buyer fields, unlike the supply input.
    /// </summary>
    public class GetTransferOperationItemAdd
    {
        public string? Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// The source centre's ID uses the plain name OA_CostCentreID and the destination's uses
        /// ToOA_CostCentreID, so mapping them the wrong way round swaps the direction of the
        /// transfer.
        /// </summary>
        public string? CostCentreFrom { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? CostCentreTo { get; set; }
        public int? ToOA_CostCentreID { get; set; }
        public string? SalePriceType { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public double? Price { get; set; }
        public string? Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
    }

    /// <summary>
    /// Input for a write-off line: it names one cost centre, an item, a quantity and a unit, and
    /// has no price, sale price type or currency fields.
    /// </summary>
    public class GetWriteOffOperationItemAdd
    {
        public string? Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string? CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string? Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
    }

    /// <summary>
    /// Request naming one item by ID with an optional sale price type; OA_ItemsID is a plain int,
    /// so a body that omits it gives 0, not null.
    /// </summary>
    public class Item
    {
        public string? Token { get; set; }
        public int OA_ItemsID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
    }

    /// <summary>
    /// Input for creating an item: scalar fields, each nullable so it can be left out, plus three
    /// child lists for units, locations and responsible persons.
    /// </summary>
    public class ItemAdd
    {
        /// <summary>
        /// Token starts as "" and the three lists start empty, so a caller can Add rows without a
        /// null check and an item with no children sends empty lists rather than null.
        /// </summary>
        public ItemAdd()
        {
            Token = "";
            ItemUnits = new List<ItemUnitsAdd>();
            ItemLocations = new List<OAWebAPI.Models.ItemLocationsAdd>();
            ItemResponsiblePersons = new List<OAWebAPI.Models.ItemResponsiblePersonsAdd>();
        }

        ~ItemAdd()
        {
            ItemUnits = null;
            ItemLocations = null;
            ItemResponsiblePersons = null;
        }
        public string? Token { get; set; }
        public DateTime? CloseDate { get; set; }
        public string? Code { get; set; }
        public bool? CodeContainsWeight { get; set; }
        public string? Comment { get; set; }
        public string? Currencies { get; set; }
        public DateTime? DateOfExpiration { get; set; }
        public double? ExciseRate { get; set; }
        public string? ExciseUnit { get; set; }
        public bool? HasDoubleRegisterUnit { get; set; }
        public string? InventoryNumber { get; set; }
        public string? ItemGroup { get; set; }
        /// <summary>
        /// ItemType and VATType are plain nullable ints here, while ItemListItem exposes them as
        /// OA_BusinessObject enums; turning one form into the other is left to the code that uses
        /// these classes.
        /// </summary>
        public int? ItemType { get; set; }
        public string? ItemWriteOffExpenseAccount { get; set; }
        public string? Manufacturer { get; set; }
        public string? ManufacturerNumber { get; set; }
        public string? Name { get; set; }
        public int? OA_AccountsID { get; set; }
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public int? OA_ItemGroupID { get; set; }
        public int? OA_ManufacturersID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? OA_StockUnitsID_ExciseUnit { get; set; }
        public int? OA_StockUnitsID_SaleUnit { get; set; }
        public double? PriceIncreasePercentage { get; set; }
        public string? RegisterParentAccount { get; set; }
        public string? ResponsiblePerson { get; set; }
        public double? SalePrice { get; set; }
        public string? SaleUnit { get; set; }
        public string? Unit { get; set; }
        public int? VATType { get; set; }
        public bool? WrittenOff { get; set; }

        /// <summary>
        /// Child rows for a new item; ItemUnitsAdd rows carry no row ID, since the rows do not
        /// exist yet.
        /// </summary>
        public List<ItemUnitsAdd> ItemUnits { get; set; }
        public List<OAWebAPI.Models.ItemLocationsAdd> ItemLocations { get; set; }
        public List<OAWebAPI.Models.ItemResponsiblePersonsAdd> ItemResponsiblePersons { get; set; }
    }

    /// <summary>
    /// Input for changing an existing item: the same scalar fields as ItemAdd plus the item's ID,
    /// three Clear flags and update-shaped child lists.
    /// </summary>
    public class ItemUpdate
    {
        public ItemUpdate()
        {
            Token = "";
            ItemUnits = new List<ItemUnitsUpdate>();
            ItemLocations = new List<OAWebAPI.Models.ItemLocationsUpdate>();
            ItemResponsiblePersons = new List<OAWebAPI.Models.ItemResponsiblePersonsUpdate>();
        }

        ~ItemUpdate()
        {
            ItemUnits = null;
            ItemLocations = null;
            ItemResponsiblePersons = null;
        }

        public string? Token { get; set; }
        /// <summary>
        /// The only field here that cannot be null: an update body without it gives OA_ItemsID 0
        /// rather than a missing value, so a check for null alone will not catch an absent ID.
        /// </summary>
        public int OA_ItemsID { get; set; }
        /// <summary>
        /// Every data field is nullable, so a caller can tell a field sent as null or left out
        /// apart from one sent with a value, but not a null it sent on purpose from one it left
        /// out.
        /// </summary>
        public DateTime? CloseDate { get; set; }
        public string? Code { get; set; }
        public bool? CodeContainsWeight { get; set; }
        public string? Comment { get; set; }
        public string? Currencies { get; set; }
        public DateTime? DateOfExpiration { get; set; }
        public double? ExciseRate { get; set; }
        public string? ExciseUnit { get; set; }
        public bool? HasDoubleRegisterUnit { get; set; }
        public string? InventoryNumber { get; set; }
        public string? ItemGroup { get; set; }
        public int? ItemType { get; set; }
        public string? ItemWriteOffExpenseAccount { get; set; }
        public string? Manufacturer { get; set; }
        public string? ManufacturerNumber { get; set; }
        public string? Name { get; set; }
        public int? OA_AccountsID { get; set; }
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public int? OA_ItemGroupID { get; set; }
        public int? OA_ManufacturersID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? OA_StockUnitsID_ExciseUnit { get; set; }
        public int? OA_StockUnitsID_SaleUnit { get; set; }
        public double? PriceIncreasePercentage { get; set; }
        public string? RegisterParentAccount { get; set; }
        public string? ResponsiblePerson { get; set; }
        public double? SalePrice { get; set; }
        public string? SaleUnit { get; set; }
        public string? Unit { get; set; }
        public int? VATType { get; set; }
        public bool? WrittenOff { get; set; }

        /// <summary>
        /// One nullable flag per child list; this class only carries them and does not itself clear
        /// the lists or decide how they combine with the rows sent below.
        /// </summary>
        public bool? ClearItemUnits { get; set; }
        public bool? ClearItemLocations { get; set; }
        public bool? ClearItemResponsiblePersons { get; set; }

        /// <summary>
        /// Update child rows can carry an existing row ID and a DeleteRow flag (see
        /// ItemUnitsUpdate), unlike the Add rows.
        /// </summary>
        public List<ItemUnitsUpdate> ItemUnits { get; set; }
        public List<OAWebAPI.Models.ItemLocationsUpdate> ItemLocations { get; set; }
        public List<OAWebAPI.Models.ItemResponsiblePersonsUpdate> ItemResponsiblePersons { get; set; }
    }

    /// <summary>
    /// Input for deleting an item: only the token and the item ID, which is 0 if omitted because it
    /// is a plain int.
    /// </summary>
    public class ItemDelete
    {
        public ItemDelete()
        {
            Token = "";
        }

        public string? Token { get; set; }
        public int OA_ItemsID { get; set; }
    }

    /// <summary>
    /// Item details returned by ID; it has no Token, and it adds ResponsiblePersonIdentityNumber,
    /// which the Add and Update inputs lack.
    /// </summary>
    public class ItemByID
    {
        public ItemByID()
        {
            // The lists start empty, so an item with no units, locations or responsible persons
            // serializes with empty arrays rather than null.
            ItemUnits = new List<ItemUnitsByID>();
            ItemLocations = new List<OAWebAPI.Models.ItemLocationsByID>();
            ItemResponsiblePersons = new List<OAWebAPI.Models.ItemResponsiblePersonsByID>();
        }

        ~ItemByID()
        {
            ItemUnits = null;
            ItemLocations = null;
            ItemResponsiblePersons = null;
        }

        public int OA_ItemsID { get; set; }
        public DateTime? CloseDate { get; set; }
        public string? Code { get; set; }
        public bool? CodeContainsWeight { get; set; }
        public string? Comment { get; set; }
        public string? Currencies { get; set; }
        public DateTime? DateOfExpiration { get; set; }
        public double? ExciseRate { get; set; }
        public string? ExciseUnit { get; set; }
        public bool? HasDoubleRegisterUnit { get; set; }
        public string? InventoryNumber { get; set; }
        public string? ItemGroup { get; set; }
        public int? ItemType { get; set; }
        public string? ItemWriteOffExpenseAccount { get; set; }
        public string? Manufacturer { get; set; }
        public string? ManufacturerNumber { get; set; }
        public string? Name { get; set; }
        public int? OA_AccountsID { get; set; }
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public int? OA_ItemGroupID { get; set; }
        public int? OA_ManufacturersID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? OA_StockUnitsID_ExciseUnit { get; set; }
        public int? OA_StockUnitsID_SaleUnit { get; set; }
        public double? PriceIncreasePercentage { get; set; }
        public string? RegisterParentAccount { get; set; }
        public string? ResponsiblePerson { get; set; }
        public string? ResponsiblePersonIdentityNumber { get; set; }
        public double? SalePrice { get; set; }
        public string? SaleUnit { get; set; }
        public string? Unit { get; set; }
        public int? VATType { get; set; }
        public bool? WrittenOff { get; set; }
        public List<ItemUnitsByID> ItemUnits { get; set; }
        public List<OAWebAPI.Models.ItemLocationsByID> ItemLocations { get; set; }
        public List<OAWebAPI.Models.ItemResponsiblePersonsByID> ItemResponsiblePersons { get; set; }
    }

    /// <summary>
    /// ItemGroupAdd, ItemGroupUpdate and ItemGroupDelete follow the same pattern as the
    /// manufacturer classes below: Add has a name, Update has an ID and a name, Delete has only the
    /// ID, and each starts Token as "".
    /// </summary>
    public class ItemGroupAdd
    {
        public ItemGroupAdd()
        {
            Token = "";
        }

        public string? Token { get; set; }
        public string? Name { get; set; }
    }

    public class ItemGroupUpdate
    {
        public ItemGroupUpdate()
        {
            Token = "";
        }

        public string? Token { get; set; }
        /// <summary>
        /// A plain int, so an update body without the group ID gives 0.
        /// </summary>
        public int OA_ItemGroupID { get; set; }
        public string? Name { get; set; }
    }

    public class ItemGroupDelete
    {
        public ItemGroupDelete()
        {
            Token = "";
        }

        public string? Token { get; set; }
        public int OA_ItemGroupID { get; set; }
    }

    /// <summary>
    /// One row of an item group list; Name starts as "" and there is no Token, as this is output.
    /// </summary>
    public class ItemGroupListItem
    {
        public ItemGroupListItem()
        {
            Name = "";
        }

        public int OA_ItemGroupID { get; set; }
        public string? Name { get; set; }
    }

    /// <summary>
    /// One row of the item list. Unlike the request classes it uses non-nullable value types and
    /// OA_BusinessObject enums, so every numeric, bool and date field always holds a value.
    /// </summary>
    public class ItemListItem
    {
        /// <summary>
        /// All string fields start as "", so a row where nothing sets them serializes empty strings
        /// rather than null.
        /// </summary>
        public ItemListItem()
        {
            Code = "";
            Comment = "";
            Currencies = "";
            ExciseUnit = "";
            InventoryNumber = "";
            ItemGroup = "";
            ItemWriteOffExpenseAccount = "";
            Manufacturer = "";
            ManufacturerNumber = "";
            Name = "";
            RegisterParentAccount = "";
            ResponsiblePerson = "";
            ResponsiblePersonIdentityNumber = "";
            SaleUnit = "";
            Unit = "";
        }

        public int OA_ItemsID { get; set; }
        /// <summary>
        /// DateTime cannot be null, so a missing close date is signalled by IsCloseDateNULL; with
        /// no value set, CloseDate stays DateTime.MinValue, so a reader should check the flag
        /// before using the date. The same holds for DateOfExpiration with IsDateOfExpirationNull.
        /// </summary>
        public DateTime CloseDate { get; set; }
        public string? Code { get; set; }
        public bool CodeContainsWeight { get; set; }
        public string? Comment { get; set; }
        public string? Currencies { get; set; }
        public DateTime DateOfExpiration { get; set; }
        public double ExciseRate { get; set; }
        public string? ExciseUnit { get; set; }
        /// <summary>
        /// A double, so the count can hold fractions, for example 2.5 of a unit.
        /// </summary>
        public double ExistingItemsCount { get; set; }
        public bool HasDoubleRegisterUnit { get; set; }
        public string? InventoryNumber { get; set; }
        public bool IsCloseDateNULL { get; set; }
        public bool IsDateOfExpirationNull { get; set; }
        public string? ItemGroup { get; set; }
        /// <summary>
        /// Enum types from OA_BusinessObject; an undefined numeric value can still be stored in a
        /// C# enum, so nothing here limits it to the named members.
        /// </summary>
        public OA_BusinessObject.ItemTypeENUM ItemType { get; set; }
        public string? ItemWriteOffExpenseAccount { get; set; }
        public string? Manufacturer { get; set; }
        public string? ManufacturerNumber { get; set; }
        public string? Name { get; set; }
        public int OA_AccountsID { get; set; }
        public int OA_AccountsIDExpenseAccount { get; set; }
        public int OA_CurrenciesID { get; set; }
        public int OA_DebitorCreditorID { get; set; }
        public int OA_ItemGroupID { get; set; }
        public int OA_ManufacturersID { get; set; }
        public int OA_StockUnitsID { get; set; }
        public int OA_StockUnitsID_ExciseUnit { get; set; }
        public int OA_StockUnitsID_SaleUnit { get; set; }
        public double PriceIncreasePercentage { get; set; }
        public string? RegisterParentAccount { get; set; }
        public string? ResponsiblePerson { get; set; }
        public string? ResponsiblePersonIdentityNumber { get; set; }
        public double SalePrice { get; set; }
        public string? SaleUnit { get; set; }
        public string? Unit { get; set; }
        public OA_BusinessObject.VATTypeItemENUM VATType { get; set; }
        public bool WrittenOff { get; set; }
    }

    /// <summary>
    /// Request for an item's sale price under one price type; both IDs are plain ints, so an
    /// omitted one reads as 0.
    /// </summary>
    public class ItemSalePrice
    {
        public string? Token { get; set; }
        public int OA_ItemsID { get; set; }
        public int OA_SalePriceTypesID { get; set; }
    }

    /// <summary>
    /// Sale price lookup result: it returns both IDs from the request together with the currency ID
    /// and price.
    /// </summary>
    public class ItemSalePriceBySalePriceTypeID
    {
        public int OA_ItemsID { get; set; }
        public int OA_SalePriceTypesID { get; set; }
        public double OA_CurrenciesID { get; set; }
        public double SalePrice { get; set; }
    }

    /// <summary>
    /// Filter for the item balances list as of one date, with paging, sorting, text filter, ID
    /// filters and display switches.
    /// </summary>
    public class ItemsBalancesListFilter
    {
        /// <summary>
        /// A filter built with new and no further assignments has Token, Filter and Sort "",
        /// TopRecordsCount 0, PageNumber 0 and OA_SalePriceTypesID 0; the last is nullable but
        /// starts as 0, not null, so a check for null will not find it unset.
        /// </summary>
        public ItemsBalancesListFilter()
        {
            Token = "";
            Filter = "";
            Sort = "";
            TopRecordsCount = 0;
            PageNumber = 0;
            this.OA_SalePriceTypesID = 0;
        }

        /// <summary>
        /// Token here is a non-nullable string, unlike the string? Token on the add and update
        /// inputs.
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Several IDs travel in one string rather than a list, so splitting and checking them is
        /// left to the code that reads the filter.
        /// </summary>
        public string? CurrenciesIDs { get; set; }
        public string? CostCentreIDs { get; set; }
        public string? CostUnitIDs { get; set; }
        /// <summary>
        /// A single nullable date; this class supplies no default when it is null.
        /// </summary>
        public DateTime? Date { get; set; }
        public bool? ShowZeroResults { get; set; }
        public bool? ShowStockValues { get; set; }
        public bool? ShowFinanceValues { get; set; }
        public int TopRecordsCount { get; set; }
        public string? Filter { get; set; }
        public string? Sort { get; set; }
        public bool ShowResultsInSaleUnit { get; set; }
        public bool ShowOnlyTotalResults { get; set; }
        public int PageNumber { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
    }

    public class ItemStockRegisterRate
    {
        public string? Token { get; set; }
        public int OA_ItemsID { get; set; }
        public int OA_StockUnitsID { get; set; }
    }

    public class ItemStockRegisterRateByStockUnitsID
    {
        public int OA_ItemsID { get; set; }
        public int OA_StockUnitsID { get; set; }
        public double StockRegisterRate { get; set; }
    }

    /// <summary>
    /// Filter for the item turnover list over a date range; it has the same ID filters and display
    /// switches as the balances filter but no sale price type or sale unit options.
    /// </summary>
    public class ItemsTurnoversListFilter
    {
        public ItemsTurnoversListFilter()
        {
            Token = "";
            Filter = "";
            Sort = "";
            TopRecordsCount = 0;
            PageNumber = 0;
        }

        public string Token { get; set; }
        public string? CurrenciesIDs { get; set; }
        public string? CostCentreIDs { get; set; }
        public string? CostUnitIDs { get; set; }
        /// <summary>
        /// Both ends of the range are nullable and nothing here checks that the start comes before
        /// the end.
        /// </summary>
        public DateTime? DiapazonStartDate { get; set; }
        public DateTime? DiapazonEndDate { get; set; }
        public bool? ShowZeroResults { get; set; }
        public bool? ShowStockValues { get; set; }
        public bool? ShowFinanceValues { get; set; }
        public int TopRecordsCount { get; set; }
        public string? Filter { get; set; }
        public string? Sort { get; set; }
        public int PageNumber { get; set; }
    }

    /// <summary>
    /// A unit row for a new item: the related unit, given by name or ID, with its quantity and a
    /// measure.
    /// </summary>
    public class ItemUnitsAdd
    {
        public double? Measure { get; set; }
        public int? RelatedOA_StockUnitsID { get; set; }
        public string? RelatedUnit { get; set; }
        public double? RelatedUnitQuantity { get; set; }
    }

    /// <summary>
    /// A unit row for an item update; it adds the existing row ID and a DeleteRow flag to the
    /// fields of ItemUnitsAdd.
    /// </summary>
    public class ItemUnitsUpdate
    {
        /// <summary>
        /// Nullable, so a row without an ID can be told apart from one that names an existing unit
        /// row; this class does not say how the two cases are handled.
        /// </summary>
        public int? OA_ItemStockUnitsID { get; set; }
        public bool? DeleteRow { get; set; }
        public double? Measure { get; set; }
        public int? RelatedOA_StockUnitsID { get; set; }
        public string? RelatedUnit { get; set; }
        public double? RelatedUnitQuantity { get; set; }
    }

    /// <summary>
    /// A unit row returned with an item; it adds RegisterUnit and StockRegisterRate to the row ID
    /// and related unit data.
    /// </summary>
    public class ItemUnitsByID
    {
        public int? OA_ItemStockUnitsID { get; set; }
        public double? RelatedUnitQuantity { get; set; }
        public string? RelatedUnit { get; set; }
        public int? RelatedOA_StockUnitsID { get; set; }
        public double? Measure { get; set; }
        public string? RegisterUnit { get; set; }
        public double? StockRegisterRate { get; set; }
    }

    /// <summary>
    /// Filter for journal orders over a date range and one account; unlike the item filters it has
    /// no Filter or Sort text, and Account starts as "".
    /// </summary>
    public class JournalOrderListFilter
    {
        public JournalOrderListFilter()
        {
            Token = "";
            Account = "";
            TopRecordsCount = 0;
            PageNumber = 0;
        }

        public string Token { get; set; }
        public string? CurrenciesIDs { get; set; }
        public string? CostCentreIDs { get; set; }
        public string? CostUnitIDs { get; set; }
        public DateTime? DiapazonStartDate { get; set; }
        public DateTime? DiapazonEndDate { get; set; }
        public string? Account { get; set; }
        public int TopRecordsCount { get; set; }
        public int PageNumber { get; set; }
    }

    public class ListItem
    {
        public ListItem()
        {
        }
    }

    /// <summary>
    /// Paging and sorting input for the item list; as in the balances filter, OA_SalePriceTypesID
    /// starts as 0 rather than null.
    /// </summary>
    public class ItemsListProps
    {
        public ItemsListProps()
        {
            TopRecordsCount = 0;
            Token = "";
            Filter = "";
            Sort = "";
            PageNumber = 0;
            this.OA_SalePriceTypesID = 0;
        }

        public string Token { get; set; }
        public int TopRecordsCount { get; set; }
        public string? Filter { get; set; }
        public string? Sort { get; set; }
        public int PageNumber { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
    }

    /// <summary>
    /// Login input; the constructor sets User, Password and Language to "", so none starts as null.
    /// </summary>
    public class LogInPars
    {
        public LogInPars()
        {
            User = "";
            Password = "";
            Language = "";
        }

        public string User { get; set; }
        public string Password { get; set; }
        public string Language { get; set; }
    }

    /// <summary>
    /// Login result: both lists start empty, so a response with no data or no status still has
    /// lists rather than null.
    /// </summary>
    public class LogInResp
    {
        public LogInResp()
        {
            this.DATA = new List<LogInRespDATA>();
            this.STATUS = new List<STATUS>();
        }

        ~LogInResp()
        {
            this.DATA = null;
            this.STATUS = null;
        }

        public List<LogInRespDATA> DATA { get; set; }
        public List<STATUS> STATUS { get; set; }
    }

    /// <summary>
    /// One login result row; its Token starts as "" and has the same name and string type as the
    /// Token field the request classes carry.
    /// </summary>
    public class LogInRespDATA
    {
        public LogInRespDATA()
        {
            this.Token = "";
        }

        public string Token { get; set; }
    }

    /// <summary>
    /// ManufacturerAdd, ManufacturerUpdate and ManufacturerDelete hold the token, the name and the
    /// manufacturer ID in the same Add, Update and Delete pattern as the item group classes.
    /// </summary>
    public class ManufacturerAdd
    {
        public ManufacturerAdd()
        {
            Token = "";
        }

        public string? Token { get; set; }
        public string? Name { get; set; }
    }
    public class ManufacturerUpdate
    {
        public ManufacturerUpdate()
        {
            Token = "";
        }

        public string? Token { get; set; }
        public int OA_ManufacturersID { get; set; }
        public string? Name { get; set; }
    }
    public class ManufacturerDelete
    {
        public ManufacturerDelete()
        {
            Token = "";
        }

        public string? Token { get; set; }
        public int OA_ManufacturersID { get; set; }
    }
    /// <summary>
    /// One manufacturer list row; Name starts as "" and there is no Token.
    /// </summary>
    public class ManufacturersListItem
    {
        public ManufacturersListItem()
        {
            Name = "";
        }

        public int OA_ManufacturersID { get; set; }
        public string? Name { get; set; }
    }
    /// <summary>
    /// A manufacturing design: the item, quantity and unit it produces plus its list of BOM rows;
    /// one class with a Token serves as input.
    /// </summary>
    public class ManufacturingDesign
    {
        public ManufacturingDesign()
        {
            Token = "";
            ManufacturingDesignBOMs = new List<ManufacturingDesignBOM>();
        }

        ~ManufacturingDesign()
        {
            ManufacturingDesignBOMs = null;
        }

        public string? Token { get; set; }
        /// <summary>
        /// A plain int, so a body that omits it gives 0; the class itself does not say whether 0
        /// means a new design.
        /// </summary>
        public int OA_ManufacturingDesignID { get; set; }
        public string? Code { get; set; }
        public string? Comment { get; set; }
        public string? Name { get; set; }
        public int? OA_ItemsID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Quantity { get; set; }
        public string? Unit { get; set; }
        public List<ManufacturingDesignBOM> ManufacturingDesignBOMs { get; set; }
    }

    /// <summary>
    /// One bill of materials row; every field is nullable, including the row's own ID and its
    /// parent design ID.
    /// </summary>
    public class ManufacturingDesignBOM
    {
        public int? OA_ManufacturingDesignBOMID { get; set; }
        /// <summary>
        /// The parent design ID is stored on each row apart from the owning ManufacturingDesign,
        /// and nothing here requires the two to match.
        /// </summary>
        public int? OA_ManufacturingDesignID { get; set; }
        public int? OA_ItemsID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public string? Code { get; set; }
        public string? Unit { get; set; }
        /// <summary>
        /// A separate field from the row's position in the list; this class does not keep the two
        /// in step or require SequenceNumber values to be unique.
        /// </summary>
        public int? SequenceNumber { get; set; }
        public OA_BusinessObject.ItemTypeENUM? ItemType { get; set; }
        public string? MaterialName { get; set; }
        public double? Quantity { get; set; }
        public int? OA_CostDriverID { get; set; }
        public string? CostDriver { get; set; }
    }
    /// <summary>
    /// One manufacturing design list row: its strings start as "" and its BOM list starts empty,
    /// and unlike ManufacturingDesign its item, unit and quantity fields are not nullable.
    /// </summary>
    public class ManufacturingDesignListItem
    {
        public ManufacturingDesignListItem()
        {
            Code = "";
            Comment = "";
            Name = "";
            Unit = "";
            ManufacturingDesignBOMs = new List<ManufacturingDesignBOM>();
        }

        ~ManufacturingDesignListItem()
        {
            ManufacturingDesignBOMs = null;
        }

        public int OA_ManufacturingDesignID { get; set; }
        public string? Code { get; set; }
        public string? Comment { get; set; }
        public string? Name { get; set; }
        public int OA_ItemsID { get; set; }
        public int OA_StockUnitsID { get; set; }
        public double Quantity { get; set; }
        public string? Unit { get; set; }
        public List<ManufacturingDesignBOM> ManufacturingDesignBOMs { get; set; }
    }
}
