/*
 * Three statuses numbered 0 to 2; default(StatusList) is Overdue, not Pending.
 */
using Newtonsoft.Json;

namespace TORRELIN.Data.Models
{
    public enum StatusList
    {
        Overdue,
        Completed,
        Pending
    }
}
