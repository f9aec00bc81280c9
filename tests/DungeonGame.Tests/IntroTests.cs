/*
 * Plays the Intro scene through the text commands of GameHarness. Each test builds a fresh
 * harness, so GlobalData and the other statics start from their first values. It then presses
 * buttons by receiver and message name and checks either the screen dump or the statics directly.
 * The codex tests walk its pages with numbered press messages and compute the expected figures
 * from the same LevelData tables the game uses, so the tests stay in step when those tables
 * change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The Intro scene: main menu, mode choice, the Codex pages and the Credit scene.
public class IntroTests
{
    // True when the screen lists an active object of exactly this name.
    static bool Shows(string screen, string name)
    {
        // A line matches only when it is the bare name or starts with the name and a colon, the
        // form a text object takes ("mobName: ..."); a plain Contains would also match longer
        // names, such as classPage10 for classPage1.
        return screen.Split('\n').Any(l => l.Trim() == name || l.StartsWith(name + ":"));
    }

    [Fact]
    public void MainMenuOpensAndClosesLogInAndCodex()
    {
        using (var game = new GameHarness())
        {
            Assert.Contains("AccountName: Guest", game.Open("Intro"));
            // The get command prints "Member = value" lines, so the whole line is searched.
            Assert.Contains("GlobalData.GameState = INTRO", game.Run("get GlobalData.GameState"));

            game.Run("press INTROMANAGER ShowLogIn");
            Assert.Contains("gui Button \"Log In\"", game.Run("screen LogIn"));
            // A menu already open takes the input: the codex stays shut.
            game.Run("press INTROMANAGER ShowCodex");
            Assert.False(Shows(game.Run("screen Codex"), "Codex"));
            game.Run("gui click Cancel");
            game.Run("frames 1");
            // The frame between the click and the check lets the click be handled before the
            // screen is read.
            Assert.False(Shows(game.Run("screen LogIn"), "LogIn"));
            // The open-menu flag is read from GlobalData for the log-in but from IntroManager for
            // the codex below, so each one is checked where it is kept.
            Assert.Contains("= False", game.Run("get GlobalData.questionAsk"));

            game.Run("press INTROMANAGER ShowCodex");
            Assert.True(Shows(game.Run("screen Codex"), "Codex"));
            Assert.Contains("= True", game.Run("get IntroManager.questionAsk"));
            // An unknown message to the codex is reported with the receiver's name instead of
            // stopping the run.
            Assert.Contains("no receiver NoSuchPage on Codex", game.Run("press Codex NoSuchPage"));
            game.Run("press Codex Cancel");
            Assert.False(Shows(game.Run("screen Codex"), "Codex"));
            Assert.Contains("= False", game.Run("get IntroManager.questionAsk"));
        }
    }

    [Fact]
    public void ChoosingAModeSetsTheStateAndScene()
    {
        using (var game = new GameHarness())
        {
            game.Open("Intro");
            Assert.Contains("scene SelectLevel", game.Run("press GAMEMODE StartPuzzle"));
            // Joining the three statics checks them in one assertion: "PUZZLE" + 1 + "NORMAL".
            Assert.Equal("PUZZLE1NORMAL", GlobalData.GameState + GlobalData.DUNGEON_MODE + GlobalData.GameMode);

            // Intro is opened again before each mode so every press starts from the menu; Open
            // does not reset the statics, only a new harness does.
            game.Open("Intro");
            Assert.Contains("scene SelectLevel", game.Run("press GAMEMODE StartRPG"));
            Assert.Equal("RPG2", GlobalData.GameState + GlobalData.DUNGEON_MODE);

            game.Open("Intro");
            // Unlike the other two modes, the rogue-like press reports the Intro scene.
            Assert.Contains("scene Intro", game.Run("press GAMEMODE StartRogueLike"));
            Assert.Equal("ROGUE3", GlobalData.GameState + GlobalData.DUNGEON_MODE);

            // The Cancel key reloads the intro: the open codex is gone, the menu state is back.
            game.Run("press INTROMANAGER ShowCodex");
            Assert.Contains("scene Intro", game.Run("button Cancel"));
            Assert.False(Shows(game.Run("screen Codex"), "Codex"));
            Assert.Equal("INTRO", GlobalData.GameState);
            // Back from the mode menu also lands on Intro.
            Assert.Contains("scene Intro", game.Run("press GAMEMODE Back"));
        }
    }

    [Fact]
    public void CodexBestiaryShowsMobNamesAndStats()
    {
        using (var game = new GameHarness())
        {
            game.Open("Intro");
            game.Run("press INTROMANAGER ShowCodex");
            // The argument 3 shows the page named mobTypePage2: the page names run one below the
            // argument.
            game.Run("press Codex GoMobType 3");
            Assert.True(Shows(game.Run("screen mobTypePage2"), "mobTypePage2"));
            game.Run("press Codex MobDetail 2");
            string s = game.Run("screen");
            // The name keeps its ^cF30F prefix exactly as the screen prints it.
            Assert.Contains("mobName: ^cF30FZone 1 Vampiric Mob 2", s);
            Assert.Contains("mobLevel: Level 7", s);
            // Rank 2 adds 10% to the level's base stats.
            Assert.Contains("mobAttack: " + Mathf.RoundToInt(LevelData.mobATT[2, 6] * 1.1f), s);
            Assert.Contains("mobLife: " + Mathf.RoundToInt(LevelData.mobHP[2, 6] * 1.1f), s);
            Assert.Contains("Add 3 on his attack.", s);

            // GoRightMob steps to the next mob of the same type, from Mob 2 to Mob 3.
            game.Run("press Codex GoRightMob");
            Assert.Contains("mobName: ^cF30FZone 1 Vampiric Mob 3", game.Run("screen mobName"));
            game.Run("press Codex GoType");
            // GoType goes back to the type page that was open, and GoRightType moves one page on,
            // from mobTypePage2 to mobTypePage3.
            game.Run("press Codex GoRightType");
            Assert.True(Shows(game.Run("screen mobTypePage3"), "mobTypePage3"));

            game.Run("press Codex GoZone");
            Assert.True(Shows(game.Run("screen pageMobZone1"), "pageMobZone1"));
            game.Run("press Codex MobZoneR2 5");
            s = game.Run("screen mob");
            Assert.Contains("mobName: ^cF30FZone 1 Poisonous Mob 2", s);
            // The poison line embeds LevelData.DamagePoison[1], so it is built from that table and
            // not from a fixed number.
            Assert.Contains("-" + LevelData.DamagePoison[1] + " life during 12 rounds.", s);
            game.Run("press Codex MobZoneR3 9");
            Assert.Contains("Fire Breath", game.Run("screen mobAbility1"));
            Assert.Contains("Damages 3 during 5 Rounds.", game.Run("screen mobAbility2"));

            // The extremist switch shows the Alt page and the VOID figures.
            game.Run("press Codex ChangeVoid");
            // ChangeVoid sets GlobalData.VOID itself, so the flag stays on for the rest of this
            // test.
            Assert.True(GlobalData.VOID);
            Assert.True(Shows(game.Run("screen pageMobZone1Alt"), "pageMobZone1Alt"));
            // With VOID on, the same Fire Breath effect reads 6 a round instead of 3.
            Assert.Contains("Damages 6 during 5 Rounds.", game.Run("screen mobAbility2"));
            game.Run("press Codex GoHome");
            Assert.True(Shows(game.Run("screen pageHome"), "pageHome"));

            // Left of a type page's first mob, then home and zone 1: the zone page opens at its first mob.
            game.Run("press Codex GoMobType 1");
            game.Run("press Codex MobDetail 1");
            game.Run("press Codex GoLeftMob");
            game.Run("press Codex GoHome");
            game.Run("press Codex GoMobZone1");
            // Engine.Errors stays empty, so stepping left past the first mob and then jumping to a
            // zone raised no error.
            Assert.Empty(Engine.Errors);
            Assert.Contains("mobName: ^cF30FZone 1 Basic Mob 1", game.Run("screen mobName"));
        }
    }

    [Fact]
    public void CodexPlayerPagesShowDiceClassesEquipmentAndLoot()
    {
        using (var game = new GameHarness())
        {
            // The static is set before the scene opens; it keeps its value until the next harness
            // restores the first values.
            GlobalData.UnlockEquipTier[17, 0] = true;
            game.Open("Intro");
            game.Run("press INTROMANAGER ShowCodex");

            game.Run("press Codex GoMobDice");
            // The dice pages show instantiated prefabs, so their objects carry the "(Clone)"
            // suffix Unity gives to copies.
            Assert.True(Shows(game.Run("screen Damage"), "Damage1(Clone)"));
            // Left of damage 1 is the last mob effect, number 50.
            game.Run("press Codex GoLeftDiceMob");
            Assert.True(Shows(game.Run("screen Effect"), "Effect50(Clone)"));
            game.Run("press Codex MobEffectDie 7");
            // MobEffectDie 7, pressed from the page holding Effect50, shows Effect41.
            Assert.True(Shows(game.Run("screen Effect"), "Effect41(Clone)"));
            game.Run("press Codex GoPlayerDice");
            game.Run("press Codex GoLeftDicePlayer");
            // Stepping left from the start of the player dice shows Effect40.
            Assert.True(Shows(game.Run("screen Effect"), "Effect40(Clone)"));

            game.Run("press Codex GoClasses");
            game.Run("press Codex ShowClass 2");
            // ShowClass 2 shows classPage0 and not classPage1; the exact-name match keeps the two
            // apart.
            Assert.True(Shows(game.Run("screen classPage"), "classPage0"));
            Assert.False(Shows(game.Run("screen classPage"), "classPage1"));

            game.Run("press Codex GoEquipment");
            // Before a type is chosen, the item name shows a "---" placeholder.
            Assert.Contains("TxtItemName: ---", game.Run("screen TxtItemName"));
            game.Run("press Codex GoEquipType 2");
            Assert.Contains("equipPrice: 100", game.Run("screen equipPrice"));
            Assert.True(Shows(game.Run("screen ItemSelected"), "ItemSelectedArmorC1(Clone)"));

            game.Run("press Codex GoScrolls");
            game.Run("press Codex GoLeftScroll");
            // Stepping left from the start of the scrolls shows scroll 30, and from the start of
            // the potions shows potion 6.
            Assert.True(Shows(game.Run("screen ItemSelected"), "ItemSelectedLootScroll30(Clone)"));
            game.Run("press Codex GoPotions");
            game.Run("press Codex GoLeftPotion");
            Assert.True(Shows(game.Run("screen ItemSelected"), "ItemSelectedLootPotion6(Clone)"));
            game.Run("press Codex GoTemples");
            Assert.True(Shows(game.Run("screen templePages"), "templePages0"));

            // Closed, the codex takes all its objects with it.
            game.Run("press Codex Cancel");
            // The frame output and the full screen are joined, so a leftover item text in either
            // one fails the check.
            Assert.DoesNotContain("TxtItemName", game.Run("frames 1") + game.Run("screen"));
        }
    }

    [Fact]
    public void CodexRefusesLockedZonesAndClassesAndOpensReachedOnes()
    {
        using (var game = new GameHarness())
        {
            game.Open("Intro");
            game.Run("press INTROMANAGER ShowCodex");
            game.Run("press Codex GoHome");
            game.Run("press Codex GoMobZone2");
            // Without zone 2 in LevelReached, GoMobZone2 leaves its page shut.
            Assert.False(Shows(game.Run("screen pageMobZone2"), "pageMobZone2"));
            game.Run("press Codex GoMobType 1");
            game.Run("press Codex MobDetail 4");
            // While zone 2 is locked, MobDetail 4 still names a zone 1 mob.
            Assert.DoesNotContain("Zone 2", game.Run("screen mobName"));
            game.Run("press Codex GoTemples");
            game.Run("press Codex GoRightTemple");
            // GoRightTemple does not show the second temple page while it is locked.
            Assert.False(Shows(game.Run("screen templePages"), "templePages1"));
            game.Run("press Codex Cancel");

            // Zone 2 reached: its mobs show the zone 2 tables, and a class once won shows.
            GlobalData.LevelReached[1] = 32;
            GlobalData.ClassUnlocked[1] = true;
            game.Run("press INTROMANAGER ShowCodex");
            game.Run("press Codex GoMobZone2");
            string s = game.Run("screen mob");
            Assert.Contains("mobName: ^cF30FZone 2 Basic Mob 1", s);
            Assert.Contains("mobLevel: Level 21", s);
            // The newline makes this reject only an attack of exactly 6, not a longer number such
            // as 60.
            Assert.DoesNotContain("mobAttack: 6\n", s);
            Assert.Contains("mobAttack: " + LevelData.mobATT[0, 0], s);
            // Opening a zone 2 mob also sets GlobalData.DUNGEON_MINIZONE to 2.
            Assert.Equal(2, GlobalData.DUNGEON_MINIZONE);
            game.Run("press Codex GoClasses");
            game.Run("press Codex GoRightClass");
            Assert.True(Shows(game.Run("screen classPage"), "classPage1"));
        }
    }

    [Fact]
    public void CreditsScrollAndReturnToIntro()
    {
        using (var game = new GameHarness())
        {
            game.Open("Intro");
            Assert.Contains("scene Credit", game.Run("press INTROMANAGER GoCredits"));
            // GameObject.Find returns the live Credits object, so its position can be sampled
            // before and after the wait.
            Transform credits = GameObject.Find("Credits").transform;
            float y0 = credits.localPosition.y;
            game.Run("wait 2");
            float y1 = credits.localPosition.y;
            // 4 s from -300 to 4000: half way after 2 s.
            Assert.InRange(y1, y0 + 1900, y0 + 2300);

            // BackToCredit keeps the Credit scene but moves the text back down, so y ends below
            // the sampled y1.
            Assert.Contains("scene Credit", game.Run("press BackToCredit BackMain"));
            Assert.True(GameObject.Find("Credits").transform.localPosition.y < y1);
            // BackToMain leaves for Intro, which shows the guest account again.
            Assert.Contains("scene Intro", game.Run("press BackToMain BackMain"));
            Assert.Contains("AccountName: Guest", game.Run("screen"));
        }
    }
}
