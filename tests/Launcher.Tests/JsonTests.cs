/*
 * Tests the SimpleJSON serializers of generated message types. It covers writing a type to text
 * and reading it back, and how Deserialize treats missing and null keys. It also checks which key
 * names appear on the wire and how Json<T> reads nested objects, arrays and a null array into its
 * Data.
 */
using System.Linq;
using SimpleJSON;
using Valrorix.Dravorio;
using Valrorix.Dravorio.Generated;
using Xunit;

namespace Launcher.Tests
{
    public class JsonTests
    {
        [Fact]
        public void SettingsData_RoundTripsThroughText_WithEnumByName()
        {
            var settings = new UnitySettingsData
            {
                MusicVolume = 1, SoundVolume = 2, MusicMuted = true, SoundMuted = true, SoundMutedState = 3,
                ShowNames = true, Height = 600, Width = 800, IsFullscreen = true,
                FullScreenMode = UnitySettingsData.FullScreenModeEnum.Windowed, Locale = "ru_RU",
                SnowAnimation = true, MapZoom = 4, CityZoom = 5, PreloaderBackgroundLinkage = "bg"
            };

            // Serialize returns a SimpleJSON node. ToString gives the text, which JSON.Parse turns
            // back into a node for Deserialize on a fresh instance.
            string text = settings.Serialize(new JsonSerializer()).ToString();
            var back = new UnitySettingsData();
            back.Deserialize(new JsonDeserializer(), JSON.Parse(text));

            // The key is camelCase, and the enum is written by its name, not its number.
            Assert.Contains("\"fullScreenMode\":\"Windowed\"", text);
            // back is a separate instance, so this holds only if UnitySettingsData equality
            // compares field values.
            Assert.Equal(settings, back);
        }

        [Fact]
        public void Deserialize_LeavesFieldsOfMissingKeys_AndReadsNullAsNull()
        {
            var settings = new UnitySettingsData { Width = 800, Height = 1, Locale = "ru_RU", PreloaderBackgroundLinkage = "bg" };

            // width and locale are absent from the text, height is present, and
            // preloaderBackgroundLinkage is an explicit null.
            settings.Deserialize(new JsonDeserializer(), JSON.Parse("{\"height\":600,\"preloaderBackgroundLinkage\":null}"));

            Assert.Equal(600u, settings.Height);
            // Absent keys leave the earlier values untouched; the 600u above keeps the uint type
            // for Height's comparison.
            Assert.Equal(800u, settings.Width);
            Assert.Equal("ru_RU", settings.Locale);
            // An explicit JSON null overwrites "bg" with null instead of being skipped.
            Assert.Null(settings.PreloaderBackgroundLinkage);
        }

        [Fact]
        public void TokenEmailRequest_UsesWireKeys()
        {
            var request = new MobileGetTokenEmailRequest { Email = "a@b.c", Password = "pw", Current_entry_point = "site", Locale = "en_US" };

            // The node is parsed back from text so the assertions read the keys as they appear on
            // the wire: each property name in lower case, with underscores kept.
            JSONNode node = JSON.Parse(request.Serialize(new JsonSerializer()).ToString());

            Assert.Equal("a@b.c", node["email"].Value);
            Assert.Equal("pw", node["password"].Value);
            Assert.Equal("site", node["current_entry_point"].Value);
            Assert.Equal("en_US", node["locale"].Value);
        }

        [Fact]
        public void TokenResponse_ReadsNestedTether()
        {
            // Json<T> parses the text and exposes the result as Data; the nested tether object
            // fills Tether.
            var data = new Json<MobileGetTokenResponse>(
                "{\"tether\":{\"suid\":\"site:1\",\"token\":\"t\",\"user_name\":\"Bob\",\"user_avatar\":\"\"},\"currency\":\"USD\",\"country\":\"US\"}").Data;

            Assert.Equal("site:1", data.Tether.Suid);
            Assert.Equal("t", data.Tether.Token);
            Assert.Equal("Bob", data.Tether.User_name);
            Assert.Equal("USD", data.Currency);
            Assert.Equal("US", data.Country);
        }

        [Theory]
        [InlineData("[{\"suid\":\"site:1\",\"token\":\"a\"},{\"suid\":\"fb:2\",\"token\":\"b\"}]", "site:1 a,fb:2 b")]
        [InlineData("null", null)]
        public void TethersResponse_ReadsArrayOrNull(string tethers, string expected)
        {
            var data = new Json<MobileGetTethersResponse>("{\"tethers\":" + tethers + "}").Data;

            // A null array must stay null, not become empty. Otherwise each tether is shown as
            // suid, a space and token, joined by commas in array order.
            Assert.Equal(expected, data.Tethers == null ? null : string.Join(",", data.Tethers.Select(t => t.Suid + " " + t.Token)));
        }

        [Fact]
        public void WebConfigText_ReadsIntoUnityConfig()
        {
            var config = new Json<UnityConfig>(
                "{\"hubUrl\":\"http://127.0.0.1:8080/hub/\",\"hubEncryptKey\":\"key\",\"versionConfigUrl\":\"http://127.0.0.1:8080/v.json\",\"fbAuthUrl\":\"http://127.0.0.1:8080/fb\"}").Data;

            Assert.Equal("http://127.0.0.1:8080/hub/", config.HubUrl);
            Assert.Equal("key", config.HubEncryptKey);
            Assert.Equal("http://127.0.0.1:8080/v.json", config.VersionConfigUrl);
            Assert.Equal("http://127.0.0.1:8080/fb", config.FbAuthUrl);
        }
    }
}
