/*
 * Declares a type with no members, so its instances carry no data.
 */
namespace OAWebAPI.Models
{
    public class EmptyListItem
    {
    }
}
