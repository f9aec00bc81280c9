/*
 * Runs the game's HUD. Start looks up scene objects by name, and later calls read the shared
 * GlobalData and LevelData state to redraw texts, bar scales and sprite ids, creating and
 * destroying prefabs from GameData's tables. One detail card lives in detectedStuff, and
 * detectedBefore records what it shows, so refreshInfo, ShowDetectedMob and ShowDetectedButton
 * rebuild it only when the target changes. Board cells are '-' separated strings parsed into
 * indexValues and values. Inventory counts in GlobalData become icons either step by step through
 * the Take, Eat and Break methods or all at once through ReloadUI. Death and victory run as
 * coroutines that build GameMode-specific dialogs whose buttons all target GAMEMANAGER.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour {

    /// <summary>
    /// Copies of GlobalData.boardX and boardY taken at the start of refreshInfo. They index both
    /// LevelData layers for the cell being inspected.
    /// </summary>
    int xBoardPos = 0;
    int yBoardPos = 0;
    /// <summary>
    /// Key of what detectedStuff currently shows: "tile", "wall1" to "wall3", "item"+id,
    /// "mob"+type+"-"+level, "empty", or the name passed to ShowDetectedButton. Every branch
    /// compares against it first, so refreshing on the same target leaves the card alone. For
    /// example, cell "MOB-3-5-0" stores "mob3-5", and a second refreshInfo on that cell creates
    /// nothing.
    /// </summary>
    string detectedBefore;

    /// <summary>
    /// Backing field for Instance. It stays null until this component's Start runs, so other
    /// scripts must not read Instance before then.
    /// </summary>
    private static UIManager instance;
    /// <summary>
    /// Anchor whose position every detail card is instantiated at. Cards from ShowDetectedButton
    /// are also parented to it, while cards from refreshInfo and ShowDetectedMob go under myDad.
    /// </summary>
    GameObject itemSelected;
    GameObject chickenLeg;
    GameObject manaCharm;
    /// <summary>
    /// Parents for floating popups. Player heals, damage and boosts go under playerOver; mob damage
    /// and mob life go under mobOver.
    /// </summary>
    GameObject playerOver;
    GameObject mobOver;
    GameObject shopItem1;
    GameObject shopItem2;
    GameObject shopItem3;
    GameObject shopItem4;
    GameObject benediction;
    GameObject spell1;
    GameObject spell2;
    GameObject spell3;


    /// <summary>
    /// The "UI" root found in Start. Cards chosen from the board are parented here so they stay
    /// with the UI hierarchy.
    /// </summary>
    GameObject myDad;
    /// <summary>
    /// The one detail card on screen. Every replacement first goes through DestroyImmediate, so
    /// only one card exists at a time. This also means a GameObject.Find on the new card's child
    /// texts cannot return the previous card's copies, which a deferred Destroy would keep alive
    /// until the end of the frame.
    /// </summary>
    GameObject detectedStuff;
    /// <summary>
    /// Inspector-assigned anchor under which the death, victory, help and temple dialogs are placed
    /// and positioned by local offsets.
    /// </summary>
    public GameObject questionPlace;
    /// <summary>
    /// The GAMEMANAGER object. Every button created here gets it as targetObject, so clicks are
    /// handled there. Both InitUI and ReloadUI look it up, because Start can call ReloadUI before
    /// InitUI.
    /// </summary>
    GameObject gameM;
    /// <summary>
    /// Scratch reference reused by the chicken and mana counter methods for whichever icon they
    /// just created or found.
    /// </summary>
    GameObject test;

    GameObject anchorUR;
    GameObject anchorUL;

    /// <summary>
    /// Key icons, shown or hidden by Start and ShowKey according to GlobalData.doorsKey.
    /// </summary>
    GameObject key1;
    GameObject key2;
    GameObject key3;

    /// <summary>
    /// Spell book buttons created by TakeSpell or ReloadUI. UpdateManaBar touches only as many of
    /// them as spellTaken says exist, since the others stay null.
    /// </summary>
    GameObject spellBook1;
    GameObject spellBook2;
    GameObject spellBook3;

    /// <summary>
    /// Count badges beside the keys. A badge is transparent for a count of one; otherwise it shows
    /// the "RedNumber"+count sprite.
    /// </summary>
    GameObject key1number;
    GameObject key2number;
    GameObject key3number;

    /// <summary>
    /// Info panel objects toggled by ShowPanel and FadePanel; panelText receives the panel string.
    /// </summary>
    public GameObject panelInfo;
    public GameObject panelInfoText;
    public GameObject UIHOLD;
    public Text panelText;

    /// <summary>
    /// Current damage popups. ShowPlayerDamages and ShowMobDamages destroy the previous popup
    /// before creating a new one, so at most one of each is alive.
    /// </summary>
    GameObject damageOverPlayer;
    GameObject damageOverMob;
    /// <summary>
    /// Indicators switched on when the chicken or mana count reaches 20, and switched off again
    /// once one is used above count 4.
    /// </summary>
    public GameObject MaxedOutChicken;
    public GameObject MaxedOutCharm;

    /// <summary>
    /// Victory panels created by Victory. CheckPuzzleRewards moves both to make room for a new die
    /// card, and ReloadVictory recreates only victoire2.
    /// </summary>
    GameObject victoire2;
    GameObject victoire;

    /// <summary>
    /// Guards ShowPanel, so a second call does nothing until FadePanel clears it.
    /// </summary>
    bool panelShow;

    /// <summary>
    /// Horizontal bars where an X scale of 320 means full. They are set by UpdateLifeBar,
    /// UpdateManaBar and UpdateXPBar.
    /// </summary>
    GameObject lifeBar1;
    GameObject manaBar1;
    GameObject XPBar1;


    /// <summary>
    /// Makes the death sequence in UpdateLife run only once, even if life stays at or below zero
    /// across several calls. It is reset only in Start.
    /// </summary>
    bool alreadyDead = false;

    int dontGo2 = 0;
    int dontGo = 0;

    /// <summary>
    /// Sprite id tables for the die card built in CheckPuzzleRewards. numIDRarity is indexed by a
    /// die's rarity, numIDSymbolDamage by damageDice[...,5]-1, numIDSymbolEffect by
    /// effectDice[...,4]-1, and numIDSquareType by the typeNumber that SetTxt computes. The two
    /// symbol tables are therefore read with 1-based table values.
    /// </summary>
    int[] numIDRarity = { 68, 65, 64, 66 };
    int[] numIDSymbolDamage = { 5, 4, 2, 6, 1, 3, 7, 0, 10, 8 };
    int[] numIDSymbolEffect = { 22, 28, 25, 18, 15, 32, 27, 29, 70, 21, 20, 19, 31, 14, 23, 24, 16, 30, 26, 17, 56, 52, 49, 53, 54, 59, 43, 55, 45, 46, 48, 61, 57, 47, 51, 44, 58, 62, 50, 60 };
    int[] numIDSquareType = { 15, 5, 25, 32, 7, 16 };

    bool isRolling;

    /// <summary>
    /// Shows "+" plus thiefPoison for class 4. It is written by InitUI, UpdatePlayerStats and
    /// UpdateLevel.
    /// </summary>
    public tk2dTextMesh txtDaggers;
    /// <summary>
    /// Indicators switched on by ActiveSpell1 and ActiveSpell3; Start hides both.
    /// </summary>
    public GameObject wallActivated;
    public GameObject iceActivated;

    /// <summary>
    /// Counter sprites beside the chicken and mana icons. They are set to the "RedNumber"+count
    /// sprite as the counts change.
    /// </summary>
    public tk2dSprite chikennum;
    public tk2dSprite mananum;
    /// <summary>
    /// Outputs of SetTxt, read by CheckPuzzleRewards right after it calls SetTxt.
    /// </summary>
    string type;
    int typeNumber;
    string rarityTxt;
    int rarityNum;

    int rarity;
    int dieDamageNumber;
    int dieEffectNumber;

    int dieRarity;
    tk2dButtonOriginal findButton;

    /// <summary>
    /// Parts of the die card found with GetComponentsInChildren. CheckPuzzleRewards addresses
    /// findSquare by position, so it depends on the prefab's child order.
    /// </summary>
    tk2dTextMesh findTxt;
    tk2dSprite[] findSquare;
    /// <summary>
    /// Shared scratch sprite references reused by many methods; no method relies on their value
    /// from an earlier call.
    /// </summary>
    tk2dSprite script;
    tk2dSprite[] multiscript;

    /// <summary>
    /// Parse buffers for board cells. A cell such as "MOB-3-5-0" splits on chArray into indexValues
    /// {"MOB","3","5","0"}, and values[1..3] become 3, 5 and 0; values[0] is never written.
    /// int.Parse throws on a non-numeric field, and a cell with fewer than four fields throws
    /// IndexOutOfRangeException.
    /// </summary>
    string[] indexValues = new string[3];
    int[] values = new int[4];
    char[] chArray = { '-' };

    /// <summary>
    /// Static so other scripts can read it. ShowMobDamages sets it and UpdateLifeMob clears it when
    /// the mob dies. While it is set, refreshInfo changes nothing, and the chicken and mana charm
    /// restore only 20%.
    /// </summary>
    public static bool inFight = false;

    /// <summary>
    /// Set when a popup is shown and cleared by a delayed Invoke. mobOverAction stops
    /// ShowMobDamages from making another mob popup during those two seconds.
    /// </summary>
    bool mobOverAction;
    bool playerOverAction;

    /// <summary>
    /// Player HUD objects found by name in Start. Their tk2dTextMesh texts are written and
    /// committed by InitUI and UpdatePlayerStats.
    /// </summary>
    GameObject player;
    GameObject playerName;
    GameObject playerLevel;
    GameObject playerClass;
    GameObject playerHP;
    GameObject playerMana;
    GameObject playerGold;
    GameObject playerPiety;

    GameObject playerATT;
    GameObject playerDEF;
    GameObject playerXP;

    GameObject playerATTBonus;
    GameObject playerDEFBonus;
    GameObject playerATTTotal;
    GameObject playerDEFTotal;

    GameObject playerLifeBar;
    GameObject playerManaBar;

    GameObject XPText;

    /// <summary>
    /// Mob stat texts, looked up again on every UpdateMobStats call so they follow whichever mob
    /// card is currently in the scene. A null mobHP makes that method draw nothing.
    /// </summary>
    GameObject mobHP;
    GameObject mobHP2;
    GameObject mobAtt;
    GameObject mobAtt2;
    GameObject mobAtt3;
    GameObject mobDef;
    GameObject mobDef2;
    GameObject mobDef3;

    /// <summary>
    /// Weakness and poison icons with their stack badges. They are set by WeaknessMalus and
    /// PoisonMalus and hidden by ActiveSpell2 and RemovePoison.
    /// </summary>
    public GameObject malus1;
    public GameObject malus2;
    public GameObject malus1number;
    public GameObject malus2number;

    /// <summary>
    /// Anchor where ShowSavePoint places the save point prefab.
    /// </summary>
    GameObject savepoint;

    /// <summary>
    /// The three level digit sprites laid out by UpdateLevel. A null number1 tells UpdateLevel that
    /// the HUD has not been looked up yet.
    /// </summary>
    GameObject number1;
    GameObject number2;
    GameObject number3;

    /// <summary>
    /// Left empty because Unity creates MonoBehaviours itself; all setup happens in Start, once the
    /// scene objects exist.
    /// </summary>
    public UIManager ()
    {        
    }


    // Use this for initialization
    void Start () 
	{
        // Set first so that Instance works for anything called later in Start. Before Start has
        // run, it is null.
        instance = this;
        // The prefab tables must be loaded before ReloadUI and InitUI, which index
        // GameData.gamePrefabs and the other prefab arrays.
        GameData.LoadResources();
        alreadyDead = false;
        // GameObject.Find returns only active objects, so each name looked up here must belong to
        // an active object when Start runs; otherwise its field stays null.
        myDad = GameObject.Find ("UI");
        anchorUL = GameObject.Find ("AnchorUL");
        anchorUR = GameObject.Find ("AnchorUR");
        itemSelected = GameObject.Find("ItemSelectedPos");
        chickenLeg = GameObject.Find("ChickenLegPos");
        manaCharm = GameObject.Find("ManaCharmPos");
        playerOver = GameObject.Find("PlayerOverPos");
        mobOver = GameObject.Find("MobOverPos");
        shopItem1 = GameObject.Find("ShopItem1Pos");
        shopItem2 = GameObject.Find("ShopItem2Pos");
        shopItem3 = GameObject.Find("ShopItem3Pos");
        shopItem4 = GameObject.Find("ShopItem4Pos");
        benediction = GameObject.Find("BenePos");
        spell1 = GameObject.Find("Spell1Pos");
        spell2 = GameObject.Find("Spell2Pos");
        spell3 = GameObject.Find("Spell3Pos");
        savepoint = GameObject.Find("SavePointLoc");

        player = GameObject.Find("player");
        playerName = GameObject.Find("TxtPlayerName");
        playerLevel = GameObject.Find("TxtPlayerLevel");
        playerClass = GameObject.Find("TxtPlayerClass");
        playerHP = GameObject.Find("TxtLife");
        playerMana = GameObject.Find("TxtMana");
        playerGold = GameObject.Find("TxtGold");
        playerPiety = GameObject.Find("TxtPiety");
        playerATT = GameObject.Find("TxtAttack");
        playerDEF = GameObject.Find("TxtDefense");
        playerATTBonus = GameObject.Find("TxtAttackBonus");
        playerDEFBonus = GameObject.Find("TxtDefenseBonus");
        playerATTTotal = GameObject.Find("TxtAttackTotal");
        playerDEFTotal = GameObject.Find("TxtDefenseTotal");

        playerLifeBar = GameObject.Find("PlayerLifeBar");
        playerManaBar = GameObject.Find("PlayerManaBar");
        playerXP = GameObject.Find("TxtPlayerXP");
        lifeBar1 = GameObject.Find("LIFEBar1");
        manaBar1 = GameObject.Find("MANABar1");
        XPBar1 = GameObject.Find("XPBar1");

        // The panel starts hidden, and panelShow false lets the first ShowPanel call open it.
        panelShow = false;
        panelInfo.SetActive(false);
        panelInfoText.SetActive(false);

        wallActivated.SetActive(false);
        iceActivated.SetActive(false);

        key1 = GameObject.Find("Key1");
        key2 = GameObject.Find("Key2");
        key3 = GameObject.Find("Key3");
        key1number = GameObject.Find("Key1Number");
        key2number = GameObject.Find("Key2Number");
        key3number = GameObject.Find("Key3Number");

        // Key icons follow the counts in GlobalData.doorsKey. The count badges are set later by
        // ShowKey, which ReloadUI calls.
        if (GlobalData.doorsKey[0] > 0)
        {
            key1.SetActive(true);
        }
        else
        {
            key1.SetActive(false);
        }

        if (GlobalData.doorsKey[1] > 0)
        {
            key2.SetActive(true);
        }
        else
        {
            key2.SetActive(false);
        }

        if (GlobalData.doorsKey[2] > 0)
        {
            key3.SetActive(true);
        }
        else
        {
            key3.SetActive(false);
        }

        // The reload flag is cleared before ReloadUI so the rebuild happens once per load.
        // ReloadUI runs before InitUI here, so its UpdateLevel call finds number1 still null and
        // runs InitUIPlayer and InitUI itself; on this path InitUI runs twice.
        if (GlobalData.ReloadSavePointPUZZLE)
        {
            GlobalData.ReloadSavePointPUZZLE = false;
            ReloadUI();
        }
        InitUI();
        InitUIPlayer();

        if (GlobalData.firstTimeHelp[1])
        {
            GlobalData.firstTimeHelp[1] = false;
            SaveLevel.SavePlayerPrefs();
        }
    }

    /// <summary>
    /// Writes every player HUD text and bar from GlobalData, finds GAMEMANAGER and the level
    /// digits, then calls UpdatePlayerStats, which redraws most of this and clamps gold and piety.
    /// It also shows the first-time help once. Because UpdateLevel can call it before Start
    /// finishes, it looks up player and playerLifeBar again instead of relying on Start.
    /// </summary>
    public void InitUI()
    {


        GameRPGData.InitDice();
        player = GameObject.Find("player");
        playerLifeBar = GameObject.Find("PlayerLifeBar");
        string temporaryName;
        int playerClassNumber = GlobalData.PLAYER_CLASSNUM;
        int genderNum;
        // Any gender string other than "Male" selects row 1 of CharNames.
        if (GlobalData.PLAYER_GENDER == "Male")
        {
            genderNum = 0;
        }
        else
        {
            genderNum = 1;
        }

        // A non-empty CharNames entry for this gender and class replaces the typed PLAYER_NAME; an
        // empty entry keeps the typed name.
        if (GlobalData.CharNames[genderNum, playerClassNumber] == string.Empty)
        {
            temporaryName = GlobalData.PLAYER_NAME;
        }
        else
        {
            temporaryName = GlobalData.CharNames[genderNum, playerClassNumber];
        }

        playerName.GetComponent<tk2dTextMesh>().text = temporaryName;
        playerName.GetComponent<tk2dTextMesh>().Commit();
        playerLevel.GetComponent<tk2dTextMesh>().text = "Lvl: " + GlobalData.PLAYER_LEVEL;
        playerLevel.GetComponent<tk2dTextMesh>().Commit(); 
        playerClass.GetComponent<tk2dTextMesh>().text = GlobalData.PLAYER_CLASS;
        playerClass.GetComponent<tk2dTextMesh>().Commit();
        playerHP.GetComponent<tk2dTextMesh>().text = "LIFE : " + Mathf.RoundToInt(GlobalData.PLAYER_LIFE) + "/" + Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX);
        playerHP.GetComponent<tk2dTextMesh>().Commit();
        playerMana.GetComponent<tk2dTextMesh>().text = "MANA : " + Mathf.RoundToInt(GlobalData.PLAYER_MANA) + "/" + Mathf.RoundToInt(GlobalData.PLAYER_MANAMAX);
        playerMana.GetComponent<tk2dTextMesh>().Commit();

        if (playerLifeBar != null)
        {
            tk2dSprite sprite = playerLifeBar.transform.GetComponent<tk2dSprite>();
            // The vertical bar's Y scale is life over max times 100, so 30 of 120 gives 25.
            // PLAYER_LIFEMAX must not be zero, because float division would then give an infinite
            // or NaN scale.
            sprite.scale = new Vector3(100, (GlobalData.PLAYER_LIFE * 1f) / (GlobalData.PLAYER_LIFEMAX * 1f) * 1f * 100,100);
        }

        if (playerLifeBar != null)
        {
            tk2dSprite sprite = playerManaBar.transform.GetComponent<tk2dSprite>();
            sprite.scale = new Vector3(100, (GlobalData.PLAYER_MANA * 1f) / (GlobalData.PLAYER_MANAMAX * 1f) * 1f * 100, 100);
        }

        // Gold and piety are shown unclamped here. UpdatePlayerStats, called below, clamps them to
        // 0..999 and redraws them.
        playerGold.GetComponent<tk2dTextMesh>().text = "" + GlobalData.PLAYER_GOLD;
        playerGold.GetComponent<tk2dTextMesh>().Commit();
        playerPiety.GetComponent<tk2dTextMesh>().text = "" + GlobalData.PLAYER_PIETY;
        playerPiety.GetComponent<tk2dTextMesh>().Commit();

        playerATT.GetComponent<tk2dTextMesh>().text = "" + Mathf.RoundToInt(GlobalData.PLAYER_ATTACK);
        playerATT.GetComponent<tk2dTextMesh>().Commit();
        playerDEF.GetComponent<tk2dTextMesh>().text = "" + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE);
        playerDEF.GetComponent<tk2dTextMesh>().Commit();

        // Buttons built later take this object as their targetObject.
        gameM = GameObject.Find("GAMEMANAGER");

        //level display

        number1 = GameObject.Find("PlayerLevel");
        number2 = GameObject.Find("PlayerLevel2");
        number3 = GameObject.Find("PlayerLevel3");


        // UpdatePlayerStats does nothing while life is 0 or less, so a dead player keeps the texts
        // written above.
        UpdatePlayerStats();

        // Class 4 shows a poison bonus. The DamagePoison index is rapportLevel of the level within
        // the zone, plus 3 per earlier zone, minus 1. In zone 2 at level 25 the lookup is
        // rapportLevel[5]; if that is 2, the index is 2+3-1 = 4.
        if (GlobalData.PLAYER_CLASSNUM == 4)
        {
            GlobalData.thiefPoison = LevelData.DamagePoison[LevelData.rapportLevel[GlobalData.PLAYER_LEVEL - (GlobalData.DUNGEON_ZONE - 1)*20]+ 3*(GlobalData.DUNGEON_ZONE-1)-1];
            // BonusPoison doubles the table value, so 6 becomes 12.
            if (GlobalData.BonusPoison)
            {
                GlobalData.thiefPoison *= 2;
            }
            txtDaggers.text = "+" + GlobalData.thiefPoison;
            txtDaggers.Commit();
        }

        // The first-time help is shown only once: the flag is cleared and saved so later loads
        // skip it, and UIHOLD is hidden while the help is open.
        if (GlobalData.firstTimeHelp[1])
        {
            GlobalData.firstTimeHelp[1] = false;
            ShowHelp();
            UIHOLD.SetActive(false);
            SaveLevel.SavePlayerPrefs();
        }
    }

    /// <summary>
    /// Static access to the component set in Start; null before that.
    /// </summary>
    public static UIManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Updates the detail card for the board cell at GlobalData.boardX/boardY. It parses the object
    /// layer string and then takes one branch: a tile card, a wall card, an item card, a mob
    /// (loading its stats into GlobalData and drawing it through ShowDetectedMob), or clearing the
    /// card for an empty cell. Nothing changes while inFight is set, so the card of the mob being
    /// fought stays up.
    /// </summary>
    public void refreshInfo()
	{

       
        xBoardPos = GlobalData.boardX;
        yBoardPos = GlobalData.boardY;
        // The cell is parsed before the inFight test, so even during a fight it must hold at least
        // four '-' separated fields, with fields 1 to 3 numeric.
        indexValues = LevelData.dataObjectsLayer[xBoardPos, yBoardPos].Split (chArray);

        values [1] = int.Parse (indexValues [1]);
        values [2] = int.Parse (indexValues [2]);
        values [3] = int.Parse (indexValues [3]);

        if (!inFight)
        {
            // A tile-layer cell takes priority over its object unless the object string starts
            // with "MOB-7"; such a cell falls through to the MOB branch.
            if (LevelData.dataTilesLayer[xBoardPos, yBoardPos] && !LevelData.dataObjectsLayer[xBoardPos, yBoardPos].StartsWith("MOB-7"))
            {
                if (detectedBefore != "tile")
                {
                    // Every card change follows the same steps: destroy the old card, parent the
                    // new one under myDad, then record the key that stops the same card from being
                    // rebuilt.
                    DestroyImmediate(detectedStuff);
                    detectedStuff = Instantiate(GameData.gamePrefabs[22], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "tile";
                }
            }
            else if (indexValues[0] == "WALL" && indexValues[1] == "1" && detectedBefore != "wall1")
            {
                // Wall numbers 1, 2 and 3 select prefabs 76, 77 and 78. The detectedBefore test is
                // part of each condition, so a wall that is already shown makes the whole chain
                // fall through without matching any later branch.
                DestroyImmediate(detectedStuff);
                detectedStuff = Instantiate(GameData.gamePrefabs[76], itemSelected.transform.position, transform.rotation) as GameObject;
                detectedStuff.transform.parent = myDad.transform;

                detectedBefore = "wall1";
            }

            else if (indexValues[0] == "WALL" && indexValues[1] == "2" && detectedBefore != "wall2")
            {
                DestroyImmediate(detectedStuff);
                detectedStuff = Instantiate(GameData.gamePrefabs[77], itemSelected.transform.position, transform.rotation) as GameObject;
                detectedStuff.transform.parent = myDad.transform;

                detectedBefore = "wall2";
            }

            else if (indexValues[0] == "WALL" && indexValues[1] == "3" && detectedBefore != "wall3")
            {
                DestroyImmediate(detectedStuff);
                detectedStuff = Instantiate(GameData.gamePrefabs[78], itemSelected.transform.position, transform.rotation) as GameObject;
                detectedStuff.transform.parent = myDad.transform;

                detectedBefore = "wall3";
            }

            else if (indexValues[0] == "ITEM" && detectedBefore != ("item" + indexValues[1]))
            {
                // The item id is values[1]. For id 0, the card depends on spellTaken: 1 gives
                // prefab 56 with CURE ALL text, 2 gives prefab 57 with FROST BLAST, and any other
                // value reaches the final else, with prefab 23 and DISPEL MAGIC.
                DestroyImmediate(detectedStuff);
                if ((values[1] == 0) & GlobalData.spellTaken == 1)
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[56], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];
                    // The texts are found by name right after the new card is created. The old
                    // card was removed with DestroyImmediate, so any same-named texts it held are
                    // already gone.
                    tk2dTextMesh txtItemName = GameObject.Find("TxtItemName").GetComponent<tk2dTextMesh>();
                    txtItemName.text = "Tome of Magic " + GlobalData.DUNGEON_MINIZONE;
                    txtItemName.Commit();
                    tk2dTextMesh txtItemName2 = GameObject.Find("TxtStatEffect2").GetComponent<tk2dTextMesh>();
                    txtItemName2.text = "CURE ALL " + GlobalData.DUNGEON_MINIZONE;
                    txtItemName2.Commit();
                    tk2dTextMesh txtItemName3 = GameObject.Find("TxtStatEffect2").GetComponent<tk2dTextMesh>();
                    txtItemName3.text = "Mana Cost: " + LevelData.ManaCostBooks[(GlobalData.DUNGEON_MINIZONE - 1), 1];
                    txtItemName3.Commit();
                }
                else if ((values[1] == 0) & GlobalData.spellTaken == 2)
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[57], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                    tk2dTextMesh txtItemName = GameObject.Find("TxtItemName").GetComponent<tk2dTextMesh>();
                    txtItemName.text = "Tome of Magic " + GlobalData.DUNGEON_MINIZONE;
                    txtItemName.Commit();
                    tk2dTextMesh txtItemName2 = GameObject.Find("TxtStatEffect2").GetComponent<tk2dTextMesh>();
                    txtItemName2.text = "FROST BLAST " + GlobalData.DUNGEON_MINIZONE;
                    txtItemName2.Commit();
                    GameObject frosBlast = GameObject.Find("TxtStatEffect2");

                    // The frost hit count is DamageFrozeBlast at minizone-1, plus spellTaken-2,
                    // which is 0 on this branch. In minizone 3 it reads DamageFrozeBlast[2], and
                    // the cost comes from column 2 of the same ManaCostBooks row.
                    int levelNum = GlobalData.DUNGEON_MINIZONE - 1;
                    int numHit = LevelData.DamageFrozeBlast[levelNum] + GlobalData.spellTaken - 2;
                    string txtChanged = "Cost: " + LevelData.ManaCostBooks[levelNum, 2] + " Hit: " + numHit;
                    detectedBefore = "item" + indexValues[1];
                    frosBlast.GetComponent<tk2dTextMesh>().text = txtChanged;
                    frosBlast.GetComponent<tk2dTextMesh>().Commit();

                }
                else if ((values[1] == 17))
                {
                    // Ids 17 to 23 use fixed prefab slots instead of the 23+id rule of the final
                    // branch.
                    detectedStuff = Instantiate(GameData.gamePrefabs[40], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                }
                else if ((values[1] == 19))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[41], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                }
                else if ((values[1] == 21))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[42], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                }
                else if ((values[1] == 18))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[62], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                }
                else if ((values[1] == 20))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[63], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                }
                else if ((values[1] == 22))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[64], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                }
                else if ((values[1] == 23))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[43], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                }
                else if ((values[1] == 8))
                {
                    // Ids 8, 9 and 10 get a card only for classes 2, 3 and 1 respectively. For any
                    // other class the old card is already destroyed, nothing replaces it, and
                    // detectedBefore keeps its old key, so the slot stays empty.
                    if (GlobalData.PLAYER_CLASSNUM == 2)
                    {
                        detectedStuff = Instantiate(GameData.gamePrefabs[31], itemSelected.transform.position, transform.rotation) as GameObject;
                        detectedStuff.transform.parent = myDad.transform;

                        detectedBefore = "item" + indexValues[1];
                    }
                }
                else if ((values[1] == 9))
                {
                    if (GlobalData.PLAYER_CLASSNUM == 3)
                    {
                        detectedStuff = Instantiate(GameData.gamePrefabs[32], itemSelected.transform.position, transform.rotation) as GameObject;
                        detectedStuff.transform.parent = myDad.transform;

                        detectedBefore = "item" + indexValues[1];
                    }
                }
                else if ((values[1] == 10))
                {
                    if (GlobalData.PLAYER_CLASSNUM == 1)
                    {
                        detectedStuff = Instantiate(GameData.gamePrefabs[33], itemSelected.transform.position, transform.rotation) as GameObject;
                        detectedStuff.transform.parent = myDad.transform;

                        detectedBefore = "item" + indexValues[1];
                    }
                }
                else if ((values[1] == 28))
                {
                    // Ids 28 to 32 are NPC entries. values[2] is a 1-based index into the matching
                    // npcNContent list, so 1 reads npc1Content[0]. The entry splits on '#', and
                    // one field (index 5 for lists 1 and 2, index 7 for lists 3 to 5) is both a
                    // material name under Resources/Materials and the key into GameData.nameNPC.
                    detectedStuff = Instantiate(GameData.gamePrefabs[81], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                    char[] delimiter = { '#' };
                    string[] fields;

                    GameObject QuadNPC = GameObject.Find("QuadNPC");
                    GameObject txtItemNPC = GameObject.Find("TxtItemNPC");

                    fields = GlobalData.npc1Content[((int)values[2] - 1)].Split(delimiter);
                    // Resources.Load returns null when no material has that name, and the quad's
                    // material is then set to null.
                    QuadNPC.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + fields[5]) as Material;


                    txtItemNPC.GetComponent<tk2dTextMesh>().text = GameData.nameNPC[fields[5]];
                    txtItemNPC.GetComponent<tk2dTextMesh>().Commit();
                }
                else if ((values[1] == 29))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[82], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                    char[] delimiter = { '#' };
                    string[] fields;
                    
                    GameObject QuadNPC = GameObject.Find("QuadNPC");
                    GameObject txtItemNPC = GameObject.Find("TxtItemNPC");

                    fields = GlobalData.npc2Content[((int)values[2] - 1)].Split(delimiter);
                    QuadNPC.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + fields[5]) as Material;
                    txtItemNPC.GetComponent<tk2dTextMesh>().text = GameData.nameNPC[fields[5]];
                    txtItemNPC.GetComponent<tk2dTextMesh>().Commit();
                }
                else if ((values[1] == 30))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[83], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                    char[] delimiter = { '#' };
                    string[] fields;
                    
                    GameObject QuadNPC = GameObject.Find("QuadNPC");
                    GameObject txtItemNPC = GameObject.Find("TxtItemNPC");

                    fields = GlobalData.npc3Content[((int)values[2] - 1)].Split(delimiter);
                    QuadNPC.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + fields[7]) as Material;
                    txtItemNPC.GetComponent<tk2dTextMesh>().text = GameData.nameNPC[fields[7]];
                    txtItemNPC.GetComponent<tk2dTextMesh>().Commit();
                }
                else if ((values[1] == 31))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[84], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                    char[] delimiter = { '#' };
                    string[] fields;
                    
                    GameObject QuadNPC = GameObject.Find("QuadNPC");
                    GameObject txtItemNPC = GameObject.Find("TxtItemNPC");

                    fields = GlobalData.npc4Content[((int)values[2] - 1)].Split(delimiter);
                    QuadNPC.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + fields[7]) as Material;
                    txtItemNPC.GetComponent<tk2dTextMesh>().text = GameData.nameNPC[fields[7]];
                    txtItemNPC.GetComponent<tk2dTextMesh>().Commit();
                }
                else if ((values[1] == 32))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[85], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                    char[] delimiter = { '#' };
                    string[] fields;
                   
                    GameObject QuadNPC = GameObject.Find("QuadNPC");
                    GameObject txtItemNPC = GameObject.Find("TxtItemNPC");

                    fields = GlobalData.npc5Content[((int)values[2] - 1)].Split(delimiter);
                    QuadNPC.GetComponent<MeshRenderer>().material = Resources.Load("Materials/" + fields[7]) as Material;
                    txtItemNPC.GetComponent<tk2dTextMesh>().text = GameData.nameNPC[fields[7]];
                    txtItemNPC.GetComponent<tk2dTextMesh>().Commit();
                }
                else if ((values[1] == 33))
                {
                    detectedStuff = Instantiate(GameData.gamePrefabs[86], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];
                }
                else
                {
                    // Default rule: prefab 23 plus the id, so id 2 uses gamePrefabs[25].
                    // ShowDetectedButton uses the same slots 23, 24 and 25 for the book, chicken
                    // and mana cards.
                    detectedStuff = Instantiate(GameData.gamePrefabs[23 + values[1]], itemSelected.transform.position, transform.rotation) as GameObject;
                    detectedStuff.transform.parent = myDad.transform;

                    detectedBefore = "item" + indexValues[1];

                    if (values[1] == 0)
                    {
                        tk2dTextMesh txtItemName = GameObject.Find("TxtItemName").GetComponent<tk2dTextMesh>();
                        txtItemName.text = "Tome of Magic " + GlobalData.DUNGEON_MINIZONE;
                        txtItemName.Commit();
                        tk2dTextMesh txtItemName2 = GameObject.Find("TxtStatEffect2").GetComponent<tk2dTextMesh>();
                        txtItemName2.text = "DISPEL MAGIC " + GlobalData.DUNGEON_MINIZONE;
                        txtItemName2.Commit();
                        tk2dTextMesh txtItemName3 = GameObject.Find("TxtStatEffect2").GetComponent<tk2dTextMesh>();
                        txtItemName3.text = "Mana Cost: " + LevelData.ManaCostBooks[(GlobalData.DUNGEON_MINIZONE - 1), 0];
                        txtItemName3.Commit();
                    }
                }
            }
            else if (indexValues[0] == "MOB" & detectedBefore != "mob" + indexValues[1] + "-" + indexValues[2])
            {
                // The mob's cell is remembered so UpdateLifeMob can re-read it and find the board
                // object named "mob_x_y".
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
                GlobalData.MOB_TYPE = values[1];
                GlobalData.MOB_LEVEL = values[2];
                // values[2] is the 1-based level within the zone, which is why the stat tables are
                // read at values[2]-1. The real level adds 20 per earlier zone, so level 4 in zone
                // 3 becomes 44.
                GlobalData.MOB_REALLEVEL = (values[2] + ((GlobalData.DUNGEON_ZONE - 1)*20));
                GlobalData.MOB_RANK = LevelData.rapportLevel[values[2]];
                // The bonuses are zeroed before ShowDetectedMob adds the boss and type steps, so
                // repeated calls don't stack them. MOB_ATTACK_MALUS and MOB_DEFENSE_MALUS are not
                // reset here and are included in that sum.
                GlobalData.MOB_ATTACK_BONUS = 0;
                GlobalData.MOB_DEFENSE_BONUS = 0;
                GlobalData.MOB_DEFENSE = LevelData.mobDEF[values[1],values[2]-1];
                GlobalData.MOB_ATTACK = LevelData.mobATT[values[1], values[2] - 1];
                GlobalData.MOB_LIFE = LevelData.mobHP[values[1], values[2] - 1];
                GlobalData.MOB_LIFEMAX = LevelData.mobHP[values[1], values[2] - 1];
                
                // ShowDetectedMob stores the "mob"+type+"-"+level key itself.
                ShowDetectedMob();
            }
            else if (indexValues[0] != "MOB" && indexValues[0] != "ITEM" && indexValues[0] != "WALL" && !LevelData.dataTilesLayer[xBoardPos, yBoardPos] && detectedBefore != "empty")
            {
                // An object that is not MOB, ITEM or WALL on a non-tile cell clears the card once;
                // the "empty" key stops repeated clears.
                DestroyImmediate(detectedStuff);
                detectedBefore = "empty";
            }
        }
	}

    /// <summary>
    /// Loads the mob at (x, y) into GlobalData and redraws its card without refreshInfo's inFight
    /// and detectedBefore checks, so combat code can force a redraw. It also sets MOB_REALRANK to
    /// the rank plus 3 per earlier zone, so rank 2 in zone 3 gives 8.
    /// </summary>
    public void RefreshInfoFight(int x, int y)
    {
        indexValues = LevelData.dataObjectsLayer[x, y].Split(chArray);

        values[1] = int.Parse(indexValues[1]);
        values[2] = int.Parse(indexValues[2]);
        values[3] = int.Parse(indexValues[3]);


        GlobalData.MOB_LOCX = x;
        GlobalData.MOB_LOCY = y;
        GlobalData.MOB_TYPE = values[1];
        GlobalData.MOB_LEVEL = values[2];
        GlobalData.MOB_REALLEVEL = (values[2] + ((GlobalData.DUNGEON_ZONE - 1) * 20));
        GlobalData.MOB_RANK = LevelData.rapportLevel[values[2]];
        GlobalData.MOB_REALRANK = GlobalData.MOB_RANK + ((GlobalData.DUNGEON_ZONE - 1) * 3);
        GlobalData.MOB_ATTACK_BONUS = 0;
        GlobalData.MOB_DEFENSE_BONUS = 0;
        GlobalData.MOB_DEFENSE = LevelData.mobDEF[values[1], values[2] - 1];
        GlobalData.MOB_ATTACK = LevelData.mobATT[values[1], values[2] - 1];
        GlobalData.MOB_LIFE = LevelData.mobHP[values[1], values[2] - 1];
        GlobalData.MOB_LIFEMAX = LevelData.mobHP[values[1], values[2] - 1];

        ShowDetectedMob();
    }

    /// <summary>
    /// Builds the mob card from values, turns the mob's base attack and defense into bonus steps
    /// and totals in GlobalData, then fills the card's texts through UpdateMobStats. Callers must
    /// already have parsed the cell into values and reset the mob bonuses. Each bonus step is worth
    /// 10% of the base stat.
    /// </summary>
    void ShowDetectedMob()
    {
        DestroyImmediate(detectedStuff);

        // Types 6 and 7 first get an extra prefab depending on class and on whether running away
        // is allowed. The mob card below is then assigned to detectedStuff, and the extra object
        // is parented to that card, so the next DestroyImmediate(detectedStuff) removes both.
        GameObject extraCard = null;
        if (values[1] == 6 && GlobalData.PLAYER_CLASSNUM != 4 && !GameManager.cantRun)
        {
            extraCard = Instantiate(GameData.gamePrefabs[28], itemSelected.transform.position, transform.rotation) as GameObject;
            extraCard.transform.parent = myDad.transform;
        }
        else if (values[1] == 7 && GlobalData.PLAYER_CLASSNUM != 0 && !GameManager.cantRun)
        {
            extraCard = Instantiate(GameData.gamePrefabs[22], itemSelected.transform.position, transform.rotation) as GameObject;
            extraCard.transform.parent = myDad.transform;
        }

        // A level at or above GlobalData.BOSSLEVEL adds a boss overlay; otherwise the two branches
        // are the same.
        if (values[2] >= GlobalData.BOSSLEVEL)
        {
            if (values[1] != 10)
            {
                // Each mob type has three card slots, chosen by rapportLevel of its level, so type
                // 4 with rapportLevel 2 uses showMobPrefabs[14]. Type 10 instead uses slot 31 plus
                // the cell's fourth field.
                detectedStuff = Instantiate(GameData.showMobPrefabs[((values[1]) * 3) + LevelData.rapportLevel[values[2]]], itemSelected.transform.position, transform.rotation) as GameObject;
            }
            else
            {
                detectedStuff = Instantiate(GameData.showMobPrefabs[(21 + 10) + values[3]], itemSelected.transform.position, transform.rotation) as GameObject;
            }
            detectedStuff.transform.parent = myDad.transform;
            // For type 2, the text named DrainLife shows the mob's real level after "+ ".
            if (values[1] == 2)
            {
                GameObject txtDrainEffect = GameObject.Find("DrainLife");
                int tempoValue = GlobalData.MOB_REALLEVEL;
                txtDrainEffect.GetComponent<tk2dTextMesh>().text = "+ " + tempoValue;
                txtDrainEffect.GetComponent<tk2dTextMesh>().Commit();
            }

            if (values[1] == 4)
            {
                GameObject txtPoisonEffect = GameObject.Find("PoisonEfect");
                // Uses the same DamagePoison index rule as the class 4 bonus in InitUI, but based
                // on the mob's rank; rank 1 in zone 1 reads index 0.
                int poisonValue = LevelData.DamagePoison[LevelData.rapportLevel[GlobalData.MOB_LEVEL] + (((GlobalData.DUNGEON_ZONE - 1) * 3))-1];
                txtPoisonEffect.GetComponent<tk2dTextMesh>().text = "- " + poisonValue;
                txtPoisonEffect.GetComponent<tk2dTextMesh>().Commit();
            }

            // The overlay is a child of the card at local z -5, so destroying the card also
            // removes it.
            GameObject boss = Instantiate(GameData.showMobPrefabs[(0)], detectedStuff.transform.position, detectedStuff.transform.rotation) as GameObject;
            boss.transform.parent = detectedStuff.transform;
            boss.transform.localPosition = new Vector3(boss.transform.localPosition.x, boss.transform.localPosition.y, -5);
        }
        else
        {
            if (values[1] != 10)
            {
                detectedStuff = Instantiate(GameData.showMobPrefabs[((values[1]) * 3) + LevelData.rapportLevel[values[2]]], itemSelected.transform.position, transform.rotation) as GameObject;
            }
            else
            {
                detectedStuff = Instantiate(GameData.showMobPrefabs[(21 + 10) + values[3]], itemSelected.transform.position, transform.rotation) as GameObject;
            }
            detectedStuff.transform.parent = myDad.transform;
            if (values[1] == 2)
            {
                GameObject txtDrainEffect = GameObject.Find("DrainLife");
                int tempoValue = GlobalData.MOB_REALLEVEL;
                txtDrainEffect.GetComponent<tk2dTextMesh>().text = "+ " + tempoValue;
                txtDrainEffect.GetComponent<tk2dTextMesh>().Commit();
            }

            if (values[1] == 4)
            {
                GameObject txtPoisonEffect = GameObject.Find("PoisonEfect");
                int poisonValue = LevelData.DamagePoison[LevelData.rapportLevel[GlobalData.MOB_LEVEL] + (((GlobalData.DUNGEON_ZONE - 1) * 3)) - 1];
                txtPoisonEffect.GetComponent<tk2dTextMesh>().text = "- " + poisonValue;
                txtPoisonEffect.GetComponent<tk2dTextMesh>().Commit();
            }
        }

        if (extraCard != null)
        {
            extraCard.transform.parent = detectedStuff.transform;
        }

        // Boss mobs get two extra steps on both stats. For example, base attack 15 as a boss with
        // no malus gives 2 steps, RoundToInt(15*20/100) = 3, and a total of 18.
        int tempoBonusAtt = GlobalData.MOB_ATTACK_BONUS - GlobalData.MOB_ATTACK_MALUS;
        int tempoBonusDef = GlobalData.MOB_DEFENSE_BONUS - GlobalData.MOB_DEFENSE_MALUS;
        tempoBonusAtt = GlobalData.MOB_LEVEL >= GlobalData.BOSSLEVEL ? tempoBonusAtt + 2 : tempoBonusAtt;
        tempoBonusDef = GlobalData.MOB_LEVEL >= GlobalData.BOSSLEVEL ? tempoBonusDef + 2 : tempoBonusDef;

        int tempoAtt = Mathf.RoundToInt(GlobalData.MOB_ATTACK * (tempoBonusAtt * 10f) / 100f);
        GlobalData.MOB_ATTACK_TOTAL = (int)GlobalData.MOB_ATTACK + tempoAtt;

        // Types 1 and 3 shift only defense, by 2 steps in opposite directions depending on whether
        // the player is class 3. The attack total is already fixed at this point. A type 1 boss
        // against class 3 ends at 0 defense steps.
        if (GlobalData.MOB_TYPE == 1 & GlobalData.PLAYER_CLASSNUM == 3)
        {
            tempoBonusDef -= 2;
        }

        if (GlobalData.MOB_TYPE == 1 & GlobalData.PLAYER_CLASSNUM != 3)
        {
            tempoBonusDef += 2;
        }

        if (GlobalData.MOB_TYPE == 3 & GlobalData.PLAYER_CLASSNUM == 3)
        {
            tempoBonusDef += 2;
        }

        if (GlobalData.MOB_TYPE == 3 & GlobalData.PLAYER_CLASSNUM != 3)
        {
            tempoBonusDef -= 2;
        }

        // With 0 steps, the total equals the base defense.
        int tempoDef = Mathf.RoundToInt(GlobalData.MOB_DEFENSE * (tempoBonusDef * 10f) / 100f);
        GlobalData.MOB_DEFENSE_TOTAL = GlobalData.MOB_DEFENSE + tempoDef;
        // Both step counts are written back so UpdateMobStats can colour and print them.
        GlobalData.MOB_DEFENSE_BONUS = tempoBonusDef;
        GlobalData.MOB_ATTACK_BONUS = tempoBonusAtt;
        UpdateMobStats();
        detectedBefore = "mob" + indexValues[1] + "-" + indexValues[2];
    }

    /// <summary>
    /// Redraws the bars, counters and stat texts from GlobalData, but only while life is above 0.
    /// It also changes game state, because gold and piety are clamped in GlobalData itself.
    /// </summary>
    public void UpdatePlayerStats()
    {

        if (GlobalData.PLAYER_LIFE > 0)
        {
            UpdateLifeBar();
            UpdateManaBar();
            UpdateXPBar();

            if (GlobalData.PLAYER_CLASSNUM == 4)
            {
                txtDaggers.text = "+" + GlobalData.thiefPoison;
                txtDaggers.Commit();
            }

            // Clamps to 0..999, so 1020 gold becomes 999 and -5 becomes 0.
            GlobalData.PLAYER_GOLD = GlobalData.PLAYER_GOLD > 999 ? 999: GlobalData.PLAYER_GOLD;
            GlobalData.PLAYER_GOLD = GlobalData.PLAYER_GOLD < 0 ? 0 : GlobalData.PLAYER_GOLD;
            playerGold.GetComponent<tk2dTextMesh>().text = "" + GlobalData.PLAYER_GOLD;
            playerGold.GetComponent<tk2dTextMesh>().Commit();

            GlobalData.PLAYER_PIETY = GlobalData.PLAYER_PIETY > 999 ? 999 : GlobalData.PLAYER_PIETY;
            GlobalData.PLAYER_PIETY = GlobalData.PLAYER_PIETY < 0 ? 0 : GlobalData.PLAYER_PIETY;
            playerPiety.GetComponent<tk2dTextMesh>().text = "" + GlobalData.PLAYER_PIETY;
            playerPiety.GetComponent<tk2dTextMesh>().Commit();

            playerLevel.GetComponent<tk2dTextMesh>().text = "Lvl: " + GlobalData.PLAYER_LEVEL;
            playerLevel.GetComponent<tk2dTextMesh>().Commit();

            playerATT.GetComponent<tk2dTextMesh>().text = "" + Mathf.RoundToInt(GlobalData.PLAYER_ATTACK);
            playerATT.GetComponent<tk2dTextMesh>().Commit();

            playerDEF.GetComponent<tk2dTextMesh>().text = "" + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE);
            playerDEF.GetComponent<tk2dTextMesh>().Commit();

            playerXP.GetComponent<tk2dTextMesh>().text = "XP : " + GlobalData.PLAYER_XP + "/" + GlobalData.PLAYER_XPTOLEVEL;
            playerXP.GetComponent<tk2dTextMesh>().Commit();

            // Bonuses count 10% steps, so the text is the number followed by "0%": 3 prints
            // "+30%", and -2 prints "-20%" with the minus coming from the number itself. A zero
            // bonus blanks both the bonus and the total text.
            if (GlobalData.PLAYER_ATTACK_BONUS > 0)
            {
                playerATTBonus.GetComponent<tk2dTextMesh>().color = new Color(0.24f, 0.87f, 0.2f, 1);
                playerATTBonus.GetComponent<tk2dTextMesh>().text = "+" + GlobalData.PLAYER_ATTACK_BONUS + "0%";
                playerATTBonus.GetComponent<tk2dTextMesh>().Commit();

                playerATTTotal.GetComponent<tk2dTextMesh>().text = "=" + Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL);
                playerATTTotal.GetComponent<tk2dTextMesh>().Commit();
            }
            else if (GlobalData.PLAYER_ATTACK_BONUS < 0)
            {
                playerATTBonus.GetComponent<tk2dTextMesh>().color = new Color(0.85f, 0.07f, 0.07f, 1);
                playerATTBonus.GetComponent<tk2dTextMesh>().text = "" + GlobalData.PLAYER_ATTACK_BONUS + "0%";
                playerATTBonus.GetComponent<tk2dTextMesh>().Commit();

                playerATTTotal.GetComponent<tk2dTextMesh>().text = "=" + Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL);
                playerATTTotal.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                playerATTBonus.GetComponent<tk2dTextMesh>().text = "";
                playerATTBonus.GetComponent<tk2dTextMesh>().Commit();

                playerATTTotal.GetComponent<tk2dTextMesh>().text = "";
                playerATTTotal.GetComponent<tk2dTextMesh>().Commit();
            }

            playerDEF.GetComponent<tk2dTextMesh>().text = "" + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE);
            playerDEF.GetComponent<tk2dTextMesh>().Commit();

            if (GlobalData.PLAYER_DEFENSE_BONUS > 0)
            {
                playerDEFBonus.GetComponent<tk2dTextMesh>().color = new Color(0.24f, 0.87f, 0.2f, 1);
                playerDEFBonus.GetComponent<tk2dTextMesh>().text = "+" + GlobalData.PLAYER_DEFENSE_BONUS + "0%";
                playerDEFBonus.GetComponent<tk2dTextMesh>().Commit();

                playerDEFTotal.GetComponent<tk2dTextMesh>().text = "=" + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
                playerDEFTotal.GetComponent<tk2dTextMesh>().Commit();
            }
            else if (GlobalData.PLAYER_DEFENSE_BONUS < 0)
            {
                playerDEFBonus.GetComponent<tk2dTextMesh>().color = new Color(0.85f, 0.07f, 0.07f, 1);
                playerDEFBonus.GetComponent<tk2dTextMesh>().text = "" + GlobalData.PLAYER_DEFENSE_BONUS + "0%";
                playerDEFBonus.GetComponent<tk2dTextMesh>().Commit();

                playerDEFTotal.GetComponent<tk2dTextMesh>().text = "=" + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
                playerDEFTotal.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                playerDEFBonus.GetComponent<tk2dTextMesh>().text = "";
                playerDEFBonus.GetComponent<tk2dTextMesh>().Commit();

                playerDEFTotal.GetComponent<tk2dTextMesh>().text = "";
                playerDEFTotal.GetComponent<tk2dTextMesh>().Commit();
            }
        }
    }

    /// <summary>
    /// Redraws the mob texts from GlobalData. All eight texts are looked up again on each call.
    /// When MobCurrentHP is absent nothing is drawn, and the other seven are assumed to exist
    /// whenever it does.
    /// </summary>
    public void UpdateMobStats()
    {
        mobHP = GameObject.Find("MobCurrentHP");
        mobHP2 = GameObject.Find("MobMaxHP");
        mobAtt = GameObject.Find("MobCurrentATT");
        mobDef = GameObject.Find("MobCurrentDEF");
        mobAtt2 = GameObject.Find("MobTotalATT");
        mobDef2 = GameObject.Find("MobTotalDEF");
        mobAtt3 = GameObject.Find("MobBonusATT");
        mobDef3 = GameObject.Find("MobBonusDEF");

        if (mobHP != null)
        {
            int hp = GlobalData.MOB_LIFE;
            mobHP.GetComponent<tk2dTextMesh>().text = "" + hp;
            mobHP.GetComponent<tk2dTextMesh>().Commit();
            mobHP2.GetComponent<tk2dTextMesh>().text = "/" + GlobalData.MOB_LIFEMAX;
            mobHP2.GetComponent<tk2dTextMesh>().Commit();

            mobAtt.GetComponent<tk2dTextMesh>().text = "" + GlobalData.MOB_ATTACK;
            mobAtt.GetComponent<tk2dTextMesh>().Commit();

            // Uses the same step format as the player bonus. The total text turns orange whenever
            // there is a bonus or a malus.
            if (GlobalData.MOB_ATTACK_BONUS > 0)
            {
                mobAtt3.GetComponent<tk2dTextMesh>().color = new Color(0.24f, 0.87f, 0.2f, 1);
                mobAtt2.GetComponent<tk2dTextMesh>().color = new Color(0.92f, 0.51f, 0.01f, 1);

                mobAtt3.GetComponent<tk2dTextMesh>().text = "+" + GlobalData.MOB_ATTACK_BONUS+"0%";
                mobAtt3.GetComponent<tk2dTextMesh>().Commit();

                mobAtt2.GetComponent<tk2dTextMesh>().text = "= " + GlobalData.MOB_ATTACK_TOTAL;
                mobAtt2.GetComponent<tk2dTextMesh>().Commit();
            }
            else if (GlobalData.MOB_ATTACK_BONUS < 0)
            {
                mobAtt3.GetComponent<tk2dTextMesh>().color = new Color(0.34f, 0, 0, 1);
                mobAtt2.GetComponent<tk2dTextMesh>().color = new Color(0.92f, 0.51f, 0.01f, 1); 

                mobAtt3.GetComponent<tk2dTextMesh>().text = "" + GlobalData.MOB_ATTACK_BONUS + "0%";
                mobAtt3.GetComponent<tk2dTextMesh>().Commit();

                mobAtt2.GetComponent<tk2dTextMesh>().text = "= " + GlobalData.MOB_ATTACK_TOTAL;
                mobAtt2.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                mobAtt3.GetComponent<tk2dTextMesh>().text = "";
                mobAtt3.GetComponent<tk2dTextMesh>().Commit();

                mobAtt2.GetComponent<tk2dTextMesh>().text = "";
                mobAtt2.GetComponent<tk2dTextMesh>().Commit();
            }

            mobDef.GetComponent<tk2dTextMesh>().text = "" + GlobalData.MOB_DEFENSE;
            mobDef.GetComponent<tk2dTextMesh>().Commit();

            if (GlobalData.MOB_DEFENSE_BONUS > 0)
            {
                mobDef3.GetComponent<tk2dTextMesh>().color = new Color(0.24f, 0.87f, 0.2f, 1);
                mobDef2.GetComponent<tk2dTextMesh>().color = new Color(0.92f, 0.51f, 0.01f, 1); 

                mobDef3.GetComponent<tk2dTextMesh>().text = "+" + GlobalData.MOB_DEFENSE_BONUS + "0%";
                mobDef3.GetComponent<tk2dTextMesh>().Commit();

                mobDef2.GetComponent<tk2dTextMesh>().text = "= " + GlobalData.MOB_DEFENSE_TOTAL;
                mobDef2.GetComponent<tk2dTextMesh>().Commit();
            }
            else if (GlobalData.MOB_DEFENSE_BONUS < 0)
            {
                mobDef3.GetComponent<tk2dTextMesh>().color = new Color(0.34f, 0, 0, 1);
                mobDef2.GetComponent<tk2dTextMesh>().color = new Color(0.92f, 0.51f, 0.01f, 1); 

                mobDef3.GetComponent<tk2dTextMesh>().text = "" + GlobalData.MOB_DEFENSE_BONUS + "0%";
                mobDef3.GetComponent<tk2dTextMesh>().Commit();

                mobDef2.GetComponent<tk2dTextMesh>().text = "= " + GlobalData.MOB_DEFENSE_TOTAL;
                mobDef2.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                mobDef3.GetComponent<tk2dTextMesh>().text = "";
                mobDef3.GetComponent<tk2dTextMesh>().Commit();

                mobDef2.GetComponent<tk2dTextMesh>().text = "";
                mobDef2.GetComponent<tk2dTextMesh>().Commit();
            }
        }
    }

    /// <summary>
    /// Redraws the life text. The first time life reaches 0 or below while the player object
    /// exists, it runs the death sequence: death sound, dead face sprite, smoke, tween shutdown,
    /// removal of the player and path trails, and then the TetedeMort coroutine.
    /// </summary>
    public void UpdateLife()
    {
        playerHP.GetComponent<tk2dTextMesh>().text = "LIFE : " + Mathf.RoundToInt(GlobalData.PLAYER_LIFE) + "/" + Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX);
        playerHP.GetComponent<tk2dTextMesh>().Commit();

        // The death branch needs all three tests true: life at or below 0, the player object still
        // present, and alreadyDead false. It therefore runs only once.
        if (GlobalData.PLAYER_LIFE <= 0 & player != null & !alreadyDead)
        {

            alreadyDead = true;
            // AudioController.Play can return null, which is why the result is checked before the
            // pitch is changed.
            AudioObject cured = AudioController.Play("PlayerDeath" + GlobalData.PLAYER_GENDER);

            if (cured != null)
            {
                // The voice pitch follows GlobalData.PLAYER_PITCH, converted through
                // AudioObject.TransformPitch.
                cured.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
            }

            GameObject player2 = GameObject.Find("PlayerFace");

            if (GlobalData.PLAYER_GENDER == "Male")
            {
                player2.GetComponent<tk2dSprite>().spriteId = 11;
            }
            else
            {
                player2.GetComponent<tk2dSprite>().spriteId = 12;
            }

            GlobalData.questionAsk = true;

            // The smoke position is read from the player, so it must be created before the player
            // is destroyed; it is then placed at z -2.
            GameObject deathSmoke = Instantiate(LevelData.playerPrefabs[1], player.transform.position, transform.rotation) as GameObject;
            deathSmoke.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -2);
            // All DOTween tweens are completed and then killed before the player is destroyed, so
            // no running tween is left driving its transform.
            DG.Tweening.DOTween.CompleteAll();
            DG.Tweening.DOTween.KillAll();
            Destroy(player);
            // Trail objects tagged "path" are removed along with the player.
            GameObject[] trails = GameObject.FindGameObjectsWithTag("path");
            foreach (GameObject trail in trails)
            {
                Destroy(trail);
            }
            GlobalData.questionAsk = true;
            StartCoroutine(TetedeMort());
        }
    }

    /// <summary>
    /// Redraws the mob's life and handles its death: sound, delayed removal of the board object,
    /// removal of the card, end of the fight, gold, piety and XP rewards, and a level up when XP
    /// reaches the threshold.
    /// </summary>
    public void UpdateLifeMob()
    {
        // Re-reads the fought cell through MOB_LOCX/MOB_LOCY, which refreshInfo or
        // RefreshInfoFight set. That cell must still parse as a four-field string.
        indexValues = LevelData.dataObjectsLayer[GlobalData.MOB_LOCX, GlobalData.MOB_LOCY].Split(chArray);

        values[1] = int.Parse(indexValues[1]);
        values[2] = int.Parse(indexValues[2]);
        values[3] = int.Parse(indexValues[3]);

        // mobHP is the text found by the last UpdateMobStats. Unity's null comparison is also true
        // for a destroyed object, so this step is skipped once the card is gone.
        if (mobHP != null)
        {
            mobHP.GetComponent<tk2dTextMesh>().text = "" + GlobalData.MOB_LIFE;
            mobHP.GetComponent<tk2dTextMesh>().Commit();
        }
        
        if (GlobalData.MOB_LIFE <= 0)
        {
            AudioObject cured = AudioController.Play("MobDeath" + GlobalData.MOB_TYPE);

            if (cured != null)
            {
                // Random.Range with int arguments excludes the upper bound, so the pitch offset is
                // between -10 and 10.
                int tempoPitch = Random.Range(-10, 11);
                cured.audio.pitch = AudioObject.TransformPitch(tempoPitch);
            }

            GameObject mobtodelete = GameObject.Find("mob_" + GlobalData.MOB_LOCX + "_" + GlobalData.MOB_LOCY);

            if (mobtodelete != null)
            {
                // The board object is destroyed only after one second, so the ZoomIcon1 component
                // added here gets that second to run.
                ZoomIcon1 zoomCut = mobtodelete.AddComponent<ZoomIcon1>();
            }

            Destroy(mobtodelete,1);
            DestroyImmediate(detectedStuff);
            // Clearing inFight lets refreshInfo react to the cursor again.
            inFight = false;
            // Rewards: gold +20 for class 4, otherwise +10. Piety +20 for class 2, otherwise +10,
            // plus 10 more for a type 5 mob and another 10 when class 2 kills type 5, so class 2
            // killing type 5 gains 40 piety. XP grows by 10 per real level, so real level 24 adds
            // 240.
            GlobalData.PLAYER_GOLD = GlobalData.PLAYER_CLASSNUM == 4 ? GlobalData.PLAYER_GOLD + 20 : GlobalData.PLAYER_GOLD + 10;
            GlobalData.PLAYER_PIETY = GlobalData.PLAYER_CLASSNUM == 2 ? GlobalData.PLAYER_PIETY + 20 : GlobalData.PLAYER_PIETY + 10;
            GlobalData.PLAYER_PIETY = GlobalData.MOB_TYPE == 5 ? GlobalData.PLAYER_PIETY + 10 : GlobalData.PLAYER_PIETY;
            GlobalData.PLAYER_PIETY = GlobalData.MOB_TYPE == 5 & GlobalData.PLAYER_CLASSNUM == 2 ? GlobalData.PLAYER_PIETY + 10 : GlobalData.PLAYER_PIETY;
            GlobalData.PLAYER_XP += (GlobalData.MOB_REALLEVEL) * 10;

            // At most one level up per kill, with the excess carried over. XP of 90 against a
            // threshold of 60 leaves a surplus of 30, which PlayerLevelUp turns into the new XP.
            if (GlobalData.PLAYER_XP >= GlobalData.PLAYER_XPTOLEVEL & GlobalData.PLAYER_LIFE > 0)
            {
                GlobalData.PLAYER_XPSURPLUS = GlobalData.PLAYER_XP - GlobalData.PLAYER_XPTOLEVEL;
                PlayerLevelUp();
                DestroyImmediate(detectedStuff);
            }
            else
            {
                UpdatePlayerStats();
            }
        }
    }

    /// <summary>
    /// The X scale is XP over the threshold times 320, capped at full: 45 of 90 gives 160, and 120
    /// of 90 gives 320. XP of 0 or less shows an empty bar.
    /// </summary>
    void UpdateXPBar()
    {
        if (GlobalData.PLAYER_XP > 0)
        {
            float PCurrentXP = (GlobalData.PLAYER_XP * 1f);
            float PXPToLevel = (GlobalData.PLAYER_XPTOLEVEL * 1f);
            float lifeDiv = PCurrentXP / PXPToLevel;

            if (lifeDiv > 1)
            {
                lifeDiv = 1;
            }

            tk2dSprite sprite = XPBar1.transform.GetComponent<tk2dSprite>();
            sprite.scale = new Vector3(lifeDiv * 320, 320, 320);
        }
        else
        {
            tk2dSprite sprite = XPBar1.transform.GetComponent<tk2dSprite>();
            sprite.scale = new Vector3(0, 320, 320);
           
        }
    }

    /// <summary>
    /// Redraws the life text and both life bars. Life above the maximum is clamped in GlobalData
    /// here.
    /// </summary>
    public void UpdateLifeBar()
    {
        if (playerLifeBar != null)
        {
            playerHP.GetComponent<tk2dTextMesh>().text = "LIFE : " + Mathf.RoundToInt(GlobalData.PLAYER_LIFE) + "/" + Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX);
            playerHP.GetComponent<tk2dTextMesh>().Commit();

            if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
            {
                GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
            }
            // On the horizontal bar, 50 of 200 gives an X scale of 80; zero or negative life gives
            // an empty bar.
            if (GlobalData.PLAYER_LIFE > 0)
            {

                float playerCurrentLife = (GlobalData.PLAYER_LIFE * 1f);
                float playerMaxLife = (GlobalData.PLAYER_LIFEMAX * 1f);
                float lifeDiv = playerCurrentLife / playerMaxLife;

                tk2dSprite sprite1 = lifeBar1.transform.GetComponent<tk2dSprite>();
                sprite1.scale = new Vector3(lifeDiv * 320, 320, 320);
            }
            else
            {
                tk2dSprite sprite = lifeBar1.transform.GetComponent<tk2dSprite>();
                sprite.scale = new Vector3(0, 320, 320);
            }

            // The vertical bar uses the same ratio on a 100 scale, which is 25 in that example.
            tk2dSprite sprite2 = playerLifeBar.transform.GetComponent<tk2dSprite>();
            sprite2.scale = new Vector3(100, (GlobalData.PLAYER_LIFE * 1f) / (GlobalData.PLAYER_LIFEMAX * 1f) * 1f * 100, 100);


        }
    }
    /// <summary>
    /// Dims each spell book the player owns to half alpha while mana is below its cost, then
    /// redraws the mana text and both mana bars the same way UpdateLifeBar does, but without
    /// clamping. Costs come from the ManaCostBooks row for DUNGEON_ZONE-1, using column 0, 1 or 2
    /// for books 1 to 3.
    /// </summary>
    public void UpdateManaBar()
    {
        if (playerManaBar != null)
        {

            // spellTaken tells how many book buttons exist, and only those fields are read here.
            if (GlobalData.spellTaken == 1)
            {
                if (GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE-1,0])
                {
                    spellBook1.GetComponent<tk2dSprite>().color = Color.white;
                }
                else
                {
                    spellBook1.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
                }
            }
            else if (GlobalData.spellTaken == 2)
            {
                if (GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE-1, 0])
                {
                    spellBook1.GetComponent<tk2dSprite>().color = Color.white;
                }
                else
                {
                    spellBook1.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
                }
                if (GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1, 1])
                {
                    spellBook2.GetComponent<tk2dSprite>().color = Color.white;
                }
                else
                {
                    spellBook2.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
                }
            }
            else if (GlobalData.spellTaken == 3)
            {
                if (GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1, 0])
                {
                    spellBook1.GetComponent<tk2dSprite>().color = Color.white;
                }
                else
                {
                    spellBook1.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
                }
                if (GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1, 1])
                {
                    spellBook2.GetComponent<tk2dSprite>().color = Color.white;
                }
                else
                {
                    spellBook2.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
                }
                if (GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1, 2])
                {
                    spellBook3.GetComponent<tk2dSprite>().color = Color.white;
                }
                else
                {
                    spellBook3.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
                }
            }

            playerMana.GetComponent<tk2dTextMesh>().text = "MANA : " + Mathf.RoundToInt(GlobalData.PLAYER_MANA) + "/" + Mathf.RoundToInt(GlobalData.PLAYER_MANAMAX);
            playerMana.GetComponent<tk2dTextMesh>().Commit();

            if (GlobalData.PLAYER_MANA > 0)
            {

                float playerCurrentLife = (GlobalData.PLAYER_MANA * 1f);
                float playerMaxLife = (GlobalData.PLAYER_MANAMAX * 1f);
                float lifeDiv = playerCurrentLife / playerMaxLife;

                tk2dSprite sprite1 = manaBar1.transform.GetComponent<tk2dSprite>();
                sprite1.scale = new Vector3(lifeDiv * 320, 320, 320);
            }
            else
            {
                tk2dSprite sprite = manaBar1.transform.GetComponent<tk2dSprite>();
                sprite.scale = new Vector3(0, 320, 320);
            }

            tk2dSprite sprite2 = playerManaBar.transform.GetComponent<tk2dSprite>();
            sprite2.scale = new Vector3(100, (GlobalData.PLAYER_MANA * 1f) / (GlobalData.PLAYER_MANAMAX * 1f) * 1f * 100, 100);

        }
    }
    /// <summary>
    /// Runs one level up. It shows the level-up text over the player, raises the level, moves the
    /// XP surplus into XP, and sets the next threshold to 30 times the new level (level 5 needs
    /// 150). It then recomputes stats through CalcPlayerStats and redraws the level digits and XP
    /// bar.
    /// </summary>
    void PlayerLevelUp()
    {
        AudioController.Play("LevelUp");

        GameObject playerDialog = GameObject.Find("player");
        GameObject LevelUpDialog = Instantiate(GameData.inBoardPrefabs[7], playerDialog.transform.position, transform.rotation) as GameObject;
        LevelUpDialog.transform.position = new Vector3(playerDialog.transform.position.x, playerDialog.transform.position.y, -3);
        LevelUpDialog.name = "LevelUpTxt";

        GlobalData.PLAYER_LEVEL++;
        GlobalData.PLAYER_XP = GlobalData.PLAYER_XPSURPLUS;
        GlobalData.PLAYER_XPTOLEVEL = 30 * (GlobalData.PLAYER_LEVEL);
        GlobalData.PLAYER_XPSURPLUS = 0;

        // Stats are recomputed before UpdateLevel, which reads the new level for the digits and
        // for the class 4 poison bonus.
        LevelData.CalcPlayerStats(GlobalData.DUNGEON_MODE);

        UpdateLevel();
        PlaceEffect(4);
        UpdateXPBar();
    }

    /// <summary>
    /// Refreshes life, which may start the death sequence, then replaces the damage popup over the
    /// player with the new number. DestroyOver only clears playerOverAction after two seconds; it
    /// does not remove the popup object itself.
    /// </summary>
    public void ShowPlayerDamages(int playerdamages)
    {
        UpdateLife();
        UpdateLifeBar();

        DestroyImmediate(damageOverPlayer);
        damageOverPlayer = Instantiate(GameData.gamePrefabs[14], playerOver.transform.position, transform.rotation) as GameObject;
        damageOverPlayer.transform.parent = playerOver.transform;
        // The popup gets the name OVERPLAYER, the same name used by the heal, mana, gold and boost
        // popups under playerOver.
        damageOverPlayer.name = "OVERPLAYER";
        GameObject txtOver = GameObject.Find("TextOverDam");
        txtOver.GetComponent<tk2dTextMesh>().text = "" + playerdamages;
        txtOver.GetComponent<tk2dTextMesh>().Commit();
        playerOverAction = true;

        Invoke("DestroyOver", 2);

    }

    /// <summary>
    /// Marks the fight as started, then lets UpdateLifeMob apply the hit. If that hit killed the
    /// mob, the card is gone, detectedStuff compares equal to null, and no popup is made.
    /// </summary>
    public void ShowMobDamages(int mobdamages)
    {
        inFight = true;
        UpdateLifeMob();

        // mobOverAction blocks a second mob popup until DestroyOverMob runs two seconds later.
        if (!mobOverAction & detectedStuff != null)
        {

            DestroyImmediate(damageOverMob);
            damageOverMob = Instantiate(GameData.gamePrefabs[16], mobOver.transform.position, transform.rotation) as GameObject;
            damageOverMob.transform.parent = mobOver.transform;
            damageOverMob.name = "OVERMOB";
            GameObject txtOver = GameObject.Find("TXTDamages");
            txtOver.GetComponent<tk2dTextMesh>().text = "" + mobdamages;
            txtOver.GetComponent<tk2dTextMesh>().Commit();
            mobOverAction = true;

            Invoke("DestroyOverMob", 2);

        }
    }

    /// <summary>
    /// Shows the mob's life gain at a fixed offset inside mobOver, replacing any current mob popup.
    /// It is not blocked by mobOverAction.
    /// </summary>
    public void ShowMobLife(int moblife)
    {
        DestroyImmediate(damageOverMob);
        damageOverMob = Instantiate(GameData.gamePrefabs[15], mobOver.transform.position, transform.rotation) as GameObject;
        damageOverMob.transform.parent = mobOver.transform;
        damageOverMob.transform.localPosition = new Vector3(37, 37, -20);
        damageOverMob.name = "OVERMOB2";
        GameObject txtOver = GameObject.Find("TXTLife");
        txtOver.GetComponent<tk2dTextMesh>().text = "" + moblife;
        txtOver.GetComponent<tk2dTextMesh>().Commit();
        Invoke("DestroyOverMob2", 2);
    }


    /// <summary>
    /// Heal popup. Unlike the damage popup, the previous one is not destroyed first, so several can
    /// be alive at once, all named OVERPLAYER.
    /// </summary>
    public void ShowOverLife(int lifeplayer)
    {

        GameObject overlife = Instantiate(GameData.gamePrefabs[12], playerOver.transform.position, transform.rotation) as GameObject;
        overlife.transform.parent = playerOver.transform;
        overlife.name = "OVERPLAYER";
        GameObject txtOver = GameObject.Find("TextOverLife");
        txtOver.GetComponent<tk2dTextMesh>().text = "+" + lifeplayer;
        txtOver.GetComponent<tk2dTextMesh>().Commit();
        playerOverAction = true;

        Invoke("DestroyOver", 2);

    }

    /// <summary>
    /// Mana gain popup, built the same way as ShowOverLife but from prefab 13.
    /// </summary>
    public void ShowOverMana(int manaplayer)
    {

        GameObject overmana = Instantiate(GameData.gamePrefabs[13], playerOver.transform.position, transform.rotation) as GameObject;
        overmana.transform.parent = playerOver.transform;
        overmana.name = "OVERPLAYER";
        GameObject txtOver = GameObject.Find("TextOverMana");
        txtOver.GetComponent<tk2dTextMesh>().text = "+" + manaplayer;
        txtOver.GetComponent<tk2dTextMesh>().Commit();
        playerOverAction = true;

        Invoke("DestroyOver", 2);

    }

    /// <summary>
    /// numi is a gamePrefabs index chosen by the caller; this popup has no text to fill.
    /// </summary>
    public void ShowOverBonus(int numi)
    {

        GameObject overmana = Instantiate(GameData.gamePrefabs[numi], playerOver.transform.position, transform.rotation) as GameObject;
        overmana.transform.parent = playerOver.transform;
        overmana.name = "OVERPLAYER";

        playerOverAction = true;

        Invoke("DestroyOver", 2);

    }

    /// <summary>
    /// Gold popup plus a gold text refresh. The value is printed without the 0..999 clamp that
    /// UpdatePlayerStats applies.
    /// </summary>
    public void ShowOverGold()
    {

        GameObject overmana = Instantiate(GameData.gamePrefabs[10], playerOver.transform.position, transform.rotation) as GameObject;
        overmana.transform.parent = playerOver.transform;
        overmana.name = "OVERPLAYER";

        playerOverAction = true;

        Invoke("DestroyOver", 2);
        playerGold.GetComponent<tk2dTextMesh>().text = "" + GlobalData.PLAYER_GOLD;
        playerGold.GetComponent<tk2dTextMesh>().Commit();
    }

    /// <summary>
    /// Invoked by name after a delay; it only clears the flag.
    /// </summary>
    void DestroyOver()
    {
        playerOverAction = false;
    }

    void DestroyOverMob()
    {
        mobOverAction = false;
    }

    /// <summary>
    /// Invoked by ShowMobLife; it clears the same flag as DestroyOverMob.
    /// </summary>
    void DestroyOverMob2()
    {
        mobOverAction = false;
    }

    /// <summary>
    /// Removes objects named CureFlame and CureEffect, if present, and clears playerOverAction. The
    /// spell activation methods invoke it after a delay.
    /// </summary>
    public void DestroyFlame()
    {
        GameObject flame = GameObject.Find("CureFlame");
        DestroyImmediate(flame);
        GameObject curefx = GameObject.Find("CureEffect");
        DestroyImmediate(curefx);

        playerOverAction = false;
    }

    /// <summary>
    /// Death sequence. A black backdrop appears at z -5, then one second later two bones and a head
    /// are stacked 0.8 seconds apart, each a child of the previous one, so later moves of bone1
    /// carry all three. After another second the music switches and a dialog for the current
    /// GameMode is built, with its buttons pointed at gameM. Any other mode gets no dialog.
    /// </summary>
    protected virtual IEnumerator TetedeMort()
    {
        GameObject fondNoir = Instantiate(GameData.questionsPrefabs[6], transform.position, transform.rotation) as GameObject;
        fondNoir.transform.position = new Vector3(0, 0, -5);

        yield return new WaitForSeconds(1);

        GameObject bone1 = Instantiate(GameData.inBoardPrefabs[1], questionPlace.transform.position, transform.rotation) as GameObject;
        AudioController.Play("Toom");
        
        bone1.transform.parent = questionPlace.transform;
        bone1.transform.localPosition = new Vector3(0, 0, -2);
        yield return new WaitForSeconds(0.8f);

        GameObject bone2 = Instantiate(GameData.inBoardPrefabs[2], questionPlace.transform.position, transform.rotation) as GameObject;
        bone2.transform.parent = bone1.transform;
        bone2.transform.localPosition = new Vector3(0, 0, -3);
        AudioController.Play("Toom");
        yield return new WaitForSeconds(0.8f);

        GameObject tete = Instantiate(GameData.inBoardPrefabs[0], questionPlace.transform.position, transform.rotation) as GameObject;

        tete.transform.parent = bone2.transform;
        tete.transform.localPosition = new Vector3(0, 0, -4);
        AudioController.Play("Toom");
        AudioController.Play("RireDemon");

        yield return new WaitForSeconds(1);

        AudioController.StopMusic();
        AudioController.PlayMusic("GameOver");

        // The NORMAL and EDITOR dialogs use tk2dButton, while the online and list dialogs use
        // tk2dButtonOriginal. The button names looked up must exist in the chosen prefab.
        if (GlobalData.GameMode == "NORMAL")
        {
            GameObject question = Instantiate(GameData.inBoardPrefabs[3], transform.position, transform.rotation) as GameObject;
            bone1.transform.position = new Vector3(questionPlace.transform.position.x, questionPlace.transform.position.y + 120, -2);
            question.transform.position = new Vector3(questionPlace.transform.position.x, questionPlace.transform.position.y - 100, -20);

            GameObject toRestart = GameObject.Find("ToRestart");
            GameObject toMainMenu = GameObject.Find("ToMainMenu");
            GameObject toSavePoint = GameObject.Find("ToSavePoint");

            toRestart.GetComponent<tk2dButton>().targetObject = gameM;
            toMainMenu.GetComponent<tk2dButton>().targetObject = gameM;
            toSavePoint.GetComponent<tk2dButton>().targetObject = gameM;

        }
        else if (GlobalData.GameMode == "EDITOR")
        {
            GameObject question = Instantiate(GameData.inBoardPrefabs[11], transform.position, transform.rotation) as GameObject;
            bone1.transform.position = new Vector3(questionPlace.transform.position.x, questionPlace.transform.position.y + 100, -2);
            question.transform.position = new Vector3(questionPlace.transform.position.x, questionPlace.transform.position.y - 100, -2);

            GameObject toRestart = GameObject.Find("ToRestart");
            GameObject toMainMenu = GameObject.Find("ToEditor");
            GameObject toSavePoint = GameObject.Find("ToSavePoint");

            toRestart.GetComponent<tk2dButton>().targetObject = gameM;
            toMainMenu.GetComponent<tk2dButton>().targetObject = gameM;
            toSavePoint.GetComponent<tk2dButton>().targetObject = gameM;
        }

        else if (GlobalData.GameMode == "ONLINELEVELS")
        {
            // The online and list dialogs are loaded by path, named QuestionRate, and hold the
            // bone stack as a child. The corner anchors are hidden while they are shown.
            GameObject question = Instantiate(Resources.Load("Prefabs/Game/PlayerDeadOnline") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
             bone1.transform.parent = question.transform;
            question.transform.position = new Vector3(questionPlace.transform.position.x + 100, questionPlace.transform.position.y - 160, -2);
            bone1.transform.position = new Vector3(questionPlace.transform.position.x + 100, questionPlace.transform.position.y + 300, -3);

            question.name = "QuestionRate";
            question.transform.parent = questionPlace.transform;


            GameObject toRestart = GameObject.Find("ToRestart");
            GameObject toMainMenu = GameObject.Find("ToMainMenu");
            GameObject toSavePoint = GameObject.Find("ToSavePoint");
            GameObject toSearch = GameObject.Find("ToSearch");

            anchorUR.SetActive(false);
            anchorUL.SetActive(false);
            toRestart.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toMainMenu.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toSavePoint.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toSearch.GetComponent<tk2dButtonOriginal>().targetObject = gameM;

        }

        else if (GlobalData.GameMode == "LISTLEVELS")
        {
            GameObject question = Instantiate(Resources.Load("Prefabs/Game/PlayerDeadList") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
            bone1.transform.parent = question.transform;
            question.transform.position = new Vector3(questionPlace.transform.position.x + 100, questionPlace.transform.position.y - 160, -2);
            bone1.transform.position = new Vector3(questionPlace.transform.position.x + 100, questionPlace.transform.position.y + 300, -3);

            question.name = "QuestionRate";

            anchorUR.SetActive(false);
            anchorUL.SetActive(false);
            question.transform.parent = questionPlace.transform;

            GameObject toRestart = GameObject.Find("ToRestart");
            GameObject toMainMenu = GameObject.Find("ToMainMenu");
            GameObject toSavePoint = GameObject.Find("ToSavePoint");
            GameObject toSearch = GameObject.Find("ToSearch");

            toRestart.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toMainMenu.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toSavePoint.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toSearch.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
        }
        
    }

    /// <summary>
    /// Rebuilds only the online or list death dialog, without the animation or the bones, for a
    /// reloaded scene. Other modes get nothing.
    /// </summary>
    public void ReloadDeath()
    {
        if (GlobalData.GameMode == "ONLINELEVELS")
        {
            GameObject question = Instantiate(Resources.Load("Prefabs/Game/PlayerDeadOnline") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
            question.transform.position = new Vector3(questionPlace.transform.position.x + 115, questionPlace.transform.position.y - 160, -2);
            question.name = "QuestionRate";

            GameObject toRestart = GameObject.Find("ToRestart");
            GameObject toMainMenu = GameObject.Find("ToMainMenu");
            GameObject toSavePoint = GameObject.Find("ToSavePoint");
            GameObject toSearch = GameObject.Find("ToSearch");

            toRestart.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toMainMenu.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toSavePoint.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toSearch.GetComponent<tk2dButtonOriginal>().targetObject = gameM;

        }

        else if (GlobalData.GameMode == "LISTLEVELS")
        {
            GameObject question = Instantiate(Resources.Load("Prefabs/Game/PlayerDeadList") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
            question.transform.position = new Vector3(questionPlace.transform.position.x + 115, questionPlace.transform.position.y - 160, -2);
            question.name = "QuestionRate";

            GameObject toRestart = GameObject.Find("ToRestart");
            GameObject toMainMenu = GameObject.Find("ToMainMenu");
            GameObject toSavePoint = GameObject.Find("ToSavePoint");
            GameObject toSearch = GameObject.Find("ToSearch");

            toRestart.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toMainMenu.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toSavePoint.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
            toSearch.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
        }
    }

    /// <summary>
    /// After a one-second pause, shows either the level victory panel plus a GameMode-specific
    /// menu, or, once numberLevelToLoad reaches WinLevel, the final panel. In the default mode it
    /// also grants level rewards, advances LevelReached[0] and saves.
    /// </summary>
    IEnumerator Victory()
    {
        yield return new WaitForSeconds(1);

        if (GlobalData.numberLevelToLoad < GlobalData.WinLevel)
        {
            victoire = Instantiate(GameData.questionsPrefabs[0], questionPlace.transform.position, transform.rotation) as GameObject;
            victoire.transform.parent = questionPlace.transform;
            victoire.transform.localPosition = new Vector3(0, 120, -2);
            victoire.name = "Victory";
            AudioController.Play("LevelUp");
            yield return new WaitForSeconds(0.8f);

            // EDITOR mode gets a single button that returns to the editor.
            if (GlobalData.GameMode == "EDITOR")
            {
                victoire2 = Instantiate(GameData.questionsPrefabs[7], questionPlace.transform.position, transform.rotation) as GameObject;
                victoire2.transform.parent = questionPlace.transform;
                victoire2.transform.localPosition = new Vector3(-40, 0, -2);

                GameObject toEditor = GameObject.Find("EDITOR");
                toEditor.GetComponent<tk2dButtonClassic>().targetObject = gameM;
                AudioObject cured = AudioController.Play("OhYeah" + GlobalData.PLAYER_GENDER);
                if (cured != null)
                {
                    cured.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                }
            }
            else if (GlobalData.GameMode == "ONLINELEVELS")
            {
                // Online and list modes place the victory panel at local y 476 and hide the corner
                // anchors before loading their menu.
                victoire.transform.localPosition = new Vector3(0, 476, -3);
                victoire2 = Instantiate(Resources.Load("Prefabs/UI/VictoryMenuOnline") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
                anchorUR.SetActive(false);
                anchorUL.SetActive(false);
                victoire2.transform.parent = questionPlace.transform;
                // Assigning transform.parent keeps the world position, so victoire stays where it
                // was placed and from then on moves with the menu.
                victoire.transform.parent = victoire2.transform;
                victoire2.name = "QuestionRate";
                victoire2.transform.localPosition = new Vector3(110, -209, -2 );

                victoire.transform.parent = victoire2.transform;
                AudioObject cured = AudioController.Play("OhYeah" + GlobalData.PLAYER_GENDER);
                if (cured != null)
                {
                    cured.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                }

                GameObject toSearch = GameObject.Find("ToSearch");
                toSearch.GetComponent<tk2dButtonOriginal>().targetObject = gameM;

                GameObject toMainMenu = GameObject.Find("ToMainMenu");
                toMainMenu.GetComponent<tk2dButtonOriginal>().targetObject = gameM;

            }
            else if (GlobalData.GameMode == "LISTLEVELS")
            {
                victoire.transform.localPosition = new Vector3(0, 476, -3);
                victoire2 = Instantiate(Resources.Load("Prefabs/UI/VictoryMenuListOnline") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
                anchorUR.SetActive(false);
                anchorUL.SetActive(false);
                victoire2.transform.parent = questionPlace.transform;
                victoire.transform.parent = victoire2.transform;
                victoire2.name = "QuestionRate";
                victoire2.transform.localPosition = new Vector3(110, -209, -2);

                victoire.transform.parent = victoire2.transform;
                AudioObject cured = AudioController.Play("OhYeah" + GlobalData.PLAYER_GENDER);
                if (cured != null)
                {
                    cured.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                }

                GameObject toSearch = GameObject.Find("ToSearch");
                toSearch.GetComponent<tk2dButtonOriginal>().targetObject = gameM;

                GameObject toMainMenu = GameObject.Find("ToMainMenu");
                toMainMenu.GetComponent<tk2dButtonOriginal>().targetObject = gameM;

            }
            else
            {
                // Any other GameMode is the level sequence, with next level, map and main menu
                // buttons.
                victoire2 = Instantiate(GameData.questionsPrefabs[5], questionPlace.transform.position, transform.rotation) as GameObject;
                victoire2.transform.parent = questionPlace.transform;
                victoire2.transform.localPosition = new Vector3(0, 0, -2);

                GameObject toNextLevel = GameObject.Find("NEXTLEVEL");
                GameObject toMainMenu = GameObject.Find("MAINMENU");
                GameObject toMap = GameObject.Find("MAPMENU");
                toMap.GetComponent<tk2dButtonClassic>().targetObject = gameM;
                toNextLevel.GetComponent<tk2dButtonClassic>().targetObject = gameM;
                toMainMenu.GetComponent<tk2dButtonClassic>().targetObject = gameM;
                AudioObject cured = AudioController.Play("OhYeah" + GlobalData.PLAYER_GENDER);
                if (cured != null)
                {
                    cured.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                }

                // Fixed rewards by level: levels 5, 10, 13, 20 and 25 grant dice 3, 4, 7, 8 and 62
                // through CheckPuzzleRewards, which does nothing for dice already owned. Level 16
                // unlocks class 4 once and moves the panels to make room for its card.
                switch (GlobalData.numberLevelToLoad)
                {
                    case 5:
                        CheckPuzzleRewards(3);
                        break;
                    case 10:
                        CheckPuzzleRewards(4);
                        break;
                    case 13:
                        CheckPuzzleRewards(7);
                        break;
                    case 16:
                        if (!GlobalData.ClassUnlocked[4])
                        {
                            victoire2.transform.localPosition = new Vector3(-200, -80, -2);

                            GameObject classunlock = Instantiate(GameData.questionsPrefabs[22], questionPlace.transform.position, transform.rotation) as GameObject;
                            classunlock.transform.parent = questionPlace.transform;
                            classunlock.transform.localPosition = new Vector3(280, 100, -2);
                            victoire.transform.localPosition = new Vector3(-200, 60, -2);
                            classunlock.name = "NewClass";

                            // The flag is set after the card is shown, so replaying level 16 later
                            // skips this branch.
                            GlobalData.ClassUnlocked[4] = true;
                        }
                        break;
                    case 20:
                        CheckPuzzleRewards(8);
                        break;
                    case 25:
                        CheckPuzzleRewards(62);
                        break;
                }


                // LevelReached[0] moves only when the level just won is the frontier, and never
                // past WinLevel+1. With a frontier of 7, winning level 7 makes it 8, while winning
                // level 5 changes nothing.
                if (GlobalData.numberLevelToLoad == GlobalData.LevelReached[0])
                {
                    GlobalData.LevelReached[0]++;

                    if (GlobalData.LevelReached[0] > GlobalData.WinLevel)
                        GlobalData.LevelReached[0] = GlobalData.WinLevel + 1;
                }

                SaveLevel.SavePlayerPrefs();
            }
        }
        else
        {
            // Final level: LevelReached[0] is pinned to WinLevel+1, and die 14 is granted, or die
            // 4 when isLiteVersion is set.
            victoire = Instantiate(GameData.questionsPrefabs[16], questionPlace.transform.position, transform.rotation) as GameObject;
            victoire.transform.parent = questionPlace.transform;
            AudioController.Play("LevelUp");

            GameObject toCredit = GameObject.Find("BACK");
            toCredit.GetComponent<tk2dButtonClassic>().targetObject = gameM;

            GlobalData.LevelReached[0] = GlobalData.WinLevel + 1;
            yield return new WaitForSeconds(0.8f);

            if (!GlobalData.isLiteVersion)
            {
                // checkou records whether the die was missing before CheckPuzzleRewards marks it
                // as owned, so the card and panel are repositioned only when a card was actually
                // created.
                bool checkou = false;
                if (GlobalData.ownedDice[14] == 0)
                {
                    checkou = true;
                }

                CheckPuzzleRewards(14);

                GlobalData.LevelReached[0] = GlobalData.WinLevel + 1;

                if (checkou)
                {
                    GameObject dicou = GameObject.Find("NewDice");
                    dicou.transform.localPosition = new Vector3(230, 100, -2);
                    victoire.transform.localPosition = new Vector3(-200, 60, -2);

                }
            }
            else
            {
                bool checkou = false;
                if (GlobalData.ownedDice[4] == 0)
                {
                    checkou = true;
                }

                CheckPuzzleRewards(4);

                GlobalData.LevelReached[0] = GlobalData.WinLevel + 1;

                if (checkou)
                {
                    GameObject dicou = GameObject.Find("NewDice");
                    dicou.transform.localPosition = new Vector3(230, 100, -2);
                    victoire.transform.localPosition = new Vector3(-200, 60, -2);

                }
            }

            // Saved after the reward so the owned die and the progress persist.
            SaveLevel.SavePlayerPrefs();
            GameObject toMainMenu = GameObject.Find("BACK");
            toMainMenu.GetComponent<tk2dButtonClassic>().targetObject = gameM;
            AudioObject cured = AudioController.Play("OhYeah" + GlobalData.PLAYER_GENDER);
            if (cured != null)
            {
                cured.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
            }
        }
    }

    /// <summary>
    /// Recreates the online or list victory menu after a reload, without the opening pause, the
    /// separate victory panel or any rewards.
    /// </summary>
    public void ReloadVictory()
    {
        if (GlobalData.GameMode == "ONLINELEVELS")
        {
            victoire2 = Instantiate(Resources.Load("Prefabs/UI/VictoryMenuOnline") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
            victoire2.transform.parent = questionPlace.transform;
            victoire2.name = "QuestionRate";
            victoire2.transform.localPosition = new Vector3(110, -209, -2);
            AudioObject cured = AudioController.Play("OhYeah" + GlobalData.PLAYER_GENDER);
            if (cured != null)
            {
                cured.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
            }

            GameObject toSearch = GameObject.Find("ToSearch");
            toSearch.GetComponent<tk2dButtonOriginal>().targetObject = gameM;

            GameObject toMainMenu = GameObject.Find("ToMainMenu");
            toMainMenu.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
        }
        else if (GlobalData.GameMode == "LISTLEVELS")
        {
            victoire2 = Instantiate(Resources.Load("Prefabs/UI/VictoryMenuListOnline") as GameObject, questionPlace.transform.position, transform.rotation) as GameObject;
            victoire2.transform.parent = questionPlace.transform;
            victoire2.name = "QuestionRate";
            victoire2.transform.localPosition = new Vector3(110, -209, -2);
            AudioObject cured = AudioController.Play("OhYeah" + GlobalData.PLAYER_GENDER);
            if (cured != null)
            {
                cured.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
            }

            GameObject toSearch = GameObject.Find("ToSearch");
            toSearch.GetComponent<tk2dButtonOriginal>().targetObject = gameM;

            GameObject toMainMenu = GameObject.Find("ToMainMenu");
            toMainMenu.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
        }
    }

    /// <summary>
    /// Raises questionAsk before starting the Victory coroutine, whose first second is a pause.
    /// </summary>
    public void WinLevel()
    {
        GlobalData.questionAsk = true;
        StartCoroutine(Victory());
    }

    /// <summary>
    /// Adds the next spell according to spellTaken. Values 0, 1 and 2 each increment it and create
    /// that spell's slot icon and book button, dimmed when mana is below its cost. The first two
    /// cases also schedule Blit at 0.8 seconds and a book sprite swap at 1.3 seconds; at 3 or more
    /// nothing happens.
    /// </summary>
    public void TakeSpell()
    {

        switch (GlobalData.spellTaken)
        {

            case 0:
                GlobalData.spellTaken++;

                GameObject spellOn1 = Instantiate(GameData.gamePrefabs[5], spell1.transform.position, transform.rotation) as GameObject;
                spellOn1.transform.parent = spell1.transform;
                spellOn1.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

                GameObject bookloc1 = GameObject.Find("buttonUI1Loc");

                spellBook1 = Instantiate(GameData.gamePrefabs[50], bookloc1.transform.position, transform.rotation) as GameObject;
                spellBook1.transform.parent = bookloc1.transform;
                spellBook1.name = "buttonUI1";
                spellBook1.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

                {
                    // Uses the same ManaCostBooks row and column rule as UpdateManaBar.
                    if(GlobalData.PLAYER_MANA < LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE-1, 0])
                    {
                        spellBook1.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
                    }
                }

                // Blit adds EffectBlit to each "book" object, and ChangeToBook2 removes it and
                // swaps the sprite, so the effect lasts about half a second.
                Invoke("Blit", 0.8f);
                Invoke("ChangeToBook2", 1.3f);
                break;

            case 1:
                GlobalData.spellTaken++;
                GameObject spellOn2 = Instantiate(GameData.gamePrefabs[6], spell2.transform.position, transform.rotation) as GameObject;
                spellOn2.transform.parent = spell2.transform;
                spellOn2.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

                GameObject bookloc2 = GameObject.Find("buttonUI2Loc");

                spellBook2 = Instantiate(GameData.gamePrefabs[51], bookloc2.transform.position, transform.rotation) as GameObject;
                spellBook2.transform.parent = bookloc2.transform;
                spellBook2.name = "buttonUI2";
                spellBook2.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

                {
                    if (GlobalData.PLAYER_MANA < LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE-1, 1])
                    {
                        spellBook2.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
                    }
                }
                Invoke("Blit", 0.8f);
                Invoke("ChangeToBook3", 1.3f);
                break;

            case 2:
                GlobalData.spellTaken++;
                GameObject spellOn3 = Instantiate(GameData.gamePrefabs[7], spell3.transform.position, transform.rotation) as GameObject;
                spellOn3.transform.parent = spell3.transform;
                spellOn3.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

                GameObject bookloc3 = GameObject.Find("buttonUI3Loc");

                spellBook3 = Instantiate(GameData.gamePrefabs[52], bookloc3.transform.position, transform.rotation) as GameObject;
                spellBook3.transform.parent = bookloc3.transform;
                spellBook3.name = "buttonUI3";
                spellBook3.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

                {
                    if (GlobalData.PLAYER_MANA < LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1, 2])
                    {
                        spellBook3.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
                    }
                }
                break;
            
        }


    }

    /// <summary>
    /// Increments GlobalData.chikenTaken and updates the icon: at 0 it creates the icon and its
    /// button, at 1 and 2 it changes the sprite, and from 3 on it uses a number badge. The count
    /// stops at 20, where MaxedOutChicken turns on; further calls change nothing.
    /// </summary>
    public void TakeChicken()
    {

        if (GlobalData.chikenTaken == 0)
        {
            GlobalData.chikenTaken++;
            test = Instantiate(GameData.gamePrefabs[0], chickenLeg.transform.position, transform.rotation) as GameObject;
            test.transform.parent = chickenLeg.transform;
            test.name = "chicken";
            test.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
            GameObject buttonUILoc = GameObject.Find("buttonUI4Loc");

            GameObject buttonUI = Instantiate(GameData.gamePrefabs[53], buttonUILoc.transform.position, transform.rotation) as GameObject;
            buttonUI.transform.parent = buttonUILoc.transform;
            buttonUI.name = "buttonUI4";
            buttonUI.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

        }
        else if (GlobalData.chikenTaken == 1)
        {
            GlobalData.chikenTaken++;
            test = GameObject.Find("chicken");
            test.GetComponent<tk2dSprite>().spriteId = 8;
            // The counter sprite name follows the new count, for example "RedNumber2".
            chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);


        }
        else if (GlobalData.chikenTaken == 2)
        {
            GlobalData.chikenTaken++;
            test = GameObject.Find("chicken");
            test.GetComponent<tk2dSprite>().spriteId = 13;
            chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);


        }
        else if (GlobalData.chikenTaken == 3)
        {
            GlobalData.chikenTaken++;
            test = Instantiate(GameData.gamePrefabs[49], chickenLeg.transform.position, transform.rotation) as GameObject;
            test.transform.parent = chickenLeg.transform;
            test.transform.localPosition = new Vector3(0, 0, -6);
            test.name = "NumberChicken";
            chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);

        }
        else if (GlobalData.chikenTaken > 3 & GlobalData.chikenTaken < 20)
        {
            // Counts 4 to 19 step the badge forward; reaching 20 also shows the maxed indicator.
            test = GameObject.Find("NumberChicken");
            GlobalData.chikenTaken++;
            script = test.GetComponent<tk2dSprite>();
            int index = script.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
            script.spriteId = index;
            chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
            if (GlobalData.chikenTaken == 20)
            {
                MaxedOutChicken.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Uses one chicken. It restores ChickenGive for the zone, or 20% of it rounded during a fight,
    /// clamps life to the maximum and redraws. Counts 1 to 4 undo the matching TakeChicken step;
    /// above 4 the badge number drops by one and the maxed indicator is hidden. At a count of 0 no
    /// life is added.
    /// </summary>
    public void EatChicken()
    {
        AudioController.Play("Eat");
        PlaceEffect(7);


        int tempoLifeGive;
        if(!inFight)
        {
            tempoLifeGive = LevelData.ChickenGive[GlobalData.DUNGEON_ZONE - 1];
        }
        else
        {
            // 20% of 47 is 9.4, which Mathf.RoundToInt turns into 9.
            tempoLifeGive = Mathf.RoundToInt(0.2f * LevelData.ChickenGive[GlobalData.DUNGEON_ZONE - 1]);
        }

        switch (GlobalData.chikenTaken)
        {

            case 1:
                // At count 1, the icon and its button are destroyed.
                GlobalData.chikenTaken--;
                GameObject test = GameObject.Find("chicken");
                Destroy(test);
                GameObject buttonUI = GameObject.Find("buttonUI4");
                Destroy(buttonUI);

                GlobalData.PLAYER_LIFE += tempoLifeGive;
                if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                {
                    GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                }
                ShowOverLife(tempoLifeGive);
                UpdateLife();
                UpdateLifeBar();
                break;

            case 2:
                GlobalData.chikenTaken--;
                GameObject test2 = GameObject.Find("chicken");
                test2.GetComponent<tk2dSprite>().spriteId = 19;
                GlobalData.PLAYER_LIFE += tempoLifeGive;
                if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                {
                    GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                }
                ShowOverLife(tempoLifeGive);
                UpdateLife();
                UpdateLifeBar();
                chikennum.spriteId = 52;
                break;

            case 3:
                GlobalData.chikenTaken--;
                GameObject test3 = GameObject.Find("chicken");
                test3.GetComponent<tk2dSprite>().spriteId = 8;
                GlobalData.PLAYER_LIFE += tempoLifeGive;
                if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                {
                    GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                }
                ShowOverLife(tempoLifeGive);
                UpdateLife();
                UpdateLifeBar();
                chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
                break;

            // At count 4, the badge that TakeChicken added at that step is destroyed.
            case 4:
                GlobalData.chikenTaken--;
                GameObject test4 = GameObject.Find("NumberChicken");
                Destroy(test4);
                GlobalData.PLAYER_LIFE += tempoLifeGive;
                if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                {
                    GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                }
                ShowOverLife(tempoLifeGive);
                UpdateLife();
                UpdateLifeBar();
                chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
                break;
        }


        // Above 4, the badge stays and shows the lower number, and life is clamped the same way as
        // in the switch.
        if (GlobalData.chikenTaken > 4)
        {
            GlobalData.chikenTaken--;
            test = GameObject.Find("NumberChicken");
            script = test.GetComponent<tk2dSprite>();
            int index = script.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
            script.spriteId = index;
            GlobalData.PLAYER_LIFE += tempoLifeGive;
            if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
            {
                GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
            }
            ShowOverLife(tempoLifeGive);
            UpdateLife();
            UpdateLifeBar();
            chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
            MaxedOutChicken.SetActive(false);
        }
        else
        {
            AudioController.Play("NotGood");
        }
    }

    /// <summary>
    /// Mirror of TakeChicken for GlobalData.manaTaken: icon and button at 0, sprite changes at 1
    /// and 2, a NumberMana badge from 3 on, capped at 20 with MaxedOutCharm.
    /// </summary>
    public void TakeManaCharm()
    {
        if (GlobalData.manaTaken == 0)
        {
            GlobalData.manaTaken++;
            test = Instantiate(GameData.gamePrefabs[1], manaCharm.transform.position, transform.rotation) as GameObject;
            test.transform.parent = manaCharm.transform;
            test.name = "mana";
            test.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
            GameObject buttonUILoc = GameObject.Find("buttonUI5Loc");

            GameObject buttonUI = Instantiate(GameData.gamePrefabs[54], buttonUILoc.transform.position, transform.rotation) as GameObject;
            buttonUI.transform.parent = buttonUILoc.transform;
            buttonUI.name = "buttonUI5";
            buttonUI.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
        }
        else if (GlobalData.manaTaken == 1)
        {
            GlobalData.manaTaken++;
            test = GameObject.Find("mana");
            test.GetComponent<tk2dSprite>().spriteId = 10;
            mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
        }
        else if (GlobalData.manaTaken == 2)
        {
            GlobalData.manaTaken++;
            test = GameObject.Find("mana");
            test.GetComponent<tk2dSprite>().spriteId = 1;
            mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
        }
        else if (GlobalData.manaTaken == 3)
        {
            GlobalData.manaTaken++;
            test = Instantiate(GameData.gamePrefabs[49], manaCharm.transform.position, transform.rotation) as GameObject;
            test.transform.parent = manaCharm.transform;
            test.transform.localPosition = new Vector3(0, 0, -6);
            test.name = "NumberMana";
            mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
        }
        else if (GlobalData.manaTaken > 3 & GlobalData.manaTaken < 20)
        {
            test = GameObject.Find("NumberMana");
            GlobalData.manaTaken++;
            script = test.GetComponent<tk2dSprite>();
            int index = script.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
            script.spriteId = index;
            mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
            if (GlobalData.manaTaken == 20)
            {
                MaxedOutCharm.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Mirror of EatChicken for mana. The amount is read from LevelData.ChickenGive for the zone
    /// (20% during a fight), added to mana and clamped at its maximum. UpdateLife is called
    /// alongside UpdateManaBar.
    /// </summary>
    public void BreakManaCharm()
    {
        PlaceEffect(8);
        int ManaGive;
        if (!inFight)
        {
            ManaGive = LevelData.ChickenGive[GlobalData.DUNGEON_ZONE - 1];
        }
        else
        {
            ManaGive = Mathf.RoundToInt(0.2f * LevelData.ChickenGive[GlobalData.DUNGEON_ZONE - 1]);
        }
        AudioController.Play("Mana");
        switch (GlobalData.manaTaken)
        {

            case 1:
                GlobalData.manaTaken--;
                GameObject test = GameObject.Find("mana");
                Destroy(test);
                GameObject buttonUILoc = GameObject.Find("buttonUI5");
                Destroy(buttonUILoc);


                GlobalData.PLAYER_MANA += ManaGive;
                if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
                {
                    GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
                }
                ShowOverMana(ManaGive);
                UpdateLife();
                UpdateManaBar();
                break;

            case 2:
                GlobalData.manaTaken--;
                GameObject test2 = GameObject.Find("mana");
                test2.GetComponent<tk2dSprite>().spriteId = 6;
                GlobalData.PLAYER_MANA += ManaGive;
                if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
                {
                    GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
                }
                ShowOverMana(ManaGive);
                UpdateLife();
                UpdateManaBar();
                mananum.spriteId = 52;
                break;

            case 3:
                GlobalData.manaTaken--;
                GameObject test3 = GameObject.Find("mana");
                test3.GetComponent<tk2dSprite>().spriteId = 10;
                GlobalData.PLAYER_MANA += ManaGive;
                if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
                {
                    GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
                }
                ShowOverMana(ManaGive);
                UpdateLife();
                UpdateManaBar();
                mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
                break;

            case 4:
                GlobalData.manaTaken--;
                GameObject test4 = GameObject.Find("NumberMana");
                Destroy(test4);
                GlobalData.PLAYER_MANA += ManaGive;
                if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
                {
                    GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
                }
                ShowOverMana(ManaGive);
                UpdateLife();
                UpdateManaBar();
                mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
                break;
        }


        if (GlobalData.manaTaken > 4)
        {
            GlobalData.manaTaken--;
            test = GameObject.Find("NumberMana");
            script = test.GetComponent<tk2dSprite>();
            int index = script.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
            script.spriteId = index;
            GlobalData.PLAYER_MANA += ManaGive;
            if (GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX)
            {
                GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
            }
            ShowOverMana(ManaGive);
            UpdateLife();
            UpdateManaBar();
            mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
            MaxedOutCharm.SetActive(false);
        }
        else
        {
            AudioController.Play("NotGood");
        }

    }

    /// <summary>
    /// Shows the attack boost overlay and redraws stats, so UpdatePlayerStats picks up whatever
    /// attack bonus GlobalData holds at this point. The flag is cleared after 0.8 seconds.
    /// </summary>
    public void TakeAttackBoost()
    {
        GameObject overmana = Instantiate(GameData.gamePrefabs[8], playerOver.transform.position, transform.rotation) as GameObject;
        overmana.transform.parent = playerOver.transform;
        overmana.name = "OVERPLAYER";
        UpdatePlayerStats();
        Invoke("DestroyOver", (0.8f));
        playerOverAction = true;
    }

    /// <summary>
    /// Same as TakeAttackBoost, but with the defense overlay.
    /// </summary>
    public void TakeDefenseBoost()
    {

        GameObject overmana = Instantiate(GameData.gamePrefabs[9], playerOver.transform.position, transform.rotation) as GameObject;
        overmana.transform.parent = playerOver.transform;
        overmana.name = "OVERPLAYER";
        UpdatePlayerStats();
        playerOverAction = true;
        Invoke("DestroyOver", (0.8f));
    }

    /// <summary>
    /// Redraws stats, tints the player red and shows the weakness icon. One stack hides the badge
    /// through alpha 0; more stacks show "RedNumber"+stacks.
    /// </summary>
    public void WeaknessMalus()
    {
        UpdatePlayerStats();
        player.GetComponent<tk2dSprite>().color = new Color(1, 0.3f, 0.3f,1);

        if (GlobalData.WEAKNESS_FORCE == 1)
        {
            malus1.SetActive(true);
            malus1number.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        }
        else
        {
            malus1.SetActive(true);
            malus1number.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
            // GetComponentInChildren checks the badge object itself first, so its own sprite gets
            // the number.
            script = malus1number.GetComponentInChildren<tk2dSprite>();
            int index = script.GetSpriteIdByName("RedNumber" + GlobalData.WEAKNESS_FORCE);
            script.spriteId = index;
        }
    }

    /// <summary>
    /// Same as WeaknessMalus, but for poison, with a green tint and POISON_FORCE as the stack
    /// count.
    /// </summary>
    public void PoisonMalus()
    {
        UpdatePlayerStats();
        player.GetComponent<tk2dSprite>().color = new Color(0.3f, 1f, 0.3f, 1);

        if (GlobalData.POISON_FORCE == 1)
        {
            malus2.SetActive(true);
            malus2number.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        }
        else
        {
            malus2.SetActive(true);
            malus2number.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
            script = malus2number.GetComponentInChildren<tk2dSprite>();
            int index = script.GetSpriteIdByName("RedNumber" + GlobalData.POISON_FORCE);
            script.spriteId = index;
        }
    }

    /// <summary>
    /// Without a religion, opens the deity choice dialog. With one, opens dialog 2 plus
    /// religionChosen (religion 1 uses questionsPrefabs[3]) and greys out benedictions already
    /// taken. All buttons target gameM.
    /// </summary>
    public void ShowTemple()
    {
        if (!GlobalData.inReligion)
        {
          
                GameObject question = Instantiate(GameData.questionsPrefabs[2], questionPlace.transform.position, transform.rotation) as GameObject;
                question.transform.parent = questionPlace.transform;
                question.name = "QUESTION";
                GameObject detiSymbol1 = GameObject.Find("SymbolDeity1");
                GameObject detiSymbol2 = GameObject.Find("SymbolDeity2");
                GameObject cancelButton = GameObject.Find("Cancel");
                detiSymbol1.GetComponent<tk2dButtonClassic>().targetObject = gameM;
                detiSymbol2.GetComponent<tk2dButtonClassic>().targetObject = gameM;
                cancelButton.GetComponent<tk2dButtonClassic>().targetObject = gameM;
        }
        else
        {

            GameObject question = Instantiate(GameData.questionsPrefabs[2 + GlobalData.religionChosen], questionPlace.transform.position, transform.rotation) as GameObject;
            question.transform.parent = questionPlace.transform;
            question.name = "QUESTION";

            GameObject godBene1 = GameObject.Find("Bene1");
            GameObject godBene2 = GameObject.Find("Bene2");
            GameObject godBene3 = GameObject.Find("Bene3");
            GameObject cancelButton = GameObject.Find("Cancel2");
            godBene1.GetComponent<tk2dButtonClassic>().targetObject = gameM;
            godBene2.GetComponent<tk2dButtonClassic>().targetObject = gameM;
            godBene3.GetComponent<tk2dButtonClassic>().targetObject = gameM;
            cancelButton.GetComponent<tk2dButtonClassic>().targetObject = gameM;

            // BenedictionChosen 1 or 3 greys the first benediction; 2 or 4 greys the first and the
            // second. Only the first two sprites in Benediction1's children are faded, so it must
            // have at least two.
            if (GlobalData.BenedictionChosen == 1 | GlobalData.BenedictionChosen == 3)
            {
                GameObject godBeneSize1 = GameObject.Find("Benediction1");
                multiscript = godBeneSize1.GetComponentsInChildren<tk2dSprite>();
                multiscript[0].color = new Color(1, 1, 1, 0.2f);
                multiscript[1].color = new Color(1, 1, 1, 0.2f);

                GameObject godBeneSize2 = GameObject.Find("Benediction2");
                godBeneSize2.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
                GameObject godBene2bis = GameObject.Find("Bene2");
                godBene2bis.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
                GameObject godCurText = GameObject.Find("MainText2");
                godCurText.GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 1);
                godCurText.GetComponent<tk2dTextMesh>().Commit();
                GameObject godCurText2 = GameObject.Find("TextMesh2");
                godCurText2.GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 1);
                godCurText2.GetComponent<tk2dTextMesh>().Commit();
                GameObject godCurText3 = GameObject.Find("TextMesh02");
                godCurText3.GetComponent<tk2dTextMesh>().color = new Color(0.3f, 1, 1, 1);
                godCurText3.GetComponent<tk2dTextMesh>().Commit();
            }

            if (GlobalData.BenedictionChosen == 2 | GlobalData.BenedictionChosen == 4)
            {
                GameObject godBeneSize1 = GameObject.Find("Benediction1");
                multiscript = godBeneSize1.GetComponentsInChildren<tk2dSprite>();
                multiscript[0].color = new Color(1, 1, 1, 0.2f);
                multiscript[1].color = new Color(1, 1, 1, 0.2f);

                GameObject godBeneSize2 = GameObject.Find("Benediction2");
                godBeneSize2.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
                GameObject godBene2bis = GameObject.Find("Bene2");
                godBene2bis.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.2f);
                GameObject godCurText = GameObject.Find("MainText2");
                godCurText.GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 1);
                godCurText.GetComponent<tk2dTextMesh>().Commit();
                GameObject godCurText2 = GameObject.Find("TextMesh2");
                godCurText2.GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 1);
                godCurText2.GetComponent<tk2dTextMesh>().Commit();
                GameObject godCurText3 = GameObject.Find("TextMesh02");
                godCurText3.GetComponent<tk2dTextMesh>().color = new Color(0.3f, 1, 1, 1);
                godCurText3.GetComponent<tk2dTextMesh>().Commit();
            }
        }
    }

    /// <summary>
    /// Opens the shop, points its six item buttons and its cancel button at gameM, writes the
    /// zone's chicken and mana amounts into their descriptions, and greys items already bought
    /// (buyItem1 to buyItem4). The dialog is not parented to questionPlace.
    /// </summary>
    public void ShowShop()
    {

        GameObject question = Instantiate(GameData.questionsPrefabs[1], questionPlace.transform.position, transform.rotation) as GameObject;
        question.name = "QUESTION";
        GameObject shopItem1 = GameObject.Find("AShopItem1");
        GameObject shopItem2 = GameObject.Find("AShopItem2");
        GameObject shopItem3 = GameObject.Find("AShopItem3");
        GameObject shopItem4 = GameObject.Find("AShopItem4");
        GameObject shopItem5 = GameObject.Find("AShopItem5");
        GameObject shopItem6 = GameObject.Find("AShopItem6");
        GameObject cancelButton = GameObject.Find("Cancel");
        shopItem1.GetComponent<tk2dButtonClassic>().targetObject = gameM;
        shopItem2.GetComponent<tk2dButtonClassic>().targetObject = gameM;
        shopItem3.GetComponent<tk2dButtonClassic>().targetObject = gameM;
        shopItem4.GetComponent<tk2dButtonClassic>().targetObject = gameM;
        shopItem5.GetComponent<tk2dButtonClassic>().targetObject = gameM;
        shopItem6.GetComponent<tk2dButtonClassic>().targetObject = gameM;
        cancelButton.GetComponent<tk2dButtonClassic>().targetObject = gameM;


        GameObject tempoWeapon = GameObject.Find("Shop1");
        GameObject tempoArmor = GameObject.Find("Shop2");
        GameObject tempoAmulet = GameObject.Find("Shop3");
        GameObject tempoItem = GameObject.Find("Shop4");
        // The chicken and mana descriptions use ChickenGive and ManaGive for the current zone,
        // each followed by a note about the 20% in-fight effect.
        GameObject txtName2 = GameObject.Find("TextMeshChicken");
        GameObject txtName3 = GameObject.Find("TextMeshMana");

        txtName3.GetComponent<tk2dTextMesh>().text = "Restores " + LevelData.ManaGive[GlobalData.DUNGEON_ZONE - 1] + " Mana\n^cb00fOnly 20% effective in fight";

        txtName2.GetComponent<tk2dTextMesh>().text = "Restores " + LevelData.ChickenGive[GlobalData.DUNGEON_ZONE - 1] + " Life\n^cb00fOnly 20% effective in fight";

        txtName3.GetComponent<tk2dTextMesh>().Commit();
        txtName2.GetComponent<tk2dTextMesh>().Commit();

        // A bought item fades its first two child sprites to alpha 0.2.
        if (GlobalData.buyItem1)
        {
            multiscript = tempoWeapon.GetComponentsInChildren<tk2dSprite>();
            multiscript[0].color = new Color(1, 1, 1, 0.2f);
            multiscript[1].color = new Color(1, 1, 1, 0.2f);
        }

        if (GlobalData.buyItem2)
        {
            multiscript = tempoArmor.GetComponentsInChildren<tk2dSprite>();
            multiscript[0].color = new Color(1, 1, 1, 0.2f);
            multiscript[1].color = new Color(1, 1, 1, 0.2f);
        }

        if (GlobalData.buyItem3)
        {
            multiscript = tempoAmulet.GetComponentsInChildren<tk2dSprite>();
            multiscript[0].color = new Color(1, 1, 1, 0.2f);
            multiscript[1].color = new Color(1, 1, 1, 0.2f);
        }

        if (GlobalData.buyItem4)
        {
            multiscript = tempoItem.GetComponentsInChildren<tk2dSprite>();
            multiscript[0].color = new Color(1, 1, 1, 0.2f);
            multiscript[1].color = new Color(1, 1, 1, 0.2f);
        }
    }

    /// <summary>
    /// Turns on the wall indicator and GlobalData.WallSpell, and plays a flame named WallFlame on
    /// the first spell slot.
    /// </summary>
    public void ActiveSpell1()
    {
        wallActivated.SetActive(true);
        GameObject flame = Instantiate(GameData.gamePrefabs[61], spell1.transform.position, transform.rotation) as GameObject;
        flame.transform.parent = spell1.transform;
        flame.transform.localPosition = new Vector3(0, 0, -4);
        GlobalData.WallSpell = true;
        flame.name = "WallFlame";
        Invoke("DestroyFlame", (0.8f));
    }

    /// <summary>
    /// Plays a CureFlame on the second slot and hides both malus icons and badges. Only the icons
    /// change here; WEAKNESS_FORCE and POISON_FORCE are left as they are.
    /// </summary>
    public void ActiveSpell2()
    {
        GameObject flame = Instantiate(GameData.gamePrefabs[61], spell2.transform.position, transform.rotation) as GameObject;
        flame.transform.parent = spell2.transform;
        flame.transform.localPosition = new Vector3(0, 0, -4);
        flame.name = "CureFlame";
        Invoke("DestroyFlame", (1.6f));
        // Color.clear is fully transparent, so the badges stay invisible until WeaknessMalus or
        // PoisonMalus sets their alpha again.
        malus1number.GetComponent<tk2dSprite>().color = Color.clear;
        malus2number.GetComponent<tk2dSprite>().color = Color.clear;

        malus1.SetActive(false);
        malus2.SetActive(false);
    }

    /// <summary>
    /// Hides only the poison icon and its badge.
    /// </summary>
    public void RemovePoison()
    {

        malus2number.GetComponent<tk2dSprite>().color = Color.clear;

        malus2.SetActive(false);
    }

    /// <summary>
    /// Ice counterpart of ActiveSpell1, which sets GlobalData.IceSpell.
    /// </summary>
    public void ActiveSpell3()
    {
        iceActivated.SetActive(true);
        GameObject flame = Instantiate(GameData.gamePrefabs[61], spell3.transform.position, transform.rotation) as GameObject;
        flame.transform.parent = spell3.transform;
        flame.transform.localPosition = new Vector3(0, 0, -4);
        GlobalData.IceSpell = true;
        flame.name = "IceFlame";
        Invoke("DestroyFlame", (0.8f));
    }

    /// <summary>
    /// Shop purchase icons: each method places a fixed prefab in its shop slot at local z -4, with
    /// gameM as the tooltip target. ReloadUI calls them according to the buyItem flags.
    /// </summary>
    public void ShowWeapon1()
    {
        GameObject tempoItem = Instantiate(GameData.gamePrefabs[2], shopItem1.transform.position, transform.rotation) as GameObject;
        tempoItem.transform.parent = shopItem1.transform;
        tempoItem.transform.localPosition = new Vector3(0, 0, -4);
        tempoItem.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
    }

    public void ShowArmor1()
    {
        GameObject tempoItem = Instantiate(GameData.gamePrefabs[3], shopItem2.transform.position, transform.rotation) as GameObject;
        tempoItem.transform.parent = shopItem2.transform;
        tempoItem.transform.localPosition = new Vector3(0, 0, -4);
        tempoItem.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
    }

    public void ShowArmor2()
    {
        GameObject tempoItem = Instantiate(GameData.gamePrefabs[4], shopItem3.transform.position, transform.rotation) as GameObject;
        tempoItem.transform.parent = shopItem3.transform;
        tempoItem.transform.localPosition = new Vector3(0, 0, -4);
        tempoItem.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
    }
    /// <summary>
    /// Potion icon, named "ShopItem4" plus the class name, together with a potion button at
    /// buttonUI6Loc.
    /// </summary>
    public void ShowPotion()
    {
        GameObject tempoItem = Instantiate(GameData.gamePrefabs[58], shopItem4.transform.position, transform.rotation) as GameObject;
        tempoItem.transform.parent = shopItem4.transform;
        tempoItem.transform.localPosition = new Vector3(0, 0, -4);
        tempoItem.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
        tempoItem.name = "ShopItem4" + GlobalData.PLAYER_CLASS;
        GameObject buttonUILoc = GameObject.Find("buttonUI6Loc");

        GameObject buttonUI = Instantiate(GameData.gamePrefabs[55], buttonUILoc.transform.position, transform.rotation) as GameObject;
        buttonUI.transform.parent = buttonUILoc.transform;
        buttonUI.name = "buttonUI6";
        buttonUI.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
    }

    /// <summary>
    /// Replaces the benediction icon with prefab 43 plus BenedictionChosen, so 2 gives
    /// gamePrefabs[45]. The old icon is destroyed immediately, so the next Find for "Benediction"
    /// cannot return it.
    /// </summary>
    public void ShowBenediction()
    {
        GameObject benedictTemp = GameObject.Find("Benediction");
        DestroyImmediate(benedictTemp);
        benedictTemp = Instantiate(GameData.gamePrefabs[43 + GlobalData.BenedictionChosen], benediction.transform.position, transform.rotation) as GameObject;
        benedictTemp.transform.parent = benediction.transform;
        benedictTemp.transform.localPosition = new Vector3(0, 0, -4);
        benedictTemp.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
        benedictTemp.name = "Benediction";
    }

    /// <summary>
    /// Opens help page 1 (INFO1, questionsPrefabs[8]) with its cancel and next buttons.
    /// </summary>
    public void ShowHelp()
    {

        GameObject questionHelp = Instantiate(GameData.questionsPrefabs[8], questionPlace.transform.position, transform.rotation) as GameObject;
        questionHelp.transform.parent = questionPlace.transform;
        questionHelp.transform.localPosition = new Vector3(-152, 0, -8);
        questionHelp.name = "INFO1";
        GameObject cancelButton = GameObject.Find("ToCancel1");
        GameObject moreButton = GameObject.Find("More1");
        cancelButton.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
        moreButton.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
    }

    /// <summary>
    /// Moves from page helpnum to the next page. Page k always uses questionsPrefabs[7+k] and
    /// buttons named with k, and page 4 wraps to page 1. From page 2 this builds prefab 10 as
    /// INFO3.
    /// </summary>
    public void ShowHelpMore(int helpnum)
    {
        GameObject question = GameObject.Find("INFO" + helpnum);
        // Destroy is deferred, but the new page's objects carry a different number, so the lookups
        // below do not hit the old page.
        Destroy(question);

        if(helpnum == 4)
        {
            helpnum = 0;
        }
        GameObject questionHelp = Instantiate(GameData.questionsPrefabs[8 + (helpnum)], questionPlace.transform.position, transform.rotation) as GameObject;
        questionHelp.transform.parent = questionPlace.transform;
        questionHelp.transform.localPosition = new Vector3(-152, 0, -8);
        int questionNum = helpnum + 1;
        questionHelp.name = "INFO" + questionNum;

        GameObject cancelButton = GameObject.Find("ToCancel" + questionNum);
        GameObject moreButton = GameObject.Find("More" + questionNum);
        GameObject lessButton = GameObject.Find("Less" + questionNum);
        cancelButton.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
        moreButton.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
        lessButton.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
    }

    /// <summary>
    /// Moves back one page using the same page-to-prefab rule; page 1 wraps to page 4 (prefab 11).
    /// From page 3 this builds prefab 9 as INFO2.
    /// </summary>
    public void ShowHelpLess(int helpnum)
    {
        GameObject question = GameObject.Find("INFO" + helpnum);
        Destroy(question);
        if (helpnum == 1)
        {
            helpnum = 5;
        }
        GameObject questionHelp = Instantiate(GameData.questionsPrefabs[6 + (helpnum)], questionPlace.transform.position, transform.rotation) as GameObject;
        questionHelp.transform.parent = questionPlace.transform;
        questionHelp.transform.localPosition = new Vector3(-152, 0, -8);

        int questionNum = helpnum-1;
        questionHelp.name = "INFO" + questionNum;
        GameObject cancelButton = GameObject.Find("ToCancel" + questionNum);
        GameObject moreButton = GameObject.Find("More" + questionNum);
        GameObject lessButton = GameObject.Find("Less" + questionNum);
        lessButton.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
        cancelButton.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
        moreButton.GetComponent<tk2dButtonOriginal>().targetObject = gameM;
    }

    /// <summary>
    /// Opens the pause menu (prefab 18 in EDITOR mode, 17 otherwise) and points the cancel, main
    /// and both restart buttons at gameM.
    /// </summary>
    public void ShowMainMenu()
    {

        if (GlobalData.GameMode == "EDITOR")
        {
            GameObject question = Instantiate(GameData.questionsPrefabs[18], questionPlace.transform.position, transform.rotation) as GameObject;
            question.transform.parent = questionPlace.transform;
            question.name = "QUESTION";
        }
        else
        {
            GameObject question = Instantiate(GameData.questionsPrefabs[17], questionPlace.transform.position, transform.rotation) as GameObject;
            question.transform.parent = questionPlace.transform;
            question.name = "QUESTION";


        }
        GameObject cancelButton = GameObject.Find("ToCancel");
        GameObject mainButton = GameObject.Find("ToMAIN");
        GameObject musicButton = GameObject.Find("ToMUSIC");
        GameObject soundButton = GameObject.Find("ToSOUND");
        GameObject restartButton = GameObject.Find("ToRESTART");
        GameObject restartButton2 = GameObject.Find("ToRESTART2");
        cancelButton.GetComponent<tk2dButton>().targetObject = gameM;
        mainButton.GetComponent<tk2dButton>().targetObject = gameM;
        restartButton.GetComponent<tk2dButton>().targetObject = gameM;
        restartButton2.GetComponent<tk2dButton>().targetObject = gameM;
    }

    /// <summary>
    /// Places the save point prefab at SavePointLoc, named SAVEPOINT and not parented to the UI.
    /// </summary>
    public void ShowSavePoint()
    {
        GameObject tempoSavePoint = Instantiate(GameData.gamePrefabs[59], savepoint.transform.position, transform.rotation) as GameObject;
        tempoSavePoint.name = "SAVEPOINT";
    }

    /// <summary>
    /// Rebuilds the inventory HUD from GlobalData after a save point reload: benediction, potion,
    /// chicken and mana counters, bought items, spells, level digits, malus icons and keys, then
    /// redraws stats. Each counter is built directly into the state the step-by-step Take methods
    /// would have reached.
    /// </summary>
    public void ReloadUI()
    {
        gameM = GameObject.Find("GAMEMANAGER");

        //reload of benediction
        if (GlobalData.BenedictionChosen > 0)
        {
            // Uses the same prefab rule as ShowBenediction.
            GameObject tempoBenedictT = Instantiate(GameData.gamePrefabs[43 + GlobalData.BenedictionChosen], benediction.transform.position, transform.rotation) as GameObject;
            tempoBenedictT.transform.parent = benediction.transform;
            tempoBenedictT.transform.localPosition = new Vector3(0, 0, -4);
            tempoBenedictT.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
            tempoBenedictT.name = "Benediction";
        }
        //buyed potion reload
        if (GlobalData.buyItem4)
        {
            ShowPotion();
        }
        //reload of chicken
        if (GlobalData.chikenTaken > 0)
        {
            // Count 1 keeps the base icon. Counts 2 and 3 use the sprites TakeChicken sets at
            // those steps, 4 to 19 add the badge, and 20 also turns on MaxedOutChicken.
            test = Instantiate(GameData.gamePrefabs[0], chickenLeg.transform.position, transform.rotation) as GameObject;
            test.transform.parent = chickenLeg.transform;
            test.name = "chicken";
            test.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
            GameObject buttonUILoc = GameObject.Find("buttonUI4Loc");
            GameObject buttonUI = Instantiate(GameData.gamePrefabs[53], buttonUILoc.transform.position, transform.rotation) as GameObject;
            buttonUI.transform.parent = buttonUILoc.transform;
            buttonUI.name = "buttonUI4";
            buttonUI.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

            if (GlobalData.chikenTaken == 2)
            {
                test.GetComponent<tk2dSprite>().spriteId = 8;
                chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
            }
            else if (GlobalData.chikenTaken == 3)
            {
                test.GetComponent<tk2dSprite>().spriteId = 13;
                chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
            }
            else if (GlobalData.chikenTaken > 3 & GlobalData.chikenTaken < 20)
            {
                test = Instantiate(GameData.gamePrefabs[49], chickenLeg.transform.position, transform.rotation) as GameObject;
                test.transform.parent = chickenLeg.transform;
                test.transform.localPosition = new Vector3(0, 0, -6);
                test.name = "NumberChicken";
                script = test.GetComponent<tk2dSprite>();
                int index = script.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
                script.spriteId = index;
                chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);

            }
            else if (GlobalData.chikenTaken == 20)
            {

                test = Instantiate(GameData.gamePrefabs[49], chickenLeg.transform.position, transform.rotation) as GameObject;
                test.transform.parent = chickenLeg.transform;
                test.transform.localPosition = new Vector3(0, 0, -6);
                test.name = "NumberChicken";
                script = test.GetComponent<tk2dSprite>();
                int index = script.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
                script.spriteId = index;
                chikennum.spriteId = chikennum.GetSpriteIdByName("RedNumber" + GlobalData.chikenTaken);
                MaxedOutChicken.SetActive(true);
            }
        }

        //reload of mana
        if (GlobalData.manaTaken > 0)
        {
            // The same rebuild for the mana charm, following TakeManaCharm.
            test = Instantiate(GameData.gamePrefabs[1], manaCharm.transform.position, transform.rotation) as GameObject;
            test.transform.parent = manaCharm.transform;
            test.name = "mana";
            test.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
            GameObject buttonUILoc = GameObject.Find("buttonUI5Loc");
            GameObject buttonUI = Instantiate(GameData.gamePrefabs[54], buttonUILoc.transform.position, transform.rotation) as GameObject;
            buttonUI.transform.parent = buttonUILoc.transform;
            buttonUI.name = "buttonUI5";
            buttonUI.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

            if (GlobalData.manaTaken == 2)
            {
                test.GetComponent<tk2dSprite>().spriteId = 10;
                mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
            }
            else if (GlobalData.manaTaken == 3)
            {
                test.GetComponent<tk2dSprite>().spriteId = 1;
                mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
            }
            else if (GlobalData.manaTaken > 3 & GlobalData.manaTaken < 20)
            {
                test = Instantiate(GameData.gamePrefabs[49], manaCharm.transform.position, transform.rotation) as GameObject;
                test.transform.parent = manaCharm.transform;
                test.transform.localPosition = new Vector3(0, 0, -6);
                test.name = "NumberMana";
                script = test.GetComponent<tk2dSprite>();
                int index = script.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
                script.spriteId = index;
                mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
            }
            else if (GlobalData.manaTaken == 20)
            {
                test = Instantiate(GameData.gamePrefabs[49], manaCharm.transform.position, transform.rotation) as GameObject;
                test.transform.parent = manaCharm.transform;
                test.transform.localPosition = new Vector3(0, 0, -6);
                test.name = "NumberMana";
                script = test.GetComponent<tk2dSprite>();
                int index = script.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);
                script.spriteId = index;
                mananum.spriteId = mananum.GetSpriteIdByName("RedNumber" + GlobalData.manaTaken);

                MaxedOutCharm.SetActive(true);
            }
        }

        //buy item and  buy armor  and buy amulet
        if (GlobalData.buyItem1)
        {
            ShowWeapon1();
        }
        if (GlobalData.buyItem2)
        {
            ShowArmor1();
        }
        if (GlobalData.buyItem3)
        {
            ShowArmor2();
        }

        //spell1
        if (GlobalData.spellTaken >= 1)
        {
            // Spells are cumulative: spellTaken 3 runs all three blocks in order, so the "book"
            // objects end with whatever sprite the last block sets.
            GameObject spellOn1 = Instantiate(GameData.gamePrefabs[5], spell1.transform.position, transform.rotation) as GameObject;
            spellOn1.transform.parent = spell1.transform;
            spellOn1.GetComponent<tk2dButtonTooltip>().targetObject = gameM;
            GameObject bookloc1 = GameObject.Find("buttonUI1Loc");

            spellBook1 = Instantiate(GameData.gamePrefabs[50], bookloc1.transform.position, transform.rotation) as GameObject;
            spellBook1.transform.parent = bookloc1.transform;
            spellBook1.name = "buttonUI1";
            spellBook1.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

            if (GlobalData.PLAYER_MANA < LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE-1, 0])
            {
                spellBook1.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
            }

            // The book sprite swap mirrors ChangeToBook2 and ChangeToBook3, without the EffectBlit
            // step.
            GameObject[] books = GameObject.FindGameObjectsWithTag("book");
            foreach (GameObject book in books)
            {
                script = book.GetComponentInChildren<tk2dSprite>();
                int number = script.GetSpriteIdByName("greenbook_paper");
                script.spriteId = number;
            }
        }

        //spell 2
        if (GlobalData.spellTaken >= 2)
        {
            GameObject spellOn2 = Instantiate(GameData.gamePrefabs[6], spell2.transform.position, transform.rotation) as GameObject;
            spellOn2.transform.parent = spell2.transform;
            spellOn2.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

            GameObject bookloc2 = GameObject.Find("buttonUI2Loc");

            spellBook2 = Instantiate(GameData.gamePrefabs[51], bookloc2.transform.position, transform.rotation) as GameObject;
            spellBook2.transform.parent = bookloc2.transform;
            spellBook2.name = "buttonUI2";
            spellBook2.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

            if (GlobalData.PLAYER_MANA < LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1, 1])
            {
                spellBook2.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
            }

            GameObject[] books = GameObject.FindGameObjectsWithTag("book");
            foreach (GameObject book in books)
            {
                script = book.GetComponentInChildren<tk2dSprite>();
                int number = script.GetSpriteIdByName("bluebook_paper");
                script.spriteId = number;
            }
        }

        //spell 3
        if (GlobalData.spellTaken >= 3)
        {
            GameObject spellOn3 = Instantiate(GameData.gamePrefabs[7], spell3.transform.position, transform.rotation) as GameObject;
            spellOn3.transform.parent = spell3.transform;
            spellOn3.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

            GameObject bookloc3 = GameObject.Find("buttonUI3Loc");

            spellBook3 = Instantiate(GameData.gamePrefabs[52], bookloc3.transform.position, transform.rotation) as GameObject;
            spellBook3.transform.parent = bookloc3.transform;
            spellBook3.name = "buttonUI3";
            spellBook3.GetComponent<tk2dButtonTooltip>().targetObject = gameM;

            if (GlobalData.PLAYER_MANA < LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1, 2])
            {
                spellBook3.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
            }

            GameObject[] books = GameObject.FindGameObjectsWithTag("book");
            foreach (GameObject book in books)
            {
                script = book.GetComponentInChildren<tk2dSprite>();
                int number = script.GetSpriteIdByName("bluebook_paper");
                script.spriteId = number;
            }
        }

        // When Start calls ReloadUI, this runs before InitUI, so UpdateLevel's null check on
        // number1 makes it look up the HUD first.
        UpdateLevel();

        if (GlobalData.WEAKNESS_FORCE > 0)
        {
            WeaknessMalus();
        }

        if (GlobalData.POISON_FORCE > 0)
        {
            PoisonMalus();
        }


        // Keys are redrawn here with their badges; Start only toggled their visibility.
        ShowKey(1);
        ShowKey(2);
        ShowKey(3);
        UpdatePlayerStats();
    }

    /// <summary>
    /// Second half of the book swap scheduled by TakeSpell: removes the EffectBlit that Blit added
    /// and shows the green book page sprite on each "book" object.
    /// </summary>
    void ChangeToBook2()
    {
        GameObject[] books = GameObject.FindGameObjectsWithTag("book");
        foreach (GameObject book in books)
        {
            if (book.GetComponent<EffectBlit>())
                Destroy(book.GetComponent<EffectBlit>());
            script = book.GetComponentInChildren<tk2dSprite>();
            int number = script.GetSpriteIdByName("greenbook_paper");
            script.spriteId = number;
        }
    }

    /// <summary>
    /// Same as ChangeToBook2, but with the blue book page sprite.
    /// </summary>
    void ChangeToBook3()
    {
        GameObject[] books = GameObject.FindGameObjectsWithTag("book");
        foreach (GameObject book in books)
        {
            if (book.GetComponent<EffectBlit>())
                Destroy(book.GetComponent<EffectBlit>());
            script = book.GetComponentInChildren<tk2dSprite>();
            int number = script.GetSpriteIdByName("bluebook_paper");
            script.spriteId = number;
        }
    }

    /// <summary>
    /// Adds an EffectBlit component to every "book" object; ChangeToBook2 or ChangeToBook3 removes
    /// it later.
    /// </summary>
    void Blit()
    {
        GameObject[] books = GameObject.FindGameObjectsWithTag("book");
        foreach (GameObject book in books)
        {
            EffectBlit b = book.AddComponent<EffectBlit>();
        }
    }

    /// <summary>
    /// Shows the detail card for a HUD element named by itemdetect, parented to itemSelected. Each
    /// named case rebuilds only when detectedBefore differs. Any other name is loaded from
    /// Resources/Prefabs/GameUI; if that prefab is missing, Resources.Load returns null and
    /// Instantiate throws.
    /// </summary>
    public void ShowDetectedButton(string itemdetect)
    {
        if (itemdetect == "book1" && detectedBefore != "book1")
        {
            DestroyImmediate(detectedStuff);
            // The books, chicken and mana use gamePrefabs 23, 56, 57, 24 and 25, the same slots
            // refreshInfo uses for those items on the board.
            detectedStuff = Instantiate(GameData.gamePrefabs[23], itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = "book1";
            detectedStuff.transform.parent = itemSelected.transform;
            tk2dTextMesh txtItemName = GameObject.Find("TxtItemName").GetComponent<tk2dTextMesh>();
            txtItemName.text = "Tome of Magic " + GlobalData.DUNGEON_MINIZONE;
            txtItemName.Commit();
            tk2dTextMesh txtItemName2 = GameObject.Find("TxtStatEffect2").GetComponent<tk2dTextMesh>();
            txtItemName2.text = "DISPEL MAGIC " + GlobalData.DUNGEON_MINIZONE;
            txtItemName2.Commit();
            tk2dTextMesh txtItemName3 = GameObject.Find("TxtStatEffect2").GetComponent<tk2dTextMesh>();
            txtItemName3.text = "Mana Cost: " + LevelData.ManaCostBooks[(GlobalData.DUNGEON_MINIZONE - 1), 0];
            txtItemName3.Commit();

        }
        else if (itemdetect == "book2" && detectedBefore != "book2")
        {
            DestroyImmediate(detectedStuff);
            detectedStuff = Instantiate(GameData.gamePrefabs[56], itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = "book2";
            detectedStuff.transform.parent = itemSelected.transform;
            tk2dTextMesh txtItemName = GameObject.Find("TxtItemName").GetComponent<tk2dTextMesh>();
            txtItemName.text = "Tome of Magic " + GlobalData.DUNGEON_MINIZONE;
            txtItemName.Commit();
            tk2dTextMesh txtItemName2 = GameObject.Find("TxtStatEffect2").GetComponent<tk2dTextMesh>();
            txtItemName2.text = "CURE ALL " + GlobalData.DUNGEON_MINIZONE;
            txtItemName2.Commit();
            tk2dTextMesh txtItemName3 = GameObject.Find("TxtStatEffect2").GetComponent<tk2dTextMesh>();
            txtItemName3.text = "Mana Cost: " + LevelData.ManaCostBooks[(GlobalData.DUNGEON_MINIZONE - 1), 1];
            txtItemName3.Commit();
        }
        else if (itemdetect == "book3" && detectedBefore != "book3")
        {
            DestroyImmediate(detectedStuff);
            detectedStuff = Instantiate(GameData.gamePrefabs[57], itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = "book3";
            tk2dTextMesh txtItemName = GameObject.Find("TxtItemName").GetComponent<tk2dTextMesh>();
            txtItemName.text = "Tome of Magic " + GlobalData.DUNGEON_MINIZONE;
            txtItemName.Commit();
            tk2dTextMesh txtItemName2 = GameObject.Find("TxtStatEffect2").GetComponent<tk2dTextMesh>();
            txtItemName2.text = "FROST BLAST " + GlobalData.DUNGEON_MINIZONE;
            txtItemName2.Commit();
            GameObject frosBlast = GameObject.Find("TxtStatEffect2");
            int levelNum = GlobalData.DUNGEON_MINIZONE - 1;
            // The hit count is DamageFrozeBlast[minizone-1] plus spellTaken-3, so with all three
            // books it equals the table value.
            int numHit = LevelData.DamageFrozeBlast[levelNum] + GlobalData.spellTaken - 3;
            string txtChanged = "Cost: " + LevelData.ManaCostBooks[levelNum, 2] + " Hit: " + numHit;
            frosBlast.GetComponent<tk2dTextMesh>().text = txtChanged;
            frosBlast.GetComponent<tk2dTextMesh>().Commit();
            detectedStuff.transform.parent = itemSelected.transform;
        }
        else if (itemdetect == "chicken" && detectedBefore != "chicken")
        {
            DestroyImmediate(detectedStuff);
            detectedStuff = Instantiate(GameData.gamePrefabs[24], itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = "chicken";
            detectedStuff.transform.parent = itemSelected.transform;
        }
        else if (itemdetect == "mana" && detectedBefore != "mana")
        {
            DestroyImmediate(detectedStuff);
            detectedStuff = Instantiate(GameData.gamePrefabs[25], itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = "mana";
            detectedStuff.transform.parent = itemSelected.transform;
        }
        else if (itemdetect == "potion" && detectedBefore != "potion")
        {
            DestroyImmediate(detectedStuff);
            detectedStuff = Instantiate(GameData.gamePrefabs[60], itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = "potion";
            detectedStuff.transform.parent = itemSelected.transform;
        }
        else if (itemdetect == "ItemSelectedDisease" && detectedBefore != "ItemSelectedDisease")
        {
            DestroyImmediate(detectedStuff);
            detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/" + itemdetect) as GameObject, itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = itemdetect;
            detectedStuff.transform.parent = itemSelected.transform;
            GameObject txtDesc = GameObject.Find("TxtStatEffect");
            GameObject txtDesc2 = GameObject.Find("TxtStatEffect2");

            // One stack shows no stack line. More stacks show the count and 20% per stack, so 3
            // stacks read "3 STACKS" and "Attack -60%".
            if (GlobalData.WEAKNESS_FORCE == 1)
            {
                txtDesc.GetComponent<tk2dTextMesh>().text = "";
                txtDesc.GetComponent<tk2dTextMesh>().Commit();
                txtDesc2.GetComponent<tk2dTextMesh>().text = "Attack -20%"; 
                txtDesc2.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                txtDesc.GetComponent<tk2dTextMesh>().text = "" + GlobalData.WEAKNESS_FORCE + " STACKS";
                txtDesc.GetComponent<tk2dTextMesh>().Commit();
                int weakPercent = GlobalData.WEAKNESS_FORCE * 20;
                txtDesc2.GetComponent<tk2dTextMesh>().text ="Attack -" + weakPercent+"%";
                txtDesc2.GetComponent<tk2dTextMesh>().Commit();
            }
        }
        else if (itemdetect == "ItemSelectedPoison" && detectedBefore != "ItemSelectedPoison")
        {
            DestroyImmediate(detectedStuff);
            detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/" + itemdetect) as GameObject, itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = itemdetect;
            detectedStuff.transform.parent = itemSelected.transform;
            GameObject txtDesc = GameObject.Find("TxtStatEffect");
            GameObject txtDesc2 = GameObject.Find("TxtStatEffect2");

            if (GlobalData.POISON_FORCE == 1)
            {
                txtDesc.GetComponent<tk2dTextMesh>().text = "" + GlobalData.POISON_ROUND + " Round";
                txtDesc.GetComponent<tk2dTextMesh>().Commit();
                int tempoPoisonValue;
                // ResistPoison halves the damage with Mathf.RoundToInt, which rounds halves to the
                // even number. Force 3 and power 3 give 9, halved to 4.5, which is shown as 4.
                if (!GlobalData.ResistPoison)
                {
                    tempoPoisonValue = GlobalData.POISON_FORCE * GlobalData.POISON_POWER;
                }
                else
                {
                    tempoPoisonValue = Mathf.RoundToInt(GlobalData.POISON_FORCE * GlobalData.POISON_POWER / 2f);
                }
                txtDesc2.GetComponent<tk2dTextMesh>().text = "Damage " + tempoPoisonValue + "/Round";
                txtDesc2.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                txtDesc.GetComponent<tk2dTextMesh>().text = "" + GlobalData.POISON_FORCE + " STACKS/ "+ GlobalData.POISON_ROUND + " Rounds";
                txtDesc.GetComponent<tk2dTextMesh>().Commit();
                int tempoPoisonValue;
                if (!GlobalData.ResistPoison)
                {
                    tempoPoisonValue = GlobalData.POISON_FORCE * GlobalData.POISON_POWER;
                }
                else
                {
                    tempoPoisonValue = Mathf.RoundToInt(GlobalData.POISON_FORCE * GlobalData.POISON_POWER / 2f);
                }
                txtDesc2.GetComponent<tk2dTextMesh>().text = "Damage " + tempoPoisonValue+"/Round";
                txtDesc2.GetComponent<tk2dTextMesh>().Commit();
            }
        }
        else if (itemdetect == "ItemSelectedFire" && detectedBefore != "ItemSelectedFire")
        {
            DestroyImmediate(detectedStuff);
            detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/" + itemdetect) as GameObject, itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = itemdetect;
            detectedStuff.transform.parent = itemSelected.transform;
            GameObject txtDesc = GameObject.Find("TxtStatEffect");
            GameObject txtDesc2 = GameObject.Find("TxtStatEffect2");

            // isOnFire holds the remaining round count, and 1 picks the singular wording. Damage
            // per round is DamageFire[zone-1, 1] in both cases.
            if (GlobalData.isOnFire == 1)
            {
                txtDesc.GetComponent<tk2dTextMesh>().text = "" + GlobalData.isOnFire + " Round remaining";
                txtDesc.GetComponent<tk2dTextMesh>().Commit();
                int tempoFireValue = LevelData.DamageFire[GlobalData.DUNGEON_ZONE-1,1]; 
                txtDesc2.GetComponent<tk2dTextMesh>().text = "Damage " + tempoFireValue + "/Round";
                txtDesc2.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                txtDesc.GetComponent<tk2dTextMesh>().text = "" + GlobalData.isOnFire + " Rounds remaining";
                txtDesc.GetComponent<tk2dTextMesh>().Commit();
                int tempoFireValue = LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
                txtDesc2.GetComponent<tk2dTextMesh>().text = "Damage " + tempoFireValue + "/Round";
                txtDesc2.GetComponent<tk2dTextMesh>().Commit();
            }
        }
        else if (itemdetect == "ItemSelectedDragonFire" && detectedBefore != "ItemSelectedDragonFire")
        {
            // Dragon fire uses the same texts and table as plain fire; only the card prefab
            // differs.
            DestroyImmediate(detectedStuff);
            detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/" + itemdetect) as GameObject, itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = itemdetect;
            detectedStuff.transform.parent = itemSelected.transform;
            GameObject txtDesc = GameObject.Find("TxtStatEffect");
            GameObject txtDesc2 = GameObject.Find("TxtStatEffect2");

            if (GlobalData.isOnFire == 1)
            {
                txtDesc.GetComponent<tk2dTextMesh>().text = "" + GlobalData.isOnFire + " Round remaining";
                txtDesc.GetComponent<tk2dTextMesh>().Commit();
                int tempoFireValue = LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
                txtDesc2.GetComponent<tk2dTextMesh>().text = "Damage " + tempoFireValue + "/Round";
                txtDesc2.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                txtDesc.GetComponent<tk2dTextMesh>().text = "" + GlobalData.isOnFire + " Rounds remaining";
                txtDesc.GetComponent<tk2dTextMesh>().Commit();
                int tempoFireValue = LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
                txtDesc2.GetComponent<tk2dTextMesh>().text = "Damage " + tempoFireValue + "/Round";
                txtDesc2.GetComponent<tk2dTextMesh>().Commit();
            }
        }
        else if (detectedBefore != itemdetect)
        {
            // Any other name is loaded by path as it is given.
            DestroyImmediate(detectedStuff);
            detectedStuff = Instantiate(Resources.Load("Prefabs/GameUI/" + itemdetect) as GameObject, itemSelected.transform.position, transform.rotation) as GameObject;
            detectedBefore = itemdetect;
            detectedStuff.transform.parent = itemSelected.transform;
        }
    }

    /// <summary>
    /// Redraws key keynum (1 to 3) from doorsKey[keynum-1]. A count of 0 hides the key, 1 shows it
    /// with a transparent badge, and 2 or more shows "RedNumber"+count. Any other keynum does
    /// nothing.
    /// </summary>
    public void ShowKey(int keynum)
    {
        switch (keynum)
        {

            case 1:
                if (GlobalData.doorsKey[0] == 0)
                {
                    key1.SetActive(false);
                }
                else
                {
                    key1.SetActive(true);

                    if (GlobalData.doorsKey[0] == 1)
                    {
                        key1number.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);

                    }
                    else
                    {
                        key1number.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
                        // GetComponentInChildren checks the badge object itself first, so its own
                        // sprite gets the number.
                        script = key1number.GetComponentInChildren<tk2dSprite>();
                        int index = script.GetSpriteIdByName("RedNumber" + GlobalData.doorsKey[0]);
                        script.spriteId = index;
                    }

                }
                break;

            case 2:
                if (GlobalData.doorsKey[1] == 0)
                {
                    key2.SetActive(false);
                }
                else
                {
                    key2.SetActive(true);

                    if (GlobalData.doorsKey[1] == 1)
                    {
                        key2number.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);

                    }
                    else
                    {
                        key2number.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
                        script = key2number.GetComponentInChildren<tk2dSprite>();
                        int index = script.GetSpriteIdByName("RedNumber" + GlobalData.doorsKey[1]);
                        script.spriteId = index;
                    }

                }
                break;

            case 3:
                if (GlobalData.doorsKey[2] == 0)
                {
                    key3.SetActive(false);
                }
                else
                {
                    key3.SetActive(true);

                    if (GlobalData.doorsKey[2] == 1)
                    {
                        key3number.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);

                    }
                    else
                    {
                        key3number.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
                        script = key3number.GetComponentInChildren<tk2dSprite>();
                        int index = script.GetSpriteIdByName("RedNumber" + GlobalData.doorsKey[2]);
                        script.spriteId = index;
                    }

                }
                break;

        }
    }

    /// <summary>
    /// Recomputes the class 4 poison bonus, then lays out the player level in up to three digit
    /// sprites. If the digits were never looked up, it calls InitUIPlayer and InitUI first; that is
    /// the path taken when ReloadUI runs from Start.
    /// </summary>
    void UpdateLevel()
    {
        if (GlobalData.PLAYER_CLASSNUM == 4)
        {
            GlobalData.thiefPoison = LevelData.DamagePoison[LevelData.rapportLevel[GlobalData.PLAYER_LEVEL - (GlobalData.DUNGEON_ZONE - 1) * 20] + 3 * (GlobalData.DUNGEON_ZONE - 1)-1];
            if (GlobalData.BonusPoison)
            {
                GlobalData.thiefPoison *= 2;
            }
            txtDaggers.text = "+" + GlobalData.thiefPoison;
            txtDaggers.Commit();
        }

        bool check1 = false;
        bool check2 = false;
        // A null number1 means neither InitUI nor InitUIPlayer has run yet.
        if (number1 == null)
        {
            InitUIPlayer();
            InitUI();
        }
        tk2dSprite script1 = number1.GetComponent<tk2dSprite>();
        tk2dSprite script2 = number2.GetComponent<tk2dSprite>();
        tk2dSprite script3 = number3.GetComponent<tk2dSprite>();

        // Level 105 splits into ones 5, tens 0 and hundreds 1. The hundreds digit selects the
        // three-digit layout even though tens is 0.
        int ones = GlobalData.PLAYER_LEVEL % 10;
        int tens = (GlobalData.PLAYER_LEVEL / 10) % 10;
        int hundreds = (GlobalData.PLAYER_LEVEL / 100) % 10;

        if (tens < 1)
        {
            check1 = true;
        }
        if (hundreds < 1)
        {
            check2 = true;
        }
        // Three digits sit at x 6, 20 and 34. Two digits put the tens in number1 and the ones in
        // number2 at x 10 and 24. One digit uses number1 alone, so level 7 shows "GreenNumber7"
        // there. Sprites the current layout does not use are left as they were.
        if (!check2)
        {
            int number = script3.GetSpriteIdByName("GreenNumber" + ones);
            script3.spriteId = number;
            number = script2.GetSpriteIdByName("GreenNumber" + tens);
            script2.spriteId = number;
            number = script1.GetSpriteIdByName("GreenNumber" + hundreds);
            script1.spriteId = number;
            script1.color = Color.white;
            number1.transform.localPosition = new Vector3(6, -16, -1);
            number2.transform.localPosition = new Vector3(20, -16, -1);
            number3.transform.localPosition = new Vector3(34, -16, -1);
        }
        else if (!check1)
        {
            int number = script2.GetSpriteIdByName("GreenNumber" + ones);
            script2.spriteId = number;
            number = script1.GetSpriteIdByName("GreenNumber" + tens);
            script1.spriteId = number;
            script1.color = Color.white;
            number1.transform.localPosition = new Vector3(10, -16, -1);
            number2.transform.localPosition = new Vector3(24, -16, -1);
        }
        else
        {
            int number = script1.GetSpriteIdByName("GreenNumber" + ones);
            script1.spriteId = number;
        }
    }

    /// <summary>
    /// Opens the info panel with panelContent[keynum-1], so keynum is 1-based. While the panel is
    /// open, further calls are ignored, and questionAsk stays raised until FadePanel.
    /// </summary>
    public void ShowPanel(int keynum)
    {

        if (!panelShow)
        {
            panelShow = true;
            GlobalData.questionAsk = true;
            panelInfo.SetActive(true);
            panelInfoText.SetActive(true);
            panelText.text = "" + GlobalData.panelContent[keynum-1]; 
        }

    }

    /// <summary>
    /// Closes the panel and clears both panelShow and questionAsk.
    /// </summary>
    public void FadePanel()
    {
        GlobalData.questionAsk = false;
        panelInfo.SetActive(false);
        panelShow = false;
        panelInfoText.SetActive(false);
    }

    /// <summary>
    /// Plays effectsPrefabs[numeffect] as a child of the player at local z -6, so it follows the
    /// player. This class uses index 4 on level up, 7 when eating and 8 for mana.
    /// </summary>
    void PlaceEffect(int numeffect)
    {
        GameObject currenthit = Instantiate(GameData.effectsPrefabs[numeffect], player.transform.position, player.transform.rotation) as GameObject;
        currenthit.transform.parent = player.transform;
        currenthit.transform.localPosition = new Vector3(0, 0, -6);

    }
    /// <summary>
    /// Looks up only the player and the three level digits. UpdateLevel calls it before InitUI when
    /// those fields are still null.
    /// </summary>
    public void InitUIPlayer()
    {
        player = GameObject.Find("player");
        number1 = GameObject.Find("PlayerLevel");
        number2 = GameObject.Find("PlayerLevel2");
        number3 = GameObject.Find("PlayerLevel3");
    }

    /// <summary>
    /// Grants die diceUnlocked when GlobalData.ownedDice holds 0 for it, building a card from
    /// dicePrefabs 4, 5 and 6 to the right of the victory panel. The card's sprites come from
    /// GameRPGData: the frame from the class type, the damage and effect symbols from the die's
    /// dice rows, and the rarity twice. The die is then recorded in ownedDice and flagged in
    /// ownedNew.
    /// </summary>
    void CheckPuzzleRewards(int diceUnlocked)
    {
        if (GlobalData.ownedDice[diceUnlocked] == 0)
            {
            // Making room for the die card moves the victory panels, so victoire must already
            // exist. victoire2 is moved only when it was created.
            if (victoire2 != null)
                victoire2.transform.localPosition = new Vector3(0, -100, -2);
            GameObject dicou = Instantiate(GameData.dicePrefabs[4], questionPlace.transform.position, transform.rotation) as GameObject;
            dicou.transform.parent = questionPlace.transform;
            dicou.transform.localPosition = new Vector3(200, 100, -2);
            GameObject dicou2 = Instantiate(GameData.dicePrefabs[5], dicou.transform.position, transform.rotation) as GameObject;
            dicou2.transform.parent = dicou.transform;
            dicou2.transform.localPosition = new Vector3(0, -100, 2);
            victoire.transform.localPosition = new Vector3(-200, 60, -2);
            dicou.name = "NewDice";
            findTxt = dicou.GetComponentInChildren<tk2dTextMesh>();
            findSquare = dicou.GetComponentsInChildren<tk2dSprite>();
            
            findTxt.text = ""+ diceUnlocked;
            findTxt.Commit();
            // SetTxt must run before findSquare[0] is set, because it computes typeNumber.
            SetTxt(diceUnlocked);


            // The findSquare positions 0, 2, 3, 6 and 7 depend on the child order that
            // GetComponentsInChildren returns for this prefab.
            findSquare[0].spriteId = numIDSquareType[typeNumber];
            int dieDamageNumber = GameRPGData.playerDice[diceUnlocked].dieDamage;
            int dieEffectNumber = GameRPGData.playerDice[diceUnlocked].dieEffect;
            // damageDice column 5 and effectDice column 4 hold 1-based symbol numbers, so a value
            // of 1 selects the first entry of each table.
            findSquare[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, 5]-1];
            findSquare[7].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, 4]-1];
            findSquare[2].spriteId = numIDRarity[GameRPGData.playerDice[diceUnlocked].rarity];
            findSquare[6].spriteId = numIDRarity[GameRPGData.playerDice[diceUnlocked].rarity];

            GameObject dicoutest = Instantiate(GameData.dicePrefabs[6], dicou.transform.position, dicou.transform.rotation) as GameObject;
            dicoutest.transform.parent = dicou.transform;
            dicoutest.transform.localPosition = new Vector3(-26, 26, -0.1f);
            // ownedDice stores the die's own number as the owned marker.
            GlobalData.ownedDice[diceUnlocked] = diceUnlocked;
            GlobalData.ownedNew[diceUnlocked] = true;
        }
    }

    /// <summary>
    /// Maps the die's class string to typeNumber 0 to 6 and its rarity 0 to 3 to a rarity name. An
    /// unknown class or rarity leaves the previous typeNumber or rarityTxt in place.
    /// </summary>
    void SetTxt (int diceSetNum)
    {
        type = GameRPGData.playerDice[diceSetNum].classe;
        rarityNum = GameRPGData.playerDice[diceSetNum].rarity;



        if (type == "GENERIC" )
        {
            typeNumber = 0;
        }
        else if (type == "WARRIOR")
        {
            typeNumber = 1;
        }
        else if (type == "ARCHER")
        {
            typeNumber = 2;
        }
        else if (type == "PRIEST")
        {
            typeNumber = 3;
        }
        else if (type == "MAGE")
        {
            typeNumber = 4;
        }
        else if (type == "THIEF")
        {
            typeNumber = 5;
        }
        else if (type == "MONSTER")
        {
            typeNumber = 6;
        }

        switch (rarityNum)
        {
            case 0:
                rarityTxt = "COMMON";
                break;

            case 1:
                rarityTxt = "UNCOMMON";
                break;

            case 2:
                rarityTxt = "RARE";
                break;

            case 3:
                rarityTxt = "EPIC";
                break;
        }
    }
}
