using System;

namespace TORRELIN.Data.Interfaces
{
    /// <summary>
    /// Declares a bag of app settings, each with get and set. It covers language and theme choices,
    /// user and device identifiers, login, registration and onboarding flags, counters, and a last
    /// sync time.
    /// </summary>
    public interface ISettings
    {
        string LanguagesToShow { get; set; }
        string SelectedLanguage { get; set; }
        int SelectedThemeId { get; set; }
        string SelectedLocale { get; set; }
        string CurrentPage { get; set; }
        /// <summary>
        /// The user and player ids are Guids, while the device ids further down are strings.
        /// </summary>
        Guid AppUserId { get; set; }
        Guid PlayerId { get; set; }
        /// <summary>
        /// DeviceType is a string, not the DeviceTypes enum, so turning it into the enum needs
        /// parsing.
        /// </summary>
        string DeviceType { get; set; }
        bool IsLoggingEnabled { get; set; }
        int LoginAttempts { get; set; }
        bool IsTermsEnabledForAgency { get; set; }
        bool IsBiometricEnabledForAgency { get; set; }
        bool IsUserLoggedIn { get; set; }
        bool ShouldShowLogin { get; set; }
        int RandomNumber { get; set; }
        bool IsExternalAppOpened { get; set; }
        bool IsOnBoardingRequesting { get; set; }
        bool IsFromBioMetrics { get; set; }

        int ThemeMode { get; set; }

        bool IsPasswordChanged { get; set; }

        bool IsLangSwitchFromMainPage { get; set; }

        bool IsFirstTimeRun { get; set; }

        bool IsFromMenu { get; set; }

        bool IsUserRegistered { get; set; }
        bool IsUserAuthorized { get; set; }

        bool IsUserPCIRegistered { get; set; }
        bool IsUserCMAEVVIERegistered { get; set; }

        string TempEmail { get; set; }

        bool IsPCIFlow { get; set; }

        bool IsActivationComplete { get; set; }

        bool AreAdditionalStepsRequired { get; set; }

        bool AreAdditionalSteps1Complete { get; set; }
        bool AreAdditionalSteps2Complete { get; set; }

        bool IsLocationPermissionGiven { get; set; }

        bool IsCurrentLocationAvailable { get; set; }

        int ComplianceDueCount { get; set; }

        int OpenShiftsCount { get; set; }

        bool IsProfileUpdated { get; set; }

        int SelectedTabIndex { get; set; }

        /// <summary>
        /// The two platform device ids are separate string properties, one per platform.
        /// </summary>
        string AndroidDeviceId { get; set; }

        string IOSDeviceId { get; set; }

        string CaregiverName { get; set; }

        bool HasNotificationsPermission { get; set; }

        int CurrentInProgressVisits { get; set; }

        bool LocalPushTapped { get; set; }
        bool ShouldNavigateFromPush { get; set; }

        bool AllowCommunityVisit { get; set; }

        bool AllowTwoFactorAuthentication { get; set; }

        /// <summary>
        /// The DateTime carries no fixed Kind in this contract, so the reading and writing sides
        /// must agree on local time or UTC.
        /// </summary>
        DateTime LastScheduleSyncTime { get; set; }
        bool IsSharedCareEnabled { get; set; }

    }
}
