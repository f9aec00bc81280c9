/*
 * Sets up a puzzle level-select map. It shows the next reward threshold, shows the continue button
 * when a puzzle save point exists, hides level tags past the player's progress, and scrolls the
 * map to the matching section. GoLevel and ContinueLevel set the target level in GlobalData, but
 * they load level data and switch to DungeonBoard only while GameState is "PUZZLE".
 */
using UnityEngine;

public class SelectLevelManagerPuzzle1 : MonoBehaviour 
{
	public GameObject bigMapScroll;
	public GameObject continueButton;
	public GameObject myLoading;
	public tk2dTextMesh nextReward;
	public GameObject[] levelTAG = new GameObject[32];
	public GameObject[] levelTXT = new GameObject[32];
	public GameObject[] zoneBUTTON = new GameObject[4];

	private int voidNum=0;
	// Use this for initialization
	void Start () 
	{
		AudioController.PlayMusic ("MusicSelect");
		AudioController.SetCategoryVolume ("Music", GlobalData.MusicVolume);		
		AudioController.SetCategoryVolume ("SFX", GlobalData.SoundVolume);
		
		Screen.showCursor = false;

		// Takes the first threshold at or above LevelReached[0], so a value of 12 shows "Dungeon
		// 13". The lite version uses only the first two branches, so from 11 upward no text is
		// set.
		if (GlobalData.LevelReached[0] <= 5) { nextReward.text = "PUZZLE\nNext reward:\nDungeon 5"; nextReward.Commit(); }
		else if (GlobalData.LevelReached[0] <= 10) { nextReward.text = "PUZZLE\nNext reward:\nDungeon 10"; nextReward.Commit(); }
		else if (GlobalData.LevelReached[0] <= 13 & !GlobalData.isLiteVersion) { nextReward.text = "PUZZLE\nNext reward:\nDungeon 13"; nextReward.Commit(); }
		else if (GlobalData.LevelReached[0] <= 16 & !GlobalData.isLiteVersion) { nextReward.text = "PUZZLE\nNext reward:\nDungeon 16"; nextReward.Commit(); }
		else if (GlobalData.LevelReached[0] <= 20 & !GlobalData.isLiteVersion) { nextReward.text = "PUZZLE\nNext reward:\nDungeon 20"; nextReward.Commit(); }
		else if (GlobalData.LevelReached[0] <= 25 & !GlobalData.isLiteVersion) { nextReward.text = "PUZZLE\nNext reward:\nDungeon 25"; nextReward.Commit(); }
		else if (GlobalData.LevelReached[0] <= 31 & !GlobalData.isLiteVersion) { nextReward.text = "PUZZLE\nNext reward:\nDungeon 31"; nextReward.Commit(); }

			
		// This code only ever turns the button on, so the scene's default decides its state
		// otherwise.
		if (GlobalData.ExistSavePointPUZZLE) {continueButton.SetActive(true);}
		


		InitLevelButtons ();
	}
	
	void Update () 
	{	
		if (Input.GetButton ("Cancel"))
		{
			Back ();
		}
	} 
	
	void GoLevel(int lvlnumber)
	{
		AudioController.Play ("Click");
		
		myLoading.SetActive(true);
			
		GlobalData.lastLevelLoad[0] = lvlnumber;	
		
		GlobalData.levelToLoad = "Level " + lvlnumber;
		GlobalData.numberLevelToLoad = lvlnumber;
		

		// In any other state, only the loading object and the level globals change.
		if (GlobalData.GameState == "PUZZLE") 
			{
				GlobalData.ExistSavePointPUZZLE=false;
				GlobalData.ReloadSavePointPUZZLE=false;
				
				LoadLevelo.LoadGameLevelToTxtAsset (GlobalData.levelToLoad);	
						
		        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);                                    		
	
		        Application.LoadLevel ("DungeonBoard");
			}

			
	}
	void ContinueLevel()
	{
		AudioController.Play ("Click");
		
		myLoading.SetActive(true);
		
				
		
		int  lvlnumber =GlobalData.lastLevelLoad[0];
	
		
		GlobalData.levelToLoad = "Level " + lvlnumber;
		GlobalData.numberLevelToLoad = lvlnumber;

		if (GlobalData.GameState == "PUZZLE") 
			{
				// Unlike GoLevel, this sets the reload flag and puts the saved puzzle layer text
				// in dungeonLayersTXT before the level is loaded.
				GlobalData.ReloadSavePointPUZZLE=true;
				GlobalData.dungeonLayersTXT = GlobalData.puzzledungeonLayersTXT;
				LoadLevelo.LoadGameLevelToTxtAsset (GlobalData.levelToLoad);	
			
				
		        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);                                    				

		        Application.LoadLevel ("DungeonBoard");
			}

	}
	
	void InitLevelButtons()
	{
		
	  // Index i stands for level i+1. Tags at or past LevelReached[0] are hidden, so with 4 levels
	  // reached, tags 0–3 stay visible and 4–30 are hidden. Slot 31 is never touched.
	  for (int i = 0; i < 31; i++) 
		{
			if (i> GlobalData.LevelReached[0+voidNum]-1) levelTAG[i].SetActive(false);
			
		}
	  
		if (GlobalData.isLiteVersion) 
		{
			for (int i = 10; i < 31; i++) {	levelTAG[i].SetActive(false);}
			
		}
	  
		// Progress is grouped in tens. Up to 10 gives a 100-long area at 0, up to 20 a 1366-long
		// area at the middle, and up to 31 a 2732-long area at the end.
		if (GlobalData.LevelReached[0+voidNum] <= 10 || GlobalData.isLiteVersion ) 
		{
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value=0; 
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().ContentLength=100; 
			}
		else if (GlobalData.LevelReached[0+voidNum] <= 20)  	
		{
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value=0.5f; 
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().ContentLength=1366; 
			}
		else if (GlobalData.LevelReached[0+voidNum] <= 31) 
		{
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value=1; 
			bigMapScroll.GetComponent<tk2dUIScrollableArea>().ContentLength=2732; 
			}
		
		// A nonzero last-played level changes only the scroll position. With 15 reached and level
		// 7 last played, the area is 1366 long but scrolled to 0.
		if (GlobalData.lastLevelLoad[0+voidNum] != 0) 
		{
			if (GlobalData.lastLevelLoad[0+voidNum] <= 10) {bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value=0;}
			else if (GlobalData.lastLevelLoad[0+voidNum] <= 20) {bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value=0.5f;}
			else if (GlobalData.lastLevelLoad[0+voidNum] <= 31) {bigMapScroll.GetComponent<tk2dUIScrollableArea>().Value=1;}
		
	
			}
		
	}
	
	void Back()
	{
		Application.LoadLevel ("Intro");
	}
	void GoZone(int zone)
	{
		// Zone 2 loads "SelectLevelPuzzle2".
		Application.LoadLevel ("SelectLevelPuzzle"+zone);

	}

}
