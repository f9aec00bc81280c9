/*
 * Runs the campaign inventory: 40 bag slots (positions 1 to 40) and three equipment slots (41
 * weapon, 42 armor, 43 accessory), with position p held at pos[p - 1] and occupiedSpace[p - 1].
 * Start builds the static equip catalogue and the class loot pools. AddItem and AddShopItem append
 * Looted entries to equiped, with type 0 to 2 for gear, 3 for potions and 4 for scrolls. clickPos
 * keeps one picked-up item in itemOnTheMove and its origin slot in posiMove, and the identify,
 * uncurse, sell and use actions work on that item. EquipItem writes item effects into GlobalData,
 * and its cursed flag picks the reversing branch. Loading runs ConvertTextToInventory, then
 * ReplaceItems.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

/// <summary>
/// Start stores this component in the static instance field that Instance returns, so other code
/// reaches the copy that started last.
/// </summary>
public class InventoryCAMPAIGN : MonoBehaviour
{
#region INSTANCE

    /// <summary>
    /// MoveOut hides this while the inventory is open, and MoveIn and InventoryCampaignOff show it
    /// again.
    /// </summary>
    public GameObject UIHOLD;
    /// <summary>
    /// When GameManagerCAMPAIGN.UncurseAtTemple is set, MoveOut swaps UncurseButton for
    /// UncurseButtonTemple. When idAtShop is set, it swaps IdentifyButton for IdentifyButtonShop.
    /// MoveIn swaps them back, so each pair shows one button at a time.
    /// </summary>
    public GameObject UncurseButton;
    public GameObject UncurseButtonTemple;
    public GameObject IdentifyButton;
    public GameObject IdentifyButtonShop;
    /// <summary>
    /// MoveOut hides ShopRPG and TempleRPG whenever it opens the inventory. MoveIn shows again only
    /// the panel whose flag, idAtShop or UncurseAtTemple, was set.
    /// </summary>
    public GameObject ShopRPG;
    public GameObject TempleRPG;
    private bool tubouge;
    /// <summary>
    /// UseItem sets this after a potion or scroll is used, so clickPos cannot pick up another item
    /// during the one-second delay. InventoryCampaignOff clears it.
    /// </summary>
    private bool cantTakeAnother;
    /// <summary>
    /// Static item catalogue, filled in Start with 67 entries. The array index is the item id that
    /// Looted entries store, that EquipItem's switch cases match, that the loot pools list and that
    /// the saved inventory text records.
    /// </summary>
    public static Loot[] equip;
    /// <summary>
    /// Shows "+" followed by GlobalData.thiefPoison. EquipItem cases 16 and 51 rewrite it and call
    /// Commit so the text mesh takes the new string.
    /// </summary>
    public tk2dTextMesh poisonTXT;
    /// <summary>
    /// Font applied to the TxtItemName child of each info panel that ShowInvInfo builds.
    /// </summary>
    public tk2dFontData bigOne;
    /// <summary>
    /// posInfo is the parent of ShowInvInfo's panel, and posQuestion is the parent of the unlock
    /// banner that testUnloked spawns.
    /// </summary>
    public GameObject posInfo;
    public GameObject posQuestion;
    /// <summary>
    /// Every item the player owns, in the bag or in an equipment slot. Entries are found through
    /// their position field, not their list index. GoSell and UseItem remove entries with RemoveAt,
    /// which shifts every later index down by one.
    /// </summary>
    public List<Looted> equiped;
    /// <summary>
    /// Marker that ShowInvInfo shows when the hovered item is identified and cursed. It is hidden
    /// at each new hover and in Start.
    /// </summary>
    public GameObject cursed;
    /// <summary>
    /// The 1-based slot the held item was picked up from, or -1. ReplaceItem returns the item
    /// there, and the move and swap branches use it to free or refill that slot.
    /// </summary>
    private int posiMove;
    /// <summary>
    /// Scratch arrays for ConvertTextToInventory: the records split on '@', then the fields of the
    /// current record split on '|'.
    /// </summary>
    private string[] indexValues;
    private string[] indexValues2;
    /// <summary>
    /// Slot anchors. Position p is pos[p - 1], so pos[40], pos[41] and pos[42] are the weapon,
    /// armor and accessory slots.
    /// </summary>
    public GameObject[] pos = new GameObject[43];
    /// <summary>
    /// Power icons for the weapon, armor and accessory slots, in that order. GoSell indexes them by
    /// slot minus 41, and EquipItem and testMiniPower show them and set their textures.
    /// </summary>
    public GameObject[] miniPower = new GameObject[3];
    public GameObject ShowPoisonUse;
    /// <summary>
    /// Textures chosen per item: indexes 0 to 5 for weapons 10 to 15, 6 for items 33 and 47, 2 for
    /// item 34 as well as item 12, 7 for item 40 and 8 for item 48. EquipItem and testMiniPower use
    /// the same choices.
    /// </summary>
    public Texture[] miniPowerTextures = new Texture[9];
    /// <summary>
    /// Key ("inv-N") of the last slot that ShowInvInfo built a panel for. An equal key skips the
    /// rebuild, and UseItem sets it to "inv-zero" to force one.
    /// </summary>
    private string detectedBefore;
    /// <summary>
    /// Info panel currently shown under posInfo. ShowInvInfo destroys it before building the next
    /// one.
    /// </summary>
    private GameObject detectedStuff;
    /// <summary>
    /// Visible while the inventory is open: MoveOut activates it, and MoveIn and
    /// InventoryCampaignOff hide it.
    /// </summary>
    public GameObject ShowInv;
    /// <summary>
    /// Index in equiped of the item held on the cursor, or -1 when the hand is empty. While it is
    /// -1, most actions do nothing or play NotGood.
    /// </summary>
    private int itemOnTheMove;
    /// <summary>
    /// Looked up by name in Start.
    /// </summary>
    private GameObject gameM;
    private static InventoryCAMPAIGN instance;
    public tk2dSprite figure;
    /// <summary>
    /// Only ever set to -1, in Start.
    /// </summary>
    private int activeItem;
    /// <summary>
    /// 43 flags, one per position minus one. Indexes 0 to 39 are the bag and are scanned for free
    /// slots and for InventoryFull. Indexes 40 to 42 belong to the equipment slots.
    /// </summary>
    public static bool[] occupiedSpace;
    /// <summary>
    /// Sprite ids for the character figure, indexed by [class number 0 to 4, gender]. Gender is 1
    /// for "Female" and 0 for anything else.
    /// </summary>
    private int[,] figId = new int[5, 2] { { 42, 28 }, { 31, 24 }, { 32, 10 }, { 39, 1 }, { 2, 29 } };
    //-------------ITEMS POOL-------------

    public static int[] poolCommon = new int[] {
        0, 1, 2, 3, 4, //Equip-commun
        17, 18, 19, 20, 21, 22, //Armor-commun
        35, 36, 37, 38, 39, 40, 41 //Accessory-commun

    };

    /// <summary>
    /// poolCommon, poolUncommon and poolRare list catalogue ids by rarity across weapons, armors
    /// and accessories. The basic ids 52 to 66 appear in none of them.
    /// </summary>
    public static int[] poolUncommon = new int[] {
        5, 6, 7, 8, 9, //Equip-uncommon
        23, 24, 25, 26, 27, 28, //Armor-uncommon
        42, 43, 44, 45, 46, //Accessory-uncommon

    };

    public static int[] poolRare = new int[] {
        10, 11, 12, 13, 14, 15, 16, //Equip-rare
        29, 30, 31, 32, 33, 34, //Armor-rare
        47, 48, 49, 50, 51, //Accessory-rare

    };

    /// <summary>
    /// InitClassLoot rebuilds these from the rarity pools, keeping only the ids the current class
    /// may use.
    /// </summary>
    public static List<int> poolCommonClass = new List<int>();
    public static List<int> poolUncommonClass = new List<int>();
    public static List<int> poolRareClass = new List<int>();

    #endregion
#region START

    // Use this for initialization
    void Start()
    {
        // Set first, so code that reaches Instance during this scene gets this component.
        instance = this;
        // Fresh flags for all 43 positions. ReplaceItems and the add methods mark them again as
        // items are placed.
        occupiedSpace = new bool[43];
        // Empties the serialized list so that no entries carried in the scene remain.
        equiped.Clear();
        gameM = GameObject.Find("Equipment");
        // The catalogue must be filled before InitClassLoot runs at the end of Start, because that
        // method reads each pool entry's class flags from it.
        equip = new Loot[67];
        // The inventory starts closed, with the cursed marker hidden.
        ShowInv.SetActive(false);
        cursed.SetActive(false);
        // -1 means nothing is held and there is no origin slot.
        activeItem = -1;
        itemOnTheMove = -1;
        posiMove = -1;
        int gender = 0;
        // Any gender string other than "Female" uses column 0 of figId.
        if (GlobalData.PLAYER_GENDER == "Female") { gender = 1; }
        figure.spriteId = figId[GlobalData.PLAYER_CLASSNUM, gender];


        // Each entry's array index is its item id. EquipItem's switch, the pools and the prefab
        // paths built from type, rarity and id all depend on this order, so an entry cannot move.
        equip[0] = new Loot("Crude Sword", "Weapon", "C", 1, 100, false, true, false, false, false, false); //0
        equip[1] = new Loot("Crude Bow", "Weapon", "C", 2, 100, false, false, true, false, false, false);// 1
        equip[2] = new Loot("Crude Mace", "Weapon", "C", 3, 100, false, false, false, true, false, false); //2
        equip[3] = new Loot("Crude Staff", "Weapon", "C", 4, 100, false, false, false, false, true, false); //3
        equip[4] = new Loot("Crude Daggers", "Weapon", "C", 5, 100, false, false, false, false, false, true); //4
        //-------------------
        equip[5] = new Loot("Morning Star", "Weapon", "U", 1, 250, false, true, false, true, false, false); //5
        equip[6] = new Loot("Short Bow", "Weapon", "U", 2, 250, false, false, true, false, false, false);// 6
        equip[7] = new Loot("Stiletto", "Weapon", "U", 3, 250, false, true, false, false, false, true); //7
        equip[8] = new Loot("Darts", "Weapon", "U", 4, 250, false, false, false, false, true, false); //8
        equip[9] = new Loot("Sylvian Scimitar", "Weapon", "U", 5, 250, false, false, true, false, false, false); //9
        //------------------
        equip[10] = new Loot("Flame Tongue", "Weapon", "R", 1, 450, true, true, false, false, false, false); //10
        equip[11] = new Loot("Assassin Daggers", "Weapon", "R", 2, 450, true, false, false, false, false, true); //11
        equip[12] = new Loot("Mace of Smiting", "Weapon", "R", 3, 450, true, false, false, true, false, false); //12
        equip[13] = new Loot("OathBlow", "Weapon", "R", 4, 450, true, false, true, false, false, false); //13
        equip[14] = new Loot("Staff of Peace", "Weapon", "R", 5, 450, true, false, false, false, true, false); //14
        equip[15] = new Loot("Staff of transmutation", "Weapon", "R", 6, 450, true, false, false, false, true, false); //15
        equip[16] = new Loot("Venom Daggers", "Weapon", "R", 7, 450, true, false, false, false, false, true); //16

        //------------------

        equip[17] = new Loot("Ecu", "Armor", "C", 1, 100, false, true, false, false, false, false); // 17
        equip[18] = new Loot("Reinforced Leather", "Armor", "C", 2, 100, false, false, true, false, false, true); //18
        equip[19] = new Loot("Fine Robe", "Armor", "C", 3, 100, false, false, false, true, true, false); //19
        equip[20] = new Loot("Bracers", "Armor", "C", 4, 100, false, false, true, false, true, false); //20
        equip[21] = new Loot("Monk Robe", "Armor", "C", 5, 90, false, false, false, true, false, false); //21
        equip[22] = new Loot("Spiked Shield", "Armor", "C", 6, 120, false, true, false, false, false, false); //22
        //------------------
        equip[23] = new Loot("Scale Armor", "Armor", "U", 1, 200, false, true, false, true, false, false); //23
        equip[24] = new Loot("Chain Mail", "Armor", "U", 2, 250, false, false, false, false, false, true); //24
        equip[25] = new Loot("Clouted Leather", "Armor", "U", 3, 200, false, false, true, false, false, false); // 25
        equip[26] = new Loot("Heavy Shield", "Armor", "U", 4, 250, false, true, false, false, false, false); //26
        equip[27] = new Loot("Quilted Robe", "Armor", "U", 5, 300, false, false, false, true, true, false); //27
        equip[28] = new Loot("Bracers of Defense", "Armor", "U", 6, 300, false, false, true, false, true, false); //28
        //------------------
        equip[29] = new Loot("Elven Hide", "Armor", "R", 1, 400, false, false, true, false, false, true); //29
        equip[30] = new Loot("Mithril Chain", "Armor", "R", 2, 500, false, false, false, true, false, true); //30
        equip[31] = new Loot("Bracers of Archery", "Armor", "R", 3, 450, false, false, true, false, false, false); //31
        equip[32] = new Loot("Robe of Magi", "Armor", "R", 4, 450, false, false, false, false, true, false); //32
        equip[33] = new Loot("Winged Shield", "Armor", "R", 5, 500, true, true, false, false, false, false); // 33
        equip[34] = new Loot("Absorbing Shield", "Armor", "R", 6, 400, true, true, false, false, false, false); //34
        //----------------------

        equip[35] = new Loot("Mongol Helmet", "Accessory", "C", 1, 100, false, true, false, false, false, true); // 35
        equip[36] = new Loot("Gold Pouch", "Accessory", "C", 2, 100, false, true, true, true, true, false); // 36
        equip[37] = new Loot("Amulet of Health", "Accessory", "C", 3, 100, false, false, false, true, true, true); // 37
        equip[38] = new Loot("Belt of Strenght", "Accessory", "C", 4, 100, false, true, false, true, false, true); // 38
        equip[39] = new Loot("Skeleton Key", "Accessory", "C", 5, 100, false, true, true, true, true, true); // 39
        equip[40] = new Loot("Sleeping Arrows", "Accessory", "C", 6, 100, true, false, true, false, false, false);// 40
        equip[41] = new Loot("Detecting Eye", "Accessory", "C", 7, 100, true, true, true, true, true, true);// 41
        //----------------------
        equip[42] = new Loot("Kingsguard Helmet", "Accessory", "U", 1, 250, false, true, false, false, false, false); // 42
        equip[43] = new Loot("Belt of Giants", "Accessory", "U", 2, 250, false, true, false, true, false, false); // 43
        equip[44] = new Loot("Amulet of Elements", "Accessory", "U", 3, 250, false, false, true, true, true, false); // 44
        equip[45] = new Loot("Cloak of Elvenkind", "Accessory", "U", 4, 250, false, false, true, false, true, true); // 45
        equip[46] = new Loot("Cloak of Resistance", "Accessory", "U", 5, 250, false, true, true, true, true, true); // 46
        //----------------------
        equip[47] = new Loot("Boots of Travel", "Accessory", "R", 1, 450, true, false, true, true, false, true); // 47
        equip[48] = new Loot("Cloak of Clouds", "Accessory", "R", 2, 450, true, false, true, false, true, false); // 48
        equip[49] = new Loot("Cloak of Fire", "Accessory", "R", 3, 500, false, true, false, true, true, true); // 49
        equip[50] = new Loot("Cloak of Poison", "Accessory", "R", 4, 500, false, true, true, true, true, true); // 50
        equip[51] = new Loot("Poison Arrows", "Accessory", "R", 5, 500, false, false, true, false, false, false); // 51

        //----------------------

        equip[52] = new Loot("Sword +1", "Weapon", "B", 1, 70, false, true, false, false, false, false); // 52
        // Entries 52 to 66 have rarity B. AddShopItem and ReplaceItems load them from the Basic
        // prefab folder, ShowInvInfo uses a Shop prefab for ids of 52 and up, and testUnloked
        // never unlocks them.
        equip[53] = new Loot("Bow +1", "Weapon", "B", 2, 70, false, false, true, false, false, false); // 53
        equip[54] = new Loot("Mace +1", "Weapon", "B", 3, 70, false, false, false, true, false, false); // 54
        equip[55] = new Loot("Staff +1", "Weapon", "B", 4, 70, false, false, false, false, true, false); // 55
        equip[56] = new Loot("Daggers +1", "Weapon", "B", 5, 70, false, false, false, false, false, true); // 56
        //----------------------
        equip[57] = new Loot("Shield +1", "Armor", "B", 1, 70, false, true, false, false, false, false); // 57
        equip[58] = new Loot("Leather +1", "Armor", "B", 2, 70, false, false, true, false, false, false); // 58
        equip[59] = new Loot("Robe +1", "Armor", "B", 3, 70, false, false, false, true, false, false); // 59
        equip[60] = new Loot("Robe +1", "Armor", "B", 4, 70, false, false, false, false, true, false); // 60
        equip[61] = new Loot("Leather +1", "Armor", "B", 5, 70, false, false, false, false, false, true); // 61
        //---------------------
        equip[62] = new Loot("Helmet +1", "Accessory", "B", 1, 70, false, true, false, false, false, false); // 62
        equip[63] = new Loot("Elven Boots", "Accessory", "B", 2, 70, false, false, true, false, false, false); // 63
        equip[64] = new Loot("Divine Cross", "Accessory", "B", 3, 70, false, false, false, true, false, false); // 64
        equip[65] = new Loot("Mana Amulet", "Accessory", "B", 4, 70, false, false, false, false, true, false); // 65
        equip[66] = new Loot("Cloak +1", "Accessory", "B", 5, 70, false, false, false, false, false, true); // 66
        //------------------

        InitClassLoot();


    }
    /// <summary>
    /// Returns the component stored by the most recent Start, or null before any Start has run.
    /// </summary>
    public static InventoryCAMPAIGN Instance
    {
        get { return instance; }
    }

    #endregion
#region MOVE IN AND OUT

    /// <summary>
    /// Opens the inventory by sliding the panel on screen, hiding the regular UI and the shop and
    /// temple panels.
    /// </summary>
    public void MoveOut()
    {
        // Opens when no question is pending. It also opens in shop identify or temple uncurse
        // mode, even if questionAsk is set.
        if (!GlobalData.questionAsk || GameManagerCAMPAIGN.idAtShop || GameManagerCAMPAIGN.UncurseAtTemple)
        {
            UIHOLD.SetActive(false);
            ShopRPG.SetActive(false);
            TempleRPG.SetActive(false);

            // questionAsk stays set while the inventory is open. MoveIn and InventoryCampaignOff
            // clear it.
            GlobalData.questionAsk = true;
            // Finishes any slide still tagged moveINV before the new one starts, so two tweens
            // never drive the panel at once.
            DOTween.Complete("moveINV");
            // Slides to x = -500 in 0.2 seconds, snapping to whole units. MoveIn and
            // InventoryCampaignOff slide it back to x = 123.
            transform.DOLocalMove(new Vector3(-500, -339, 11), 0.2f, true).SetId("moveINV");
            ShowInv.SetActive(true);
            // Shows the shop-priced identify button in place of the normal one.
            if (GameManagerCAMPAIGN.idAtShop)
            {
                IdentifyButton.SetActive(false);
                IdentifyButtonShop.SetActive(true);
            }
            if (GameManagerCAMPAIGN.UncurseAtTemple)
            {
                UncurseButton.SetActive(false);
                UncurseButtonTemple.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Closes the inventory. It does nothing while an item is held, so a held item has to be
    /// dropped or returned first.
    /// </summary>
    public void MoveIn()
    {
        if (itemOnTheMove == -1)
        {
            UIHOLD.SetActive(true);

            // Cleared here, then set again below if a shop or temple panel is brought back.
            GlobalData.questionAsk = false;
            DOTween.Complete("moveINV");
            transform.DOLocalMove(new Vector3(123, -339, 11), 0.2f, true).SetId("moveINV");
            ShowInv.SetActive(false);
            // Ends shop identify mode: clears the flag, shows ShopRPG again and restores the
            // normal identify button.
            if (GameManagerCAMPAIGN.idAtShop)
            {
                GameManagerCAMPAIGN.idAtShop = false;
                ShopRPG.SetActive(true);
                IdentifyButton.SetActive(true);
                IdentifyButtonShop.SetActive(false);
                // The shop panel is open again, so questionAsk stays set, as it was before
                // MoveOut.
                GlobalData.questionAsk = true;
            }
            if (GameManagerCAMPAIGN.UncurseAtTemple)
            {
                GameManagerCAMPAIGN.UncurseAtTemple = false;
                TempleRPG.SetActive(true);
                UncurseButton.SetActive(true);
                UncurseButtonTemple.SetActive(false);
                GlobalData.questionAsk = true;
            }
        }
    }

    #endregion
#region AUTRES

    /// <summary>
    /// Handles a click on slot posiNum (1 to 43). With an empty hand it picks up whatever is in
    /// that slot. With an item held, it returns, equips, moves or swaps the item, depending on the
    /// target slot, the item's type, the class flags and curses.
    /// </summary>
    private void clickPos(int posiNum)
    {
        // Finds the list index of the item at posiNum, or -1 for an empty slot. The first match
        // wins.
        int used = -1;
        for (int i = 0; i < equiped.Count; i++)
        {
            if (equiped[i].position == posiNum) { used = i; break; }
        }

        //si pas d'item dans la main
        if (itemOnTheMove == -1 & !cantTakeAnother)
        {
            // Pick-up: itemOnTheMove takes the index found, which is -1 for an empty slot.
            // Clicking an empty slot with an empty hand therefore only records posiMove.
            itemOnTheMove = used;
            posiMove = posiNum;
            if (used != -1)
            {
                // Tints the held item green while it follows the cursor.
                equiped[used].item.GetComponent<tk2dSprite>().color = new Color(0.57f, 0.93f, 0.36f, 1f);
                // Detached from its slot so MoveToCursor can move it freely. Its position field
                // still holds the origin slot until it is dropped.
                equiped[used].item.transform.parent = null;
                AudioController.Play("Slide");
                equiped[used].item.GetComponent<MoveToCursor>().enabled = true;

            }


        }
        else if (itemOnTheMove == used || itemOnTheMove == -1)
        {
            // Reached when the origin slot is clicked again, or when the hand is empty but
            // cantTakeAnother blocked the pick-up. Only the first case puts an item back.
            if (itemOnTheMove != -1) { ReplaceItem(); }
        }
        else if (used == -1)
        {
            //test si equipable , éviter qu'un item dans l'équip puisse être équiper deux fois

            bool canEquip = false;

            // canEquip reads the class flag that matches PLAYER_CLASSNUM. A class number outside 0
            // to 4 leaves it false.
            switch (GlobalData.PLAYER_CLASSNUM)
            {
                case 0:
                    if (equip[equiped[itemOnTheMove].id].classe0) { canEquip = true; }
                    break;
                case 1:
                    if (equip[equiped[itemOnTheMove].id].classe1) { canEquip = true; }
                    break;
                case 2:
                    if (equip[equiped[itemOnTheMove].id].classe2) { canEquip = true; }
                    break;
                case 3:
                    if (equip[equiped[itemOnTheMove].id].classe3) { canEquip = true; }
                    break;
                case 4:
                    if (equip[equiped[itemOnTheMove].id].classe4) { canEquip = true; }
                    break;

            }






            // & binds tighter than ||, so this test has three alternatives: slot 41 with a weapon,
            // 42 with armor, or 43 with an accessory, each also needing canEquip. An item dropped
            // on the wrong equipment slot fails both this test and the next, so it stays held.
            if (posiNum == 41 & equiped[itemOnTheMove].type == 0 & canEquip || posiNum == 42 & equiped[itemOnTheMove].type == 1 & canEquip || posiNum == 43 & equiped[itemOnTheMove].type == 2 & canEquip) //equip l'objet
            {
                // A cursed item plays the demon laugh. Its stats go through the subtracting branch
                // of EquipItem below.
                bool curs = equiped[itemOnTheMove].cursed;
                if (curs)
                {
                    equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
                    AudioController.Play("RireDemon");
                }


                // Equipping reveals the item. testUnloked reads equiped[itemOnTheMove], so it has
                // to run before itemOnTheMove is reset.
                equiped[itemOnTheMove].identified = true;
                testUnloked();
                equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                // Parented to the equipment slot anchor pos[posiNum - 1] and centred on it.
                equiped[itemOnTheMove].item.transform.parent = pos[posiNum - 1].transform;
                equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                equiped[itemOnTheMove].position = posiNum;
                // Frees the bag slot the item came from and marks the equipment slot as taken.
                occupiedSpace[posiMove - 1] = false;
                occupiedSpace[posiNum - 1] = true;
                AudioController.Play("Slide");
                // A clean item adds its bonuses. A cursed item passes true and gets the
                // subtracting branch, so a cursed tier-2 Crude Sword (case 0, 4 per tier) takes 8
                // off PLAYER_ATTACK_BONUS_EQUIP.
                EquipItem(equiped[itemOnTheMove].id, curs, equiped[itemOnTheMove].tier);
                // Empties the hand. posiMove keeps its old value until the next pick-up overwrites
                // it.
                itemOnTheMove = -1;

            }
            else if (posiNum < 41 && !(posiMove > 40 & equiped[itemOnTheMove].cursed)) //déplace l'objet
            {
                // Moves the item into an empty bag slot. A cursed item taken from an equipment
                // slot fails this test and stays held.
                AudioController.Play("Slide");
                equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                equiped[itemOnTheMove].item.transform.parent = pos[posiNum - 1].transform;
                equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                equiped[itemOnTheMove].position = posiNum;
                // Taking a non-cursed item out of an equipment slot first calls EquipItem with the
                // reversing flag to subtract the stats the item had given. It then clears the
                // matching GlobalData slot and its mini display.
                if (posiMove > 40 & !equiped[itemOnTheMove].cursed)
                {
                    EquipItem(equiped[itemOnTheMove].id, true, equiped[itemOnTheMove].tier);
                    if (posiMove == 41)
                    {
                        // These -1 writes come after EquipItem, because EquipItem sets
                        // weaponEquiped to the item id at its start even when reversing. The mini
                        // display is then removed and the player view refreshed.
                        Destroy(GameObject.Find("miniItemShop1")); GlobalData.weaponEquiped = -1; GlobalData.weaponPower = -1; GameManagerCAMPAIGN.Instance.ShowUpgradePlayer();
                    }
                    else if (posiMove == 42)
                    {
                        Destroy(GameObject.Find("miniItemShop2")); GlobalData.armorEquiped = -1; GlobalData.armorPower = -1; GameManagerCAMPAIGN.Instance.ShowUpgradePlayer();
                    }
                    else if (posiMove == 43)
                    {
                        Destroy(GameObject.Find("miniItemShop3")); GlobalData.accessoryEquiped = -1; GlobalData.accessoryPower = -1; GameManagerCAMPAIGN.Instance.ShowUpgradePlayer();
                    }






                }
                // The hand is emptied before the occupancy flags change. posiMove is still read
                // below.
                itemOnTheMove = -1;

                // An item taken from slot 41, 42 or 43 frees occupiedSpace[40], [41] or [42].
                occupiedSpace[posiMove - 1] = false;
                occupiedSpace[posiNum - 1] = true;

            }
        }
        else if (posiNum == 41 & equiped[itemOnTheMove].type == 0 & !(GlobalData.weaponEquiped == -1) || posiNum == 42 & equiped[itemOnTheMove].type == 1 & !(GlobalData.armorEquiped == -1) || posiNum == 43 & equiped[itemOnTheMove].type == 2 & !(GlobalData.accessoryEquiped == -1))
        {

            // Reached when the target slot holds another item. A swap happens only for the
            // matching equipment slot, and only while its GlobalData record is not -1.
            bool tesclasse = false;

            switch (GlobalData.PLAYER_CLASSNUM)
            {
                case 0:
                    if (equip[equiped[itemOnTheMove].id].classe0) { tesclasse = true; }
                    break;
                case 1:
                    if (equip[equiped[itemOnTheMove].id].classe1) { tesclasse = true; }
                    break;
                case 2:
                    if (equip[equiped[itemOnTheMove].id].classe2) { tesclasse = true; }
                    break;
                case 3:
                    if (equip[equiped[itemOnTheMove].id].classe3) { tesclasse = true; }
                    break;
                case 4:
                    if (equip[equiped[itemOnTheMove].id].classe4) { tesclasse = true; }
                    break;

            }

            if (tesclasse)
            {

                // Finds the occupant of the target slot, and the last match wins. The earlier
                // branches mean used already found an item there.
                int Objettoequip = -1;

                for (int i = 0; i < equiped.Count; i++)
                {
                    if (equiped[i].position == posiNum)
                    {
                        Objettoequip = i;
                    }

                }

                // A cursed occupant cannot be replaced. Nothing happens and the item stays held.
                if (!equiped[Objettoequip].cursed)
                {
                    bool curs = equiped[itemOnTheMove].cursed;
                    if (curs)
                    {
                        equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
                        AudioController.Play("RireDemon");
                    }


                    equiped[itemOnTheMove].identified = true;
                    testUnloked();

                    AudioController.Play("Slide");
                    equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                    equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                    equiped[itemOnTheMove].item.transform.parent = pos[posiNum - 1].transform;
                    equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                    equiped[itemOnTheMove].position = posiNum;


                    // The occupant goes to the held item's origin slot. Both slots stay filled, so
                    // occupiedSpace needs no change.
                    equiped[Objettoequip].item.transform.parent = pos[posiMove - 1].transform;
                    equiped[Objettoequip].item.transform.localPosition = new Vector3(0, 0, 0);
                    equiped[Objettoequip].position = posiMove;

                    // Order matters here. The occupant's bonuses are reversed first and the new
                    // item is applied last, so the slot record in GlobalData ends on the new
                    // item's id.
                    EquipItem(equiped[Objettoequip].id, true, equiped[Objettoequip].tier);

                    // DestroyImmediate removes the old mini display at once, not at the end of the
                    // frame. That happens before the next EquipItem call runs ShowWeapon,
                    // ShowArmor or ShowAccessory.
                    if (equiped[Objettoequip].type == 0) { DestroyImmediate(GameObject.Find("miniItemShop1")); }
                    else if (equiped[Objettoequip].type == 1) { DestroyImmediate(GameObject.Find("miniItemShop2")); }
                    else if (equiped[Objettoequip].type == 2) { DestroyImmediate(GameObject.Find("miniItemShop3")); }




                    EquipItem(equiped[itemOnTheMove].id, curs, equiped[itemOnTheMove].tier);




                    itemOnTheMove = -1;
                }
            }

        }
        else if (posiNum < 41 && posiMove > 40 & equiped[itemOnTheMove].cursed)
        {
            // Reached when the target bag slot holds another item and the held item is cursed gear
            // taken from an equipment slot.
            AudioController.Play("NotGood");
        }
        else
        {
            // Every other drop is refused, for example a clean item onto a bag slot that holds a
            // different item. Bag items never swap.
            AudioController.Play("NotGood");
        }
    }

    /// <summary>
    /// Puts a looted item into the first free bag slot. typeItem 24 is equipment, with numItem a
    /// catalogue id; 25 is a potion and 26 a scroll, with numItem starting at 1. A free slot must
    /// exist, because with all 40 taken posLibre stays 0 and pos[posLibre - 1] reads index -1.
    /// </summary>
    public void AddItem(int typeItem, int numItem)
    {
        // Refreshes the player stats before the item is added.
        UIManagerCAMPAIGN.Instance.UpdatePlayerStats();


        int posLibre = 0;

        // Takes the lowest free bag slot and marks it at once. Slot index i becomes position i +
        // 1.
        for (int i = 0; i < 40; i++)
        {
            if (!occupiedSpace[i])
            {
                posLibre = i + 1; occupiedSpace[i] = true; break;
            }
        }

        GameObject toload;

        //DECIDE DU TIER DE L ITEM SUIVANT LE NIVEAU DE MADNESS (1 - 4) ---> ACCESSOIRE AMELIORE APRES

        int tierPoss = GlobalData.DUNGEON_MINIZONE;

        // The tier follows DUNGEON_MINIZONE, capped at 4: minizone 6 gives tier 4 and minizone 2
        // gives tier 2.
        if (tierPoss > 4) { tierPoss = 4; }

        // Equipment drops arrive unidentified and may be cursed.
        if (typeItem == 24)
        {
            //Objet equipable

            //check si item load est cursed ou pas
            bool cland = false;
            // Range(0, 11) on integers returns 0 to 10, and 0 to 3 count as cursed, so 4 drops in
            // 11 are cursed.
            int chancecland = UnityEngine.Random.Range(0, 11);
            if (chancecland <= 3)
            {
                cland = true;
            }


            // Only the three catalogue type strings are handled. Each gets its Looted type code: 0
            // weapon, 1 armor, 2 accessory.
            if (equip[numItem].type == "Weapon")
            {

                // The prefab path is Tier + tier + /Drop + catalogue type + rarity + id. The tier
                // picks the folder and the catalogue fields pick the prefab.
                toload = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + tierPoss + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject;
                toload.transform.parent = pos[posLibre - 1].transform;
                // The arguments follow the field order that ConvertInventoryToText writes: type
                // code, catalogue id, tier, cursed, identified (false), position, charge (3), then
                // the object.
                equiped.Add(new Looted(0, numItem, tierPoss, cland, false, posLibre, 3, toload));
            }
            else if (equip[numItem].type == "Armor")
            {

                toload = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + tierPoss + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject;
                toload.transform.parent = pos[posLibre - 1].transform;
                equiped.Add(new Looted(1, numItem, tierPoss, cland, false, posLibre, 3, toload));
            }
            else if (equip[numItem].type == "Accessory")
            {

                toload = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + tierPoss + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject;
                toload.transform.parent = pos[posLibre - 1].transform;
                equiped.Add(new Looted(2, numItem, tierPoss, cland, false, posLibre, 3, toload));
            }


        }
        else if (typeItem == 25)
        {
            //potion

            bool testpotion = false;
            // A potion kind already known in KnownPotionsCampaign (index numItem - 1) arrives
            // identified with its own prefab. An unknown kind shows the generic DropPotion0.
            if (GlobalData.KnownPotionsCampaign[numItem - 1]) { toload = Instantiate(Resources.Load("Prefabs/DropInBag/DropPotion" + (numItem)) as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject; testpotion = true; }
            else { toload = Instantiate(Resources.Load("Prefabs/DropInBag/DropPotion0") as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject; }
            toload.transform.parent = pos[posLibre - 1].transform;

            // Potions take DUNGEON_BASEZONE as their tier, are never cursed and carry 1 in the
            // charge field.
            equiped.Add(new Looted(3, numItem, GlobalData.DUNGEON_BASEZONE, false, testpotion, posLibre, 1, toload));
        }
        else if (typeItem == 26)
        {
            //scroll

            bool testscroll = false;
            if (GlobalData.KnownScrollsCampaign[numItem - 1]) { toload = Instantiate(Resources.Load("Prefabs/DropInBag/DropScroll" + (numItem)) as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject; testscroll = true; }
            else { toload = Instantiate(Resources.Load("Prefabs/DropInBag/DropScroll0") as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject; }
            toload.transform.parent = pos[posLibre - 1].transform;
            equiped.Add(new Looted(4, numItem, GlobalData.DUNGEON_BASEZONE, false, testscroll, posLibre, 1, toload));
        }


        //VERIFIE SI L inventaire est rempli
        bool inventaireRempli = true;
        // Sets InventoryFull when no bag slot is free. This method never clears the flag; GoSell
        // and UseItem do.
        for (int i = 0; i < 40; i++)
        {
            if (!occupiedSpace[i])
            {
                inventaireRempli = false;
            }
        }

        if (inventaireRempli)
        {
            GlobalData.InventoryFull = true;
        }

    }

    /// <summary>
    /// Adds a bought item, already identified and never cursed. It goes straight into its equipment
    /// slot when that slot's GlobalData record is -1, and otherwise into the first free bag slot.
    /// No EquipItem call is made here.
    /// </summary>
    public void AddShopItem(int numItem)
    {
        UIManagerCAMPAIGN.Instance.UpdatePlayerStats();

        int posLibre = 0;



        GameObject toload;


        if (equip[numItem].type == "Weapon")
        {
            // An empty weapon slot takes the item and records it in weaponEquiped. In this method
            // occupiedSpace is only marked for bag slots.
            if (GlobalData.weaponEquiped == -1)
            {
                posLibre = 41;
                GlobalData.weaponEquiped = numItem;
            }
            else
            {

                for (int i = 0; i < 40; i++)
                {

                    if (!occupiedSpace[i])
                    {
                        posLibre = i + 1; occupiedSpace[i] = true; break;
                    }
                }
            }

            // Basic (rarity B) gear uses a class-specific prefab named item + PLAYER_CLASS + slot
            // digit: 1 for weapons, 2 for armor, 3 for accessories. ReplaceItems builds the same
            // name from type + 1.
            if (equip[numItem].rarity == "B")
            {
                toload = Instantiate(Resources.Load("Prefabs/DropInBag/Basic/item" + GlobalData.PLAYER_CLASS + "1") as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject;
                toload.transform.parent = pos[posLibre - 1].transform;
                equiped.Add(new Looted(0, numItem, GlobalData.DUNGEON_BASEZONE, false, true, posLibre, 3, toload));
            }
            else
            {
                // Other rarities load from the folder for DUNGEON_BASEZONE, which is used here
                // without the cap of 4 that AddItem puts on DUNGEON_MINIZONE.
                toload = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + GlobalData.DUNGEON_BASEZONE + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject;
                toload.transform.parent = pos[posLibre - 1].transform;
                equiped.Add(new Looted(0, numItem, GlobalData.DUNGEON_BASEZONE, false, true, posLibre, 3, toload));
            }


        }

        // These are separate if statements, but each catalogue type string matches only one of
        // them.
        if (equip[numItem].type == "Armor")
        {
            if (GlobalData.armorEquiped == -1)
            {
                posLibre = 42;
                GlobalData.armorEquiped = numItem;
            }
            else
            {

                for (int i = 0; i < 40; i++)
                {

                    if (!occupiedSpace[i])
                    {
                        posLibre = i + 1; occupiedSpace[i] = true; break;
                    }
                }
            }
            // This sets armorEquiped to the bought item only when it went into the armor slot.
            if (posLibre == 42) { GlobalData.armorEquiped = numItem; }

            if (equip[numItem].rarity == "B")
            {
                toload = Instantiate(Resources.Load("Prefabs/DropInBag/Basic/item" + GlobalData.PLAYER_CLASS + "2") as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject;
                toload.transform.parent = pos[posLibre - 1].transform;
                equiped.Add(new Looted(1, numItem, GlobalData.DUNGEON_BASEZONE, false, true, posLibre, 3, toload));
            }
            else
            {
                toload = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + GlobalData.DUNGEON_BASEZONE + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject;
                toload.transform.parent = pos[posLibre - 1].transform;
                equiped.Add(new Looted(1, numItem, GlobalData.DUNGEON_BASEZONE, false, true, posLibre, 3, toload));
            }
        }

        if (equip[numItem].type == "Accessory")
        {
            if (GlobalData.accessoryEquiped == -1)
            {
                posLibre = 43;
                GlobalData.accessoryEquiped = numItem;
            }
            else
            {

                for (int i = 0; i < 40; i++)
                {
                    if (!occupiedSpace[i])
                    {
                        posLibre = i + 1; occupiedSpace[i] = true; break;

                    }
                }
            }
            if (posLibre == 43) { GlobalData.accessoryEquiped = numItem; }

            if (equip[numItem].rarity == "B")
            {
                toload = Instantiate(Resources.Load("Prefabs/DropInBag/Basic/item" + GlobalData.PLAYER_CLASS + "3") as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject;
                toload.transform.parent = pos[posLibre - 1].transform;
                equiped.Add(new Looted(2, numItem, GlobalData.DUNGEON_BASEZONE, false, true, posLibre, 3, toload));
            }
            else
            {
                toload = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + GlobalData.DUNGEON_BASEZONE + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[posLibre - 1].transform.position, transform.rotation) as GameObject;
                toload.transform.parent = pos[posLibre - 1].transform;
                equiped.Add(new Looted(2, numItem, GlobalData.DUNGEON_BASEZONE, false, true, posLibre, 3, toload));
            }
        }


        //VERIFIE SI L inventaire est rempli
        bool inventaireRempli = true;
        // The same full-bag check as in AddItem. An item placed in an equipment slot does not
        // change the result.
        for (int i = 0; i < 40; i++)
        {
            if (!occupiedSpace[i])
            {
                inventaireRempli = false;
            }
        }

        if (inventaireRempli)
        {
            GlobalData.InventoryFull = true;
        }
    }

    /// <summary>
    /// Applies or reverses one catalogue item's effect on GlobalData. With cursed false it adds the
    /// tier-scaled bonuses, records the item in its slot and calls the matching UIManagerCAMPAIGN
    /// Show method. With cursed true it subtracts the same amounts. clickPos, UseItem, GoUncurse
    /// and GoSell chain calls of both kinds, so the paired amounts in each case keep the totals
    /// balanced.
    /// </summary>
    public void EquipItem(int numItem, bool cursed, int tier)
    {
        // t scales the per-tier bonuses: a tier-3 item worth 5 per tier moves its stat by 15.
        int t = tier;
        // The UnEquip sound plays on every reversing call, including when a cursed item is put on.
        if (cursed)
        {
            AudioController.Play("UnEquip");
        }
        else
        {
            AudioController.Play("Equip");
        }
        //EQUIP ITEM

        if (equip[numItem].type == "Weapon")
        {
            // Runs for both flag values: the slot record takes numItem and the slot's power icon
            // is hidden. Callers that remove an item therefore set the record to -1 after this
            // call.
            GlobalData.weaponEquiped = numItem;
            miniPower[0].SetActive(false);
        }
        else if (equip[numItem].type == "Armor")
        {
            GlobalData.armorEquiped = numItem;
            miniPower[1].SetActive(false);
        }
        if (equip[numItem].type == "Accessory")
        {
            GlobalData.accessoryEquiped = numItem;
            miniPower[2].SetActive(false);
        }

        // Each id from 0 to 66 has its own case.
        switch (numItem)
        {
            //weapons
            case 0:
                // For a tier-2 Crude Sword, equipping adds 8 to PLAYER_ATTACK_BONUS_EQUIP and
                // removing subtracts 8. Only the adding branch resets weaponPower to -1 and calls
                // ShowWeapon.
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 1:
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();

                }

                break;
            case 2:
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 3:
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 4:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 5:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 8 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 8 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 6:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 9 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 9 * t;
                    // Equipping case 6 also sets this class's entry in LevelData.playerRange to 1.
                    LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 7:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 8 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 8 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 8:

                // Case 8 writes PLAYER_DAMAGES_TYPE 0 on equip and 1 on removal. Case 10 does the
                // opposite: 1 on equip and 0 on removal.
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 8 * t; GlobalData.PLAYER_DAMAGES_TYPE = 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 8 * t;
                    GlobalData.PLAYER_DAMAGES_TYPE = 0;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 9:

                // Case 9 sets the class range to 0 when equipped and back to 1 when removed.
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * t; LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * t;
                    LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = 0; UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 10:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * t; GlobalData.PLAYER_DAMAGES_TYPE = 0; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); miniPower[0].SetActive(false); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    // Power weapons 10 to 15 store a per-item code in weaponPower, where the plain
                    // weapons store -1. The icon shows only once weaponCharge has reached 3, but
                    // its texture is set either way.
                    GlobalData.weaponPower = 16;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * t;
                    GlobalData.PLAYER_DAMAGES_TYPE = 1;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].renderer.material.mainTexture = miniPowerTextures[0];
                }

                break;
            case 11:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); miniPower[0].SetActive(false); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = 20;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].renderer.material.mainTexture = miniPowerTextures[1];
                }

                break;
            case 12:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); miniPower[0].SetActive(false); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -2;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();

                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].renderer.material.mainTexture = miniPowerTextures[2];
                }

                break;
            case 13:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); miniPower[0].SetActive(false); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = 9;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].renderer.material.mainTexture = miniPowerTextures[3];
                }

                break;
            case 14:
                //peace
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); miniPower[0].SetActive(false); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = 14;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].renderer.material.mainTexture = miniPowerTextures[4];
                }

                break;
            case 15:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); miniPower[0].SetActive(false); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = 12;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].renderer.material.mainTexture = miniPowerTextures[5];
                }

                break;
            case 16:

                if (cursed)
                {
                    // Removal subtracts the poison bonus stored at equip time and then zeroes it,
                    // so it takes back exactly what was added, whatever tier is passed.
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * t;
                    GlobalData.thiefPoison -= GlobalData.PLAYER_ATTACK_BONUS_POISON;
                    GlobalData.PLAYER_ATTACK_BONUS_POISON = 0;
                    poisonTXT.text = "+" + GlobalData.thiefPoison;
                    poisonTXT.Commit();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();


                }
                else
                {

                    // Unlike the other weapons, this branch does not write weaponEquiped. Only the
                    // type check at the top of EquipItem sets weaponEquiped.
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * t;
                    // For example, tier 3 stores 6 in PLAYER_ATTACK_BONUS_POISON and adds 6 to
                    // thiefPoison.
                    GlobalData.PLAYER_ATTACK_BONUS_POISON = 2 * t;
                    GlobalData.thiefPoison += GlobalData.PLAYER_ATTACK_BONUS_POISON;
                    poisonTXT.text = "+" + GlobalData.thiefPoison;
                    poisonTXT.Commit();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;







            //armors

            case 17:

                // Armors work on PLAYER_DEFENSE_BONUS_EQUIP the way weapons work on attack. Case
                // 17 gives 3 per tier, so 12 at tier 4.
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 3 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 3 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 18:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 19:

                // Removal lowers current and maximum mana by the same amount and floors current
                // mana at 0. Maximum mana has no floor.
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t; GlobalData.PLAYER_MANA -= 5 * t; GlobalData.PLAYER_MANAMAX -= 5 * t; if (GlobalData.PLAYER_MANA < 0) { GlobalData.PLAYER_MANA = 0; } UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    GlobalData.PLAYER_MANA += 5 * t;
                    GlobalData.PLAYER_MANAMAX += 5 * t;
                    
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }


                break;
            case 20:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t; GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 1 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 1* t;
                    
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 21:
                // Piety gains 10 per tier, capped at 999, and loses that much on removal, floored
                // at 0. At piety 995 a tier-2 robe brings it to 999, and removing the robe brings
                // it to 979.
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t; GlobalData.PLAYER_PIETY -= 10 * t; if (GlobalData.PLAYER_PIETY < 0) { GlobalData.PLAYER_PIETY = 0; } UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    GlobalData.PLAYER_PIETY += 10 * t; if (GlobalData.PLAYER_PIETY > 999) { GlobalData.PLAYER_PIETY = 999; }
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                // Benediction plays after both branches of case 21, on equip and on removal.
                AudioController.Play("Benediction");
                break;
            case 22:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t; GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 1 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 1 * t; 
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 23:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 5 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 5 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }



                break;
            case 24:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 5 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 5 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 25:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 4 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 4 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 26:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 6 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 6 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 27:
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 4 * t; GlobalData.PLAYER_MANAMAX -= 8 * t; GlobalData.PLAYER_MANA -= 8 * t; if (GlobalData.PLAYER_MANA < 0) { GlobalData.PLAYER_MANA = 0; } UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 4 * t;
                    GlobalData.PLAYER_MANA += 8* t;
                    GlobalData.PLAYER_MANAMAX += 8 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 28:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 4 * t;
                    // Life and maximum life move together by 10 per tier. On removal only current
                    // life is floored at 0.
                    GlobalData.PLAYER_LIFEMAX -= 10 * t;
                    GlobalData.PLAYER_LIFE -= 10 * t;
                    if (GlobalData.PLAYER_LIFE < 0) { GlobalData.PLAYER_LIFE = 0; }
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 4 * t;
                    GlobalData.PLAYER_LIFE += 10 * t;
                    GlobalData.PLAYER_LIFEMAX += 10 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 29:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 5 * t;
                    GlobalData.PLAYER_LIFEMAX -= 15 * t;
                    GlobalData.PLAYER_LIFE -= 15 * t;
                    if (GlobalData.PLAYER_LIFE < 0) { GlobalData.PLAYER_LIFE = 0; }
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 5 * t;
                    GlobalData.PLAYER_LIFE += 15 * t;
                    GlobalData.PLAYER_LIFEMAX += 15 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 30:

                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 6 * t;
                    GlobalData.PLAYER_LIFEMAX -= 18 * t;
                    GlobalData.PLAYER_LIFE -= 18 * t;
                    if (GlobalData.PLAYER_LIFE < 0) { GlobalData.PLAYER_LIFE = 0; }
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 6 * t;
                    GlobalData.PLAYER_LIFE += 18 * t;
                    GlobalData.PLAYER_LIFEMAX += 18 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 31:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 5 * t; GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 2 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 5 * t;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 2 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 32:
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 5 * t; GlobalData.PLAYER_MANAMAX -= 12 * t; GlobalData.PLAYER_MANA -= 12 * t; if (GlobalData.PLAYER_MANA < 0) { GlobalData.PLAYER_MANA = 0; } UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 5 * t;
                    GlobalData.PLAYER_MANA += 12 * t;
                    GlobalData.PLAYER_MANAMAX += 12 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 33:
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 7 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); miniPower[1].SetActive(false); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    // Armors 33 and 34 are the armor power items. armorPower gets a per-item code,
                    // and the icon appears once armorCharge reaches 3.
                    GlobalData.armorPower = 17;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 7 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    if (GlobalData.armorCharge >= 3)
                    {
                        miniPower[1].SetActive(true);
                    }
                    miniPower[1].renderer.material.mainTexture = miniPowerTextures[6];
                }

                break;
            //miroir
            case 34:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 7 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); miniPower[1].SetActive(false); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -2;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 7 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    if (GlobalData.armorCharge >= 3)
                    {
                        miniPower[1].SetActive(true);
                    }
                    // Item 34 uses texture 2, the same icon as weapon 12.
                    miniPower[1].renderer.material.mainTexture = miniPowerTextures[2];
                }

                break;



            //accessories

            case 35:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 36:

                if (cursed)
                {
                    // Items 36, 39, 41, 49, 50 and 51 switch a GlobalData flag on when equipped
                    // and off when reversed. A cursed one put on therefore leaves its flag off.
                    GlobalData.GOLDPOUCH = false;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.GOLDPOUCH = true;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 37:

                if (cursed)
                {
                    GlobalData.PLAYER_LIFEMAX -= 15 * t;
                    GlobalData.PLAYER_LIFE -= 15 * t;
                    if (GlobalData.PLAYER_LIFE < 0) { GlobalData.PLAYER_LIFE = 0; }
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_LIFE += 15 * t;
                    GlobalData.PLAYER_LIFEMAX += 15 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 38:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 2 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 2 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 39:
                if (cursed)
                {
                    GlobalData.allDOORS = false;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();

                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.allDOORS = true;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 40:

                if (cursed)
                {
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    miniPower[2].SetActive(false);

                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = 1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    // Item 40 changes no stat. It only sets accessoryPower to 1 and shows its icon
                    // when accessoryCharge is 3 or more.
                    if (GlobalData.accessoryCharge >= 3)
                    {
                        miniPower[2].SetActive(true);
                    }
                    miniPower[2].renderer.material.mainTexture = miniPowerTextures[7];
                }


                break;
            case 41:

                if (cursed)
                {
                    GlobalData.seeTRAPS = false;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    // Unlike the other reversing branches, this one clears accessoryEquiped
                    // itself.
                    GlobalData.accessoryEquiped = -1;
                    // Trap display is refreshed after either branch, so it follows the new
                    // seeTRAPS value.
                    GameManagerCAMPAIGN.Instance.ShowAllTraps();

                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.seeTRAPS = true;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    GameManagerCAMPAIGN.Instance.ShowAllTraps();

                }

                break;
            case 42:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 3 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 3 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 43:

                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 44:

                // Removal subtracts 6 × tier from vsELEMENTS, so a clean amulet returns it to 0.
                if (cursed) { GlobalData.vsELEMENTS -= 6 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    // This is a plain assignment: equipping replaces any current vsELEMENTS value
                    // with 6 per tier, which is 12 at tier 2.
                    GlobalData.vsELEMENTS = 6 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }


                break;
            case 45:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 1 * t; GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 2 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 1 * t;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 2 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 46:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t;
                    GlobalData.PLAYER_LIFEMAX -= 10 * t;
                    GlobalData.PLAYER_LIFE -= 10 * t;
                    if (GlobalData.PLAYER_LIFE < 0) { GlobalData.PLAYER_LIFE = 0; }
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    GlobalData.PLAYER_LIFE += 10 * t;
                    GlobalData.PLAYER_LIFEMAX += 10 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 47:

                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    miniPower[2].SetActive(false);
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = 17;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    if (GlobalData.accessoryCharge >= 3)
                    {
                        miniPower[2].SetActive(true);
                    }
                    miniPower[2].renderer.material.mainTexture = miniPowerTextures[6];
                }

                break;
            case 48:
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); miniPower[2].SetActive(false); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = 19;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                    if (GlobalData.accessoryCharge >= 3)
                    {
                        miniPower[2].SetActive(true);
                    }
                    miniPower[2].renderer.material.mainTexture = miniPowerTextures[8];
                }

                break;
            case 49:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); GlobalData.FIRERESIST = false; }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    GlobalData.FIRERESIST = true;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 50:
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); GlobalData.CLOAKvsPOISON = false; }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    GlobalData.CLOAKvsPOISON = true;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 51:

                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * t; GlobalData.usePOISON = false; ShowPoisonUse.SetActive(false); UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * t;
                    GlobalData.usePOISON = true;
                    ShowPoisonUse.SetActive(true);



                    // Poison damage comes from LevelData tables. The level is rebased by 20 per
                    // zone, and the index is shifted by 3 per zone, minus 1 for the 0-based array.
                    // At zone 2 and level 25 this reads DamagePoison[rapportLevel[5] + 2].
                    GlobalData.thiefPoison = LevelData.DamagePoison[LevelData.rapportLevel[GlobalData.PLAYER_LEVEL - (GlobalData.DUNGEON_ZONE - 1) * 20] + 3 * (GlobalData.DUNGEON_ZONE - 1) - 1];
                    poisonTXT.text = "+" + GlobalData.thiefPoison;
                    poisonTXT.Commit();

                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;


            case 52:
                //Sword + 1 , weapons " weakness " / + 1 puissance
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    // Basic gear adds a flat 1 to PLAYER_ATTACK_BONUS, not a tier-scaled equip
                    // bonus, so tier has no effect for ids 52 to 56. TakeAttackBoost runs only
                    // when equipping.
                    GlobalData.PLAYER_ATTACK_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeAttackBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 53:
                //Bow + 1
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeAttackBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 54:
                //mace + 1
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeAttackBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 55:
                //Staff + 1
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeAttackBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 56:
                //Dagger + 1
                if (cursed) { GlobalData.PLAYER_ATTACK_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeAttackBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 57:
                //Shield + 1 ; "weakness" armors / + 1 bouclier
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    // The basic armors and ids 62 and 66 work the same way, with a flat 1 on
                    // PLAYER_DEFENSE_BONUS and TakeDefenseBoost.
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeDefenseBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 58:
                //Leather + 1 ; armor
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeDefenseBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 59:
                //Robe + 1 ; armor
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeDefenseBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 60:
                //Robe + 1 ; armor
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeDefenseBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 61:
                //leather + 1 ; armor
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                     GlobalData.armorEquiped = numItem;
                     GlobalData.armorPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowArmor(numItem, tier);
                     GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeDefenseBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 62:
                //+1 Helmet
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeDefenseBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 63:
                //elven boots
                if (cursed) { GlobalData.MOB_ATTACK_MALUS = 0; GlobalData.BonusEvasion = false; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    // Equipping sets MOB_ATTACK_MALUS to 1 and turns on BonusEvasion. Removal sets
                    // the malus to 0 instead of subtracting.
                    GlobalData.MOB_ATTACK_MALUS = 1; GlobalData.BonusEvasion = true;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
            case 64:
                //divine cross

                if (cursed) { GlobalData.BonusRestoreLife = false; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    // Only the BonusRestoreLife flag changes, with no tier-scaled stat.
                    GlobalData.BonusRestoreLife = true;
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }
                break;
            case 65:
                //Mana AMulet
                if (cursed)
                {
                    GlobalData.BonusMana = false;
                    // ManaBonus is a percentage shared with other sources. The product is divided
                    // as integers before CeilToInt, so it rounds down. For example, mana 55 with
                    // ManaBonus 20 gives 1100 / 100 = 11. On removal both gains are worked back
                    // from the current mana and subtracted before the bonus is lowered; a cursed
                    // amulet put on leaves the bonus below 0, which takes its share off.
                    GlobalData.PLAYER_MANAMAX -= Mathf.CeilToInt((GlobalData.PLAYER_MANA * GlobalData.ManaBonus) / 100);
                    GlobalData.PLAYER_MANA -= Mathf.CeilToInt((GlobalData.PLAYER_MANA * GlobalData.ManaBonus) / (100 + GlobalData.ManaBonus));
                    GlobalData.ManaBonus -= 20;
                    if (GlobalData.ManaBonus < 0)
                    {
                        GlobalData.PLAYER_MANA += Mathf.CeilToInt((GlobalData.PLAYER_MANA * GlobalData.ManaBonus) / 100);
                        GlobalData.PLAYER_MANAMAX += Mathf.CeilToInt((GlobalData.PLAYER_MANA * GlobalData.ManaBonus) / 100);
                    }
                    if (GlobalData.PLAYER_MANA < 0) { GlobalData.PLAYER_MANA = 0; }
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.BonusMana = true;
                    // ManaBonus rises by 20 before the gain is worked out. At mana 50 and
                    // ManaBonus 0, mana grows by 50 × 20 / 100 = 10 to reach 60. Maximum mana then
                    // grows by 60 × 20 / 100 = 12, using the raised mana.
                    GlobalData.ManaBonus += 20;
                    GlobalData.PLAYER_MANA += Mathf.CeilToInt((GlobalData.PLAYER_MANA * GlobalData.ManaBonus) / 100);
                    GlobalData.PLAYER_MANAMAX += Mathf.CeilToInt((GlobalData.PLAYER_MANA * GlobalData.ManaBonus) / 100);
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }
                break;
            case 66:
                //Clock+1
                if (cursed) { GlobalData.PLAYER_DEFENSE_BONUS -= 1; UIManagerCAMPAIGN.Instance.UpdatePlayerStats(); }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerCAMPAIGN.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerCAMPAIGN.Instance.TakeDefenseBoost();
                    UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                }

                break;
        }

                    // Runs after every call, whatever the case or flag.
                    GameManagerCAMPAIGN.Instance.ShowUpgradePlayer();

    }

    /// <summary>
    /// Builds the info panel for the hovered slot. itemdetect has the form "inv-N", where N is the
    /// slot number. The panel prefab depends on the item kind, on whether it is identified and, for
    /// identified gear, on its tier.
    /// </summary>
    public void ShowInvInfo(string itemdetect)
    {
        // A repeat hover over the same slot returns at once. Callers reset detectedBefore to force
        // a rebuild.
        if (detectedBefore != itemdetect)
        {
            cursed.SetActive(false);
            int found = -1;
            // Drops the four-character prefix, so "inv-12" gives slot 12. The text after those
            // four characters must be a whole number for int.Parse.
            int q = int.Parse(itemdetect.Substring(4));
            // The previous panel is removed before the lookup, so hovering an empty slot leaves no
            // panel on screen.
            Destroy(detectedStuff);
            // Searches the whole list, and the last entry at slot q wins.
            for (int i = 0; i < equiped.Count; i++)
            {
                if (equiped[i].position == q)
                {
                    found = i;
                }
            }
            if (found != -1)
            {
                // Types 0 to 2 are gear, 3 is potions and 4 is scrolls.
                if (equiped[found].type <= 2)
                {
                    //equip
                    if (equiped[found].id < 52)
                    {

                        if (!equiped[found].identified)
                        {
                            // Unidentified gear shows the Unknown variant of its catalogue prefab,
                            // with no tier and no curse marker.
                            detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/Unknown/ItemSelected" + equip[equiped[found].id].type + equip[equiped[found].id].rarity + equip[equiped[found].id].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                            detectedBefore = itemdetect;
                            detectedStuff.transform.parent = posInfo.transform;
                            tk2dTextMesh txtlinfo = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
                            txtlinfo.font = bigOne;
                            txtlinfo.transform.localPosition = new Vector3(40f, 59f, -1f);
                            txtlinfo.anchor = TextAnchor.MiddleCenter;

                        }
                        else
                        {


                            // Identified gear loads from the folder for the item's own tier.
                            detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/Tier" + equiped[found].tier + "/ItemSelected" + equip[equiped[found].id].type + equip[equiped[found].id].rarity + equip[equiped[found].id].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                            detectedBefore = itemdetect;
                            detectedStuff.transform.parent = posInfo.transform;
                            // A cursed, identified item turns the panel red and shows the cursed
                            // marker.
                            if (equiped[found].cursed)
                            {
                                detectedStuff.GetComponent<tk2dSprite>().color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
                                cursed.SetActive(true);
                            }

                            tk2dTextMesh txtlinfo = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
                            txtlinfo.font = bigOne;
                            txtlinfo.transform.localPosition = new Vector3(40f, 59f, -1f);
                            txtlinfo.anchor = TextAnchor.MiddleCenter;

                        }
                    }
                    else
                    {

                        // Basic gear (ids 52 and up) uses its shop prefab and skips the name text
                        // adjustments.
                        detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/Shop" + equip[equiped[found].id].type + "B" + equip[equiped[found].id].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                        detectedBefore = itemdetect;
                        detectedStuff.transform.parent = posInfo.transform;


                    }
                }
                else if (equiped[found].type == 3)
                {
                    //potion
                    if (!equiped[found].identified)
                    {
                        // Unknown potions share the Potion0 panel. Known potions use the panel
                        // numbered by potion id.
                        detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootPotion0") as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                        detectedBefore = itemdetect;
                        detectedStuff.transform.parent = posInfo.transform;
                        tk2dTextMesh txtlinfo = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
                        txtlinfo.font = bigOne;
                        txtlinfo.transform.localPosition = new Vector3(40f, 59f, -1f);
                        txtlinfo.anchor = TextAnchor.MiddleCenter;

                    }
                    else
                    {
                        detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootPotion" + equiped[found].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                        detectedBefore = itemdetect;
                        detectedStuff.transform.parent = posInfo.transform;
                        tk2dTextMesh txtlinfo = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
                        txtlinfo.font = bigOne;
                        txtlinfo.transform.localPosition = new Vector3(46f, 59f, -1f);
                        txtlinfo.anchor = TextAnchor.MiddleCenter;



                    }
                }
                else if (equiped[found].type == 4)
                {
                    //scroll
                    if (!equiped[found].identified)
                    {
                        detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootScroll0") as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                        detectedBefore = itemdetect;
                        detectedStuff.transform.parent = posInfo.transform;
                        tk2dTextMesh txtlinfo = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
                        txtlinfo.font = bigOne;
                        txtlinfo.transform.localPosition = new Vector3(46f, 59f, -1f);
                        txtlinfo.anchor = TextAnchor.MiddleCenter;

                    }
                    else
                    {
                        detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootScroll" + equiped[found].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                        detectedBefore = itemdetect;
                        detectedStuff.transform.parent = posInfo.transform;
                        tk2dTextMesh txtlinfo = detectedStuff.transform.FindChild("TxtItemName").GetComponent<tk2dTextMesh>();
                        txtlinfo.font = bigOne;
                        txtlinfo.transform.localPosition = new Vector3(46f, 59f, -1f);
                        txtlinfo.anchor = TextAnchor.MiddleCenter;

                    }
                }

            }
            else
            {
                // Stored for an empty slot. No "inv-N" key equals it, so the next hover always
                // rebuilds.
                detectedBefore = "nada";
            }
        }
    }

    /// <summary>
    /// Puts the held item back in its origin slot posiMove and empties the hand. Potions and
    /// scrolls are rebuilt from their prefabs, so a kind identified while held shows its own sprite
    /// instead of the generic one.
    /// </summary>
    private void ReplaceItem()
    {
        AudioController.Play("Slide");
        equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
        // Parenting it back under pos[posiMove - 1] and zeroing its local position snaps it into
        // the slot.
        equiped[itemOnTheMove].item.transform.parent = pos[posiMove - 1].transform;
        equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
        equiped[itemOnTheMove].position = posiMove;

        // The old object is destroyed and a new one is spawned at the slot: DropPotionN when
        // identified, DropPotion0 otherwise.
        if (equiped[itemOnTheMove].type == 3)
        {
            Destroy(equiped[itemOnTheMove].item);
            if (equiped[itemOnTheMove].identified)
            {
                equiped[itemOnTheMove].item = Instantiate(Resources.Load("Prefabs/DropInBag/DropPotion" + equiped[itemOnTheMove].id) as GameObject, pos[equiped[itemOnTheMove].position - 1].transform.position, transform.rotation) as GameObject;
            }
            else
            {
                equiped[itemOnTheMove].item = Instantiate(Resources.Load("Prefabs/DropInBag/DropPotion0") as GameObject, pos[equiped[itemOnTheMove].position - 1].transform.position, transform.rotation) as GameObject;
            }
            equiped[itemOnTheMove].item.transform.parent = pos[posiMove - 1].transform;
        }
        if (equiped[itemOnTheMove].type == 4)
        {
            Destroy(equiped[itemOnTheMove].item);
            if (equiped[itemOnTheMove].identified)
            {
                equiped[itemOnTheMove].item = Instantiate(Resources.Load("Prefabs/DropInBag/DropScroll" + equiped[itemOnTheMove].id) as GameObject, pos[equiped[itemOnTheMove].position - 1].transform.position, transform.rotation) as GameObject;
            }
            else
            {
                equiped[itemOnTheMove].item = Instantiate(Resources.Load("Prefabs/DropInBag/DropScroll0") as GameObject, pos[equiped[itemOnTheMove].position - 1].transform.position, transform.rotation) as GameObject;
            }
            equiped[itemOnTheMove].item.transform.parent = pos[posiMove - 1].transform;
        }

        // Both are reset so that no action treats the returned item as still held.
        posiMove = -1;
        itemOnTheMove = -1;
    }

    /// <summary>
    /// Identifies the held bag item for 50 gold, then returns it to its slot. It needs an item
    /// held, not yet identified, taken from a bag slot (posiMove below 41), and at least 50 gold.
    /// Otherwise NotGood plays.
    /// </summary>
    private void BuyIdentify()
    {
        // && stops after the held check, so equiped is not indexed with -1. The & operators after
        // it evaluate every operand.
        if (!(itemOnTheMove == -1) && !equiped[itemOnTheMove].identified & GlobalData.PLAYER_GOLD >= 50 & posiMove < 41)
        {
            AudioController.Play("Money");
            // The bag sprite turns red for a cursed item and white otherwise, showing the result.
            if (equiped[itemOnTheMove].cursed) { equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red; }
            else { equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white; }
            // For gear this may unlock the item's tier. For a potion or scroll it marks the whole
            // kind known, so later drops of that kind arrive identified in AddItem.
            testUnloked();
            equiped[itemOnTheMove].identified = true;
            // The 50-gold check above keeps the result at 0 or more; the clamp below also floors
            // it.
            GlobalData.PLAYER_GOLD -= 50;
            if (GlobalData.PLAYER_GOLD < 0) { GlobalData.PLAYER_GOLD = 0; }
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ReplaceItem();
        }
        else
        {
            AudioController.Play("NotGood");
        }

    }

    /// <summary>
    /// Shop variant of BuyIdentify, with the same checks and steps at a cost of 30 gold.
    /// </summary>
    private void BuyIdentifyShop()
    {
        if (!(itemOnTheMove == -1) && !equiped[itemOnTheMove].identified & GlobalData.PLAYER_GOLD >= 30 & posiMove < 41)
        {
            AudioController.Play("Money");
            if (equiped[itemOnTheMove].cursed) { equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red; }
            else { equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white; }
            testUnloked();
            equiped[itemOnTheMove].identified = true;
            GlobalData.PLAYER_GOLD -= 30;

            if (GlobalData.PLAYER_GOLD < 0) { GlobalData.PLAYER_GOLD = 0; }
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            ReplaceItem();
        }
        else
        {
            AudioController.Play("NotGood");
        }

    }

    /// <summary>
    /// Lifts the curse from held gear for 100 piety. It needs an item held, cursed, of type 0 to 2,
    /// and at least 100 piety. It does not need the item identified, and it marks the item
    /// identified.
    /// </summary>
    private void GoUncurse()
    {
        if (!(itemOnTheMove == -1) && equiped[itemOnTheMove].cursed & GlobalData.PLAYER_PIETY >= 100 & equiped[itemOnTheMove].type < 3)
        {
            AudioController.Play("Temple");
            equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
            equiped[itemOnTheMove].identified = true;
            equiped[itemOnTheMove].cursed = false;
            GlobalData.PLAYER_PIETY -= 100;
            if (GlobalData.PLAYER_PIETY < 0) { GlobalData.PLAYER_PIETY = 0; }
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
            // An equipped cursed item already has its penalty applied. The first adding call
            // cancels the penalty and the second applies the bonus, so a tier-2 Crude Sword goes
            // from -8 to 0 to +8 on PLAYER_ATTACK_BONUS_EQUIP.
            if (posiMove > 40)
            {
                EquipItem(equiped[itemOnTheMove].id, false, equiped[itemOnTheMove].tier);
                EquipItem(equiped[itemOnTheMove].id, false, equiped[itemOnTheMove].tier);
            }
            // Returns the item to its origin slot, in the bag or an equipment slot.
            ReplaceItem();
        }
        else
        {
            AudioController.Play("NotGood");
        }
    }

    /// <summary>
    /// Temple variant of GoUncurse, with the same steps at a cost of 60 piety.
    /// </summary>
    private void GoUncurseTemple()
    {
        if (!(itemOnTheMove == -1))
        {
            if (equiped[itemOnTheMove].cursed & GlobalData.PLAYER_PIETY >= 60 & equiped[itemOnTheMove].type < 3)
            {
                AudioController.Play("Temple");
                equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                equiped[itemOnTheMove].identified = true;
                equiped[itemOnTheMove].cursed = false;
                GlobalData.PLAYER_PIETY -= 60;
                if (GlobalData.PLAYER_PIETY < 0) { GlobalData.PLAYER_PIETY = 0; }
                UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
                if (posiMove > 40)
                {
                    EquipItem(equiped[itemOnTheMove].id, false, equiped[itemOnTheMove].tier);
                    EquipItem(equiped[itemOnTheMove].id, false, equiped[itemOnTheMove].tier);
                }
                ReplaceItem();
            }
        }
        else
        {
            AudioController.Play("NotGood");
        }
    }

    /// <summary>
    /// Sells or discards the held item. From a bag slot it pays according to the item kind and
    /// removes the item. From an equipment slot only a cursed item can be thrown away, and its
    /// effects are undone first. Anything else plays NotGood.
    /// </summary>
    private void GoSell()
    {
        // Neither operand here indexes equiped. The next else-if uses &&, so equiped is read only
        // when an item is held.
        if (!(itemOnTheMove == -1) & posiMove < 41)
        {



            // Potions and scrolls sell for a fixed 20 gold.
            if (equiped[itemOnTheMove].type > 2)
            {
                GlobalData.PLAYER_GOLD += 20;
                AudioController.Play("Cash");
                GlobalData.InventoryFull = false;
            }
            else if (equiped[itemOnTheMove].identified & !equiped[itemOnTheMove].cursed)
            {
                // Identified clean gear pays a quarter of its catalogue price with integer
                // division, so a price of 250 gives 62.
                GlobalData.PLAYER_GOLD += equip[equiped[itemOnTheMove].id].price / 4;
                AudioController.Play("Cash");
                GlobalData.InventoryFull = false;
            }
            else if (equiped[itemOnTheMove].identified & equiped[itemOnTheMove].cursed)
            {
                // Identified cursed gear is thrown away for nothing.
                AudioController.Play("Trash");
                GlobalData.InventoryFull = false;
            }
            else if (!equiped[itemOnTheMove].identified)
            {
                // Unidentified gear pays the same quarter price, cursed or not.
                GlobalData.PLAYER_GOLD += equip[equiped[itemOnTheMove].id].price / 4;
                AudioController.Play("Cash");
                GlobalData.InventoryFull = false;
            }



            // The object is destroyed before the entry goes, while equiped[itemOnTheMove] still
            // refers to it.
            Destroy(equiped[itemOnTheMove].item);
            // Removing the entry shifts later list indices down by one. The hand is reset just
            // after, so no stale index remains.
            equiped.RemoveAt(itemOnTheMove);

            // Frees the bag slot the item came from.
            occupiedSpace[posiMove - 1] = false;

            posiMove = -1;
            itemOnTheMove = -1;

            // Gold is capped at 999 after the sale.
            GlobalData.PLAYER_GOLD = GlobalData.PLAYER_GOLD > 999 ? 999 : GlobalData.PLAYER_GOLD;
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();
        }
        //jete un objet déja équiper
        else if (!(itemOnTheMove == -1) && posiMove >= 41 & equiped[itemOnTheMove].cursed)
        {
            AudioController.Play("Trash");
            // The cursed item's penalty is already applied. Adding twice and subtracting once
            // returns the totals to where they were before it was worn: a tier-2 Crude Sword goes
            // -8, then 0, +8, 0.
            EquipItem(equiped[itemOnTheMove].id, false, equiped[itemOnTheMove].tier);
            EquipItem(equiped[itemOnTheMove].id, false, equiped[itemOnTheMove].tier);
            EquipItem(equiped[itemOnTheMove].id, true, equiped[itemOnTheMove].tier);
            // The slot records are cleared after the EquipItem calls, because those calls set them
            // back to the item id.
            if (posiMove == 41) { Destroy(GameObject.Find("miniItemShop1")); GlobalData.weaponEquiped = -1; GlobalData.weaponPower = -1; }
            else if (posiMove == 42) { Destroy(GameObject.Find("miniItemShop2")); GlobalData.armorEquiped = -1; GlobalData.armorPower = -1; }
            else if (posiMove == 43) { Destroy(GameObject.Find("miniItemShop3")); GlobalData.accessoryEquiped = -1; GlobalData.accessoryPower = -1; }
            // posiMove 41, 42 or 43 maps to icon 0, 1 or 2.
            miniPower[posiMove - 41].SetActive(false);
            GameManagerCAMPAIGN.Instance.ShowUpgradePlayer();
            UIManagerCAMPAIGN.Instance.UpdatePlayerStats();


            Destroy(equiped[itemOnTheMove].item);
            equiped.RemoveAt(itemOnTheMove);

            // Frees the equipment slot's flag, at index 40, 41 or 42.
            occupiedSpace[posiMove - 1] = false;


            posiMove = -1;
            itemOnTheMove = -1;

        }
        else
        {
            AudioController.Play("NotGood");
        }
    }

    /// <summary>
    /// Uses the held item: drinks a potion, reads a scroll, or equips gear into its matching slot,
    /// swapping out a clean occupant. After a potion or scroll the inventory closes one second
    /// later.
    /// </summary>
    private void UseItem()
    {
        if (itemOnTheMove != -1)
        {





            //uses potion
            if (equiped[itemOnTheMove].type == 3)
            {
                // Marks the potion kind known while itemOnTheMove still points at the entry.
                testUnloked();

                AudioController.Play("Gloups");
                // Destroy removes the object at the end of the frame. The list entry itself is
                // still used below.
                Destroy(equiped[itemOnTheMove].item);
                equiped[itemOnTheMove].identified = true;
                // Forces ShowInvInfo to rebuild even for the same slot. The entry's position field
                // was not changed while held, so the lookup finds it and shows it identified.
                detectedBefore = "inv-zero";
                ShowInvInfo("inv-" + posiMove);
                // The id is read here, before RemoveAt drops the entry.
                GameManagerCAMPAIGN.Instance.DrinkPotion(equiped[itemOnTheMove].id);

                equiped.RemoveAt(itemOnTheMove);

                occupiedSpace[posiMove - 1] = false;

                // A slot is free again, so the full flag is cleared.
                GlobalData.InventoryFull = false;
                posiMove = -1;
                itemOnTheMove = -1;
                // Blocks any pick-up until InventoryCampaignOff runs.
                cantTakeAnother = true;
                // Invoke calls the method by name after one second, so renaming
                // InventoryCampaignOff breaks this call without any compile error.
                Invoke("InventoryCampaignOff", 1f);



            }
            //uses Scroll
            else if (equiped[itemOnTheMove].type == 4)
            {
                testUnloked();

                AudioController.Play("PowerSpell");
                Destroy(equiped[itemOnTheMove].item);
                equiped[itemOnTheMove].identified = true;
                detectedBefore = "inv-zero";
                ShowInvInfo("inv-" + posiMove);
                GameManagerCAMPAIGN.Instance.ReadScroll(equiped[itemOnTheMove].id);
                equiped.RemoveAt(itemOnTheMove);
                occupiedSpace[posiMove - 1] = false;

                GlobalData.InventoryFull = false;
                posiMove = -1;
                itemOnTheMove = -1;
                cantTakeAnother = true;
                Invoke("InventoryCampaignOff", 1f);



            }
            //equip weapons
            else if (equiped[itemOnTheMove].type == 0)
            {
                // Checks the same per-class flags as clickPos.
                bool sisisi = false;

                switch (GlobalData.PLAYER_CLASSNUM)
                {
                    case 0:
                        if (equip[equiped[itemOnTheMove].id].classe0) { sisisi = true; }
                        break;
                    case 1:
                        if (equip[equiped[itemOnTheMove].id].classe1) { sisisi = true; }
                        break;
                    case 2:
                        if (equip[equiped[itemOnTheMove].id].classe2) { sisisi = true; }
                        break;
                    case 3:
                        if (equip[equiped[itemOnTheMove].id].classe3) { sisisi = true; }
                        break;
                    case 4:
                        if (equip[equiped[itemOnTheMove].id].classe4) { sisisi = true; }
                        break;

                }


                // With an empty weapon slot the work goes to clickPos(41), which finds no entry at
                // 41 and takes its empty-slot equip branch because an item is held.
                if (GlobalData.weaponEquiped == -1 & sisisi)
                {
                    clickPos(41);
                }
                else if (sisisi)
                {

                    // Finds the item in slot 41, and the last match wins.
                    int Objettoequip = -1;

                    for (int i = 0; i < equiped.Count; i++)
                    {
                        if (equiped[i].position == 41)
                        {
                            Objettoequip = i;
                        }
                    }
                    // With an occupant, the swap happens only if the occupant is not cursed. A
                    // cursed occupant leaves the item held.
                    if (Objettoequip != -1)
                    {
                        //si un objet est deja la


                        if (!equiped[Objettoequip].cursed)
                        {
                            // The same swap as in clickPos, with slot 41 as the fixed target. The
                            // held item goes to pos[40] and the old weapon to the held item's
                            // origin slot.
                            bool curs = equiped[itemOnTheMove].cursed;
                            if (curs)
                            {
                                equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
                                AudioController.Play("RireDemon");
                            }
                            equiped[itemOnTheMove].identified = true;
                            testUnloked();

                            AudioController.Play("Slide");
                            equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                            equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                            equiped[itemOnTheMove].item.transform.parent = pos[40].transform;
                            equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                            equiped[itemOnTheMove].position = 41;

                            equiped[Objettoequip].item.transform.parent = pos[posiMove - 1].transform;
                            equiped[Objettoequip].item.transform.localPosition = new Vector3(0, 0, 0);
                            equiped[Objettoequip].position = posiMove;

                            // The old weapon is reversed first, so weaponEquiped ends on the new
                            // item.
                            EquipItem(equiped[Objettoequip].id, true, equiped[Objettoequip].tier);

                            DestroyImmediate(GameObject.Find("miniItemShop1"));





                            EquipItem(equiped[itemOnTheMove].id, curs, equiped[itemOnTheMove].tier);




                            itemOnTheMove = -1;
                        }





                    }
                    else
                    {

                        //pas d'item d'entré
                        bool curs = equiped[itemOnTheMove].cursed;
                        // Reached when weaponEquiped is not -1 but no entry sits at position 41.
                        // The item is equipped straight into slot 41, with no swap.
                        if (curs)
                        {
                            equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
                            AudioController.Play("RireDemon");
                        }

                        equiped[itemOnTheMove].identified = true;
                        testUnloked();

                        AudioController.Play("Slide");
                        equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                        equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                        equiped[itemOnTheMove].item.transform.parent = pos[40].transform;
                        equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                        equiped[itemOnTheMove].position = 41;
                        EquipItem(equiped[itemOnTheMove].id, curs, equiped[itemOnTheMove].tier);
                        itemOnTheMove = -1;
                    }



                }
                else
                {
                    AudioController.Play("NotGood");
                }
            }
            else if (equiped[itemOnTheMove].type == 1)
            {
                // Armor follows the weapon flow, using slot 42, anchor pos[41], armorEquiped and
                // the miniItemShop2 display.
                bool sisisi = false;

                switch (GlobalData.PLAYER_CLASSNUM)
                {
                    case 0:
                        if (equip[equiped[itemOnTheMove].id].classe0) { sisisi = true; }
                        break;
                    case 1:
                        if (equip[equiped[itemOnTheMove].id].classe1) { sisisi = true; }
                        break;
                    case 2:
                        if (equip[equiped[itemOnTheMove].id].classe2) { sisisi = true; }
                        break;
                    case 3:
                        if (equip[equiped[itemOnTheMove].id].classe3) { sisisi = true; }
                        break;
                    case 4:
                        if (equip[equiped[itemOnTheMove].id].classe4) { sisisi = true; }
                        break;

                }



                if (GlobalData.armorEquiped == -1 & sisisi)
                {
                    clickPos(42);
                }
                else if (sisisi)
                {

                    int Objettoequip = -1;

                    for (int i = 0; i < equiped.Count; i++)
                    {
                        if (equiped[i].position == 42)
                        {
                            Objettoequip = i;
                        }
                    }
                    if (Objettoequip != -1)
                    {
                        //si un objet est deja la


                        if (!equiped[Objettoequip].cursed)
                        {
                            bool curs = equiped[itemOnTheMove].cursed;
                            if (curs)
                            {
                                equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
                                AudioController.Play("RireDemon");
                            }
                            equiped[itemOnTheMove].identified = true;
                            testUnloked();

                            AudioController.Play("Slide");
                            equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                            equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                            equiped[itemOnTheMove].item.transform.parent = pos[41].transform;
                            equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                            equiped[itemOnTheMove].position = 42;


                            equiped[Objettoequip].item.transform.parent = pos[posiMove - 1].transform;
                            equiped[Objettoequip].item.transform.localPosition = new Vector3(0, 0, 0);
                            equiped[Objettoequip].position = posiMove;

                            EquipItem(equiped[Objettoequip].id, true, equiped[Objettoequip].tier);

                            DestroyImmediate(GameObject.Find("miniItemShop2"));


                            EquipItem(equiped[itemOnTheMove].id, curs, equiped[itemOnTheMove].tier);




                            itemOnTheMove = -1;
                        }








                    }
                    else
                    {

                        //pas d'item d'entré
                        bool curs = equiped[itemOnTheMove].cursed;
                        if (curs)
                        {
                            equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
                            AudioController.Play("RireDemon");
                        }
                        equiped[itemOnTheMove].identified = true;
                        testUnloked();

                        AudioController.Play("Slide");
                        equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                        equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                        equiped[itemOnTheMove].item.transform.parent = pos[41].transform;
                        equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                        equiped[itemOnTheMove].position = 42;
                        EquipItem(equiped[itemOnTheMove].id, curs, equiped[itemOnTheMove].tier);


                        itemOnTheMove = -1;
                    }




                }
                else
                {
                    AudioController.Play("NotGood");
                }
            }
            else if (equiped[itemOnTheMove].type == 2)
            {
                // Accessories follow the same flow, using slot 43, anchor pos[42],
                // accessoryEquiped and miniItemShop3.
                bool sisisi = false;

                switch (GlobalData.PLAYER_CLASSNUM)
                {
                    case 0:
                        if (equip[equiped[itemOnTheMove].id].classe0) { sisisi = true; }
                        break;
                    case 1:
                        if (equip[equiped[itemOnTheMove].id].classe1) { sisisi = true; }
                        break;
                    case 2:
                        if (equip[equiped[itemOnTheMove].id].classe2) { sisisi = true; }
                        break;
                    case 3:
                        if (equip[equiped[itemOnTheMove].id].classe3) { sisisi = true; }
                        break;
                    case 4:
                        if (equip[equiped[itemOnTheMove].id].classe4) { sisisi = true; }
                        break;

                }


                if (GlobalData.accessoryEquiped == -1 & sisisi)
                {
                    clickPos(43);
                }
                else if (sisisi)
                {

                    int Objettoequip = -1;

                    for (int i = 0; i < equiped.Count; i++)
                    {
                        if (equiped[i].position == 43)
                        {
                            Objettoequip = i;
                        }
                    }
                    if (Objettoequip != -1)
                    {
                        //si un objet est deja la


                        if (!equiped[Objettoequip].cursed)
                        {
                            bool curs = equiped[itemOnTheMove].cursed;
                            if (curs)
                            {
                                equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
                                AudioController.Play("RireDemon");
                            }
                            equiped[itemOnTheMove].identified = true;
                            testUnloked();

                            AudioController.Play("Slide");
                            equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                            equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                            equiped[itemOnTheMove].item.transform.parent = pos[42].transform;
                            equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                            equiped[itemOnTheMove].position = 43;

                            equiped[Objettoequip].item.transform.parent = pos[posiMove - 1].transform;
                            equiped[Objettoequip].item.transform.localPosition = new Vector3(0, 0, 0);
                            equiped[Objettoequip].position = posiMove;

                            EquipItem(equiped[Objettoequip].id, true, equiped[Objettoequip].tier);

                            DestroyImmediate(GameObject.Find("miniItemShop3"));


                            EquipItem(equiped[itemOnTheMove].id, curs, equiped[itemOnTheMove].tier);




                            itemOnTheMove = -1;
                        }





                    }
                    else
                    {

                        //pas d'item d'entré
                        bool curs = equiped[itemOnTheMove].cursed;
                        if (curs)
                        {
                            equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
                            AudioController.Play("RireDemon");
                        }
                        equiped[itemOnTheMove].identified = true;
                        testUnloked();

                        AudioController.Play("Slide");
                        equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                        equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                        equiped[itemOnTheMove].item.transform.parent = pos[42].transform;
                        equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                        equiped[itemOnTheMove].position = 43;
                        EquipItem(equiped[itemOnTheMove].id, curs, equiped[itemOnTheMove].tier);

                        itemOnTheMove = -1;
                    }



                }
                else
                {
                    AudioController.Play("NotGood");
                }
            }

            else
            {
                // Any type outside 0 to 4 plays NotGood.
                AudioController.Play("NotGood");
            }
        }

    }

    /// <summary>
    /// Invoked one second after a potion or scroll is used. It closes the inventory like MoveIn,
    /// but without MoveIn's held-item check or its shop and temple handling, and it lifts the
    /// cantTakeAnother lock.
    /// </summary>
    void InventoryCampaignOff()
    {
        GlobalData.questionAsk = false;
        itemOnTheMove = -1;
        UIHOLD.SetActive(true);
        DOTween.Complete("moveINV");
        transform.DOLocalMove(new Vector3(123, -339, 11), 0.2f, true).SetId("moveINV");
        ShowInv.SetActive(false);
        // Also tells GameManagerCAMPAIGN that the inventory is closed.
        GameManagerCAMPAIGN.inventoryOn = false;
        cantTakeAnother = false;
    }

    /// <summary>
    /// Records what the held item reveals. Clean gear with an id below 52 unlocks its id at the
    /// current tier in UnlockEquipTier, or in UnlockEquipTierVoid when VOID is set. Potions and
    /// scrolls mark their kind known. It reads equiped[itemOnTheMove], so callers run it before
    /// clearing the hand.
    /// </summary>
    private void testUnloked()
    {
        // The tier column is DUNGEON_MINIZONE capped at 4, minus 1: minizone 1 gives column 0 and
        // minizone 6 gives column 3.
        int tierzz = GlobalData.DUNGEON_MINIZONE;
        if (tierzz >= 5) { tierzz = 4; }
        tierzz--;


        switch (equiped[itemOnTheMove].type)
        {
            case 0:
            case 1:
            case 2:
                // Cursed gear, basic ids 52 and up, and runs where isOfficial is -1 unlock
                // nothing.
                if (equiped[itemOnTheMove].id < 52 & !equiped[itemOnTheMove].cursed && GlobalData.isOfficial != -1)
                {

                    if (!GlobalData.VOID)
                    {
                        if (!GlobalData.UnlockEquipTier[equiped[itemOnTheMove].id, tierzz])
                        {
                            // An id and tier unlock only once. The banner, loot refresh and save
                            // run only on a new unlock.
                            GlobalData.UnlockEquipTier[equiped[itemOnTheMove].id, tierzz] = true;
                            GameObject newItemLOL = Instantiate(Resources.Load("Prefabs/GameUI/ItemUnlocked") as GameObject, posQuestion.transform.position, transform.rotation) as GameObject;
                            newItemLOL.transform.parent = posQuestion.transform;
                            newItemLOL.transform.localPosition = new Vector3(0f, 200f, -20f);
                            AudioController.Play("Fanfare");
                            // Runs after the flag is set, then the prefs are saved with the new
                            // unlock.
                            GameManagerCAMPAIGN.Instance.ReInitLoots();
                            SaveLevel.SavePlayerPrefs();

                        }
                    }
                    else
                    {
                        if (!GlobalData.UnlockEquipTierVoid[equiped[itemOnTheMove].id, tierzz])
                        {
                            GlobalData.UnlockEquipTierVoid[equiped[itemOnTheMove].id, tierzz] = true;
                            GameObject newItemLOL = Instantiate(Resources.Load("Prefabs/GameUI/ItemUnlocked") as GameObject, posQuestion.transform.position, transform.rotation) as GameObject;
                            newItemLOL.transform.parent = posQuestion.transform;
                            newItemLOL.transform.localPosition = new Vector3(0f, 200f, -20f);
                            AudioController.Play("Fanfare");
                            GameManagerCAMPAIGN.Instance.ReInitLoots();
                            SaveLevel.SavePlayerPrefs();
                        }
                    }
                }
                break;
            case 3:
                // Potion and scroll ids start at 1, so id 3 maps to index 2.
                if (!GlobalData.KnownPotionsCampaign[equiped[itemOnTheMove].id - 1])
                {
                    GlobalData.KnownPotionsCampaign[equiped[itemOnTheMove].id - 1] = true;
                }
                break;
            case 4:
                if (!GlobalData.KnownScrollsCampaign[equiped[itemOnTheMove].id - 1])
                {
                    GlobalData.KnownScrollsCampaign[equiped[itemOnTheMove].id - 1] = true;
                }
                break;

        }

    }

    /// <summary>
    /// Serializes the inventory into GlobalData.lootsInInventoryTXT as one record per entry, each
    /// ending in '@', with fields joined by '|'. Game objects are not stored; ReplaceItems rebuilds
    /// them from the fields.
    /// </summary>
    public void ConvertInventoryToText()
    {





        GlobalData.lootsInInventoryTXT = string.Empty;

        for (int i = 0; i < equiped.Count; i++)
        {
            // For example, a tier-2 identified clean weapon with id 5 in slot 41 and charge 3
            // writes 0|5|2|False|True|41|3@.
            GlobalData.lootsInInventoryTXT += "" + equiped[i].type + "|" + equiped[i].id + "|" + equiped[i].tier + "|" + equiped[i].cursed + "|" + equiped[i].identified + "|" + equiped[i].position + "|" + equiped[i].charge + "@";
        }


    }

    /// <summary>
    /// Rebuilds equiped from the saved text with no game objects attached. ReplaceItems must run
    /// next to spawn the objects and mark occupiedSpace. Empty text leaves the list empty.
    /// </summary>
    public void ConvertTextToInventory()
    {




        // Each entry starts with a null object, which ReplaceItems fills in.
        GameObject toLoad = null;
        equiped.Clear();
        if (GlobalData.lootsInInventoryTXT != string.Empty)
        {
            char[] delimiterChars = { '@' };
            // The trailing '@' leaves an empty last piece, which the loop skips by stopping at
            // Length - 1.
            indexValues = GlobalData.lootsInInventoryTXT.Split(delimiterChars);

            for (int i = 0; i < indexValues.Length - 1; i++)
            {
                char[] delimiterChars2 = { '|' };
                indexValues2 = indexValues[i].Split(delimiterChars2);

                // Fields are parsed back in the order ConvertInventoryToText wrote them.
                // bool.Parse accepts the True and False that the bool values print. A malformed
                // record throws.
                equiped.Add(new Looted(int.Parse(indexValues2[0]), int.Parse(indexValues2[1]), int.Parse(indexValues2[2]), bool.Parse(indexValues2[3]), bool.Parse(indexValues2[4]), int.Parse(indexValues2[5]), int.Parse(indexValues2[6]), toLoad)
                    );


            }
        }


    }

    /// <summary>
    /// Spawns the object for each entry in equiped at its saved position, marks that position
    /// occupied, and restores the red tint and the power icons for equipped items. It calls no
    /// EquipItem, so GlobalData stats are not touched here.
    /// </summary>
    public void ReplaceItems()
    {




        GameObject toLoad;
        for (int i = 0; i < equiped.Count; i++)
        {


            if (equiped[i].type <= 2)
            {
                if (equip[equiped[i].id].rarity == "B")
                {
                    // Basic gear uses the class prefab with digit type + 1, the same name
                    // AddShopItem loaded.
                    int idh = equiped[i].type + 1; toLoad = Instantiate(Resources.Load("Prefabs/DropInBag/Basic/item" + GlobalData.PLAYER_CLASS + idh) as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }
                else
                {
                    toLoad = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + equiped[i].tier + "/Drop" + equip[equiped[i].id].type + equip[equiped[i].id].rarity + equip[equiped[i].id].id) as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }

                toLoad.transform.parent = pos[equiped[i].position - 1].transform;
                equiped[i].item = toLoad;
                // The equipment slots 41 to 43 are marked too, at indexes 40 to 42.
                occupiedSpace[equiped[i].position - 1] = true;
                // Only curses already revealed are shown red. An unidentified cursed item looks
                // normal.
                if (equiped[i].cursed && equiped[i].identified) { toLoad.GetComponent<tk2dSprite>().color = Color.red; }

                // Gear sitting in its own equipment slot gets its power icon back.
                if (equiped[i].type == 0 & equiped[i].position == 41)
                {
                    testMiniPower(equiped[i].id);
                }
                if (equiped[i].type == 1 & equiped[i].position == 42)
                {
                    testMiniPower(equiped[i].id);
                }
                if (equiped[i].type == 2 & equiped[i].position == 43)
                {
                    testMiniPower(equiped[i].id);
                }
            }
            //potion ou scroll
            else if (equiped[i].type == 3)
            {
                // Potions and scrolls use their own sprite only when identified, as in AddItem.
                if (equiped[i].identified)
                {
                    toLoad = Instantiate(Resources.Load("Prefabs/DropInBag/DropPotion" + equiped[i].id) as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }
                else
                {
                    toLoad = Instantiate(Resources.Load("Prefabs/DropInBag/DropPotion0") as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }
                equiped[i].item = toLoad;
                toLoad.transform.parent = pos[equiped[i].position - 1].transform;
                occupiedSpace[equiped[i].position - 1] = true;
            }
            else if (equiped[i].type == 4)
            {
                if (equiped[i].identified)
                {
                    toLoad = Instantiate(Resources.Load("Prefabs/DropInBag/DropScroll" + equiped[i].id) as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }
                else
                {
                    toLoad = Instantiate(Resources.Load("Prefabs/DropInBag/DropScroll0") as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }

                equiped[i].item = toLoad;
                toLoad.transform.parent = pos[equiped[i].position - 1].transform;
                occupiedSpace[equiped[i].position - 1] = true;
            }
        }

        //test sup inventaire
        bool inventaireRempli = true;
        // Sets InventoryFull when the restored bag has no free slot.
        for (int i = 0; i < 40; i++)
        {
            if (!occupiedSpace[i])
            {
                inventaireRempli = false;
            }
        }

        if (inventaireRempli)
        {
            GlobalData.InventoryFull = true;
        }
    }

    /// <summary>
    /// Restores the power icon after loading for the power items: weapons 10 to 15, armors 33 and
    /// 34, and accessories 40, 47 and 48. Each icon shows only when its slot's charge is above 3,
    /// and the texture indexes match the ones EquipItem sets for the same items.
    /// </summary>
    private void testMiniPower(int numItem)
    {
        switch (numItem)
        {
            case 10:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true); miniPower[0].renderer.material.mainTexture = miniPowerTextures[0];
                }

                break;
            case 11:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true); miniPower[0].renderer.material.mainTexture = miniPowerTextures[1];
                }

                break;
            case 12:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true); miniPower[0].renderer.material.mainTexture = miniPowerTextures[2];
                }
                break;
            case 13:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true); miniPower[0].renderer.material.mainTexture = miniPowerTextures[3];
                }
                break;
            case 14:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true); miniPower[0].renderer.material.mainTexture = miniPowerTextures[4];
                }
                break;
            case 15:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true); miniPower[0].renderer.material.mainTexture = miniPowerTextures[5];
                }
                break;
            //arms
            case 33:
                if (GlobalData.armorCharge > 3)
                {
                    miniPower[1].SetActive(true); miniPower[1].renderer.material.mainTexture = miniPowerTextures[6];
                }
                break;
            case 34:
                if (GlobalData.armorCharge > 3)
                {
                    miniPower[1].SetActive(true); miniPower[1].renderer.material.mainTexture = miniPowerTextures[2];
                }
                break;
            //accessories
            case 40:
                if (GlobalData.accessoryCharge > 3)
                {
                    miniPower[2].SetActive(true); miniPower[2].renderer.material.mainTexture = miniPowerTextures[7];
                }
                break;
            case 47:
                if (GlobalData.accessoryCharge > 3)
                {
                    miniPower[2].SetActive(true); miniPower[2].renderer.material.mainTexture = miniPowerTextures[6];
                }
                break;
            case 48:
                if (GlobalData.accessoryCharge > 3)
                {
                    miniPower[2].SetActive(true); miniPower[2].renderer.material.mainTexture = miniPowerTextures[8];
                }
                break;
        }

    }

    /// <summary>
    /// Redraws the mini displays for the equipped weapon, armor and accessory, and resets the
    /// figure sprite. For each slot record that is not -1, an entry must sit at the matching
    /// position, because its tier is read from equiped.
    /// </summary>
    public void ShowBackMiniEquip()
    {
        // Shared by all three searches.
        int Objettoequip = -1;
        if (GlobalData.weaponEquiped != -1)
        {


            for (int i = 0; i < equiped.Count; i++)
            {
                if (equiped[i].position == 41)
                {
                    Objettoequip = i;
                }
            }
            // The tier comes from the entry at slot 41, and the item id comes from weaponEquiped.
            UIManagerCAMPAIGN.Instance.ShowWeapon(GlobalData.weaponEquiped, equiped[Objettoequip].tier);
        }
        if (GlobalData.armorEquiped != -1)
        {

            for (int i = 0; i < equiped.Count; i++)
            {
                if (equiped[i].position == 42)
                {
                    Objettoequip = i;
                }
            }
            UIManagerCAMPAIGN.Instance.ShowArmor(GlobalData.armorEquiped, equiped[Objettoequip].tier);
        }
        if (GlobalData.accessoryEquiped != -1)
        {


            for (int i = 0; i < equiped.Count; i++)
            {
                if (equiped[i].position == 43)
                {
                    Objettoequip = i;
                }
            }
            UIManagerCAMPAIGN.Instance.ShowAccessory(GlobalData.accessoryEquiped, equiped[Objettoequip].tier);
        }
        //EQUIPMENT


        int gender = 0;
        // Same figure choice as in Start.
        if (GlobalData.PLAYER_GENDER == "Female") { gender = 1; }
        figure.spriteId = figId[GlobalData.PLAYER_CLASSNUM, gender];
    }

    /// <summary>
    /// Fills the class pools from the rarity pools, keeping the ids whose class flag for
    /// PLAYER_CLASSNUM is set. A class number outside 0 to 4 leaves them empty.
    /// </summary>
    private void InitClassLoot()
    {
        // The static lists are cleared first, so a second Start does not add duplicates.
        poolCommonClass.Clear();
        poolUncommonClass.Clear();
        poolRareClass.Clear();

        // For example, class 2 keeps from poolCommon only the ids whose classe2 flag is true.
        for (int i = 0; i < poolCommon.Length; i++)
        {
            switch (GlobalData.PLAYER_CLASSNUM)
            {
                case 0:
                    if (equip[poolCommon[i]].classe0) { poolCommonClass.Add(poolCommon[i]); }
                    break;
                case 1:
                    if (equip[poolCommon[i]].classe1) { poolCommonClass.Add(poolCommon[i]); }
                    break;
                case 2:
                    if (equip[poolCommon[i]].classe2) { poolCommonClass.Add(poolCommon[i]); }
                    break;
                case 3:
                    if (equip[poolCommon[i]].classe3) { poolCommonClass.Add(poolCommon[i]); }
                    break;
                case 4:
                    if (equip[poolCommon[i]].classe4) { poolCommonClass.Add(poolCommon[i]); }
                    break;

            }
        }

        for (int i = 0; i < poolUncommon.Length; i++)
        {
            switch (GlobalData.PLAYER_CLASSNUM)
            {
                case 0:
                    if (equip[poolUncommon[i]].classe0) { poolUncommonClass.Add(poolUncommon[i]); }
                    break;
                case 1:
                    if (equip[poolUncommon[i]].classe1) { poolUncommonClass.Add(poolUncommon[i]); }
                    break;
                case 2:
                    if (equip[poolUncommon[i]].classe2) { poolUncommonClass.Add(poolUncommon[i]); }
                    break;
                case 3:
                    if (equip[poolUncommon[i]].classe3) { poolUncommonClass.Add(poolUncommon[i]); }
                    break;
                case 4:
                    if (equip[poolUncommon[i]].classe4) { poolUncommonClass.Add(poolUncommon[i]); }
                    break;

            }
        }

        for (int i = 0; i < poolRare.Length; i++)
        {
            switch (GlobalData.PLAYER_CLASSNUM)
            {
                case 0:
                    if (equip[poolRare[i]].classe0) { poolRareClass.Add(poolRare[i]); }
                    break;
                case 1:
                    if (equip[poolRare[i]].classe1) { poolRareClass.Add(poolRare[i]); }
                    break;
                case 2:
                    if (equip[poolRare[i]].classe2) { poolRareClass.Add(poolRare[i]); }
                    break;
                case 3:
                    if (equip[poolRare[i]].classe3) { poolRareClass.Add(poolRare[i]); }
                    break;
                case 4:
                    if (equip[poolRare[i]].classe4) { poolRareClass.Add(poolRare[i]); }
                    break;

            }
        }


    }

    /// <summary>
    /// Closes the inventory through MoveIn.
    /// </summary>
    private void clickInfo()
    {
        MoveIn();
    }
    #endregion
}
