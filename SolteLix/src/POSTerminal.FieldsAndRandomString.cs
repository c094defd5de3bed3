/*
 * Holds the terminal's string settings and a helper that builds a random-length string from
 * current time-stamp characters.
 */
using System;
using System.Linq;
using GalmeBex;
using Newtonsoft.Json;
using System.Globalization;
using System.Windows.Forms;

namespace SolteLix
{
    public partial class POSTerminal
    {
        private string _uri = "";
        private string _amount = "1";
        private string _unlockText = " ";
        private string _lockText = " ";
        private string _eventTimeout = "1";
        private string _documentNr = "";
        private string _operationId = "";
        private string _receiptText = "";

        private string RandomString(int minValue, int maxValue)
        {
            string rand;
            int count;
            // The alphabet is the en-US time stamp with full month and weekday names, kept to
            // letters and digits, so some characters recur more often.
            rand = new string((from item in DateTime.Now.ToString("yyyyMMMMddddHHmmss", CultureInfo.CreateSpecificCulture("en-US")) where char.IsLetterOrDigit(item) select item).ToArray());
            Random random = new Random(DateTime.Now.Millisecond);
            
            // Length is at least minValue and below maxValue; equal bounds give minValue, and
            // minValue above maxValue throws.
            count = random.Next(minValue, maxValue);
            return new string((from s in Enumerable.Repeat(rand, count) select s[random.Next(s.Length)]).ToArray());
        }
        DORVOTRO_Tools _myDorvotroTools = new DORVOTRO_Tools();
    }
}
