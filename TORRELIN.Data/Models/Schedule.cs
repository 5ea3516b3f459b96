/*
 * A class with no members, so an instance of it holds nothing.
 */
namespace TORRELIN.Data.Models
{
    public class Schedule
    {
    }
}
