/*
 * Tests how Player takes login data from token responses and stored user data. It also covers how
 * Player keeps tethers, picks one by entry point and derives the entry point from the suid prefix.
 * RefusedWriteCommand is registered for WriteUserData, so the saves a Player triggers are counted
 * and refused instead of run.
 */
using Launcher.Dravorio;
using Launcher.Framework;
using Valrorix.Dravorio.Generated;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// Takes the place of saving the session: counts the saves and refuses each one.
    /// </summary>
    public class RefusedWriteCommand : LocalCommand<WriteUserData>
    {
        /// <summary>
        /// Static so the test can read it without reaching the instances the Factory creates; the
        /// test resets it to 0 before each use.
        /// </summary>
        public static int Count;

        protected override bool HandleCheck()
        {
            // Returning false refuses the save; the counter records every attempt.
            Count++;
            return false;
        }

        protected override bool HandleInit(ref WriteUserData data)
        {
            return true;
        }

        protected override void HandleExecute()
        {
        }
    }

    public class PlayerTests
    {
        private static Player LoggedIn(string suid, string token = "t", string currency = "USD")
        {
            var response = new MobileGetTokenResponse
            {
                Tether = new MobileTether { Suid = suid, Token = token, User_name = "Bob" },
                Currency = currency
            };
            var player = new Player();
            // Parse takes the response by ref, so it needs a local variable rather than an inline
            // object.
            player.Parse(ref response);
            return player;
        }

        [Fact]
        public void ParseTokenResponse_LogsIn()
        {
            Assert.False(new Player().IsLoggedIn);

            Player player = LoggedIn("site:1");

            Assert.True(player.IsLoggedIn);
            Assert.Equal("site:1", player.Suid);
            Assert.Equal("t", player.Token);
            Assert.Equal("Bob", player.Name);
            Assert.Equal("USD", player.Currency);
        }

        [Fact]
        public void ParseUserData_KeepsCurrency_AndEmptyTokenIsLoggedOut()
        {
            Player player = LoggedIn("site:1");
            var userData = new UnityUserData { Suid = "fb:7", Token = "", Name = "Ann" };

            player.Parse(ref userData);

            // This UnityUserData sets no currency, and the earlier USD stays.
            Assert.Equal("USD", player.Currency);
            Assert.Equal("fb:7", player.Suid);
            Assert.Equal("Ann", player.Name);
            // An empty token counts as logged out even though a suid and a name are set.
            Assert.False(player.IsLoggedIn);
        }

        [Fact]
        public void AddTether_KeepsOneOfEqualTethers()
        {
            // The registration follows Init, so this test's saves reach the counting command.
            Commander.Init();
            Commander.RegisterCommand<WriteUserData>(new Factory<RefusedWriteCommand>());
            RefusedWriteCommand.Count = 0;
            var player = new Player();

            player.AddTether(new MobileTether { Suid = "site:5", Token = "a" });
            player.AddTether(new MobileTether { Suid = "site:5", Token = "a" });
            player.AddTether(new MobileTether { Suid = "fb:2", Token = "b" });

            // Every save is refused, so SetTether tries each Site tether once.
            Assert.False(player.SetTether(EntryPointType.Site));
            // A count of 1 means the duplicate site:5 tether was kept once and the fb:2 tether was
            // not tried for Site.
            Assert.Equal(1, RefusedWriteCommand.Count);
        }

        [Fact]
        public void HasTether_MatchesSuidPrefix()
        {
            var player = new Player();
            player.AddTether(new MobileTether { Suid = "fb:2" });

            // fb:2 matches Fb only; Site needs a suid starting with site.
            Assert.False(player.HasTether(EntryPointType.Site));
            Assert.True(player.HasTether(EntryPointType.Fb));

            player.AddTether(new MobileTether { Suid = "site:5" });

            Assert.True(player.HasTether(EntryPointType.Site));
        }

        [Theory]
        [InlineData("fb:7", EntryPointType.Fb)]
        [InlineData("site:1", EntryPointType.Site)]
        [InlineData("vk:3", EntryPointType.Unknown)]
        public void EntryPoint_IsSuidPrefix(string suid, EntryPointType expected)
        {
            // A prefix with no entry-point value, such as vk, maps to Unknown.
            Assert.Equal(expected, LoggedIn(suid).EntryPoint);
        }
    }
}
