/*
 * Smoke-tests the harness: Intro opens as a guest, a press to an unknown receiver is reported, and
 * running frames keeps the scene.
 */
using Xunit;

public class FoundationTests
{
    [Fact]
    public void StartOpensIntroAndReportsAWrongCommand()
    {
        using (var game = new GameHarness())
        {
            string screen = game.Open("Intro");
            Assert.Contains("AccountName: Guest", screen);
            Assert.Contains("no receiver NoSuchButton", game.Run("press INTROMANAGER NoSuchButton"));
            Assert.Contains("scene Intro", game.Run("frames 2"));
        }
    }
}
