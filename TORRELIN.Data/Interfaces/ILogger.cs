using System;
using System.Collections.Generic;

namespace TORRELIN.Data.Interfaces
{
    /// <summary>
    /// Declares event, error and analytics tracking, and properties default to null in all three. A
    /// bare TrackError(ex) also passes ShouldLog as false and errorMessage as an empty string.
    /// </summary>
    public interface ILogger
    {
        void TrackEvent(string name, IDictionary<string,string> properties = null);
        void TrackError(Exception ex, IDictionary<string, string> properties = null, bool ShouldLog = false, string errorMessage = "");
        void TrackAnalyticsEvent(string name, IDictionary<string, string> properties = null);
    }
}
