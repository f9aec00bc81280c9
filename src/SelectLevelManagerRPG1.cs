/*
 * Runs a level-select screen: Start picks a progress slot (index 2 when GlobalData.VOID is set and
 * the build is not lite, otherwise 1), swaps the background texture, writes a "next reward" label
 * from that slot's LevelReached, and shows the continue button if a save point exists. It then
 * calls InitLevelButtons, which hides locked level tags and zone buttons and positions the map
 * scroll. The other handlers (GoLevel, ContinueLevel, Dialog, GoZone, GoDice, Back) take no part
 * in Start or Update. Each writes shared state into GlobalData and loads another scene, and Dialog
 * fills the campaign fields through PrepareCampaign before loading.
 */
using UnityEngine;

public class SelectLevelManagerRPG1 : MonoBehaviour 
{
	public GameObject bigMapScroll;
	public GameObject continueButton;
	public GameObject fond;
	public GameObject myLoading;
	public tk2dTextMesh nextReward;
	
	/// <summary>
	/// Entry i stands for level i+1; InitLevelButtons only deactivates entries past the reached
	/// level and never reactivates any.
	/// </summary>
	public GameObject[] levelTAG = new GameObject[31];
	public GameObject[] levelTXT = new GameObject[31];
	/// <summary>
	/// Four zone buttons, switched on in bands of 31 levels of progress by InitLevelButtons.
	/// </summary>
	public GameObject[] zoneBUTTON = new GameObject[4];
	/// <summary>
	/// Index into GlobalData.LevelReached and lastLevelLoad. Start sets it to 1 or 2 before
	/// InitLevelButtons reads it.
	/// </summary>
	int voidNum = 1;
	/// <summary>
	/// Index 0 is the regular background and index 1 the VOID background.
	/// </summary>
	public Texture2D[] fondTexture = new Texture2D[2];
	
	
	
	// Use this for initialization
	void Start () 
	{
		AudioController.PlayMusic("MusicSelect");
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);


		Screen.showCursor = false;
		
		// The non-short-circuit & still gives a plain boolean AND here, so a lite build always
		// takes the else branch even with VOID set.
		if(GlobalData.VOID & !GlobalData.isLiteVersion)
		{
			voidNum = 2;
			fond.renderer.material.mainTexture = fondTexture[1];
			fond.renderer.material.mainTexture.filterMode = FilterMode.Point;
			// Thresholds rise, so the first match wins. For example, LevelReached 12 fails <=5 and
			// <=10 and shows "Dungeon 15". Above 124 no branch matches and the label keeps its
			// scene text.
			if(GlobalData.LevelReached[voidNum] <= 5)
			{
				// The tk2d text mesh only shows new text after Commit, so each branch calls it
				// after the assignment.
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 5"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 10)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 10"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 15)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 15"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 20)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 20"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 25)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 25"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 30)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 30"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 36)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 36"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 41)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 41"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 46)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 46"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 51)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 51"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 56)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 56"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 61)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 61"; nextReward.Commit();  
			}
			else if(GlobalData.LevelReached[voidNum] <= 67)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 67"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 72)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 72"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 77)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 77"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 82)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 82"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 87)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 87"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 92)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 92"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 98)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 98"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 103)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 103"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 108)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 108"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 113)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 113"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 118)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 118"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 124)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 124"; nextReward.Commit();
			}
		}
		else
		{
			voidNum = 1;
			fond.renderer.material.mainTexture = fondTexture[0];
			fond.renderer.material.mainTexture.filterMode = FilterMode.Point;

			// For example, LevelReached 4 fails <=3 and matches <=4, giving "Dungeon 4". From the
			// 25 threshold on, every test also requires a non-lite build, so a lite player past 20
			// matches nothing and the label is left unchanged.
			if(GlobalData.LevelReached[voidNum] <= 3)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 3"; nextReward.Commit();

			}
			else if(GlobalData.LevelReached[voidNum] <= 4)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 4"; nextReward.Commit();
			}			
			else if(GlobalData.LevelReached[voidNum] <= 5)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 5"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 9)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 9"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 13)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 13"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 16)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 16"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 20)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 20"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 25 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 25"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 28 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 28"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 31 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 31"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 36 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 36"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 41 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 41"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 44 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 44"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 47 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 47"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 51 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 51"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 56 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 56"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 61 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 61"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 67 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 67"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 72 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 72"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 77 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 77"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 82 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 82"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 87 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 87"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 92 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 92"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 93 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 93"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 98 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 98"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 103 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 103"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 108 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 108"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 113 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 113"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 118 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 118"; nextReward.Commit();
			}
			else if(GlobalData.LevelReached[voidNum] <= 124 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 124"; nextReward.Commit();
			}	
			else if(GlobalData.LevelReached[voidNum] <= 125 & !GlobalData.isLiteVersion)
			{
				nextReward.text = "BOARDGAME\nNext reward:\nDungeon 125"; nextReward.Commit();
			}
		}
		
		
		// The button is only switched on here, so its hidden state when no save exists must come
		// from the scene.
		if(GlobalData.ExistSavePointRPG) 
		{
			continueButton.SetActive(true);
		}
		
		// Must run after voidNum is set above, because every progress check in it reads that slot.
		InitLevelButtons();
	}
    
	
	// Update is called once per frame
	void Update () 
	{
		// GetButton is true on every frame the Cancel input is held, and each such frame calls
		// Back.
		if (Input.GetButton("Cancel")) 
		{
			Back();
		}
	}
	
	
	//-----------------------------------------------------------------------------

	void GoLevel(int lvlnumber)
	{	
		AudioController.Play("Click");

		// Level 1 in RPG state goes to the intro scene and does not record lastLevelLoad.
		if(lvlnumber == 1 && GlobalData.GameState == "RPG") 
		{
			GlobalData.GameMode = "NORMAL";
			Application.LoadLevel("IntroRPG1");
		}
		else 
			
		{	
			// The slot written here depends on GlobalData.VOID alone, while voidNum also checks
			// the lite flag.
			if(!GlobalData.VOID)
			{
				GlobalData.lastLevelLoad[1] = lvlnumber;
			}
			else
			{
				GlobalData.lastLevelLoad[2] = lvlnumber;
			}
			
			myLoading.SetActive(true);
			// For lvlnumber 7 this gives "Level 7", the name passed to the loader.
			GlobalData.levelToLoad = "Level "+lvlnumber;
			GlobalData.numberLevelToLoad = lvlnumber;
			
			if(GlobalData.GameState == "RPG") 
			{
				LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);
				// The conversion reads GlobalData.dungeonLayersTXT into the four LevelData layer
				// arrays, so it comes after the loader call.
				LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);
				
				// A fresh start clears both save-point flags. ContinueLevel sets
				// ReloadSavePointRPG to true instead.
				GlobalData.ExistSavePointRPG = false;
				GlobalData.ReloadSavePointRPG = false;
				GlobalData.GameMode = "NORMAL";
				Application.LoadLevel("DungeonBoardRPG");
			}
			else if(GlobalData.GameState == "COOP") 
			{											
				// The COOP path loads the level text but does not convert it. It marks MultiLoaded
				// and returns to the coop screen. With any other GameState, the loading indicator
				// is shown and no scene is loaded.
				LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);
				GlobalData.MultiLoaded = true;
				Application.LoadLevel("SelectCoop");
			}
		}	
	}
	
	
	
	
	void ContinueLevel()
	{
		AudioController.Play("Click");
		// Taken from the slot chosen by VOID. If that slot still holds 0, this builds "Level 0".
		int lvlnumber;
		
		if(!GlobalData.VOID)
		{
			lvlnumber = GlobalData.lastLevelLoad[1];
		}
		else
		{
			lvlnumber = GlobalData.lastLevelLoad[2];
		}
		
		
		
		myLoading.SetActive(true);
		GlobalData.levelToLoad = "Level "+lvlnumber;
		GlobalData.numberLevelToLoad = lvlnumber;
		GlobalData.ReloadSavePointRPG = true;
		
		if(GlobalData.GameState == "RPG") 
		{
			// Copies the stored RPG layer text into dungeonLayersTXT before the loader and the
			// conversion run.
			GlobalData.dungeonLayersTXT = GlobalData.rpgdungeonLayersTXT;
			LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);
			LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);

			GlobalData.GameMode = "NORMAL";
			Application.LoadLevel("DungeonBoardRPG");
		}
	}
	
		
	//-----------------------------------------------------------------------------
	void InitLevelButtons()
	{				
		// For example, LevelReached 5 hides every index above 4, leaving tags 0–4 (levels 1–5)
		// visible.
		for(int i=0;i<31;i++)
		{
			if(i > GlobalData.LevelReached[voidNum] - 1) 
			{
				levelTAG[i].SetActive(false);
			}
		}
		
		// Bands are <=31 for no zone buttons, <=62 for two, <=93 for three and <=125 for four.
		// Above 125 no branch runs and the buttons keep their scene state.
		if(GlobalData.LevelReached[voidNum] <= 31)
		{
			
			zoneBUTTON[0].SetActive(false);
			zoneBUTTON[1].SetActive(false);
			zoneBUTTON[2].SetActive(false);
			zoneBUTTON[3].SetActive(false);
		}
		else if(GlobalData.LevelReached[voidNum] <= 62)
		{
			
			zoneBUTTON[0].SetActive(true);
			zoneBUTTON[1].SetActive(true);
			zoneBUTTON[2].SetActive(false);
			zoneBUTTON[3].SetActive(false);
		}
		else if(GlobalData.LevelReached[voidNum] <= 93)
		{
			
			zoneBUTTON[0].SetActive(true);
			zoneBUTTON[1].SetActive(true);
			zoneBUTTON[2].SetActive(true);
			zoneBUTTON[3].SetActive(false);
		}
		else if(GlobalData.LevelReached[voidNum] <= 125)
		{			
			zoneBUTTON[0].SetActive(true);
			zoneBUTTON[1].SetActive(true);
			zoneBUTTON[2].SetActive(true);
			zoneBUTTON[3].SetActive(true);
		}
		
		
		// A lite build overrides the bands above: tags for levels 21–31 and all zone buttons are
		// hidden whatever the progress.
		if(GlobalData.isLiteVersion)
		{
			for(int i=20;i<31;i++)
			{
				levelTAG[i].SetActive(false);
			}
			
			zoneBUTTON[0].SetActive(false);
			zoneBUTTON[1].SetActive(false);
			zoneBUTTON[2].SetActive(false);
			zoneBUTTON[3].SetActive(false);
			
		}		
		
		// Value is a 0–1 scroll fraction and ContentLength the scrollable extent. For example,
		// LevelReached 15 gives Value 0.5 and length 1366. A lite player past 20 matches no
		// branch.
		if(GlobalData.LevelReached[voidNum] <= 10)
		{
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = 0;
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().ContentLength = 100;			
		}
		else if(GlobalData.LevelReached[voidNum] <= 20)
		{
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = 0.5f;
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().ContentLength = 1366;

		}
		else if(GlobalData.LevelReached[voidNum] <= 31 & !GlobalData.isLiteVersion)
		{
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = 1;
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().ContentLength = 2732;

		}	

		// A recorded last level overrides only the scroll Value, not ContentLength. For example,
		// lastLevelLoad 25 in a non-lite build sets Value to 1.
		if(GlobalData.lastLevelLoad[voidNum] != 0)
		{
			if(GlobalData.lastLevelLoad[voidNum] <= 10)
			{
				bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = 0;			
			}
			else if(GlobalData.lastLevelLoad[voidNum] <= 20)
			{
				bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = 0.5f;
			}
			else if(GlobalData.lastLevelLoad[voidNum] <= 31 & !GlobalData.isLiteVersion)
			{
				bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value = 1;
			}	
		}
	}	
		
	//-----------------------------------------------------------------------


	void Back()
	{
		// Returns to the coop screen in COOP state and to the intro scene in every other state.
		if(GlobalData.GameState == "COOP") 
		{
			Application.LoadLevel("SelectCoop");
		}
		else
		{
			Application.LoadLevel("Intro");
		}
	}
	
	void GoDice()
	{	
		// Stores this scene's name so the dice screen can come back here.
		GlobalData.pageToReload = "SelectLevelRPG1";
		Application.LoadLevel("DiceSelect");
	}
	
	void GoZone(int zone)
	{	
		// For zone 2 this loads "SelectLevelRPG2".
		Application.LoadLevel("SelectLevelRPG"+zone);
	}
	
	
	
	void Dialog(int numi)
	{
		if(!GlobalData.VOID)
		{
			// Records the level in the slot chosen by VOID, the same way GoLevel does.
			GlobalData.lastLevelLoad[1] = numi;
		}
		else
		{
			GlobalData.lastLevelLoad[2] = numi;
		}
			
		
		// PrepareCampaign parses GlobalData.CampaignTXT, so it runs after LoadBoardToTxtAsset and
		// after GameState and DUNGEON_MODE are set.
		LoadLevelo.LoadBoardToTxtAsset(numi);
		GlobalData.DUNGEON_MODE = 4;
		GlobalData.GameState = "CAMPAIGN";
		PrepareCampaign();
		Application.LoadLevel("DialogRPG");
	}
		
	void PrepareCampaign()
	{

		// CampaignTXT fields are '~'-separated: [0] title, [1] level count, [2] opening dialog,
		// [3] the dialog stored in slot 10, [4] first level layers, then alternating dialog and
		// level fields.
		char[] delimiterChars   = { '~' };
		
		GlobalData.campaignDialogs[0] = string.Empty;
		
		
		// Clears dialog slots 1–10 and level slots 0–9. campaignPosi and campaignLenght end at 1
		// and 2, and campaignLenght is overwritten by the parse below.
		for(int ix=0;ix<10;ix++)
		{
			GlobalData.campaignDialogs[ix+1] = string.Empty;
			GlobalData.campaignLevels[ix]	= string.Empty;
			GlobalData.campaignPosi = 1;
			GlobalData.campaignLenght = 2;
		}
		
		string []dialoglevel;					
		dialoglevel = GlobalData.CampaignTXT.Split(delimiterChars);	
		
		
		GlobalData.campaignTitle = dialoglevel[0];
		// int.Parse throws if field 1 is not an integer. Fewer than five fields makes the indexing
		// here throw.
		GlobalData.campaignLenght = int.Parse(dialoglevel[1]);
		GlobalData.campaignDialogs[0] = dialoglevel[2];
		GlobalData.campaignDialogs[10] = dialoglevel[3];			
		GlobalData.campaignLevels[0] = dialoglevel[4];								
		GlobalData.dungeonLayersTXT = GlobalData.campaignLevels[0];								
		// Saves under "CampaignMap1" after dungeonLayersTXT has been set to the first level's
		// layers.
		SaveLevel.SaveLevelToPrefs("CampaignMap1");
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);				
				
		
		int antepresentdialog = 0;
		// antepresentdialog equals ix on each pass, so the pass reads fields 5+2ix and 6+2ix. For
		// a count of 3, pass 0 reads fields 5 and 6 and pass 1 reads fields 7 and 8, saving
		// "CampaignMap2" and "CampaignMap3".
		for(int ix=0;ix<GlobalData.campaignLenght-1;ix++)
		{
			GlobalData.campaignDialogs[1 + ix] = dialoglevel[5 + ix + antepresentdialog];										
			GlobalData.campaignLevels[ix+1] = dialoglevel[6 + ix + antepresentdialog];
			SaveLevel.SaveLevelToPrefs("CampaignMap" + (ix+2));
			antepresentdialog++;
		}
		
		// After the loop antepresentdialog is count−1. For a count of 3 this tests Length > 9 and,
		// if true, stores field 9 as dialog slot 3. A text ending after its last level field skips
		// this closing dialog.
		if(dialoglevel.Length > 4 + GlobalData.campaignLenght + antepresentdialog)
		{
			GlobalData.campaignDialogs[GlobalData.campaignLenght] = dialoglevel[4 + GlobalData.campaignLenght + antepresentdialog];
		}
	}
}
