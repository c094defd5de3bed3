/*
 * Holds one legal identifier of a person: its row ID, the owning OA_DebitorCreditorID, the Number,
 * a nullable Date, IssuedBy, a comment and a SequenceNumber.
 */
using System;

namespace OAWebAPI.Models
{
    public class PersonLegalIdentifier
    {
        public int? OA_LegalIdentifiersID { get; set; }
        public int? OA_DebitorCreditorID { get; set; }
        public string Number { get; set; }
        public DateTime? Date { get; set; }
        public string IssuedBy { get; set; }
        public string Comment { get; set; }
        public int? SequenceNumber { get; set; }
    }
}
