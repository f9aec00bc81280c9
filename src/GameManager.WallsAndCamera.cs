using UnityEngine;
using System.Collections;
using DG.Tweening;

public partial class GameManager : MonoBehaviour
{
	// Offset inside a 15-prefab wall block for each 2x2 corner pattern, indexed by
	// (x,y)*8 + (x+1,y)*4 + (x,y+1)*2 + (x+1,y+1); -1 when no corner matches.
	private static readonly int[] wallShape = new int[] { -1, 1, 2, 9, 0, 10, 13, 5, 3, 12, 8, 4, 11, 6, 7, 14 };

	IEnumerator WaitForButtonUp()
	{
		cantClick = true;
		do
		{
			yield return null;
		}
		while (!Input.GetButtonUp("Fire1"));
		cantClick = false;
	}

	IEnumerator WaitForKeyUp(string hitkey)
	{
		cantHitKey = true;
		do
		{
			yield return null;
		}
		while (!Input.GetButtonUp(hitkey));
		cantHitKey = false;
	}

	IEnumerator WaitForCamera()
	{
		yield return 0;
		newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
		MoveToPosition(newCamPosition, smoothMove);
	}

	/// <summary>
	/// Puts the cursor on the tapped tile. A new tile clears the old path and traces a new one;
	/// the same tile again sets secondTap, which confirms the move in On_SimpleTap.
	/// </summary>
	private void detectLocation()
	{
		Vector3 hit = TCAM.camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
		posX = Mathf.RoundToInt(hit.x / 64) * 64;
		posY = Mathf.RoundToInt(hit.y / 64) * 64;
		GlobalData.boardX = Mathf.RoundToInt(posX / 64);
		GlobalData.boardY = Mathf.RoundToInt(posY / 64);
		int xx = Mathf.Clamp(GlobalData.boardX, 0, GlobalData.COLUMNS - 1);
		int yy = Mathf.Clamp(GlobalData.boardY, 0, GlobalData.ROWS - 1);
		GlobalData.boardX = Mathf.Clamp(GlobalData.boardX, 1, GlobalData.COLUMNS - 2);
		GlobalData.boardY = Mathf.Clamp(GlobalData.boardY, 1, GlobalData.ROWS - 2);
		if (!LevelData.dataFullLayer[xx, yy])
		{
			cursor.SetActive(true);
			cursor.transform.position = new Vector3(posX, posY, 0);
		}
		actualPos = "" + GlobalData.boardX + "/" + GlobalData.boardY;
		if (actualPos != oldPos)
		{
			DestroyTagObjects("path");
			secondTap = false;
			UIManager.Instance.refreshInfo();
			if (!cantRun && !moveToFight)
			{
				TracePath();
			}
		}
		else
		{
			secondTap = true;
		}
		oldPos = "" + GlobalData.boardX + "/" + GlobalData.boardY;
	}

	/// <summary>
	/// Reveals the darkness around each of the first toMoveNumbers cells of the traced path.
	/// </summary>
	void checkPath()
	{
		if (aPathX.Count != 0)
		{
			for (int i = 0; i < toMoveNumbers; i++)
			{
				goPlace(aPathX[i], aPathY[i]);
			}
		}
	}

	/// <summary>
	/// Closes the main menu: the sliders and toggles MainMenu filled are copied back to GlobalData
	/// and kept in the prefs.
	/// </summary>
	void CancelMain()
	{
		GlobalData.questionAsk = false;
		mainMenuOn = false;
		if (GlobalData.GameMode == "ONLINELEVELS" || GlobalData.GameMode == "LISTLEVELS")
		{
			mainMenuOnline.SetActive(false);
		}
		else if (GlobalData.GameMode == "EDITOR")
		{
			mainMenuEditor.SetActive(false);
		}
		else
		{
			mainMenuIntro.SetActive(false);
		}
		GlobalData.SoundVolume = soundSlide.Value;
		GlobalData.MusicVolume = musicSlide.Value;
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);
		GlobalData.showCursorEffect = cursoreffect.IsOn;
		GlobalData.showFightDetails = showfightdetails.IsOn;
		GlobalData.cameraPlayer = cameraplayer.IsOn;
		SaveLevel.SavePlayerPrefs();
		cantClick = false;
	}

	/// <summary>
	/// Parses dungeonLayersTXT again from the source of the current mode before the board scene
	/// is reloaded.
	/// </summary>
	public static void PrepReload()
	{
		if (GlobalData.GameMode == "NORMAL")
		{
			LoadLevelo.LoadGameLevelToTxtAsset(GlobalData.levelToLoad);
		}
		if (GlobalData.GameMode == "EDITOR" || GlobalData.GameMode == "ONLINELEVELS")
		{
			LoadLevelo.LoadGameLevelToPrefs(GlobalData.levelToLoad);
		}
		if (GlobalData.GameMode == "LISTLEVELS")
		{
			GlobalData.dungeonLayersTXT = GlobalData.ListDungeonTXT[1][GlobalData.ListLevelToLoad];
		}
		LevelData.ConvertStringToLevelArrays(GlobalData.dungeonLayersTXT, LevelData.dataTilesLayer, LevelData.dataSpecialTilesLayer, LevelData.dataRandomLayer, LevelData.dataObjectsLayer);
		GlobalData.questionAsk = false;
	}

	/// <summary>
	/// Writes the mob's level, base + 20 per zone after the first, as red digits into its child
	/// sprites 1..3.
	/// </summary>
	private void UpdateRedNumbers(GameObject myMob, int baseLevel, int typeMob)
	{
		multiScript = myMob.GetComponentsInChildren<tk2dSprite>();
		// A mob prefab without the three digit sprites has nothing to show.
		if (multiScript.Length < 4)
			return;
		int tempBase = baseLevel + (GlobalData.DUNGEON_ZONE - 1) * 20;
		int units = tempBase % 10;
		int tens = (tempBase / 10) % 10;
		int hundreds = (tempBase / 100) % 10;
		bool boss = baseLevel >= GlobalData.BOSSLEVEL;

		if (tempBase >= 100)
		{
			multiScript[3].spriteId = numiRedNumbers[units];
			multiScript[2].spriteId = numiRedNumbers[tens];
			multiScript[1].spriteId = numiRedNumbers[hundreds];
			if (!boss)
				multiScript[1].transform.localPosition = new Vector3(4, -16, -5);
		}
		else if (tempBase >= 10)
		{
			multiScript[2].spriteId = numiRedNumbers[units];
			multiScript[1].spriteId = numiRedNumbers[tens];
			multiScript[3].spriteId = 52;
			if (!boss)
				multiScript[1].transform.localPosition = new Vector3(10, -16, -5);
			else if (typeMob == 8 || typeMob == 9)
				multiScript[1].transform.localPosition = new Vector3(34, -42, -5);
			else
				multiScript[1].transform.localPosition = new Vector3(10, -22, -5);
		}
		else
		{
			multiScript[1].spriteId = numiRedNumbers[units];
			multiScript[2].spriteId = 52;
			multiScript[3].spriteId = 52;
			if (!boss)
				multiScript[1].transform.localPosition = new Vector3(16, -16, -5);
			else if (typeMob == 8 || typeMob == 9)
				multiScript[1].transform.localPosition = new Vector3(40, -42, -5);
			else
				multiScript[1].transform.localPosition = new Vector3(22, -22, -5);
		}
	}

	/// <summary>
	/// Creates the wall piece of type valueWall (1..3) for the corner shared by cells (x,y),
	/// (x+1,y), (x,y+1), (x+1,y+1), or returns null when none of them holds that type. Type 1 uses
	/// prefabs 15..29, type 2 uses 30..44 shifted (2,-2), type 3 uses 45..59 shifted (4,-4) at depth
	/// 99.
	/// </summary>
	private GameObject MakeWall(int x, int y, int valueWall)
	{
		int plusW = 15;
		int plusX = 0;
		int plusY = 0;
		if (valueWall == 2)
		{
			plusW = 30;
			plusX = 2;
			plusY = -2;
		}
		else if (valueWall == 3)
		{
			plusW = 45;
			plusX = 4;
			plusY = -4;
		}
		int mask = 0;
		if (LevelData.dataSpecialTilesLayer[x, y] == valueWall) mask += 8;
		if (LevelData.dataSpecialTilesLayer[x + 1, y] == valueWall) mask += 4;
		if (LevelData.dataSpecialTilesLayer[x, y + 1] == valueWall) mask += 2;
		if (LevelData.dataSpecialTilesLayer[x + 1, y + 1] == valueWall) mask += 1;
		if (wallShape[mask] < 0)
			return null;

		GameObject prefabWall = Instantiate(LevelData.levelPrefabs[plusW + wallShape[mask]], transform.position, transform.rotation) as GameObject;
		prefabWall.name = "wall" + valueWall + "_" + x + "_" + y;
		if (valueWall == 3)
			prefabWall.transform.position = new Vector3(x * 64 + 32 + plusX, y * 64 + 32 + plusY, 99);
		else
			prefabWall.transform.position = new Vector3(x * 64 + 32 + plusX, y * 64 + 32 + plusY, GlobalData.calcZ1(x, y));
		prefabWall.tag = "wall";
		return prefabWall;
	}

	/// <summary>
	/// Static wall piece; it is kept nowhere, only its name and "wall" tag find it again.
	/// </summary>
	void DrawWalls(int x, int y, int valueWall)
	{
		MakeWall(x, y, valueWall);
	}

	/// <summary>
	/// Fire wall piece, stored in fireLayer so that stopFire can remove it.
	/// </summary>
	void DrawFireWalls(int x, int y, int valueWall)
	{
		GameObject wall = MakeWall(x, y, valueWall);
		if (wall != null)
			fireLayer[x, y] = wall;
	}

	/// <summary>
	/// Redraws the four corners from (valueX-1, valueY-1) to (valueX, valueY) around a changed cell.
	/// </summary>
	void DrawQuadWalls(int valueX, int valueY, int valueWall)
	{
		for (int i = valueX - 1; i < valueX + 1; i++)
		{
			for (int j = valueY - 1; j < valueY + 1; j++)
			{
				DrawFireWalls(i, j, valueWall);
			}
		}
	}

	/// <summary>
	/// Centres the camera on tile (X, Y).
	/// </summary>
	void CenterCamera(int X, int Y)
	{
		MoveCamera(new Vector3(X * 64, Y * 64, 0), smoothMove);
	}

	/// <summary>
	/// Centres the camera on a pixel position for the current zoom state, snapped up to a multiple
	/// of 64. The base is stored so MoveCam measures the player's distance to the edges from it.
	/// The time argument is not used; smoothMove is.
	/// </summary>
	void MoveCamera(Vector3 newDest, float time)
	{
		if (GlobalData.zoomState == 0)
		{
			tomodX = newDest.x - ((ratioWidth - 32f) / 2f) - 32;
			tomodY = newDest.y - ((TCAM.nativeResolutionHeight + 64f) / 2f) - 32;
		}
		else if (GlobalData.zoomState == 1)
		{
			tomodX = newDest.x - ((ratioWidth - 64f) / 2f) * 1.5f - 32;
			tomodY = newDest.y - ((TCAM.nativeResolutionHeight + 64f) / 2f) * 1.5f - 32;
		}
		else if (GlobalData.zoomState == 2)
		{
			tomodX = newDest.x - (ratioWidth - 96) - 32;
			tomodY = newDest.y - (TCAM.nativeResolutionHeight + 64) - 32;
		}
		else
		{
			return;
		}
		tomodX = Mathf.CeilToInt(tomodX / 64) * 64;
		tomodY = Mathf.CeilToInt(tomodY / 64) * 64;
		GlobalData.BasePosX = tomodX;
		GlobalData.BasePosY = tomodY;
		newCamPosition = new Vector3(tomodX, tomodY, -500);
		MoveToPosition(newCamPosition, smoothMove);
	}

	private void MoveToPosition(Vector3 newPosition, float time)
	{
		camSprite.transform.DOMove(newPosition, time, true).SetId("camera");
	}

	/// <summary>
	/// Camera pan from a swipe; keys stay blocked until the tween ends.
	/// </summary>
	private void MoveToPosition2(Vector3 newPosition, float time)
	{
		cantHitKey = true;
		camSprite.transform.DOMove(newPosition, time, true).SetId("camera").OnComplete(finiMoveCam2);
	}

	private void finiMoveCam2()
	{
		cantHitKey = false;
		DOTween.Complete("camera");
	}

	/// <summary>
	/// One-step move of the hero. The running move is finished and every tween stopped first;
	/// CheckHitPlayer runs when the step lands.
	/// </summary>
	private void SingleMovePlayer(Vector3 newPosition, float time)
	{
		DOTween.Complete("move");
		DOTween.KillAll();
		playerHolder.transform.DOMove(newPosition, 0.1f, true).OnComplete(CheckHitPlayer).SetId("move");
		player.transform.DOPunchPosition(new Vector3(0f, 8f, 0f), 0.05f, 20, 1f, true).SetId("move");
		if (GlobalData.cameraPlayer)
		{
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		}
	}
}
