/*
 * Declares a class with no members, so it carries no data at all.
 */
namespace TORRELIN.Data.Models
{
    public class UnscheduledVisit
    {
    }
}
