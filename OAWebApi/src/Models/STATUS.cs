/*
 * Pairs an int ErrorCode with a list of Error entries; the constructor creates the list empty so
 * callers can add to it without a null check.
 */
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class STATUS
    {
        public int ErrorCode { get; set; }
        public List<OAWebAPI.Models.Error> Errors { get; set; }

        public STATUS()
        {
            Errors = new List<OAWebAPI.Models.Error>();
        }

        ~STATUS()
        {
            Errors = null;
        }
    }
}
