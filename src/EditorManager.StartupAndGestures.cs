/*
 * Drives the level editor's setup and touch controls on a shared editor state. Awake runs the
 * start-up path in a fixed order. It writes the dungeon defaults to GlobalData, looks up scene
 * objects by name, loads resources, sizes the per-size tables through InitNumbers, fills the
 * sprite lookup tables, then sets the labels, camera and zoom. The EasyTouch gesture handlers pan
 * the camera in 64-unit steps and zoom it one step per pinch. They coordinate through the
 * panActive, cantClick and cantHitKey flags and GlobalData.questionAsk, which the end handlers
 * clear. The RestoreSubButton and refresh methods redraw the three-slot mob and item pickers from
 * the selected index and the same sprite and colour tables.
 */
using UnityEngine;
using System;
using UnityEngine.UI;




public partial class EditorManager: MonoBehaviour
{
	private void On_TouchStart(Gesture gesture)
	{
		// A three-finger touch recenters the camera on the middle cell using integer division; on
		// the default 16 by 12 grid that is cell (8, 6).
		if(gesture.touchCount == 3)
		{
			CenterCamera(GlobalData.COLUMNS/2,GlobalData.ROWS/2);
		}
	}	
	
	private void On_TouchStart2Fingers(Gesture gesture)
	{
		// Two fingers down means pinch is possible again, and questionAsk is raised until the
		// fingers lift, a swipe ends or a pinch ends.
		EasyTouch.SetEnableTwist(false);
		EasyTouch.SetEnablePinch(true);
		GlobalData.questionAsk = true;
	}
	
	private void On_TouchUp2Fingers(Gesture gesture)
	{
		GlobalData.questionAsk = false;
	}
	
	
	private void On_SwipeStart2Fingers(Gesture gesture)
	{
		// Disabling pinch while panning, together with panActive and cantClick, keeps the pinch
		// handlers from zooming during the same two-finger gesture.
		EasyTouch.SetEnablePinch(false);
		panActive = true;
		cantClick = true;
		GlobalData.questionAsk = true;
	}
	
	private void On_Swipe2Fingers(Gesture gesture)
	{
		// Quand nous bougeons sur l'écran tactile, la caméra de se déplace pas
		// mai est déplacée de 64px à chaque direction detectée !
		
		float l_BasePosX =GlobalData.BasePosX;
		// The stored base position, not the camera, is what moves; every swipe event shifts it by
		// one step and the camera is then sent there at the fixed depth of -500.
		float l_BasePosY =GlobalData.BasePosY;
		
		// One step is 64 units per event regardless of gesture.deltaPosition, so a swipe that
		// fires several events moves several steps.
		xFactor = 64.0f;
		
		TEXTOUDEBUG.text = "PAN "+gesture.swipe.ToString()+" / "+gesture.deltaPosition+" / "+cantHitKey;
		
		// This sound plays on every swipe event, even when cantHitKey blocks the move below.
		AudioController.Play("Slide");
		// Movement is skipped while cantHitKey is set; On_SwipeEnd2Fingers and On_PinchEnd reset
		// it to false.
		if(!cantHitKey)
		{
			// Directions are matched by the enum's name as a string. A right swipe lowers X, so
			// with BasePosX at 512 the new target X is 448. Left raises X, Up lowers Y and Down
			// raises Y.
			if (gesture.swipe.ToString() == "Right")
			{
				GlobalData.BasePosX = l_BasePosX - xFactor;
				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
				MoveToPosition2(newCamPosition, smoothMove);
				AudioController.Play("Slide");
			}
			else if (gesture.swipe.ToString() == "Left")
			{
				GlobalData.BasePosX = l_BasePosX + xFactor;
				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
				MoveToPosition2(newCamPosition, smoothMove);
			}
			else if (gesture.swipe.ToString() == "Up")
			{
				GlobalData.BasePosY = l_BasePosY - xFactor;
				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
				MoveToPosition2(newCamPosition, smoothMove);
			}
			else if (gesture.swipe.ToString() == "Down")
			{
				GlobalData.BasePosY = l_BasePosY + xFactor;
				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);				
				MoveToPosition2(newCamPosition, smoothMove);
			}
		}
	}
	
	private void On_SwipeEnd2Fingers(Gesture gesture)
	{
		// Clearing every gesture flag here is what lets taps, pinches and key-driven moves work
		// again after a pan.
		cantClick = false;
		EasyTouch.SetEnablePinch(true);
		panActive = false;
		GlobalData.questionAsk = false;
		cantHitKey = false;
	}
	
	private void On_PinchIn(Gesture gesture)
	{		
		// Pinch steps smaller than 5 are ignored, which filters small jitter between two fingers.
		if (gesture.deltaPinch > 5f)
		{
			// cantClick is set on the first qualifying event, so one pinch gesture zooms at most
			// one step until On_PinchEnd clears the flag; pinching in zooms out.
			if(!cantClick && !panActive)
			{
				cantClick = true;
			    ZoomOut();
			}
		}
	}
	
	private void On_PinchOut(Gesture gesture)
	{
		if (gesture.deltaPinch > 5f)
		{
			// Same one-step rule as On_PinchIn; pinching out zooms in.
			if(!cantClick && !panActive)
			{
				cantClick = true;
				ZoomIn();
			}
		}
	}
	
	private void On_PinchEnd(Gesture gesture)
	{
		// Resets the same flags as a swipe end, so whichever two-finger gesture finishes last
		// leaves the editor clickable.
		cantClick = false;
		panActive = false;
		GlobalData.questionAsk = false;
		cantHitKey = false;
	}
	
	
	


	
	/// <summary>
	/// Start-up order matters. Defaults go into GlobalData first, then scene objects are found,
	/// then resources are loaded and the tiles, objects and tables are built. The label sprites and
	/// camera are set last because they read the values set earlier.
	/// </summary>
	public void Awake()
	{		
		subQuestionAsk = false;
		menuShown = false;
		
		float baseHeight = TCAM.nativeResolutionHeight;
		// Scales 384 by the aspect ratio; on a 1024x768 screen baseWidth is 384/1024*768 = 288 and
		// baseWidth2 is 384/768*1024 = 512.
		float baseWidth = 384.0f/Screen.width*Screen.height;
		
		float baseWidth2 = 384.0f/Screen.height*Screen.width;
		panActive = false;
		
		// With the 1024x768 example this gives ratioHeight = 288 and newBaseI = 512.
		ratioHeight = Mathf.CeilToInt((float)baseWidth / 64 * 64);
		int newBaseI = Mathf.CeilToInt((float)baseWidth2 / 64 * 64);
		
		// A 198 by 60 region on a 640x480 reference is scaled to the real screen. On 1280x960,
		// pointX is 396 and pointY is 120, so dontGoX = 884 and dontGoY = 840.
		float pointX = ((Screen.width / 640.0f)*198.0f);  
		float pointY = ((Screen.height / 480.0f)*60.0f);  

		dontGoX = Screen.width - Mathf.RoundToInt(pointX);
		dontGoY = Screen.height - Mathf.RoundToInt(pointY);	
		
		dontGoY2 = 62;

		//DUNGEON
		GlobalData.DUNGEON_CREATOR = GlobalData.PLAYER_NAME;;
		GlobalData.DRAGON = 0;
		mainMenuOn = false;
		
		GlobalData.GameMode = "EDITOR";
		
		GlobalData.GameState = "EDITOR";
		
		GlobalData.DUNGEON_NAME = "TEST";
		
		GlobalData.DUNGEON_COMMENT = "TEST LEVEL";
		
		activeColor = new Color(0.0f, 1.0f , 0, 1.0f);
        
		GlobalData.DUNGEON_SIZE = 1;
		GlobalData.DUNGEON_MODE = 2;
		GlobalData.MAP_TYPE = 1;
		GlobalData.DUNGEON_ALTFLOOR = "a";
		GlobalData.DUNGEON_ZONE = 1;
		GlobalData.DUNGEON_TYPE = 1;
		GlobalData.DUNGEON_MINIZONE = 1;
		GlobalData.ZONEREF = 1;
		GlobalData.DUNGEON_STARTLEVEL = 1;
		GlobalData.DUNGEON_BASEZONE = 1;
		
		timeLerped = 0.0f;		
		
		// Turns the level picked within a zone into an overall level, 20 per zone: zone 1 keeps
		// baseLevelSelected unchanged, zone 2 with level 3 gives 23.
		realLevelSelected = baseLevelSelected + (GlobalData.DUNGEON_ZONE - 1) * 20;
			
		LevelData.InitMobsData();


		float horizontalOffset = -((Mathf.RoundToInt((Screen.width-1366)/64.0f)) * 64 + 128);
		float verticalOffset = -((Mathf.RoundToInt((Screen.height-768)/64.0f)) * 64 + 128);
		
		// GameObject.Find returns only active objects, so every panel looked up here must be
		// active when the scene loads.
		FondEraser1 = GameObject.Find("FONDEraser1");
	    FondEraser4 = GameObject.Find("FONDEraser4");
	    FondPencil1 = GameObject.Find("FONDPencil1");
	    FondPencil4 = GameObject.Find("FONDPencil4");
	    mobShowLoc = GameObject.Find("PlaceMobInfo");
		itemShowLoc = GameObject.Find("PlaceItemInfo");
		randomOff = GameObject.Find("RandomOff");
		randomOffItem = GameObject.Find("RandomOffItem");
		limitedOff = GameObject.Find("LimitedOff");
		limitedOffItem = GameObject.Find("LimitedOffItem");
		NoRandomShow = GameObject.Find("NoRandomShow");
		NoRandomShowItem = GameObject.Find("NoRandomShowItem");
		onClick = GameObject.Find("OnClick");
		
		
		
	    // Returning from a test run, or a forced re-init, needs the icons redrawn.
	    if(GlobalData.ReloadTested == true || GlobalData.reInitEditor == true)
		{
			redrawIcon = true;
		}
		FondMob = GameObject.Find("FONDMob");
		FondItem = GameObject.Find("FONDItem");
		FondPencilSelected = GameObject.Find("FondPencilSelected");
        FondPencilSelectedOff = GameObject.Find("FondPencilSelectedOff");
		FondPencilDropDown = GameObject.Find("FondPencilDropDown");
		
		FondEraserSelected = GameObject.Find("FondEraserSelected");
        FondEraserSelectedOff = GameObject.Find("FondEraserSelectedOff");
		FondEraserDropDown = GameObject.Find("FondEraserDropDown");
		
		EraserPos = GameObject.Find("EraserPosition");
		PencilPos = GameObject.Find("PencilPosition");
		Anchor = GameObject.Find("AnchorUR");
		FondPencilSelector = GameObject.Find("FondPencilSelector");
		FondEraserSelector = GameObject.Find("FondEraserSelector");
	    // After these panels are hidden, a later GameObject.Find by name will not return them, so
	    // the references stored above are the way to reach them.
	    FondEraser1.SetActive(false);
        FondEraser4.SetActive(false);
        FondPencil4.SetActive(false);
        FondMob.SetActive(false);
		FondItem.SetActive(false);
		FondPencilDropDown.SetActive(false);
		FondEraserDropDown.SetActive(false);
        FondPencilSelectedOff.SetActive(false);
		FondEraserSelected.SetActive(false);
		
		GlobalData.questionAsk = false;
		GlobalData.moveState = false;
		
		GlobalData.PlayerPosX = 1;
		GlobalData.PlayerPosY = 1;
		// The 16 by 12 grid matches DUNGEON_SIZE 1, which InitNumbers sets again from the size.
		GlobalData.COLUMNS = 16;
		GlobalData.ROWS = 12;
		GlobalData.DUNGEON_TYPE = 1;
		GlobalData.DUNGEON_SIZE = 1;
		

		AudioController.PlayMusic("MusicIntro");
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		
        // Resources and data layers must be loaded before InitTiles and InitObjects build the grid
        // from them.
        EditorData.LoadResources();
		LevelData.LoadLevelResources();
		LevelData.LoadResources();
		LevelData.InitDataLayers();
		InitTiles();		
		InitObjects();
		activeButton = 1;
		cursor = GameObject.Find("Selector");
		editorM = GameObject.Find("EDITORMANAGER");
		InitFondDraw();
		// InitNumbers reallocates colorMobs and colorObjs, so it has to run before the loops below
		// that fill those arrays with white.
		InitNumbers();
		
		// Ten text slots each for the panel and the three NPC dialogues.
		GlobalData.panelContent = new string[10];
		GlobalData.npc1Content = new string[10];
		GlobalData.npc2Content = new string[10];
		GlobalData.npc3Content = new string[10];
		
		


		//TIEN INITIALISATION OBJETS !! TRES IMPORTANT

		numiObj[0] = 13;//key
		numiObj[1] = 3;//gold
		numiObj[2] = 0;//flask
		numiObj[3] = 7;//pea
		numiObj[4] = 11;//beer
		numiObj[5] = 5;//gem
		numiObj[6] = 2;//meat
		numiObj[7] = 1;//fruit
		numiObj[8] = 9;//ruby
		numiObj[9] = 16;//sword
		numiObj[10] = 17;//shield
		numiObj[11] = 12;//vodka
		numiObj[12] = 10;//tomato
		numiObj[13] = 4;//cake
		numiObj[14] = 21;//chest
		numiObj[15] = 19;//arena
		numiObj[16] = 20;//dragon
		numiObj[17] = 14;//cocktail
		numiObj[18] = 23;//hero
		numiObj[19] = 22;//hero
		numiObj[20] = 15;//chalice
		numiObj[21] = 18;//dlcfree
		numiObj[22] = 8;//pizza
		numiObj[23] = 6;//potion
		numiObj[24] = 25;//ticket1
		numiObj[25] = 24;//ticket2
		numiObj[26] = 26;//altar1
		numiObj[27] = 27;//altar
		numiObj[28] = 28;//exit
		numiObj[29] = 29;//enter
		
		

		
		// Two eleven-entry sprite id tables for red and green numbers.
		numiRedNumbers[0] = 23;
		numiRedNumbers[1] = 43;
		numiRedNumbers[2] = 29;
		numiRedNumbers[3] = 18;
		numiRedNumbers[4] = 4;
		numiRedNumbers[5] = 8;
		numiRedNumbers[6] = 28;
		numiRedNumbers[7] = 32;
		numiRedNumbers[8] = 9;
		numiRedNumbers[9] = 1;
		numiRedNumbers[10] = 52;
		
		numiGreenNumbers[0] = 38;
		numiGreenNumbers[1] = 16;
		numiGreenNumbers[2] = 6;
		numiGreenNumbers[3] = 27;
		numiGreenNumbers[4] = 39;
		numiGreenNumbers[5] = 20;
		numiGreenNumbers[6] = 0;
		numiGreenNumbers[7] = 49;
		numiGreenNumbers[8] = 7;
		numiGreenNumbers[9] = 21;
		numiGreenNumbers[10] = 52;


		
		//Dungeon type (label, values)
		
		numiType[0] = 95;
		numiType[1] = 58;
		numiType[2] = 102;
		numiType[3] = 103;
		numiType[4] = 59;
		numiType[5] = 60;
		
		//Dungeon size (label, values)
		
		numiSize[0] = 42;
		numiSize[1] = 40;
		numiSize[2] = 41;
		
		//Dungeon mode (label, values)
		
		numiMode[0] = 68;
		numiMode[1] = 69;
		
		//Dungeon zone (label, values)
		
		numiZone[0] = 74; //"-"
		numiZone[1] = 73;	//"+"
		numiZone[2] = 76; //"GATE"
		numiZone[3] = 75; //"BASE"

		//Dungeon act (Vertical) (values, values)
		
		//[xxx x][0 = keyboard, 1 = bonus]		
		numiFloor[0,0] = 86;
		// numiFloor is [row, zone - 1]; Awake later reads row 0 for the Floor label.
		numiFloor[1,0] = 80;

		//[xxx x][x = level number]		
		numiFloor[0,1] = 96;
		numiFloor[1,1] = 75;
		
		//[xxx x][x = level number]		
		numiFloor[0,2] = 81;
		numiFloor[1,2] = 122;

		//[xxx x][x = level number]		
		numiFloor[0,3] = 133;
		numiFloor[1,3] = 85;
		
		//[xxx x][x = level number]		
		numiFloor[0,4] = 121;
		numiFloor[1,4] = 121;
		
		//drawing
		numiPencil[0] = 0;
		// Sprite ids for the pencil and eraser picker entries.
		numiPencil[1] = 2;
		numiPencil[2] = 4; //4 excratrement
		numiPencil[3] = 5; //5 witch
		
		//eraser
		numiEraser[0] = 1;
		numiEraser[1] = 3;
		
		//loc
		numiLocator[0] = 15;
		numiLocator[1] = 99;
		
		//catalog [zone][lev][mobtype]
		
		//Orc
		numiMob[0,0,0] = 5;
		// numiMob is [zone - 1, level, mob type] with 4 zones, 3 levels and 11 types.
		// RestoreSubButtonMobs reads it with DUNGEON_ZONE - 1 and the level derived from
		// LevelData.rapportLevel.
		numiMob[0,1,0] = 4;
		numiMob[0,2,0] = 1;
		

		//Mouse
		numiMob[0,0,1] = 65;
		numiMob[0,1,1] = 45;
		numiMob[0,2,1] = 59;		
		
		//Fish
		numiMob[0,0,2] = 15;
		numiMob[0,1,2] = 25;
		numiMob[0,2,2] = 43;
		
		//Beetle
		numiMob[0,0,3] = 14;
		numiMob[0,1,3] = 30;
		numiMob[0,2,3] = 50;
		
		//Snake
		numiMob[0,0,4] = 31;
		numiMob[0,1,4] = 36;
		numiMob[0,2,4] = 6;
		
		//Zombie
		numiMob[0,0,5] = 35;
		numiMob[0,1,5] = 21;
		numiMob[0,2,5] = 39;
		
		//Sword
		numiMob[0,0,6] = 18;
		numiMob[0,1,6] = 18;
		numiMob[0,2,6] = 18;
		
		//Shield
		numiMob[0,0,7] = 19;
		numiMob[0,1,7] = 19;
		numiMob[0,2,7] = 19;
		
		//Skeletons
		numiMob[0,0,8] = 46;
		numiMob[0,1,8] = 46;
		numiMob[0,2,8] = 46;

		//Skeleton bones
		numiMob[0,0,9] = 62;
		numiMob[0,1,9] = 62;
		numiMob[0,2,9] = 62;
		
		//Skeleton Bones ready
		numiMob[0,0,10] = 62;
		numiMob[0,1,10] = 62;
		numiMob[0,2,10] = 62;
		
		
		
		
		
		//Zone 2 : -------------------------------------------------------
		
		//Goblin
		numiMob[1,0,0] = 0;
		numiMob[1,1,0] = 3;
		numiMob[1,2,0] = 5;
		
		//Rogue
		numiMob[1,0,1] = 25;
		numiMob[1,1,1] = 20;
		numiMob[1,2,1] = 29;
		
		//BlueBag
		numiMob[1,0,2] = 41;
		numiMob[1,1,2] = 15;
		numiMob[1,2,2] = 10;
		
		//OrcMage
		numiMob[1,0,3] = 38;
		numiMob[1,1,3] = 50;
		numiMob[1,2,3] = 11;
		
		//Spider
		numiMob[1,0,4] = 28;
		numiMob[1,1,4] = 56;
		numiMob[1,2,4] = 58;
		
		//Rat
		numiMob[1,0,5] = 21;
		numiMob[1,1,5] = 19;
		numiMob[1,2,5] = 33;
		
		//ArmorPanels
		numiMob[1,0,6] = 54;
		numiMob[1,1,6] = 54;
		numiMob[1,2,6] = 54;
		
		//Chain
		numiMob[1,0,7] = 49;
		numiMob[1,1,7] = 49;
		numiMob[1,2,7] = 49;
		
		//Robot
		numiMob[1,0,8] = 62;
		numiMob[1,1,8] = 62;
		numiMob[1,2,8] = 62;
		
		//Robot
		numiMob[1,0,9] = 64;
		numiMob[1,1,9] = 64;
		numiMob[1,2,9] = 64;
		
		//Robot
		numiMob[1,0,10] = 64;
		numiMob[1,1,10] = 64;
		numiMob[1,2,10] = 64;
		
		
		
		//Zone 3 : -------------------------------------------------------
		
		//Ghost
		numiMob[2,0,0] = 2;
		numiMob[2,1,0] = 5;
		numiMob[2,2,0] = 4;
		
		//HellRat
		numiMob[2,0,1] = 9;
		numiMob[2,1,1] = 14;
		numiMob[2,2,1] = 56;
		
		//Lizard
		numiMob[2,0,2] = 34;
		numiMob[2,1,2] = 13;
		numiMob[2,2,2] = 36;
		
		//VampireBat
		numiMob[2,0,3] = 40;
		numiMob[2,1,3] = 12;
		numiMob[2,2,3] = 44;
		
		//Mole
		numiMob[2,0,4] = 18;
		numiMob[2,1,4] = 8;
		numiMob[2,2,4] = 20;
		

		//LadyBug
		numiMob[2,0,5] = 46;
		numiMob[2,1,5] = 51;
		numiMob[2,2,5] = 29;

		
		//Guard
		numiMob[2,0,6] = 27;
		numiMob[2,1,6] = 27;
		numiMob[2,2,6] = 27;
		
		//SpikedShield
		numiMob[2,0,7] = 54;
		numiMob[2,1,7] = 54;
		numiMob[2,2,7] = 54;
		
		//TroubleMaker
		numiMob[2,0,8] = 61;
		numiMob[2,1,8] = 61;
		numiMob[2,2,8] = 61;
		
		//TroubleMaker
		numiMob[2,0,9] = 65;
		numiMob[2,1,9] = 65;
		numiMob[2,2,9] = 65;
		
		//TroubleMaker
		numiMob[2,0,10] = 65;
		numiMob[2,1,10] = 65;
		numiMob[2,2,10] = 65;


		//LAST ZONE !!!!
		
		//Dragon
		numiMob[3,0,0] = 5;
		numiMob[3,1,0] = 6;
		numiMob[3,2,0] = 3;
		
		//Bunny
		numiMob[3,0,1] = 26;
		numiMob[3,1,1] = 58;
		numiMob[3,2,1] = 36;
		
		//Bat
		numiMob[3,0,2] = 43;
		numiMob[3,1,2] = 10;
		numiMob[3,2,2] = 18;
		
		//Raven
		numiMob[3,0,3] = 57;
		numiMob[3,1,3] = 40;
		numiMob[3,2,3] = 39;
		
		//Eagle
		numiMob[3,0,4] = 41;
		numiMob[3,1,4] = 15;
		numiMob[3,2,4] = 27;
		
		//Mega Worm
		numiMob[3,0,5] = 14;
		numiMob[3,1,5] = 38;
		numiMob[3,2,5] = 11;
		
		//Chalice
		numiMob[3,0,6] = 52;
		numiMob[3,1,6] = 52;
		numiMob[3,2,6] = 52;
		
		//ChocolateBox
		numiMob[3,0,7] = 31;
		numiMob[3,1,7] = 31;
		numiMob[3,2,7] = 31;
		
		//Egg
		numiMob[3,0,8] = 2;
		numiMob[3,1,8] = 2;
		numiMob[3,2,8] = 2;
		
		
		//Egg
		numiMob[3,0,9] = 65;
		numiMob[3,1,9] = 65;
		numiMob[3,2,9] = 65;
		
		//Egg
		numiMob[3,0,10] = 65;
		numiMob[3,1,10] = 65;
		numiMob[3,2,10] = 65;
		


		
		// In limited mode each picker slot is tinted with its colour from these arrays; white is
		// the starting tint. Only the first 10 mob entries and 30 object entries are filled.
		int i = 0;
		
		//Record of each mob during level for limited mode
		for(i=0;i<10;i++)
		{
			colorMobs[i] = Color.white;
		}
		
		//Record of each object during level for limited mode		
		for(i=0;i<30;i++)
		{
			colorObjs[i] = Color.white;
		}

		//Remove cursor from the game
		Screen.showCursor = false;
		
		
		//First menu click
		menuType[0] = 1;
		// Each menu array lists the value that each entry of that menu selects. The mode menu is
		// reversed, so its first entry selects mode 2.
		menuType[1] = 2;
		menuType[2] = 3;
		menuType[3] = 4;
		menuType[4] = 5;
		menuType[5] = 6;
		
		//Second menu click
		menuSize[0] = 1;
		menuSize[1] = 2;
		menuSize[2] = 3;
		
		//Third menu click
		menuFloor[0] = 1;
		menuFloor[1] = 2;
		
		//Fourth menu click
		menuMode[0] = 2;
		menuMode[1] = 1;
		
		//Fifth menu click
		menuZone[0] = 1;
		menuZone[1] = 2;
		menuZone[2] = 3;
		menuZone[3] = 4;
		menuZone[4] = 5;
		
		menuPencil[0] = 1;
		menuPencil[1] = 2;
		menuPencil[2] = 3;
		menuPencil[3] = 4;
		
		menuEraser[0] = 1;
		menuEraser[1] = 2;
		
		menuMobs[0] = 6;
		menuMobs[1] = 1;
		menuMobs[2] = 2;
		
		menuItems[0] = 6;
		menuItems[1] = 1;
		menuItems[2] = 2;
		

		GameObject labelType = GameObject.Find("Type");
		
		// The dungeon settings are 1-based while the tables are 0-based, so type 1 selects
		// numiType[0], which is 95.
		labelType.GetComponent<tk2dSprite>().spriteId = numiType[GlobalData.DUNGEON_TYPE - 1];
		
		GameObject labelSize = GameObject.Find("Size");
		
		labelSize.GetComponent<tk2dSprite>().spriteId = numiSize[GlobalData.DUNGEON_SIZE - 1];
		
		GameObject labelFloor = GameObject.Find("Floor");
		
		labelFloor.GetComponent<tk2dSprite>().spriteId = numiFloor[0,GlobalData.DUNGEON_ZONE - 1];
		
		GameObject labelMode = GameObject.Find("Mode");
		
		labelMode.GetComponent<tk2dSprite>().spriteId = numiMode[GlobalData.DUNGEON_MODE - 1];
		

		// Centering needs COLUMNS and ROWS already set, so it comes after InitNumbers.
		CenterCamera(GlobalData.COLUMNS/2,GlobalData.ROWS/2);
		
		InitFondDraw();
		detectLocation();
		
		// Starts at ratio 48 and zoom factor 0.75, recorded as zoomState 1.
		ChangeRatio(48.0f);
		TCAM.ZoomFactor = 0.75f;
		GlobalData.zoomState = 1;

		// The first-visit help runs once. The flag is cleared and then saved to PlayerPrefs so it
		// stays off in later sessions.
		if(GlobalData.firstTimeHelp[0] == true)
		{
			GlobalData.firstTimeHelp[0] = false;
		    Help();
			SaveLevel.SavePlayerPrefs();
		}		
		
	}
	
		
	private void InitNumbers()
	{
		// diviseur is 2 only when GlobalData.VOID is false and the mode is not 1, otherwise 1.
		diviseur = 1;
		
		if(!GlobalData.VOID && GlobalData.DUNGEON_MODE != 1)
		{
			diviseur = 2;
		}
				
		// Each size sets the grid, the number of levels (maxLevel), the mobs to place per level
		// and the count of each object to place. A DUNGEON_SIZE outside 1 to 3 matches no branch
		// and leaves the previous arrays and maxLevel in place.
		if(GlobalData.DUNGEON_SIZE == 1)
		{		
			GlobalData.ROWS = 12;
			GlobalData.COLUMNS = 16;
			// Eight levels, but only the first six get values; entries 6 and 7 stay 0.
			mobLevels = new int[8];
			
			colorMobs = new Color[10];
			colorObjs = new Color[30];
			
			maxLevel = 8;
			mobLevels[0] = 3;
			mobLevels[1] = 3;
			mobLevels[2] = 3;
			mobLevels[3] = 2;
			mobLevels[4] = 1;
			mobLevels[5] = 1;
			
			
			
			objNumToPlace[0] = 3;
			objNumToPlace[1] = 1;
			objNumToPlace[2] = 1;
			objNumToPlace[3] = 1;
			objNumToPlace[4] = 1;
			objNumToPlace[5] = 1;
			objNumToPlace[6] = 1;
			objNumToPlace[7] = 1;
			objNumToPlace[8] = 1;
			objNumToPlace[9] = 1;
			objNumToPlace[10] = 1;
			objNumToPlace[11] = 1;
			objNumToPlace[12] = 1;
			objNumToPlace[13] = 1;
			objNumToPlace[14] = 1;
			objNumToPlace[15] = 1;
			objNumToPlace[16] = 1;
			objNumToPlace[17] = 1;
			objNumToPlace[18] = 1;
			objNumToPlace[19] = 1;
			objNumToPlace[20] = 1;
			objNumToPlace[21] = 1;
			objNumToPlace[22] = 1;
			objNumToPlace[23] = 1;
			objNumToPlace[24] = 1;
			objNumToPlace[25] = 1;
			objNumToPlace[26] = 1;
			objNumToPlace[27] = 1;
			objNumToPlace[28] = 1;
			objNumToPlace[29] = 1;
		}
		else if(GlobalData.DUNGEON_SIZE == 2)
		{
			GlobalData.ROWS = 22;
			GlobalData.COLUMNS = 26;
			// Size 2 is 26 by 22 cells with 13 levels.
			mobLevels = new int[13];
			
			
			
			colorMobs = new Color[13];
			colorObjs = new Color[30];
			
			maxLevel = 13;
			mobLevels[0] = 3;
			mobLevels[1] = 3;
			mobLevels[2] = 3;
			mobLevels[3] = 3;
			mobLevels[4] = 3;
			mobLevels[5] = 3;
			mobLevels[6] = 3;
			mobLevels[7] = 3;
			mobLevels[8] = 3;
			mobLevels[9] = 3;
			mobLevels[10] = 2;
			mobLevels[11] = 1;
			mobLevels[12] = 1;
			
			objNumToPlace[0] = 3;
			objNumToPlace[1] = 2;
			objNumToPlace[2] = 2;
			objNumToPlace[3] = 1;
			objNumToPlace[4] = 1;
			objNumToPlace[5] = 1;
			objNumToPlace[6] = 1;
			objNumToPlace[7] = 1;
			objNumToPlace[8] = 2;
			objNumToPlace[9] = 2;
			objNumToPlace[10] = 2;
			objNumToPlace[11] = 2;
			objNumToPlace[12] = 2;
			objNumToPlace[13] = 2;
			objNumToPlace[14] = 2;
			objNumToPlace[15] = 1;
			objNumToPlace[16] = 1;
			objNumToPlace[17] = 1;
			objNumToPlace[18] = 1;
			objNumToPlace[19] = 1;
			objNumToPlace[20] = 1;
			objNumToPlace[21] = 1;
			objNumToPlace[22] = 1;
			objNumToPlace[23] = 1;
			objNumToPlace[24] = 1;
			objNumToPlace[25] = 1;
			objNumToPlace[26] = 1;
			objNumToPlace[27] = 1;
			objNumToPlace[28] = 1;
			objNumToPlace[29] = 1;
		}
		else if(GlobalData.DUNGEON_SIZE == 3)
		{
			GlobalData.ROWS = 32;
			GlobalData.COLUMNS = 36;
			// Size 3 is 36 by 32 cells with 20 levels.
			mobLevels = new int[20];
			
			
			
			colorMobs = new Color[20];
			colorObjs = new Color[30];
			
			maxLevel = 20;
			mobLevels[0] = 3;
			mobLevels[1] = 3;
			mobLevels[2] = 3;
			mobLevels[3] = 3;
			mobLevels[4] = 3;
			mobLevels[5] = 3;
			mobLevels[6] = 3;
			mobLevels[7] = 3;
			mobLevels[8] = 3;
			mobLevels[9] = 3;
			mobLevels[10] = 3;
			mobLevels[11] = 3;
			mobLevels[12] = 3;
			mobLevels[13] = 3;
			mobLevels[14] = 3;
			mobLevels[15] = 3;
			mobLevels[16] = 3;
			mobLevels[17] = 2;
			mobLevels[18] = 1;
			mobLevels[19] = 1;
			
			objNumToPlace[0] = 3;
			objNumToPlace[1] = 3;
			objNumToPlace[2] = 3;
			objNumToPlace[3] = 1;
			objNumToPlace[4] = 1;
			objNumToPlace[5] = 1;
			objNumToPlace[6] = 1;
			objNumToPlace[7] = 1;
			objNumToPlace[8] = 3;
			objNumToPlace[9] = 3;
			objNumToPlace[10] = 3;
			objNumToPlace[11] = 2;
			objNumToPlace[12] = 2;
			objNumToPlace[13] = 2;
			objNumToPlace[14] = 2;
			objNumToPlace[15] = 2;
			objNumToPlace[16] = 2;
			objNumToPlace[17] = 1;
			objNumToPlace[18] = 1;
			objNumToPlace[19] = 1;
			objNumToPlace[20] = 1;
			objNumToPlace[21] = 1;
			objNumToPlace[22] = 1;
			objNumToPlace[23] = 1;
			objNumToPlace[24] = 1;
			objNumToPlace[25] = 1;
			objNumToPlace[26] = 1;
			objNumToPlace[27] = 1;
			objNumToPlace[28] = 1;
			objNumToPlace[29] = 1;
		}
		
		totalMobs = 0;
		// Totals the mobs to place: 3+3+3+2+1+1 = 13 for size 1, 30+2+1+1 = 34 for size 2 and
		// 51+2+1+1 = 55 for size 3.
		for(int i=0;i<maxLevel;i++)
		{
		 	totalMobs+=mobLevels[i];
		}
		
		totalObjs = 0;
		// Sums the first maxObjType counts; if that is 30, size 1 gives 3 + 29 = 32.
		for(int i=0;i<maxObjType;i++)
		{
		 	totalObjs+=objNumToPlace[i];
		}
	}
	
	
	/// <summary>
	/// Redraws the mob picker as three slots: previous, selected and next type, wrapping at both
	/// ends.
	/// </summary>
	private void RestoreSubButtonMobs()
	{		
		// Wraps left: when mobSelected is 0, the left slot shows type maxMobType - 1.
		int myLowerMob = (mobSelected == 0) ? maxMobType - 1 : mobSelected-1;
		// rapportLevel converts the selected level to a 1-based column, and subtracting 1 gives
		// the 0 to 2 level index into numiMob.
		int targLev = LevelData.rapportLevel[baseLevelSelected] - 1;
		
		// Resetting to white first means that outside limited mode no tint from an earlier limited
		// view remains.
		mob1.GetComponent<tk2dSprite>().color = Color.white;
		mob2.GetComponent<tk2dSprite>().color = Color.white;
		mob3.GetComponent<tk2dSprite>().color = Color.white;
		
		mob1.GetComponent<tk2dSprite>().spriteId = numiMob[GlobalData.DUNGEON_ZONE -1, targLev, myLowerMob];
				
		if(limitedItems)
		{
			mob1.GetComponent<tk2dSprite>().color = colorMobs[myLowerMob];
		}
				
		mob2.GetComponent<tk2dSprite>().spriteId = numiMob[GlobalData.DUNGEON_ZONE -1, targLev, mobSelected];
				
		if(limitedItems)
		{
			mob2.GetComponent<tk2dSprite>().color = colorMobs[mobSelected];
		}
				
		// Wraps right: the last type is followed by type 0.
		int l_targ = (mobSelected+1 == maxMobType) ? 0 : mobSelected+1;
		mob3.GetComponent<tk2dSprite>().spriteId = numiMob[GlobalData.DUNGEON_ZONE -1, targLev, l_targ];
				
		if(limitedItems)
		{
			mob3.GetComponent<tk2dSprite>().color = colorMobs[l_targ];
		}
		
		GameObject l_text = GameObject.Find("TextLevelMobs");
		GameObject l_text2 = GameObject.Find("TextToPlaceMobs");
				
		if(limitedItems)
		{
			but1.GetComponent<tk2dSprite>().color = colorMobs[mobSelected];
		}
		
		l_text.GetComponent<tk2dTextMesh>().text = string.Empty+realLevelSelected;
		
		// A tk2dTextMesh shows new text only after Commit rebuilds its mesh.
		l_text.GetComponent<tk2dTextMesh>().Commit();
		
		if(limitedItems)
		{
			// baseLevelSelected is 1-based here, so level 1 reads mobLevels[0] and shows "3 TO
			// PLACE" on a fresh size-1 dungeon.
			l_text2.GetComponent<tk2dTextMesh>().text = mobLevels[baseLevelSelected-1]+" TO PLACE";
			l_text2.GetComponent<tk2dTextMesh>().Commit();
		}
		else
		{
			l_text2.GetComponent<tk2dTextMesh>().text = "Player lvl "+lvlXpReached;
			
			l_text2.GetComponent<tk2dTextMesh>().Commit();
		}
	}
	
	/// <summary>
	/// Same three-slot layout as the mob picker, but it takes sprites from numiObj and counts from
	/// objNumToPlace.
	/// </summary>
	private void RestoreSubButtonObjs()
	{		

		// With objSelected 0 the left slot wraps to the last object type.
		int myLowerMob = (objSelected == 0) ? maxObjType - 1 : objSelected-1;
		
		obj1.GetComponent<tk2dSprite>().color = Color.white;
		obj2.GetComponent<tk2dSprite>().color = Color.white;
		obj3.GetComponent<tk2dSprite>().color = Color.white;		
		obj1.GetComponent<tk2dSprite>().spriteId = numiObj[myLowerMob];
				
		
		if(limitedItems)
		{
			obj1.GetComponent<tk2dSprite>().color = colorObjs[myLowerMob];
		}
				
		obj2.GetComponent<tk2dSprite>().spriteId = numiObj[objSelected];
				
		if(limitedItems)
		{
			obj2.GetComponent<tk2dSprite>().color = colorObjs[objSelected];
		}
				
		int l_targ = (objSelected+1 == maxObjType) ? 0 : objSelected+1;
				
		obj3.GetComponent<tk2dSprite>().spriteId = numiObj[l_targ];
				
		if(limitedItems)
		{
			obj3.GetComponent<tk2dSprite>().color = colorObjs[l_targ];
		}
		
		GameObject l_text = GameObject.Find("TextToPlaceObjs");
		if(limitedItems)
		{
					
			// Shows how many of the selected object remain to place; for slot 0 on a fresh dungeon
			// that is 3.
			l_text.GetComponent<tk2dTextMesh>().text = objNumToPlace[objSelected]+" TO PLACE";
			l_text.GetComponent<tk2dTextMesh>().Commit();
		}
		else
		{
					
			l_text.GetComponent<tk2dTextMesh>().text = "Player lvl "+lvlXpReached;
			l_text.GetComponent<tk2dTextMesh>().Commit();
		}
				
		if(limitedItems)
		{
			but2.GetComponent<tk2dSprite>().color = colorObjs[objSelected];
		}
	}
	

	/// <summary>
	/// Re-applies sprites and limited-mode tints to the mob picker and its button. Outside limited
	/// mode it resets all four to white afterwards, so calling it there is harmless.
	/// </summary>
	private void refreshMobsColor()
	{
		int myLowerMob = (mobSelected == 0) ? maxMobType - 1 : mobSelected-1;
		int targLev = LevelData.rapportLevel[baseLevelSelected] - 1;
				
		mob1.GetComponent<tk2dSprite>().spriteId = numiMob[GlobalData.DUNGEON_ZONE -1, targLev, myLowerMob];				
		mob1.GetComponent<tk2dSprite>().color = colorMobs[myLowerMob];
				
		mob2.GetComponent<tk2dSprite>().spriteId = numiMob[GlobalData.DUNGEON_ZONE -1, targLev, mobSelected];				
		mob2.GetComponent<tk2dSprite>().color = colorMobs[mobSelected];
				
		int l_targ = (mobSelected+1 == maxMobType) ? 0 : mobSelected+1;
		mob3.GetComponent<tk2dSprite>().spriteId = numiMob[GlobalData.DUNGEON_ZONE -1, targLev, l_targ];	
		mob3.GetComponent<tk2dSprite>().color = colorMobs[l_targ];

		but1.GetComponent<tk2dSprite>().color = colorMobs[mobSelected];
		
		if(!limitedItems)
		{
			mob1.GetComponent<tk2dSprite>().color = Color.white;
			mob2.GetComponent<tk2dSprite>().color = Color.white;
			mob3.GetComponent<tk2dSprite>().color = Color.white;	
			but1.GetComponent<tk2dSprite>().color = Color.white;
		}
	}
	
}
