/*
 * Resets a campaign run's shared state and builds the visual board for a level. InitNumbers puts
 * GlobalData equipment, bonus, progression and power fields back to their starting values, along
 * with this class's fight modifiers. It then creates the three power icons, which start charged or
 * empty depending on GlobalData.VOID. InitTiles calls LevelData.InitBoard, lays a randomized floor
 * in visualization mode 1, picks a corner tile prefab from each 2x2 block of dataTilesLayer, and
 * then draws walls in three passes. InitDarks creates dark cells and registers blocked cells with
 * world through MarkPosition.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using System;

public partial class GameManagerCAMPAIGN : MonoBehaviour {	
	
	/// <summary>
	/// Indexes slots 0 to 2 of cadreP, iconPower, powerSprite and percentPower, so those arrays
	/// must already hold at least three entries before this runs.
	/// </summary>
	void InitNumbers () {
		
		// Reinit GLOBAL VARIABLES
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
		
		
		
		
		GlobalData.weaponEquiped = -1;
		GlobalData.armorEquiped = -1;
		GlobalData.accessoryEquiped = -1;
		GlobalData.weaponPower = -1;
		GlobalData.armorPower = -1;
		GlobalData.accessoryPower = -1;
		GlobalData.weaponCharge = 3;
		GlobalData.armorCharge = 3;
		GlobalData.accessoryCharge = 3;
		GlobalData.Cursed = new bool[4];
		// Potion and scroll knowledge is replaced only when a new campaign starts, so identified
		// potions and scrolls carry over into any other run.
		if(GlobalData.newCampaignGame) {
			GlobalData.KnownPotionsCampaign = new bool[12];
			GlobalData.KnownScrollsCampaign = new bool[30];
		}
		// The X and Y epic lists are cleared together so that the two coordinate lists stay
		// paired.
		GlobalData.listEpicX.Clear();
		GlobalData.listEpicY.Clear();
		GlobalData.PLAYER_ATTACK_BONUS_EQUIP = 0;
		GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = 0;
		
		// Defaults are set before the class checks so that only class 3 gets damage type 1 and
		// only class 4 gets poison; every other class keeps 0 and false.
		GlobalData.PLAYER_DAMAGES_TYPE = 0;
		
		GlobalData.usePOISON = false;
		if(GlobalData.PLAYER_CLASSNUM == 3) { // KNIGHT
			GlobalData.PLAYER_DAMAGES_TYPE = 1;
		}
		if(GlobalData.PLAYER_CLASSNUM == 4) { // ASSASSIN
			GlobalData.usePOISON = true;
		}
		// RESET POWERS
		ResetPower();
		GlobalData.activeAltPower = 0;
		altActivated = false;
		
		
		finishingFight = false;
		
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
		
		// Fresh arrays of five zeros, so no per-type modifier from an earlier fight survives.
		modif_MobVsType = new int[5];
		modif_PlayerVsType = new int[5];
		
		// INIT GLOBAL VARIABLES
		GlobalData.PowerSpell = false;
		activeSpellEffect = 0;
		GlobalData.activePower = 0;
		
		// A two-dimensional lookup by chosen dice set and class number; both values must be within
		// playerDiceSet's bounds or this line throws.
		GlobalData.diceChosen = GlobalData.playerDiceSet[GlobalData.setDiceChosen,GlobalData.PLAYER_CLASSNUM];
		GlobalData.BonusEvasion = false;
		
		GlobalData.PLAYER_XP = 0;
		// The first level needs 15 XP; XP and surplus both start at zero.
		GlobalData.PLAYER_XPTOLEVEL = 15;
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
		
		GlobalData.buyItem1 = false;
		GlobalData.buyItem2 = false;
		GlobalData.buyItem3 = false;
		GlobalData.buyItem4 = false;
		
		GlobalData.deity1Bene1 = false;
		GlobalData.deity1Bene2 = false;
		GlobalData.deity2Bene1 = false;
		GlobalData.deity2Bene2 = false;
		
		
		// One charge value for each of the three power slots, filled in below according to VOID.
		GlobalData.AltPower = new int[3];
		
		// The buttons on the power icons get this object as their target, so their clicks go to
		// whatever object is named GAMEMANAGER; Find returns null if no such object exists.
		gameM = GameObject.Find("GAMEMANAGER");
		
		//POWERS ICONS
	
		iconPower[0] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-1") as GameObject, 
									cadreP[0].transform.position, transform.rotation) as GameObject;
		// Parenting to the frame makes the icon follow the frame's transform after being placed at
		// the frame's position.
		iconPower[0].transform.parent = cadreP[0].transform;
		
		iconPower[1] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-2") as GameObject, 
									cadreP[1].transform.position, transform.rotation) as GameObject;
		iconPower[1].transform.parent = cadreP[1].transform;
		
		iconPower[2] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-3") as GameObject, 
									cadreP[2].transform.position, transform.rotation) as GameObject;
		iconPower[2].transform.parent = cadreP[2].transform;
		
		iconPower[0].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
		iconPower[1].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
		iconPower[2].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
		
		powerSprite[0] = iconPower[0].GetComponent<tk2dSprite>();
		powerSprite[1] = iconPower[1].GetComponent<tk2dSprite>();
		powerSprite[2] = iconPower[2].GetComponent<tk2dSprite>();
		
		
		// With VOID set, powers start at 0 charge, their icons are faded to alpha 0.2 and their
		// labels show "0%". Otherwise powers start at 100 and the percent labels are hidden by
		// setting alpha 0.
		if(GlobalData.VOID) { // Powers charging		
			GlobalData.AltPower[0] = 0;
			GlobalData.AltPower[1] = 0;
			GlobalData.AltPower[2] = 0;
			
			iconPower[0].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.2f);
			iconPower[1].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.2f);
			iconPower[2].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.2f);
			// A tk2d text mesh only shows a new text after Commit is called.
			percentPower[0].text = "0%";percentPower[0].Commit();
			percentPower[1].text = "0%";percentPower[1].Commit();
			percentPower[2].text = "0%";percentPower[2].Commit();
		}
		else { // Powers ready
			GlobalData.AltPower[0] = 100;
			GlobalData.AltPower[1] = 100;
			GlobalData.AltPower[2] = 100;
			
			percentPower[0].color = new Color(1,1,1,0);
			percentPower[1].color = new Color(1,1,1,0);
			percentPower[2].color = new Color(1,1,1,0);
		}
		
	}
	
	
	/// <summary>
	/// Visits every cell. Dark cells get the dark prefab and are marked on world. Other cells are
	/// marked only when they hold a tile, a MOB, a WALL or certain ITEMs, so open floor stays
	/// unmarked.
	/// </summary>
	public void InitDarks() {
		
		// Loots are reinitialized before the grid scan.
		ReInitLoots();
		
		for(int i=0; i<GlobalData.COLUMNS; i++) {
			for(int j=0; j<GlobalData.ROWS; j++) {
				bool dark = LevelData.dataDarksLayer[i, j];
				// Fills indexValues2 and values2 for cell (i, j); the else-if branch below reads
				// those fields.
				testValues2(i,j);
				if (dark) {
					darksLayer[i,j] = Instantiate(LevelData.floorPrefabs[5], transform.position, transform.rotation) as GameObject;
					darksLayer[i,j].name = "dark_"+i+"_"+j;
					
					// POSITIONNING
					if(GlobalData.VISUALIZATION_MODE == 1) {
						darksLayer[i,j].transform.position = new Vector3((i*64)-4, (j*64)+4, -5f);
						world.MarkPosition(new GameManagerCAMPAIGN.Point3D(i, j, 0), true);
					}
					else {
						darksLayer[i,j].transform.position = new Vector3(i*64,j*64, -5f);
					}
					
					world.MarkPosition(new GameManagerCAMPAIGN.Point3D(i, j, 0), true);
				}
				else if(LevelData.dataTilesLayer[i, j] || indexValues2[0] == "MOB" || indexValues2[0] == "WALL" ||
					(indexValues2[0] == "ITEM" && (values2[1] >=0 && values2[1] <= 5)) || (indexValues2[0] == "ITEM" && (values2[1] >=8 && values2[1] <= 15))) {
					//mark as wall
					world.MarkPosition(new GameManagerCAMPAIGN.Point3D(i, j, 0), true);
				}
			}
		}
		
	}

	
	
	public void InitTiles () {
		
		// The board data is initialized first because every later loop reads LevelData layers.
		LevelData.InitBoard();
		
		if(GlobalData.VISUALIZATION_MODE == 1) {
			// pair alternates shading cell by cell and flips once more after each column. When the
			// inner row count is even, each column starts opposite the previous one, which gives a
			// checkerboard; e.g. ROWS 10 leaves 8 inner rows.
			bool pair = false;
			// A bag of 16 color indices drawn without replacement and refilled when empty. In each
			// full cycle of 16 draws, colors 0 to 4 appear three times each and color 5 appears
			// once.
			List<int> letters = new List<int> {0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4};
			
			// FLOOR ISO
			for (int i = 1; i < GlobalData.COLUMNS-1; i++) {
				for (int j = 1; j < GlobalData.ROWS-1; j++)  {
					int randIndex = rand.Next(letters.Count);
					// Minizone 5 always takes the first remaining entry, so its colors follow the
					// bag order 0,1,2,3,4,5,0,1... instead of random order.
					if(GlobalData.DUNGEON_MINIZONE == 5) {
						randIndex = 0;
					}
					floorLayer[i,j] = Instantiate(LevelData.floorColorPrefabs[letters[randIndex]], transform.position, transform.rotation) as GameObject;
					floorLayer[i,j].name = "floor_"+i+"_"+j;
					floorLayer[i,j].transform.position = new Vector3((i*64), (j*64), 100f);
					if(pair) {
						floorLayer[i,j].GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
					}
					pair = !pair;
					floorLayer[i,j].tag = "floor";
					
					letters.RemoveAt(randIndex);
					if(letters.Count == 0) {
						letters = new List<int> {0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4};
					}
				}	
				pair = !pair;
			}
		}
		
		// TILES
		for(int i=0; i<GlobalData.COLUMNS -1; i++) {
			for(int j=0; j<GlobalData.ROWS -1; j++) {
				bool left_top = LevelData.dataTilesLayer[i, j];
				bool right_top = LevelData.dataTilesLayer[i+1, j];
				bool left_down = LevelData.dataTilesLayer[i, j+1];
				bool right_down = LevelData.dataTilesLayer[i+1, j+1];
				
				
				// The four corner flags select one of 15 prefabs. The all-false combination
				// matches no branch, so tilesLayer[i,j] is left unset there. For example, only
				// right_down true selects prefab 1, and only left_top true selects prefab 3.
				if(left_top && !right_top && left_down && right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[4], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					// Depth comes from calcZ for the cell, so tiles at different cells can sort
					// differently.
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(!left_top && right_top && left_down && right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[5], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(left_top && right_top && !left_down && right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[6], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(left_top && right_top && left_down && !right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[7], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(!left_top && !right_top && left_down && !right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[2], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(!left_top && !right_top && !left_down && right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[1], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(!left_top && right_top && !left_down && !right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[0], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(left_top && !right_top && !left_down && !right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[3], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(left_top && !right_top && left_down && !right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[8], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(!left_top && !right_top && left_down && right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[9], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(!left_top && right_top && !left_down && right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[10], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
					tilesLayer[i,j].tag = "tile";
				}
				else if(left_top && right_top && !left_down && !right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[11], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(!left_top && right_top && left_down && !right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[13], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(left_top && !right_top && !left_down && right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[12], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
				else if(left_top && right_top && left_down && right_down) {
					tilesLayer[i,j] = Instantiate(LevelData.levelPrefabs[14], transform.position, transform.rotation) as GameObject;
					tilesLayer[i,j].name = "tile_"+i+"_"+j;
					tilesLayer[i,j].transform.position = new Vector3((i*64)+32,(j*64)+32, GlobalData.calcZ(i,j));
					tilesLayer[i,j].tag = "tile";
				}
			}
		}

		
		
		// WALLS FLOOR
		for(int i=0; i<GlobalData.COLUMNS -1; i++) {
			for(int j=0; j<GlobalData.ROWS -1; j++) {
				DrawWalls(i, j, 1);
			}
		}
		// WALLS FIRE 
		for(int i=0; i<GlobalData.COLUMNS -1; i++) {
			for(int j=0; j<GlobalData.ROWS -1; j++) {
				DrawFireWalls(i, j, 2);
			}
		}
		// WALLS FULL
		for(int i=0; i<GlobalData.COLUMNS -1; i++) {
			for(int j=0; j<GlobalData.ROWS -1; j++) {
				DrawWalls(i, j, 3);
			}
		}
		
	}
}
