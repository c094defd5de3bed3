/*
 * Input for changing an existing fixed asset. Token and OA_ItemsID are non-nullable and start as
 * "" and 0. Every other property matches the add input and is nullable, starting null. An omitted
 * field therefore stays null, while an explicit 0, false or "" arrives as a real value. The type
 * lets the two be told apart but does not itself decide what null means.
 */
using OA_BusinessObject;

namespace OAWebAPI.Models
{
    public class FixedAssetUpdate
    {
        public string Token { get; set; } = "";
        /// <summary>
        /// Not nullable, so a request that leaves out the key still carries 0 rather than null, and
        /// the omission cannot be detected from this field alone.
        /// </summary>
        public int OA_ItemsID { get; set; } = 0;
        public double? BalanceCost { get; set; } = null;
        public string? BalanceCostParentAccount { get; set; } = null;
        public int? BalanceCostParentAccountOA_AccountsID { get; set; } = null;
        public double? BalanceCostRevaluationAmount { get; set; } = null;
        public double? ChargingMonthsQuantity { get; set; } = null;
        /// <summary>
        /// Dates here are DateTime?, so null can stand directly for an absent date, where the list
        /// row needs IsCloseDateNULL beside a non-nullable date.
        /// </summary>
        public DateTime? CloseDate { get; set; } = null;
        public bool? ClosedByDesintegration { get; set; } = null;
        public bool? ClosedByIntegration { get; set; } = null;
        public string? Code { get; set; } = null;
        public string? Comment { get; set; } = null;
        public string? CostCentre { get; set; } = null;
        public string? Currencies { get; set; } = null;
        public DateTime? DateFunctioningBegan { get; set; } = null;
        public DateTime? DateOfExpiration { get; set; } = null;
        public string? Department { get; set; } = null;
        public double? DepreciationAccrueAmount { get; set; } = null;
        public int? DepreciationAccrueMethodInt { get; set; } = null;
        public double? DepreciationCost { get; set; } = null;
        public DateTime? IncomeDate { get; set; } = null;
        public string? InventoryNumber { get; set; } = null;
        public string? ItemGroup { get; set; } = null;
        public string? ItemWriteOffExpenseAccount { get; set; } = null;
        public double? LiquidationValue { get; set; } = null;
        public string? Manufacturer { get; set; } = null;
        public string? ManufacturerNumber { get; set; } = null;
        public string? Name { get; set; } = null;
        public bool? NotValuable { get; set; } = null;
        public int? OA_AccountsIDExpenseAccount { get; set; } = null;
        public int? OA_CostCentreID { get; set; } = null;
        public int? OA_CurrenciesID { get; set; } = null;
        public int? OA_DebitorCreditorID { get; set; } = null;
        public int? OA_EmployeeDepartmentID { get; set; } = null;
        public int? OA_ItemGroupID { get; set; } = null;
        public int? OA_ManufacturersID { get; set; } = null;
        public int? OA_StockUnitsID { get; set; } = null;
        public DateTime? ProductionDate { get; set; } = null;
        public double? ProductionQuantityChargingPeriod { get; set; } = null;
        public double? ProductionQuantityServiceLife { get; set; } = null;
        public double? Quantity { get; set; } = null;
        public double? RemainedMonthsQuantityServiceLife { get; set; } = null;
        /// <summary>
        /// Only the identity number is present here; this input has no ResponsiblePerson field to
        /// match the list row's.
        /// </summary>
        public string? ResponsiblePersonIdentityNumber { get; set; } = null;
        public double? SalePrice { get; set; } = null;
        public double? ServiceLife { get; set; } = null;
        public string? TechnicalDatas { get; set; } = null;
        public double? TotalWear { get; set; } = null;
        public double? TotalWearByPurchaseDocument { get; set; } = null;
        public int? TotalWearOA_AccounstID { get; set; } = null;
        public double? TotalWearRevaluationAmount { get; set; } = null;
        public DateTime? Transmetted { get; set; } = null;
        public string? Unit { get; set; } = null;
        public double? VAT { get; set; } = null;
        /// <summary>
        /// A raw int?, as in the add input, while the list row uses VATTypeItemENUM. The type
        /// checks no range on the value.
        /// </summary>
        public int? VATType { get; set; } = null;
        public string? WearAccrueParentAccount { get; set; } = null;
        public bool? WrittenOff { get; set; } = null;
        public double? YearDepreciationCoefficient { get; set; } = null;
    }
}
