using System;
using System.IO;
using Xunit;

public class SaveLoadTests
{
    [Fact]
    public void ProgressSavedComesBackInAFreshStartButNeverTheFullVersion()
    {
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
                Assert.Equal(1, GlobalData.LevelReached[0]);
                game.Open("Intro");
                Assert.Equal(6, GlobalData.LevelReached[0]);
                Assert.Equal(0.25f, GlobalData.MusicVolume);
                Assert.True(GlobalData.isLiteVersion);
            }
        }
        finally
        {
            Directory.Delete(data, true);
        }
    }

    [Fact]
    public void LevelSavedToAFileLoadsBackIntoTheSameLayers()
    {
        using (var game = new GameHarness())
        {
            GlobalData.GameState = "PUZZLE";
            GlobalData.DUNGEON_MODE = 1;
            LoadLevelo.LoadGameLevelToTxtAsset("Level 3");
            string text = GlobalData.dungeonLayersTXT;
            LevelData.ConvertStringToLevelArrays(text, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
            string cell = LevelData.dataObjectsLayer[2, 2];
            SaveLevel.SaveLevelToFile("mine");
            Assert.True(File.Exists(Path.Combine(game.DataPath, "Saves", "Puzzle", "mine.txt")));

            GlobalData.dungeonLayersTXT = "";
            LevelData.dataObjectsLayer[2, 2] = "0-0-0-0";
            LoadLevelo.LoadGameLevelToFile("mine");
            LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
            Assert.Equal(text, GlobalData.dungeonLayersTXT);
            Assert.Equal(cell, LevelData.dataObjectsLayer[2, 2]);
        }
    }
}
