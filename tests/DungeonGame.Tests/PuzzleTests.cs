/*
 * Plays puzzle mode through the harness. Board walks from the main menu into a level, Tap and
 * Press drive that level, and Fight repeats timed hits until the monster or the hero falls.
 * Positions, gold, life and flags are read from GlobalData or from the screen after each step, so
 * the tests rely on the shared layout described below. Tests that check saved progress give Board
 * and a second harness a folder of their own, and delete it themselves, because a harness deletes
 * only a folder it created.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// Puzzle mode: the level select screens and the DungeonBoard played by taps. The built-in levels
// share one layout (Resources/Levels/Puzzle): the hero at (2,2) in a corridor with gold at (3,2),
// monsters at (4,2), (7,2), (9,2), a door at (5,2) and the boss at (11,2); below, through (2,3),
// a rock (1,3), a chicken (3,3), the key (1,4), the NPCs (1,5) and (1,6), a shop (3,4) and a
// temple (5,4).
public class PuzzleTests
{
    static bool Shows(string screen, string name)
    {
        // The same exact-name match as in the Intro tests, so classPage1 does not match
        // classPage10.
        return screen.Split('\n').Any(l => l.Trim() == name || l.StartsWith(name + ":"));
    }

    // From the main menu into the board of a level; level 1's four help panels are closed.
    static GameHarness Board(int level, string data = null)
    {
        // A given folder keeps the saves of an earlier harness; null makes a new temporary one.
        var game = new GameHarness(data);
        game.Open("Intro");
        game.Run("press GAMEMODE StartPuzzle");
        game.Run("press GUIMANAGER LoadLevel " + level);
        // The wait lets the board load before the first tap.
        game.Run("wait 1.2");
        // The loop runs only for level 1; for any other level the condition fails at once.
        for (int i = 0; level == 1 && i < 4; i++)
        {
            game.Run("press GAMEMANAGER OffInfo");
        }
        return game;
    }

    // A first tap puts the cursor on the cell, the second one acts.
    static string Tap(GameHarness game, int x, int y)
    {
        game.Run("cell " + x + " " + y);
        game.Run("cell " + x + " " + y);
        return game.Run("screen");
    }

    // A button's message to the board's manager, then what the screen shows.
    static string Press(GameHarness game, string message)
    {
        // The press output and the screen are joined so a test can search either one.
        return game.Run("press GAMEMANAGER " + message) + game.Run("screen");
    }

    // Hits the monster at (x,y) until it dies.
    static void Fight(GameHarness game, int x, int y)
    {
        Tap(game, x, y);
        // The loop runs at most eight rounds and stops early once either life reaches zero; each
        // round waits a second for the exchange, then taps the cell again.
        for (int i = 0; i < 8 && GlobalData.MOB_LIFE > 0 && GlobalData.PLAYER_LIFE > 0; i++)
        {
            game.Run("wait 1");
            game.Run("cell " + x + " " + y);
        }
        // The last wait lets the final blow play out before the caller reads the state.
        game.Run("wait 1");
    }

    static void Pos(int x, int y)
    {
        // Comparing tuples reports both coordinates in a single failure.
        Assert.Equal((x, y), (GlobalData.PlayerPosX, GlobalData.PlayerPosY));
    }

    [Fact]
    public void SelectLevelBuildsTheButtonsAndOpensTheChosenLevel()
    {
        using (var game = new GameHarness())
        {
            game.Open("Intro");
            string screen = game.Run("press GAMEMODE StartPuzzle") + game.Run("screen");
            // LVL1OK marks an open level and LVL2OFF a locked one, given the fresh statics.
            Assert.Contains("LVL1OK: 1", screen);
            Assert.Contains("LVL2OFF: 2", screen);
            screen = game.Run("press GUIMANAGER LoadLevel 1") + game.Run("screen");
            Assert.Contains("scene DungeonBoard", screen);
            Assert.Contains("TxtLife: LIFE : 14/14", screen);
            Assert.Equal("Level 1", GlobalData.levelToLoad);
            Pos(2, 2);
            // Level 1 opens with four help panels that hold every tap.
            game.Run("wait 1.2");
            // While the panels are up, the tap leaves the hero at (2,2).
            Tap(game, 3, 2);
            Pos(2, 2);
            for (int i = 0; i < 4; i++)
            {
                game.Run("press GAMEMANAGER OffInfo");
            }
            Tap(game, 3, 2);
            Pos(3, 2);
        }
    }

    [Fact]
    public void TheMapKeepsTheLiteCapAndChangesZone()
    {
        using (var game = Board(2))
        {
            // A reach of 15 would allow tags up to levelTAG14, but while the game is lite the list
            // stops at levelTAG9.
            GlobalData.LevelReached[0] = 15;
            string screen = game.Run("press GAMEMANAGER ToMap");
            Assert.Contains("scene SelectLevelPuzzle1", screen);
            screen = game.Run("screen levelTAG");
            Assert.True(Shows(screen, "levelTAG9"));
            Assert.False(Shows(screen, "levelTAG10"));
            Assert.Contains("scene SelectLevelPuzzle2", game.Run("press GUIMANAGER GoZone 2"));
            Assert.Contains("scene DungeonBoard", game.Run("press GUIMANAGER GoLevel 3"));
            Assert.Equal("Level 3", GlobalData.levelToLoad);
            // lastLevelLoad[0] records 3 as the level opened from the zone 2 map.
            Assert.Equal(3, GlobalData.lastLevelLoad[0]);
            game.Run("press GAMEMANAGER ToMap");
            Assert.Contains("scene Intro", game.Run("press GUIMANAGER Back"));

            // With lite off, reloading the select screen lifts the cap to levelTAG14.
            GlobalData.isLiteVersion = false;
            game.Run("load SelectLevelPuzzle1");
            Assert.True(Shows(game.Run("screen levelTAG"), "levelTAG14"));
        }
    }

    [Fact]
    public void TapsWalkTheHeroAndAWallRefusesTheMove()
    {
        using (var game = Board(2))
        {
            // (2,1), above the hero, does not take him, so the position stays (2,2).
            Tap(game, 2, 1);
            Pos(2, 2);
            string screen = Tap(game, 3, 2);
            Pos(3, 2);
            // Stepping onto (3,2) picks up its gold, which shows as 80.
            Assert.Contains("TxtGold: 80", screen);
            // Cells beyond the lit ones are not reached in one tap.
            Tap(game, 2, 5);
            Pos(3, 2);
            Tap(game, 2, 3);
            Pos(2, 3);
        }
    }

    [Fact]
    public void WalkingIntoAMonsterFightsIt()
    {
        using (var game = Board(2))
        {
            Tap(game, 3, 2);
            // Tapping a monster attacks from where the hero stands: one exchange takes the monster
            // to 5 and the hero from 14 to 12.
            string screen = Tap(game, 4, 2);
            Assert.Contains("MobCurrentHP: 5", screen);
            Assert.Contains("TxtLife: LIFE : 12/14", screen);
            Pos(3, 2);
            Fight(game, 4, 2);
            Assert.True(GlobalData.MOB_LIFE <= 0);
            // The kill gives 10 of the 30 XP needed for the next level.
            Assert.Contains("TxtPlayerXP: XP : 10/30", game.Run("screen"));
            // The freed cell can now be entered.
            Tap(game, 4, 2);
            Pos(4, 2);
        }
    }

    [Fact]
    public void AStrongHeroTakesTheMonstersBlowNotAFloorOfHisOwnAttack()
    {
        using (var game = Board(2))
        {
            Tap(game, 3, 2);
            // These values are set after the first tap, so they override what the level loaded.
            GlobalData.PLAYER_ATTACK_TOTAL = 1000;
            GlobalData.PLAYER_LIFEMAX = 100;
            GlobalData.PLAYER_LIFE = 100;
            Fight(game, 4, 2);
            Assert.True(GlobalData.MOB_LIFE <= 0);
            // The monster's blow takes 2, as from any hero; a floor of 10% of the hero's own
            // attack would take 100.
            Assert.Equal(98, GlobalData.PLAYER_LIFE);
        }
    }

    [Fact]
    public void TheDoorOpensOnlyWithItsKey()
    {
        using (var game = Board(2))
        {
            Tap(game, 3, 2);
            Fight(game, 4, 2);
            Tap(game, 4, 2);
            // Without the key, the door at (5,2) turns the hero back to (4,2).
            Tap(game, 5, 2);
            Pos(4, 2);
            // The board rebuilt from its grid still holds the hero the door turned back.
            game.Run("press GAMEMANAGER ChangeStyle");
            // ChangeStyle rebuilds the board, and the 1.5 second wait lets it finish before the
            // next taps.
            game.Run("wait 1.5");
            Tap(game, 2, 3);
            Tap(game, 2, 4);
            Tap(game, 1, 4);
            // The key at (1,4) sets doorsKey[0] to 1, and passing the door sets it back to 0.
            Assert.Equal(1, GlobalData.doorsKey[0]);
            Tap(game, 4, 2);
            Tap(game, 5, 2);
            Pos(5, 2);
            Assert.Equal(0, GlobalData.doorsKey[0]);
        }
    }

    [Fact]
    public void KillingTheBossWinsAndUnlocksTheNextLevel()
    {
        // A folder of its own, so that later harnesses on it read the saved progress; it is
        // deleted at the end.
        string data = Path.Combine(Path.GetTempPath(), "dungeon-test-" + Guid.NewGuid().ToString("N"));
        using (var game = Board(1, data))
        {
            Win(game);
            Assert.True(Shows(game.Run("screen Victory"), "Victory"));
            // Winning level 1 raises LevelReached[0] to 2.
            Assert.Equal(2, GlobalData.LevelReached[0]);
            Assert.Contains("scene DungeonBoard", game.Run("press GAMEMANAGER ToNextLevel"));
            Assert.Equal("Level 2", GlobalData.levelToLoad);
        }
        // A new harness restores the statics to their first values, so LVL2OK can come only from
        // the save on disk.
        using (var game = new GameHarness(data))
        {
            game.Open("Intro");
            game.Run("press GAMEMODE StartPuzzle");
            Assert.Contains("LVL2OK: 2", game.Run("screen"));
        }
        // The last level of the lite set gives its die, and the win is saved.
        using (var game = Board(10, data))
        {
            Win(game);
            Assert.True(Shows(game.Run("screen NewDice"), "NewDice"));
            // ownedDice[4] reads 4 after the win on level 10.
            Assert.Equal(4, GlobalData.ownedDice[4]);
        }
        using (var game = new GameHarness(data))
        {
            game.Open("Intro");
            // After the reload, LevelReached[0] shows 11 from the saved win on level 10.
            Assert.Equal(11, GlobalData.LevelReached[0]);
        }
        Directory.Delete(data, true);
    }

    // Clears the corridor to the boss and kills it.
    static void Win(GameHarness game)
    {
        // The route picks up the key at (1,4) before the door at (5,2), and a tap onto each freed
        // cell follows each fight.
        Tap(game, 3, 2);
        Fight(game, 4, 2);
        Tap(game, 2, 3);
        Tap(game, 2, 4);
        Tap(game, 1, 4);
        Tap(game, 4, 2);
        Tap(game, 5, 2);
        Tap(game, 6, 2);
        Fight(game, 7, 2);
        Tap(game, 7, 2);
        Tap(game, 8, 2);
        Fight(game, 9, 2);
        // After three monsters the hero has reached level 2.
        Assert.Contains("TxtPlayerLevel: Lvl: 2", game.Run("screen"));
        Tap(game, 9, 2);
        Tap(game, 10, 2);
        Fight(game, 11, 2);
        // The wait lets the boss's death and the victory panel play out.
        game.Run("wait 2");
    }

    [Fact]
    public void DyingShowsTheDeathPanelAndItsButtonsLeave()
    {
        using (var game = Board(2))
        {
            Tap(game, 3, 2);
            // Life 2 equals the monster's blow seen in WalkingIntoAMonsterFightsIt, so the first
            // exchange kills the hero.
            GlobalData.PLAYER_LIFE = 2;
            Tap(game, 4, 2);
            // Four seconds pass before the death panel is checked.
            game.Run("wait 4");
            Assert.True(Shows(game.Run("screen DeathQuestion"), "DeathQuestion(Clone)"));
            Assert.Contains("TxtLife: LIFE : 0/14", game.Run("screen"));
            string screen = game.Run("press GAMEMANAGER ToRestart");
            Assert.Contains("scene DungeonBoard", screen);
            game.Run("wait 1.2");
            // The restart puts the hero back at (2,2) with full life.
            Pos(2, 2);
            Assert.Contains("TxtLife: LIFE : 14/14", game.Run("screen"));
            Assert.Contains("scene Intro", game.Run("press GAMEMANAGER ToMainMenu"));
            // ExistSavePointPUZZLE is true after leaving to the menu.
            Assert.True(GlobalData.ExistSavePointPUZZLE);
        }
        // A second board checks the credits button by itself.
        using (var game = Board(2))
        {
            Assert.Contains("scene Credit", game.Run("press GAMEMANAGER ToCredits"));
        }
    }

    [Fact]
    public void ASavePointBringsTheBoardBack()
    {
        using (var game = Board(2))
        {
            Tap(game, 3, 2);
            // The save point captures the state after the gold pickup at (3,2).
            game.Run("press GAMEMANAGER SavePoint");
            game.Run("wait 1.2");
            Tap(game, 4, 2);
            // The attack has taken the monster to 5 before the load.
            Assert.Equal(5, GlobalData.MOB_LIFE);
            game.Run("press GAMEMANAGER LoadPoint");
            string screen = game.Run("wait 1.2");
            // The load puts back the cell, the gold and the full life saved before the fight.
            Pos(3, 2);
            screen = game.Run("screen Txt");
            Assert.Contains("TxtGold: 80", screen);
            Assert.Contains("TxtLife: LIFE : 14/14", screen);

            Tap(game, 2, 3);
            game.Run("press GAMEMANAGER ToMap");
            // The continue button reopens Level 2 at the saved cell (3,2), not at (2,3), where the
            // hero stood when he left.
            Assert.True(Shows(game.Run("screen continue"), "continueButton"));
            Assert.Contains("scene DungeonBoard", game.Run("press GUIMANAGER ContinueLevel"));
            game.Run("wait 1.2");
            Pos(3, 2);
            Assert.Equal("Level 2", GlobalData.levelToLoad);
        }
    }

    [Fact]
    public void OptionsChangeGlobalDataAndAreKept()
    {
        string data = Path.Combine(Path.GetTempPath(), "dungeon-test-" + Guid.NewGuid().ToString("N"));
        using (var game = Board(2, data))
        {
            // Cancel opens the options, which sets questionAsk.
            game.Run("button Cancel");
            Assert.True(GlobalData.questionAsk);
            game.Run("toggle CursorEffect");
            // The slider is set to 0.25, and MusicVolume reads that value after ChangeMusic.
            game.Run("toggle SliderMusic 0.25");
            game.Run("press GAMEMANAGER ChangeMusic");
            Assert.Equal(0.25f, GlobalData.MusicVolume);
            game.Run("press GAMEMANAGER CancelMain");
            Assert.False(GlobalData.questionAsk);
            Assert.False(GlobalData.showCursorEffect);
            Tap(game, 3, 2);
            game.Run("button Cancel");
            game.Run("press GAMEMANAGER ChangeStyle");
            // ChangeStyle sets VISUALIZATION_MODE to 1, and the wait lets the board rebuild with
            // the hero still at (3,2).
            Assert.Equal(1, GlobalData.VISUALIZATION_MODE);
            game.Run("wait 1.2");
            Pos(3, 2);
        }
        // A new harness on the same folder finds all three options as they were saved.
        using (var game = new GameHarness(data))
        {
            game.Open("Intro");
            Assert.False(GlobalData.showCursorEffect);
            Assert.Equal(0.25f, GlobalData.MusicVolume);
            Assert.Equal(1, GlobalData.VISUALIZATION_MODE);
        }
        Directory.Delete(data, true);
    }

    [Fact]
    public void TheWallSpellBreaksARockAndTheChickenIsEaten()
    {
        using (var game = Board(2))
        {
            // Stepping onto (3,3) takes the chicken.
            Tap(game, 2, 3);
            Tap(game, 3, 3);
            Assert.Equal(1, GlobalData.chikenTaken);
            // The wall spell uses all 10 mana.
            Assert.Contains("TxtMana: MANA : 0/10", Press(game, "SpellDestroyWall"));
            Tap(game, 1, 3);
            // A false dataTilesLayer[1,3] means the rock at (1,3) is gone, and the spell flag is
            // cleared after the one use.
            Assert.False(LevelData.dataTilesLayer[1, 3]);
            Assert.False(GlobalData.WallSpell);
            Assert.Equal(14f, GlobalData.PLAYER_LIFE);
            // No mana left: the cure is refused.
            game.Run("press GAMEMANAGER SpellCureAll");
            Assert.Equal(0f, GlobalData.PLAYER_MANA);
            // UseChicken uses up the one chicken even though life is already full.
            game.Run("press GAMEMANAGER UseChicken");
            Assert.Equal(0, GlobalData.chikenTaken);
        }
    }

    [Fact]
    public void TheShopSellsOnlyWhatTheGoldPays()
    {
        using (var game = Board(2))
        {
            Tap(game, 3, 2);
            Tap(game, 2, 3);
            Tap(game, 2, 4);
            Tap(game, 3, 4);
            Assert.True(Shows(game.Run("screen QUESTION"), "QUESTION"));
            // Gold stays at 80 after BuyPotion, so no potion was bought.
            game.Run("press GAMEMANAGER BuyPotion");
            Assert.Equal(80, GlobalData.PLAYER_GOLD);
            // BuyWeapon1 takes the gold from 80 to 10, raises the attack total to 9, and closes
            // the shop.
            string screen = Press(game, "BuyWeapon1");
            Assert.Contains("TxtGold: 10", screen);
            Assert.Contains("TxtAttackTotal: =9", screen);
            Assert.False(GlobalData.questionAsk);
            // Stepping off and back onto (3,4) opens the shop again.
            Tap(game, 4, 4);
            Tap(game, 3, 4);
            // With 10 gold left the chicken is not bought and the gold stays.
            game.Run("press GAMEMANAGER BuyChicken");
            Assert.Equal(0, GlobalData.chikenTaken);
            Assert.Equal(10, GlobalData.PLAYER_GOLD);
        }
    }

    [Fact]
    public void TheTempleBlessesOnlyWithPiety()
    {
        using (var game = Board(2))
        {
            Tap(game, 2, 3);
            Tap(game, 2, 4);
            Tap(game, 2, 5);
            Tap(game, 3, 5);
            Tap(game, 4, 5);
            Tap(game, 4, 4);
            Tap(game, 5, 4);
            // Deity 1 is chosen before any blessing is bought.
            game.Run("press GAMEMANAGER ChooseDeity1");
            Assert.Equal(1, GlobalData.religionChosen);
            // With no piety, BuyIshtar1 leaves the maximum life at 14.
            game.Run("press GAMEMANAGER BuyIshtar1");
            Assert.Equal(14, GlobalData.PLAYER_LIFEMAX);
            // With 50 piety, the blessing spends all 50 and raises both life and its maximum from
            // 14 to 16.
            GlobalData.PLAYER_PIETY = 50;
            string screen = Press(game, "BuyIshtar1");
            Assert.Contains("TxtLife: LIFE : 16/16", screen);
            Assert.Equal(0, GlobalData.PLAYER_PIETY);
        }
    }

    [Fact]
    public void NpcsGiveTheRewardChosen()
    {
        using (var game = Board(2))
        {
            Tap(game, 2, 3);
            Tap(game, 2, 4);
            Tap(game, 2, 5);
            Tap(game, 1, 5);
            Assert.True(Shows(game.Run("screen Npc1"), "Npc1"));
            Assert.True(GlobalData.questionAsk);
            // Reward 1 leaves the gold at 80 even though the gold at (3,2) was never picked up,
            // and afterwards the NPC's cell (1,5) can be entered.
            game.Run("press GAMEMANAGER RewardsNPC1 1");
            Tap(game, 1, 5);
            Pos(1, 5);
            Assert.Equal(80, GlobalData.PLAYER_GOLD);
            // The second NPC's second reward is its own mana charm.
            Tap(game, 1, 6);
            game.Run("press GAMEMANAGER RewardsNPC2 2");
            Tap(game, 1, 6);
            // manaTaken 1 and chikenTaken 0 show that the second reward was the mana charm.
            Assert.Equal((1, 0), (GlobalData.manaTaken, GlobalData.chikenTaken));
        }
    }
}
