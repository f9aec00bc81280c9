/*
 * Saves the current campaign under a typed name as a .txt file in the CampaignsUser folder, and
 * lists, selects or deletes the files already there. Start loads the row prefab and builds the
 * list. fillFileList keeps fileNames, filePaths and each row's messageOption in one 1-based order,
 * and oldSelect, with 0 meaning none, ties a picked row to DeleteFile. SaveFile checks the name
 * and description, stores both in GlobalData and calls SaveLevel.SaveCampaignToFile.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

public class FileManagerSaveCampaign : MonoBehaviour {
	public GameObject filesLoc;
	private GameObject refFile;
	public tk2dTextMesh slotName;
	public tk2dTextMesh slotNameEmpty;
	public tk2dTextMesh slotDescription;
	public tk2dTextMesh slotDescriptionEmpty;
	public tk2dTextMesh infoTXT;
	private int oldSelect;
	public tk2dUIScrollableArea scrollList;
	
	private List<GameObject> fileNames=new List<GameObject>();
	private List<string> filePaths=new List<string>();
	
	private string myPath;
	private DirectoryInfo dir;
	
	public bool IsContainSpecialCharacters(string stringToCheck)
	{
		Regex allowedChars = new Regex("[^A-Za-z0-9 ]");
		return allowedChars.IsMatch(stringToCheck);
	}
	
	void Start () 
	{
		slotName.Commit();
		myPath=Application.persistentDataPath+"/Saves/CampaignsUser";
		
		if(!Directory.Exists(myPath))
		{
			Directory.CreateDirectory(myPath);
		}
		
		dir = new DirectoryInfo(myPath);
		
		oldSelect=0;
		refFile=Resources.Load("Prefabs/Editor/FileMapName") as GameObject;

		fillFileList();
	}
	
	void Update () 
	{
		
	}

	void ToCancelSave()
	{
		// Cancelling also raises CampaignEditor.reloadCanvas; a successful SaveFile does not.
		CampaignEditor.CancelMenu("HoldSave");
		CampaignEditor.reloadCanvas=true;
	}
	
	void DeleteFile()
	{
		if (oldSelect!=0)
		{
			// The path is rebuilt from the stored name plus ".txt", which fillFileList stripped;
			// with oldSelect at 0 nothing is deleted and only the list is rebuilt.
			File.Delete(myPath+"/"+filePaths[oldSelect-1]+".txt");	
		}
		fillFileList();
		oldSelect=0;
	}
	
	void SaveFile()
	{
		// Only letters, digits and spaces pass; an empty name passes this test, since nothing
		// matches, and falls to the next one.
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
			GlobalData.DUNGEON_NAME=slotName.text;
			
			slotDescription.text=Regex.Replace(slotDescription.text, "$", " ");
			// CR, LF and CRLF each become one space, so "a\r\nb" turns into "a b" before wrapping
			// at width 45 and trimming.
			slotDescription.text=Regex.Replace(slotDescription.text, @"\r\n?|\n"," ");
			slotDescription.text=GlobalData.WordWrap(slotDescription.text,45);
			slotDescription.text=slotDescription.text.Trim();
			
			GlobalData.DUNGEON_COMMENT=slotDescription.text;
			SaveLevel.SaveCampaignToFile(slotName.text);
			
			AudioController.Play("HealingTile");
			CampaignEditor.CancelMenu("HoldSave");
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

		aPath=Application.persistentDataPath+"/Saves/CampaignsUser";
		
		if(!Directory.Exists(aPath))
		{
			Directory.CreateDirectory(aPath);
		}
		
		DirectoryInfo dir = new DirectoryInfo(aPath);
		
		FileInfo[] info = dir.GetFiles("*.txt");
		foreach (FileInfo f in info) 
		{
			string tmpPath=f.Name;
			tmpPath=tmpPath.Remove(tmpPath.Length-4);
			filePaths.Add(tmpPath);
			
			GameObject newFile=Instantiate(refFile,filesLoc.transform.position,filesLoc.transform.rotation) as GameObject;
			newFile.transform.parent=filesLoc.transform;
			fileNames.Add(newFile);
			// Rows stack 50 units apart starting at y=140, so the third file is at y=40, while the
			// scroll length grows by 49 per row.
			newFile.transform.localPosition=new Vector3(-80,140-(fileNames.Count-1)*50,0);
			newFile.GetComponentInChildren<tk2dTextMesh>().text=tmpPath;
			newFile.GetComponentInChildren<tk2dTextMesh>().Commit();
			scrollList.ContentLength=fileNames.Count*49;
			
			newFile.GetComponent<tk2dButtonOriginal>().targetObject=gameObject;
			// This 1-based row number matches the numbering that SelectThisFile and oldSelect use.
			newFile.GetComponent<tk2dButtonOriginal>().messageOption=fileNames.Count;
		}
	}
	
	void SelectThisFile(int number)
	{
		// Restores the old row to white, tints the chosen row green and fills both name fields
		// with its file name while clearing the description.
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
