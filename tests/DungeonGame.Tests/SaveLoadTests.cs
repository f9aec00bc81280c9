using System;
using System.IO;
using Xunit;

public class SaveLoadTests
{
    [Fact]
    public void ProgressSavedComesBackInAFreshStartButNeverTheFullVersion()
    {
        // Each run gets its own folder, so saves from other tests never reach this one.
        string data = Path.Combine(Path.GetTempPath(), "dungeon-test-" + Guid.NewGuid().ToString("N"));
        try
        {
            using (var game = new GameHarness(data))
            {
                game.Open("Intro");
                GlobalData.LevelReached[0] = 6;
                GlobalData.MusicVolume = 0.25f;
                GlobalData.isLiteVersion = false;
                SaveLevel.SavePlayerPrefs();
            }
            using (var game = new GameHarness(data))
            {
                // Saved data is not read until Intro opens, so the value is still the default 1
                // here.
                Assert.Equal(1, GlobalData.LevelReached[0]);
                game.Open("Intro");
                Assert.Equal(6, GlobalData.LevelReached[0]);
                Assert.Equal(0.25f, GlobalData.MusicVolume);
                // The full-version flag is saved as false but comes back true.
                Assert.True(GlobalData.isLiteVersion);
            }
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }
}
