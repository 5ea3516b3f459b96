/*
 * A class with no members; its instances hold no data of their own.
 */
namespace TORRELIN.Data.Models
{
    public class POCtask
    {
    }
}
