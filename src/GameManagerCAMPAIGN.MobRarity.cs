/*
 * Handles assorted campaign-board chores for the partial GameManagerCAMPAIGN class: clearing and
 * preparing level state, rolling a monster's rank, attack type and level, choosing a rarity and
 * tinting sprites to match, drawing floating numbers, and switching scenes. ZeroAll and MiniInit
 * rebuild the fixed 36x32 grids and reset combat flags and modifiers before a board is built. The
 * random helpers and TestRarity share fields such as mobZoneOrigin and mobRarity, and TestRarity
 * ends by calling ColorRarity. ChangeStyle, GoReload and Restart save or load state through
 * GlobalData and SaveLevel before reloading a scene.
 */
using System;
using DigitalRuby.SoundManagerNamespace;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManagerCAMPAIGN : MonoBehaviour
{
	/// <summary>
	/// Puts each remaining item back at the depth GlobalData.calcZ gives for its grid cell, keeping
	/// its screen x and y; entries whose object is already destroyed are skipped.
	/// </summary>
	void BringBackItems () {
		float x = 0;
		float y = 0;
		for (int i = 0; i < listItems.Count; i++) {
			if (listItems[i].obj != null) {
				x = listItems[i].obj.transform.position.x;
				y = listItems[i].obj.transform.position.y;
				listItems[i].obj.transform.position = new Vector3 (x, y, GlobalData.calcZ(listItems[i].locX, listItems[i].locY));
			}
		}	
		AudioController.Play("PowerSpell");
		// ResetPower runs after every item has been moved back.
		ResetPower();
	}

	/// <summary>
	/// Empties the path and mob lists and replaces every layer array with a new one, so nothing
	/// from the previous board stays referenced.
	/// </summary>
	void ZeroAll() {
		aPathX.Clear();
		aPathY.Clear();
		aDir.Clear();
		aMobX.Clear();
		aMobY.Clear();
		listMonsters.Clear();
		listHidden.Clear();
		listItems.Clear();
		tilesLayer = new GameObject[36, 32];
		// The floor grid is one cell larger on each axis than the other layers.
		floorLayer = new GameObject[37, 33];
		objectsLayer = new GameObject[36, 32];
		darksLayer = new GameObject[36, 32];
		LevelData.dataTilesLayer = new bool[36, 32];
		LevelData.dataSpecialTilesLayer = new int[36, 32];
		LevelData.dataRandomLayer = new bool[36, 32];
		LevelData.dataObjectsLayer = new String[36, 32];
		LevelData.dataDarksLayer = new bool[36, 32];
    	LevelData.dataFullLayer = new bool[36, 32];
		// Row, column and index data are set to null rather than emptied, so they must be rebuilt
		// before anything reads them.
		LevelData.levelColumns = null;
		LevelData.levelRows = null;
		LevelData.indexValues = null;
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
		// Both type-modifier arrays are rebuilt with five zero slots.
		modif_MobVsType = new int[5] {0,0,0,0,0};
		modif_PlayerVsType = new int[5] {0,0,0,0,0};
	}


	/// <summary>
	/// Sets up the UI, dice and global state for a fresh board. BOSSLEVEL must already be set,
	/// because it sizes the mob stat tables.
	/// </summary>
	void MiniInit()
	{
		SpellSelected = GameObject.Find("SpellSelected");
		humanHand.SetActive(false);
		monsterHand.SetActive(false);

		dice[4].SetActive(false);
		// Dice 2 and 3 are hidden and moved back to the position and rotation of dice 7 and 8
		// (index + 5).
		for (int i = 2; i < 4; i++)
		{
			dice[i].SetActive(false);
			dice[i].transform.position = dice[i + 5].transform.position;
			dice[i].transform.rotation = dice[i + 5].transform.rotation;
		}

		// The first two dice and their helpers are hidden only when the dice-roll display is
		// turned off.
		if (!GlobalData.showdiceroll) {
			ClickDice.SetActive(false);
			playerShadow1.SetActive(false);
			playerShadow2.SetActive(false);
			dice[0].SetActive(false);
			dice[1].SetActive(false);
		}
		diceBar.SetActive(false);
		UIManagerCAMPAIGN.inFight = false;
		firstHit = true;
		cantRun = false;
		inFight = false;
		cantHitKey = false;
		attackResolved = true;
		activeMobRarity = 0;

		// This is a fixed ordering of the values 0 to 9.
		numiPlayerOnBar = new int[10] { 0, 7, 4, 6, 1, 9, 2, 3, 5, 8, };

		teleportCoord = new int[6, 2];
		GlobalData.isOnFire = 0;
		if (GlobalData.PLAYER_GENDER == "Female"){sex = "f";}
		else if (GlobalData.PLAYER_GENDER == "Male"){sex = "";}
		// Class number 4 gets 6 poison rounds. Every other class gets 12.
		if (GlobalData.PLAYER_CLASSNUM == 4){GlobalData.NbRoundPoison = 6;}else{GlobalData.NbRoundPoison = 12;}
		// A DUNGEON_SIZE outside 1 to 3 leaves ROWS and COLUMNS unchanged. The largest size, 36
		// columns by 32 rows, matches the array bounds below, so every layer is allocated for the
		// biggest dungeon.
		if (GlobalData.DUNGEON_SIZE == 1) {GlobalData.ROWS = 12; GlobalData.COLUMNS = 16;}
		else if (GlobalData.DUNGEON_SIZE == 2) {GlobalData.ROWS = 22; GlobalData.COLUMNS = 26;}
		else if (GlobalData.DUNGEON_SIZE == 3) {GlobalData.ROWS = 32; GlobalData.COLUMNS = 36;}
		GlobalData.doorsKey = new int[3];
		LevelData.dataTilesLayer = new bool[36, 32];
		LevelData.dataObjectsLayer = new String[36, 32];
		LevelData.dataDarksLayer = new bool[36, 32];	// dark tiles array: false marks no dark tile
    	LevelData.dataFullLayer = new bool[36, 32];	//full dungeon
    	LevelData.dataSpecialTilesLayer = new int[36, 32];
		tilesLayer = new GameObject[36, 32];	// Gameobject array for tiles 	 
		objectsLayer = new GameObject[36, 32];	// Gameobject array for objects 		
		hiddenObjectsLayer = new GameObject[36, 32];	//Gameobject array for hidden objects
		darksLayer = new GameObject[36, 32];	// Gameobject array for dark tiles
		// Each stat table has 10 rows and BOSSLEVEL columns.
		LevelData.mobHP = new int[10, GlobalData.BOSSLEVEL];
		LevelData.mobATT = new int[10, GlobalData.BOSSLEVEL];
		LevelData.mobDEF = new int[10, GlobalData.BOSSLEVEL];
		GlobalData.MOB_ATTACK = 1;
		GlobalData.MOB_ATTACK_TOTAL = 1;
		GlobalData.MOB_ATTACK_BONUS = 0;
		GlobalData.MOB_ATTACK_MALUS = 0;
		GlobalData.MOB_DEFENSE = 1;
		GlobalData.MOB_DEFENSE_BONUS = 0;
		GlobalData.MOB_DEFENSE_TOTAL = 1;
		GlobalData.MOB_DEFENSE_MALUS = 0;
		// A new World is created with the same 36 by 32 extent as the layers.
		world = new World(36, 32, 1);
	}

	/// <summary>
	/// Sets the field mobRarity from the current mini-zone, the DRAGON and VOID flags, and how
	/// moblevel compares with multiples of quart. Within each chain, reaching BOSSLEVEL is checked
	/// first. Writing the result back into moblevel only changes the local copy. If
	/// DUNGEON_MINIZONE is not 1 to 5, mobRarity keeps its previous value.
	/// </summary>
	void TestRarity(GameObject Mobinou, int moblevel)
	{
		switch (GlobalData.DUNGEON_MINIZONE)
		{
			case 1:	//level 1
				// For example, in zone 1 with no dragon and no void, a level at or above quart * 4
				// gives rarity 1, and anything lower gives 0.
				if (GlobalData.DRAGON == 0 & !GlobalData.VOID){	// no dragon, no void
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 1 : moblevel >= quart * 4 ? mobRarity = 1 : mobRarity = 0;
				}else if (!GlobalData.VOID){// no void, dragon
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 2 : moblevel >= quart * 4 ? mobRarity = 2 : moblevel >= quart * 2 ? mobRarity = 1 : mobRarity = 0;
				}else if (GlobalData.DRAGON == 0 & GlobalData.VOID){// void no dragon
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 2 : moblevel >= quart * 4 ? mobRarity = 2 : mobRarity = 1;
				}else{// dragon and void
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 3 ? mobRarity = 2 : mobRarity = 1;
				}
			break;
			case 2:	//level 2
				if (GlobalData.DRAGON == 0 & !GlobalData.VOID){	// no dragon, no void
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 2 : moblevel >= quart * 3 ? mobRarity = 1 : mobRarity = 0;
				}else if (!GlobalData.VOID){// no void, dragon
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 2 : moblevel >= quart * 3 ? mobRarity = 2 : moblevel >= quart * 2 ? mobRarity = 1 : mobRarity = 0;
				}else if (GlobalData.DRAGON == 0 & GlobalData.VOID){// void no dragon
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 2 : moblevel >= quart * 3 ? mobRarity = 2 : mobRarity = 1;
				}else{// dragon and void
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 4 ? mobRarity = 3 : moblevel >= quart * 2 ? mobRarity = 2 : mobRarity = 1;
				}
			break;
			case 3://level3
				if (GlobalData.DRAGON == 0 & !GlobalData.VOID){	// no dragon, no void
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 2 : moblevel >= quart * 4 ? mobRarity = 2 : moblevel >= quart * 2 ? mobRarity = 1 : mobRarity = 0;
				}else if (!GlobalData.VOID){// no void, dragon
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 2 ? mobRarity = 2 : mobRarity = 1;
				}else if (GlobalData.DRAGON == 0 & GlobalData.VOID){// void no dragon
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 2 ? mobRarity = 2 : mobRarity = 1;
				}else{// dragon and void
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 3 ? mobRarity = 3 : moblevel >= quart * 2 ? mobRarity = 2 : mobRarity = 1;
				}
			break;
			case 4://level 4
				if (GlobalData.DRAGON == 0 & !GlobalData.VOID){	// no dragon, no void
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 3 ? mobRarity = 2 : moblevel >= quart * 2 ? mobRarity = 1 : mobRarity = 0;
				}else if (!GlobalData.VOID){// no void, dragon
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 4 ? mobRarity = 3 : moblevel >= quart * 2 ? mobRarity = 2 : mobRarity = 1;
				}else if (GlobalData.DRAGON == 0 & GlobalData.VOID){// void no dragon
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 4 ? mobRarity = 3 : moblevel >= quart * 2 ? mobRarity = 2 : mobRarity = 1;
				}else{// dragon and void
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 2 ? mobRarity = 3 : mobRarity = 2;
				}
			break;
			case 5://level 5
				if (GlobalData.DRAGON == 0 & !GlobalData.VOID){	// no dragon, no void
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 3 ? mobRarity = 2 : moblevel >= quart * 2 ? mobRarity = 1 : mobRarity = 0;
				}else if (!GlobalData.VOID){// no void, dragon
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 4 ? mobRarity = 3 : moblevel >= quart * 2 ? mobRarity = 2 : mobRarity = 1;
				}else if (GlobalData.DRAGON == 0 & GlobalData.VOID){// void no dragon
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 4 ? mobRarity = 3 : moblevel >= quart * 2 ? mobRarity = 2 : mobRarity = 1;
				}else{// dragon and void
					moblevel = moblevel >= GlobalData.BOSSLEVEL ? mobRarity = 3 : moblevel >= quart * 2 ? mobRarity = 3 : mobRarity = 2;
				}
			break;
		}
		// The tint is applied even when no case matched, using whatever mobRarity already held.
		ColorRarity(Mobinou, mobRarity);
	}

	/// <summary>
	/// Tints the fifth tk2dSprite found under the monster with the colour for rarity rari. The
	/// monster must have at least five such sprites, and rari must be a valid index into
	/// activeMobColor.
	/// </summary>
	void ColorRarity(GameObject monsto, int rari)
	{
		if (monsto != null)
		{
			tk2dSprite[] monstereColor =  monsto.GetComponentsInChildren<tk2dSprite>();
			monstereColor[4].color = activeMobColor[rari];

		}
	}
	void ColorRarityPlayer()
	{
		if (player != null)
		{
			// The rarity comes from the die currently chosen.
			int rari = GameRPGData.playerDice[GlobalData.diceChosen].rarity;
			// While POWER_Vanish is set, neither the shadow nor the player sprite is recoloured.
			if (!GlobalData.POWER_Vanish)
			{
				ombre.color = activeMobColor[rari];
			}
			// Poison takes priority over weakness. A player with both gets the green tint.
			if (GlobalData.POISON_FORCE > 0 && !GlobalData.POWER_Vanish)
			{
				player.GetComponent<tk2dSprite>().color = new Color(0.3f, 1f, 0.3f, 1f);
			}
			else if (GlobalData.WEAKNESS_FORCE > 0 && !GlobalData.POWER_Vanish) {
				player.GetComponent<tk2dSprite>().color = new Color(1f, 0.3f, 0.3f, 1f);
			}
			else if (!GlobalData.POWER_Vanish){
				player.GetComponent<tk2dSprite>().color = Color.white;
			}
			// initFace runs whenever a player exists, whatever tint was chosen.
			initFace();
		}
	}

	/// <summary>
	/// Removes the object at grid cell (itemx, itemy). The cell's data string is overwritten, the
	/// cell is marked in the pathfinding world, and the GameObject is zoomed, moved to depth -5 and
	/// destroyed one second later. objectsLayer must hold an object at that cell.
	/// </summary>
	void DestroyItem(int itemx, int itemy) {
		AudioController.Play("DestroyWall");
		UIManagerCAMPAIGN.Instance.wallActivated.SetActive(false);
		GlobalData.WallSpell = false;
		CursorParticle.SetActive(false);
		// Any path markers left from the wall spell are cleared before the cell changes.
		DestroyTagObjects("path");
	 	LevelData.dataObjectsLayer[itemx,itemy] = "0-0-0-1-0-0-0-0";
        world.MarkPosition(new GameManagerCAMPAIGN.Point3D(itemx, itemy,0), false);
		GameObject brokeitem = objectsLayer[itemx,itemy];
		ZoomIcon zz = brokeitem.AddComponent<ZoomIcon>();
		brokeitem.transform.position = new Vector3(brokeitem.transform.position.x, brokeitem.transform.position.y, -5f);
		Destroy (brokeitem, 1);

	}

	/// <summary>
	/// The int overload of Random.Range excludes its upper bound, so the roll runs from 1 to 100.
	/// Every value reaches a branch, so the argument is always replaced. Odds are 20% for type 0,
	/// 14% each for types 1 to 5, and 5% each for types 6 and 7.
	/// </summary>
	int randomType (int mobtype) {
		int rndtype = UnityEngine.Random.Range(1, 101);
		if (rndtype <= 20) {mobtype = 0;}	//hit
		else if (rndtype <= 34) {mobtype = 1;}	//poison
		else if (rndtype <= 48) {mobtype = 2;}	//sleep
		else if (rndtype <= 62) {mobtype = 3;}	//bleed
		else if (rndtype <= 76) {mobtype = 4;}	//slow
		else if (rndtype <= 90) {mobtype = 5;}	//kill
		else if (rndtype <= 95) {mobtype = 6;}	//power
		else if (rndtype <= 100) {mobtype = 7;}	//gaze
		return mobtype;
	}
	/// <summary>
	/// This table has the same shape with one more type added: 15% for type 0, 14% each for types 1
	/// to 5, and 5% each for types 6, 7 and 8.
	/// </summary>
	int randomTypeDragon (int mobtype) {
		int rndtype = UnityEngine.Random.Range(1, 101);
		if (rndtype <= 15) {mobtype = 0;}	//hit
		else if (rndtype <= 29) {mobtype = 1;}	//poison
		else if (rndtype <= 43) {mobtype = 2;}	//sleep
		else if (rndtype <= 57) {mobtype = 3;}	//bleed
		else if (rndtype <= 71) {mobtype = 4;}	//slow
		else if (rndtype <= 85) {mobtype = 5;}	//kill
		else if (rndtype <= 90) {mobtype = 6;}	//power
		else if (rndtype <= 95) {mobtype = 7;}	//gaze
		else if (rndtype <= 100) {mobtype = 8;}	//hell gaze
		return mobtype;
	}
	/// <summary>
	/// Here type 0 drops to 10%. Types 1 to 5 keep 14% each, and types 6 to 9 get 5% each.
	/// </summary>
	int randomTypeDemon (int mobtype) {
		int rndtype = UnityEngine.Random.Range(1, 101);
		if (rndtype <= 10) {mobtype = 0;}	//hit
		else if (rndtype <= 24) {mobtype = 1;}	//poison
		else if (rndtype <= 38) {mobtype = 2;}	//sleep
		else if (rndtype <= 52) {mobtype = 3;}	//bleed
		else if (rndtype <= 66) {mobtype = 4;}	//slow
		else if (rndtype <= 80) {mobtype = 5;}	//kill
		else if (rndtype <= 85) {mobtype = 6;}	//power
		else if (rndtype <= 90) {mobtype = 7;}	//gaze
		else if (rndtype <= 95) {mobtype = 8;}	//hell gaze
		else if (rndtype <= 100) {mobtype = 9;}	//fear
		return mobtype;
	}

	/// <summary>
	/// Picks a rank from the current mini-zone and records in the field mobZoneOrigin which band it
	/// came from. Range upper bounds are exclusive, so Range(1, 4) yields 1 to 3. If the zone is
	/// outside 1 to 5, the argument is returned unchanged and mobZoneOrigin is not touched.
	/// </summary>
	int randomRank (int mobrank) {
		// The zone roll is drawn every time, although zone 1 does not use it.
		int rndZone = UnityEngine.Random.Range(1, 101);
		if (GlobalData.DUNGEON_MINIZONE == 1) {
			mobrank = UnityEngine.Random.Range(1, 4);	//random 1-2-3 (3)
			mobZoneOrigin = 1;
		} else if (GlobalData.DUNGEON_MINIZONE == 2) {	//100%
			// In zone 2, a roll of 30 or less gives rank 2 or 3 (origin 1), and the other 70%
			// gives rank 4 to 6 (origin 2).
			if (rndZone <= 30) {
				mobrank = UnityEngine.Random.Range(2, 4);	//random 2-3 (2)
				mobZoneOrigin = 1;
			} else {
				mobrank = UnityEngine.Random.Range(4, 7);	//random 4-5-6 (3)
				mobZoneOrigin = 2;
			}
		} else if (GlobalData.DUNGEON_MINIZONE == 3) {	//100%
			if (rndZone <= 20) {
				mobrank = 3;	//zone 1
				mobZoneOrigin = 1;
			} else if (rndZone <= 70) {
				mobrank = UnityEngine.Random.Range(4, 7);	//random 4-5-6 (3)
				mobZoneOrigin = 2;
			} else {
				mobrank = UnityEngine.Random.Range(7, 9);	//random 7-8 (2)
				mobZoneOrigin = 3;
			}
		} else if (GlobalData.DUNGEON_MINIZONE == 4) {	//100%
			if (rndZone <= 30) {
				mobrank = UnityEngine.Random.Range(4, 7);
				mobZoneOrigin = 2;
			} else if (rndZone <= 80) {
				mobrank = UnityEngine.Random.Range(7, 10);	//random 7-8-9 (3)
				mobZoneOrigin = 3;
			} else {
				// The top 20% of zone 4 rolls always give rank 10.
				mobrank = 10;
				mobZoneOrigin = 4;
			}
		} else if (GlobalData.DUNGEON_MINIZONE == 5) {	//100%
			if (rndZone <= 20) {
				mobrank = UnityEngine.Random.Range(5, 7);	//random 5-6 (2)
				mobZoneOrigin = 2;
			} else if (rndZone <= 60) {
				mobrank = UnityEngine.Random.Range(7, 10);	//random 7-8-9 (3)
				mobZoneOrigin = 3;
			}else {
				mobrank = UnityEngine.Random.Range(10, 13);	//random 10-11-12 (3)
				mobZoneOrigin = 4;
			}
		}
		return mobrank;
	}

	/// <summary>
	/// Maps the input in steps of two onto an offset from 0 to 9 and adds the player's level. For
	/// example, an input of 7 becomes offset 3, so a level-5 player gets 8. Inputs of 2 or less,
	/// including negatives, give 0. Inputs above 20 are not mapped and are added as they are.
	/// </summary>
	int randomLevel (int moblevel) {
		if (moblevel <= 2) {moblevel = 0;}
		else if (moblevel <= 4) {moblevel = 1;}
		else if (moblevel <= 6) {moblevel = 2;}
		else if (moblevel <= 8) {moblevel = 3;}
		else if (moblevel <= 10) {moblevel = 4;}
		else if (moblevel <= 12) {moblevel = 5;}
		else if (moblevel <= 14) {moblevel = 6;}
		else if (moblevel <= 16) {moblevel = 7;}
		else if (moblevel <= 18) {moblevel = 8;}
		else if (moblevel <= 20) {moblevel = 9;}

		moblevel = GlobalData.PLAYER_LEVEL + moblevel;
		return moblevel;
	}

	/// <summary>
	/// Clears the reload flags and marks a new campaign game before loading the HallOfFame scene.
	/// </summary>
	void GoNext () {
		GlobalData.newCampaignGame = true;
        GlobalData.nextCampaignLevel = false;
        GlobalData.loadbackCampaign = false;
        GlobalData.questionAsk = false;
        LoadingTXT.SetActive(true);
		Application.LoadLevel("HallOfFame");
	}
	
	/// <summary>
	/// Flips VISUALIZATION_MODE between 0 and 1 and updates the button label and icon, then saves
	/// and reloads the board so the new mode is used when it is rebuilt.
	/// </summary>
	void ChangeStyle () {
		if (GlobalData.VISUALIZATION_MODE == 0) {
			txtStyle.text = "BOARD STYLE";
			txtStyle.Commit();
			icoStyle.spriteId = 8;
			GlobalData.VISUALIZATION_MODE = 1;
		} else {
			txtStyle.text = "PAPER STYLE";
			txtStyle.Commit();
			icoStyle.spriteId = 9;
			GlobalData.VISUALIZATION_MODE = 0;
		}
		GlobalData.reloadBoard = true;
		GlobalData.loadbackCampaign = true;
		GlobalData.ReloadSavePointCAMPAIGN = true;
		// These run before SavePointCampaign, so whatever they change in the level state is in
		// place when it is saved.
		WhereAreMyEpics();
		PlaceDamagedMobs();
		SaveLevel.SavePointCampaign();
		SaveLevel.SavePlayerPrefs();
		GoReload();
	}
	
	/// <summary>
	/// Copies the slider value into GlobalData so it lasts, then applies it to the Music category.
	/// </summary>
	void ChangeMusic () {
		GlobalData.MusicVolume = musicSlide.Value;
		AudioController.SetCategoryVolume("Music",GlobalData.MusicVolume);
	}
	void ChangeSound () {
		GlobalData.SoundVolume = soundSlide.Value;
		AudioController.SetCategoryVolume("SFX",GlobalData.SoundVolume);
		// The click plays after the new volume is set, so it is heard at the new level.
		AudioController.Play("Click");
	} 

	/// <summary>
	/// Saves the current board as a save point and reloads the DungeonBoardCampaign scene with
	/// loadback flags set.
	/// </summary>
	void GoReload () {
		GlobalData.newCampaignGame = false;
		GlobalData.nextCampaignLevel = false;
		GlobalData.loadbackCampaign = true;
		GlobalData.reloadBoard = true;
		GlobalData.loadbackCampaign = true;
		// The inventory is turned into text before the save point is written.
		InventoryCAMPAIGN.Instance.ConvertInventoryToText();
		WhereAreMyEpics();
		PlaceDamagedMobs();
		SaveLevel.SavePointCampaign();
		// ExistSavePointCAMPAIGN is set only after the save call.
		GlobalData.ExistSavePointCAMPAIGN = true;
		GlobalData.questionAsk = false;
		GlobalData.MOB_LIFE = 0;
		PrepReload();
		LoadingTXT.SetActive(true);
		Application.LoadLevel("DungeonBoardCampaign");
	}

	 /// <summary>
	 /// Fills the six damage faces and six effect faces of the class's first dice set with
	 /// rarity-frame and symbol sprites. The set is turned on first because GetComponentsInChildren
	 /// skips inactive objects by default, and it is hidden again afterwards.
	 /// </summary>
	 void initDiceSet1()
	{
		set1.SetActive(true);
		{	//set 1
			int i = 0;
			dieDamageNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[i,GlobalData.PLAYER_CLASSNUM]].dieDamage;
			dieEffectNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[i,GlobalData.PLAYER_CLASSNUM]].dieEffect;
			dieRarity = GameRPGData.playerDice[GlobalData.playerDiceSet[i, GlobalData.PLAYER_CLASSNUM]].rarity;
			for (int k = 0; k < 6; k++)
			{
				dice1Sprites = set1damage[k].GetComponentsInChildren<tk2dSprite>();
				dice2Sprites = set1effect[k].GetComponentsInChildren<tk2dSprite>();
				dice1Sprites[2].spriteId = numIDRarity[dieRarity];
				// Face values in damageDice and effectDice start at 1, so 1 is subtracted to index
				// the symbol tables.
				dice1Sprites[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, k] - 1];
				dice2Sprites[2].spriteId = numIDRarity[dieRarity];
				dice2Sprites[3].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, k] - 1];
			}
		}
		set1.SetActive(false);
	}

	/// <summary>
	/// This does the same as initDiceSet1, but for the class's second dice set (row 1 of
	/// playerDiceSet) and the set2 objects.
	/// </summary>
	void initDiceSet2()
	{
		set2.SetActive(true);
		{	//set 2
			int j = 1;
			dieDamageNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[j, GlobalData.PLAYER_CLASSNUM]].dieDamage;
			dieEffectNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[j, GlobalData.PLAYER_CLASSNUM]].dieEffect;
			dieRarity = GameRPGData.playerDice[GlobalData.playerDiceSet[j, GlobalData.PLAYER_CLASSNUM]].rarity;
			for (int k = 0; k < 6; k++)
			{
				dice1Sprites = set2damage[k].GetComponentsInChildren<tk2dSprite>();
				dice2Sprites = set2effect[k].GetComponentsInChildren<tk2dSprite>();
				dice1Sprites[2].spriteId = numIDRarity[dieRarity];
				dice1Sprites[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, k] - 1];
				dice2Sprites[2].spriteId = numIDRarity[dieRarity];
				dice2Sprites[3].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, k] - 1];
			}
		}
		set2.SetActive(false);
	}

	/// <summary>
	/// Reloads the campaign save point and re-parses the current level's layout before loading the
	/// board scene again. campaignPosi is one-based, hence the -1.
	/// </summary>
	void Restart () {
        GlobalData.MOB_LIFE = 0;
        GlobalData.restartCampaignLevel = true;
        GlobalData.ReloadSavePointCAMPAIGN = true;
        GlobalData.reloadBoard = true;
        GlobalData.loadbackCampaign = true;
        LoadLevelo.LoadPointCampaign();
        GlobalData.newCampaignGame = false;
        GlobalData.nextCampaignLevel = false;
        GlobalData.questionAsk = false;
		GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[GlobalData.campaignPosi - 1];
        // The parsed layout is written straight into the existing LevelData arrays.
        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
        LoadingTXT.SetActive(true);
        Application.LoadLevel("DungeonBoardCampaign");
	}

	/// <summary>
	/// Shows this mini-zone's HealTiles value on the tile using green digit sprites, and only the
	/// last three digits are shown. For 45, u=5, d=4 and h=0: sprite 2 gets GreenNumber5 and sprite
	/// 1 gets GreenNumber4. For 105, h=1, so all three slots are filled even though d is 0.
	/// </summary>
	void modifTileNumUp (GameObject lifenumTile) {
		bool flag = false;
		bool justHunret = false;
		String colorTXT = "Green";
		int tilesToHeal = LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
		int u = tilesToHeal % 10;
		int d = tilesToHeal / 10 % 10;
		int h = tilesToHeal / 100 % 10;
		if (d < 1) {flag = true;}
		if (h < 1) {justHunret = true;}
		multiScriptLife = lifenumTile.GetComponentsInChildren<tk2dSprite>();
		if (justHunret == false) {
			int life4 = multiScriptLife[3].GetSpriteIdByName(colorTXT + "Number" +u);
			multiScriptLife[3].spriteId = life4;
			int life3 = multiScriptLife[2].GetSpriteIdByName(colorTXT + "Number" + d);
			multiScriptLife[2].spriteId = life3;
			int life2 = multiScriptLife[1].GetSpriteIdByName(colorTXT + "Number" + h);
			multiScriptLife[1].spriteId = life2;
		} else if (flag == false) {
			int life3 = multiScriptLife[2].GetSpriteIdByName(colorTXT + "Number" + u);
			multiScriptLife[2].spriteId = life3;
			int life2 = multiScriptLife[1].GetSpriteIdByName(colorTXT + "Number" + d);
			multiScriptLife[1].spriteId = life2;
		} else if (flag) {
			int life1 = multiScriptLife[1].GetSpriteIdByName(colorTXT + "Number" +u);
			multiScriptLife[1].spriteId = life1;
		}
	}

	/// <summary>
	/// Marks a new campaign game, removes the object named Victoire, and shows the end details.
	/// </summary>
	void ToCredits () {
		GlobalData.questionAsk = true;
		AudioController.Play("Click");
		GlobalData.newCampaignGame = true;
        GlobalData.nextCampaignLevel = false;
        GlobalData.loadbackCampaign = false;
        GameObject Vict = GameObject.Find("Victoire");
        Destroy (Vict);
        cantRun = true;
        deadRogue.SetActive(true);
        UIManagerCAMPAIGN.Instance.ShowEndDetails();
	}
    
	/// <summary>
	/// Spawns a floating number above the player. Negative life uses prefab 4 with red digits. Zero
	/// or positive life uses prefab 5 with green digits, because Mathf.Sign(0) is 1. Type 1
	/// switches to prefab 20 with blue digits. The digits are split and placed the same way as in
	/// modifTileNumUp.
	/// </summary>
	public void DrinkMe (int life, int type) {
		bool flag = false;
		bool justHunret = false;
		String colorTXT = Mathf.Sign(life) == -1 ? "Red" : "Green";
		int i = colorTXT == "Red" ? 4 : 5;
		if (type == 1) {
			colorTXT = "Blue";
			i = 20;
		}
		counterlife++;
		GameObject life1 =(GameObject)UnityEngine.Object.Instantiate(GameData.inBoardPrefabs[i], player.transform.position, transform.rotation);
		life1.transform.position = new Vector3(player.transform.position.x-8, player.transform.position.y+16, -10f);
		life1.name = "lifeNumber"+counterlife;
		numberName = "lifeNumber"+counterlife;
		// Red values are negated so that the digit arithmetic works on a positive number. For
		// example, -23 shows RedNumber2 and RedNumber3.
		life = colorTXT == "Red" ? -life : life;
		int u = life % 10;
		int d = life / 10 % 10;
		int h = life / 100 % 10;
		if (d < 1) {flag = true;}
		if (h < 1) {justHunret = true;}
		multiScriptLife = life1.GetComponentsInChildren<tk2dSprite>();
		if (justHunret == false) {
			int life4 = multiScriptLife[3].GetSpriteIdByName(colorTXT+"Number"+u);
			multiScriptLife[3].spriteId = life4;
			int life3 = multiScriptLife[2].GetSpriteIdByName(colorTXT+"Number"+d);
			multiScriptLife[2].spriteId = life3;
			int life2 = multiScriptLife[1].GetSpriteIdByName(colorTXT+"Number"+h);
			multiScriptLife[1].spriteId = life2;
		} else if (flag == false) {
			int life3 = multiScriptLife[2].GetSpriteIdByName(colorTXT+"Number"+u);
			multiScriptLife[2].spriteId = life3;
			int life2 = multiScriptLife[1].GetSpriteIdByName(colorTXT+"Number"+d);
			multiScriptLife[1].spriteId = life2;
		} else if (flag) {
			int life1st = multiScriptLife[1].GetSpriteIdByName(colorTXT+"Number"+u);
			multiScriptLife[1].spriteId = life1st;
		}
		// counterlife runs 1, 2 and then resets to 0, so spawned numbers take the names
		// lifeNumber1 and lifeNumber2 in turn.
		if (counterlife == 2) {counterlife = 0;}
	}
	
}
