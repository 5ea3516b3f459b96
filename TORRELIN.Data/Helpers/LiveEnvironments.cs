/*
 * Six environment names numbered 0 to 5, used as they stand. default(LiveEnvironments) is Live,
 * not Production.
 */
namespace TORRELIN.Data.Helpers
{
    public enum LiveEnvironments
    {
        Live,
        Staging,
        SDLive,
        Dev4, 
        QA, 
        Production
    }
}
