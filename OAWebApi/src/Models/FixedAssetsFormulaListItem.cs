/*
 * Output row that matches the formula input without Token. Each formula string is non-null and
 * defaults to "".
 */
namespace OAWebAPI.Models
{
    public class FixedAssetsFormulaListItem
    {
        public int OA_FixedAssetsFormulaID { get; set; } = 0;
        public string EFormula { get; set; } = "";
        public string GFormula { get; set; } = "";    
        public string SFormula { get; set; } = "";
    }
}
