/*
 * Holds the game's shared balance tables, loaded prefab arrays and per-cell level layers, all as
 * static fields that are read and written together with GlobalData. InitMobsData builds the tile,
 * trap, poison and mob stat tables for the current zone and mode, then calls CalcPlayerStats,
 * which reads DamagePoison and rapportLevel, so those tables must exist first. LoadLevelResources
 * sets GlobalData.ZONEREF and the wall tiles, and LoadResources then uses ZONEREF to build the mob
 * prefab paths. The Init methods reset the layers over GlobalData.COLUMNS by GlobalData.ROWS
 * cells, which must fit the 36 by 32 arrays. ConvertLevelToText and ConvertStringToLevelArrays
 * write and read a level as one '$'-separated string, and initRogueLevels prepares a shuffled list
 * of rogue level numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Level Data.
/// </summary>
public class LevelData : MonoBehaviour {

	// Player level to poison tier.
	public static Dictionary<int,int> rapportLevel;
	/// <summary>
	/// A second level-to-tier table with earlier thresholds: keys 0 to 5 give tier 1, 6 to 9 give
	/// tier 2 and 10 to 30 give tier 3. InitMobsData rebuilds it on every call, alongside
	/// rapportLevel.
	/// </summary>
	public static Dictionary<int,int> rapportLevel2;

	// Floor tile prefabs.
	public static GameObject[] floorPrefabs = new GameObject[13];
	/// <summary>
	/// Six floor variants, filled only when LoadResources runs with VISUALIZATION_MODE 1, from
	/// paths built from the zone and DUNGEON_ALTFLOOR.
	/// </summary>
	public static GameObject[] floorColorPrefabs = new GameObject[6];

	// Level tile prefabs.
	public static GameObject[] levelPrefabs = new GameObject[60];

	// Player prefabs.
	public static GameObject[] playerPrefabs = new GameObject[17];

	// Mobs prefabs.
	public static GameObject[] mobsPrefabs = new GameObject[39];
	/// <summary>
	/// Boss counterparts of mobsPrefabs. LoadResources loads them at the same indices 1 to 38, with
	/// "Boss" added to each path.
	/// </summary>
	public static GameObject[] mobsBossPrefabs = new GameObject[39];

	// Items + Chickenar /Anubis prefabs.
	public static GameObject[] itemsPrefabs = new GameObject[30];

	// UI prefabs.
	public static GameObject[] uiPrefabs = new GameObject[19];

	// Particle prefabs.
	public static GameObject[] particlePrefabs = new GameObject[4];

	/********************************* Data Layers. ******************************************************/
	static string levelData = string.Empty;

	// Tiles.
	public static bool[,] dataTilesLayer = new bool[36,32];

	// Special Tiles.
	public static int[,] dataSpecialTilesLayer = new int[36,32];

	// Random.
	public static bool[,] dataRandomLayer = new bool[36,32];

	// Objects.
	public static string[,] dataObjectsLayer = new string[36,32];

	// Darks.
	public static bool[,] dataDarksLayer = new bool[36,32];

	// FULL.
	public static bool[,] dataFullLayer = new bool[36,32];

	public static int[,] dataFullLife = new int[36,32];

	/// <summary>
	/// Scratch arrays reused by the level parsers at each level of splitting. Because they are
	/// public statics, they keep the pieces from the most recent parse until the next parse
	/// overwrites them.
	/// </summary>
	public static string[] levelColumns = null;
	public static string[] levelRows = null;
	public static string[] indexValues = null;

  /************************ MOB GENERATION **********************************/
  public static int[] mobHPBonus = new int[11];
	/// <summary>
	/// Together with mobHPBonus, these hold one value for each of the 11 mob kinds and are set in
	/// InitMobsData. The HP, attack and defense bonuses are multiplied by the level factor in the
	/// mob stat formulas, and mobAbility is only stored.
	/// </summary>
	public static int[] mobATTBonus = new int[11];
	public static int[] mobDEFBonus = new int[11];
	public static int[] mobAbility = new int[11];

	/// <summary>
	/// Mob stats indexed by [kind, level step]. InitMobsData replaces the declared 11 by 6 arrays
	/// with 11 by 20 ones, one column for each level step within a minizone.
	/// </summary>
	public static int[,] mobHP = new int[11, 6];
	public static int[,] mobATT = new int[11,6];
	public static int[,] mobDEF = new int[11,6];

	/************************ PLAYER GENERATION **********************************/
	public static int[] playerHPBonus = new int[5];
  /// <summary>
  /// The player tables are indexed by GlobalData.PLAYER_CLASSNUM, 0 to 4. CalcPlayerStats
  /// multiplies the HP, mana, attack and defense entries by the level factor when it computes stats
  /// from scratch.
  /// </summary>
  public static int[] playerMANABonus = new int[5];
  public static int[] playerATTBonus = new int[5];
  public static int[] playerDEFBonus = new int[5];
  public static int[] playerRange = new int[5];
  public static int[] playerDamageType = new int[5];
  public static int[] playerHPBonusRPG = new int[5];
  public static int[] playerMANABonusRPG = new int[5];
  public static int[] playerATTBonusRPG = new int[5];
  public static int[] playerDEFBonusRPG = new int[5];

	/************************* DAMAGE TILE GENERATION ***********/
	public static int[] DamageTiles = new int[10];
	/// <summary>
	/// The per-tier tables are sized to the loops in InitMobsData that fill them: ten tiers each
	/// for tiles, heals, fire, gifts, book costs, traps and frost blast, and thirty poison entries
	/// laid out as ten groups of three.
	/// </summary>
	public static int[] HealTiles = new int[10];

	/// <summary>
	/// Two values for each tier; from tier 1 on, the second value is half the first.
	/// </summary>
	public static int[,] DamageFire = new int[10,2];

	public static int[] ChickenGive = new int[10];
	public static int[] ManaGive = new int[10];

	/// <summary>
	/// Three mana costs for each tier, in the ratio 1:2:3.
	/// </summary>
	public static int[,] ManaCostBooks = new int[10,3];

	public static int[] DamageTraps = new int[10];
	public static int[] DamageTrapsPoison = new int[10];

	public static int[] DamageFrozeBlast = new int[10];

	/// <summary>
	/// Entry 3*i+t holds poison tier t (0 to 2) of group i; CalcPlayerStats picks the group from
	/// the minizone and the tier from the player's level.
	/// </summary>
	public static int[] DamagePoison = new int[30];


	/// <summary>
	/// Rebuilds every balance table from the current GlobalData zone and mode flags, then refreshes
	/// the player's stats. Run it again whenever the zone, DUNGEON_MODE or VOID changes, because
	/// all values are baked in at call time.
	/// </summary>
	public static void InitMobsData()
	{
    // Outside modes 3 and 4 and the intro state, the minizone and base zone follow the current
    // zone, so the stat formulas below use the zone just loaded; modes 3 and 4 keep their own
    // minizone.
    if (GlobalData.DUNGEON_MODE != 3 && GlobalData.DUNGEON_MODE != 4 && GlobalData.GameState != "INTRO"){
      GlobalData.DUNGEON_MINIZONE = GlobalData.DUNGEON_ZONE;
      GlobalData.DUNGEON_BASEZONE = GlobalData.DUNGEON_ZONE;
    }

		// The divisor halves most table values unless VOID is set or the mode is 1. Every table
		// below uses it: DamageTiles[0] is 20 with divisor 1 and 10 with divisor 2.
		float rpgBounsMob = 1f;
		if(!GlobalData.VOID && GlobalData.DUNGEON_MODE != 1){
			rpgBounsMob = 2f;
		}

		// Rebuilt from scratch on each call, so Add never meets an existing key. Keys 0 to 6 map
		// to tier 1, 7 to 13 to tier 2 and 14 to 30 to tier 3. A level offset outside 0 to 30 has
		// no entry, so the indexer lookup in CalcPlayerStats would throw KeyNotFoundException.
		rapportLevel = new Dictionary<int,int>();
		for (int i = 0; i <= 6; i++)
		{
			rapportLevel.Add(i, 1);
		}
		for (int i = 7; i <= 13; i++)
		{
			rapportLevel.Add(i, 2);
		}
		for (int i = 14; i <= 30; i++)
		{
			rapportLevel.Add(i, 3);
		}

		rapportLevel2 = new Dictionary<int,int>();
		for (int i = 0; i <= 5; i++)
		{
			rapportLevel2.Add(i, 1);
		}
		for (int i = 6; i <= 9; i++)
		{
			rapportLevel2.Add(i, 2);
		}
		for (int i = 10; i <= 30; i++)
		{
			rapportLevel2.Add(i, 3);
		}

		// Damage Tiles:
		for (int i = 0; i < 10; i++)
		{
			// Steps of 100 per tier starting from 20: tier 3 gives 320, or 160 when halved.
			DamageTiles[i] = Mathf.CeilToInt((20+100*i)/rpgBounsMob);
		}
		// Tier 0 is a special case of 3, which becomes 2 when halved because 1.5 rounds up. Tiers
		// 1 to 9 give 6 times (i+1), so tier 1 gives 12.
		HealTiles[0] = Mathf.CeilToInt((3)/rpgBounsMob);
		for (int i = 1; i < 10; i++)
		{
			HealTiles[i] = Mathf.CeilToInt((6*(i+1))/rpgBounsMob);
		}

		// Tier 0 uses 10 and 5. Later tiers use 50 and 25 per tier, so tier 2 gives 100 and 50, or
		// 50 and 25 when halved.
		DamageFire[0,0] = Mathf.CeilToInt((10)/rpgBounsMob);
		DamageFire[0,1] = Mathf.CeilToInt((5)/rpgBounsMob);
		for (int i = 1; i < 10; i++)
		{
			DamageFire[i,0] = Mathf.CeilToInt((50*i)/rpgBounsMob);
			DamageFire[i,1] = Mathf.CeilToInt((25*i)/rpgBounsMob);
		}

		// Chicken and mana gifts follow the same curve as DamageTiles: 20 plus 100 per tier.
		for (int i = 0; i < 10; i++)
		{
			ChickenGive[i] = Mathf.CeilToInt((20+100*i)/rpgBounsMob);
			ManaGive[i] = Mathf.CeilToInt((20+100*i)/rpgBounsMob);
		}

		for (int i = 0; i < 10; i++)
		{
			// Tier 0 costs 10, 20 and 30; tier 4 costs 50, 100 and 150 before the divisor is
			// applied.
			ManaCostBooks[i,0] = Mathf.CeilToInt((i*10+10)/rpgBounsMob);
			ManaCostBooks[i,1] = Mathf.CeilToInt((i*20+20)/rpgBounsMob);
			ManaCostBooks[i,2] = Mathf.CeilToInt((i*30+30)/rpgBounsMob);
		}


		// Tier 0 is 15. Later tiers use 90 per tier, so tier 3 is 270, or 135 when halved.
		DamageTraps[0] = Mathf.CeilToInt((15)/rpgBounsMob);
		for (int i = 1; i < 10; i++)
		{
			DamageTraps[i] = Mathf.CeilToInt((90*i)/rpgBounsMob);
		}

		// The first two tiers are fixed at 5 and 25. From tier 2 the value is 75 for each step
		// above tier 1, so tier 2 is 75 and tier 3 is 150. Halved values round up, giving 3, 13
		// and 38 for the first three tiers.
		DamageTrapsPoison[0] = Mathf.CeilToInt((5)/rpgBounsMob);
		DamageTrapsPoison[1] = Mathf.CeilToInt((25)/rpgBounsMob);
		for (int i = 2; i < 10; i++)
		{
			DamageTrapsPoison[i] = Mathf.CeilToInt((75*(i-1))/rpgBounsMob);
		}

		// index advances by three on each pass, so group i fills DamagePoison[3*i], [3*i+1] and
		// [3*i+2]; indexValue stays 2 throughout.
		int index = 0;
		int indexValue = 2;
		int indexOperator = 0;
		float formula = 0;
		for (int i = 0; i < 10; i++)
		{
			// Each entry is the ceiling of 1.3 times formula, divided by the mode divisor, since
			// (10+3) times 0.1 is 1.3. For the first tier, group 0 has formula 0.5, giving 1, and
			// group 1 has formula 10.5, giving 14.
			formula = 0.5f *((i*20) + ((1f * indexValue) - 1));
			DamagePoison[index] = Mathf.CeilToInt(((10*formula) + (3*formula))*0.1f/rpgBounsMob);

			// With indexValue 2 the middle offset is 8, so group 0 has formula 4 and value 6 (5.2
			// rounded up), and group 1 has formula 14 and value 19.
			formula = 0.5f *((i*20) + (indexValue*7 - 6));
			DamagePoison[index+1] = Mathf.CeilToInt(((10*formula) + (3*formula))*0.1f/rpgBounsMob);

			// The third offset is 14, so group 0 has formula 7 and value 10 (9.1 rounded up), and
			// group 1 has formula 17 and value 23.
			formula = 0.5f *((i*20) + (indexValue*10 - 6));
			DamagePoison[index+2] = Mathf.CeilToInt(((10*formula) + (3*formula))*0.1f/rpgBounsMob);

			index = index + 3;
		}


		// Starts at 15, or 8 when halved, and each tier doubles the previous value, which is
		// already divided. With divisor 1, tier 9 is 15 times 512, or 7680.
		DamageFrozeBlast[0] = Mathf.CeilToInt((15)/rpgBounsMob);
		for (int i = 1; i < 10; i++)
		{
			DamageFrozeBlast[i] = Mathf.CeilToInt((DamageFrozeBlast[i-1]*2));
		}




      /*********** MOB GENERATION ***********************/
    mobHPBonus[0] = 1;
    mobATTBonus[0] = 1;
    mobDEFBonus[0] = 0;
    mobAbility[0] = 0;

    mobHPBonus[1] = 2;
    mobATTBonus[1] = 2;
    mobDEFBonus[1] = 1;
    mobAbility[1] = 0;

// 2
    mobHPBonus[2] = 0;
    mobATTBonus[2] = 0;
    mobDEFBonus[2] = 0;
    mobAbility[2] = 1;

    mobHPBonus[3] = 2;
    mobATTBonus[3] = 2;
    mobDEFBonus[3] = 1;
    mobAbility[3] = 0;

// 4
    mobHPBonus[4] = 0;
    mobATTBonus[4] = 1;
    mobDEFBonus[4] = 1;
    mobAbility[4] = 2;

// 5
    mobHPBonus[5] = 2;
    mobATTBonus[5] = 1;
    mobDEFBonus[5] = 1;
    mobAbility[5] = 3;

// 6  HP+2/ATT+1/DEF+2
    mobHPBonus[6] = 2;
    mobATTBonus[6] = 1;
    mobDEFBonus[6] = 2;
    mobAbility[6] = 0;

// 7  HP+3/ATT+1/DEF+1
    mobHPBonus[7] = 3;
    mobATTBonus[7] = 1;
    mobDEFBonus[7] = 1;
    mobAbility[7] = 0;

// 8  HP+4/ATT+3/DEF+2
    mobHPBonus[8] = 4;
    mobATTBonus[8] = 3;
    mobDEFBonus[8] = 2;
    mobAbility[8] = 0;

// 9 HP+5/ATT+4/DEF+3
    mobHPBonus[9] = 5;
    mobATTBonus[9] = 4;
    mobDEFBonus[9] = 3;
    mobAbility[9] = 0;

// 10 HP+4/ATT+3/DEF+3
    mobHPBonus[10] = 4;
    mobATTBonus[10] = 3;
    mobDEFBonus[10] = 3;
    mobAbility[10] = 0;

      /*********** PLAYER GENERATION ***********************/
    playerHPBonus[0] = 2;
    playerMANABonus[0] = 0;
    playerATTBonus[0] = 2;
    playerDEFBonus[0] = 2;
    playerRange[0] = 0;
    playerDamageType[0] = 0;

    playerHPBonus[1] = 2;
    playerMANABonus[1] = 2;
    playerATTBonus[1] = 1;
    playerDEFBonus[1] = 2;
    playerRange[1] = 2;
    playerDamageType[1] = 0;

    playerHPBonus[2] = 8;
    playerMANABonus[2] = 4;
    playerATTBonus[2] = 2;
    playerDEFBonus[2] = 1;
    playerRange[2] = 0;
    playerDamageType[2] = 2;

    playerHPBonus[3] = 1;
    playerMANABonus[3] = 10;
    playerATTBonus[3] = 2;
    playerDEFBonus[3] = 1;
    playerRange[3] = 1;
    playerDamageType[3] = 1;

    playerHPBonus[4] = 2;
    playerMANABonus[4] = 1;
    playerATTBonus[4] = 3;
    playerDEFBonus[4] = 1;
    playerRange[4] = 0;
    playerDamageType[4] = 0;

    // The 11 by 20 arrays replace the earlier ones on every call. The first index is the mob kind
    // j, which selects the bonus row; the second is the level step i within the minizone.
    mobHP = new int [11,20];
    mobATT = new int [11,20];
    mobDEF = new int [11,20];

    // Both branches use the level factor 0.5 times (i + (DUNGEON_MINIZONE-1)*20 + 2). The first
    // branch uses base weights 9, 5 and 3. The second uses 2 for defense and halves each result
    // before rounding.
    if(GlobalData.VOID || GlobalData.DUNGEON_MODE == 1){
      for (int i = 0; i < 20; i++)
      {
        for (int j = 0; j < 11; j++)
        {
					// Example: minizone 1 at step 2 gives a factor of 2, so kind 8 (bonuses 4, 3
					// and 2) gets HP 26, attack 16 and defense 10. Minizone 2 at step 0 gives a
					// factor of 11.
					formula = 0.5f *(i + ((GlobalData.DUNGEON_MINIZONE-1) * 20 + 2));
					mobHP[j,i] = Mathf.RoundToInt((9*formula + mobHPBonus[j]*formula));
					mobATT[j,i] = Mathf.RoundToInt((5*formula + mobATTBonus[j]*formula));
					mobDEF[j,i] = Mathf.RoundToInt((3*formula + mobDEFBonus[j]*formula));
        }
      }
		}
		else
		{
			for (int i = 0; i < 20; i++)
			{
				for (int j = 0; j < 11; j++)
				{
					formula = 0.5f *(i + ((GlobalData.DUNGEON_MINIZONE-1) * 20 + 2));
					// In this branch the same example gives HP 26/2 = 13, attack 8 and defense
					// (4+4)/2 = 4. Mathf.RoundToInt sends exact halves to the even integer, so a
					// raw 6.5 becomes 6.
					mobHP[j,i] = Mathf.RoundToInt((9*formula + mobHPBonus[j]*formula)/2f);
					mobATT[j,i] = Mathf.RoundToInt((5*formula + mobATTBonus[j]*formula)/2f);
					mobDEF[j,i] = Mathf.RoundToInt((2*formula + mobDEFBonus[j]*formula)/2f);
				}
			}
    }

    // Player stats are recalculated outside mode 3 except in the intro, and in mode 3 only for a
    // new rogue game. Both calls come after the tables above, because CalcPlayerStats indexes
    // DamagePoison and rapportLevel.
    if(GlobalData.DUNGEON_MODE != 3 && GlobalData.GameState != "INTRO"){
      CalcPlayerStats(GlobalData.DUNGEON_MODE);
    }
		if(GlobalData.DUNGEON_MODE == 3 && GlobalData.newRogueGame){
			CalcPlayerStats(GlobalData.DUNGEON_MODE);
		}
	}


  /// <summary>
  /// Sets the GlobalData player stats, then sets thiefPoison from the poison table. Stats are
  /// either computed from scratch from level and class, or raised by a per-class level-up increment
  /// added to the current values. The mode argument chooses the branch and the divisor, while the
  /// poison step reads GlobalData.DUNGEON_MODE directly.
  /// </summary>
  public static void CalcPlayerStats(int mode)
  {
		// Same divisor rule as InitMobsData, 2 unless VOID is set or the mode is 1, so player and
		// mob numbers scale together.
		float rpgBounsPlayer = 1f;
		bool rpgBonus = false;
		if(!GlobalData.VOID && mode != 1){
			rpgBounsPlayer = 2f;
		}

    // ARCADE & NOT ROGUE
    if (mode == 1 || (mode != 3 && GlobalData.PLAYER_LEVEL == (GlobalData.DUNGEON_MINIZONE-1) * 20 + 1) || (mode == 3 && GlobalData.newRogueGame) || (mode == 4 && GlobalData.newCampaignGame))
    {
      // Stats are computed from scratch in mode 1; at the first level of a minizone outside mode 3
      // (level 1, 21 or 41 for minizones 1, 2 and 3); or when a new rogue or campaign game starts.
      // The factor is 0.5 times (level + 1): level 1 gives 1 and level 3 gives 2.
      float formula = 0.5f * (GlobalData.PLAYER_LEVEL + 1f);

			// Example: class 2 at level 1 has factor 1 and HP bonus 8, so LIFEMAX is 20, or 10
			// with divisor 2. The LifeBonus percentage is then added, and life is filled to the
			// new maximum.
			GlobalData.PLAYER_LIFEMAX = Mathf.RoundToInt((12*formula + playerHPBonus[GlobalData.PLAYER_CLASSNUM]*formula)/rpgBounsPlayer);
			// Adds LifeBonus percent of the base maximum, rounded up; a maximum of 20 with
			// LifeBonus 10 adds 2.
			GlobalData.PLAYER_LIFEMAX += Mathf.CeilToInt((GlobalData.PLAYER_LIFEMAX*GlobalData.LifeBonus)/100);
      GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;

			// Mana follows the same pattern with base weight 10, ManaBonus as the percentage, and
			// mana filled to its maximum.
			GlobalData.PLAYER_MANAMAX = Mathf.RoundToInt((10*formula + playerMANABonus[GlobalData.PLAYER_CLASSNUM]*formula)/rpgBounsPlayer);
			GlobalData.PLAYER_MANAMAX += Mathf.CeilToInt((GlobalData.PLAYER_MANAMAX*GlobalData.ManaBonus)/100);
      GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;

			// Attack uses base weight 6; class 0 at level 3 (factor 2, bonus 2) gets 16 with
			// divisor 1.
			GlobalData.PLAYER_ATTACK = Mathf.RoundToInt((6*formula + playerATTBonus[GlobalData.PLAYER_CLASSNUM]*formula)/rpgBounsPlayer);
			// The total adds ten percent of the base for each PLAYER_ATTACK_BONUS point, divided
			// again by the mode divisor. A base of 20 with 5 points adds 20*50/100 = 10, for a
			// total of 30 with divisor 1.
			int pluspowerAtt = Mathf.RoundToInt((GlobalData.PLAYER_ATTACK * (GlobalData.PLAYER_ATTACK_BONUS*10))/100/rpgBounsPlayer);
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + pluspowerAtt;

			// Defense uses base weight 2 and the same bonus rule, with PLAYER_DEFENSE_BONUS.
			GlobalData.PLAYER_DEFENSE = Mathf.RoundToInt((2*formula + playerDEFBonus[GlobalData.PLAYER_CLASSNUM]*formula)/rpgBounsPlayer);
			int pluspowerDef = Mathf.RoundToInt((GlobalData.PLAYER_DEFENSE * (GlobalData.PLAYER_DEFENSE_BONUS*10))/100/rpgBounsPlayer);
			GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + pluspowerDef;

    } else {
			// In the level-up branch, each class adds fixed amounts to life, mana, attack and
			// defense. A stat whose Chosen...BONUS flag is set gets an extra amount, and all
			// amounts are divided by the divisor.
			float rpgburntPowers = 0.5f;

			float extraLife = 0f;
			float extraLifeBonus = 0f;
			float extraMana = 0f;
			float extraManaBonus = 0f;
			float extraAtt = 0f;
			float extraAttBonus = 0f;
			float extraDef = 0f;
			float extraDefBonus = 0f;
			float burntBonus = 0.5f;
			// Example: class 3 with ChosenMANABONUS and divisor 2 gains (8 + 8) / 2 = 8 mana;
			// class 0 gains 6/2 = 3 life, plus 2 more if ChosenHPBONUS is set.
			if(GlobalData.PLAYER_CLASSNUM == 0){
				extraLife = 6f/rpgBounsPlayer;
				if(GlobalData.ChosenHPBONUS){
					extraLifeBonus = 4f/rpgBounsPlayer;
				}
				extraMana = 4f/rpgBounsPlayer;
				if(GlobalData.ChosenMANABONUS){
					extraManaBonus = 4f/rpgBounsPlayer;
				}
				extraAtt = 3f/rpgBounsPlayer;
				if(GlobalData.ChosenATTBONUS){
					extraAttBonus = 4f/rpgBounsPlayer;
				}
				extraDef = 1.5f/rpgBounsPlayer;
				if(GlobalData.ChosenDEFBONUS){
					extraDefBonus = 2f/rpgBounsPlayer;
				}

			} else if(GlobalData.PLAYER_CLASSNUM == 1){
				extraLife = 6f/rpgBounsPlayer;
				if(GlobalData.ChosenHPBONUS){
					extraLifeBonus = 4f/rpgBounsPlayer;
				}
				extraMana = 5f/rpgBounsPlayer;
				if(GlobalData.ChosenMANABONUS){
					extraManaBonus = 4f/rpgBounsPlayer;
				}
				extraAtt = 3f/rpgBounsPlayer;
				if(GlobalData.ChosenATTBONUS){
					extraAttBonus = 2f/rpgBounsPlayer;
				}
				extraDef = 1.5f/rpgBounsPlayer;
				if(GlobalData.ChosenDEFBONUS){
					extraDefBonus = 2f/rpgBounsPlayer;
				}

			} else if(GlobalData.PLAYER_CLASSNUM == 2){
				extraLife = 8f/rpgBounsPlayer;
				if(GlobalData.ChosenHPBONUS){
					extraLifeBonus = 8f/rpgBounsPlayer;
				}
				extraMana = 6f/rpgBounsPlayer;
				if(GlobalData.ChosenMANABONUS){
					extraManaBonus = 4f/rpgBounsPlayer;
				}
				extraAtt = 3f/rpgBounsPlayer;
				if(GlobalData.ChosenATTBONUS){
					extraAttBonus = 4f/rpgBounsPlayer;
				}
				extraDef = 1f/rpgBounsPlayer;
				if(GlobalData.ChosenDEFBONUS){
					extraDefBonus = 2f/rpgBounsPlayer;
				}

			} else if(GlobalData.PLAYER_CLASSNUM == 3){
				extraLife = 5f/rpgBounsPlayer;
				if(GlobalData.ChosenHPBONUS){
					extraLifeBonus = 6f/rpgBounsPlayer;
				}
				extraMana = 8f/rpgBounsPlayer;
				if(GlobalData.ChosenMANABONUS){
					extraManaBonus = 8f/rpgBounsPlayer;
				}
				extraAtt = 3f/rpgBounsPlayer;
				if(GlobalData.ChosenATTBONUS){
					extraAttBonus = 4f/rpgBounsPlayer;
				}
				extraDef = 1f/rpgBounsPlayer;
				if(GlobalData.ChosenDEFBONUS){
					extraDefBonus = 2f/rpgBounsPlayer;
				}

			} else if(GlobalData.PLAYER_CLASSNUM == 4){
				extraLife = 6f/rpgBounsPlayer;
				if(GlobalData.ChosenHPBONUS){
					extraLifeBonus = 4f/rpgBounsPlayer;
				}
				extraMana = 4f/rpgBounsPlayer;
				if(GlobalData.ChosenMANABONUS){
					extraManaBonus = 6f/rpgBounsPlayer;
				}
				extraAtt = 4f/rpgBounsPlayer;
				if(GlobalData.ChosenATTBONUS){
					extraAttBonus = 2f/rpgBounsPlayer;
				}
				extraDef = 1f/rpgBounsPlayer;
				if(GlobalData.ChosenDEFBONUS){
					extraDefBonus = 2f/rpgBounsPlayer;
				}

			}

			// Current life is set to the raised maximum rather than raised by the increment, so a
			// level-up also refills life; mana below is handled the same way.
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX + extraLifeBonus + extraLife;
			GlobalData.PLAYER_LIFEMAX = GlobalData.PLAYER_LIFE;

			GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX + extraManaBonus + extraMana;
			GlobalData.PLAYER_MANAMAX = GlobalData.PLAYER_MANA;

			// Attack and defense rise by their increments, and their totals are recomputed with
			// the same percentage rule as the fresh branch; here the result is kept unrounded.
			GlobalData.PLAYER_ATTACK = GlobalData.PLAYER_ATTACK + extraAttBonus + extraAtt;
			float pluspowerAttB = (float)(GlobalData.PLAYER_ATTACK * (GlobalData.PLAYER_ATTACK_BONUS*10))/100/rpgBounsPlayer;
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + pluspowerAttB;

			GlobalData.PLAYER_DEFENSE = GlobalData.PLAYER_DEFENSE + extraDefBonus + extraDef;
			float pluspowerDefB = (float)(GlobalData.PLAYER_DEFENSE * (GlobalData.PLAYER_DEFENSE_BONUS*10))/100/rpgBounsPlayer;
			GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + pluspowerDefB;

		}

		// thiefPoison is set only outside the editor game mode. The tier comes from the player's
		// level offset within the current minizone. The table index adds three for each minizone,
		// because DamagePoison holds three entries per group.
		if(GlobalData.GameMode != "EDITOR"){
			if(GlobalData.DUNGEON_MODE != 3 && GlobalData.DUNGEON_MODE != 4){
				// Example: level 25 in minizone 2 has offset 5, which is tier 1, so the index is 1
				// + 3 - 1 = 3. thiefPoison is then DamagePoison[3] plus
				// PLAYER_ATTACK_BONUS_POISON, doubled if BonusPoison is set.
				GlobalData.thiefPoison = DamagePoison[(rapportLevel[GlobalData.PLAYER_LEVEL-(GlobalData.DUNGEON_MINIZONE-1)*20]+3*(GlobalData.DUNGEON_MINIZONE-1)-1)] + GlobalData.PLAYER_ATTACK_BONUS_POISON;
				if(GlobalData.BonusPoison){
					GlobalData.thiefPoison = GlobalData.thiefPoison * 2;
				}
			}else{
				// Modes 3 and 4 compute the same tier with thresholds instead of rapportLevel:
				// offsets 7 to 13 give tier 2. An offset below 0 gives tier 1 and one above 30
				// gives tier 3, where the dictionary would have no key.
				int levelCount = GlobalData.PLAYER_LEVEL-(GlobalData.DUNGEON_MINIZONE-1)*20;
				int rel;
				if(levelCount < 7){
					rel = 1;
				}else if(levelCount > 13){
					rel = 3;
				}else{
					rel = 2;
				}

				int levelSelect = rel+3*(GlobalData.DUNGEON_MINIZONE-1)-1;
				GlobalData.thiefPoison = DamagePoison[levelSelect] + GlobalData.PLAYER_ATTACK_BONUS_POISON;
				if(GlobalData.BonusPoison){
					GlobalData.thiefPoison = GlobalData.thiefPoison * 2;
				}
			}
		}

	}

	/// <summary>
	/// Fills levelPrefabs with the wall and liquid tiles for the current level and sets
	/// GlobalData.ZONEREF. Both branches fill the same 60 slots in the same order: four blocks of
	/// 15 (base walls, second wall set, FireWall, WaterTile). Each block runs CornerIn1-4,
	/// CornerOut1-4, Wall1-4, Between1-2, Full, so callers can index levelPrefabs the same way in
	/// either mode.
	/// </summary>
	public static void LoadLevelResources()
	{
		// Prefabs for levels.
		if(GlobalData.GameState == "ROGUE"){
			GlobalData.ZONEREF = GlobalData.DUNGEON_BASEZONE;
		}
		// A campaign level takes its prefabs from the base zone; otherwise ZONEREF is set to the
		// current zone.
		if(GlobalData.GameState == "CAMPAIGN"){
			GlobalData.ZONEREF = GlobalData.DUNGEON_BASEZONE;
		}else{
			GlobalData.ZONEREF = GlobalData.DUNGEON_ZONE;
		}

		// VISUALIZATION_MODE 0 takes the first block from the "Tiles" set keyed by DUNGEON_TYPE.
		// Any other value uses the coloured "TilesColor" set keyed by zone.
		if(GlobalData.VISUALIZATION_MODE == 0){
			int type = GlobalData.DUNGEON_TYPE;

			// Resources.Load returns null when no asset exists at the path, so a missing tile name
			// leaves its slot null until something uses it.
			levelPrefabs[0] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_CornerIn1") as GameObject;
			levelPrefabs[1] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_CornerIn2") as GameObject;
			levelPrefabs[2] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_CornerIn3") as GameObject;
			levelPrefabs[3] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_CornerIn4") as GameObject;
			levelPrefabs[4] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_CornerOut1") as GameObject;
			levelPrefabs[5] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_CornerOut2") as GameObject;
			levelPrefabs[6] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_CornerOut3") as GameObject;
			levelPrefabs[7] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_CornerOut4") as GameObject;
			levelPrefabs[8] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_Wall1") as GameObject;
			levelPrefabs[9] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_Wall2") as GameObject;
			levelPrefabs[10] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_Wall3") as GameObject;
			levelPrefabs[11] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_Wall4") as GameObject;
			levelPrefabs[12] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_Between1") as GameObject;
			levelPrefabs[13] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_Between2") as GameObject;
			levelPrefabs[14] =  Resources.Load("Prefabs/Tiles/Dungeon"+type+"_Full") as GameObject;
			// In this mode, slots 15 to 29 always use the Wall1 set, whatever the DUNGEON_TYPE.
			levelPrefabs[15] =  Resources.Load("Prefabs/Tiles/Wall1_CornerIn1") as GameObject;
			levelPrefabs[16] =  Resources.Load("Prefabs/Tiles/Wall1_CornerIn2") as GameObject;
			levelPrefabs[17] =  Resources.Load("Prefabs/Tiles/Wall1_CornerIn3") as GameObject;
			levelPrefabs[18] =  Resources.Load("Prefabs/Tiles/Wall1_CornerIn4") as GameObject;
			levelPrefabs[19] =  Resources.Load("Prefabs/Tiles/Wall1_CornerOut1") as GameObject;
			levelPrefabs[20] =  Resources.Load("Prefabs/Tiles/Wall1_CornerOut2") as GameObject;
			levelPrefabs[21] =  Resources.Load("Prefabs/Tiles/Wall1_CornerOut3") as GameObject;
			levelPrefabs[22] =  Resources.Load("Prefabs/Tiles/Wall1_CornerOut4") as GameObject;
			levelPrefabs[23] =  Resources.Load("Prefabs/Tiles/Wall1_Wall1") as GameObject;
			levelPrefabs[24] =  Resources.Load("Prefabs/Tiles/Wall1_Wall2") as GameObject;
			levelPrefabs[25] =  Resources.Load("Prefabs/Tiles/Wall1_Wall3") as GameObject;
			levelPrefabs[26] =  Resources.Load("Prefabs/Tiles/Wall1_Wall4") as GameObject;
			levelPrefabs[27] =  Resources.Load("Prefabs/Tiles/Wall1_Between1") as GameObject;
			levelPrefabs[28] =  Resources.Load("Prefabs/Tiles/Wall1_Between2") as GameObject;
			levelPrefabs[29] =  Resources.Load("Prefabs/Tiles/Wall1_Full") as GameObject;
			// Slots 30 to 44 hold the fire wall shapes and slots 45 to 59 the water shapes; every
			// dungeon type shares them.
			levelPrefabs[30] =  Resources.Load("Prefabs/Tiles/FireWall_CornerIn1") as GameObject;
			levelPrefabs[31] =  Resources.Load("Prefabs/Tiles/FireWall_CornerIn2") as GameObject;
			levelPrefabs[32] =  Resources.Load("Prefabs/Tiles/FireWall_CornerIn3") as GameObject;
			levelPrefabs[33] =  Resources.Load("Prefabs/Tiles/FireWall_CornerIn4") as GameObject;
			levelPrefabs[34] =  Resources.Load("Prefabs/Tiles/FireWall_CornerOut1") as GameObject;
			levelPrefabs[35] =  Resources.Load("Prefabs/Tiles/FireWall_CornerOut2") as GameObject;
			levelPrefabs[36] =  Resources.Load("Prefabs/Tiles/FireWall_CornerOut3") as GameObject;
			levelPrefabs[37] =  Resources.Load("Prefabs/Tiles/FireWall_CornerOut4") as GameObject;
			levelPrefabs[38] =  Resources.Load("Prefabs/Tiles/FireWall_Wall1") as GameObject;
			levelPrefabs[39] =  Resources.Load("Prefabs/Tiles/FireWall_Wall2") as GameObject;
			levelPrefabs[40] =  Resources.Load("Prefabs/Tiles/FireWall_Wall3") as GameObject;
			levelPrefabs[41] =  Resources.Load("Prefabs/Tiles/FireWall_Wall4") as GameObject;
			levelPrefabs[42] =  Resources.Load("Prefabs/Tiles/FireWall_Between1") as GameObject;
			levelPrefabs[43] =  Resources.Load("Prefabs/Tiles/FireWall_Between2") as GameObject;
			levelPrefabs[44] =  Resources.Load("Prefabs/Tiles/FireWall_Full") as GameObject;
			levelPrefabs[45] =  Resources.Load("Prefabs/Tiles/WaterTile_CornerIn1") as GameObject;
			levelPrefabs[46] =  Resources.Load("Prefabs/Tiles/WaterTile_CornerIn2") as GameObject;
			levelPrefabs[47] =  Resources.Load("Prefabs/Tiles/WaterTile_CornerIn3") as GameObject;
			levelPrefabs[48] =  Resources.Load("Prefabs/Tiles/WaterTile_CornerIn4") as GameObject;
			levelPrefabs[49] =  Resources.Load("Prefabs/Tiles/WaterTile_CornerOut1") as GameObject;
			levelPrefabs[50] =  Resources.Load("Prefabs/Tiles/WaterTile_CornerOut2") as GameObject;
			levelPrefabs[51] =  Resources.Load("Prefabs/Tiles/WaterTile_CornerOut3") as GameObject;
			levelPrefabs[52] =  Resources.Load("Prefabs/Tiles/WaterTile_CornerOut4") as GameObject;
			levelPrefabs[53] =  Resources.Load("Prefabs/Tiles/WaterTile_Wall1") as GameObject;
			levelPrefabs[54] =  Resources.Load("Prefabs/Tiles/WaterTile_Wall2") as GameObject;
			levelPrefabs[55] =  Resources.Load("Prefabs/Tiles/WaterTile_Wall3") as GameObject;
			levelPrefabs[56] =  Resources.Load("Prefabs/Tiles/WaterTile_Wall4") as GameObject;
			levelPrefabs[57] =  Resources.Load("Prefabs/Tiles/WaterTile_Between1") as GameObject;
			levelPrefabs[58] =  Resources.Load("Prefabs/Tiles/WaterTile_Between2") as GameObject;
			levelPrefabs[59] =  Resources.Load("Prefabs/Tiles/WaterTile_Full") as GameObject;
		}else{
			// The zone name becomes "X" when DRAGON is 2 or the minizone is 5, so those levels
			// share one colour set; LoadResources applies the same rule to floors.
			string zone = "" + GlobalData.DUNGEON_ZONE;
			if(GlobalData.DRAGON == 2 || GlobalData.DUNGEON_MINIZONE == 5){
				zone = "X";
			}

			levelPrefabs[0] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_CornerIn1") as GameObject;
			levelPrefabs[1] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_CornerIn2") as GameObject;
			levelPrefabs[2] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_CornerIn3") as GameObject;
			levelPrefabs[3] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_CornerIn4") as GameObject;
			levelPrefabs[4] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_CornerOut1") as GameObject;
			levelPrefabs[5] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_CornerOut2") as GameObject;
			levelPrefabs[6] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_CornerOut3") as GameObject;
			levelPrefabs[7] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_CornerOut4") as GameObject;
			levelPrefabs[8] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_Wall1") as GameObject;
			levelPrefabs[9] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_Wall2") as GameObject;
			levelPrefabs[10] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_Wall3") as GameObject;
			levelPrefabs[11] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_Wall4") as GameObject;
			levelPrefabs[12] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_Between1") as GameObject;
			levelPrefabs[13] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_Between2") as GameObject;
			levelPrefabs[14] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"_Full") as GameObject;
			// The second block also uses DUNGEON_ALTFLOOR: zone 2 with alt floor "1" loads
			// "Zone2Wall1_CornerIn1".
			levelPrefabs[15] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_CornerIn1") as GameObject;
			levelPrefabs[16] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_CornerIn2") as GameObject;
			levelPrefabs[17] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_CornerIn3") as GameObject;
			levelPrefabs[18] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_CornerIn4") as GameObject;
			levelPrefabs[19] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_CornerOut1") as GameObject;
			levelPrefabs[20] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_CornerOut2") as GameObject;
			levelPrefabs[21] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_CornerOut3") as GameObject;
			levelPrefabs[22] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_CornerOut4") as GameObject;
			levelPrefabs[23] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_Wall1") as GameObject;
			levelPrefabs[24] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_Wall2") as GameObject;
			levelPrefabs[25] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_Wall3") as GameObject;
			levelPrefabs[26] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_Wall4") as GameObject;
			levelPrefabs[27] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_Between1") as GameObject;
			levelPrefabs[28] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_Between2") as GameObject;
			levelPrefabs[29] =  Resources.Load("Prefabs/TilesColor/Zone"+zone+"Wall"+GlobalData.DUNGEON_ALTFLOOR+"_Full") as GameObject;
			levelPrefabs[30] =  Resources.Load("Prefabs/TilesColor/FireWall_CornerIn1") as GameObject;
			levelPrefabs[31] =  Resources.Load("Prefabs/TilesColor/FireWall_CornerIn2") as GameObject;
			levelPrefabs[32] =  Resources.Load("Prefabs/TilesColor/FireWall_CornerIn3") as GameObject;
			levelPrefabs[33] =  Resources.Load("Prefabs/TilesColor/FireWall_CornerIn4") as GameObject;
			levelPrefabs[34] =  Resources.Load("Prefabs/TilesColor/FireWall_CornerOut1") as GameObject;
			levelPrefabs[35] =  Resources.Load("Prefabs/TilesColor/FireWall_CornerOut2") as GameObject;
			levelPrefabs[36] =  Resources.Load("Prefabs/TilesColor/FireWall_CornerOut3") as GameObject;
			levelPrefabs[37] =  Resources.Load("Prefabs/TilesColor/FireWall_CornerOut4") as GameObject;
			levelPrefabs[38] =  Resources.Load("Prefabs/TilesColor/FireWall_Wall1") as GameObject;
			levelPrefabs[39] =  Resources.Load("Prefabs/TilesColor/FireWall_Wall2") as GameObject;
			levelPrefabs[40] =  Resources.Load("Prefabs/TilesColor/FireWall_Wall3") as GameObject;
			levelPrefabs[41] =  Resources.Load("Prefabs/TilesColor/FireWall_Wall4") as GameObject;
			levelPrefabs[42] =  Resources.Load("Prefabs/TilesColor/FireWall_Between1") as GameObject;
			levelPrefabs[43] =  Resources.Load("Prefabs/TilesColor/FireWall_Between2") as GameObject;
			levelPrefabs[44] =  Resources.Load("Prefabs/TilesColor/FireWall_Full") as GameObject;
			levelPrefabs[45] =  Resources.Load("Prefabs/TilesColor/WaterTile_CornerIn1") as GameObject;
			levelPrefabs[46] =  Resources.Load("Prefabs/TilesColor/WaterTile_CornerIn2") as GameObject;
			levelPrefabs[47] =  Resources.Load("Prefabs/TilesColor/WaterTile_CornerIn3") as GameObject;
			levelPrefabs[48] =  Resources.Load("Prefabs/TilesColor/WaterTile_CornerIn4") as GameObject;
			levelPrefabs[49] =  Resources.Load("Prefabs/TilesColor/WaterTile_CornerOut1") as GameObject;
			levelPrefabs[50] =  Resources.Load("Prefabs/TilesColor/WaterTile_CornerOut2") as GameObject;
			levelPrefabs[51] =  Resources.Load("Prefabs/TilesColor/WaterTile_CornerOut3") as GameObject;
			levelPrefabs[52] =  Resources.Load("Prefabs/TilesColor/WaterTile_CornerOut4") as GameObject;
			levelPrefabs[53] =  Resources.Load("Prefabs/TilesColor/WaterTile_Wall1") as GameObject;
			levelPrefabs[54] =  Resources.Load("Prefabs/TilesColor/WaterTile_Wall2") as GameObject;
			levelPrefabs[55] =  Resources.Load("Prefabs/TilesColor/WaterTile_Wall3") as GameObject;
			levelPrefabs[56] =  Resources.Load("Prefabs/TilesColor/WaterTile_Wall4") as GameObject;
			levelPrefabs[57] =  Resources.Load("Prefabs/TilesColor/WaterTile_Between1") as GameObject;
			levelPrefabs[58] =  Resources.Load("Prefabs/TilesColor/WaterTile_Between2") as GameObject;
			levelPrefabs[59] =  Resources.Load("Prefabs/TilesColor/WaterTile_Full") as GameObject;
		}

	}

	/// <summary>
	/// Loads the player, item, mob, UI, particle and floor prefabs for the current class, gender,
	/// zone and mode. Prefabs that never change are loaded only while floorPrefabs[0] is still
	/// null. Slot 0 is refilled on every call right after that guard, so the guarded block runs
	/// only once. Mob paths read GlobalData.ZONEREF, so if LoadLevelResources has not run for this
	/// level, the previous zone's mobs are loaded.
	/// </summary>
	public static void LoadResources()
	{

		// Gender comes from the current class's flag, with true meaning "Male". It is skipped only
		// in mode 3 when both loadback flags are set. PLAYER_GENDER then forms part of the player
		// prefab path below.
		if(GlobalData.DUNGEON_MODE != 3 || !GlobalData.loadbackRogue || !GlobalData.loadbackCampaign){
			switch (GlobalData.PLAYER_CLASSNUM)
			{
				case 0:
					if (GlobalData.WARRIOR_GENDER)
					{
						GlobalData.PLAYER_GENDER = "Male";
					}
					else
					{
						GlobalData.PLAYER_GENDER = "Female";
					}
					break;

				case 1:
					if (GlobalData.ARCHER_GENDER)
					{
						GlobalData.PLAYER_GENDER = "Male";
					}
					else
					{
						GlobalData.PLAYER_GENDER = "Female";
					}
					break;

				case 2:
					if (GlobalData.PRIEST_GENDER)
					{
						GlobalData.PLAYER_GENDER = "Male";
					}
					else
					{
						GlobalData.PLAYER_GENDER = "Female";
					}
					break;

				case 3:
					if (GlobalData.MAGE_GENDER)
					{
						GlobalData.PLAYER_GENDER = "Male";
					}
					else
					{
						GlobalData.PLAYER_GENDER = "Female";
					}
					break;

				case 4:
					if (GlobalData.THIEF_GENDER)
					{
						GlobalData.PLAYER_GENDER = "Male";
					}
					else
					{
						GlobalData.PLAYER_GENDER = "Female";
					}
					break;
			}
		}


		// This guarded block fills floor slots 1 to 4, most player slots, the mob life bar, the UI
		// and the particles. The slots it skips are filled later in this method on every call.
		if (floorPrefabs[0] == null)
		{
			// Floor tile prefabs.
			floorPrefabs[1] =  Resources.Load("Prefabs/Tiles/Empty") as GameObject;
			floorPrefabs[2] =  Resources.Load("Prefabs/Tiles/Destroy_Tile") as GameObject;
			floorPrefabs[3] =  Resources.Load("Prefabs/Tiles/Create_Tile") as GameObject;
			floorPrefabs[4] =  Resources.Load("Prefabs/Tiles/Position") as GameObject;



			// Death Spot & Melee Attack Scale.
			playerPrefabs[1] =  Resources.Load("Prefabs/Creatures/PlayerDeath") as GameObject;
			// Slots 3 to 13 hold HitMob0 to HitMob10 in order, so slot n+3 holds HitMob n; slot 2,
			// the class hit effect, is reloaded later on every call.
			playerPrefabs[3] =  Resources.Load("Prefabs/Creatures/HitMob0") as GameObject;
			playerPrefabs[4] =  Resources.Load("Prefabs/Creatures/HitMob1") as GameObject;
			playerPrefabs[5] =  Resources.Load("Prefabs/Creatures/HitMob2") as GameObject;
			playerPrefabs[6] =  Resources.Load("Prefabs/Creatures/HitMob3") as GameObject;
			playerPrefabs[7] =  Resources.Load("Prefabs/Creatures/HitMob4") as GameObject;
			playerPrefabs[8] =  Resources.Load("Prefabs/Creatures/HitMob5") as GameObject;
			playerPrefabs[9] =  Resources.Load("Prefabs/Creatures/HitMob6") as GameObject;
			playerPrefabs[10] =  Resources.Load("Prefabs/Creatures/HitMob7") as GameObject;
			playerPrefabs[11] =  Resources.Load("Prefabs/Creatures/HitMob8") as GameObject;
			playerPrefabs[12] =  Resources.Load("Prefabs/Creatures/HitMob9") as GameObject;
			playerPrefabs[13] =  Resources.Load("Prefabs/Creatures/HitMob10") as GameObject;
			playerPrefabs[14] =  Resources.Load("Prefabs/Dice/StateMob") as GameObject;
			playerPrefabs[15] =  Resources.Load("Prefabs/Effects/HitPoison") as GameObject;

			playerPrefabs[16] =  Resources.Load("Prefabs/Creatures/PlayerHolder") as GameObject;

			// UI.
			mobsPrefabs[0] =  Resources.Load("Prefabs/Creatures/MobLifeBar") as GameObject;
			// mobsPrefabs[0] is loaded only here, while slots 1 to 38 are reloaded on each call.
			uiPrefabs[0] =  Resources.Load("Prefabs/UI/PlayerPortrait") as GameObject;
			uiPrefabs[1] =  Resources.Load("Prefabs/UI/Death") as GameObject;
			uiPrefabs[2] =  Resources.Load("Prefabs/UI/UP_LifePlayer") as GameObject;
			uiPrefabs[3] =  Resources.Load("Prefabs/UI/DOWN_LifePlayer") as GameObject;
			uiPrefabs[4] =  Resources.Load("Prefabs/UI/UP_LifeMob") as GameObject;
			uiPrefabs[5] =  Resources.Load("Prefabs/UI/DOWN_LifeMob") as GameObject;
			uiPrefabs[6] =  Resources.Load("Prefabs/UI/UP_Mana") as GameObject;
			uiPrefabs[7] =  Resources.Load("Prefabs/UI/UP_Gold") as GameObject;
			uiPrefabs[8] =  Resources.Load("Prefabs/UI/UP_Piety") as GameObject;
			uiPrefabs[9] =  Resources.Load("Prefabs/UI/UP_Attack") as GameObject;
			uiPrefabs[10] =  Resources.Load("Prefabs/UI/UP_Defense") as GameObject;
			uiPrefabs[11] =  Resources.Load("Prefabs/UI/ItemSlot1") as GameObject;
			uiPrefabs[12] =  Resources.Load("Prefabs/UI/ItemSlot2") as GameObject;
			uiPrefabs[13] =  Resources.Load("Prefabs/UI/ItemSlot3") as GameObject;
			uiPrefabs[14] =  Resources.Load("Prefabs/UI/ItemSlot4") as GameObject;
			uiPrefabs[15] =  Resources.Load("Prefabs/UI/ItemSlot5") as GameObject;
			uiPrefabs[16] =  Resources.Load("Prefabs/UI/ItemSlot6") as GameObject;
			uiPrefabs[17] =  Resources.Load("Prefabs/UI/ItemSlot7") as GameObject;
			uiPrefabs[18] =  Resources.Load("Prefabs/UI/ItemSlot8") as GameObject;

			particlePrefabs[0] =  Resources.Load("Prefabs/Particles/Dark_Explode") as GameObject;
			particlePrefabs[1] =  Resources.Load("Prefabs/Particles/ObjectPickup") as GameObject;
			particlePrefabs[2] =  Resources.Load("Prefabs/Particles/PlayerDeath") as GameObject;

		}

		// Dark Prefab.
		floorPrefabs[0] =  Resources.Load("Prefabs/Tiles/Dark") as GameObject;

		// Opaque.
		floorPrefabs[5] =  Resources.Load("Prefabs/Tiles/Opaque") as GameObject;


		// Player "HIT" prefabs.
		playerPrefabs[2] = Resources.Load("Prefabs/Creatures/HitPlayer"+GlobalData.PLAYER_CLASSNUM) as GameObject;
		// itemsPath holds the zone's creature folder, "Prefabs/CreaturesZone" followed by ZONEREF,
		// and is used only for the mob and boss paths.
		string itemsPath = string.Empty;
		string mobsPath = string.Empty;

		itemsPath = "Prefabs/CreaturesZone" + GlobalData.ZONEREF;
		// The player path joins the class number and the gender, so class 1 with gender "Female"
		// loads "Prefabs/Creatures/Player1Female".
		playerPrefabs[0] =  Resources.Load("Prefabs/Creatures/Player"+GlobalData.PLAYER_CLASSNUM+ GlobalData.PLAYER_GENDER) as GameObject;

		// Items prefabs.
		itemsPrefabs[0] =  Resources.Load("Prefabs/Items/Spell") as GameObject;
		itemsPrefabs[1] =  Resources.Load("Prefabs/Items/Life") as GameObject;
		itemsPrefabs[2] =  Resources.Load("Prefabs/Items/Mana") as GameObject;
		itemsPrefabs[5] =  Resources.Load("Prefabs/Items/Gold") as GameObject;
		itemsPrefabs[6] =  Resources.Load("Prefabs/Items/Altar") as GameObject;
		itemsPrefabs[7] =  Resources.Load("Prefabs/Items/Shop") as GameObject;
		itemsPrefabs[8] =  Resources.Load("Prefabs/Items/DivineWard") as GameObject;
		itemsPrefabs[9] =  Resources.Load("Prefabs/Items/MagicalWard") as GameObject;
		itemsPrefabs[10] =  Resources.Load("Prefabs/Items/NaturalTrap") as GameObject;
		itemsPrefabs[11] =  Resources.Load("Prefabs/Items/Door1") as GameObject;
		itemsPrefabs[12] =  Resources.Load("Prefabs/Items/Key1") as GameObject;
		itemsPrefabs[13] =  Resources.Load("Prefabs/Items/Door2") as GameObject;
		itemsPrefabs[14] =  Resources.Load("Prefabs/Items/Key2") as GameObject;
		itemsPrefabs[15] =  Resources.Load("Prefabs/Items/Door3") as GameObject;
		itemsPrefabs[16] =  Resources.Load("Prefabs/Items/Key3") as GameObject;

		itemsPrefabs[17] =  Resources.Load("Prefabs/Items/Teleport1A") as GameObject;
		itemsPrefabs[18] =  Resources.Load("Prefabs/Items/Teleport1B") as GameObject;
		itemsPrefabs[19] =  Resources.Load("Prefabs/Items/Teleport2A") as GameObject;
		itemsPrefabs[20] =  Resources.Load("Prefabs/Items/Teleport2B") as GameObject;
		itemsPrefabs[21] =  Resources.Load("Prefabs/Items/Teleport3A") as GameObject;
		itemsPrefabs[22] =  Resources.Load("Prefabs/Items/Teleport3B") as GameObject;

		itemsPrefabs[23] =  Resources.Load("Prefabs/Items/InfoPanel") as GameObject;
		itemsPrefabs[24] =  Resources.Load("Prefabs/Items/Npc1b") as GameObject;
		itemsPrefabs[25] =  Resources.Load("Prefabs/Items/Npc2b") as GameObject;
		itemsPrefabs[26] =  Resources.Load("Prefabs/Items/Npc3b") as GameObject;
		itemsPrefabs[27] =  Resources.Load("Prefabs/Items/Npc4b") as GameObject;
		itemsPrefabs[28] =  Resources.Load("Prefabs/Items/Npc5b") as GameObject;

		itemsPrefabs[29] =  Resources.Load("Prefabs/Items/FireTrap") as GameObject;

		// Mode 3 uses the "Attack1" and "Defense1" pickups in slots 3 and 4; all other modes use
		// "Attack" and "Defense".
		if(GlobalData.DUNGEON_MODE == 3){
			itemsPrefabs[3] =  Resources.Load("Prefabs/Items/Attack1") as GameObject;
			itemsPrefabs[4] =  Resources.Load("Prefabs/Items/Defense1") as GameObject;
		}else{
			itemsPrefabs[3] =  Resources.Load("Prefabs/Items/Attack") as GameObject;
			itemsPrefabs[4] =  Resources.Load("Prefabs/Items/Defense") as GameObject;
		}

		// "Mob" prefabs.
		if(GlobalData.VOID && GlobalData.DUNGEON_MODE != 1){
			mobsPath = "Alt";
		}
		// mobsPath is "Alt" exactly when VOID is set outside mode 1. With zone 2 and no suffix,
		// slot 1 loads "Prefabs/CreaturesZone2/Zone2Type1Mob1". Slots 1 to 18 cover types 1 to 6
		// with three mobs each, and slots 19 to 22 cover types 7 to 10 with one mob each.
		mobsPrefabs[1] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type1Mob1"+mobsPath) as GameObject;
		mobsPrefabs[2] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type1Mob2"+mobsPath) as GameObject;
		mobsPrefabs[3] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type1Mob3"+mobsPath) as GameObject;
		mobsPrefabs[4] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type2Mob1"+mobsPath) as GameObject;
		mobsPrefabs[5] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type2Mob2"+mobsPath) as GameObject;
		mobsPrefabs[6] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type2Mob3"+mobsPath) as GameObject;
		mobsPrefabs[7] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type3Mob1"+mobsPath) as GameObject;
		mobsPrefabs[8] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type3Mob2"+mobsPath) as GameObject;
		mobsPrefabs[9] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type3Mob3"+mobsPath) as GameObject;
		mobsPrefabs[10] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type4Mob1"+mobsPath) as GameObject;
		mobsPrefabs[11] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type4Mob2"+mobsPath) as GameObject;
		mobsPrefabs[12] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type4Mob3"+mobsPath) as GameObject;
		mobsPrefabs[13] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type5Mob1"+mobsPath) as GameObject;
		mobsPrefabs[14] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type5Mob2"+mobsPath) as GameObject;
		mobsPrefabs[15] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type5Mob3"+mobsPath) as GameObject;
		mobsPrefabs[16] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type6Mob1"+mobsPath) as GameObject;
		mobsPrefabs[17] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type6Mob2"+mobsPath) as GameObject;
		mobsPrefabs[18] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type6Mob3"+mobsPath) as GameObject;
		mobsPrefabs[19] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type7Mob1"+mobsPath) as GameObject;
		mobsPrefabs[20] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type8Mob1"+mobsPath) as GameObject;
		mobsPrefabs[21] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type9Mob1"+mobsPath) as GameObject;
		mobsPrefabs[22] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type10Mob1"+mobsPath) as GameObject;

		// Slots 23 to 38 are sixteen creatures that do not depend on the zone, Type11Mob1 to
		// Type11Mob16.
		mobsPrefabs[23] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob1") as GameObject;
		mobsPrefabs[24] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob2") as GameObject;
		mobsPrefabs[25] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob3") as GameObject;
		mobsPrefabs[26] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob4") as GameObject;
		mobsPrefabs[27] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob5") as GameObject;
		mobsPrefabs[28] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob6") as GameObject;
		mobsPrefabs[29] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob7") as GameObject;
		mobsPrefabs[30] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob8") as GameObject;
		mobsPrefabs[31] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob9") as GameObject;
		mobsPrefabs[32] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob10") as GameObject;
		mobsPrefabs[33] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob11") as GameObject;
		mobsPrefabs[34] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob12") as GameObject;
		mobsPrefabs[35] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob13") as GameObject;
		mobsPrefabs[36] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob14") as GameObject;
		mobsPrefabs[37] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob15") as GameObject;
		mobsPrefabs[38] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob16") as GameObject;

		// Boss slots mirror mobsPrefabs slot for slot, with "Boss" placed before the optional
		// "Alt" suffix.
		mobsBossPrefabs[1] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type1Mob1Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[2] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type1Mob2Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[3] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type1Mob3Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[4] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type2Mob1Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[5] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type2Mob2Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[6] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type2Mob3Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[7] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type3Mob1Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[8] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type3Mob2Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[9] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type3Mob3Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[10] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type4Mob1Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[11] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type4Mob2Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[12] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type4Mob3Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[13] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type5Mob1Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[14] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type5Mob2Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[15] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type5Mob3Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[16] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type6Mob1Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[17] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type6Mob2Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[18] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type6Mob3Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[19] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type7Mob1Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[20] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type8Mob1Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[21] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type9Mob1Boss"+mobsPath) as GameObject;
		mobsBossPrefabs[22] =  Resources.Load(itemsPath+"/Zone"+GlobalData.ZONEREF+"Type10Mob1Boss"+mobsPath) as GameObject;

		mobsBossPrefabs[23] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob1Boss") as GameObject;
		mobsBossPrefabs[24] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob2Boss") as GameObject;
		mobsBossPrefabs[25] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob3Boss") as GameObject;
		mobsBossPrefabs[26] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob4Boss") as GameObject;
		mobsBossPrefabs[27] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob5Boss") as GameObject;
		mobsBossPrefabs[28] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob6Boss") as GameObject;
		mobsBossPrefabs[29] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob7Boss") as GameObject;
		mobsBossPrefabs[30] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob8Boss") as GameObject;
		mobsBossPrefabs[31] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob9Boss") as GameObject;
		mobsBossPrefabs[32] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob10Boss") as GameObject;
		mobsBossPrefabs[33] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob11Boss") as GameObject;
		mobsBossPrefabs[34] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob12Boss") as GameObject;
		mobsBossPrefabs[35] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob13Boss") as GameObject;
		mobsBossPrefabs[36] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob14Boss") as GameObject;
		mobsBossPrefabs[37] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob15Boss") as GameObject;
		mobsBossPrefabs[38] =  Resources.Load("Prefabs/CreaturesNPC/Type11Mob16Boss") as GameObject;

		#region RPG_MODE
		// The "RPG" suffix applies when VOID is not set and the mode is not 1, the same condition
		// that halves values in InitMobsData. It selects the FireWall and ForceWall variants
		// below, and mode 1 uses neither suffix.
		string mode = string.Empty;
		if(!GlobalData.VOID && GlobalData.DUNGEON_MODE != 1){
			mode = "RPG";
		}
		#endregion


		#region NORMAL WALLS LEVEL
		// VISUALIZATION_MODE 1 replaces the dark tile with "Dark2" and loads floors and walls
		// coloured by zone; any other mode loads the paper set. In both branches, slots 9 to 12
		// come from the Editor folder.
		if(GlobalData.VISUALIZATION_MODE == 1){
			floorPrefabs[0] =  Resources.Load("Prefabs/Tiles/Dark2") as GameObject;



			string zone = "" + GlobalData.DUNGEON_ZONE;
			if(GlobalData.DRAGON == 2 || GlobalData.DUNGEON_MINIZONE == 5){
				zone = "X";
			}
			// Floor tiles prefabs.
			floorColorPrefabs[0] =  Resources.Load("Prefabs/TilesColor/FloorSetZ"+zone+GlobalData.DUNGEON_ALTFLOOR+"1") as GameObject;
			// Floor names join zone, alt floor and a digit 1 to 6, so zone 2 with alt floor "1"
			// gives "FloorSetZ211" up to "FloorSetZ216".
			floorColorPrefabs[1] =  Resources.Load("Prefabs/TilesColor/FloorSetZ"+zone+GlobalData.DUNGEON_ALTFLOOR+"2") as GameObject;
			floorColorPrefabs[2] =  Resources.Load("Prefabs/TilesColor/FloorSetZ"+zone+GlobalData.DUNGEON_ALTFLOOR+"3") as GameObject;
			floorColorPrefabs[3] =  Resources.Load("Prefabs/TilesColor/FloorSetZ"+zone+GlobalData.DUNGEON_ALTFLOOR+"4") as GameObject;
			floorColorPrefabs[4] =  Resources.Load("Prefabs/TilesColor/FloorSetZ"+zone+GlobalData.DUNGEON_ALTFLOOR+"5") as GameObject;
			floorColorPrefabs[5] =  Resources.Load("Prefabs/TilesColor/FloorSetZ"+zone+GlobalData.DUNGEON_ALTFLOOR+"6") as GameObject;
			floorPrefabs[6] =  Resources.Load("Prefabs/TilesColor/HardWallZ"+zone+GlobalData.DUNGEON_ALTFLOOR) as GameObject;
			floorPrefabs[7] =  Resources.Load("Prefabs/TilesColor/WaterTile") as GameObject;
			// In colour mode the force wall is keyed by zone and suffix, so zone "X" without the
			// RPG suffix loads "ForceWallZX".
			floorPrefabs[8] =  Resources.Load("Prefabs/TilesColor/FireWall"+mode) as GameObject;
			floorPrefabs[9] =  Resources.Load("Prefabs/Editor/ForceWallZ"+zone+mode) as GameObject;
			floorPrefabs[10] =  Resources.Load("Prefabs/Editor/HardWallZ"+zone+GlobalData.DUNGEON_ALTFLOOR) as GameObject;
			floorPrefabs[11] =  Resources.Load("Prefabs/Editor/WaterTile") as GameObject;
			floorPrefabs[12] =  Resources.Load("Prefabs/Editor/FireWall") as GameObject;

		}else{
			// In paper mode only the force wall depends on DUNGEON_TYPE; the other walls and the
			// liquids are shared.
			floorPrefabs[6] =  Resources.Load("Prefabs/Tiles/HardWall") as GameObject;
			floorPrefabs[7] =  Resources.Load("Prefabs/Tiles/WaterTile") as GameObject;
			floorPrefabs[8] =  Resources.Load("Prefabs/Tiles/FireWall"+mode) as GameObject;
			floorPrefabs[9] =  Resources.Load("Prefabs/Editor/ForceWallPaper"+GlobalData.DUNGEON_TYPE+mode) as GameObject;
			floorPrefabs[10] =  Resources.Load("Prefabs/Editor/HardWallPaper") as GameObject;
			floorPrefabs[11] =  Resources.Load("Prefabs/Editor/WaterTilePaper") as GameObject;
			floorPrefabs[12] =  Resources.Load("Prefabs/Editor/FireWallPaper") as GameObject;
		}

		#endregion

	}



	/*
	** Method: Intro generate arrays
	** Here we initialize all arrays.
	*/
	public static void InitDarkLayers()
	{
		// Marks every cell in the COLUMNS by ROWS area dark and not full, then marks the outer
		// ring full; the other layers are left untouched. COLUMNS must not exceed 36 and ROWS must
		// not exceed 32, or indexing throws.
		for(int i=0; i < GlobalData.COLUMNS; i++){
			for(int j=0; j < GlobalData.ROWS ; j++){
				dataDarksLayer[i, j] = true;
				dataFullLayer[i, j] = false;
			}
		}

		// The ring is written after the clear so border cells end up full. With 16 columns and 12
		// rows, that is columns 0 and 15 and rows 0 and 11, 52 cells in all.
		for(int i=0; i < GlobalData.COLUMNS; i++){
			dataFullLayer[i, 0] = true;
			dataFullLayer[i, GlobalData.ROWS -1] = true;
		}
		for(int j=0; j < GlobalData.ROWS ; j++){
			dataFullLayer[0, j] = true;
			dataFullLayer[GlobalData.COLUMNS -1, j] = true;
		}
	}

	/// <summary>
	/// Writes walls on the outer ring of the special-tile and object layers and leaves inner cells
	/// as they are. In mode 3 the wall string carries four extra "-0" fields, matching the longer
	/// strings InitDataObjectsLayers and the parser use in that mode.
	/// </summary>
	public static void InitBoard()
	{
		string Object = "WALL-1-0-0";
		if (GlobalData.DUNGEON_MODE == 3){
			Object = "WALL-1-0-0-0-0-0-0";
		}

		// Init Special Tiles.
		for(int i=0; i < GlobalData.COLUMNS; i++){
			dataSpecialTilesLayer[i, 0] = 1;
			dataObjectsLayer[i, 0] = Object;
			dataSpecialTilesLayer[i, GlobalData.ROWS -1] = 1;
			dataObjectsLayer[i, GlobalData.ROWS -1] = Object;
		}
		for(int j=0; j < GlobalData.ROWS ; j++){
			dataSpecialTilesLayer[0, j] = 1;
			dataObjectsLayer[0, j] = Object;
			dataSpecialTilesLayer[GlobalData.COLUMNS -1, j] = 1;
			dataObjectsLayer[GlobalData.COLUMNS -1, j] = Object;
		}

	}


	/*
	** Method: Initialize the arrays that keep the location of floors and walls.
	** Limits are the Columns and Rows. (cell number)
	*/
	public static void InitDataLayers()
	{
		// Init Objects.
		InitDataObjectsLayers();

		// Init Grounds.
		for(int i=0; i < GlobalData.COLUMNS; i++){
			// Resets the layers for a new level. The object layer is cleared first; then every
			// cell is set dark, tile-free, special 0, random and not full, and the ring gets
			// special 1 and full. The player string is written last, so the clears above cannot
			// overwrite it.
			for(int j=0; j < GlobalData.ROWS ; j++){
				dataDarksLayer[i, j] = true;
				dataTilesLayer[i, j] = false;
				dataSpecialTilesLayer[i, j] = 0;
				dataRandomLayer[i, j] = true;
				dataFullLayer[i, j] = false;


			}
		}

		// Init Special Tiles.
		for(int i=0; i < GlobalData.COLUMNS; i++){
			dataSpecialTilesLayer[i, 0] = 1;
			dataSpecialTilesLayer[i, GlobalData.ROWS -1] = 1;
			dataFullLayer[i, 0] = true;
			dataFullLayer[i, GlobalData.ROWS -1] = true;
		}
		for(int j=0; j < GlobalData.ROWS ; j++){
			dataSpecialTilesLayer[0, j] = 1;
			dataSpecialTilesLayer[GlobalData.COLUMNS -1, j] = 1;
			dataFullLayer[0, j] = true;
			dataFullLayer[GlobalData.COLUMNS -1, j] = true;
		}


		// Player.
		dataObjectsLayer[2, 2] = "PLAYER-0-1-0";
		// In mode 3 the player string gets the same four extra zero fields as every other object
		// string in that mode.
		if (GlobalData.DUNGEON_MODE == 3){
			dataObjectsLayer[2, 2] = "PLAYER-0-1-0-0-0-0-0";
		}
	}

	/// <summary>
	/// Init data objects layers
	/// </summary>
	public static void InitDataObjectsLayers()
	{
		// Every cell gets the empty object string "0-0-0-1", or an eight-field version with four
		// extra zeros in mode 3. CalcMaxLevel relies on fields 1 and 2 of these strings being
		// numeric.
		for(int i=0; i < GlobalData.COLUMNS; i++){
			for(int j=0; j < GlobalData.ROWS ; j++){
				dataObjectsLayer[i, j] = "0-0-0-1";
				if (GlobalData.DUNGEON_MODE == 3){
					dataObjectsLayer[i, j] = "0-0-0-1-0-0-0-0";
				}
			}
		}
	}


	/*
	** Method: Convert Level to Text
	*/
	public static string ConvertLevelToText(bool [,] _dataTilesLayer, int[,] _dataSpecialTilesLayer, bool [,] _dataRandomLayer, string [,] _dataObjectsLayer)
	{


		// Serializes the GlobalData header, the four given layers and the panel and NPC texts into
		// one '$'-separated string, which is also kept in levelData. The fields are: 0 version, 1
		// map type, 2 size, 3 type, 4 name, 5 comment, 6 creator, 7 boss level, 8 zone, 9 grid, 10
		// alt floor, 11 dragon, 12 panel, and 13 to 17 for NPC 1 to 5. ConvertStringToLevelArrays
		// reads the same positions.
		string panel = string.Empty;
		string npc1 = string.Empty;
		string npc2 = string.Empty;
		string npc3 = string.Empty;
		string npc4 = string.Empty;
		string npc5 = string.Empty;

		// Each non-null slot k becomes "(k+1)|text@", so slots 0 and 2 holding "Hi" and "Yo" give
		// "1|Hi@3|Yo@". An all-null array gives an empty field. The reader relies on the 1-based
		// number and the trailing '@', so text containing '|', '@' or '$' would split in the wrong
		// place.
		for(int i=0; i < 10; i++){
			if(GlobalData.panelContent[i] != null){
				panel += (i+1) + "|" + GlobalData.panelContent[i];
				panel += "@";
			}
		}

		for(int i=0; i < 10; i++){
			if(GlobalData.npc1Content[i] != null){
				npc1 += (i+1) + "|" + GlobalData.npc1Content[i];
				npc1 += "@";
			}
		}

		for(int i=0; i < 10; i++){
			if(GlobalData.npc2Content[i] != null){
				npc2 += (i+1) + "|" + GlobalData.npc2Content[i];
				npc2 += "@";
			}
		}

		for(int i=0; i < 10; i++){
			if(GlobalData.npc3Content[i] != null){
				npc3 += (i+1) + "|" + GlobalData.npc3Content[i];
				npc3 += "@";
			}
		}

		for(int i=0; i < 10; i++){
			if(GlobalData.npc4Content[i] != null){
				npc4 += (i+1) + "|" + GlobalData.npc4Content[i];
				npc4 += "@";
			}
		}

		for(int i=0; i < 10; i++){
			if(GlobalData.npc5Content[i] != null){
				npc5 += (i+1) + "|" + GlobalData.npc5Content[i];
				npc5 += "@";
			}
		}

		// Init.
		levelData = string.Empty;

		// Mode 4 writes the base zone in field 8 and other modes write the minizone; outside mode
		// 3 the reader stores that field into DUNGEON_ZONE.
		if(GlobalData.DUNGEON_MODE != 4){
			levelData += string.Empty + GlobalData.NumVersion + "$" + GlobalData.MAP_TYPE + "$" + GlobalData.DUNGEON_SIZE + "$" + GlobalData.DUNGEON_TYPE + "$"
				+ GlobalData.DUNGEON_NAME + "$" + GlobalData.DUNGEON_COMMENT + "$" + GlobalData.DUNGEON_CREATOR + "$" + GlobalData.BOSSLEVEL + "$" + GlobalData.DUNGEON_MINIZONE + "$";
		}else{
			levelData += string.Empty + GlobalData.NumVersion + "$" + GlobalData.MAP_TYPE + "$" + GlobalData.DUNGEON_SIZE + "$" + GlobalData.DUNGEON_TYPE + "$"
				+ GlobalData.DUNGEON_NAME + "$" + GlobalData.DUNGEON_COMMENT + "$" + GlobalData.DUNGEON_CREATOR + "$" + GlobalData.BOSSLEVEL + "$" + GlobalData.DUNGEON_BASEZONE + "$";
		}

		// Cells are written row by row: rows in the outer loop, columns in the inner one. Cells
		// are joined by ',' and rows by '\n', with no trailing separator. Each cell is
		// "tile|special|random|object", and bools appear as "True" or "False", which bool.Parse
		// reads back.
		for(int j=0; j < GlobalData.ROWS ; j++){
			for(int i=0; i < GlobalData.COLUMNS; i++){
				levelData += _dataTilesLayer[i,j] + "|";
				levelData += _dataSpecialTilesLayer[i,j] + "|";
				levelData += _dataRandomLayer[i,j] + "|";
				levelData += _dataObjectsLayer[i,j];
				if(i != GlobalData.COLUMNS -1){
					levelData += ",";
				}else{
					if(j != GlobalData.ROWS -1){
						levelData += "\n";
					}
				}
			}
		}

		// Added after DK2.8
		levelData += "$" + GlobalData.DUNGEON_ALTFLOOR;
		// Added after BB3.8
		levelData += "$" + GlobalData.DRAGON;
		// Added v1.0
		levelData += "$" + panel;
		// Added v1.0
		levelData += "$" + npc1;
		// Added v1.0
		levelData += "$" + npc2;
		// Added v1.0
		levelData += "$" + npc3;
		// Added v1.0
		levelData += "$" + npc4;
		// Added v1.0
		levelData += "$" + npc5;


		return levelData;
	}

	/*
	** Method: Convert Text to Level
	*/
	public static void ConvertStringToLevelArrays(string _levelData, bool [,] _dataTilesLayer, int[,] _dataSpecialTilesLayer, bool [,] _dataRandomLayer, string [,] _dataObjectsLayer)
	{
		// Parses a string written by ConvertLevelToText into GlobalData and the four given layers.
		// Fields after the grid are optional, so shorter strings still load. In that case alt
		// floor, dragon and the NPC arrays keep their previous values.
		char[] separatorRows1 = {'$'};
		levelData = _levelData;
		indexValues = levelData.Split(separatorRows1);


		// In mode 3, a string without '$', including an empty string, means there is no saved
		// level. The method flags a new rogue game and loads the "DungeonBoardRogue" scene instead
		// of parsing. Field 0, the version, is not read here.
		if(indexValues.Count() <= 1 && GlobalData.DUNGEON_MODE == 3){
			GlobalData.newRogueGame = true;
			GlobalData.nextRogueLevel = false;
			GlobalData.loadbackRogue = false;
			Application.LoadLevel("DungeonBoardRogue");
		}else{
			GlobalData.MAP_TYPE = int.Parse(indexValues[1]);

			GlobalData.DUNGEON_SIZE = int.Parse(indexValues[2]);
			// Sizes 1, 2 and 3 give 16 by 12, 26 by 22 and 36 by 32 columns by rows, with saveLeft
			// 3, 6 and 9. Any other size keeps the previous dimensions. Size 3 fills the layer
			// arrays exactly.
			if (GlobalData.DUNGEON_SIZE == 1){
				GlobalData.ROWS = 12;
				GlobalData.COLUMNS = 16;
				GlobalData.saveLeft = 3;
			}else if (GlobalData.DUNGEON_SIZE == 2){
				GlobalData.ROWS = 22;
				GlobalData.COLUMNS = 26;
				GlobalData.saveLeft = 6;
			}else if (GlobalData.DUNGEON_SIZE == 3){
				GlobalData.ROWS = 32;
				GlobalData.COLUMNS = 36;
				GlobalData.saveLeft = 9;
			}

			GlobalData.DUNGEON_TYPE = int.Parse(indexValues[3]);
			GlobalData.DUNGEON_NAME = indexValues[4];
			GlobalData.DUNGEON_COMMENT = indexValues[5];
			GlobalData.DUNGEON_CREATOR = indexValues[6];
			GlobalData.BOSSLEVEL = int.Parse(indexValues[7]);


			// In mode 3 the stored zone is ignored so the rogue run keeps its own zone; in other
			// modes both the zone and the base zone take field 8.
			if(GlobalData.DUNGEON_MODE != 3){
				GlobalData.DUNGEON_ZONE = int.Parse(indexValues[8]);
				GlobalData.DUNGEON_BASEZONE = GlobalData.DUNGEON_ZONE;
			}

			levelData = indexValues[9];

			// Field 10 exists only in newer strings; in mode 3 DUNGEON_ALTFLOOR keeps its value
			// even when the field is present.
			if(indexValues.Length > 10 && GlobalData.DUNGEON_MODE != 3){
				GlobalData.DUNGEON_ALTFLOOR = indexValues[10];
			}

			if(indexValues.Length > 11){
				GlobalData.DRAGON = int.Parse(indexValues[11]);
			}

			string panel = string.Empty;
			string npc1 = string.Empty;
			string npc2 = string.Empty;
			string npc3 = string.Empty;
			string npc4 = string.Empty;
			string npc5 = string.Empty;

			// Missing trailing fields leave these strings empty, and an empty field leaves the
			// matching GlobalData content array unchanged below.
			if(indexValues.Length > 12){
				panel = indexValues[12];
			}
			if(indexValues.Length > 13){
				npc1 = indexValues[13];
			}
			if(indexValues.Length > 14){
				npc2 = indexValues[14];
			}
			if(indexValues.Length > 15){
				npc3 = indexValues[15];
			}
			if(indexValues.Length > 16){
				npc4 = indexValues[16];
			}
			if(indexValues.Length > 17){
				npc5 = indexValues[17];
			}

			// Level.
			separatorRows1 = new char[] {'\n'};
			levelRows = levelData.Split(separatorRows1);
			char[] separatorColumns = {','};
			// The grid shape comes from the text, not from the COLUMNS and ROWS set above. Row j
			// and column i fill cell [i,j], so the text must fit the 36 by 32 arrays, and each
			// cell needs four '|' parts or the indexing throws.
			for(int j=0; j < levelRows.Length; j++){
				levelColumns = levelRows[j].Split(separatorColumns);
				for(int i=0; i < levelColumns.Length; i++){
					char[] separatorRows2 = {'|'};
					indexValues = levelColumns[i].Split(separatorRows2);

					_dataTilesLayer[i,j] = bool.Parse(indexValues[0]);
					_dataSpecialTilesLayer[i,j] = int.Parse(indexValues[1]);
					_dataRandomLayer[i,j] = bool.Parse(indexValues[2]);

					_dataObjectsLayer[i,j] = indexValues[3];

					// Fresh loads in mode 3 and mode 4 add four "-0" fields to every object
					// string, so "0-0-0-1" becomes "0-0-0-1-0-0-0-0", the form
					// InitDataObjectsLayers uses in mode 3. When loading back, strings are kept as
					// stored.
					if (GlobalData.DUNGEON_MODE == 3 && !GlobalData.loadbackRogue){
						_dataObjectsLayer[i,j] = _dataObjectsLayer[i,j] + "-0-0-0-0";
					}else if(GlobalData.DUNGEON_MODE == 4 && !GlobalData.loadbackCampaign){
						_dataObjectsLayer[i,j] = _dataObjectsLayer[i,j] + "-0-0-0-0";
					}
				}
			}

			// The loop stops one piece early because the trailing '@' leaves an empty last piece:
			// "1|Hi@3|Yo@" splits into three pieces, two of which are parsed. The array is first
			// replaced with ten null slots, so slots missing from the text end up null.
			if(panel != string.Empty){
				separatorRows1 = new char[] {'@'};
				GlobalData.panelContent = new string[10];
				levelRows = panel.Split(separatorRows1);
				for(int j=0; j < levelRows.Length-1; j++){
					char[] separatorRows2 = {'|'};
					indexValues = levelRows[j].Split(separatorRows2);

					// Entry number 0 is skipped; numbers 1 to 10 map to slots 0 to 9.
					if(int.Parse(indexValues[0]) != 0){
						GlobalData.panelContent[int.Parse(indexValues[0]) -1] = indexValues[1];
					}
				}
			}

			// '#' separates the parts inside an NPC entry. NPC1 and NPC2 entries with fewer than
			// six parts get a final "#NPC1" or "#NPC2" part.
			char[] separatorRows3 = {'#'};
			if(npc1 != string.Empty){
				separatorRows1 = new char[] {'@'};
				GlobalData.npc1Content = new string[10];
				levelRows = npc1.Split(separatorRows1);

				for(int j=0; j < levelRows.Length-1; j++){
					char[] separatorRows2 = {'|'};
					indexValues = levelRows[j].Split(separatorRows2);
					GlobalData.npc1Content[int.Parse(indexValues[0]) -1] = indexValues[1];
				}
				// The fix-up pass checks slots 0 up to the entry count minus one, so entries
				// numbered 1 and 2 are checked in slots 0 and 1.
				for(int j=0; j < levelRows.Length-1; j++){
					if(GlobalData.npc1Content[j] != null){
						string[] dataItems = GlobalData.npc1Content[j].Split(separatorRows3);
						if(dataItems.Length < 6){
							GlobalData.npc1Content[j] = GlobalData.npc1Content[j] + "#NPC1";
						}
					}
				}
			}

			if(npc2 != string.Empty){
				separatorRows1 = new char[] {'@'};
				GlobalData.npc2Content = new string[10];
				levelRows = npc2.Split(separatorRows1);
				for(int j=0; j < levelRows.Length-1; j++){
					char[] separatorRows2 = {'|'};
					indexValues = levelRows[j].Split(separatorRows2);
					GlobalData.npc2Content[int.Parse(indexValues[0]) -1] = indexValues[1];
				}
				for(int j=0; j < levelRows.Length-1; j++){
					if(GlobalData.npc2Content[j] != null){
						string[] dataItems = GlobalData.npc2Content[j].Split(separatorRows3);
						if(dataItems.Length < 6){
							GlobalData.npc2Content[j] = GlobalData.npc2Content[j] + "#NPC2";
						}
					}
				}
			}

			// added 12/1/2017
			if(npc3 != string.Empty){
				separatorRows1 = new char[] {'@'};
				GlobalData.npc3Content = new string[10];
				levelRows = npc3.Split(separatorRows1);
				for(int j=0; j < levelRows.Length-1; j++){
					char[] separatorRows2 = {'|'};
					indexValues = levelRows[j].Split(separatorRows2);
					GlobalData.npc3Content[int.Parse(indexValues[0]) -1] = indexValues[1];
				}
				for(int j=0; j < levelRows.Length-1; j++){
					if(GlobalData.npc3Content[j] != null){
						string[] dataItems = GlobalData.npc3Content[j].Split(separatorRows3);
						if(dataItems.Length < 6){
							// A short NPC3 entry is rebuilt into eight '#' parts. The first two
							// original parts go to positions 0 and 2, "EMPTY-0" fills positions 3
							// and 6, positions 1, 4 and 5 are empty, and "NPC3" ends it. The entry
							// needs at least one '#', or dataItems[1] is out of range.
							GlobalData.npc3Content[j] = dataItems[0]+"##"+dataItems[1]+"#EMPTY-0###EMPTY-0#NPC3";
						}
					}
				}
			}
			// NPC4 and NPC5 entries are stored as read, with no fix-up pass.
			if(npc4 != string.Empty){
				separatorRows1 = new char[] {'@'};
				GlobalData.npc4Content = new string[10];
				levelRows = npc4.Split(separatorRows1);
				for(int j=0; j < levelRows.Length-1; j++){
					char[] separatorRows2 = {'|'};
					indexValues = levelRows[j].Split(separatorRows2);
					GlobalData.npc4Content[int.Parse(indexValues[0]) -1] = indexValues[1];
				}
			}
			if(npc5 != string.Empty){
				separatorRows1 = new char[] {'@'};
				GlobalData.npc5Content = new string[10];
				levelRows = npc5.Split(separatorRows1);
				for(int j=0; j < levelRows.Length-1; j++){
					char[] separatorRows2 = {'|'};
					indexValues = levelRows[j].Split(separatorRows2);
					GlobalData.npc5Content[int.Parse(indexValues[0]) -1] = indexValues[1];
				}
			}
		}
	}



	/*
	** Method: Convert Level to Text
	*/
	public static string ConvertLevelToTextOld(bool [,] _dataTilesLayer, int[,] _dataSpecialTilesLayer, bool [,] _dataRandomLayer, string [,] _dataObjectsLayer)
	{

		// Init.
		levelData = string.Empty;

		// Writes the shorter layout: eight header fields with no zone, then the grid as field 8.
		// It has no alt floor, dragon or NPC fields and uses the same cell format.
		levelData += string.Empty + GlobalData.NumVersion + "$" + GlobalData.MAP_TYPE + "$" + GlobalData.DUNGEON_SIZE + "$" + GlobalData.DUNGEON_TYPE + "$"
			+ GlobalData.DUNGEON_NAME + "$" + GlobalData.DUNGEON_COMMENT + "$" + GlobalData.DUNGEON_CREATOR + "$" + GlobalData.BOSSLEVEL + "$";


		for(int j=0; j < GlobalData.ROWS ; j++){
			for(int i=0; i < GlobalData.COLUMNS; i++){
				levelData += _dataTilesLayer[i,j] + "|";
				levelData += _dataSpecialTilesLayer[i,j] + "|";
				levelData += _dataRandomLayer[i,j] + "|";
				levelData += _dataObjectsLayer[i,j];
				if(i != GlobalData.COLUMNS -1){
					levelData += ",";
				}else{
					if(j != GlobalData.ROWS -1){
						levelData += "\n";
					}
				}
			}
		}

		return levelData;
	}

	/*
	** Method: Convert Text to Level Old
	*/
	public static void ConvertStringToLevelArraysOld(string _levelData, bool [,] _dataTilesLayer, int[,] _dataSpecialTilesLayer, bool [,] _dataRandomLayer, string [,] _dataObjectsLayer)
	{
		// Reads the shorter layout. The version is parsed with the invariant culture, so '.' is
		// the decimal separator whatever the system locale.
		char[] separatorRows1 = {'$'};
		levelData = _levelData;
		indexValues = levelData.Split(separatorRows1);
		GlobalData.NumVersion = float.Parse(indexValues[0], CultureInfo.InvariantCulture.NumberFormat);
		GlobalData.MAP_TYPE = int.Parse(indexValues[1]);

		GlobalData.DUNGEON_SIZE = int.Parse(indexValues[2]);
		GlobalData.DUNGEON_TYPE = int.Parse(indexValues[3]);
		GlobalData.DUNGEON_NAME = indexValues[4];
		GlobalData.DUNGEON_COMMENT = indexValues[5];
		// In this layout field 6 goes to PLAYER_NAME, not DUNGEON_CREATOR.
		GlobalData.PLAYER_NAME = indexValues[6];
		GlobalData.BOSSLEVEL = int.Parse(indexValues[7]);
		GlobalData.BOSSLEVEL = int.Parse(indexValues[7]);

		levelData = indexValues[8];

		// Level.
		separatorRows1 = new char[] {'\n'};
		levelRows = levelData.Split(separatorRows1);
		char[] separatorColumns = {','};
		for(int j=0; j < levelRows.Length; j++){
			levelColumns = levelRows[j].Split(separatorColumns);
			for(int i=0; i < levelColumns.Length; i++){
				char[] separatorRows2 = {'|'};
				indexValues = levelColumns[i].Split(separatorRows2);
				_dataTilesLayer[i,j] = bool.Parse(indexValues[0]);
				_dataSpecialTilesLayer[i,j] = int.Parse(indexValues[1]);
				_dataRandomLayer[i,j] = bool.Parse(indexValues[2]);
				// Each object string gets a "-1" part, so a stored "0-0-0" becomes "0-0-0-1", the
				// four-part empty object that InitDataObjectsLayers writes.
				_dataObjectsLayer[i,j] = indexValues[3] + "-1";
			}
		}
	}
	
	/// <summary>
	/// Sets BOSSLEVEL to the highest field-2 value among "MOB" objects, starting from 1, so a level
	/// without mobs gets 1; mobs at levels 3 and 7 give 7. The loops stop before COLUMNS-1 and
	/// ROWS-1, so the last column and row are not scanned. Every scanned string needs numeric
	/// fields 1 and 2, as the empty, wall and player strings have.
	/// </summary>
	public static void CalcMaxLevel(){
		
		char[] separatorRows1 = {'-'};
		string bestLevel = "1";
		string[] dataItems = new string[3];
		int[] dataType = new int[3];
		
		for(int i=0; i < GlobalData.COLUMNS-1; i++){
			for(int j=0; j < GlobalData.ROWS-1; j++){
				dataItems = LevelData.dataObjectsLayer[i, j].Split(separatorRows1);
				dataType[1] = int.Parse(dataItems[1]);
				dataType[2] = int.Parse(dataItems[2]);
				// bestLevel is parsed on each comparison, so the test is numeric and 10 beats 9
				// even though the value is kept as a string.
				if (dataItems[0].Equals("MOB") && (dataType[2] > int.Parse(bestLevel))){
					bestLevel = dataItems[2];
				}
			}
		}
		GlobalData.BOSSLEVEL = int.Parse(bestLevel);
	}
	
	/// <summary>
	/// Scans the same cells as CalcMaxLevel and reads BOSSLEVEL, so it needs that value set first.
	/// A MOB at BOSSLEVEL whose field 1 is 8 sets DRAGON to 1, and field 1 of 9 sets it to 2. With
	/// several matches, the last one in scan order, column by column, wins; with none, DRAGON keeps
	/// its value.
	/// </summary>
	public static void CalcDragonLevel(){
		
		char[] separatorRows1 = {'-'};
		string[] dataItems = new string[3];
		int[] dataType = new int[3];
		
		for(int i=0; i < GlobalData.COLUMNS-1; i++){
			for(int j=0; j < GlobalData.ROWS-1; j++){
				dataItems = LevelData.dataObjectsLayer[i, j].Split(separatorRows1);
				dataType[1] = int.Parse(dataItems[1]);
				dataType[2] = int.Parse(dataItems[2]);
				if (dataItems[0].Equals("MOB")){
					if(dataType[2] == GlobalData.BOSSLEVEL && dataType[1] == 8){
						GlobalData.DRAGON = 1;
					}else if(dataType[2] == GlobalData.BOSSLEVEL && dataType[1] == 9){
						GlobalData.DRAGON = 2;
					}
				}
			}
		}
	}

	// Initialize the Rogue floors.
	public static void initRogueLevels(){
		// Resets the rogue position to 0 and builds 120 level numbers in four runs of 30: 1 to 30,
		// 32 to 61, 63 to 92 and 94 to 123, skipping 31, 62 and 93. It then shuffles them.
		GlobalData.actualRogueLevel = 0;
		GlobalData.levelsRogue = new List<int>();
		GlobalData.typeLevelsRogue = new List<int>();
		GlobalData.floorTypeRogue = new List<string>();
		for(int i = 1; i < 31; i++){
			GlobalData.levelsRogue.Add(i);
		}
		for(int i = 32; i < 62; i++){
			GlobalData.levelsRogue.Add(i);
		}
		for(int i = 63; i < 93; i++){
			GlobalData.levelsRogue.Add(i);
		}
		for(int i = 94; i < 124; i++){
			GlobalData.levelsRogue.Add(i);
		}

		// Randomize Order.
		randomizeRogueOrder();
		// Floor types form 125 entries in pairs, starting with "b": b, b, a, a, b, b and so on,
		// since the type flips after every second entry.
		int countMaps = 0;
		string mapType = "b";
		for(int i = 1; i < 126; i++){
			countMaps += 1;
			GlobalData.floorTypeRogue.Add(mapType);
			if(countMaps == 2){
				if(mapType == "a"){
					mapType = "b";
				}else if(mapType == "b"){
					mapType = "a";
				}
				countMaps = 0;
			}
		}
	}


	// Function to Randomize list.
	public static void randomizeRogueOrder(){
		// Shuffles the list in place with the Fisher–Yates method. listOfInt is the same list
		// object as GlobalData.levelsRogue, so the swaps reorder the global list. A list with 0 or
		// 1 entries is left unchanged.
		System.Random rng = new System.Random();

		var listOfInt = GlobalData.levelsRogue;

		int n = listOfInt.Count;
		while (n > 1)
		{
			n--;
			// rng.Next(n + 1) returns a value from 0 to n inclusive, so an element can stay in
			// place and every order is equally likely.
			int k = rng.Next(n + 1);
			int value = listOfInt[k];
			listOfInt[k] = listOfInt[n];
			listOfInt[n] = value;
		}
	}
}
