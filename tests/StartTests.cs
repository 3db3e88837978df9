/*
 * Checks the splash timings: FrbSplashScreen holds for 120 frames and hands over on the 121st, and
 * DorlazaSplashScreen holds 181 more before TitleScreen appears on the next.
 */
using Microsoft.Xna.Framework.Input;
using Tellaro.Screens;
using Xunit;

namespace Tellaro.Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashesLeadToTheTitleMenuByTheirFrameCounts()
        {
            Play.Start<FrbSplashScreen>();
            Play.Frames(120);
            Assert.IsType<FrbSplashScreen>(Play.Current);
            Play.Frames(1);
            Assert.IsType<DorlazaSplashScreen>(Play.Current);
            Play.Frames(181);
            Assert.IsType<DorlazaSplashScreen>(Play.Current);
            Play.Frames(1);
            Assert.IsType<TitleScreen>(Play.Current);
        }
    }
}
