using UnityEngine;
using System.Collections.Generic;

public partial class EditorManager : MonoBehaviour {

	// Ground prefab for each 2x2 corner pattern, indexed by (i,j)*8 + (i+1,j)*4 + (i,j+1)*2 +
	// (i+1,j+1); the same table as DrawQuadTiles. -1 when no corner is set.
	private static readonly int[] tileShape = new int[] { -1, 1, 2, 9, 0, 10, 13, 5, 3, 12, 8, 4, 11, 6, 7, 14 };

	/// <summary>
	/// Runs a reload requested by a dialog or a test play, then the active tool while the mouse is
	/// held: 1 pencil, 5 pencil of four, 3 mobs and 4 items, 2 eraser, 6 eraser of four. Otherwise
	/// the cursor (and a carried item) only follows the mouse.
	/// </summary>
	public void Update()
	{
		if (GlobalData.reInitEditor)
		{
			ReInit();
		}
		else if (GlobalData.ReloadTested)
		{
			ReInitTry();
		}

		if (Input.GetMouseButton(0) && !GlobalData.questionAsk && !subQuestionAsk && !panActive)
		{
			if (activeButton == 1)
				DrawTiles();
			else if (activeButton == 5)
				DrawTiles4();
			else if (activeButton == 3 || activeButton == 4)
			{
				// PlaceItem places a mob for typeToMove 1 and an item for 2.
				typeToMove = activeButton == 3 ? 1 : 2;
				DrawItems();
			}
			else if (activeButton == 2)
				DestroyTiles();
			else if (activeButton == 6)
				DestroyTiles4();
		}
		else
		{
			detectLocation();
		}

		// The cancel key opens the menu; holding it does not open it again.
		if (!GlobalData.questionAsk && !cantHitKey && Input.GetButton("Cancel"))
		{
			BackToIntro();
			StartCoroutine(WaitForKeyUp("Cancel"));
		}
	}

	/// <summary>
	/// Small tile palette: picks the tile the pencil draws (1 force wall... 4 water, see DrawTiles)
	/// and rebuilds the preview.
	/// </summary>
	void DrawTile1(int num)
	{
		tileToDraw = num;
		InitFondDraw();
	}

	/// <summary>
	/// Big tile palette of the pencil of four; same choice as DrawTile1.
	/// </summary>
	void DrawTile4(int num)
	{
		tileToDraw = num;
		InitFondDraw();
	}

	/// <summary>
	/// Centres the camera on cell (X, Y) for the current zoom state, snapped up to a multiple of 64.
	/// </summary>
	void CenterCamera(int X, int Y)
	{
		int ratioWidth = Mathf.CeilToInt(384f / Screen.height * Screen.width);
		if (GlobalData.zoomState == 0)
		{
			tomodX = X * 64 - ((ratioWidth - 32f) / 2f) - 32;
			tomodY = Y * 64 - ((TCAM.nativeResolutionHeight + 64f) / 2f) - 32;
		}
		else if (GlobalData.zoomState == 1)
		{
			tomodX = X * 64 - ((ratioWidth - 64f) / 2f) * 1.5f - 32;
			tomodY = Y * 64 - ((TCAM.nativeResolutionHeight + 64f) / 2f) * 1.5f - 32;
		}
		else
		{
			tomodX = X * 64 - (ratioWidth - 96) - 32;
			tomodY = Y * 64 - (TCAM.nativeResolutionHeight + 64) - 32;
		}
		tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
		tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
		GlobalData.BasePosX = tomodX;
		GlobalData.BasePosY = tomodY;
		newCamPosition = new Vector3(tomodX, tomodY, -500);
		StartCoroutine(MoveToPosition(newCamPosition, smoothMove));
	}

	/// <summary>
	/// Removes every floor, ground and wall piece; InitTiles draws them again from the data layers.
	/// </summary>
	void InitDestroyTiles()
	{
		DestroyTagged("tile");
		DestroyTagged("floor");
	}

	/// <summary>
	/// Removes every placed mob, item and the player; the data layer is kept.
	/// </summary>
	void InitDestroyMobItems()
	{
		DestroyTagged("object");
	}

	private void DestroyTagged(string tagName)
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag(tagName);
		foreach (GameObject go in objects)
		{
			if (go != null)
				DestroyImmediate(go);
		}
	}

	/// <summary>
	/// Draws the board from the data layers: the floor in board style, the ground pieces, then the
	/// three wall kinds.
	/// </summary>
	public void InitTiles()
	{
		LevelData.InitBoard();

		if (GlobalData.VISUALIZATION_MODE == 1)
		{
			bool pair = false;
			List<int> values = new List<int> { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };
			for (int i = 1; i < GlobalData.COLUMNS - 1; i++)
			{
				for (int j = 1; j < GlobalData.ROWS - 1; j++)
				{
					int random = rand.Next(values.Count);
					floorLayer[i, j] = Instantiate(LevelData.floorColorPrefabs[values[random]], transform.position, transform.rotation) as GameObject;
					floorLayer[i, j].name = "floor_" + i + "_" + j;
					floorLayer[i, j].transform.position = new Vector3(i * 64, j * 64, 100);
					if (pair)
						floorLayer[i, j].GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
					pair = !pair;
					floorLayer[i, j].tag = "floor";
					values.RemoveAt(random);
					if (values.Count == 0)
						values = new List<int> { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };
				}
				pair = !pair;
			}
		}

		for (int i = 0; i < GlobalData.COLUMNS - 1; i++)
		{
			for (int j = 0; j < GlobalData.ROWS - 1; j++)
			{
				int mask = 0;
				if (LevelData.dataTilesLayer[i, j]) mask += 8;
				if (LevelData.dataTilesLayer[i + 1, j]) mask += 4;
				if (LevelData.dataTilesLayer[i, j + 1]) mask += 2;
				if (LevelData.dataTilesLayer[i + 1, j + 1]) mask += 1;
				if (tileShape[mask] < 0)
					continue;
				tilesLayer[i, j] = Instantiate(LevelData.levelPrefabs[tileShape[mask]], transform.position, transform.rotation) as GameObject;
				tilesLayer[i, j].name = "tile_" + i + "_" + j;
				tilesLayer[i, j].transform.position = new Vector3(i * 64 + 32, j * 64 + 32, GlobalData.calcZ(i, j));
				tilesLayer[i, j].tag = "tile";
			}
		}

		for (int wall = 1; wall <= 3; wall++)
		{
			for (int i = 0; i < GlobalData.COLUMNS - 1; i++)
			{
				for (int j = 0; j < GlobalData.ROWS - 1; j++)
				{
					DrawWalls(i, j, wall);
				}
			}
		}
	}

	/// <summary>
	/// Creates the mobs, items and player stored in dataObjectsLayer ("CAT-type-level-random"), as
	/// PlaceItem and DeplaceItem do, and rebuilds the free info and NPC panel slots (1..10) from the
	/// panels already placed. The "to place" counts are left to InitNumbers and the callers.
	/// </summary>
	public void InitObjects()
	{
		List<int>[] slots = new List<int>[] { freePanels, freeNpc1Panels, freeNpc2Panels, freeNpc3Panels, freeNpc4Panels, freeNpc5Panels };
		foreach (List<int> slot in slots)
		{
			slot.Clear();
			for (int n = 1; n <= 10; n++)
				slot.Add(n);
		}

		for (int i = 0; i < GlobalData.COLUMNS; i++)
		{
			for (int j = 0; j < GlobalData.ROWS; j++)
			{
				string[] cell = LevelData.dataObjectsLayer[i, j].Split('-');
				string cat = cell[0];
				if (cat != "MOB" && cat != "ITEM" && cat != "PLAYER")
					continue;
				int type = int.Parse(cell[1]);
				int level = int.Parse(cell[2]);
				int random = int.Parse(cell[3]);

				if (cat == "MOB")
				{
					int mobIndex;
					if (type <= 5)
						mobIndex = ((type * 3) + 1) + (LevelData.rapportLevel[level] - 1);
					else
						mobIndex = type + 13;
					objectsLayer[i, j] = Instantiate(LevelData.mobsPrefabs[mobIndex], transform.position, transform.rotation) as GameObject;
				}
				else if (cat == "ITEM")
				{
					// Panel items keep their slot number in the level field; NPCs are stored 4 above
					// their prefab index.
					if (type == 23)
						freePanels.Remove(level);
					else if (type >= 28 && type <= 32)
						slots[type - 27].Remove(level);
					objectsLayer[i, j] = Instantiate(LevelData.itemsPrefabs[type > 23 ? type - 4 : type], transform.position, transform.rotation) as GameObject;
				}
				else
				{
					random = 0;
					objectsLayer[i, j] = Instantiate(LevelData.playerPrefabs[0], transform.position, transform.rotation) as GameObject;
				}

				objectsLayer[i, j].name = cat + "_" + i + "_" + j;
				objectsLayer[i, j].tag = "object";
				objectsLayer[i, j].transform.position = new Vector3(i * 64, j * 64, GlobalData.calcZ(i, j));
				if (cat == "MOB" && objectsLayer[i, j].GetComponentsInChildren<tk2dSprite>().Length > 3)
					UpdateRedNumbers(objectsLayer[i, j], level + (GlobalData.DUNGEON_ZONE - 1) * 20, type);
				PlaceRandomTag(objectsLayer[i, j], random, i, j);

				if (cat == "PLAYER")
				{
					GameObject flame = GameObject.Find("AnimatedFlame");
					if (flame != null)
						flame.SetActive(false);
					GlobalData.PlayerPosX = i;
					GlobalData.PlayerPosY = j;
					Invoke("InitLevelPlayer", 0.1f);
				}
			}
		}
	}

	/// <summary>
	/// Mobs are limited per level, so every mob type shows whether the selected level still has
	/// mobs to place; an empty level is shown half transparent.
	/// </summary>
	void testMobsColor()
	{
		Color show = Color.white;
		if (mobLevels[baseLevelSelected - 1] <= 0)
			show = new Color(1f, 1f, 1f, 0.5f);
		for (int i = 0; i < colorMobs.Length; i++)
		{
			colorMobs[i] = show;
		}
	}

	/// <summary>
	/// Items are limited per type; a type with none left is shown half transparent.
	/// </summary>
	void testObjsColor()
	{
		for (int i = 0; i < maxObjType; i++)
		{
			if (objNumToPlace[i] > 0)
				colorObjs[i] = Color.white;
			else
				colorObjs[i] = new Color(1f, 1f, 1f, 0.5f);
		}
	}

	/// <summary>
	/// Item twin of refreshMobsColor: the three-slot carousel and button 2 take the colours of
	/// testObjsColor, or white when the counts are not limited.
	/// </summary>
	private void refreshObjsColor()
	{
		int myLowerObj = (objSelected == 0) ? maxObjType - 1 : objSelected - 1;
		int l_targ = (objSelected + 1 == maxObjType) ? 0 : objSelected + 1;

		obj1.GetComponent<tk2dSprite>().spriteId = numiObj[myLowerObj];
		obj1.GetComponent<tk2dSprite>().color = colorObjs[myLowerObj];
		obj2.GetComponent<tk2dSprite>().spriteId = numiObj[objSelected];
		obj2.GetComponent<tk2dSprite>().color = colorObjs[objSelected];
		obj3.GetComponent<tk2dSprite>().spriteId = numiObj[l_targ];
		obj3.GetComponent<tk2dSprite>().color = colorObjs[l_targ];
		but2.GetComponent<tk2dSprite>().color = colorObjs[objSelected];

		if (!limitedItems)
		{
			obj1.GetComponent<tk2dSprite>().color = Color.white;
			obj2.GetComponent<tk2dSprite>().color = Color.white;
			obj3.GetComponent<tk2dSprite>().color = Color.white;
			but2.GetComponent<tk2dSprite>().color = Color.white;
		}
	}
}
