/*
 * Sets up a rogue-mode dungeon level when the scene starts, and lets touch gestures pan, zoom and
 * recenter the camera. Start first resets per-scene fields and shared GlobalData values. It then
 * takes one of three paths, chosen by the GlobalData flags newRogueGame, loadbackRogue and
 * nextRogueLevel: a fresh run that resets run statistics and loads the first level of the
 * sequence, a reload that restores a saved point, or a step to the next level that skips the full
 * reset. Every path parses GlobalData.dungeonLayersTXT into the LevelData layer arrays before
 * building darkness, objects and tiles. A shared tail then sizes the background, sets the zoom and
 * centers the camera on the player. The gesture handlers share panActive, so a two-finger swipe
 * blocks pinch zooming until it ends.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using SimpleJSON;


public partial class GameManagerROGUE : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Screens wider than 480 pixels select the tk2d "2x" platform, so sprite collections load
        // their larger assets; anything narrower uses "1x".
        if (Screen.width > 480)
        {
            tk2dSystem.CurrentPlatform = "2x";
        }
        else
        {
            tk2dSystem.CurrentPlatform = "1x";
        }

        secondTap = false;

        // All five NPCs and their text objects start hidden.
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

        float PCAMWidth = TCAM.nativeResolutionHeight;
        // Scales the screen to a 384-unit basis. For example, 1024x768 gives tArHeight
        // 384/1024*768 = 288 and tArWidth 384/768*1024 = 512.
        float tArHeight = (384.0f / Screen.width) * Screen.height;
        float tArWidth = (384.0f / Screen.height) * Screen.width;
        // On floats, dividing and then multiplying by 64 returns the same value, so CeilToInt only
        // rounds up; the 1024x768 case gives ratioHeight 288 and ratioWidth 512.
        ratioHeight = Mathf.CeilToInt(tArHeight / 64 * 64);
        ratioWidth = Mathf.CeilToInt(tArWidth / 64 * 64);

        panActive = false;

        // Pixel limits scaled from a 640x480 layout. At 1280x960, perX = 290 gives dontGo 990, and
        // refY = 90 gives dontGo2 870 and dontGo3 90.
        float perX = (Screen.width / 640.0f) * 145.0f;
        float refY = (Screen.height / 480.0f) * 45.0f;
        float refY2 = (Screen.height / 480.0f) * 45.0f;
        dontGo = Screen.width - Mathf.RoundToInt(perX);
        dontGo2 = Screen.height - Mathf.RoundToInt(refY);
        dontGo3 = Mathf.RoundToInt(refY2);

        GlobalData.DUNGEON_MODE = 3;

        // All four cursed indicators start hidden; on a reload, ReplaceCurses runs afterwards.
        cursed[0].SetActive(false);
        cursed[1].SetActive(false);
        cursed[2].SetActive(false);
        cursed[3].SetActive(false);

        AnimeHitPlayer = false;

        // Mob globals go back to their base values before any level data is read.
        GlobalData.MOB_REALLEVEL = 1;
        GlobalData.MOB_RANK = 1;
        GlobalData.MOB_REALRANK = 1;
        GlobalData.MOB_ZONE = 1;
        GlobalData.MOB_TYPE = 0;

        GlobalData.MOB_isBOSS = false;

        idAtShop = false;
        UncurseAtTemple = false;

        // Makes a fresh 36x32 grid with every cell set to -1, so no value carries over from an
        // earlier level.
        LevelData.dataFullLife = new int[36, 32];
        for (int x = 0; x < 36; x++)
        {
            for (int y = 0; y < 32; y++)
            {
                LevelData.dataFullLife[x, y] = -1;
            }
        }

        inMovePos = new List<Vector3>();
        inMovePos.Clear();

        DG.Tweening.DOTween.defaultEaseType = DG.Tweening.Ease.Unset;

        goPlaceEffect = -1;
        // CanGO runs one second after Start, once the level set-up below has finished in this
        // frame.
        Invoke("CanGO", 1f);

        // The -1 and false values mean that none of these queued actions (teleport, sound, life
        // change, wall destruction) is pending.
        toGoTeleport = -1;
        toPlaySound = -1;
        toModifLife = -1;
        AnimeHitPlayer = false;
        goDestroyWall = false;

        // Entry 0 depends on gender, for example "OuchMale" when PLAYER_GENDER is "Male".
        soundList[0] = "Ouch" + GlobalData.PLAYER_GENDER;
        soundList[1] = "PickItem";
        soundList[2] = "DivineTrap";
        soundList[3] = "MagicTrap";
        soundList[4] = "NaturalTrap";
        soundList[5] = "Teleport";

        miniActive = 0;

        miniPowerPos[0] = new Vector3(-30, -35, -3);
        miniPowerPos[1] = new Vector3(10, -35, -3);
        miniPowerPos[2] = new Vector3(50, -34, 3);

        choosingSet = false;

        AudioController.PlayMusic("MusicLevel");
        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);

        // A saved run is restored early so that inventory, mini items, powers and curses are
        // present before the rest of Start. ConvertTextToInventory must run before ReplaceItems,
        // which places the items it rebuilt.
        if (GlobalData.loadbackRogue) {

            LoadLevelo.LoadPointRogue();

            InventoryROGUE.Instance.ConvertTextToInventory();
            placeBackMini();
            placeBackPower();
            InventoryROGUE.Instance.ReplaceItems();
            Instance.ReplaceCurses();

        }

        // Clears the input locks; the new-game branch sets them again while the name prompt is
        // shown.
        cantClick = false;
        GlobalData.questionAsk = false;

        cantHitKey = false;
        cantRun = false;
        finishingFight = false;

        GlobalData.PowerSpell = false;

        aPathX = new List<int>();
        aPathY = new List<int>();
        aDir = new List<int>();
        aMobX = new List<int>();
        aMobY = new List<int>();
        listMonsters = new List<MonsterR>();
        listMonsters.Clear();
        listHidden = new List<Hidden>();
        listItems = new List<Item>();

        mainMenuOn = false;
        mainMenuIntro.SetActive(false);


        GameRPGData.InitDice();

        // The first index is the dice set and the second is the class, as used when diceChosen is
        // read below. Only class 0 is checked: if either set is unset (-1), set 0 gets die 0 and
        // set 1 gets die 1.
        if (GlobalData.playerDiceSet[0, 0] == -1 || GlobalData.playerDiceSet[1, 0] == -1)
        {
            GlobalData.playerDiceSet[0, 0] = 0;
            GlobalData.playerDiceSet[1, 0] = 1;
        }

        initDiceSet1();
        initDiceSet2();

        // setDiceChosen is 0-based while ChooseDiceSet takes 1 or 2, so 0 maps to 1 and any other
        // value maps to 2.
        if (GlobalData.setDiceChosen == 0) {
            ChooseDiceSet(1);
        } else {
            ChooseDiceSet(2);
        }
		
		// The daggers object stays visible only for class 4.
		if (GlobalData.PLAYER_CLASSNUM != 4)
			daggers.SetActive(false);

        if (GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS")
        {
            PrepReload();
        }

        // diviseur is 2 unless GlobalData.VOID is set, in which case it is 1.
        diviseur = 1f;
        if (!GlobalData.VOID)
        {
            diviseur = 2f;
        }


        // A new run resets run progress, powers, bonuses and statistics, then puts up a name
        // prompt over a black screen with clicks, keys and running locked.
        if (GlobalData.newRogueGame)
        {
            GlobalData.questionAsk = true;
            cantClick = true;

            GlobalData.RogueCompleted = false;
            GlobalData.DUNGEON_MINIZONE = 1;
            GlobalData.DUNGEON_ZONE = 1;
            GlobalData.DUNGEON_BASEZONE = 1;
            GlobalData.passedBOSSLEVEL = false;
            GlobalData.notNewZone = true;
            GlobalData.RogueToMark = true;
            GlobalData.RogueMark = 0;
            GlobalData.TotalBonusDef = 0;
            GlobalData.inReligion = false;

            GlobalData.reachSpecialROGUE = new bool[5];

            GlobalData.POWER_Vaccine = false;
            GlobalData.POWER_Antidote = false;
            GlobalData.POWER_DivineLight = false;

            GlobalData.activePower = 0;

            GlobalData.lootsInInventoryTXT = "";
            GlobalData.InventoryFull = false;

            GlobalData.RogueBonusAttack = 0;
            GlobalData.RogueBonusDefense = 0;

            GlobalData.spellTaken = 0;

            GlobalData.PLAYER_ATTACK_BONUS_EQUIP = 0;
            GlobalData.PLAYER_ATTACK_BONUS = 0;
            GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = 0;
            GlobalData.PLAYER_DEFENSE_BONUS = 0;
            onlyOneGhost = false;
            onlyOneAttack = false;
            onlyOneDefense = false;

            GlobalData.statMobKilled = new int[10];
            GlobalData.statTotalDamages = 0;
            GlobalData.statTotalReceive = 0;
            GlobalData.statTotalWalls = 0;
            GlobalData.statSpells = new int[3];

            GlobalData.PLAYER_LEVEL = 1;
            // With PLAYER_LEVEL just set to 1, the first branch always applies, so the 30 computed
            // here is replaced by 15.
            GlobalData.PLAYER_XPTOLEVEL = (30 * GlobalData.PLAYER_LEVEL);

            if (GlobalData.PLAYER_LEVEL == 1)
                GlobalData.PLAYER_XPTOLEVEL = 15;
            else if (GlobalData.PLAYER_LEVEL == 2)
                GlobalData.PLAYER_XPTOLEVEL = 45;

            startInfos.SetActive(true);
            NameAtStart.SetActive(true);

            string perso;
            int classPlayer = GlobalData.PLAYER_CLASSNUM;
            int genderPlayer;

            // Any gender other than "Male" maps to index 1.
            if (GlobalData.PLAYER_GENDER == "Male")
            {
                genderPlayer = 0;
            }
            else
            {
                genderPlayer = 1;
            }

            // Uses the name stored for this gender and class; when that entry is empty, it falls
            // back to PLAYER_NAME.
            if (GlobalData.CharNames[genderPlayer, classPlayer] == "")
            {
                perso = GlobalData.PLAYER_NAME;
            }
            else
            {
                perso = GlobalData.CharNames[genderPlayer, classPlayer];
            }

            GlobalData.RogueName = perso;
            MyNameInput.Text = perso;
            MyNameInputToFill.text = perso;
            MyNameInputToFill.Commit();

            fondNoirTotal.SetActive(true);
            GlobalData.questionAsk = true;

            cantRun = true;
            cantHitKey = true;
            cantClick = true;

            // initRogueLevels fills the run's level sequence. The first entry gives both the level
            // name, for example "Level 31" from the number 31, and its floor type, and
            // actualRogueLevel starts at index 0.
            LevelData.initRogueLevels();

            GlobalData.rogueLevelToLoad = "Level " + GlobalData.levelsRogue[0];
            GlobalData.rogueNumberLevelToLoad = GlobalData.levelsRogue[0];
            GlobalData.actualRogueLevel = 0;

            LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.rogueLevelToLoad);

            GlobalData.DUNGEON_ALTFLOOR = GlobalData.floorTypeRogue[0];
            GameData.LoadResources();
        }
        else if (GlobalData.nextRogueLevel)
        {
            placeBackMini();
            placeBackPower();

            listMonsters.Clear();
            listHidden.Clear();
            listItems.Clear();

            altActivated = false;

            // Mini zone 5 always uses floor "a". Otherwise, index 0 goes through Restart and later
            // indices take their floor from floorTypeRogue.
            if (GlobalData.DUNGEON_MINIZONE == 5)
            {
                GlobalData.DUNGEON_ALTFLOOR = "a";
            }
            else if (GlobalData.actualRogueLevel == 0)
            {
                Restart();
            }
            else
            {
                GlobalData.DUNGEON_ALTFLOOR = GlobalData.floorTypeRogue[GlobalData.actualRogueLevel];
            }
            GameData.LoadResources();


            //POWER SELECTED PLACE
            if (GlobalData.activePower != 0)
            {
                // activePower is 1-based, so power 2 shows the sprite at numberShowSpell[1]. The
                // spell button is tinted white once a power is held.
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
            }

            // These five level names are the boss levels; they get the warning banner and boss
            // music, and the same names get special titles further down.
            if (GlobalData.rogueLevelToLoad == "Level 31" || GlobalData.rogueLevelToLoad == "Level 62" || GlobalData.rogueLevelToLoad == "Level 93" || GlobalData.rogueLevelToLoad == "Level 124" || GlobalData.rogueLevelToLoad == "Level 125")
            {
                warningBoss.SetActive(true);
                AudioController.PlayMusic("BossMusic");
            }

        }

        if (GlobalData.loadbackRogue)
        {
            // The saved layer text replaces the current dungeonLayersTXT, so the parse below
            // rebuilds the saved level and not the last one loaded.
            LoadLevelo.LoadPlayerPrefs();
            GlobalData.dungeonLayersTXT = GlobalData.roguedungeonLayersTXT;
            GlobalData.DUNGEON_ALTFLOOR = GlobalData.floorTypeRogue[GlobalData.actualRogueLevel];
        }

        // Fills the tile, special-tile, random and object layers from the text; every path needs
        // these arrays before it builds the level.
        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);


        // The full reset (ZeroAll, MiniInit, InitNumbers) runs only for a new or reloaded run, so
        // moving to the next level keeps this state.
        if (!GlobalData.nextRogueLevel)
        {
            ZeroAll();
            MiniInit();
            InitNumbers();
        }
        GameRPGData.InitDice();

        timeLerped = 0;

        // Gravity points along +z, into the depth axis, and not down the screen.
        Physics.gravity = new Vector3(0f, 0f, 1000f);

        LevelData.LoadLevelResources();
        LevelData.LoadResources();
        LevelData.InitMobsData();


        //player init
        GlobalData.diceChosen = GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM];
        mobDiceChosen = 0;
        activeMob = null;
        playerdamages = 0;
        mobdamages = 0;
        modifplayer = 0;
        modifmob = 0;


        // A new run calls MiniInit and parses the layers a second time after the bonus resets. It
        // then randomizes, builds the dark layers before InitDarks reads them, and places objects
        // and epic items before the tiles.
        if (GlobalData.newRogueGame)
        {
            MiniInit();

            GlobalData.RogueBonusAttack = 0;
            GlobalData.RogueBonusDefense = 0;
            GlobalData.spellTaken = 0;

            LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);

            CalcRandom();
            LevelData.InitDarkLayers();
            InitDarks();

            //NEW LEVEL

            InitObjects();

            AddSomeEpic();

            InitTiles();

            InitDicePlayer();

            gameM = GameObject.Find("GAMEMANAGER");
            player = GameObject.Find("player");

            levelName = GameObject.Find("LevelName");
            levelDescription = GameObject.Find("LevelDescription");

            levelName.GetComponent<tk2dTextMesh>().text = string.Empty;
            levelName.GetComponent<tk2dTextMesh>().Commit();

            levelDescription.GetComponent<tk2dTextMesh>().text = string.Empty;
            levelDescription.GetComponent<tk2dTextMesh>().Commit();

            // All three flags are cleared, so the tail of Start and the next scene load do not
            // repeat new-run set-up.
            GlobalData.newRogueGame = false;
            GlobalData.nextRogueLevel = false;
            GlobalData.loadbackRogue = false;

            GlobalData.diceChosen = GlobalData.playerDiceSet[GlobalData.setDiceChosen, GlobalData.PLAYER_CLASSNUM];
            mobDiceChosen = 0;

            // The camera transform and target position come from camSprite, for use by later
            // camera moves.
            camera = camSprite.transform;
            newCamPosition = camSprite.transform.position;
            activeMob = null;
            playerdamages = 0;
            mobdamages = 0;
            modifplayer = 0;
            modifmob = 0;
            

        }
        else if (GlobalData.loadbackRogue)
        {
            // A reload clears the new-run and next-level flags and the question lock, so the later
            // nextRogueLevel check does not run the inventory restore a second time.
            GlobalData.newRogueGame = false;
            GlobalData.nextRogueLevel = false;
            GlobalData.questionAsk = false;

            GlobalData.MOB_LIFE = 0;

            // Calls LoadPointRogue again after the layer arrays have been parsed, then rebuilds
            // darkness, tiles and objects from that state.
            LoadLevelo.LoadPointRogue();

            InitDarks();
            InitTiles();
            InitObjects();
            // Once the objects are rebuilt the run is under way again, so a save from here on (the
            // death's record) no longer holds a run to load back.
            GlobalData.loadbackRogue = false;
            // ReplaceSomeEpic is used here where the other two paths call AddSomeEpic.
            ReplaceSomeEpic();
            InitDicePlayer();

            placeBackPower();


            gameM = GameObject.Find("GAMEMANAGER");
            player = GameObject.Find("player");

            levelName = GameObject.Find("LevelName");
            levelDescription = GameObject.Find("LevelDescription");

            GameObject fondN = GameObject.Find("FondNoir");

            // On a reload, the level title, description and black backdrop are destroyed and no
            // level intro is shown.
            Destroy(levelName);
            Destroy(levelDescription);
            Destroy(fondN);

            ShowUpgradePlayer();

            if (GlobalData.activePower != 0)
            {
                SpellButton.GetComponent<tk2dSprite>().color = Color.white;
                SpellSelected.GetComponent<tk2dSprite>().spriteId = numberShowSpell[GlobalData.activePower - 1];
            }

        }
        else if (GlobalData.nextRogueLevel)
        {
            //player init
            GlobalData.wizardEyeLocRogue.Clear();

            // nextRogueLevel itself stays true here; the inventory restore near the end of Start
            // depends on that.
            GlobalData.newRogueGame = false;
            GlobalData.loadbackRogue = false;

            CalcRandom();
            LevelData.InitDarkLayers();
            InitDarks();

            //NEW LEVEL

            InitObjects();

            AddSomeEpic();

            InitTiles();


            InitDicePlayer();


            gameM = GameObject.Find("GAMEMANAGER");
            player = GameObject.Find("player");

            levelName = GameObject.Find("LevelName");
            levelDescription = GameObject.Find("LevelDescription");

            // actualRogueLevel is 0-based and the title is 1-based, so index 4 shows "DUNGEON 5".
            int numLevel = GlobalData.actualRogueLevel + 1;

            // The zone warning appears only when a new zone has just been entered. Setting
            // notNewZone back to true shows it once.
            if (!GlobalData.notNewZone)
            {
                warningZone.SetActive(true);
                GlobalData.notNewZone = true;
            }

            if (GlobalData.rogueLevelToLoad == "Level 31")
            {
                levelName.GetComponent<tk2dTextMesh>().text = "DRAGONS LAIR " + "01";
            }
            else if (GlobalData.rogueLevelToLoad == "Level 62")
            {
                levelName.GetComponent<tk2dTextMesh>().text = "DRAGONS LAIR " + "02";
            }
            else if (GlobalData.rogueLevelToLoad == "Level 93")
            {
                levelName.GetComponent<tk2dTextMesh>().text = "DRAGONS LAIR " + "03";
            }
            else if (GlobalData.rogueLevelToLoad == "Level 124")
            {
                levelName.GetComponent<tk2dTextMesh>().text = "DRAGONS LAIR " + "04";
            }
            else if (GlobalData.rogueLevelToLoad == "Level 125")
            {
                levelName.GetComponent<tk2dTextMesh>().text = "THE DEMONS LAIR";
            }
            else
            {
                levelName.GetComponent<tk2dTextMesh>().text = "DUNGEON " + numLevel + "";
            }
            levelName.GetComponent<tk2dTextMesh>().Commit();

            if (GlobalData.rogueLevelToLoad == "Level 125")
            {
                levelDescription.GetComponent<tk2dTextMesh>().text = "FINAL LEVEL";
            }
            else
            {
                // Levels other than the final one show their mini zone, for example "ZONE 3".
                levelDescription.GetComponent<tk2dTextMesh>().text = "ZONE " + GlobalData.DUNGEON_MINIZONE;
            }

            levelDescription.GetComponent<tk2dTextMesh>().Commit();
        }

        //Init HUD
        playerLifeBar = GameObject.Find("PlayerLifeBar");
        playerManaBar = GameObject.Find("PlayerManaBar");

        GlobalData.Religious = true;

        // Scales the background to the dungeon size in 64-unit tiles. Size 1 gives 1280x992, size
        // 2 gives 1920x1632 and size 3 gives 2560x2272; any other size leaves the scale unchanged.
        switch (GlobalData.DUNGEON_SIZE)
        {
            case 1:
                fondCarreauX = (20.0f * 64);
                fondCarreauY = (15.5f * 64.0f);
                fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1);
                break;
            case 2:
                fondCarreauX = (30f * 64);
                fondCarreauY = (25.5f * 64.0f);
                fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1);
                break;
            case 3:
                fondCarreauX = (40f * 64);
                fondCarreauY = (35.5f * 64.0f);
                fondcarreau.transform.localScale = new Vector3(fondCarreauX, fondCarreauY, 1);
                break;
        }

        //camera

        Screen.showCursor = false;

        // Screens taller than 640 pixels use zoom 0.75 with 48-unit tiles (64*0.75) and pixelSize
        // 1.333, about 1/0.75. Other screens use zoom 1 with 64-unit tiles.
        if (Screen.height > 640)
        {
            pixelSize = 1.333f;
            ChangeRatio(48.0f);
            GlobalData.zoomState = 1;
            TCAM.ZoomFactor = 0.75f;
        }
        else
        {
            TCAM.ZoomFactor = 1f;
            pixelSize = 1.0f;
            GlobalData.zoomState = 0;
            ChangeRatio(64.0f);
        }

        // The camera is centered on the player's position only after the zoom and tile ratio are
        // set, and WaitForCamera then runs as a coroutine.
        CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);

        StartCoroutine(WaitForCamera());
        //Flamme

        animatedFlame = GameObject.Find("AnimatedFlame");
        animatedFlame.SetActive(false);

        flameOn = false;

        if (GlobalData.isOnFire != 0)
        {
            animatedFlame.SetActive(true);
            flameOn = true;

            //effect
            effectFire.SetActive(true);
            // DUNGEON_MINIZONE is 1-based, so zone 1 reads row 0, column 1 of DamageFire.
            effectFireTxt.text = "" + LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE - 1, 1];
            effectFireTxt.Commit();
        }

        ShowUpgradePlayer();

        retraceWizardEye();

        InitLevelPlayer();

        initFace();

        // Only the next-level path reaches this with the flag still set. Its inventory, minis,
        // powers, items and curses are restored after the new level has been built.
        if (GlobalData.nextRogueLevel)
        {
            InventoryROGUE.Instance.ConvertTextToInventory();
            placeBackMini();

            placeBackPower();

            InventoryROGUE.Instance.ReplaceItems();
            Instance.ReplaceCurses();
        }

        if (GlobalData.POWER_Vanish)
        {
            // While Vanish is active, the player is drawn half transparent and the shadow is fully
            // hidden.
            player.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, .5f);
            ombre.color = new Color(1, 1, 1, 0);
        }

    }

    private void On_TouchStart(Gesture gesture)
    {
        // A three-finger touch recenters the camera on the player.
        if (gesture.touchCount == 3)
        {
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        }
    }

    private void On_TouchStart2Fingers(Gesture gesture)
    {
        // While two fingers are down, twist is off, pinch is on and questionAsk is set;
        // On_TouchUp2Fingers clears questionAsk again.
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
        // A two-finger swipe turns pinch off and sets panActive, so the pinch handlers ignore
        // input until On_SwipeEnd2Fingers resets both.
        EasyTouch.SetEnablePinch(false);
        panActive = true;
    }

    private void On_Swipe2Fingers(Gesture gesture)
    {

        float xDir = GlobalData.BasePosX;
        float yDir = GlobalData.BasePosY;

        // Each swipe event moves the camera base by one 64-unit tile, against the swipe direction.
        // For example, a BasePosX of 640 becomes 576 on a right swipe. Nothing moves while
        // cantHitKey is set.
        xFactor = 64.0f;

        if (gesture.swipe.ToString() == "Right" && !cantHitKey)
        {
            GlobalData.BasePosX = xDir - xFactor;
            newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
            MoveToPosition2(newCamPosition, smoothMove);
        }
        else if (gesture.swipe.ToString() == "Left" && !cantHitKey)
        {
            GlobalData.BasePosX = xDir + xFactor;
            newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
            MoveToPosition2(newCamPosition, smoothMove);
        }
        else if (gesture.swipe.ToString() == "Up" && !cantHitKey)
        {
            // Up lowers BasePosY and Down raises it, again against the swipe. The camera is kept
            // at z = -500.
            GlobalData.BasePosY = yDir - xFactor;
            newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
            MoveToPosition2(newCamPosition, smoothMove);
        }
        else if (gesture.swipe.ToString() == "Down" && !cantHitKey)
        {
            GlobalData.BasePosY = yDir + xFactor;
            newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
            MoveToPosition2(newCamPosition, smoothMove);
        }
    }

    private void On_SwipeEnd2Fingers(Gesture gesture)
    {
        EasyTouch.SetEnablePinch(true);
        panActive = false;
    }

    private void On_PinchIn(Gesture gesture)
    {
        // Pinching in zooms out and pinching out zooms in, but only when the pinch changed by more
        // than 5 and no pan is in progress.
        if (gesture.deltaPinch > 5 & !panActive)
        {
            ZoomOut();
        }
    }

    private void On_PinchOut(Gesture gesture)
    {
        if (gesture.deltaPinch > 5 & !panActive)
        {
            ZoomIn();
        }
    }

    private void On_PinchEnd(Gesture gesture)
    {
        // Clears panActive when a pinch ends, in case a pan was left flagged.
        panActive = false;
    }

}
