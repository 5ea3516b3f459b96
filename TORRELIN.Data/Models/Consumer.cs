/*
 * A class with no members; its instances carry no data of their own.
 */
namespace TORRELIN.Data.Models
{
    public class Consumer
    {
    }
}
