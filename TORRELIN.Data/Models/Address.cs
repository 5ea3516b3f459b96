/*
 * Declares a class with no members, so its instances carry no data.
 */
namespace TORRELIN.Data.Models
{
    public class Address
    {
    }
}
