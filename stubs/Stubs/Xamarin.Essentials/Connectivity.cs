// Stand-in for Xamarin.Essentials.Connectivity, whose real one throws on plain .NET.
// This machine is taken as connected to the internet; no change is ever raised.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Internet
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public NetworkAccess NetworkAccess { get; set; }
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;

#pragma warning disable CS0067
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
#pragma warning restore CS0067
    }
}
