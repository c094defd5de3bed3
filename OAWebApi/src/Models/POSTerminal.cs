/*
 * Plain data holder for one POS terminal: bank and account ids with their display text, an amount,
 * and a terminal operation's result and id.
 */
namespace OAWebAPI.Models
{
    public class POSTerminal
    {
        public int? OA_POSTerminalsID { get; set; }
        public int? OA_BanksID { get; set; }
        public int? OA_AccountsID { get; set; }
        public string Comment { get; set; }
        public string BankCode { get; set; }
        public string Bank { get; set; }
        public string Account { get; set; }
        public string AccountName { get; set; }
        public bool? Check { get; set; }
        public double? Amount { get; set; }


        public bool? PosTerminalResult { get; set; }

        public string PosTerminalOperationID { get; set; }

        /// <summary>
        /// Leaves every property null, since all value-typed members here are nullable.
        /// </summary>
        public POSTerminal()
        {

        }

    }
}
