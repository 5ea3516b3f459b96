/*
 * Declares a class with no members, so it carries no data.
 */
namespace TORRELIN.Data.Models
{
    public class Message
    {
    }
}
