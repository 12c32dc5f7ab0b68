using Launcher.Framework;
using Xunit;

namespace Launcher.Tests
{
    public class CommanderTests
    {
        [Fact]
        public void Smoke()
        {
            Assert.Equal("EN", LocaleTypeUtils.ToISO(LocaleType.en_US));
        }
    }
}
