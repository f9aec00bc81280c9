using UnityEngine;

/// <summary>
/// Main menu of the Intro scene. The mode buttons are on GameModeManager in the same scene; this
/// opens the other screens (editor, hall of fame, credits) and the menus shown over the intro
/// (log in, codex, online search), and closes them again.
/// </summary>
public class IntroManager : MonoBehaviour
{
    // True while a menu over the intro takes the input.
    public static bool questionAsk = false;

    static bool prefsLoaded = false;

    void Start()
    {
        // The saved progress and settings are read once, on the first start of the game.
        if (!prefsLoaded)
        {
            prefsLoaded = true;
            LoadLevelo.LoadPlayerPrefs();
        }

        // LevelData and the online search tell the menu from a game by this state.
        GlobalData.GameState = "INTRO";
        questionAsk = false;
        GlobalData.questionAsk = false;

        AudioController.PlayMusic("MusicIntro");
        AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
        AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);

        ShowAccount();
    }

    // The Codex and the online search only raise a flag on Cancel; the intro closes them.
    void Update()
    {
        if (GlobalData.ResetCodex)
        {
            GlobalData.ResetCodex = false;
            CancelMenu("Codex");
        }
        if (GlobalData.ResetSearchOnline)
        {
            GlobalData.ResetSearchOnline = false;
            CancelMenu("SearchUI");
        }
        if (GlobalData.ResetLogIn)
        {
            GlobalData.ResetLogIn = false;
            ShowAccount();
        }
    }

    void ShowAccount()
    {
        GameObject account = GameObject.Find("AccountName");
        account.GetComponent<tk2dTextMesh>().text = GlobalData.PLAYER_NAME;
        account.GetComponent<tk2dTextMesh>().Commit();
    }

    /// <summary>
    /// Closes the named menu and frees the input again.
    /// </summary>
    public static void CancelMenu(string name)
    {
        GameObject menu = GameObject.Find(name);
        Destroy(menu);
        questionAsk = false;
        GlobalData.questionAsk = false;
    }

    bool MenuOpen()
    {
        return questionAsk || GlobalData.questionAsk;
    }

    void ShowLogIn()
    {
        if (MenuOpen())
        {
            return;
        }
        AudioController.Play("Click");
        questionAsk = true;
        GameObject menu = (GameObject)Instantiate(Resources.Load("Prefabs/Menus/LogIn"));
        menu.name = "LogIn";
    }

    void ShowCodex()
    {
        if (MenuOpen())
        {
            return;
        }
        AudioController.Play("Click");
        questionAsk = true;
        GameObject menu = (GameObject)Instantiate(Resources.Load("Prefabs/Menus/Codex"));
        menu.name = "Codex";
    }

    void ShowSearch()
    {
        if (MenuOpen())
        {
            return;
        }
        AudioController.Play("Click");
        questionAsk = true;
        GameObject menu = (GameObject)Instantiate(Resources.Load("Prefabs/Menus/SearchUI"));
        menu.name = "SearchUI";
    }

    void GoEditor()
    {
        if (MenuOpen())
        {
            return;
        }
        AudioController.Play("Click");
        GlobalData.ReloadTested = false;
        GlobalData.reInitEditor = false;
        Application.LoadLevel("Editor");
    }

    // The RPG begins on the dice screen, whose Back returns here.
    void GoDice()
    {
        if (MenuOpen())
        {
            return;
        }
        AudioController.Play("Click");
        GlobalData.pageToReload = "Intro";
        Application.LoadLevel("DiceSelect");
    }

    void GoHallOfFame()
    {
        if (MenuOpen())
        {
            return;
        }
        AudioController.Play("Click");
        Application.LoadLevel("HallOfFame");
    }

    // A rogue run left for the main menu (loadbackRogue) is loaded back where it was saved.
    void ContinueRogue()
    {
        if (MenuOpen() || !GlobalData.loadbackRogue)
        {
            return;
        }
        AudioController.Play("Click");
        GlobalData.GameMode = "NORMAL";
        GlobalData.GameState = "ROGUE";
        GlobalData.DUNGEON_MODE = 3;
        Application.LoadLevel("DungeonBoardRogue");
    }

    void GoCredits()
    {
        if (MenuOpen())
        {
            return;
        }
        AudioController.Play("Click");
        Application.LoadLevel("Credit");
    }
}
