/*
 * Declares notification control: two notify variants with many optional settings, cancel by id,
 * cancel a scheduled notification, cancel all, and a push permission check.
 */
using System;
using TORRELIN.Data.Models;

namespace TORRELIN.Data.Interfaces
{
    public interface IUMANotifier
    {
        void Notify(string title, string content, int Id, bool trackTap = false,
            bool IsDetailed = false, string extraContent = "", NotifyPriority priority = NotifyPriority.Normal,
            string returnData = "", long duration = 0, bool isOngoing = false, bool onlyOneTimeNotify = false);


        /// <summary>
        /// The optional parameters are not in the same order as in Notify, because ShouldTrigger
        /// comes before duration here, so use named arguments when switching between the two.
        /// scheduled defaults to DateTimeOffset.MinValue.
        /// </summary>
        void NotifyWithDuration(string title, string content, int Id, DateTimeOffset scheduled = default,
            bool trackTap = false,
            bool IsDetailed = false, string extraContent = "", NotifyPriority priority = NotifyPriority.Normal,
            string returnData = "", bool ShouldTrigger = false, long duration = 0, bool isOngoing = false);

        void Cancel(int Id);
        void CancelScheduledNotification(int notifyId);
        /// <summary>
        /// CancelAll() with no argument passes DeleteFuture as false.
        /// </summary>
        void CancelAll(bool DeleteFuture = false);
        void CheckPushPermission();
    }
}
