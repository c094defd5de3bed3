/*
 * Defines a service item in five shapes: a full Service record, add, update and delete requests,
 * and a list row. Service and the requests keep most values nullable so an unset field stays null,
 * and each of their constructors starts Token empty. ServiceListItem uses plain types; its strings
 * start empty and its numbers, date and enums keep their defaults. The add and update requests
 * carry VATType as a nullable int plus an ExpenseAccountForServicePurchase string. Service and
 * ServiceListItem instead give VATType as VATTypeItemENUM and also carry ItemType and
 * IsCloseDateNULL.
 */
using OA_BusinessObject;
using System;

namespace OAWebAPI.Models
{
    public class Service
    {
        public string Token { get; set; }
        public int OA_ItemsID { get; set; }
        public Nullable<System.DateTime> CloseDate { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public string Currencies { get; set; }
        public Nullable<bool> IsCloseDateNULL { get; set; }
        public string ItemGroup { get; set; }
        /// <summary>
        /// ItemType is nullable here, so a Service can omit it; ServiceListItem's non-nullable
        /// ItemType always holds some enum value.
        /// </summary>
        public Nullable<OA_BusinessObject.ItemTypeENUM> ItemType { get; set; }
        public string Name { get; set; }
        public Nullable<int> OA_AccountsID { get; set; }
        public Nullable<int> OA_CurrenciesID { get; set; }
        public Nullable<int> OA_ItemGroupID { get; set; }
        public Nullable<int> OA_StockUnitsID { get; set; }
        public Nullable<double> SalePrice { get; set; }
        public string Unit { get; set; }
        public Nullable<OA_BusinessObject.VATTypeItemENUM> VATType { get; set; }

        public Service()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Carries the same fields as ServiceUpdate except OA_ItemsID.
    /// </summary>
    public class ServiceAdd
    {
        public string Token { get; set; }
        public Nullable<System.DateTime> CloseDate { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public string Currencies { get; set; }
        public string ExpenseAccountForServicePurchase { get; set; }
        public string ItemGroup { get; set; }
        public string Name { get; set; }
        public Nullable<int> OA_AccountsID { get; set; }
        public Nullable<int> OA_CurrenciesID { get; set; }
        public Nullable<int> OA_ItemGroupID { get; set; }
        public Nullable<int> OA_StockUnitsID { get; set; }
        public Nullable<double> SalePrice { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// VATType is a plain nullable int here, not the VATTypeItemENUM used by Service, so a
        /// caller sends the numeric value.
        /// </summary>
        public Nullable<int> VATType { get; set; }
        
        public ServiceAdd()
        {
            Token = "";
        }
    }

    public class ServiceUpdate
    {
        public string Token { get; set; }
        /// <summary>
        /// OA_ItemsID is a non-nullable int, so an update request that never sets it carries 0.
        /// </summary>
        public int OA_ItemsID { get; set; }
        public Nullable<System.DateTime> CloseDate { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public string Currencies { get; set; }
        public string ExpenseAccountForServicePurchase { get; set; }
        public string ItemGroup { get; set; }
        public string Name { get; set; }
        public Nullable<int> OA_AccountsID { get; set; }
        public Nullable<int> OA_CurrenciesID { get; set; }
        public Nullable<int> OA_ItemGroupID { get; set; }
        public Nullable<int> OA_StockUnitsID { get; set; }
        public Nullable<double> SalePrice { get; set; }
        public string Unit { get; set; }
        public Nullable<int> VATType { get; set; }

        public ServiceUpdate()
        {
            Token = "";
        }
    }

    public class ServiceDelete
    {
        public string Token { get; set; }
        public int OA_ItemsID { get; set; }

        public ServiceDelete()
        {
            Token = "";
        }
    }

    public class ServiceListItem
    {
        public int OA_ItemsID { get; set; }
        /// <summary>
        /// CloseDate is a plain DateTime here, so a row whose date was never assigned reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime CloseDate { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public string Currencies { get; set; }
        public bool IsCloseDateNULL { get; set; }
        public string ItemGroup { get; set; }
        public ItemTypeENUM ItemType { get; set; }
        public string Name { get; set; }
        public int OA_AccountsID { get; set; }
        public int OA_CurrenciesID { get; set; }
        public int OA_ItemGroupID { get; set; }
        public int OA_StockUnitsID { get; set; }
        public double SalePrice { get; set; }
        public string Unit { get; set; }
        public VATTypeItemENUM VATType { get; set; }

        public ServiceListItem()
        {
            Code = "";
            Comment = "";
            Currencies = "";
            ItemGroup = "";
            Name = "";
            Unit = "";
        }
    }
}
