/*
 * Checks that, with no input, the first three game states the fixture records are logo, advert,
 * then title.
 */
using Hacky_Sack;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void withNoInputTheGameGoesFromTheLogoThroughLoadingToTheSplash()
        {
            GameFixture fixture = GameFixture.get();

            Assert.Equal(new[] { Game1.State.logo, Game1.State.advert, Game1.State.title }, fixture.statesSeen.GetRange(0, 3));
        }
    }
}
