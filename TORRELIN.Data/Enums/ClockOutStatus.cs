/*
 * Five clock-out states in the same order as ClockInStatus, so a cast between the two keeps the
 * name; default(ClockOutStatus) is Pending.
 */
namespace TORRELIN.Data.Enums
{
    public enum ClockOutStatus
    {
        Pending,
        PendingApproval,
        Approved,
        NotApproved,
        IssuesDetected
    }
}
