/*
 * Holds the request and response shapes for an item's locations and responsible persons. Every
 * property is nullable, so a field left out of a request arrives as null and can be told apart
 * from a zero or empty value.
 */
using System;

namespace OAWebAPI.Models
{
    public class ItemLocationsAdd
    {
        public int? OA_CostCentreLocationsID { get; set; }
        public string? Location { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? CostCentre { get; set; }
        public int? SequenceNumber { get; set; }
    }

    /// <summary>
    /// The Update shape adds the row key OA_ItemLocationsID and a DeleteRow flag to the fields of
    /// ItemLocationsAdd. The Add shape has no row key of its own.
    /// </summary>
    public class ItemLocationsUpdate
    {
        public int? OA_ItemLocationsID { get; set; }
        public bool? DeleteRow { get; set; }
        public int? OA_CostCentreLocationsID { get; set; }
        public string? Location { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? CostCentre { get; set; }
        public int? SequenceNumber { get; set; }
    }

    /// <summary>
    /// Matches the Update shape without DeleteRow: it has the row key plus the same location and
    /// cost centre fields.
    /// </summary>
    public class ItemLocationsByID
    {
        public int? OA_ItemLocationsID { get; set; }
        public int? OA_CostCentreLocationsID { get; set; }
        public string? Location { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? CostCentre { get; set; }
        public int? SequenceNumber { get; set; }
    }

    public class ItemResponsiblePersonsAdd
    {
        public int? OA_DebitorCreditorID { get; set; }
        public string? ResponsiblePerson { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? CostCentre { get; set; }
        public int? SequenceNumber { get; set; }
        public DateTime? Transmetted { get; set; }
    }

    /// <summary>
    /// As with locations, the Update shape adds OA_ItemResponsiblePersonID and DeleteRow to the Add
    /// fields, and the ByID shape below drops DeleteRow. Transmetted is a nullable date in all
    /// three.
    /// </summary>
    public class ItemResponsiblePersonsUpdate
    {
        public int? OA_ItemResponsiblePersonID { get; set; }
        public bool? DeleteRow { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public string? ResponsiblePerson { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? CostCentre { get; set; }
        public int? SequenceNumber { get; set; }
        public DateTime? Transmetted { get; set; }
    }

    public class ItemResponsiblePersonsByID
    {
        public int? OA_ItemResponsiblePersonID { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public string? ResponsiblePerson { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? CostCentre { get; set; }
        public int? SequenceNumber { get; set; }
        public DateTime? Transmetted { get; set; }
    }
}
