/*
 * Declares a row type with no properties, so an instance carries no data.
 */
namespace OAWebAPI.Models
{
    public class EmployeePositionListItem
    {
    }
}
