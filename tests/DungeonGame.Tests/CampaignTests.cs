/*
 * Drives the campaign scenes through a GameHarness that each test opens in a using block. Tests
 * send text commands such as open, press, cell, wait, screen, text and frames, then check the
 * returned text and the static state in GlobalData, LevelData and the campaign managers. Most
 * tests begin with StartEpisode, which leaves the hero on the first board of episode 2 at (2,2),
 * and move with Tap, whose two clicks confirm one step or one blow. FightNearestMob repeats steps
 * and blows until the chosen mob or the hero is down, and fails after 30 rounds. Tests often set
 * statics such as PLAYER_LIFE or mob stats just before acting, so the numbers they assert follow
 * from those values rather than from the level's own.
 */
using System.Linq;
using Xunit;

// Campaign mode: the episode's dialogue, its boards one after the other, and the campaign files.
public class CampaignTests
{
    // SelectLevelRPG1 -> Dialog(2) -> DialogRPG -> the first board of episode 2 (two maps).
    static string StartEpisode(GameHarness game)
    {
        game.Open("SelectLevelRPG1");
        game.Run("press GUIMANAGER Dialog 2");
        game.Run("press GUIMANAGER GoOn");
        // Each press of GoOn that loads a board is followed by a 1.5 wait before the board is
        // read, here and in the tests below.
        game.Run("wait 1.5");
        return game.Run("screen");
    }

    /// <summary>
    /// The cell is returned as {x, y} so Assert.Equal can compare it with an int array in one step.
    /// </summary>
    static int[] Hero()
    {
        return new[] { GlobalData.PlayerPosX, GlobalData.PlayerPosY };
    }

    // Clicks a cell twice, as a player confirms a move or an attack.
    static void Tap(GameHarness game, int x, int y)
    {
        game.Run("cell " + x + " " + y);
        game.Run("cell " + x + " " + y);
        // The wait after the second click lets the caller read state one second after the move or
        // blow was confirmed.
        game.Run("wait 1");
    }

    // Walks to the nearest mob and hits it until one of the two falls; a weak hero comes to
    // each blow with one life left.
    static void FightNearestMob(GameHarness game, bool weak = false)
    {
        int[] hero = Hero();
        // The nearest mob is chosen by |dx| + |dy|, and OrderBy is stable, so ties go to the mob
        // listed first. For example, with the hero at (2,2), mobs at (3,4) and (5,2) both score 3.
        MonsterR mob = GameManagerCAMPAIGN.Instance.listMonsters
            .OrderBy(m => System.Math.Abs(m.locX - hero[0]) + System.Math.Abs(m.locY - hero[1])).First();
        // The loop allows at most 30 rounds of one step or one blow each. A fight still going
        // after that reaches Assert.Fail.
        for (int i = 0; i < 30; i++)
        {
            // The kill is seen as the chosen mob leaving listMonsters. The reference is kept from
            // the start, so a second mob is never chased.
            if (GlobalData.PLAYER_LIFE <= 0 || !GameManagerCAMPAIGN.Instance.listMonsters.Contains(mob))
            {
                return;
            }
            hero = Hero();
            // Diagonals count as adjacent, since both distances only need to be at most 1. From
            // (2,2), a mob at (3,3) is struck rather than approached.
            if (System.Math.Abs(mob.locX - hero[0]) <= 1 && System.Math.Abs(mob.locY - hero[1]) <= 1)
            {
                if (weak)
                {
                    // Life is reset to 1 before each blow, so the mob's answer can bring it to 0
                    // or below, as the restart test needs.
                    GlobalData.PLAYER_LIFE = 1;
                }
                Tap(game, mob.locX, mob.locY);
                game.Run("wait 2");
            }
            else
            {
                // The hero steps one cell toward the mob on each axis by Math.Sign, which gives a
                // diagonal step when both axes differ. With the hero at (2,2) and the mob at
                // (4,5), the tap goes to (3,3).
                Tap(game, hero[0] + System.Math.Sign(mob.locX - hero[0]), hero[1] + System.Math.Sign(mob.locY - hero[1]));
            }
        }
        Assert.Fail("the fight did not end");
    }

    [Fact]
    public void StartingAnEpisodeShowsItsDialogueThenItsFirstBoard()
    {
        using (var game = new GameHarness())
        {
            game.Open("SelectLevelRPG1");
            // The dialogue is read straight after the press, before GoOn, so its title and text
            // can be checked.
            string dialog = game.Run("press GUIMANAGER Dialog 2") + game.Run("screen");
            Assert.Contains("scene DialogRPG", dialog);
            Assert.Contains("TxtTitle: Episode 2", dialog);
            Assert.Contains("TxtDialog: A new dungeon awaits.", dialog);

            string board = StartEpisode(game);
            Assert.Contains("scene DungeonBoardCampaign", board);
            Assert.Contains("LevelName: Episode 2", board);
            Assert.Contains("TxtLife: LIFE : 7/7", board);
            Assert.Equal(4, GlobalData.DUNGEON_MODE);
            Assert.Equal(new[] { 2, 2 }, Hero());
            // Two frames must run on the board without the output reporting an error.
            Assert.DoesNotContain("error", game.Run("frames 2"));
        }
    }

    [Fact]
    public void AFightWonOnTheFirstMapIsCarriedToTheSecondThenTheCampaignEnds()
    {
        using (var game = new GameHarness())
        {
            StartEpisode(game);
            // With both life bonuses the kill heals 20% of the max for each, once: 200 + 200 on
            // top of 100, the 12 that the two dark cells on the way give and the 2 that the
            // mob's (seeded) blows take.
            GlobalData.BonusRestoreLife = true;
            GlobalData.BonusLifeAfterFight = true;
            GlobalData.PLAYER_LIFEMAX = 1000;
            GlobalData.PLAYER_LIFE = 100;
            FightNearestMob(game);
            // 100 + 200 + 200 + 12 - 2 = 510.
            Assert.Equal(510, GlobalData.PLAYER_LIFE);
            Assert.True(GlobalData.PLAYER_GOLD > 0);
            // A hit taken on the way, which the next map must not heal.
            GlobalData.PLAYER_LIFEMAX = 7;
            GlobalData.PLAYER_LIFE = 3;
            // Gold and XP are noted before leaving, so the second map can be shown to keep both as
            // they were.
            int gold = GlobalData.PLAYER_GOLD;
            int xp = (int)GlobalData.PLAYER_XP;

            // Episode 2 has a dialogue between its two maps.
            string dialog = game.Run("press GAMEMANAGER ToNextLevel") + game.Run("screen Txt");
            Assert.Contains("scene Dialog", dialog);
            Assert.Contains("TxtDialog: The stairs go down into the crypt.", dialog);
            game.Run("press GUIMANAGER GoOn");
            string second = game.Run("wait 1.5") + game.Run("screen");
            Assert.Contains("scene DungeonBoardCampaign", second);
            Assert.Contains("LevelName: The Crypt", second);
            // 3/7 is the life and max set above, carried over as they were rather than healed to
            // the max.
            Assert.Contains("TxtLife: LIFE : 3/7", second);
            Assert.Contains("TxtGold: " + gold, second);
            Assert.Equal(xp, (int)GlobalData.PLAYER_XP);
            // campaignPosi reads 2 on the episode's second map, and the map screen showed MAP 1 /
            // 2 on the first.
            Assert.Equal(2, GlobalData.campaignPosi);

            // After the last map, the closing dialogue, then the hall of fame.
            dialog = game.Run("press GAMEMANAGER ToNextLevel") + game.Run("screen Txt");
            Assert.Contains("scene Dialog", dialog);
            Assert.Contains("TxtDialog: The dungeon is cleared.", dialog);
            Assert.Contains("scene HallOfFame", game.Run("press GUIMANAGER GoOn"));
            Assert.True(GlobalData.newCampaignGame);
        }
    }

    [Fact]
    public void TheMapShowsTheEpisodeAndLeadsBackToTheSavedCell()
    {
        using (var game = new GameHarness())
        {
            StartEpisode(game);
            // (3,2) then (2,3): a cell with the same column+row sum is a new aim, not a confirming tap.
            game.Run("cell 3 2");
            game.Run("cell 2 3");
            game.Run("wait 1");
            Assert.Equal(new[] { 2, 2 }, Hero());
            // After the two aiming clicks the hero walks (2,3) and then (2,4), the cell the map
            // must lead back to.
            Tap(game, 2, 3);
            Tap(game, 2, 4);
            string map = game.Run("press GAMEMANAGER ToMap") + game.Run("screen Txt");
            Assert.Contains("scene Campaign", map);
            Assert.Contains("TxtTitle: Episode 2", map);
            Assert.Contains("TxtPosition: MAP 1 / 2", map);

            string board = game.Run("press GUIMANAGER GoOn") + game.Run("wait 1.5") + game.Run("screen");
            Assert.Contains("scene DungeonBoardCampaign", board);
            Assert.Equal(new[] { 2, 4 }, Hero());
            // dataObjectsLayer is indexed [x, y] like Hero, and the hero's entry there begins with
            // PLAYER.
            Assert.StartsWith("PLAYER", LevelData.dataObjectsLayer[2, 4]);
            Assert.DoesNotContain("error", game.Run("frames 2"));
        }
    }

    // The first map of episode 2 holds an NPC at (1,5), a shop at (3,5) and a temple at (5,5).
    [Fact]
    public void TheNpcRewardsTheShopSellsAndTheTempleTakesADeity()
    {
        using (var game = new GameHarness())
        {
            StartEpisode(game);
            Tap(game, 2, 3);
            Tap(game, 2, 4);
            Tap(game, 1, 5);
            Assert.Contains("TextNpc1: Welcome, hero. Take this.", game.Run("screen TextNpc1"));
            // Gold starts at 0 on this board, as the wall test shows, so the 80 checked below
            // comes from this first answer. The tap on (1,5) after it leaves the hero in place.
            game.Run("press GAMEMANAGER RewardsNPC1 1");
            Tap(game, 1, 5);
            Assert.Equal(80, GlobalData.PLAYER_GOLD);
            Assert.Equal(new[] { 1, 5 }, Hero());

            Tap(game, 2, 4);
            Tap(game, 3, 4);
            Tap(game, 3, 5);
            Assert.Contains("ShopRPG", game.Run("screen Shop"));
            // 80 gold is short of a potion's 100.
            game.Run("press GAMEMANAGER BuyPotion");
            Assert.False(GlobalData.buyItem4);
            // 150 - 100 = 50 left after the potion, the 50 the end panel shows later.
            GlobalData.PLAYER_GOLD = 150;
            game.Run("press GAMEMANAGER BuyPotion");
            Assert.True(GlobalData.buyItem4);
            Assert.Equal(50, GlobalData.PLAYER_GOLD);
            game.Run("press GAMEMANAGER ToCancel");

            Tap(game, 4, 4);
            Tap(game, 5, 5);
            Assert.Contains("QUESTION", game.Run("screen QUESTION"));
            // Choosing the first deity sets religionChosen to 1 and marks the hero as in a
            // religion.
            game.Run("press GAMEMANAGER ChooseDeity1");
            Assert.Equal(1, GlobalData.religionChosen);
            Assert.True(GlobalData.inReligion);

            // The end panel shows the run, and its GoNext leads to the hall of fame.
            game.Run("press GAMEMANAGER ToCredits");
            Assert.Contains("GOLD : 50", game.Run("screen EndDetails"));
            Assert.Contains("scene HallOfFame", game.Run("press GAMEMANAGER GoNext"));
        }
    }

    [Fact]
    public void ADemonRaisedByAnNpcStandsOnItsCell()
    {
        using (var game = new GameHarness())
        {
            StartEpisode(game);
            Tap(game, 2, 3);
            Tap(game, 2, 4);
            Tap(game, 1, 5);
            // The NPC's first answer raises a level 3 demon, as a fifth NPC's does.
            GameManagerCAMPAIGN.Instance.npc5Name = "DEM1";
            GameManagerCAMPAIGN.Instance.npc5Level1 = "3";
            game.Run("press GAMEMANAGER RewardsNPC5 1");
            game.Run("wait 2");
            // The demon is written into the objects layer on the NPC's own cell, and a mob_1_5
            // object, named by its column and row, appears for it.
            Assert.StartsWith("MOB-9-3", LevelData.dataObjectsLayer[1, 5]);
            Assert.Contains("mob_1_5", game.Run("screen mob_1_5"));
        }
    }

    [Fact]
    public void AStrongHeroIsHitForTheMobsBlowNotCutToTheFloor()
    {
        using (var game = new GameHarness())
        {
            StartEpisode(game);
            // The nearest mob (type 0, level 1) hits for 20 and falls to the hero's first blow. Its
            // blow takes 15 (20 less 10 defence, with the round's modifiers), not the 2 of the
            // 10% floor.
            LevelData.mobATT[0, 0] = 20;
            LevelData.mobDEF[0, 0] = 0;
            LevelData.mobHP[0, 0] = 1;
            // Attack 1000 against a mob with defence 0 and 1 HP ends the fight on the first blow,
            // so the life lost comes from the one mob blow in the comment above.
            GlobalData.PLAYER_ATTACK = 1000;
            GlobalData.PLAYER_DEFENSE = 10;
            GlobalData.PLAYER_LIFEMAX = 100;
            GlobalData.PLAYER_LIFE = 100;
            FightNearestMob(game);
            // 100 - 15 = 85. The 10% floor would have taken 2 and left 98.
            Assert.Equal(85, GlobalData.PLAYER_LIFE);
        }
    }

    [Fact]
    public void RestartGoesBackToTheSavePointNotToTheWayTheHeroWent()
    {
        using (var game = new GameHarness())
        {
            StartEpisode(game);
            Tap(game, 2, 3);
            // The save point is taken after the first step, at (2,3). This is the cell the restart
            // must return to, not the cells the fight led through.
            game.Run("press GAMEMANAGER SavePoint");
            game.Run("wait 1.5");
            Assert.True(GlobalData.ExistSavePointCAMPAIGN);
            FightNearestMob(game, true);
            Assert.True(GlobalData.PLAYER_LIFE <= 0);
            // After the death and a further 4 seconds, questionAsk must be set before ToRestart is
            // pressed.
            game.Run("wait 4");
            Assert.True(GlobalData.questionAsk);

            game.Run("press GAMEMANAGER ToRestart");
            string board = game.Run("wait 1.5") + game.Run("screen");
            Assert.Contains("scene DungeonBoardCampaign", board);
            Assert.Equal(new[] { 2, 3 }, Hero());
            // Besides the cell, restart brings life back to 7/7, the board's start value, not the
            // life the fight left.
            Assert.Contains("TxtLife: LIFE : 7/7", board);
        }
    }

    [Fact]
    public void TheBoardRefusesWallsPurchasesWithoutGoldAndLeavingMidFight()
    {
        using (var game = new GameHarness())
        {
            StartEpisode(game);
            Tap(game, 1, 2);
            // The click on (0,2) is refused, so the hero stays at (1,2).
            Tap(game, 0, 2);
            Assert.Equal(new[] { 1, 2 }, Hero());

            game.Run("press GAMEMANAGER BuyPotion");
            Assert.Equal(0, GlobalData.PLAYER_GOLD);
            Assert.False(GlobalData.buyItem4);

            game.Run("press GAMEMANAGER CallInv");
            Assert.True(GameManagerCAMPAIGN.inventoryOn);
            Assert.Contains("ShowInv", game.Run("screen ShowInv"));
            game.Run("press GAMEMANAGER CallInv");
            Assert.False(GameManagerCAMPAIGN.inventoryOn);

            // With nothing held, the sell button and a click in the second after a drink do nothing.
            game.Run("press GAMEMANAGER CallInv");
            // Pressing sell with an empty inventory must give output with no "error:" in it.
            Assert.DoesNotContain("error:", game.Run("press InventoryObj GoSell"));
            InventoryCAMPAIGN.Instance.AddItem(25, 2);
            game.Run("press InventoryObj clickPos 1");
            game.Run("press InventoryObj UseItem");
            // A click in the second after a drink must also give no error. The 1.5 wait that
            // follows leaves the inventory closed.
            Assert.DoesNotContain("error:", game.Run("press InventoryObj clickPos 2"));
            game.Run("wait 1.5");
            Assert.False(GameManagerCAMPAIGN.inventoryOn);

            // inFight is set directly, so ChooseDiceChest is pressed mid-fight and must not open
            // DiceSelect.
            GameManagerCAMPAIGN.Instance.inFight = true;
            Assert.DoesNotContain("scene DiceSelect", game.Run("press GAMEMANAGER ChooseDiceChest"));
        }
    }

    [Fact]
    public void ACampaignSavedToANamedFileIsListedLoadedBackAndDeleted()
    {
        using (var game = new GameHarness())
        {
            StartEpisode(game);
            string episode = GlobalData.CampaignTXT;
            game.Run("press GAMEMANAGER ToMainMenu");
            game.Run("press INTROMANAGER GoEditor");

            game.Run("press EDITORMANAGER SaveMenu 21");
            // A save with no name is refused, with "Empty name" shown, and the save panel stays
            // open.
            game.Run("press HoldSave SaveFile");
            Assert.Contains("infoTXT: Empty name", game.Run("screen infoTXT"));
            Assert.Contains("HoldSave", game.Run("screen HoldSave"));
            // A name with '/' is refused, while "My Camp", with a space, is taken and closes the
            // panel.
            game.Run("text slotName My/Camp");
            game.Run("press HoldSave SaveFile");
            Assert.Contains("infoTXT: No special characters allowed in name", game.Run("screen infoTXT"));
            game.Run("text slotName My Camp");
            game.Run("press HoldSave SaveFile");
            Assert.DoesNotContain("HoldSave", game.Run("screen HoldSave"));

            // CampaignTXT is emptied so that only a load can bring the episode text back.
            GlobalData.CampaignTXT = "";
            game.Run("press EDITORMANAGER LoadMenu 25");
            Assert.Contains("FileMapName(Clone): My Camp", game.Run("screen FileMapName"));
            // LoadFile with no file selected leaves CampaignTXT empty. After SelectThisFile 1, the
            // same press restores the saved episode.
            game.Run("press HoldSave LoadFile");
            Assert.Equal("", GlobalData.CampaignTXT);
            game.Run("press HoldSave SelectThisFile 1");
            game.Run("press HoldSave LoadFile");
            Assert.Equal(episode, GlobalData.CampaignTXT);
            Assert.DoesNotContain("HoldSave", game.Run("screen HoldSave"));

            game.Run("press EDITORMANAGER LoadMenu 25");
            game.Run("press HoldSave SelectThisFile 1");
            // DeleteFile removes the selected save, so its name leaves the list before the panel
            // is closed with ToCancelLoad.
            game.Run("press HoldSave DeleteFile");
            Assert.DoesNotContain("My Camp", game.Run("screen FileMapName"));
            game.Run("press HoldSave ToCancelLoad");
            Assert.DoesNotContain("HoldSave", game.Run("screen HoldSave"));
        }
    }
}
