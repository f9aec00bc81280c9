using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Prefab tables of the boards (path marks, effects, UI cards, floating numbers, dialogs), the
/// monster names shown by the Codex and the Hall of Fame, and the NPC names keyed by face.
/// </summary>
public static class GameData
{
    public static GameObject[] inPathPrefabs = new GameObject[19];
    public static GameObject[] dicePrefabs = new GameObject[7];
    public static GameObject[] effectsPrefabs = new GameObject[14];
    public static GameObject[] gamePrefabs = new GameObject[87];
    public static GameObject[] inBoardPrefabs = new GameObject[21];
    public static GameObject[] questionsPrefabs = new GameObject[23];
    public static GameObject[] showMobPrefabs = new GameObject[40];

    // [zone - 1, family, rank - 1]; families 0-9 as in the Codex: Basic, Elemental, Vampiric,
    // Magical, Poisonous, Undead, Hidden1, Hidden2, Dragon, Demon.
    public static string[,,] nameMobs = NameMobs();

    // Face (material) name -> NPC name; faces NPC1..NPC16 and their "b" variants.
    public static Dictionary<string, string> nameNPC = NameNPC();

    static string[,,] NameMobs()
    {
        string[] families = { "Basic", "Elemental", "Vampiric", "Magical", "Poisonous", "Undead", "Hidden", "Hidden", "Dragon", "Demon" };
        string[,,] names = new string[4, 10, 3];
        for (int zone = 0; zone < 4; zone++)
        {
            for (int family = 0; family < 10; family++)
            {
                for (int rank = 0; rank < 3; rank++)
                {
                    if (family >= 8)
                    {
                        names[zone, family, rank] = "Zone " + (zone + 1) + " " + families[family];
                    }
                    else
                    {
                        names[zone, family, rank] = "Zone " + (zone + 1) + " " + families[family] + " Mob " + (rank + 1);
                    }
                }
            }
        }
        return names;
    }

    static Dictionary<string, string> NameNPC()
    {
        Dictionary<string, string> names = new Dictionary<string, string>();
        for (int i = 1; i <= 16; i++)
        {
            names.Add("NPC" + i, "Villager " + i);
            names.Add("NPC" + i + "b", "Villager " + i);
        }
        return names;
    }

    public static void LoadResources()
    {
        // Path marks: 0-5 straight and corner pieces, 6-9 end of a move (direction + 5), 10-11
        // attack line, 12-15 end on a mob (direction + 11), 16 wall cast, 17 ice cast, 18 power.
        string[] inPath = { "PathH", "PathV", "PathCorner1", "PathCorner2", "PathCorner3", "PathCorner4",
            "PathEnd1", "PathEnd2", "PathEnd3", "PathEnd4", "AttackV", "AttackH",
            "AttackEnd1", "AttackEnd2", "AttackEnd3", "AttackEnd4", "WallCast", "IceCast", "PowerCast" };
        for (int i = 0; i < inPath.Length; i++)
        {
            inPathPrefabs[i] = Resources.Load("Prefabs/InPath/" + inPath[i]) as GameObject;
        }

        // 4-6: the die won at the end of a puzzle level, its face holder and the rolling die.
        for (int i = 0; i < dicePrefabs.Length; i++)
        {
            dicePrefabs[i] = Resources.Load("Prefabs/Dice/DiceReward" + i) as GameObject;
        }

        string[] effects = { "WallBreak", "Heal", "IceBlast", "ExplosionPixel", "Effect4", "Effect5", "MobDeath",
            "Effect7", "Effect8", "Potion", "Teleport", "TrapDamage", "TrapSpikes", "TrapPoison" };
        for (int i = 0; i < effects.Length; i++)
        {
            effectsPrefabs[i] = Resources.Load("Prefabs/Effects/" + effects[i]) as GameObject;
        }

        // UI cards and icons of the board screens. 23 + item id is the card of an item without a
        // card of its own; 43 + benediction is the chosen benediction.
        for (int i = 0; i < gamePrefabs.Length; i++)
        {
            gamePrefabs[i] = Resources.Load("Prefabs/Game/Game" + i) as GameObject;
        }
        string[] gameNamed = { "0:ChickenLeg", "1:ManaCharm", "2:ShopWeapon", "3:ShopArmor1", "4:ShopArmor2",
            "5:SpellOn1", "6:SpellOn2", "7:SpellOn3", "8:OverAttack", "9:OverDefense", "10:OverGold",
            "12:OverLife", "13:OverMana", "14:DamageOverPlayer", "15:LifeOverMob", "16:DamageOverMob",
            "22:CardMob", "49:UsedUp", "50:SpellBook1", "51:SpellBook2", "52:SpellBook3", "53:ButtonChicken",
            "54:ButtonManaCharm", "55:ButtonPotion", "58:ShopPotion", "59:SavePoint", "61:SpellFlame",
            "76:CardWall1", "77:CardWall2", "78:CardWall3", "81:CardNPC1", "82:CardNPC2", "83:CardNPC3",
            "84:CardNPC4", "85:CardNPC5", "86:CardNPC6" };
        foreach (string named in gameNamed)
        {
            string[] parts = named.Split(':');
            gamePrefabs[int.Parse(parts[0])] = Resources.Load("Prefabs/Game/" + parts[1]) as GameObject;
        }

        // 0-2 death skull and bones, 3/11 death questions, 4 red and 5 green numbers, 6 and 16-19
        // life tile per zone, 7 level up, 8 mob number, 15 player number, 20 blue number.
        string[] inBoard = { "Skull", "Bone1", "Bone2", "DeathQuestion", "RedNumber", "GreenNumber", "LifeTile1",
            "LevelUp", "MobNumber", "InBoard9", "InBoard10", "DeathQuestion2", "InBoard12", "InBoard13",
            "InBoard14", "PlayerNumber", "LifeTile2", "LifeTile3", "LifeTile4", "LifeTile5", "BlueNumber" };
        for (int i = 0; i < inBoard.Length; i++)
        {
            inBoardPrefabs[i] = Resources.Load("Prefabs/InBoard/" + inBoard[i]) as GameObject;
        }

        // 0 victory, 1 shop, 2-4 temples, 5/7 victory details, 6 black background, 8-11 help pages,
        // 16 end of the game, 17/18 main menus, 22 class unlocked.
        string[] questions = { "Victory", "Shop", "Temple", "Temple1", "Temple2", "VictoryDice", "BlackBackground",
            "VictoryNext", "Help1", "Help2", "Help3", "Help4", "Question12", "Question13", "Question14",
            "Question15", "VictoryEnd", "MainMenu", "MainMenuEditor", "Question19", "Question20", "Question21",
            "ClassUnlocked" };
        for (int i = 0; i < questions.Length; i++)
        {
            questionsPrefabs[i] = Resources.Load("Prefabs/Questions/" + questions[i]) as GameObject;
        }

        // Mob cards: type * 3 + rank (rank 1-3), 0 the boss overlay, 31 + variant for type 10.
        showMobPrefabs[0] = Resources.Load("Prefabs/ShowMob/BossOverlay") as GameObject;
        for (int i = 1; i < showMobPrefabs.Length; i++)
        {
            showMobPrefabs[i] = Resources.Load("Prefabs/ShowMob/ShowMob" + i) as GameObject;
        }
    }
}
