/*
 * Five call kinds numbered 0 to 4 in declaration order. P and V are used as they stand, and
 * default(CallType) is ClockIn.
 */
namespace TORRELIN.Data.Enums
{
    public enum CallType
    {
        ClockIn,
        ClockOut,
        ClockInClockOut,
        P,
        V
    }
}
