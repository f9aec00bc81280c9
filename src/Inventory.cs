using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The static members (equip, occupiedSpace and the loot pools) are shared by every Inventory and
/// are replaced each time a Start runs, and Instance points at whichever component started last.
/// </summary>
public class Inventory : MonoBehaviour {

	/// <summary>
	/// Hidden while the inventory panel is out (MoveOut) and shown again by MoveIn and
	/// InventoryOff, so it and the panel are not on screen together.
	/// </summary>
	public GameObject UIHOLD;
	/// <summary>
	/// The plain and temple uncurse buttons are exchanged by MoveOut and MoveIn according to
	/// GameManagerRPG.UncurseAtTemple; the two identify buttons below follow
	/// GameManagerRPG.idAtShop the same way.
	/// </summary>
	public GameObject UncurseButton;
	public GameObject UncurseButtonTemple;
	public GameObject IdentifyButton;
	public GameObject IdentifyButtonShop;
	/// <summary>
	/// Both panels are hidden by MoveOut; MoveIn shows again only the one whose mode flag was set
	/// when the inventory opened.
	/// </summary>
	public GameObject ShopRPG;
	public GameObject TempleRPG;

	/// <summary>
	/// Shows GlobalData.thiefPoison as "+N"; items 16 and 51 rewrite it and call Commit so the mesh
	/// is rebuilt with the new text.
	/// </summary>
	public tk2dTextMesh poisonTXT;
	
	/// <summary>
	/// Font given to the item-name text of every hover panel that ShowInvInfo builds.
	/// </summary>
	public tk2dFontData bigOne;
	
	bool tubouge=false;
	/// <summary>
	/// Set by UseItem once a potion or scroll is consumed and cleared by InventoryOff one second
	/// later; while it is set, clickPos will not lift anything.
	/// </summary>
	bool cantTakeAnother=false;

	/// <summary>
	/// Parent anchor for the hover panel made by ShowInvInfo; posQuestion is the parent for the
	/// unlock popup made by testUnloked.
	/// </summary>
	public GameObject posInfo;
	public GameObject posQuestion;

	/// <summary>
	/// Catalogue indexed by item number 0 to 66: 0 to 51 are the loot listed in the three rarity
	/// pools, 52 to 66 the basic "B" items. Looted entries of type 0 to 2 store an index into it,
	/// and EquipItem's switch uses the same index.
	/// </summary>
	public static Loot[] equip;
	/// <summary>
	/// Scratch arrays for ConvertTextToInventory: one element per saved entry, then one per field
	/// of the entry being parsed.
	/// </summary>
	string[] indexValues;
	string[] indexValues2;
	/// <summary>
	/// Everything the player carries, bag and slots alike. Order carries no meaning and entries are
	/// found by scanning for a position; itemOnTheMove is an index into this list, so each RemoveAt
	/// here is paired with resetting it.
	/// </summary>
	public List<Looted> equiped;

	/// <summary>
	/// Marker shown by ShowInvInfo only for identified cursed equipment; every rebuild of the hover
	/// panel hides it first.
	/// </summary>
	public GameObject cursed;
	public GameObject ShowPoisonUse;

	/// <summary>
	/// The 1-based position the held item was lifted from (1 to 40 bag, 41 to 43 slots), or -1. The
	/// held entry's own position does not change while it follows the cursor, so ReplaceItem,
	/// GoSell and UseItem read this value to know which cell to return to or free.
	/// </summary>
	int posiMove=-1;
	/// <summary>
	/// The string ShowInvInfo last built a panel for; a call with the same string does nothing.
	/// "nada" and "inv-zero" match no cell string, so setting either forces the next call to
	/// rebuild.
	/// </summary>
	string detectedBefore;
	/// <summary>
	/// The hover panel currently shown; ShowInvInfo destroys it before building another.
	/// </summary>
	GameObject detectedStuff;
	/// <summary>
	/// One anchor per position: position n uses pos[n-1], so the 40 bag cells are indices 0 to 39
	/// and the weapon, armour and accessory slots are 40, 41 and 42.
	/// </summary>
	public GameObject[] pos=new GameObject[43];
	
	public GameObject ShowInv;
	
	/// <summary>
	/// Catalogue indices by rarity. poolCommon holds the 18 "C" entries (0-4, 17-22, 35-41),
	/// poolUncommon the 16 "U" entries and poolRare the 18 "R" entries; the basic items 52 to 66
	/// are in none of them.
	/// </summary>
	public static int[] poolCommon={0,1,2,3,4,17,18,19,20,21,22,35,36,37,38,39,40,41};
	public static int[] poolUncommon={5,6,7,8,9,23,24,25,26,27,28,42,43,44,45,46};
	public static int[] poolRare={10,11,12,13,14,15,16,29,30,31,32,33,34,47,48,49,50,51};

	/// <summary>
	/// The parts of the three pools the current class may use, rebuilt by InitClassLoot; it clears
	/// them first, so a second Start does not append duplicates.
	/// </summary>
	public static List<int> poolCommonClass=new List<int>();
	public static List<int> poolUncommonClass=new List<int>();
	public static List<int> poolRareClass=new List<int>();

	/// <summary>
	/// One power icon per slot (0 weapon, 1 armour, 2 accessory). EquipItem and testMiniPower
	/// switch it on and give it one of the nine textures according to the item.
	/// </summary>
	public GameObject[] miniPower=new GameObject[3];
	public Texture[] miniPowerTextures=new Texture[9];
	/// <summary>
	/// Index into equiped of the entry on the cursor, or -1. Clicking an empty cell with nothing
	/// held still sets posiMove but leaves this at -1.
	/// </summary>
	int itemOnTheMove=-1;
	GameObject gameM;
	/// <summary>
	/// Assigned in Start; Instance returns null until some Inventory has started.
	/// </summary>
	static Inventory instance;
	public tk2dSprite figure;
	private int activeItem;
	/// <summary>
	/// One flag per position 1 to 43 at index position-1. The free-cell searches and the
	/// InventoryFull test look at the first 40 only, so the three slot flags never count toward a
	/// full bag.
	/// </summary>
	public static bool[] occupiedSpace;
	/// <summary>
	/// A field initializer reads DUNGEON_ZONE once, when the component is created, so AddShopItem
	/// stamps that zone on its items even if the zone changes later, whereas AddItem reads the
	/// current zone on each call.
	/// </summary>
	private int zone=GlobalData.DUNGEON_ZONE;
	/// <summary>
	/// Sprite ids for the player figure: one row per class number 0 to 4, column 1 for a female
	/// player and 0 otherwise.
	/// </summary>
	private int[,] figId=new int[,]{{42,28},{31,24},{32,10},{39,1},{2,29}};

	// Use this for initialization
	void Start () {
		// The allocations come before InitEquip and InitClassLoot: the catalogue must exist before
		// it is filled, and InitClassLoot reads the filled entries, so running it first would hit
		// null entries.
		instance=this;
		occupiedSpace=new bool[43];
		// The list starts empty; entries arrive through AddItem, AddShopItem or
		// ConvertTextToInventory.
		equiped.Clear();
		gameM = GameObject.Find ("Equipment");
		equip = new Loot[67];
		ShowInv.SetActive(false);
		cursed.SetActive(false);
		activeItem = -1;
		itemOnTheMove = -1;
		posiMove = -1;

		// Any gender string other than "Female" uses column 0; for example class 2 with "Female"
		// gives figId[2,1], sprite 10.
		int figInt=0;
		if(GlobalData.PLAYER_GENDER=="Female"){
			figInt=1;
		}
		figure.spriteId=figId[GlobalData.PLAYER_CLASSNUM,figInt];
		

		InitEquip ();
		InitClassLoot ();
	}
	public static Inventory Instance{
		get{return instance;}
	}
	/// <summary>
	/// Fills all 67 catalogue entries. The type strings "Weapon", "Armor" and "Accessory" and the
	/// rarity letters are compared exactly elsewhere and, together with the entry's id, spelled
	/// into Resources prefab paths, so renaming them means renaming prefabs. GoSell reads each
	/// entry's price and the equip checks read its classe0 to classe4 flags.
	/// </summary>
	void InitEquip()
	{
										//INFOS ITEM			/ DISPONIBILITE PAR CLASSE
		equip [0] = new Loot ("Crude Sword", "Weapon", "C", 1, 100,       		false,true,false,false,false,false);
		equip [1] = new Loot ("Crude Bow", "Weapon", "C", 2, 100,         	    false,false,true,false,false,false);
		equip [2] = new Loot ("Crude Mace", "Weapon", "C", 3, 100,         	    false,false,false,true,false,false);
		equip [3] = new Loot ("Crude Staff", "Weapon", "C", 4, 100,         	false,false,false,false,true,false);
		equip [4] = new Loot ("Crude Daggers", "Weapon", "C", 5, 100,      	    false,false,false,false,false,true);
		equip [5] = new Loot ("Morning Star", "Weapon", "U", 1, 250,       	    false,true,false,true,false,false);
		equip [6] = new Loot ("Short Bow", "Weapon", "U", 2, 250,          	    false,false,true,false,false,false);
		equip [7] = new Loot ("Stiletto", "Weapon", "U", 3, 250,         	    false,true,false,false,false,true);
		equip [8] = new Loot ("Darts", "Weapon", "U", 4, 250,       	   	    false,false,false,false,true,false);
		equip [9] = new Loot ("Sylvian Scimitar", "Weapon", "U", 5, 250,    	    false,false,true,false,false,false);
		equip [10] = new Loot ("Flame Tongue", "Weapon", "R", 1, 450,      	    true,true,false,false,false,false);
		equip [11] = new Loot ("Assassin Daggers", "Weapon", "R", 2, 450, 		true,false,false,false,false,true);
		equip [12] = new Loot ("Mace of Smiting", "Weapon", "R", 3, 450,  		true,false,false,true,false,false);
		equip [13] = new Loot ("OathBlow", "Weapon", "R",4, 450,				true,false,true,false,false,false);
		equip [14] = new Loot ("Staff of Peace", "Weapon", "R",5, 450,			true,false,false,false,true,false);
		equip [15] = new Loot ("Staff of transmutation", "Weapon", "R",6, 450,	true,false,false,false,true,false);
		equip [16] = new Loot ("Venom Daggers", "Weapon", "R", 7, 450,			true,false,false,false,false,true);
		equip [17] = new Loot ("Ecu", "Armor", "C", 1, 100,						false,true,false,false,false,false);
		equip [18] = new Loot ("Reinforced Leather", "Armor", "C", 2, 100,		false,false,true,false,false,true);
		equip [19] = new Loot ("Fine Robe", "Armor", "C", 3, 100,				false,false,false,true,true,false);
		equip [20] = new Loot ("Bracers", "Armor", "C", 4, 100,					false,false,true,false,true,false);
		equip [21] = new Loot ("Monk Robe", "Armor", "C",5,90,					false,false,false,true,false,false);
		equip [22] = new Loot ("Spiked Shield", "Armor", "C", 6, 120,			false,true,false,false,false,false);
		equip [23] = new Loot ("Scale Armor", "Armor", "U", 1, 200,				false,true,false,true,false,false);
		equip [24] = new Loot ("Chain Mail", "Armor", "U",  2, 250, 			false,false,false,false,false,true);
		equip [25] = new Loot ("Clouted Leather", "Armor", "U", 3, 200,			false,false,true,false,false,false);
		equip [26] = new Loot ("Heavy Shield", "Armor", "U", 4, 250,			false,true,false,false,false,false);
		equip [27] = new Loot ("Quilted Robe", "Armor", "U", 5, 300,			false,false,false,true,true,false);
		equip [28] = new Loot ("Bracers of Defense", "Armor", "U",6, 300,		false,false,true,false,true,false);
		equip [29] = new Loot ("Elven Hide", "Armor", "R", 1, 400,				false,false,true,false,false,true);
		equip [30] = new Loot ("Mithril Chain", "Armor", "R", 2, 500,			false,false,false,true,false,true);
		equip [31] = new Loot ("Bracers of Archery", "Armor", "R", 3, 450,		false,false,true,false,false,false);
		equip [32] = new Loot ("Robe of Magi", "Armor", "R", 4, 450,			false,false,false,false,true,false);
		equip [33] = new Loot ("Winged Shield", "Armor", "R",5, 500,			true,true,false,false,false,false);
		equip [34] = new Loot ("Absorbing Shield", "Armor", "R",6, 400,			true,true,false,false,false,false);
		equip [35] = new Loot ("Mongol Helmet", "Accessory", "C", 1, 100,		false,true,false,false,false,true);
		equip [36] = new Loot ("Gold Pouch", "Accessory", "C",  2, 100, 		false,true,true,true,true,false);
		equip [37] = new Loot ("Amulet of Health", "Accessory", "C", 3, 100,	false,false,false,true,true,true);
		equip [38] = new Loot ("Belt of Strenght", "Accessory", "C", 4, 100,	false,true,false,true,false,true);
		equip [39] = new Loot ("Skeleton Key", "Accessory", "C", 5, 100,		false,true,true,true,true,true);
		equip [40] = new Loot ("Sleeping Arrows", "Accessory", "C", 6, 100,		true,false,true,false,false,false);
		equip [41] = new Loot ("Detecting Eye", "Accessory", "C", 7, 100,		true,true,true,true,true,true);
		equip [42] = new Loot ("Kingsguard Helmet", "Accessory", "U", 1, 250,	false,true,false,false,false,false);
		equip [43] = new Loot ("Belt of Giants", "Accessory", "U", 2, 250, 		false,true,false,true,false,false);
		equip [44] = new Loot ("Amulet of Elements", "Accessory", "U", 3, 250,	false,false,true,true,true,false);
		equip [45] = new Loot ("Cloak of Elvenkind", "Accessory", "U", 4, 250,	false,false,true,false,true,true);
		equip [46] = new Loot ("Cloak of Resistance", "Accessory", "U", 5, 250, false,true,true,true,true,true);
		equip [47] = new Loot ("Boots of Travel", "Accessory", "R", 1, 450,		true,false,true,true,false,true);
		equip [48] = new Loot ("Cloak of Clouds", "Accessory", "R", 2, 450,		true,false,true,false,true,false);
		equip [49] = new Loot ("Cloak of Fire", "Accessory", "R", 3, 500,		false,true,false,true,true,true);
		equip [50] = new Loot ("Cloak of Poison", "Accessory", "R", 4, 500,		false,true,true,true,true,true);
		equip [51] = new Loot ("Poison Arrows", "Accessory", "R", 5, 500,		false,false,true,false,false,false);
		//BASIC ITEMS
		equip [52] = new Loot ("Sword +1", "Weapon", "B",1, 70,					false,true,false,false,false,false);
		equip [53] = new Loot ("Bow +1", "Weapon", "B", 2, 70,					false,false,true,false,false,false);
		equip [54] = new Loot ("Mace +1", "Weapon", "B", 3, 70,					false,false,false,true,false,false);
		equip [55] = new Loot ("Staff +1", "Weapon", "B", 4, 70,				false,false,false,false,true,false);
		equip [56] = new Loot ("Daggers +1", "Weapon", "B", 5, 70,				false,false,false,false,false,true);
		equip [57] = new Loot ("Shield +1", "Armor", "B", 1, 70,				false,true,false,false,false,false);
		equip [58] = new Loot ("Leather +1", "Armor", "B", 2, 70,				false,false,true,false,false,false);
		equip [59] = new Loot ("Robe +1", "Armor", "B", 3, 70,					false,false,false,true,false,false);
		// Names repeat (58 and 61, 59 and 60); the array index, not the name, identifies the item
		// everywhere else in this class.
		equip [60] = new Loot ("Robe +1", "Armor", "B", 4, 70,					false,false,false,false,true,false);
		equip [61] = new Loot ("Leather +1", "Armor", "B", 5, 70,				false,false,false,false,false,true);
		equip [62] = new Loot ("Helmet +1", "Accessory", "B", 1, 70,			false,true,false,false,false,false);
		equip [63] = new Loot ("Elven Boots", "Accessory", "B", 2, 70,			false,false,true,false,false,false);
		equip [64] = new Loot ("Divine Cross", "Accessory", "B", 3, 70,			false,false,false,true,false,false);
		equip [65] = new Loot ("Mana Amulet", "Accessory", "B", 4, 70,			false,false,false,false,true,false);
		equip [66] = new Loot ("Cloak +1", "Accessory", "B", 5, 70,				false,false,false,false,false,true);
	}

	/// <summary>
	/// Opens the panel when no other question is pending, or when shop identify or temple uncurse
	/// mode asked for it; questionAsk is then raised so other prompts stay closed while the panel
	/// is out.
	/// </summary>
	public void MoveOut()
	{
		if(!GlobalData.questionAsk || GameManagerRPG.idAtShop || GameManagerRPG.UncurseAtTemple)
		{
			UIHOLD.SetActive (false);
			ShopRPG.SetActive(false);
			TempleRPG.SetActive(false);
			GlobalData.questionAsk = true;
			// Completing any running "moveINV" tween first snaps it to its end, so an open and a
			// close issued close together do not fight over the transform; the new tween takes the
			// same id for the next call.
			DOTween.Complete ("moveINV");
			// The panel slides to x -500 over 0.2 s with snapping on; MoveIn and InventoryOff
			// slide it back to x 123 at the same height and depth.
			this.transform.DOLocalMove (new Vector3 (-500, -339, 11), 0.2f, true).SetId ("moveINV");
			ShowInv.SetActive (true);
			// In shop mode the shop identify button (BuyIdentifyShop charges 30 gold against 50
			// for BuyIdentify) replaces the normal one until MoveIn swaps them back.
			if (GameManagerRPG.idAtShop) {
								IdentifyButton.SetActive (false);
								IdentifyButtonShop.SetActive (true);
		
						}
			if (GameManagerRPG.UncurseAtTemple) {
				UncurseButton.SetActive (false);
				UncurseButtonTemple.SetActive (true);
		
			}
		}
	}
	/// <summary>
	/// Refuses to close while an item is on the cursor, so a held entry is not left detached from
	/// its cell. When returning from shop or temple mode it reopens that panel and keeps
	/// questionAsk raised, because that panel still holds the screen.
	/// </summary>
	public void MoveIn()
	{
		if(itemOnTheMove==-1)
		{
			GlobalData.questionAsk=false;
			UIHOLD.SetActive (true);
			DOTween.Complete ("moveINV");
			this.transform.DOLocalMove (new Vector3 (123, -339, 11), 0.2f, true).SetId ("moveINV");
			ShowInv.SetActive(false);
			if(GameManagerRPG.idAtShop)
			{
				GameManagerRPG.idAtShop=false;
				ShopRPG.SetActive(true);
				IdentifyButton.SetActive (true);
				IdentifyButtonShop.SetActive (false);
				GlobalData.questionAsk=true;

			}
			if(GameManagerRPG.UncurseAtTemple)
			{
				GameManagerRPG.UncurseAtTemple=false;
				TempleRPG.SetActive(true);
				UncurseButton.SetActive (true);
				UncurseButtonTemple.SetActive (false);
				GlobalData.questionAsk=true;
			}
		}
	}
	/// <summary>
	/// Handles a click on position posiNum (1 to 43) as a small state machine on itemOnTheMove:
	/// with nothing held it lifts the clicked entry; clicking the origin puts it back; an empty
	/// target receives it, equipping it in a matching slot; a worn slot swaps with it; anything
	/// else plays NotGood. ind is the first entry whose position equals posiNum, or -1 for an empty
	/// cell.
	/// </summary>
	void clickPos(int posiNum)
	{
		int ind = -1;
		for(int i = 0; i < equiped.Count;i++)
		{
			if(equiped[i].position==posiNum)
			{
				ind=i;
				break;
			}
		}
		// Pickup: the entry keeps its position value and posiMove records it, the sprite is tinted
		// and detached from its anchor, and MoveToCursor makes it follow the pointer. Blocked
		// while cantTakeAnother is set.
		if(itemOnTheMove==-1 && !cantTakeAnother){
			itemOnTheMove = ind;
			posiMove=posiNum;
				if(ind != -1)
				{
					equiped[ind].item.GetComponent<tk2dSprite>().color = new Color(0.57f,0.93f,.36f,1f);
					equiped[ind].item.transform.parent = null;
					AudioController.Play("Slide");
					equiped[ind].item.GetComponent<MoveToCursor>().enabled = true;
				}
			} else if(itemOnTheMove==ind || itemOnTheMove==-1){
			if(itemOnTheMove!=-1){ReplaceItem();}
			}
			else if(ind==-1)
			{
				// canEquip reads the catalogue flag for the player's class number; a class number
				// outside 0 to 4 leaves it false, so no slot accepts anything.
				bool canEquip=false;
				switch(GlobalData.PLAYER_CLASSNUM){
				case 0:
					if(equip[equiped[itemOnTheMove].id].classe0){canEquip=true;}
					break;
				case 1:
					if(equip[equiped[itemOnTheMove].id].classe1){canEquip=true;}
					break;
				case 2:
					if(equip[equiped[itemOnTheMove].id].classe2){canEquip=true;}
					break;
				case 3:
					if(equip[equiped[itemOnTheMove].id].classe3){canEquip=true;}
					break;
				case 4:
					if(equip[equiped[itemOnTheMove].id].classe4){canEquip=true;}
					break;
				}
				// Equipping into an empty slot needs the slot to match the type (41 for type 0, 42
				// for 1, 43 for 2) and the class flag. Putting an item on identifies it, and
				// testUnloked runs while itemOnTheMove still points at the entry.
				if((posiNum==41 && equiped[itemOnTheMove].type==0 && canEquip) || (posiNum==42 && equiped[itemOnTheMove].type==1 && canEquip) || (posiNum==43 && equiped[itemOnTheMove].type==2 && canEquip))
				{
					// cursedS is passed to EquipItem, which for a cursed item runs the taking-away
					// branch, so stats fall instead of rising.
					bool cursedS=equiped[itemOnTheMove].cursed;
					if(cursedS){
						equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
						AudioController.Play("RireDemon");
					}
					equiped[itemOnTheMove].identified=true;		
					testUnloked();
					equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
					equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
					// The slot's anchor is pos[posiNum-1]; position 41 uses pos[40].
					equiped[itemOnTheMove].item.transform.parent = pos[posiNum-1].transform;
					equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0,0,0);
					equiped[itemOnTheMove].position = posiNum;
					// The origin cell is freed and the target marked: a tier-2 Crude Sword dropped
					// from cell 5 onto 41 clears occupiedSpace[4], sets occupiedSpace[40], and
					// EquipItem then adds 4 × 2 = 8 attack.
					occupiedSpace [posiMove-1] = false;
					occupiedSpace [posiNum-1] = true;
					AudioController.Play("Slide");
					EquipItem(equiped[itemOnTheMove].id,cursedS,equiped[itemOnTheMove].tier);
					itemOnTheMove=-1;
				}
				else if(posiNum<41 && !(posiMove>40 && equiped[itemOnTheMove].cursed))
				{
					AudioController.Play("Slide");
					equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
					equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
					equiped[itemOnTheMove].item.transform.parent = pos[posiNum-1].transform;
					equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0,0,0);
					equiped[itemOnTheMove].position = posiNum;
					// Unequipping a non-cursed item: call EquipItem with cursed=true, then clear
					// the slot globals and the mini icon. That call subtracts the bonus that was
					// added when the item was equipped.
					if(posiMove>40 && !equiped[itemOnTheMove].cursed)
					{
						EquipItem(equiped[itemOnTheMove].id,true,equiped[itemOnTheMove].tier);
						// These resets come after EquipItem, whose first lines set the slot's
						// global back to this item's number; clearing it before that call would
						// leave the slot reported as filled.
						if(posiMove==41)
						{
							// Destroy takes effect at the end of the frame; the swap paths below
							// use DestroyImmediate because another EquipItem call follows straight
							// away.
							UnityEngine.Object.Destroy(GameObject.Find("miniItemShop1"));
							GlobalData.weaponEquiped=-1;
							GlobalData.weaponPower=-1;
							GameManagerRPG.Instance.ShowUpgradePlayer();
						}
						else if(posiMove==42)
						{
							UnityEngine.Object.Destroy(GameObject.Find("miniItemShop2"));
							GlobalData.armorEquiped=-1;
							GlobalData.armorPower=-1;
							GameManagerRPG.Instance.ShowUpgradePlayer();
						}
						else if(posiMove==43)
						{
							UnityEngine.Object.Destroy(GameObject.Find("miniItemShop3"));
							GlobalData.accessoryEquiped=-1;
							GlobalData.accessoryPower=-1;
							GameManagerRPG.Instance.ShowUpgradePlayer();
						}

					}
					itemOnTheMove=-1;
					// occupiedSpace is updated for both cells after the move; moving from cell 3
					// to cell 7 clears index 2 and sets index 6, and leaving slot 41 clears index
					// 40.
					occupiedSpace [posiMove-1] = false;
					occupiedSpace [posiNum-1] = true;
				}
			
			}
		else if ((posiNum==41 && !(GlobalData.weaponEquiped==-1)) || (posiNum==42 && !(GlobalData.armorEquiped==-1)) || (posiNum==43 && !(GlobalData.accessoryEquiped==-1)))
		{
				bool canEquip=false;
				switch(GlobalData.PLAYER_CLASSNUM){
				case 0:
					if(equip[equiped[itemOnTheMove].id].classe0){canEquip=true;}
					break;
				case 1:
					if(equip[equiped[itemOnTheMove].id].classe1){canEquip=true;}
					break;
				case 2:
					if(equip[equiped[itemOnTheMove].id].classe2){canEquip=true;}
					break;
				case 3:
					if(equip[equiped[itemOnTheMove].id].classe3){canEquip=true;}
					break;
				case 4:
					if(equip[equiped[itemOnTheMove].id].classe4){canEquip=true;}
					break;
				}
			// type == posiNum-41 maps positions 41, 42 and 43 to types 0, 1 and 2; an armour held
			// over 42 gives 1 == 1 and passes, a weapon gives 0 and does not.
			if(canEquip && equiped[itemOnTheMove].type==posiNum-41)
			{
				// No break, so ind2 ends on the last entry found at posiNum, the item currently
				// worn there.
				int ind2=-1;
				for(int i = 0; i < equiped.Count;i++)
				{
					if(equiped[i].position==posiNum)
					{
						ind2=i;
					}
				}
				// A cursed worn item blocks the swap without a sound, and the held item stays on
				// the cursor.
				if(!equiped[ind2].cursed)
				{
					bool cursedS=equiped[itemOnTheMove].cursed;
					if(cursedS){
						equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
						AudioController.Play("RireDemon");
					}
					equiped[itemOnTheMove].identified=true;	
					testUnloked();
					AudioController.Play("Slide");
					equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
					equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
					equiped[itemOnTheMove].item.transform.parent = pos[posiNum-1].transform;
					equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0,0,0);
					equiped[itemOnTheMove].position = posiNum;
				
					// The displaced item goes to the held item's origin cell, so both cells stay
					// filled and occupiedSpace needs no change.
					equiped[ind2].item.transform.parent = pos[posiMove-1].transform;
					equiped[ind2].item.transform.localPosition = new Vector3(0,0,0);
					equiped[ind2].position=posiMove;
					
					// The worn item's effects come off first, then the new item's go on; in the
					// reverse order EquipItem would leave the slot global on the item being
					// removed.
					EquipItem(equiped[ind2].id,true,equiped[ind2].tier);
					
					if(equiped[ind2].type==0)
					{
						// DestroyImmediate removes the old slot icon at once rather than at frame
						// end, so it is already gone when EquipItem runs for the new item.
						UnityEngine.Object.DestroyImmediate(GameObject.Find("miniItemShop1"));
					}
					else if(equiped[ind2].type==1)
					{
						UnityEngine.Object.DestroyImmediate(GameObject.Find("miniItemShop2"));
					}
					else if(equiped[ind2].type==2)
					{
						UnityEngine.Object.DestroyImmediate(GameObject.Find("miniItemShop3"));
					}
					
					// cursedS again decides the branch: swapping in a cursed item removes the old
					// bonus and then applies the new item's amounts in reverse.
					EquipItem(equiped[itemOnTheMove].id,cursedS,equiped[itemOnTheMove].tier);
					itemOnTheMove = -1;
				}
			}
		}
		else if(posiNum<41 && posiMove>40 && equiped[itemOnTheMove].cursed)
		{
			AudioController.Play ("NotGood");
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}
	/// <summary>
	/// Places new loot in the first free bag cell. typeItem 24 is catalogue equipment with numItem
	/// its catalogue index; 25 is a potion and 26 a scroll, with numItem the 1-based potion or
	/// scroll number. The cell is claimed before the object is built; it expects a free cell among
	/// the 40, and numberi stays 0 if none is found.
	/// </summary>
	public void AddItem(int typeItem,int numItem)
	{
		UIManagerRPG.Instance.UpdatePlayerStats();
		int numberi=0;
		int id=0;
		GameObject itemTake;
		int zoneUsed=GlobalData.DUNGEON_ZONE;
		// Linear scan: the first false flag among indices 0 to 39 wins, and position is index + 1.
		for(int i = 0; i < 40 ; i++)
		{
			if(!occupiedSpace[i])
			{
				numberi=i+1;
				occupiedSpace[i]=true;
				break;
			}
		}
		if(typeItem==24)
		{
			bool isCursed=false;
			// Random.Range with int bounds excludes the upper bound, giving 0 to 10; values 0 to 3
			// curse the item, 4 chances in 11, about 36 %.
			int isCur=UnityEngine.Random.Range(0,11);
			if(isCur<=3)
			{
				isCursed=true;
			}
			if(equip[numItem].type=="Weapon"){
				id=equiped.Count-1;

				// The prefab path joins the zone, catalogue type, rarity and id, e.g.
				// "Prefabs/DropInBag/Tier2/DropArmorU" followed by the entry's id for an uncommon
				// armour found in zone 2; the object is created at the cell's anchor and parented
				// to it.
				itemTake = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("Prefabs/DropInBag/Tier"+zoneUsed+"/Drop"+equip[numItem].type+equip[numItem].rarity+equip[numItem].id) as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				itemTake.transform.parent=pos[numberi-1].transform;
				// Arguments follow the order ConvertTextToInventory uses: type 0, catalogue index,
				// the zone in the tier field, cursed, not identified, the cell, and 3 as charge,
				// then the object.
				equiped.Add (new Looted(0,numItem,zoneUsed,isCursed,false,numberi,3,itemTake));
			}else if(equip[numItem].type=="Armor"){
				id=equiped.Count-1;
				itemTake =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("Prefabs/DropInBag/Tier"+zoneUsed+"/Drop"+equip[numItem].type+equip[numItem].rarity+equip[numItem].id) as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				itemTake.transform.parent=pos[numberi-1].transform;
				equiped.Add (new Looted(1,numItem,zoneUsed,isCursed,false,numberi,3,itemTake));
			}else if(equip[numItem].type=="Accessory"){
				id=equiped.Count-1;
				
				itemTake =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("Prefabs/DropInBag/Tier"+zoneUsed+"/Drop"+equip[numItem].type+equip[numItem].rarity+equip[numItem].id) as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				itemTake.transform.parent=pos[numberi-1].transform;
				equiped.Add (new Looted(2,numItem,zoneUsed,isCursed,false,numberi,3,itemTake));
			}
		}
		else if(typeItem==25)
		{
			id=equiped.Count-1;
			bool alreadyId=false;
			// KnownPotions is 0-based, hence numItem-1; a potion number learned earlier arrives
			// identified with its own sprite, otherwise it shows the generic DropPotion0.
			if(GlobalData.KnownPotions[numItem-1])
			{
				itemTake = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropPotion"+numItem) as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				alreadyId=true;
			}else{
				itemTake = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropPotion0") as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
			}
			itemTake.transform.parent=pos[numberi-1].transform;
			// Potions and scrolls are never cursed here and get charge 1 instead of the 3 used for
			// equipment.
			equiped.Add (new Looted(3,numItem,zoneUsed,false,alreadyId,numberi,1,itemTake));
		}
		else if(typeItem==26)
		{
			id=equiped.Count-1;
			bool alreadyId=false;
			if(GlobalData.KnownScrolls[numItem-1])
			{
				itemTake  =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropScroll"+numItem) as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				alreadyId=true;
			}else{
				itemTake  =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropScroll0") as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
			}
			itemTake.transform.parent=pos[numberi-1].transform;
			equiped.Add (new Looted(4,numItem,zoneUsed,false,alreadyId,numberi,1,itemTake));
		}
		// Recounts the 40 bag cells after the add. This method only raises InventoryFull; GoSell
		// and UseItem lower it when an entry leaves.
		bool full=true;
		for(int i = 0; i < 40 ; i++)
		{
			if(!occupiedSpace[i])
			{
				full=false;
			}
		}
		if(full){
			GlobalData.InventoryFull=true;
		}
	}
	/// <summary>
	/// Adds a bought catalogue item that is identified and uncursed. If its slot's global is -1 it
	/// goes straight to slot 41, 42 or 43 and the global is set; otherwise it takes the first free
	/// bag cell. EquipItem is not called here, so a slot placement applies no stats within this
	/// method.
	/// </summary>
	public void AddShopItem(int numItem)
	{
		UIManagerRPG.Instance.UpdatePlayerStats();
		int numberi=0;
		int id=0;
		GameObject itemTake;
		// The three type tests are separate ifs, but a catalogue entry has one type, so exactly
		// one block runs for a valid index.
		if(equip[numItem].type=="Weapon")
		{
			if(GlobalData.weaponEquiped!=-1)
			{
				for(int i = 0; i < 40 ; i++)
				{
					if(!occupiedSpace[i])
					{
						numberi=i+1;
						occupiedSpace[i]=true;
						break;
					}
				}
			}
			else
			{
				numberi=41;
				GlobalData.weaponEquiped=numItem;
			}
			id = equiped.Count-1;
			// Basic "B" items share one prefab per class and slot, "Prefabs/DropInBag/Basic/item"
			// + class + "1", "2" or "3", instead of a per-item prefab; ReplaceItems builds the
			// same path from type + 1.
			if(equip[numItem].rarity=="B"){
				itemTake =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/Basic/item"+GlobalData.PLAYER_CLASS+"1") as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				itemTake.transform.parent=pos[numberi-1].transform;
				// The tier field gets the zone captured when the component was created.
				equiped.Add (new Looted(0,numItem,zone,false,true,numberi,3,itemTake));
			}
			else
			{
				itemTake =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/Tier"+zone+"/Drop"+equip[numItem].type+equip[numItem].rarity+equip[numItem].id) as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				itemTake.transform.parent=pos[numberi-1].transform;
				equiped.Add (new Looted(0,numItem,zone,false,true,numberi,3,itemTake));
			}
			
		}
		if(equip[numItem].type=="Armor")
		{
			if(GlobalData.armorEquiped!=-1)
			{
				for(int i = 0; i < 40 ; i++)
				{
					if(!occupiedSpace[i])
					{
						numberi=i+1;
						occupiedSpace[i]=true;
						break;
					}
				}
			}
			else
			{
				numberi=42;
				GlobalData.armorEquiped=numItem;
			}
			// armorEquiped is set only when the armor went into its slot.
			if(numberi==42){GlobalData.armorEquiped=numItem;}
			id = equiped.Count-1;
			if(equip[numItem].rarity=="B"){
				itemTake =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/Basic/item"+GlobalData.PLAYER_CLASS+"2") as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				itemTake.transform.parent=pos[numberi-1].transform;
				equiped.Add (new Looted(1,numItem,zone,false,true,numberi,3,itemTake));
			}
			else
			{
				itemTake =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/Tier"+zone+"/Drop"+equip[numItem].type+equip[numItem].rarity+equip[numItem].id) as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				itemTake.transform.parent=pos[numberi-1].transform;
				equiped.Add (new Looted(1,numItem,zone,false,true,numberi,3,itemTake));
			}
		}
		if(equip[numItem].type=="Accessory")
		{
			if(GlobalData.accessoryEquiped!=-1)
			{
				for(int i = 0; i < 40 ; i++)
				{
					if(!occupiedSpace[i])
					{
						numberi=i+1;
						occupiedSpace[i]=true;
						break;
					}
				}
			}
			else
			{
				numberi=43;
				GlobalData.accessoryEquiped=numItem;
			}
			
			if(numberi==43){GlobalData.accessoryEquiped=numItem;}
			id = equiped.Count-1;
			if(equip[numItem].rarity=="B"){
				itemTake =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/Basic/item"+GlobalData.PLAYER_CLASS+"3") as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				itemTake.transform.parent=pos[numberi-1].transform;
				equiped.Add (new Looted(2,numItem,zone,false,true,numberi,3,itemTake));
			}
			else
			{
				itemTake =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/Tier"+zone+"/Drop"+equip[numItem].type+equip[numItem].rarity+equip[numItem].id) as GameObject, pos[numberi-1].transform.position, transform.rotation) as GameObject;
				itemTake.transform.parent=pos[numberi-1].transform;
				equiped.Add (new Looted(2,numItem,zone,false,true,numberi,3,itemTake));
			}
		}
		bool full=true;
		for(int i = 0; i < 40 ; i++)
		{
			if(!occupiedSpace[i])
			{
				full=false;
			}
		}
		if(full){
			GlobalData.InventoryFull=true;
		}
	}
	
	/// <summary>
	/// Adds (cursed false) or takes away (cursed true) one catalogue item's effects on GlobalData,
	/// scaled by tier. Callers pair the calls so that what went on comes off; putting on a cursed
	/// item runs the taking-away branch at once, so its bonus counts against the player. Every call
	/// sets the slot global to numItem, removals included, so callers that empty a slot reset it
	/// afterwards.
	/// </summary>
	public void EquipItem(int numItem,bool cursed,int tier)
	{

				// The UnEquip sound plays for every cursed call, both when an item comes off and
				// when a cursed item goes on.
				if(cursed){AudioController.Play("UnEquip");}
				else{AudioController.Play("Equip");}
		// The slot's power icon is hidden first; only the cases for items with a power show it
		// again, and only when that slot's charge is 3 or more.
		if(equip[numItem].type=="Weapon"){
			GlobalData.weaponEquiped = numItem;
			miniPower[0].SetActive(false);
		}else if(equip[numItem].type=="Armor"){
			GlobalData.armorEquiped = numItem;
			miniPower[1].SetActive(false);
		}
		if(equip[numItem].type=="Accessory"){
			GlobalData.accessoryEquiped = numItem;
			miniPower[2].SetActive(false);
		}

		// Each case matches a catalogue index. The tier multiplies the amount: Crude Sword (0) at
		// tier 3 adds or takes away 4 × 3 = 12 attack, Sylvian Scimitar (9) at tier 2 moves 20.
		// Items 52 to 66 change the base bonus by a flat 1 whatever the tier.
		switch(numItem)
		{
		case 0:
			if(cursed)
			{		
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 1:
			if(cursed)
			{
				
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 2:
			if(cursed)
			{
				
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 3:
			if(cursed)
			{
				
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 4:
			if(cursed)
			{
				
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 5:
				if(cursed)
				{
					
					GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(8*tier);
					UIManagerRPG.Instance.UpdatePlayerStats();
				}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(8*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 6:
			if(cursed)
			{
				
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(9*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(9*tier);
				LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 7:
			if(cursed)
			{
				
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(8*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(8*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 8:
			if(cursed)
			{
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(8*tier);
				// PLAYER_DAMAGES_TYPE is assigned, not adjusted: 0 while this item is worn, 1
				// after it is taken off; item 10 sets the opposite pair.
				GlobalData.PLAYER_DAMAGES_TYPE=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(8*tier);
				GlobalData.PLAYER_DAMAGES_TYPE=0;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 9:
			if(cursed)
			{
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(10*tier);
				// The class's entry in LevelData.playerRange is assigned outright: 0 while worn, 1
				// after removal.
				LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(10*tier);
				LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]=0;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 10:
			if(cursed)
			{
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(10*tier);
				GlobalData.PLAYER_DAMAGES_TYPE=0;
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[0].SetActive(false);
			}else{
				GlobalData.weaponEquiped=numItem;
				// Items 10 to 15 also store a per-item weaponPower value and, when weaponCharge is
				// at least 3, show miniPower[0] with their own texture, index 0 for item 10 up to
				// 5 for item 15; the texture is set even when the icon stays hidden.
				GlobalData.weaponPower=16;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(10*tier);
				GlobalData.PLAYER_DAMAGES_TYPE=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.weaponCharge>=3)
				{
					miniPower[0].SetActive(true);
				}
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[0];
			}
			break;
		case 11:
			if(cursed)
			{
					
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[0].SetActive(false);
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=20;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.weaponCharge>=3)
				{
					miniPower[0].SetActive(true);
				}
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[1];
			}
			break;
		case 12:
			if(cursed){
					
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[0].SetActive(false);
			}else{
				GlobalData.weaponEquiped=numItem;
				// Items 12 and 34 store -2 as their power value and share texture 2.
				GlobalData.weaponPower=-2;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.weaponCharge>=3)
				{
					miniPower[0].SetActive(true);
				}
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[2];
			}
			break;
		case 13:
			if(cursed)
			{			
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[0].SetActive(false);
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=9;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.weaponCharge>=3)
				{
					miniPower[0].SetActive(true);
				}
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[3];
			}
			break;
		case 14:
			if(cursed)
			{
					
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[0].SetActive(false);
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=14;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.weaponCharge>=3)
				{
					miniPower[0].SetActive(true);
				}
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[4];
			}
			break;
		case 15:
			if(cursed)
			{				
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[0].SetActive(false);
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=12;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.weaponCharge>=3)
				{
					miniPower[0].SetActive(true);
				}
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[5];
			}
			break;
		case 16:
			if(cursed)
			{
				
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(10*tier);
				// Removal takes back exactly the stored PLAYER_ATTACK_BONUS_POISON and zeroes it.
				// At tier 3 the stored bonus is 2 × 3 = 6, so thiefPoison rises by 6 when worn and
				// falls by 6 when removed.
				GlobalData.thiefPoison-=GlobalData.PLAYER_ATTACK_BONUS_POISON;
				GlobalData.PLAYER_ATTACK_BONUS_POISON=0;
				poisonTXT.text="+"+GlobalData.thiefPoison;
				poisonTXT.Commit();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				// This path does not set weaponEquiped; only the generic assignment at the top of
				// the method does.
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(10*tier);
				// The bonus is assigned rather than added, so it always holds the amount of the
				// one item that last went on.
				GlobalData.PLAYER_ATTACK_BONUS_POISON=(2*tier);
				GlobalData.thiefPoison+=GlobalData.PLAYER_ATTACK_BONUS_POISON;
				poisonTXT.text="+"+GlobalData.thiefPoison;
				poisonTXT.Commit();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 17:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(3*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(3*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 18:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 19:
			if(cursed){
					
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				// Mana and its maximum move together by 5 × tier; on removal current mana is
				// floored at 0, the maximum is not clamped.
				GlobalData.PLAYER_MANA-=(5*tier);
				GlobalData.PLAYER_MANAMAX-=(5*tier);
				if(GlobalData.PLAYER_MANA<0){GlobalData.PLAYER_MANA=0;}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				GlobalData.PLAYER_MANA+=(5*tier);
				GlobalData.PLAYER_MANAMAX+=(5*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 20:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(1*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(1*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 21:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				// Worn, piety gains 10 × tier capped at 999; removed, the same amount comes off
				// with a floor at 0. With 995 piety and tier 2, wearing it stops at 999.
				GlobalData.PLAYER_PIETY-=(10*tier);
				if(GlobalData.PLAYER_PIETY<0)
				{
					GlobalData.PLAYER_PIETY=0;
				}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				GlobalData.PLAYER_PIETY+=(10*tier);
				if(GlobalData.PLAYER_PIETY>999)
				{
					GlobalData.PLAYER_PIETY=999;
				}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			// The Benediction sound sits after the if, so it plays both when the item goes on and
			// when it comes off.
			AudioController.Play("Benediction");
			break;
		case 22:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(1*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(1*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 23:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(5*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(5*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 24:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(5*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(5*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 25:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 26:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(6*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(6*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 27:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(4*tier);
				// The maximum and current mana fall by 8 × tier; only current mana is clamped at
				// 0.
				GlobalData.PLAYER_MANAMAX-=(8*tier);
				GlobalData.PLAYER_MANA-=(8*tier);
				if(GlobalData.PLAYER_MANA<0){GlobalData.PLAYER_MANA=0;}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(4*tier);
				GlobalData.PLAYER_MANA+=(8*tier);
				GlobalData.PLAYER_MANAMAX+=(8*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			
			break;
		case 28:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(4*tier);
				GlobalData.PLAYER_LIFEMAX-=(10*tier);
				// Life and maximum life fall together; the floor at 0 applies to current life
				// only, as in cases 29, 30, 37 and 46.
				GlobalData.PLAYER_LIFE-=(10*tier);
				if(GlobalData.PLAYER_LIFE<0){GlobalData.PLAYER_LIFE=0;}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(4*tier);
				GlobalData.PLAYER_LIFE+=(10*tier);
				GlobalData.PLAYER_LIFEMAX+=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 29:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(5*tier);
				GlobalData.PLAYER_LIFEMAX-=(15*tier);
				GlobalData.PLAYER_LIFE-=(15*tier);
				if(GlobalData.PLAYER_LIFE<0){GlobalData.PLAYER_LIFE=0;}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(5*tier);
				GlobalData.PLAYER_LIFE+=(15*tier);
				GlobalData.PLAYER_LIFEMAX+=(15*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 30:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(6*tier);
				GlobalData.PLAYER_LIFEMAX-=(18*tier);
				GlobalData.PLAYER_LIFE-=(18*tier);
				if(GlobalData.PLAYER_LIFE<0){GlobalData.PLAYER_LIFE=0;}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(6*tier);
				GlobalData.PLAYER_LIFE+=(18*tier);
				GlobalData.PLAYER_LIFEMAX+=(18*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 31:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(5*tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(5*tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 32:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(5*tier);
				GlobalData.PLAYER_MANAMAX-=(12*tier);
				GlobalData.PLAYER_MANA-=(12*tier);
				if(GlobalData.PLAYER_MANA<0){GlobalData.PLAYER_MANA=0;}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(5*tier);
				GlobalData.PLAYER_MANA+=(12*tier);
				GlobalData.PLAYER_MANAMAX+=(12*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 33:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(7*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[1].SetActive(false);
			}else{
				GlobalData.armorEquiped = numItem;
				// Items 33 and 34 are the armour slot's power items; they use miniPower[1] and
				// armorCharge, and 33 uses texture 6.
				GlobalData.armorPower=17;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(7*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.armorCharge>=3)
				{
					miniPower[1].SetActive(true);
				}
				miniPower[1].renderer.material.mainTexture = miniPowerTextures[6];
			}
			break;
		case 34:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(7*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[1].SetActive(false);
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-2;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(7*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.armorCharge>=3)
				{
					miniPower[1].SetActive(true);
				}
				miniPower[1].renderer.material.mainTexture = miniPowerTextures[2];
			}
			break;
		case 35:
			if(cursed)
			{
					
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 36:
			if(cursed)
			{
				
				// Items 36, 39, 41, 49, 50 and 51 switch a GlobalData flag on when worn and off
				// when removed; the tier plays no part in the flag.
				GlobalData.GOLDPOUCH=false;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.GOLDPOUCH=true;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 37:
			if(cursed)
			{
				
				GlobalData.PLAYER_LIFEMAX-=(15*tier);
				GlobalData.PLAYER_LIFE-=(15*tier);
				if(GlobalData.PLAYER_LIFE<0){GlobalData.PLAYER_LIFE=0;}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_LIFE+=(15*tier);
				GlobalData.PLAYER_LIFEMAX+=(15*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 38:
			if(cursed)
			{
				
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 39:
			if(cursed)
			{
				
				GlobalData.allDOORS=false;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.allDOORS=true;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 40:
			if(cursed)
			{
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[2].SetActive(false);
			}else{
				GlobalData.accessoryEquiped = numItem;
				// Item 40 changes no stat; it only sets accessoryPower to 1 and, at
				// accessoryCharge 3 or more, shows miniPower[2] with texture 7.
				GlobalData.accessoryPower=1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.accessoryCharge>=3)
				{
					miniPower[2].SetActive(true);
				}
				miniPower[2].renderer.material.mainTexture = miniPowerTextures[7];
			}
			break;
		case 41:
			if(cursed)
			{
				
				GlobalData.seeTRAPS=false;
				UIManagerRPG.Instance.UpdatePlayerStats();
				// Removal also clears accessoryEquiped, and both branches call ShowAllTraps after
				// setting seeTRAPS so the trap display follows the new flag.
				GlobalData.accessoryEquiped=-1;
				GameManagerRPG.Instance.ShowAllTraps();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.seeTRAPS=true;
				UIManagerRPG.Instance.UpdatePlayerStats();
				GameManagerRPG.Instance.ShowAllTraps();
			}
			break;
		case 42:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(3*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(3*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 43:
			if(cursed)
			{
				
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(4*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 44:
			if(cursed)
			{
				
				// Worn, the amulet sets 6×tier (18 at tier 3); its removal takes that back.
				GlobalData.vsELEMENTS-=(6*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				// Assigned rather than added, so the value reflects only the most recent amulet
				// put on.
				GlobalData.vsELEMENTS=(6*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 45:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(1*tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP-=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(1*tier);
				GlobalData.PLAYER_ATTACK_BONUS_EQUIP+=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 46:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				GlobalData.PLAYER_LIFEMAX-=(10*tier);
				GlobalData.PLAYER_LIFE-=(10*tier);
				if(GlobalData.PLAYER_LIFE<0){GlobalData.PLAYER_LIFE=0;}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				GlobalData.PLAYER_LIFE+=(10*tier);
				GlobalData.PLAYER_LIFEMAX+=(10*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 47:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[2].SetActive(false);
			}else{
				GlobalData.accessoryEquiped = numItem;
				// Items 47 and 48 are the accessory slot's power items, storing 17 and 19 as
				// accessoryPower and using textures 6 and 8.
				GlobalData.accessoryPower=17;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.accessoryCharge>=3)
				{
					miniPower[2].SetActive(true);
				}
				miniPower[2].renderer.material.mainTexture = miniPowerTextures[6];
			}
			break;
		case 48:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				miniPower[2].SetActive(false);
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=19;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(GlobalData.accessoryCharge>=3)
				{
					miniPower[2].SetActive(true);
				}
				miniPower[2].renderer.material.mainTexture = miniPowerTextures[8];
			}
			break;
		case 49:
			if(cursed)
			{
					
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				GlobalData.FIRERESIST=false;
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				GlobalData.FIRERESIST=true;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 50:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				UIManagerRPG.Instance.UpdatePlayerStats();
				GlobalData.CLOAKvsPOISON=false;
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				GlobalData.CLOAKvsPOISON=true;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 51:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP-=(2*tier);
				GlobalData.usePOISON=false;
				ShowPoisonUse.SetActive(false);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS_EQUIP+=(2*tier);
				GlobalData.usePOISON=true;
				ShowPoisonUse.SetActive(true);
				// thiefPoison is replaced by a table value: the player level is taken relative to
				// the zone at 20 levels per zone, mapped through rapportLevel, then offset by 3
				// per zone above the first, less one. At zone 2 and level 25 the DamagePoison
				// index is rapportLevel[5] + 3 − 1.
				GlobalData.thiefPoison = LevelData.DamagePoison[LevelData.rapportLevel[GlobalData.PLAYER_LEVEL-((GlobalData.DUNGEON_ZONE-1)*20)]+(3*(GlobalData.DUNGEON_ZONE-1))-1];
				poisonTXT.text="+"+GlobalData.thiefPoison;
				poisonTXT.Commit();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 52:
			if(cursed)
			{
				
				// Basic items move PLAYER_ATTACK_BONUS or PLAYER_DEFENSE_BONUS by exactly 1;
				// TakeAttackBoost and TakeDefenseBoost are called only when the item goes on.
				GlobalData.PLAYER_ATTACK_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS+=1;
				UIManagerRPG.Instance.TakeAttackBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 53:
			if(cursed)
			{

				GlobalData.PLAYER_ATTACK_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS+=1;
				UIManagerRPG.Instance.TakeAttackBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 54:
			if(cursed)
			{

				GlobalData.PLAYER_ATTACK_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS+=1;
				UIManagerRPG.Instance.TakeAttackBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 55:
			if(cursed)
			{
				GlobalData.PLAYER_ATTACK_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS+=1;
				UIManagerRPG.Instance.TakeAttackBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 56:
			if(cursed)
			{
				GlobalData.PLAYER_ATTACK_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.weaponEquiped=numItem;
				GlobalData.weaponPower=-1;
				UIManagerRPG.Instance.ShowWeapon(numItem,tier);
				GlobalData.PLAYER_ATTACK_BONUS+=1;
				UIManagerRPG.Instance.TakeAttackBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 57:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS+=1;
				UIManagerRPG.Instance.TakeDefenseBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 58:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS+=1;
				UIManagerRPG.Instance.TakeDefenseBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 59:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS+=1;
				UIManagerRPG.Instance.TakeDefenseBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 60:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS+=1;
				UIManagerRPG.Instance.TakeDefenseBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 61:
			if(cursed)
			{
				GlobalData.PLAYER_DEFENSE_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.armorEquiped = numItem;
				GlobalData.armorPower=-1;
				UIManagerRPG.Instance.ShowArmor(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS+=1;
				UIManagerRPG.Instance.TakeDefenseBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 62:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS+=1;
				UIManagerRPG.Instance.TakeDefenseBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 63:
			if(cursed)
			{
				// Both values are assigned fixed settings rather than counted, so removal puts
				// them straight back to 0 and false.
				GlobalData.MOB_ATTACK_MALUS = 0;
				GlobalData.BonusEvasion=false;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.MOB_ATTACK_MALUS = 1;
				GlobalData.BonusEvasion=true;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 64:
			if(cursed)
			{
				GlobalData.BonusRestoreLife = false;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.BonusRestoreLife = true;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 65:
			if(cursed)
			{
				GlobalData.BonusMana=false;
				// ManaBonus is a percentage. Both mana values grow by ceil(PLAYER_MANA × ManaBonus
				// / 100): at 40 mana and a 20% bonus, each gains 8. On removal both gains are
				// worked back from the current mana and subtracted before the bonus is lowered.
				// The maximum is computed from PLAYER_MANA after it has already been increased.
				// A cursed amulet put on leaves the bonus below 0, which takes its share off.
				GlobalData.PLAYER_MANAMAX-=Mathf.CeilToInt(GlobalData.PLAYER_MANA*GlobalData.ManaBonus/100f);
				GlobalData.PLAYER_MANA-=Mathf.CeilToInt(GlobalData.PLAYER_MANA*GlobalData.ManaBonus/(100f+GlobalData.ManaBonus));
				GlobalData.ManaBonus-=20;
				if(GlobalData.ManaBonus<0){
					GlobalData.PLAYER_MANA+=Mathf.CeilToInt(GlobalData.PLAYER_MANA*GlobalData.ManaBonus/100f);
					GlobalData.PLAYER_MANAMAX+=Mathf.CeilToInt(GlobalData.PLAYER_MANA*GlobalData.ManaBonus/100f);
				}
				if(GlobalData.PLAYER_MANA<0){GlobalData.PLAYER_MANA=0;}
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.BonusMana=true;
				GlobalData.ManaBonus+=20;
				GlobalData.PLAYER_MANA+=Mathf.CeilToInt(GlobalData.PLAYER_MANA*GlobalData.ManaBonus/100f);
				// The maximum uses mana after it was raised: from 40 mana with the bonus going 0
				// to 20, mana becomes 48 and the maximum gains ceil(48 × 20 / 100) = 10; removal
				// later takes back 10 and ceil(48 × 20 / 120) = 8.
				GlobalData.PLAYER_MANAMAX+=Mathf.CeilToInt(GlobalData.PLAYER_MANA*GlobalData.ManaBonus/100f);
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		case 66:
			if(cursed)
			{
				
				GlobalData.PLAYER_DEFENSE_BONUS-=1;
				UIManagerRPG.Instance.UpdatePlayerStats();
			}else{
				GlobalData.accessoryEquiped = numItem;
				GlobalData.accessoryPower=-1;
				UIManagerRPG.Instance.ShowAccessory(numItem,tier);
				GlobalData.PLAYER_DEFENSE_BONUS+=1;
				UIManagerRPG.Instance.TakeDefenseBoost();
				UIManagerRPG.Instance.UpdatePlayerStats();
			}
			break;
		}
		// Runs after every call, whether an item went on or came off.
		GameManagerRPG.Instance.ShowUpgradePlayer ();
	}
	/// <summary>
	/// Builds the hover panel for the cell named by itemdetect, whose number starts after four
	/// characters (UseItem passes "inv-" + position, so "inv-12" gives 12). It rebuilds only when
	/// the string differs from detectedBefore, destroys the previous panel first, and hides the
	/// curse marker until an identified cursed item needs it.
	/// </summary>
	public void ShowInvInfo(string itemdetect)
	{
		if(detectedBefore!=itemdetect)
		{
			cursed.SetActive(false);
			int ind = -1;
			int itemId = int.Parse(itemdetect.Substring(4));
			UnityEngine.Object.Destroy(detectedStuff);
			// No break, so the last entry at this position is the one shown.
			for(int i = 0; i < equiped.Count;i++)
			{
				if(equiped[i].position==itemId)
				{
					ind=i;
				}
			}
			if(ind!=-1){
				if(equiped[ind].type<=2){

						// Catalogue loot below index 52 has an unidentified panel under Unknown
						// and an identified one per tier; basic items use a Shop panel whatever
						// their state.
						if(equiped[ind].id<52){
								if(!equiped[ind].identified){

									// The unidentified panel gets neither the red tint nor the
									// curse marker, so a curse stays hidden until the item is
									// identified.
									detectedStuff = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/GameUI/Unknown/ItemSelected"+equip[equiped[ind].id].type+equip[equiped[ind].id].rarity+equip[equiped[ind].id].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
									detectedBefore=itemdetect;
									detectedStuff.transform.parent = posInfo.transform;
									tk2dTextMesh textTest = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
									textTest.font=bigOne;
									// The name is moved to x 40 and centred; identified potions
									// and both scroll panels use x 46.
									textTest.transform.localPosition=new Vector3(40,56,-1);
									textTest.anchor=TextAnchor.MiddleCenter;
								}else{
									
									detectedStuff = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/GameUI/Tier"+equiped[ind].tier+"/ItemSelected"+equip[equiped[ind].id].type+equip[equiped[ind].id].rarity+equip[equiped[ind].id].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
									detectedBefore=itemdetect;
									detectedStuff.transform.parent = posInfo.transform;
									if(equiped[ind].cursed){
										detectedStuff.GetComponent<tk2dSprite>().color = new Color(1,0,0,1);
										cursed.SetActive(true);
									}
									tk2dTextMesh textTest = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
									textTest.font=bigOne;
									textTest.transform.localPosition=new Vector3(40,56,-1);
									textTest.anchor=TextAnchor.MiddleCenter;
								}
						}
						else
						{

								detectedStuff = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/GameUI/Shop"+equip[equiped[ind].id].type+"B"+equip[equiped[ind].id].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
								detectedBefore=itemdetect;
								detectedStuff.transform.parent = posInfo.transform;
					
						}
				}
				else if(equiped[ind].type==3)
				{
					if(!equiped[ind].identified){
						detectedStuff = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/GameUI/ItemSelectedLootPotion0") as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
						detectedBefore=itemdetect;
						detectedStuff.transform.parent = posInfo.transform;
						tk2dTextMesh textTest = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
						textTest.font=bigOne;
						textTest.transform.localPosition=new Vector3(40,56,-1);
						textTest.anchor=TextAnchor.MiddleCenter;
					}else{
						
						detectedStuff = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/GameUI/ItemSelectedLootPotion"+equiped[ind].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
						detectedBefore=itemdetect;
						detectedStuff.transform.parent = posInfo.transform;
						
						tk2dTextMesh textTest = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
						textTest.font=bigOne;
						textTest.transform.localPosition=new Vector3(46,56,-1);
						textTest.anchor=TextAnchor.MiddleCenter;
					}
				}
				else if(equiped[ind].type==4)
				{
					if(!equiped[ind].identified){
						detectedStuff = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/GameUI/ItemSelectedLootScroll0") as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
						detectedBefore=itemdetect;
						detectedStuff.transform.parent = posInfo.transform;
						tk2dTextMesh textTest = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
						textTest.font=bigOne;
						textTest.transform.localPosition=new Vector3(46,56,-1);
						textTest.anchor=TextAnchor.MiddleCenter;
					}else{
						
						detectedStuff = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/GameUI/ItemSelectedLootScroll"+equiped[ind].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
						detectedBefore=itemdetect;
						detectedStuff.transform.parent = posInfo.transform;
						tk2dTextMesh textTest = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
						textTest.font=bigOne;
						textTest.transform.localPosition=new Vector3(46,56,-1);
						textTest.anchor=TextAnchor.MiddleCenter;
					}
				}

			}
			else
			{
				// "nada" matches no cell string, so the next call rebuilds; the old panel is
				// already destroyed, so nothing is shown for an empty cell.
				detectedBefore="nada";
			}
		}
	}
	/// <summary>
	/// Returns the held entry to posiMove and clears the hold. Potions and scrolls are rebuilt from
	/// the prefab that matches their identified state, so after identification the generic sprite
	/// gives way to the specific one; equipment keeps its object. Callers must still have
	/// itemOnTheMove set and make their changes (identify, uncurse) first.
	/// </summary>
	void ReplaceItem()
	{
		AudioController.Play("Slide");
		equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
		equiped[itemOnTheMove].item.transform.parent = pos[posiMove-1].transform;
		equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0,0,0);
		equiped[itemOnTheMove].position = posiMove;
		if(equiped[itemOnTheMove].type==3)
		{
			UnityEngine.Object.Destroy(equiped[itemOnTheMove].item);
			if(equiped[itemOnTheMove].identified){
				// position was reset to posiMove just above, so the new object is created at the
				// origin anchor and then parented there.
				equiped[itemOnTheMove].item = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropPotion"+equiped[itemOnTheMove].id) as GameObject, pos[equiped[itemOnTheMove].position-1].transform.position, transform.rotation) as GameObject;
			}
			else
			{
				equiped[itemOnTheMove].item = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropPotion0") as GameObject, pos[equiped[itemOnTheMove].position-1].transform.position, transform.rotation) as GameObject;
			}
			equiped[itemOnTheMove].item.transform.parent=pos[posiMove-1].transform;
		}
		if(equiped[itemOnTheMove].type==4)
		{
			UnityEngine.Object.Destroy(equiped[itemOnTheMove].item);
			if(equiped[itemOnTheMove].identified){
				equiped[itemOnTheMove].item  =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropScroll"+equiped[itemOnTheMove].id) as GameObject, pos[equiped[itemOnTheMove].position-1].transform.position, transform.rotation) as GameObject;
			}
			else
			{
				equiped[itemOnTheMove].item  =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropScroll0") as GameObject, pos[equiped[itemOnTheMove].position-1].transform.position, transform.rotation) as GameObject;
			}
			equiped[itemOnTheMove].item.transform.parent=pos[posiMove-1].transform;
		}
		posiMove = -1;
		itemOnTheMove = -1;
	}
	/// <summary>
	/// Identifies the held bag item for 50 gold; posiMove &lt; 41 leaves out slot items, which were
	/// identified when put on. A cursed result turns red. Any failed condition plays NotGood and
	/// leaves the item on the cursor.
	/// </summary>
	void BuyIdentify()
	{
		if(!(itemOnTheMove==-1) && !equiped[itemOnTheMove].identified && GlobalData.PLAYER_GOLD>=50 && posiMove<41)
		{	
			AudioController.Play("Money");
			if(equiped[itemOnTheMove].cursed)
			{
				equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
			}else
			{
				equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
			}
			// testUnloked reads type and cursed, not identified, so calling it before the flag is
			// set gives the same result; for potions and scrolls it marks the number as known.
			testUnloked();
			equiped[itemOnTheMove].identified=true;
			GlobalData.PLAYER_GOLD-=50;
			if(GlobalData.PLAYER_GOLD<0)
			{
				GlobalData.PLAYER_GOLD=0;
			}
			UIManagerRPG.Instance.UpdatePlayerStats();
			ReplaceItem();
		}
		else{
			AudioController.Play("NotGood");
		}
	}
	/// <summary>
	/// Same as BuyIdentify at 30 gold.
	/// </summary>
	void BuyIdentifyShop()
	{
		if(!(itemOnTheMove==-1) && !equiped[itemOnTheMove].identified && GlobalData.PLAYER_GOLD>=30 && posiMove<41)
		{	
			AudioController.Play("Money");
			if(equiped[itemOnTheMove].cursed)
			{
				equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
			}else
			{
				equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
			}
			testUnloked();
			equiped[itemOnTheMove].identified=true;
			GlobalData.PLAYER_GOLD-=30;
			if(GlobalData.PLAYER_GOLD<0)
			{
				GlobalData.PLAYER_GOLD=0;
			}
			UIManagerRPG.Instance.UpdatePlayerStats();
			ReplaceItem();
		}
		else{
			AudioController.Play("NotGood");
		}
	}
	/// <summary>
	/// Lifts the curse from held equipment for 100 piety and identifies it; potions and scrolls
	/// (types 3 and 4) are refused.
	/// </summary>
	void GoUncurse()
	{
		if(!(itemOnTheMove==-1) && equiped[itemOnTheMove].cursed && GlobalData.PLAYER_PIETY>=100 && equiped[itemOnTheMove].type<3)
		{
			AudioController.Play("Temple");
			equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
			equiped[itemOnTheMove].identified=true;
			equiped[itemOnTheMove].cursed=false;
			GlobalData.PLAYER_PIETY-=100;
			if(GlobalData.PLAYER_PIETY<0)
			{
				GlobalData.PLAYER_PIETY=0;
			}
			UIManagerRPG.Instance.UpdatePlayerStats();
			// A cursed item in a slot had its effect applied in reverse. The first call cancels
			// that and the second applies it normally: a tier-3 cursed Crude Sword leaves attack
			// at −12, which goes to 0 and then to +12.
			if(posiMove>40){
				EquipItem(equiped[itemOnTheMove].id,false,equiped[itemOnTheMove].tier);
				EquipItem(equiped[itemOnTheMove].id,false,equiped[itemOnTheMove].tier);
			}
			ReplaceItem();
		}
		else{
			AudioController.Play("NotGood");
		}
	}
	/// <summary>
	/// Same as GoUncurse at 60 piety. Here NotGood plays only when nothing is held; a held item
	/// that fails the checks stays on the cursor in silence.
	/// </summary>
	void GoUncurseTemple()
	{
		if(!(itemOnTheMove==-1)) {
			if (equiped[itemOnTheMove].cursed && GlobalData.PLAYER_PIETY>=60 && equiped[itemOnTheMove].type<3)
			{
				AudioController.Play("Temple");
				equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
				equiped[itemOnTheMove].identified=true;
				equiped[itemOnTheMove].cursed=false;
				GlobalData.PLAYER_PIETY-=60;
				if(GlobalData.PLAYER_PIETY<0)
				{
					GlobalData.PLAYER_PIETY=0;
				}
				UIManagerRPG.Instance.UpdatePlayerStats();
				if(posiMove>40){
					EquipItem(equiped[itemOnTheMove].id,false,equiped[itemOnTheMove].tier);
					EquipItem(equiped[itemOnTheMove].id,false,equiped[itemOnTheMove].tier);
				}
				ReplaceItem();
		}
	}
		else{
			AudioController.Play("NotGood");
		}
	}
	/// <summary>
	/// Sells or discards the held bag item. Potions and scrolls give 20 gold; equipment gives a
	/// quarter of its catalogue price by integer division (100 gives 25, 90 gives 22), unless it is
	/// known to be cursed, which gives nothing. An unidentified item pays the quarter whether or
	/// not a curse is hidden.
	/// </summary>
	void GoSell()
	{
		if(!(itemOnTheMove==-1) && posiMove<41)
		{
			if(equiped[itemOnTheMove].type>2)
			{
				GlobalData.PLAYER_GOLD+=20;
				GlobalData.InventoryFull=false;
				AudioController.Play("Cash");
			}
			else
			{
			
				if(equiped[itemOnTheMove].identified && !equiped[itemOnTheMove].cursed)
				{
					GlobalData.PLAYER_GOLD+=equip[equiped[itemOnTheMove].id].price/4;
					AudioController.Play("Cash");
					GlobalData.InventoryFull=false;
				}
				else if(equiped[itemOnTheMove].identified && equiped[itemOnTheMove].cursed)
				{
					AudioController.Play("Trash");
					GlobalData.InventoryFull=false;
				}
				else if(!equiped[itemOnTheMove].identified)
				{
					GlobalData.PLAYER_GOLD+=equip[equiped[itemOnTheMove].id].price/4;
					AudioController.Play("Cash");
					GlobalData.InventoryFull=false;
				}
			}

			// The entry is removed and itemOnTheMove reset together, since RemoveAt shifts later
			// entries down and the old index would point at another item.
			UnityEngine.Object.Destroy(equiped[itemOnTheMove].item);
			equiped.RemoveAt(itemOnTheMove);
			occupiedSpace[posiMove-1]=false;
			posiMove = -1;
			itemOnTheMove = -1;
			// Gold is capped at 999 after the sale.
			if(GlobalData.PLAYER_GOLD>999)
			{GlobalData.PLAYER_GOLD=999;}
			UIManagerRPG.Instance.UpdatePlayerStats();
		}else if(!(itemOnTheMove==-1) && posiMove>=41  && equiped[itemOnTheMove].cursed)
		{		
			// A cursed item in a slot can leave only here among the drag paths, since clickPos
			// will not move it to the bag.
			AudioController.Play("Trash");
			// Called twice with false, as GoUncurse does, to cancel the subtraction made when the
			// item went on, then once with true to remove its effects before it is destroyed. The
			// slot globals are cleared afterwards.
			EquipItem(equiped[itemOnTheMove].id,false,equiped[itemOnTheMove].tier);
			EquipItem(equiped[itemOnTheMove].id,false,equiped[itemOnTheMove].tier);
			EquipItem(equiped[itemOnTheMove].id,true,equiped[itemOnTheMove].tier);
			// The slot globals are cleared after the EquipItem calls, each of which set the global
			// back to this item.
			if(posiMove==41){UnityEngine.Object.Destroy(GameObject.Find("miniItemShop1"));GlobalData.weaponEquiped=-1;GlobalData.weaponPower=-1;}
			else if(posiMove==42){UnityEngine.Object.Destroy(GameObject.Find("miniItemShop2"));GlobalData.armorEquiped=-1;GlobalData.armorPower=-1;}
			else if(posiMove==43){UnityEngine.Object.Destroy(GameObject.Find("miniItemShop3"));GlobalData.accessoryEquiped=-1;GlobalData.accessoryPower=-1;}
			GameManagerRPG.Instance.ShowUpgradePlayer();
			UIManagerRPG.Instance.UpdatePlayerStats();
			// occupiedSpace[posiMove-1] frees the slot's flag (index 40, 41 or 42), which the
			// bag-full test ignores.
			UnityEngine.Object.Destroy(equiped[itemOnTheMove].item);
			equiped.RemoveAt(itemOnTheMove);
			occupiedSpace[posiMove-1]=false;
			posiMove = -1;
			itemOnTheMove = -1;
		}
		else
		{
			AudioController.Play("NotGood");
		}
	}
	/// <summary>
	/// Acts on the held entry: potions and scrolls are consumed, equipment is sent to its slot.
	/// Nothing happens when nothing is held.
	/// </summary>
	void UseItem()
	{
		if(!(itemOnTheMove==-1))
		{
			if(equiped[itemOnTheMove].type==3)
			{
				// Order matters: the known flag and identified are set before the info refresh so
				// the panel shows the real potion; ShowInvInfo searches equiped by position, and
				// DrinkPotion reads the id, so both run before RemoveAt.
				testUnloked();
				AudioController.Play("Gloups");
				UnityEngine.Object.Destroy(equiped[itemOnTheMove].item);
				equiped[itemOnTheMove].identified=true;
				// "inv-zero" differs from every real cell string, forcing ShowInvInfo to rebuild
				// even if it last showed this cell.
				detectedBefore="inv-zero";
				ShowInvInfo("inv-"+posiMove);
				GameManagerRPG.Instance.DrinkPotion(equiped[itemOnTheMove].id);
				equiped.RemoveAt(itemOnTheMove);
				occupiedSpace[posiMove-1]=false;
				GlobalData.InventoryFull=false;
				posiMove = -1;
				itemOnTheMove = -1;
				// Pickups are blocked, and one second later InventoryOff closes the panel and
				// lifts the block; the method is found by its name, so renaming InventoryOff
				// breaks this call.
				cantTakeAnother=true;
				base.Invoke("InventoryOff",1.0f);
			}
			else if(equiped[itemOnTheMove].type==4)
			{
				testUnloked();
				AudioController.Play("PowerSpell");
				UnityEngine.Object.Destroy(equiped[itemOnTheMove].item);
				equiped[itemOnTheMove].identified=true;
				detectedBefore="inv-zero";
				ShowInvInfo("inv-"+posiMove);
				GameManagerRPG.Instance.ReadScroll(equiped[itemOnTheMove].id);
				equiped.RemoveAt(itemOnTheMove);
				occupiedSpace[posiMove-1]=false;
				GlobalData.InventoryFull=false;
				posiMove = -1;
				itemOnTheMove = -1;
				cantTakeAnother=true;
				base.Invoke("InventoryOff",1.0f);
			}
			else if(equiped[itemOnTheMove].type==0)
			{
				// The same class check as clickPos; the armour and accessory branches below repeat
				// this whole block for slots 42 and 43.
				bool canEquip=false;
				switch(GlobalData.PLAYER_CLASSNUM){
				case 0:
					if(equip[equiped[itemOnTheMove].id].classe0){canEquip=true;}
					break;
				case 1:
					if(equip[equiped[itemOnTheMove].id].classe1){canEquip=true;}
					break;
				case 2:
					if(equip[equiped[itemOnTheMove].id].classe2){canEquip=true;}
					break;
				case 3:
					if(equip[equiped[itemOnTheMove].id].classe3){canEquip=true;}
					break;
				case 4:
					if(equip[equiped[itemOnTheMove].id].classe4){canEquip=true;}
					break;
				}
				// With the slot empty, clickPos(41) does the work: an item is held and no entry
				// sits at 41, so its empty-target branch equips it.
				if(GlobalData.weaponEquiped==-1 && canEquip)
				{
					clickPos(41);
				}
				else if(canEquip)
				{
					// Otherwise the worn weapon is found and swapped as in clickPos: the held item
					// goes to 41, the worn one to the held item's origin, its effects come off,
					// then the new ones go on.
					int ind2=-1;
					for(int i = 0; i < equiped.Count;i++)
					{
						if(equiped[i].position==41)
						{
							ind2=i;
						}
					}
					if(ind2!=-1)
					{
						if(!equiped[ind2].cursed)
						{
							bool cursedS=equiped[itemOnTheMove].cursed;
							if(cursedS){
								equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
								AudioController.Play("RireDemon");
							}
							equiped[itemOnTheMove].identified=true;	
							testUnloked();
							AudioController.Play("Slide");
							equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
							equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
							equiped[itemOnTheMove].item.transform.parent = pos[40].transform;
							equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0,0,0);
							equiped[itemOnTheMove].position = 41;

							equiped[ind2].item.transform.parent = pos[posiMove-1].transform;
							equiped[ind2].item.transform.localPosition = new Vector3(0,0,0);
							equiped[ind2].position=posiMove;
							
							EquipItem(equiped[ind2].id,true,equiped[ind2].tier);
							
							UnityEngine.Object.DestroyImmediate(GameObject.Find("miniItemShop1"));
							
							EquipItem(equiped[itemOnTheMove].id,cursedS,equiped[itemOnTheMove].tier);
							itemOnTheMove = -1;
						}
					}
					else
					{
						// The global says a weapon is worn but no entry sits at 41, so the held
						// item is placed and equipped without displacing anything.
						bool cursedS=equiped[itemOnTheMove].cursed;
						if(cursedS){
							equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
							AudioController.Play("RireDemon");
						}
						equiped[itemOnTheMove].identified=true;		
						testUnloked();
						AudioController.Play("Slide");
						equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
						equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
						equiped[itemOnTheMove].item.transform.parent = pos[40].transform;
						equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0,0,0);
						equiped[itemOnTheMove].position = 41;
						EquipItem(equiped[itemOnTheMove].id,cursedS,equiped[itemOnTheMove].tier);
						itemOnTheMove = -1;
					}
				}
				else
				{
					AudioController.Play("NotGood");
				}
			}else if(equiped[itemOnTheMove].type==1)
			{
				bool canEquip=false;
				switch(GlobalData.PLAYER_CLASSNUM){
				case 0:
					if(equip[equiped[itemOnTheMove].id].classe0){canEquip=true;}
					break;
				case 1:
					if(equip[equiped[itemOnTheMove].id].classe1){canEquip=true;}
					break;
				case 2:
					if(equip[equiped[itemOnTheMove].id].classe2){canEquip=true;}
					break;
				case 3:
					if(equip[equiped[itemOnTheMove].id].classe3){canEquip=true;}
					break;
				case 4:
					if(equip[equiped[itemOnTheMove].id].classe4){canEquip=true;}
					break;
				}
				if(GlobalData.armorEquiped==-1 && canEquip)
				{
					clickPos(42);
				}
				else if(canEquip)
				{
					int ind2=-1;
					for(int i = 0; i < equiped.Count;i++)
					{
						if(equiped[i].position==42)
						{
							ind2=i;
						}
					}
					if(ind2!=-1)
					{
						if(!equiped[ind2].cursed)
						{
							bool cursedS=equiped[itemOnTheMove].cursed;
							if(cursedS){
								equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
								AudioController.Play("RireDemon");
							}
							equiped[itemOnTheMove].identified=true;	
							testUnloked();
							AudioController.Play("Slide");
							equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
							equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
							equiped[itemOnTheMove].item.transform.parent = pos[41].transform;
							equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0,0,0);
							equiped[itemOnTheMove].position = 42;
							
							equiped[ind2].item.transform.parent = pos[posiMove-1].transform;
							equiped[ind2].item.transform.localPosition = new Vector3(0,0,0);
							equiped[ind2].position=posiMove;
							
							EquipItem(equiped[ind2].id,true,equiped[ind2].tier);
							
							UnityEngine.Object.DestroyImmediate(GameObject.Find("miniItemShop2"));
							
							EquipItem(equiped[itemOnTheMove].id,cursedS,equiped[itemOnTheMove].tier);
							itemOnTheMove = -1;
						}
					}
					else
					{
						bool cursedS=equiped[itemOnTheMove].cursed;
						if(cursedS){
							equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
							AudioController.Play("RireDemon");
						}
						equiped[itemOnTheMove].identified=true;		
						testUnloked();
						AudioController.Play("Slide");
						equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
						equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
						equiped[itemOnTheMove].item.transform.parent = pos[41].transform;
						equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0,0,0);
						equiped[itemOnTheMove].position = 42;
						EquipItem(equiped[itemOnTheMove].id,cursedS,equiped[itemOnTheMove].tier);
						itemOnTheMove = -1;
					}
				}
				else
				{
					AudioController.Play("NotGood");
				}
			}else if(equiped[itemOnTheMove].type==2)
			{
				bool canEquip=false;
				switch(GlobalData.PLAYER_CLASSNUM){
				case 0:
					if(equip[equiped[itemOnTheMove].id].classe0){canEquip=true;}
					break;
				case 1:
					if(equip[equiped[itemOnTheMove].id].classe1){canEquip=true;}
					break;
				case 2:
					if(equip[equiped[itemOnTheMove].id].classe2){canEquip=true;}
					break;
				case 3:
					if(equip[equiped[itemOnTheMove].id].classe3){canEquip=true;}
					break;
				case 4:
					if(equip[equiped[itemOnTheMove].id].classe4){canEquip=true;}
					break;
				}
				if(GlobalData.accessoryEquiped==-1  && canEquip)
				{
					clickPos(43);
				}
				else if(canEquip)
				{
					int ind2=-1;
					for(int i = 0; i < equiped.Count;i++)
					{
						if(equiped[i].position==43)
						{
							ind2=i;
						}
					}
					if(ind2!=-1)
					{
						if(!equiped[ind2].cursed)
						{
							bool cursedS=equiped[itemOnTheMove].cursed;
							if(cursedS){
								equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
								AudioController.Play("RireDemon");
							}
							equiped[itemOnTheMove].identified=true;	
							testUnloked();
							AudioController.Play("Slide");
							equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
							equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
							equiped[itemOnTheMove].item.transform.parent = pos[42].transform;
							equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0,0,0);
							equiped[itemOnTheMove].position = 43;
							
							equiped[ind2].item.transform.parent = pos[posiMove-1].transform;
							equiped[ind2].item.transform.localPosition = new Vector3(0,0,0);
							equiped[ind2].position=posiMove;
							
							EquipItem(equiped[ind2].id,true,equiped[ind2].tier);
							
							UnityEngine.Object.DestroyImmediate(GameObject.Find("miniItemShop3"));
							
							EquipItem(equiped[itemOnTheMove].id,cursedS,equiped[itemOnTheMove].tier);
							itemOnTheMove = -1;
						}
					}
					else
					{
						bool cursedS=equiped[itemOnTheMove].cursed;
						if(cursedS){
							equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
							AudioController.Play("RireDemon");
						}
						equiped[itemOnTheMove].identified=true;		
						testUnloked();
						AudioController.Play("Slide");
						equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
						equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
						equiped[itemOnTheMove].item.transform.parent = pos[42].transform;
						equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0,0,0);
						equiped[itemOnTheMove].position = 43;
						EquipItem(equiped[itemOnTheMove].id,cursedS,equiped[itemOnTheMove].tier);
						itemOnTheMove = -1;
					}
				}
				else
				{
					AudioController.Play("NotGood");
				}
			}else{
				AudioController.Play("NotGood");
			}
				
		}
	}
	/// <summary>
	/// Closes the panel like MoveIn without restoring a shop or temple panel, and also clears
	/// GameManagerRPG.inventoryOn and cantTakeAnother so clicks may lift items again.
	/// </summary>
	void InventoryOff()
	{
		GlobalData.questionAsk=false;
		itemOnTheMove = -1;
		UIHOLD.SetActive (true);
		DOTween.Complete ("moveINV");
		this.transform.DOLocalMove (new Vector3 (123, -339, 11), 0.2f, true).SetId ("moveINV");
		ShowInv.SetActive(false);
		GameManagerRPG.inventoryOn = false;
		cantTakeAnother=false;
	}

	/// <summary>
	/// Records knowledge about the held entry, so itemOnTheMove must still be valid. Uncursed
	/// catalogue equipment in NORMAL mode is marked unlocked for the current zone in one of two
	/// tables chosen by VOID; the first unlock shows a popup, plays a fanfare, rebuilds loot
	/// through ReInitLoots and saves. Potions and scrolls mark their 1-based number as known.
	/// </summary>
	void testUnloked ()
	{
		switch(equiped[itemOnTheMove].type)
		{
		case 0:
		case 1:
		case 2:
			if(!(equiped[itemOnTheMove].id>=52) && !equiped[itemOnTheMove].cursed && GlobalData.GameMode=="NORMAL")
			{
				if(!GlobalData.VOID)
				{
					// The table is indexed by catalogue index and zone − 1, e.g. [10, 1] for item
					// 10 found in zone 2, so a new zone unlocks the same item again.
					if(!GlobalData.UnlockEquipTier [equiped [itemOnTheMove].id, GlobalData.DUNGEON_ZONE - 1]) {
						GlobalData.UnlockEquipTier [equiped [itemOnTheMove].id, GlobalData.DUNGEON_ZONE - 1] = true;
		
						GameObject showUnLock = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("Prefabs/GameUI/ItemUnlocked") as GameObject, posQuestion.transform.position, transform.rotation) as GameObject;
						showUnLock.transform.parent = posQuestion.transform;
						showUnLock.transform.localPosition = new Vector3 (0, 200, -20);
						AudioController.Play ("Fanfare");
						GameManagerRPG.Instance.ReInitLoots ();
						// Saving happens only on a new unlock; repeats cost nothing.
						SaveLevel.SavePlayerPrefs();
					}
				}
				else
				{
					if(!GlobalData.UnlockEquipTierVoid [equiped [itemOnTheMove].id, GlobalData.DUNGEON_ZONE - 1]) {
						GlobalData.UnlockEquipTierVoid [equiped [itemOnTheMove].id, GlobalData.DUNGEON_ZONE - 1] = true;
						
						GameObject showUnLock = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("Prefabs/GameUI/ItemUnlocked") as GameObject, posQuestion.transform.position, transform.rotation) as GameObject;
						showUnLock.transform.parent = posQuestion.transform;
						showUnLock.transform.localPosition = new Vector3 (0, 200, -20);
						AudioController.Play ("Fanfare");
						GameManagerRPG.Instance.ReInitLoots ();
						SaveLevel.SavePlayerPrefs();
					}
				}
			}
			break;
		case 3:
			if(!GlobalData.KnownPotions[equiped [itemOnTheMove].id-1]) {
				GlobalData.KnownPotions[equiped [itemOnTheMove].id-1]=true;
			}
			break;
		case 4:
			if(!GlobalData.KnownScrolls[equiped [itemOnTheMove].id-1]) {
				GlobalData.KnownScrolls[equiped [itemOnTheMove].id-1]=true;
			}
			break;
		}
	}
	/// <summary>
	/// Each entry becomes "type|id|tier|cursed|identified|position|charge@", with bools printed as
	/// True or False, e.g. "0|10|2|False|True|41|3@". An empty list gives an empty string. Objects
	/// are not stored; ReplaceItems or ReplaceStartItem rebuild them.
	/// </summary>
	public void ConvertInventoryToText()
	{
		GlobalData.lootsInInventoryTXT=string.Empty;
		for(int i = 0; i < equiped.Count;i++)
		{
			GlobalData.lootsInInventoryTXT+=equiped[i].type+"|"+equiped[i].id+"|"+equiped[i].tier+"|"+equiped[i].cursed+"|"+equiped[i].identified+"|"+equiped[i].position+"|"+equiped[i].charge+"@";
		}
	}
	
	/// <summary>
	/// Parses that format back into equiped. Entries get a null object until a Replace method runs;
	/// a malformed field makes int.Parse or bool.Parse throw and leaves the list partly filled.
	/// </summary>
	public void ConvertTextToInventory()
	{
		GameObject tctLoot = null;
		equiped.Clear();
		if(GlobalData.lootsInInventoryTXT!=string.Empty)
		{
			// "@"[0] is the char '@'; the trailing separator leaves an empty last element, which
			// the Length − 1 bound skips.
			indexValues = GlobalData.lootsInInventoryTXT.Split("@"[0]);
			for (int i=0; i < indexValues.Length-1; i++)
			{
				indexValues2 = indexValues[i].Split("|"[0]);
				equiped.Add (new Looted(int.Parse(indexValues2[0]),int.Parse(indexValues2[1]),int.Parse(indexValues2[2]),bool.Parse(indexValues2[3]),bool.Parse(indexValues2[4]),int.Parse(indexValues2[5]),int.Parse(indexValues2[6]),tctLoot));
			}
		}
		
	}
	/// <summary>
	/// Rebuilds sprites and occupiedSpace from equiped, starting from a fresh array so stale flags
	/// drop out. Worn items get their power icon, but EquipItem is not run, so GlobalData stats
	/// stay as they are; ReplaceStartItem is the variant that reapplies them.
	/// </summary>
	public void ReplaceItems()
	{
		occupiedSpace = new bool[43];
		GameObject itemTake;
		for(int i = 0; i < equiped.Count; i++)
		{
			if(equiped[i].type<=2)
			{
				if(equip[equiped[i].id].rarity=="B"){
					// type + 1 gives the suffix 1, 2 or 3 that AddShopItem uses for weapon, armour
					// and accessory basic prefabs.
					int idf = equiped[i].type+1;
					itemTake = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/Basic/item"+GlobalData.PLAYER_CLASS+idf) as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				else
				{
					itemTake = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/Tier"+equiped[i].tier+"/Drop"+equip[equiped[i].id].type+equip[equiped[i].id].rarity+equip[equiped[i].id].id) as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				itemTake.transform.parent=pos[equiped[i].position-1].transform;
				equiped[i].item = itemTake;
				occupiedSpace[equiped[i].position-1]=true;
				// Only identified cursed items turn red; an unknown curse stays hidden as in
				// ShowInvInfo.
				if(equiped[i].cursed && equiped[i].identified)
				{
					itemTake.GetComponent<tk2dSprite>().color = Color.red;
				}
				// Power icons are considered only for an entry sitting in its own slot; equipment
				// in the bag is skipped.
				if(equiped[i].type==0 && equiped[i].position==41)
				{
					testMiniPower(equiped[i].id);
				}
				else if(equiped[i].type==1 && equiped[i].position==42)
				{
					testMiniPower(equiped[i].id);
				}
				else if(equiped[i].type==2 && equiped[i].position==43)
				{
					testMiniPower(equiped[i].id);
				}
				
			}
			else if(equiped[i].type==3)
			{
				if(equiped[i].identified){
					equiped[i].item = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropPotion"+equiped[i].id) as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				else
				{
					equiped[i].item = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropPotion0") as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				equiped[i].item.transform.parent=pos[equiped[i].position-1].transform;
				occupiedSpace[equiped[i].position-1]=true;
			}
			else if(equiped[i].type==4)
			{
				if(equiped[i].identified){
					equiped[i].item  =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropScroll"+equiped[i].id) as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				else
				{
					equiped[i].item  =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropScroll0") as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				equiped[i].item.transform.parent=pos[equiped[i].position-1].transform;
				occupiedSpace[equiped[i].position-1]=true;
			}
		}
		bool full=true;
		for(int i = 0; i < 40 ; i++)
		{
			if(!occupiedSpace[i])
			{
				full=false;
			}
		}
		if(full){
			GlobalData.InventoryFull=true;
		}
	}
	/// <summary>
	/// Shows the slot's power icon, with the same texture per item as EquipItem, for items with a
	/// power when the slot's charge is greater than 3. Other ids and lower charges leave the icon
	/// as it was.
	/// </summary>
	void testMiniPower(int itemId)
	{
		switch(itemId)
		{
		case 10:
			if(GlobalData.weaponCharge>3)
			{
				miniPower[0].SetActive(true);
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[0];
			}
			break;
		case 11:
			if(GlobalData.weaponCharge>3)
			{
				miniPower[0].SetActive(true);
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[1];
			}
			break;
		case 12:
			if(GlobalData.weaponCharge>3)
			{
				miniPower[0].SetActive(true);
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[2];
			}
			break;
		case 13:
			if(GlobalData.weaponCharge>3)
			{
				miniPower[0].SetActive(true);
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[3];
			}
			break;
		case 14:
			if(GlobalData.weaponCharge>3)
			{
				miniPower[0].SetActive(true);
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[4];
			}
			break;
		case 15:
			if(GlobalData.weaponCharge>3)
			{
				miniPower[0].SetActive(true);
				miniPower[0].renderer.material.mainTexture = miniPowerTextures[5];
			}
			break;
		case 33:
			if(GlobalData.armorCharge>3)
			{
				miniPower[1].SetActive(true);
				miniPower[1].renderer.material.mainTexture = miniPowerTextures[6];
			}
			break;
		case 34:
			if(GlobalData.armorCharge>3)
			{
				miniPower[1].SetActive(true);
				miniPower[1].renderer.material.mainTexture = miniPowerTextures[2];
			}
			break;
		case 40:
			if(GlobalData.accessoryCharge>3)
			{
				miniPower[2].SetActive(true);
				miniPower[2].renderer.material.mainTexture = miniPowerTextures[7];
			}
			break;
		case 47:
			if(GlobalData.accessoryCharge>3)
			{
				miniPower[2].SetActive(true);
				miniPower[2].renderer.material.mainTexture = miniPowerTextures[6];
			}
			break;
		case 48:
			if(GlobalData.accessoryCharge>3)
			{
				miniPower[2].SetActive(true);
				miniPower[2].renderer.material.mainTexture = miniPowerTextures[8];
			}
			break;
		}
	}
	/// <summary>
	/// Filters each rarity pool by the player's class flag, keeping pool order; a class number
	/// outside 0 to 4 leaves all three lists empty. It needs the catalogue filled by InitEquip.
	/// </summary>
	void InitClassLoot()
	{
		poolCommonClass.Clear();
		poolUncommonClass.Clear();
		poolRareClass.Clear();
		for(int i = 0;i < poolCommon.Length;i++){
			switch(GlobalData.PLAYER_CLASSNUM){
			case 0:
				if(equip[poolCommon[i]].classe0){poolCommonClass.Add(poolCommon[i]);}
				break;
			case 1:
				if(equip[poolCommon[i]].classe1){poolCommonClass.Add(poolCommon[i]);}
				break;
			case 2:
				if(equip[poolCommon[i]].classe2){poolCommonClass.Add(poolCommon[i]);}
				break;
			case 3:
				if(equip[poolCommon[i]].classe3){poolCommonClass.Add(poolCommon[i]);}
				break;
			case 4:
				if(equip[poolCommon[i]].classe4){poolCommonClass.Add(poolCommon[i]);}
				break;
			}
		}
		for(int i = 0;i < poolUncommon.Length;i++){
			switch(GlobalData.PLAYER_CLASSNUM){
			case 0:
				if(equip[poolUncommon[i]].classe0){poolUncommonClass.Add(poolUncommon[i]);}
				break;
			case 1:
				if(equip[poolUncommon[i]].classe1){poolUncommonClass.Add(poolUncommon[i]);}
				break;
			case 2:
				if(equip[poolUncommon[i]].classe2){poolUncommonClass.Add(poolUncommon[i]);}
				break;
			case 3:
				if(equip[poolUncommon[i]].classe3){poolUncommonClass.Add(poolUncommon[i]);}
				break;
			case 4:
				if(equip[poolUncommon[i]].classe4){poolUncommonClass.Add(poolUncommon[i]);}
				break;
			}
		}
		for(int i = 0;i < poolRare.Length;i++){
			switch(GlobalData.PLAYER_CLASSNUM){
			case 0:
				if(equip[poolRare[i]].classe0){poolRareClass.Add(poolRare[i]);}
				break;
			case 1:
				if(equip[poolRare[i]].classe1){poolRareClass.Add(poolRare[i]);}
				break;
			case 2:
				if(equip[poolRare[i]].classe2){poolRareClass.Add(poolRare[i]);}
				break;
			case 3:
				if(equip[poolRare[i]].classe3){poolRareClass.Add(poolRare[i]);}
				break;
			case 4:
				if(equip[poolRare[i]].classe4){poolRareClass.Add(poolRare[i]);}
				break;
			}
		}
	}
	/// <summary>
	/// The same rebuild as ReplaceItems, plus EquipItem for each entry in its own slot with its
	/// cursed flag, so worn items apply their effects again (in reverse for cursed ones).
	/// </summary>
	public void ReplaceStartItem()
	{
		occupiedSpace = new bool[43];
		GameObject itemTake;
		for(int i = 0; i < equiped.Count; i++)
		{
			if(equiped[i].type<=2)
			{
				if(equip[equiped[i].id].rarity=="B"){
					int idf = equiped[i].type+1;
					itemTake = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/Basic/item"+GlobalData.PLAYER_CLASS+idf) as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				else
				{
					itemTake = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/Tier"+equiped[i].tier+"/Drop"+equip[equiped[i].id].type+equip[equiped[i].id].rarity+equip[equiped[i].id].id) as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				itemTake.transform.parent=pos[equiped[i].position-1].transform;
				equiped[i].item = itemTake;
				occupiedSpace[equiped[i].position-1]=true;
				if(equiped[i].cursed && equiped[i].identified)
				{
					itemTake.GetComponent<tk2dSprite>().color = Color.red;
				}
				if(equiped[i].type==0 && equiped[i].position==41)
				{
					testMiniPower(equiped[i].id);
					// EquipItem hides the slot icon on entry and its power cases show it again at
					// charge 3 or more, so after this pair EquipItem's test decides what is shown.
					EquipItem(equiped[i].id,equiped[i].cursed,equiped[i].tier);
				}
				else if(equiped[i].type==1 && equiped[i].position==42)
				{
					testMiniPower(equiped[i].id);
					EquipItem(equiped[i].id,equiped[i].cursed,equiped[i].tier);
				}
				else if(equiped[i].type==2 && equiped[i].position==43)
				{
					testMiniPower(equiped[i].id);
					EquipItem(equiped[i].id,equiped[i].cursed,equiped[i].tier);
				}
				
			}
			else if(equiped[i].type==3)
			{
				if(equiped[i].identified){
					equiped[i].item = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropPotion"+equiped[i].id) as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				else
				{
					equiped[i].item = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropPotion0") as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				equiped[i].item.transform.parent=pos[equiped[i].position-1].transform;
				occupiedSpace[equiped[i].position-1]=true;
			}
			else if(equiped[i].type==4)
			{
				if(equiped[i].identified){
					equiped[i].item  =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropScroll"+equiped[i].id) as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				else
				{
					equiped[i].item  =  UnityEngine.Object.Instantiate (UnityEngine.Resources.Load("Prefabs/DropInBag/DropScroll0") as GameObject, pos[equiped[i].position-1].transform.position, transform.rotation) as GameObject;
				}
				equiped[i].item.transform.parent=pos[equiped[i].position-1].transform;
				occupiedSpace[equiped[i].position-1]=true;
			}
		}
		bool full=true;
		for(int i = 0; i < 40 ; i++)
		{
			if(!occupiedSpace[i])
			{
				full=false;
			}
		}
		if(full){
			GlobalData.InventoryFull=true;
		}
	}
	/// <summary>
	/// Redraws the three slot icons from the GlobalData globals, taking each tier from the entry at
	/// 41, 42 or 43, and resets the figure sprite as Start does. It expects an entry at each
	/// position whose global is set.
	/// </summary>
	public void ShowBackMiniEquip()
	{
		int ind=-1;
		if(GlobalData.weaponEquiped!=-1) {
			for(int i=0;i<equiped.Count;i++)
			{
				if(equiped[i].position==41)
				{
					ind=i;
				}
			}
			UIManagerRPG.Instance.ShowWeapon(GlobalData.weaponEquiped,equiped[ind].tier);
		}
		if(GlobalData.armorEquiped!=-1) {
			for(int i=0;i<equiped.Count;i++)
			{
				if(equiped[i].position==42)
				{
					ind=i;
				}
			}
			UIManagerRPG.Instance.ShowArmor(GlobalData.armorEquiped,equiped[ind].tier);
		}
		if(GlobalData.accessoryEquiped!=-1) {
			for(int i=0;i<equiped.Count;i++)
			{
				if(equiped[i].position==43)
				{
					ind=i;
				}
			}
			UIManagerRPG.Instance.ShowAccessory(GlobalData.accessoryEquiped,equiped[ind].tier);
		}
		int isF=0;
		if(GlobalData.PLAYER_GENDER=="Female"){
			isF=1;
		}
		figure.spriteId=figId[GlobalData.PLAYER_CLASSNUM,isF];
	}
	/// <summary>
	/// Only forwards to MoveIn, so the panel closes under the same held-item rule.
	/// </summary>
	void clickInfo()
	{
		MoveIn();
	}
}
