/*
 * Reads the keyboard, mouse wheel and held buttons each frame and turns them into game actions:
 * zoom steps, camera pans, one-tile moves or attacks toward a neighbouring cell, spells, items,
 * powers and menu calls. Update runs On_SimpleTap, then KeysTest unless a question is open, then a
 * separate Cancel check, and spins the dice while a roll is on. KeysTest is one else-if chain, so
 * at most one branch of it runs per frame. The move, spell, item and power keys start a coroutine
 * that holds cantHitKey true until that key is released, so a held key acts once. detectLocation
 * maps the mouse to a board cell and tells a first tap on a cell from a repeated one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public partial class GameManagerRPG : MonoBehaviour {

	/// <summary>
	/// On_SimpleTap runs every frame, even while a question is open; only the keyboard path below
	/// is gated on questionAsk.
	/// </summary>
	public void Update(){
		On_SimpleTap();
		// No key acts while a question, a menu or the death panel is open, as no click does.
		if(!GlobalData.questionAsk){
			KeysTest();
		}

        // Cancel is only read here while no question is open and no click or key lock is active;
        // KeysTest reads Cancel again without the click lock.
        if(!GlobalData.questionAsk && !cantClick && !cantHitKey){
            // StartCoroutine runs WaitForKeyUp up to its first yield at once. So when KeysTest
            // took Cancel through its own non-editor branch this frame, cantHitKey is already true
            // here and this block is skipped.
            if (Input.GetButton("Cancel")){
                AudioController.Play("SubClick");
                // In editor test play, Cancel resets the ratio to 64, the zoomState 0 value, flags
                // ReloadTested and loads the Editor scene. No key lock is taken on this path.
                if (GlobalData.GameMode == "EDITOR"){
                    ChangeRatio(64);
                    GlobalData.ReloadTested = true;
                    Application.LoadLevel("Editor");
                }else{
                    AudioController.Play("SubClick");
                    MainMenu();
                    StartCoroutine(WaitForKeyUp("Cancel"));
                }
            }
        }

        // While a roll is on, dice 0 to 3 get a fresh random spin each frame, up to 720 degrees
        // per second on each axis, and are pinned to the positions of dice 5 to 8. So the dice
        // array needs at least nine entries.
        if (isRolling){
            for (int i = 0; i < 4; i++){
                dice[i].transform.Rotate(new Vector3(Random.value * 360, Random.value * 360, Random.value * 360) * Time.deltaTime * 2);
                dice[i].transform.position = dice[i + 5].transform.position;
            }
        }
	}
		
	private void KeysTest () {
        
		// x and y snapshot the camera base before any pan, so each pan below moves one 64-unit
		// step from where the frame began, even when two axes pan in the same frame.
		var x = GlobalData.BasePosX;
		var y = GlobalData.BasePosY;
		xFactor = 64;
        // xMod and yMod are recomputed every frame as 256 when the camera base is shifted past
        // half the screen in that axis, else 0.
        xMod = -x > Screen.width / 2 ? 256 : 0;
        yMod = -y > Screen.height / 2 ? 256 : 0;

        // The three zoom levels keep ChangeRatio at 64 times ZoomFactor and pixelSize at 1 /
        // ZoomFactor. State 0 is 64, 1 and 1; state 1 is 48, 0.75 and 1.333; state 2 is 32, 0.5
        // and 2.
        if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetButton("ZoomMinus")){
            // Each zoom block returns, so one frame steps at most one level and skips the pan and
            // move checks. With no key lock here, holding ZoomMinus steps 0 to 1 in one frame and
            // 1 to 2 in the next.
            if (GlobalData.zoomState == 1){
                ChangeRatio(32);
                TCAM.ZoomFactor = 0.5f;
                GlobalData.zoomState = 2;
                pixelSize = 2;
                CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
                // The camera move is deferred one frame by WaitForCamera, so it uses the
                // BasePosX/BasePosY values as they stand after this frame's centring and ratio
                // change.
                StartCoroutine(WaitForCamera());
                return;
            }
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetButton("ZoomMinus")) {
            if (GlobalData.zoomState == 0){
                ChangeRatio(48);
                TCAM.ZoomFactor = 0.75f;
                pixelSize = 1.333f;
                GlobalData.zoomState = 1;
                CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
                StartCoroutine(WaitForCamera());
                return;
            }
        }	   
        // Zooming in mirrors zooming out: state 2 goes to 1, then state 1 goes to 0, one level per
        // frame.
        if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetButton("ZoomPlus")){
            if (GlobalData.zoomState == 2){
                TCAM.ZoomFactor = 0.75f;
                pixelSize = 1.333f;
                GlobalData.zoomState = 1;
                CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
                ChangeRatio(48);
                StartCoroutine(WaitForCamera());
                return;
            }
        }   
        if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetButton("ZoomPlus")){
            if (GlobalData.zoomState == 1){
                TCAM.ZoomFactor = 1f;
                pixelSize = 1f;
                GlobalData.zoomState = 0;
                CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
                ChangeRatio(64);
                StartCoroutine(WaitForCamera());
                return;
            }
        }    
	
		// Centres on the player's cell and locks keys until CenterCamera is released, so holding
		// it centres only once.
		if (Input.GetButton("CenterCamera")){
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
            StartCoroutine(WaitForKeyUp("CenterCamera"));
		}
		else if((Input.GetButton("Fire2") || Input.GetButton("PanCamera") || Input.GetButton("Fire3")) && !cantHitKey){
			// The pan is allowed only while the player's pixel offset from the base, PlayerPosX *
			// 64 - BasePosX, stays inside the screen minus the UI margin, scaled by pixelSize. For
			// example, column 10 with BasePosX -128 gives 768; if the limit is 1080, the pan
			// proceeds and BasePosX becomes -192.
			if (Input.GetAxis("Horizontal") > 0 && (GlobalData.PlayerPosX * 64) - GlobalData.BasePosX < ((Screen.width - UIRatio2) * pixelSize)){
				GlobalData.BasePosX = x - xFactor;
				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
				MoveToPosition2(newCamPosition, smoothMove);
			}
			if (Input.GetAxis("Horizontal") < 0 && (GlobalData.PlayerPosX * 64) - GlobalData.BasePosX > (UIRatio * pixelSize)){
				GlobalData.BasePosX = x + xFactor;
				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
				MoveToPosition2(newCamPosition, smoothMove);
			}
			if (Input.GetAxis("Vertical") > 0 && (GlobalData.PlayerPosY * 64) - GlobalData.BasePosY < ((Screen.height - UIRatio) * pixelSize)){
				GlobalData.BasePosY = y - xFactor;
				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
				MoveToPosition2(newCamPosition, smoothMove);
			}
			if (Input.GetAxis("Vertical") < 0 && (GlobalData.PlayerPosY * 64) - GlobalData.BasePosY > (UIRatio * pixelSize)){
				GlobalData.BasePosY = y + xFactor;
				newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
				MoveToPosition2(newCamPosition, smoothMove);
			}
		}
		else if(Input.GetButton ("PanRight") && !cantHitKey && ((GlobalData.PlayerPosX * 64) - GlobalData.BasePosX < ((Screen.width - UIRatio2) * pixelSize))){
			GlobalData.BasePosX = x - xFactor;
			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
			MoveToPosition2(newCamPosition, smoothMove);
		}
		else if(Input.GetButton ("PanLeft") && !cantHitKey && ((GlobalData.PlayerPosX * 64) - GlobalData.BasePosX > (UIRatio * pixelSize))){
			GlobalData.BasePosX = x + xFactor;
			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
			MoveToPosition2(newCamPosition, smoothMove);
		}
		else if(Input.GetButton ("PanUp") && !cantHitKey && ((GlobalData.PlayerPosY * 64) - GlobalData.BasePosY < ((Screen.height - UIRatio) * pixelSize))){
			GlobalData.BasePosY = y - xFactor;
			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
			MoveToPosition2(newCamPosition, smoothMove);
		}
		else if(Input.GetButton ("PanDown") && !cantHitKey && ((GlobalData.PlayerPosY * 64) - GlobalData.BasePosY > (UIRatio * pixelSize))){
			GlobalData.BasePosY = y + xFactor;
			newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
			MoveToPosition2(newCamPosition, smoothMove);
		}
		else if(Input.GetButton("Up") && !cantHitKey && attackResolved){
			StartCoroutine(WaitForKeyUp2("Up"));
			// The player's cell before the step is kept in originPointX/originPointY.
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			// The branches below read indexValues after testValues has been called on the target
			// cell, so this call must come before them. The first matching branch wins.
			testValues( GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);		
			// A plain step needs no wall in the tile layer, the "0-0-0-1" value in the object
			// layer and cantRun unset. Poison and water are tested before moving, then damage is
			// shown and monsters take their turn.
			if(LevelData.dataTilesLayer[ GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == false && LevelData.dataObjectsLayer[ GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == "0-0-0-1" && !cantRun){
				TestPoison(1);
				TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 1);
				movePosition(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				ShowDamages();
				MoveMonsters();
			}
			else if(indexValues[0] == "MOB" && LevelData.dataDarksLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == false && attackResolved && GlobalData.PowerSpell && !finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX;
				GlobalData.boardY = GlobalData.PlayerPosY + 1;
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
				GoActivePower(GlobalData.boardX, GlobalData.boardY);
			}
			else if(indexValues[0] == "MOB" && indexValues[1] == "7" && !finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX;
				GlobalData.boardY = GlobalData.PlayerPosY + 1;
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
				LevelData.dataTilesLayer[ GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] = false;
				world.MarkPosition(new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 0), false);
				EraseQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				DrawQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				attackClicked = false;
				StartAttack(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
			}
			else if( LevelData.dataTilesLayer[ GlobalData.PlayerPosX, (GlobalData.PlayerPosY + 1)] && GlobalData.PlayerPosY < GlobalData.ROWS - 2 && !cantRun){
				// Under WallSpell, breaking a wall costs no poison tick and shows no damage.
				if(GlobalData.WallSpell == false){
					TestPoison(1);
					ShowDamages();
				}
				destroyWall(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
                TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 1);
				MoveMonsters();
			}
			else if(indexValues[0] == "MOB" && !finishingFight){
				if(cantRun){
					attackClicked = false;
					StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
				else{
					GlobalData.boardX = GlobalData.PlayerPosX;
					GlobalData.boardY = GlobalData.PlayerPosY + 1;
					GlobalData.MOB_LOCX = GlobalData.boardX;
					GlobalData.MOB_LOCY = GlobalData.boardY;
					attackClicked = false;
					StartAttack(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				}
			}
			else if(indexValues[0] == "ITEM" && !cantRun){
				TestPoison(1);
                TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1, 1);
				takeItem(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
				ShowDamages();
				MoveMonsters();
			}
			else if(LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] == 2 && !inFight){
				if(GlobalData.IceSpell == false){
					TestPoison(1);
					putOnFirePlayer();
					movePosition(GlobalData.PlayerPosX, (GlobalData.PlayerPosY + 1));
					ShowDamages();
	                MoveMonsters();
				}
				else{
					// With IceSpell, the fire cell the key points at is reset and its fire
					// stopped, and the player does not move.
					LevelData.dataObjectsLayer[ GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1] = "0-0-0-1";
		            stopFire(GlobalData.PlayerPosX, GlobalData.PlayerPosY + 1);
					MoveMonsters();
				}
			}	
		}
		else if(Input.GetButton("Down") && !cantHitKey && attackResolved && !finishingFight){
			StartCoroutine(WaitForKeyUp2("Down"));
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			testValues(GlobalData.PlayerPosX, (GlobalData.PlayerPosY - 1));
			if( LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == false && LevelData.dataObjectsLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == "0-0-0-1" && !cantRun){
				TestPoison(1);
                TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 1);
				movePosition(GlobalData.PlayerPosX, (GlobalData.PlayerPosY - 1));
				ShowDamages();
				MoveMonsters();
			}
			else if(indexValues[0] == "MOB" && indexValues[1] == "7" && !finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX;
				GlobalData.boardY = GlobalData.PlayerPosY - 1;
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
				LevelData.dataTilesLayer[ GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] = false;
				world.MarkPosition(new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 0), false);
				EraseQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				DrawQuadTiles(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				attackClicked = false;
				StartAttack(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
			}
			else if(indexValues[0] == "MOB" && LevelData.dataDarksLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == false && attackResolved && GlobalData.PowerSpell && !finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX;
				GlobalData.boardY = GlobalData.PlayerPosY - 1;
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
				GoActivePower(GlobalData.boardX, GlobalData.boardY);
			}
			else if(LevelData.dataTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == true && GlobalData.PlayerPosY > 1 && !cantRun){
				if(GlobalData.WallSpell == false){
					TestPoison(1);
					TestFire(1);
					ShowDamages();
				}
				destroyWall(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
                TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 1);
				MoveMonsters();
			}
			else if(indexValues[0] == "MOB" && !finishingFight){
				if(cantRun){
					attackClicked = false;
					StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
				else{
					GlobalData.boardX = GlobalData.PlayerPosX;
					GlobalData.boardY = GlobalData.PlayerPosY - 1;
					GlobalData.MOB_LOCX = GlobalData.boardX;
					GlobalData.MOB_LOCY = GlobalData.boardY;
					attackClicked = false;
					StartAttack(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				}
			}
			else if(indexValues[0] == "ITEM" && !cantRun){
				TestPoison(1);
                TestWater(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1, 1);
				takeItem(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
				ShowDamages();
				MoveMonsters();
			}
			else if(LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] == 2 && !inFight){
				if(GlobalData.IceSpell == false){
					TestPoison(1);
					putOnFirePlayer();
					movePosition(GlobalData.PlayerPosX, (GlobalData.PlayerPosY - 1));
					ShowDamages();
	                MoveMonsters();
				}
				else{
					LevelData.dataObjectsLayer[ GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1] = "0-0-0-1";
		            stopFire(GlobalData.PlayerPosX, GlobalData.PlayerPosY - 1);
					MoveMonsters();
				}
			}			
		}
		else if(Input.GetButton("Right") && !cantHitKey && attackResolved && !finishingFight){
			StartCoroutine(WaitForKeyUp2("Right"));
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			testValues((GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY);
			if( LevelData.dataTilesLayer[ GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == false && LevelData.dataObjectsLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == "0-0-0-1" && !cantRun){
				TestPoison(1);
                TestWater(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 1);
				movePosition((GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY);
				ShowDamages();
				MoveMonsters();
			}
			else if(indexValues[0] == "MOB" && LevelData.dataDarksLayer[(GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY] == false && attackResolved && GlobalData.PowerSpell && !finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX + 1;
				GlobalData.boardY = GlobalData.PlayerPosY;
				GlobalData.MOB_LOCX = GlobalData.boardX;
				GlobalData.MOB_LOCY = GlobalData.boardY;
				GoActivePower(GlobalData.boardX, GlobalData.boardY);
			}
			else if(indexValues[0] == "MOB" && indexValues[1] == "7" && !finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX + 1;
				GlobalData.boardY = GlobalData.PlayerPosY;
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
				LevelData.dataTilesLayer[ (GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY] = false;
				world.MarkPosition(new Point3D((GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY, 0), false);
				EraseQuadTiles((GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY);
				DrawQuadTiles((GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY);
				attackClicked = false;
				StartAttack((GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY);
			}
			else if( LevelData.dataTilesLayer[ (GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY] && GlobalData.PlayerPosX < GlobalData.COLUMNS - 2 && !cantRun){
				if(GlobalData.WallSpell == false){
					TestPoison(1);
					TestFire(1);
					ShowDamages();
				}
				destroyWall((GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY);
                TestWater(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 1);
				MoveMonsters();
			}
			else if(indexValues[0] == "MOB" && !finishingFight){
				if(cantRun){
					attackClicked = false;
					StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
				else{
					GlobalData.boardX = GlobalData.PlayerPosX + 1;
					GlobalData.boardY = GlobalData.PlayerPosY;
					GlobalData.MOB_LOCX = GlobalData.boardX;
					GlobalData.MOB_LOCY = GlobalData.boardY;
					attackClicked = false;
					StartAttack(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
				}
			}
			else if(indexValues[0] == "ITEM" && !cantRun){
				TestPoison(1);
                TestWater(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY, 1);
				takeItem(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
				ShowDamages();
				MoveMonsters();
			}
			else if(LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] == 2 && !inFight){
				if(GlobalData.IceSpell == false){
					TestPoison(1);
					putOnFirePlayer();
					movePosition((GlobalData.PlayerPosX + 1), GlobalData.PlayerPosY);
					ShowDamages();
	                MoveMonsters();
				}
				else{
					LevelData.dataObjectsLayer[ GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY] = "0-0-0-1";
		            stopFire(GlobalData.PlayerPosX + 1, GlobalData.PlayerPosY);
					MoveMonsters();
				}
			}			
		}
		else if(Input.GetButton("Left") && !cantHitKey && attackResolved && !finishingFight){
			StartCoroutine(WaitForKeyUp2("Left"));
			originPointX = GlobalData.PlayerPosX;
			originPointY = GlobalData.PlayerPosY;
			testValues((GlobalData.PlayerPosX - 1), GlobalData.PlayerPosY);
			if( LevelData.dataTilesLayer[ GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == false && LevelData.dataObjectsLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == "0-0-0-1" && !cantRun){
				TestPoison(1);
                TestWater(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 1);
				movePosition((GlobalData.PlayerPosX - 1), GlobalData.PlayerPosY);
				ShowDamages();
				MoveMonsters();
			}
			else if(indexValues[0] == "MOB" && LevelData.dataDarksLayer[(GlobalData.PlayerPosX - 1), GlobalData.PlayerPosY] == false && attackResolved && GlobalData.PowerSpell && !finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX - 1;
				GlobalData.boardY = GlobalData.PlayerPosY;
				GlobalData.MOB_LOCX = GlobalData.boardX;
				GlobalData.MOB_LOCY = GlobalData.boardY;
				GoActivePower(GlobalData.boardX, GlobalData.boardY);
			}
			else if(indexValues[0] == "MOB" && indexValues[1] == "7" && !finishingFight){
				GlobalData.boardX = GlobalData.PlayerPosX - 1;
				GlobalData.boardY = GlobalData.PlayerPosY;
                GlobalData.MOB_LOCX = GlobalData.boardX;
                GlobalData.MOB_LOCY = GlobalData.boardY;
				LevelData.dataTilesLayer[ GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] = false;
				world.MarkPosition(new Point3D(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 0), false);
				EraseQuadTiles(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				DrawQuadTiles(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				attackClicked = false;
				StartAttack(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
			}
			else if( LevelData.dataTilesLayer[(GlobalData.PlayerPosX - 1), GlobalData.PlayerPosY] && GlobalData.PlayerPosX > 1 && !cantRun){
				if(GlobalData.WallSpell == false){
					TestPoison(1);
					TestFire(1);
					ShowDamages();
				}
				destroyWall((GlobalData.PlayerPosX - 1), GlobalData.PlayerPosY);
                TestWater(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 1);
				MoveMonsters();
			}
			else if(indexValues[0] == "MOB" && !finishingFight){
				if(cantRun){
					attackClicked = false;
					StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
				}
				else{
					GlobalData.boardX = GlobalData.PlayerPosX - 1;
					GlobalData.boardY = GlobalData.PlayerPosY;
					GlobalData.MOB_LOCX = GlobalData.boardX;
					GlobalData.MOB_LOCY = GlobalData.boardY;
					attackClicked = false;
					StartAttack(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				}			
			}
			else if(indexValues[0] == "ITEM" && !cantRun){
				TestPoison(1);
                TestWater(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY, 1);
				takeItem(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
				ShowDamages();
				MoveMonsters();
			}
			else if(LevelData.dataSpecialTilesLayer[GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] == 2 && !inFight){
				if(GlobalData.IceSpell == false){
					TestPoison(1);
					putOnFirePlayer();
					movePosition((GlobalData.PlayerPosX - 1), GlobalData.PlayerPosY);
					ShowDamages();
	                MoveMonsters();
				}
				else{
					LevelData.dataObjectsLayer[ GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY] = "0-0-0-1";
		            stopFire(GlobalData.PlayerPosX - 1, GlobalData.PlayerPosY);
					MoveMonsters();
				}
			}
			
		}		
		else if(Input.GetButton("Book1") && (GlobalData.spellTaken >= 1) && !cantHitKey){
			SpellDestroyWall();
            StartCoroutine(WaitForKeyUp("Book1"));
		}
		else if(Input.GetButton("Book2") && (GlobalData.spellTaken >= 2) && !cantHitKey){
			SpellCureAll();
            StartCoroutine(WaitForKeyUp("Book2"));
		}
		else if(Input.GetButton("Book3") && (GlobalData.spellTaken >= 3) && !cantHitKey){
			SpellIceBlast();
            StartCoroutine(WaitForKeyUp("Book3"));
		}
		else if(Input.GetButton("EatChicken") && (GlobalData.chikenTaken >= 1) && !cantHitKey){
			UseChicken();
            StartCoroutine(WaitForKeyUp("EatChicken"));
		}
		else if(Input.GetButton("BreakCharm") && (GlobalData.manaTaken >= 1) && !cantHitKey){
			UseMana();
            StartCoroutine(WaitForKeyUp("BreakCharm"));
		}
		else if(Input.GetButton("InstaPotion") && GlobalData.buyItem4 && !cantHitKey){
			DrinkHeal();
            StartCoroutine(WaitForKeyUp("InstaPotion"));
		}
		else if(Input.GetButton("Cancel") && !cantHitKey){
			if (GlobalData.GameMode == "EDITOR"){
                ChangeRatio(64);
				GlobalData.ReloadTested = true;
				Application.LoadLevel("Editor");
			}
			else{
				MainMenu();
                StartCoroutine(WaitForKeyUp("Cancel"));
			}
		}
		else if(Input.GetButton("SavePoint") && !cantHitKey){
			SavePoint();
            StartCoroutine(WaitForKeyUp("SavePoint"));
		}
		else if(Input.GetButton("Help") && !cantHitKey){
			Help();
			print("InventoryBaseTXT: " + GlobalData.lootsInInventoryTXT);
			print("InventoryRPG: " + GlobalData.lootsInInventoryTXTRPG[GlobalData.PLAYER_CLASSNUM]);
			print("InventoryVOID: " + GlobalData.lootsInInventoryTXTRPGVOID[GlobalData.PLAYER_CLASSNUM]);
			StartCoroutine(WaitForKeyUp("Help"));
		}
		else if(Input.GetButton("Power1") && !cantHitKey){
			AltPower(1);
            StartCoroutine(WaitForKeyUp("Power1"));
		}
		else if(Input.GetButton("Power2") && !cantHitKey){
			AltPower(2);
            StartCoroutine(WaitForKeyUp("Power2"));
		}
		else if(Input.GetButton("Power3") && !cantHitKey){
			AltPower(3);
            StartCoroutine(WaitForKeyUp("Power3"));
		}
		else if(Input.GetButton("DicePower") && !cantHitKey){
			LaunchSpell();
            StartCoroutine(WaitForKeyUp("DicePower"));
		}
		else if(Input.GetButton("ChooseDice") && !cantHitKey){
			if(GlobalData.setDiceChosen == 1){
				ChooseDiceSet(1);
			}
			else{
				ChooseDiceSet(2);
			}
            StartCoroutine(WaitForKeyUp("ChooseDice"));
		}
	}
		
	/// <summary>
	/// Holds cantClick true until Fire2 is released. The first check comes one frame after the
	/// start, so a release in the start frame is not seen and the lock lasts until the next
	/// release.
	/// </summary>
	private IEnumerator WaitForButtonUpRight(){
		cantClick = true;
		do{
			yield return null;
		}while(!Input.GetButtonUp("Fire2"));
		cantClick = false;			
	}	
		
	/// <summary>
	/// Same as WaitForButtonUpRight, but it waits for Fire1.
	/// </summary>
	private IEnumerator WaitForButtonUp(){
		cantClick = true;
		do{
			yield return null;
		}while(!Input.GetButtonUp("Fire1"));
		cantClick = false;			
	}
	
	/// <summary>
	/// cantHitKey is one flag shared by every waiting coroutine, so the first one to see its key
	/// released clears the lock for all of them.
	/// </summary>
	private IEnumerator WaitForKeyUp(string hitkey){
		cantHitKey = true;
		do{
			yield return null;
		}while(!Input.GetButtonUp(hitkey));
		cantHitKey = false;
	}
	
	/// <summary>
	/// Behaves exactly like WaitForKeyUp; the move keys use this one.
	/// </summary>
	private IEnumerator WaitForKeyUp2(string hitkey){
		cantHitKey = true;
		do{
			yield return null;
		}while(!Input.GetButtonUp(hitkey));
		cantHitKey = false;
	}
	
	/// <summary>
	/// yield return 0 waits one frame, so the move starts after the ratio and zoom changes made
	/// this frame. The z value of -500 matches every other camera target in this file.
	/// </summary>
	IEnumerator WaitForCamera(){
		yield return 0;
		newCamPosition = new Vector3(GlobalData.BasePosX, GlobalData.BasePosY, -500);
		MoveToPosition(newCamPosition, smoothMove);
	}
	
	/// <summary>
	/// Turns the mouse position into a board cell, places the cursor and tracks repeated taps on
	/// one cell.
	/// </summary>
	private void detectLocation(){
		var hit = TCAM.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
		// The world point snaps to the 64-unit grid: hit.x 150 gives 150 / 64 ≈ 2.34, rounded to
		// 2, so posX is 128 and boardX is 2.
		posX = Mathf.RoundToInt(hit.x / 64) * 64;
        posY = Mathf.RoundToInt(hit.y / 64) * 64;
	    GlobalData.boardX = Mathf.RoundToInt(posX / 64);
        GlobalData.boardY = Mathf.RoundToInt(posY / 64);
        // xx and yy stay inside the whole grid so dataFullLayer can be indexed safely. boardX and
        // boardY are clamped further to 1 through COLUMNS - 2 and ROWS - 2, which keeps border
        // cells from being picked.
        int xx = Mathf.Clamp(GlobalData.boardX, 0, GlobalData.COLUMNS - 1);
        int yy = Mathf.Clamp(GlobalData.boardY, 0, GlobalData.ROWS - 1);
		GlobalData.boardX = Mathf.Clamp(GlobalData.boardX, 1, GlobalData.COLUMNS - 2);
        GlobalData.boardY = Mathf.Clamp(GlobalData.boardY, 1, GlobalData.ROWS - 2);
		// The cursor is shown and moved only over cells not marked in dataFullLayer. Over a marked
		// cell it keeps its last state and place.
		if(LevelData.dataFullLayer[xx, yy] == false){ 
			cursor.SetActive(true);
			cursor.transform.position = new Vector3(posX, posY, 0);
		}
		// The cell is compared as an "x/y" string against the previous call's cell.
		actualPos = "" + GlobalData.boardX + "/" + GlobalData.boardY;
		// On a new cell, old path markers are destroyed, the info panel is refreshed and a new
		// path is traced, unless the player cannot run or is already moving to a fight.
		if (actualPos != oldPos){
			DestroyTagObjects("path");
			secondTap = false;
			UIManagerRPG.Instance.refreshInfo();
			if(!cantRun && !moveToFight){
				TracePath();
            }
		}
		else{
			// A second call on the same cell sets secondTap, which tells a repeated tap apart from
			// a first one.
			secondTap = true;
		}
		// oldPos is updated after the comparison, so the next call compares against this cell.
		oldPos = "" + GlobalData.boardX + "/" + GlobalData.boardY;
	}
}
