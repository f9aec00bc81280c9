/*
 * Mode-selection screen: Start begins the selection music and applies the music and sound volumes
 * stored in GlobalData. StartPuzzle and StartRPG play a click, set GameMode, GameState and
 * DUNGEON_MODE, then load the SelectLevel scene. Back and the Cancel button return to Intro.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModeManager : MonoBehaviour 
{


	// Use this for initialization
	void Start () 
    {
        AudioController.PlayMusic("MusicSelect");
        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		
        float randomOffsetX = -(Mathf.RoundToInt((Screen.width - 1366f) / 64f) * 64f) - 128f;
        float randomOffsetY = -(Mathf.RoundToInt((Screen.height - 768f) / 64f) * 64f) - 128f;
	}
	    

    // GO IN PUZZLE MODE
    void StartPuzzle()
    {
        AudioController.Play("Click");
        GlobalData.GameMode = "NORMAL";
        GlobalData.GameState = "PUZZLE";
        // DUNGEON_MODE pairs with GameState: 1 for PUZZLE, 2 for RPG, 3 for ROGUE.
        GlobalData.DUNGEON_MODE = 1;
        Application.LoadLevel("SelectLevel");
    }

    // GO IN RPG/ROGUELIKE MODE
    void StartRPG()
    {
        AudioController.Play("Click");
        GlobalData.GameMode = "NORMAL";        
        GlobalData.GameState = "RPG";
        GlobalData.DUNGEON_MODE = 2;
        Application.LoadLevel("SelectLevel");
    }

    // GO IN ROGUELIKE MODE
    void StartRogueLike()
    {
        AudioController.Play("Click");
        GlobalData.GameMode = "NORMAL";        
        GlobalData.GameState = "ROGUE";
        GlobalData.DUNGEON_MODE = 3;
    }

    // Update is called once per frame
    public void Update()
    {
        // Polled every frame; GetButton stays true while Cancel is held, not only on the press.
        KeysTest();
    }

    // KEYS
    void KeysTest() 
    {
        // BACK
        if (Input.GetButton("Cancel"))
        {
            Application.LoadLevel("Intro");
        }
    }

    // BACK
    void Back()
    {
        Application.LoadLevel("Intro");
    }
    
}
