/*
 * Output row for one fixed asset. It carries the attributes of the add and update inputs plus
 * ItemType, ResponsiblePerson and six Is...NULL flags. Nearly every property is non-nullable with
 * a concrete default: strings "", numbers 0 or 0.0, booleans false and dates DateTime.MinValue.
 * WearAccrueParentAccount is the only nullable property and starts null. Because the dates cannot
 * be null, a missing date is marked by a separate bool flag rather than by the date value itself.
 */
using OA_BusinessObject;

namespace OAWebAPI.Models
{
    public class FixedAssetListItem
    {
        public int OA_ItemsID { get; set; } = 0;
        public double BalanceCost { get; set; } = 0.0;
        public string BalanceCostParentAccount { get; set; } = "";
        public int BalanceCostParentAccountOA_AccountsID { get; set; } = 0;
        public double BalanceCostRevaluationAmount { get; set; } = 0.0;
        public double ChargingMonthsQuantity { get; set; } = 0.0;
        /// <summary>
        /// With new DateTime() as its default, an unset CloseDate reads as 0001-01-01 00:00:00.
        /// IsCloseDateNULL, not this value, shows whether the date is really absent.
        /// </summary>
        public DateTime CloseDate { get; set; } = new DateTime();
        public bool ClosedByDesintegration { get; set; } = false;
        public bool ClosedByIntegration { get; set; } = false;
        public string Code { get; set; } = "";
        public string Comment { get; set; } = "";
        public string CostCentre { get; set; } = "";
        public string Currencies { get; set; } = "";
        public DateTime DateFunctioningBegan { get; set; } = new DateTime();
        public DateTime DateOfExpiration { get; set; } = new DateTime();
        public string Department { get; set; } = "";
        public double DepreciationAccrueAmount { get; set; } = 0.0;
        public int DepreciationAccrueMethodInt { get; set; } = 0;
        public double DepreciationCost { get; set; } = 0.0;
        public DateTime IncomeDate { get; set; } = new DateTime();
        public string InventoryNumber { get; set; } = "";
        /// <summary>
        /// There is one flag for each of the six DateTime properties: CloseDate,
        /// DateFunctioningBegan, DateOfExpiration, IncomeDate, ProductionDate and Transmetted.
        /// </summary>
        public bool IsCloseDateNULL { get; set; } = false;
        public bool IsDateFunctioningBeganNULL { get; set; } = false;
        public bool IsDateOfExpirationNull { get; set; } = false;
        public bool IsIncomeDateNULL { get; set; } = false;
        public bool IsProductionDateNULL { get; set; } = false;
        public bool IsTransmettedNULL { get; set; } = false;
        public string ItemGroup { get; set; } = "";
        /// <summary>
        /// ItemType appears only in this row and not in the add or update inputs, so those inputs
        /// carry no value for it.
        /// </summary>
        public int ItemType { get; set; } = 0;
        public string ItemWriteOffExpenseAccount { get; set; } = "";
        public double LiquidationValue { get; set; } = 0.0;
        public string Manufacturer { get; set; } = "";
        public string ManufacturerNumber { get; set; } = "";
        public string Name { get; set; } = "";
        public bool NotValuable { get; set; } = false;
        public int OA_AccountsIDExpenseAccount { get; set; } = 0;
        public int OA_CostCentreID { get; set; } = 0;
        public int OA_CurrenciesID { get; set; } = 0;
        public int OA_DebitorCreditorID { get; set; } = 0;
        public int OA_EmployeeDepartmentID { get; set; } = 0;
        public int OA_ItemGroupID { get; set; } = 0;
        public int OA_ManufacturersID { get; set; } = 0;
        public int OA_StockUnitsID { get; set; } = 0;
        public DateTime ProductionDate { get; set; } = new DateTime();
        public double ProductionQuantityChargingPeriod { get; set; } = 0.0;
        public double ProductionQuantityServiceLife { get; set; } = 0.0;
        public double Quantity { get; set; } = 0.0;
        public double RemainedMonthsQuantityServiceLife { get; set; } = 0.0;
        public string ResponsiblePerson { get; set; } = "";
        public string ResponsiblePersonIdentityNumber { get; set; } = "";
        public double SalePrice { get; set; } = 0.0;
        public double ServiceLife { get; set; } = 0.0;
        public string TechnicalDatas { get; set; } = "";
        public double TotalWear { get; set; } = 0.0;
        public double TotalWearByPurchaseDocument { get; set; } = 0.0;
        public int TotalWearOA_AccounstID { get; set; } = 0;
        public double TotalWearRevaluationAmount { get; set; } = 0.0;
        public DateTime Transmetted { get; set; } = new DateTime();
        public string Unit { get; set; } = "";
        public double VAT { get; set; } = 0.0;
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value, whether or not
        /// VATTypeItemENUM names a member for 0. The add and update inputs carry the same field as
        /// int?.
        /// </summary>
        public VATTypeItemENUM VATType { get; set; }
        /// <summary>
        /// Unlike the other strings, this one is nullable and null by default, so a consumer must
        /// allow for null here.
        /// </summary>
        public string? WearAccrueParentAccount { get; set; } = null;
        public bool WrittenOff { get; set; } = false;
        public double YearDepreciationCoefficient { get; set; } = 0.0;
    }
}
