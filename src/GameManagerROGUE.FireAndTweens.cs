/*
 * Builds the animated fire walls from the special-tiles grid and drives the tweened movement of
 * the player, camera and dice, plus the digit sprites for mob and player levels. Player moves are
 * queued as waypoints by ContinueMovePlayer, played as one DOTween path by FinishMovePlayer, and
 * resolved in CheckHitPlayer. CheckHitPlayer applies the damage, sounds, effects, teleports, wall
 * destruction and attacks that other code left in pending fields, using -1 or false to mean
 * nothing is pending. Tweens are grouped by the ids "move", "camera" and "HitPlayer" so that a
 * group can be completed or killed before a new move starts.
 */
using UnityEngine;
using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public partial class GameManagerROGUE : MonoBehaviour {

// ======================
// Draw Fire Animated Wall
// ======================
    void DrawFireWalls(int x, int y, int valueWall){
        // Wall type 1 uses prefabs 15..29, type 2 uses 30..44 and type 3 uses 45..59, since each
        // type has 15 variants. Any other valueWall keeps these type-1 defaults. Types 2 and 3 are
        // shifted 2 or 4 units right and down so that stacked layers show as offset.
        int idTile = 15;
        int fireOffsetX = 0;
        int fireOffsetY = 0;
        bool onedits = true;
        bool twodits = true;
        bool threedits = true;
        bool fourdits = true;
        if (valueWall == 1){
            idTile = 15;
        }else if (valueWall == 2){
            idTile = 30;
            fireOffsetX = 2;
            fireOffsetY = -2;       
        }else if (valueWall == 3){
            idTile = 45;
            fireOffsetX = 4;
            fireOffsetY = -4;    
        }

        // first dit
        if (LevelData.dataSpecialTilesLayer[x, y] == valueWall) onedits = true; else onedits = false;
        if (LevelData.dataSpecialTilesLayer[x + 1, y] == valueWall) twodits = true; else twodits = false;
        if (LevelData.dataSpecialTilesLayer[x, y + 1] == valueWall) threedits = true; else threedits = false;
        if (LevelData.dataSpecialTilesLayer[x + 1, y + 1] == valueWall) fourdits = true; else fourdits = false;

        // Each of the 15 non-empty patterns picks its own prefab offset. For example, only (x,y)
        // set gives +3, only (x+1,y) gives +0, and all four set gives +14. When no cell matches,
        // nothing is created and fireLayer[x, y] is left as it was.
        if (onedits && !twodits && threedits && fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 4], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               // Cells are 64 units wide, so x*64+32 is the cell centre. For example, x=2, y=3,
               // type 2 gives (130+2, 224-2) = (132, 222). Type 3 is pinned at z 99, while the
               // other types get their depth from calcZ1.
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (!onedits && twodits && threedits && fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 5], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (onedits && twodits && !threedits && fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 6], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (onedits && twodits && threedits && !fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 7], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }


        else if (!onedits && !twodits && threedits && !fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 2], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (!onedits && !twodits && !threedits && fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 1], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (!onedits && twodits && !threedits && !fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (onedits && !twodits && !threedits && !fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 3], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (onedits && !twodits && threedits && !fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 8], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (!onedits && !twodits && threedits && fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 9], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (!onedits && twodits && !threedits && fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 10], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (onedits && twodits && !threedits && !fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 11], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (!onedits && twodits && threedits && !fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 13], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (onedits && !twodits && !threedits && fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 12], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
        else if (onedits && twodits && threedits && fourdits){
            fireLayer[x, y] = Instantiate(LevelData.levelPrefabs[idTile + 14], transform.position, transform.rotation) as GameObject;
            fireLayer[x, y].name = "wall"+valueWall+"_"+x+"_"+y;
            if (valueWall == 3){
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, 99);
            }else{
               fireLayer[x, y].transform.position = new Vector3((x * 64) + 32 + fireOffsetX, (y * 64) + 32 + fireOffsetY, GlobalData.calcZ1(x,y));
            }
            fireLayer[x, y].tag = "wall";
        }
    }

// ======================
// Update Red Numbers
// ======================
	void UpdateRedNumbers(GameObject myMob, int baseLevel, int typeMob, bool boss){
		// The digit sprites are taken by child index, with slot 1 on the left, then 2, then 3.
		// Index 0 is never written. Levels of 1000 or more show only their lowest three digits.
		multiScript = myMob.GetComponentsInChildren<tk2dSprite>();
		// Example: 47 gives unit 7, deci 4 and cent 0. It takes the middle branch, so slot 1 shows
		// 4, slot 2 shows 7 and slot 3 is set to sprite 52, like every slot that is not used.
		int num = baseLevel;
		int unit = num%10;
		int deci = (num/10)%10;
		int cent = (num/100)%10;
				
		if (num >= 100){
			multiScript[3].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[unit];
			multiScript[2].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[deci];
			multiScript[1].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[cent];
			// Only non-boss levels move slot 1 when there are three digits. Otherwise slot 1 keeps
			// whatever position it had before.
			if (baseLevel < GlobalData.BOSSLEVEL){
				multiScript[1].transform.localPosition = new Vector3(4.0f, -16.0f, -5.0f);
			}
		}else if (num >= 10){
			multiScript[2].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[unit];
			multiScript[1].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[deci];
			multiScript[3].GetComponent<tk2dSprite>().spriteId = 52;
			if (baseLevel < GlobalData.BOSSLEVEL){
				multiScript[1].transform.localPosition = new Vector3(10.0f, -16.0f, -5.0f);
			}else if ((typeMob == 8 || typeMob == 9) & boss ){
				multiScript[1].transform.localPosition = new Vector3(34.0f, -42.0f, -5.0f);
			}else{
				multiScript[1].transform.localPosition = new Vector3(10.0f, -22.0f, -5.0f);
			}
		}else{
			multiScript[1].GetComponent<tk2dSprite>().spriteId = numiRedNumbers[unit];
			multiScript[2].GetComponent<tk2dSprite>().spriteId = 52;
			multiScript[3].GetComponent<tk2dSprite>().spriteId = 52;
			if (baseLevel < GlobalData.BOSSLEVEL){
				multiScript[1].transform.localPosition = new Vector3(16.0f, -16.0f, -5.0f);
			}else if ((typeMob == 8 || typeMob == 9) & boss ){
				multiScript[1].transform.localPosition = new Vector3(40.0f, -42.0f, -5.0f);
			}else{
				multiScript[1].transform.localPosition = new Vector3(22.0f, -22.0f, -5.0f);
			}
		}	
	}
	
    void MoveToPosition(Vector3 newPosition, float time){
		// The final true snaps the tween to whole units. The "camera" id lets other code complete
		// or kill camera moves as a group.
		camSprite.transform.DOMove(newPosition, time, true).SetId("camera");
    }

    void MoveToPosition2(Vector3 newPosition, float time){
		// Key input stays blocked until finiMoveCam2 runs on completion. This variant is the one
		// to use when the player must not act during the pan.
		cantHitKey = true;
		camSprite.transform.DOMove(newPosition, time, true).SetId("camera").OnComplete(finiMoveCam2);
    }
    
    void finiMoveCam2(){
		cantHitKey = false;
		// Completes any other "camera" tween still running, so the camera ends at its target.
		DOTween.Complete("camera");
    }

	void SingleMovePlayer(Vector3 newPosition, float time){
		// Finishes the current move first so the holder starts from its final position, then kills
		// every running tween, including camera tweens. A single step always lasts 0.1 s whatever
		// is passed in time.
		DOTween.Complete("move");
		DOTween.KillAll();
		playerHolder.transform.DOMove(newPosition, 0.1f, true).SetId("move").OnComplete(CheckHitPlayer);
        // The punch gives a small vertical bob on the sprite while the holder slides one cell.
        player.transform.DOPunchPosition(new Vector3(0, 8, 0), 0.1f, 20, 1f, true).SetId("move");	
				
        if (GlobalData.cameraPlayer){
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
        }		
	}

	/// <summary>
	/// Runs when a move ends and resolves everything queued during it. Damage and sounds come
	/// first, then the camera, darkness and HUD, then effects, teleport, wall destruction and
	/// attack. At the end the waypoint queue is cleared for the next move.
	/// </summary>
	void CheckHitPlayer(){
		// -1 means no poison damage is pending. The field is reset to -1 after use, so a later
		// call does not apply the damage again. The damage is taken from PLAYER_LIFE and is also
		// passed, rounded and negated, to ModifLife.
		if (toPoisonDamage != -1f){
            AnimeHitPlayer = true;

            GlobalData.PLAYER_LIFE -= toPoisonDamage;
            ModifLife(-Mathf.RoundToInt(toPoisonDamage), 12);


            AudioObject ao = AudioController.Play(soundList[0]);
            if(ao != null){
            	ao.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
			toPoisonDamage = -1f;
         }
    
		if (toFireDamage != -1f){
            AnimeHitPlayer = true;

            GlobalData.PLAYER_LIFE -= toFireDamage;
            ModifLife(-Mathf.RoundToInt(toFireDamage), -1);
            AudioObject ao = AudioController.Play(soundList[0]);
            if(ao != null){
            	ao.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
			}
			toFireDamage = -1f;
		}
        
		// Both damage sources raise this flag, so the hit animation plays at most once per call
		// even when poison and fire both land.
		if (AnimeHitPlayer){
			AnimeHitPlayer = false;
			AnimeHit(player);
		}
		
		
		if (!GlobalData.cameraPlayer) {
			MoveCam();
		}
		testQuadDark();	
		
		// While a wall destruction is pending, the life display is not refreshed here.
		if (!goDestroyWall){
			UIManagerROGUE.Instance.UpdateLife();
			UIManagerROGUE.Instance.UpdateLifeBar();
		}

		if (toModifLife != -1){
			ModifLife(-toModifLife, -1);
			toModifLife = -1;
		}
		
		if (toPlaySound != -1){
			// Sound 0 gets the player pitch, like the damage sounds above, while any other index
			// plays at its default pitch.
			if (toPlaySound == 0){
				AudioObject ao = AudioController.Play(soundList[toPlaySound]);
				if(ao != null){
            		ao.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
        		}
			}else{
				AudioController.Play(soundList[toPlaySound]);
			}
			toPlaySound = -1;
		}
		
		if (goPlaceEffect != -1){
			PlaceEffect(goPlaceEffect);
			goPlaceEffect = -1;
		}

		if (toGoTeleport != -1){
			GoTeleport(toGoTeleport);
			toGoTeleport = -1;
		}
		
		if (goDestroyWall){
			destroyWall(goDestroyX, goDestroyY);
		}
		
		// The board and mob coordinates are set before StartAttack so that the fight reads the
		// target cell. moveToFight is not cleared here.
		if (moveToFight){
			GlobalData.boardX = goAttackX;
			GlobalData.boardY = goAttackY;
			GlobalData.MOB_LOCX = goAttackX;
			GlobalData.MOB_LOCY = goAttackY;
			StartAttack(goAttackX, goAttackY);
		}
		moreThanOne = false;
		inMovePos.Clear();
	}
	
	/// <summary>
	/// Waypoints only build up in the queue; nothing moves until FinishMovePlayer is called.
	/// </summary>
	void ContinueMovePlayer(Vector3 newPosition){
		inMovePos.Add(newPosition);
	}
	
	void FinishMovePlayer(float time){
		// With an empty queue nothing happens and the input locks stay as they were.
		if (inMovePos.Count > 0){
			cantHitKey = true;
			cantClick = true;
			Vector3[] pathVectors = new Vector3[inMovePos.Count];
			for (int i = 0; i < inMovePos.Count; i++) {
				pathVectors[i] = inMovePos[i];
			}		
			// Each waypoint takes 0.1 s, so 5 waypoints give a 0.5 s path. With cameraPlayer set,
			// the camera pans to the last waypoint over the same time.
			float timer = (0.1f) * inMovePos.Count;

			if (GlobalData.cameraPlayer) {
				MoveCamera (pathVectors[inMovePos.Count-1], timer);
			}
			// Earlier move and hit tweens are completed and killed first so they do not fight the
			// new path for the same transforms.
			DOTween.Complete("move");
			DOTween.Kill ("move");
			DOTween.Complete ("HitPlayer");
			DOTween.Kill ("HitPlayer");
			
			playerHolder.transform.DOPath(pathVectors, timer, PathType.Linear, PathMode.Full3D, 10)
			.SetId("move").OnComplete(FinishmoveEnd); 

        	// One 0.1 s punch loop runs per waypoint, so the sprite bobs once per cell along the
        	// path.
        	player.transform.DOPunchPosition(new Vector3(0, 12, 0), 0.1f, 20, 1f, true).SetLoops(inMovePos.Count).SetId("move");	
			Invoke("PlayFootsteps", 0.3f);					
		}	
	}

	/// <summary>
	/// Input is unlocked before CheckHitPlayer so that whatever it starts (a fight, a teleport) can
	/// lock it again.
	/// </summary>
	void FinishmoveEnd(){
		cantHitKey = false;
		cantClick = false;
		CheckHitPlayer();
	}

	void PlayFootsteps(){
		AudioController.Play("BruitsdePas");		
	}
	
	void putOnFirePlayer(){
		animatedFlame.SetActive(true);
		// Setting isOnFire to 4 marks the player as burning. fireOffPlayer resets it to 0.
		GlobalData.isOnFire = 4;
		effectFire.SetActive(true);	
		// DamageFire rows are indexed by DUNGEON_MINIZONE - 1, so the zone number starts at 1.
		// Column 1 is the value shown on the effect label, and column 0 is the damage applied now.
		effectFireTxt.text = string.Empty+LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE -1, 1];
		effectFireTxt.Commit();
		int damages = LevelData.DamageFire[GlobalData.DUNGEON_MINIZONE -1, 0];
		
		// Integer halving rounds down, so 7 damage becomes 3.
		if (GlobalData.FIRERESIST)
			damages = damages/2;
		AudioObject ao = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
        AnimeHitPlayer = true;
        if(ao != null){
	    	ao.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
        }
		AudioController.Play("FireOn");
		firstFireDamages = true;
		flameOn = true;
		UIManagerROGUE.Instance.ShowPlayerDamages(damages);
		GlobalData.statTotalReceive += damages;
		ModifLife(-damages, -1);
	}
	
	void fireOffPlayer(){
		// Stepping into water only puts out a player who is burning. Otherwise it just plays wet
		// footsteps.
		if (GlobalData.isOnFire != 0){
			AudioController.Play("FireOff");
			animatedFlame.SetActive(false);
			flameOn = false;
			effectFire.SetActive(false);	
			effectDragonFire.SetActive(false);
			GlobalData.isOnFire = 0;
		}else{
			AudioController.Play("WaterFootsteps");
		}
	}
	
	void GoTeleport(int GOpoint){
		DOTween.Complete("move");
		player.animation.Play("teleport");
		// teleportCoord row GOpoint holds the target x and y. The player is placed there directly
		// and the camera is centred on it.
		moveDirectPosition(teleportCoord[GOpoint,0], teleportCoord[GOpoint,1]);
		CenterCamera(teleportCoord[GOpoint,0], teleportCoord[GOpoint,1]);
		// Running stays blocked until EndTeleport runs 1 s later, which also leaves fight mode and
		// restores the facing.
		cantRun = true;
		PlaceEffect(10);
		TracePath();
		Invoke("EndTeleport", 1f);
	}
	
	void EndTeleport(){
		cantRun = false;
		inFight = false;
		initFace();
	}

	
	void InitLevelPlayer(){ // init the value to the player HUD	
		bool hundredOne = false;
		bool hundredtwo = false;
		
		// GameObject.Find only returns active objects, so all three level sprites must be active
		// when this runs.
		GameObject Unit = GameObject.Find("PlayerLevel");
		GameObject Deci = GameObject.Find("PlayerLevel2");
		GameObject Cent = GameObject.Find("PlayerLevel3");

		tk2dSprite veriiifUnit = Unit.GetComponent<tk2dSprite>();
		tk2dSprite veriiifDeci = Deci.GetComponent<tk2dSprite>();
		tk2dSprite veriiifCent = Cent.GetComponent<tk2dSprite>();
		
		int unit = GlobalData.PLAYER_LEVEL %10;
		int deci = (GlobalData.PLAYER_LEVEL /10)%10;
		int cent = (GlobalData.PLAYER_LEVEL /100)%10;

		if (deci < 1){
			hundredOne = true;
		}
		if (cent < 1){
			hundredtwo = true;
		}

		// The object named PlayerLevel is the leftmost one, at x 6, and always shows the most
		// significant digit. Level 123 shows 1, 2 and 3 from left to right.
		if (!hundredtwo){
			int alphaSpriteIdUnit = veriiifCent.GetSpriteIdByName("GreenNumber"+unit);
			veriiifCent.spriteId = alphaSpriteIdUnit;
			
			int alphaSpriteIdDeci = veriiifDeci.GetSpriteIdByName("GreenNumber"+deci);
			veriiifDeci.spriteId = alphaSpriteIdDeci;
			
			int alphaSpriteIdCent = veriiifUnit.GetSpriteIdByName("GreenNumber"+cent);
			veriiifUnit.spriteId = alphaSpriteIdCent;
			
			veriiifUnit.color = Color.white;
			Unit.transform.localPosition = new Vector3(6f, -16f, -1f);
			Deci.transform.localPosition = new Vector3(20f, -16f, -1f);
			Cent.transform.localPosition = new Vector3(34f, -16f, -1f);
		}else if (!hundredOne){
			int alphaSpriteIdUnit = veriiifDeci.GetSpriteIdByName("GreenNumber"+unit);
			veriiifDeci.spriteId = alphaSpriteIdUnit;
			
			int alphaSpriteIdDeci = veriiifUnit.GetSpriteIdByName("GreenNumber"+deci);
			veriiifUnit.spriteId = alphaSpriteIdDeci;
			
			veriiifUnit.color = Color.white;
			Unit.transform.localPosition = new Vector3(10f, -16f, -1f);
			Deci.transform.localPosition = new Vector3(24f, -16f, -1f);
			veriiifCent.spriteId = 52;
		}else{
			int alphaSpriteIdUnit = veriiifUnit.GetSpriteIdByName("GreenNumber"+unit);
			veriiifUnit.spriteId = alphaSpriteIdUnit;
			
			veriiifDeci.spriteId = 52;
			veriiifCent.spriteId = 52;
		}
	}
	
	void ShowDamages(){
        // The accumulated damage is shown only when nonzero, and the counter is always reset
        // afterwards.
        if (playerdamages != 0)
        	UIManagerROGUE.Instance.ShowPlayerDamages(playerdamages);
		playerdamages = 0;      
	}
		
	void FadePanel(){
		UIManagerROGUE.Instance.FadePanel();
	}
	
	void PlaceEffect(int numeffect){
		if (player != null){
			GameObject effect	= Instantiate(GameData.effectsPrefabs[numeffect], player.transform.position, player.transform.rotation) as GameObject;
			// Parenting makes the effect follow the player. Local z -6 draws it in front of the
			// player sprite.
			effect.transform.parent = player.transform;
			effect.transform.localPosition = new Vector3(0,0,-6);
		}
	}

	void PlaceEffectMob(int numeffect){
		if (activeMob != null){
			// The mob effect is spawned at the mob's position but not parented, so it stays in
			// place if the mob moves.
			GameObject effect	= Instantiate(GameData.effectsPrefabs[numeffect], activeMob.transform.position, activeMob.transform.rotation) as GameObject;
			AudioController.Play("Poof");
		}
	}
	
	void RollDice(){
		AudioController.Play("Dice");
		CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		StartCoroutine(WaitForCamera());
	
		diceBar.SetActive(false);
		humanHand.SetActive(true);
		monsterHand.SetActive(true);
		
		playerShadow1.SetActive(false);
		playerShadow2.SetActive(false);
		
		// The dice array must hold at least 9 entries. Dice 0 and 1 tween to the marks at 5 and 6.
		// Dice 2 and 3 are placed at the marks at 7 and 8 and get a random rotation.
		dice[4].SetActive(true);
		for (int i=2; i < 4; i++){
			dice[i].SetActive(true);
			dice[i].transform.position = dice[i+5].transform.position;
			dice[i].transform.rotation = UnityEngine.Random.rotation;
		}
		
		dice[0].transform.DOMove(dice[5].transform.position, 0.1f, true);
		dice[1].transform.DOMove(dice[6].transform.position, 0.1f, true);
			
		// When aMobX is not empty, the mob's dice and icons are hidden, and the monster hand is
		// switched off below, so only the player rolls.
		if (aMobX.Count != 0){
			dice[2].GetComponent<MeshRenderer>().enabled = false;
			dice[3].GetComponent<MeshRenderer>().enabled = false;
			icoDamageMob.GetComponent<tk2dSprite>().color = Color.clear;
			icoEffectMob.GetComponent<tk2dSprite>().color = Color.clear;
		}else{
			dice[2].GetComponent<MeshRenderer>().enabled = true;
			dice[3].GetComponent<MeshRenderer>().enabled = true;
			icoDamageMob.GetComponent<tk2dSprite>().color = Color.white;
			icoEffectMob.GetComponent<tk2dSprite>().color = Color.white;
		}
		
		
		// The dice are set up while still kinematic, then released to physics by the lines below.
		InitDicePlayer();
// TO RESET THE PHYSICS AGAIN
		
		dice[0].rigidbody.isKinematic = false;
		dice[1].rigidbody.isKinematic = false;
		dice[2].rigidbody.isKinematic = false;
		dice[3].rigidbody.isKinematic = false;

		Go.to (humanHand.transform,0.6f,new GoTweenConfig().shake(new Vector3(50, 20, 0), GoShakeType.Position, 1, false));
		monsterHand.SetActive(true);
		
		if(aMobX.Count == 0){
			Go.to (monsterHand.transform,0.6f,new GoTweenConfig().shake(new Vector3(-50, 20, 0), GoShakeType.Position, 1, false));
		}else{
			monsterHand.SetActive(false);
		}

        // ThrowDice runs 0.5 s later, after the hand shake tweens have mostly played.
        isRolling = true;
		Invoke("ThrowDice", 0.5f);
	}
}
