/*
 * Declares a class with no members, so an instance carries no data.
 */
namespace TORRELIN.Data.Models
{
    public class Provider
    {
    }
}
