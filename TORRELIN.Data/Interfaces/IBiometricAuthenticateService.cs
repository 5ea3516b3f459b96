/*
 * Declares the biometric contract: a string authentication type, an awaitable bool authentication
 * call, four synchronous bool status checks, and an availability query.
 */
using System.Threading.Tasks;
using TORRELIN.Data.Enums;

namespace TORRELIN.Data.Interfaces
{
    public interface IBiometricAuthenticateService
    {
        string GetAuthenticationType();
        Task<bool> AuthenticateUserIDWithTouchID();
        bool fingerprintEnabled();
        bool IsBiometricsEnabled();
        bool IsHardwareFound();
        bool IsBiometricsSuccess();
        /// <summary>
        /// Returns one FingerprintAvailability member. Available is 0 and so is the default value,
        /// which means an unset result reads as available.
        /// </summary>
        FingerprintAvailability GetBiometricAvailability();
    }
}
