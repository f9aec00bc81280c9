/*
 * Lists the .txt saves of one editor mode, Puzzle or Rpg under Application.persistentDataPath, as
 * a scrollable column of buttons, and lets the user pick, delete or load one. Start chooses the
 * mode from GlobalData.DUNGEON_MODE, and the two tab handlers switch it later. Each of them writes
 * GlobalData.LOAD_MODE, which fillFileList reads to pick the folder, before the rows are rebuilt.
 * fileNames and filePaths are parallel lists filled together, so a row's 1-based number indexes
 * both. oldSelect holds that number for the current selection, with 0 meaning none, and slotName
 * holds the matching name that LoadFile hands to GlobalData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using System.IO;

public class FileManagerLoad : MonoBehaviour
{
    public GameObject filesLoc;

    private GameObject refFile;
    public GameObject ongletPuzzle;
    public GameObject ongletRPG;

    private string slotName;
    private int oldSelect;
    private List<GameObject> fileNames = new List<GameObject>();
    private List<string> filePaths = new List<string>();


    public tk2dUIScrollableArea scrollList;
    string myPath;
    DirectoryInfo dir;

    public bool IsContainSpecialCharacters(string stringToCheck)
    {
        // True when any character is outside ASCII letters, digits and space: "Level 2" gives
        // false, "Level_2" gives true.
        Regex myRegex = new Regex(@"[^A-Za-z0-9 ]");
        return myRegex.IsMatch(stringToCheck);
    }

    // Use this for initialization
    void Start()
    {
        slotName = string.Empty;

        // Mode 1 maps to the Puzzle folder and LOAD_MODE 1; any other value falls to Rpg and
        // LOAD_MODE 2.
        if (GlobalData.DUNGEON_MODE == 1)
        {
            myPath = Application.persistentDataPath + "/Saves/Puzzle";
            GlobalData.LOAD_MODE = 1;
        }
        else
        {
            myPath = Application.persistentDataPath + "/Saves/Rpg";
            GlobalData.LOAD_MODE = 2;
        }



        if (!Directory.Exists(Application.persistentDataPath + "/Saves/Puzzle"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/Saves/Puzzle");
        }
        if (!Directory.Exists(Application.persistentDataPath + "/Saves/Rpg"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/Saves/Rpg");
        }
        dir = new DirectoryInfo(myPath);
        oldSelect = 0;

        // The row prefab must be loaded before fillFileList, which instantiates it once per file.
        refFile = Resources.Load("Prefabs/Editor/FileMapName") as GameObject;

        if (GlobalData.LOAD_MODE == 1)
        {
            ongletPuzzle.GetComponent<tk2dUIToggleButton>().IsOn = true;
            ongletRPG.GetComponent<tk2dUIToggleButton>().IsOn = false;
        }
        else
        {
            ongletPuzzle.GetComponent<tk2dUIToggleButton>().IsOn = false;
            ongletRPG.GetComponent<tk2dUIToggleButton>().IsOn = true;
        }

        fillFileList();
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Puzzle
    void SelectPuzzle()
    {
        ongletPuzzle.GetComponent<tk2dUIToggleButton>().IsOn = true;
        ongletRPG.GetComponent<tk2dUIToggleButton>().IsOn = false;

        // LOAD_MODE is set before fillFileList because that method picks its folder from it. The
        // field myPath is kept in step because DeleteFile builds its path from it.
        GlobalData.LOAD_MODE = 1;
        myPath = Application.persistentDataPath + "/Saves/Puzzle";
        fillFileList();

        oldSelect = 0;
        slotName = string.Empty;
    }

    // RPG
    void SelectRPG()
    {
        ongletPuzzle.GetComponent<tk2dUIToggleButton>().IsOn = false;
        ongletRPG.GetComponent<tk2dUIToggleButton>().IsOn = true;

        GlobalData.LOAD_MODE = 2;
        myPath = Application.persistentDataPath + "/Saves/Rpg";
        fillFileList();

        oldSelect = 0;
        slotName = string.Empty;
    }

    // Cancel
    void ToCancelLoad()
    {
        EditorManager.CancelMenu("HoldSave");
    }

    void DeleteFile()
    {
        // With no selection (0) nothing is deleted and the list is only refreshed; otherwise the
        // 1-based number maps back to the stored name plus ".txt".
        if (oldSelect != 0)
            File.Delete(myPath + "/" + filePaths[oldSelect - 1] + ".txt");

        fillFileList();

        oldSelect = 0;
        slotName = string.Empty;
    }

    void LoadFile()
    {
        if (slotName != string.Empty)
        {
            // levelToLoad gets the bare name without ".txt", and reInitEditor is raised before the
            // menu closes.
            GlobalData.levelToLoad = slotName;
            GlobalData.reInitEditor = true;
            AudioController.Play("HealingTile");
            EditorManager.CancelMenu("HoldSave");
        }
        else
        {
            AudioController.Play("NotGood");
        }
    }

    private void fillFileList()
    {
        // Old rows are destroyed at once and both lists emptied, so numbering restarts at 1 for
        // the new folder.
        for (int i = 0; i < fileNames.Count; i++)
        {
            DestroyImmediate(fileNames[i]);
        }
        fileNames.Clear();
        filePaths.Clear();
        string myPath;



        if (GlobalData.LOAD_MODE == 1)
        {
            myPath = Application.persistentDataPath + "/Saves/Puzzle";

        }
        else
        {
            myPath = Application.persistentDataPath + "/Saves/Rpg";
        }


        if (!Directory.Exists(myPath))
        {
            Directory.CreateDirectory(myPath);
        }

        DirectoryInfo myDir = new DirectoryInfo(myPath);
        FileInfo[] myFiles = myDir.GetFiles("*.txt");

        foreach (FileInfo file in myFiles)
        {
            string fileName = file.Name;
            // Drops the four-character ".txt" suffix, e.g. "Castle.txt" becomes "Castle".
            fileName = fileName.Remove(fileName.Length - 4);
            filePaths.Add(fileName);

            GameObject g = Instantiate(refFile, filesLoc.transform.position, filesLoc.transform.rotation) as GameObject;
            g.transform.parent = filesLoc.transform;
            fileNames.Add(g);

            // Rows stack 50 units apart from y = 140: the first at 140, the second at 90, the
            // third at 40.
            g.transform.localPosition = new Vector3(-80, 140 - ((fileNames.Count - 1) * 50), 0);
            g.GetComponentInChildren<tk2dTextMesh>().text = fileName;
            g.GetComponentInChildren<tk2dTextMesh>().Commit();

            // Scroll length grows 49 per row, so three files give 147.
            scrollList.ContentLength = fileNames.Count * 49;

            // MAJ Bouton
            g.GetComponent<tk2dButtonOriginal>().targetObject = this.gameObject;
            // messageOption is the row's 1-based position, the same numbering that SelectThisFile
            // and oldSelect use.
            g.GetComponent<tk2dButtonOriginal>().messageOption = fileNames.Count;
        }
    }

    private void SelectThisFile(int number)
    {
        // The previous row returns to white before the new one is tinted green; number must run
        // from 1 to the row count.
        if (oldSelect != 0)
        {
            fileNames[oldSelect - 1].GetComponent<tk2dSlicedSprite>().color = Color.white;
        }
        fileNames[number - 1].GetComponent<tk2dSlicedSprite>().color = new Color(0.419f, 1f, 0.368f, 1f);
        slotName = filePaths[number - 1];
        oldSelect = number;
    }
}
