/*
 * A class with no members, so its instances hold no data of their own.
 */
namespace TORRELIN.Data.Models
{
    public class VisitConfigurationModel
    {
    }
}
