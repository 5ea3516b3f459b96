namespace TORRELIN.Data.Interfaces
{
    /// <summary>
    /// Declares showing a notification given an int number of seconds, and a parameterless removal
    /// call.
    /// </summary>
    public interface INotificationManager
    {
        void ShowNotification(int secs);

        void RemoveNotificationAfterCompletion();
    }
}
