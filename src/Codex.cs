using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Handles behaviors of Codex, Scrolls, Potions and Temples sub-menu.
/// </summary>
public class Codex : MonoBehaviour 
{
	public GameObject pageHome; // main page of Codex
	public GameObject pageMobType; // page showing mobs type
	public GameObject pageMobDice; // page showing specific dice damage
	public GameObject pageMobZone1; // page showing mobs from Zone 1
	public GameObject pageMobZone2; // page showing mobs from Zone 2
	public GameObject pageMobZone3; // page showing mobs from Zone 3
	public GameObject pageMobZone4; // page showing mobs from Zone 4
	public GameObject pageMobZone1Alt; // page showing mobs from Zone 1
	public GameObject pageMobZone2Alt; // page showing mobs from Zone 2
	public GameObject pageMobZone3Alt; // page showing mobs from Zone 3
	public GameObject pageMobZone4Alt; // page showing mobs from Zone 4
	public GameObject pageTypeDetail; // page showing type details
	public GameObject pageMobDetail; // page showing details about a specific mob (type, rank glow = information shows here)
	public tk2dSprite mobFace; // sprite of the picture showing the mob face
	public tk2dSprite mobType; // type of the mob (physical, magical, vampiric...)
	public tk2dSprite mobRank; // rank of the mob
	public tk2dSprite mobIcoZone; // icon of the zone
	public tk2dSprite mobFondZone; // background cone
	public tk2dSprite voidBasculeType; // indicator showing which extrincateDungeon the type page is
	public tk2dSprite voidBasculeDetail; // indicator showing which extrincateDungeon the detail page is
	public tk2dTextMesh mobName; // name of the mob
	public tk2dTextMesh mobLevel; // level of the mob
	public tk2dTextMesh mobAttack; // attack stat
	public tk2dTextMesh mobDefense; // defense stat
	public tk2dTextMesh mobLife; // hit point stat
	public tk2dTextMesh mobAbility1; // Ability name
	public tk2dTextMesh mobAbility2; // Ability description
	public GameObject diceMobHolder; // anchor for the dice 3D object (showing the mob dice, positioned on the GUI)
	public GameObject dicePlayerHolder; // anchor for the dice 3D object (showing the player dice, positioned on the GUI)
	public tk2dSprite diceSpriteMob; // icon of the Effect text
	public tk2dSprite diceSpritePlayer; // icon of the Effect text
	public tk2dSprite fondDiceMob; // background color of the dice information
	public tk2dSprite fondDicePlayer; // background color of the dice information
	public tk2dSprite mobiType10; // icon of the single type-10 mob, from zone 4
	public GameObject equipDetailHolder; // anchor for the equipment 3D object
	public tk2dTextMesh equipPrice; // price of the equipment object
	GameObject ItemEquip; // the GameObject of the item detail

	/* left and right mob respective zone */
	public tk2dSprite homeZone2;
	public tk2dSprite homeZone3;
	public tk2dSprite homeZone4;
	public tk2dFontData fontName;
	bool zone1Activated; // is the zone 1 page shown?
	bool zone2Activated; // is the zone 2 page shown?
	bool zone3Activated; // is the zone 3 page shown?
	bool zone4Activated; // is the zone 4 page shown?
	bool mobTypActivated; // is the search mob type activated? (if no, zone were clicked)
	public GameObject back;
	bool diceMobShow; // is the Mob dice showing?
	bool dicePlayerShow; // is the player dice showing?
	int typeSearch; // which type is searched?
	public tk2dSprite[] equipIcons1 = new tk2dSprite[52]; // icon of equipment from Zone 1 page
	public tk2dSprite[] equipIcons2 = new tk2dSprite[52]; // icon of equipment from Zone 2 page
	public tk2dSprite[] equipIcons3 = new tk2dSprite[52]; // icon of equipment from Zone 3 page
	public tk2dSprite[] equipIcons4 = new tk2dSprite[52]; // icon of equipment from Zone 4 page

	public tk2dSprite[] potionsNew = new tk2dSprite[2]; // Potion sprite (empty "New" sign or not)
	public tk2dSprite[] mobiType1 = new tk2dSprite[12]; // Type 1 icons (lit or not), 3 ranks per zone
	public tk2dSprite[] mobiType2 = new tk2dSprite[12]; // Type 2 icons (lit or not), 3 ranks per zone
	public tk2dSprite[] mobiType3 = new tk2dSprite[12]; // Type 3 icons (lit or not), 3 ranks per zone
	public tk2dSprite[] mobiType4 = new tk2dSprite[12]; // Type 4 icons (lit or not), 3 ranks per zone
	public tk2dSprite[] mobiType5 = new tk2dSprite[12]; // Type 5 icons (lit or not), 3 ranks per zone
	public tk2dSprite[] mobiType6 = new tk2dSprite[12]; // Type 6 icons (lit or not), 3 ranks per zone
	public tk2dSprite[] mobiType7 = new tk2dSprite[4]; // Type 7 icons (lit or not) from all zone, organized: ( zone1, zone2, zone3, zone4)
	public tk2dSprite[] mobiType8 = new tk2dSprite[4]; // Type 8 icons (lit or not) from all zone, organized: ( zone1, zone2, zone3, zone4)
	public tk2dSprite[] mobiType9 = new tk2dSprite[4]; // Type 9 icons (lit or not) from all zone, organized: ( zone1, zone2, zone3, zone4)
	public tk2dSpriteCollectionData[] equipDetail = new tk2dSpriteCollectionData[6]; // sprite collection from the detail of the item

	int activeMob; // which mob detail is showing?
	int activeZone; // which zone detail is showing?
	int activeRank; // which rank detail is showing?

	/* who the mobs ares */
	private int[] typesID = new int[10] { 19, 24, 26, 25, 21, 18, 16, 30, 23, 22 };
	private int[] ranksID = new int[12] { 50, 51, 52, 55, 92, 91, 137, 54, 135, 134, 133, 136 };
	private int[] icoZoneID = new int[4] { 39, 37, 38, 36 };

	/* mob dice details */
	private int[] diceDamageID = new int[10] { 5, 4, 2, 6, 1, 3, 7, 0, 10, 8 };
	private int[] diceEffectID = new int[50] {22, 28, 25, 18, 15, 32, 27, 29, 70, 21, 20, 19, 31, 14, 23, 24, 16, 30, 26, 17, 56, 52, 49, 53, 54, 59, 43, 55, 45, 46, 48, 61, 57, 47, 51, 44, 58, 62, 50, 60, 41, 42, 36, 35, 40, 38, 34, 33, 37, 39};
	private int[] diceOrderMob = new int[16] {1, 2, 3, 4, 8, 10, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50};

	/* booleans & other */
	public tk2dSpriteCollectionData[] MobShowCollec = new tk2dSpriteCollectionData[4]; // Sprite collection of the mobs
	public GameObject[] mobTypePage = new GameObject[10]; // Page for each type
	public GameObject[] mobTypePageAlt = new GameObject[10]; // Page for each type
	int pageZone = 1; // which zone is shown? By default 1

	/* Player part */
	public GameObject[] classUnlock = new GameObject[4]; // indicator about if the class is locked or not
	public GameObject[] classUnlockTemple = new GameObject[4]; // indicator about if the class is locked or not

	/* Codex part */
	public GameObject pagePlayerClass; // page showing classes
	public GameObject pagePlayerDice; // page showing player dice

	/* Equipment part */
	public GameObject pagePlayerEquip; // page showing equipment

	/* Scrolls part */
	public GameObject scrollHolder; // anchor for the scroll 3D object
	GameObject scrollDetail; // where the detail of the scroll will appear

	/* Potion part */
	public GameObject potionHolder; // anchor for the potion 3D object
	GameObject potionDetail; // where the detail of the potion will appear

	/* Temple part */
	public GameObject[] templePages = new GameObject[5]; // Page for each temple

	public GameObject pagePlayerScroll; // page showing scroll
	public GameObject pagePlayerPotion; // page showing potion
	public GameObject pagePlayerTemple; // page showing temple
	public GameObject pagePlayerTips; // page showing tips
	public GameObject pagePlayerAchievements; // page showing achievements

	bool cantHitKey; // to not take multiple key
	bool ShowingDetail; // is showing type detail already?
	bool typeDiceMobEffect; // are we showing a damage type or effect type?
	bool typeDicePlayerEffect; // are we showing a damage type or effect type?

	bool showingClass; // is the class page shown?
	int activeClasse; // which class is shown? by default 1

	Loot[] equips;
	/// <summary>
	/// Equipment catalogue, laid out as weapons 0..16, armor 17..34, accessories 35..51, then the
	/// "B" items 52..66. ShowEquip's start indexes and TestUnlock's 52-item loop depend on this
	/// order.
	/// </summary>
	void InitEquip(){
		equips = new Loot[67];
		equips [0] = new Loot ("Crude Sword", "Weapon", "C", 1, 100, false, true, false, false, false, false);
		equips [1] = new Loot ("Crude Bow", "Weapon", "C", 2, 100, false, false, true, false, false, false);
		equips [2] = new Loot ("Crude Mace", "Weapon", "C", 3, 100, false, false, false, true, false, false);
		equips [3] = new Loot ("Crude Staff", "Weapon", "C", 4, 100, false, false, false, false, true, false);
		equips [4] = new Loot ("Crude Daggers", "Weapon", "C", 5, 100, false, false, false, false, false, true);
		equips [5] = new Loot ("Morning Star", "Weapon", "U", 1, 250, false, true, false, true, false, false);
		equips [6] = new Loot ("Short Bow", "Weapon", "U", 2, 250, false, false, true, false, false, false);
		equips [7] = new Loot ("Stiletto", "Weapon", "U", 3, 250, false, true, false, false, false, true);
		equips [8] = new Loot ("Darts", "Weapon", "U", 4, 250, false, false, false, false, true, false);
		equips [9] = new Loot ("Sylvian Scimitar", "Weapon", "U", 5, 250, false, false, true, false, false, false);
		equips [10] = new Loot ("Flame Tongue", "Weapon", "R", 1, 450, true, true, false, false, false, false);
		equips [11] = new Loot ("Assassin Daggers", "Weapon", "R", 2, 450, true, false, false, false, false, true);
		equips [12] = new Loot ("Mace of Smiting", "Weapon", "R", 3, 450, true, false, false, true, false, false);
		equips [13] = new Loot ("OathBlow", "Weapon", "R", 4, 450, true, false, true, false, false, false);
		equips [14] = new Loot ("Staff of Peace", "Weapon", "R", 5, 450, true, false, false, false, true, false);
		equips [15] = new Loot ("Staff of transmutation", "Weapon", "R", 6, 450, true, false, false, false, true, false);
		equips [16] = new Loot ("Venom Daggers", "Weapon", "R", 7, 450, true, false, false, false, false, true);
		equips [17] = new Loot ("Ecu", "Armor", "C", 1, 100, false, true, false, false, false, false);
		equips [18] = new Loot ("Reinforced Leather", "Armor", "C", 2, 100, false, false, true, false, false, true);
		equips [19] = new Loot ("Fine Robe", "Armor", "C", 3, 100, false, false, false, true, true, false);
		equips [20] = new Loot ("Bracers", "Armor", "C", 4, 100, false, false, true, false, true, false);
		equips [21] = new Loot ("Monk Robe", "Armor", "C", 5, 90, false, false, false, true, false, false);
		equips [22] = new Loot ("Spiked Shield", "Armor", "C", 6, 120, false, true, false, false, false, false);
		equips [23] = new Loot ("Scale Armor", "Armor", "U", 1, 200, false, true, false, true, false, false);
		equips [24] = new Loot ("Chain Mail", "Armor", "U", 2, 250, false, false, false, false, false, true);
		equips [25] = new Loot ("Clouted Leather", "Armor", "U", 3, 200, false, false, true, false, false, false);
		equips [26] = new Loot ("Heavy Shield", "Armor", "U", 4, 250, false, true, false, false, false, false);
		equips [27] = new Loot ("Quilted Robe", "Armor", "U", 5, 300, false, false, false, true, true, false);
		equips [28] = new Loot ("Bracers of Defense", "Armor", "U", 6, 300, false, false, true, false, true, false);
		equips [29] = new Loot ("Elven Hide", "Armor", "R", 1, 400, false, false, true, false, false, true);
		equips [30] = new Loot ("Mithril Chain", "Armor", "R", 2, 500, false, false, false, true, false, true);
		equips [31] = new Loot ("Bracers of Archery", "Armor", "R", 3, 450, false, false, true, false, false, false);
		equips [32] = new Loot ("Robe of Magi", "Armor", "R", 4, 450, false, false, false, false, true, false);
		equips [33] = new Loot ("Winged Shield", "Armor", "R", 5, 500, true, true, false, false, false, false);
		equips [34] = new Loot ("Absorbing Shield", "Armor", "R", 6, 400, true, true, false, false, false, false);
		equips [35] = new Loot ("Mongol Helmet", "Accessory", "C", 1, 100, false, true, false, false, false, true);
		equips [36] = new Loot ("Gold Pouch", "Accessory", "C", 2, 100, false, true, true, true, true, false);
		equips [37] = new Loot ("Amulet of Health", "Accessory", "C", 3, 100, false, false, false, true, true, true);
		equips [38] = new Loot ("Belt of Strenght", "Accessory", "C", 4, 100, false, true, false, true, false, true);
		equips [39] = new Loot ("Skeleton Key", "Accessory", "C", 5, 100, false, true, true, true, true, true);
		equips [40] = new Loot ("Sleeping Arrows", "Accessory", "C", 6, 100, true, false, true, false, false, false);
		equips [41] = new Loot ("Detecting Eye", "Accessory", "C", 7, 100, true, true, true, true, true, true);
		equips [42] = new Loot ("Kingsguard Helmet", "Accessory", "U", 1, 250, false, true, false, false, false, false);
		equips [43] = new Loot ("Belt of Giants", "Accessory", "U", 2, 250, false, true, false, true, false, false);
		equips [44] = new Loot ("Amulet of Elements", "Accessory", "U", 3, 250, false, false, true, true, true, false);
		equips [45] = new Loot ("Cloak of Elvenkind", "Accessory", "U", 4, 250, false, false, true, false, true, true);
		equips [46] = new Loot ("Cloak of Resistance", "Accessory", "U", 5, 250, false, true, true, true, true, true);
		equips [47] = new Loot ("Boots of Travel", "Accessory", "R", 1, 450, true, false, true, true, false, true);
		equips [48] = new Loot ("Cloak of Clouds", "Accessory", "R", 2, 450, true, false, true, false, true, false);
		equips [49] = new Loot ("Cloak of Fire", "Accessory", "R", 3, 500, false, true, false, true, true, true);
		equips [50] = new Loot ("Cloak of Poison", "Accessory", "R", 4, 500, false, true, true, true, true, true);
		equips [51] = new Loot ("Poison Arrows", "Accessory", "R", 5, 500, false, false, true, false, false, false);
		equips [52] = new Loot ("Sword +1", "Weapon", "B", 1, 70, false, true, false, false, false, false);
		equips [53] = new Loot ("Bow +1", "Weapon", "B", 2, 70, false, false, true, false, false, false);
		equips [54] = new Loot ("Mace +1", "Weapon", "B", 3, 70, false, false, false, true, false, false);
		equips [55] = new Loot ("Staff +1", "Weapon", "B", 4, 70, false, false, false, false, true, false);
		equips [56] = new Loot ("Daggers +1", "Weapon", "B", 5, 70, false, false, false, false, false, true);
		equips [57] = new Loot ("Shield +1", "Armor", "B", 1, 70, false, true, false, false, false, false);
		equips [58] = new Loot ("Leather +1", "Armor", "B", 2, 70, false, false, true, false, false, false);
		equips [59] = new Loot ("Robe +1", "Armor", "B", 3, 70, false, false, false, true, false, false);
		equips [60] = new Loot ("Robe +1", "Armor", "B", 4, 70, false, false, false, false, true, false);
		equips [61] = new Loot ("Leather +1", "Armor", "B", 5, 70, false, false, false, false, false, true);
		equips [62] = new Loot ("Helmet +1", "Accessory", "B", 1, 70, false, true, false, false, false, false);
		equips [63] = new Loot ("Elven Boots", "Accessory", "B", 2, 70, false, false, true, false, false, false);
		equips [64] = new Loot ("Divine Cross", "Accessory", "B", 3, 70, false, false, false, true, false, false);
		equips [65] = new Loot ("Mana Amulet", "Accessory", "B", 4, 70, false, false, false, false, true, false);
		equips [66] = new Loot ("Cloak +1", "Accessory", "B", 5, 70, false, false, false, false, false, true);
	}

	bool showingEquip; // if showing equipment, left and right are enabled
	int activeEquipType; // by default 1 = weapon
	int activeEquipZone; // by defautl 1 = zone 1
	int activeEquipedItem; // by default 0 = 1st

	/* Scroll */
	bool showingScrolls; // if showing scroll, left and right are enabled
	int activeScroll; // which scroll is shown? by default 1

	/* Potion */
	bool showingPotions; // if showing potion, left and right are enabled
	int activePotion; // which potion is shown? by default 1

	/* Temple */
	bool showingTemples; // if showing temple, left and right are enabled
	int activeTemple; // which temple is shown? by default 1

	// Use this for initialization
	void Start () {
		InitEquip();
		activeClasse = 1;

		pageZone = 1;
		activeMob = 1;
		activeZone = 1;
		activeRank = 1;
		activeEquipedItem = 0;

		cantHitKey = false;
		typeSearch = 1;

		zone1Activated = false;
		zone2Activated = false;
		zone3Activated = false;
		zone4Activated = false;
		mobTypActivated = false;
		showingClass = false;
		activeMob = 1;

		ShowingDetail = false;

		IntroManager.questionAsk = true;

		showingScrolls = false;
		activeScroll = 1;

		showingPotions = false;
		activePotion = 1;

		diceMobShow = false;
		dicePlayerShow = false;
		typeDiceMobEffect = false;
		typeDicePlayerEffect = false;
		isEffectMob = false;
		isEffectPlayer = false;
		dieMobPosition = 1; // default is the damage
		diePlayerPosition = 1; // default is the damage

		zone2Open = false;
		zone3Open = false;
		zone4Open = false;

		/* class part */
		if(!GlobalData.ClassUnlocked[1]){
			classUnlock[0].GetComponent<tk2dSprite>().spriteId = 62;
			classUnlockTemple[0].GetComponent<tk2dSprite>().spriteId = 62;
		}
		if(!GlobalData.ClassUnlocked[2]){
			classUnlock[1].GetComponent<tk2dSprite>().spriteId = 64;
			classUnlockTemple[1].GetComponent<tk2dSprite>().spriteId = 64;
		}
		if(!GlobalData.ClassUnlocked[3]){
			classUnlock[2].GetComponent<tk2dSprite>().spriteId = 65;
			classUnlockTemple[2].GetComponent<tk2dSprite>().spriteId = 65;
		}
		if(!GlobalData.ClassUnlocked[4]){
			classUnlock[3].GetComponent<tk2dSprite>().spriteId = 63;
			classUnlockTemple[3].GetComponent<tk2dSprite>().spriteId = 63;
		}

		/* mob part */
		if(GlobalData.LevelReached[1] >= 32){ // zone 2 is opened
			zone2Open = true;
		} else {
			Destroy(equipZone[1]);
			homeZone2.color = new Color(1,1,1,0.6f);
			// Locked icons are blacked out. Indexes 3..5 are the zone 2 ranks in the 12-entry
			// arrays (3 per zone), and index 1 is zone 2 in the 4-entry arrays.
			mobiType1[3].color = Color.black;
			mobiType1[4].color = Color.black;
			mobiType1[5].color = Color.black;
			mobiType2[3].color = Color.black;
			mobiType2[4].color = Color.black;
			mobiType2[5].color = Color.black;
			mobiType3[3].color = Color.black;
			mobiType3[4].color = Color.black;
			mobiType3[5].color = Color.black;
			mobiType4[3].color = Color.black;
			mobiType4[4].color = Color.black;
			mobiType4[5].color = Color.black;
			mobiType5[3].color = Color.black;
			mobiType5[4].color = Color.black;
			mobiType5[5].color = Color.black;
			mobiType6[3].color = Color.black;
			mobiType6[4].color = Color.black;
			mobiType6[5].color = Color.black;
			mobiType7[1].color = Color.black;
			mobiType8[1].color = Color.black;
			mobiType9[1].color = Color.black;
		}

		if(GlobalData.LevelReached[1] >= 63){ // zone 3 is opened
			zone3Open = true;
		} else {
			Destroy(equipZone[2]);
			homeZone3.color = new Color(1,1,1,0.6f);
			mobiType1[6].color = Color.black;
			mobiType1[7].color = Color.black;
			mobiType1[8].color = Color.black;
			mobiType2[6].color = Color.black;
			mobiType2[7].color = Color.black;
			mobiType2[8].color = Color.black;
			mobiType3[6].color = Color.black;
			mobiType3[7].color = Color.black;
			mobiType3[8].color = Color.black;
			mobiType4[6].color = Color.black;
			mobiType4[7].color = Color.black;
			mobiType4[8].color = Color.black;
			mobiType5[6].color = Color.black;
			mobiType5[7].color = Color.black;
			mobiType5[8].color = Color.black;
			mobiType6[6].color = Color.black;
			mobiType6[7].color = Color.black;
			mobiType6[8].color = Color.black;
			mobiType7[2].color = Color.black;
			mobiType8[2].color = Color.black;
			mobiType9[2].color = Color.black;
		}

		if(GlobalData.LevelReached[1] >= 94){ // zone 4 is opened
			zone4Open = true;
		} else {
			Destroy(equipZone[3]);
			homeZone4.color = new Color(1,1,1,0.6f);
			mobiType1[9].color = Color.black;
			mobiType1[10].color = Color.black;
			mobiType1[11].color = Color.black;
			mobiType2[9].color = Color.black;
			mobiType2[10].color = Color.black;
			mobiType2[11].color = Color.black;
			mobiType3[9].color = Color.black;
			mobiType3[10].color = Color.black;
			mobiType3[11].color = Color.black;
			mobiType4[9].color = Color.black;
			mobiType4[10].color = Color.black;
			mobiType4[11].color = Color.black;
			mobiType5[9].color = Color.black;
			mobiType5[10].color = Color.black;
			mobiType5[11].color = Color.black;
			mobiType6[9].color = Color.black;
			mobiType6[10].color = Color.black;
			mobiType6[11].color = Color.black;
			mobiType7[3].color = Color.black;
			mobiType8[3].color = Color.black;
			mobiType9[3].color = Color.black;
			mobiType10.color = Color.black;
		}

		// equipement
		activeEquipZone = 1;	
		// TestUnlock reads equips, so InitEquip must have run first.
		TestUnlock ();
		activeEquipType = 1;
	}

	/// <summary>
	/// Marks key input as busy until the named button is released, one frame at a time, so a held
	/// key is not taken again.
	/// </summary>
	IEnumerator WaitForKeyUp2(string hitkey) {
		cantHitKey = true;
		do {
			yield return null;
		} while(!Input.GetButtonUp(hitkey));
		cantHitKey = false;
	}

	void Cancel () {
		GlobalData.ResetCodex = true;
	}

	/** All the functions goes for PAGE HOME **/
	void GoMobType(int type){
		resetPages ();
		pageMobType.SetActive (true);
		pageTypeDetail.SetActive (true);
		if(GlobalData.VOID){
			mobTypePageAlt[type-1].SetActive (true);
		} else {
			mobTypePage [type - 1].SetActive (true);
		}
		mobTypActivated = true;
		ShowingDetail = false;
		typeSearch = type;
		GoNumType(type);
	}

	/* Mob per type per zone, see which zone is chosen and give info accordingly */
	void GoMobZone1(){ //home button 1
		AudioController.Play ("Click");
		pageZone = 1;
		resetPages ();
		pageMobDetail.SetActive (true);
		if(GlobalData.VOID){
			pageMobZone1Alt.SetActive (true);
		} else {
			pageMobZone1.SetActive (true);
		}
		zone1Activated = true;
		if (mobTypActivated) {
			activeMob = 1;
			activeRank = 1;
		}
		refreshMobDetail (activeMob, activeRank);
		ShowingDetail = true;
		mobTypActivated = false;
	}

	void GoMobZone2(){ //home button 2
		if (zone2Open) {
			AudioController.Play ("Click");
			pageZone = 2;
			resetPages ();
			pageMobDetail.SetActive (true);
			if(GlobalData.VOID){
				pageMobZone2Alt.SetActive (true);
			} else {
				pageMobZone2.SetActive (true);
			}
			zone2Activated = true;
			if (mobTypActivated) {
				activeMob = 1;
				activeRank = 1;
			}
			refreshMobDetail (activeMob, activeRank);
			ShowingDetail = true;
			mobTypActivated = false;
		} else {
			AudioController.Play ("NotGood");
		}
	}

	void GoMobZone3(){ //home button 3
		if (zone3Open) {
			AudioController.Play ("Click");
			pageZone = 3;
			resetPages ();
			pageMobDetail.SetActive (true);
			if(GlobalData.VOID){
				pageMobZone3Alt.SetActive (true);
			} else {
				pageMobZone3.SetActive (true);
			}
			zone3Activated = true;
			if (mobTypActivated) {
				activeMob = 1;
				activeRank = 1;
			}
			refreshMobDetail (activeMob, activeRank);
			ShowingDetail = true;
			mobTypActivated = false;
		} else {
			AudioController.Play ("NotGood");
		}
	}

	void GoMobZone4(){ //home button 4
		if (zone4Open) {
			AudioController.Play ("Click");
			pageZone = 4;
			resetPages ();
			pageMobDetail.SetActive (true);
			if(GlobalData.VOID){
				pageMobZone4Alt.SetActive (true);
			} else {
				pageMobZone4.SetActive (true);
			}
			zone4Activated = true;
			if (mobTypActivated) {
				activeMob = 1;
				activeRank = 1;
			}
			refreshMobDetail (activeMob, activeRank);
			ShowingDetail = true;
			mobTypActivated = false;
		} else {
			AudioController.Play ("NotGood");
		}
	}

	void GoHome(){ // back to the Codex first page, the 4 options
		resetPages ();
		pageHome.SetActive (true);
		AudioController.Play ("SubClick");
	}

	/// <summary>
	/// Fills the mob detail page for one mob. mobNum and rankNum mean different things depending on
	/// how the page was reached. From a zone page, mobNum is the type (1-based) and rankNum is the
	/// rank. From a type page, mobNum is the position on that page, and zone, level and rank are
	/// derived from it.
	/// </summary>
	void refreshMobDetail(int mobNum, int rankNum){
		activeMob = mobNum;
		int mobType = 0;
		int mobZone = 1;
		int mobLevel = 1;
		int mobHP = 1;
		int mobDEF = 1;
		int mobATT = 1;
		int typeAlt = 0; // for Extremist Dungeon purpose
		activeRank = rankNum;
		if(GlobalData.VOID){
			typeAlt = 1;
		}
		if(zone1Activated & !mobTypActivated){ // if we click on a mob from zone 1;
			mobZone = 1;
			if(rankNum == 1){
				mobLevel = 1;
			} else if(rankNum == 2){
				mobLevel = 7;
			} else if(rankNum == 3){
				mobLevel = 14;
			}
			mobType = mobNum-1;
		} else if (zone2Activated & !mobTypActivated){
			mobZone = 2;
			if(rankNum == 1){
				mobLevel = 21;
			} else if(rankNum == 2){
				mobLevel = 27;
			} else if(rankNum == 3){
				mobLevel = 34;
			}
			mobType = mobNum-1;
		} else if (zone3Activated & !mobTypActivated){
			mobZone = 3;
			if(rankNum == 1){
				mobLevel = 41;
			} else if(rankNum == 2){
				mobLevel = 47;
			} else if(rankNum == 3){
				mobLevel = 54;
			}
			mobType = mobNum-1;
		} else if (zone4Activated & !mobTypActivated){
			mobZone = 4;
			if(rankNum == 1){
				mobLevel = 61;
			} else if(rankNum == 2){
				mobLevel = 67;
			} else if(rankNum == 3){
				mobLevel = 74;
			}
			mobType = mobNum-1;
		} else if (typeSearch < 7) { // if we search from the "mob per type" the 6 first types, from zone 1
			switch(mobNum){
			case 1:
				mobZone = 1;
				mobLevel = 1;
				rankNum = 1;
				break;
			case 2:
				mobZone = 1;
				mobLevel = 7;
				rankNum = 2;
				break;
			case 3:
				mobZone = 1;
				mobLevel = 14;
				rankNum = 3;
				break;
			case 4:
				mobZone = 2;
				mobLevel = 21;
				rankNum = 1;
				break;
			case 5:
				mobZone = 2;
				mobLevel = 27;
				rankNum = 2;
				break;
			case 6:
				mobZone = 2;
				mobLevel = 34;
				rankNum = 3;
				break;
			case 7:
				mobZone = 3;
				mobLevel = 41;
				rankNum = 1;
				break;
			case 8:
				mobZone = 3;
				mobLevel = 47;
				rankNum = 2;
				break;
			case 9:
				mobZone = 3;
				mobLevel = 54;
				rankNum = 3;
				break;
			case 10:
				mobZone = 4;
				mobLevel = 61;
				rankNum = 1;
				break;
			case 11:
				mobZone = 4;
				mobLevel = 67;
				rankNum = 2;
				break;
			case 12:
				mobZone = 4;
				mobLevel = 74;
				rankNum = 3;
				break;
			}
			mobType = typeSearch-1;
		} else if (typeSearch < 10) { // if we search from the "mob per type" the hidden, dragon and demon pages
			switch(mobNum){
			case 1:
				mobZone = 1;
				mobLevel = 1;
				rankNum = 1;
				break;	
			case 2:
				mobZone = 2;
				mobLevel = 21;
				rankNum = 1;
				break;
			case 3:
				mobZone = 3;
				mobLevel = 41;
				rankNum = 1;
				break;
			case 4:
				mobZone = 4;
				mobLevel = 61;
				rankNum = 1;
				break;
			}
			mobType = typeSearch-1;
		} else {
			mobZone = 4;
			mobLevel = 61;
			rankNum = 1;
			mobType = typeSearch-1;
		}
		/* mob face change */
		string mobFaceSprite = string.Empty;
		string alt = string.Empty;
		if(GlobalData.VOID){
			alt = "Alt";
		}

		// Sprite names follow "Zone<z>-<Type><rank>[Alt]". For example, zone 2 vampiric rank 3 in
		// VOID mode is "Zone2-Vampiric3Alt". The hidden types ignore rank, and dragon and demon
		// use the zone number instead of the rank.
		if(mobType == 0){
			mobFaceSprite = "Zone" + mobZone + "-Basic" + rankNum + alt;
		} else if(mobType == 1){
			mobFaceSprite = "Zone" + mobZone + "-Elemental" + rankNum + alt;
		} else if(mobType == 2){
			mobFaceSprite = "Zone" + mobZone + "-Vampiric" + rankNum + alt;
		} else if(mobType == 3){
			mobFaceSprite = "Zone" + mobZone + "-Magical" + rankNum + alt;
		} else if(mobType == 4){
			mobFaceSprite = "Zone" + mobZone + "-Poisonous" + rankNum + alt;
		} else if(mobType == 5){
			mobFaceSprite = "Zone" + mobZone + "-Undead" + rankNum + alt;
		} else if(mobType == 6){
			mobFaceSprite = "Zone" + mobZone + "-Hidden1" + alt;
		} else if(mobType == 7){
			mobFaceSprite = "Zone" + mobZone + "-Hidden2" + alt;
		} else if(mobType == 8){
			mobFaceSprite = "Zone" + mobZone + "-Dragon" + mobZone + alt;
		} else if(mobType == 9){
			mobFaceSprite = "Zone" + mobZone + "-Demon" + mobZone + alt;
		}
		mobFace.SetSprite(MobShowCollec[mobZone-1], mobFaceSprite);

		/* mob name change */
		mobName.text = "^cF30F" + GameData.nameMobs [mobZone -1, mobType, rankNum -1];
		mobName.Commit();

		/* mob details change */
		GlobalData.DUNGEON_MINIZONE = mobZone;
		LevelData.InitMobsData();
		// Converts the displayed level to a level inside the zone, because the LevelData tables
		// are per zone (DUNGEON_MINIZONE is set just above for InitMobsData). For example, zone 2
		// rank 3 is level 34, so 34 - 20 = 14 and the table index is 13.
		int level4 = mobLevel - (mobZone-1)*20;
		mobDEF = LevelData.mobDEF [mobType, level4 -1];
		mobATT = LevelData.mobATT [mobType, level4 -1];
		mobHP = LevelData.mobHP [mobType, level4 -1];
		// Each rank above 1 adds 10% to the base stat, rounded. For example, a base DEF of 50 at
		// rank 3 gives 50 + 50*2*10/100 = 60.
		mobDEF = Mathf.RoundToInt(mobDEF + (mobDEF * (rankNum-1) *10f /100f));
		mobATT = Mathf.RoundToInt(mobATT + (mobATT * (rankNum-1) *10f /100f));
		mobHP = Mathf.RoundToInt(mobHP + (mobHP * (rankNum-1) *10f /100f));

		this.mobLevel.text =  "Level " +  mobLevel;
		this.mobLevel.Commit();
		mobAttack.text = string.Empty + mobATT;
		mobAttack.Commit();
		mobDefense.text = string.Empty + mobDEF;
		mobDefense.Commit();
		mobLife.text = string.Empty + mobHP;
		mobLife.Commit();
		/* ability change */
		int bonusVal = 0; // for drain life
		int extremistRatio = 1; // for calculation on extremist dungeon
		int alt2 = 2;
		if(GlobalData.VOID){
			extremistRatio = 2;
			alt2 = 1;
		}
		switch(mobType){
		case 0:
			mobAbility1.text = "^CD50000FFNone";
			mobAbility1.Commit();
			mobAbility2.text = string.Empty;
			mobAbility2.Commit();
			break;
		case 1:
			mobAbility1.text = "^CFF7F00FFDefense";
			mobAbility1.Commit();
			mobAbility2.text = "^C17BD0DFF+20% vs Physical\n^CD50000FF-20% vs Magical";
			mobAbility2.Commit();
			break;	
		case 2:
			// Integer division happens before the rounding. alt2 is 2 normally and 1 in VOID mode,
			// so level 27 shows 13 normally and 27 in VOID mode.
			bonusVal = Mathf.RoundToInt((float)(mobLevel/alt2));
			mobAbility1.text = "^CFF7F00FFDrain Life";
			mobAbility1.Commit();
			mobAbility2.text = "^C17BD0DFFAdd " + bonusVal + " on his attack.\nRecover this amount in life. ";
			mobAbility2.Commit();
			break;	
		case 3: 
			mobAbility1.text = "^CFF7F00FFDefense";
			mobAbility1.Commit();
			mobAbility2.text = "^C17BD0DFF+20% vs Magical\n^CD50000FF-20% vs Physical";
			mobAbility2.Commit();
			break;	
		case 4:
			// The poison table is indexed by rapportLevel of the in-zone level plus 3 per earlier
			// zone. This depends on level4 computed above, so keep this after the stats block.
			bonusVal = LevelData.DamagePoison[LevelData.rapportLevel[level4] +3*(mobZone-1) -1];
			mobAbility1.text = "^CFF7F00FFPoison";
			mobAbility1.Commit();
			mobAbility2.text = "^C17BD0DFF-" + bonusVal + " life during 12 rounds.";
			mobAbility2.Commit();
			break;	
		case 5:
			mobAbility1.text = "^CFF7F00FFDisease";
			mobAbility1.Commit();
			mobAbility2.text = "^C17BD0DFF-20% on player's attack.\n^CD50000FFGives double piety when killed.";
			mobAbility2.Commit();
			break;	
		case 6:
			mobAbility1.text = "^CFF7F00FFCamouflage";
			mobAbility1.Commit();
			mobAbility2.text = "^C17BD0DFFDisguises itself as a chest.\n^CD50000FFDetected by Thieves.";
			mobAbility2.Commit();
			break;
		case 7:
			mobAbility1.text = "^CFF7F00FFCamouflage";
			mobAbility1.Commit();
			mobAbility2.text = "^C17BD0DFFLurks into the walls of force.\n^CD50000FFDetected by Warriors.";
			mobAbility2.Commit();
			break;
		case 8:
			mobAbility1.text = "^CFF7F00FFFire Breath";
			mobAbility1.Commit();
			if(mobZone == 1){
				// Fire breath damage is fixed per zone and doubled when VOID is on (extremistRatio
				// 2).
				bonusVal = 3*extremistRatio;
			} else if(mobZone == 2){
				bonusVal = 13*extremistRatio;
			} else if(mobZone == 3){
				bonusVal = 25*extremistRatio;
			} else if(mobZone == 4){
				bonusVal = 38*extremistRatio;
			}
			mobAbility2.text = "^C17BD0DFFSet the player on fire.\nDamages " + bonusVal + " during 5 Rounds.";
			mobAbility2.Commit();
			break;
		case 9:
			bonusVal = LevelData.DamagePoison[LevelData.rapportLevel[level4] +3*(mobZone-1) -1];
			mobAbility1.text = "^CFF7F00FFPoison + Disease";
			mobAbility1.Commit();
			mobAbility2.text = "^C17BD0DFFPoison: -" + bonusVal + "/round during 12 rounds\nDisease: -20% on player's attack.";
			mobAbility2.Commit();
			break;	
		}

		/* Mob General Info */
		this.mobType.spriteId = typesID [mobType];
		// There are three rank sprites per zone. For example, zone 3 rank 2 gives index (3-1)*3 +
		// 2-1 = 7.
		mobRank.spriteId = ranksID [(mobZone-1)*3 + rankNum-1];
		mobIcoZone.spriteId = icoZoneID [mobZone-1];
		activeZone = mobZone;
		// typeSearch is rewritten to the shown mob's type, so GoType and the type arrows return to
		// this mob's type page.
		typeSearch = (mobType+1);
		switch(activeZone){
		case 1:
			mobFondZone.spriteId = 66;
			break;
		case 2:
			mobFondZone.spriteId = 67;
			break;
		case 3:
			mobFondZone.spriteId = 68;
			break;
		case 4:
			mobFondZone.spriteId = 69;
			break;
		}
	}

	/// <summary>
	/// Hides every page and clears all browsing state. Each Go* page opener calls this first, then
	/// turns its own page on. The loop bounds (10, 5, 4, 5) must match the sizes of the assigned
	/// page arrays.
	/// </summary>
	void resetPages(){
		/* void detail reset */
		if(GlobalData.VOID){
			voidBasculeType.spriteId = 22;
			voidBasculeDetail.spriteId = 22;
		} else {
			voidBasculeType.spriteId = 19;
			voidBasculeDetail.spriteId = 19;
		}
		/* Codex */
		pageHome.SetActive (false);
		pageMobType.SetActive (false);
		pageMobDice.SetActive (false);
		pageTypeDetail.SetActive (false);
		pageMobDetail.SetActive (false);
		pageMobZone1.SetActive (false);
		pageMobZone2.SetActive (false);
		pageMobZone3.SetActive (false);
		pageMobZone4.SetActive (false);
		pageMobZone1Alt.SetActive (false);
		pageMobZone2Alt.SetActive (false);
		pageMobZone3Alt.SetActive (false);
		pageMobZone4Alt.SetActive (false);
		for(int i=0; i<10; i++){
			mobTypePage[i].SetActive (false);
			mobTypePageAlt[i].SetActive (false);
		}
		for(int i=0; i<5; i++){
			classPage [i].SetActive (false);
		}
		
		pagePlayerClass.SetActive (false);
		pagePlayerDice.SetActive (false);
		back.SetActive (false);
		pagePlayerEquip.SetActive (false);
		pagePlayerScroll.SetActive (false);
		pagePlayerPotion.SetActive (false);
		// Only tabs 1 and 2 are dimmed here; GoEquipType sets all three.
		equipType[1].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		equipType[2].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		// Zone tabs that may have been destroyed in Start are touched only when their zone is
		// open.
		if (zone2Open) {
			equipZone [1].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		}
		if (zone3Open) {
			equipZone [2].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		}
		if (zone4Open) {
			equipZone [3].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		}
		for (int i=0; i<4;i++) {
			PageWeapon [i].SetActive (false);
			PageArmor [i].SetActive (false);
			PageAccessory [i].SetActive (false);
		}
		pagePlayerScroll.SetActive (false);
		pagePlayerPotion.SetActive (false);
		pagePlayerTemple.SetActive (false);
		for(int i=0; i<5; i++){
			templePages [i].SetActive (false);
		}
		/* boolean */
		zone1Activated = false;
		zone2Activated = false;
		zone3Activated = false;
		zone4Activated = false;
		if (mobTypActivated) { // leaving the mob per type pages, their mob index does not fit a zone page
			activeMob = 1;
			activeRank = 1;
		}
		mobTypActivated = false;
		showingClass = false;
		diceMobShow = false;
		dicePlayerShow = false;
		ShowingDetail = false;
		typeDiceMobEffect = false;
		typeDicePlayerEffect = false;
		isEffectMob = false;
		isEffectPlayer = false;
		dieMobPosition = 1;
		diePlayerPosition = 1;
		showingEquip = false;
		showingScrolls = false;
		activeScroll = 1;
		showingPotions = false;
		activePotion = 1;
		showingTemples = false;
		activeTemple = 1;
	}

	/* things here is for MobPerType only */

	void GoLeftType(){
		// typeSearch cycles through 1..10; 0 wraps to 10.
		int previousType = typeSearch;
		typeSearch--;
		if(typeSearch == 0){ // if it goes too far
			typeSearch = 10;
		}
		if(GlobalData.VOID){
			mobTypePageAlt[previousType-1].SetActive (false);
			mobTypePageAlt[typeSearch-1].SetActive (true);
		} else {
			mobTypePage[previousType-1].SetActive (false);
			mobTypePage[typeSearch-1].SetActive (true);
		}
	}

	void GoRightType(){
		int previousType = typeSearch;
		typeSearch++;
		// 11 wraps back to 1.
		if(typeSearch == 11){ // if it goes too far
			typeSearch = 1;
		}
		if(GlobalData.VOID){
			mobTypePageAlt[previousType-1].SetActive (false);
			mobTypePageAlt[typeSearch-1].SetActive (true);
		} else {
			mobTypePage[previousType-1].SetActive (false);
			mobTypePage[typeSearch-1].SetActive (true);
		}
	}

	/// <summary>
	/// Hides the page of the current typeSearch before showing num, so typeSearch must still hold
	/// the previous type when this is entered.
	/// </summary>
	void GoNumType(int num){
		pageMobDetail.SetActive (false);
		pageTypeDetail.SetActive (true);
		int previousType = typeSearch;
		if(GlobalData.VOID){
			mobTypePageAlt[previousType-1].SetActive (false);
			mobTypePageAlt[num-1].SetActive (true);
		} else {
			mobTypePage[previousType-1].SetActive (false);
		mobTypePage[num-1].SetActive (true);
		}
		ShowingDetail = false;
		typeSearch = num;
	}

	/// <summary>
	/// From a zone page, activeMob is a running index across ranks: 1..8 is rank 1, 9..16 rank 2,
	/// 17 and up rank 3. For example, 12 gives rank 2, mob 4. Wrapping at 0 jumps to 25, or to 26
	/// when zone 4 is active. From a type page, the index wraps within 12, 4 or 1 entries depending
	/// on the type.
	/// </summary>
	void GoLeftMob(){
		activeMob--;
		int maxRank;
		int maxMob;
		if (!mobTypActivated) { // if click on a zone
			/* problem after a mob ==0, or the mob's look is wrong cause not enough rank for the activemob */
			if(activeMob == 0){
				if(!zone4Activated){ // if zone 4 isnt opened yet
					activeMob = 25;
				} else { // zone4 is opened
					activeMob = 26;
				}
			}
			if(activeMob < 9){
				maxRank = 1;
				maxMob = activeMob;
			} else if (activeMob < 17){
				maxRank = 2;
				maxMob = activeMob-8;
			} else {
				maxRank = 3;
				maxMob = activeMob-16;
			}
		} else { // click on type
			if(typeSearch<7){
				if(activeMob == 0){
						activeMob = 12;
				}
			} else if(typeSearch==7 || typeSearch==8 || typeSearch==9){
				if(activeMob == 0){
						activeMob = 4;
				}
			} else if(typeSearch==10){
				if(activeMob == 0){
						activeMob = 1;
				}
			}
			maxMob = activeMob;
			maxRank = 1;
		}
		refreshMobDetail (maxMob, maxRank);
	}

	/// <summary>
	/// Mirrors GoLeftMob. Going past 25 (26 with zone 4 active) wraps back to 1, then the running
	/// index is split back into mob and rank.
	/// </summary>
	void GoRightMob(){
		activeMob++;
		int maxRank;
		int maxMob;
		if (!mobTypActivated) { // if click on a zone
			/* problem after a mob max, or the mob's look is wrong cause not enough rank for the activemob */
			if(!zone4Activated & activeMob == 26){
				activeMob = 1;
			} else if(zone4Activated & activeMob == 27){ // zone4 is opened
				activeMob = 1;
			}
			if(activeMob < 9){
				maxRank = 1;
				maxMob = activeMob;
			} else if (activeMob < 17){
				maxRank = 2;
				maxMob = activeMob-8;
			} else {
				maxRank = 3;
				maxMob = activeMob-16;
			}
		} else { // click on type
			if(typeSearch<7){
				if(activeMob == 13){
					activeMob = 1;
				}
			} else if(typeSearch==7 || typeSearch==8 || typeSearch==9){
				if(activeMob == 5){
					activeMob = 1;
				}
			} else if(typeSearch==10){
				if(activeMob == 2){
					activeMob = 1;
				}
			}
			maxMob = activeMob;
			maxRank = 1;
		}
		refreshMobDetail (maxMob, maxRank);
	}

	void MobZoneR1(int numMob){
		AudioController.Play("Slide");
		if (mobTypActivated & !ShowingDetail) { // we are at the mob per type and not in the detail
			mobTypePageAlt[typeSearch-1].SetActive (false);
			mobTypePage [typeSearch - 1].SetActive (false);
			pageTypeDetail.SetActive (false);
			pageMobDetail.SetActive (true);
			ShowingDetail = true;
		}
		mobTypActivated = false;
		refreshMobDetail (numMob, 1);
		// Set after the refresh, because refreshMobDetail overwrites activeMob with its mobNum
		// argument.
		activeMob = numMob;
	}

	void MobZoneR2(int numMob){
		AudioController.Play("Slide");
		if (mobTypActivated & !ShowingDetail) { // if we are at the mob per type and not in the detail
			mobTypePageAlt[typeSearch-1].SetActive (false);
			mobTypePage [typeSearch - 1].SetActive (false);
			pageTypeDetail.SetActive (false);
			pageMobDetail.SetActive (true);
			ShowingDetail = true;
		}
		mobTypActivated = false;
		refreshMobDetail (numMob, 2);
		// Rank 2 entries are stored as running index numMob + 8 so that GoLeftMob and GoRightMob
		// can step through them. This must come after refreshMobDetail, which resets activeMob.
		activeMob = numMob + 8;
	}

	void MobZoneR3(int numMob){
		AudioController.Play("Slide");
		if (mobTypActivated & !ShowingDetail) { // if we are at the mob per type and not in the detail
			mobTypePageAlt[typeSearch-1].SetActive (false);
			mobTypePage [typeSearch - 1].SetActive (false);
			pageTypeDetail.SetActive (false);
			pageMobDetail.SetActive (true);
			ShowingDetail = true;
		}
		mobTypActivated = false;
		refreshMobDetail (numMob, 3);
		// Rank 3 entries are stored as numMob + 16, for the same reason.
		activeMob = numMob + 16;
	}

	/* from the type pages we click a specific mob's image and that brings us to its detail directly */
	void MobDetail(int numMob){
		// Rejects a picture whose zone is still locked. Types 1..6 show 3 entries per zone (4..6
		// need zone 2, 7..9 zone 3, 10..12 zone 4). Types 7 and up show one entry per zone.
		if ((typeSearch < 7 & numMob > 3 & !zone2Open) || (typeSearch >= 7 & numMob > 1 & !zone2Open)
		    || (typeSearch < 7 & numMob > 6 & !zone3Open) || (typeSearch >= 7 & numMob > 2 & !zone3Open)
		    || (typeSearch < 7 & numMob > 9 & !zone4Open) || (typeSearch >= 7 & numMob > 3 & !zone4Open)) {
			AudioController.Play ("NotGood");
		} else {
			pageMobDetail.SetActive (true);
			if(GlobalData.VOID){
				mobTypePageAlt [typeSearch - 1].SetActive (false);
			} else {
				mobTypePage [typeSearch - 1].SetActive (false);
			}
			pageTypeDetail.SetActive (false);
			refreshMobDetail (numMob, 1);
			activeMob = numMob;
			ShowingDetail = true;
			AudioController.Play ("Slide");
		}
	}

	int diePlayerPosition;
	int dieMobPosition;

	GameObject diceDetailsMob;
	GameObject diceDetailsPlayer;
	bool isEffectMob;
	bool isEffectPlayer;
	void GoMobDice(){
		AudioController.Play ("Click");
		resetPages ();
		pageMobDice.SetActive (true);
		isEffectMob = false;
		refreshDiceMobDetail(1);
		diceMobShow = true;
	}

	void GoPlayerDice(){
		AudioController.Play ("Click");
		resetPages ();
		pagePlayerDice.SetActive (true);
		isEffectPlayer = false;
		refreshDicePlayerDetail(1);
		dicePlayerShow = true;
	}

	void MobDamageDie(int num){
		isEffectMob = false;
		refreshDiceMobDetail(num);
		dieMobPosition = num;
	}

	void MobEffectDie(int num){
		isEffectMob = true;
		refreshDiceMobDetail(num);
		dieMobPosition = num;
	}

	void PlayerDamageDie(int num){
		isEffectPlayer = false;
		refreshDicePlayerDetail(num);
		diePlayerPosition = num;
	}

	void PlayerEffectDie(int num){
		isEffectPlayer = true;
		refreshDicePlayerDetail(num);
		diePlayerPosition = num;
	}

	/* this refreshes the 3D dice, but in fact it is just Instantiating a different dice prefab everytime on the position */
	void refreshDiceMobDetail(int numDice){
		AudioController.Play ("Slide");
		if(diceDetailsMob){
			Destroy(diceDetailsMob);
		}
		if(!isEffectMob){
			diceDetailsMob = (GameObject)Instantiate(Resources.Load("Prefabs/Dice/Damage" + numDice), diceMobHolder.transform.transform.position, diceMobHolder.transform.rotation);
			diceDetailsMob.transform.parent = diceMobHolder.transform;
			diceDetailsMob.transform.localPosition = new Vector3(10, 0, 0);
			diceSpriteMob.spriteId = diceDamageID[numDice-1];
			fondDiceMob.spriteId = 20;
		} else {
			// Mob effect positions 1..16 map through diceOrderMob to effect numbers. For example,
			// position 7 loads "Effect41" and uses diceEffectID[40].
			diceDetailsMob = (GameObject)Instantiate(Resources.Load("Prefabs/Dice/Effect" + diceOrderMob[numDice-1]), diceMobHolder.transform.transform.position, diceMobHolder.transform.rotation);
			diceDetailsMob.transform.parent = diceMobHolder.transform;
			diceDetailsMob.transform.localPosition = new Vector3(10, 0, 0);
			diceSpriteMob.spriteId = diceEffectID[diceOrderMob[numDice-1] -1];
			fondDiceMob.spriteId = 34;
		}
	}

	void refreshDicePlayerDetail(int numDice){
		AudioController.Play ("Slide");
		if (diceDetailsPlayer) {
			Destroy(diceDetailsPlayer);
		}
		if(!isEffectPlayer){
			diceDetailsPlayer = (GameObject)Instantiate(Resources.Load("Prefabs/Dice/Damage" + numDice), dicePlayerHolder.transform.transform.position, dicePlayerHolder.transform.rotation);
			diceDetailsPlayer.transform.parent = dicePlayerHolder.transform;
			diceDetailsPlayer.transform.localPosition = new Vector3(10, 0, 0);
			diceSpritePlayer.spriteId = diceDamageID[numDice-1];
			fondDicePlayer.spriteId = 20;
		} else {
			// Player effect positions are the effect numbers themselves, 1..40, with no remapping.
			diceDetailsPlayer = (GameObject)Instantiate(Resources.Load("Prefabs/Dice/Effect" + numDice), dicePlayerHolder.transform.transform.position, dicePlayerHolder.transform.rotation);
			diceDetailsPlayer.transform.parent = dicePlayerHolder.transform;
			diceDetailsPlayer.transform.localPosition = new Vector3(10, 0, 0);
			diceSpritePlayer.spriteId = diceEffectID[numDice -1];
			fondDicePlayer.spriteId = 34;
		}
	}

	// the increment or decrement goes through all the possibilities
	void GoRightDiceMob(){
		dieMobPosition ++;
		if(!isEffectMob & dieMobPosition == 11){ // go from n10 of damage to effect Hit
			dieMobPosition = 1;
			isEffectMob = true;
		} else if (isEffectMob & dieMobPosition == 17){
			dieMobPosition = 1;
			isEffectMob = false;
		}
		refreshDiceMobDetail(dieMobPosition);
	}

	/// <summary>
	/// Reverse of GoRightDiceMob: damage 1 goes to effect 16, and effect 1 goes to damage 10.
	/// </summary>
	void GoLeftDiceMob(){
		dieMobPosition --;
		if(!isEffectMob & dieMobPosition == 0){ // go from n1 of damage to effect Mask
			dieMobPosition = 16;
			isEffectMob = true;
		} else if (isEffectMob & dieMobPosition == 0){
			dieMobPosition = 10;
			isEffectMob = false;
		}
		refreshDiceMobDetail(dieMobPosition);
	}

	/// <summary>
	/// Same cycle as the mob die, but the effect range is 1..40.
	/// </summary>
	void GoRightDicePlayer(){
		diePlayerPosition ++;
		if(!isEffectPlayer & diePlayerPosition == 11){ // go from n10 of damage to effect Hit
			diePlayerPosition = 1;
			isEffectPlayer = true;
		} else if (isEffectPlayer & diePlayerPosition == 41){
			diePlayerPosition = 1;
			isEffectPlayer = false;
		}
		refreshDicePlayerDetail(diePlayerPosition);
	}

	void GoLeftDicePlayer(){
		diePlayerPosition --;
		if(!isEffectPlayer & diePlayerPosition == 0){ // go from n1 of damage to effect Mask
			diePlayerPosition = 40;
			isEffectPlayer = true;
		} else if (isEffectPlayer & diePlayerPosition == 0){
			diePlayerPosition = 10;
			isEffectPlayer = false;
		}
		refreshDicePlayerDetail(diePlayerPosition);
	}

	
	/// <summary>
	/// Jumps from a mob's detail to its zone page at the first mob. A locked zone only plays the
	/// refusal sound.
	/// </summary>
	void GoZone(){
		switch (activeZone) {
		case 1:
			activeMob = 1;
			activeZone = 1;
			activeRank = 1;
			GoMobZone1();
			pageZone = 1;
			break;
		case 2:
			if (zone2Open) {
				activeMob = 1;
				activeRank = 1;
				activeZone = 2;
				GoMobZone2 ();	
				pageZone = 2;
			} else {
				AudioController.Play ("NotGood");
			}
			break;
		case 3:
			if (zone3Open) {
				activeMob = 1;
				activeRank = 1;
				activeZone = 3;
				GoMobZone3 ();	
				pageZone = 3;
			} else {
				AudioController.Play ("NotGood");
			}
			break;
		case 4:
			if (zone4Open) {
				activeMob = 1;
				activeRank = 1;
				activeZone = 4;
				GoMobZone4 ();	
				pageZone = 4;
			} else {
				AudioController.Play ("NotGood");
			}
			break;
		}
	}
	
	void GoType(){
		GoNumType (typeSearch);
		pageMobDetail.SetActive (false);
		mobTypActivated = true;
	}

	bool zone2Open;
	bool zone3Open;
	bool zone4Open;
	/* Extremist Dungeon Purpose */
	/* use the same "RerefreshMobDetail with left and right to change the face 
	 * VOID is just a boolean!! 
	 */
	void ChangeVoid(){ // when click on the void bascule, innactivate everything, then activate the good thing with the ID
		if (GlobalData.VOID_ENABLED) {
			AudioController.Play ("Slide");
			GlobalData.VOID = !GlobalData.VOID;
			/* ChangeFacePage */
			switch (pageZone) { // if it's not on the typage
			case 1: // if we are on the page of zone 1
				if(GlobalData.VOID){
					pageMobZone1Alt.SetActive(true);
					pageMobZone1.SetActive(false);
				} else {
					pageMobZone1.SetActive(true);
					pageMobZone1Alt.SetActive(false);
				}
				break;
			case 2: // if we are on the page of zone 2
				if(GlobalData.VOID){
					pageMobZone2Alt.SetActive(true);
					pageMobZone2.SetActive(false);
				} else {
					pageMobZone2.SetActive(true);
					pageMobZone2Alt.SetActive(false);
				}
				break;
			case 3: // if we are on the page of zone 3
				if(GlobalData.VOID){
					pageMobZone3Alt.SetActive(true);
					pageMobZone3.SetActive(false);
				} else {
					pageMobZone3.SetActive(true);
					pageMobZone3Alt.SetActive(false);
				}
				break;
			case 4: // if we are on the page of zone 4
				if(GlobalData.VOID){
					pageMobZone4Alt.SetActive(true);
					pageMobZone4.SetActive(false);
				} else {
					pageMobZone4.SetActive(true);
					pageMobZone4Alt.SetActive(false);
				}
				break;
			}
			/* ChangeDetailMobValue */
			switch (activeRank) { // i had to do this, no other choice to change the textMesh number
			case 1:
				refreshMobDetail (activeMob, activeRank);
				break;
			case 2:
				refreshMobDetail (activeMob-8, activeRank);
				activeMob = activeMob + 8;
				break;
			case 3:
				refreshMobDetail (activeMob-16, activeRank);
				activeMob = activeMob + 16;
				break;
			}
			if(GlobalData.VOID){
				voidBasculeDetail.spriteId = 22;
			} else {
				voidBasculeDetail.spriteId = 19;
			}
		} else {
			AudioController.Play("NotGood");
		}
	}

	void ChangeVoidType(){ // change the skull image on the type page
		if (GlobalData.VOID_ENABLED) {
			AudioController.Play ("Slide");
			GlobalData.VOID = !GlobalData.VOID;
			print (pageZone);
			switch (pageZone) { // if it's not on the typage
			case 1: // if we are on the page of zone 1
				if(GlobalData.VOID){
					pageMobZone1Alt.SetActive(true);
					pageMobZone1.SetActive(false);
				} else {
					pageMobZone1.SetActive(true);
					pageMobZone1Alt.SetActive(false);
				}
				break;
			case 2: // if we are on the page of zone 2
				if(GlobalData.VOID){
					pageMobZone2Alt.SetActive(true);
					pageMobZone2.SetActive(false);
				} else {
					pageMobZone2.SetActive(true);
					pageMobZone2Alt.SetActive(false);
				}
				break;
			case 3: // if we are on the page of zone 3
				if(GlobalData.VOID){
					pageMobZone3Alt.SetActive(true);
					pageMobZone3.SetActive(false);
				} else {
					pageMobZone3.SetActive(true);
					pageMobZone3Alt.SetActive(false);
				}
				break;
			case 4: // if we are on the page of zone 4
				if(GlobalData.VOID){
					pageMobZone4Alt.SetActive(true);
					pageMobZone4.SetActive(false);
				} else {
					pageMobZone4.SetActive(true);
					pageMobZone4Alt.SetActive(false);
				}
				break;
			}
			// From a zone page the detail is rebuilt. From the type search, only the type page's
			// normal and Alt versions are swapped.
			if(!mobTypActivated){ // the switch of the detail page
				refreshMobDetail (activeMob, activeRank);
			} else {
				if(GlobalData.VOID){ // the switch of the details page of the page "Mobs per Type"
					mobTypePageAlt[typeSearch-1].SetActive (true);
					mobTypePage[typeSearch-1].SetActive (false);
				} else {
					mobTypePage[typeSearch-1].SetActive (true);
					mobTypePageAlt[typeSearch-1].SetActive (false);
				}
			}
			if(GlobalData.VOID){
				voidBasculeType.spriteId = 22;
			} else {
				voidBasculeType.spriteId = 19;
			}
		} else {
			AudioController.Play("NotGood");
		}
	}

	/** All the functions goes for PAGE PLAYER **/
	void GoClasses(){
		AudioController.Play ("Click");
		resetPages ();
		pagePlayerClass.SetActive(true);
		classPage[0].SetActive(true);
		activeClasse = 1;
		showingClass = true;
	}

	public GameObject[] classPage = new GameObject[5];
	
	void ShowClass(int numClass){
		// Class number is 1-based and indexes ClassUnlocked[numClass - 1].
		if (GlobalData.ClassUnlocked [numClass - 1]) {
			AudioController.Play ("Slide");
			// change the pages showed
			classPage[activeClasse-1].SetActive(false);
			classPage[numClass-1].SetActive(true);
			activeClasse = numClass;
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// activeClasse advances even when the target class is locked. The current page stays visible,
	/// and the next press continues from the locked slot.
	/// </summary>
	void GoRightClass(){ // if rightclass
		int previousClass = activeClasse;
		activeClasse++;
		if(activeClasse == 6){ // if it goes too far
			activeClasse = 1;
		}
		if (GlobalData.ClassUnlocked [activeClasse - 1]) {
			classPage[previousClass-1].SetActive(false);
			classPage[activeClasse-1].SetActive(true);
			AudioController.Play ("Slide");
		} else {
			AudioController.Play("NotGood");
		}
	}

	void GoLeftClass(){ // if leftclass
		int previousClass = activeClasse;
		activeClasse--;
		if(activeClasse == 0){ // if it goes too far
			activeClasse = 5;
		}
		if (GlobalData.ClassUnlocked [activeClasse - 1]) {
			classPage[previousClass-1].SetActive(false);
			classPage[activeClasse-1].SetActive(true);
			AudioController.Play ("Slide");
		} else {
			AudioController.Play("NotGood");
		}
	}

	/* For EQUIPMENT */

	
	void GoEquipment(){
		AudioController.Play ("Click");
		resetPages ();
		pagePlayerEquip.SetActive(true);
		PageWeapon [0].SetActive (true);
		activeEquipType = 1;
		activeEquipZone = 1;
		showingEquip = true;
		ShowEquip (1);
	}

	public GameObject[] equipType = new GameObject[3];
	public GameObject[] equipZone = new GameObject[4];
	public GameObject[] PageWeapon = new GameObject[4];
	public GameObject[] PageArmor = new GameObject[4];
	public GameObject[] PageAccessory = new GameObject[4];
	public GameObject[,] equip = new GameObject[52, 4];

	/// <summary>
	/// Shows one item of the active type and zone. numEquip is 1-based on entry and made 0-based at
	/// once, so it indexes equips and the unlock tables directly. The start values passed by
	/// GoEquipType (1, 18, 36) fit the equips layout: weapons 0..16, armor 17..34, accessories
	/// 35..51.
	/// </summary>
	void ShowEquip(int numEquip){
		AudioController.Play ("Slide");
		numEquip--;
		// DestroyImmediate, not Destroy. The old item must be gone before
		// GameObject.Find("ItemStats") / ("TxtItemName") below, or Find could return the old
		// item's children instead of the new ones.
		GameObject.DestroyImmediate(ItemEquip);

		/* Change both ITEMPRICE and ITEMNAME + ITEMSTAT */
		if (!GlobalData.VOID) {
		if (GlobalData.UnlockEquipTier [numEquip, activeEquipZone - 1]) {
				// If item is unlocked, change both price and stats texts
				ItemEquip = (GameObject)Instantiate (Resources.Load ("Prefabs/GameUI/Tier" + activeEquipZone + "/ItemSelected" + equips [numEquip].type + equips [numEquip].rarity + equips [numEquip].id), equipDetailHolder.transform.position, this.transform.rotation);
				ItemEquip.transform.parent = equipDetailHolder.transform;
				equipPrice.text = string.Empty + equips [numEquip].price;

				GameObject go = GameObject.Find ("ItemStats");
				GameObject go2 = GameObject.Find ("TxtItemName");
				go.transform.localPosition = new Vector3 (232, -15, -1);
				go2.transform.localPosition = new Vector3 (55, 66, -1);
				go2.GetComponent<tk2dTextMesh> ().font = fontName;
			} else {
				// If item is Locked, create a "_?_" id item in place of iconItem.prefab 
				ItemEquip = (GameObject)Instantiate (Resources.Load ("Prefabs/GameUI/Unknown/ItemSelected" + equips [numEquip].type + equips [numEquip].rarity + equips [numEquip].id), equipDetailHolder.transform.position, this.transform.rotation);
				ItemEquip.transform.parent = equipDetailHolder.transform;
				// A locked item reuses the same prefab shape but swaps in the placeholder sprite,
				// removes the stats block and blanks both the name and the price.
				ItemEquip.GetComponent<tk2dSprite> ().SetSprite (equipDetail [5], "inco" + equips [numEquip].type + "_" + equips [numEquip].rarity + equips [numEquip].id);
				Destroy (GameObject.Find ("ItemStats"));
				GameObject go = GameObject.Find ("TxtItemName");
				go.transform.localPosition = new Vector3 (55, 66, -1);
				go.GetComponent<tk2dTextMesh> ().font = fontName;
				go.GetComponent<tk2dTextMesh> ().text = "---";
				equipPrice.text = string.Empty;
			}
		} else {
			if (GlobalData.UnlockEquipTierVoid [numEquip, activeEquipZone - 1]) {
				// If item is unlocked, change both price and stats texts
				ItemEquip = (GameObject)Instantiate (Resources.Load ("Prefabs/GameUI/Tier" + activeEquipZone + "/ItemSelected" + equips [numEquip].type + equips [numEquip].rarity + equips [numEquip].id), equipDetailHolder.transform.position, this.transform.rotation);
				ItemEquip.transform.parent = equipDetailHolder.transform;
				equipPrice.text = string.Empty + equips [numEquip].price;
				
				GameObject go = GameObject.Find ("ItemStats");
				GameObject go2 = GameObject.Find ("TxtItemName");
				go.transform.localPosition = new Vector3 (232, -15, -1);
				go2.transform.localPosition = new Vector3 (55, 66, -1);
				go2.GetComponent<tk2dTextMesh> ().font = fontName;
			} else {
				// If item is Locked, create a "_?_" id item in place of iconItem.prefab 
				ItemEquip = (GameObject)Instantiate (Resources.Load ("Prefabs/GameUI/Unknown/ItemSelected" + equips [numEquip].type + equips [numEquip].rarity + equips [numEquip].id), equipDetailHolder.transform.position, this.transform.rotation);
				ItemEquip.transform.parent = equipDetailHolder.transform;
				ItemEquip.GetComponent<tk2dSprite> ().SetSprite (equipDetail [5], "inco" + equips [numEquip].type + "_" + equips [numEquip].rarity + equips [numEquip].id);
				Destroy (GameObject.Find ("ItemStats"));
				GameObject go = GameObject.Find ("TxtItemName");
				go.transform.localPosition = new Vector3 (55, 66, -1);
				go.GetComponent<tk2dTextMesh> ().font = fontName;
				go.GetComponent<tk2dTextMesh> ().text = "---";
				equipPrice.text = string.Empty;
			}
		}
		/* Set data for next selecting */
		activeEquipedItem = numEquip;
	}

	/// <summary>
	/// Selecting a tab highlights it, dims the other two, shows that type's page for the current
	/// zone and opens the type's first item.
	/// </summary>
	void GoEquipType(int numType){
		switch (numType) {
		case 1:
			activeEquipType = numType;
			equipType[0].GetComponent<tk2dSprite>().color = Color.white;
			equipType[1].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
			equipType[2].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
			PageWeapon [activeEquipZone - 1].SetActive (true);
			PageArmor [activeEquipZone - 1].SetActive (false);
			PageAccessory [activeEquipZone - 1].SetActive (false);
			ShowEquip (1);
			break;
		case 2:
			activeEquipType = numType;
			equipType[0].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
			equipType[1].GetComponent<tk2dSprite>().color = Color.white;
			equipType[2].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
			PageWeapon [activeEquipZone - 1].SetActive (false);
			PageArmor [activeEquipZone - 1].SetActive (true);
			PageAccessory [activeEquipZone - 1].SetActive (false);
			ShowEquip (18);
			break;
		case 3:
			activeEquipType = numType;
			equipType[0].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
			equipType[1].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
			equipType[2].GetComponent<tk2dSprite>().color = Color.white;
			PageWeapon [activeEquipZone - 1].SetActive (false);
			PageArmor [activeEquipZone - 1].SetActive (false);
			PageAccessory [activeEquipZone - 1].SetActive (true);
			ShowEquip (36);
			break;
		}
	}

	void GoEquipZone(int numZone){
		switch (numZone) {
		case 1:
			equipZone[0].GetComponent<tk2dSprite>().color = Color.white;
			if (zone2Open) {
				equipZone [1].GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0.6f);
			}
			if (zone3Open) {
				equipZone [2].GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0.6f);
			}
			if (zone4Open) {
				equipZone [3].GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0.6f);
			}
			break;
		case 2:
			equipZone[0].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
			if (zone2Open) {
				equipZone [1].GetComponent<tk2dSprite>().color = Color.white;
			}
			if (zone3Open) {
				equipZone [2].GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0.6f);
			}
			if (zone4Open) {
				equipZone [3].GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0.6f);
			}
			break;
		case 3:
			equipZone[0].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
			if (zone2Open) {
				equipZone [1].GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0.6f);
			}
			if (zone3Open) {
				equipZone [2].GetComponent<tk2dSprite>().color = Color.white;
			}
			if (zone4Open) {
				equipZone [3].GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0.6f);
			}
			break;
		case 4:
			equipZone[0].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
			if (zone2Open) {
				equipZone [1].GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0.6f);
			}
			if (zone3Open) {
				equipZone [2].GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0.6f);
			}
			if (zone4Open) {
				equipZone [3].GetComponent<tk2dSprite>().color = Color.white;
			}
			break;
		}
		// The zone change keeps the same item index and type. activeEquipZone is updated before
		// ShowEquip, which reads it for the prefab path and the unlock column.
		switch (activeEquipType) { // change the items from Weapon/Armor/Accesssory
		case 1:
			PageWeapon [activeEquipZone - 1].SetActive (false);
			PageWeapon [numZone - 1].SetActive (true);
			activeEquipZone = numZone;
			ShowEquip (activeEquipedItem+1);
			break;
		case 2:
			PageArmor [activeEquipZone - 1].SetActive (false);
			PageArmor [numZone - 1].SetActive (true);
			activeEquipZone = numZone;
			ShowEquip (activeEquipedItem+1);
			break;
		case 3:
			PageAccessory [activeEquipZone - 1].SetActive (false);
			PageAccessory [numZone - 1].SetActive (true);
			activeEquipZone = numZone;
			ShowEquip (activeEquipedItem+1);
			break;
		}
	}

	/** All the functions goes for PAGE PLAYER Scolls **/
	void GoScrolls(){
		resetPages ();
		pagePlayerScroll.SetActive (true);
		showingScrolls = true;
		ShowScroll (1);
		AudioController.Play ("Click");
	}

	/** All the functions goes for PAGE PLAYER Potion **/
	void GoPotions(){
		resetPages ();
		pagePlayerPotion.SetActive (true);
		showingPotions = true;
		ShowPotion (1);
		// The two "New" signs change sprite as officialDone reaches 1 and 2.
		if (GlobalData.officialDone >= 1) {
			potionsNew[0].spriteId = 50;
		}
		if (GlobalData.officialDone >= 2) {
			potionsNew[1].spriteId = 1;
		}
		AudioController.Play ("Click");
	}

	void ShowScroll(int numScroll){
		AudioController.Play ("Slide");
		GameObject.DestroyImmediate(scrollDetail);

		/* which scroll is shown */
		scrollDetail = (GameObject)Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootScroll" + numScroll), scrollHolder.transform.position, this.transform.rotation);
		scrollDetail.transform.parent = scrollHolder.transform;
		
		GameObject go = GameObject.Find("ItemStats");
		GameObject go2 = GameObject.Find("TxtItemName");
		scrollDetail.transform.localPosition = new Vector3(0, 0, -1);
		go.transform.localPosition = new Vector3(174, -15, -1);
		go2.transform.localPosition = new Vector3(80, 66, -1);
		go2.GetComponent<tk2dTextMesh>().font = fontName;

		/* Set data for next selecting */
		activeScroll = numScroll;
	}

	void ShowPotion(int numPotion){
		AudioController.Play ("Slide");
		GameObject.DestroyImmediate(potionDetail);

		/* which potion is shown */
		if(numPotion >= 7 & GlobalData.officialDone < (numPotion - 6)){ // if potion >= 7 (the consumables potions) and not unlocked potion
			potionDetail = (GameObject)Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootPotionLocked"), potionHolder.transform.position, this.transform.rotation);
		} else {
			potionDetail = (GameObject)Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootPotion" + numPotion), potionHolder.transform.position, this.transform.rotation);
		}
		potionDetail.transform.parent = potionHolder.transform;
		
		GameObject go = GameObject.Find("ItemStats");
		GameObject go2 = GameObject.Find("TxtItemName");
		go.transform.localPosition = new Vector3(174, -15, -1);
		go2.transform.localPosition = new Vector3(81, 66, -1);
		go2.GetComponent<tk2dTextMesh>().font = fontName;

		/* Set data for next selecting */
		activePotion = numPotion;
	}
	
	void GoLeftScroll(){
		int NextScroll = activeScroll - 1; // if it goes too far
		if (NextScroll == 0) {
			NextScroll = 30;
		}
		ShowScroll (NextScroll);
	}
	
	void GoRightScroll(){
		int NextScroll = activeScroll + 1; // if it goes too far
		if (NextScroll == 31) {
			NextScroll = 1;
		}
		ShowScroll (NextScroll);
	}

	void GoLeftPotion(){
		int NextPotion = activePotion - 1; // if it goes too far
		if (NextPotion == 0) {
			NextPotion = 6;
		}
		ShowPotion (NextPotion);
	}
	
	void GoRightPotion(){
		int NextPotion = activePotion + 1; // if it goes too far
		if (NextPotion == 7) {
			NextPotion = 1;
		}
		ShowPotion (NextPotion);
	}

	/** All the functions goes for PAGE PLAYER TEMPLES **/
	void GoTemples(){
		resetPages ();
		pagePlayerTemple.SetActive (true);
		showingTemples = true;
		ShowTemple (1);
		AudioController.Play ("Click");
	}
	
	/// <summary>
	/// Temples share the class unlock flags; temple n requires ClassUnlocked[n - 1].
	/// </summary>
	void ShowTemple(int numTemple){
		if (GlobalData.ClassUnlocked [numTemple - 1]) {
			templePages[activeTemple-1].SetActive(false);
			templePages[numTemple-1].SetActive(true);
			activeTemple = numTemple;
			AudioController.Play ("Slide");
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Like the class arrows, activeTemple moves even when the target temple is locked.
	/// </summary>
	void GoRightTemple(){ // if right temple click (or right switch on gamepad)
		int previousTemple = activeTemple;
		activeTemple++;
		if(activeTemple == 6){ // if it goes too far
			activeTemple = 1;
		}
		if (GlobalData.ClassUnlocked [activeTemple - 1]) {
			templePages [previousTemple - 1].SetActive (false);
			templePages [activeTemple - 1].SetActive (true);
			AudioController.Play ("Slide");
		} else {
			AudioController.Play ("NotGood");
		}
	}
	
	void GoLeftTemple(){ // if left temple click (or left switch on gamepad)
		int previousTemple = activeTemple;
		activeTemple--;
		if(activeTemple == 0){ // if it goes too far
			activeTemple = 5;
		}
		if (GlobalData.ClassUnlocked [activeTemple - 1]) {
			templePages [previousTemple - 1].SetActive (false);
			templePages [activeTemple - 1].SetActive (true);
			AudioController.Play ("Slide");
		} else {
			AudioController.Play ("NotGood");
		}
	}

	/// <summary>
	/// Replaces the icon of every locked item with its "inco" placeholder, once per zone page. Only
	/// the first 52 entries of equips get icons (0..51), which covers weapons, armor and
	/// accessories but not the "B" entries 52..66. Which unlock table is read depends on
	/// GlobalData.VOID at the moment this runs.
	/// </summary>
	void TestUnlock () {
		if (!GlobalData.VOID) {
			for (int i = 0; i<52; i++) {
				if (!GlobalData.UnlockEquipTier [i, 0]) {
					if (i < 17) {
						equipIcons1 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else if (i < 35) {
						equipIcons1 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else {
						equipIcons1 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					}
				}
				if (!GlobalData.UnlockEquipTier [i, 1]) {
					if (i < 17) {
						equipIcons2 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else if (i < 35) {
						equipIcons2 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else {
						equipIcons2 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					}
				}
				if (!GlobalData.UnlockEquipTier [i, 2]) {
					if (i < 17) {
						equipIcons3 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else if (i < 35) {
						equipIcons3 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else {
						equipIcons3 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					}
				}
				if (!GlobalData.UnlockEquipTier [i, 3]) {
					if (i < 17) {
						equipIcons4 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else if (i < 35) {
						equipIcons4 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else {
						equipIcons4 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					}
				}
			}
		} else {
			for (int i = 0; i<52; i++) {
				if (!GlobalData.UnlockEquipTierVoid [i, 0]) {
					if (i < 17) {
						equipIcons1 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else if (i < 35) {
						equipIcons1 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else {
						equipIcons1 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					}
				}
				if (!GlobalData.UnlockEquipTierVoid [i, 1]) {
					if (i < 17) {
						equipIcons2 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else if (i < 35) {
						equipIcons2 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else {
						equipIcons2 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					}
				}
				if (!GlobalData.UnlockEquipTierVoid [i, 2]) {
					if (i < 17) {
						equipIcons3 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else if (i < 35) {
						equipIcons3 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else {
						equipIcons3 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					}
				}
				if (!GlobalData.UnlockEquipTierVoid [i, 3]) {
					if (i < 17) {
						equipIcons4 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else if (i < 35) {
						equipIcons4 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					} else {
						equipIcons4 [i].SetSprite (equipDetail [5], "inco" + equips [i].type + "_" + equips [i].rarity + equips [i].id);
					}
				}
			}
		}
	}
}
