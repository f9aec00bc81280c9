/*
 * Lists the .txt files in the CampaignsUser folder under Application.persistentDataPath as
 * buttons, and lets the user select, delete or load a campaign. There is one folder and no tabs,
 * so Start fixes LOAD_MODE at 1 and fillFileList always reads that folder. fileNames and filePaths
 * share 1-based row numbers, and oldSelect (0 for none) and slotName track the choice. LoadFile
 * hands the name to LoadLevelo.LoadCampaignToFile, raises reInitEditorCampaign and closes the menu
 * through CampaignEditor.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using System.IO;

public class FileManagerLoadFullCampaign : MonoBehaviour
{
    public GameObject filesLoc;

    private GameObject refFile;
    private string slotName;
    private int oldSelect;
    private List<GameObject> fileNames = new List<GameObject>();
    private List<string> filePaths = new List<string>();


    public tk2dUIScrollableArea scrollList;
    string myPath;
    DirectoryInfo dir;

    public bool IsContainSpecialCharacters(string stringToCheck)
    {
        Regex myRegex = new Regex(@"[^A-Za-z0-9 ]");
        return myRegex.IsMatch(stringToCheck);
    }

    // Use this for initialization
    void Start()
    {
        slotName = string.Empty;
        myPath = Application.persistentDataPath + "/Saves/CampaignsUser";
        GlobalData.LOAD_MODE = 1;

        if (!Directory.Exists(Application.persistentDataPath + "/Saves/CampaignsUser"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/Saves/CampaignsUser");
        }
        dir = new DirectoryInfo(myPath);
        oldSelect = 0;

        // Must be loaded before fillFileList, which instantiates it per file.
        refFile = Resources.Load("Prefabs/Editor/FileMapName") as GameObject;
        fillFileList();
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Cancel
    void ToCancelLoad()
    {
        CampaignEditor.CancelMenu("HoldSave");
    }

    void DeleteFile()
    {
        // Nothing is deleted when oldSelect is 0; otherwise the stored name plus ".txt" is removed
        // from CampaignsUser.
        if (oldSelect != 0)
            File.Delete(myPath + "/" + filePaths[oldSelect - 1] + ".txt");

        fillFileList();

        oldSelect = 0;
        slotName = string.Empty;
    }

    void LoadFile()
    {
        // An empty slotName means no row is selected, so only the error sound plays.
        if (slotName != string.Empty)
        {
            // Passes the name without ".txt" before raising the reinit flag and closing the menu.
            LoadLevelo.LoadCampaignToFile(slotName);
            GlobalData.reInitEditorCampaign = true;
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
        // Rows are destroyed at once and the lists cleared so numbering restarts at 1.
        for (int i = 0; i < fileNames.Count; i++)
        {
            DestroyImmediate(fileNames[i]);
        }
        fileNames.Clear();
        filePaths.Clear();

        string myPath = Application.persistentDataPath + "/Saves/CampaignsUser";

        if (!Directory.Exists(myPath))
        {
            Directory.CreateDirectory(myPath);
        }

        DirectoryInfo myDir = new DirectoryInfo(myPath);
        FileInfo[] myFiles = myDir.GetFiles("*.txt");

        foreach (FileInfo file in myFiles)
        {
            string fileName = file.Name;
            // Removes ".txt": "Saga.txt" becomes "Saga".
            fileName = fileName.Remove(fileName.Length - 4);
            filePaths.Add(fileName);

            GameObject g = Instantiate(refFile, filesLoc.transform.position, filesLoc.transform.rotation) as GameObject;
            g.transform.parent = filesLoc.transform;
            fileNames.Add(g);

            // Rows step down 50 units from y = 140, and content length grows 49 each, so two files
            // give 98.
            g.transform.localPosition = new Vector3(-80, 140 - ((fileNames.Count - 1) * 50), 0);
            g.GetComponentInChildren<tk2dTextMesh>().text = fileName;
            g.GetComponentInChildren<tk2dTextMesh>().Commit();

            scrollList.ContentLength = fileNames.Count * 49;

            // MAJ Bouton
            g.GetComponent<tk2dButtonOriginal>().targetObject = this.gameObject;
            // Each row's 1-based position, matching SelectThisFile's numbering.
            g.GetComponent<tk2dButtonOriginal>().messageOption = fileNames.Count;
        }
    }

    private void SelectThisFile(int number)
    {
        // The previous row returns to white before the new one turns green; number must run from 1
        // to the row count.
        if (oldSelect != 0)
        {
            fileNames[oldSelect - 1].GetComponent<tk2dSlicedSprite>().color = Color.white;
        }
        fileNames[number - 1].GetComponent<tk2dSlicedSprite>().color = new Color(0.419f, 1f, 0.368f, 1f);
        slotName = filePaths[number - 1];
        oldSelect = number;
    }
}
