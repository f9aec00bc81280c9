/*
 * Runs the dice-selection screen: the player picks a class, browses a grid of dice tiles for that
 * class, and assigns dice to two slots before the Start button leads to a level-select scene.
 * Start seeds data and builds the grid through InitData and ShowOwnedDice. Each tile's button
 * sends DiceChoose a value, and DiceChoose fills set 1, then set 2, or else only previews the die.
 * All choices live in GlobalData.playerDiceSet, where row 0 is set 1, row 1 is set 2, row 2 is the
 * previewed die, and -1 marks an empty slot. Many helpers write shared scratch fields (typeNumber,
 * rarityTxt, dieDamageNumber, findSquare), so each caller must read them right after its own
 * SetTxt or lookup call.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiceManager : MonoBehaviour
{
	/// <summary>
	/// Portrait sprite ids indexed by class number 0 to 4, in the same order as the class switch in
	/// Start and the Select methods.
	/// </summary>
	int[] numIDMale = new int[] {6,8,5,4,9};
	int[] numIDFemale = new int[] {1,3,7,0,2};
	/// <summary>
	/// Scene objects assigned in the Inspector; the holderSet objects show or hide the two
	/// chosen-set summaries, and textIntro/textIntro2 are the two prompt texts swapped as slots
	/// fill and empty.
	/// </summary>
	public GameObject textIntro, textIntro2,textStart, buttonStart, ChosenSet1, ChosenSet2, holderSet1, holderSet2;
	/// <summary>
	/// Only written, by Start (-1) and DiceChoose (the chosen die index); nothing in this class
	/// reads it back.
	/// </summary>
	int diceShowned;
	/// <summary>
	/// Class toggle buttons; exactly one is switched on by Start or a Select method, and some are
	/// hidden by the lock and dungeon checks in Start.
	/// </summary>
	public GameObject WarriorSelect, ArcherSelect, PriestSelect, MageSelect, ThiefSelect;
	public GameObject ArcherOff, PriestOff, MageOff, ThiefOff;
	
	public GameObject miniCancel1, miniCancel2, buttonSet1, buttonSet2,playerMale,playerFemale;
	
	/// <summary>
	/// Six mini-faces each for the previewed die's damage and effect sides, filled by InitSet2 and
	/// clicked through ToggleMini2.
	/// </summary>
	public GameObject[] miniSet2Damage = new GameObject[6];
	public GameObject[] miniSet2Effect = new GameObject[6];
	/// <summary>
	/// Indices 2 and 3 are the spinning preview dice tweened in Start; indices 0 and 1 are textured
	/// by InitDiceBag.
	/// </summary>
	public GameObject[] dice = new GameObject[4];
	
	public GameObject diceSet2Contain, bigDice2, camUI;
	/// <summary>
	/// Detail prefab instance shown under bigDetail2; it is destroyed before every replacement so
	/// only one exists at a time.
	/// </summary>
	GameObject actualDetail,actualDetail2;
	public GameObject diceLoc, diceManager, contentLoc;
	/// <summary>
	/// Every grid tile built by ShowOwnedDice, in placement order; ReinitAll destroys and clears
	/// them before a rebuild, and ShowOwnedDice uses index 0 as the first tile's position.
	/// </summary>
	List<GameObject> aPlacer = new List<GameObject>();
	
	/// <summary>
	/// Detail prefabs Damage1..Damage10 and Effect1..Effect40 loaded by InitData, so slot n-1 holds
	/// the prefab for symbol value n.
	/// </summary>
	GameObject[] dataDetailsDamages  = new GameObject[10];
	GameObject[] dataDetailsEffects = new GameObject[40];
	/// <summary>
	/// Sprite id tables indexed by rarity (0 to 3) and by face background (0 damage, 1 effect).
	/// </summary>
	int[] numIDRarity = new int[4] {68,65,64,66};
	int[] numIDFond = new int[2] {12,13};
	/// <summary>
	/// Indexed by a face's symbol value minus one, because the values stored in
	/// GameRPGData.damageDice and effectDice start at 1.
	/// </summary>
	int[] numIDSymbolDamage = new int[10] {5,4,2,6,1,3,7,0,10,8};
	int[] numIDSymbolEffect = new int[40] {22,28,25,18,15,32,27,29,70,21,20,19,31,14,23,24,16,30,26,17,56,52,49,53,54,59,43,55,45,46,48,61,57,47,51,44,58,62,50,60};
	/// <summary>
	/// Indexed by the typeNumber that SetTxt derives from a die's class string.
	/// </summary>
	int[] numIDPadType = new int[6] {15,5,25,32,7,16};
	public GameObject set2Pad,set2NumberTxt,set2TypeTxt,set2RarityTxt;
	/// <summary>
	/// lastButtonSelect2 remembers which mini-face is open in the big view so a second click on it
	/// closes that view; -1 means none.
	/// </summary>
	int lastButtonSelect1,lastButtonSelect2;
	public GameObject bigFond2,bigEffect2,bigRarity2;
	Texture text1, text2, text3, text4;
	public GameObject bigDetail2;
	/// <summary>
	/// Same values as numIDPadType, used for the background square of grid tiles and set summaries.
	/// </summary>
	int[] numIDSquareType = new int[6] {15,5,25,32,7,16};
	/// <summary>
	/// Scratch arrays refilled for each mini-face inside InitSet2's loop.
	/// </summary>
	tk2dSprite[] dice1Sprites;
	tk2dSprite[] dice2Sprites;
	
	/// <summary>
	/// Prefabs loaded by InitData: the grid tile and the tag overlaid on it.
	/// </summary>
	GameObject diceChoose,diceNew;
	/// <summary>
	/// Class whose dice are being edited; the Select methods change it, and ReinitAll copies it
	/// into GlobalData.PLAYER_CLASSNUM.
	/// </summary>
	int classSelected;
	string type;
	int typeNumber;
	
	string rarityTxt;
	int rarityNum;
	
	int rarity;
	/// <summary>
	/// Scratch values set by InitSet2, ToggleMini2, ShowOwnedDice and ShowChosenSet just before
	/// they look up faces; they do not persist meaningfully between calls.
	/// </summary>
	int dieDamageNumber, dieEffectNumber, dieRarity; 
	tk2dButtonOriginal findButton;
	tk2dTextMesh findTxt;
	tk2dSprite[] findSquare;
	
	/// <summary>
	/// Class active when the screen opened; Back restores it so leaving with Cancel discards class
	/// switches.
	/// </summary>
	int entryClass;
	/// <summary>
	/// True while the matching slot holds a die; StartRPG requires both, and DiceChoose fills the
	/// first one that is false.
	/// </summary>
	bool set1full, set2full;
	
	
	void Start()
	{
	
		// Zero gravity keeps any non-kinematic dice in the scene from falling.
		Physics.gravity = new Vector3(0, 0, 0);
		lastButtonSelect1 = -1;
		lastButtonSelect2 = -1;
		// Kinematic preview dice ignore physics, so the tweens alone move them.
		dice[2].rigidbody.isKinematic = true;
		dice[3].rigidbody.isKinematic = true;
		
		// Loops forever (-1 iterations) in ping-pong over 30 seconds, sliding the preview die to
		// the given local position and rotating it.
		Go.to(dice[2].transform, 30.0f, new GoTweenConfig().localPosition(new Vector3(302f, 41f, 48f)).setIterations(-1, GoLoopType.PingPong).rotation(new Vector3(300,170,160), true));
		Go.to(dice[3].transform, 30.0f, new GoTweenConfig().localPosition(new Vector3(412f, 41f, 42f)).setIterations(-1, GoLoopType.PingPong).rotation(new Vector3(300,170,160), true));
		
		
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		AudioController.PlayMusic("MusicDice");

		// -1 means no die has been chosen yet in this visit.
		diceShowned = -1;
		Screen.showCursor = false;
		
		// Saved before any class switch so Back can restore the class the player arrived with.
		entryClass = GlobalData.PLAYER_CLASSNUM;
	
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;

		// Turns on the toggle and portraits for the arriving class; a class number outside 0 to 4
		// matches no case and leaves classSelected unset here, though InitData sets it a few lines
		// later.
		switch(GlobalData.PLAYER_CLASSNUM)
		{
			case 0:
			WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn = true;
			playerMale.GetComponent<tk2dSprite>().spriteId = numIDMale[0];
			playerFemale.GetComponent<tk2dSprite>().spriteId = numIDFemale[0];
			classSelected = GlobalData.PLAYER_CLASSNUM;
			break;
			
			case 1:
			ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn = true;
			playerMale.GetComponent<tk2dSprite>().spriteId = numIDMale[1];
			playerFemale.GetComponent<tk2dSprite>().spriteId = numIDFemale[1];
			classSelected = GlobalData.PLAYER_CLASSNUM;
			break;	
			
			case 2:
			PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn = true;
			playerMale.GetComponent<tk2dSprite>().spriteId = numIDMale[2];
			playerFemale.GetComponent<tk2dSprite>().spriteId = numIDFemale[2];
			classSelected = GlobalData.PLAYER_CLASSNUM;
			break;	
			
			case 3:
			MageSelect.GetComponent<tk2dUIToggleButton>().IsOn = true;
			playerMale.GetComponent<tk2dSprite>().spriteId = numIDMale[3];
			playerFemale.GetComponent<tk2dSprite>().spriteId = numIDFemale[3];
			classSelected = GlobalData.PLAYER_CLASSNUM;
			break;

			case 4:
			ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn = true;
			playerMale.GetComponent<tk2dSprite>().spriteId = numIDMale[4];
			playerFemale.GetComponent<tk2dSprite>().spriteId = numIDFemale[4];
			classSelected = GlobalData.PLAYER_CLASSNUM;
			break;

		}
		
		
	
		
		// Order matters: InitData may reset this class's two slots to -1 on a first run, and the
		// empty-deck check below must see that result.
		GameRPGData.InitDice();
		InitData();
		
		
		// Clears any detail instance and hides the set 2 viewer until a die is chosen or a set is
		// opened.
		Object.DestroyImmediate(actualDetail2);
		diceSet2Contain.SetActive(false);

		
		// Two empty slots for the current class are treated as a fresh deck: only the intro prompt
		// shows and the Start button keeps its dimmed look.
		if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] == -1 && GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM] == -1)
		{

			// Fresh deck: set1full and set2full stay false, so StartRPG refuses to start.
			textIntro.SetActive(true);
			set1full = false;
			set2full = false;
		}
		else
		{
			// One filled slot shows textIntro2; two filled slots brighten the Start button and
			// text to full white.
			set1full = GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] != -1;
			set2full = GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM] != -1;
			if(set1full)
				InitPouch1();
			if(set2full)
				InitPouch2();
			if(set1full && set2full)
			{
				textStart.GetComponent<tk2dTextMesh>().color = Color.white;
				buttonStart.GetComponent<tk2dSprite>().color = Color.white;
			}
			else
			{
				textIntro2.SetActive(true);
			}

		}
	
	
		//Condition locked
		if(GlobalData.isLiteVersion)
		{
			// Lite version hides the four non-warrior class buttons, so only Warrior can be
			// picked.
			ArcherSelect.SetActive(false);
			PriestSelect.SetActive(false);
			MageSelect.SetActive(false);
			ThiefSelect.SetActive(false);		
		}
		// Each if governs only the single statement after it, despite the indentation; a class
		// whose unlock flag is false has its button hidden.
		if(!GlobalData.ClassUnlocked[1])
			ArcherSelect.SetActive(false);
			if(!GlobalData.ClassUnlocked[2])
			PriestSelect.SetActive(false);
		if(!GlobalData.ClassUnlocked[3])
			MageSelect.SetActive(false);
			if(!GlobalData.ClassUnlocked[4])
			ThiefSelect.SetActive(false);
				
			
			
		// Arriving from a dungeon board hides Start and every class button except the current
		// class, so the player can only change dice for the class already in play.
		if(GlobalData.pageToReload == "DungeonBoardRPG" || GlobalData.pageToReload == "DungeonBoardRogue" || GlobalData.pageToReload == "DungeonBoardCampaign")
		{
			buttonStart.SetActive(false);
			if(GlobalData.PLAYER_CLASSNUM == 0)
			{
				ArcherSelect.SetActive(false);
				PriestSelect.SetActive(false);
				MageSelect.SetActive(false);
				ThiefSelect.SetActive(false);
			}
			else if(GlobalData.PLAYER_CLASSNUM == 1)
			{
				WarriorSelect.SetActive(false);
				PriestSelect.SetActive(false);
				MageSelect.SetActive(false);
				ThiefSelect.SetActive(false);
			}
			else if(GlobalData.PLAYER_CLASSNUM == 2)
			{
				ArcherSelect.SetActive(false);
				WarriorSelect.SetActive(false);
				MageSelect.SetActive(false);
				ThiefSelect.SetActive(false);
			}
			else if(GlobalData.PLAYER_CLASSNUM == 3)
			{
				ArcherSelect.SetActive(false);
				PriestSelect.SetActive(false);
				WarriorSelect.SetActive(false);
				ThiefSelect.SetActive(false);
			}
			else if(GlobalData.PLAYER_CLASSNUM == 4)
			{
				ArcherSelect.SetActive(false);
				PriestSelect.SetActive(false);
				MageSelect.SetActive(false);
				WarriorSelect.SetActive(false);
			}
		
		}	
	}
	
    void Update()
    {
    
			// GetButton is true on every frame the button is held, so Back can be reached on
			// consecutive frames until the scene changes.
			if (Input.GetButton("Cancel"))
			{
			Back();
			}
	
	}	
	/// <summary>
	/// Class buttons call one of these five handlers; each plays the slide sound, leaves only its
	/// own toggle on, sets the portraits from the class index, records classSelected and rebuilds
	/// the screen through ReinitAll.
	/// </summary>
	void SelectWarrior()
	{
		AudioController.Play("Slide");
		
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn = true;
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;		
		
		playerMale.GetComponent<tk2dSprite>().spriteId = numIDMale[0];
		playerFemale.GetComponent<tk2dSprite>().spriteId = numIDFemale[0];
		
		classSelected = 0;
		
		ReinitAll();
		
	}
	void SelectArcher()
	{
		AudioController.Play("Slide");
		
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn = true;
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;	
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;		
		
		playerMale.GetComponent<tk2dSprite>().spriteId = numIDMale[1];
		playerFemale.GetComponent<tk2dSprite>().spriteId = numIDFemale[1];		
		classSelected = 1;	
		
		ReinitAll();
		
	}
	void SelectPriest()
	{
		AudioController.Play("Slide");
		
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn = true;
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn = false; 
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;		
		
		playerMale.GetComponent<tk2dSprite>().spriteId = numIDMale[2];
		playerFemale.GetComponent<tk2dSprite>().spriteId = numIDFemale[2];		
		classSelected = 2;	
		ReinitAll();
	}
	void SelectMage()
	{
		AudioController.Play("Slide");
		
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn = true;
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;	
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;		
		
		playerMale.GetComponent<tk2dSprite>().spriteId = numIDMale[3];
		playerFemale.GetComponent<tk2dSprite>().spriteId = numIDFemale[3];			
		classSelected = 3;	
			ReinitAll();
	}
	void SelectThief()
	{
		AudioController.Play("Slide");
		
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn = true;
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;	
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;		
		
		playerMale.GetComponent<tk2dSprite>().spriteId = numIDMale[4];
		playerFemale.GetComponent<tk2dSprite>().spriteId = numIDFemale[4];			
		classSelected = 4;	
			ReinitAll();
	}		
	
	
	/// <summary>
	/// Turns off only the named toggle; class selection and dice state are untouched.
	/// </summary>
	void ReUpWarrior()
	{
		WarriorSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
	}
	
	void ReUpArcher()
	{
		ArcherSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
	}	
	
	void ReUpPriest()
	{
		PriestSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
	}	
	
	void ReUpMage()
	{
		MageSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
	}

	void ReUpThief()
	{
		ThiefSelect.GetComponent<tk2dUIToggleButton>().IsOn = false;
	}
	
	/// <summary>
	/// Leaves the screen: restores the entry class and replaces an empty slot (-1) of that class
	/// with die 0, so the scene being returned to never sees -1 for that class. Slots of other
	/// classes edited during the visit are left as they are.
	/// </summary>
	void Back()
	{
		
		
		GlobalData.PLAYER_CLASSNUM = entryClass;
		
		if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] == -1)
			GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] = 0;
			
		if(GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM] == -1)
			GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM] = 0;	
			
		// Returns to the scene that opened this screen, named by GlobalData.pageToReload.
		Application.LoadLevel(GlobalData.pageToReload);
	}
	
	/// <summary>
	/// Fills the set 2 viewer for the die stored in playerDiceSet row numSet (0 = set 1, 1 = set 2,
	/// 2 = preview): the textured preview dice, six damage and six effect mini-faces, a big face
	/// showing damage face 0, and pad, number, type and rarity labels.
	/// </summary>
	void InitSet2(int numSet)
	{		
		// The previous detail instance is removed and the big view hidden, so a freshly opened set
		// starts with the spinning dice rather than an enlarged face.
		Object.DestroyImmediate(actualDetail2);
		bigDice2.SetActive(false);

		
		// The die index comes from the class being edited; the damage and effect values select
		// rows of GameRPGData.damageDice and effectDice.
		dieDamageNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[numSet,classSelected]].dieDamage;
		dieEffectNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[numSet,classSelected]].dieEffect;
		dieRarity = GameRPGData.playerDice[GlobalData.playerDiceSet[numSet,classSelected]].rarity;
		InitDiceSelect(numSet);
		
		//Mini Dice
		for(int dieNum = 0 ; dieNum < 6 ; dieNum++)
		{
		dice1Sprites = miniSet2Damage[dieNum].GetComponentsInChildren<tk2dSprite>();
		dice2Sprites = miniSet2Effect[dieNum].GetComponentsInChildren<tk2dSprite>();
			
		// Child sprite 2 shows rarity and child 3 shows the face symbol; symbol values start at 1,
		// so value 3 uses numIDSymbolDamage[2].
		dice1Sprites[2].spriteId = numIDRarity[dieRarity];
		dice1Sprites[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, dieNum]-1];
		dice2Sprites[2].spriteId = numIDRarity[dieRarity];
		dice2Sprites[3].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, dieNum]-1];
		}
		
		//Big Dice
		bigFond2.GetComponent<tk2dSprite>().spriteId = numIDFond[0];
		// The big view opens on damage face 0, matching what ToggleMini2 shows for mini-face 1.
		bigEffect2.GetComponent<tk2dSprite>().spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, 0]-1];
		bigRarity2.GetComponent<tk2dSprite>().spriteId = numIDRarity[dieRarity];
		actualDetail2 = Instantiate(dataDetailsDamages[GameRPGData.damageDice[dieDamageNumber,0]-1],bigDetail2.transform.position, bigDetail2.transform.rotation) as GameObject;
		actualDetail2.transform.parent = bigDetail2.transform;
	
		// SetTxt reads the die through PLAYER_CLASSNUM, while the lines above use classSelected;
		// ReinitAll and Start keep the two equal.
		SetTxt(GlobalData.playerDiceSet[numSet,GlobalData.PLAYER_CLASSNUM]);
		
		// typeNumber and rarityTxt were written by the SetTxt call just above.
		set2Pad.GetComponent<tk2dSprite>().spriteId = numIDPadType[typeNumber];
		set2NumberTxt.GetComponent<tk2dTextMesh>().text = ""+GlobalData.playerDiceSet[numSet,classSelected];
		set2NumberTxt.GetComponent<tk2dTextMesh>().Commit();
		set2TypeTxt.GetComponent<tk2dTextMesh>().text = type;
		set2TypeTxt.GetComponent<tk2dTextMesh>().Commit();
		set2RarityTxt.GetComponent<tk2dTextMesh>().text = rarityTxt;
		set2RarityTxt.GetComponent<tk2dTextMesh>().Commit();
	}
	
			
	/// <summary>
	/// Loads the detail prefabs by number so array slot n-1 matches symbol value n, loads the tile
	/// and tag prefabs, handles the first-run case and then builds the grid.
	/// </summary>
	void InitData()
	{	
	
	
		//STYLES
		for(int i = 1 ; i <= 10 ; i++)
			dataDetailsDamages[i-1] = Resources.Load("Prefabs/Dice/Damage"+i) as GameObject;
			
		for(int i = 1 ; i <= 40 ; i++)
			dataDetailsEffects[i-1] = Resources.Load("Prefabs/Dice/Effect"+i) as GameObject;	
	
		
		// These prefab references are needed before ShowOwnedDice runs at the end of this method.
		diceChoose = Resources.Load("Prefabs/Dice/DiceChoose") as GameObject;
		diceNew = Resources.Load("Prefabs/Dice/NewTag") as GameObject;
		//Search Owned Dice
		
		set1full = true;
		// Overridden by Start after InitData returns; the values only matter if another caller
		// relies on them.
		set2full = true;
		// An ownedDice array of length 2 is treated as a first run: the array is replaced by 71
		// entries (one per die index 0 to 70) and this class's two slots are emptied.
		if(GlobalData.ownedDice.Length == 2)
		{
			GlobalData.ownedDice = new int[71];
			
			// Seeds dice 0, 1 and 2 as owned by storing their own index, and flags them new;
			// ownedNew is not reallocated, so it must already have at least 3 entries. Die 0
			// stores 0, which elsewhere means not owned, but every check exempts i == 0.
			for(int i=0 ; i <= 2 ; i++)
			{
				GlobalData.ownedDice[i]=i;
				GlobalData.ownedNew[i]=true;
			}	
		GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] = -1;
		GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM] = -1;
		set1full = false;
		set2full = false;
		
		}
		
		// The grid filters by PLAYER_CLASSNUM, so classSelected is aligned with it before
		// building.
		classSelected = GlobalData.PLAYER_CLASSNUM;
		ShowOwnedDice();
		
		
	}
	
	
	/// <summary>
	/// Looks up die diceSetNum and writes the shared fields type, rarityNum, typeNumber and
	/// rarityTxt. For example, class "ARCHER" with rarity 2 gives typeNumber 2 and "RARE".
	/// </summary>
	void SetTxt(int diceSetNum)
	{
		
		// classe is compared against fixed uppercase names; a string that matches none leaves
		// typeNumber at its previous value.
		type = GameRPGData.playerDice[diceSetNum].classe;
	
		rarityNum = GameRPGData.playerDice[diceSetNum].rarity;
		if(type == "BASIC")
			typeNumber = 0;
		else if(type == "WARRIOR")
			typeNumber = 1;		
		else if(type == "ARCHER")
			typeNumber = 2;
		else if(type == "PRIEST")
			typeNumber = 3;		
		else if(type == "MAGE")
			typeNumber = 4;
		else if(type == "THIEF")
			typeNumber = 5;				
		else if(type == "MONSTER")
			typeNumber = 6;			
				
				
			
		// Rarity 0 to 3 maps to a label; any other value leaves rarityTxt from the previous call.
		switch (rarityNum)
		{
			
		case 0:
			rarityTxt = "COMMON";
			break;
		case 1:
			rarityTxt = "UNCOM.";
			break;
		case 2:
			rarityTxt = "RARE";
			break;
		case 3:
			rarityTxt = "EPIC";
			break;
		}
	
	}
	
	
	//Function to call when a mini dice is select ON DICE VIEWER SET 2
	void ToggleMini2(int dieNum)	
	{
		// Destroyed first in both branches, so opening a face or closing the view never leaves an
		// old detail instance behind.
		Object.DestroyImmediate(actualDetail2);
		
		// A new mini-face opens the big view and hides the spinning dice; clicking the same face
		// again falls to the else branch and closes it.
		if(lastButtonSelect2 != dieNum)
		{
			lastButtonSelect2 = dieNum;
			dice[2].SetActive(false);
			dice[3].SetActive(false);
			bigDice2.SetActive(true);		
			// dieNum arrives 1-based: 1 to 6 are damage faces and 7 to 12 are effect faces. For
			// example, 8 becomes 7 here, takes the effect branch, and becomes effect face 1.
			dieNum--;
			

			// Always reads the preview row (2), which DiceChoose, SwitchSet1 and SwitchSet2 set
			// before the viewer is shown.
			dieDamageNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[2,classSelected]].dieDamage;
			dieEffectNumber = GameRPGData.playerDice[GlobalData.playerDiceSet[2,classSelected]].dieEffect;
			dieRarity = GameRPGData.playerDice[GlobalData.playerDiceSet[2,classSelected]].rarity;
			
		
			//DIE DAMAGE NUMBER
			if(dieNum <= 5)
			{
				bigFond2.GetComponent<tk2dSprite>().spriteId = numIDFond[0];
				bigEffect2.GetComponent<tk2dSprite>().spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, dieNum]-1];
				bigRarity2.GetComponent<tk2dSprite>().spriteId = numIDRarity[dieRarity];
				actualDetail2 = Instantiate(dataDetailsDamages[GameRPGData.damageDice[dieDamageNumber,dieNum]-1],bigDetail2.transform.position, bigDetail2.transform.rotation) as GameObject;
				actualDetail2.transform.parent = bigDetail2.transform;
			}
			//DIE EFFECT NUMBER
			else
			{
				// Shifts effect buttons 6 to 11 onto effect face indices 0 to 5, and switches the
				// background to the effect variant.
				dieNum -=6;
				bigFond2.GetComponent<tk2dSprite>().spriteId = numIDFond[1];
				bigEffect2.GetComponent<tk2dSprite>().spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, dieNum]-1];
				bigRarity2.GetComponent<tk2dSprite>().spriteId = numIDRarity[dieRarity];
				actualDetail2 = Instantiate(dataDetailsEffects[GameRPGData.effectDice[dieEffectNumber,dieNum]-1],bigDetail2.transform.position, bigDetail2.transform.rotation) as GameObject;
				actualDetail2.transform.parent = bigDetail2.transform;
			}
		}
		else
		{
			// Closing restores the spinning dice and resets lastButtonSelect2 so the next click on
			// any face opens it.
			dice[2].SetActive(true);
			dice[3].SetActive(true);
			bigDice2.SetActive(false);
			lastButtonSelect2 = -1;
		
		}
	}
	
	/// <summary>
	/// Builds the tile grid for PLAYER_CLASSNUM in four passes over dice 0 to 70, one per rarity
	/// from 0 to 3, so tiles are ordered by rarity and then by index. Each pass places tiles seven
	/// per row, 130 units apart, starting at (-374, -85). It marks owned tiles as bouncing and
	/// locked ones as dimmed with how to earn them, and places the two cancel markers on the tiles
	/// matching the chosen sets.
	/// </summary>
	void ShowOwnedDice()
	{
		//First x position
		float xStart = -374;
		// diceLoc acts as a moving cursor; each tile is spawned at its current position and the
		// cursor then advances.
		float yStart = -85;
		float zStart = -0.01f;
		
		
		// Column and row counters shared by all four passes, so later rarities continue the same
		// grid rather than starting a new one.
		int xBoucle = 0;
		int yBoucle = 0;
		diceLoc.transform.localPosition = new Vector3(xStart, yStart, zStart);
		
		//COMMON DICES
		for(int i = 0 ; i <= 70 ; i++)
		{
			// Keeps dice usable by any class (classeNum -1) or by the current class, restricted to
			// rarity 0 in this pass; the non-short-circuit & evaluates both sides but gives the
			// same result as && here.
			if((GameRPGData.playerDice[i].classeNum == -1 || GameRPGData.playerDice[i].classeNum == GlobalData.PLAYER_CLASSNUM) & GameRPGData.playerDice[i].rarity == 0)
			{
				
				// Each tile is parented under contentLoc and recorded in aPlacer so ReinitAll can
				// destroy it later.
				aPlacer.Add(Instantiate(diceChoose, diceLoc.transform.position, diceLoc.transform.rotation) as GameObject);
				aPlacer[aPlacer.Count-1].transform.parent = contentLoc.transform;			
				// The name carries the die index so DiceChoose and AddSet can find the tile with
				// GameObject.Find.
				aPlacer[aPlacer.Count-1].name = "DiceChoose"+i;

				
				//Si Collectible on ajoute l'effet visuel
				if(i==0 || GlobalData.ownedDice[i] != 0)
				{
					// Die 0 always counts as owned; any other die counts as owned when its
					// ownedDice entry is non-zero.
					aPlacer[aPlacer.Count-1].AddComponent<BouncingButton>();
				}
					
				// findSquare's child order is relied on below: 0 type square, 2 and 6 rarity, 3
				// damage symbol, 7 effect symbol.
				findButton = aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>();
				findTxt = aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>();
				findSquare = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
				
				// The button sends ownedDice[i]+1 to DiceChoose, which subtracts 1; the +1 keeps
				// die 0's message from being 0. For example, an entry of 5 sends 6 and DiceChoose
				// uses 5.
				findButton.messageOption = GlobalData.ownedDice[i]+1;
				findButton.targetObject = diceManager;
				findTxt.text = ""+i;
				findTxt.Commit();
				
				// Fills typeNumber for the square below; it must come before numIDSquareType is
				// indexed.
				SetTxt(i);
				
				findSquare[0].spriteId = numIDSquareType[typeNumber];
				
				dieDamageNumber = GameRPGData.playerDice[i].dieDamage;
				dieEffectNumber = GameRPGData.playerDice[i].dieEffect;
				// A tile previews damage face 5 and effect face 4 of its die, with values shifted
				// down by one as in InitSet2.
				findSquare[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, 5]-1];
				findSquare[7].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, 4]-1];

				findSquare[2].spriteId = numIDRarity[GameRPGData.playerDice[i].rarity];
				findSquare[6].spriteId = numIDRarity[GameRPGData.playerDice[i].rarity];

				//NEW
				GameObject newTransition = Instantiate(diceNew, diceLoc.transform.position, diceLoc.transform.rotation) as GameObject;
				// The tag sits at (-26, 26) relative to its tile and keeps the prefab's own sprite
				// only while the die is flagged new.
				newTransition.transform.parent = aPlacer[aPlacer.Count-1].transform;
				newTransition.transform.localPosition = new Vector3(-26 , 26 ,- 0.1f );			
				// The new flag is consumed on the first display, so on every later build the tag
				// shows the rarity sprite instead.
				if(GlobalData.ownedNew[i])
				{
					GlobalData.ownedNew[i] = false;
				}
				else
				{
					if(GameRPGData.playerDice[i].rarity == 0)
						newTransition.GetComponent<tk2dSprite>().spriteId = 42; //IN Use COMMON
					else if (GameRPGData.playerDice[i].rarity == 1)
						newTransition.GetComponent<tk2dSprite>().spriteId = 39; //IN Use UNCOMMON
					else if (GameRPGData.playerDice[i].rarity == 2)
						newTransition.GetComponent<tk2dSprite>().spriteId = 41; //IN Use RARE
					else if (GameRPGData.playerDice[i].rarity == 3)
						newTransition.GetComponent<tk2dSprite>().spriteId = 40; //IN Use EPIC
				}
				
				//Cancel Buttons
				if(GlobalData.ownedDice[i] == GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM])
				{			
					// The cancel marker sits 32 left of and 35 below the matching tile, in the
					// same local space.
					float valXcancel = aPlacer[aPlacer.Count-1].transform.localPosition.x - 32;
					float valYcancel = aPlacer[aPlacer.Count-1].transform.localPosition.y - 35;
					//Cancel1
					miniCancel1.SetActive(true);
					miniCancel1.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);	
					
					// When set 1 holds die 0, every unowned die (ownedDice 0) also matches the
					// check above, so the marker is pinned to the first tile placed instead of
					// following each match.
					if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] == 0)
					{	
						valXcancel = aPlacer[0].transform.localPosition.x - 32;
						valYcancel = aPlacer[0].transform.localPosition.y - 35;
						miniCancel1.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);	
					}					
				}
				else if(GlobalData.ownedDice[i] == GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM])
				{
					//Cancel2
					miniCancel2.SetActive(true);	
					// Set 2's marker is only checked when set 1 did not match; when several tiles
					// match, it ends on the last one placed.
					float valXcancel = aPlacer[aPlacer.Count-1].transform.localPosition.x - 32;
					float valYcancel = aPlacer[aPlacer.Count-1].transform.localPosition.y - 35;	
					miniCancel2.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);				
				}
				
				
				//MISE EN PLACE
				xBoucle ++;
					// After seven tiles the column resets and the row drops by 130. For example,
					// the eighth tile is placed at (-374, -215).
					if(xBoucle == 7)
					{
						xBoucle = 0;
						yBoucle ++;
					}
				diceLoc.transform.localPosition = new Vector3(xStart + xBoucle*130, yStart-yBoucle*130, zStart);
				
				// Die 0 is never locked; other dice lock when their ownedDice entry is 0.
				if(i != 0)
				{
				if(GlobalData.ownedDice[i] == 0)
				{
				
				// Disabling the button stops a locked tile from sending DiceChoose a value.
				aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().enabled = false; 
					
					
					//Ajouter la case verrouillé ici
					GameObject lockedPad = Instantiate(Resources.Load("Prefabs/Dice/LockPad") as GameObject, aPlacer[aPlacer.Count-1].transform.position, aPlacer[aPlacer.Count-1].transform.rotation)  as GameObject;
					// The lock pad is parented under the tile, so the GetComponentsInChildren call
					// below also returns its sprites.
					lockedPad.transform.parent = aPlacer[aPlacer.Count-1].transform;
					lockedPad.transform.localPosition = new Vector3(-20, -20, -0.15f);


					//On atténue les couleurs
					findSquare = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
					
					// Alpha 0.2 dims the first nine sprites; the prefab plus the lock pad must
					// supply at least nine, or indexing throws.
					findSquare[0].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[1].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[2].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[3].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[4].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[5].color = new Color (1, 1 ,1 , 0.2f);	
					findSquare[6].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[7].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[8].color = new Color (1, 1 ,1 , 0.2f);
					
						// This local array hides the findTxt field inside this block; text 0 is
						// the die number and text 1 receives the unlock hint.
						tk2dTextMesh[] findTxt = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dTextMesh>();
						findTxt[0].color = new Color (1, 1 ,1 , 0.2f);
			
					// rewardMode 0 to 4 picks a game-mode label; any other value leaves it empty,
					// so only "Dungeon" and the level are shown.
					int rewardMode = GameRPGData.playerDice[i].rewardMode;
					string textMode = "";
					
					if(rewardMode == 0)
						textMode = "Puzzle\n";	
					if(rewardMode == 1)
						textMode = "Boardgame\n";
					if(rewardMode == 2)
						textMode = "Adv. Void\n";
					if(rewardMode == 3)
						textMode = "Rogue\n";
					if(rewardMode == 4)
						textMode = "Rogue Void\n";
						
					// For example, rewardMode 3 with rewardLevel 12 shows "Rogue" on one line and
					// "Dungeon 12" on the next.
					findTxt[1].text = textMode+"Dungeon "+GameRPGData.playerDice[i].rewardLevel;
				
				}
				}
			}
						
			
		}
		
		//UNCOMMON DICES
		for(int i = 0 ; i <= 70 ; i++)
		{
			// Uncommon pass: same tile building as the common pass, filtered on rarity 1,
			// continuing the grid cursor where the common pass stopped.
			if((GameRPGData.playerDice[i].classeNum == -1 || GameRPGData.playerDice[i].classeNum == GlobalData.PLAYER_CLASSNUM) & GameRPGData.playerDice[i].rarity == 1)
			{
				
				aPlacer.Add(Instantiate(diceChoose, diceLoc.transform.position, diceLoc.transform.rotation) as GameObject);
				aPlacer[aPlacer.Count-1].transform.parent = contentLoc.transform;			
				aPlacer[aPlacer.Count-1].name = "DiceChoose"+i;

				
				//Si Collectible on ajoute l'effet visuel
				if(i==0 || GlobalData.ownedDice[i] != 0)
				{
					aPlacer[aPlacer.Count-1].AddComponent<BouncingButton>();
				}
					
				findButton = aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>();
				findTxt = aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>();
				findSquare = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
				
				findButton.messageOption = GlobalData.ownedDice[i]+1;
				findButton.targetObject = diceManager;
				findTxt.text = ""+i;
				findTxt.Commit();
				
				SetTxt(i);
				

				// typeNumber here comes from SetTxt(i) just above, not from any earlier die.
				findSquare[0].spriteId = numIDSquareType[typeNumber];
				
				dieDamageNumber = GameRPGData.playerDice[i].dieDamage;
				dieEffectNumber = GameRPGData.playerDice[i].dieEffect;
				findSquare[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, 5]-1];
				findSquare[7].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, 4]-1];

				findSquare[2].spriteId = numIDRarity[GameRPGData.playerDice[i].rarity];
				findSquare[6].spriteId = numIDRarity[GameRPGData.playerDice[i].rarity];
				

				
				//NEW
				GameObject newTransition = Instantiate(diceNew, diceLoc.transform.position, diceLoc.transform.rotation) as GameObject;
				newTransition.transform.parent = aPlacer[aPlacer.Count-1].transform;
				newTransition.transform.localPosition = new Vector3(-26 , 26 ,- 0.1f );			
				// The new flag is consumed here as in the common pass, so each die's default tag
				// appears on only one build.
				if(GlobalData.ownedNew[i])
				{
					GlobalData.ownedNew[i] = false;
				}
				else
				{
					if(GameRPGData.playerDice[i].rarity == 0)
						newTransition.GetComponent<tk2dSprite>().spriteId = 42; //IN Use COMMON
					else if (GameRPGData.playerDice[i].rarity == 1)
						newTransition.GetComponent<tk2dSprite>().spriteId = 39; //IN Use UNCOMMON
					else if (GameRPGData.playerDice[i].rarity == 2)
						newTransition.GetComponent<tk2dSprite>().spriteId = 41; //IN Use RARE
					else if (GameRPGData.playerDice[i].rarity == 3)
						newTransition.GetComponent<tk2dSprite>().spriteId = 40; //IN Use EPIC
				}
				
				
				//Cancel Buttons
				if(GlobalData.ownedDice[i] == GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM])
				{			
					float valXcancel = aPlacer[aPlacer.Count-1].transform.localPosition.x - 32;
					float valYcancel = aPlacer[aPlacer.Count-1].transform.localPosition.y - 35;
					//Cancel1
					miniCancel1.SetActive(true);
					miniCancel1.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);	
					
					// Same pin to the first tile when set 1 holds die 0.
					if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] == 0)
					{	
						valXcancel = aPlacer[0].transform.localPosition.x - 32;
						valYcancel = aPlacer[0].transform.localPosition.y - 35;
						miniCancel1.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);	
					}					
				}
				else if(GlobalData.ownedDice[i] == GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM])
				{
					//Cancel2
					miniCancel2.SetActive(true);	
					float valXcancel = aPlacer[aPlacer.Count-1].transform.localPosition.x - 32;
					float valYcancel = aPlacer[aPlacer.Count-1].transform.localPosition.y - 35;	
					miniCancel2.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);				
				}				
				
				
				
				
				//MISE EN PLACE
				xBoucle ++;
					// Seven tiles per row, as in the common pass.
					if(xBoucle == 7)
					{
						xBoucle = 0;
						yBoucle ++;
					}
				diceLoc.transform.localPosition = new Vector3(xStart + xBoucle*130, yStart-yBoucle*130, zStart);
				
				if(i != 0)
				{
				if(GlobalData.ownedDice[i] == 0)
				{
				
				// Locked uncommon tiles get the same disabled button, lock pad, dimming and unlock
				// hint as common ones.
				aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().enabled = false; 
					
					
					//Ajouter la case verrouillé ici
					GameObject lockedPad = Instantiate(Resources.Load("Prefabs/Dice/LockPad") as GameObject, aPlacer[aPlacer.Count-1].transform.position, aPlacer[aPlacer.Count-1].transform.rotation)  as GameObject;
					lockedPad.transform.parent = aPlacer[aPlacer.Count-1].transform;
					lockedPad.transform.localPosition = new Vector3(-20, -20, -0.15f);


					//On atténue les couleurs
					findSquare = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
					
					findSquare[0].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[1].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[2].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[3].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[4].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[5].color = new Color (1, 1 ,1 , 0.2f);	
					findSquare[6].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[7].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[8].color = new Color (1, 1 ,1 , 0.2f);
					
						tk2dTextMesh[] findTxt = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dTextMesh>();
						findTxt[0].color = new Color (1, 1 ,1 , 0.2f);
			
					int rewardMode = GameRPGData.playerDice[i].rewardMode;
					string textMode = "";
					
					if(rewardMode == 0)
						textMode = "Puzzle\n";	
					if(rewardMode == 1)
						textMode = "Boardgame\n";
					if(rewardMode == 2)
						textMode = "Adv. Void\n";
					if(rewardMode == 3)
						textMode = "Rogue\n";
					if(rewardMode == 4)
						textMode = "Rogue Void\n";
						
					// Unlock hint built from rewardMode and rewardLevel, as in the common pass.
					findTxt[1].text = textMode+"Dungeon "+GameRPGData.playerDice[i].rewardLevel;
				
				}
				}
			}
						
			
		}
		
		//RARE DICES
		for(int i = 0 ; i <= 70 ; i++)
		{
			// Rare pass: identical tile building filtered on rarity 2.
			if((GameRPGData.playerDice[i].classeNum == -1 || GameRPGData.playerDice[i].classeNum == GlobalData.PLAYER_CLASSNUM) & GameRPGData.playerDice[i].rarity == 2)
			{

				aPlacer.Add(Instantiate(diceChoose, diceLoc.transform.position, diceLoc.transform.rotation) as GameObject);
				aPlacer[aPlacer.Count-1].transform.parent = contentLoc.transform;			
				aPlacer[aPlacer.Count-1].name = "DiceChoose"+i;

				
				//Si Collectible on ajoute l'effet visuel
				if(i==0 || GlobalData.ownedDice[i] != 0)
				{
					aPlacer[aPlacer.Count-1].AddComponent<BouncingButton>();
				}
					
				findButton = aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>();
				findTxt = aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>();
				findSquare = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
				
				// The message value is ownedDice[i]+1, as in the common pass.
				findButton.messageOption = GlobalData.ownedDice[i]+1;
				findButton.targetObject = diceManager;
				findTxt.text = ""+i;
				findTxt.Commit();
				
				SetTxt(i);
				

				findSquare[0].spriteId = numIDSquareType[typeNumber];
				
				dieDamageNumber = GameRPGData.playerDice[i].dieDamage;
				dieEffectNumber = GameRPGData.playerDice[i].dieEffect;
				findSquare[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, 5]-1];
				findSquare[7].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, 4]-1];

				findSquare[2].spriteId = numIDRarity[GameRPGData.playerDice[i].rarity];
				findSquare[6].spriteId = numIDRarity[GameRPGData.playerDice[i].rarity];

				//NEW
				GameObject newTransition = Instantiate(diceNew, diceLoc.transform.position, diceLoc.transform.rotation) as GameObject;
				newTransition.transform.parent = aPlacer[aPlacer.Count-1].transform;
				newTransition.transform.localPosition = new Vector3(-26 , 26 ,- 0.1f );			
				if(GlobalData.ownedNew[i])
				{
					GlobalData.ownedNew[i] = false;
				}
				else
				{
					if(GameRPGData.playerDice[i].rarity == 0)
						newTransition.GetComponent<tk2dSprite>().spriteId = 42; //IN Use COMMON
					else if (GameRPGData.playerDice[i].rarity == 1)
						newTransition.GetComponent<tk2dSprite>().spriteId = 39; //IN Use UNCOMMON
					else if (GameRPGData.playerDice[i].rarity == 2)
						newTransition.GetComponent<tk2dSprite>().spriteId = 41; //IN Use RARE
					else if (GameRPGData.playerDice[i].rarity == 3)
						newTransition.GetComponent<tk2dSprite>().spriteId = 40; //IN Use EPIC
				}
				
				//Cancel Buttons
				if(GlobalData.ownedDice[i] == GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM])
				{			
					float valXcancel = aPlacer[aPlacer.Count-1].transform.localPosition.x - 32;
					float valYcancel = aPlacer[aPlacer.Count-1].transform.localPosition.y - 35;
					//Cancel1
					miniCancel1.SetActive(true);
					miniCancel1.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);	
					
					// Same pin to the first tile when set 1 holds die 0.
					if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] == 0)
					{	
						valXcancel = aPlacer[0].transform.localPosition.x - 32;
						valYcancel = aPlacer[0].transform.localPosition.y - 35;
						miniCancel1.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);	
					}					
				}
				else if(GlobalData.ownedDice[i] == GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM])
				{
					//Cancel2
					miniCancel2.SetActive(true);	
					float valXcancel = aPlacer[aPlacer.Count-1].transform.localPosition.x - 32;
					float valYcancel = aPlacer[aPlacer.Count-1].transform.localPosition.y - 35;	
					miniCancel2.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);				
				}				
				
				//MISE EN PLACE
				xBoucle ++;
					// Seven-column wrap, sharing counters with the earlier passes.
					if(xBoucle == 7)
					{
						xBoucle = 0;
						yBoucle ++;
					}
				diceLoc.transform.localPosition = new Vector3(xStart + xBoucle*130, yStart-yBoucle*130, zStart);
				
				if(i != 0)
				{
				if(GlobalData.ownedDice[i] == 0)
				{
				
				// Locked rare tiles are disabled and dimmed like the others.
				aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().enabled = false; 
					
					
					//Ajouter la case verrouillé ici
					GameObject lockedPad = Instantiate(Resources.Load("Prefabs/Dice/LockPad") as GameObject, aPlacer[aPlacer.Count-1].transform.position, aPlacer[aPlacer.Count-1].transform.rotation)  as GameObject;
					lockedPad.transform.parent = aPlacer[aPlacer.Count-1].transform;
					lockedPad.transform.localPosition = new Vector3(-20, -20, -0.15f);


					//On atténue les couleurs
					findSquare = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
					
					findSquare[0].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[1].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[2].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[3].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[4].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[5].color = new Color (1, 1 ,1 , 0.2f);	
					findSquare[6].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[7].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[8].color = new Color (1, 1 ,1 , 0.2f);
					
						tk2dTextMesh[] findTxt = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dTextMesh>();
						findTxt[0].color = new Color (1, 1 ,1 , 0.2f);
			
					int rewardMode = GameRPGData.playerDice[i].rewardMode;
					string textMode = "";
					
					if(rewardMode == 0)
						textMode = "Puzzle\n";	
					if(rewardMode == 1)
						textMode = "Boardgame\n";
					if(rewardMode == 2)
						textMode = "Adv. Void\n";
					if(rewardMode == 3)
						textMode = "Rogue\n";
					if(rewardMode == 4)
						textMode = "Rogue Void\n";
						
					findTxt[1].text = textMode+"Dungeon "+GameRPGData.playerDice[i].rewardLevel;
				
				}
				}
			}
						
		}
		
		//EPIC DICES
		for(int i = 0 ; i <= 70 ; i++)
		{
			// Epic pass: identical tile building filtered on rarity 3; it places the last tiles of
			// the grid.
			if((GameRPGData.playerDice[i].classeNum == -1 || GameRPGData.playerDice[i].classeNum == GlobalData.PLAYER_CLASSNUM) & GameRPGData.playerDice[i].rarity == 3)
			{
				aPlacer.Add(Instantiate(diceChoose, diceLoc.transform.position, diceLoc.transform.rotation) as GameObject);
				aPlacer[aPlacer.Count-1].transform.parent = contentLoc.transform;			
				aPlacer[aPlacer.Count-1].name = "DiceChoose"+i;

				
				//Si Collectible on ajoute l'effet visuel
				if(i==0 || GlobalData.ownedDice[i] != 0)
				{
					aPlacer[aPlacer.Count-1].AddComponent<BouncingButton>();
				}
					
				findButton = aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>();
				findTxt = aPlacer[aPlacer.Count-1].GetComponentInChildren<tk2dTextMesh>();
				findSquare = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
				
				// The message value is ownedDice[i]+1, as in the common pass.
				findButton.messageOption = GlobalData.ownedDice[i]+1;
				findButton.targetObject = diceManager;
				findTxt.text = ""+i;
				findTxt.Commit();
				
				SetTxt(i);
				

				findSquare[0].spriteId = numIDSquareType[typeNumber];
				
				dieDamageNumber = GameRPGData.playerDice[i].dieDamage;
				dieEffectNumber = GameRPGData.playerDice[i].dieEffect;
				findSquare[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, 5]-1];
				findSquare[7].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, 4]-1];

				findSquare[2].spriteId = numIDRarity[GameRPGData.playerDice[i].rarity];
				findSquare[6].spriteId = numIDRarity[GameRPGData.playerDice[i].rarity];


				//NEW
				GameObject newTransition = Instantiate(diceNew, diceLoc.transform.position, diceLoc.transform.rotation) as GameObject;
				newTransition.transform.parent = aPlacer[aPlacer.Count-1].transform;
				newTransition.transform.localPosition = new Vector3(-26 , 26 ,- 0.1f );			
				if(GlobalData.ownedNew[i])
				{
					GlobalData.ownedNew[i] = false;
				}
				else
				{
					if(GameRPGData.playerDice[i].rarity == 0)
						newTransition.GetComponent<tk2dSprite>().spriteId = 42; //IN Use COMMON
					else if (GameRPGData.playerDice[i].rarity == 1)
						newTransition.GetComponent<tk2dSprite>().spriteId = 39; //IN Use UNCOMMON
					else if (GameRPGData.playerDice[i].rarity == 2)
						newTransition.GetComponent<tk2dSprite>().spriteId = 41; //IN Use RARE
					else if (GameRPGData.playerDice[i].rarity == 3)
						newTransition.GetComponent<tk2dSprite>().spriteId = 40; //IN Use EPIC
				}
				
				//Cancel Buttons
				if(GlobalData.ownedDice[i] == GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM])
				{			
					float valXcancel = aPlacer[aPlacer.Count-1].transform.localPosition.x - 32;
					float valYcancel = aPlacer[aPlacer.Count-1].transform.localPosition.y - 35;
					//Cancel1
					miniCancel1.SetActive(true);
					miniCancel1.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);	
					
					// Same pin to the first tile when set 1 holds die 0.
					if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] == 0)
					{	
						valXcancel = aPlacer[0].transform.localPosition.x - 32;
						valYcancel = aPlacer[0].transform.localPosition.y - 35;
						miniCancel1.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);	
					}					
				}
				else if(GlobalData.ownedDice[i] == GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM])
				{
					//Cancel2
					miniCancel2.SetActive(true);	
					float valXcancel = aPlacer[aPlacer.Count-1].transform.localPosition.x - 32;
					float valYcancel = aPlacer[aPlacer.Count-1].transform.localPosition.y - 35;	
					miniCancel2.transform.localPosition = new Vector3(valXcancel, valYcancel, -0.2f);				
				}
				
				//MISE EN PLACE
				xBoucle ++;
					// Seven-column wrap, as in the earlier passes.
					if(xBoucle == 7)
					{
						xBoucle = 0;
						yBoucle ++;
					}
				diceLoc.transform.localPosition = new Vector3(xStart + xBoucle*130, yStart-yBoucle*130, zStart);
				
				if(i != 0)
				{
				if(GlobalData.ownedDice[i] == 0)
				{
				
				// Locked epic tiles are disabled and dimmed like the others.
				aPlacer[aPlacer.Count-1].GetComponent<tk2dButtonOriginal>().enabled = false; 
					
					
					//Ajouter la case verrouillé ici
					GameObject lockedPad = Instantiate(Resources.Load("Prefabs/Dice/LockPad") as GameObject, aPlacer[aPlacer.Count-1].transform.position, aPlacer[aPlacer.Count-1].transform.rotation)  as GameObject;
					lockedPad.transform.parent = aPlacer[aPlacer.Count-1].transform;
					lockedPad.transform.localPosition = new Vector3(-20, -20, -0.15f);


					//On atténue les couleurs
					findSquare = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dSprite>();
					
					findSquare[0].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[1].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[2].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[3].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[4].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[5].color = new Color (1, 1 ,1 , 0.2f);	
					findSquare[6].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[7].color = new Color (1, 1 ,1 , 0.2f);
					findSquare[8].color = new Color (1, 1 ,1 , 0.2f);
					
						tk2dTextMesh[] findTxt = aPlacer[aPlacer.Count-1].GetComponentsInChildren<tk2dTextMesh>();
						findTxt[0].color = new Color (1, 1 ,1 , 0.2f);
			
					int rewardMode = GameRPGData.playerDice[i].rewardMode;
					string textMode = "";
					
					if(rewardMode == 0)
						textMode = "Puzzle\n";	
					if(rewardMode == 1)
						textMode = "Boardgame\n";
					if(rewardMode == 2)
						textMode = "Adv. Void\n";
					if(rewardMode == 3)
						textMode = "Rogue\n";
					if(rewardMode == 4)
						textMode = "Rogue Void\n";
						
					findTxt[1].text = textMode+"Dungeon "+GameRPGData.playerDice[i].rewardLevel;
				
				}
				}
			}
						
			
		}
				
	}
	
	/// <summary>
	/// Empties one slot of the current class: setnum 1 clears set 1 and any other value clears set
	/// 2. It hides that slot's holder, cancel marker, viewer and preview dice, then picks a prompt
	/// by whether the other slot is still full. The Start button and text drop to 50% alpha, since
	/// StartRPG now refuses to start.
	/// </summary>
	void ClearSet(int setnum)
	{
		// The change is written only to GlobalData here; no save call follows.
		AudioController.Play("SubClick");
		
		
		// Only the value 1 selects set 1; 0, 2 or any other number clears set 2.
		if(setnum == 1){
			Object.DestroyImmediate(actualDetail);
			diceSet2Contain.SetActive(false);
			miniCancel1.SetActive(false);
			
			set1full = false;
			holderSet1.SetActive(false);
			
			dice[2].SetActive(false);
			dice[3].SetActive(false);
			
			
			// -1 marks the slot empty for StartRPG, Back, ReinitAll and the next DiceChoose.
			GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] = -1 ;
			
			// textIntro2 prompts for the remaining slot when the other is still full; textIntro
			// shows when both are empty.
			if(set2full == true)
			{
				textIntro2.SetActive(true);
				textIntro.SetActive(false);	
			}
			else
			{
				textIntro.SetActive(true);
				textIntro2.SetActive(false);			
			}
			
			// Dimmed to half alpha to mirror the full white that DiceChoose and Start apply once
			// both slots are full.
			buttonStart.GetComponent<tk2dSprite>().color = new Color(1, 1, 1 , 0.50f);
			textStart.GetComponent<tk2dTextMesh>().color = new Color(1,1,1,0.5f);
		}
		else
		{
			Object.DestroyImmediate(actualDetail);
			diceSet2Contain.SetActive(false);
			miniCancel2.SetActive(false);
			
			set2full = false;
			holderSet2.SetActive(false);
			
			dice[2].SetActive(false);
			dice[3].SetActive(false);
		
			// Same clearing for set 2.
			GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM] = -1 ;
			
			if(set1full == true)
			{
				textIntro2.SetActive(true);
				textIntro.SetActive(false);	
			}
			else
			{
				textIntro.SetActive(true);
				textIntro2.SetActive(false);			
			}
			buttonStart.GetComponent<tk2dSprite>().color = new Color(1, 1, 1 , 0.50f);
			textStart.GetComponent<tk2dTextMesh>().color = new Color(1,1,1,0.5f);

		}	
	}
	
	/// <summary>
	/// Handles a tile or set-summary click. The button's messageOption arrives as ownedDice+1 and
	/// is decremented back. The die fills set 1 if it is empty, else set 2 if that is empty; either
	/// way it is saved and the Start state refreshed. When both slots are full it is only stored in
	/// the preview row and shown in the viewer.
	/// </summary>
	void DiceChoose(int chosen)
	{

	// Resets the mini-face memory so the first click on a mini-face in the new viewer opens it
	// rather than closing a view.
	lastButtonSelect2 = -1;
	// For example, a tile whose ownedDice entry is 4 sends 5, so chosen is 4.
	chosen--;
	diceShowned = chosen;
	
		// Set 1 is always filled before set 2.
		if(!set1full)
		{
			// The preview row is written first, so a later ToggleMini2 reads this die.
			GlobalData.playerDiceSet[2,classSelected] = chosen;
			miniCancel1.SetActive(true);
			diceSet2Contain.SetActive(true);
			
			// Finds the tile by the name ShowOwnedDice gave it, which works when chosen equals the
			// die's index, as it does for the dice seeded by InitData.
			GameObject findSquare = GameObject.Find("DiceChoose"+chosen);
			float valX = findSquare.transform.localPosition.x -32;
			float valY = findSquare.transform.localPosition.y -35;
			miniCancel1.transform.localPosition = new Vector3(valX, valY, -0.2f);	
			
			set1full = true;
			// Written before InitPouch1, which reads this slot to draw the summary.
			GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] = chosen;
			
			InitPouch1();
			InitSet2(0);
			

			
			if(set2full == true)
			{
				textIntro2.SetActive(false);
				textStart.GetComponent<tk2dTextMesh>().color = Color.white;
				buttonStart.GetComponent<tk2dSprite>().color = Color.white;	
			}
			else
			{
				textIntro2.SetActive(true);
				textIntro.SetActive(false);			
			}
			
			
			// The new selection is saved right away; ClearSet does not save.
			SaveLevel.SavePlayerPrefs();
		}
		else if(!set2full)
		{
			// Same steps as set 1, applied to slot 1 and miniCancel2.
			GlobalData.playerDiceSet[2,classSelected] = chosen;		
			miniCancel2.SetActive(true);
			diceSet2Contain.SetActive(true);

			GameObject findSquare = GameObject.Find("DiceChoose"+chosen);
			float valX = findSquare.transform.localPosition.x -32;
			float valY = findSquare.transform.localPosition.y -35;
			miniCancel2.transform.localPosition = new Vector3(valX, valY, -0.2f);	
				
			set2full = true;
			GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM] = chosen;
			
			InitPouch2();
			InitSet2(1);
			

			if(set1full == true)
			{
				textIntro2.SetActive(false);
				textStart.GetComponent<tk2dTextMesh>().color = Color.white;
				buttonStart.GetComponent<tk2dSprite>().color = Color.white;	
			}
			else
			{
				textIntro2.SetActive(true);
				textIntro.SetActive(false);			
			}
		
			SaveLevel.SavePlayerPrefs();
		}
		else
		{
			// Both slots are full, so the die is only previewed; InitSet2(2) reads the preview row
			// and does not change either set.
			GlobalData.playerDiceSet[2,classSelected] = chosen;
			diceSet2Contain.SetActive(true);
			InitSet2(2);
		}
	AudioController.Play("Toggle");	
	}
	
	/// <summary>
	/// Rebuilds the screen for classSelected: it makes that the global class, hides the viewer,
	/// holders and preview dice, refills the set summaries from stored slots, then destroys every
	/// tile and builds a new grid.
	/// </summary>
	void ReinitAll()
	{
		
		Object.DestroyImmediate(actualDetail2);
		
		// ShowOwnedDice, SetTxt, AddSet and StartRPG read PLAYER_CLASSNUM, so it must match
		// classSelected before the rebuild.
		GlobalData.PLAYER_CLASSNUM = classSelected ;
		
		diceSet2Contain.SetActive(false);
		holderSet1.SetActive(false);
		holderSet2.SetActive(false);
			
		dice[2].SetActive(false);
		dice[3].SetActive(false);
		
		
		// Full flags come from the stored slots of the new class, so StartRPG checks that class's
		// dice.
		set1full = GlobalData.playerDiceSet[0,classSelected] != -1;
		set2full = GlobalData.playerDiceSet[1,classSelected] != -1;
		
		if(GlobalData.playerDiceSet[0,classSelected] != -1)
				InitPouch1();
			
		if(GlobalData.playerDiceSet[1,classSelected] != -1)
				InitPouch2();
				
		Object.DestroyImmediate(actualDetail2);
		// Tiles are destroyed immediately rather than at the end of the frame, so the DiceChoose
		// names used by GameObject.Find are not duplicated by the rebuild.
		for(int i = aPlacer.Count-1 ; i >= 0 ; i--)
		{
		Object.DestroyImmediate(aPlacer[i]);
		}
		aPlacer.Clear();
		
		
		// Rebuilds tiles and places cancel markers for the new class.
		ShowOwnedDice();
	}
	
	/// <summary>
	/// Moves the previewed die (row 2) into a slot. It replaces set 1 when the preview differs from
	/// set 2, otherwise set 2 when it differs from set 1, and does nothing when it equals both. For
	/// example, with set 1 = 4, set 2 = 7 and preview 9, set 1 becomes 9; with preview 7 the first
	/// test fails and set 2 is rewritten with 7.
	/// </summary>
	void AddSet()
	{

	// Comparing against the other slot keeps the same die from being written into set 1 when set 2
	// already holds it.
	if(GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM]  != GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM])
	{
	diceSet2Contain.SetActive(true);
	// Overwrites set 1 even if it was full; Start button color and prompts are not updated here.
	GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM] = GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM];
	Object.DestroyImmediate(actualDetail);
	
		
		set1full = true;
		GameObject findSquare = GameObject.Find("DiceChoose"+GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM]);
		float valX = findSquare.transform.localPosition.x -32;
		float valY = findSquare.transform.localPosition.y -35;
		miniCancel1.transform.localPosition = new Vector3(valX, valY, -0.2f);	
		miniCancel1.SetActive(true);
		
		InitPouch1();
		InitSet2(0);
		SaveLevel.SavePlayerPrefs();
	}
	
	else if(GlobalData.playerDiceSet[0,GlobalData.PLAYER_CLASSNUM]  != GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM])
	{
	diceSet2Contain.SetActive(true);	
	// Fallback: the preview equals set 2 but differs from set 1, so set 2 is rewritten with the
	// same value.
	GlobalData.playerDiceSet[1,GlobalData.PLAYER_CLASSNUM] = GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM];
	Object.DestroyImmediate(actualDetail);
		
		set2full = true;
		GameObject findSquare = GameObject.Find("DiceChoose"+GlobalData.playerDiceSet[2,GlobalData.PLAYER_CLASSNUM]);
		float valX = findSquare.transform.localPosition.x -32;
		float valY = findSquare.transform.localPosition.y -35;
		miniCancel2.transform.localPosition = new Vector3(valX, valY, -0.2f);
		miniCancel2.SetActive(true);
		
		InitPouch2();
		InitSet2(1);
		SaveLevel.SavePlayerPrefs();
	}
	
	}
	
	/// <summary>
	/// Loads the damage and effect textures named by the die in slot bag from Resources/Textures
	/// and applies them to dice 0 and 1.
	/// </summary>
	void InitDiceBag(int bag)
	{
		dice[0].SetActive(true);
		dice[1].SetActive(true);
		
		
		text1 = dice[0].renderer.material.mainTexture;
		text2 = dice[1].renderer.material.mainTexture;
		
		// The texture name is a field of the die record, prefixed with "Textures/"; a missing
		// resource makes the as-cast yield null.
		text1 = Resources.Load("Textures/"+GameRPGData.playerDice[GlobalData.playerDiceSet[bag,classSelected]].materialDamage) as Texture;
		text2 = Resources.Load("Textures/"+GameRPGData.playerDice[GlobalData.playerDiceSet[bag,classSelected]].materialEffect) as Texture;
		
		dice[0].renderer.material.mainTexture = text1;
		dice[1].renderer.material.mainTexture = text2;	

	}

	/// <summary>
	/// Same as InitDiceBag but for the preview dice 2 and 3, which InitSet2 relies on to show the
	/// chosen die spinning.
	/// </summary>
	void InitDiceSelect(int bag)
	{
		dice[2].SetActive(true);
		dice[3].SetActive(true);
		
		
		text3 = dice[2].renderer.material.mainTexture;
		text4 = dice[3].renderer.material.mainTexture;
		
		// bag is a playerDiceSet row, so 2 shows the preview die.
		text3 = Resources.Load("Textures/"+GameRPGData.playerDice[GlobalData.playerDiceSet[bag,classSelected]].materialDamage) as Texture;
		text4 = Resources.Load("Textures/"+GameRPGData.playerDice[GlobalData.playerDiceSet[bag,classSelected]].materialEffect) as Texture;
		
		dice[2].renderer.material.mainTexture = text3;
		dice[3].renderer.material.mainTexture = text4;	

	}	
	
	/// <summary>
	/// Shows the holder for set 1 and draws its summary; the slot must not be -1, since the summary
	/// indexes ownedDice and playerDice with it.
	/// </summary>
	void InitPouch1()
	{
	holderSet1.SetActive(true);
	
	ShowChosenSet(ChosenSet1, GlobalData.playerDiceSet[0,classSelected]);

	}
	
	/// <summary>
	/// Same as InitPouch1 for set 2.
	/// </summary>
	void InitPouch2()
	{
	holderSet2.SetActive(true);
	
	ShowChosenSet(ChosenSet2, GlobalData.playerDiceSet[1,classSelected]);

	}
	
	/// <summary>
	/// Draws a set summary in the same layout as a grid tile, for die setnum, and makes it
	/// clickable back into DiceChoose.
	/// </summary>
	void ShowChosenSet(GameObject SET, int setnum)
	{
	findButton = SET.GetComponent<tk2dButtonOriginal>();
	findTxt = SET.GetComponentInChildren<tk2dTextMesh>();
	findSquare = SET.GetComponentsInChildren<tk2dSprite>();
	// Clicking a summary sends ownedDice[setnum]+1, so DiceChoose receives the same value as the
	// matching grid tile.
	findButton.messageOption = GlobalData.ownedDice[setnum]+1;
	findButton.targetObject = diceManager;
	findTxt.text = ""+setnum;
	findTxt.Commit();			
	SetTxt(setnum);
	

	// typeNumber was set by SetTxt(setnum) just above.
	findSquare[0].spriteId = numIDSquareType[typeNumber];
				
	dieDamageNumber = GameRPGData.playerDice[setnum].dieDamage;
	dieEffectNumber = GameRPGData.playerDice[setnum].dieEffect;
	// Same face choice as a grid tile: damage face 5 and effect face 4.
	findSquare[3].spriteId = numIDSymbolDamage[GameRPGData.damageDice[dieDamageNumber, 5]-1];
	findSquare[7].spriteId = numIDSymbolEffect[GameRPGData.effectDice[dieEffectNumber, 4]-1];

	findSquare[2].spriteId = numIDRarity[GameRPGData.playerDice[setnum].rarity];
	findSquare[6].spriteId = numIDRarity[GameRPGData.playerDice[setnum].rarity];
	
	}
	
	
	/// <summary>
	/// Starts the game only when both slots are full, otherwise plays the NotGood sound. It sets
	/// the mode globals, commits the class through SelectClass, then chooses a level-select scene
	/// from progress.
	/// </summary>
	void StartRPG()
	{
		
		if(set1full && set2full)
		{
			AudioController.Play("Click");
			
			// The game mode and dungeon mode are set before the next scene loads, which presumably
			// reads them.
			GlobalData.GameMode="NORMAL";
			GlobalData.GameState = "RPG";
			GlobalData.DUNGEON_MODE = 2;
			
			// Commits classSelected as the played class; a locked class falls back to Warrior
			// inside SelectClass.
			SelectClass( classSelected );
			
			// Progress index 1 is used when VOID is false and index 2 when it is true; both use
			// the same thresholds.
			if(!GlobalData.VOID)
			{
			// When lastLevelLoad is 0, the highest reached level picks the scene; otherwise the
			// last loaded level does.
			if(GlobalData.lastLevelLoad[1] == 0)
			{	
				// Below 32 goes to scene 1, below 63 to 2, below 94 to 3, and anything else to 4;
				// the lite version always gets scene 1. For example, LevelReached 40 loads
				// SelectLevelRPG2.
				if(GlobalData.LevelReached[1]<32 || GlobalData.isLiteVersion)
				{
					Application.LoadLevel("SelectLevelRPG1");
				}
				else if(GlobalData.LevelReached[1]<63)
				{
					Application.LoadLevel("SelectLevelRPG2");
				}
				else if(GlobalData.LevelReached[1]<94)
				{
					Application.LoadLevel("SelectLevelRPG3");
				}			
				else
				{
					Application.LoadLevel("SelectLevelRPG4");
				}	
			}
			else
			{
				// Same thresholds applied to the last loaded level, so returning players land on
				// the page of the level they last played.
				if(GlobalData.lastLevelLoad[1] < 32 || GlobalData.isLiteVersion)
				{
					Application.LoadLevel("SelectLevelRPG1");
				}
				else if(GlobalData.lastLevelLoad[1] < 63)
				{
					Application.LoadLevel("SelectLevelRPG2");
				}
				else if(GlobalData.lastLevelLoad[1] < 94)
				{
					Application.LoadLevel("SelectLevelRPG3");
				}			
				else
				{
					Application.LoadLevel("SelectLevelRPG4");
				}			
			}	
			}
			else
			{
				// Void progress uses index 2 with the same two-step rule.
				if(GlobalData.lastLevelLoad[2] == 0)
				{	
					if(GlobalData.LevelReached[2]<32 || GlobalData.isLiteVersion)
					{
						Application.LoadLevel("SelectLevelRPG1");
					}
					else if(GlobalData.LevelReached[2]<63)
					{
						Application.LoadLevel("SelectLevelRPG2");
					}
					else if(GlobalData.LevelReached[2]<94)
					{
						Application.LoadLevel("SelectLevelRPG3");
					}			
					else
					{
						Application.LoadLevel("SelectLevelRPG4");
					}	
				}
				else
				{
					if(GlobalData.lastLevelLoad[2] < 32 || GlobalData.isLiteVersion)
					{
						Application.LoadLevel("SelectLevelRPG1");
					}
					else if(GlobalData.lastLevelLoad[2] < 63)
					{
						Application.LoadLevel("SelectLevelRPG2");
					}
					else if(GlobalData.lastLevelLoad[2] < 94)
					{
						Application.LoadLevel("SelectLevelRPG3");
					}			
					else
					{
						Application.LoadLevel("SelectLevelRPG4");
					}			
				}	
			}
		}
		else
		{
			// Played when either slot is still empty.
			AudioController.Play("NotGood");
		}
	}
	
	/// <summary>
	/// Opens set 1 in the viewer: the set's die is copied into the preview row, so ToggleMini2 and
	/// AddSet then work on it.
	/// </summary>
	void SwitchSet1()
	{
		
		miniCancel1.SetActive(true);
		diceSet2Contain.SetActive(true);
		lastButtonSelect2 = -1;
		// The copy must come before InitSet2 and any ToggleMini2 call, which read the preview row.
		GlobalData.playerDiceSet[2,classSelected] = GlobalData.playerDiceSet[0,classSelected];
		InitPouch1();
		InitSet2(0);
	
	}
	
	/// <summary>
	/// Same as SwitchSet1 for set 2.
	/// </summary>
	void SwitchSet2()
	{
		miniCancel2.SetActive(true);
		diceSet2Contain.SetActive(true);
		lastButtonSelect2 = -1;
		// Copies set 2's die into the preview row for the viewer.
		GlobalData.playerDiceSet[2,classSelected] = GlobalData.playerDiceSet[1,classSelected];
		InitPouch2();
		InitSet2(1);
	
	}
	
	/// <summary>
	/// Sets class number, name, gender and voice pitch globals for job, then saves. Archer, Priest,
	/// Mage and Thief are applied only when unlocked; job 0, a locked class or any other number
	/// falls through to Warrior.
	/// </summary>
	void SelectClass(int job)
	{
		//ARCHER
		if(job == 1 && GlobalData.ClassUnlocked[1])
		{	
			// Each branch sets the same four globals; a true gender flag means "Male" and false
			// means "Female".
			GlobalData.PLAYER_CLASSNUM = 1;
			GlobalData.PLAYER_CLASS = "Archer";
			
			if(GlobalData.ARCHER_GENDER)
			GlobalData.PLAYER_GENDER = "Male";
			else
			GlobalData.PLAYER_GENDER = "Female";
			
			// Pitch is a per-class value: Archer 1, Priest 0, Mage 2, Thief -2, Warrior -1.
			GlobalData.PLAYER_PITCH = 1;
		}
		//PRIEST
		else if(job == 2 && GlobalData.ClassUnlocked[2])
		{	
			GlobalData.PLAYER_CLASSNUM = 2;
			GlobalData.PLAYER_CLASS = "Priest";
			
			if(GlobalData.PRIEST_GENDER)
			GlobalData.PLAYER_GENDER = "Male";
			else
			GlobalData.PLAYER_GENDER = "Female";
			
			GlobalData.PLAYER_PITCH = 0;
		}
		//MAGE
		else if(job == 3 && GlobalData.ClassUnlocked[3])
		{	
			GlobalData.PLAYER_CLASSNUM = 3;
			GlobalData.PLAYER_CLASS = "Mage";
			
			if(GlobalData.MAGE_GENDER)
			GlobalData.PLAYER_GENDER = "Male";
			else
			GlobalData.PLAYER_GENDER = "Female";
			
			GlobalData.PLAYER_PITCH = 2;
		}
		//THIEF
		else if(job == 4 && GlobalData.ClassUnlocked[4])
		{	
			GlobalData.PLAYER_CLASSNUM = 4;
			GlobalData.PLAYER_CLASS = "Thief";
			
			if(GlobalData.THIEF_GENDER)
			GlobalData.PLAYER_GENDER = "Male";
			else
			GlobalData.PLAYER_GENDER = "Female";
			
			GlobalData.PLAYER_PITCH = -2;
		}
//FIGHTER + DEFAULT

		else
		{
			// Default branch, so a locked class chosen through classSelected is played as Warrior.
			GlobalData.PLAYER_CLASSNUM = 0;
			GlobalData.PLAYER_CLASS = "Warrior";
			
			if(GlobalData.WARRIOR_GENDER)
			GlobalData.PLAYER_GENDER = "Male";
			else
			GlobalData.PLAYER_GENDER = "Female";
			
			GlobalData.PLAYER_PITCH = -1;
		}		
		
		// Saves player prefs after the class globals change, as DiceChoose and AddSet do after
		// slot changes.
		SaveLevel.SavePlayerPrefs();
	}
}
