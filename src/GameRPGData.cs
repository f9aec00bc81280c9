/*
 * Builds a shared catalogue of dice: two integer tables with six values per row, and two arrays of
 * Dice objects whose constructor arguments refer to rows of those tables by number. InitDice fills
 * everything in one pass. It sets the tables first, then 71 player dice and 26 monster dice. All
 * members are static, so every caller sees the same catalogue, and an instance carries no state of
 * its own. Nothing in this code reads the data back.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Has no base type and keeps all its data in static fields, so the empty constructor below has
/// nothing to set up.
/// </summary>
public  class GameRPGData  {

	/// <summary>
	/// Twenty-six rows once InitDice runs; the fourth Dice argument in this file only takes values
	/// from 0 to 25, one value per row.
	/// </summary>
	public static int[,] damageDice; //6 par forme
	/// <summary>
	/// Ninety-seven rows once InitDice runs; the fifth Dice argument runs 0 to 70 for player dice
	/// and 71 to 96 for monster dice, so each row number is used exactly once.
	/// </summary>
	public static int[,] effectDice;//6 par forme

	/// <summary>
	/// InitDice sizes this at 97, matching the effectDice row count, but assigns only slots 0 to
	/// 70, so slots 71 to 96 stay null.
	/// </summary>
	public static Dice [] playerDice;
	/// <summary>
	/// Holds 26 entries, one per damageDice row, and InitDice assigns every one of them.
	/// </summary>
	public static Dice [] mobDice;

	/// <summary>
	/// InitDice does not touch loots or inventory, so both stay null until something assigns them.
	/// </summary>
	public static Loot[] loots;
	public static List<Looted> inventory;
	public GameRPGData() {
	}

	private void Start(){
		InitDice ();
	}
	

	/// <summary>
	/// Creates every array anew on each call and replaces the previous static references, so Dice
	/// objects taken before a second call are no longer the ones stored here. Both tables are
	/// assigned before any Dice is built, so a Dice constructor that reads them finds them filled.
	/// </summary>
	public static void InitDice() {
		playerDice = new Dice [97];
		mobDice = new Dice [26];
		// Each inner brace is one row; the rectangular array fixes every row at six values, and a
		// row of another length would not compile.
		damageDice = new int [,] {{1,2,2,4,4,6},
			{2,3,3,4,4,5},
			{1,2,3,4,4,5},
			{2,2,9,4,4,5},
			{1,3,4,4,4,5}, 
			{1,1,4,4,4,6}, 
			{1,1,3,4,6,6},
			{1,3,4,4,5,6}, 
			{2,2,4,9,6,6}, 
			{1,3,4,9,5,6}, 
			{1,2,4,4,5,7}, 
			{2,3,4,4,5,5}, 
			{2,2,4,4,6,6},
			{1,1,4,6,6,7},
			{2,4,4,5,6,7},
			{3,4,4,5,5,6}, 
			{2,4,9,6,5,7}, 
			{2,9,9,6,6,6}, 
			{2,9,9,5,6,7}, 
			{3,4,4,9,6,6}, 
			{1,3,4,6,7,7},
			{3,4,5,6,6,7},
			{2,4,5,5,6,8},
			{2,10,5,6,6,7},
			{2,9,5,5,6,8},
			{1,10,5,5,5,8},
			};
		// Zeros appear only in rows 71 to 96, exactly the rows the monster dice point at; every
		// row from 0 to 70 is free of zeros.
		effectDice = new int [,] {
			{2,12,12,6,6,1},
			{12,14,15,17,19,5},
			{14,14,18,11,11,3},
			{2,4,20,9,6,1},
			{20,2,2,7,7,3},
			{2,4,19,5,5,19},	
			{16,16,8,17,17,3},
			{2,2,5,24,5,8},
			{16,16,22,22,19,19},	
			{4,16,5,8,23,24},	
			{2,20,6,9,1,23},	
			{2,2,21,21,3,3},	
			{4,4,24,24,5,5},	
			{18,18,23,23,9,8},	
			{2,6,8,21,22,1},	
			{4,7,7,23,23,15},	
			{12,6,6,21,21,13},	
			{20,9,9,5,5,1},	
			{2,8,17,17,22,22},	
			{4,21,22,23,8,3},
			{14,11,11,24,24,8},
			{4,6,6,10,10,1},
			{2,9,22,10,1,3},
			{18,9,9,25,25,7},
			{2,5,25,25,8,8},
			{4,2,10,25,1,3},
			{2,2,9,26,26,11},
			{4,4,5,11,27,27},
			{2,4,6,23,28,3},
			{2,5,5,26,26,11},
			{4,11,11,28,28,9},
			{18,7,8,27,28,11},
			{2,7,10,26,27,1},
			{4,11,25,28,28,1},
			{2,8,8,27,27,11},
			{2,2,7,29,29,17},
			{4,4,5,30,30,17},
			{2,4,6,22,31,3},
			{2,6,6,31,31,17},
			{4,17,17,29,29,9},
			{20,7,8,31,30,15},
			{2,7,10,29,30,1},
			{4,8,25,31,31,17},
			{2,29,29,30,10,17},
			{2,2,7,32,32,19},
			{4,4,5,19,33,33},
			{2,4,6,23,34,3},
			{2,19,19,33,33,5},
			{4,9,9,32,32,19},
			{16,7,8,33,34,19},
			{2,7,10,32,34,1},
			{4,6,25,33,33,19},
			{2,8,32,32,19,19},
			{2,2,6,35,35,13},
			{2,4,5,9,36,3},
			{4,4,9,37,37,13},
			{2,5,36,36,13,13},
			{4,9,9,9,35,35},
			{12,7,8,36,37,13},
			{2,7,10,35,37,1},
			{4,9,25,36,36,13},
			{2,8,8,35,35,13},
			{2,2,6,38,38,15},
			{2,4,5,9,39,3},
			{4,4,9,40,40,15},
			{2,5,6,38,40,1},
			{4,15,15,38,38,9},
			{14,8,8,39,39,15},
			{2,7,10,40,40,15},
			{4,6,25,38,38,8},
			{2,8,38,39,40,1},
			{2,4,42,0,0,1},
			{4,44,46,0,0,3},
			{2,48,50,0,0,1},
			{2,4,42,0,0,3},
			{4,42,44,0,0,1},
			{2,4,48,0,0,1},
			{2,46,50,0,0,1},
			{2,4,0,0,1,3},
			{2,4,0,0,41,1},
			{2,4,0,0,43,3},
			{2,46,0,0,47,45},
			{4,48,0,0,41,49},
			{2,50,0,0,43,47},
			{4,44,0,0,45,49},
			{2,0,8,43,47,1},
			{4,0,41,49,1,3},
			{2,0,47,45,1,3},
			{42,0,43,45,47,8},
			{44,0,49,41,45,3},
			{50,0,43,47,41,1},
			{4,0,49,45,1,3},
			{42,0,43,1,3,8},
			{44,0,45,41,1,10},
			{46,0,47,49,3,10},
			{48,0,49,1,3,8},
			{50,0,41,45,43,10},

		};
	

		// Basic player dice 0 to 25 use their own index as both the damage row and the effect row,
		// and their third argument is -1. The first argument follows the tier in the names: 0 for
		// Common, 1 for UnCommon, 2 for Rare, 3 for Epic.
		playerDice [0] = new Dice(0,"BASIC",-1, 0,0,"DPlayer-Common1","EPlayer-Common1",1,1);
		playerDice [1] = new Dice(0,"BASIC",-1, 1,1,"DPlayer-Common2","EPlayer-Common2",1,1);
		playerDice [2] = new Dice(0,"BASIC",-1, 2,2,"DPlayer-Common3","EPlayer-Common3",1,1);
		playerDice [3] = new Dice(0,"BASIC",-1, 3,3,"DPlayer-Common4","EPlayer-Common4",5,0);
		playerDice [4] = new Dice(0,"BASIC",-1, 4,4,"DPlayer-Common5","EPlayer-Common5",10,0);
		playerDice [5] = new Dice(0,"BASIC",-1, 5,5,"DPlayer-Common6","EPlayer-Common6",5,1);
		playerDice [6] = new Dice(0,"BASIC",-1, 6,6,"DPlayer-Common7","EPlayer-Common7",9,1);
		// The UnCommon tier starts here at index 7; the tier ranges for basic dice are 0–6, 7–13,
		// 14–20 and 21–25, the same ranges the monster dice use.
		playerDice [7] = new Dice(1,"BASIC",-1,7,7,"DPlayer-UnCommon1","EPlayer-UnCommon1",13,0);
		playerDice [8] = new Dice(1,"BASIC",-1,8,8,"DPlayer-UnCommon2","EPlayer-UnCommon2",20,0);
		playerDice [9] = new Dice(1,"BASIC",-1,9,9,"DPlayer-UnCommon3","EPlayer-UnCommon3",15,3);
		playerDice [10] = new Dice(1,"BASIC",-1,10,10,"DPlayer-UnCommon4","EPlayer-UnCommon4",25,3);
		playerDice [11] = new Dice(1,"BASIC",-1,11,11,"DPlayer-UnCommon5","EPlayer-UnCommon5",13,1);
		playerDice [12] = new Dice(1,"BASIC",-1,12,12,"DPlayer-UnCommon6","EPlayer-UnCommon6",20,1);
		playerDice [13] = new Dice(1,"BASIC",-1,13,13,"DPlayer-UnCommon7","EPlayer-UnCommon7",40,3);
		playerDice [14] = new Dice(2,"BASIC",-1,14,14,"DPlayer-Rare1","EPlayer-Rare1",31,0);
		playerDice [15] = new Dice(2,"BASIC",-1,15,15,"DPlayer-Rare2","EPlayer-Rare2",70,3);
		playerDice [16] = new Dice(2,"BASIC",-1,16,16,"DPlayer-Rare3","EPlayer-Rare3",85,3);
		playerDice [17] = new Dice(2,"BASIC",-1,17,17,"DPlayer-Rare4","EPlayer-Rare4",15,4);
		playerDice [18] = new Dice(2,"BASIC",-1,18,18,"DPlayer-Rare5","EPlayer-Rare5",40,4);
		playerDice [19] = new Dice(2,"BASIC",-1,19,19,"DPlayer-Rare6","EPlayer-Rare6",103,1);
		playerDice [20] = new Dice(2,"BASIC",-1,20,20,"DPlayer-Rare7","EPlayer-Rare7",5,2);
		playerDice [21] = new Dice(3,"BASIC",-1,21,21,"DPlayer-Epic1","EPlayer-Epic1",100,2);
		playerDice [22] = new Dice(3,"BASIC",-1,22,22,"DPlayer-Epic2","EPlayer-Epic2",95,4);
		playerDice [23] = new Dice(3,"BASIC",-1,23,23,"DPlayer-Epic3","EPlayer-Epic3",46,2);
		playerDice [24] = new Dice(3,"BASIC",-1,24,24,"DPlayer-Epic4","EPlayer-Epic4",77,2);
		playerDice [25] = new Dice(3,"BASIC",-1,25,25,"DPlayer-Epic5","EPlayer-Epic5",124,2);
		// Each class block holds nine dice, three each of UnCommon, Rare and Epic, with third
		// argument 0 here for WARRIOR. These dice reuse damage rows 7, 8, 9, 14, 15, 16, 21, 22
		// and 23 and the matching DPlayer names of the basic dice, but each gets its own effect
		// row equal to its index. For example, playerDice[26] shares damage row 7 and
		// "DPlayer-UnCommon1" with playerDice[7], yet its effect row is 26.
		playerDice [26] = new Dice (1,"WARRIOR",0,7,26,"DPlayer-UnCommon1","EPlayer-UnCommonFighter1",25,1);
		playerDice [27] = new Dice (1,"WARRIOR",0,8,27,"DPlayer-UnCommon2","EPlayer-UnCommonFighter2",36,1);
		playerDice [28] = new Dice (1,"WARRIOR",0,9,28,"DPlayer-UnCommon3","EPlayer-UnCommonFighter3",56,1);
		playerDice [29] = new Dice (2,"WARRIOR",0,14,29,"DPlayer-Rare1","EPlayer-RareFighter1",92,1);
		playerDice [30] = new Dice (2,"WARRIOR",0,15,30,"DPlayer-Rare2","EPlayer-RareFighter2",95,3);
		playerDice [31] = new Dice (2,"WARRIOR",0,16,31,"DPlayer-Rare3","EPlayer-RareFighter3",25,2);
		playerDice [32] = new Dice (3,"WARRIOR",0,21,32,"DPlayer-Epic1","EPlayer-EpicFighter1",100,2);
		playerDice [33] = new Dice (3,"WARRIOR",0,22,33,"DPlayer-Epic2","EPlayer-EpicFighter2",72,2);
		playerDice [34] = new Dice (3,"WARRIOR",0,23,34,"DPlayer-Epic3","EPlayer-EpicFighter3",103,2);
		// Third argument 1 goes with ARCHER; the block fills indices 35 to 43 with the same
		// damage-row pattern as the block above.
		playerDice [35] = new Dice (1,"ARCHER",1,7,35,"DPlayer-UnCommon1","EPlayer-UnCommonArcher1",28,1);
		playerDice [36] = new Dice (1,"ARCHER",1,8,36,"DPlayer-UnCommon2","EPlayer-UnCommonArcher2",41,1);
		playerDice [37] = new Dice (1,"ARCHER",1,9,37,"DPlayer-UnCommon3","EPlayer-UnCommonArcher3",61,1);
		playerDice [38] = new Dice (2,"ARCHER",1,14,38,"DPlayer-Rare1","EPlayer-RareArcher1",98,1);
		playerDice [39] = new Dice (2,"ARCHER",1,15,39,"DPlayer-Rare2","EPlayer-RareArcher2",25,4);
		playerDice [40] = new Dice (2,"ARCHER",1,16,40,"DPlayer-Rare3","EPlayer-RareArcher3",30,2);
		playerDice [41] = new Dice (3,"ARCHER",1,21,41,"DPlayer-Epic1","EPlayer-EpicArcher1",61,2);
		playerDice [42] = new Dice (3,"ARCHER",1,22,42,"DPlayer-Epic2","EPlayer-EpicArcher2",92,2);
		playerDice [43] = new Dice (3,"ARCHER",1,23,43,"DPlayer-Epic3","EPlayer-EpicArcher3",85,4);
		// Third argument 2 goes with PRIEST, covering indices 44 to 52.
		playerDice [44] = new Dice (1,"PRIEST",2,7,44,"DPlayer-UnCommon1","EPlayer-UnCommonPriest1",51,1);
		playerDice [45] = new Dice (1,"PRIEST",2,8,45,"DPlayer-UnCommon2","EPlayer-UnCommonPriest2",67,1);
		playerDice [46] = new Dice (1,"PRIEST",2,9,46,"DPlayer-UnCommon3","EPlayer-UnCommonPriest3",77,1);
		playerDice [47] = new Dice (2,"PRIEST",2,14,47,"DPlayer-Rare1","EPlayer-RarePriest1",113,1);
		playerDice [48] = new Dice (2,"PRIEST",2,15,48,"DPlayer-Rare2","EPlayer-RarePriest2",20,2);
		playerDice [49] = new Dice (2,"PRIEST",2,16,49,"DPlayer-Rare3","EPlayer-RarePriest3",55,4);
		playerDice [50] = new Dice (3,"PRIEST",2,21,50,"DPlayer-Epic1","EPlayer-EpicPriest1",51,2);
		playerDice [51] = new Dice (3,"PRIEST",2,22,51,"DPlayer-Epic2","EPlayer-EpicPriest2",82,2);
		playerDice [52] = new Dice (3,"PRIEST",2,23,52,"DPlayer-Epic3","EPlayer-EpicPriest3",113,2);
		// Third argument 3 goes with MAGE, covering indices 53 to 61.
		playerDice [53] = new Dice (1,"MAGE",3,7,53,"DPlayer-UnCommon1","EPlayer-UnCommonMage1",44,1);
		playerDice [54] = new Dice (1,"MAGE",3,8,54,"DPlayer-UnCommon2","EPlayer-UnCommonMage2",72,1);
		playerDice [55] = new Dice (1,"MAGE",3,9,55,"DPlayer-UnCommon3","EPlayer-UnCommonMage3",82,1);
		playerDice [56] = new Dice (2,"MAGE",3,14,56,"DPlayer-Rare1","EPlayer-RareMage1",118,1);
		playerDice [57] = new Dice (2,"MAGE",3,15,57,"DPlayer-Rare2","EPlayer-RareMage2",10,2);
		playerDice [58] = new Dice (2,"MAGE",3,16,58,"DPlayer-Rare3","EPlayer-RareMage3",36,2);
		playerDice [59] = new Dice (3,"MAGE",3,21,59,"DPlayer-Epic1","EPlayer-EpicMage1",56,2);
		playerDice [60] = new Dice (3,"MAGE",3,22,60,"DPlayer-Epic2","EPlayer-EpicMage2",87,2);
		playerDice [61] = new Dice (3,"MAGE",3,23,61,"DPlayer-Epic3","EPlayer-EpicMage3",118,2);
		// Third argument 4 goes with THIEF, covering indices 62 to 70; playerDice[70] is the last
		// slot assigned, which leaves the rest of the 97 slots null.
		playerDice [62] = new Dice (1,"THIEF",4,7,62,"DPlayer-UnCommon1","EPlayer-UnCommonThief1",25,0);
		playerDice [63] = new Dice (1,"THIEF",4,8,63,"DPlayer-UnCommon2","EPlayer-UnCommonThief2",55,3);
		playerDice [64] = new Dice (1,"THIEF",4,9,64,"DPlayer-UnCommon3","EPlayer-UnCommonThief3",87,1);
		playerDice [65] = new Dice (2,"THIEF",4,14,65,"DPlayer-Rare1","EPlayer-RareThief1",124,1);
		playerDice [66] = new Dice (2,"THIEF",4,15,66,"DPlayer-Rare2","EPlayer-RareThief2",15,2);
		playerDice [67] = new Dice (2,"THIEF",4,16,67,"DPlayer-Rare3","EPlayer-RareThief3",108,1);
		playerDice [68] = new Dice (3,"THIEF",4,21,68,"DPlayer-Epic1","EPlayer-EpicThief1",70,4);
		playerDice [69] = new Dice (3,"THIEF",4,22,69,"DPlayer-Epic2","EPlayer-EpicThief2",98,2);
		playerDice [70] = new Dice (3,"THIEF",4,23,70,"DPlayer-Epic3","EPlayer-EpicThief3",67,2);

		// Monster die i takes damage row i and effect row 71 + i, so mobDice[0] points at rows 0
		// and 71. Its third argument is always -2 and its last two values are always 1 and 6. Its
		// first argument follows the same tier ranges as the basic player dice.
		mobDice [0] = new Dice (0, "MONSTER",-2, 0, 71, "DMob-Common1","EMob-Common1",1,6);
		mobDice [1] = new Dice (0, "MONSTER",-2, 1, 72, "DMob-Common2","EMob-Common2",1,6);
		mobDice [2] = new Dice (0, "MONSTER",-2, 2, 73, "DMob-Common3","EMob-Common3",1,6);
		mobDice [3] = new Dice (0, "MONSTER",-2, 3, 74, "DMob-Common4","EMob-Common4",1,6);
		mobDice [4] = new Dice (0, "MONSTER",-2, 4, 75, "DMob-Common5","EMob-Common5",1,6);
		mobDice [5] = new Dice (0 , "MONSTER",-2, 5, 76, "DMob-Common6","EMob-Common6",1,6);
		mobDice [6] = new Dice (0 , "MONSTER",-2, 6, 77, "DMob-Common7","EMob-Common7",1,6);
		mobDice [7] = new Dice (1, "MONSTER",-2, 7, 78, "DMob-UnCommon1","EMob-UnCommon1",1,6);
		mobDice [8] = new Dice (1, "MONSTER",-2, 8, 79, "DMob-UnCommon2","EMob-UnCommon2",1,6);
		mobDice [9] = new Dice (1, "MONSTER",-2, 9, 80, "DMob-UnCommon3","EMob-UnCommon3",1,6);
		mobDice [10] = new Dice (1,"MONSTER",-2, 10,81, "DMob-UnCommon4","EMob-UnCommon4",1,6);
		mobDice [11] = new Dice (1,"MONSTER",-2, 11,82, "DMob-UnCommon5","EMob-UnCommon5",1,6);
		mobDice [12] = new Dice (1,"MONSTER",-2, 12,83, "DMob-UnCommon6","EMob-UnCommon6",1,6);
		mobDice [13] = new Dice (1,"MONSTER",-2, 13,84, "DMob-UnCommon7","EMob-UnCommon7",1,6);
		mobDice [14] = new Dice (2, "MONSTER",-2, 14,85, "DMob-Rare1","EMob-Rare1",1,6);
		mobDice [15] = new Dice (2, "MONSTER",-2, 15,86, "DMob-Rare2","EMob-Rare2",1,6);
		mobDice [16] = new Dice (2, "MONSTER",-2, 16,87, "DMob-Rare3","EMob-Rare3",1,6);
		mobDice [17] = new Dice (2, "MONSTER",-2, 17,88, "DMob-Rare4","EMob-Rare4",1,6);
		mobDice [18] = new Dice (2, "MONSTER",-2, 18,89, "DMob-Rare5","EMob-Rare5",1,6);
		mobDice [19] = new Dice (2, "MONSTER",-2, 19,90, "DMob-Rare6","EMob-Rare6",1,6);
		mobDice [20] = new Dice (2, "MONSTER",-2, 20,91, "DMob-Rare7","EMob-Rare7",1,6);
		// The Epic tier for monsters starts here, with first argument 3, matching playerDice[21].
		mobDice [21] = new Dice (3, "MONSTER",-2, 21,92, "DMob-Epic1","EMob-Epic1",1,6);
		mobDice [22] = new Dice (3,"MONSTER",-2, 22,93, "DMob-Epic2","EMob-Epic2",1,6);
		mobDice [23] = new Dice (3, "MONSTER",-2, 23,94, "DMob-Epic3","EMob-Epic3",1,6);
		mobDice [24] = new Dice (3, "MONSTER",-2, 24,95, "DMob-Epic4","EMob-Epic4",1,6);
		// The last entry uses the final row of each table, damage row 25 and effect row 96, so
		// both tables are used up to their end.
		mobDice [25] = new Dice (3, "MONSTER",-2, 25,96, "DMob-Epic5","EMob-Epic5",1,6);
	

	}
	



	}
