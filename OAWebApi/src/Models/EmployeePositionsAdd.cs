/*
 * Input with a single nullable Name, which stays null until a value is assigned.
 */
namespace OAWebAPI.Models
{
    public class EmployeePositionsAdd
    {
        public string? Name { get; set; } = null;
    }
}
