/*
 * Holds the state that the rest of this partial MonoBehaviour works on: grid layers of GameObjects
 * for tiles, floor, objects and dark cells, counts and selections for mobs and items, text fields
 * and panels for five NPCs, and scene references set in the Inspector. Two helpers screen user
 * text: one reports characters outside an allowed set and one deletes five marker characters.
 * Touch input from EasyTouch is bound when the component is enabled and unbound when it is
 * disabled or destroyed. Several flags and panel strings are static, so every instance, and any
 * class reading them, shares one copy.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public partial class EditorManager : MonoBehaviour {

	public GameObject fondcarreau;
	public GameObject fondNoir;
	bool destroyTiles;

	bool placeMobs;
	bool placeObjs;

	int npcX;
	int npcY;


	Dictionary<string, string>	dicoNPC;


	/// <summary>
	/// Static, so one value is shared by every EditorManager and is not reset when a single
	/// instance goes away.
	/// </summary>
	public static bool menuShown;
	public GameObject Holder1;
	public GameObject Holder2;

	public static bool subQuestionAsk;
	/// <summary>
	/// One generator for the whole type, created once. Repeated draws in quick succession therefore
	/// do not start from the same time-based seed, as Random objects created one after another
	/// could.
	/// </summary>
	private static System.Random rand = new System.Random();

	float tomodX;
	float tomodY;

	bool		panActive;
	public tk2dCamera TCAM;
	public tk2dCamera TCAM2;
	int ratioHeight;
	int npcNum;
	public tk2dUITextInput	publishInput;
	public GameObject FACES;
	public GameObject loading;
	public GameObject myLoading;
	public GameObject mainMenuIntro;
	public GameObject mainMenuSave;
	public GameObject publishButton;
	public GameObject[] pencilPos;
	public GameObject[] eraserPos;
	public Text			TEXTOUDEBUG;

	/// <summary>
	/// Five slots, matching the five default NPC names and the five npcNPanel strings.
	/// </summary>
	public GameObject[] PersoFace = new GameObject[5];





	/// <summary>
	/// These static values form one shared record of the panel being edited: a type index, an info
	/// text and one text per NPC slot. Any class can read them without a reference to the instance.
	/// </summary>
	public static bool panelModif = false;
	public static int typeSelected = 0;
	public static string infoPanel = string.Empty;
	public static string npc1Panel = string.Empty;
	public static string npc2Panel = string.Empty;
	public static string npc3Panel = string.Empty;
	public static string npc4Panel = string.Empty;
	public static string npc5Panel = string.Empty;
	public static int detectedLevel = 1;
	/// <summary>
	/// Fallback names, one per NPC slot, in slot order NPC1 to NPC5.
	/// </summary>
	string[] DefaultNPCName = new string[] { "NPC1", "NPC2", "NPC3", "NPC4", "NPC5" };

	int rewardToChoose = 1;

	string answer1NPC1 = string.Empty;
	string answer2NPC1 = string.Empty;
	string answer1NPC2 = string.Empty;
	string answer2NPC2 = string.Empty;
	string answer1NPC3 = string.Empty;
	string answer2NPC3 = string.Empty;
	string answer1NPC4 = string.Empty;
	string answer2NPC4 = string.Empty;
	string answer1NPC5 = string.Empty;
	string answer2NPC5 = string.Empty;

	public GameObject panelInfo;
	public InputField canvasPanel;

	public GameObject panelNPC1;
	public InputField canvasNPC1;
	public GameObject panelNPC2;
	public InputField canvasNPC2;
	public GameObject panelNPC3;
	public InputField canvasNPC3;

	public GameObject panelNPC4;
	public InputField canvasNPC4;
	public GameObject panelNPC5;
	public InputField canvasNPC5;

	public GameObject panelChoiceItemNPC;
	public InputField canvasNPC1Answer1;
	public InputField canvasNPC1Answer2;
	public GameObject panelLocChoice1NPC1;
	public GameObject panelLocChoice2NPC1;
	public GameObject NPC1Choice1;
	public GameObject NPC1Choice2;

	public InputField canvasNPC2Answer1;
	public InputField canvasNPC2Answer2;

	public GameObject panelLocChoice1NPC2;
	public GameObject panelLocChoice2NPC2;
	public GameObject NPC2Choice1;
	public GameObject NPC2Choice2;

	public InputField canvasNPC3Answer1;
	public InputField canvasNPC3Answer2;

	public InputField canvasNPC3Ask1;
	public InputField canvasNPC3Ask2;

	public GameObject panelLocChoice1NPC3;
	public GameObject panelLocChoice2NPC3;
	public GameObject NPC3Choice1;
	public GameObject NPC3Choice2;

	public InputField canvasNPC4Answer1;
	public InputField canvasNPC4Answer2;

	public InputField canvasNPC4Ask1;
	public InputField canvasNPC4Ask2;

	public GameObject panelLocChoice1NPC4;
	public GameObject panelLocChoice2NPC4;
	public GameObject NPC4Choice1;
	public GameObject NPC4Choice2;

	public InputField canvasNPC5Answer1;
	public InputField canvasNPC5Answer2;

	public InputField canvasNPC5Ask1;
	public InputField canvasNPC5Ask2;

	public GameObject panelLocChoice1NPC5;
	public GameObject panelLocChoice2NPC5;
	public GameObject NPC5Choice1;
	public GameObject NPC5Choice2;



	#region position de base 


	#region PUBLISH PANEL
	int npcSelected;


	GameObject positionFloor;
	GameObject positionPaper;
	GameObject positionZone;
	GameObject positionSize;
	GameObject positionMode;


	public GameObject publishPanel;
	public tk2dTextMesh infoPublish;
	public tk2dTextMesh textPublishMapName;
	public tk2dTextMesh textPublishMapDescription;
	public GameObject emptyQuestion;


	bool mainMenuOn;

	int baseLevelSelected = 1;

	public tk2dTextMesh txtStyle;
	public tk2dSprite icoStyle;

	public tk2dUIScrollbar soundSlide;
	public tk2dUIScrollbar musicSlide;


	#endregion



	#endregion

	private int dontGoX;
	private int dontGoY;
	private int dontGoY2;

	int xpReached;

	private int lvlXpReached = 1;
	private int lvlofBoss = 1;
	int realLevelSelected;

	int xtest;
	int ytest;
	int styleto;
	int sizeto;

	int Sizetodo;
	int Typetodo;
	int Zonetodo;
	int Floortodo;
	int Modetodo;
	int zoneto;
	int modeto;
	int floorto;

	GameObject forcewall;
	GameObject hardwall;
	GameObject firewall;
	GameObject watertile;
	GameObject bigforcewall;
	GameObject bighardwall;
	GameObject bigfirewall;
	GameObject bigwatertile;
	/// <summary>
	/// Fixed sizes per option group: two floor, six paper, four zone, three size and two mode
	/// entries. These match numiFloor's first dimension and the lengths of numiWallForcePaper,
	/// numiZone, numiSize and numiMode.
	/// </summary>
	GameObject[] floorPos = new GameObject[2];
	GameObject[] paperPos = new GameObject[6];
	GameObject[] zonePos = new GameObject[4];
	GameObject[] sizePos = new GameObject[3];
	GameObject[] modePos = new GameObject[2];



	float timeLerped;
	Color activeColor;
	float diviseur;
	bool redrawIcon;
	int activeButton;
	GameObject editorM;
	GameObject subButton;
	GameObject myQuestion;

	/// <summary>
	/// One slot per interior cell. Dropping the outer ring removes two columns and two rows, so a
	/// grid of C columns and R rows gives (C-2)*(R-2) entries. The X and Y arrays have the same
	/// length.
	/// </summary>
	int[] availableTilesX = new int[ (GlobalData.COLUMNS - 2) * (GlobalData.ROWS - 2)];
	int[] availableTilesY = new int[(GlobalData.COLUMNS - 2) * (GlobalData.ROWS - 2)];

	public GameObject tile1;
	public GameObject tile2;
	public GameObject tile3;
	public GameObject tile4;

	public GameObject bigtile1;
	public GameObject bigtile2;
	public GameObject bigtile3;
	public GameObject bigtile4;

	int dir = 1;
	int compte = 1;
	GameObject randomOff;
	GameObject limitedOff;
	GameObject randomOffItem;
	GameObject limitedOffItem;

	string secretKey = "YOUR_SECRET_KEY";
	public string publishURL = "http://www.studio.example/paperdungeonsdatabase/publishmap.php?";

	public GameObject mob1;
	public GameObject mob2;
	public GameObject mob3;
	public GameObject mob1Loc;
	public GameObject mob2Loc;
	public GameObject mob3Loc;

	public GameObject but1;
	public GameObject obj1;
	public GameObject obj2;
	public GameObject obj3;
	public GameObject but2;

	GameObject onClick;

	bool questionSize;
	bool questionType;
	bool questionFloor;
	bool questionMode;
	bool questionZone;
	bool questionPencil;
	bool questionEraser;

	GameObject FondPencilSelector;
	GameObject FondEraserSelector;

	GameObject NoRandomShow;
	GameObject NoRandomShowItem;

	int totalMobs;
	int totalObjs;


	int nbrEmptyTiles;

	int totalMobsPlaced;
	int totalObjsPlaced;

	#region CAMERA
	private Vector3 newCamPosition;
	public GameObject camSprite;
	public GameObject camUI;
	#endregion
	float ratioUI = 1f;


	int randomPlace = 1;

	int realdetectedLevel = 1;

	GameObject mobShowLoc;
	GameObject itemShowLoc;

	int panState;
	float xLimit;
	float yLimit;
	float xMod;
	float yMod;

	int mobSelected;
	int objSelected;
	GameObject cursor;

	Vector3 mousePos;
	float posX;
	float posY;
	float mouseX;
	float mouseY;

	int boardX;
	int boardY;

	tk2dSprite[] script;
	tk2dButton[] script2;

	int detectedBoardX;
	int detectedBoardY;

	GameObject detectedObject;


	bool cantClick;
	bool cantHitKey;

	GameObject toMove;
	bool deplaceMode = true;


	#region Tiles
	/// <summary>
	/// The tile, object and dark layers are 36 by 32, while floorLayer is 37 by 33, one extra entry
	/// in each direction. floorLayer is public, so other classes can read and replace its cells.
	/// </summary>
	GameObject[,] tilesLayer = new GameObject[36, 32];
	public  GameObject[,] floorLayer = new GameObject[37, 33];
	GameObject[,] objectsLayer = new GameObject[36, 32];
	GameObject[,] darksLayer = new GameObject[36, 32];
	/// <summary>
	/// 74 by 66 is exactly twice the floor layer's 37 by 33 in each dimension, giving two boolean
	/// cells per floor cell along each axis.
	/// </summary>
	bool[,] testLayer = new bool[74, 66];
	/// <summary>
	/// Lengths follow the type caps below: ten mob colours for maxMobType 10, and thirty object
	/// colours for maxObjType 30, which is also the length of numiObj and objNumToPlace.
	/// </summary>
	Color[] colorMobs = new Color[10];
	Color[] colorObjs = new Color[30];

	int tileToDraw = 1;
	bool createTiles = true;

	float smoothMove = 0.1f;

	float xFactor = 32.0f;

	float xscale = 1.0f;
	#endregion


	#region Mobs / Objs
	int nextNotEmptyMob;
	int nextNotEmptyObj;
	#endregion

	GameObject FondEraser1;
	GameObject FondEraser4;
	GameObject FondPencil1;
	GameObject FondPencil4;
	GameObject FondMob;
	GameObject FondItem;
	GameObject FondPencilSelected;
	GameObject FondPencilDropDown;
	GameObject FondPencilSelectedOff;
	GameObject FondEraserSelected;
	GameObject FondEraserDropDown;
	GameObject FondEraserSelectedOff;

	GameObject EraserPos;
	GameObject PencilPos;
	GameObject Anchor;

	#region layer alpha
	tk2dSpriteCollectionData colorTiles;

	string[] indexValues = new string[3];
	int[] values = new int[4];
	int maxMobType = 10;
	int maxObjType = 30;
	int MobTierSelected = 1;
	/// <summary>
	/// Copied from GlobalData when the instance is created, so later changes to those GlobalData
	/// values do not reach these fields by themselves.
	/// </summary>
	int dungeonTypeSelected = GlobalData.DUNGEON_TYPE;
	int dungeonSizeSelected = GlobalData.DUNGEON_SIZE;
	int maxLevel = 10;
	/// <summary>
	/// Indexed 4 by 3 by 11; the last dimension of 11 matches the lengths of numiRedNumbers and
	/// numiGreenNumbers.
	/// </summary>
	int[,,] numiMob = new int[4, 3, 11];
	int[] mobLevels = new int[6];
	int[] numiObj = new int[30];
	int[] numiType = new int[6];
	int[] numiSize = new int[3];
	int[] numiLocator = new int[2];
	int[] numiRedNumbers = new int[11];
	int[] numiGreenNumbers = new int[11];
	int[,] numiFloor = new int[2, 5];
	int[] numiZone = new int[4];
	int[] numiMode = new int[2];
	/// <summary>
	/// One list of free panel indices for the info panel and one per NPC slot, six lists in all;
	/// each starts empty.
	/// </summary>
	List<int> freePanels = new List<int>();
	List<int> freeNpc1Panels = new List<int>();
	List<int> freeNpc2Panels = new List<int>();
	List<int> freeNpc3Panels = new List<int>();
	List<int> freeNpc4Panels = new List<int>();
	List<int> freeNpc5Panels = new List<int>();
	int[] numiWallForceColor = new int[5];
	int[] numiWallForcePaper = new int[6];
	int[] numiFireWall = new int[2];
	int[] numiWaterTile = new int[2];
	int[] numiHardWallColor = new int[9];
	int[] numiHardWallQuadColor = new int[9];
	int[] numiPencil = new int[4];
	int[] numiEraser = new int[2];
	int[] objNumToPlace = new int[30];


	int[] menuType = new int[6];
	int[] menuSize = new int[3];
	int[] menuFloor = new int[2];
	int[] menuMode = new int[2];
	int[] menuZone = new int[5];
	int[] menuPencil = new int[4];
	int[] menuEraser = new int[2];
	int[] menuMobs = new int[3];
	int[] menuItems = new int[3];

	int typeToMove = 1;
	#endregion

	#region DETECTED
	string detectedCat = "MOB";
	int detectedRandom = 1;
	int detectedType = 1;
	#endregion

	bool limitedItems = true;
	bool randomItems = true;

	/// <summary>
	/// Returns true when any character falls outside the allowed class. Inside the brackets, '-. is
	/// a range from apostrophe to full stop, so ( ) * + , - and . are accepted along with letters,
	/// digits, space and newline. For example, "Cave 2" returns false and "Cave_2" returns true. A
	/// new Regex is built on each call, and a null argument makes IsMatch throw
	/// ArgumentNullException.
	/// </summary>
	public bool IsContainSpecialCharacters(string stringToCheck)
	{
		System.Text.RegularExpressions.Regex regexItem = new System.Text.RegularExpressions.Regex("[^A-Za-z0-9 '-.\n]");
		return regexItem.IsMatch(stringToCheck);
	}

	/// <summary>
	/// Deletes every ~, $, |, @ and # and keeps all other characters in order; for example,
	/// "Old|Tower#2" becomes "OldTower2".
	/// </summary>
	static string Correct(string p) {
		StringBuilder sb = new StringBuilder(p);
		sb.Replace("~", string.Empty);
		sb.Replace("$", string.Empty);
		sb.Replace("|", string.Empty);
		sb.Replace("@", string.Empty);
		sb.Replace("#", string.Empty);
		return sb.ToString();
	}

	#region TOUCH EVENT
	/// <summary>
	/// Adds nine handlers to EasyTouch events reached through the type name. A static event keeps a
	/// reference to this component until the matching removals in UnsubscribeEvent run.
	/// </summary>
	void OnEnable() {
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
	/// Called here and again from OnDestroy. Removing a handler that is not attached does nothing
	/// in C#, so the second call after a disable is harmless.
	/// </summary>
	void OnDisable() {
		UnsubscribeEvent();
	}

	void OnDestroy() {
		UnsubscribeEvent();
	}

	/// <summary>
	/// Removes the same nine handlers that OnEnable adds. Any handler added there must also be
	/// removed here, or it stays attached after the component is disabled.
	/// </summary>
	void UnsubscribeEvent() {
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
	#endregion
}
