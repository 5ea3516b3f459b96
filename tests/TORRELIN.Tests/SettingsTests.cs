/*
 * Checks that values written on the shared Settings.Instance are stored, so that a newly built
 * Settings reads them back. It also checks that the three passwords read back but do not appear in
 * preferences.json, and what ResetSettings restores. The tests write to the shared Instance, so
 * values carry over between tests unless they are put back.
 */
using System;
using System.IO;
using TORRELIN.Data.Helpers;
using Xamarin.Essentials;
using Xunit;

namespace TORRELIN.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void AValueSetOnInstanceIsReadByANewSettingsObject()
        {
            string agency = "Agency " + Guid.NewGuid();
            Settings.Instance.Agency = agency;
            Settings.Instance.LastScheduleSyncTime = new DateTime(2026, 12, 1, 8, 30, 0, DateTimeKind.Utc);

            // A separate object sees these values only if they were stored, not just held on
            // Instance.
            var settings = new Settings();

            Assert.Equal(agency, settings.Agency);
            Assert.Equal(new DateTime(2026, 12, 1, 8, 30, 0, DateTimeKind.Utc), settings.LastScheduleSyncTime);
        }

        [Fact]
        public void PasswordsAreReadBackButKeptOutOfThePreferencesFile()
        {
            string secret = "secret-" + Guid.NewGuid();
            Settings.Instance.Password = secret + "-login";
            Settings.Instance.SignedUpPassword = secret + "-signup";
            Settings.Instance.ChatPassword = secret + "-chat";

            var settings = new Settings();

            Assert.Equal(secret + "-login", settings.Password);
            Assert.Equal(secret + "-signup", settings.SignedUpPassword);
            Assert.Equal(secret + "-chat", settings.ChatPassword);
            // The file is read as raw text, so the check fails if any of the three passwords,
            // which all share the secret, was written there as plain text.
            Assert.DoesNotContain(secret, File.ReadAllText(Path.Combine(FileSystem.AppDataDirectory, "preferences.json")));
        }

        [Fact]
        public void ResetSettingsGivesTheLoggedOutValuesAndKeepsTheLocale()
        {
            var settings = Settings.Instance;
            settings.SelectedLocale = "es-ES";
            settings.LoginAttempts = 2;
            // LiveEnvironment holds the enum name as text, and the reset turns it back to
            // Production.
            settings.LiveEnvironment = LiveEnvironments.QA.ToString();
            settings.AppUserId = Guid.NewGuid();
            settings.GlobalCaregiverId = "caregiver-7";
            settings.ChatPassword = "chat-secret";

            settings.ResetSettings();

            Assert.Equal(11, settings.LoginAttempts);
            Assert.Equal("Production", settings.LiveEnvironment);
            Assert.Equal(Guid.Empty, settings.AppUserId);
            Assert.Equal("", settings.GlobalCaregiverId);
            Assert.Equal("", settings.ChatPassword);
            Assert.Equal("es-ES", settings.SelectedLocale);
            // Puts the locale back to en-US, because ResetSettings keeps it and later tests share
            // Instance.
            settings.SelectedLocale = "en-US";
        }
    }
}
