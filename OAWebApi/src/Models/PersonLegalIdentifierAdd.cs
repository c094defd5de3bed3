/*
 * Holds the Number, an optional Date, IssuedBy and Comment for adding a legal identifier to a
 * person.
 */
using System;

namespace OAWebAPI.Models
{
    public class PersonLegalIdentifierAdd
    {
        public string Number { get; set; }
        public DateTime? Date { get; set; }
        public string IssuedBy { get; set; }
        public string Comment { get; set; }
    }
}
