/*
 * Formula input: a Token, a key that defaults to 0, and three nullable formula strings that start
 * null.
 */
namespace OAWebAPI.Models
{
    public class FixedAssetsFormula
    {
        public string Token { get; set; } = "";
        public int OA_FixedAssetsFormulaID { get; set; } = 0;
        public string? EFormula { get; set; } = null;
        public string? GFormula { get; set; } = null;
        public string? SFormula { get; set; } = null;
    }
}
