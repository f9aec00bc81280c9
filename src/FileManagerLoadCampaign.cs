/*
 * Shows the .txt saves of the Puzzle or Rpg folder under Application.persistentDataPath as buttons
 * inside the campaign editor, and selects, deletes or loads one. GlobalData.DUNGEON_MODE picks the
 * starting tab in Start, and SelectPuzzle or SelectRPG change it by writing GlobalData.LOAD_MODE
 * before fillFileList rebuilds the rows from that folder. A row's 1-based number indexes both
 * fileNames and filePaths. oldSelect stores the chosen number, with 0 for none, and slotName
 * stores its name until LoadFile passes it on and closes the menu through CampaignEditor.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using System.IO;

public class FileManagerLoadCampaign : MonoBehaviour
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
        // Matches any character that is not an ASCII letter, digit or space, so "Map 3" returns
        // false and "Map-3" returns true.
        Regex myRegex = new Regex(@"[^A-Za-z0-9 ]");
        return myRegex.IsMatch(stringToCheck);
    }

    // Use this for initialization
    void Start()
    {
        slotName = string.Empty;

        // Only mode 1 selects Puzzle (LOAD_MODE 1); every other value selects Rpg (LOAD_MODE 2).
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

        // Loaded before fillFileList, which clones this prefab for each save file.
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

        // fillFileList reads LOAD_MODE, so it is changed first. myPath is updated too, since
        // DeleteFile joins it with the selected name.
        GlobalData.LOAD_MODE = 2;
        myPath = Application.persistentDataPath + "/Saves/Rpg";
        fillFileList();

        oldSelect = 0;
        slotName = string.Empty;
    }

    // Cancel
    void ToCancelLoad()
    {
        CampaignEditor.CancelMenu("HoldSave");
    }

    void DeleteFile()
    {
        // A 0 selection skips deletion; otherwise index oldSelect - 1 gives the name, and ".txt"
        // is re-added.
        if (oldSelect != 0)
            File.Delete(myPath + "/" + filePaths[oldSelect - 1] + ".txt");

        fillFileList();

        oldSelect = 0;
        slotName = string.Empty;
    }

    void LoadFile()
    {
        // slotName stays empty until a row is selected, so loading without one only plays the
        // error sound.
        if (slotName != string.Empty)
        {
            // levelToLoad receives the name without extension, and reInitEditor is raised before
            // the menu closes.
            GlobalData.levelToLoad = slotName;
            GlobalData.reInitEditor = true;
            AudioController.Play("HealingTile");
            CampaignEditor.CancelMenu("HoldSave");
        }
        else
        {
            AudioController.Play("NotGood");
        }
    }

    private void fillFileList()
    {
        // Previous rows are destroyed immediately and both lists cleared, so the first new row is
        // number 1.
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
            // Strips ".txt": "Tower.txt" becomes "Tower".
            fileName = fileName.Remove(fileName.Length - 4);
            filePaths.Add(fileName);

            GameObject g = Instantiate(refFile, filesLoc.transform.position, filesLoc.transform.rotation) as GameObject;
            g.transform.parent = filesLoc.transform;
            fileNames.Add(g);

            // Each row sits 50 units below the last, starting at y = 140, so row 4 lands at -10.
            g.transform.localPosition = new Vector3(-80, 140 - ((fileNames.Count - 1) * 50), 0);
            g.GetComponentInChildren<tk2dTextMesh>().text = fileName;
            g.GetComponentInChildren<tk2dTextMesh>().Commit();

            // Content length is 49 per row; five files give 245.
            scrollList.ContentLength = fileNames.Count * 49;

            // MAJ Bouton
            g.GetComponent<tk2dButtonOriginal>().targetObject = this.gameObject;
            // The row's 1-based position, matching the number SelectThisFile indexes with.
            g.GetComponent<tk2dButtonOriginal>().messageOption = fileNames.Count;
        }
    }

    private void SelectThisFile(int number)
    {
        // The old highlight is reset to white first; number must lie between 1 and the row count.
        if (oldSelect != 0)
        {
            fileNames[oldSelect - 1].GetComponent<tk2dSlicedSprite>().color = Color.white;
        }
        fileNames[number - 1].GetComponent<tk2dSlicedSprite>().color = new Color(0.419f, 1f, 0.368f, 1f);
        slotName = filePaths[number - 1];
        oldSelect = number;
    }
}
