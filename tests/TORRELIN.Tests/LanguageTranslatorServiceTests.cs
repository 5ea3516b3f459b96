/*
 * Tests the language translator singleton against the shared test API server by pointing its token
 * and translation URLs at that server, or at a port where nothing listens, and then checking
 * detection and translation. Both URLs are process-wide settings, so each test sets them before it
 * touches the singleton.
 */
using System;
using TORRELIN.Core;
using TORRELIN.Data.Helpers;
using Xunit;

namespace TORRELIN.Tests
{
    [Collection("ApiServer")]
    public class LanguageTranslatorServiceTests
    {
        readonly ApiServer server;

        public LanguageTranslatorServiceTests(ApiServer server)
        {
            this.server = server;
        }

        [Fact]
        public void DetectsEnglishAndTranslatesItToSpanish()
        {
            Settings.Instance.TranslatorTokenUrl = server.BaseUrl + "sts/v1.0/issueToken";
            Settings.Instance.TranslatorUrl = server.BaseUrl + "v2/Http.svc/";
            var translator = LanguageTranslatorService.Instance;

            string language = translator.DetectLanguage("Hello, the doctor is happy now");

            Assert.Equal("en", language);
            Assert.Equal("hola, el médico está feliz ahora", translator.Translate("Hello, the doctor is happy now", language, "es"));
        }

        [Fact]
        public void DetectLanguageThrowsWhenNoTokenServiceListens()
        {
            // FreePort gives a port with no listener, so fetching the token fails and
            // DetectLanguage is expected to throw.
            Settings.Instance.TranslatorTokenUrl = "http://127.0.0.1:" + ApiServer.FreePort() + "/sts/v1.0/issueToken";
            Settings.Instance.TranslatorUrl = server.BaseUrl + "v2/Http.svc/";

            Assert.ThrowsAny<Exception>(() => LanguageTranslatorService.Instance.DetectLanguage("Hello"));
        }
    }
}
