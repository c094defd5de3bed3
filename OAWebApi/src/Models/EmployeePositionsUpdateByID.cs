/*
 * Same as the update input without DeleteRow; both fields start null.
 */
namespace OAWebAPI.Models
{
    public class EmployeePositionsUpdateByID
    {
        public int? OA_EmployeePositionTitleID { get; set; } = null;
        public string? Name { get; set; } = null;
    }
}
