/*
 * Carries one legal-identifier row change: a nullable OA_LegalIdentifiersID and a nullable
 * DeleteRow flag, with the same Number, Date, IssuedBy and Comment fields as
 * PersonLegalIdentifierAdd.
 */
using System;

namespace OAWebAPI.Models
{
    public class PersonLegalIdentifierUpdate
    {
        public int? OA_LegalIdentifiersID { get; set; }
        public bool? DeleteRow { get; set; }
        public string Number { get; set; }
        public DateTime? Date { get; set; }
        public string IssuedBy { get; set; }
        public string Comment { get; set; }
    }
}
