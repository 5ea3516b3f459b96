namespace TORRELIN.Data.Enums
{
    /// <summary>
    /// Describes fingerprint availability.
    /// </summary>
    public enum FingerprintAvailability
    {
        /// <summary>
        /// Authentication available.
        /// </summary>
        Available,
        /// <summary>
        /// Authentication unavailable (no implementation).
        /// </summary>
        NoImplementation,
        /// <summary>
        /// Authentication unavailable (no API).
        /// </summary>
        NoApi,
        /// <summary>
        /// Authentication unavailable (missing permission).
        /// </summary>
        NoPermission,
        /// <summary>
        /// Authentication unavailable (no hardware).
        /// </summary>
        NoSensor,
        /// <summary>
        /// Authentication unavailable (no fingerprint records).
        /// </summary>
        NoFingerprint,
        /// <summary>
        /// Fallback unavailable.
        /// </summary>
        NoFallback,
        /// <summary>
        /// Authentication unavailable with unknown reason.
        /// </summary>
        Unknown,
        /// <summary>
        /// Authentication unavailable (denied by user).
        /// </summary>
        Denied
    }
}
