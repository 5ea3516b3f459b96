/*
 * Declares a class with no members, so an instance holds no data.
 */
namespace TORRELIN.Data.Models
{
    public class ChatDisplayModel
    {
    }
}
