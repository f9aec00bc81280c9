/*
 * Builds a thirty-level select screen by placing a prefab over each "LVL" placeholder: an unlocked
 * prefab up to GlobalData.LevelReached[0], a locked one after that. Unlocked buttons send their
 * level number as the message option to the GUIMANAGER object. LoadLevel and ContinueLevel both
 * set the GlobalData level fields, convert the loaded level text into LevelData's layer arrays,
 * then switch to the DungeonBoard scene. The conversion runs before the scene load so the layers
 * are already filled when the board opens.
 */
using UnityEngine;

public class SelectLevelManager : MonoBehaviour 
{

	private GameObject toModif;
	private GameObject levelOK;
	private GameObject levelOFF;
	private GameObject manager;
	public Texture2D cursorImage;
	
	void Awake () 
	{
		// It is looked up once here so that every unlocked button created in InitLevelButtons can
		// target it.
		manager = GameObject.Find ("GUIMANAGER");
		levelOK = Resources.Load ("Prefabs/UI/LVLOK") as GameObject;
		levelOFF = Resources.Load ("Prefabs/UI/LVLOFF") as GameObject;
		AudioController.PlayMusic ("MusicSelect");
		AudioController.SetCategoryVolume ("Music", GlobalData.MusicVolume);		
		AudioController.SetCategoryVolume ("SFX", GlobalData.SoundVolume);
				
		InitLevelButtons ();
		
		if (Application.platform == RuntimePlatform.LinuxPlayer || Application.platform == RuntimePlatform.WindowsPlayer ||  Application.platform == RuntimePlatform.OSXPlayer) // Detect if MacOSX, Windows or Linux
		{
		Cursor.SetCursor (cursorImage, new Vector2 (0, 0), CursorMode.Auto);
		}
	}
	
	void Update () 
	{	
		if (Input.GetButton ("Cancel"))
		{
			Back ();
		}
	} 
	
	void LoadLevel(int lvlnumber)
	{
		AudioController.Play ("Click");

		// Saving the number lets ContinueLevel rebuild the same level name later; level 7 becomes
		// "Level 7".
		GlobalData.lastLevelLoad[0] = lvlnumber;
		GlobalData.levelToLoad = "Level " + lvlnumber;
		GlobalData.numberLevelToLoad = lvlnumber;
		// A fresh start clears both puzzle save-point flags. The puzzle selector's ContinueLevel
		// does the opposite and sets the reload flag.
		GlobalData.ExistSavePointPUZZLE=false;
		GlobalData.ReloadSavePointPUZZLE=false;
		LoadLevelo.LoadGameLevelToTxtAsset (GlobalData.levelToLoad);	
				
        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);                      	

        Application.LoadLevel ("DungeonBoard");

	}
	void ContinueLevel()
	{
		AudioController.Play ("Click");
		
		int lvlnumber = GlobalData.lastLevelLoad[0];
	
		GlobalData.levelToLoad = "Level " + lvlnumber;
		GlobalData.numberLevelToLoad = lvlnumber;
		GlobalData.ExistSavePointPUZZLE=false;
		GlobalData.ReloadSavePointPUZZLE=false;
		LoadLevelo.LoadGameLevelToTxtAsset (GlobalData.levelToLoad);			
		
        LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT,LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);                              		

        Application.LoadLevel ("DungeonBoard");
	}
	
	void InitLevelButtons()
	{
	    
		// Levels 1 through LevelReached[0], at most 30, get clickable buttons. With LevelReached[0] = 4, LVL1
		// to LVL4 are unlocked and LVL5 to LVL30 are locked.
		for (int i = 1; i <= Mathf.Min (GlobalData.LevelReached[0], 30) ; i++)
		{
				
			toModif = GameObject.Find ("LVL" + i);
	
			GameObject LVLOK = Instantiate (levelOK) as GameObject;
			LVLOK.transform.parent = toModif.transform.parent;
			LVLOK.transform.position = toModif.transform.position;
			LVLOK.transform.name = "LVL" + i + "OK";
			LVLOK.GetComponentInChildren<tk2dTextMesh>().text = "" + i;
			LVLOK.GetComponentInChildren<tk2dTextMesh>().Commit ();
			LVLOK.GetComponentInChildren<tk2dButton>().targetObject = manager;
			LVLOK.GetComponentInChildren<tk2dButton>().messageOption = i;			
		}
		// This loop starts just after the last reached level. If LevelReached[0] is 30 or more it
		// runs zero times, and the capped first loop places all the buttons.
		for (int i = GlobalData.LevelReached[0]+1; i <= 30; i++)
		{
			toModif = GameObject.Find ("LVL" + i);
			
			// Locked buttons get only a number label and no button target.
			GameObject LVLOK = Instantiate (levelOFF) as GameObject;
			LVLOK.transform.parent = toModif.transform.parent;
			LVLOK.transform.position = toModif.transform.position;
			LVLOK.transform.name = "LVL" + i + "OFF";
			LVLOK.GetComponentInChildren<tk2dTextMesh>().text = "" + i;
			LVLOK.GetComponentInChildren<tk2dTextMesh>().Commit ();
		}
	}
	
	void Back()
	{
		Application.LoadLevel ("Intro");
	}

}
