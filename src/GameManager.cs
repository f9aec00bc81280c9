/*
 * Sets up and drives a tile-based puzzle level. Start resets the shared GlobalData state, loads
 * the level either fresh or from a save point, and builds the layer grids. It then sizes the
 * background, picks a zoom level and centres the camera, while input stays locked until CanGO runs
 * one second later. EasyTouch gesture handlers pan the camera by two-finger swipe, zoom it by
 * pinch and recentre it on a three-finger touch. On_SimpleTap turns an accepted click into a walk,
 * an attack, an item pickup or a wall break, depending on what the target cell holds. The static
 * cantClick, cantHitKey and cantRun flags, together with GlobalData.questionAsk, decide which of
 * these inputs are honoured.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    public GameObject fondcarreau;
    public GameObject ombrecarreau;
    public tk2dCamera TCAM;
    /// <summary>
    /// True while a two-finger swipe is in progress, so the pinch handlers ignore zoom gestures
    /// during a pan.
    /// </summary>
    private bool panActive;
    public GameObject UIHOLD;
    public tk2dSprite iconGoMain;
    private int npcx;
    private int npcy;
    /// <summary>
    /// Set once in Start from the screen aspect, scaled to a 384-pixel reference side.
    /// </summary>
    private int ratioWidth;
    private List<Vector3> inMovePos;
    private bool moreThanOne;
    private bool moveToFight;
    public Text TEXTOUDEBUG;
    public tk2dUIToggleButton cursoreffect;
    public tk2dUIToggleButton showfightdetails;
    public tk2dUIToggleButton cameraplayer;
    public GameObject LoadingTXT;
    public GameObject Npc1;
    public GameObject Npc2;
    public GameObject Npc3;
    public GameObject Npc4;
    public GameObject Npc5;
    public GameObject Npc1TXT;
    public GameObject Npc2TXT;
    public GameObject Npc3TXT;
    public GameObject Npc4TXT;
    public GameObject Npc5TXT;
    private string npc5Name;
    private string npc5Level1;
    private string npc5Level2;
    public GameObject Reward1Npc1;
    public GameObject Reward2Npc1;
    public GameObject Reward1Npc2;
    public GameObject Reward2Npc2;
    public GameObject Reward1Npc3;
    public GameObject Reward2Npc3;
    public GameObject Reward1Npc4;
    public GameObject Reward2Npc4;
    public GameObject Reward1Npc5;
    public GameObject Reward2Npc5;
    public Text TextNpc1;
    public Text TextReward1Npc1;
    public Text TextReward2Npc1;
    public Text TextNpc2;
    public Text TextReward1Npc2;
    public Text TextReward2Npc2;
    public Text TextNpc3;
    public Text TextReward1Npc3;
    public Text TextReward2Npc3;
    public Text TextAsk1Npc3;
    public Text TextAsk2Npc3;
    public Text TextNpc4;
    public Text TextReward1Npc4;
    public Text TextReward2Npc4;
    public Text TextAsk1Npc4;
    public Text TextAsk2Npc4;
    public Text TextNpc5;
    public Text TextReward1Npc5;
    public Text TextReward2Npc5;
    public GameObject ask1NPC3;
    public GameObject ask2NPC3;
    public GameObject ask1NPC4;
    public GameObject ask2NPC4;
    /// <summary>
    /// Cleared in Start; On_SimpleTap only plans and runs a move or action when it is true.
    /// </summary>
    private bool secondTap;
    public GameObject effectFire;
    public GameObject effectDragonFire;
    public tk2dTextMesh effectFireTxt;
    public tk2dTextMesh effectDragonFireTxt;
    protected GoTweenChain chain;
    protected AbstractGoTween _tween;
    protected AbstractGoTween _tween2;
    public GameObject CursorParticle;
    public GameObject fondNoirTotal;
    /// <summary>
    /// Help panels for the first-level tutorial, shown one at a time by the index infoCompteur.
    /// </summary>
    public GameObject[] infoSpot = new GameObject[4];
    private GameObject playerHolder;
    private int test;
    private int infoCompteur;
    private bool inFight;
    private bool AnimeHitPlayer;
    private bool inMovement;
    private bool goDestroyWall;
    private int originPointX;
    private int originPointY;
    public GameObject mainMenuIntro;
    public GameObject mainMenuOnline;
    public GameObject mainMenuEditor;
    private bool mainMenuOn;
    private bool flameOn;
    public tk2dTextMesh txtStyle;
    public tk2dSprite icoStyle;
    public tk2dUIScrollbar soundSlide;
    public tk2dUIScrollbar musicSlide;
    public tk2dTextMesh textGoMain;
    private bool randomLoaded;
    public tk2dSprite playerFace;
    /// <summary>
    /// Assigned in Awake, so it refers to this component before any Start code runs.
    /// </summary>
    private static GameManager instance;
    private int plusB;
    private bool attackClicked;
    private float CalculZ;
    private int maxlevelmob;
    private int playerdamages;
    public GameObject daggers;
    private int toMoveNumbers;
    private float modifX;
    private float modifY;
    private float timeLerped;
    private float xLimit;
    private float yLimit;
    private float xMod;
    private float yMod;
    private float fondCarreauX;
    private float fondCarreauY;
    private Vector3 newCamPosition;
    private bool firstDamage;
    private bool teleport1A;
    private bool teleport1B;
    private bool teleport2A;
    private bool teleport2B;
    private bool teleport3A;
    private bool teleport3B;
    private int UIRatio;
    private int UIRatio2;
    private string sex;
    public GameObject gameM;
    public GameObject cursor;
    private GameObject toMove;
    private GameObject player;
    private tk2dSprite ombre;
    private GameObject playerlevel;
    private GameObject activeMob;
    private GameObject detectedObject;
    private GameObject activeSound;
    private GameObject activeSound2;
    private GameObject hitPlayer;
    private GameObject hitMob;
    private GameObject playerLifeBar;
    private GameObject playerManaBar;
    public GameObject levelName;
    public GameObject levelDescription;
    private GameObject mobLifeBar;
    public GameObject camSprite;
    public GameObject camUI;
    private Transform camera;
    private GameObject animatedFlame;
    private float bougeX;
    private float bougeY;
    private bool firstFireDamages;
    private bool twosounds;
    private bool mobInWall;
    private Vector3 mousePos;
    private float posX;
    private float posY;
    private float mouseX;
    private float mouseY;
    private float tomodX;
    private float tomodY;
    private float currentRatio;
    private tk2dSprite script;
    private tk2dSprite[] multiScript;
    private tk2dSprite[] multiScript2;
    private tk2dSprite[] multiScriptLife;
    private tk2dSprite[] multiScriptLife2;
    private tk2dSprite[] multiScriptLifeMob;
    private SearchNode pathFound;
    private string oldPos;
    private string actualPos;
    private int numPrefab;
    /// <summary>
    /// Screen-pixel click bounds computed in Start; with dontGo2 and dontGo3 they keep taps off the
    /// edge UI strips.
    /// </summary>
    private int dontGo;
    private int dontGo2;
    private int dontGo3;
    private int ratioHeight;
    public GameObject[] PersoFace = new GameObject[5];
    private float zoomModif = 1f;
    private string ContentReward1Npc1 = string.Empty;
    private string ContentReward2Npc1 = string.Empty;
    private string ContentReward1Npc2 = string.Empty;
    private string ContentReward2Npc2 = string.Empty;
    private string ContentReward1Npc3 = string.Empty;
    private string ContentReward2Npc3 = string.Empty;
    private string ContentReward1Npc4 = string.Empty;
    private string ContentReward2Npc4 = string.Empty;
    private string ContentReward1Npc5 = string.Empty;
    private string ContentReward2Npc5 = string.Empty;
    public Texture[] cursorTextures = new Texture[2];
    /// <summary>
    /// These fields start at -1 and Start resets several of them to -1 again.
    /// </summary>
    private int goPlaceEffect = -1;
    private int toGoTeleport = -1;
    private int toPlaySound = -1;
    private int toModifLife = -1;
    private int goAttackX = -1;
    private int goAttackY = -1;
    private int goDestroyX = -1;
    private int goDestroyY = -1;
    private float toPoisonDamage = -1f;
    private float toFireDamage = -1f;
    private string[] soundList = new string[6];
    private string detectedBefore = "empty";
    private string firsttwo = string.Empty;
    private int counterlife = 1;
    private int countermob = 1;
    /// <summary>
    /// The tile, fire, object and dark grids are 36 by 32, while floorLayer is one cell larger in
    /// each direction at 37 by 33.
    /// </summary>
    public GameObject[,] tilesLayer = new GameObject[36, 32];
    public GameObject[,] fireLayer = new GameObject[36, 32];
    public GameObject[,] floorLayer = new GameObject[37, 33];
    public GameObject[,] objectsLayer = new GameObject[36, 32];
    public GameObject[,] darksLayer = new GameObject[36, 32];
    private bool nothurt = true;
    private float pixelSize = 1f;
    private string numberName = "lifeNumber";
    private string numberName2 = "lifeBonus";
    private int[] numiRedNumbers = new int[11];
    private string numberNameMob = "lifeNumberMob";
    private string hitPlayerName = "hitPlayer";
    private string hitMobName = "hitMob";
    private List<string> toReplace = new List<string>();
    private List<int> toReplaceX = new List<int>();
    private List<int> toReplaceY = new List<int>();
    private float smoothMove = 0.1f;
    /// <summary>
    /// Each two-finger swipe sets this to 64 before use, so panning always moves in 64-unit steps
    /// and the initial 32 is not what the swipe uses.
    /// </summary>
    private float xFactor = 32f;
    private float xScale = 1f;
    private int[,] teleportCoord = new int[6, 2];
    private bool firstHit = true;
    /// <summary>
    /// Holds the dash separator used in the four-part cell strings such as "0-0-0-1"; indexValues
    /// has room for those four parts.
    /// </summary>
    private char[] chArray = new char[] { '-' };
    private string[] indexValues = new string[4];
    private string[] indexValues2 = new string[4];
    private string[] indexTest = new string[4];
    private int[] values = new int[4];
    private int[] values2 = new int[4];
    private List<int> aPathX = new List<int>();
    private List<int> aPathY = new List<int>();
    private List<int> aDir = new List<int>();
    private List<int> aMobX = new List<int>();
    private List<int> aMobY = new List<int>();
    /// <summary>
    /// A [5, 2, 6] table of face sprite ids.
    /// </summary>
    private int[,,] numIDFace = new int[,,]
    {
        { { 9, 26, 31, 34, 43, 50 }, { 3, 19, 25, 32, 45, 57 } },
        { { 5, 41, 42, 37, 48, 53 }, { 0, 38, 40, 39, 55, 49 } },
        { { 4, 13, 23, 15, 54, 52 }, { 8, 35, 22, 24, 56, 44 } },
        { { 2, 33, 16, 14, 47, 51 }, { 7, 18, 28, 27, 46, 58 } },
        { { 1, 21, 17, 20, 61, 62 }, { 6, 36, 30, 29, 59, 60 } }
    };
    /// <summary>
    /// Pathfinding grid sized from GlobalData.COLUMNS and ROWS with a depth of 1; On_SimpleTap
    /// marks a cell open in it when a wall-embedded mob is clicked.
    /// </summary>
    private World world = new World(GlobalData.COLUMNS, GlobalData.ROWS, 1);

    /// <summary>
    /// These flags are static, so they are shared by every GameManager and keep their values across
    /// scene loads. cantClick blocks taps and pinch zoom, cantHitKey blocks swipe panning, and
    /// cantRun blocks path tracing and most moves.
    /// </summary>
    public static bool cantClick = false;
    public static bool cantHitKey = false;
    private static System.Random rand = new System.Random();
    public static bool cantRun = false;

    /// <summary>
    /// Subscribes nine gesture handlers; UnsubscribeEvent must remove exactly the same set.
    /// Otherwise the static EasyTouch events keep calling a disabled or destroyed component.
    /// </summary>
    private void OnEnable()
    {
        EasyTouch.On_SwipeStart2Fingers += On_SwipeStart2Fingers;
        EasyTouch.On_Swipe2Fingers += On_Swipe2Fingers;
        EasyTouch.On_SwipeEnd2Fingers += On_SwipeEnd2Fingers;
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;
        EasyTouch.On_PinchEnd += On_PinchEnd;
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
        EasyTouch.On_TouchUp2Fingers += On_TouchUp2Fingers;
    }

    /// <summary>
    /// Unity calls OnDisable before OnDestroy, so unsubscription runs twice; removing a handler
    /// that is no longer attached to a plain C# event does nothing.
    /// </summary>
    private void OnDisable()
    {
        UnsubscribeEvent();
    }

    private void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;
        EasyTouch.On_PinchEnd -= On_PinchEnd;
        EasyTouch.On_SwipeStart2Fingers -= On_SwipeStart2Fingers;
        EasyTouch.On_Swipe2Fingers -= On_Swipe2Fingers;
        EasyTouch.On_SwipeEnd2Fingers -= On_SwipeEnd2Fingers;
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
        EasyTouch.On_TouchUp2Fingers -= On_TouchUp2Fingers;

    }

    /// <summary>
    /// Puts the game into the "PUZZLE" state during Awake, before any Start method in the scene
    /// reads it.
    /// </summary>
    public void Awake()
    {
        instance = this;
        GlobalData.GameState = "PUZZLE";
    }

    private void Start()
    {
        // Any screen wider than 480 pixels loads the 2x sprite platform, so 480 itself still gets
        // 1x.
        if (Screen.width > 480)
        {
            tk2dSystem.CurrentPlatform = "2x";
        }
        else
        {
            tk2dSystem.CurrentPlatform = "1x";
        }

        secondTap = false;
        Npc1.SetActive(false);
        Npc2.SetActive(false);
        Npc3.SetActive(false);
        Npc4.SetActive(false);
        Npc5.SetActive(false);
        Npc1TXT.SetActive(false);
        Npc2TXT.SetActive(false);
        Npc3TXT.SetActive(false);
        Npc4TXT.SetActive(false);
        Npc5TXT.SetActive(false);
        panActive = false;
        // The /64f*64f step cancels out, so each ratio is just the ceiling of the scaled side. For
        // an 800x480 screen, ratioHeight = ceil(384/800*480) = ceil(230.4) = 231 and ratioWidth =
        // ceil(384/480*800) = 640.
        float screenSX = 384f / Screen.width * Screen.height;
        float screenSXX = 384f / Screen.height * Screen.width;
        ratioHeight = Mathf.CeilToInt(screenSX / 64f * 64f);
        ratioWidth = Mathf.CeilToInt(screenSXX / 64f * 64f);
        panActive = false;
        // Margins scale from a 640x480 reference. For 1280x960, screenX145 = 290 and dontGo = 990,
        // while screenY45 = 90, so dontGo2 = 870 and dontGo3 = 90. Taps are then accepted only
        // where x < 990 and 90 < y < 870.
        float screenX145 = Screen.width / 640f * 145f;
        float screenY45 = Screen.height / 480f * 45f;
        float screenY45x = Screen.height / 480f * 45f;
        // set the remaining screen area to allow clicking near Wall Bar
        dontGo = Screen.width - Mathf.RoundToInt(screenX145);
        dontGo2 = Screen.height - Mathf.RoundToInt(screenY45);
        dontGo3 = Mathf.RoundToInt(screenY45x);

        // All input is locked and the player counts as moving until CanGO runs one second later.
        cantClick = true;
        cantHitKey = true;
        inMovement = true;
        moveToFight = false;
        GlobalData.questionAsk = false;
        inMovePos = new List<Vector3>();
        inMovePos.Clear();

        DOTween.defaultEaseType = Ease.Unset;
        goPlaceEffect = -1;
        Invoke("CanGO", 1f);
        toGoTeleport = -1;
        toPlaySound = -1;
        toModifLife = -1;
        AnimeHitPlayer = false;
        goDestroyWall = false;
        // Only the first sound name depends on the player's gender; the order of this list is its
        // index into soundList.
        soundList[0] = "Ouch" + GlobalData.PLAYER_GENDER;
        soundList[1] = "PickItem";
        soundList[2] = "DivineTrap";
        soundList[3] = "MagicTrap";
        soundList[4] = "NaturalTrap";
        soundList[5] = "Teleport";
        GlobalData.spellTaken = 0;
        GlobalData.PLAYER_ATTACK_BONUS = 0;
        GlobalData.PLAYER_DEFENSE_BONUS = 0;
        AudioController.PlayMusic("MusicLevel");
        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
        GlobalData.reachSpecialROGUE = new bool[5] { false, false, false, false, false };
        // A save point survives only when this load is itself a reload from that save point.
        if (!GlobalData.ReloadSavePointPUZZLE)
        {
            GlobalData.ExistSavePointPUZZLE = false;
        }
        // In editor mode the main-menu button shows "EDITOR" with icon sprite 4.
        if (GlobalData.GameMode == "EDITOR")
        {
            textGoMain.text = "EDITOR";
            textGoMain.Commit();
            iconGoMain.spriteId = 4;
        }

        GlobalData.questionAsk = false;
        cantRun = false;
        aPathX = new List<int>();
        aPathY = new List<int>();
        aDir = new List<int>();
        aMobX = new List<int>();
        aMobY = new List<int>();
        mainMenuOn = false;
        mainMenuIntro.SetActive(false);
        ZeroAll();
        if (GlobalData.PLAYER_CLASSNUM != 4)
        {
            daggers.SetActive(false);
        }
        InitNumbers();
        timeLerped = 0;

        // Gravity points along +z at 1000.
        Physics.gravity = new Vector3(0, 0, 1000f);

        LevelData.LoadLevelResources();
        LevelData.LoadResources();
        LevelData.InitMobsData();
        // A fresh load parses GlobalData.dungeonLayersTXT into the four level arrays and builds
        // the dark layers before the scene objects are created. A reload instead restores state
        // through LoadLevelo.LoadPoint.
        if (!GlobalData.ReloadSavePointPUZZLE)
        {
            LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
            LevelData.InitDarkLayers();
            InitDarks();
            InitTiles();
            InitObjects();
            // The lookup by name "player" happens after InitObjects has run.
            player = GameObject.Find("player");
            levelName.GetComponent<tk2dTextMesh>().text = GlobalData.DUNGEON_NAME;
            levelName.GetComponent<tk2dTextMesh>().Commit();
            levelDescription.GetComponent<tk2dTextMesh>().text = GlobalData.DUNGEON_COMMENT;
            levelDescription.GetComponent<tk2dTextMesh>().Commit();
        }
        else
        {
            LoadLevelo.LoadPoint();
            InitDarks();
            InitTiles();
            InitObjects();
            player = GameObject.Find("player");
            // On a reload the intro title, description and FondNoir backdrop are destroyed, and
            // ShowUpgradePlayer runs here as well as again further down.
            GameObject introPuzzle = GameObject.Find("FondNoir");
            Destroy(levelName);
            Destroy(levelDescription);
            Destroy(introPuzzle);
            ShowUpgradePlayer();
        }
        playerLifeBar = GameObject.Find("PlayerLifeBar");
        playerManaBar = GameObject.Find("PlayerManaBar");
        GlobalData.Religious = true;
        // Each dungeon size step adds 640 units to both background dimensions. For any size other
        // than 1 to 3, fondCarreauX and fondCarreauY stay at 0 and the scale is left untouched.
        switch (GlobalData.DUNGEON_SIZE)
        {
            case 1:
                fondCarreauX = 1280f;
                fondCarreauY = 992f;
                fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1f);
                break;
            case 2:
                fondCarreauX = 1920f;
                fondCarreauY = 1632f;
                fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1f);
                break;
            case 3:
                fondCarreauX = 2560f;
                fondCarreauY = 2272f;
                fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1f);
                break;
        }

        GlobalData.questionAsk = false;

        Screen.showCursor = true;
        // Screens taller than 640 zoom to 0.75 with a 48-unit ratio (64 * 0.75 = 48) and a
        // pixelSize of about 1/0.75; other screens use zoom 1 with a ratio of 64.
        if (Screen.height > 640)
        {
            pixelSize = 1.333f;
            ChangeRatio(48f);
            GlobalData.zoomState = 1;
            TCAM.ZoomFactor = 0.75f;
        }
        else
        {
            TCAM.ZoomFactor = 1f;
            pixelSize = 1f;
            GlobalData.zoomState = 0;
            ChangeRatio(64f);
        }
        CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        StartCoroutine(WaitForCamera());
        // A "NextRandom" level is saved to prefs as "OnlineLevel", and later loads then use that
        // name.
        if (GlobalData.levelToLoad == "NextRandom")
        {
            SaveLevel.SaveLevelToPrefs("OnlineLevel");
            GlobalData.levelToLoad = "OnlineLevel";
        }
        // GameObject.Find only returns active objects, so the flame must be found before it is
        // deactivated here. Otherwise it could not be found again later to switch back on.
        animatedFlame = GameObject.Find("AnimatedFlame");
        animatedFlame.SetActive(false);

        InitLevelPlayer();
        flameOn = false;
        // DUNGEON_ZONE is 1-based, so zone 1 reads row 0 of DamageFire.
        if (GlobalData.isOnFire != 0)
        {
            animatedFlame.SetActive(true);
            flameOn = true;
            effectFire.SetActive(true);
            effectFireTxt.text = string.Empty + LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
            effectFireTxt.Commit();
        }

        ShowUpgradePlayer();
        // On a fresh, non-listing load of "Level 1", the first tutorial panel is shown and every
        // input flag is locked. The bitwise & evaluates all three conditions, which is harmless
        // here since none has side effects.
        if (GlobalData.levelToLoad == "Level 1" & !GlobalData.ReloadSavePointPUZZLE & GlobalData.GameMode != "LISTLEVELS")
        {
            GlobalData.firstTimeHelp[1] = false;
            GlobalData.questionAsk = true;
            cantRun = true;
            cantHitKey = true;
            cantClick = true;
            fondNoirTotal.SetActive(true);
            levelName.SetActive(false);
            levelDescription.SetActive(false);
            infoCompteur = 0;
            infoSpot[infoCompteur].SetActive(true);
        }
        // moving face
        initFace();
    }

    /// <summary>
    /// A three-finger touch recentres the camera on the player's board position.
    /// </summary>
    void On_TouchStart(Gesture gesture)
    {
        if (gesture.touchCount == 3)
        {
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        }
    }

    /// <summary>
    /// While two fingers are down, questionAsk stays true, which makes On_SimpleTap ignore taps
    /// until On_TouchUp2Fingers clears it.
    /// </summary>
    void On_TouchStart2Fingers(Gesture gesture)
    {
        EasyTouch.SetEnableTwist(false);
        EasyTouch.SetEnablePinch(true);
        GlobalData.questionAsk = true;
    }

    void On_TouchUp2Fingers(Gesture gesture)
    {
        GlobalData.questionAsk = false;
    }

    /// <summary>
    /// Pinch is switched off for the whole swipe so that a pan can't also trigger a zoom.
    /// </summary>
    private void On_SwipeStart2Fingers(Gesture gesture)
    {
        EasyTouch.SetEnablePinch(false);
        panActive = true;
    }

    /// <summary>
    /// The camera moves against the swipe direction, one 64-unit step per swipe event, and only
    /// while cantHitKey is false. For example, a Right swipe with BasePosX = 320 sets BasePosX to
    /// 256 and tweens the camera to (256, BasePosY, -500).
    /// </summary>
    private void On_Swipe2Fingers(Gesture gesture)
    {
        float xx = GlobalData.BasePosX;
        float yy = GlobalData.BasePosY;
        xFactor = 64f;
        if (gesture.swipe.ToString() == "Right" && !cantHitKey)
        {
            GlobalData.BasePosX = xx - xFactor;
            newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500f);
            MoveToPosition2(newCamPosition, smoothMove);

        }
        else if (gesture.swipe.ToString() == "Left" && !cantHitKey)
        {
            GlobalData.BasePosX = xx + xFactor;
            newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500f);
            MoveToPosition2(newCamPosition, smoothMove);
        }
        else if (gesture.swipe.ToString() == "Up" && !cantHitKey)
        {
            GlobalData.BasePosY = yy - xFactor;
            newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500f);
            MoveToPosition2(newCamPosition, smoothMove);
        }
        else if (gesture.swipe.ToString() == "Down" && !cantHitKey)
        {
            GlobalData.BasePosY = yy + xFactor;
            newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500f);
            MoveToPosition2(newCamPosition, smoothMove);
        }
    }

    private void On_SwipeEnd2Fingers(Gesture gesture)
    {
        EasyTouch.SetEnablePinch(true);
        panActive = false;
    }

    /// <summary>
    /// Pinch changes of 5 or less are ignored, as are pinches during a pan or while clicks are
    /// locked; pinching in zooms out.
    /// </summary>
    private void On_PinchIn(Gesture gesture)
    {
        if (gesture.deltaPinch > 5f && !cantClick && !panActive)
        {
            ZoomOut();
        }
    }

    /// <summary>
    /// Pinching out zooms in, under the same threshold and locks as pinching in.
    /// </summary>
    private void On_PinchOut(Gesture gesture)
    {
        if (gesture.deltaPinch > 5f && !cantClick && !panActive)
        {
            ZoomIn();
        }
    }

    /// <summary>
    /// Ending any pinch also clears panActive, so the pinch handlers work again even if no swipe
    /// end arrived.
    /// </summary>
    private void On_PinchEnd(Gesture gesture)
    {
        panActive = false;
    }

    /// <summary>
    /// Handles one tap on the board. It acts only when Fire1 is held, no question is open, clicks
    /// are allowed and the pointer lies inside the dontGo margins. The branches below are tested in
    /// order and only the first that matches runs.
    /// </summary>
    private void On_SimpleTap()
    {
        TEXTOUDEBUG.text = string.Empty + Input.mousePosition.x + "/" + Input.mousePosition.y;
        if (Input.GetButton("Fire1") && !GlobalData.questionAsk && !cantClick && Input.mousePosition.x < dontGo && Input.mousePosition.y < dontGo2 && Input.mousePosition.y > dontGo3)
        {
            // Outside a fight the tap is resolved to a board cell; during a fight the cursor is
            // hidden instead.
            if (!inFight)
            {
                detectLocation();
            }
            else
            {
                cursor.SetActive(false);
            }
            // When cantRun is set, no new path is traced, so aPathX and pathFound still hold the
            // previous path.
            if (secondTap)
            {
                if (!cantRun)
                {
                    TracePath();
                }
                // Index 0 of the path is skipped by the move loops, which start at 1. With Count =
                // 3 the player steps to indices 1 and 2 and FinishMovePlayer runs; with Count = 2
                // there is one step and no finishing call.
                if (aPathX.Count > 2)
                {
                    moreThanOne = true;
                }
                else
                {
                    moreThanOne = false;
                }
                originPointX = GlobalData.PlayerPosX;
                originPointY = GlobalData.PlayerPosY;

                // The branches below read indexValues and toMoveNumbers after testValues has run
                // on the target cell.
                testValues(GlobalData.boardX, GlobalData.boardY);
                GlobalData.PlayerToMove = toMoveNumbers;
                // Plain walk. The target holds "0-0-0-1", is neither dark nor a wall tile, and has
                // a path. Poison is applied once over the full step count and water is tested at
                // the destination before damage is shown.
                if (LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] == "0-0-0-1" & !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] & !LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] & !cantRun && (pathFound != null))
                {
                    checkPath();
                    TestPoison(toMoveNumbers);
                    for (int i = 1; i < aPathX.Count; i++)
                    {
                        movePosition(aPathX[i], aPathY[i]);
                    }
                    if (moreThanOne)
                    {
                        FinishMovePlayer(smoothMove);
                    }
                    TestClickWater(GlobalData.boardX, GlobalData.boardY, toMoveNumbers);
                    ShowDamages();
                }
                else if (LevelData.dataSpecialTilesLayer[GlobalData.boardX, GlobalData.boardY] == 2 && !inFight)
                {
                    if (!GlobalData.IceSpell)
                    {
                        TestPoison(toMoveNumbers);
                        TestFire(toMoveNumbers - 1);
                        putOnFirePlayer();
                        ShowDamages();
                        for (int i = 1; i < aPathX.Count; i++)
                        {
                            movePosition(aPathX[i], aPathY[i]);
                        }
                        if (moreThanOne)
                        {
                            FinishMovePlayer(smoothMove);
                        }
                    }
                    else
                    {
                        LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] = "0-0-0-1";
                        stopFire(GlobalData.boardX, GlobalData.boardY);
                        StartCoroutine(WaitForButtonUp());
                    }
                }
                else if (indexValues[0] == "MOB" & indexValues[1] == "7" & !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] && (pathFound != null))
                {
                    TestPoison(toMoveNumbers);
                    ShowDamages();
                    if (!cantRun)
                    {
                        checkPath();
                    }

                    mobInWall = true;
                    LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] = false;
                    world.MarkPosition(new Point3D(GlobalData.boardX, GlobalData.boardY, 0), false);
                    EraseQuadTiles(GlobalData.boardX, GlobalData.boardY);
                    DrawQuadTiles(GlobalData.boardX, GlobalData.boardY);
                    attackClicked = true;
                    attackClickMob(GlobalData.boardX, GlobalData.boardY);
                }
                else if (indexValues[0] == "MOB" & !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] & (pathFound != null))
                {
                    TestPoison(toMoveNumbers);
                    TestClickWater(GlobalData.boardX, GlobalData.boardY, toMoveNumbers);
                    ShowDamages();
                    if (!cantRun)
                    {
                        checkPath();
                    }
                    attackClicked = true;
                    if (!cantRun)
                    { attackClickMob(GlobalData.boardX, GlobalData.boardY); }
                    else
                    {
                        attackClickMob(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
                    }
                }
                else if (indexValues[0] == "ITEM" & !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] & !cantRun && (pathFound != null))
                {
                    if (GlobalData.WallSpell && (indexValues[1] == "8" || indexValues[1] == "10" || indexValues[1] == "9"))
                    {
                        DestroyItem(GlobalData.boardX, GlobalData.boardY);
                        StartCoroutine(WaitForButtonUp());
                    }
                    else
                    {
                        checkPath();
                        TestPoison(toMoveNumbers);
                        TestClickWater(GlobalData.boardX, GlobalData.boardY, toMoveNumbers);
                        takeItem(GlobalData.boardX, GlobalData.boardY);
                        ShowDamages();
                        StartCoroutine(WaitForButtonUp());
                    }
                }
                else if (LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] & !LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] & !cantRun & (pathFound != null))
                {

                    if (!GlobalData.WallSpell)
                    {
                        int i = 0;
                        do
                        {
                            TestPoison(1);
                            movePosition(aPathX[i], aPathY[i]);
                            TestWater(aPathX[i], aPathY[i], 1);
                            ShowDamages();
                            i++;

                        } while (i < toMoveNumbers);


                    }
                    destroyWall(GlobalData.boardX, GlobalData.boardY);
                }
                // Reset so the next tap starts without a pending multi-step finish.
                moreThanOne = false;
            }

            // Runs for every tap that passed the bounds and lock checks, including taps made
            // before secondTap is set.
            StartCoroutine(WaitForButtonUp());

        }
    }
}
