/*
 * Update input whose three fields all start null, which keeps omitted values apart from 0, false
 * or "".
 */
namespace OAWebAPI.Models
{
    public class EmployeePositionsUpdate
    {
        public int? OA_EmployeePositionTitleID { get; set; } = null;
        public bool? DeleteRow { get; set; } = null;
        public string? Name { get; set; } = null;
    }
}
