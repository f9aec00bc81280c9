/*
 * Level setup and reset, monster generation, number popups, the kill sequence and scene changes
 * for the rogue game manager. A new monster gets a rank from randomRank, weighted by zone, and
 * randomLevel turns that rank into a level. One of three weighted tables picks its type, and
 * TestRarity maps the level to a rarity of 0–3, which ColorRarity applies as a tint from
 * activeMobColor. KillTheMob reads the fight state held in GlobalData and listMonsters[numMob] and
 * clears the mob's grid cell. It then either places the end teleporter or drops loot, and removes
 * the mob from the list last. Scene changes set the newRogueGame, nextRogueLevel and loadbackRogue
 * flags, save where needed, then load a scene by name.
 */
using UnityEngine;
using System;

public partial class GameManagerROGUE : MonoBehaviour {

/// <summary>
/// Re-seats every item on its depth: x and y are kept and z is recomputed from the item's grid cell
/// with GlobalData.calcZ. Items whose object is null are skipped.
/// </summary>
private void BringBackItems()
	{
		float xnew = 0;
		float ynew = 0;
		for (int i = 0; i < this.listItems.Count; i++)
		{
			if (this.listItems[i].obj != null)
			{
				xnew = this.listItems[i].obj.transform.position.x;
				ynew = this.listItems[i].obj.transform.position.y;
				this.listItems[i].obj.transform.position = new Vector3(xnew, ynew, GlobalData.calcZ(this.listItems[i].locX,this.listItems[i].locY));
			}
		}
		// The sound and ResetPower run once after the loop, even when the item list is empty.
		AudioController.Play("PowerSpell");
		this.ResetPower();
	}


/// <summary>
/// Clears the per-level state: path and mob coordinate lists, the monster, hidden and item lists,
/// the scene and LevelData layer arrays, and all fight modifiers. The grids are reallocated at the
/// largest board size, 36 by 32, whatever the dungeon size.
/// </summary>
private void ZeroAll()
	{
		aPathX.Clear();
		aPathY.Clear();
		aDir.Clear();
		aMobX.Clear();
		aMobY.Clear();
		listMonsters.Clear();
		this.listHidden.Clear();
		this.listItems.Clear();
		tilesLayer = new GameObject[36, 32];
		// floorLayer is one larger in each dimension than the other layers, 37 by 33.
		floorLayer = new GameObject[37, 33];
		objectsLayer = new GameObject[36, 32];
		darksLayer = new GameObject[36, 32];
		LevelData.dataTilesLayer = new bool[36, 32];
		LevelData.dataSpecialTilesLayer = new int[36, 32];
		LevelData.dataRandomLayer = new bool[36, 32];
		LevelData.dataObjectsLayer = new string[36, 32];
		LevelData.dataDarksLayer = new bool[36, 32];
		LevelData.dataFullLayer = new bool[36, 32];
		// The level's column, row and index tables become null, so they must be rebuilt before
		// anything reads them.
		LevelData.levelColumns = null;
		LevelData.levelRows = null;
		LevelData.indexValues = null;
		this.modif_FirstStrike = false;
		this.modif_PlayerDamages = 0;
		this.modif_MobDamages = 0;
		this.modif_PlayerDefense = 0;
		this.modif_MobDefense = 0;
		this.modif_MobParade = false;
		this.modif_PlayerParade = false;
		this.modif_MobSuperParade = false;
		this.modif_PlayerSuperParade = false;
		this.modif_PlayerAttack = 0;
		this.modif_MobAttack = 0;
		// The per-type modifier arrays are recreated with five zeroed slots, indices 0–4.
		this.modif_MobVsType = new int[5];
		this.modif_PlayerVsType = new int[5];

	}
//Init at startup

private void MiniInit()
	{
		// Startup setup for a board. It hides the hands, dice and fight UI, resets the fight
		// flags, sets poison length and board size from GlobalData, and allocates the layer and
		// mob stat arrays.
		SpellSelected = GameObject.Find("SpellSelected");
		humanHand.SetActive(false);
		monsterHand.SetActive(false);
		this.dice[4].SetActive(false);
		// Dice 2 and 3 are hidden and moved onto the pose of dice 7 and 8, the entries five slots
		// further on.
		for (int i = 2; i < 4; i++)
		{
			this.dice[i].SetActive(false);
			this.dice[i].transform.position = this.dice[i + 5].transform.position;
			this.dice[i].transform.rotation = this.dice[i + 5].transform.rotation;
		}
		// When dice rolls are not shown, the click prompt, both player shadows and dice 0 and 1
		// are hidden as well.
		if (!GlobalData.showdiceroll) {
			this.ClickDice.SetActive(false);
			this.playerShadow1.SetActive(false);
			this.playerShadow2.SetActive(false);
			this.dice[0].SetActive(false);
			this.dice[1].SetActive(false);
		}
		this.diceBar.SetActive(false);
		UIManagerROGUE.inFight = false;
		this.firstHit = true;
		cantRun = false;
		inFight = false;
		cantHitKey = false;
		attackResolved = true;
		activeMobRarity = 0;
		//initialisation du tableau numi
		this.numiPlayerOnBar = new int[] { 0, 7, 4, 6, 1, 9, 2, 3, 5, 8 };
		//initialisation teleport tile
		this.teleportCoord = new int[6, 2];

		GlobalData.isOnFire = 0;

		// A gender other than these two leaves sex at its previous value.
		if (GlobalData.PLAYER_GENDER == "Female")
		{
			sex = "f";
		}
		else if (GlobalData.PLAYER_GENDER == "Male")
		{
			sex = string.Empty;
		}
		// Class number 4 gets 6 poison rounds; every other class gets 12.
		if (GlobalData.PLAYER_CLASSNUM == 4)
		{
			GlobalData.NbRoundPoison = 6;
		}
		else
		{
			GlobalData.NbRoundPoison = 12;
		}
		// Sizes 1, 2 and 3 give 16x12, 26x22 and 36x32 (columns by rows). Any other value leaves
		// ROWS and COLUMNS as they were. The arrays below always use the largest size, so every
		// size fits.
		if (GlobalData.DUNGEON_SIZE == 1)
		{
			GlobalData.ROWS = 12;
			GlobalData.COLUMNS = 16;
		}
		else if (GlobalData.DUNGEON_SIZE == 2)
		{
			GlobalData.ROWS = 22;
			GlobalData.COLUMNS = 26;
		}
		else if (GlobalData.DUNGEON_SIZE == 3)
		{
			GlobalData.ROWS = 32;
			GlobalData.COLUMNS = 36;
		}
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
		// The mob stat tables are 10 rows by BOSSLEVEL columns, so GlobalData.BOSSLEVEL must be
		// set before this runs.
		LevelData.mobHP = new int[10, GlobalData.BOSSLEVEL];
		LevelData.mobATT = new int[10, GlobalData.BOSSLEVEL];
		LevelData.mobDEF = new int[10, GlobalData.BOSSLEVEL];
		// Mob attack and defense start at 1 with no bonus or malus.
		GlobalData.MOB_ATTACK = 1;
		GlobalData.MOB_ATTACK_TOTAL = 1;
		GlobalData.MOB_ATTACK_BONUS = 0;
		GlobalData.MOB_ATTACK_MALUS = 0;
		GlobalData.MOB_DEFENSE = 1;
		GlobalData.MOB_DEFENSE_BONUS = 0;
		GlobalData.MOB_DEFENSE_TOTAL = 1;
		GlobalData.MOB_DEFENSE_MALUS = 0;
		this.world = new GameManagerROGUE.World(36, 32, 1);
	}

/// <summary>
/// Sets mobRarity (0–3) from the mob's level, then tints the mob. The zone picks a set of
/// thresholds, and the DRAGON and VOID flags pick one of four variants: DRAGON 0 without VOID,
/// DRAGON nonzero without VOID, DRAGON 0 with VOID, DRAGON nonzero with VOID. In each variant a
/// level at or above BOSSLEVEL gets the top value first, then the level is compared with multiples
/// of quart. Example: zone 2, DRAGON 0, no VOID, quart 5, BOSSLEVEL 20: level 16 is at least 15, so
/// rarity 1.
/// </summary>
private void TestRarity(GameObject Mobinou, int moblevel)
	{
		// A zone outside 1–5 matches no case, so mobRarity keeps its previous value and that value
		// is used for the tint.
		switch (GlobalData.DUNGEON_MINIZONE)
		{
		case 1:
			// & on two bools evaluates both sides and acts as a logical and here.
			if (GlobalData.DRAGON == 0 & !GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 1;
				}
				else if (moblevel >= quart * 4)
				{
					mobRarity = 1;
				}
				else
				{
					mobRarity = 0;
				}
			}
			else if (!GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 4)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 1;
				}
				else
				{
					mobRarity = 0;
				}
			}
			else if (GlobalData.DRAGON == 0 & GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 4)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			else
			{
				// In the DRAGON-nonzero-with-VOID variant of zone 1 the floor is rarity 1, so no
				// mob gets rarity 0.
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 3)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			break;

		case 2:
			if (GlobalData.DRAGON == 0 & !GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 3)
				{
					mobRarity = 1;
				}
				else
				{
					mobRarity = 0;
				}
			}
			else if (!GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 3)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 1;
				}
				else
				{
					mobRarity = 0;
				}
			}
			else if (GlobalData.DRAGON == 0 & GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 3)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			else
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 4)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			break;

		case 3:
			if (GlobalData.DRAGON == 0 & !GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 4)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 1;
				}
				else
				{
					mobRarity = 0;
				}
			}
			else if (!GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			else if (GlobalData.DRAGON == 0 & GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			else
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 3)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			break;

		// From zone 4 on, the DRAGON-nonzero-with-VOID variant never goes below rarity 2.
		case 4:
			if (GlobalData.DRAGON == 0 & !GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 3)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 1;
				}
				else
				{
					mobRarity = 0;
				}
			}
			else if (!GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 4)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			else if (GlobalData.DRAGON == 0 & GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 4)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			else
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 3;
				}
				else
				{
					mobRarity = 2;
				}
			}
			break;

		case 5:
			if (GlobalData.DRAGON == 0 & !GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 3)
				{
					mobRarity = 2;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 1;
				}
				else
				{
					mobRarity = 0;
				}
			}
			else if (!GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 4)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			else if (GlobalData.DRAGON == 0 & GlobalData.VOID)
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 4)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 2;
				}
				else
				{
					mobRarity = 1;
				}
			}
			else
			{
				if (moblevel >= GlobalData.BOSSLEVEL)
				{
					mobRarity = 3;
				}
				else if (moblevel >= quart * 2)
				{
					mobRarity = 3;
				}
				else
				{
					mobRarity = 2;
				}
			}
			break;
		}
		// The tint is applied after every zone, including the no-match case.
		this.ColorRarity(Mobinou, this.mobRarity);
	}

	/// <summary>
	/// Tints the fifth tk2dSprite under the mob (index 4 in GetComponentsInChildren order) with the
	/// color for the rarity, so rari must be a valid index into activeMobColor. A null mob is
	/// ignored.
	/// </summary>
	private void ColorRarity(GameObject monsto, int rari)
	{
		if (monsto != null)
		{
			tk2dSprite[] childMobColorScript = monsto.GetComponentsInChildren<tk2dSprite>();
			tk2dSprite component = childMobColorScript[4];
			component.color = this.activeMobColor[rari];
		}
	}

	/// <summary>
	/// Tints the player's shadow by the rarity of the chosen die, and the player sprite by status:
	/// poison green takes priority over weakness red, else white. While POWER_Vanish is set neither
	/// color changes, but initFace still runs.
	/// </summary>
	private void ColorRarityPlayer()
	{
		if (player != null)
		{
			int myRarity = GameRPGData.playerDice[GlobalData.diceChosen].rarity;
			if (!GlobalData.POWER_Vanish) {
				ombre.color = this.activeMobColor[myRarity];
			}
			if (GlobalData.POISON_FORCE > 0 & !GlobalData.POWER_Vanish) {
				player.GetComponent<tk2dSprite>().color = new Color(0.3f, 1, 0.3f, 1f);
			} else if (GlobalData.WEAKNESS_FORCE > 0 & !GlobalData.POWER_Vanish) {
				player.GetComponent<tk2dSprite>().color = new Color(1, 0.3f, 0.3f, 1f);
			} else if (!GlobalData.POWER_Vanish) {
				player.GetComponent<tk2dSprite>().color = Color.white;
			}
			this.initFace();
		}
	}

	/// <summary>
	/// Removes the object at the given cell for the wall spell. It ends the spell UI, deletes path
	/// markers, rewrites the cell's object code and clears its mark in the world grid. It then
	/// lifts the object to z -5 with a ZoomIcon and destroys it after one second.
	/// objectsLayer[itemx, itemy] must hold an object.
	/// </summary>
	private void DestroyItem(int itemx, int itemy)
	{
		AudioController.Play("DestroyWall");
		UIManagerROGUE.Instance.wallActivated.SetActive(false);
		GlobalData.WallSpell = false;
		CursorParticle.SetActive(false);
		this.DestroyTagObjects("path");
		// The data layer is rewritten at once, so it no longer lists the object during the
		// one-second delay.
		LevelData.dataObjectsLayer[itemx, itemy] = "0-0-0-1-0-0-0-0";
		world.MarkPosition(new GameManagerROGUE.Point3D(itemx, itemy, 0), false);
		GameObject destroitem = objectsLayer[itemx, itemy];
		ZoomIcon zoomItem = destroitem.AddComponent<ZoomIcon>();
		destroitem.transform.position = new Vector3(destroitem.transform.position.x, destroitem.transform.position.y, -5f);
		UnityEngine.Object.Destroy(destroitem, 1f);
        }

	/// <summary>
	/// Picks one of eight types from a roll of 1–100 (Random.Range excludes the upper bound). Type
	/// 0 gets 20%, types 1–5 get 14% each, and types 6 and 7 get 5% each. Every roll lands in a
	/// bucket, so the result depends only on the roll. Example: roll 50 is past 48, so type 3.
	/// </summary>
	private int randomType(int mobtype)
	{
		int myRandmobType = UnityEngine.Random.Range(1, 101);
		if (myRandmobType <= 20)
		{
			mobtype = 0;
		}
		else if (myRandmobType <= 34)
		{
			mobtype = 1;
		}
		else if (myRandmobType <= 48)
		{
			mobtype = 2;
		}
		else if (myRandmobType <= 62)
		{
			mobtype = 3;
		}
		else if (myRandmobType <= 76)
		{
			mobtype = 4;
		}
		else if (myRandmobType <= 90)
		{
			mobtype = 5;
		}
		else if (myRandmobType <= 95)
		{
			mobtype = 6;
		}
		else if (myRandmobType <= 100)
		{
			mobtype = 7;
		}

		return mobtype;
	}

	/// <summary>
	/// Nine-type table: type 0 gets 15%, types 1–5 get 14% each, and types 6–8 get 5% each.
	/// Example: roll 88 is past 85, so type 6.
	/// </summary>
	private int randomTypeDragon(int mobtype)
	{
		int myRandmobType = UnityEngine.Random.Range(1, 101);
		if (myRandmobType <= 15)
		{
			mobtype = 0;
		}
		else if (myRandmobType <= 29)
		{
			mobtype = 1;
		}
		else if (myRandmobType <= 43)
		{
			mobtype = 2;
		}
		else if (myRandmobType <= 57)
		{
			mobtype = 3;
		}
		else if (myRandmobType <= 71)
		{
			mobtype = 4;
		}
		else if (myRandmobType <= 85)
		{
			mobtype = 5;
		}
		else if (myRandmobType <= 90)
		{
			mobtype = 6;
		}
		else if (myRandmobType <= 95)
		{
			mobtype = 7;
		}
		else if (myRandmobType <= 100)
		{
			mobtype = 8;
		}

		return mobtype;
	}

	/// <summary>
	/// Ten-type table: type 0 gets 10%, types 1–5 get 14% each, and types 6–9 get 5% each. Example:
	/// roll 97 is past 95, so type 9.
	/// </summary>
	private int randomTypeDemon(int mobtype)
	{
		int myRandmobType = UnityEngine.Random.Range(1, 101);
		if (myRandmobType <= 10)
		{
			mobtype = 0;
		}
		else if (myRandmobType <= 24)
		{
			mobtype = 1;
		}
		else if (myRandmobType <= 38)
		{
			mobtype = 2;
		}
		else if (myRandmobType <= 52)
		{
			mobtype = 3;
		}
		else if (myRandmobType <= 66)
		{
			mobtype = 4;
		}
		else if (myRandmobType <= 80)
		{
			mobtype = 5;
		}
		else if (myRandmobType <= 85)
		{
			mobtype = 6;
		}
		else if (myRandmobType <= 90)
		{
			mobtype = 7;
		}
		else if (myRandmobType <= 95)
		{
			mobtype = 8;
		}
		else if (myRandmobType <= 100)
		{
			mobtype = 9;
		}
		return mobtype;
	}

	/// <summary>
	/// Draws a rank for the current zone and records in mobZoneOrigin which zone's rank band it
	/// came from. Random.Range(int, int) excludes its upper bound, so Range(4, 7) gives 4–6.
	/// Example: zone 4 with roll 85 is past 80, so rank 10 and origin 4.
	/// </summary>
	private int randomRank(int mobrank)
	{
		int ghjk = UnityEngine.Random.Range(1,101);
		if (GlobalData.DUNGEON_MINIZONE == 1)
		{
			// Zone 1 draws 1–3 directly, without using the roll.
			mobrank = UnityEngine.Random.Range(1, 4);
			mobZoneOrigin=1;
		}
		else if (GlobalData.DUNGEON_MINIZONE == 2)
		{
			// Zone 2: 30% rank 2–3, else 4–6.
			if (ghjk <= 30)
			{
				mobrank = UnityEngine.Random.Range(2, 4);
				mobZoneOrigin=1;
			}
			else
			{
				mobrank = UnityEngine.Random.Range(4, 7);
				mobZoneOrigin=2;
			}
		}
		else if (GlobalData.DUNGEON_MINIZONE == 3)
		{
			// Zone 3: 20% rank 3, 50% 4–6, 30% 7–8.
			if (ghjk <= 20)
			{
				mobrank = 3;
				mobZoneOrigin=1;
			}
			else if (ghjk <= 70)
			{
				mobrank = UnityEngine.Random.Range(4, 7);
				mobZoneOrigin=2;
			}
			else
			{
				mobrank = UnityEngine.Random.Range(7, 9);
				mobZoneOrigin=3;
			}
		}
		else if (GlobalData.DUNGEON_MINIZONE == 4)
		{
			// Zone 4: 30% rank 4–6, 50% 7–9, 20% rank 10.
			if (ghjk <= 30)
			{
				mobrank = UnityEngine.Random.Range(4, 7);
				mobZoneOrigin=2;
			}
			else if (ghjk <= 80)
			{
				mobrank = UnityEngine.Random.Range(7, 10);
				mobZoneOrigin=3;
			}
			else
			{
				mobrank = 10;
				mobZoneOrigin=4;
			}
		}
		else if (GlobalData.DUNGEON_MINIZONE == 5)
		{
			// Zone 5: 20% rank 5–6, 40% 7–9, 40% 10–12.
			if (ghjk <= 20)
			{
				mobrank = UnityEngine.Random.Range(5, 7);
				mobZoneOrigin=2;
			}
			else if (ghjk <= 60)
			{
				mobrank = UnityEngine.Random.Range(7, 10);
				mobZoneOrigin=3;
			}
			else
			{
				mobrank = UnityEngine.Random.Range(10, 13);
				mobZoneOrigin=4;
			}
		}
		// For a zone outside 1–5 the incoming rank is returned and mobZoneOrigin is left
		// unchanged.
		return mobrank;
	}

	/// <summary>
	/// Turns a rank into a level offset and adds PLAYER_LEVEL. Ranks up to 3 give +0, 4–6 +1, 7–9
	/// +2, 10–13 +3, 14–16 +4 and 17–20 +5. Example: rank 8 gives PLAYER_LEVEL + 2. A value above
	/// 20 is not mapped and is added as it is.
	/// </summary>
	private int randomLevel(int moblevel)
	{
		if (moblevel <= 3)
		{
			moblevel = 0;
		}
		else if (moblevel <= 6)
		{
			moblevel = 1;
		}
		else if (moblevel <= 9)
		{
			moblevel = 2;
		}
		else if (moblevel <= 13)
		{
			moblevel = 3;
		}
		else if (moblevel <= 16)
		{
			moblevel = 4;
		}
		else if (moblevel <= 20)
		{
			moblevel = 5;
		}

		moblevel = GlobalData.PLAYER_LEVEL + moblevel;

		return moblevel;
	}


	/// <summary>
	/// Sets the new-game flags, clears the load-back and next-level flags, shows the loading text
	/// and loads the HallOfFame scene.
	/// </summary>
	private void GoNext()
	{
		GlobalData.newRogueGame = true;
		GlobalData.nextRogueLevel = false;
		GlobalData.loadbackRogue = false;
		GlobalData.questionAsk = false;
		LoadingTXT.SetActive(true);
		Application.LoadLevel("HallOfFame");
	}

	/// <summary>
	/// Toggles VISUALIZATION_MODE between 0 and 1, and any nonzero value goes to 0. It updates the
	/// button label and icon, runs WhereAreMyEpics and PlaceDamagedMobs, saves the save point and
	/// preferences, and reloads the board through GoReload.
	/// </summary>
	private void ChangeStyle()
	{
		if (GlobalData.VISUALIZATION_MODE == 0)
		{
			this.txtStyle.text = "BOARD STYLE";
			this.txtStyle.Commit();
			this.icoStyle.spriteId = 8;
			GlobalData.VISUALIZATION_MODE = 1;
		}
		else
		{
			this.txtStyle.text = "PAPER STYLE";
			this.txtStyle.Commit();
			this.icoStyle.spriteId = 9;
			GlobalData.VISUALIZATION_MODE = 0;
		}
		GlobalData.reloadBoard = true;
		GlobalData.ReloadSavePointROGUE = true;
		this.WhereAreMyEpics();
		this.PlaceDamagedMobs();
		SaveLevel.SavePointRogue();
		SaveLevel.SavePlayerPrefs();
		this.GoReload();
	}

	private void ChangeMusic()
	{
		// Copies the slider value into GlobalData and applies it to the Music category.
		GlobalData.MusicVolume = this.musicSlide.Value;
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
	}

	private void ChangeSound()
	{
		GlobalData.SoundVolume = this.soundSlide.Value;
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		// The click plays after the new SFX volume is set, so it sounds at that volume.
		AudioController.Play("Click");
	}

	/// <summary>
	/// Reloads the dungeon scene from a save point, with flags set for a load-back instead of a new
	/// game. The inventory is converted to text, WhereAreMyEpics and PlaceDamagedMobs run, and the
	/// save point is written and marked as existing. MOB_LIFE is zeroed and PrepReload runs before
	/// the scene loads.
	/// </summary>
	private void GoReload()
	{
		GlobalData.newRogueGame = false;
		GlobalData.nextRogueLevel = false;
		GlobalData.loadbackRogue = true;
		GlobalData.reloadBoard = true;
		InventoryROGUE.Instance.ConvertInventoryToText();
		this.WhereAreMyEpics();
		this.PlaceDamagedMobs();
		SaveLevel.SavePointRogue();
		GlobalData.ExistSavePointROGUE = true;
		GlobalData.questionAsk = false;
		GlobalData.MOB_LIFE = 0;
		PrepReload();
		LoadingTXT.SetActive(true);
		Application.LoadLevel("DungeonBoardRogue");
	}

	/// <summary>
	/// Fills the face sprites of dice set 0, whose die is looked up through playerDiceSet[0,
	/// class]. Each of the six faces gets the rarity frame on child sprite 2 and its damage or
	/// effect symbol on child sprite 3. The set is activated first because GetComponentsInChildren
	/// skips inactive children, and it is hidden again at the end.
	/// </summary>
	private void initDiceSet1()
	{
		set1.SetActive(true);
		int set_dice1 = 0;
		dieDamageNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[set_dice1,GlobalData.PLAYER_CLASSNUM]].dieDamage;
		dieEffectNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[set_dice1,GlobalData.PLAYER_CLASSNUM]].dieEffect;
		dieRarity = GameRPGData.playerDice[GlobalData.playerDiceSet[set_dice1,GlobalData.PLAYER_CLASSNUM]].rarity;
		for (int pipus = 0; pipus < 6; pipus++)
		{
			dice1Sprites = set1damage[pipus].GetComponentsInChildren<tk2dSprite>();
			dice2Sprites = set1effect[pipus].GetComponentsInChildren<tk2dSprite>();
			dice1Sprites[2].spriteId = numIDRarity[dieRarity];
			// The die tables hold 1-based symbol numbers, so 1 is subtracted to index
			// numIDSymbolDamage: a table value of 1 picks entry 0.
			dice1Sprites[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, pipus]-1];
			dice2Sprites[2].spriteId = numIDRarity[dieRarity];
			dice2Sprites[3].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, pipus]-1];
		}
		set1.SetActive(false);
	}

	/// <summary>
	/// Same steps as initDiceSet1 for dice set index 1, drawn into set2.
	/// </summary>
	private void initDiceSet2()
	{
		set2.SetActive(true);
		int set_dice1 = 1;
		dieDamageNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[set_dice1,GlobalData.PLAYER_CLASSNUM]].dieDamage;
		dieEffectNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[set_dice1,GlobalData.PLAYER_CLASSNUM]].dieEffect;
		dieRarity = GameRPGData.playerDice[GlobalData.playerDiceSet[set_dice1,GlobalData.PLAYER_CLASSNUM]].rarity;
		for (int pipus = 0; pipus < 6; pipus++)
		{
			dice1Sprites = set2damage[pipus].GetComponentsInChildren<tk2dSprite>();
			dice2Sprites = set2effect[pipus].GetComponentsInChildren<tk2dSprite>();
			dice1Sprites[2].spriteId = numIDRarity[dieRarity];
			dice1Sprites[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, pipus]-1];
			dice2Sprites[2].spriteId = numIDRarity[dieRarity];
			dice2Sprites[3].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, pipus]-1];
		}
		set2.SetActive(false);
	}

	private void Restart()
	{
		// Only newRogueGame is set here; the other scene flags keep their current values.
		GlobalData.newRogueGame = true;
		LoadingTXT.SetActive(true);
		Application.LoadLevel("DungeonBoardRogue");
	}

	/// <summary>
	/// Writes the zone's heal value into the green digit sprites of a tile, dropping leading zeros
	/// and using child sprites 1–3. Example: 125 puts 1, 2, 5 on sprites 1, 2, 3; 40 puts 4, 0 on
	/// sprites 1, 2; 7 uses sprite 1 alone. Only the last three digits are shown.
	/// </summary>
	private void modifTileNumUp(GameObject lifenumTile)
	{
		bool middlezero = false;
		bool leftzero = false;
		string color = "Green";
		// DUNGEON_MINIZONE is 1-based, hence the -1.
		int lifegain = LevelData.HealTiles[GlobalData.DUNGEON_MINIZONE-1];
		int unite=lifegain%10;
		int dizaine=((lifegain/10)%10);
		int centaine=((lifegain/100)%10);
		if (dizaine<1)
		{
			middlezero=true;
		}
		if (centaine<1)
		{
			leftzero=true;
		}
		multiScriptLife = lifenumTile.GetComponentsInChildren<tk2dSprite>();

		// A nonzero hundreds digit takes the three-digit path even when the tens digit is 0, as in
		// 105.
		if (!leftzero)	{
			int idUnite = multiScriptLife[3].GetSpriteIdByName(color + "Number" + unite);
			multiScriptLife[3].spriteId = idUnite;
			int idDizaine = multiScriptLife[2].GetSpriteIdByName(color + "Number" + dizaine);
			multiScriptLife[2].spriteId = idDizaine;
			int idCentaine = multiScriptLife[1].GetSpriteIdByName(color + "Number" + centaine);
			multiScriptLife[1].spriteId = idCentaine;
		}
		else if (!middlezero)
		{
			int idUnite = multiScriptLife[2].GetSpriteIdByName(color + "Number" + unite);
			multiScriptLife[2].spriteId = idUnite;
			int idDizaine = multiScriptLife[1].GetSpriteIdByName(color + "Number" + dizaine);
			multiScriptLife[1].spriteId = idDizaine;
		}
		else {
			int idUnite = multiScriptLife[1].GetSpriteIdByName(color + "Number" + unite);
			multiScriptLife[1].spriteId = idUnite;
		}
		}

	private void ToCredits()
	{
		// Ends the run: it flags a new game for the next start, destroys the object named
		// Victoire, blocks running with cantRun, and shows the end panel and its details.
		GlobalData.questionAsk = true;
		AudioController.Play("Click");
		GlobalData.newRogueGame = true;
		GlobalData.nextRogueLevel = false;
		GlobalData.loadbackRogue = false;
		GameObject zeVictoireObject = GameObject.Find("Victoire");
		Destroy(zeVictoireObject);
		cantRun = true;
		this.deadRogue.SetActive(true);
		UIManagerROGUE.Instance.ShowEndDetails();
	}

	public void DrinkMe(int life, int type)
	{
		// Spawns a floating number above the player. A negative value shows red with prefab 4 and
		// zero or above shows green with prefab 5; type 1 shows blue with prefab 20 whatever the
		// sign. Mathf.Sign returns 1 for 0, so 0 shows green.
		bool middlezero = false;
		bool leftzero = false;
		string color = Mathf.Sign(life) == -1 ? "Red" : "Green";
		int LifeIndex = color == "Red" ? 4 : 5;
		if (type == 1)
		{
			color = "Blue";
			LifeIndex = 20;
		}
		// counterlife goes to 1, then 2 and back to 0, so the popups are named lifeNumber1 and
		// lifeNumber2 in turn, and numberName keeps the latest.
		counterlife++;
		GameObject life2 = UnityEngine.Object.Instantiate(GameData.inBoardPrefabs[LifeIndex], player.transform.position, base.transform.rotation) as GameObject;
		life2.transform.position = new Vector3(player.transform.position.x - 8f, player.transform.position.y + 16f, -10f);
		life2.name = "lifeNumber" + counterlife;
		numberName = "lifeNumber" + counterlife;
		// Red values are negated so the digit math below works on a positive number; -23 shows 2
		// and 3 in red.
		life = color == "Red" ? -life : life;
		int unite=life%10;
		int dizaine=((life/10)%10);
		int centaine=((life/100)%10);
		if (dizaine<1)
		{
			middlezero=true;
		}
		if (centaine<1)
		{
			leftzero=true;
		}
		multiScriptLife = life2.GetComponentsInChildren<tk2dSprite>();
		// Same digit layout as modifTileNumUp: three sprites for 100 and up, two for 10–99, one
		// below 10.
		if (!leftzero)	{
			int idUnite = multiScriptLife[3].GetSpriteIdByName(color + "Number" + unite);
			multiScriptLife[3].spriteId = idUnite;
			int idDizaine = multiScriptLife[2].GetSpriteIdByName(color + "Number" + dizaine);
			multiScriptLife[2].spriteId = idDizaine;
			int idCentaine = multiScriptLife[1].GetSpriteIdByName(color + "Number" + centaine);
			multiScriptLife[1].spriteId = idCentaine;
		}
		else if (!middlezero)
		{
			int idUnite = multiScriptLife[2].GetSpriteIdByName(color + "Number" + unite);
			multiScriptLife[2].spriteId = idUnite;
			int idDizaine = multiScriptLife[1].GetSpriteIdByName(color + "Number" + dizaine);
			multiScriptLife[1].spriteId = idDizaine;
		}
		else {
			int idUnite = multiScriptLife[1].GetSpriteIdByName(color + "Number" + unite);
			multiScriptLife[1].spriteId = idUnite;
		}
		if (counterlife == 2)
		{
			counterlife = 0;
		}
		}

	private void KillTheMob()
	{
		// Finishes a won fight against listMonsters[numMob] at MOB_LOCX, MOB_LOCY. numMob is read
		// for the bar and the loot before RemoveAt at the end, so the removal must stay last.
		this.finishingFight = true;
		this.PlaceEffectMob(6);
		this.AddAltPower();

		// Each kill charges all three equipment slots. A slot's mini power icon appears from 3
		// charges on if that slot has a power, meaning its value is not -1.
		GlobalData.weaponCharge++;
		GlobalData.armorCharge++;
		GlobalData.accessoryCharge++;
		if ((GlobalData.weaponCharge >= 3) & (GlobalData.weaponPower != -1))
			miniPower[0].SetActive(true);
		if ((GlobalData.armorCharge >= 3) & (GlobalData.armorPower != -1))
			miniPower[1].SetActive(true);
		if ((GlobalData.accessoryCharge >= 3) & (GlobalData.accessoryPower != -1))
			miniPower[2].SetActive(true);

		GlobalData.statMobKilled[GlobalData.MOB_TYPE]++;
		// & binds tighter than ||, so this is type 4 with BonusPlant or type 1 with BonusEarth.
		// The attack bonus drops by one point and the total is recomputed.
		if ((GlobalData.MOB_TYPE == 4) & GlobalData.BonusPlant || (GlobalData.MOB_TYPE == 1) & GlobalData.BonusEarth) {
			GlobalData.PLAYER_ATTACK_BONUS--;
			// Each bonus point adds 10% of base plus equipment attack. Example: base 10, equipment
			// 2, bonus 3 gives 12 + 12 * 30 / 100 = 15.6.
			float matt = GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP+(GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP)*(GlobalData.PLAYER_ATTACK_BONUS*10f)/100f;
			GlobalData.PLAYER_ATTACK_TOTAL = matt;
		}
		if ((GlobalData.MOB_TYPE == 5) & GlobalData.BonusUndead) {
			// Type 5 with BonusUndead removes two bonus points instead of one.
			GlobalData.PLAYER_ATTACK_BONUS -= 2;
			float matt = GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP+(GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP)*(GlobalData.PLAYER_ATTACK_BONUS*10f)/100f;
			GlobalData.PLAYER_ATTACK_TOTAL = matt;
		}

		// plusB sums the heals from both bonuses, each 20% of PLAYER_LIFEMAX rounded; with both
		// and a LIFEMAX of 55 it is 11 + 11 = 22. Life is capped at LIFEMAX after each heal, but
		// plusB keeps the uncapped sum.
		plusB=0;
		if (GlobalData.BonusRestoreLife) {
			plusB +=Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX*20f/100f);
			GlobalData.PLAYER_LIFE += plusB;
			if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
				GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			}
		}
		if (GlobalData.BonusLifeAfterFight) {
			int lifeGain = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX*20f/100f);
			plusB += lifeGain;
			GlobalData.PLAYER_LIFE += lifeGain;
			if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX) {
				GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
			}
		}
		// The life popups run one second later, and only when some heal was granted.
		if (plusB>0) {
			Invoke("ModifLife2",1);
			Invoke("ShowAfterLife",1);
		}
		listMonsters[this.numMob].mobBar.SetActive(false);
		// The shadow goes back to the player's rarity color.
		ombre.color = this.activeMobColor[this.rariplayer];
		// The mob's cell is cleared in the world grid and the data layer. The toReplace entries
		// are written after this, so they win if one names the same cell.
		world.MarkPosition(new GameManagerROGUE.Point3D(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0), false);
		LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY] = "0-0-0-1-0-0-0-0";
		// Without clickdicebar the dice are removed after two seconds; with it, the dismiss button
		// and the black backdrop are shown.
		if (!GlobalData.clickdicebar) {
			Invoke("RemoveDice", 2f);
		}else{
			clickDismiss.SetActive(true);
			fondNoirTotalF.SetActive(true);
		}
		for (int i = 0; i < this.toReplace.Count; i++)
		{
			LevelData.dataObjectsLayer[this.toReplaceX[i], this.toReplaceY[i]] = this.toReplace[i];
		}
		// A boss kill, or the last mob in the list (the count still includes this one), places the
		// end teleporter while the player is alive. Otherwise loot is dropped at the mob's cell by
		// its rarity, so neither of the first two cases drops loot.
		if ((GlobalData.MOB_isBOSS & (GlobalData.PLAYER_LIFE > 0)))
		{
			this.PlaceEndTeleporter();
			UIManagerROGUE.Instance.UpdatePlayerStats();
		}
		else if ((listMonsters.Count <= 1) & (GlobalData.PLAYER_LIFE > 0))
		{
			this.PlaceEndTeleporter();
			UIManagerROGUE.Instance.UpdatePlayerStats();
		}
		else
		{
			UIManagerROGUE.Instance.UpdatePlayerStats();
			this.DropLoot(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, listMonsters[this.numMob].mobRarity);
		}
		// The board position moves to the mob's cell before the info refresh.
		GlobalData.boardX = GlobalData.MOB_LOCX;
		GlobalData.boardY = GlobalData.MOB_LOCY;
		UIManagerROGUE.Instance.refreshInfo();
		listMonsters.RemoveAt(this.numMob);
        }

}
