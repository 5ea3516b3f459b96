/*
 * Three sync kinds numbered 0 to 2, so default(SyncType) is Visits.
 */
namespace TORRELIN.Data.Models
{
    public enum SyncType
    {
        Visits,
        VisitConfiguration,
        Patients
    }
}
