/*
 * Drives the game through text commands to a GameHarness ("press", "button", "wait", "screen",
 * "get", "cell", "hold", "frames") and checks RPG mode against the text those commands return and
 * against the static GlobalData and LevelData fields. ToMap and Board bring each test to the map
 * or to the Level 2 board. Key presses a button and then waits, and Get reads one member's value
 * from the harness output. Several tests write static fields directly after Board and before the
 * key that must see them, so the order of those steps matters. Each test wraps its harness in a
 * using block.
 */
using System.Text.RegularExpressions;
using Xunit;

// RPG mode: the dice screen, the RPG map and the board of Level 2 (gold at 3,2 3,3 3,4, a
// monster at 5,2, a shop at 2,4, a temple at 4,4 and an NPC at 1,2; the hero starts at 2,2).
public class RpgTests
{
    // DiceSelect -> both dice sets -> the RPG map.
    static void ToMap(GameHarness game)
    {
        // Opening DiceSelect directly skips the intro. StartRPG needs both sets filled: with only
        // set 1 chosen it stays on DiceSelect, as the first test shows.
        game.Open("DiceSelect");
        game.Run("press GUIMANAGER DiceChoose 1");
        game.Run("press GUIMANAGER DiceChoose 2");
        game.Run("press GUIMANAGER StartRPG");
    }

    // The map -> Level 2, once the board takes input and the first-time help is closed.
    static void Board(GameHarness game)
    {
        ToMap(game);
        game.Run("press GUIMANAGER GoLevel 2");
        game.Run("wait 1");
        game.Run("press GAMEMANAGER ToCancel2 1");
    }

    /// <summary>
    /// Returns the output of the button command and of the wait joined together, so a caller can
    /// search both for text such as "error:". Fights pass 2 to 6 seconds so the dice have time to
    /// settle.
    /// </summary>
    static string Key(GameHarness game, string key, float seconds = 1)
    {
        return game.Run("button " + key) + game.Run("wait " + seconds);
    }

    static string Get(GameHarness game, string member)
    {
        // Takes everything after the first "= " up to the end of that line and trims it. If the
        // output has no "= ", Groups[1].Value is an empty string, and the assertion then compares
        // against that.
        return Regex.Match(game.Run("get " + member), "= (.*)").Groups[1].Value.Trim();
    }

    [Fact]
    public void DiceSelectFillsBothSetsAndStartsTheMap()
    {
        using (var game = new GameHarness())
        {
            game.Open("Intro");
            Assert.Contains("scene DiceSelect", game.Run("press INTROMANAGER GoDice"));
            game.Run("press GUIMANAGER DiceChoose 1");
            // With only set 1 chosen, Start leaves the scene on DiceSelect.
            Assert.Contains("scene DiceSelect", game.Run("press GUIMANAGER StartRPG"));
            game.Run("press GUIMANAGER DiceChoose 3");
            Assert.Contains("set2NumberTxt: 2", game.Run("screen set2"));
            game.Run("press GUIMANAGER ClearSet 2");
            // The array is compared as the harness prints it, brackets and spaces included. After
            // ClearSet 2 it keeps slot 0 at 0 and slot 10 at 2.
            Assert.Equal("[0, -1, -1, -1, -1, -1, -1, -1, -1, -1, 2, -1, -1, -1, -1]", Get(game, "GlobalData.playerDiceSet"));
            game.Run("press GUIMANAGER DiceChoose 2");
            game.Run("press GUIMANAGER SwitchSet2");
            game.Run("press GUIMANAGER ToggleMini2 1");
            // After set 2 is refilled, switched and given its mini toggle, Start opens the map
            // scene SelectLevelRPG1.
            Assert.Contains("scene SelectLevelRPG1", game.Run("press GUIMANAGER StartRPG"));
            // Compared with the check after ClearSet, slot 5 now holds 1 and slot 10 holds 1.
            Assert.Equal("[0, -1, -1, -1, -1, 1, -1, -1, -1, -1, 1, -1, -1, -1, -1]", Get(game, "GlobalData.playerDiceSet"));
            Assert.Equal("RPG", Get(game, "GlobalData.GameState"));
        }
    }

    [Fact]
    public void LiteDiceSelectKeepsTheWarriorAndBackReturnsToTheMap()
    {
        using (var game = new GameHarness())
        {
            ToMap(game);
            Assert.Contains("scene DiceSelect", game.Run("press GUIMANAGER GoDice"));
            // The Select screen text has no archer entry. The press below is still made, and the
            // class is checked later to be Warrior.
            Assert.DoesNotContain("ArcherSelect", game.Run("screen Select"));
            game.Run("press GUIMANAGER SelectArcher");
            // The archer has no dice yet, so Start waits for two.
            Assert.Contains("scene DiceSelect", game.Run("press GUIMANAGER StartRPG"));
            game.Run("press GUIMANAGER DiceChoose 1");
            game.Run("press GUIMANAGER DiceChoose 2");
            Assert.Contains("scene SelectLevelRPG1", game.Run("press GUIMANAGER StartRPG"));
            Assert.Equal("Warrior", Get(game, "GlobalData.PLAYER_CLASS"));
            game.Run("press GUIMANAGER GoDice");
            // Back from the dice screen reopened from the map returns to the map, not the intro.
            Assert.Contains("scene SelectLevelRPG1", game.Run("press GUIMANAGER Back"));
        }
    }

    [Fact]
    public void MapOpensLevelOneThroughTheStoryAndHidesZonesInLite()
    {
        using (var game = new GameHarness())
        {
            ToMap(game);
            Assert.DoesNotContain("zoneBUTTON", game.Run("screen zone"));
            // The first GoLevel 1 shows the story scene. The second press on the next line reaches
            // the board.
            Assert.Contains("scene IntroRPG1", game.Run("press GUIMANAGER GoLevel 1"));
            Assert.Contains("scene DungeonBoardRPG", game.Run("press GUIMANAGER GoLevel 1"));
            Assert.Equal("Level 1", Get(game, "GlobalData.levelToLoad"));
            Assert.Contains("scene SelectLevelRPG1", game.Run("press GAMEMANAGER ToMap"));
            // GoZone 2 still opens the second map even though no zone button is shown.
            Assert.Contains("scene SelectLevelRPG2", game.Run("press GUIMANAGER GoZone 2"));
            Assert.Contains("scene Intro", game.Run("press GUIMANAGER Back"));
        }
    }

    [Fact]
    public void SavePointIsResumedByContinueLevelWithItsInventory()
    {
        using (var game = new GameHarness())
        {
            Board(game);
            // Right, Up, Up collect the gold at 3,2, 3,3 and 3,4, and Left enters the shop at 2,4.
            // At 80 gold per pile, as the other tests show, that makes 240. Item 0 at 100 leaves
            // 140, which is saved, and item 52 at 70 then leaves 70.
            Key(game, "Right");
            Key(game, "Up");
            Key(game, "Up");
            Key(game, "Left");
            game.Run("press GAMEMANAGER BuyEquip 0");
            game.Run("press GAMEMANAGER ToCancel");
            Key(game, "Right");
            Key(game, "SavePoint", 2);
            Key(game, "Left");
            game.Run("press GAMEMANAGER BuyEquip 52");
            Assert.Equal("70", Get(game, "GlobalData.PLAYER_GOLD"));
            game.Run("press GAMEMANAGER ToMap");
            // Continuing restores the saved state: 140 gold rather than 70, the position 3,4, and
            // item 0 as the equipped weapon.
            game.Run("press GUIMANAGER ContinueLevel");
            game.Run("wait 1");
            Assert.Contains("TxtGold: 140", game.Run("screen TxtGold"));
            Assert.Equal("3", Get(game, "GlobalData.PlayerPosX"));
            Assert.Equal("4", Get(game, "GlobalData.PlayerPosY"));
            Assert.Equal("0", Get(game, "GlobalData.weaponEquiped"));
            Assert.Contains("miniItemShop1", game.Run("screen miniItemShop"));
            // The saved inventory text is matched as an exact substring, so any change to its
            // field order breaks this check.
            Assert.Contains("0|0|1|False|True|41|3@", Get(game, "GlobalData.lootsInInventoryTXT"));
            // Saved standing on the shop, the layer has no hero cell: the board is rebuilt around him
            // all the same and the keys move him.
            Key(game, "Left");
            game.Run("press GAMEMANAGER ToCancel");
            Key(game, "SavePoint", 2);
            game.Run("press GAMEMANAGER ToMap");
            // The resume output and the following move are collected so that a single check can
            // catch any "error:" line they print.
            string resumed = game.Run("press GUIMANAGER ContinueLevel") + game.Run("wait 1");
            Assert.Equal("2", Get(game, "GlobalData.PlayerPosX"));
            resumed += Key(game, "Right");
            Assert.DoesNotContain("error:", resumed);
            // Read straight from the statics. After Right from the shop at 2,4 the hero stands on
            // 3,4.
            Assert.Equal("3,4", GlobalData.PlayerPosX + "," + GlobalData.PlayerPosY);
        }
    }

    [Fact]
    public void KeysMoveTheHeroAndWallsStopIt()
    {
        using (var game = new GameHarness())
        {
            Board(game);
            // With the ice spell on, the key towards a fire cell puts out that fire; the last tapped
            // cell, the monster's, is left as it is.
            GlobalData.IceSpell = true;
            // Cell 2,3, just above the start, becomes a wall object on a special tile 2 before the
            // Up key.
            LevelData.dataObjectsLayer[2, 3] = "WALL-2-0-0";
            LevelData.dataSpecialTilesLayer[2, 3] = 2;
            game.Run("cell 5 2");
            Key(game, "Up");
            // The fire cell is rewritten but the hero does not move: the Right that follows lands
            // on 3,2, giving X 3 and the first 80 gold.
            Assert.Equal("0-0-0-1", LevelData.dataObjectsLayer[2, 3]);
            Assert.Equal("MOB-0-1-0", LevelData.dataObjectsLayer[5, 2]);
            Key(game, "Right");
            Assert.Equal("3", Get(game, "GlobalData.PlayerPosX"));
            Assert.Contains("TxtGold: 80", game.Run("screen TxtGold"));
            Key(game, "Down");
            Key(game, "Down");
            Key(game, "Down");
            // Three Downs from 3,2 leave Y at 1, so at least one of them is stopped.
            Assert.Equal("1", Get(game, "GlobalData.PlayerPosY"));
            // A wall inside the board is broken by walking into it. Its damage (the zone's 10) is
            // shown by the wall's second pass, which runs when the next step lands.
            LevelData.dataTilesLayer[4, 1] = true;
            Key(game, "Right");
            Assert.Equal("4", Get(game, "GlobalData.PlayerPosX"));
            Key(game, "Left");
            Assert.Contains("TextOverDam: 10", game.Run("screen TextOverDam"));

            // Cancel opens the menu; closed while the key is still held, it stays closed.
            game.Run("hold Cancel");
            Assert.True(GlobalData.questionAsk);
            game.Run("press GAMEMANAGER CancelMain");
            game.Run("frames 3");
            Assert.False(GlobalData.questionAsk);
            game.Run("hold Cancel off");
            game.Run("frames 2");
            Key(game, "Cancel");
            Assert.True(GlobalData.questionAsk);
        }
    }

    [Fact]
    public void DiceFightShowsTheRolledDamageAndTheWinLeadsToTheNextLevel()
    {
        using (var game = new GameHarness())
        {
            // Sets the RPG progress before the board loads. The win below raises this slot from 2
            // to 3 and leaves the others as they were.
            GlobalData.LevelReached[1] = 2;
            Board(game);
            // Two steps bring the hero to 4,2, beside the monster at 5,2. The third Right on the
            // next line attacks it.
            Key(game, "Right");
            Key(game, "Right");
            // The attack rolls; SideUp reads the faces 1.5 s after the throw.
            Key(game, "Right", 2);
            string screen = game.Run("screen");
            // The monster starts at 5 life, so the damage dealt is 5 minus what is left. The
            // hero's damage taken is likewise 7 minus his life.
            int mobLife = int.Parse(Get(game, "GlobalData.MOB_LIFE"));
            Assert.Contains("MobMaxHP: /5", screen);
            Assert.Contains("MobCurrentHP: " + mobLife, screen);
            Assert.Contains("TXTDamages: " + (5 - mobLife), screen);
            // PLAYER_LIFE is printed as a float and truncated here to compare with the integer
            // screen text.
            int life = (int)float.Parse(Get(game, "GlobalData.PLAYER_LIFE"));
            Assert.Contains("TextOverDam: " + (7 - life), screen);
            Assert.Contains("TxtLife: LIFE : " + life + "/7", screen);
            // Attacks for up to eight more rounds of 3 seconds each and stops as soon as the
            // NEXTLEVEL panel appears.
            for (int i = 0; i < 8 && !game.Run("screen NEXTLEVEL").Contains("NEXTLEVEL"); i++)
            {
                Key(game, "Right", 3);
            }
            Assert.Contains("NEXTLEVEL", game.Run("screen NEXTLEVEL"));
            Assert.Equal("10", Get(game, "GlobalData.PLAYER_XP"));
            // The RPG progress moves on, the puzzle's does not.
            Assert.Equal("[1, 3, 1]", Get(game, "GlobalData.LevelReached"));
            Assert.Contains("scene DungeonBoardRPG", game.Run("press GAMEMANAGER ToNextLevel"));
            Assert.Equal("Level 3", Get(game, "GlobalData.levelToLoad"));
        }
    }

    [Fact]
    public void AStrongHeroTakesTheMobsBlowNotAFloorOfTenPercent()
    {
        using (var game = new GameHarness())
        {
            Board(game);
            // The monster at (5,2) hits for 20 against 10 defence and outlives two rounds.
            LevelData.mobATT[0, 0] = 20;
            LevelData.mobDEF[0, 0] = 0;
            LevelData.mobHP[0, 0] = 100000;
            GlobalData.PLAYER_ATTACK = 1000;
            GlobalData.PLAYER_DEFENSE = 10;
            GlobalData.PLAYER_LIFEMAX = 100;
            GlobalData.PLAYER_LIFE = 100;
            Key(game, "Right");
            Key(game, "Right");
            // Two attack rounds of 3 seconds each.
            Key(game, "Right", 3);
            Key(game, "Right", 3);
            // Two rounds (with their seeded dice) take 13, not the 4 that a floor of 10% of the
            // mob's attack, applied for the hero's own attack, cut them to.
            Assert.Equal(87, GlobalData.PLAYER_LIFE);
        }
    }

    [Fact]
    public void LevelOneIsWonAndLevelTwoStaysOpenAfterANewStart()
    {
        // A fresh temporary folder is handed to both harnesses, so the second one reads the
        // progress the first one saved.
        string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dungeon-test-" + System.Guid.NewGuid().ToString("N"));
        using (var game = new GameHarness(data))
        {
            ToMap(game);
            game.Run("press GUIMANAGER GoLevel 1");
            game.Run("press GUIMANAGER GoLevel 1");
            game.Run("wait 1");
            game.Run("press GAMEMANAGER ToCancel2 1");
            // The boss is placed at a free cell of the board: the keys lead the hero to it and fight.
            for (int i = 0; i < 40 && !game.Run("screen NEXTLEVEL").Contains("NEXTLEVEL"); i++)
            {
                int x = GlobalData.PlayerPosX, y = GlobalData.PlayerPosY;
                // Scans every cell, with c / ROWS as the column and c % ROWS as the row. With ROWS
                // 5, for example, c 12 is x 2, y 2. The last MOB cell in scan order becomes the
                // target.
                for (int c = 0; c < GlobalData.COLUMNS * GlobalData.ROWS; c++)
                {
                    if (LevelData.dataObjectsLayer[c / GlobalData.ROWS, c % GlobalData.ROWS].StartsWith("MOB"))
                    {
                        x = c / GlobalData.ROWS;
                        y = c % GlobalData.ROWS;
                    }
                }
                // Closes the X gap first, then the Y gap, with Up raising Y. If no monster is
                // found the target stays on the hero, and Down is pressed.
                Key(game, x > GlobalData.PlayerPosX ? "Right" : x < GlobalData.PlayerPosX ? "Left" : y > GlobalData.PlayerPosY ? "Up" : "Down", 3);
            }
            Assert.True(GlobalData.PLAYER_LIFE > 0);
            Assert.Contains("NEXTLEVEL", game.Run("screen NEXTLEVEL"));
            game.Run("press GAMEMANAGER ToMap");
            Assert.Contains("levelTAG1", game.Run("screen levelTAG"));
            Assert.DoesNotContain("levelTAG2", game.Run("screen levelTAG"));
        }
        using (var game = new GameHarness(data))
        {
            game.Open("Intro");
            game.Run("press INTROMANAGER GoDice");
            // No dice are chosen in this second harness, yet Start reaches a screen showing
            // levelTAG1, restored from the shared folder.
            game.Run("press GUIMANAGER StartRPG");
            Assert.Contains("levelTAG1", game.Run("screen levelTAG"));
        }
        System.IO.Directory.Delete(data, true);
    }

    [Fact]
    public void DeathShowsTheRestartMenuAndRestartRefillsLife()
    {
        using (var game = new GameHarness())
        {
            Board(game);
            Key(game, "Right");
            Key(game, "Right");
            // Life is cut to 1 after the approach, so the next fight round is deadly.
            GlobalData.PLAYER_LIFE = 1;
            Key(game, "Right", 6);
            Assert.True(GlobalData.PLAYER_LIFE <= 0);
            // While the death panel is open, the keys neither move the hero nor fight.
            int mobLife = GlobalData.MOB_LIFE;
            Key(game, "Right", 3);
            Key(game, "Up");
            Assert.Equal(mobLife, GlobalData.MOB_LIFE);
            // The hero stays at 4,2, next to the monster, where he died.
            Assert.Equal("4,2", GlobalData.PlayerPosX + "," + GlobalData.PlayerPosY);
            Assert.Contains("ToRestart", game.Run("screen ToRestart"));
            Assert.Contains("scene DungeonBoardRPG", game.Run("press GAMEMANAGER ToRestart"));
            game.Run("wait 1");
            // Restart reloads the board with life back at 7 of 7.
            Assert.Contains("TxtLife: LIFE : 7/7", game.Run("screen TxtLife"));
        }
    }

    [Fact]
    public void ShopRefusesAPurchaseWithoutGoldAndSellsWithIt()
    {
        using (var game = new GameHarness())
        {
            Board(game);
            Key(game, "Up");
            Key(game, "Up");
            Assert.Contains("ShopRPG", game.Run("screen Shop"));
            // With 0 gold the purchase changes nothing: gold stays 0 and no weapon is equipped,
            // which is -1.
            game.Run("press GAMEMANAGER BuyEquip 52");
            Assert.Equal("0", Get(game, "GlobalData.PLAYER_GOLD"));
            Assert.Equal("-1", Get(game, "GlobalData.weaponEquiped"));
            game.Run("press GAMEMANAGER ToCancel");
            // Right and Down collect the piles at 3,4 and 3,3, making 160. Up and Left return to
            // the shop, where item 52 at 70 leaves 90.
            Key(game, "Right");
            Key(game, "Down");
            Key(game, "Up");
            Key(game, "Left");
            game.Run("press GAMEMANAGER BuyEquip 52");
            Assert.Equal("52", Get(game, "GlobalData.weaponEquiped"));
            Assert.Contains("TxtGold: 90", game.Run("screen TxtGold"));
            Assert.Contains("TxtAttackBonus: +10%", game.Run("screen TxtAttack"));
        }
    }

    [Fact]
    public void TempleTakesADeityAndRefusesABlessingWithoutPiety()
    {
        using (var game = new GameHarness())
        {
            Board(game);
            // Right, Up, Up and Right lead from 2,2 to the temple at 4,4 and open its question.
            Key(game, "Right");
            Key(game, "Up");
            Key(game, "Up");
            Key(game, "Right");
            Assert.Equal("True", Get(game, "GlobalData.questionAsk"));
            game.Run("press GAMEMANAGER ChooseDeity1");
            Assert.Equal("1", Get(game, "GlobalData.religionChosen"));
            game.Run("press GAMEMANAGER BuyIshtar1");
            // The hero has no piety, so no blessing is recorded and the maximum life stays at 7.
            Assert.Equal("0", Get(game, "GlobalData.BenedictionChosen"));
            Assert.Equal("7", Get(game, "GlobalData.PLAYER_LIFEMAX"));
        }
    }

    [Fact]
    public void NpcRewardIsPlacedOnItsCell()
    {
        using (var game = new GameHarness())
        {
            Board(game);
            // Stepping toward the NPC at 1,2 opens its dialogue. The hero stays at X 2.
            Key(game, "Left");
            Assert.Contains("TextNpc1: Welcome, hero. Take this.", game.Run("screen TextNpc1"));
            Assert.Equal("2", Get(game, "GlobalData.PlayerPosX"));
            game.Run("press GAMEMANAGER RewardsNPC1 1");
            // The reward placed on the NPC's cell is picked up by walking onto it, which brings 80
            // gold and X 1.
            Key(game, "Left");
            Assert.Equal("80", Get(game, "GlobalData.PLAYER_GOLD"));
            Assert.Equal("1", Get(game, "GlobalData.PlayerPosX"));
        }
    }

    [Fact]
    public void PowersSpendTheirChargeAndTheSecondDiceSetIsChosen()
    {
        using (var game = new GameHarness())
        {
            Board(game);
            Key(game, "Power1", 2);
            // A second Power1 press leaves the charges unchanged.
            Assert.Equal("[0, 100, 100]", Get(game, "GlobalData.AltPower"));
            Key(game, "Power1", 4);
            Assert.Equal("[0, 100, 100]", Get(game, "GlobalData.AltPower"));
            game.Run("press GAMEMANAGER ChooseDice");
            game.Run("press GAMEMANAGER ChooseDiceSet 2");
            // Choosing set 2 stores 1 here.
            Assert.Equal("1", Get(game, "GlobalData.setDiceChosen"));
            game.Run("press GAMEMANAGER ShowPower 1");
            Key(game, "DicePower");
            Key(game, "DicePower");
            Assert.Equal("True", Get(game, "GlobalData.PowerSpell"));
            // Reach cast again while it is on does not stack its range.
            int range = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM];
            game.Run("press GAMEMANAGER ShowPower 5");
            Key(game, "DicePower");
            Key(game, "DicePower");
            Key(game, "DicePower");
            Key(game, "DicePower");
            Assert.Equal(range + 1, LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]);
        }
    }

    [Fact]
    public void InventoryUsesAndSellsItemsAndRefusesWhatItCannotDo()
    {
        using (var game = new GameHarness())
        {
            Board(game);
            Key(game, "Right");
            Key(game, "Up");
            Key(game, "Up");
            Key(game, "Left");
            game.Run("press GAMEMANAGER BuyEquip 52");
            game.Run("press GAMEMANAGER BuyEquip 0");
            // 240 gold from three piles, less 70 and 100, leaves 70.
            Assert.Equal("70", Get(game, "GlobalData.PLAYER_GOLD"));
            game.Run("press GAMEMANAGER ToCancel");
            game.Run("press GAMEMANAGER CallInv");
            Assert.Contains("ShowInv", game.Run("screen ShowInv"));
            // Using slot 1 equips item 0.
            game.Run("press InventoryObj clickPos 1");
            game.Run("press InventoryObj UseItem");
            Assert.Equal("0", Get(game, "GlobalData.weaponEquiped"));
            game.Run("press InventoryObj clickPos 1");
            game.Run("press InventoryObj BuyIdentify");
            game.Run("press InventoryObj GoUncurse");
            // Identify and uncurse change neither the gold nor the piety.
            Assert.Equal("70", Get(game, "GlobalData.PLAYER_GOLD"));
            Assert.Equal("0", Get(game, "GlobalData.PLAYER_PIETY"));
            game.Run("press InventoryObj GoSell");
            // Selling the selected item brings the gold from 70 to 87.
            Assert.Contains("TxtGold: 87", game.Run("screen TxtGold"));
            game.Run("press GAMEMANAGER CallInv");
            // A second CallInv closes the inventory, and no question is left open.
            Assert.Equal("False", Get(game, "GlobalData.questionAsk"));
        }
    }
}
