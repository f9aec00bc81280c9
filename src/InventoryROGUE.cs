/*
 * Keeps the player's rogue-mode bag and equipment: a static 67-entry item catalog, a list of
 * carried items each tied to one of 43 slots (1–40 bag, 41 weapon, 42 armor, 43 accessory), and a
 * static occupancy array indexed by slot minus one. A click goes through clickPos, which either
 * picks an item up into itemOnTheMove and posiMove, or drops the carried item back through
 * ReplaceItem, into a bag slot, or into an equip slot. Equipping, unequipping, uncursing and
 * throwing away an equipped item all go through EquipItem, which adds or subtracts the item's
 * tier-scaled effect on GlobalData, so an add and a later subtract cancel only when both use the
 * same tier. The identify, uncurse, sell and use actions work on the carried item and clear the
 * carry fields when they finish. ConvertInventoryToText and ConvertTextToInventory turn the list
 * into text and back, and ReplaceItems must run after a load to rebuild the sprites and the
 * occupancy flags.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class InventoryROGUE : MonoBehaviour
{
    /// <summary>
    /// Panels and buttons that MoveOut and MoveIn switch on and off; while the inventory is opened
    /// from the shop or temple, the Shop and Temple variants of the identify and uncurse buttons
    /// replace the default ones, and MoveIn swaps them back when it closes.
    /// </summary>
    public GameObject UncurseButton, UncurseButtonTemple, IdentifyButton, IdentifyButtonShop, ShopRPG, TempleRPG, UIHOLD;
    /// <summary>
    /// cantTakeAnother is raised by UseItem right after a potion or scroll is consumed and lowered
    /// by InventoryRogueOff; while it is true, the pickup branch of clickPos is skipped, so nothing
    /// can be lifted during the one-second close delay.
    /// </summary>
    private bool tubouge, cantTakeAnother;
    /// <summary>
    /// Slot anchors in slot order: slot N uses pos[N - 1], so bag slots 1–40 are pos[0] to pos[39]
    /// and the weapon, armor and accessory slots 41, 42 and 43 are pos[40], pos[41] and pos[42].
    /// Every reparenting in this class follows that minus-one rule.
    /// </summary>
    public GameObject[] pos = new GameObject[43];
    /// <summary>
    /// Power icons for the weapon, armor and accessory slots, in that order; EquipItem and
    /// testMiniPower index them as 0, 1 and 2, and GoSell reaches the right one with posiMove - 41.
    /// </summary>
    public GameObject[] miniPower = new GameObject[3];
    /// <summary>
    /// Icon textures chosen per item in EquipItem and testMiniPower; most textures belong to one
    /// item, but index 2 is used by cases 12 and 34 and index 6 by cases 33 and 47.
    /// </summary>
    public Texture[] miniPowerTextures = new Texture[9];
    /// <summary>
    /// Static catalog rebuilt in each Start; the id stored in a carried entry is an index into it,
    /// and every switch on numItem uses the same index as its case number. Indices 52–66 are the
    /// entries with rarity "B".
    /// </summary>
    public static Loot[] equip;
    /// <summary>
    /// Shows GlobalData.thiefPoison with a leading plus sign; cases 16 and 51 of EquipItem rewrite
    /// the text and then call Commit, which tk2d text meshes need before a text change is drawn.
    /// </summary>
    public tk2dTextMesh poisonTXT;
    /// <summary>
    /// Font given to the name label of each detail panel ShowInvInfo builds, except the panels for
    /// basic items 52–66, which keep their own label.
    /// </summary>
    public tk2dFontData bigOne;
    /// <summary>
    /// posInfo anchors the detail panel that ShowInvInfo builds; posQuestion anchors the banner
    /// that testUnloked shows when an item tier is unlocked for the first time.
    /// </summary>
    public GameObject posInfo, posQuestion;
    /// <summary>
    /// Every carried item, bag and equip slots alike. List order carries no meaning, because each
    /// lookup scans for the entry whose position equals a slot number; removing an entry shifts
    /// later indices, so the removal paths clear itemOnTheMove straight after.
    /// </summary>
    public List<Looted> equiped;
    /// <summary>
    /// Curse marker in the detail view; ShowInvInfo hides it at the start of each redraw and turns
    /// it on only for identified cursed equipment.
    /// </summary>
    public GameObject cursed;
    /// <summary>
    /// Slot number 1–43 the carried item was lifted from, or -1. A drop frees
    /// occupiedSpace[posiMove - 1], and ReplaceItem sends the item back here. Clicking an empty
    /// slot with empty hands also writes it while itemOnTheMove stays -1.
    /// </summary>
    private int posiMove;
    /// <summary>
    /// Split buffers reused by ConvertTextToInventory: the first holds one record per item, the
    /// second the seven fields of the record being read.
    /// </summary>
    private string[] indexValues, indexValues2;
    public GameObject ShowPoisonUse; 
    /// <summary>
    /// Key of the slot whose details are on screen, such as "inv-12"; ShowInvInfo does nothing when
    /// asked for the same key again, so UseItem overwrites it to force a redraw of a slot already
    /// shown.
    /// </summary>
    private string detectedBefore;
    /// <summary>
    /// Detail panel currently on screen; ShowInvInfo destroys it before building the next one, so
    /// at most one panel hangs under posInfo at a time.
    /// </summary>
    private GameObject detectedStuff;
    public GameObject ShowInv;
    /// <summary>
    /// Index into equiped of the item following the cursor, or -1 when nothing is carried; each
    /// action method tests it first and resets it to -1 when its work is done.
    /// </summary>
    private int itemOnTheMove; 
    private GameObject gameM;
    /// <summary>
    /// Sprite ids for the player figure: one row per class number 0–4 and one column per gender,
    /// column 1 for a "Female" player and column 0 for any other gender string.
    /// </summary>
    private int[,] figId = new int[,] { { 42, 28 }, { 31, 24 }, { 32, 10 }, { 39, 1 }, { 2, 29 } };
    /// <summary>
    /// The three pools list the catalog indices of the rarity C, U and R entries respectively, each
    /// in the order weapons, armor, accessories, which is the order of the catalog blocks in Start.
    /// </summary>
    public static int[] poolCommon = new int[] { 0, 1, 2, 3, 4, 17, 18, 19, 20, 21, 22, 35, 36, 37, 38, 39, 40, 41 };
    public static int[] poolUncommon = new int[] { 5, 6, 7, 8, 9, 23, 24, 25, 26, 27, 28, 42, 43, 44, 45, 46 };
    public static int[] poolRare = new int[] { 10, 11, 12, 13, 14, 15, 16, 29, 30, 31, 32, 33, 34, 47, 48, 49, 50, 51 };
    /// <summary>
    /// Filled by InitClassLoot from the pools above, keeping only the entries whose flag for the
    /// current class number is set; static, so other classes read them without holding this
    /// instance.
    /// </summary>
    public static List<int> poolCommonClass = new List<int>();
    public static List<int> poolUncommonClass = new List<int>();
    public static List<int> poolRareClass = new List<int>();
    
    /// <summary>
    /// Set by Start; Instance reads it, so it stays null until some instance has run Start.
    /// </summary>
    private static InventoryROGUE instance;
    public tk2dSprite figure;
    private int activeItem;
    /// <summary>
    /// One flag per slot, indexed by slot minus one. Only entries 0–39 decide whether the bag is
    /// full. A pickup leaves the origin flag set, so a carried item still holds its slot until it
    /// is dropped elsewhere, sold or used.
    /// </summary>
    public static bool[] occupiedSpace;

    //Initialisation

    void Start()
    {
        // Static fields keep their values from one instance to the next, so Start resets each
        // shared static here before anything reads them.
        instance = this;
        occupiedSpace = new bool[43];
        // Clears any entries set in the inspector; saved contents come back only through
        // ConvertTextToInventory followed by ReplaceItems.
        equiped.Clear();
        gameM = GameObject.Find("Equipment");
        // 67 entries: weapons C, U, R at 0–16, armor C, U, R at 17–34, accessories C, U, R at
        // 35–51, then the basic "B" entries at 52–66.
        equip = new Loot[67];
        ShowInv.SetActive(false);
        cursed.SetActive(false);
        // -1 marks "none" for all three fields; pickups and drops test itemOnTheMove against -1 to
        // tell carrying from empty hands.
        activeItem = -1;
        itemOnTheMove = -1;
        posiMove = -1;


        // figId column 1 is taken only for the exact string "Female"; any other value, including
        // an empty one, keeps column 0.
        int _figure = 0;
        if(GlobalData.PLAYER_GENDER == "Female")
        {
            _figure = 1;
        }
        // PLAYER_CLASSNUM has to be 0–4 to land in one of figId's five rows; ShowBackMiniEquip
        // repeats this lookup when the figure has to be redrawn.
        figure.spriteId = figId[GlobalData.PLAYER_CLASSNUM, _figure];



        //Common

        //Weapon
        equip[0] = new Loot("Crude Sword", "Weapon", "C",1 , 100, false, true, false, false, false, false);
        equip[1] = new Loot("Crude Bow", "Weapon", "C", 2, 100, false, false, true, false, false, false);
        equip[2] = new Loot("Crude Mace", "Weapon", "C", 3, 100, false, false, false, true, false, false);
        equip[3] = new Loot("Crude Staff", "Weapon", "C", 4, 100, false, false, false, false, true, false);
        equip[4] = new Loot("Crude Daggers", "Weapon", "C", 5, 100, false, false, false, false, false, true);

        //Uncommon
        
        //Weapon
        equip[5] = new Loot("Morning Star", "Weapon", "U", 1, 250, false, true, false, true, false, false);
        equip[6] = new Loot("Short Bow", "Weapon", "U", 2, 250, false, false, true, false, false, false);
        equip[7] = new Loot("Stiletto", "Weapon", "U", 3, 250, false, true, false, false, false, true);
        equip[8] = new Loot("Darts", "Weapon", "U", 4, 250, false, false, false, false, true, false);
        equip[9] = new Loot("Sylvian Scimitar", "Weapon", "U", 5, 250, false, false, true, false, false, false);


        //Rare

        //Weapon
        equip[10] = new Loot("Flame Tongue", "Weapon", "R",1 , 450, true, true, false, false, false, false);
        equip[11] = new Loot("Assassin Daggers", "Weapon", "R",2 , 450, true, false, false, false, false, true);
        equip[12] = new Loot("Mace of Smiting", "Weapon", "R",3 , 450, true, false, false, true, false, false);
        equip[13] = new Loot("OathBlow", "Weapon", "R",4, 450, true, false, true, false, false, false);
        equip[14] = new Loot("Staff of Peace", "Weapon", "R", 5, 450, true, false, false, false, true, false);
        equip[15] = new Loot("Staff of transmutation", "Weapon", "R",6 , 450, true, false, false, false, true, false);
        equip[16] = new Loot("Venom Daggers", "Weapon", "R",7 , 450, true, false, false, false, false, true);
        //Armor
        //Commons
        equip[17] = new Loot("Ecu", "Armor", "C",1 , 100, false, true, false, false, false, false);
        equip[18] = new Loot("Reinforced Leather", "Armor", "C",2 , 100, false, false, true, false, false, true);
        equip[19] = new Loot("Fine Robe", "Armor", "C",3 , 100, false, false, false, true,true , false);
        equip[20] = new Loot("Bracers", "Armor", "C", 4, 100, false, false, true, false, true, false);
        equip[21] = new Loot("Monk Robe", "Armor", "C", 5, 90, false, false, false, true, false, false);
        equip[22] = new Loot("Spiked Shield", "Armor", "C", 6, 120, false, true, false, false, false, false);

        //Uncommons
        equip[23] = new Loot("Scale Armor", "Armor", "U", 1, 200, false, true, false, true, false, false);
        equip[24] = new Loot("Chain Mail", "Armor", "U", 2, 250, false, false, false, false, false, true);
        equip[25] = new Loot("Clouted Leather", "Armor", "U", 3, 200, false, false, true, false, false, false);
        equip[26] = new Loot("Heavy Shield", "Armor", "U", 4, 250, false, true, false, false, false, false);
        equip[27] = new Loot("Quilted Robe", "Armor", "U", 5, 300, false, false, false, true, true, false);
        equip[28] = new Loot("Bracers of Defense", "Armor", "U", 6, 300, false, false, true, false, true, false);

        //Rares
        equip[29] = new Loot("Elven Hide", "Armor", "R", 1, 400, false, false, true, false, false, true);
        equip[30] = new Loot("Mithril Chain", "Armor", "R", 2, 500, false, false, false, true, false, true);
        equip[31] = new Loot("Bracers of Archery", "Armor", "R", 3, 450, false, false, true, false, false, false);
        equip[32] = new Loot("Robe of Magi", "Armor", "R", 4, 450, false, false, false, false, true, false);
        equip[33] = new Loot("Winged Shield", "Armor", "R", 5, 500, true, true, false, false, false, false);
        equip[34] = new Loot("Absorbing Shield", "Armor", "R", 6, 400, true, true, false, false, false, false);
        //accessoires


        //Commons
        equip[35] = new Loot("Mongol Helmet", "Accessory", "C", 1, 100, false, true, false, false, false, true);
        equip[36] = new Loot("Gold Pouch", "Accessory", "C", 2, 100, false, true, true, true, true, false);
        equip[37] = new Loot("Amulet of Health", "Accessory", "C", 3, 100, false, false, false, true, true, true);
        equip[38] = new Loot("Belt of Strenght", "Accessory", "C", 4, 100, false, true, false, true, false, true);
        equip[39] = new Loot("Skeleton Key", "Accessory", "C", 5, 100, false, true, true, true, true, true);
        equip[40] = new Loot("Sleeping Arrows", "Accessory", "C", 6, 100, true, false, true, false, false, false);
        equip[41] = new Loot("Detecting Eye", "Accessory", "C", 7, 100, true, true, true, true, true, true);
        //UnCommon
        equip[42] = new Loot("Kingsguard Helmet", "Accessory", "U",1 , 250, false, true, false, false, false, false);
        equip[43] = new Loot("Belt of Giants", "Accessory", "U", 2, 250, false, true, false, true, false, false);
        equip[44] = new Loot("Amulet of Elements", "Accessory", "U", 3, 250, false, false, true, true, true, false);
        equip[45] = new Loot("Cloak of Elvenkind", "Accessory", "U", 4, 250, false, false, true, false, true, true);
        equip[46] = new Loot("Cloak of Resistance", "Accessory", "U", 5, 250, false, true, true, true, true, true);

        //Rare
        equip[47] = new Loot("Boots of Travel", "Accessory", "R", 1, 450, true, false, true, true, false, true);
        equip[48] = new Loot("Cloak of Clouds", "Accessory", "R", 2, 450, true, false, true, false, true, false);
        equip[49] = new Loot("Cloak of Fire", "Accessory", "R", 3, 500, false, true, false, true, true, true);
        equip[50] = new Loot("Cloak of Poison", "Accessory", "R", 4, 500, false, true, true, true, true, true);
        equip[51] = new Loot("Poison Arrows", "Accessory", "R", 5, 500, false, false, true, false, false, false);

        //Others
        //Weapon
        equip[52] = new Loot("Sword +1", "Weapon", "B", 1, 70, false, true, false, false, false, false);
        equip[53] = new Loot("Bow +1", "Weapon", "B", 2, 70, false, false, true, false, false, false);
        equip[54] = new Loot("Mace +1", "Weapon", "B", 3, 70, false, false, false, true, false, false);
        equip[55] = new Loot("Staff +1", "Weapon", "B", 4, 70, false, false, false, false, true, false);
        equip[56] = new Loot("Daggers +1", "Weapon", "B", 5, 70, false, false, false, false, false, true);
        //Armor
        equip[57] = new Loot("Shield +1", "Armor", "B", 1, 70, false, true, false, false, false, false);
        equip[58] = new Loot("Leather +1", "Armor", "B", 2, 70, false, false, true, false, false, false);
        equip[59] = new Loot("Robe +1", "Armor", "B", 3, 70, false, false, false, true, false, false);
        equip[60] = new Loot("Robe +1", "Armor", "B", 4, 70, false, false, false, false, true, false);
        equip[61] = new Loot("Leather +1", "Armor", "B", 5, 70, false, false, false, false, false, true);
        //Accessory
        equip[62] = new Loot("Helmet +1", "Accessory", "B", 1, 70, false, true, false, false, false, false);
        equip[63] = new Loot("Elven Boots", "Accessory", "B", 2, 70, false, false, true, false, false, false);
        equip[64] = new Loot("Divine Cross", "Accessory", "B", 3, 70, false, false, false, true, false, false);
        equip[65] = new Loot("Mana Amulet", "Accessory", "B", 4, 70, false, false, false, false, true, false);
        equip[66] = new Loot("Cloak +1", "Accessory", "B", 5, 70, false, false, false, false, false, true);







        // Must run after the catalog is filled, since it reads equip through every pool index to
        // test the class flags.
        InitClassLoot();
        



    }

    /// <summary>
    /// Shared access point for other scripts; it returns whichever instance last ran Start.
    /// </summary>
    public static InventoryROGUE Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Slides the inventory panel in and hides the regular UI; MoveIn, clickInfo and
    /// InventoryRogueOff are the ways back.
    /// </summary>
    public void MoveOut()
    {
        // Opens only when no other prompt holds questionAsk, unless the shop or temple asked for
        // the inventory, in which case it opens over their panel even though questionAsk is
        // already set.
        if (!GlobalData.questionAsk || GameManagerROGUE.idAtShop || GameManagerROGUE.UncurseAtTemple)
        {
            UIHOLD.SetActive(false);
            ShopRPG.SetActive(false);
            TempleRPG.SetActive(false);
            // questionAsk stays raised while the panel is open; MoveIn lowers it again unless it
            // reopens the shop or temple, and InventoryRogueOff always lowers it.
            GlobalData.questionAsk = true;
            // Finishing any slide still running under the same id keeps two tweens from driving
            // the transform at once; the new slide reuses that id so the next call can finish it
            // in turn.
            DOTween.Complete("moveINV");
            // Local x of -500 is the open position and 123 the closed one used by MoveIn and
            // InventoryRogueOff; the last argument snaps the tween to whole units.
            transform.DOLocalMove(new Vector3(-500, -339, 11), .2f, true).SetId("moveINV");
            ShowInv.SetActive(true);
            // Opening from the shop or temple swaps in that place's identify or uncurse button,
            // which charge 30 gold and 60 piety instead of 50 and 100.
            if (GameManagerROGUE.idAtShop)
            {
                IdentifyButton.SetActive(false);
                IdentifyButtonShop.SetActive(true);
            }
            if (GameManagerROGUE.UncurseAtTemple)
            {
                UncurseButton.SetActive(false);
                UncurseButtonTemple.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Slides the panel back out and restores the regular UI, or the shop or temple panel when the
    /// inventory was opened from one of them.
    /// </summary>
    public void MoveIn()
    {
        // Closing is refused while an item is on the cursor, since the item is unparented from its
        // slot and would be left floating.
        if (itemOnTheMove == -1)
        {
            UIHOLD.SetActive(true);
            GlobalData.questionAsk = false;
            DOTween.Complete("moveINV");
            transform.DOLocalMove(new Vector3(123, -339, 11), .2f, true).SetId("moveINV");
            ShowInv.SetActive(false);
            // After a shop visit the shop panel comes back and questionAsk is raised again,
            // undoing the lowering above; the flag is cleared so the next close is plain. The
            // temple block below does the same for the temple.
            if (GameManagerROGUE.idAtShop)
			{
				GameManagerROGUE.idAtShop = false;
            	ShopRPG.SetActive (true);
                IdentifyButton.SetActive (true);
                IdentifyButtonShop.SetActive(false);
				GlobalData.questionAsk = true;
			}
            if (GameManagerROGUE.UncurseAtTemple)
			{
				GameManagerROGUE.UncurseAtTemple = false;
				TempleRPG.SetActive (true);
                UncurseButton.SetActive(true);
                UncurseButtonTemple.SetActive(false);
				GlobalData.questionAsk = true;
			}
        }

    }

    /// <summary>
    /// Handles a click on slot posiNum, 1–43. With empty hands it lifts the item there; clicking
    /// the origin slot puts the carried item back; a click elsewhere drops it into an empty bag
    /// slot, equips it into the matching empty equip slot, or swaps it with the item already
    /// equipped.
    /// </summary>
    private void clickPos(int posiNum)
    {
        // First entry whose position equals the clicked slot, or -1 when the slot is empty; the
        // break keeps the first match.
        int foundInventory = -1;
        for (int i = 0; i < equiped.Count; i++)
        {
            if (equiped[i].position == posiNum)
            {
                foundInventory = i;
                break;
            }
        }

        // Pickup branch: only runs with empty hands and while cantTakeAnother is down.
        if (itemOnTheMove == -1 & cantTakeAnother == false)
        {
            // foundInventory may be -1 here, in which case posiMove records the clicked slot but
            // nothing is carried and the next click is treated as another pickup.
            itemOnTheMove = foundInventory;
            posiMove = posiNum;
            if (foundInventory != -1)
            {
                // Green marks the carried item; the drop paths set it back to white, and
                // BuyIdentify sets white or red.
                equiped[foundInventory].item.GetComponent<tk2dSprite>().color = new Color(0.57f, 0.93f, 0.36f, 1f);
                // Unparenting lets MoveToCursor move the sprite freely; position and occupiedSpace
                // still name the origin slot until the drop.
                equiped[foundInventory].item.transform.parent = null;
                AudioController.Play("Slide");
                equiped[foundInventory].item.GetComponent<MoveToCursor>().enabled = true;
            }           
        }
        else if (itemOnTheMove == foundInventory || itemOnTheMove == -1)
        {
            // Clicking the origin slot finds the carried item itself, so it goes back home;
            // reaching here with itemOnTheMove at -1 means the pickup was held back by
            // cantTakeAnother, and nothing happens.
            if (itemOnTheMove != -1) { ReplaceItem(); }
        }
        else
        {
            // The target slot is empty: the drop is either an equip into slot 41–43 or a move to
            // another bag slot.
            if (foundInventory == -1)
            {


                //If the item match the class segment try placing it in an boost slot
                bool classOk = false;
                // classOk reads the catalog flag named after the player's class number; a class
                // number outside 0–4 leaves it false, so such a player cannot equip by drag.
                switch (GlobalData.PLAYER_CLASSNUM)
                {
                    case 0:
                        if (equip[equiped[itemOnTheMove].id].classe0)
                        {
                            classOk = true;
                        }
                        break;
                    case 1:
                        if (equip[equiped[itemOnTheMove].id].classe1)
                        {
                            classOk = true;
                        }
                        break;
                    case 2:
                        if (equip[equiped[itemOnTheMove].id].classe2)
                        {
                            classOk = true;
                        }
                        break;
                    case 3:
                        if (equip[equiped[itemOnTheMove].id].classe3)
                        {
                            classOk = true;
                        }
                        break;
                    case 4:
                        if (equip[equiped[itemOnTheMove].id].classe4)
                        {
                            classOk = true;
                        }
                        break;
                }

                // Each equip slot takes only its own type: 41 weapons (type 0), 42 armor (1), 43
                // accessories (2). The single & and | evaluate every operand, but each is a plain
                // bool, so the result equals the && and || form.
                if ((posiNum == 41 & equiped[itemOnTheMove].type == 0 & classOk) | (posiNum == 42 & equiped[itemOnTheMove].type == 1 & classOk) | (posiNum == 43 & equiped[itemOnTheMove].type == 2 & classOk))
                {
                    // The curse is read before anything changes and passed to EquipItem, whose
                    // cursed branch subtracts the bonus, so a cursed item put on applies its bonus
                    // as a penalty.
                    bool wasCursed = equiped[itemOnTheMove].cursed;
                    if (wasCursed)
                    {
                        equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
                        AudioController.Play("RireDemon");
                    }
                    equiped[itemOnTheMove].identified = true;
                    // testUnloked reads equiped[itemOnTheMove], so it has to run while
                    // itemOnTheMove still points at this entry; the same holds in each equip path
                    // below.
                    testUnloked();
                    equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                    equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                    // Parenting to the slot anchor and zeroing the local position snaps the sprite
                    // onto the slot; position is updated so later scans find it there.
                    equiped[itemOnTheMove].item.transform.parent = pos[posiNum - 1].transform;
                    equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                    equiped[itemOnTheMove].position = posiNum;
                    // Frees the origin slot and claims the new one, both indexed by slot minus
                    // one; for a bag-to-equip move this frees a bag entry and sets entry 40, 41 or
                    // 42.
                    occupiedSpace[posiMove - 1] = false;
                    occupiedSpace[posiNum - 1] = true;
                    AudioController.Play("Slide");
                    // Applies the item's effect using its stored tier; a later removal must pass
                    // the same tier for the two to cancel.
                    EquipItem(equiped[itemOnTheMove].id, wasCursed, equiped[itemOnTheMove].tier);



                    // posiMove keeps the old slot number; the next pickup overwrites it before it
                    // is read again.
                    itemOnTheMove = -1;
                }

                //Else try to place it in the pocket
                else if (posiNum < 41 && !(posiMove > 40 & equiped[itemOnTheMove].cursed))
                {
                    // Bag drop: any empty bag slot takes the item, except that a cursed item
                    // lifted from an equip slot fails the test above and simply stays on the
                    // cursor, with no sound.
                    AudioController.Play("Slide");
                    equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
                    equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
                    equiped[itemOnTheMove].item.transform.parent = pos[posiNum - 1].transform;
                    equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
                    equiped[itemOnTheMove].position = posiNum;
                    // Leaving an equip slot with an uncursed item is an unequip: EquipItem's
                    // cursed branch subtracts what the equip added, with the same tier, so Morning
                    // Star at tier 2 goes from +16 back to 0. EquipItem also writes the slot's id,
                    // so the -1 resets below must come after it.
                    if (posiMove > 40 & !equiped[itemOnTheMove].cursed)
                    {
                        EquipItem(equiped[itemOnTheMove].id, true, equiped[itemOnTheMove].tier);
						if (posiMove == 41) {
							// The small equipped-item icon named miniItemShop1, 2 or 3 belongs to
							// slot 41, 42 or 43; it is found by name, so a renamed icon would
							// survive the unequip.
							Destroy (GameObject.Find ("miniItemShop1"));
							GlobalData.weaponEquiped = -1;
                            GlobalData.weaponPower = -1;
							// ShowUpgradePlayer runs after the id and power reset so it sees the
							// slot as empty.
							GameManagerROGUE.Instance.ShowUpgradePlayer ();
						}
						else if (posiMove == 42) {
							Destroy (GameObject.Find ("miniItemShop2"));
							GlobalData.armorEquiped = -1;
                            GlobalData.armorPower = -1;
							GameManagerROGUE.Instance.ShowUpgradePlayer ();
						}
						else if (posiMove == 43) {
							Destroy (GameObject.Find ("miniItemShop3"));
							GlobalData.accessoryEquiped = -1;
                            GlobalData.accessoryPower = -1;
							GameManagerROGUE.Instance.ShowUpgradePlayer ();
						}

                    }
                    itemOnTheMove = -1;

                    // posiMove is still the origin here, so freeing it after the move is correct;
                    // the target slot is claimed in the same step.
                    occupiedSpace[posiMove - 1] = false;
                    occupiedSpace[posiNum - 1] = true;
                }
            }
            else
            {
                // The target slot is occupied. A swap needs it to be an equip slot whose
                // GlobalData id is set and whose type matches the carried item; an occupied bag
                // slot falls through to the NotGood sound.
                if ((posiNum == 41 & GlobalData.weaponEquiped != -1 & equiped[itemOnTheMove].type == 0) | (posiNum == 42 & GlobalData.armorEquiped != -1 & equiped[itemOnTheMove].type == 1) | (posiNum == 43 & GlobalData.accessoryEquiped != -1 & equiped[itemOnTheMove].type == 2))
                {
                    bool classOk = false;
                    switch (GlobalData.PLAYER_CLASSNUM)
                    {
                        case 0:
                            if (equip[equiped[itemOnTheMove].id].classe0)
                            {
                                classOk = true;
                            }
                            break;
                        case 1:
                            if (equip[equiped[itemOnTheMove].id].classe1)
                            {
                                classOk = true;
                            }
                            break;
                        case 2:
                            if (equip[equiped[itemOnTheMove].id].classe2)
                            {
                                classOk = true;
                            }
                            break;
                        case 3:
                            if (equip[equiped[itemOnTheMove].id].classe3)
                            {
                                classOk = true;
                            }
                            break;
                        case 4:
                            if (equip[equiped[itemOnTheMove].id].classe4)
                            {
                                classOk = true;
                            }
                            break;
                    }

                    if (classOk)
                    {

                        // Scans to the last entry at the target slot; foundInventory above already
                        // found the first, and normally only one entry sits there.
                        int foundinvent2 = -1;
                        for (int i = 0; i < equiped.Count; i++)
                        {
                            if (equiped[i].position == posiNum)
                            {
                                foundinvent2 = i;
                            }
                        }


                        // A cursed equipped item cannot be displaced: the swap is skipped with no
                        // sound and the carried item stays on the cursor.
                        if (!equiped[foundinvent2].cursed)
                        {
                            bool wasCursed = equiped[itemOnTheMove].cursed;
                            if (wasCursed)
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

                            // The displaced item goes to the carried item's origin slot, so both
                            // slots stay occupied and occupiedSpace needs no change.
                            equiped[foundinvent2].item.transform.parent = pos[posiMove - 1].transform;
                            equiped[foundinvent2].item.transform.localPosition = new Vector3(0, 0, 0);
                            equiped[foundinvent2].position = posiMove;

                            // The old item's effect is taken off first, using its own stored tier,
                            // so the new item's effect applies on a clean base.
                            EquipItem(equiped[foundinvent2].id, true, equiped[foundinvent2].tier);

                            // DestroyImmediate removes the icon now instead of at frame end, so a
                            // lookup by that name later in this frame, including inside the
                            // EquipItem call below, no longer finds the old one.
                            if (equiped[foundinvent2].type == 0)
                            {
                                DestroyImmediate(GameObject.Find("miniItemShop1"));
                            }
                            else if (equiped[foundinvent2].type == 1)
                            {
                                DestroyImmediate(GameObject.Find("miniItemShop2"));
                            }
                            else if (equiped[foundinvent2].type == 2)
                            {
                                DestroyImmediate(GameObject.Find("miniItemShop3"));
                            }
                            // The new item goes on last, with its curse passed along as in the
                            // empty-slot equip path.
                            EquipItem(equiped[itemOnTheMove].id, wasCursed, equiped[itemOnTheMove].tier);
                            itemOnTheMove = -1;
                        }
                    }

                }

                else if (posiNum < 41 && posiMove > 40 & equiped[itemOnTheMove].cursed)
                {
                    // A cursed item lifted from an equip slot and dropped on an occupied bag slot.
                    // In C# & binds tighter than &&, so the test reads posiNum < 41 && (posiMove >
                    // 40 & cursed).
                    AudioController.Play("NotGood");
                }
                else
                {
                    // Any other occupied target, such as another bag slot, refuses the drop; the
                    // item stays on the cursor.
                    AudioController.Play("NotGood");
                }
            }


        }

    }

    //Add a looted item to the pocket
    public void AddItem(int typeItem, int numItem)
    {
		// typeItem 24 adds equipment with numItem a catalog index, 25 a potion and 26 a scroll
		// with numItem counted from 1. The first free bag slot is taken, so the caller has to make
		// sure one exists; GlobalData.InventoryFull reports when none is left.
		UIManagerROGUE.Instance.UpdatePlayerStats();

        int theSpace = 0;


        // Tier for loot prefabs and for the stored entry: the dungeon minizone capped at 4, so
        // minizone 6 gives Tier4 and minizone 2 stays Tier2.
        int minizone = GlobalData.DUNGEON_MINIZONE;
        if (GlobalData.DUNGEON_MINIZONE > 4)
        {
            minizone = 4;
        }

        GameObject prefabLoaded;
        //Find a spot available
        for (int i = 0; i < 40; i++)
        {
            // Scans bag slots 1 to 40 and claims the first free one at once, before any prefab is
            // made; equip slots 41–43 are never chosen here.
            if (!occupiedSpace[i])
            {
                theSpace = i + 1;
                occupiedSpace[i] = true;
                break;
            }
        }

        //Add the corresponding item in the inventory
        if (typeItem == 24)
        {
            bool curse = false;
            // Random.Range with int bounds excludes the upper bound, giving 0 to 10; values 0–3
            // curse the item, 4 chances in 11, about 36%.
            int prob = Random.Range(0, 11);
            if (prob <= 3)
            {
                curse = true;
            }
            //if TYPE = Weapon
            if (equip[numItem].type == "Weapon")
            {
                // Prefab path from tier, type, rarity and id: minizone 2 and an uncommon weapon
                // give Prefabs/DropInBag/Tier2/DropWeaponU followed by the entry's id.
                prefabLoaded = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + minizone + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                prefabLoaded.transform.parent = pos[theSpace - 1].transform;
                // New drops are stored unidentified with charge 3; the three type blocks differ
                // only in the type code 0, 1 or 2 and in which type string they match.
                equiped.Add(new Looted(0, numItem, minizone, curse, false, theSpace, 3, prefabLoaded));
            }

            //if TYPE = Armor
            if (equip[numItem].type == "Armor")
            {
                prefabLoaded = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + minizone  + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                prefabLoaded.transform.parent = pos[theSpace - 1].transform;
                equiped.Add(new Looted(1, numItem, minizone, curse, false, theSpace, 3, prefabLoaded));
            }

            //if TYPE = Accessory
            if (equip[numItem].type == "Accessory")
            {
                prefabLoaded = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + minizone + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                prefabLoaded.transform.parent = pos[theSpace - 1].transform;
                equiped.Add(new Looted(2, numItem, minizone, curse, false, theSpace, 3, prefabLoaded));
            }
        }
        else if (typeItem == 25)
        {
            bool iden = false;
            // Potion numbers start at 1, hence the -1 into the known table; a known potion shows
            // its own sprite and arrives identified, an unknown one shows the generic DropPotion0.
            if (GlobalData.KnownPotionsRogue[numItem - 1])
            {
                prefabLoaded = Instantiate(Resources.Load("Prefabs/DropInBag/DropPotion" + numItem) as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                iden = true;
            }
            else
            {
                prefabLoaded = Instantiate(Resources.Load("Prefabs/DropInBag/DropPotion0") as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
            }
            prefabLoaded.transform.parent = pos[theSpace - 1].transform;
            // Potions take DUNGEON_BASEZONE as tier, are never cursed and have charge 1.
            equiped.Add(new Looted(3, numItem, GlobalData.DUNGEON_BASEZONE, false,iden, theSpace, 1, prefabLoaded));
        }
        else if (typeItem == 26)
        {
            // Scrolls follow the potion rules with their own known table and prefabs, and type
            // code 4.
            bool iden = false;
            if (GlobalData.KnownScrollsRogue[numItem - 1])
            {
                prefabLoaded = Instantiate(Resources.Load("Prefabs/DropInBag/DropScroll" + numItem) as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                iden = true;
            }
            else
            {
                prefabLoaded = Instantiate(Resources.Load("Prefabs/DropInBag/DropScroll0") as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
            }
            prefabLoaded.transform.parent = pos[theSpace - 1].transform;
            equiped.Add(new Looted(4, numItem, GlobalData.DUNGEON_BASEZONE, false, iden, theSpace, 1, prefabLoaded));
        }

        // Only bag slots 1–40 count; this method only ever raises InventoryFull, while GoSell and
        // UseItem lower it.
        bool full = true;
        for (int i = 0; i < 40; i++)
        {
            if (!occupiedSpace[i])
            {
                full = false;
            }
        }
        //Check if full
        
        if (full)
        {
            GlobalData.InventoryFull = true;
        }



    }

    //Add Shop item to the pocket
    public void AddShopItem(int numItem)
    {
        // A bought item goes straight into its equip slot when GlobalData shows that slot empty,
        // else into the first free bag slot. It is stored identified, uncursed, with
        // DUNGEON_BASEZONE as tier and charge 3. Placing it in the equip slot writes the equipped
        // id but does not call EquipItem here.
        UIManagerROGUE.Instance.UpdatePlayerStats();
        int theSpace = 0;
        GameObject toCreate;


        if (equip[numItem].type == "Weapon")
        {

            // -1 marks an empty weapon slot, so a bought weapon lands in slot 41 and its id is
            // recorded at once.
            if (GlobalData.weaponEquiped == -1)
            {
                theSpace = 41;
                GlobalData.weaponEquiped = numItem;
            }
            else
            {
                // With the weapon slot taken, the item goes to the first free bag slot, which is
                // claimed before the prefab is made.
                for (int i = 0; i < 40; i++)
                {
                    if (!occupiedSpace[i])
                    {
                        theSpace = i + 1;
                        occupiedSpace[i] = true;
                        break;
                    }
                }
            }

            // Basic entries use the class's own prefab: item, the class name, and 1, 2 or 3 for
            // weapon, armor and accessory; ReplaceItems rebuilds the same path from type + 1.
            if (equip[numItem].rarity == "B")
            {
                toCreate = Instantiate(Resources.Load("Prefabs/DropInBag/Basic/item" + GlobalData.PLAYER_CLASS + "1") as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                toCreate.transform.parent = pos[theSpace - 1].transform;
                equiped.Add(new Looted(0, numItem, GlobalData.DUNGEON_BASEZONE, false, true, theSpace, 3, toCreate));
            }
            else
            {
                // Other rarities use the tier path with DUNGEON_BASEZONE as tier, where AddItem
                // uses the capped minizone instead.
                toCreate = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + GlobalData.DUNGEON_BASEZONE + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                toCreate.transform.parent = pos[theSpace - 1].transform;
                equiped.Add(new Looted(0, numItem, GlobalData.DUNGEON_BASEZONE, false, true, theSpace, 3, toCreate));

            }
            

        }
        // Armor repeats the weapon placement with slot 42 and suffix 2.
        if (equip[numItem].type == "Armor")
        {
			if (GlobalData.armorEquiped == -1) {
				theSpace = 42;
				GlobalData.armorEquiped = numItem;
			} else {
				for (int i = 0; i < 40; i++) {
					if (!occupiedSpace [i]) {
						theSpace = i + 1;
						occupiedSpace [i] = true;
						break;
					}
				}
			}

            if (theSpace == 42) GlobalData.armorEquiped = numItem;

            if (equip[numItem].rarity == "B")
            {
                toCreate = Instantiate(Resources.Load("Prefabs/DropInBag/Basic/item" + GlobalData.PLAYER_CLASS + "2" ) as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                toCreate.transform.parent = pos[theSpace - 1].transform;
                equiped.Add(new Looted(1, numItem, GlobalData.DUNGEON_BASEZONE, false, true, theSpace, 3, toCreate));
            }
            else
            {
                toCreate = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + GlobalData.DUNGEON_BASEZONE + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                toCreate.transform.parent = pos[theSpace - 1].transform;
                equiped.Add(new Looted(1, numItem, GlobalData.DUNGEON_BASEZONE, false, true, theSpace, 3, toCreate));

            }
            

        }
        // Accessories repeat the weapon placement with slot 43 and suffix 3.
        if (equip[numItem].type == "Accessory")
        {

			if (GlobalData.accessoryEquiped == -1) {
				theSpace = 43;
				GlobalData.accessoryEquiped = numItem;
			} else {
				for (int i = 0; i < 40; i++) {
					if (!occupiedSpace [i]) {
						theSpace = i + 1;
						occupiedSpace [i] = true;
						break;
					}
				}
			}

            if (theSpace == 43) GlobalData.accessoryEquiped = numItem;


            if (equip[numItem].rarity == "B")
            {
                toCreate = Instantiate(Resources.Load("Prefabs/DropInBag/Basic/item" + GlobalData.PLAYER_CLASS + "3" ) as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                toCreate.transform.parent = pos[theSpace - 1].transform;
                equiped.Add(new Looted(2, numItem, GlobalData.DUNGEON_BASEZONE, false, true, theSpace, 3, toCreate));
            }
            else
            {
                toCreate = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + GlobalData.DUNGEON_BASEZONE + "/Drop" + equip[numItem].type + equip[numItem].rarity + equip[numItem].id) as GameObject, pos[theSpace - 1].transform.position, transform.rotation) as GameObject;
                toCreate.transform.parent = pos[theSpace - 1].transform;
                equiped.Add(new Looted(2, numItem, GlobalData.DUNGEON_BASEZONE, false, true, theSpace, 3, toCreate));

            }
            

        }

        bool full = true;
        for (int i = 0; i < 40; i++)
        {
            if (!occupiedSpace[i])
            {
                full = false;
            }
        }
        //Check if full
        
        if (full)
        {
            GlobalData.InventoryFull = true;
        }



    }

    //Equip an item in the 3 corresponding places
    public void EquipItem(int numItem, bool cursed, int tier)
    {
		// Applies catalog entry numItem with an effect scaled by tier, or subtracts it when cursed
		// is true. The subtracting branch serves equipping a cursed item (a penalty), unequipping,
		// and the undo calls in GoUncurse and GoSell. Crude Sword at tier 3 adds 12 to
		// PLAYER_ATTACK_BONUS_EQUIP; removal takes 12 off.
		int lootTier = tier;
        // The sound follows the cursed argument, so a plain unequip, which passes true, plays the
        // unequip sound too.
        if (cursed)
        {
            AudioController.Play("UnEquip");
        }
        else
        {
            AudioController.Play("Equip");
        }


        // Whatever the branch, the slot's id becomes numItem and its power icon is hidden; callers
        // that unequip set the id back to -1 afterwards, and the power cases below show the icon
        // again.
        if (equip[numItem].type == "Weapon")
        {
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

        // Each case's uncursed branch also records a power code in weaponPower, armorPower or
        // accessoryPower, -1 where the item has none, and redraws the slot with ShowWeapon,
        // ShowArmor or ShowAccessory. An id with no case changes nothing here.
        switch (numItem)
        {
            //COMMON
            case 0:
                // Crude weapons 0–4 all give 4 per tier; the cursed branch only subtracts and
                // leaves the slot display as it was.
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 1:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 2:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 3:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;

            case 4:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            // Uncommon weapons give 8, 9, 8, 8 and 10 per tier for cases 5 to 9; cases 6 and 9
            // also write the class's entry in LevelData.playerRange.
            case 5:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 8 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 8 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            case 6:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 9 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 9 * lootTier;
                    // Equipping case 6 sets this class's range to 1; its cursed branch leaves the
                    // range unchanged.
                    LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 7:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 8 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 8 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }




                break;
            // Case 8 switches the damage type: 0 on equip, 1 on the cursed branch.
            case 8:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 8 * lootTier;
                    GlobalData.PLAYER_DAMAGES_TYPE = 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem,tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 8 * lootTier;
                    GlobalData.PLAYER_DAMAGES_TYPE = 0;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 9 sets range 1 on the cursed branch and 0 on equip.
            case 9:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * lootTier;
                    LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * lootTier;
                    LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] = 0;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }



                break;
            // Rare weapons 10–15 share a pattern: 10 per tier, a power code, and the weapon power
            // icon shown once weaponCharge reaches 3, with its texture set either way. The cursed
            // branch hides the icon.
            case 10:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * lootTier;
                    GlobalData.PLAYER_DAMAGES_TYPE = 0;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[0].SetActive(false);
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = 16;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * lootTier;
                    // Case 10 also sets damage type 1 on equip and 0 on the cursed branch.
                    GlobalData.PLAYER_DAMAGES_TYPE = 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    // The icon appears at a charge of 3 or more; below that the texture is still
                    // set, so the icon is correct when it is later shown.
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[0];
                }



                break;
            case 11:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[0].SetActive(false);
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = 20;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[1];
                }

                break;
            case 12:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[0].SetActive(false);
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -2;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[2];
                }



                break;
            case 13:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[0].SetActive(false);
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = 9;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[3];
                }


                break;
            case 14:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[0].SetActive(false);
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = 14;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[4];
                }


                break;
            case 15:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[0].SetActive(false);
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = 12;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    if (GlobalData.weaponCharge >= 3)
                    {
                        miniPower[0].SetActive(true);
                    }
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[5];
                }

                break;
            // Venom Daggers keep their poison share in PLAYER_ATTACK_BONUS_POISON, so removal
            // takes off what was stored: at tier 3 the share is 6, thiefPoison rises by 6, and
            // removal takes 6 off before zeroing the share.
            case 16:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 10 * lootTier;
                    GlobalData.thiefPoison -= GlobalData.PLAYER_ATTACK_BONUS_POISON;
                    GlobalData.PLAYER_ATTACK_BONUS_POISON = 0;
                    poisonTXT.text = "+" + GlobalData.thiefPoison;
                    poisonTXT.Commit();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 10 * lootTier;
                    GlobalData.PLAYER_ATTACK_BONUS_POISON = 2 * lootTier;
                    GlobalData.thiefPoison += GlobalData.PLAYER_ATTACK_BONUS_POISON;
                    poisonTXT.text = "+" + GlobalData.thiefPoison;
                    poisonTXT.Commit();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;

            // Armor cases 17–34 scale PLAYER_DEFENSE_BONUS_EQUIP by tier, 2 to 7 per tier, some
            // also moving mana, life or attack.
            case 17:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 3 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem,tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 3 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            case 18:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem,tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Current and maximum mana move together by 5 per tier; removal floors current mana at
            // 0 but not the maximum. At tier 2 both rise by 10 and fall by 10.
            case 19:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    GlobalData.PLAYER_MANA -= 5 * lootTier;
                    GlobalData.PLAYER_MANAMAX -= 5 * lootTier;
                    if (GlobalData.PLAYER_MANA < 0)
                    {
                        GlobalData.PLAYER_MANA = 0;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    GlobalData.PLAYER_MANA += 5 * lootTier;
                    GlobalData.PLAYER_MANAMAX += 5 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 20, like case 22 below, adds 1 attack per tier on top of 2 defense per tier,
            // and its cursed branch takes both off.
            case 20:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 1 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 1 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Piety is capped at 999 on equip and floored at 0 on removal, so the two need not
            // cancel near a bound: at 995 and tier 1, equip stops at 999 and removal leaves 989.
            // The blessing sound plays in both branches.
            case 21:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    GlobalData.PLAYER_PIETY -= 10 * lootTier;
                    if (GlobalData.PLAYER_PIETY < 0)
                    {
                        GlobalData.PLAYER_PIETY = 0;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    GlobalData.PLAYER_PIETY += 10 * lootTier;
                    if (GlobalData.PLAYER_PIETY > 999)
                    {
                        GlobalData.PLAYER_PIETY = 999;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                AudioController.Play("Benediction");
                break;
            case 22:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 1 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 1 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Uncommon armor 23–26 give plain defense: 5, 5, 4 and 6 per tier.
            case 23:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 5 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 5 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            case 24:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 5 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 5 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            case 25:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            case 26:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 6 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP +=  6 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 27 adds 8 mana and 8 maximum mana per tier with 4 defense; removal floors
            // current mana at 0.
            case 27:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 4 * lootTier;
                    GlobalData.PLAYER_MANAMAX -= 8 * lootTier;
                    GlobalData.PLAYER_MANA -= 8 * lootTier;
                    if (GlobalData.PLAYER_MANA < 0)
                    {
                        GlobalData.PLAYER_MANA = 0;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 4 * lootTier;
                    GlobalData.PLAYER_MANA += 8 * lootTier;
                    GlobalData.PLAYER_MANAMAX += 8 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 28 moves life and maximum life by 10 per tier; current life is floored at 0 on
            // removal, the maximum is not.
            case 28:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 4 * lootTier;
                    GlobalData.PLAYER_LIFEMAX -= 10 * lootTier;
                    GlobalData.PLAYER_LIFE -= 10 * lootTier;
                    if (GlobalData.PLAYER_LIFE < 0)
                    {
                        GlobalData.PLAYER_LIFE = 0;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 4 * lootTier;
                    GlobalData.PLAYER_LIFE += 10 * lootTier;
                    GlobalData.PLAYER_LIFEMAX += 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Cases 29 and 30 follow case 28 with 15 and 18 life per tier and 5 and 6 defense.
            case 29:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 5 * lootTier;
                    GlobalData.PLAYER_LIFEMAX -= 15 * lootTier;
                    GlobalData.PLAYER_LIFE -= 15 * lootTier;
                    if (GlobalData.PLAYER_LIFE < 0)
                    {
                        GlobalData.PLAYER_LIFE = 0;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 5 * lootTier;
                    GlobalData.PLAYER_LIFE += 15 * lootTier;
                    GlobalData.PLAYER_LIFEMAX += 15 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            case 30:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 6 * lootTier;
                    GlobalData.PLAYER_LIFEMAX -= 18 * lootTier;
                    GlobalData.PLAYER_LIFE -= 18 * lootTier;
                    if (GlobalData.PLAYER_LIFE < 0)
                    {
                        GlobalData.PLAYER_LIFE = 0;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 6 * lootTier;
                    GlobalData.PLAYER_LIFE += 18 * lootTier;
                    GlobalData.PLAYER_LIFEMAX += 18 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 31 adds 2 attack per tier besides 5 defense.
            case 31:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 5 * lootTier;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 5 * lootTier;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 32 adds 12 mana and maximum mana per tier besides 5 defense.
            case 32:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 5 * lootTier;
                    GlobalData.PLAYER_MANAMAX -= 12 * lootTier;
                    GlobalData.PLAYER_MANA -= 12 * lootTier;
                    if (GlobalData.PLAYER_MANA < 0)
                    {
                        GlobalData.PLAYER_MANA = 0;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 5 * lootTier;
                    GlobalData.PLAYER_MANA += 12 * lootTier;
                    GlobalData.PLAYER_MANAMAX += 12 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Cases 33 and 34 are the armor items with powers: 7 defense per tier, and the armor
            // icon once armorCharge reaches 3, with texture 6 or 2.
            case 33:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 7 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[1].SetActive(false);
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = 17;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 7 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    if (GlobalData.armorCharge >= 3)
                    {
                        miniPower[1].SetActive(true);
                    }
                    miniPower[1].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[6];
                }
                break;
            case 34:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 7 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[1].SetActive(false);
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -2;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 7 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    if (GlobalData.armorCharge >= 3)
                    {
                        miniPower[1].SetActive(true);
                    }
                    miniPower[1].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[2];
                }
                break;
            // Accessory cases 35–51 mix tier-scaled stats with GlobalData flags; the flag items
            // set the flag on equip and clear it on the cursed branch, with no tier involved.
            case 35:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 36 only toggles GOLDPOUCH: a cursed one leaves the flag false instead of giving
            // a penalty.
            case 36:
                if (cursed)
                {
                    GlobalData.GOLDPOUCH = false;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.GOLDPOUCH = true;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 37 moves life and maximum life by 15 per tier with no defense; removal floors
            // current life at 0.
            case 37:
                if (cursed)
                {
                    GlobalData.PLAYER_LIFEMAX -= 15 * lootTier;
                    GlobalData.PLAYER_LIFE -= 15 * lootTier;
                    if (GlobalData.PLAYER_LIFE < 0)
                    {
                        GlobalData.PLAYER_LIFE = 0;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_LIFE += 15 * lootTier;
                    GlobalData.PLAYER_LIFEMAX += 15 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            case 38:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 39 only toggles allDOORS, in the same way as the gold pouch.
            case 39:
                if (cursed)
                {
                    GlobalData.allDOORS = false;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.allDOORS = true;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 40 gives no stat; equipping records power code 1 and shows the accessory icon
            // once accessoryCharge reaches 3.
            case 40:
                if (cursed)
                {
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[2].SetActive(false);
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = 1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    if (GlobalData.accessoryCharge >= 3)
                    {
                        miniPower[2].SetActive(true);
                    }
                    miniPower[2].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[7];
                }
                break;
            // Case 41 toggles seeTRAPS and has the game manager redraw traps in both branches; its
            // cursed branch also clears accessoryEquiped itself.
            case 41:
                if (cursed)
                {
                    GlobalData.seeTRAPS = false;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    GlobalData.accessoryEquiped = -1;
                    GameManagerROGUE.Instance.ShowAllTraps();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.seeTRAPS = true;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    GameManagerROGUE.Instance.ShowAllTraps();
                }
                break;
            // Cases 42 and 43 give 3 defense or 4 attack per tier and nothing else.
            case 42:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 3 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 3 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            case 43:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 4 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            case 44:
                if (cursed)
                {
                    // Removal subtracts 6 × tier from vsELEMENTS, so a clean amulet returns it to 0.
                    GlobalData.vsELEMENTS -= 6 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    // Assignment rather than addition: the value becomes 6 per tier whatever it
                    // held before.
                    GlobalData.vsELEMENTS = 6 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 45 gives 1 defense and 2 attack per tier.
            case 45:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 1 * lootTier;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP -= 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 1 * lootTier;
                    GlobalData.PLAYER_ATTACK_BONUS_EQUIP += 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 46 gives 2 defense and 10 life per tier, with life floored at 0 on removal.
            case 46:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    GlobalData.PLAYER_LIFEMAX -= 10 * lootTier;
                    GlobalData.PLAYER_LIFE -= 10 * lootTier;
                    if (GlobalData.PLAYER_LIFE < 0)
                    {
                        GlobalData.PLAYER_LIFE = 0;
                    }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    GlobalData.PLAYER_LIFE += 10 * lootTier;
                    GlobalData.PLAYER_LIFEMAX += 10 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Cases 47 and 48 are accessories with powers, 17 and 19, both with 2 defense per
            // tier; the accessory icon shows once accessoryCharge reaches 3.
            case 47:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[2].SetActive(false);
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = 17;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    if (GlobalData.accessoryCharge >= 3)
                    {
                        miniPower[2].SetActive(true);
                    }
                    miniPower[2].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[6];
                }
                break;
            case 48:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    miniPower[2].SetActive(false);
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = 19;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    if (GlobalData.accessoryCharge >= 3)
                    {
                        miniPower[2].SetActive(true);
                    }
                    miniPower[2].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[8];
                }
                break;
            // Cases 49 and 50 give 2 defense per tier and toggle FIRERESIST or CLOAKvsPOISON.
            case 49:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    GlobalData.FIRERESIST = false;
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    GlobalData.FIRERESIST = true;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            case 50:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                    GlobalData.CLOAKvsPOISON = false;
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    GlobalData.CLOAKvsPOISON = true;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Case 51 toggles usePOISON and the poison display; the cursed branch hides the
            // display but leaves thiefPoison as it is.
            case 51:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP -= 2 * lootTier;
                    GlobalData.usePOISON = false;
                    ShowPoisonUse.SetActive(false);
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS_EQUIP += 2 * lootTier;
                    GlobalData.usePOISON = true;
                    ShowPoisonUse.SetActive(true);
                    // The poison value comes from LevelData tables: rapportLevel is read at the
                    // player level minus 20 per zone past the first, then 3 per zone past the
                    // first is added and 1 taken off. Level 25 in zone 2 reads rapportLevel[5],
                    // adds 3, subtracts 1. This overwrites thiefPoison.
                    GlobalData.thiefPoison = LevelData.DamagePoison[LevelData.rapportLevel[GlobalData.PLAYER_LEVEL - ((GlobalData.DUNGEON_ZONE - 1) * 20)] + (3 * (GlobalData.DUNGEON_ZONE-1)) - 1];
                    poisonTXT.text = "+" +  GlobalData.thiefPoison;
                    poisonTXT.Commit();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
            // Basic items 52–62 and 66 ignore the tier: each changes the base PLAYER_ATTACK_BONUS
            // or PLAYER_DEFENSE_BONUS by 1, not the _EQUIP totals, and calls TakeAttackBoost or
            // TakeDefenseBoost on equip only.
            case 52:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS += 1;
                    UIManagerROGUE.Instance.TakeAttackBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 53:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS += 1;
                    UIManagerROGUE.Instance.TakeAttackBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 54:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS += 1;
                    UIManagerROGUE.Instance.TakeAttackBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 55:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS += 1;
                    UIManagerROGUE.Instance.TakeAttackBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 56:
                if (cursed)
                {
                    GlobalData.PLAYER_ATTACK_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.weaponEquiped = numItem;
                    GlobalData.weaponPower = -1;
                    UIManagerROGUE.Instance.ShowWeapon(numItem, tier);
                    GlobalData.PLAYER_ATTACK_BONUS += 1;
                    UIManagerROGUE.Instance.TakeAttackBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 57:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerROGUE.Instance.TakeDefenseBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 58:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerROGUE.Instance.TakeDefenseBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;
            case 59:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerROGUE.Instance.TakeDefenseBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 60:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerROGUE.Instance.TakeDefenseBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 61:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.armorEquiped = numItem;
                    GlobalData.armorPower = -1;
                    UIManagerROGUE.Instance.ShowArmor(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerROGUE.Instance.TakeDefenseBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;
            case 62:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerROGUE.Instance.TakeDefenseBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            // Case 63 sets MOB_ATTACK_MALUS to 1 and BonusEvasion on equip; its cursed branch
            // resets both.
            case 63:
                if (cursed)
                {
                    GlobalData.MOB_ATTACK_MALUS = 0;
                    GlobalData.BonusEvasion = false;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.MOB_ATTACK_MALUS = 1;
                    GlobalData.BonusEvasion = true;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            // Case 64 only toggles BonusRestoreLife.
            case 64:
                if (cursed)
                {
                    GlobalData.BonusRestoreLife = false;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.BonusRestoreLife = true;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            case 65:
                if (cursed)
                {
                    GlobalData.BonusMana = false;
                    // The bonus is a percentage of current mana, rounded up. The maximum line
                    // reads the mana value already raised: with ManaBonus 20 and mana 50, mana
                    // became 60 and the maximum rose by ceil(60*0.2) = 12. Removal works both
                    // gains back from the current mana before the bonus is lowered; a cursed
                    // amulet put on leaves the bonus below 0, which takes its share off.
                    GlobalData.PLAYER_MANAMAX -= Mathf.CeilToInt(GlobalData.PLAYER_MANA * GlobalData.ManaBonus / 100f);
                    GlobalData.PLAYER_MANA -= Mathf.CeilToInt(GlobalData.PLAYER_MANA * GlobalData.ManaBonus / (100f + GlobalData.ManaBonus));
                    GlobalData.ManaBonus -= 20;
                    if (GlobalData.ManaBonus < 0)
                    {
                        GlobalData.PLAYER_MANA += Mathf.CeilToInt(GlobalData.PLAYER_MANA * GlobalData.ManaBonus / 100f);
                        GlobalData.PLAYER_MANAMAX += Mathf.CeilToInt(GlobalData.PLAYER_MANA * GlobalData.ManaBonus / 100f);
                    }
                    if (GlobalData.PLAYER_MANA < 0) { GlobalData.PLAYER_MANA = 0; }
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.BonusMana = true;
                    GlobalData.ManaBonus += 20;
                    GlobalData.PLAYER_MANA += Mathf.CeilToInt(GlobalData.PLAYER_MANA * GlobalData.ManaBonus / 100f);
                    GlobalData.PLAYER_MANAMAX += Mathf.CeilToInt(GlobalData.PLAYER_MANA * GlobalData.ManaBonus / 100f);
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }

                break;

            // Case 66 follows the other basic defense items: 1 base defense and the defense boost
            // call.
            case 66:
                if (cursed)
                {
                    GlobalData.PLAYER_DEFENSE_BONUS -= 1;
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                else
                {
                    GlobalData.accessoryEquiped = numItem;
                    GlobalData.accessoryPower = -1;
                    UIManagerROGUE.Instance.ShowAccessory(numItem, tier);
                    GlobalData.PLAYER_DEFENSE_BONUS += 1;
                    UIManagerROGUE.Instance.TakeDefenseBoost();
                    UIManagerROGUE.Instance.UpdatePlayerStats();
                }
                break;
        }

		// Runs after every call, whichever case matched, including ids with no case.
		GameManagerROGUE.Instance.ShowUpgradePlayer();

    }



    /// <summary>
    /// itemdetect is a slot key: the number after its first four characters, so "inv-12" selects
    /// slot 12. A repeat of the key last shown does nothing.
    /// </summary>
    public void ShowInvInfo(string itemdetect)
    {

        if (detectedBefore != itemdetect)
        {
            cursed.SetActive(false);
            int foundInvent = -1;
            // int.Parse throws if the text after the fourth character is not a whole number.
            int numDetect = int.Parse(itemdetect.Substring(4));
            // The old panel goes before the new one is built, so an empty slot leaves no panel on
            // screen.
            Destroy(detectedStuff);
            for (int i = 0; i < equiped.Count; i++)
            {
                // Keeps the last entry found at the slot; normally there is only one.
                if (equiped[i].position == numDetect)
                {
                    foundInvent = i;
                }
            }

            if (foundInvent != -1)
            {
                // Types 0–2 are equipment: ids below 52 have per-rarity panels, a generic one from
                // the Unknown folder with no tier when unidentified, and a tiered one that can
                // show the curse once identified.
                if (equiped[foundInvent].type <= 2)
                {
                    if (equiped[foundInvent].id < 52)
                    {
                        if (!equiped[foundInvent].identified)
                        {
                            detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/Unknown/ItemSelected" + equip[equiped[foundInvent].id].type + equip[equiped[foundInvent].id].rarity + equip[equiped[foundInvent].id].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                            detectedBefore = itemdetect;
                            detectedStuff.transform.parent = posInfo.transform;
                            tk2dTextMesh thetext = detectedStuff.transform.Find("TxtItemName").GetComponent<tk2dTextMesh>();
                            thetext.font = bigOne;
                            thetext.transform.localPosition = new Vector3(40f, 59f, -1f);
                            thetext.anchor = TextAnchor.MiddleCenter;
                        }
                        else
                        {
                            detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/Tier" + equiped[foundInvent].tier + "/ItemSelected" + equip[equiped[foundInvent].id].type + equip[equiped[foundInvent].id].rarity + equip[equiped[foundInvent].id].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                            detectedBefore = itemdetect;
                            detectedStuff.transform.parent = posInfo.transform;
                            // The curse shows only once identified: a red tint plus the cursed
                            // marker.
                            if (equiped[foundInvent].cursed)
                            {
                                detectedStuff.GetComponent<tk2dSprite>().color = new Color(1, 0, 0, 1);
                                cursed.SetActive(true);
                            }
                            tk2dTextMesh thetext = detectedStuff.transform.Find("TxtItemName").GetComponent<tk2dTextMesh>();
                            thetext.font = bigOne;
                            thetext.transform.localPosition = new Vector3(40f, 59f, -1f);
                            thetext.anchor = TextAnchor.MiddleCenter;
                        }
                    }
                    else
                    {
                        // Basic items 52–66 use a shop panel named by type, the letter B and id,
                        // and keep that panel's own label.
                        detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/Shop" + equip[equiped[foundInvent].id].type + "B" + equip[equiped[foundInvent].id].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                        detectedBefore = itemdetect;
                        detectedStuff.transform.parent = posInfo.transform;

                    }
                }
                else if (equiped[foundInvent].type == 3)
                {
                    if (!equiped[foundInvent].identified)
                    {
                        detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootPotion0") as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                        detectedBefore = itemdetect;
                        detectedStuff.transform.parent = posInfo.transform;
                        tk2dTextMesh thetext = detectedStuff.transform.Find("TxtItemName").GetComponent<tk2dTextMesh>();
                        thetext.font = bigOne;
                        thetext.transform.localPosition = new Vector3(40f, 59f, -1f);
                        thetext.anchor = TextAnchor.MiddleCenter;
                    }
                    else
                    {
                        // Identified potions and every scroll panel put the name at x 46; the
                        // unknown panels and equipment use 40.
                        detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootPotion" + equiped[foundInvent].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                        detectedBefore = itemdetect;
                        detectedStuff.transform.parent = posInfo.transform;
                        tk2dTextMesh thetext = detectedStuff.transform.Find("TxtItemName").GetComponent<tk2dTextMesh>();
                        thetext.font = bigOne;
                        thetext.transform.localPosition = new Vector3(46f, 59f, -1f);
                        thetext.anchor = TextAnchor.MiddleCenter;
                    }

                }
                else if (equiped[foundInvent].type == 4)
                {
                    if (!equiped[foundInvent].identified)
                    {
                        detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootScroll0") as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                        detectedBefore = itemdetect;
                        detectedStuff.transform.parent = posInfo.transform;
                        tk2dTextMesh thetext = detectedStuff.transform.Find("TxtItemName").GetComponent<tk2dTextMesh>();
                        thetext.font = bigOne;
                        thetext.transform.localPosition = new Vector3(46f, 59f, -1f);
                        thetext.anchor = TextAnchor.MiddleCenter;
                    }
                    else
                    {
                        detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/ItemSelectedLootScroll" + equiped[foundInvent].id) as GameObject, posInfo.transform.position, transform.rotation) as GameObject;
                        detectedBefore = itemdetect;
                        detectedStuff.transform.parent = posInfo.transform;
                        tk2dTextMesh thetext = detectedStuff.transform.Find("TxtItemName").GetComponent<tk2dTextMesh>();
                        thetext.font = bigOne;
                        thetext.transform.localPosition = new Vector3(46f, 59f, -1f);
                        thetext.anchor = TextAnchor.MiddleCenter;
                    }
                }
            }
            else
            {
                // An empty slot stores a key that no slot uses, so the next call with any slot key
                // redraws.
                detectedBefore = "nada";
            }

        }
    }

    /// <summary>
    /// Returns the carried item to its origin slot posiMove and clears both carry fields. Potions
    /// and scrolls get a fresh sprite, chosen by identified, so one identified while carried shows
    /// its real icon; equipment keeps its sprite and whatever tint the caller left.
    /// </summary>
    private void ReplaceItem()
    {
        AudioController.Play("Slide");
        equiped[itemOnTheMove].item.GetComponent<MoveToCursor>().enabled = false;
        equiped[itemOnTheMove].item.transform.parent = pos[posiMove - 1].transform;
        equiped[itemOnTheMove].item.transform.localPosition = new Vector3(0, 0, 0);
        // position is set before the sprite is rebuilt because the new sprite is placed at
        // pos[position - 1].
        equiped[itemOnTheMove].position = posiMove;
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

        // Both carry fields go back to -1, so the next click is treated as a fresh pickup.
        posiMove = -1;
        itemOnTheMove = -1;
    }

    /// <summary>
    /// Identifies the carried bag item for 50 gold, then puts it back in its slot.
    /// </summary>
    private void BuyIdentify()
    {
        // In C# & binds tighter than &&, so this reads itemOnTheMove != -1 && (...), and the list
        // is only indexed once an item is carried. Items lifted from an equip slot are refused by
        // the posiMove test.
        if (itemOnTheMove != -1 && !equiped[itemOnTheMove].identified & GlobalData.PLAYER_GOLD >= 50 & posiMove < 41)
        {
            AudioController.Play("Money");
            // The tint shows the curse now that the item is known; it replaces the green carry
            // tint.
            if (equiped[itemOnTheMove].cursed)
            {
                equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
            }
            else
            {
                equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
            }
            // testUnloked reads curse and type, not identified, so the order of these two lines
            // makes no difference to it.
            testUnloked();
            equiped[itemOnTheMove].identified = true;
            GlobalData.PLAYER_GOLD -= 50;
            if (GlobalData.PLAYER_GOLD < 0)
            {
                GlobalData.PLAYER_GOLD = 0;
            }
            UIManagerROGUE.Instance.UpdatePlayerStats();
            // ReplaceItem puts the item back in its bag slot and releases the cursor.
            ReplaceItem();
        }
        else
        {
            AudioController.Play("NotGood");
        }

    }

    /// <summary>
    /// Same rules as BuyIdentify with a price of 30 gold.
    /// </summary>
    private void BuyIdentifyShop()
    {
        if (itemOnTheMove != -1 && !equiped[itemOnTheMove].identified & GlobalData.PLAYER_GOLD >= 30 & posiMove < 41)
        {
            AudioController.Play("Money");
            if (equiped[itemOnTheMove].cursed)
            {
                equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.red;
            }
            else
            {
                equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
            }
            testUnloked();
            equiped[itemOnTheMove].identified = true;
            GlobalData.PLAYER_GOLD -= 30;
            if (GlobalData.PLAYER_GOLD < 0)
            {
                GlobalData.PLAYER_GOLD = 0;
            }
            UIManagerROGUE.Instance.UpdatePlayerStats();
            ReplaceItem();
        }
        else
        {
            AudioController.Play("NotGood");
        }

    }

    /// <summary>
    /// Lifts the curse from the carried equipment for 100 piety, identifying it too, then puts it
    /// back.
    /// </summary>
    private void GoUncurse()
    {
        // Only equipment, types 0–2, qualifies; GoUncurseTemple charges 60 piety instead.
        if (itemOnTheMove != -1 && equiped[itemOnTheMove].cursed & GlobalData.PLAYER_PIETY >= 100 & equiped[itemOnTheMove].type < 3)
        {
            AudioController.Play("Temple");
            equiped[itemOnTheMove].item.GetComponent<tk2dSprite>().color = Color.white;
            equiped[itemOnTheMove].identified = true;
            equiped[itemOnTheMove].cursed = false;
            GlobalData.PLAYER_PIETY -= 100;
            if (GlobalData.PLAYER_PIETY < 0)
            {
                GlobalData.PLAYER_PIETY = 0;
            }
            UIManagerROGUE.Instance.UpdatePlayerStats();
            // An equipped cursed item had its effect subtracted when put on. The first EquipItem
            // adds it back to neutral and the second applies the real bonus: Crude Sword at tier 2
            // goes from -8 to 0 to +8.
            if (posiMove > 40)
            {
                EquipItem(equiped[itemOnTheMove].id, false, equiped[itemOnTheMove].tier);
                EquipItem(equiped[itemOnTheMove].id, false, equiped[itemOnTheMove].tier);
            }

            // ReplaceItem returns the item to posiMove, which is the equip slot when it was lifted
            // from there.
            ReplaceItem();

        }
        else
        {
            AudioController.Play("NotGood");
        }

    }

    /// <summary>
    /// Temple version of GoUncurse at 60 piety.
    /// </summary>
    private void GoUncurseTemple()
    {
        if (itemOnTheMove != -1) {
			// A carried item that fails this test gets no sound; only having nothing carried plays
			// NotGood.
			if (equiped [itemOnTheMove].cursed & GlobalData.PLAYER_PIETY >= 60 & equiped [itemOnTheMove].type < 3) {
				AudioController.Play ("Temple");
				equiped [itemOnTheMove].item.GetComponent<tk2dSprite> ().color = Color.white;
				equiped [itemOnTheMove].identified = true;
				equiped [itemOnTheMove].cursed = false;
				GlobalData.PLAYER_PIETY -= 60;
				if (GlobalData.PLAYER_PIETY < 0) {
					GlobalData.PLAYER_PIETY = 0;
				}
				UIManagerROGUE.Instance.UpdatePlayerStats ();
				if (posiMove > 40) {
					EquipItem (equiped [itemOnTheMove].id, false, equiped [itemOnTheMove].tier);
					EquipItem (equiped [itemOnTheMove].id, false, equiped [itemOnTheMove].tier);
				}

				ReplaceItem ();
				
			}
		} else {
			AudioController.Play("NotGood");
		}
    }

    /// <summary>
    /// Sells the carried bag item, or throws away a cursed item lifted from an equip slot.
    /// </summary>
    private void GoSell()
    {
        // Potions and scrolls fetch 20 gold. Identified uncursed equipment and unidentified
        // equipment, cursed or not, fetch a quarter of the catalog price by integer division, so
        // 250 gives 62; identified cursed equipment is thrown away for nothing.
        if (itemOnTheMove != -1 & posiMove < 41)
        {

            if (equiped[itemOnTheMove].type > 2)
            {
                GlobalData.PLAYER_GOLD += 20;
                AudioController.Play("Cash");
                GlobalData.InventoryFull = false;
            }
            else if (equiped[itemOnTheMove].identified & !equiped[itemOnTheMove].cursed)
            {
                GlobalData.PLAYER_GOLD += equip[equiped[itemOnTheMove].id].price / 4;
                AudioController.Play("Cash");
                GlobalData.InventoryFull = false;
            }
            else if (equiped[itemOnTheMove].identified & equiped[itemOnTheMove].cursed)
            {
                AudioController.Play("Trash");
                GlobalData.InventoryFull = false;
            }
            else if (!equiped[itemOnTheMove].identified)
            {
                GlobalData.PLAYER_GOLD += equip[equiped[itemOnTheMove].id].price / 4;
                AudioController.Play("Cash");
                GlobalData.InventoryFull = false;
            }
            // The sprite, the entry and the slot flag all go; RemoveAt shifts the indices of later
            // entries, so itemOnTheMove has to be cleared right after, as it is.
            Destroy(equiped[itemOnTheMove].item);

            equiped.RemoveAt(itemOnTheMove);
            occupiedSpace[posiMove - 1] = false;
            posiMove = -1;
            itemOnTheMove = -1;
            // Gold is capped at 999 after the sale.
            GlobalData.PLAYER_GOLD = GlobalData.PLAYER_GOLD > 999 ? 999 : GlobalData.PLAYER_GOLD;
            UIManagerROGUE.Instance.UpdatePlayerStats();

        }
        else if (itemOnTheMove != -1 && posiMove >= 41 & equiped[itemOnTheMove].cursed)
        {
            // The three EquipItem calls net to zero: a cursed tier 2 Crude Sword at -8 goes to 0,
            // +8, then back to 0. The last call also writes the slot id, which the next line sets
            // to -1.
            AudioController.Play("Trash");
            EquipItem(equiped[itemOnTheMove].id, false, equiped[itemOnTheMove].tier);
            EquipItem(equiped[itemOnTheMove].id, false, equiped[itemOnTheMove].tier);
            EquipItem(equiped[itemOnTheMove].id, true, equiped[itemOnTheMove].tier);
            if (posiMove == 41) { Destroy(GameObject.Find("miniItemShop1")); GlobalData.weaponEquiped = -1; GlobalData.weaponPower = -1; }
            else if (posiMove == 42) { Destroy(GameObject.Find("miniItemShop2")); GlobalData.armorEquiped = -1; GlobalData.armorPower = -1; }
            else if (posiMove == 43) { Destroy(GameObject.Find("miniItemShop3")); GlobalData.accessoryEquiped = -1; GlobalData.accessoryPower = -1; }
            // posiMove 41–43 maps to miniPower 0–2.
            miniPower[posiMove - 41].SetActive(false);
            GameManagerROGUE.Instance.ShowUpgradePlayer();
            UIManagerROGUE.Instance.UpdatePlayerStats();
            Destroy(equiped[itemOnTheMove].item);
            equiped.RemoveAt(itemOnTheMove);
            occupiedSpace[posiMove - 1] = false;
            posiMove = -1;
            itemOnTheMove = -1;
        }
        else
        {
            // An uncursed item in an equip slot cannot be sold from there; it has to be dropped in
            // the bag first.
            AudioController.Play("NotGood");
        }

    }

    /// <summary>
    /// Acts on the carried item: potions are drunk, scrolls read, equipment put into its slot.
    /// </summary>
    private void UseItem()
    {
        if (itemOnTheMove != -1)
        {

            // Drinking marks the potion known, removes its sprite and redraws the detail panel as
            // identified before DrinkPotion runs. The redraw comes before RemoveAt because
            // ShowInvInfo finds the entry by slot.
            if (equiped[itemOnTheMove].type == 3)
            {
                testUnloked();
                AudioController.Play("Gloups");
                Destroy(equiped[itemOnTheMove].item);
                equiped[itemOnTheMove].identified = true;
                // A key no slot uses forces ShowInvInfo to rebuild even if this slot was already
                // shown.
                detectedBefore = "inv-zero";
                ShowInvInfo("inv-" + posiMove);
                GameManagerROGUE.Instance.DrinkPotion(equiped[itemOnTheMove].id);
                equiped.RemoveAt(itemOnTheMove);
                occupiedSpace[posiMove - 1] = false;
                GlobalData.InventoryFull = false;
                posiMove = -1;
                itemOnTheMove = -1;
                // Pickups stay blocked until InventoryRogueOff closes the inventory one second
                // later.
                cantTakeAnother = true;
                Invoke("InventoryRogueOff", 1f);
            }
            else if (equiped[itemOnTheMove].type == 4)
            {
                testUnloked();
                AudioController.Play("PowerSpell");
                Destroy(equiped[itemOnTheMove].item);
                equiped[itemOnTheMove].identified = true;
                detectedBefore = "inv-zero";
                ShowInvInfo("inv-" + posiMove);
                GameManagerROGUE.Instance.ReadScroll(equiped[itemOnTheMove].id);
                equiped.RemoveAt(itemOnTheMove);
                occupiedSpace[posiMove - 1] = false;
                GlobalData.InventoryFull = false;
                posiMove = -1;
                itemOnTheMove = -1;
                cantTakeAnother = true;
                Invoke("InventoryRogueOff", 1f);
            }
            else if (equiped[itemOnTheMove].type == 0)
            {
                // Same class check as clickPos.
                bool classOk = false;
                switch (GlobalData.PLAYER_CLASSNUM)
                {
                    case 0:
                        if (equip[equiped[itemOnTheMove].id].classe0)
                        {
                            classOk = true;
                        }
                        break;
                    case 1:
                        if (equip[equiped[itemOnTheMove].id].classe1)
                        {
                            classOk = true;
                        }
                        break;
                    case 2:
                        if (equip[equiped[itemOnTheMove].id].classe2)
                        {
                            classOk = true;
                        }
                        break;
                    case 3:
                        if (equip[equiped[itemOnTheMove].id].classe3)
                        {
                            classOk = true;
                        }
                        break;
                    case 4:
                        if (equip[equiped[itemOnTheMove].id].classe4)
                        {
                            classOk = true;
                        }
                        break;
                }
                // With the weapon slot empty the equip goes through clickPos, which lands in its
                // empty-target branch.
                if (GlobalData.weaponEquiped == -1 & classOk)
                {
                    clickPos(41);
                }
                else if (classOk)
                {
                    // Otherwise the carried weapon swaps with whatever is in slot 41, as clickPos
                    // does, unless that item is cursed; a cursed one blocks the swap without a
                    // sound.
                    int foundinvent2 = -1;
                    for (int i = 0; i < equiped.Count; i++)
                    {
                        if (equiped[i].position == 41)
                        {
                            foundinvent2 = i;
                        }
                    }
                    if (foundinvent2 != -1)
                    {
                        if (!equiped[foundinvent2].cursed)
                        {
                            bool wasCursed = equiped[itemOnTheMove].cursed;
                            if (wasCursed)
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

                            // The displaced weapon takes the carried item's origin slot.
                            equiped[foundinvent2].item.transform.parent = pos[posiMove - 1].transform;
                            equiped[foundinvent2].item.transform.localPosition = new Vector3(0, 0, 0);
                            equiped[foundinvent2].position = posiMove;

                            EquipItem(equiped[foundinvent2].id, true, equiped[foundinvent2].tier);


                            DestroyImmediate(GameObject.Find("miniItemShop1"));


                            EquipItem(equiped[itemOnTheMove].id, wasCursed, equiped[itemOnTheMove].tier);
                            itemOnTheMove = -1;
                        }
                    }
                    else
                    {
                        // The id says a weapon is equipped but no entry sits in slot 41: the
                        // carried weapon is equipped without removing anything.
                        bool wasCursed = equiped[itemOnTheMove].cursed;
                        if (wasCursed)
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

                        EquipItem(equiped[itemOnTheMove].id, wasCursed, equiped[itemOnTheMove].tier);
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
                // Armor repeats the weapon logic with slot 42, pos[41] and the icon miniItemShop2.
                bool classOk = false;
                switch (GlobalData.PLAYER_CLASSNUM)
                {
                    case 0:
                        if (equip[equiped[itemOnTheMove].id].classe0)
                        {
                            classOk = true;
                        }
                        break;
                    case 1:
                        if (equip[equiped[itemOnTheMove].id].classe1)
                        {
                            classOk = true;
                        }
                        break;
                    case 2:
                        if (equip[equiped[itemOnTheMove].id].classe2)
                        {
                            classOk = true;
                        }
                        break;
                    case 3:
                        if (equip[equiped[itemOnTheMove].id].classe3)
                        {
                            classOk = true;
                        }
                        break;
                    case 4:
                        if (equip[equiped[itemOnTheMove].id].classe4)
                        {
                            classOk = true;
                        }
                        break;
                }
                if (GlobalData.armorEquiped == -1 & classOk)
                {
                    clickPos(42);
                }
                else if (classOk)
                {
                    int foundinvent2 = -1;
                    for (int i = 0; i < equiped.Count; i++)
                    {
                        if (equiped[i].position == 42)
                        {
                            foundinvent2 = i;
                        }
                    }
                    if (foundinvent2 != -1)
                    {
                        if (!equiped[foundinvent2].cursed)
                        {
                            bool wasCursed = equiped[itemOnTheMove].cursed;
                            if (wasCursed)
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

                            equiped[foundinvent2].item.transform.parent = pos[posiMove - 1].transform;
                            equiped[foundinvent2].item.transform.localPosition = new Vector3(0, 0, 0);
                            equiped[foundinvent2].position = posiMove;

                            EquipItem(equiped[foundinvent2].id, true, equiped[foundinvent2].tier);

                            DestroyImmediate(GameObject.Find("miniItemShop2"));


                            EquipItem(equiped[itemOnTheMove].id, wasCursed, equiped[itemOnTheMove].tier);
                            itemOnTheMove = -1;
                        }
                    }
                    else
                    {
                        bool wasCursed = equiped[itemOnTheMove].cursed;
                        if (wasCursed)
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

                        EquipItem(equiped[itemOnTheMove].id, wasCursed, equiped[itemOnTheMove].tier);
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
                // Accessories repeat the weapon logic with slot 43, pos[42] and the icon
                // miniItemShop3.
                bool classOk = false;
                switch (GlobalData.PLAYER_CLASSNUM)
                {
                    case 0:
                        if (equip[equiped[itemOnTheMove].id].classe0)
                        {
                            classOk = true;
                        }
                        break;
                    case 1:
                        if (equip[equiped[itemOnTheMove].id].classe1)
                        {
                            classOk = true;
                        }
                        break;
                    case 2:
                        if (equip[equiped[itemOnTheMove].id].classe2)
                        {
                            classOk = true;
                        }
                        break;
                    case 3:
                        if (equip[equiped[itemOnTheMove].id].classe3)
                        {
                            classOk = true;
                        }
                        break;
                    case 4:
                        if (equip[equiped[itemOnTheMove].id].classe4)
                        {
                            classOk = true;
                        }
                        break;
                }
                if (GlobalData.accessoryEquiped == -1 & classOk)
                {
                    clickPos(43);
                }
                else if (classOk)
                {
                    int foundinvent2 = -1;
                    for (int i = 0; i < equiped.Count; i++)
                    {
                        if (equiped[i].position == 43)
                        {
                            foundinvent2 = i;
                        }
                    }
                    if (foundinvent2 != -1)
                    {
                        if (!equiped[foundinvent2].cursed)
                        {
                            bool wasCursed = equiped[itemOnTheMove].cursed;
                            if (wasCursed)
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

                            equiped[foundinvent2].item.transform.parent = pos[posiMove - 1].transform;
                            equiped[foundinvent2].item.transform.localPosition = new Vector3(0, 0, 0);
                            equiped[foundinvent2].position = posiMove;

                            EquipItem(equiped[foundinvent2].id, true, equiped[foundinvent2].tier);

                            DestroyImmediate(GameObject.Find("miniItemShop3"));


                            EquipItem(equiped[itemOnTheMove].id, wasCursed, equiped[itemOnTheMove].tier);
                            itemOnTheMove = -1;
                        }
                    }
                    else
                    {
                        bool wasCursed = equiped[itemOnTheMove].cursed;
                        if (wasCursed)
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

                        EquipItem(equiped[itemOnTheMove].id, wasCursed, equiped[itemOnTheMove].tier);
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
                // Any other type code cannot be used.
                AudioController.Play("NotGood");
            }
        }

    }

    /// <summary>
    /// Closes the panel like MoveIn but skips the carried-item check and the shop and temple
    /// restore, and releases cantTakeAnother.
    /// </summary>
    private void InventoryRogueOff()
    {
        GlobalData.questionAsk = false;
        itemOnTheMove = -1;
        UIHOLD.SetActive(true);
        DOTween.Complete("moveINV");
        transform.DOLocalMove(new Vector3(123f, -339f, 11f), .2f, true).SetId("moveINV");
        ShowInv.SetActive(false);
        // Also tells the game manager the inventory is closed.
        GameManagerROGUE.inventoryOn = false;
        cantTakeAnother = false;
    }

    //Test if the inventory item is unloked
    private void testUnloked()
    {
        // The unlock column is the dungeon minizone capped at 4, minus 1, giving 0–3: minizone 6
        // gives column 3. It follows where the item is identified, not its stored tier.
        int tierNum = GlobalData.DUNGEON_MINIZONE;
        if (tierNum >= 5)
        {
            tierNum = 4;
        }
        tierNum--;
        // Reads the carried entry, so callers run it while itemOnTheMove still points at the item.
        switch (equiped[itemOnTheMove].type)
        {
            case 0:
            case 1:
            case 2:
                // Only uncursed catalog equipment below 52 unlocks, and only in NORMAL mode; the
                // VOID flag picks which unlock table is written.
                if(equiped[itemOnTheMove].id < 52 & equiped[itemOnTheMove].cursed == false && GlobalData.GameMode == "NORMAL")
                {
                        if (!GlobalData.VOID)
                        {
                            // The first unlock for an id and column shows the banner, plays the
                            // fanfare, rebuilds the loot tables and saves at once; later ones do
                            // nothing.
                            if (!GlobalData.UnlockEquipTier[equiped[itemOnTheMove].id, tierNum])
                            {
                                GlobalData.UnlockEquipTier[equiped[itemOnTheMove].id, tierNum] = true;
                                GameObject unlock = Instantiate(Resources.Load("Prefabs/GameUI/ItemUnlocked") as GameObject, posQuestion.transform.position, transform.rotation) as GameObject;
                                unlock.transform.parent = posQuestion.transform;
                                unlock.transform.localPosition = new Vector3(0, 200, -20);
                                AudioController.Play("Fanfare");
                                GameManagerROGUE.Instance.ReInitLoots();
                                SaveLevel.SavePlayerPrefs();
                            }
                        }
                        else
                        {
                            if (!GlobalData.UnlockEquipTierVoid[equiped[itemOnTheMove].id, tierNum])
                            {
                                GlobalData.UnlockEquipTierVoid[equiped[itemOnTheMove].id, tierNum] = true;
                                GameObject unlock = Instantiate(Resources.Load("Prefabs/GameUI/ItemUnlocked") as GameObject, posQuestion.transform.position, transform.rotation) as GameObject;
                                unlock.transform.parent = posQuestion.transform;
                                unlock.transform.localPosition = new Vector3(0, 200, -20);
                                AudioController.Play("Fanfare");
                                GameManagerROGUE.Instance.ReInitLoots();
                                SaveLevel.SavePlayerPrefs();
                            }
                        }
                }
                break;
            case 3:
                // Potion and scroll ids start at 1, so id - 1 indexes the known tables; once
                // marked, later drops of that kind arrive identified in AddItem.
                if (!GlobalData.KnownPotionsRogue[equiped[itemOnTheMove].id - 1])
                {
                    GlobalData.KnownPotionsRogue[equiped[itemOnTheMove].id - 1] = true;
                }
                break;
            case 4:
                if (!GlobalData.KnownScrollsRogue[equiped[itemOnTheMove].id - 1])
                {
                    GlobalData.KnownScrollsRogue[equiped[itemOnTheMove].id - 1] = true;
                }
                break;
        }
    }

    /// <summary>
    /// Each entry becomes type|id|tier|cursed|identified|position|charge followed by @. A tier 2
    /// identified uncursed weapon 5 in slot 41 with charge 3 gives 0|5|2|False|True|41|3@. An empty
    /// list gives an empty string.
    /// </summary>
    public void ConvertInventoryToText()
    {
        GlobalData.lootsInInventoryTXT = string.Empty;

        for (int i = 0; i < equiped.Count; i++)
        {
            GlobalData.lootsInInventoryTXT = GlobalData.lootsInInventoryTXT + equiped[i].type + "|" + equiped[i].id + "|" + equiped[i].tier + "|" + equiped[i].cursed + "|" + equiped[i].identified + "|" + equiped[i].position + "|" + equiped[i].charge + "@";
        }
    }

    /// <summary>
    /// Entries are rebuilt without a sprite; ReplaceItems has to run next to make the sprites and
    /// mark occupiedSpace, which this method does not touch.
    /// </summary>
    public void ConvertTextToInventory()
    {
        GameObject goodPart = null;
        equiped.Clear();
        if (GlobalData.lootsInInventoryTXT != string.Empty)
        {
            char[] charSeparators = new char[] { '@' };
            indexValues = GlobalData.lootsInInventoryTXT.Split(charSeparators);
            // Each record ends with @, so Split leaves an empty last element, which the Length - 1
            // bound skips.
            for (int i = 0; i < indexValues.Length - 1; i++)
            {
                //pull out the values pairs
                char[] charSeparators2 = new char[] { '|' };
                indexValues2 = indexValues[i].Split(charSeparators2);
                // Fields are passed in the order ConvertInventoryToText writes them; bool.Parse
                // reads back the True and False it printed, and a malformed record makes a Parse
                // call throw.
                equiped.Add(new Looted(int.Parse(indexValues2[0]), int.Parse(indexValues2[1]), int.Parse(indexValues2[2]), bool.Parse(indexValues2[3]), bool.Parse(indexValues2[4]), int.Parse(indexValues2[5]), int.Parse(indexValues2[6]), goodPart));

            }
        }
    }

    /// <summary>
    /// Builds a sprite for each loaded entry at its saved slot and marks that slot occupied; flags
    /// already set are not cleared first.
    /// </summary>
    public void ReplaceItems()
    {
        for (int i = 0; i < equiped.Count; i++)
        {
            GameObject theLoot;
            if (equiped[i].type <= 2)
            {
                if (equip[equiped[i].id].rarity == "B")
                {
                    // Basic prefabs end in 1, 2 or 3 for types 0, 1 and 2, the same digits
                    // AddShopItem uses.
                    int otherType = equiped[i].type + 1;
                    theLoot = Instantiate(Resources.Load("Prefabs/DropInBag/Basic/item" + GlobalData.PLAYER_CLASS + otherType) as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }
                else
                {
                    // Other equipment uses the entry's stored tier in the path, not the current
                    // zone.
                    theLoot = Instantiate(Resources.Load("Prefabs/DropInBag/Tier" + equiped[i].tier + "/Drop" + equip[equiped[i].id].type + equip[equiped[i].id].rarity + equip[equiped[i].id].id) as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }                 
                theLoot.transform.parent = pos[equiped[i].position - 1].transform;
                equiped[i].item = theLoot;
                occupiedSpace[equiped[i].position - 1] = true;
                // Only identified cursed items are tinted red; an unknown curse stays hidden.
                if (equiped[i].cursed & equiped[i].identified)
                {
                    theLoot.GetComponent<tk2dSprite>().color = Color.red;
                }

                // Equipment sitting in its own equip slot may need its power icon back.
                if (equiped[i].type == 0 & equiped[i].position == 41)
                {
                    testMiniPower(equiped[i].id);
                }
                else if (equiped[i].type == 1 & equiped[i].position == 42)
                {
                    testMiniPower(equiped[i].id);
                }
                else if (equiped[i].type == 2 & equiped[i].position == 43)
                {
                    testMiniPower(equiped[i].id);
                }
            }
            else if (equiped[i].type == 3)
            {
                if (equiped[i].identified)
                {
                    equiped[i].item = Instantiate(Resources.Load("Prefabs/DropInBag/DropPotion" + equiped[i].id) as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }
                else
                {
                    equiped[i].item = Instantiate(Resources.Load("Prefabs/DropInBag/DropPotion0") as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }
                equiped[i].item.transform.parent = pos[equiped[i].position - 1].transform;
                occupiedSpace[equiped[i].position - 1] = true;
            }
            else if (equiped[i].type == 4)
            {
                if (equiped[i].identified)
                {
                    equiped[i].item = Instantiate(Resources.Load("Prefabs/DropInBag/DropScroll" + equiped[i].id) as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }
                else
                {
                    equiped[i].item = Instantiate(Resources.Load("Prefabs/DropInBag/DropScroll0") as GameObject, pos[equiped[i].position - 1].transform.position, transform.rotation) as GameObject;
                }
                equiped[i].item.transform.parent = pos[equiped[i].position - 1].transform;
                occupiedSpace[equiped[i].position - 1] = true;
            }

        }

        bool full = true;
        for (int i = 0; i < 40; i++)
        {
            if (!occupiedSpace[i])
            {
                full = false;
            }
        }
        //Check if full

        if (full)
        {
            GlobalData.InventoryFull = true;
        }
    }

    /// <summary>
    /// Shows the power icon for an equipped item with a power when its category's charge is above
    /// 3, using the textures EquipItem uses for the same ids. Other ids, and charges of 3 or less,
    /// leave the icon as it is.
    /// </summary>
    private void testMiniPower(int numItem)
    {
        switch (numItem)
        {
            case 10:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true);
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[0];
                }
                break;
            case 11:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true);
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[1];
                }
                break;
            case 12:
                if(GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true);
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[2];
                }
                break;
            case 13:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true);
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[3];
                }
                break;

            case 14:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true);
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[4];
                }
                break;
            case 15:
                if (GlobalData.weaponCharge > 3)
                {
                    miniPower[0].SetActive(true);
                    miniPower[0].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[5];
                }
                break;

            case 33:
                if (GlobalData.armorCharge > 3)
                {
                    miniPower[1].SetActive(true);
                    miniPower[1].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[6];
                }
                break;
            case 34:
                if (GlobalData.armorCharge > 3)
                {
                    miniPower[1].SetActive(true);
                    miniPower[1].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[2];
                }
                break;

            case 40:
                if(GlobalData.accessoryCharge > 3)
                {
                    miniPower[2].SetActive(true);
                    miniPower[2].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[7];
                }
                break;
            case 47:
                if (GlobalData.accessoryCharge > 3)
                {
                    miniPower[2].SetActive(true);
                    miniPower[2].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[6];
                }
                break;
            case 48:
                if (GlobalData.accessoryCharge > 3)
                {
                    miniPower[2].SetActive(true);
                    miniPower[2].GetComponent<Renderer>().material.mainTexture = miniPowerTextures[8];
                }
                break;



        }
    }

    public void ShowBackMiniEquip()
    {
        // found carries over from one category to the next; each lookup expects an entry in slot
        // 41, 42 or 43 whenever the matching id is not -1, since equiped[found] is read without a
        // check.
        int found = -1;      

        if (GlobalData.weaponEquiped != -1)
        {
			for (int i = 0; i < equiped.Count; i++) {
				if (equiped [i].position == 41) {
					found = i;
				}
			}
            UIManagerROGUE.Instance.ShowWeapon(GlobalData.weaponEquiped, equiped[found].tier);
        }
        if (GlobalData.armorEquiped != -1)
        {
            for (int i = 0; i < equiped.Count; i++)
            {
                if (equiped[i].position == 42)
                {
                    found = i;
                }
            }
            UIManagerROGUE.Instance.ShowArmor(GlobalData.armorEquiped, equiped[found].tier);
        }
        if (GlobalData.accessoryEquiped != -1)
        {
            for (int i = 0; i < equiped.Count; i++)
            {
                if (equiped[i].position == 43)
                {
                    found = i;
                }
            }
            UIManagerROGUE.Instance.ShowAccessory(GlobalData.accessoryEquiped, equiped[found].tier);
        }


        // Redraws the figure with the same class and gender lookup as Start.
        int _figure = 0;
        if (GlobalData.PLAYER_GENDER == "Female")
        {
            _figure = 1;
        }
        figure.spriteId = figId[GlobalData.PLAYER_CLASSNUM, _figure];
    }

    private void InitClassLoot()
    {
        // The lists are static and would otherwise keep the previous class's ids across Start
        // calls, so they are cleared first.
        poolCommonClass.Clear();
        poolUncommonClass.Clear();
        poolRareClass.Clear();

        // Each pool keeps its order; the switch picks the flag named after the class number, and a
        // class number outside 0–4 leaves the lists empty.
        for (int i = 0; i < poolCommon.Length; i++)
        {
            switch (GlobalData.PLAYER_CLASSNUM)
            {
                case 0:
                    if (equip[poolCommon[i]].classe0)
                    {
                        poolCommonClass.Add(poolCommon[i]);
                    }
                    break;
                case 1:
                    if (equip[poolCommon[i]].classe1)
                    {
                        poolCommonClass.Add(poolCommon[i]);
                    }
                    break;
                case 2:
                    if (equip[poolCommon[i]].classe2)
                    {
                        poolCommonClass.Add(poolCommon[i]);
                    }
                    break;
                case 3:
                    if (equip[poolCommon[i]].classe3)
                    {
                        poolCommonClass.Add(poolCommon[i]);
                    }
                    break;
                case 4:
                    if (equip[poolCommon[i]].classe4)
                    {
                        poolCommonClass.Add(poolCommon[i]);
                    }
                    break;
            }

        }

        for (int i = 0; i < poolUncommon.Length; i++)
        {
            switch (GlobalData.PLAYER_CLASSNUM)
            {
                case 0:
                    if (equip[poolUncommon[i]].classe0)
                    {
                        poolUncommonClass.Add(poolUncommon[i]);
                    }
                    break;
                case 1:
                    if (equip[poolUncommon[i]].classe1)
                    {
                        poolUncommonClass.Add(poolUncommon[i]);
                    }
                    break;
                case 2:
                    if (equip[poolUncommon[i]].classe2)
                    {
                        poolUncommonClass.Add(poolUncommon[i]);
                    }
                    break;
                case 3:
                    if (equip[poolUncommon[i]].classe3)
                    {
                        poolUncommonClass.Add(poolUncommon[i]);
                    }
                    break;
                case 4:
                    if (equip[poolUncommon[i]].classe4)
                    {
                        poolUncommonClass.Add(poolUncommon[i]);
                    }
                    break;
            }

        }

        for (int i = 0; i < poolRare.Length; i++)
        {
            switch (GlobalData.PLAYER_CLASSNUM)
            {
                case 0:
                    if (equip[poolRare[i]].classe0)
                    {
                        poolRareClass.Add(poolRare[i]);
                    }
                    break;
                case 1:
                    if (equip[poolRare[i]].classe1)
                    {
                        poolRareClass.Add(poolRare[i]);
                    }
                    break;
                case 2:
                    if (equip[poolRare[i]].classe2)
                    {
                        poolRareClass.Add(poolRare[i]);
                    }
                    break;
                case 3:
                    if (equip[poolRare[i]].classe3)
                    {
                        poolRareClass.Add(poolRare[i]);
                    }
                    break;
                case 4:
                    if (equip[poolRare[i]].classe4)
                    {
                        poolRareClass.Add(poolRare[i]);
                    }
                    break;
            }

        }
    }

    private void clickInfo()
    {
        // Closing through the info button goes through MoveIn, so it does nothing while an item is
        // carried.
        MoveIn();
    }
}
