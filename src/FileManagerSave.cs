/*
 * Saves the edited level under a typed name into a Puzzle or Rpg folder of .txt files, with the
 * folder chosen by GlobalData.DUNGEON_MODE, and lists, selects or deletes the files already there.
 * fillFileList rebuilds one row per file and keeps fileNames, filePaths and each row's
 * messageOption in the same order. SaveFile validates the input, writes the level to file and to
 * quick slot 1, then closes the menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

public class FileManagerSave : MonoBehaviour {
	public GameObject filesLoc;
	public GameObject ongletPuzzle;
	public GameObject ongletRPG;
	private GameObject refFile;
	public tk2dTextMesh slotName;
	public tk2dTextMesh slotNameEmpty;
	public tk2dTextMesh slotDescription;
	public tk2dTextMesh slotDescriptionEmpty;
	public tk2dTextMesh infoTXT;
	/// <summary>
	/// 1-based index of the highlighted row, 0 when none; the matching entries in fileNames and
	/// filePaths sit at oldSelect-1.
	/// </summary>
	private int oldSelect;
	public tk2dUIScrollableArea scrollList;

	private List<GameObject> fileNames=new List<GameObject>();
	private List<string> filePaths=new List<string>();

	private string myPath;
	private DirectoryInfo dir;

	/// <summary>
	/// True when any character is not an ASCII letter, digit or space: "My Map 2" gives false,
	/// "my_map" gives true, and an empty string gives false.
	/// </summary>
	public bool IsContainSpecialCharacters(string stringToCheck)
	{
		Regex allowedChars = new Regex("[^A-Za-z0-9 ]");
		return allowedChars.IsMatch(stringToCheck);
	}

	void Start () 
	{
		if (GlobalData.DUNGEON_MODE==1)
		{
			myPath=Application.persistentDataPath+"/Saves/Puzzle";
		}
		else
		{
			myPath=Application.persistentDataPath+"/Saves/Rpg";
		}

		if(!Directory.Exists(myPath))
		{
			Directory.CreateDirectory(myPath);
		}

		dir = new DirectoryInfo(myPath);

		oldSelect=0;
		// Must be loaded before fillFileList, which instantiates one copy of this prefab per file.
		refFile=Resources.Load("Prefabs/Editor/FileMapName") as GameObject;

		if (GlobalData.DUNGEON_MODE==1)
		{
			ongletRPG.SetActive(false);
		}
		else
		{
			ongletPuzzle.SetActive(false);
		}

		fillFileList();
	}

	void Update () 
	{
	
	}
	void SelectPuzzle ()
	{
		ongletPuzzle.GetComponent<tk2dUIToggleButton>().IsOn=true;
	}
	
	void SelectRPG ()
	{
		ongletRPG.GetComponent<tk2dUIToggleButton>().IsOn=true;
	}

	void ToCancelSave()
	{
		EditorManager.CancelMenu("HoldSave");
	}

	void DeleteFile()
	{
		// With no selection only the list is rebuilt; after a delete the selection resets to 0
		// because the rows are renumbered.
		if (oldSelect!=0)
		{
			File.Delete(myPath+"/"+filePaths[oldSelect-1]+".txt");	
		}
		fillFileList();
		oldSelect=0;
	}

	void SaveFile()
	{
		// The checks run in order and stop at the first failure; an empty name passes the
		// character check, since nothing matches, and is caught by the next test.
		if (IsContainSpecialCharacters(slotName.text))
		{
			infoTXT.color=Color.red;
			infoTXT.text="No special characters allowed in name";
			infoTXT.Commit();

			AudioController.Play("NotGood");
		}
		else if (slotName.text==string.Empty)
		{
			infoTXT.color=Color.red;
			infoTXT.text="Empty name";
			infoTXT.Commit();
			
			AudioController.Play("NotGood");
		}
		else if (slotDescription.text.Contains("$"))
		{
			infoTXT.color=Color.red;
			infoTXT.text="No character $ allowed in the description";
			infoTXT.Commit();
			
			AudioController.Play("NotGood");
		}
		else
		{	
			LevelData.CalcMaxLevel();

			GlobalData.DUNGEON_NAME=slotName.text;

			slotDescription.text=Regex.Replace(slotDescription.text, "$", " ");
			// CR, LF and CRLF each become one space, so "a\r\nb" turns into "a b" before wrapping.
			slotDescription.text=Regex.Replace(slotDescription.text, @"\r\n?|\n"," ");
			slotDescription.text=GlobalData.WordWrap(slotDescription.text,45);
			slotDescription.text=slotDescription.text.Trim();

			GlobalData.DUNGEON_COMMENT=slotDescription.text;
			GlobalData.dungeonLayersTXT=LevelData.ConvertLevelToText(LevelData.dataTilesLayer,LevelData.dataSpecialTilesLayer,LevelData.dataRandomLayer,LevelData.dataObjectsLayer);
			SaveLevel.SaveLevelToFile(slotName.text);
			// The save is also the newest of LoadPrefInput's four quick slots; older ones move down.
			for (int q = 3; q >= 1; q--)
			{
				// Counting down copies slot3 into slot4 before slot2 overwrites slot3; counting up
				// would copy slot1 into every slot. A missing slot q leaves slot q+1 as it was.
				if (ES2.Exists(SaveLevel.PrefsLevelId("slot" + q)))
					ES2.Save<string>(ES2.Load<string>(SaveLevel.PrefsLevelId("slot" + q)), SaveLevel.PrefsLevelId("slot" + (q + 1)));
			}
			SaveLevel.SaveLevelToPrefs("slot1");
			GlobalData.slot4Name=GlobalData.slot3Name; GlobalData.slot4Description=GlobalData.slot3Description;
			GlobalData.slot3Name=GlobalData.slot2Name; GlobalData.slot3Description=GlobalData.slot2Description;
			GlobalData.slot2Name=GlobalData.slot1Name; GlobalData.slot2Description=GlobalData.slot1Description;
			GlobalData.slot1Name=slotName.text; GlobalData.slot1Description=slotDescription.text;
			SaveLevel.SavePlayerPrefs();

			AudioController.Play("HealingTile");
			EditorManager.CancelMenu("HoldSave");
		}
	}

	void fillFileList()
	{
		for(int cc=0;cc<fileNames.Count;cc++)
		{
			DestroyImmediate(fileNames[cc]);
		}
		fileNames.Clear();
		filePaths.Clear();

		string aPath;
		if (GlobalData.DUNGEON_MODE==1)
		{
			aPath=Application.persistentDataPath+"/Saves/Puzzle";
		}
		else
		{
			aPath=Application.persistentDataPath+"/Saves/Rpg";
		}

		if(!Directory.Exists(aPath))
		{
			Directory.CreateDirectory(aPath);
		}
		
		DirectoryInfo dir = new DirectoryInfo(aPath);

		FileInfo[] info = dir.GetFiles("*.txt");
		foreach (FileInfo f in info) 
		{
			string tmpPath=f.Name;
			// Drops the four-character ".txt" extension, so "Cave.txt" becomes "Cave"; DeleteFile
			// adds it back.
			tmpPath=tmpPath.Remove(tmpPath.Length-4);
			filePaths.Add(tmpPath);

			GameObject newFile=Instantiate(refFile,filesLoc.transform.position,filesLoc.transform.rotation) as GameObject;
			newFile.transform.parent=filesLoc.transform;
			fileNames.Add(newFile);
			// Rows stack 50 units apart from y=140, so the third file sits at y=40.
			newFile.transform.localPosition=new Vector3(-80,140-(fileNames.Count-1)*50,0);
			newFile.GetComponentInChildren<tk2dTextMesh>().text=tmpPath;
			newFile.GetComponentInChildren<tk2dTextMesh>().Commit();
			scrollList.ContentLength=fileNames.Count*49;
			
			newFile.GetComponent<tk2dButtonOriginal>().targetObject=gameObject;
			// The 1-based position of this row, the same numbering that SelectThisFile and
			// oldSelect use.
			newFile.GetComponent<tk2dButtonOriginal>().messageOption=fileNames.Count;
		}
	}

	void SelectThisFile(int number)
	{
		// Un-highlights the previous row, tints the new one green and copies its file name into
		// both name fields; the description is cleared.
		if (oldSelect!=0)
		{
			fileNames[oldSelect-1].GetComponent<tk2dSlicedSprite>().color=Color.white;
		}
		fileNames[number-1].GetComponent<tk2dSlicedSprite>().color=new Color(0.419f,1f,0.368f,1);
		slotName.text=filePaths[number-1];
		slotNameEmpty.text=filePaths[number-1];
		slotName.Commit();
		slotNameEmpty.Commit();
		slotDescription.text=string.Empty;
		slotDescriptionEmpty.text=string.Empty;
		slotDescription.Commit();
		slotDescriptionEmpty.Commit();
		oldSelect=number;
	}
}
