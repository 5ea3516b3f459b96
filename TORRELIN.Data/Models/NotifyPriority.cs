/*
 * Low is 0, Normal is 1 and Max is 2. IUMANotifier uses Normal as its default argument, but
 * default(NotifyPriority) is Low.
 */
namespace TORRELIN.Data.Models
{
    public enum NotifyPriority
    {
        Low,
        Normal,
        Max
    }
}
