/*
 * Declares a class with no members; its instances carry no data.
 */
namespace TORRELIN.Data.Models
{
    public class VisitCaregiverAwakeDetail
    {
    }
}
