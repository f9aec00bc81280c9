/*
 * Places fire-wall prefabs, sets digit sprites for mob and player levels, and runs the DOTween
 * camera and player movement, with the player's fire status, teleports, effects and dice setup
 * alongside. A multi-tile move is built by appending waypoints to inMovePos and then tweening the
 * player holder along them. Both that path and the single-step move end in CheckHitPlayer, which
 * applies the pending actions that other code leaves in fields (damage, sounds, effects, teleport,
 * wall destruction, an attack) and then clears the waypoint list. Tweens carry the ids "camera",
 * "move" and "HitPlayer", so a new move can complete or kill the old ones before it starts. Input
 * flags cantHitKey and cantClick are raised while tweens run and lowered in their completion
 * callbacks.
 */
using System;
using System.Linq;
using UnityEngine;
using DG;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour {

    /// <summary>
    /// Compares the 2x2 block of special tiles at (x,y), (x+1,y), (x,y+1) and (x+1,y+1) with
    /// valueWall, so x+1 and y+1 must lie inside the layer. The four match flags pick an offset
    /// from 0 to 14, which is added to a base prefab index of 15, 30 or 45 for wall values 1, 2 and
    /// 3. Fifteen of the sixteen flag patterns are handled. When no tile matches, nothing is
    /// instantiated and fireLayer[x,y] is left untouched. For example, valueWall 2 with only
    /// (x+1,y) matching spawns prefab 30.
    /// </summary>
    private void DrawFireWalls(int x, int y, int valueWall)
	{
		// 15 also stays the base, with no pixel adjustment, for any valueWall other than 1, 2 or
		// 3.
		int shorthWallNumber = 15;
        int adjustX = 0;
        int adjustY = 0;
        bool w1 = true;
        bool w2 = true;
        bool w3 = true;
        bool w4 = true;

		if (valueWall == 1)
		{
			shorthWallNumber = 15;
		}
		else if (valueWall == 2)
		{
			shorthWallNumber = 30;
            // Higher wall levels are nudged by +2 x and -2 y per level: 0/0 for level 1, 2/-2 for
            // level 2, 4/-4 for level 3.
            adjustX = 2;
            adjustY = -2;
		}
		else if (valueWall == 3)
		{
			shorthWallNumber = 45;
            adjustX = 4;
            adjustY = -4;
		}

        // w1..w4 record which corners of the 2x2 block hold this same wall value; only their
        // combination matters below.
        if (LevelData.dataSpecialTilesLayer[x, y] == valueWall)
        {
            w1 = true;
        }
        else
        {
            w1 = false;
        }
        if (LevelData.dataSpecialTilesLayer[x + 1, y] == valueWall)
        {
            w2 = true;
        }
        else
            w2 = false;
        if (LevelData.dataSpecialTilesLayer[x, y + 1] == valueWall)
        {
            w3 = true;
        }
        else
        {
            w3 = false;
        }
        if (LevelData.dataSpecialTilesLayer[x + 1, y + 1] == valueWall)
        {
            w4 = true;
        }
        else
        {
            w4 = false;
        }

        //Left only is up

        if (w1 == true && w2 == false && w3 == true && w4 == true)
        {
            // The prefab spawns at the manager's transform and is then moved to the cell centre on
            // the 64-unit grid. For example, x=3, y=5 at level 2 gives (3*64+32+2, 5*64+32-2) =
            // (226, 350). The name has the form "wall2_3_5".
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 4], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            // Level 3 walls get a fixed depth of 99. Other levels take their depth from
            // GlobalData.calcZ1 for the cell.
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }			
			else
			{
	            fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x,y));
			}
            // Every branch gives the spawned object the "wall" tag, so other code can find these
            // objects by tag.
            fireLayer[x, y].tag = "wall";
        }
        //Right only is up

        else if (w1 == false && w2 == true && w3 == true && w4 == true)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 5], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
        //Left only is down

        else if (w1 == true && w2 == true && w3 == false && w4 == true)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 6], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
        //Right only is down
        else if (w1 == true && w2 == true && w3 == true && w4 == false)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 7], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }

        //Full left
        else if (w1 == false && w2 == false && w3 == true && w4 == false)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 2], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
        //Full right
        else if (w1 == false && w2 == false && w3 == false && w4 == true)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 1], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }

        //Full up
        else if (w1 == false && w2 == true && w3 == false && w4 == false)
        {
            // The only flag pattern that gives offset 0 has just the (x+1,y) tile matching.
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 0], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
        //Full down
        else if (w1 == true && w2 == false && w3 == false && w4 == false)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 3], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }

        //Extra
        else if (w1 == true && w2 == false && w3 == true && w4 == false)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 8], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (w1 == false && w2 == false && w3 == true && w4 == true)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 9], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (w1 == false && w2 == true && w3 == false && w4 == true)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 10], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (w1 == true && w2 == true && w3 == false && w4 == false)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 11], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (w1 == false && w2 == true && w3 == true && w4 == false)
        {
            // Offsets 13 and 12 are assigned by these last two mixed patterns, (x+1,y)+(x,y+1) and
            // (x,y)+(x+1,y+1) respectively.
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 13], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (w1 == true && w2 == false && w3 == false && w4 == true)
        {
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 12], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (w1 == true && w2 == true && w3 == true && w4 == true)
        {
            // All four corners matching selects the highest offset used, base + 14.
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[shorthWallNumber + 14], this.transform.position, this.transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall" + valueWall + "_" + x + "_" + y;
            if (valueWall == 3)
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, 99);
            }
            else
            {
                fireLayer[x, y].transform.position = new Vector3(x * 64 + 32 + adjustX, y * 64 + 32 + adjustY, GlobalData.calcZ1(x, y));
            }
            fireLayer[x, y].tag = "wall";
        }
    }

    /// <summary>
    /// Shows a mob's level as up to three red digit sprites. The shown number is baseLevel plus 20
    /// for each dungeon zone past the first. For example, baseLevel 7 in zone 3 gives 47, so slot 2
    /// gets digit 7, slot 1 gets digit 4 and slot 3 is set to sprite 52. The mob must have at least
    /// four tk2dSprite components in its hierarchy, because indexes 1 to 3 are used.
    /// </summary>
    private void UpdateRedNumbers(GameObject myMob, int baseLevel, int typeMob)
    {
        // multiScript is a shared field and is overwritten on every call.
        multiScript = myMob.GetComponentsInChildren<tk2dSprite>();
        int tempBase = baseLevel + (GlobalData.DUNGEON_ZONE - 1) * 20;
        int units = tempBase % 10;
        int tens = (tempBase / 10) % 10;
        // The hundreds digit is taken modulo 10, so 1000 or more shows only the last three digits.
        int hundreds = (tempBase / 100) % 10;

        //new show level
        if (tempBase >= 100)
        {
            // With three digits, slot 3 holds the units, slot 2 the tens and slot 1 the hundreds.
            // The digit value indexes numiRedNumbers directly.
            multiScript[3].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[units];
            multiScript[2].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[tens];
            multiScript[1].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[hundreds];
            if (baseLevel < GlobalData.BOSSLEVEL)
            {
                // Only normal mobs get slot 1 moved in the three-digit case; boss-level mobs keep
                // their current placement.
                multiScript[1].transform.localPosition = new Vector3(4, -16, -5);
            }
        }
        else if (tempBase >= 10)
        {
            multiScript[2].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[units];
            multiScript[1].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[tens];
            // Sprite 52 is written into each slot that has no digit to show.
            multiScript[3].GetComponent<tk2dSprite>().spriteId = 52;
            if (baseLevel < GlobalData.BOSSLEVEL)  //si c'est un mob normal
            {
                // Slot 1's x offset shrinks as the digit count grows: 16, 10 and 4 for one, two
                // and three digits on normal mobs.
                multiScript[1].transform.localPosition = new Vector3(10, -16, -5);
            }
            else if (typeMob == 8 || typeMob == 9) //body little kill ou shite gnoll
            {
                // Boss-level mobs of type 8 or 9 use a larger offset than other boss-level mobs.
                multiScript[1].transform.localPosition = new Vector3(34, -42, -5);
            }
            else
            {
                multiScript[1].transform.localPosition = new Vector3(10, -22, -5);
            }
        }
        else
        {
            multiScript[1].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[units];
            multiScript[2].GetComponent<tk2dSprite>().spriteId = 52;
            multiScript[3].GetComponent<tk2dSprite>().spriteId = 52;
            if (baseLevel < GlobalData.BOSSLEVEL)  //si c'est un mob normal
            {
                multiScript[1].transform.localPosition = new Vector3(16, -16, -5);
            }
            else if (typeMob == 8 || typeMob == 9) //body little kill ou shite gnoll
			{
                multiScript[1].transform.localPosition = new Vector3(40, -42, -5);
            }
			else
			{
	            multiScript[1].transform.localPosition = new Vector3(22, -22, -5);
			}
        }
    }

	//camera
	private void MoveToPosition(Vector3 newPosition, float time) 
	{
		// The snapping flag keeps the camera on whole-unit positions. The "camera" id lets
		// finiMoveCam complete this tween early.
		camSprite.transform.DOMove(newPosition, time, true).SetId("camera");
	}

	private void finiMoveCam() {
		// Jumps every tween with the "camera" id straight to its end value.
		DOTween.Complete("camera");
    }

	private void MoveToPosition2(Vector3 newPosition, float time) 
	{
		// Key input stays blocked until finiMoveCam2 runs when this tween completes.
		cantHitKey = true;
		camSprite.transform.DOMove(newPosition, time, true).SetId("camera").OnComplete(finiMoveCam2);
	}
	//camera
	private void finiMoveCam2() {
		cantHitKey = false;
		// Any other tween still tagged "camera" is also forced to its end here.
		DOTween.Complete("camera");
    }
	
	/// <summary>
	/// A one-tile step that always lasts 0.1 s. Arrival triggers CheckHitPlayer, so pending damage
	/// and actions are applied once the player has landed.
	/// </summary>
	private void SingleMovePlayer(Vector3 newPosition, float time) { //finish le déplacement
		// Completing "move" before KillAll puts an unfinished previous step at its end point
		// instead of freezing it midway. KillAll then stops every running tween, including camera
		// tweens.
		DOTween.Complete("move");
		DOTween.KillAll();
		playerHolder.transform.DOMove(newPosition, 0.1f, true).OnComplete(CheckHitPlayer).SetId("move");
		// A 0.05 s, 8-unit vertical punch on the sprite gives the step its hop. It is tagged
		// "move" so the next move can finish it.
		player.transform.DOPunchPosition(new Vector3(0f, 8f, 0f), 0.05f, 20, 1f, true).SetId("move");
		// When the camera follows the player it is centred at once. Otherwise CheckHitPlayer calls
		// MoveCam after arrival.
		if (GlobalData.cameraPlayer) {
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		}
	}
	
	/// <summary>
	/// Consumes the pending-action fields set before the move. Each one uses -1 (or false) as
	/// "none" and is reset once applied, so a second call does nothing more. For example,
	/// toPoisonDamage 3.6 subtracts 3.6 from PLAYER_LIFE, calls ModifLife(-4, 12), and resets the
	/// field to -1.
	/// </summary>
	private void CheckHitPlayer() { //arrive après le finish
		if (toPoisonDamage != -1.0f) {
			AnimeHitPlayer = true;
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFE - toPoisonDamage;
			ModifLife(-Mathf.RoundToInt(toPoisonDamage), 12);
			AudioObject audio = AudioController.Play(soundList[0]);
			if (audio != null) {
				audio.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
			toPoisonDamage = -1.0f;
		}
		if (toFireDamage != -1.0f) {
			AnimeHitPlayer = true;
			GlobalData.PLAYER_LIFE = GlobalData.PLAYER_LIFE - toFireDamage;
			// Fire damage passes -1 as the second ModifLife argument, while poison passes 12.
			ModifLife(-Mathf.RoundToInt(toFireDamage), -1);
			AudioObject audio = AudioController.Play(soundList[0]);
			if (audio != null) {
				audio.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
			toFireDamage = -1.0f;
		}
		// AnimeHitPlayer can also be set by putOnFirePlayer, so the hit animation plays once even
		// when several damage sources fired.
		if (AnimeHitPlayer) {
			AnimeHitPlayer = false;
			AnimeHit(player);
		}
		if (!GlobalData.cameraPlayer) {
			MoveCam();
		}
		testQuadDark();
		// The life display is refreshed here only when no wall destruction is pending.
		if (!goDestroyWall) {
			UIManagerRPG.Instance.UpdateLife();
			UIManagerRPG.Instance.UpdateLifeBar();
		}
		//modifLife without effect
		if (toModifLife != -1) {
			ModifLife(-toModifLife, -1);
			toModifLife = -1;
		}
		//sound while move
		if (toPlaySound != -1) {
			// Only sound index 0 gets the player's pitch applied. Other indexes play with default
			// settings.
			if (toPlaySound == 0) {
				AudioObject audio = AudioController.Play(soundList[toPlaySound]);
				if (audio != null) {
					audio.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
				}
			}
			else {
				AudioController.Play(soundList[toPlaySound]);
			}
			toPlaySound = -1;
		}
		//place effet
		if (goPlaceEffect != -1) {
			PlaceEffect(goPlaceEffect);
			goPlaceEffect = -1;
		}
		if (toGoTeleport != -1) {
			GoTeleport(toGoTeleport);
			toGoTeleport = -1;
		}
		if (goDestroyWall) {
			destroyWall(goDestroyX, goDestroyY);
		}
		if (moveToFight) {
			// The attack coordinates are copied into the board and mob location globals before
			// StartAttack runs.
			GlobalData.boardX = goAttackX;
			GlobalData.boardY = goAttackY;
			GlobalData.MOB_LOCX = goAttackX;
			GlobalData.MOB_LOCY = goAttackY;
			StartAttack(goAttackX, goAttackY);
		}
		// Clearing inMovePos here leaves the waypoint list empty for the next multi-tile move,
		// whichever move path ended.
		moreThanOne = false;
		inMovePos.Clear();
	}

	/// <summary>
	/// Called once per tile before FinishMovePlayer; duplicate positions are kept as separate
	/// waypoints.
	/// </summary>
	private void ContinueMovePlayer(Vector3 newPosition) {
		inMovePos.Add(newPosition);
	}

	/// <summary>
	/// With no queued waypoints this does nothing. Otherwise the duration is 0.1 s per waypoint,
	/// whatever the time argument: four waypoints take 0.4 s. Clicks and keys stay locked until
	/// FinishmoveEnd.
	/// </summary>
	private void FinishMovePlayer(float time) { // le move basique
		if (inMovePos.Count > 0) {
			cantHitKey = true;
			cantClick = true;
			// The list is copied into an array because DOPath takes an array of points.
			Vector3[] pathArray = new Vector3[inMovePos.Count];
			for (int i = 0; i < inMovePos.Count; i++) {
				pathArray[i] = inMovePos[i];
			}
			float totalTime = 0.1f * inMovePos.Count;
			if (GlobalData.cameraPlayer) {
				// The camera heads to the final waypoint over the same total time, so it arrives
				// with the player.
				MoveCamera(pathArray[inMovePos.Count - 1], totalTime);
			}
			// Earlier "move" and "HitPlayer" tweens are completed first, so objects sit at their
			// end states, and then killed before the new path starts.
			DOTween.Complete("move");
			DOTween.Complete("HitPlayer");
			DOTween.Kill("move");
			DOTween.Kill("HitPlayer");
			playerHolder.transform.DOPath(pathArray,totalTime,PathType.Linear,PathMode.Full3D,10).OnComplete(FinishmoveEnd).SetId("move");
			// One 0.1 s hop loops once per waypoint, matching the path length. Four waypoints give
			// four hops in 0.4 s.
			player.transform.DOPunchPosition(new Vector3(0f, 12f, 0f), 0.1f, 20, 1f, true).SetLoops(inMovePos.Count).SetId("move");
			// Footsteps are played once, 0.3 s into the move, through a string-named Invoke.
			// Renaming PlayFootsteps would silently break this.
			Invoke("PlayFootsteps",0.3f);
		}
	}

	/// <summary>
	/// Input is unlocked before CheckHitPlayer runs, so anything that handler starts can lock it
	/// again.
	/// </summary>
	void FinishmoveEnd() {
		cantHitKey = false;
		cantClick = false;
		CheckHitPlayer();
	}
	void PlayFootsteps() {
		AudioController.Play("BruitsdePas");
	}

	/// <summary>
	/// Sets the burning state to 4 and shows the zone's fire value from DamageFire column 1. It
	/// then applies the zone's initial fire damage from column 0, halved by fire resistance with
	/// integer division (7 becomes 3). DUNGEON_ZONE must be at least 1 for the row index.
	/// </summary>
	void putOnFirePlayer() {
		animatedFlame.SetActive(true);
		flameOn = true;
		effectFire.SetActive(true);
		effectFireTxt.text = "" + LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 1];
		effectFireTxt.Commit();
		GlobalData.isOnFire = 4;
		int value = LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1, 0];
		if (GlobalData.FIRERESIST) {
			value = value / 2;
		}
		// The hurt clip name is built by appending the player's gender value to "Ouch".
		AudioObject audio = AudioController.Play("Ouch" + GlobalData.PLAYER_GENDER);
		AnimeHitPlayer = true;
		if (audio != null)
		{
			audio.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
		}
		AudioController.Play("FireOn");
		// AnimeHitPlayer and firstFireDamages are only set here; the hit animation waits for the
		// next CheckHitPlayer.
		firstFireDamages = true;
		UIManagerRPG.Instance.ShowPlayerDamages(value);
		ModifLife(-value, -1);
	}

	/// <summary>
	/// When burning, this clears every fire visual, including the dragon-fire effect, and sets
	/// isOnFire to 0. When not burning, it plays the water footstep sound instead.
	/// </summary>
	void fireOffPlayer() {
		if (GlobalData.isOnFire != 0) {
			AudioController.Play("FireOff");
			animatedFlame.SetActive(false);
			flameOn = false;
			effectFire.SetActive(false);
			effectDragonFire.SetActive(false);
			GlobalData.isOnFire = 0;
		}
		else {
			AudioController.Play("WaterFootsteps");
		}
    }

	/// <summary>
	/// The destination comes from row GOpoint of teleportCoord, with x in column 0 and y in column
	/// 1. Running stays disabled for one second, until EndTeleport is invoked by name.
	/// </summary>
	private void GoTeleport(int GOpoint) {
		// The current step tween is finished first, so it ends before the player is placed at the
		// destination.
		DOTween.Complete("move");
		player.animation.Play("teleport");
		moveDirectPosition(teleportCoord[GOpoint,0],teleportCoord[GOpoint,1]);
		CenterCamera(teleportCoord[GOpoint,0],teleportCoord[GOpoint,1]);
		cantRun = true;
		PlaceEffect(10);
		TracePath();
		Invoke("EndTeleport",1f);
	}
	
	/// <summary>
	/// Besides re-enabling running, this also clears inFight and resets the face through initFace.
	/// </summary>
	void EndTeleport() {
		cantRun = false;
		inFight = false;
		initFace();
	}
	/// <summary>
	/// Writes the player's level into three green digit sprites found by object name. hu is true
	/// when the tens digit is 0 and hd is true when the hundreds digit is 0. hd is tested first
	/// because a level like 105 has a tens digit of 0 yet still needs three digits. For level 42,
	/// slot 2 shows 2, slot 1 shows 4 and slot 3 is set to sprite 52.
	/// </summary>
	private void InitLevelPlayer() {
		bool hu = false;
		bool hd = false;
		// GameObject.Find returns null when the name is absent, so the GetComponent calls below
		// would then throw.
		GameObject levelobj1 = GameObject.Find("PlayerLevel");
		GameObject levelobj2 = GameObject.Find("PlayerLevel2");
		GameObject levelobj3 = GameObject.Find("PlayerLevel3");
		tk2dSprite levelSprite1 = levelobj1.GetComponent<tk2dSprite>();
		tk2dSprite levelSprite2 = levelobj2.GetComponent<tk2dSprite>();
		tk2dSprite levelSprite3 = levelobj3.GetComponent<tk2dSprite>();
		int units = GlobalData.PLAYER_LEVEL % 10;
		int tens = (GlobalData.PLAYER_LEVEL / 10) % 10;
		int hundreds = (GlobalData.PLAYER_LEVEL / 100) % 10;

		if (tens < 1) // only units
		{
			hu = true;
		}
		if (hundreds < 1)
		{
			hd = true;
		}
		if (!hd) {
			int temp1 = levelSprite3.GetSpriteIdByName("GreenNumber" + units);
			levelSprite3.spriteId = temp1;
			int temp2 = levelSprite2.GetSpriteIdByName("GreenNumber" + tens);
			levelSprite2.spriteId = temp2;
			int temp3 = levelSprite1.GetSpriteIdByName("GreenNumber" + hundreds);
			levelSprite1.spriteId = temp3;
			levelSprite1.color = Color.white;
			levelobj1.transform.localPosition = new Vector3(6,-16,-1);
			levelobj2.transform.localPosition = new Vector3(20,-16,-1);
			levelobj3.transform.localPosition = new Vector3(34,-16,-1);
		}
		else if (!hu) {
			int temp2 = levelSprite2.GetSpriteIdByName("GreenNumber" + units);
			levelSprite2.spriteId = temp2;
			int temp1 = levelSprite1.GetSpriteIdByName("GreenNumber" + tens);
			levelSprite1.spriteId = temp1;
			levelSprite1.color = Color.white;
			levelobj1.transform.localPosition = new Vector3(10,-16,-1);
			levelobj2.transform.localPosition = new Vector3(24,-16,-1);
			levelSprite3.spriteId = 52;
		}
		else {
			int temp1 = levelSprite1.GetSpriteIdByName("GreenNumber" + units);
			levelSprite1.spriteId = temp1;
			levelSprite2.spriteId = 52;
			levelSprite3.spriteId = 52;
		}
    }

	/// <summary>
	/// Shows the accumulated damage only when it is nonzero, then resets it to 0 either way.
	/// </summary>
	private void ShowDamages() {
		if (playerdamages != 0) {
			UIManagerRPG.Instance.ShowPlayerDamages(playerdamages);
		}
		playerdamages = 0;
	}

	private void FadePanel() {
		UIManagerRPG.Instance.FadePanel();
	}
	
	/// <summary>
	/// The effect is parented to the player at local z -6, so it follows the player. Nothing spawns
	/// when player is null.
	/// </summary>
	private void PlaceEffect(int numeffect) {
		if (player != null) {
			GameObject myEffect = Instantiate(GameData.effectsPrefabs[numeffect], player.transform.position, player.transform.rotation) as GameObject;
			myEffect.transform.parent = player.transform;
			myEffect.transform.localPosition = new Vector3(0, 0, -6);
		}
	}

	/// <summary>
	/// Unlike PlaceEffect, the mob effect is not parented and stays where the mob stood. The "Poof"
	/// sound plays only when a mob is active.
	/// </summary>
	private void PlaceEffectMob(int numeffect) {
		if (activeMob != null) {
			GameObject myEffect = Instantiate(GameData.effectsPrefabs[numeffect], activeMob.transform.position, activeMob.transform.rotation) as GameObject;
			AudioController.Play("Poof");
		}
	}

	/// <summary>
	/// Prepares a dice roll and calls ThrowDice by name after 0.5 s. dice[j+5] holds the start
	/// transform for dice[j].
	/// </summary>
	private void RollDice() {
            AudioController.Play("Dice");
            CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            StartCoroutine(WaitForCamera());
            diceBar.SetActive(false);
            humanHand.SetActive(true);
            playerShadow1.SetActive(false);
            playerShadow2.SetActive(false);
            monsterHand.SetActive(true);
            dice[4].SetActive(true);
			// Dice 2 and 3 jump to their start points with a random rotation. Dice 0 and 1 tween
			// there over 0.1 s.
			for (int myJ = 2; myJ < 4; myJ++) {
				dice[myJ].SetActive(true);
				dice[myJ].transform.position = dice[myJ+5].transform.position;
				dice[myJ].transform.rotation = UnityEngine.Random.rotation;
			}
			dice[0].transform.DOMove(dice[0+5].transform.position, 0.1F, true);
			dice[1].transform.DOMove(dice[1+5].transform.position, 0.1F, true);
            // When aMobX has entries, dice 2 and 3 are hidden and both mob icons become
            // transparent. Otherwise they are shown in white.
            if (aMobX.Count != 0) {
				dice[2].GetComponent<MeshRenderer>().enabled = false;
				dice[3].GetComponent<MeshRenderer>().enabled = false;
                icoDamageMob.GetComponent<tk2dSprite>().color = Color.clear;
                icoEffectMob.GetComponent<tk2dSprite>().color = Color.clear;
            } else {
				dice[2].GetComponent<MeshRenderer>().enabled = true;
				dice[3].GetComponent<MeshRenderer>().enabled = true;
                icoDamageMob.GetComponent<tk2dSprite>().color = Color.white;
                icoEffectMob.GetComponent<tk2dSprite>().color = Color.white;
            }
            InitDicePlayer();
			// Turning kinematic off hands the four dice to the physics simulation.
			dice[0].rigidbody.isKinematic = false;
			dice[1].rigidbody.isKinematic = false;
			dice[2].rigidbody.isKinematic = false;
			dice[3].rigidbody.isKinematic = false;
			Go.to(humanHand.transform, 0.6F, new GoTweenConfig().shake(new Vector3(50,20,0), GoShakeType.Position));
            // The monster hand is activated again here, then hidden at once when aMobX has
            // entries.
            monsterHand.SetActive(true);
            if (aMobX.Count == 0) {
                Go.to(monsterHand.transform, 0.6F, new GoTweenConfig().shake(new Vector3(-50,20,0), GoShakeType.Position));
            } else {
                monsterHand.SetActive(false);
            }
            // isRolling is raised before the delayed ThrowDice call.
            isRolling = true;
            Invoke("ThrowDice", 0.5f);
    }
}
