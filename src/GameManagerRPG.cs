/*
 * Sets up a new dungeon run and builds its board. InitNumbers resets the player, equipment, combat
 * and dungeon globals. It also allocates every per-cell array at a fixed 36x32 size, while the
 * playable area is COLUMNS x ROWS, chosen from DUNGEON_SIZE. InitDarks uses the world grid and
 * darksLayer array that InitNumbers creates, so InitNumbers must run first. InitDarks places
 * darkness covers and marks blocked cells in world. InitTiles calls LevelData.InitBoard and then
 * turns dataTilesLayer into floor, wall-tile and wall objects.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameManagerRPG : MonoBehaviour
{

   /// <summary>
   /// Rebuilds all run state from the current class, gender, zone, dungeon size and VOID flag, so
   /// those globals must be set before calling it.
   /// </summary>
   private void InitNumbers ()
   {
      GlobalData.weaponEquiped = -1;
      GlobalData.armorEquiped = -1;
      GlobalData.accessoryEquiped = -1;
      GlobalData.InventoryFull = false;
      GlobalData.PLAYER_ATTACK_BONUS_POISON = 0;
      GlobalData.GOLDPOUCH = false;
      GlobalData.FIRERESIST = false;
      GlobalData.vsELEMENTS = 0;
      GlobalData.allDOORS = false;
      GlobalData.seeTRAPS = false;
      GlobalData.CLOAKvsPOISON = false;

      // The first index is the column and the second the row, as InitDarks indexes [x, y]. The
      // largest dungeon (36 columns, 32 rows) exactly fills 36x32, and -1 is written to every cell
      // whatever the chosen size.
      LevelData.dataFullLife = new int[36,32];

      for	(int i = 0; i < 36; i ++) 
      {
         	
         for (int j = 0; j < 32; j ++)
		      {LevelData.dataFullLife[i,j] = -1;}
      }

      // Potion and scroll knowledge is only wiped on a fresh start; when reloading a save point
      // the existing arrays are kept. New bool arrays start all false.
      if (!GlobalData.ReloadSavePointRPG) 
      {
        GlobalData.KnownPotions = new bool[12];
        GlobalData.KnownScrolls = new bool[30];
      }

    GlobalData.weaponEquiped = -1;
    GlobalData.armorEquiped = -1;
    GlobalData.accessoryEquiped = -1;

    // Each of the three slots restarts at power -1 and charge 3.
    GlobalData.weaponPower = -1;
    GlobalData.armorPower = -1;
    GlobalData.accessoryPower = -1;
    GlobalData.weaponCharge = 3;
    GlobalData.armorCharge = 3;
    GlobalData.accessoryCharge = 3;

    GlobalData.listEpicX.Clear();
    GlobalData.listEpicY.Clear();

    // Four curse flags, all false after allocation.
    GlobalData.Cursed = new bool[4];

    GlobalData.PLAYER_ATTACK_BONUS_EQUIP = 0;
    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = 0;

    GlobalData.PLAYER_DAMAGES_TYPE = 0;
    GlobalData.usePOISON = false;

    // Class 3 switches the damage type to 1 and class 4 enables poison; class 4 also gets a
    // shorter poison round count further down.
    if (GlobalData.PLAYER_CLASSNUM == 3) 
    {
   		GlobalData.PLAYER_DAMAGES_TYPE = 1;
   	}

   	if (GlobalData.PLAYER_CLASSNUM == 4) 
    {
   		GlobalData.usePOISON = true;
   	}

   	ResetPower();

   	GlobalData.wizardEyeLoc.Clear();
    GlobalData.activeAltPower = 0;

   	finishingFight = false;
   	altActivated = false;
   	// diviseur is 2 only when the run is not VOID and DUNGEON_MODE is not 1; otherwise it stays 1.
   	diviseur = 1;
   	if ((!GlobalData.VOID)&&(GlobalData.DUNGEON_MODE != 1)) {diviseur=2;}

   	// The 26 mob ids 0 to 25 are split into contiguous pools: 7 common, 7 uncommon, 7 rare and 5
   	// epic.
   	mobDiceCommon = new int [] {0,1,2,3,4,5,6};
    mobDiceUnCommon = new int [] {7,8,9,10,11,12,13};
    mobDiceRare = new int [] {14,15,16,17,18,19,20};
    mobDiceEpic = new int [] {21,22,23,24,25};

    // Four colours fill indices 0 to 3. activeMobRarity is reset to 0 just below, which selects
    // the white entry.
    activeMobColor[0] = Color.white;
    activeMobColor[1] = new Color(0.24f,0.56f,0.96f, 1);//blue
		activeMobColor[2] = new Color(0.91f,0.75f,0.22f, 1);//yellow
		activeMobColor[3] = new Color(0.52f,0.29f,1f, 1);//purple

    activeMobRarity = 0;
    modif_FirstStrike = false;
    modif_PlayerDamages = 0;
    modif_MobDamages = 0;
    modif_PlayerDefense = 0;
    modif_MobDefense = 0;
    modif_MobParade = false;
    modif_PlayerParade = false;
    modif_MobSuperParade = false;
    modif_PlayerSuperParade = false;
    modif_PlayerAttack = 0;
    modif_MobAttack = 0;
    // Five per-type modifiers each for mob and player, all zero after allocation.
    modif_MobVsType = new int[5];
    modif_PlayerVsType = new int[5];


    inFight = false;
    cantRun = false;

    GlobalData.PowerSpell = false;
    activeSpellEffect = 0;

    GlobalData.activePower = 0;

    // Picks the dice from the table row setDiceChosen and the column for the player's class.
    GlobalData.diceChosen =  GlobalData.playerDiceSet [GlobalData.setDiceChosen,GlobalData.PLAYER_CLASSNUM];

    bigNumber = new int[] {9,13,12,15,4,2,17,5,11,7,52};

    	numberShowEffect = new int[] 
      {
        69, 35, 22, 29, 21, 54, 34, 32, 31, 53, 36, 33, 24, 19, 25, 20, 28, 27, 26, 30, 23, 46, 47, 44, 42, 45, 43,
        96, 55, 94, 104, 99, 98, 100, 103, 102, 106, 105, 97, 101, 95, 56, 63, 64, 58, 61, 59, 62, 60, 65, 57
   			};
   		
   		numberShowDamage = new int[] 
      {
        14, 6, 10, 68, 16, 1, 0, 3, 66, 67
   			};
    
      numberShowSpell = new int[] 
      {
          56, 52, 49, 53, 54, 72, 43, 76, 79, 74, 48, 61, 78, 71, 51, 77, 73, 62, 75, 80
     			};
    	
   		// Indexed by class*2 plus a gender offset of 0 for "Male" and 1 otherwise. For example,
   		// class 2 with a female player reads index 5, which holds 9.
   		numiPlayerOnBar = new int [] {0,7,4,6,1,9,2,3,5,8};

   		int changeGenre;
   	if (GlobalData.PLAYER_GENDER == "Male") {changeGenre=0;}
   	else { changeGenre=1;}

   	playerFigure.GetComponent<tk2dSprite>().spriteId = numiPlayerOnBar [GlobalData.PLAYER_CLASSNUM*2+changeGenre];

   	teleportCoord = new int[6,2];

   // Writes 11 entries into an existing array, so numiRedNumbers must already hold at least 11
   // elements.
   numiRedNumbers[0] = 23;
 	numiRedNumbers[1] = 43;
 	numiRedNumbers[2] = 29;
 	numiRedNumbers[3] = 18;
 	numiRedNumbers[4] = 4;
 	numiRedNumbers[5] = 8;
 	numiRedNumbers[6] = 28;
 	numiRedNumbers[7] = 32;
 	numiRedNumbers[8] = 9;
 	numiRedNumbers[9] = 1;
 	numiRedNumbers[10] = 52;



      GlobalData.isOnFire = 0;
	 // Only "Female" and "Male" are handled; any other gender string leaves sex as it was.
	 if(GlobalData.PLAYER_GENDER == "Female")
	 {
	 sex = "f";
	 }
	 else if(GlobalData.PLAYER_GENDER == "Male")
	 {
	 sex = string.Empty;
	 }
	 // Class 4 gets 6 poison rounds and every other class gets 12.
	 if(GlobalData.PLAYER_CLASSNUM == 4){GlobalData.NbRoundPoison= 6;}else{GlobalData.NbRoundPoison = 12;}
	 GlobalData.BonusEvasion = false;
	 // Sizes 1, 2 and 3 give 16x12, 26x22 and 36x32 columns by rows. Any other value leaves ROWS
	 // and COLUMNS unchanged. The largest size fits the 36x32 arrays exactly.
	 if(GlobalData.DUNGEON_SIZE == 1)
	 {GlobalData.ROWS = 12; GlobalData.COLUMNS = 16;}
	 else if(GlobalData.DUNGEON_SIZE == 2)
	 {GlobalData.ROWS = 22; GlobalData.COLUMNS = 26;}
	 else if(GlobalData.DUNGEON_SIZE == 3)
	 {GlobalData.ROWS = 32; GlobalData.COLUMNS = 36;}
	 GlobalData.doorsKey = new int[3];
	 LevelData.dataTilesLayer = new bool[36, 32];
		LevelData.dataObjectsLayer = new string[36, 32];
		LevelData.dataDarksLayer = new bool[36, 32];
		
		LevelData.dataFullLayer = new bool[36, 32];
		LevelData.dataSpecialTilesLayer = new int[36, 32];
		
		tilesLayer = new GameObject[36, 32];
		objectsLayer = new GameObject[36, 32];
		hiddenObjectsLayer = new GameObject[36, 32];
		darksLayer = new GameObject[36, 32];
		
		// Mob stat tables have 10 rows and one column per level up to BOSSLEVEL, so BOSSLEVEL must
		// be set beforehand.
		LevelData.mobHP = new int[10,GlobalData.BOSSLEVEL];
		LevelData.mobATT = new int[10,GlobalData.BOSSLEVEL];
		LevelData.mobDEF = new int[10,GlobalData.BOSSLEVEL];

		GlobalData.PLAYER_XP = 0;
		// The start level jumps by 20 per zone and XP to the next level is 30 times that level.
		// Zone 1 gives level 1, which is then overridden to 15 XP; zone 2 gives level 21 and 630
		// XP.
		GlobalData.PLAYER_LEVEL = 1+((GlobalData.DUNGEON_ZONE-1) 	*(20));
		GlobalData.PLAYER_XPTOLEVEL = 30*(1+((GlobalData.DUNGEON_ZONE-1) 	*(20)));
		if(GlobalData.PLAYER_LEVEL == 1)
		{
			GlobalData.PLAYER_XPTOLEVEL = 15;
		}
		else if(GlobalData.PLAYER_LEVEL == 2)
		{
			GlobalData.PLAYER_XPTOLEVEL = 45;
		}
		GlobalData.PLAYER_XPSURPLUS = 0;
		GlobalData.spellTaken = 0;
		GlobalData.chikenTaken = 0;
		GlobalData.manaTaken = 0;
		GlobalData.PLAYER_GOLD = 0;
		GlobalData.PLAYER_PIETY = 0;
		GlobalData.PLAYER_ATTACK_BONUS = 0;
		GlobalData.PLAYER_DEFENSE_BONUS = 0;
		GlobalData.POISON_FORCE = 0;
		GlobalData.POISON_POWER = 0;
		GlobalData.WEAKNESS_FORCE = 0;
		GlobalData.isPoisoned = false;
		GlobalData.inReligion = false;
		
		GlobalData.WallSpell = false;
		GlobalData.IceSpell = false;
		GlobalData.LifeBonus = 0;
		GlobalData.ManaBonus = 0;
		GlobalData.ResistPoison = false;
		GlobalData.FirstStrike = false;
		GlobalData.ResistWeakness = false;
		GlobalData.FirstStrike = false;
		GlobalData.BonusEvasion = false;
		GlobalData.BonusRestoreLife = false;
		GlobalData.BonusPlant = false;
		GlobalData.BonusEarth = false;
		GlobalData.BonusWalls = false;
		GlobalData.BonusUndead = false;
		GlobalData.BonusLifeAfterFight = false;
		GlobalData.BonusMana = false;
		GlobalData.BonusSpell = false;
		GlobalData.BonusDamages = false;
		GlobalData.ReflectDamages = false;
		GlobalData.BonusPoison = false;
		GlobalData.BonusEvade = false;
		GlobalData.BonusBlind = false;
		GlobalData.BenedictionChosen = 0;
		GlobalData.MobDetected = false;
		GlobalData.inReligion = false;
		GlobalData.Religious = false;
		GlobalData.MOB_ATTACK = 1;
		GlobalData.MOB_ATTACK_TOTAL = 1;
		GlobalData.MOB_ATTACK_BONUS = 0;
		GlobalData.MOB_ATTACK_MALUS = 0;
		GlobalData.MOB_DEFENSE = 1;
		GlobalData.MOB_DEFENSE_BONUS = 0;
		GlobalData.MOB_DEFENSE_TOTAL = 1;
		GlobalData.MOB_DEFENSE_MALUS = 0;

		GlobalData.buyItem1 = false;
		GlobalData.buyItem2 = false;
		GlobalData.buyItem3 = false;
		GlobalData.buyItem4 = false;
		GlobalData.deity1Bene1 = false;
		GlobalData.deity1Bene2 = false;
		GlobalData.deity2Bene1 = false;
		GlobalData.deity2Bene2 = false;

	// The pathfinding grid matches the fixed 36x32 board with a single layer; InitDarks marks
	// blocked cells in it.
	world = new World(36, 32, 1);
	GlobalData.AltPower = new int[3];
	// The manager object is found by name so each power button can send its clicks to it.
	gameM = GameObject.Find("GAMEMANAGER");
 	// Each power icon is loaded from a prefab path built from the class number and slot 1 to 3. It
 	// is spawned at its frame's position and parented to that frame so it moves with it.
 	iconPower[0] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-1") as GameObject, cadreP[0].transform.position, transform.rotation) as GameObject;
 	iconPower[0].transform.parent = cadreP[0].transform;
	iconPower[1] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-2") as GameObject, cadreP[1].transform.position, transform.rotation) as GameObject;
 	iconPower[1].transform.parent = cadreP[1].transform;
	iconPower[2] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-3") as GameObject, cadreP[2].transform.position, transform.rotation) as GameObject;
 	iconPower[2].transform.parent = cadreP[2].transform;
    iconPower[0].GetComponent <tk2dButtonOriginal>().targetObject = gameM;
    iconPower[1].GetComponent <tk2dButtonOriginal>().targetObject = gameM;
    iconPower[2].GetComponent <tk2dButtonOriginal>().targetObject = gameM;

   powerSprite[0] = iconPower[0].GetComponent <tk2dSprite>();
   powerSprite[1] = iconPower[1].GetComponent <tk2dSprite>();
   powerSprite[2] = iconPower[2].GetComponent <tk2dSprite>();
   // In VOID runs the three alternate powers start at 0, and the icons are faded to 20% alpha with
   // "0%" shown. Otherwise they start at 100 and the percent labels are made fully transparent.
   if (GlobalData.VOID) 
   {
      GlobalData.AltPower[0] = 0;
      GlobalData.AltPower[1] = 0;
      GlobalData.AltPower[2] = 0;
      iconPower[0].GetComponent <tk2dSprite>().color = new Color(1,1,1,0.2f);
      iconPower[1].GetComponent <tk2dSprite>().color = new Color(1,1,1,0.2f);
      iconPower[2].GetComponent <tk2dSprite>().color = new Color(1,1,1,0.2f);
      percentPower[0].text = "0%";percentPower[0].Commit();
      percentPower[1].text = "0%";percentPower[1].Commit();
      percentPower[2].text = "0%";percentPower[2].Commit();
   }
   else
   {
      GlobalData.AltPower[0] = 100;
      GlobalData.AltPower[1] = 100;
      GlobalData.AltPower[2] = 100;
      percentPower[0].color = new Color(1,1,1,0);
      percentPower[1].color = new Color(1,1,1,0);
      percentPower[2].color = new Color(1,1,1,0);
   }
 }

	/// <summary>
	/// Static accessor for the shared instance field.
	/// </summary>
	public static GameManagerRPG Instance { get { return instance; } }

   /// <summary>
   /// Reinitialises loot, then scans every playable cell. It creates a darkness cover where
   /// dataDarksLayer is set and marks cells as blocked in world.
   /// </summary>
   public void InitDarks ()
	{
		// Loot is reset before the scan.
		ReInitLoots();
// iterate through all te blocks
        for (int xIndex = 0; xIndex < GlobalData.COLUMNS; xIndex++)
			{
                for (int yIndex = 0; yIndex < GlobalData.ROWS; yIndex++)
				{   
                    
					bool darks = LevelData.dataDarksLayer[xIndex, yIndex];
					// The else-if below reads indexValues2 and values2 after testValues2 has run
					// for this cell.
					testValues2(xIndex,yIndex);
					if (darks)
					{
						// Darkness objects are named dark_x_y and sit at z -5, in front of tiles
						// and floor.
						darksLayer[xIndex, yIndex] = Instantiate(LevelData.floorPrefabs[5], transform.position, transform.rotation) as GameObject;
						darksLayer[xIndex,yIndex].name="dark_"+xIndex+"_"+yIndex;
						if(GlobalData.VISUALIZATION_MODE == 1)
						{
							// Visualization mode 1 shifts the cover by (-4, +4) pixels from the
							// 64-pixel grid position.
							darksLayer[xIndex,yIndex].transform.position = new Vector3 (xIndex*64-4, yIndex*64+4, -5);
							world.MarkPosition (new Point3D(xIndex, yIndex, 0), true);
						}
						else
						{
							darksLayer[xIndex,yIndex].transform.position = new Vector3 (xIndex*64, yIndex*64, -5);
						}
						// A dark cell is always marked as blocked, whatever its contents.
						world.MarkPosition (new Point3D(xIndex, yIndex, 0), true);
					}
					else if(LevelData.dataTilesLayer[xIndex,yIndex] || indexValues2[0]=="MOB" || indexValues2[0]=="WALL" || indexValues2[0]=="ITEM" && (values2[1]>=0 && values2[1]<=5) || indexValues2[0]=="ITEM" && (values2[1]>=8 && values2[1]<=15))
					{
						// Reached for a lit cell that is a wall tile, a MOB, a WALL, or an ITEM
						// with a value from 0 to 5 or from 8 to 15. Because && binds tighter than
						// ||, the value ranges only apply to ITEM, so items 6, 7 and above 15 stay
						// walkable.
						world.MarkPosition (new Point3D(xIndex, yIndex, 0), true);
					}
				}
                
			}
	}

	/// <summary>
	/// Builds the visible board from dataTilesLayer after LevelData.InitBoard. It places floor
	/// first (mode 1 only), then one tile per 2x2 block, then three wall passes.
	/// </summary>
	public void InitTiles()
	{
	LevelData.InitBoard();
	if(GlobalData.VISUALIZATION_MODE == 1)
		{
		//sol
			bool b = false;
			// A bag of 16 floor colour indices: 0 to 4 three times each and 5 once. Each pick
			// removes its entry and the bag refills when empty, so every 16 consecutive floors use
			// exactly that mix.
			List<int> keyList = new List<int>(){0,1,2,3,4,5,0,1,2,3,4,0,1,2,3,4};

			// Floor covers only interior cells, skipping the outer ring of columns and rows.
			for(int i = 1; i < GlobalData.COLUMNS-1; i++) 
				{
                for(int j = 1; j < GlobalData.ROWS-1; j++) 
                	{
					
					int indexRdm = rand.Next(keyList.Count);
					floorLayer[i, j] = Instantiate(LevelData.floorColorPrefabs[keyList[indexRdm]], transform.position, transform.rotation) as GameObject;
					floorLayer[i,j].name="floor_"+i+"_"+j;
					floorLayer[i,j].transform.position = new Vector3 (i*64, j*64, 100);

					// b flips after every cell and once more after every column. Inner column
					// heights (10, 20 or 30 cells) are even, so each column starts opposite to the
					// last and the grey cells form a checkerboard.
					if(b)floorLayer[i,j].GetComponent <tk2dSprite>().color = new Color(0.5f,0.5f,0.5f,1);

					b = !b;
					floorLayer[i,j].tag = "floor";
					keyList.RemoveAt(indexRdm); if(keyList.Count == 0){keyList = new List<int>(){0,1,2,3,4,5,0,1,2,3,4,0,1,2,3,4};}
                	}
				b = !b;
				}
		}
		// Each 2x2 block of cells (i, j), (i+1, j), (i, j+1), (i+1, j+1) picks a prefab from which
		// corners are set, and the tile is centred at i*64+32, j*64+32. The loops stop one short
		// of COLUMNS and ROWS so i+1 and j+1 stay in range.
		for(int i = 0; i < GlobalData.COLUMNS-1; i++) 
			{
        	for(int j = 0; j < GlobalData.ROWS-1; j++) 
				{
				bool bool1 = LevelData.dataTilesLayer[i,j];
				bool bool2 = LevelData.dataTilesLayer[i+1,j];
				bool bool3 = LevelData.dataTilesLayer[i,j+1];
				bool bool4 = LevelData.dataTilesLayer[i+1,j+1];
				
				// Three-corner blocks use prefabs 4 to 7 according to which corner is missing.
				if(bool1 && !bool2 && bool3 && bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[4], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					else if(!bool1 && bool2 && bool3 && bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[5], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					else if(bool1 && bool2 && !bool3 && bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[6], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					else if(bool1 && bool2 && bool3 && !bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[7], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					
					else if(!bool1 && !bool2 && bool3 && !bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[2], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					else if(!bool1 && !bool2 && !bool3 && bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[1], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					else if(!bool1 && bool2 && !bool3 && !bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[0], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					else if(bool1 && !bool2 && !bool3 && !bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[3], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
						
					else if(bool1 && !bool2 && bool3 && !bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[8], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					else if(!bool1 && !bool2 && bool3 && bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[9], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					else if(!bool1 && bool2 && !bool3 && bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[10], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";tilesLayer[i,j].tag = "tile";
						}
					
					else if(bool1 && bool2 && !bool3 && !bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[11], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					else if(!bool1 && bool2 && bool3 && !bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[13], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					else if(bool1 && !bool2 && !bool3 && bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[12], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					
					else if(bool1 && bool2 && bool3 && bool4)
					{
						tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[14], transform.position, transform.rotation) as GameObject;
						tilesLayer[i,j].name="tile_"+i+"_"+j;
						tilesLayer[i,j].transform.position = new Vector3 (i*64+32, j*64+32, GlobalData.calcZ(i,j));
						tilesLayer[i,j].tag = "tile";
						}
					}
				}
		// Three full-grid passes run in turn: DrawWalls with 1, DrawFireWalls with 2, then
		// DrawWalls with 3. Each pass covers every block before the next begins.
		for(int i = 0; i < GlobalData.COLUMNS-1; i++) 
			{
        	for(int j = 0; j < GlobalData.ROWS-1; j++) 
				{
				DrawWalls (i,j,1);
				}
			}
		//fireWalls
		for(int i = 0; i < GlobalData.COLUMNS-1; i++) 
			{
        	for(int j = 0; j < GlobalData.ROWS-1; j++) 
				{
				DrawFireWalls (i,j,2);
				}
			}
		for(int i = 0; i < GlobalData.COLUMNS-1; i++) 
			{
        	for(int j = 0; j < GlobalData.ROWS-1; j++) 
				{
				DrawWalls (i,j,3);
				}
			}
	}

}
