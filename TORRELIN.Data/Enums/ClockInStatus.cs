/*
 * Five clock-in states numbered 0 to 4, with default(ClockInStatus) being Pending. The members
 * match ClockOutStatus one for one, so a cast by number keeps the name.
 */
namespace TORRELIN.Data.Enums
{
    public enum ClockInStatus
    {
        Pending,
        PendingApproval,
        Approved,
        NotApproved,
        IssuesDetected
    }
}
