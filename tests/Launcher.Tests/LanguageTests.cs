/*
 * Tests the localization layer. GetText loads a language's JSON file and looks up keys. Translator
 * holds the current language as static state, and a cast of a LionKeys value to string follows
 * that state. Tests that call SetLanguage change this shared state for the tests that run after
 * them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Launcher.Framework;
using Xunit;

namespace Launcher.Tests
{
    public class LanguageTests
    {
        private static GetText Load(LocaleType locale)
        {
            var texts = new GetText();
            // The files sit in a Lion folder next to the test binaries and are named after the
            // enum value, such as en_US.json.
            texts.Load(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lion", locale + ".json")));
            return texts;
        }

        [Fact]
        public void Translate_FollowsSetLanguage()
        {
            Translator.SetLanguage(LocaleType.en_US, Load(LocaleType.en_US));
            string english = Translator.Translate("MainButtonPlay");
            Assert.Equal("Play", english);
            Assert.Equal(english, (string) LionKeys.MainButtonPlay);

            Translator.SetLanguage(LocaleType.ru_RU, Load(LocaleType.ru_RU));
            Assert.Equal("Играть", Translator.Translate("MainButtonPlay"));
            Assert.Equal("Играть", (string) LionKeys.MainButtonPlay);
            Assert.Equal(LocaleType.ru_RU, Translator.GetLanguage());
        }

        [Fact]
        public void GetValue_ReplacesPlaceholder_AndFallsBackToKey()
        {
            GetText texts = Load(LocaleType.en_US);

            string sent = texts.GetValue("ForgotTextInfoWereSent", "%email%", "a@b.c");

            Assert.Contains("a@b.c", sent);
            Assert.DoesNotContain("%email%", sent);
            // A missing key comes back as the key itself, even from a GetText that never loaded a
            // file.
            Assert.Equal("NoSuchKey", texts.GetValue("NoSuchKey"));
            Assert.Equal("NoSuchKey", new GetText().GetValue("NoSuchKey"));
        }

        [Fact]
        public void EveryLionKey_HasTextInEveryLanguage()
        {
            string[] keys = typeof(LionKeys).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(LionKey))
                .Select(f => ((LionKey) f.GetValue(null)).Key)
                .ToArray();
            // Guards against the reflection finding no LionKey fields, which would let the loop
            // below pass without checking anything.
            Assert.NotEmpty(keys);

            foreach (LocaleType locale in Translator.AvailableLanguages)
            {
                GetText texts = Load(locale);
                // A key counts as missing when the lookup falls back to the key itself or the
                // stored text is empty.
                string[] missing = keys.Where(k => texts.GetValue(k) == k || texts.GetValue(k) == "").ToArray();
                Assert.True(missing.Length == 0, locale + " lacks " + string.Join(", ", missing));
            }
        }
    }
}
