/*
 * Runs the board and its fights. Start builds the level from the level text or from a save point,
 * sets up both dice sets and centres the camera. On_SimpleTap turns an accepted tap into one turn:
 * walking, attacking, picking up an item, breaking a wall or using an active power. Walks step
 * along aPathX/aPathY and call MoveMonsters between steps. ResolveAttack computes one exchange of
 * blows from GlobalData stats and the modif_ fields, and ShowDiceBar readies the next round by
 * setting attackResolved. Fields such as numMob, activeMob, indexValues and the path lists are
 * shared, so TracePath and testValues run before they are read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour
{
	/// <summary>
	/// Static handle set in Awake to the component being woken; if two instances wake, it holds the
	/// later one.
	/// </summary>
	private static GameManagerRPG instance;
	private bool altActivated;
	private bool AnimeHitPlayer;
	private bool attackClicked;
	private bool attackMe;
	private bool cantClick;
	private bool cantHitKey;
	private bool choosingSet;
	private bool dicePowerCliked;
	private bool finishingFight;
	private bool firstDamage;
	private bool firstFireDamages;
	/// <summary>
	/// Starts true. ResolveIceSpell uses it to run the one-time fight set-up on the first hit, then
	/// clears it so later hits skip that set-up.
	/// </summary>
	private bool firstHit = true;
	private bool flameOn;
	private bool goDestroyWall;
	private bool inFight;
	private bool infostart;
	private bool inMovement;
	private bool isBoss;
	private bool isRolling;
	private bool mainMenuOn;
	private bool mobAttakeMe;
	private bool modif_FirstStrike;
	private bool modif_healinfight;
	private bool modif_healinfightMob;
	private bool modif_MobParade;
	private bool modif_MobSuperParade;
	private bool modif_PlayerParade;
	private bool modif_PlayerSuperParade;
	private bool moreThanOne;
	private bool moveToFight;
	private bool nothurt = true;
	private bool reUpMob;
	private bool reUpPlayer;
	private bool secondTap;
	private bool teleport1A;
	private bool teleport1B;
	private bool teleport2A;
	private bool teleport2B;
	private bool teleport3A;
	private bool teleport3B;
	/// <summary>
	/// Sized at two cells per GlobalData column and row, plus two in each direction.
	/// </summary>
	private bool[,] testLayer = new bool[(GlobalData.COLUMNS*2)+2,(GlobalData.ROWS*2)+2];
	private char[] chArray = new char[] { '-' };
	private Color[] activeMobColor = new Color[4];
	private float fondCarreauX;
	private float fondCarreauY;
	private float pixelSize = 1f;
	private float posX;
	private float posY;
	private float smoothMove = 0.1f;
	private float toFireDamage = -1f;
	private float tomodX;
	private float tomodY;
	private float toPoisonDamage = -1f;
	private float UIRatio;
	private float xFactor = 32f;
	private GameObject activeMob;
	private GameObject actualDetail2;
	public GameObject adivineLight;
	public GameObject altPowerAnim1;
	public GameObject altPowerAnim2;
	public GameObject altPowerAnim3;
	public GameObject animatedFlame;
	public GameObject aprotectPoison;
	public GameObject aprotectUndead;
	public GameObject ask1NPC3;
	public GameObject ask1NPC4;
	public GameObject ask2NPC3;
	public GameObject ask2NPC4;
	public GameObject camSprite;
	public GameObject chest;
	public GameObject ClickDice;
	public GameObject clickDismiss;
	public GameObject cursor;
	public GameObject CursorParticle;
	public GameObject diceBar;
	public GameObject DRHolder;
	public GameObject effectDragonFire;
	public GameObject effectFire;
	public GameObject EQUIPEHOLD;
	public GameObject fightdetailspot;
	public GameObject fightdetailspot2;
	public GameObject fondcarreau;
	public GameObject fondNoirTotal;
	public GameObject fondNoirTotalF;
	public GameObject fondShowDice;
	private GameObject gameM;
	private GameObject hitMob;
	private GameObject hitPlayer;
	public GameObject holderLifeM;
	public GameObject holderLifeP;
	public GameObject humanHand;
	public GameObject icoDamageMob;
	public GameObject icoEffectMob;
	public GameObject InventoryObj;
	public GameObject LoadingTXT;
	public GameObject locDice1;
	public GameObject locDice2;
	public GameObject mainMenuEditor;
	public GameObject mainMenuIntro;
	public GameObject mainMenuOnline;
	private GameObject mobLifeBar;
	public GameObject mobShadow1;
	public GameObject mobShadow2;
	public GameObject monsterHand;
	public GameObject Npc1;
	public GameObject Npc1TXT;
	public GameObject Npc2;
	public GameObject Npc2TXT;
	public GameObject Npc3;
	public GameObject Npc3TXT;
	public GameObject Npc4;
	public GameObject Npc4TXT;
	public GameObject Npc5;
	public GameObject Npc5TXT;
	private GameObject player;
	public GameObject playerFigure;
	private GameObject playerHolder;
	public GameObject playerShadow1;
	public GameObject playerShadow2;
	public GameObject powerActivated;
	public GameObject reUpMobTxt;
	public GameObject reUpPlayerTxt;
	public GameObject reward;
	public GameObject Reward1Npc1;
	public GameObject Reward1Npc2;
	public GameObject Reward1Npc3;
	public GameObject Reward1Npc4;
	public GameObject Reward1Npc5;
	public GameObject Reward2Npc1;
	public GameObject Reward2Npc2;
	public GameObject Reward2Npc3;
	public GameObject Reward2Npc4;
	public GameObject Reward2Npc5;
	public GameObject SaveNumber;
	public GameObject set1;
	public GameObject set2;
	public GameObject SpellButton;
	public GameObject SpellSelected;
	public GameObject UIHOLD;
	/// <summary>
	/// These layer arrays use the same 36 by 32 grid as world; floorLayer alone is one cell larger
	/// each way, 37 by 33.
	/// </summary>
	private GameObject[,] darksLayer = new GameObject[36, 32];
	private GameObject[,] fireLayer = new GameObject[36, 32];
	private GameObject[,] floorLayer = new GameObject[37, 33];
	private GameObject[,] hiddenObjectsLayer = new GameObject[36, 32];
	private GameObject[,] objectsLayer = new GameObject[36, 32];
	private GameObject[,] tilesLayer = new GameObject[36, 32];
	public GameObject[] cadreP = new GameObject[3];
	public GameObject[] cursed = new GameObject[4];
	public GameObject[] dice = new GameObject[10];
	public GameObject[] iconPower = new GameObject[3];
	public GameObject[] infoSpot = new GameObject[6];
	public GameObject[] miniPower = new GameObject[3];
	public GameObject[] PersoFace = new GameObject[5];
	public GameObject[] set1damage = new GameObject[6];
	public GameObject[] set1effect = new GameObject[6];
	public GameObject[] set2damage = new GameObject[6];
	public GameObject[] set2effect = new GameObject[6];
	private int activeMobRarity;
	private int activeSpellEffect;
	private int bouncedamage;
	private int compte;
	private int counterlife = 1;
	private int countermob = 1;
	private int dieDamageNumber;
	private int dieEffectNumber;
	private int dieRarity;
	private int dir;
	/// <summary>
	/// The -1 start values here and on goPlaceEffect, toGoTeleport, toModifLife and toPlaySound are
	/// set again by Start, so every scene start begins from the same values.
	/// </summary>
	private int goAttackX = -1;
	private int goAttackY = -1;
	private int goDestroyX = -1;
	private int goDestroyY = -1;
	private int goPlaceEffect = -1;
	private int infoCompteur;
	private int leechdamage;
	private int miniActive;
	private int mobAdvance;
	private int mobdamages;
	private int mobDiceChosen;
	private int mobRarity;
	private int modif_MobAttack;
	private int modif_MobDamages;
	private int modif_MobDefense;
	private int modif_PlayerAttack;
	private int modif_PlayerDamages;
	private int modif_PlayerDefense;
	private int modif_plusheal;
	private int modifmob;
	private int modifplayer;
	private int npcx;
	private int npcy;
	private int numMob;
	private int numPrefab;
	private int originPointX;
	private int originPointY;
	private int playerdamages;
	private int plusB;
	private int poolmax;
	private int quart;
	private int rariplayer;
	private int resolveX;
	private int resolveY;
	private int toGoTeleport = -1;
	private int toModifLife = -1;
	private int toMoveNumbers;
	private int toPlaySound = -1;
	private int UIRatio2;
	private int xMod;
	private int xtest;
	private int yMod;
	private int ytest;
	private int[,,] numIDFace = new int[,,] { { { 9, 26, 31, 34, 43, 50 }, { 3, 19, 25, 32, 45, 57 } }, { { 5, 41, 42, 37, 48, 53 }, { 0, 38, 40, 39, 55, 49 } }, { { 4, 13, 23, 15, 54, 52 }, { 8, 35, 22, 24, 56, 44 } }, { { 2, 33, 16, 14, 47, 51 }, { 7, 18, 28, 27, 46, 58 } }, { { 1, 21, 17, 20, 61, 62 }, { 6, 36, 30, 29, 59, 60 } } };
	private int[,] numPower = new int[,] { {7,6,8}, {11,10,9}, {12,14,13}, {15,17,16}, {18,19,20} };
	private int[,] teleportCoord = new int[6, 2];
	/// <summary>
	/// Holds up to 34 by 30 entries, two fewer per direction than the 36 by 32 grid.
	/// </summary>
	private int[] availableTilesX = new int[34*30];
	private int[] availableTilesY = new int[34*30];
	private int[] bigNumber = new int[11];
	private int[] diceFaceUp = new int[4];
	/// <summary>
	/// Mob die ids by rarity form contiguous ranges that do not overlap: common 0 to 6, uncommon 7
	/// to 13, rare 14 to 20, epic 21 to 25.
	/// </summary>
	private int[] mobDiceCommon = new int [] {0,1,2,3,4,5,6};
	private int[] mobDiceEpic = new int [] {21,22,23,24,25};
	private int[] mobDiceRare = new int [] {14,15,16,17,18,19,20};
	private int[] mobDiceUnCommon = new int [] {7,8,9,10,11,12,13};
	/// <summary>
	/// ResolveAttack reads one slot by player class (class 0 reads slot 0 up to class 4 reading
	/// slot 4) and adds it to the percentage applied to the player's incoming damage.
	/// </summary>
	private int[] modif_MobVsType = new int[5];
	/// <summary>
	/// ResolveAttack reads this by mob type, out of order: type 1 reads slot 0, type 3 slot 1, type
	/// 4 slot 2, type 2 slot 3, type 5 slot 4. Other types read no slot and add nothing to the
	/// player's damage percentage.
	/// </summary>
	private int[] modif_PlayerVsType = new int[5];
	/// <summary>
	/// ShowDiceBar indexes this by a damage face value minus one, while numberShowEffect is indexed
	/// by the effect face value unchanged.
	/// </summary>
	private int[] numberShowDamage = new int[10];
	private int[] numberShowEffect = new int[51];
	private int[] numberShowSpell = new int[20];
	private int[] numIDRarity = new int[4] {68,65,64,66};
	private int[] numIDSymbolDamage = new int[10] {5,4,2,6,1,3,7,0,10,8};
	private int[] numIDSymbolEffect = new int[40] {22,28,25,18,15,32,27,29,70,21,20,19,31,14,23,24,16,30,26,17,56,52,49,53,54,59,43,55,45,46,48,61,57,47,51,44,58,62,50,60};
	private int[] numiPlayerOnBar = new int[10];
	private int[] numiRedNumbers = new int[11];
	/// <summary>
	/// ResolveAttack and ResolveReincarnate rebuild a mob cell string as "MOB-" followed by
	/// values[1] to values[3]; ResolveReincarnate calls testValues for the cell first so these
	/// slots describe that mob.
	/// </summary>
	private int[] values = new int[4];
	private int[] values2 = new int[4];
	private List<Hidden> listHidden = new List<Hidden>();
	private List<int> aDir = new List<int>();
	private List<int> aMobX = new List<int>();
	private List<int> aMobY = new List<int>();
	private List<int> aPathX = new List<int>();
	private List<int> aPathY = new List<int>();
	private List<int> lootcommonToFind = new List<int>();
	private List<int> lootrareToFind = new List<int>();
	private List<int> lootuncoToFind = new List<int>();
	private List<int> mobLevels = new List<int>();
	private List<int> toReplaceX = new List<int>();
	private List<int> toReplaceY = new List<int>();
	private List<Item> listItems = new List<Item>();
	private List<string> dataToPlace = new List<string>();
	private List<string> mobToPlace = new List<string>();
	private List<string> toReplace = new List<string>();
	private List<Vector3> inMovePos = new List<Vector3>();
	private Object myInfo;
	private float ratioWidth;
	public GameObject mobFigure;
	private int diviseur;
	private SearchNode pathFound;
	private string actualPos = string.Empty;
	private string ContentReward1Npc1 = string.Empty;
	private string ContentReward1Npc2 = string.Empty;
	private string ContentReward1Npc3 = string.Empty;
	private string ContentReward1Npc4 = string.Empty;
	private string ContentReward1Npc5 = string.Empty;
	private string ContentReward2Npc1 = string.Empty;
	private string ContentReward2Npc2 = string.Empty;
	private string ContentReward2Npc3 = string.Empty;
	private string ContentReward2Npc4 = string.Empty;
	private string ContentReward2Npc5 = string.Empty;
	private string firsttwo = string.Empty;
	private string hitMobName = "hitMob";
	private string hitPlayerName = "hitPlayer";
	private string npc5Level1 = string.Empty;
	private string npc5Level2 = string.Empty;
	private string npc5Name = string.Empty;
	private string numberName = "lifeNumber";
	private string numberName2 = "lifeBonus";
	private string numberNameMob = "lifeNumberMob";
	private string oldPos = string.Empty;
	private string sex = string.Empty;
	private string[] indexTest = new string[4];
	/// <summary>
	/// After testValues on the tapped cell, On_SimpleTap compares slot 0 with "MOB", "ITEM" and
	/// "PLAYER", and slot 1 with kind strings such as "7", "8", "9" and "10".
	/// </summary>
	private string[] indexValues = new string[4];
	private string[] indexValues2 = new string[4];
	/// <summary>
	/// Awake replaces slot 0 with a gender-specific name before any sound from this list can play.
	/// </summary>
	private string[] soundList = new string[] { "Ouch", "PickItem", "DivineTrap", "MagicTrap", "NaturalTrap", "Teleport" };
	private System.Random rand = new System.Random();
	public Text TextAsk1Npc3;
	public Text TextAsk1Npc4;
	public Text TextAsk2Npc3;
	public Text TextAsk2Npc4;
	public Text TextNpc1;
	public Text TextNpc2;
	public Text TextNpc3;
	public Text TextNpc4;
	public Text TextNpc5;
	public Text TextReward1Npc1;
	public Text TextReward1Npc2;
	public Text TextReward1Npc3;
	public Text TextReward1Npc4;
	public Text TextReward1Npc5;
	public Text TextReward2Npc1;
	public Text TextReward2Npc2;
	public Text TextReward2Npc3;
	public Text TextReward2Npc4;
	public Text TextReward2Npc5;
	private Texture text1;
	private Texture text2;
	private Texture text3;
	private Texture text4;
	public Texture[] cursorTextures = new Texture[22];
	public tk2dCamera TCAM;
	public tk2dSprite DicePowerSprite;
	public tk2dSprite icoStyle;
	private tk2dSprite ombre;
	public tk2dSprite playerFace;
	public tk2dSprite[] dice1Sprites;
	public tk2dSprite[] dice2Sprites;
	public tk2dSprite[] multiScript;
	public tk2dSprite[] multiScript2;
	public tk2dSprite[] multiScriptLife;
	public tk2dSprite[] multiScriptLife2;
	public tk2dSprite[] multiScriptLifeMob;
	public tk2dSprite[] powerSprite = new tk2dSprite[3];
	private tk2dSpriteAnimator anim;
	public tk2dTextMesh effectFireTxt;
	public tk2dTextMesh mobDetailEnd;
	public tk2dTextMesh mobDetailStart;
	public tk2dTextMesh playerDetailEnd;
	public tk2dTextMesh playerDetailStart;
	public tk2dTextMesh txtStyle;
	public tk2dTextMesh[] percentPower = new tk2dTextMesh[3];
	private tk2dUIScrollbar musicSlide;
	private tk2dUIScrollbar soundSlide;
	public tk2dUIToggleButton cameraplayer;
	private tk2dUIToggleButton clickdicebar;
	private tk2dUIToggleButton cursoreffect;
	private tk2dUIToggleButton showdiceroll;
	private tk2dUIToggleButton showfightdetails;
	private Vector3 newCamPosition;
	private Vector3[] force = new Vector3[5];
	private Vector3[] miniPowerPos = new Vector3[] { new Vector3(-30, -35, -3), new Vector3(10, -35, -3), new Vector3(50, -34, 3) };
	/// <summary>
	/// Path grid of the same 36 by 32 size as the layers. The push code marks a cell true when a
	/// mob moves onto it and false when one leaves, and a broken wall is marked false.
	/// </summary>
	private World world = new World(36, 32, 1);
	/// <summary>
	/// Set true by ShowDiceBar. On_SimpleTap accepts a tap on a mob, for an attack or a power, only
	/// while it is true.
	/// </summary>
	private bool attackResolved;
	private List<Monster> listMonsters = new List<Monster>();
	/// <summary>
	/// While true, a tap on a mob attacks the stored GlobalData.MOB_LOCX/MOB_LOCY cell directly,
	/// and the walking, item, self and wall branches of On_SimpleTap are refused.
	/// </summary>
	public static bool cantRun;
	public static bool idAtShop;
	public static bool inventoryOn;
	public static bool UncurseAtTemple;
	private bool inRange;
	/// <summary>
	/// Set in On_SimpleTap when the tapped monster's mobState is 3, and cleared before that check.
	/// </summary>
	private bool mobOnHunt;
	private bool movingMob;
	private bool mobInWall;
	/// <summary>
	/// The path cell where the in-range scan of On_SimpleTap found the targeted monster; it becomes
	/// the attack target when the scan succeeds.
	/// </summary>
	private int posAttX;
	private int posAttY;
	/// <summary>
	/// Pixel limits for taps: x must be below dontGo, and y must lie between dontGo3 and dontGo2.
	/// On a 1280 by 960 screen: dontGo = 1280 - 290 = 990, dontGo2 = 960 - 90 = 870, dontGo3 = 90.
	/// </summary>
	private int dontGo;
	private int dontGo2;
	private int dontGo3;
	private int test;
	/// <summary>
	/// Reset to 0 when the ice spell opens a fight and raised by one at the end of each
	/// ResolveAttack, so it counts exchanges within a fight.
	/// </summary>
	private int toPoison;
	public tk2dTextMesh effectDragonFireTxt;
	public tk2dSpriteCollectionData showmobi1;
	public tk2dSpriteCollectionData showmobi2;
	public tk2dSpriteCollectionData showmobi3;
	public tk2dSpriteCollectionData showmobi4;
	public tk2dSpriteCollectionData showmobi5;

	void Awake ()
	{
		instance = this;
		// Taps on the side and bottom bars of a 640x480 layout are not board taps.
		dontGo = Screen.width - Mathf.RoundToInt((Screen.width / 640.0f) * 145.0f);
		dontGo2 = Screen.height - Mathf.RoundToInt((Screen.height / 480.0f) * 45.0f);
		dontGo3 = Mathf.RoundToInt((Screen.height / 480.0f) * 45.0f);
		// The hurt sound name becomes "Ouch" followed by the gender value; Awake runs before any
		// Start, so the name is set before play begins.
		soundList[0] = "Ouch" + GlobalData.PLAYER_GENDER;
	}

	/// <summary>
	/// Builds the board from the level text (or from the save point on a reload), draws both dice
	/// sets and centres the camera. Input stays locked until CanGO, one second later.
	/// </summary>
	void Start ()
	{
		// Screens wider than 480 pixels use the double-resolution sprite platform, smaller ones
		// the base one.
		if (Screen.width > 480)
		{
			tk2dSystem.CurrentPlatform = "2x";
		}
		else
		{
			tk2dSystem.CurrentPlatform = "1x";
		}

		secondTap = false;
		// Every NPC and its text start hidden on each scene start.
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

		// Screen width scaled to a 384-pixel-high view and rounded up; dividing and multiplying by
		// 64 cancel out. Example: 1280 by 960 gives 384 / 960 * 1280 = 512.
		ratioWidth = Mathf.CeilToInt(384f / Screen.height * Screen.width / 64f * 64f);

		// All three locks stay set until CanGO runs, so taps during level construction are
		// ignored.
		cantClick = true;
		cantHitKey = true;
		inMovement = true;
		moveToFight = false;
		GlobalData.questionAsk = false;
		inMovePos = new List<Vector3>();

		// Tweens that give no ease of their own take the Unset ease.
		DOTween.defaultEaseType = Ease.Unset;
		goPlaceEffect = -1;
		Invoke("CanGO", 1f);
		toGoTeleport = -1;
		toPlaySound = -1;
		toModifLife = -1;
		AnimeHitPlayer = false;
		goDestroyWall = false;
		idAtShop = false;
		UncurseAtTemple = false;
		inventoryOn = false;

		AudioController.PlayMusic("MusicLevel");
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);

		mainMenuOn = false;
		mainMenuIntro.SetActive(false);

		// ZeroAll empties the level arrays, and InitNumbers the equipment and the damaged mobs, so
		// both run before the level text or the save point fills them.
		ZeroAll();
		InitNumbers();

		// The dice tables must exist before the class's dice set is checked and drawn below.
		GameRPGData.InitDice();
		// A -1 in either slot means the class has no chosen set yet. Both slots are then reset to
		// dice sets 0 and 1 together, even if only one was missing.
		if (GlobalData.playerDiceSet[0, GlobalData.PLAYER_CLASSNUM] == -1 || GlobalData.playerDiceSet[1, GlobalData.PLAYER_CLASSNUM] == -1)
		{
			GlobalData.playerDiceSet[0, GlobalData.PLAYER_CLASSNUM] = 0;
			GlobalData.playerDiceSet[1, GlobalData.PLAYER_CLASSNUM] = 1;
		}
		// Both sets are drawn before one is chosen: setDiceChosen 0 selects set 1, and any other
		// value selects set 2.
		initDiceSet1();
		initDiceSet2();
		if (GlobalData.setDiceChosen == 0)
		{
			ChooseDiceSet(1);
		}
		else
		{
			ChooseDiceSet(2);
		}

		// Gravity is pointed along +z with a magnitude of 1000, not the usual downward y.
		Physics.gravity = new Vector3(0, 0, 1000f);

		// Level and mob resources are loaded before either build path below reads them.
		LevelData.LoadLevelResources();
		LevelData.LoadResources();
		LevelData.InitMobsData();

		mobDiceChosen = 0;
		activeMob = null;
		playerdamages = 0;
		mobdamages = 0;
		modifplayer = 0;
		modifmob = 0;

		// The two paths run the same builders in different orders. A fresh level fills the arrays
		// from the level text and runs CalcRandom before darks, objects, epic items and tiles. A
		// reload restores the arrays with LoadPoint, draws darks, tiles and objects, and then puts
		// back the inventory, curses and powers.
		if (!GlobalData.ReloadSavePointRPG)
		{
			// The level text is split into four LevelData arrays: tiles, special tiles, random and
			// objects.
			LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
			CalcRandom();
			LevelData.InitDarkLayers();
			InitDarks();
			InitObjects();
			AddSomeEpic();
			InitTiles();
			InitDicePlayer();
		}
		else
		{
			// The flag is cleared first, so the next scene start builds a fresh level unless
			// something sets it again.
			GlobalData.ReloadSavePointRPG = false;
			LoadLevelo.LoadPoint();
			InitDarks();
			InitTiles();
			InitObjects();
			ReplaceSomeEpic();
			InitDicePlayer();
			// The inventory is rebuilt from its text before items are placed; the HUD equipment
			// icons wait one frame in ShowEquipAfterUI.
			Inventory.Instance.ConvertTextToInventory();
			Inventory.Instance.ReplaceItems();
			StartCoroutine(ShowEquipAfterUI());
			ReplaceCurses();
			placeBackMini();
			placeBackPower();
		}

		gameM = GameObject.Find("GAMEMANAGER");

		// Background size by dungeon size: 1 gives 1280 by 992, 2 gives 1920 by 1632, 3 gives 2560
		// by 2272, each step adding 640 on both axes. Any other size leaves the scale as it was.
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

		Screen.showCursor = false;
		// Screens taller than 640 pixels zoom out to 0.75 with a 48-unit ratio (64 * 0.75 = 48)
		// and a pixel size of 1.333. Smaller screens keep zoom 1 and 64 units.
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
		// The camera is centred on the player's cell first; WaitForCamera then runs as a
		// coroutine.
		CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		StartCoroutine(WaitForCamera());

		// GameObject.Find only returns active objects, so the flame must be active in the scene
		// when Start runs. It is hidden here and shown again only if the player is still on fire.
		animatedFlame = GameObject.Find("AnimatedFlame");
		animatedFlame.SetActive(false);
		flameOn = false;
		if (GlobalData.isOnFire != 0)
		{
			animatedFlame.SetActive(true);
			flameOn = true;
			effectFire.SetActive(true);
			// The fire damage shown is column 1 of DamageFire for the current dungeon zone.
			effectFireTxt.text = string.Empty + LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
			effectFireTxt.Commit();
		}

		ShowUpgradePlayer();
		retraceWizardEye();
		InitLevelPlayer();
		initFace();
		// With Vanish active, the player is drawn half transparent and its shadow fully
		// transparent, as ResolveVanish does.
		if (GlobalData.POWER_Vanish)
		{
			player.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);
			ombre.color = new Color(1f, 1f, 1f, 0f);
		}
	}

	// The HUD icons of the restored equipment wait one frame, until the UI manager has started.
	System.Collections.IEnumerator ShowEquipAfterUI ()
	{
		yield return 0;
		Inventory.Instance.ShowBackMiniEquip();
	}

	/// <summary>
	/// Handles a tap only while Fire1 is held, no question is open, input is unlocked and the
	/// pointer is inside the board area. The board action runs only when secondTap is true. It then
	/// picks the first matching case in a fixed order: wizard eye, teleport, empty floor, fire
	/// tile, mob kind 7, power on a mob, mob attack, item, own cell, wall. Every tap that passes
	/// the first check and returns no earlier ends by starting WaitForButtonUp.
	/// </summary>
	void On_SimpleTap()  // SIMPLETOUCH/CLICK==GO!
	{
		// if not clicking on the borders...
		if (Input.GetButton("Fire1") && !GlobalData.questionAsk && !cantClick && Input.mousePosition.x < dontGo && Input.mousePosition.y < dontGo2 && Input.mousePosition.y > dontGo3) {
			
			// Outside a fight the tapped cell is located; inside a fight the cursor is only
			// hidden.
			if (!inFight) {
				detectLocation();
			} else {
				cursor.SetActive(false);
			}
			
			// With secondTap false nothing below runs except the WaitForButtonUp coroutine.
			if (secondTap) // if one click, no moves.
			{
				movingMob = false;
				
				TracePath();
				
				// aPathX[0] is the starting cell, so more than two entries means at least two
				// steps. Example: start plus two cells gives 3 entries, moreThanOne true, and the
				// last step ends with FinishMovePlayer.
				if (aPathX.Count > 2)
				{
					moreThanOne = true;	
				}
				else
				{
					moreThanOne = false;
				} // end of if (aPathX.Count>2)
				
				// Fills indexValues for the tapped cell; the mob, item and player branches below
				// depend on it.
				testValues(GlobalData.boardX, GlobalData.boardY);
				
				originPointX = GlobalData.PlayerPosX;
				originPointY = GlobalData.PlayerPosY;
				
				// The number of path cells walked this turn.
				GlobalData.PlayerToMove = toMoveNumbers; // number of steps
				
				
				// The walk starts at path index 1 because index 0 is the player's own cell.
				int count = 1;
				
				// Both flags are cleared so a monster attack from a previous turn cannot cut this
				// walk short.
				inRange = false;
				mobAttakeMe = false;
				
				// MOVE PLAYER TOWARDS THE TARGET
				

				
				// WIZARD
				if (GlobalData.POWER_WizardEye)
				{
					// With the wizard eye armed, the tap only reveals around the tapped cell,
					// whatever it contains.
					ResolveWizardEye(GlobalData.boardX, GlobalData.boardY);
				}
				
				else
				if (GlobalData.POWER_Teleport && LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] == "0-0-0-1" && LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] == false)
				{
					// Teleport is accepted only onto a cell whose object string is "0-0-0-1" and
					// that holds no wall.
					ResolveTeleport(GlobalData.boardX, GlobalData.boardY);
				} 
				else
				if (GlobalData.POWER_Teleport && LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] != "0-0-0-1" || GlobalData.POWER_Teleport &&  LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] == true)
				{
					// Because && binds tighter than ||, this fires when teleport is armed and the
					// cell is either not "0-0-0-1" or a wall. The tap then does nothing but play a
					// refusal sound, and the power stays armed.
					AudioController.Play("NotGood");
				} else
				
				if (LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] == "0-0-0-1" && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] == false && cantRun == false && pathFound != null)
				{
					// Walks to a free, lit, wall-free cell. Before each step poison ticks; if the
					// next path cell holds a mob, the step becomes an attack on it instead.
					// Monsters move after every step. The loop stops after toMoveNumbers steps or
					// when mobAttakeMe becomes true.
					do
					{
						TestPoison(1);
						// The first three characters of the object string decide whether the next
						// cell holds a monster.
						if (LevelData.dataObjectsLayer[aPathX[count], aPathY[count]].Substring(0,3) == "MOB")
						{
							StartAttack(aPathX[count], aPathY[count]);
						} else {
							movePosition(aPathX[count], aPathY[count]);
							// The smooth finish is applied only on the last step, and only when
							// the path has two steps or more.
							if (moreThanOne && count == toMoveNumbers)
							{
								FinishMovePlayer(smoothMove);	
							}
							TestWater(aPathX[count], aPathY[count], 1);
							ShowDamages();
						}
						count ++;
						
						MoveMonsters();
						
						
						// Returning here also skips WaitForButtonUp at the end of the method.
						if (attackMe) // broke the loop in case of mob attack the player.
						{
							return;	
						}
					} while (count <= toMoveNumbers && mobAttakeMe == false);
					// The path is traced again from the player's new position.
					TracePath();
					
				}
				else
				// PLAYER OVER FIRE
				if (LevelData.dataSpecialTilesLayer[GlobalData.boardX, GlobalData.boardY] == 2 && inFight == false)
				{
					// Without the ice spell, the player walks to the cell before the fire, then
					// steps onto it, catches fire and takes fire damage. With the ice spell armed,
					// the fire on the target is put out without moving.
					if (GlobalData.IceSpell == false)
					{
						// The if guards the whole do-while. Example: toMoveNumbers 3 gives steps 1
						// and 2 in the loop and step 3 onto the fire below; with one step, the
						// loop is skipped and the player steps straight onto the fire.
						if (count < toMoveNumbers)
						do
						{
							TestPoison(1);
							movePosition(aPathX[count], aPathY[count]);
							
							TestWater(aPathX[count], aPathY[count], 1);
							ShowDamages();
							
							MoveMonsters();
							
							count ++;
							
							
							if (attackMe) // broke the loop in case of mob attack the player.
							{
							
								return;	
							}
						} while (count < toMoveNumbers && mobAttakeMe == false);
						
						if (mobAttakeMe == false)
						{					
							TestPoison(1);
							TestFire(0);
							putOnFirePlayer();
							// The last step goes to the tapped cell itself, not to a path entry.
							movePosition(GlobalData.boardX, GlobalData.boardY);

							if (moreThanOne)
							{
								FinishMovePlayer(smoothMove);	
							}
							
							ShowDamages();
							
							
							MoveMonsters();					
						}
						TracePath();
					}else {
						// The burning cell is reset to the "0-0-0-1" object string before its fire
						// is stopped.
						LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] = "0-0-0-1";
						stopFire(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					}
				}
				else
				
				if (indexValues[0] == "MOB" && indexValues[1] == "7" && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && pathFound != null && attackResolved && finishingFight == false)
				{
					
					// If GlobalData.PlayerMoveX/Y equals the first path cell, the fight starts
					// from where the player stands. Otherwise the player walks up to toMoveNumbers
					// - 1 steps first.
					if (GlobalData.PlayerMoveX == aPathX[0] && GlobalData.PlayerMoveY == aPathY[0])
					{
						TestPoison(1);
						ShowDamages();
						attackClicked = true;
						mobInWall = true;
						// The wall under this mob kind is cleared in the tile layer and unmarked
						// in world, and the quad tiles are erased and redrawn around the cell
						// before the attack begins.
						LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] = false;
						world.MarkPosition(new Point3D(GlobalData.boardX, GlobalData.boardY,0),false);
						EraseQuadTiles(GlobalData.boardX, GlobalData.boardY);
						DrawQuadTiles(GlobalData.boardX, GlobalData.boardY);
						StartAttack(GlobalData.boardX, GlobalData.boardY);
					} else {
						do
						{
							TestPoison(1);
							movePosition(aPathX[count], aPathY[count]);
							
							TestWater(aPathX[count], aPathY[count], 1);
							ShowDamages();
							
							MoveMonsters();
							
							count ++;
							
							
							if (attackMe) // broke the loop in case of mob attack the player.
							{
								return;	
							}
						} while (count < toMoveNumbers && mobAttakeMe == false);
						
						// The set-up and attack run only if no monster interrupted the walk.
						if (mobAttakeMe == false)
						{					
							TestPoison(1);
							ShowDamages();
							attackClicked = true;
							mobInWall = true;
							LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] = false;
							world.MarkPosition(new Point3D(GlobalData.boardX, GlobalData.boardY,0),false);
							EraseQuadTiles(GlobalData.boardX, GlobalData.boardY);
							DrawQuadTiles(GlobalData.boardX, GlobalData.boardY);
							StartAttack(GlobalData.boardX, GlobalData.boardY);	
							MoveMonsters();
						}
						TracePath();
					}// endif
				} 
				else
				
				// IS MOB?
				if (indexValues[0] == "MOB" && indexValues[1] != "8" && indexValues[1] != "9" && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && pathFound != null && attackResolved && GlobalData.PowerSpell && finishingFight == false)
				{														
					// With a power armed, a tap on a mob whose kind is neither "8" nor "9" casts
					// the power through GoActivePower without any walking.
					GoActivePower(GlobalData.boardX, GlobalData.boardY);
				}
				else
				
				if (indexValues[0] == "MOB" && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && pathFound != null && attackResolved && finishingFight == false)
				{					
					// The target cell is copied because boardX/boardY are rewritten to the mob's
					// current cell after each step below.
					int storboardX = GlobalData.boardX;
					int storboardY = GlobalData.boardY;
					
					if (cantRun)
					{
						// While locked in a fight, the attack goes to the stored mob location, not
						// to the tapped cell.
						StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);	
						
					} else {
						
						
						
						mobOnHunt = false;
						
						// Finds the monster on the tapped cell. If several match, the last one
						// wins; if none match, numMob keeps its previous value.
						for (int i = 0; i < listMonsters.Count; i++)
						{
							if (listMonsters[i].locX == storboardX && listMonsters[i].locY == storboardY)
							{
								numMob = i;
							}
						}

						if (listMonsters[numMob].mobState == 3){
							mobOnHunt = true;	
						}					
						
						inRange = false;
						// The step count is copied before the walk.
						int tempCount = toMoveNumbers;  // count = number of cases
						
						do
						{
							
							// scan players range
							if (LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] > aPathX.Count - 1)
							{
								// When the class range is longer than the path, the scan covers
								// the rest of the path from the current step.
								for (int i = 0 + count; i <= aPathX.Count - 1; i++)
								{
									if (aPathX[i] == listMonsters[numMob].locX && aPathY[i] == listMonsters[numMob].locY)
									{
										inRange = true;
										posAttX = aPathX[i]; 
										posAttY = aPathY[i];
									}								
								}													
							} else {						
								// Otherwise it scans a window from count to count + range, and
								// checks i < Count to stay inside the path. Example: range 1 at
								// count 1 checks indices 1 and 2.
								for (int i = count; i <= count + LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]; i++)
								{
									if (i < aPathX.Count && aPathX[i] == listMonsters[numMob].locX && aPathY[i] == listMonsters[numMob].locY)
									{
										inRange = true;
										posAttX = aPathX[i];
										posAttY = aPathY[i];	
									}
								}
							}	// end if					
					
							// IN RANGE --> ATTACK
							if ((inRange == true) && (GlobalData.PlayerPosX == aPathX[aPathX.Count - 1] || GlobalData.PlayerPosY == aPathY[aPathX.Count - 1]))
							{	
								// The attack is made only if the mob is in range and the player
								// shares a row or a column with the last path cell.
								attackClicked = true;
							
								// The board target is moved to the cell where the mob was found,
								// and the path is retraced to it, before StartAttack.
								GlobalData.boardX = posAttX;
								GlobalData.boardY = posAttY;
								TracePath();
								inRange = false;
								StartAttack(posAttX, posAttY);
								break;
							} else {
								
							// IF NOT RANGE ===> MOVE
							
								TestPoison(1);
								// Out of range, the player takes one step and the monsters move.
								movePosition(aPathX[count], aPathY[count]);
							
								TestWater(aPathX[count], aPathY[count], 1);
								ShowDamages();
							
								MoveMonsters();

								// The target follows the monster, because MoveMonsters may have
								// moved it during the step.
								GlobalData.boardX = listMonsters[numMob].locX;
								GlobalData.boardY = listMonsters[numMob].locY;

								storboardX = GlobalData.boardX;
								storboardY = GlobalData.boardY;					
								
								count ++;
							
							
								if (attackMe) // broke the loop in case of mob attack the player.
								{
								
									return;	
								}
							
							} // end inRange
						} while (count <= tempCount && mobAttakeMe == false);
					}// end if cantRun =true		
				}
				else
				
				// ITEM
				if (indexValues[0] == "ITEM" && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && cantRun == false && pathFound != null)
				{
					// always destroy trap
					if (GlobalData.WallSpell && indexValues[1] == "8" && (GlobalData.PLAYER_CLASSNUM == 2 || GlobalData.seeTRAPS == true))
					{
						// With the wall spell armed, an item of kind "8" is destroyed from a
						// distance when the class is 2, kind "10" when the class is 1 and kind "9"
						// when the class is 3. Any of the three is destroyed when seeTRAPS is set.
						DestroyItem(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					} else 
				
					if (GlobalData.WallSpell && indexValues[1] == "10" && (GlobalData.PLAYER_CLASSNUM == 1 || GlobalData.seeTRAPS == true))
					{
						DestroyItem(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					} else 
				
					if (GlobalData.WallSpell && indexValues[1] == "9" && (GlobalData.PLAYER_CLASSNUM == 3 || GlobalData.seeTRAPS == true))
					{
						DestroyItem(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					} 
					
					else {
					// otherwise
					
						if (GlobalData.boardX == aPathX[1] && GlobalData.boardY == aPathY[1])
						{
							// If the item is on the first path cell, it is taken without moving;
							// unlike the walking path, MoveMonsters is not called.
							TestPoison(1);
							TestWater(GlobalData.boardX, GlobalData.boardY, 1);
							takeItem(GlobalData.boardX, GlobalData.boardY);
							ShowDamages();
						} else {
							
							// Walks to the cell before the item; the item is taken only if no
							// monster interrupted the walk.
							do
							{
								TestPoison(1);
								movePosition(aPathX[count], aPathY[count]);
							
								TestWater(aPathX[count], aPathY[count], 1);
								ShowDamages();
							
								MoveMonsters();
							
								count ++;
							
							
								if (attackMe) // broke the loop in case of mob attack the player.
								{
								
									return;	
								}
							} while (count < toMoveNumbers && mobAttakeMe == false);
						
							if (mobAttakeMe == false)
							{
								takeItem(GlobalData.boardX, GlobalData.boardY);
								ShowDamages();
							}
							TracePath();
						}
					}	
				}	
				
				else
				
				// IS PLAYER?
				if (indexValues[0] == "PLAYER" && cantRun == false && pathFound != null)
				{
					// Tapping the player's own cell uses up a turn: mob status is checked and
					// monsters move.
					AudioController.Play("Toggle");
					TestMobStatus();
					MoveMonsters();
				}	
				
				else 
				
				// WALL ?
				if (LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] == true && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && cantRun == false && pathFound != null)
				{
					
					// Without the wall spell, a wall on the first path cell is broken from where
					// the player stands.
					if (GlobalData.WallSpell == false && GlobalData.boardX == aPathX[1] && GlobalData.boardY == aPathY[1])
					{
						TestPoison(1);
						TestWater(GlobalData.boardX, GlobalData.boardY, 1);
						destroyWall(GlobalData.boardX, GlobalData.boardY);
						ShowDamages();
					} else 
							
					if (GlobalData.WallSpell == false)
					{
						// For a farther wall, the player walks to the cell before it and breaks
						// the wall only if no monster interrupted the walk.
						do
					{
							movePosition(aPathX[count], aPathY[count]);
							
							TestPoison(1);
							
							TestWater(aPathX[count], aPathY[count], 1);
							
							ShowDamages();
							
							MoveMonsters();
							
							count ++;
							
						} while (count < toMoveNumbers && mobAttakeMe == false);
						
						if (mobAttakeMe == false)
						{
							TestPoison(1);
							TestWater(GlobalData.boardX, GlobalData.boardY, 1);
							destroyWall(GlobalData.boardX, GlobalData.boardY);
							ShowDamages();
							MoveMonsters();
						}
						TracePath();
					} else 
					if (GlobalData.WallSpell)
					{
						// With the wall spell, the wall is broken at any distance without moving.
						destroyWall(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					}
					
				}
				
				// ************************  END OF ACTIONS
			}
			
			
			// The button-up wait is started for every accepted tap that did not return early
			// during a walk.
			StartCoroutine(WaitForButtonUp());
		} 
	} // end of On_SimpleTap.

    /// <summary>
    /// Plays one exchange of a fight on the mob at movex/movey. If the mob still has cells to
    /// cross, it steps one cell closer instead of striking. The player's blow is computed and
    /// applied either way; the mob's blow lands on the player only when it has no cells left to
    /// cross. Damage is base attack minus defence, then scaled by percentage modifiers, then raised
    /// to a minimum floor.
    /// </summary>
    void ResolveAttack(int movex, int movey)
    {

        // The fight's damage modifiers are copied first, so the class and type bonuses added below
        // do not build up across exchanges.
        modifplayer = modif_PlayerDamages;
        modifmob = modif_MobDamages;

        checkPath();

        // mobAdvance is the number of cells left in aMobX after checkPath; zero means the mob is
        // next to the player and can strike.
        mobAdvance = aMobX.Count;

        if ((attackClicked) && (mobAdvance != 0))
        {
            // The mob is moved to aMobX[0] at the depth of that cell, its old cell is reset to the
            // "0-0-0-1" object string, and the mob string is written at the new cell.
            activeMob.transform.position = new Vector3(aMobX[0] * 64, aMobY[0] * 64, GlobalData.calcZ(aMobX[0], aMobY[0]));

            LevelData.dataObjectsLayer[movex, movey] = "0-0-0-1";

            listMonsters[numMob].locX = aMobX[0];
            listMonsters[numMob].locY = aMobY[0];
            // The new cell string is rebuilt from values[1] to values[3], and the sprite is
            // renamed to match the mob_x_y naming.
            LevelData.dataObjectsLayer[aMobX[0], aMobY[0]] = "MOB-" + values[1] + "-" + values[2] + "-" + values[3];
            multiScript2[0].name = "mob_" + aMobX[0] + "_" + aMobY[0];

            // The old MOB_LOC cell is unmarked in world before MOB_LOC moves to the new cell.
            world.MarkPosition((new GameManagerRPG.Point3D(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY, 0)), false);
            GlobalData.MOB_LOCX = aMobX[0];
            GlobalData.MOB_LOCY = aMobY[0];

            // The cell just reached is removed from the front, so the next exchange steps to the
            // following cell.
            aMobX.RemoveAt(0);
            aMobY.RemoveAt(0);
        }
        else
        {

            AnimeHit(player);

            // Mob type 3 is resisted with base defence plus equipment defence only. Against type
            // 4, ResistPoison adds 20% of defence. Example: defence 10 against attack 15 gives 5,
            // or 15 - (10 + 2) = 3 with ResistPoison. The value is computed again below as
            // prePlayerDamages.
            if (GlobalData.MOB_TYPE != 3)
            {
                playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL));
                if ((GlobalData.ResistPoison) && (GlobalData.MOB_TYPE == 4))
                {
                    playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20 / 100));
                }
            }
            else
            {
                playerdamages = GlobalData.MOB_ATTACK_TOTAL - (Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP);
            }


            // Classes outside 0 to 4 add nothing to the mob's modifier.
            switch (GlobalData.PLAYER_CLASSNUM)
            {
                case 0:
                    modifmob += modif_MobVsType[0];
                    break;
                case 1:
                    modifmob += modif_MobVsType[1];
                    break;
                case 2:
                    modifmob += modif_MobVsType[2];
                    break;
                case 3:
                    modifmob += modif_MobVsType[3];
                    break;
                case 4:
                    modifmob += modif_MobVsType[4];
                    break;
            }

            // A type-2 mob next to the player drains life: the drain is MOB_REALLEVEL divided by
            // diviseur. It is added to the player's damage and healed on the mob. Example: level
            // 12 with diviseur 4 gives 3.
            if ((GlobalData.MOB_TYPE == 2) && mobAdvance == 0)
            {

                int leechValue = Mathf.RoundToInt(GlobalData.MOB_REALLEVEL / diviseur);
                playerdamages += leechValue;
                leechdamage = leechValue;

                HealMob(leechValue);
                holderLifeM.SetActive(true);
            }


            // firstDamage is set when a fight opens and cleared at the end of this block, so the
            // on-hit effects of the mob type apply once per fight.
            if (firstDamage)
            {

                // Any poison on the mob is cleared at the first exchange of the fight.
                GlobalData.MobPoisoned = false;

                // Types 5 and 9 weaken the player unless Vaccine is up; the Vaccine is then used
                // up instead of taking the weakness.
                if ((GlobalData.MOB_TYPE == 5) || (GlobalData.MOB_TYPE == 9))
                {

                    if (!GlobalData.POWER_Vaccine)
                    {
                        GlobalData.WEAKNESS_FORCE++;

                        // Each attack bonus point is worth 10% of base plus equipment attack.
                        // Example: base 20 plus equipment 5 with a bonus of -2 gives 25 * -20 /
                        // 100 = -5, so a total of 20.
                        if (GlobalData.ResistWeakness)
                        {
                            GlobalData.PLAYER_ATTACK_BONUS -= 1;
                        }
                        else
                        {
                            GlobalData.PLAYER_ATTACK_BONUS -= 2;
                        }

                        float bonusAttack = ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) * (GlobalData.PLAYER_ATTACK_BONUS * 10f) / 100f);

                        GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP + bonusAttack;

                        UIManagerRPG.Instance.WeaknessMalus();
                        initFace();
                    }
                    else
                    {
                        AudioController.Play("PowerSpell");
                        GlobalData.POWER_Vaccine = false;
                        placeBackMini();
                    }
                }


                // Type 8 sets the player on fire with isOnFire 4. The damage shown is column 1 of
                // DamageFire for the current mini-zone.
                if (GlobalData.MOB_TYPE == 8)
                {
                    animatedFlame.SetActive(true);
                    GlobalData.isOnFire = 4;
                    AudioController.Play("FireOn");
                    firstFireDamages = true;
                    flameOn = true;

                    effectDragonFire.SetActive(true);
                    effectDragonFireTxt.text = "" + LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1];
                    effectDragonFireTxt.Commit();
                }


                // Types 4 and 9 poison the player unless Antidote is up; the Antidote is then used
                // up instead.
                if ((GlobalData.MOB_TYPE == 4) || (GlobalData.MOB_TYPE == 9))
                {

                    if (!GlobalData.POWER_Antidote)
                    {
                        int j;

                        {

                            // Index into DamagePoison: rapportLevel of the mob level, plus 3 per
                            // mini-zone after the first, minus 1. Example: rapportLevel 2 in
                            // mini-zone 2 gives 2 + 3 - 1 = 4.
                            int indicePoison = LevelData.rapportLevel[GlobalData.MOB_LEVEL] + 3 * (GlobalData.DUNGEON_MINIZONE - 1) - 1;

                            j = LevelData.DamagePoison[indicePoison];

                        }
                        // A weaker poison never lowers the stored power. Each poisoning adds a
                        // stack to POISON_FORCE and resets POISON_ROUND to NbRoundPoison.
                        if (j > GlobalData.POISON_POWER)
                        {
                            GlobalData.POISON_POWER = j;
                        }

                        GlobalData.isPoisoned = true;
                        GlobalData.POISON_FORCE++;


                        GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;

                        UIManagerRPG.Instance.PoisonMalus();
                        initFace();
                    }
                    else
                    {
                        AudioController.Play("PowerSpell");
                        GlobalData.POWER_Antidote = false;
                        placeBackMini();
                    }
                }

                firstDamage = false;
            }

        }

        // This first value only decides whether the mob-hit animation plays; the damage actually
        // dealt is recomputed below.
        mobdamages = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) - (GlobalData.MOB_DEFENSE_TOTAL);

        if (mobdamages > 0)
        {
            AnimeHitMob(listMonsters[numMob].mob);
        }

        // Mob types outside 1 to 5 add nothing to the player's modifier.
        switch (GlobalData.MOB_TYPE)
        {
            case 1:
                modifplayer += modif_PlayerVsType[0];
                break;
            case 2:
                modifplayer += modif_PlayerVsType[3];
                break;
            case 3:
                modifplayer += modif_PlayerVsType[1];
                break;
            case 4:
                modifplayer += modif_PlayerVsType[2];
                break;
            case 5:
                modifplayer += modif_PlayerVsType[4];
                break;

        }

        //Empoisonnement

        if ((GlobalData.usePOISON) && (!(GlobalData.MOB_TYPE == 4) && !(GlobalData.MOB_TYPE == 5)))
        {
            // A poison attack poisons the mob unless it is of type 4 or 5.
            GlobalData.MobPoisoned = true;
        }

        //Reflect

        if (GlobalData.ReflectDamages)
        {
            // Reflect returns 20% of the player's incoming damage, rounded, to the mob. Example:
            // 12 incoming gives 2.4, so 2. bouncedamage is then added into preMobDamages.
            if (playerdamages > 0)
            {
                bouncedamage = Mathf.RoundToInt(playerdamages * 20f / 100f);
                mobdamages += bouncedamage;
            }
        }


        //Regen du mob
        if ((GlobalData.MOB_TYPE == 2) && mobAdvance == 0)
        {
            // A type-2 mob next to the player also regains the same drain amount here, and the
            // gain is shown.
            GlobalData.MOB_LIFE += Mathf.RoundToInt(GlobalData.MOB_REALLEVEL / diviseur);
            UIManagerRPG.Instance.ShowMobLife(Mathf.RoundToInt(GlobalData.MOB_REALLEVEL / diviseur));
        }



        // Raw mob damage: rounded player attack, minus mob defence, plus reflect.
        int preMobDamages = Mathf.RoundToInt(GlobalData.PLAYER_ATTACK_TOTAL) - (GlobalData.MOB_DEFENSE_TOTAL) + bouncedamage;

        // Same defence rules as above: 20% extra against type 4 with ResistPoison, and base plus
        // equipment defence against type 3.
        int poisonResist = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL);
        if ((GlobalData.ResistPoison) && (GlobalData.MOB_TYPE == 4))
        {
            poisonResist = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL) + Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE_TOTAL * 20 / 100);
        }
        else if (GlobalData.MOB_TYPE == 3)
        {
            poisonResist = Mathf.RoundToInt(GlobalData.PLAYER_DEFENSE) + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP;
        }
        // Raw player damage includes the drain taken by a type-2 mob.
        int prePlayerDamages = GlobalData.MOB_ATTACK_TOTAL - poisonResist + leechdamage;

        // Each raw value grows by its percentage modifier and is rounded. Example: raw 10 with
        // modifplayer 30 gives 13.
        mobdamages = Mathf.RoundToInt(preMobDamages + (preMobDamages * modifplayer / 100f));
        playerdamages = Mathf.RoundToInt(prePlayerDamages + (prePlayerDamages * modifmob / 100f));

        // A mob parade takes 80 points off the player's modifier, a super parade 100, and the
        // result is applied again to the already scaled damage. Example: 13 with modifplayer 30
        // under a super parade gives 13 + round(-70 * 13 / 100) = 13 - 9 = 4.
        if (modif_MobParade)
        {
            modifplayer -= 80;
        }
        else if (modif_MobSuperParade)
        {
            modifplayer -= 100;
        }

        // With no parade, the modifier is applied a second time. Example: 13 with modifplayer 30
        // gives 13 + round(3.9) = 17.
        mobdamages = mobdamages + Mathf.RoundToInt((modifplayer * mobdamages) / 100f);

        if (modif_PlayerParade)
        {
            modifmob -= 80;
        }
        else if (modif_PlayerSuperParade)
        {
            modifmob -= 100;
        }
        // The same second pass is applied to the player's damage, reduced by 80 or 100 points for
        // a player parade or super parade.
        playerdamages = playerdamages + Mathf.RoundToInt((modifmob * playerdamages) / 100f);




        // Minimum damage floor. A hit never does less than 10% of the attacker's attack, rounded
        // up, and negative damage counts as 0. Example: attack 15 gives a floor of 2. As in
        // UpdateFightDetail, which applies the floor, an attack of 0 or less counts as 10.
        test = Mathf.CeilToInt(((GlobalData.MOB_ATTACK_TOTAL <= 0 ? 10f : GlobalData.MOB_ATTACK_TOTAL) * 10f / 100f));
        // reUpMob records that the floor, not the computed damage, set the damage the player
        // takes.
        int test2 = playerdamages;
        if (playerdamages < 0)
        {
            test2 = 0;
        }

        if (test2 < test)
        {
            playerdamages = test;
            reUpMob = true;
        }

        // Same floor for the player's blow. Example: attack 23 gives ceil(2.3) = 3. reUpPlayer
        // records when the floor was used.
        test = Mathf.CeilToInt(((GlobalData.PLAYER_ATTACK_TOTAL <= 0f ? 10f : GlobalData.PLAYER_ATTACK_TOTAL) * 10f / 100f));
        int test3 = mobdamages;
        if (mobdamages < 0)
        {
            test3 = 0;

        }

        if (test3 < test)
        {
            mobdamages = test;
            reUpPlayer = true;

        }

        // Fight details are drawn with the final modifiers, after both parade reductions.
        UpdateFightDetail(modifplayer, modifmob);

        // The mob takes its damage before any in-fight heal, so a heal can still lift it above
        // zero before the death check below.
        GlobalData.MOB_LIFE -= mobdamages;

        if (modif_healinfightMob)
        {
            // The in-fight heal is 25% of maximum life, capped at the maximum. Example: maximum 40
            // heals 10.
            int healMob = Mathf.RoundToInt(GlobalData.MOB_LIFEMAX * 25f / 100f);
            GlobalData.MOB_LIFE += healMob;
            if (GlobalData.MOB_LIFE > GlobalData.MOB_LIFEMAX)
            {
                GlobalData.MOB_LIFE = Mathf.RoundToInt(GlobalData.MOB_LIFEMAX);
            }
            HealMob(healMob);
            holderLifeM.SetActive(true);
        }



        // The player is struck only when the mob is next to the player. Without first strike, the
        // damage always lands. With first strike, it lands only if the mob survived the player's
        // blow; otherwise playerdamages becomes 0 and the received total is not raised.
        if (mobAdvance == 0)
        {
            if (!GlobalData.FirstStrike && !modif_FirstStrike)
            {

                // The heal is applied after the damage and capped at maximum life, so a lethal
                // blow followed by the heal can leave the player alive.
                GlobalData.PLAYER_LIFE -= playerdamages;

                if (modif_healinfight)
                {
                    int healLife = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 25f / 100f);
                    GlobalData.PLAYER_LIFE += healLife;
                    if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                    {
                        GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                    }
                    UIManagerRPG.Instance.UpdatePlayerStats();
                    AudioController.Play("HealingTile");
                    HealPlayer(healLife);
                    holderLifeP.SetActive(true);
                }

                UIManagerRPG.Instance.ShowPlayerDamages(playerdamages);
                // Life change is negative damage, tagged with the mob type plus one.
                ModifLife(-playerdamages, GlobalData.MOB_TYPE + 1);
                GlobalData.statTotalDamages += mobdamages;
                GlobalData.statTotalReceive += playerdamages;


            }
            else if (GlobalData.MOB_LIFE > 0 && (GlobalData.FirstStrike || modif_FirstStrike))
            {
                //premier coup devant
                GlobalData.PLAYER_LIFE -= playerdamages;

                // Same 25% heal, capped, as without first strike.
                if (modif_healinfight)
                {
                    int healLife = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 25f / 100f);
                    GlobalData.PLAYER_LIFE += healLife;
                    if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                    {
                        GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                    }
                    UIManagerRPG.Instance.UpdatePlayerStats();
                    AudioController.Play("HealingTile");
                    HealPlayer(healLife);
                    holderLifeP.SetActive(true);
                }

                UIManagerRPG.Instance.ShowPlayerDamages(playerdamages);
                ModifLife(-playerdamages, GlobalData.MOB_TYPE + 1);
                GlobalData.statTotalDamages += mobdamages;
                GlobalData.statTotalReceive += playerdamages;

            }

            else
            {

                // The mob died before it could strike: no damage, but the in-fight heal still
                // applies.
                playerdamages = 0;

                if (modif_healinfight)
                {
                    int healLife = Mathf.RoundToInt(GlobalData.PLAYER_LIFEMAX * 25f / 100f);
                    GlobalData.PLAYER_LIFE += healLife;
                    if (GlobalData.PLAYER_LIFE > GlobalData.PLAYER_LIFEMAX)
                    {
                        GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFEMAX;
                    }
                    UIManagerRPG.Instance.UpdatePlayerStats();
                    AudioController.Play("HealingTile");
                    HealPlayer(healLife);
                    holderLifeP.SetActive(true);
                }

                UIManagerRPG.Instance.ShowPlayerDamages(playerdamages);

                GlobalData.statTotalDamages += mobdamages;

            }

            // KillType 1 is recorded when the player's life reaches zero or less.
            if (GlobalData.PLAYER_LIFE <= 0)
            {
                GlobalData.KillType = 1;
            }


        }

        // The damage shown is the final, floored mob damage.
        UIManagerRPG.Instance.ShowMobDamages(mobdamages);

        if (listMonsters[numMob].mobBar != null)
        {
            tk2dSprite spritebar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
            // The bar's y scale is life as a percentage of maximum. Example: 15 of 40 gives 37.5.
            // It is not clamped here, unlike in ResolveIceSpell.
            spritebar.scale = new Vector3(100, (((GlobalData.MOB_LIFE * 1f) / (GlobalData.MOB_LIFEMAX * 1f)) * 100), 100);
        }

        // KillTheMob runs before ModifLifeMob updates the displayed life.
        if (GlobalData.MOB_LIFE <= 0)
        {
            KillTheMob();

        }


        ModifLifeMob(mobdamages);
        toPoison++;


    }

    /// <summary>
    /// Opens the dice bar for the next round. It hides the shadows, refreshes the stats (mob stats
    /// only when the mob is next to the player), picks the portrait collection of the attacked mob
    /// and tweens the four dice to their bar slots. It then sets attackResolved so a new mob tap is
    /// accepted, and clears the damage and modifier fields.
    /// </summary>
    void ShowDiceBar()
    {

        playerShadow1.SetActive(false);
        playerShadow2.SetActive(false);
        mobShadow1.SetActive(false);
        mobShadow2.SetActive(false);

        diceBar.SetActive(true);

        UIManagerRPG.Instance.UpdatePlayerStats();

        if (mobAdvance == 0)
        {
            UIManagerRPG.Instance.UpdateMobStats();
        }

        // Details off hide both spots. With the mob next to the player, both are shown; while the
        // mob still approaches, only the first is shown.
        if (!GlobalData.showFightDetails)
        {
            fightdetailspot.SetActive(false);
            fightdetailspot2.SetActive(false);
        }
        else if ((GlobalData.showFightDetails) && (mobAdvance == 0))
        {
            fightdetailspot.SetActive(true);
            fightdetailspot2.SetActive(true);
        }
        else
        {
            fightdetailspot.SetActive(true);
            fightdetailspot2.SetActive(false);
        }


        // Type 10 always uses the fifth portrait collection; other mobs use the collection of
        // zones 1 to 4, and any other zone leaves the sprite as it was.
        if (GlobalData.MOB_TYPE == 10)
        {
            ChangeSpriteAttackedMob(showmobi5);
        }
        else
        {
            switch (GlobalData.MOB_ZONE)
            {
                case (1):
                    ChangeSpriteAttackedMob(showmobi1);
                    break;
                case (2):
                    ChangeSpriteAttackedMob(showmobi2);
                    break;
                case (3):
                    ChangeSpriteAttackedMob(showmobi3);
                    break;
                case (4):
                    ChangeSpriteAttackedMob(showmobi4);
                    break;

                default:
                    break;
            }
        }



        // Dice 0 to 3 tween over 0.2 seconds to the positions of dice 5 to 8.
        dice[0].transform.positionTo(0.2f, dice[5].transform.position, false);
        dice[1].transform.positionTo(0.2f, dice[6].transform.position, false);
        dice[2].transform.positionTo(0.2f, dice[7].transform.position, false);
        dice[3].transform.positionTo(0.2f, dice[8].transform.position, false);


        attackResolved = true;

        // Damages and modifiers are cleared here, so ResolveAttack starts the next round from the
        // modif_ fields alone.
        playerdamages = 0;
        mobdamages = 0;
        modifplayer = 0;
        modifmob = 0;

        // diceFaceUp[2] holds a 1-based face, so 1 is subtracted to index the mob die's damage
        // table. The stored damage value, minus 1 again, picks the icon.
        icoDamageMob.GetComponent<tk2dSprite>().spriteId = numberShowDamage[GameRPGData.damageDice[GameRPGData.mobDice[mobDiceChosen].dieDamage, diceFaceUp[2] - 1] - 1];
        // The effect icon uses the effect value from diceFaceUp[3] without subtracting 1.
        icoEffectMob.GetComponent<tk2dSprite>().spriteId = numberShowEffect[GameRPGData.effectDice[GameRPGData.mobDice[mobDiceChosen].dieEffect, diceFaceUp[3] - 1]];
    }

    /// <summary>
    /// Casts the frozen blast on the mob at movex/movey. The first hit opens a fight: it locks
    /// movement, stores the cells to restore, colours the mob and shows its bar. Every hit deals
    /// blast damage, updates life and bar, and continues into StartAttack when the fight is locked.
    /// </summary>
    void ResolveIceSpell(int movex, int movey)
    {
        // The spell flag and its marker are cleared first, so a second tap cannot cast again while
        // this one resolves.
        GlobalData.IceSpell = false;
        UIManagerRPG.Instance.iceActivated.SetActive(false);
        CursorParticle.SetActive(false);

        // Finds the target monster; the last match wins, and numMob is left unchanged if none
        // match.
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == movex && listMonsters[i].locY == movey)
            {
                numMob = i;
            }
        }

        // testValues runs before the fight set-up for the tapped cell.
        testValues(movex, movey);

        mobdamages = 0;
        playerdamages = 0;
        modifplayer = 0;
        modifmob = 0;

        UIManagerRPG.Instance.refreshInfo();
        DestroyTagObjects("path");

        if (firstHit)
        {

            // Locks the player in the fight and restarts the exchange count.
            cantRun = true;

            toPoison = 0;

            // Records the player's cell first, then the mob's remaining path cells from last to
            // first, each with its current object string.
            toReplace.Clear();
            toReplaceX.Clear();
            toReplaceY.Clear();

            toReplace.Add(LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY]);
            toReplaceX.Add(GlobalData.PlayerPosX);
            toReplaceY.Add(GlobalData.PlayerPosY);

            if (attackClicked && aMobX.Count != 0)
            {

                for (int i3 = aMobX.Count - 1; i3 >= 0; i3--)
                {
                    toReplace.Add(LevelData.dataObjectsLayer[aMobX[i3], aMobY[i3]]);
                    toReplaceX.Add(aMobX[i3]);
                    toReplaceY.Add(aMobY[i3]);
                }
            }


            // The shadow and child sprite 4 are tinted the same red that marks the mob in a fight.
            ombre.color = new Color(0.85f, 0.07f, 0.07f, 1f);

            int stockMoveX = movex;
            int stockMoveY = movey;

            // activeMob is set only on the first hit; later hits reuse the mob already stored
            // there.
            activeMob = (listMonsters[numMob].mob);

            multiScript2 = activeMob.GetComponentsInChildren<tk2dSprite>();

            // A poison attack tints the mob green, except for types 4 and 5, matching the poison
            // rule of ResolveAttack.
            if (GlobalData.usePOISON && (!(GlobalData.MOB_TYPE == 4) && !(GlobalData.MOB_TYPE == 5)))
            {
                multiScript2[0].color = new Color(0.3f, 1f, 0.3f, 1f);
            }

            multiScript2[4].color = new Color(0.85f, 0.07f, 0.07f, 1f);
            firstHit = false;

            // firstDamage makes the next ResolveAttack apply the mob type's on-hit effects.
            firstDamage = true;

            listMonsters[numMob].mobBar.SetActive(true);


        }

        AudioController.Play("IceSpell");
        AnimeHitMob(activeMob);

        // Any existing object named IceFlame is removed before the new effect is created.
        GameObject thisFlame = GameObject.Find("IceFlame");
        Destroy(thisFlame);

        GlobalData.IceSpell = false;

        // The effect is placed over the mob at depth -4.
        GameObject effectIce = (GameObject)Instantiate(GameData.effectsPrefabs[2], activeMob.transform.position, transform.rotation) as GameObject;
        effectIce.transform.position = new Vector3(activeMob.transform.position.x, activeMob.transform.position.y, -4);
        effectIce.name = "IceSpellEffect";


        // Damage is the blast value for the mini-zone plus spellTaken minus 3, raised by 20% with
        // BonusSpell and halved for type 3. Example: base 10, spellTaken 5 gives 12, then 12 + 2 =
        // 14 with the bonus, and 14 - 7 = 7 against type 3.
        int damageIce = LevelData.DamageFrozeBlast[GlobalData.DUNGEON_MINIZONE - 1] + GlobalData.spellTaken - 3;

        if (GlobalData.BonusSpell)
        {
            damageIce += Mathf.RoundToInt(20f * damageIce / 100f);
        }

        if (GlobalData.MOB_TYPE == 3)
        {
            damageIce -= Mathf.RoundToInt((50f * damageIce) / 100f);
        }



        GlobalData.MOB_LIFE -= damageIce;
        GlobalData.statTotalDamages += damageIce;

        UIManagerRPG.Instance.ShowMobDamages(damageIce);

        // Death is checked before ModifLifeMob and before the bar update, the reverse of the order
        // in ResolveAttack.
        if (GlobalData.MOB_LIFE <= 0)
        {
            KillTheMob();

        }

        ModifLifeMob(damageIce);

        if (listMonsters[numMob].mobBar != null)
        {
            tk2dSprite spritebar = listMonsters[numMob].mobBar.transform.GetComponent<tk2dSprite>();
            // The bar percentage is clamped at 0, so an overkill blast does not flip the bar.
            float val = ((GlobalData.MOB_LIFE * 1f) / (GlobalData.MOB_LIFEMAX * 1f)) * 100;
            if (val < 0)
            {
                val = 0;
            }
            spritebar.scale = new Vector3(100, val, 100);
        }


        // Once the fight is locked, the blast flows straight into the regular attack on the same
        // cell.
        if (cantRun)
        {
            StartAttack(movex, movey);
        }


    }

    /// <summary>
    /// Shield rush. If the mob shares a row or a column with the player and every cell between them
    /// is free, lit and wall-free, the mob is pushed up to three cells away. The player follows one
    /// cell per push. If the mob is not lined up or the way is blocked, only a refusal sound plays
    /// and the power stays armed.
    /// </summary>
    private void ResolveShieldRush(int mobAtX, int mobAtY)
    {
        moreThanOne = false;
        bool flagTemp = false;
        int testCount = 1;

        // Finds the target monster; the last match wins, and numMob is left unchanged if none
        // match.
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == mobAtX && listMonsters[i].locY == mobAtY)
            {
                numMob = i;
            }
        }

        bool frontFree;

        frontFree = false;

        // Mob to the right on the same row. Example: player at x 3 and mob at x 6 checks cells 5
        // and 4. If cells 7 to 9 are free, the mob ends at 9 and the player at 6. A mob right next
        // to the player has no cells between them and counts as free.
        if ((GlobalData.PlayerPosY == listMonsters[numMob].locY) && (GlobalData.PlayerPosX < listMonsters[numMob].locX))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locX - 1; i > GlobalData.PlayerPosX; i--)
            {
                if ((LevelData.dataObjectsLayer[i, GlobalData.PlayerPosY] != "0-0-0-1") || (LevelData.dataDarksLayer[i, GlobalData.PlayerPosY] || (LevelData.dataTilesLayer[i, GlobalData.PlayerPosY])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                // The lock stays on during the pushes and is released once they finish.
                cantRun = true;

                // testCount starts at 1 and the loop ends once it passes 3, so there are at most
                // three pushes. A blocked cell ends the pushing earlier.
                do
                {
                    // Only the object string and wall layer of the destination are checked, not
                    // the darkness layer.
                    if ((LevelData.dataObjectsLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY] == "0-0-0-1") && (!LevelData.dataTilesLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY]))
                    {
                        // The mob string moves to the next cell and the old cell is reset to the
                        // "0-0-0-1" object string. world is marked to match, the sprite moves 64
                        // units and is renamed.
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX + 1, listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1";

                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX + 1, listMonsters[numMob].locY, 0), true);

                        listMonsters[numMob].locX = listMonsters[numMob].locX + 1;
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x + 64, listMonsters[numMob].mob.transform.position.y, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
                        AudioController.Play("MoveMob");
                        listMonsters[numMob].mobAttack = false;
                        // The player steps into the cell the mob just left.
                        movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                        // Each push puts the mob to sleep: its state and round counter are reset
                        // and the sleeping animation plays.
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosY == listMonsters[numMob].locY) && (GlobalData.PlayerPosX > listMonsters[numMob].locX))
        {
            // Same as the first case, with the mob to the left on the same row, pushed toward
            // lower x.
            frontFree = true;

            for (int i = listMonsters[numMob].locX + 1; i < GlobalData.PlayerPosX; i++)
            {
                if ((LevelData.dataObjectsLayer[i, GlobalData.PlayerPosY] != "0-0-0-1") || (LevelData.dataDarksLayer[i, GlobalData.PlayerPosY] || (LevelData.dataTilesLayer[i, GlobalData.PlayerPosY])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;

                do
                {
                    if ((LevelData.dataObjectsLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY] == "0-0-0-1") && (!LevelData.dataTilesLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY]))
                    {
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX - 1, listMonsters[numMob].locY] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1";

                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX - 1, listMonsters[numMob].locY, 0), true);

                        listMonsters[numMob].locX = listMonsters[numMob].locX - 1;
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x - 64, listMonsters[numMob].mob.transform.position.y, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
                        AudioController.Play("MoveMob");
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosX == listMonsters[numMob].locX) && (GlobalData.PlayerPosY < listMonsters[numMob].locY))
        {
            // Same as the first case, with the mob above in the same column, pushed toward higher
            // y.
            frontFree = true;

            for (int i = listMonsters[numMob].locY - 1; i > GlobalData.PlayerPosY; i--)
            {
                if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, i] != "0-0-0-1") || (LevelData.dataDarksLayer[GlobalData.PlayerPosX, i] || (LevelData.dataTilesLayer[GlobalData.PlayerPosX, i])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;

                do
                {
                    if ((LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1] == "0-0-0-1") && (!LevelData.dataTilesLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1]))
                    {
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY + 1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1";

                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY + 1, 0), true);

                        listMonsters[numMob].locY = listMonsters[numMob].locY + 1;
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x, listMonsters[numMob].mob.transform.position.y + 64, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
                        AudioController.Play("MoveMob");
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosX == listMonsters[numMob].locX) && (GlobalData.PlayerPosY > listMonsters[numMob].locY))
        {
            // Same as the first case, with the mob below in the same column, pushed toward lower
            // y.
            frontFree = true;

            for (int i = listMonsters[numMob].locY + 1; i < GlobalData.PlayerPosY; i++)
            {
                if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, i] != "0-0-0-1") || (LevelData.dataDarksLayer[GlobalData.PlayerPosX, i] || (LevelData.dataTilesLayer[GlobalData.PlayerPosX, i])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;

                do
                {
                    if ((LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1] == "0-0-0-1") && (!LevelData.dataTilesLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1]))
                    {
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY - 1] = LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY];
                        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "0-0-0-1";

                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY, 0), false);
                        world.MarkPosition(new Point3D(listMonsters[numMob].locX, listMonsters[numMob].locY - 1, 0), true);

                        listMonsters[numMob].locY = listMonsters[numMob].locY - 1;
                        listMonsters[numMob].mob.transform.position = new Vector3(listMonsters[numMob].mob.transform.position.x, listMonsters[numMob].mob.transform.position.y - 64, listMonsters[numMob].mob.transform.position.z);
                        listMonsters[numMob].mob.name = "mob_" + listMonsters[numMob].locX + "_" + listMonsters[numMob].locY;
                        AudioController.Play("MoveMob");
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        // frontFree stays false when the mob is not lined up or the way is blocked.
        if (!frontFree)
        {
            AudioController.Play("NotGood");
        }
        else
        {
            // On success the lock is released and the power reset. A running fight ends: colours
            // are restored, the mob is left in state 1 with its current life saved, and the dice
            // are removed.
            cantRun = false;
            AudioController.Play("PowerSpell");
            ResetPower();

            if (inFight)
            {
                ColorRarity(activeMob, activeMobRarity);
                activeMob.GetComponent<tk2dSprite>().color = Color.white;

                listMonsters[numMob].mobStatus.SetActive(true);
                anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                anim.Play("Sleeping");

                listMonsters[numMob].mobState = 1;
                listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
                RemoveDice();
            }
        }
    }

    /// <summary>
    /// Tumble, with the same alignment and clear-way test as shield rush. The player moves to the
    /// cell beside the mob on the near side, then steps back away from it up to three cells while
    /// the cells are free. The mob is put to sleep on each step.
    /// </summary>
    private void ResolveTumble(int mobAtX, int mobAtY)
    {
        moreThanOne = false;
        bool flagTemp = false;
        int testCount = 1;

        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == mobAtX && listMonsters[i].locY == mobAtY)
            {
                numMob = i;
            }
        }
        // In a fight the mob's status icon is shown before the move.
        if (inFight)
        {
            listMonsters[numMob].mobStatus.SetActive(true);
        }

        bool frontFree;

        frontFree = false;

        // Mob to the right: the player lands at the mob's x minus 1, then moves toward lower x.
        if ((GlobalData.PlayerPosY == listMonsters[numMob].locY) && (GlobalData.PlayerPosX < listMonsters[numMob].locX))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locX - 1; i > GlobalData.PlayerPosX; i--)
            {
                if ((LevelData.dataObjectsLayer[i, GlobalData.PlayerPosY] != "0-0-0-1") || (LevelData.dataDarksLayer[i, GlobalData.PlayerPosY] || (LevelData.dataTilesLayer[i, GlobalData.PlayerPosY])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                // Movement is locked during the moves and released on success below.
                cantRun = true;
                movePosition(listMonsters[numMob].locX - 1, listMonsters[numMob].locY);
                // At most three retreat steps, as testCount passes 3 after the third.
                do
                {
                    // The retreat checks the cell beside the player's current position.
                    if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1") && (!LevelData.dataTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY]))
                    {
                        movePosition(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
                        listMonsters[numMob].mobAttack = false;
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosY == listMonsters[numMob].locY) && (GlobalData.PlayerPosX > listMonsters[numMob].locX))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locX + 1; i < GlobalData.PlayerPosX; i++)
            {
                if ((LevelData.dataObjectsLayer[i, GlobalData.PlayerPosY] != "0-0-0-1") || (LevelData.dataDarksLayer[i, GlobalData.PlayerPosY] || (LevelData.dataTilesLayer[i, GlobalData.PlayerPosY])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;
                // Mob to the left: the player lands just right of it and retreats toward higher x.
                movePosition(listMonsters[numMob].locX + 1, listMonsters[numMob].locY);
                do
                {
                    if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1") && (!LevelData.dataTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY]))
                    {
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosX == listMonsters[numMob].locX) && (GlobalData.PlayerPosY < listMonsters[numMob].locY))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locY - 1; i > GlobalData.PlayerPosY; i--)
            {
                if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, i] != "0-0-0-1") || (LevelData.dataDarksLayer[GlobalData.PlayerPosX, i] || (LevelData.dataTilesLayer[GlobalData.PlayerPosX, i])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;
                // Mob above: the player lands just below it and retreats toward lower y.
                movePosition(listMonsters[numMob].locX, listMonsters[numMob].locY - 1);
                do
                {
                    if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1") && (!LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1]))
                    {
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        else if ((GlobalData.PlayerPosX == listMonsters[numMob].locX) && (GlobalData.PlayerPosY > listMonsters[numMob].locY))
        {
            frontFree = true;

            for (int i = listMonsters[numMob].locY + 1; i < GlobalData.PlayerPosY; i++)
            {
                if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, i] != "0-0-0-1") || (LevelData.dataDarksLayer[GlobalData.PlayerPosX, i] || (LevelData.dataTilesLayer[GlobalData.PlayerPosX, i])))
                {
                    frontFree = false;
                }
            }
            if (frontFree)
            {
                cantRun = true;
                // Mob below: the player lands just above it and retreats toward higher y.
                movePosition(listMonsters[numMob].locX, listMonsters[numMob].locY + 1);
                do
                {
                    if ((LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1") && (!LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1]))
                    {
                        listMonsters[numMob].mobAttack = false;
                        movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                        listMonsters[numMob].mobState = 0;
                        listMonsters[numMob].mobRound = 0;
                        anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                        anim.Play("Sleeping");
                    }
                    else
                    {
                        flagTemp = true;
                    }
                    testCount = testCount + 1;
                } while (!(flagTemp || (testCount > 3)));
            }
        }
        // Same ending as shield rush: a refusal sound when the move failed, otherwise the lock is
        // released, the power reset and any fight ended.
        if (!frontFree)
        {
            AudioController.Play("NotGood");
        }
        else
        {
            cantRun = false;
            AudioController.Play("PowerSpell");
            ResetPower();

            if (inFight)
            {
                ColorRarity(activeMob, activeMobRarity);
                activeMob.GetComponent<tk2dSprite>().color = Color.white;

                listMonsters[numMob].mobStatus.SetActive(true);
                anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
                anim.Play("Sleeping");

                listMonsters[numMob].mobState = 1;
                listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
                RemoveDice();
            }
        }
    }

    /// <summary>
    /// Changes the mob at mobAtX/mobAtY into a random other type and swaps its body and life-bar
    /// sprites to match. The fight is not ended, unlike most other powers.
    /// </summary>
    private void ResolveReincarnate(int mobAtX, int mobAtY)
    {
        AudioController.Play("Benediction2");
        string sTemp;
        int iRandom;
        string sBoss;
        string sAlt;

        for (int i = 0; i < listMonsters.Count; i++)
        {
            if (listMonsters[i].locX == mobAtX && listMonsters[i].locY == mobAtY)
            {
                numMob = i;
            }
        }

        // Random.Range with int bounds excludes the maximum, so the new type is 0 to 5. The draw
        // repeats until it differs from the current type.
        do
        {
            iRandom = Random.Range(0, 6);
        } while (listMonsters[numMob].mobType == iRandom);

        listMonsters[numMob].mobType = iRandom;

        // The sprite base name is the MobType enum name of the new type.
        sTemp = System.Enum.GetName(typeof(MobType), iRandom);
        testValues(listMonsters[numMob].locX, listMonsters[numMob].locY);
        // Only the type field of the cell string changes; fields 2 and 3 are kept from testValues.
        LevelData.dataObjectsLayer[listMonsters[numMob].locX, listMonsters[numMob].locY] = "MOB-" + iRandom + "-" + values[2] + "-" + values[3];

        // Sprite names are built as an optional "BOSS-" prefix, the type name, the mob rank and an
        // optional "-alt" suffix when VOID is set.
        if (GlobalData.MOB_isBOSS)
        {
            sBoss = "BOSS-";
        }
        else
        {
            sBoss = string.Empty;
        }
        if (GlobalData.VOID)
        {
            sAlt = "-alt";
        }
        else
        {
            sAlt = string.Empty;
        }

        multiScriptLife = listMonsters[numMob].mob.GetComponentsInChildren<tk2dSprite>();

        int spriteId;
        spriteId = listMonsters[numMob].mob.GetComponent<tk2dSprite>().GetSpriteIdByName(sBoss + sTemp + listMonsters[numMob].mobRank + sAlt);

        int lifeId;
        // The life-bar child at index 4 takes the matching "fond3px-" sprite, which has no "-alt"
        // suffix.
        lifeId = multiScriptLife[4].GetSpriteIdByName(sBoss + "fond3px-" + sTemp + listMonsters[numMob].mobRank);
        multiScriptLife[4].spriteId = lifeId;

        listMonsters[numMob].mob.GetComponent<tk2dSprite>().spriteId = spriteId;

        ResetPower();
    }

    /// <summary>
    /// Calms every monster on the eight cells around the player, checked in a fixed order starting
    /// east and going around. Each one found is put to sleep, then the lock is released, the power
    /// reset and any running fight ended.
    /// </summary>
    private void ResolvePeace()
    {
        bool flagTemp = false;
        int numMobTemp = -1;

        // For each neighbour cell the last matching monster in the list wins; numMobTemp -1 with
        // flagTemp false means the cell was empty.
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX + 1) && (listMonsters[i].locY == GlobalData.PlayerPosY))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX + 1) && (listMonsters[i].locY == GlobalData.PlayerPosY + 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX) && (listMonsters[i].locY == GlobalData.PlayerPosY + 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX - 1) && (listMonsters[i].locY == GlobalData.PlayerPosY + 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX - 1) && (listMonsters[i].locY == GlobalData.PlayerPosY))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX - 1) && (listMonsters[i].locY == GlobalData.PlayerPosY - 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX) && (listMonsters[i].locY == GlobalData.PlayerPosY - 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;
        numMobTemp = -1;
        for (int i = 0; i < listMonsters.Count; i++)
        {
            if ((listMonsters[i].locX == GlobalData.PlayerPosX + 1) && (listMonsters[i].locY == GlobalData.PlayerPosY - 1))
            {
                numMobTemp = i;
                flagTemp = true;
            }
        }
        if (flagTemp)
        {
            listMonsters[numMobTemp].mobState = 0;
            listMonsters[numMobTemp].mobRound = 0;
            anim = listMonsters[numMobTemp].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");
        }
        flagTemp = false;

        cantRun = false;
        AudioController.Play("PowerSpell");
        ResetPower();

        // The fight target numMob is calmed the same way as in the other powers, separately from
        // the neighbour scan.
        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);
            activeMob.GetComponent<tk2dSprite>().color = Color.white;

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");

            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
            RemoveDice();
        }
    }

    /// <summary>
    /// Wizard eye. Every dark sprite found in a diamond of radius 2 around the tapped cell gets
    /// sprite 19: the centre row from -2 to +2, the rows one cell up and down with three cells
    /// each, and one cell two rows up and down, 13 cells in all. Missing objects are skipped, and
    /// dataDarksLayer is not changed here.
    /// </summary>
    private void ResolveWizardEye(int ClickAtX, int ClickAtY)
    {
        GameObject dark;
        int iX = ClickAtX;
        int iY = ClickAtY;

        // Dark sprites are found by their "dark_x_y" object names.
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX - 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX - 2;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX + 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX + 2;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX - 1;
        iY = ClickAtY + 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX;
        iY = ClickAtY + 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX + 1;
        iY = ClickAtY + 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX;
        iY = ClickAtY + 2;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX - 1;
        iY = ClickAtY - 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX;
        iY = ClickAtY - 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX + 1;
        iY = ClickAtY - 1;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        iX = ClickAtX;
        iY = ClickAtY - 2;
        dark = GameObject.Find("dark_" + iX + "_" + iY);
        if (dark != null)
        {
            dark.GetComponent<tk2dSprite>().spriteId = 19;
        }

        AudioController.Play("PowerSpell");
        ResetPower();

        // The revealed centre is recorded as "x-y" in GlobalData.wizardEyeLocCampaign.
        GlobalData.wizardEyeLocCampaign.Add("" + ClickAtX + "-" + ClickAtY);
    }

    /// <summary>
    /// Teleports the player to the tapped cell. The player is placed directly, the camera centres,
    /// and a teleport effect and sound play. EndTeleport is invoked after one second. A running
    /// fight ends the same way as with the other escape powers.
    /// </summary>
    private void ResolveTeleport(int clickAtX, int clickAtY)
    {
        player.animation.Play("teleport");
        // The direct move skips walking, so no poison, water or monster step happens on the way.
        moveDirectPosition(clickAtX, clickAtY);
        CenterCamera(clickAtX, clickAtY);
        // Movement stays locked after the jump; it is not released in this method.
        cantRun = true;
        PlaceEffect(10);
        // The path is retraced from the new cell.
        TracePath();

        Invoke("EndTeleport", 1);

        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);
            activeMob.GetComponent<tk2dSprite>().color = Color.white;

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");

            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
            RemoveDice();
        }
        AudioController.Play("Teleport");
        ResetPower();
    }

    /// <summary>
    /// Vanish. Releases the fight lock, ends a running fight and draws the player at half
    /// transparency with an invisible shadow. Unlike most powers, it does not call ResetPower here.
    /// </summary>
    private void ResolveVanish()
    {
        cantRun = false;
        AudioController.Play("PowerSpell");
        initFace();

        if (inFight)
        {
            ColorRarity(activeMob, activeMobRarity);
            activeMob.GetComponent<tk2dSprite>().color = Color.white;

            listMonsters[numMob].mobStatus.SetActive(true);
            anim = listMonsters[numMob].mobStatus.GetComponent<tk2dSpriteAnimator>();
            anim.Play("Sleeping");

            listMonsters[numMob].mobState = 1;
            listMonsters[numMob].mobLife = GlobalData.MOB_LIFE;
            RemoveDice();
        }
        // Same look that Start restores when POWER_Vanish is still set.
        player.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);
        ombre.color = new Color(1f, 1f, 1f, 0f);
    }

	/// <summary>
	/// Puts every monster back at the depth of its tile after the back-to-first-row power brought
	/// them forward.
	/// </summary>
	private void BringBackMobs()
	{
		for (int i = 0; i < listMonsters.Count; i++)
		{
			Vector3 pos = listMonsters[i].mob.transform.position;
			// Only z changes, back to the depth calcZ gives for the monster's stored cell; x and y
			// stay where the sprite is.
			listMonsters[i].mob.transform.position = new Vector3(pos.x, pos.y, GlobalData.calcZ(listMonsters[i].locX, listMonsters[i].locY));
		}
		AudioController.Play("PowerSpell");
		ResetPower();
	}

	/// <summary>
	/// Sets newLayer on obj and then, depth first, on every descendant. A null object stops that
	/// branch.
	/// </summary>
	void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (obj == null)
			return;
		obj.layer = newLayer;
		// Each child goes through the same method, so children of children are reached too.
		foreach (Transform child in obj.transform)
		{
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}
}
