/*
 * Wraps the app's persistent settings as typed properties over Xamarin.Essentials Preferences, a
 * key-value store that outlives the process. Three password properties go through SecureStorage
 * instead, using the blocking helpers GetSecure and SetSecure. Every getter passes a fallback to
 * Preferences.Get, and that fallback is returned only while the key has never been written; every
 * setter writes straight through, so no value is cached in the object. Alongside these sit
 * in-memory objects, lists and fields that exist only for the life of a Settings instance.
 * ResetSettings writes logged-out values into many stored keys and clears or replaces part of that
 * in-memory state.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using System.Resources;
using TORRELIN.Data.Models;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using TORRELIN.Data.Interfaces;


namespace TORRELIN.Data.Helpers
{
    /// <summary>
    /// Preferences-backed properties read and write one shared store, so every Settings object sees
    /// the same stored values. The auto-properties and public fields near the end belong to the
    /// instance they are set on.
    /// </summary>
    public sealed class Settings : ISettings
    {
        /// <summary>
        /// Created once when the type is first used; the private setter means only this class could
        /// replace it. The constructor is public, so other code can make more instances; those
        /// share the stored keys but start with their own in-memory state, such as a null
        /// SegmentSelectedPOCData and a fresh visitListModel.
        /// </summary>
        public static Settings Instance { get; private set; } = new Settings();

        /// <summary>
        /// Does no work: stored values are fetched on each property read, so nothing is loaded or
        /// cached when an instance is created.
        /// </summary>
        public Settings()
        {     
        }

        /// <summary>
        /// Passwords are kept in the platform's secure storage, not in the plain preferences; a
        /// value that an earlier version left there is removed on the next write. A null value is
        /// stored as an empty string.
        /// </summary>
        static string GetSecure(string key) => SecureStorage.GetAsync(key).Result ?? string.Empty;

        /// <summary>
        /// The secure write comes first and the plain Preferences entry is removed only after it;
        /// if SetAsync fails, Wait rethrows (wrapped in an AggregateException), Remove is never
        /// reached, and any plain entry under that key stays. Like GetSecure's Result, Wait blocks
        /// the calling thread until the platform store finishes.
        /// </summary>
        static void SetSecure(string key, string value)
        {
            // Because of the coalescing, clearing a password with "" or null leaves an empty
            // secure entry rather than deleting the key; GetSecure then returns "", the same as
            // for a key that was never written.
            SecureStorage.SetAsync(key, value ?? string.Empty).Wait();
            Preferences.Remove(key);
        }
        
        /// <summary>
        /// Plain string properties like this one fall back to "", so callers cannot tell an absent
        /// key from one set explicitly to the empty string.
        /// </summary>
        public string Patient
        {
            get => Preferences.Get("Patient", "");
            set => Preferences.Set("Patient", value);
        }

        /// <summary>
        /// A separate key from SignedUpEmail further down, so writing one leaves the other
        /// unchanged; ResetSettings clears both to "".
        /// </summary>
        public string SignedupEmailForLogin
        {
            get => Preferences.Get("SignedupEmailForLogin", "");
            set => Preferences.Set("SignedupEmailForLogin", value);
        }
        
        public string PatientKeyword
        {
            get => Preferences.Get("PatientKeyword", "");
            set => Preferences.Set("PatientKeyword", value);
        }

        /// <summary>
        /// Kept as text rather than a DateTime, so the format is whatever the writer chose; this
        /// class neither parses nor checks it, and ResetSettings clears it to "".
        /// </summary>
        public string ScheduledEndTimeForPopup
        {
            get => Preferences.Get("ScheduledEndTimeForPopup", "");
            set => Preferences.Set("ScheduledEndTimeForPopup", value);
        }

        /// <summary>
        /// Falls back to true, so on a fresh install the flag reads as on until something writes
        /// false. ResetSettings writes true again, which gives the same reading after logout as
        /// before first use.
        /// </summary>
        public bool ShouldExecuteCout
        {
            get => Preferences.Get("ShouldExecuteCout", true);
            set => Preferences.Set("ShouldExecuteCout", value);
        }

        /// <summary>
        /// Same true fallback as ShouldExecuteCout but under its own key; ResetSettings writes true
        /// here as well, so both flags start each login switched on.
        /// </summary>
        public bool ShouldExecuteCoutForMulitpleVisits
        {
            get => Preferences.Get("ShouldExecuteCoutForMulitpleVisits", true);
            set => Preferences.Set("ShouldExecuteCoutForMulitpleVisits", value);
        }

        /// <summary>
        /// Written false by ResetSettings, which matches its fallback, so a reset and a fresh
        /// install read alike.
        /// </summary>
        public bool OtherDutiesisSaved
        {
            get => Preferences.Get("OtherDutiesisSaved", false);
            set => Preferences.Set("OtherDutiesisSaved", value);
        }
        /// <summary>
        /// Falls back to false; ResetSettings writes false, so it starts each login cleared.
        /// </summary>
        public bool IsFirstForgotPassword
        {
            get => Preferences.Get("IsFirstForgotPassword", false);
            set => Preferences.Set("IsFirstForgotPassword", value);
        }
        public string SignedUpEmail
        {
            get => Preferences.Get("SignedUpEmail", "");
            set => Preferences.Set("SignedUpEmail", value);
        }
        /// <summary>
        /// Cleared to "" by ResetSettings along with the other global id strings further down
        /// (SelectedGlobalOfficeId, SelectedGlobalProviderId, GlobalCaregiverId).
        /// </summary>
        public string GlobalUserId
        {
            get => Preferences.Get("GlobalUserId", "");
            set => Preferences.Set("GlobalUserId", value);
        }
        /// <summary>
        /// Read through GetSecure and written through SetSecure, so each get or set blocks on a
        /// platform storage call; code that reads it repeatedly pays that round trip every time
        /// instead of reading a cached copy.
        /// </summary>
        public string SignedUpPassword
        {
            get => GetSecure("SignedUpPassword");
            set => SetSecure("SignedUpPassword", value);
        }
        public string Agency
        {
            get => Preferences.Get("Agency", "");
            set => Preferences.Set("Agency", value);
        }
        public string Caregiver
        {
            get => Preferences.Get("Caregiver", "");
            set => Preferences.Set("Caregiver", value);
        }
        /// <summary>
        /// The fallback is a comma-separated list of twelve numeric entries, and ResetSettings
        /// writes back exactly the same text. The value is stored as one string, so splitting and
        /// checking the entries is up to the code that reads it.
        /// </summary>
        public string LanguagesToShow
        {
            get => Preferences.Get("LanguagesToShow", "1,2,3,4,5,6,7,8,9,10,11,12");
            set => Preferences.Set("LanguagesToShow", value);
        }
        
        /// <summary>
        /// Falls back to 1, and ResetSettings writes 1, so a reset and a fresh install agree on
        /// this key.
        /// </summary>
        public int SelectedThemeId
        {
            get => Preferences.Get("SelectedThemeId", 1);
            set => Preferences.Set("SelectedThemeId", value);
        }

        /// <summary>
        /// The three language strings here are independent keys; writing one does not update the
        /// others, so code that changes the language has to set each one it relies on.
        /// </summary>
        public string SelectedLanguage
        {
            get => Preferences.Get("SelectedLanguage", "");
            set => Preferences.Set("SelectedLanguage", value);
        }
        public string SelectedLanguageForHelp
        {
            get => Preferences.Get("SelectedLanguageForHelp", "");
            set => Preferences.Set("SelectedLanguageForHelp", value);
        }
        public string SelectedLanguageName
        {
            get => Preferences.Get("SelectedLanguageName", "");
            set => Preferences.Set("SelectedLanguageName", value);
        }

        /// <summary>
        /// The three notification strings are free text, NotificationFrequency included, so no
        /// number format is checked here; ResetSettings clears all three to "".
        /// </summary>
        public string NotificationName
        {
            get => Preferences.Get("NotificationName", "");
            set => Preferences.Set("NotificationName", value);
        }

        public string NotificationHtmlLink
        {
            get => Preferences.Get("NotificationHtmlLink", "");
            set => Preferences.Set("NotificationHtmlLink", value);
        }

        public string NotificationFrequency
        {
            get => Preferences.Get("NotificationFrequency", "");
            set => Preferences.Set("NotificationFrequency", value);
        }

        /// <summary>
        /// Unlike the language strings above, which fall back to "", this one has a concrete
        /// culture name as its fallback, so a reader gets a usable locale until something writes
        /// the key.
        /// </summary>
        public string SelectedLocale
        {
            get => Preferences.Get("SelectedLocale", "en-US");
            set => Preferences.Set("SelectedLocale", value);
        }
        /// <summary>
        /// An int rather than a bool, falling back to 1; ResetSettings also writes 1. The class
        /// gives no meaning to other values, it only stores what is set.
        /// </summary>
        public int IsRTLLanguage
        {
            get => Preferences.Get("IsRTLLanguage", 1);
            set => Preferences.Set("IsRTLLanguage", value);
        }
        /// <summary>
        /// Persisted counters that fall back to 0 and are reset to 0 with CurrentInProgressShift.
        /// Nothing here stops them going negative or checks them against real visits; the code that
        /// changes them keeps them consistent.
        /// </summary>
        public int CurrentInProgressVisits
        {
            get => Preferences.Get("CurrentInProgressVisits", 0);
            set => Preferences.Set("CurrentInProgressVisits", value);
        }
        public int CurrentInProgressShift
        {
            get => Preferences.Get("CurrentInProgressShift", 0);
            set => Preferences.Set("CurrentInProgressShift", value);
        }
        /// <summary>
        /// Falls back to true and is not written by ResetSettings, so whatever value it holds
        /// carries over into the next login.
        /// </summary>
        public bool IsShiftInComplete
        {
            get => Preferences.Get("IsShiftInComplete", true);
            set => Preferences.Set("IsShiftInComplete", value);
        }
        public bool ShowOtherDuties
        {
            get => Preferences.Get("ShowOtherDuties", true);
            set => Preferences.Set("ShowOtherDuties", value);
        }
        public bool ShouldShowCLockInToast
        {
            get => Preferences.Get("ShouldShowCLockInToast", false);
            set => Preferences.Set("ShouldShowCLockInToast", value);
        }
        /// <summary>
        /// Reads true while the key is absent, but ResetSettings writes false, so after a logout it
        /// reads false rather than the install-time fallback.
        /// </summary>
        public bool IsPrivacyTermsAccepted
        {
            get => Preferences.Get("IsPrivacyTermsAccepted", true);
            set => Preferences.Set("IsPrivacyTermsAccepted", value);
        }
        /// <summary>
        /// Same pattern as IsPrivacyTermsAccepted: a true fallback on a fresh install, and false
        /// once ResetSettings has run.
        /// </summary>
        public bool OneTimePrivacyTermsShow
        {
            get => Preferences.Get("OneTimePrivacyTermsShow", true);
            set => Preferences.Set("OneTimePrivacyTermsShow", value);
        }
        public string SegmentSelectedValue
        {
            get => Preferences.Get("SegmentSelectedValue", "");
            set => Preferences.Set("SegmentSelectedValue", value);
        }
        /// <summary>
        /// These four objects are held in memory only: they are lost when the process ends, start
        /// null on each instance, and are not cleared by ResetSettings, so a value set before
        /// logout is still present on the same instance afterwards.
        /// </summary>
        public POCtask SegmentSelectedPOCData { get; set; }
        public Othertask SegmentSelectedOtherData { get; set; }
        public PatientConfirmationModel SegmentSelectedConfirmationData { get; set; }
        public NotesModel NoteModelData { get; set; }
        /// <summary>
        /// Persisted like the other flags, so a value left true survives an app restart;
        /// ResetSettings writes neither this nor IsFromClockOut.
        /// </summary>
        public bool IsFromClockIn
        {
            get => Preferences.Get("IsFromClockIn", false);
            set => Preferences.Set("IsFromClockIn", value);
        }

        public bool IsFromClockOut
        {
            get => Preferences.Get("IsFromClockOut", false);
            set => Preferences.Set("IsFromClockOut", value);
        }
        public bool HasWebView
        {
            get => Preferences.Get("HasWebView", false);
            set => Preferences.Set("HasWebView", value);
        }
        /// <summary>
        /// A page number stored as text; ResetSettings clears it to "", which readers get back as
        /// an empty string, since the class does no number conversion.
        /// </summary>
        public string HelpPageNumber
        {
            get => Preferences.Get("HelpPageNumber", "");
            set => Preferences.Set("HelpPageNumber", value);
        }
        public string CurrentPage
        {
            get => Preferences.Get("CurrentPage", "");
            set => Preferences.Set("CurrentPage", value);
        }
        public string CaregiverCode
        {
            get => Preferences.Get("CaregiverCode", "");
            set => Preferences.Set("CaregiverCode", value);
        }
        /// <summary>
        /// Stored as GUID text and parsed again on every read. The fallback is Guid.Empty's own
        /// text, so an absent key parses to Guid.Empty; stored text that is not in GUID form makes
        /// Guid.Parse throw FormatException out of the getter.
        /// </summary>
        public Guid AppUserId
        {
            get
            {
                // nameof ties the key to the property name, so renaming the property changes the
                // key and leaves the previously stored value unreachable under the old name.
                var stringGuid = Preferences.Get(nameof(AppUserId), Guid.Empty.ToString());
                return Guid.Parse(stringGuid);
            }
            // ToString writes the standard hyphenated form, which Guid.Parse accepts, so a value
            // written here reads back equal.
            set => Preferences.Set(nameof(AppUserId), value.ToString());
        }
        /// <summary>
        /// Same round trip as AppUserId. ResetSettings writes Guid.Empty to both, which the getter
        /// then returns exactly as it would for a key that was never set.
        /// </summary>
        public Guid PlayerId
        {
            get
            {
                var stringGuid = Preferences.Get(nameof(PlayerId), Guid.Empty.ToString());
                return Guid.Parse(stringGuid);
            }
            set => Preferences.Set(nameof(PlayerId), value.ToString());
        }
        public string DeviceType
        {
            get => Preferences.Get("DeviceType", "");
            set => Preferences.Set("DeviceType", value);
        }
        /// <summary>
        /// Cleared to "" by ResetSettings, together with ResetPasswordEmail below.
        /// </summary>
        public string IDPToken
        {
            get => Preferences.Get("IDPToken", "");
            set => Preferences.Set("IDPToken", value);
        }
        public string ResetPasswordEmail
        {
            get => Preferences.Get("ResetPasswordEmail", "");
            set => Preferences.Set("ResetPasswordEmail", value);
        }
        /// <summary>
        /// Each platform id lives under its own key, so writing AndroidDeviceId does not touch
        /// IOSDeviceId or the reverse.
        /// </summary>
        public string AndroidDeviceId
        {
            get => Preferences.Get("AndroidDeviceId", "");
            set => Preferences.Set("AndroidDeviceId", value);
        }
        /// <summary>
        /// Takes the same secure path as SignedUpPassword. ResetSettings writes "" here, which
        /// leaves an empty secure entry and also removes any plain Preferences entry named
        /// Password.
        /// </summary>
        public string Password
        {
            get => GetSecure("Password");
            set => SetSecure("Password", value);
        }
        public string IOSDeviceId
        {
            get => Preferences.Get("IOSDeviceId", "");
            set => Preferences.Set("IOSDeviceId", value);
        }
        /// <summary>
        /// Persisted as given; this class never generates or changes the number itself, and
        /// ResetSettings does not write it.
        /// </summary>
        public int RandomNumber
        {
            get => Preferences.Get("RandomNumber", 0);
            set => Preferences.Set("RandomNumber", value);
        }
        /// <summary>
        /// One of the few string properties with a non-empty fallback, so a reader gets a value
        /// before any choice is made; ResetSettings does not write it.
        /// </summary>
        public string SelectedValueForUnscheduledVisitDropDown
        {
            get => Preferences.Get("SelectedValueForUnscheduledVisitDropDown", "Home");
            set => Preferences.Set("SelectedValueForUnscheduledVisitDropDown", value);
        }
        public bool IsLoggingEnabled
        {
            get => Preferences.Get("IsLoggingEnabled", false);
            set => Preferences.Set("IsLoggingEnabled", value);
        }
        public bool ShouldNavigateFromPush
        {
            get => Preferences.Get("ShouldNavigateFromPush", false);
            set => Preferences.Set("ShouldNavigateFromPush", value);
        }
        public bool EnableCGCompliance
        {
            get => Preferences.Get("EnableCGCompliance", true);
            set => Preferences.Set("EnableCGCompliance", value);
        }
        public bool OpenCasesView
        {
            get => Preferences.Get("OpenCasesView", true);
            set => Preferences.Set("OpenCasesView", value);
        }
        /// <summary>
        /// Falls back to 10 while the key is absent. The class only stores the number; it never
        /// counts attempts or changes the value on its own.
        /// </summary>
        public int LoginAttempts
        {
            get => Preferences.Get("LoginAttempts", 10);
            set => Preferences.Set("LoginAttempts", value);
        }
        public bool IsBiometricEnabledForAgency
        {
            get => Preferences.Get("IsBiometricEnabledForAgency", false);
            set => Preferences.Set("IsBiometricEnabledForAgency", value);
        }
        public bool AllowTwoFactorAuthentication
        {
            get => Preferences.Get("AllowTwoFactorAuthentication", false);
            set => Preferences.Set("AllowTwoFactorAuthentication", value);
        }
        public bool LocalPushTapped
        {
            get => Preferences.Get("LocalPushTapped", false);
            set => Preferences.Set("LocalPushTapped", value);
        }
        public bool AllowCommunityVisit
        {
            get => Preferences.Get("AllowCommunityVisit", false);
            set => Preferences.Set("AllowCommunityVisit", value);
        }
        public bool IsTermsEnabledForAgency
        {
            get => Preferences.Get("IsTermsEnabledForAgency", false);
            set => Preferences.Set("IsTermsEnabledForAgency", value);
        }
        /// <summary>
        /// Falls back to true and ResetSettings writes true, so a reset leaves it in the same state
        /// as a fresh install.
        /// </summary>
        public bool IsLiveApiEnabled
        {
            get => Preferences.Get("IsLiveApiEnabled", true);
            set => Preferences.Set("IsLiveApiEnabled", value);
        }
        public bool ShouldShowTimeSheetRequired
        {
            get => Preferences.Get("ShouldShowTimeSheetRequired", false);
            set => Preferences.Set("ShouldShowTimeSheetRequired", value);
        }
        public bool ShouldReloadScheduleData
        {
            get => Preferences.Get("ShouldReloadScheduleData", false);
            set => Preferences.Set("ShouldReloadScheduleData", value);
        }
        public bool CaptureRefusedDutyReasonCode
        {
            get => Preferences.Get("CaptureRefusedDutyReasonCode", false);
            set => Preferences.Set("CaptureRefusedDutyReasonCode", value);
        }
        /// <summary>
        /// Holds an enum member's name as text. Both the fallback and the value ResetSettings
        /// writes come from LiveEnvironments.Production.ToString(), so renaming that enum member
        /// changes the text written, and text already stored under the old name no longer matches
        /// it.
        /// </summary>
        public string LiveEnvironment
        {
            get => Preferences.Get("LiveEnvironment", LiveEnvironments.Production.ToString());
            set => Preferences.Set("LiveEnvironment", value);
        }
        /// <summary>
        /// When set, media uploads go to this API base URL instead of the environment's host. It
        /// ends with a slash, for example "http://127.0.0.1:5080/".
        /// </summary>
        public string ApiBaseUrl
        {
            // An empty fallback means there is no override until something writes the key.
            // ResetSettings does not clear it, so an override set before logout is still in effect
            // afterwards.
            get => Preferences.Get("ApiBaseUrl", "");
            set => Preferences.Set("ApiBaseUrl", value);
        }
        public string TranslatorTokenUrl
        {
            // Falls back to a public translator token endpoint; a stored value replaces it.
            // Neither translator URL is written by ResetSettings, so an override lasts across
            // logouts.
            get => Preferences.Get("TranslatorTokenUrl", "https://api.cognitive.microsoft.com/sts/v1.0/issueToken");
            set => Preferences.Set("TranslatorTokenUrl", value);
        }
        public string TranslatorUrl
        {
            get => Preferences.Get("TranslatorUrl", "https://api.microsofttranslator.com/v2/Http.svc/");
            set => Preferences.Set("TranslatorUrl", value);
        }
        /// <summary>
        /// IsUserLoggedIn, IsUserLoggedInFromLogin and IsEmailLoggedIn are independent keys;
        /// setting one does not change the others, and ResetSettings writes false to all three.
        /// </summary>
        public bool IsUserLoggedIn
        {
            get => Preferences.Get("IsUserLoggedIn", false);
            set => Preferences.Set("IsUserLoggedIn", value);
        }
        public bool IsUserLoggedInFromLogin
        {
            get => Preferences.Get("IsUserLoggedInFromLogin", false);
            set => Preferences.Set("IsUserLoggedInFromLogin", value);
        }
        public bool IsDebugMode
        {
            get => Preferences.Get("IsDebugMode", false);
            set => Preferences.Set("IsDebugMode", value);
        }
        public bool IsEmailLoggedIn
        {
            get => Preferences.Get("IsEmailLoggedIn", false);
            set => Preferences.Set("IsEmailLoggedIn", value);
        }
        public bool IsForMobileDeviceFlow
        {
            get => Preferences.Get("IsForMobileDeviceFlow", false);
            set => Preferences.Set("IsForMobileDeviceFlow", value);
        }
        public bool EnableServiceSelection
        {
            get => Preferences.Get("EnableServiceSelection", false);
            set => Preferences.Set("EnableServiceSelection", value);
        }
        /// <summary>
        /// Stored under a different key from IsBiometricsSuccessful further down; the two are
        /// independent, and only IsBiometricsSuccessful is written by ResetSettings.
        /// </summary>
        public bool IsBiometricSuccess
        {
            get => Preferences.Get("IsBiometricSuccess", false);
            set => Preferences.Set("IsBiometricSuccess", value);
        }

        public bool EnablePOCForUnschedule
        {
            get => Preferences.Get("EnablePOCForUnschedule", false);
            set => Preferences.Set("EnablePOCForUnschedule", value);
        }
        public bool EnablePatientConfirmationOfSvcReceived
        {
            get => Preferences.Get("EnablePatientConfirmationOfSvcReceived", false);
            set => Preferences.Set("EnablePatientConfirmationOfSvcReceived", value);
        }

        /// <summary>
        /// ResetSettings writes false here and clears VerificationOrder, but leaves
        /// ALTEVVVerificationOrder as it was, so that string keeps its value across logout.
        /// </summary>
        public bool ALTEVVWorkFlow
        {
            get => Preferences.Get("ALTEVVWorkFlow", false);
            set => Preferences.Set("ALTEVVWorkFlow", value);
        }

        public string ALTEVVVerificationOrder
        {
            get => Preferences.Get("ALTEVVVerificationOrder", "");
            set => Preferences.Set("ALTEVVVerificationOrder", value);
        }
        public bool IsGPSEnabled
        {
            get => Preferences.Get("IsGPSEnabled", false);
            set => Preferences.Set("IsGPSEnabled", value);
        }
        /// <summary>
        /// Kept as text rather than a number, so units and parsing are up to the code that reads
        /// it; ResetSettings clears it to "" and also writes IsGPSEnabled false.
        /// </summary>
        public string GPSToleranceRange
        {
            get => Preferences.Get("GPSToleranceRange", "");
            set => Preferences.Set("GPSToleranceRange", value);
        }
        public string VerificationOrder
        {
            get => Preferences.Get("VerificationOrder", "");
            set => Preferences.Set("VerificationOrder", value);
        }
        public string PrivacyTermsUrl
        {
            get => Preferences.Get("PrivacyTermsUrl", "");
            set => Preferences.Set("PrivacyTermsUrl", value);
        }
        public bool IsSecurityTokenEnabled
        {
            get => Preferences.Get("IsSecurityTokenEnabled", false);
            set => Preferences.Set("IsSecurityTokenEnabled", value);
        }
        public bool ShouldShowLogin
        {
            get => Preferences.Get("ShouldShowLogin", false);
            set => Preferences.Set("ShouldShowLogin", value);
        }
        public bool ShouldShowTopics
        {
            get => Preferences.Get("ShouldShowTopics", true);
            set => Preferences.Set("ShouldShowTopics", value);
        }
        /// <summary>
        /// ResetSettings writes false here and clears MockPhoneNumber, so both are cleared after a
        /// logout.
        /// </summary>
        public bool IsMockFlow
        {
            get => Preferences.Get("IsMockFlow", false);
            set => Preferences.Set("IsMockFlow", value);
        }
        public string MockPhoneNumber
        {
            get => Preferences.Get("MockPhoneNumber", "");
            set => Preferences.Set("MockPhoneNumber", value);
        }
        public string TempEmail
        {
            get => Preferences.Get("TempEmail", "");
            set => Preferences.Set("TempEmail", value);
        }
        public string PatientName
        {
            get => Preferences.Get("PatientName", "");
            set => Preferences.Set("PatientName", value);
        }
        public string PatientId
        {
            get => Preferences.Get("PatientId", "");
            set => Preferences.Set("PatientId", value);
        }
        public string SelectedGlobalProviderId
        {
            get => Preferences.Get("SelectedGlobalProviderId", "");
            set => Preferences.Set("SelectedGlobalProviderId", value);
        }
        public string SelectedGlobalOfficeId
        {
            get => Preferences.Get("SelectedGlobalOfficeId", "");
            set => Preferences.Set("SelectedGlobalOfficeId", value);
        }
        public string GlobalCaregiverId
        {
            get => Preferences.Get("GlobalCaregiverId", "");
            set => Preferences.Set("GlobalCaregiverId", value);
        }
        /// <summary>
        /// The key keeps the property's lower-case first letter; Preferences keys are matched as
        /// exact strings, so any other spelling would read a different entry. Neither this flag nor
        /// OfflineSyncPeriod is written by ResetSettings.
        /// </summary>
        public bool isOfflineMode
        {
            get => Preferences.Get("isOfflineMode", false);
            set => Preferences.Set("isOfflineMode", value);
        }

        public int OfflineSyncPeriod
        {
            get => Preferences.Get("OfflineSyncPeriod", 0);
            set => Preferences.Set("OfflineSyncPeriod", value);
        }
        public string SourceSystem
        {
            get => Preferences.Get("SourceSystem", "");
            set => Preferences.Set("SourceSystem", value);
        }
        public bool IsBiometricsSet
        {
            get => Preferences.Get("IsBiometricsSet", false);
            set => Preferences.Set("IsBiometricsSet", value);
        }
        public bool IsFromNewVisit
        {
            get => Preferences.Get("IsFromNewVisit", false);
            set => Preferences.Set("IsFromNewVisit", value);
        }
        public bool IsFromPatientNotInList
        {
            get => Preferences.Get("IsFromPatientNotInList", false);
            set => Preferences.Set("IsFromPatientNotInList", value);
        }
        public bool IsUnlistedPatient
        {
            get => Preferences.Get("IsUnlistedPatient", false);
            set => Preferences.Set("IsUnlistedPatient", value);
        }
        /// <summary>
        /// Falls back to 1, and ResetSettings writes 1, so a fresh install and a reset read the
        /// same.
        /// </summary>
        public int PatientNotInListCount
        {
            get => Preferences.Get("PatientNotInListCount", 1);
            set => Preferences.Set("PatientNotInListCount", value);
        }

        /// <summary>
        /// The device, face and touch biometric flags here and the iOS ones further down are all
        /// reset to false by ResetSettings, so biometric state has to be detected or configured
        /// again after logout.
        /// </summary>
        public bool IsDeviceBiometricsSupported
        {
            get => Preferences.Get("IsDeviceBiometricsSupported", false);
            set => Preferences.Set("IsDeviceBiometricsSupported", value);
        }
        public bool IsFaceBiometricConfigured
        {
            get => Preferences.Get("IsFaceBiometricConfigured", false);
            set => Preferences.Set("IsFaceBiometricConfigured", value);
        }
        public bool IsTouchBiometricConfigured
        {
            get => Preferences.Get("IsTouchBiometricConfigured", false);
            set => Preferences.Set("IsTouchBiometricConfigured", value);
        }
        public bool IsLoginRequestingBiometrics
        {
            get => Preferences.Get("IsLoginRequestingBiometrics", false);
            set => Preferences.Set("IsLoginRequestingBiometrics", value);
        }
        public bool IsPasswordChanged
        {
            get => Preferences.Get("IsPasswordChanged", false);
            set => Preferences.Set("IsPasswordChanged", value);
        }
        /// <summary>
        /// Not written by ResetSettings, unlike IsPasswordChanged just above, so its value carries
        /// over into the next login.
        /// </summary>
        public bool IsPasswordfailed
        {
            get => Preferences.Get("IsPasswordfailed", false);
            set => Preferences.Set("IsPasswordfailed", value);
        }

        public bool IsPhoneNumberAdded
        {
            get => Preferences.Get("IsPhoneNumberAdded", false);
            set => Preferences.Set("IsPhoneNumberAdded", value);
        }

        public bool IsFeedbackSubmitted
        {
            get => Preferences.Get("IsFeedbackSubmitted", false);
            set => Preferences.Set("IsFeedbackSubmitted", value);
        }
        /// <summary>
        /// Falls back to true and ResetSettings writes true. ShowOtherDuties further up is a
        /// separate key that ResetSettings writes false.
        /// </summary>
        public bool ShouldShowOtherDuties
        {
            get => Preferences.Get("ShouldShowOtherDuties", true);
            set => Preferences.Set("ShouldShowOtherDuties", value);
        }

        public bool HasNotificationsPermission
        {
            get => Preferences.Get("HasNotificationsPermission", false);
            set => Preferences.Set("HasNotificationsPermission", value);
        }
        /// <summary>
        /// Falls back to true, and ResetSettings writes true, so it starts each login switched on.
        /// </summary>
        public bool SingleClkInClkOutForConsecutiveShifts
        {
            get => Preferences.Get("SingleClkInClkOutForConsecutiveShifts", true);
            set => Preferences.Set("SingleClkInClkOutForConsecutiveShifts", value);
        }
        public bool IsNoteDeleted
        {
            get => Preferences.Get("IsNoteDeleted", false);
            set => Preferences.Set("IsNoteDeleted", value);
        }
        public bool IsProfileUpdated
        {
            get => Preferences.Get("IsProfileUpdated", false);
            set => Preferences.Set("IsProfileUpdated", value);
        }
        public bool IsPhoneNumberUpdated
        {
            get => Preferences.Get("IsPhoneNumberUpdated", false);
            set => Preferences.Set("IsPhoneNumberUpdated", value);
        }
        public bool BiometricAuthenticationForiOS
        {
            get => Preferences.Get("BiometricAuthenticationForiOS", false);
            set => Preferences.Set("BiometricAuthenticationForiOS", value);
        }

        public bool FaceIdforiOSSupported
        {
            get => Preferences.Get("FaceIdforiOSSupported", false);
            set => Preferences.Set("FaceIdforiOSSupported", value);
        }

        public bool TouchIdforiOSSupported
        {
            get => Preferences.Get("TouchIdforiOSSupported", false);
            set => Preferences.Set("TouchIdforiOSSupported", value);
        }
        public bool IsBiometricsSuccessful
        {
            get => Preferences.Get("IsBiometricsSuccessful", false);
            set => Preferences.Set("IsBiometricsSuccessful", value);
        }
        public bool IsExternalAppOpened
        {
            get => Preferences.Get("IsExternalAppOpened", false);
            set => Preferences.Set("IsExternalAppOpened", value);
        }
        public bool IsOnBoardingRequesting
        {
            get => Preferences.Get("IsOnBoardingRequesting", false);
            set => Preferences.Set("IsOnBoardingRequesting", value);
        }
        public bool IsFromBioMetrics
        {
            get => Preferences.Get("IsFromBioMetrics", false);
            set => Preferences.Set("IsFromBioMetrics", value);
        }
        /// <summary>
        /// An int falling back to 0; ResetSettings writes 0. Any value an int can hold is stored as
        /// written, with no range check.
        /// </summary>
        public int ThemeMode
        {
            get => Preferences.Get("ThemeMode", 0);
            set => Preferences.Set("ThemeMode", value);
        }
        public bool IsLangSwitchFromMainPage
        {
            get => Preferences.Get("IsLangSwitchFromMainPage", false);
            set => Preferences.Set("IsLangSwitchFromMainPage", value);
        }
        /// <summary>
        /// Falls back to true and is never written by ResetSettings, so once something writes false
        /// it stays false across logouts.
        /// </summary>
        public bool IsFirstTimeRun
        {
            get => Preferences.Get("IsFirstTimeRun", true);
            set => Preferences.Set("IsFirstTimeRun", value);
        }
        public bool IsFromMenu
        {
            get => Preferences.Get("IsFromMenu", false);
            set => Preferences.Set("IsFromMenu", value);
        }
        public bool IsUserRegistered
        {
            get => Preferences.Get("IsUserRegistered", false);
            set => Preferences.Set("IsUserRegistered", value);
        }

        public bool IsUserAuthorized
        {
            get => Preferences.Get("IsUserAuthorized", false);
            set => Preferences.Set("IsUserAuthorized", value);
        }
        public bool IsUserPCIRegistered
        {
            get => Preferences.Get("IsUserPCIRegistered", false);
            set => Preferences.Set("IsUserPCIRegistered", value);
        }

        public bool PCItoAgency
        {
            get => Preferences.Get("PCItoAgency", false);
            set => Preferences.Set("PCItoAgency", value);
        }
        public bool IsUserCMAEVVIERegistered
        {
            get => Preferences.Get("IsUserCMAEVVIERegistered", false);
            set => Preferences.Set("IsUserCMAEVVIERegistered", value);
        }
        public bool IsPCIFlow
        {
            get => Preferences.Get("IsPCIFlow", false);
            set => Preferences.Set("IsPCIFlow", value);
        }
        public bool IsActivationComplete
        {
            get => Preferences.Get("IsActivationComplete", false);
            set => Preferences.Set("IsActivationComplete", value);
        }
        /// <summary>
        /// The three additional-step flags are stored independently; this class does not derive
        /// Required from the two completion flags or the reverse. ResetSettings writes false to all
        /// three.
        /// </summary>
        public bool AreAdditionalStepsRequired
        {
            get => Preferences.Get("AreAdditionalStepsRequired", false);
            set => Preferences.Set("AreAdditionalStepsRequired", value);
        }
        public bool AreAdditionalSteps1Complete
        {
            get => Preferences.Get("AreAdditionalSteps1Complete", false);
            set => Preferences.Set("AreAdditionalSteps1Complete", value);
        }

        public bool AreAdditionalSteps2Complete
        {
            get => Preferences.Get("AreAdditionalSteps2Complete", false);
            set => Preferences.Set("AreAdditionalSteps2Complete", value);
        }
        public bool IsThirdPartyPage
        {
            get => Preferences.Get("IsThirdPartyPage", false);
            set => Preferences.Set("IsThirdPartyPage", value);
        }
        /// <summary>
        /// Counts that fall back to 0 and are written back to 0 by ResetSettings along with
        /// OpenShiftsCount.
        /// </summary>
        public int ComplianceDueCount
        {
            get => Preferences.Get("ComplianceDueCount", 0);
            set => Preferences.Set("ComplianceDueCount", value);
        }
        public int OpenShiftsCount
        {
            get => Preferences.Get("OpenShiftsCount", 0);
            set => Preferences.Set("OpenShiftsCount", value);
        }
        public bool IsLocationPermissionGiven
        {
            get => Preferences.Get("IsLocationPermissionGiven", false);
            set => Preferences.Set("IsLocationPermissionGiven", value);
        }
        public bool IsCurrentLocationAvailable
        {
            get => Preferences.Get("IsCurrentLocationAvailable", false);
            set => Preferences.Set("IsCurrentLocationAvailable", value);
        }
        public bool IsSystemLocationPermissionGiven
        {
            get => Preferences.Get("IsSystemLocationPermissionGiven", false);
            set => Preferences.Set("IsSystemLocationPermissionGiven", value);
        }
        /// <summary>
        /// While the key is absent, the getter returns DateTime.UtcNow evaluated at that read, so
        /// two reads a second apart give two different times until something writes a value.
        /// ResetSettings does not write it.
        /// </summary>
        public DateTime LastActiveTime
        {
            get => Preferences.Get("LastActiveTime", DateTime.UtcNow);
            set => Preferences.Set("LastActiveTime", value);
        }

        /// <summary>
        /// SelectedTabIndex and SelectedTab are separate keys, both falling back to 0 and neither
        /// written by ResetSettings, so writing one leaves the other unchanged.
        /// </summary>
        public int SelectedTabIndex
        {
            get => Preferences.Get("SelectedTabIndex", 0);
            set => Preferences.Set("SelectedTabIndex", value);
        }

        public int SelectedTab
        {
            get => Preferences.Get("SelectedTab", 0);
            set => Preferences.Set("SelectedTab", value);
        }

        public bool IsUnScheduledVisit
        {
            get => Preferences.Get("IsUnScheduledVisit", false);
            set => Preferences.Set("IsUnScheduledVisit", value);
        }

        public bool IsPushTapped
        {
            get => Preferences.Get("IsPushTapped", false);
            set => Preferences.Set("IsPushTapped", value);
        }

        /// <summary>
        /// The eight clock-in (CIN) and clock-out (COut) signature and voice flags all fall back to
        /// false and are written false by ResetSettings.
        /// </summary>
        public bool CINPatientSignatureEnabled
        {
            get => Preferences.Get("CINPatientSignatureEnabled", false);
            set => Preferences.Set("CINPatientSignatureEnabled", value);
        }

        public bool CINRNSignatureEnabled
        {
            get => Preferences.Get("CINRNSignatureEnabled", false);
            set => Preferences.Set("CINRNSignatureEnabled", value);
        }

        public bool CINCaregiverSignatureEnabled
        {
            get => Preferences.Get("CINCaregiverSignatureEnabled", false);
            set => Preferences.Set("CINCaregiverSignatureEnabled", value);
        }

        public bool CINPatientVoiceEnabled
        {
            get => Preferences.Get("CINPatientVoiceEnabled", false);
            set => Preferences.Set("CINPatientVoiceEnabled", value);
        }

        public bool COutPatientSignatureEnabled
        {
            get => Preferences.Get("COutPatientSignatureEnabled", false);
            set => Preferences.Set("COutPatientSignatureEnabled", value);
        }

        public bool COutRNSignatureEnabled
        {
            get => Preferences.Get("COutRNSignatureEnabled", false);
            set => Preferences.Set("COutRNSignatureEnabled", value);
        }

        public bool COutCaregiverSignatureEnabled
        {
            get => Preferences.Get("COutCaregiverSignatureEnabled", false);
            set => Preferences.Set("COutCaregiverSignatureEnabled", value);
        }

        public bool COutPatientVoiceEnabled
        {
            get => Preferences.Get("COutPatientVoiceEnabled", false);
            set => Preferences.Set("COutPatientVoiceEnabled", value);
        }

        public bool PrivacyTermsRequired
        {
            get => Preferences.Get("PrivacyTermsRequired", false);
            set => Preferences.Set("PrivacyTermsRequired", value);
        }

        public bool AllowConsecutiveVisits
        {
            get => Preferences.Get("AllowConsecutiveVisits", false);
            set => Preferences.Set("AllowConsecutiveVisits", value);
        }

        public bool IsChatEnabled
        {
            get => Preferences.Get("IsChatEnabled", false);
            set => Preferences.Set("IsChatEnabled", value);
        }

        public bool AvailabilityAddAnotherTime
        {
            get => Preferences.Get("AvailabilityAddAnotherTime", false);
            set => Preferences.Set("AvailabilityAddAnotherTime", value);
        }

        public bool AvailabilityWork
        {
            get => Preferences.Get("AvailabilityWork", false);
            set => Preferences.Set("AvailabilityWork", value);
        }

        /// <summary>
        /// TotalSteps and CurrentScreenNumber are reset to 0 by ResetSettings, while TotalRequest
        /// is not written there and keeps its value.
        /// </summary>
        public int TotalSteps
        {
            get => Preferences.Get("TotalSteps", 0);
            set => Preferences.Set("TotalSteps", value);
        }

        public int TotalRequest
        {
            get => Preferences.Get("TotalRequest", 0);
            set => Preferences.Set("TotalRequest", value);
        }

        public int CurrentScreenNumber
        {
            get => Preferences.Get("CurrentScreenNumber", 0);
            set => Preferences.Set("CurrentScreenNumber", value);
        }
        public string CurrentVisitId
        {
            get => Preferences.Get("CurrentVisitId", "");
            set => Preferences.Set("CurrentVisitId", value);
        }

        public string MobileType
        {
            get => Preferences.Get("MobileType", "");
            set => Preferences.Set("MobileType", value);
        }

        /// <summary>
        /// ResetSettings clears ChatBadgeText, ChatText and EmptyBadgeCount but does not write
        /// TopicsBadgeText, so that one keeps its value across logout.
        /// </summary>
        public string ChatBadgeText
        {
            get => Preferences.Get("ChatBadgeText", "");
            set => Preferences.Set("ChatBadgeText", value);
        }
        public string TopicsBadgeText
        {
            get => Preferences.Get("TopicsBadgeText", "");
            set => Preferences.Set("TopicsBadgeText", value);
        }
        public string ChatText
        {
            get => Preferences.Get("ChatText", "");
            set => Preferences.Set("ChatText", value);
        }
        public string EmptyBadgeCount
        {
            get => Preferences.Get("EmptyBadgeCount", "");
            set => Preferences.Set("EmptyBadgeCount", value);
        }

        /// <summary>
        /// Persisted even though the name speaks of a session, so it outlasts an app restart;
        /// ResetSettings writes false to it and to TopicsListLoadedForSession.
        /// </summary>
        public bool ChatListLoadedForSession
        {
            get => Preferences.Get("ChatListLoadedForSession", false);
            set => Preferences.Set("ChatListLoadedForSession", value);
        }

        public bool TopicsListLoadedForSession
        {
            get => Preferences.Get("TopicsListLoadedForSession", false);
            set => Preferences.Set("TopicsListLoadedForSession", value);
        }

        public bool EnableAwakeNotificationForMidNightShifts
        {
            get => Preferences.Get("EnableAwakeNotificationForMidNightShifts", false);
            set => Preferences.Set("EnableAwakeNotificationForMidNightShifts", value);
        }
        public bool AllowCaregiverVisitTimeCorrection
        {
            get => Preferences.Get("AllowCaregiverVisitTimeCorrection", false);
            set => Preferences.Set("AllowCaregiverVisitTimeCorrection", value);
        }
        public bool AllowCaregiverVisitTimeCorrectionWithoutEVV
        {
            get => Preferences.Get("AllowCaregiverVisitTimeCorrectionWithoutEVV", false);
            set => Preferences.Set("AllowCaregiverVisitTimeCorrectionWithoutEVV", value);
        }

        public bool IsPhoneBannerClosed
        {
            get => Preferences.Get("IsPhoneBannerClosed", false);
            set => Preferences.Set("IsPhoneBannerClosed", value);
        }
        public bool IsViewOrEdit
        {
            get => Preferences.Get("IsViewOrEdit", false);
            set => Preferences.Set("IsViewOrEdit", value);
        }
        public bool IsClockInDoneByIVR
        {
            get => Preferences.Get("IsClockInDoneByIVR", false);
            set => Preferences.Set("IsClockInDoneByIVR", value);
        }
        /// <summary>
        /// Keyed by nameof, like ChatUserName and ChatPassword below, so the stored key is exactly
        /// the property name and changes if the property is renamed.
        /// </summary>
        public string CaregiverName
        {
            get => Preferences.Get(nameof(CaregiverName), string.Empty);
            set => Preferences.Set(nameof(CaregiverName), value);
        }
        public string ChatUserName
        {
            get => Preferences.Get(nameof(ChatUserName), string.Empty);
            set => Preferences.Set(nameof(ChatUserName), value);
        }
        /// <summary>
        /// Goes through secure storage under the key ChatPassword; ResetSettings writes
        /// string.Empty here, which leaves an empty secure entry.
        /// </summary>
        public string ChatPassword
        {
            get => GetSecure(nameof(ChatPassword));
            set => SetSecure(nameof(ChatPassword), value);
        }
        /// <summary>
        /// Falls back to the current UTC time when absent. ResetSettings writes DateTime.UtcNow, so
        /// after logout the stored value is the moment of the reset rather than an absent key.
        /// </summary>
        public DateTime LastScheduleSyncTime
        {
            get => Preferences.Get("LastScheduleSyncTime", DateTime.UtcNow);
            set => Preferences.Set("LastScheduleSyncTime", value);
        }
        public string SelectedOfficeTimeZone
        {
            get => Preferences.Get("SelectedOfficeTimeZone", string.Empty);
            set => Preferences.Set("SelectedOfficeTimeZone", value);
        }
        public string GlobalPOCHeaderID
        {
            get => Preferences.Get("GlobalPOCHeaderID", string.Empty);
            set => Preferences.Set("GlobalPOCHeaderID", value);
        }
        public bool AllowQuickShiftDuplication
        {
            get => Preferences.Get("AllowQuickShiftDuplication", true);
            set => Preferences.Set("AllowQuickShiftDuplication", value);
        }

        /// <summary>
        /// Falls back to true, but ResetSettings writes false, so after a logout it reads false
        /// rather than the install-time fallback.
        /// </summary>
        public bool IsOfflineDataPushed
        {
            get => Preferences.Get("IsOfflineDataPushed", true);
            set => Preferences.Set("IsOfflineDataPushed", value);
        }
        public string CurrentOpenAccordian
        {
            get => Preferences.Get("CurrentOpenAccordian", string.Empty);
            set => Preferences.Set("CurrentOpenAccordian", value);
        }
        public string PushData
        {
            get => Preferences.Get("PushData", string.Empty);
            set => Preferences.Set("PushData", value);
        }

        public bool IsAppRunning
        {
            get => Preferences.Get("IsAppRunning", false);
            set => Preferences.Set("IsAppRunning", value);
        }
        public string TappedPushEventType
        {
            get => Preferences.Get("TappedPushEventType", string.Empty);
            set => Preferences.Set("TappedPushEventType", value);
        }
        public string PatientLatitude
        {
            get => Preferences.Get("PatientLatitude", string.Empty);
            set => Preferences.Set("PatientLatitude", value);
        }
        public string PatientLongitude
        {
            get => Preferences.Get("PatientLongitude", string.Empty);
            set => Preferences.Set("PatientLongitude", value);
        }
        /// <summary>
        /// Falls back to 24, and ResetSettings writes 24, so a reset and a fresh install agree.
        /// </summary>
        public int PocModificationHours
        {
            get => Preferences.Get("PocModificationHours", 24);
            set => Preferences.Set("PocModificationHours", value);
        }

        public bool IsCountdownTimer
        {
            get => Preferences.Get("IsCountdownTimer", false);
            set => Preferences.Set("IsCountdownTimer", value);
        }
        public bool IsTimerTurnedOnAndKilled
        {
            get => Preferences.Get("IsTimerTurnedOnAndKilled", false);
            set => Preferences.Set("IsTimerTurnedOnAndKilled", value);
        }
        /// <summary>
        /// The running and total timer values are whole seconds in an int; a stored 5400 means 90
        /// minutes. The class only stores them and does no counting.
        /// </summary>
        public int CurrentTimerRunningSeconds
        {
            get => Preferences.Get("CurrentTimerRunningSeconds", 0);
            set => Preferences.Set("CurrentTimerRunningSeconds", value);
        }
        public int TotalTimeRunningSeconds
        {
            get => Preferences.Get("TotalTimeRunningSeconds", 0);
            set => Preferences.Set("TotalTimeRunningSeconds", value);
        }
        public string CurrentSystemTimer
        {
            get => Preferences.Get("CurrentSystemTimer", string.Empty);
            set => Preferences.Set("CurrentSystemTimer", value);
        }
        /// <summary>
        /// The fallback here is DateTime.Now, local time, while LastActiveTime and
        /// LastScheduleSyncTime fall back to UtcNow; code comparing these values has to account for
        /// the different time kinds.
        /// </summary>
        public DateTime SystemTimeAtStartingTimer
        {
            get => Preferences.Get("SystemTimeAtStartingTimer", DateTime.Now);
            set => Preferences.Set("SystemTimeAtStartingTimer", value);
        }
        public bool TimerRunningStatus
        {
            get => Preferences.Get("TimerRunningStatus", false);
            set => Preferences.Set("TimerRunningStatus", value);
        }
        public int ScheduledTimeInSeconds
        {
            get => Preferences.Get("ScheduledTimeInSeconds", 0);
            set => Preferences.Set("ScheduledTimeInSeconds", value);
        }
        public bool IsNotificationDisplaying
        {
            get => Preferences.Get("IsNotificationDisplaying", false);
            set => Preferences.Set("IsNotificationDisplaying", value);
        }
        public bool IsAndroidNotificationOn
        {
            get => Preferences.Get("IsAndroidNotificationOn", false);
            set => Preferences.Set("IsAndroidNotificationOn", value);
        }
        public bool IsiOSNotificationOn
        {
            get => Preferences.Get("IsiOSNotificationOn", false);
            set => Preferences.Set("IsiOSNotificationOn", value);
        }
        public bool IsLoggedOut
        {
            get => Preferences.Get("IsLoggedOut", false);
            set => Preferences.Set("IsLoggedOut", value);
        }
        public bool IsSharedCareEnabled
        {
            get => Preferences.Get("IsSharedCareEnabled", false);
            set => Preferences.Set("IsSharedCareEnabled", value);
        }
        public string VoicerecordaudioUrl
        {
            get => Preferences.Get("VoicerecordaudioUrl", string.Empty);
            set => Preferences.Set("VoicerecordaudioUrl", value);
        }
        public bool ShouldShowClockOutSuccessToast
        {
            get => Preferences.Get("ShouldShowClockOutSuccessToast", false);
            set => Preferences.Set("ShouldShowClockOutSuccessToast", value);
        }
        public bool IsOfflinePushStarted
        {
            get => Preferences.Get("IsOfflinePushStarted", false);
            set => Preferences.Set("IsOfflinePushStarted", value);
        }

        public bool ClockOutEdited
        {
            get => Preferences.Get("ClockOutEdited", false);
            set => Preferences.Set("ClockOutEdited", value);
        }

        public bool ClockInEdited
        {
            get => Preferences.Get("ClockInEdited", false);
            set => Preferences.Set("ClockInEdited", value);
        }

        public bool ShowOtherDutiesForNotAssignedPOC
        {
            get => Preferences.Get("ShowOtherDutiesForNotAssignedPOC", false);
            set => Preferences.Set("ShowOtherDutiesForNotAssignedPOC", value);
        }
        public bool IsLoginComplete
        {
            get => Preferences.Get("IsLoginComplete", false);
            set => Preferences.Set("IsLoginComplete", value);
        }
        public bool ShouldAllowMidNightSD
        {
            get => Preferences.Get("ShouldAllowMidNightSD", false);
            set => Preferences.Set("ShouldAllowMidNightSD", value);
        }
        public bool HideProfileData
        {
            get => Preferences.Get("HideProfileData", false);
            set => Preferences.Set("HideProfileData", value);
        }
        public string AvailabilityTitle
        {
            get => Preferences.Get("AvailabilityTitle", "");
            set => Preferences.Set("AvailabilityTitle", value);
        }
        /// <summary>
        /// This and the related model properties below are in-memory only and start null;
        /// ResetSettings does not touch them, so they keep their values until reassigned or the
        /// process ends.
        /// </summary>
        public ServiceCodesModel SelectedServiceCode { get; set; }

        public Address CurrentPatientLocation { get; set; }
        public Provider CurrentProvider { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until assigned; readers have to handle null.
        /// </summary>
        public List<UnlinkedAgencies> UnlinkedAgencies { get; set; }
        public ScheduledVisit GlobalUnscheduleVisit { get; set; }
        /// <summary>
        /// Stored as one string, so any list structure inside it is encoded and decoded by the code
        /// that reads and writes it.
        /// </summary>
        public string TimeZoneInfoList
        {
            get => Preferences.Get("TimeZoneInfoList", string.Empty);
            set => Preferences.Set("TimeZoneInfoList", value);
        }
        public string OpenfireEnvironmentURL
        {
            get => Preferences.Get("OpenfireEnvironmentURL", string.Empty);
            set => Preferences.Set("OpenfireEnvironmentURL", value);
        }
        public ServiceCodesModel SelectedServiceCodeForSD { get; set; }
        public ConsumerEnrollmentIdModel SelectedEnrollmentIdForSD { get; set; }
        public string SelectedDeliveryLocation
        {
            get => Preferences.Get("SelectedDeliveryLocation", string.Empty);
            set => Preferences.Set("SelectedDeliveryLocation", value);
        }
        public string VisitSkillType
        {
            get => Preferences.Get("VisitSkillType", string.Empty);
            set => Preferences.Set("VisitSkillType", value);
        }
        public string UniqueMobileType
        {
            get => Preferences.Get("UniqueMobileType", "");
            set => Preferences.Set("UniqueMobileType", value);
        }
        public ScheduledVisit TempScheduledVisit { get; set; }
        public bool IsNavigatedFromPOC
        {
            get => Preferences.Get("IsNavigatedFromPOC", false);
            set => Preferences.Set("IsNavigatedFromPOC", value);
        }
        public bool IsNavigatedFromVisitSearch
        {
            get => Preferences.Get("IsNavigatedFromVisitSearch", false);
            set => Preferences.Set("IsNavigatedFromVisitSearch", value);
        }
        public bool IsApplicationActive
        {
            get => Preferences.Get("IsApplicationActive", false);
            set => Preferences.Set("IsApplicationActive", value);
        }
        public ScheduledVisit ScheduledVisitModel { get; set; }
        public Schedule ScheduleModel { get; set; }

        /// <summary>
        /// A public field initialized on construction, so it is never null unless code assigns
        /// null. ResetSettings replaces it with a new object instead of clearing it, so anything
        /// still holding the old reference keeps the old data.
        /// </summary>
        public VisitListModel visitListModel = new VisitListModel();

        /// <summary>
        /// Starts as an empty list per instance and is not reset by ResetSettings, so entries added
        /// before logout remain on the same instance.
        /// </summary>
        public List<Schedule> SchedulesRef { get; set; } = new List<Schedule>();

        public List<POCtask> SelectedPOCList { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned; this is why ResetSettings checks it
        /// for null before clearing.
        /// </summary>
        public ObservableCollection<PatientsDataModel> PatientListData { get; set; }

        /// <summary>
        /// In-memory flags that start true on each new instance and that ResetSettings sets back to
        /// true; after a restart they read true whatever was set before.
        /// </summary>
        public bool IsSkipedConfiramtion { get; set; } = true;
        public bool IsClockoutOnTime { get; set; } = true;

        /// <summary>
        /// Quarter-hour choices held as strings. The array is a public field, so an element changed
        /// by any code changes what every reader of this instance sees.
        /// </summary>
        public string[] DurationMinutes = new string[] { "0", "15", "30", "45" };
        /// <summary>
        /// Ordered Sunday first, the same order as the DayOfWeek enum, so
        /// DaysOfWeek[(int)DayOfWeek.Monday] yields "Monday".
        /// </summary>
        public string[] DaysOfWeek = new string[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };

        /// <summary>
        /// Captured once when the instance is constructed; for Instance that is the first use of
        /// the type, so the value does not move to the next day at midnight unless something
        /// reassigns it.
        /// </summary>
        public DateTime RestrictedDate { get; set; } = DateTime.Today;
        /// <summary>
        /// RestrictedFromTime is one second before midnight, RestrictedFromTime2 is midnight, and
        /// RestrictedToTime is 06:00. ResetSettings writes none of the restricted values, so
        /// anything assigned to them lasts for the instance's life.
        /// </summary>
        public TimeSpan RestrictedFromTime { get; set; } = new TimeSpan(23, 59, 59);
        public TimeSpan RestrictedFromTime2 { get; set; } = new TimeSpan(0, 0, 0);
        public TimeSpan RestrictedToTime { get; set; } = new TimeSpan(6, 0, 0);

        /// <summary>
        /// Returns stored values and in-memory state to their logged-out form. Some keys are left
        /// untouched, including locale, language names, device ids, timer fields, the chat user name
        /// and several others, so those survive logout.
        /// </summary>
        public void ResetSettings()
        {
            // Each assignment below is a separate storage write, including three blocking secure
            // writes. An exception from any of them leaves the try block and is discarded, so the
            // assignments after it are skipped and keep their previous values without the caller
            // being told.
            try
            {
                // The writes below create or overwrite each key, so afterwards getters return
                // these written values even where they differ from the getter's own fallback, as
                // with IsPrivacyTermsAccepted or IsOfflineDataPushed.
                IsClockoutOnTime = true;
                IsSkipedConfiramtion = true;
                // The same text as the getter's fallback, so after a reset the language list reads
                // exactly as on a fresh install.
                LanguagesToShow = "1,2,3,4,5,6,7,8,9,10,11,12";
                SelectedThemeId = 1;
                IsRTLLanguage = 1;
                SegmentSelectedValue = "";
                HelpPageNumber = "";
                CurrentPage = "";

                PatientLatitude = "";
                PatientLongitude = "";
                // Writing Guid.Empty stores its text, which the getter parses back to Guid.Empty,
                // the same result as an absent key.
                AppUserId = Guid.Empty;
                PlayerId = Guid.Empty;
                DeviceType = "";
                IsLoggingEnabled = false;
                LoginAttempts = 11;
                IsBiometricEnabledForAgency = false;
                AllowTwoFactorAuthentication = false;
                PrivacyTermsRequired = false;
                AllowCommunityVisit = false;
                IsTermsEnabledForAgency = false;
                IsLiveApiEnabled = true;
                // Writes the enum member's name, matching the getter's fallback, so the
                // environment reads the same after a reset as on a fresh install.
                LiveEnvironment = LiveEnvironments.Production.ToString();
                IsUserLoggedIn = false;
                IsForMobileDeviceFlow = false;
                EnableServiceSelection = false;
                EnablePOCForUnschedule = false;
                EnablePatientConfirmationOfSvcReceived = false;
                ALTEVVWorkFlow = false;
                IsGPSEnabled = false;
                GPSToleranceRange = "";
                VerificationOrder = "";
                PrivacyTermsUrl = "";
                IsSecurityTokenEnabled = false;
                ShouldShowLogin = false;
                ShouldShowTopics = true;
                IsMockFlow = false;
                MockPhoneNumber = "";
                TempEmail = "";
                PatientName = "";
                PatientId = "";
                SourceSystem = "";
                IsBiometricsSet = false;
                IsFromNewVisit = false;
                ScheduledEndTimeForPopup = "";
                ShouldExecuteCout = true;
                IsFromPatientNotInList = false;
                IsDeviceBiometricsSupported = false;
                IsFaceBiometricConfigured = false;
                IsTouchBiometricConfigured = false;
                IsLoginRequestingBiometrics = false;
                IsPasswordChanged = false;
                IsFeedbackSubmitted = false;
                ShouldShowOtherDuties = true;
                SingleClkInClkOutForConsecutiveShifts = true;
                IsNoteDeleted = false;
                IsProfileUpdated = false;
                IsPhoneNumberUpdated = false;
                BiometricAuthenticationForiOS = false;
                PCItoAgency = false;
                FaceIdforiOSSupported = false;
                TouchIdforiOSSupported = false;
                IsBiometricsSuccessful = false;
                IsExternalAppOpened = false;
                OneTimePrivacyTermsShow = false;
                IsOnBoardingRequesting = false;
                IsFromBioMetrics = false;
                ThemeMode = 0;
                IsLangSwitchFromMainPage = false;
                IsFromMenu = false;
                IsUserRegistered = false;
                IsUserAuthorized = false;
                IsUserPCIRegistered = false;
                IsUserCMAEVVIERegistered = false;
                HasNotificationsPermission = false;
                IsPCIFlow = false;
                IsActivationComplete = false;
                IsPrivacyTermsAccepted = false;
                AreAdditionalStepsRequired = false;
                AreAdditionalSteps1Complete = false;
                AreAdditionalSteps2Complete = false;
                IsThirdPartyPage = false;
                ComplianceDueCount = 0;
                OpenShiftsCount = 0;
                IsLocationPermissionGiven = false;
                IsUnScheduledVisit = false;
                IsPushTapped = false;
                CINPatientSignatureEnabled = false;
                CINRNSignatureEnabled = false;
                CINCaregiverSignatureEnabled = false;
                CINPatientVoiceEnabled = false;
                COutPatientSignatureEnabled = false;
                COutRNSignatureEnabled = false;
                COutCaregiverSignatureEnabled = false;
                COutPatientVoiceEnabled = false;
                IsPhoneBannerClosed = false;
                TotalSteps = 0;
                CurrentScreenNumber = 0;
                CurrentVisitId = "";
                MobileType = "";
                ChatBadgeText = "";
                ChatText = "";
                EmptyBadgeCount = "";
                ChatListLoadedForSession = false;
                TopicsListLoadedForSession = false;
                PatientNotInListCount = 1;
                CaregiverName = string.Empty;
                // Goes through SetSecure, so this line blocks on secure storage and can throw; if
                // it does, everything after it in the list is skipped.
                ChatPassword = string.Empty;
                OtherDutiesisSaved = false;
                IsClockInDoneByIVR = false;
                CurrentInProgressVisits = 0;
                CurrentInProgressShift = 0;
                LocalPushTapped = false;
                ShouldNavigateFromPush = false;
                // Stores the reset moment itself, so a later read returns that instant rather than
                // a fresh UtcNow on each call.
                LastScheduleSyncTime = DateTime.UtcNow;
                IDPToken = "";
                ResetPasswordEmail = "";
                NotificationFrequency = "";
                NotificationName = "";
                NotificationHtmlLink = "";
                CurrentOpenAccordian = "";
                IsAppRunning = false;
                PushData = "";
                // Blocking secure write like ChatPassword above; it also removes any plain
                // Preferences entry named Password.
                Password = "";
                IsLoggedOut = false;
                ShowOtherDuties = false;
                CaregiverCode = "";
                SignedUpEmail = "";
                PatientKeyword = "";
                // The third secure write in the reset; like the others, it leaves an empty secure
                // entry rather than deleting the key.
                SignedUpPassword = "";
                TappedPushEventType = "";
                PocModificationHours = 24;
                IsSharedCareEnabled = false;
                SelectedDeliveryLocation = "";
                VisitSkillType = "";
                ShouldReloadScheduleData = false;
                EnableCGCompliance = true;
                OpenCasesView = true;
                IsNavigatedFromPOC = false;
                IsEmailLoggedIn = false;
                EnableAwakeNotificationForMidNightShifts = false;
                AllowConsecutiveVisits = false;
                ShouldShowTimeSheetRequired = false;
                VoicerecordaudioUrl = "";
                IsDebugMode = false;
                IsOfflineDataPushed = false;
                ShouldShowClockOutSuccessToast = false;
                ShouldShowCLockInToast = false;
                IsOfflinePushStarted = false;
                ClockOutEdited = false;
                ClockInEdited = false;
                CaptureRefusedDutyReasonCode = false;
                IsUserLoggedInFromLogin = false;
                OpenfireEnvironmentURL = "";
                GlobalUserId = "";
                ShowOtherDutiesForNotAssignedPOC = false;
                IsLoginComplete = false;
                HideProfileData = false;
                IsNavigatedFromVisitSearch = false;
                IsFirstForgotPassword = false;
                ShouldExecuteCoutForMulitpleVisits = true;
                SignedupEmailForLogin = "";
                SelectedGlobalOfficeId = "";
                SelectedGlobalProviderId = "";
                GlobalCaregiverId = "";
                // Cleared in place rather than replaced, so the same collection object stays
                // attached to anything bound to it; Clear on an ObservableCollection raises a
                // CollectionChanged reset notification.
                if (PatientListData != null)
                    PatientListData.Clear();
                IsApplicationActive = false;
                // Replaced rather than cleared, in contrast to PatientListData above: references
                // taken to the earlier object before the reset still point at it and its data.
                visitListModel = new VisitListModel();
            }
            catch (Exception)
            {

            }
        }
    }
}
