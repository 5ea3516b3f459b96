/*
 * Three duty outcomes numbered 0 to 2, so default(DutyStatus) is Pending.
 */
namespace TORRELIN.Data.Enums
{
    public enum DutyStatus
    {
        Pending,
        Completed,
        Refused,
    }
}
