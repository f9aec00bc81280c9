/*
 * Builds board tiles, handles the menu buttons, shows floating damage and heal numbers, and
 * resolves spells and consumables for the RPG dungeon board. DrawQuadTiles picks one of fifteen
 * tile prefabs from the pattern of four neighbouring cells in LevelData.dataTilesLayer. The button
 * handlers update static GlobalData fields, sometimes call PrepReload and the SaveLevel routines,
 * and then load a scene. The number routines split a value into up to three decimal digits and set
 * those digits as sprites on a spawned prefab. The spells check and spend a mana cost from
 * LevelData.ManaCostBooks, looked up by the current DUNGEON_ZONE.
 */
using UnityEngine;


public partial class GameManagerRPG : MonoBehaviour {

	//BOARD DRAW    
    void DrawQuadTiles(int quadX, int quadY)
    {
		// x and y each take only the two values quadX-1 and quadX, so the four cells that share
		// the corner point (quadX, quadY) are redrawn. The reads at x+1 and y+1 need quadX-1
		// through quadX+1, and the same for Y, to be inside dataTilesLayer.
		for(int x=quadX-1;x<quadX+1;x++) {
			for(int y=quadY-1;y<quadY+1;y++) {
	            bool one = LevelData.dataTilesLayer[x, y];
	            bool two = LevelData.dataTilesLayer[x + 1, y];
	            bool three = LevelData.dataTilesLayer[x , y + 1];
	            bool four = LevelData.dataTilesLayer[x + 1, y + 1];

	            if (one && !two && three && four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[4], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                // Cells are 64 units wide, and the +32 puts the tile at the cell centre: x=3,
	                // y=2 gives (224, 160). Depth comes from GlobalData.calcZ for that cell.
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (!one && two && three && four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[5], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (one && two && !three && four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[6], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (one && two && three && !four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[7], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (!one && !two && three && !four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[2], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (!one && !two && !three && four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[1], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (!one && two && !three && !four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[0], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (one && !two && !three && !four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[3], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (one && !two && three && !four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[8], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (!one && !two && three && four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[9], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (!one && two && !three && four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[10], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (one && two && !three && !four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[11], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (!one && two && three && !four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[13], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (one && !two && !three && four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[12], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	            else if (one && two && three && four) {
	                tilesLayer[x, y] = Instantiate(LevelData.levelPrefabs[14], transform.position, transform.rotation) as GameObject;
	                tilesLayer[x, y].name = "tile_" + x + "_" + y;
	                tilesLayer[x, y].transform.position = new Vector3(x * 64 + 32, y * 64 + 32, GlobalData.calcZ(x, y));
	                tilesLayer[x, y].tag = "tile";
	            }
	        }
	    }
    } 

	//BUTTONS ORIENTATIONS

	void ToLoad() {
		// Only plays the click and clears questionAsk. It does not load a scene.
		AudioController.Play("Click");
        GlobalData.questionAsk = false;
	}
	void ToRestart() {
		GlobalData.questionAsk = false;
		AudioController.Play("Click");
		// The restart level depends on the zone, as 1 + (zone-1)*20. Zone 1 gives level 1 and zone
		// 3 gives level 41, with XP reset and 15 XP needed for the next level.
		GlobalData.MOB_LIFE = 0;
		GlobalData.PLAYER_LEVEL = 1 + (GlobalData.DUNGEON_ZONE - 1)*20;
		GlobalData.PLAYER_XP = 0;
		GlobalData.PLAYER_XPTOLEVEL = 15;
		PrepReload();
		// Both save-point flags are cleared after PrepReload and before SavePlayerPrefs, so the
		// stored prefs carry the cleared flags when DungeonBoardRPG is reloaded.
		GlobalData.ExistSavePointRPG = false;
		GlobalData.ReloadSavePointRPG = false;
		SaveLevel.SavePlayerPrefs();
		LoadingTXT.SetActive(true);
		Application.LoadLevel("DungeonBoardRPG");
	}
	void ToMainMenu() {
		AudioController.Play("Click");
		ChangeRatio(64f);
		GlobalData.questionAsk = false;
		GlobalData.moveState = false;
		// Inventory text, epic items, damaged mobs and the copied layer text are all set up before
		// SavePoint and SavePlayerPrefs are called. This order puts the current board state in
		// place before the saves run.
		Inventory.Instance.ConvertInventoryToText();
		WhereAreMyEpics();
		PlaceDamagedMobs();
		// Copies the current dungeon layers text into the RPG slot before saving.
		GlobalData.rpgdungeonLayersTXT = GlobalData.dungeonLayersTXT;
		GlobalData.ExistSavePointRPG = false;
		GlobalData.ReloadSavePointRPG = false;
		SaveLevel.SavePoint();
		SaveLevel.SavePlayerPrefs();
		
		LoadingTXT.SetActive(true);
		Application.LoadLevel("Intro");

	}
	void ToDice() {
		GlobalData.questionAsk = false;
		AudioController.Play("Click");
		// Records the board scene in pageToReload, since control leaves through the DiceSelect
		// scene instead of going straight back to the board.
		GlobalData.pageToReload = "DungeonBoardRPG";
        GlobalData.numberLevelToLoad++;//next room
        GlobalData.ExistSavePointRPG = false;
        // The level name is built from the number just incremented, so going from 7 gives "Level
        // 8".
        GlobalData.levelToLoad = "Level "+GlobalData.numberLevelToLoad;
        PrepReload();
        
        LoadingTXT.SetActive(true);
		Application.LoadLevel("DiceSelect");
	}
	void ToMap() {
		GlobalData.questionAsk = false;
		AudioController.Play("Click");
        LoadingTXT.SetActive(true);
        // The permanent inventory is saved before any scene load is requested.
        SavePermanentInventory();
        // GlobalData.VOID chooses which slot of lastLevelLoad and LevelReached is read: slot 1
        // when false, slot 2 when true. A lastLevelLoad of 0 falls back to LevelReached. The level
        // number then picks one of four map scenes: below 32 is map 1, below 63 map 2, below 94
        // map 3, and anything else map 4. For example, lastLevelLoad[1]=0 with LevelReached[1]=40
        // loads SelectLevelRPG2.
        if(!GlobalData.VOID) {
	        if(GlobalData.lastLevelLoad[1] == 0) {
				if(GlobalData.LevelReached[1] < 32) {
					Application.LoadLevel("SelectLevelRPG1");
				} else if(GlobalData.LevelReached[1] < 63) {
					Application.LoadLevel("SelectLevelRPG2");
				} else if(GlobalData.LevelReached[1] < 94) {
					Application.LoadLevel("SelectLevelRPG3");
				} else{Application.LoadLevel("SelectLevelRPG4");} 
	        } else {
	        	if(GlobalData.lastLevelLoad[1] < 32) {
					Application.LoadLevel("SelectLevelRPG1");
				} else if(GlobalData.lastLevelLoad[1] < 63) {
					Application.LoadLevel("SelectLevelRPG2");
				} else if(GlobalData.lastLevelLoad[1] < 94) {
					Application.LoadLevel("SelectLevelRPG3");
				} else {Application.LoadLevel("SelectLevelRPG4");}
	        }
	    } else {
	        if(GlobalData.lastLevelLoad[2] == 0) {
				if(GlobalData.LevelReached[2] < 32) {
					Application.LoadLevel("SelectLevelRPG1");
				} else if(GlobalData.LevelReached[2] < 63) {
					Application.LoadLevel("SelectLevelRPG2");
				} else if(GlobalData.LevelReached[2] < 94) {
					Application.LoadLevel("SelectLevelRPG3");
				} else{Application.LoadLevel("SelectLevelRPG4");} 
	        } else {
	        	if(GlobalData.lastLevelLoad[2] < 32) {
					Application.LoadLevel("SelectLevelRPG1");
				} else if(GlobalData.lastLevelLoad[2] < 63) {
					Application.LoadLevel("SelectLevelRPG2");
				} else if(GlobalData.lastLevelLoad[2] < 94) {
					Application.LoadLevel("SelectLevelRPG3");
				} else {Application.LoadLevel("SelectLevelRPG4");}
	        }	    	
	    }
	}
	void ToNextLevel() {
		GlobalData.numberLevelToLoad++;
        GlobalData.ExistSavePointRPG = false;
        GlobalData.levelToLoad = "Level "+GlobalData.numberLevelToLoad;
        PrepReload();
        int num = GlobalData.numberLevelToLoad;
        // The listed level numbers open a dialog through Dialog(num) instead of loading the board.
        // Going from level 4 to 5 shows Dialog(5). Going from 5 to 6 loads DungeonBoardRPG. The
        // loading text is only shown on the direct-load path.
        if(num == 2 || num == 5 || num == 8 || num == 11 || num == 15 ||
           num == 18 || num == 21 || num == 25 || num == 28 || num == 31 ||
           num == 32 || num == 36 || num == 39 || num == 42 || num == 46 ||
           num == 49 || num == 52 || num == 56 || num == 59 || num == 62 ||
           num == 63 || num == 67 || num == 70 || num == 73 || num == 77 ||
           num == 80 || num == 83 || num == 87 || num == 90 || num == 93 || 
           num == 94 || num == 98 || num == 101 || num == 104 || num == 108 ||
           num == 111 || num == 114 || num == 118 || num == 121 || num == 124 || num == 125) {
        	Dialog(num);
    	} else {
	        LoadingTXT.SetActive(true);
	        Application.LoadLevel("DungeonBoardRPG");
       	}
	}
	void ToCancel() {
		AudioController.Play("SubClick");
		// Removes the object named QUESTION, found by its scene name.
		GameObject question = GameObject.Find("QUESTION");
        Destroy(question);
        GlobalData.questionAsk = false;
	}
	void ToCancel2(int num) {
		AudioController.Play("SubClick");
		// The info panel is found by the name "INFO" plus the number, such as INFO3. After it is
		// removed, the UIHOLD and EQUIPEHOLD panels are shown again.
		GameObject info = GameObject.Find("INFO"+num);
        Destroy(info);
        GlobalData.questionAsk = false;
        UIHOLD.SetActive(true);
        EQUIPEHOLD.SetActive(true);
	}

	/// <summary>
	/// A negative value is shown in red digits with prefab 4. Zero or a positive value is shown in
	/// green with prefab 5, because Mathf.Sign(0) returns 1. A type other than -1 also attaches a
	/// hit effect from playerPrefabs[3+type] to the player. The number object's name is also kept
	/// in numberName.
	/// </summary>
	void ModifLife(int life, int type) {
        if(player != null) {
        	bool i=false, j=false;
        	string isRG = "";
        	isRG = Mathf.Sign(life) == -1 ? "Red" : "Green";
        	int arrnum = isRG == "Red" ? 4 : 5;
	        counterlife++;
	        GameObject textLife = Instantiate(GameData.inBoardPrefabs[arrnum], player.transform.position, transform.rotation) as GameObject;
	        textLife.transform.position = new Vector3 (player.transform.position.x -8, player.transform.position.y + 16, -10);
	        textLife.name = "lifeNumber"+counterlife;
	        numberName = "lifeNumber"+counterlife;
	        // Red values are negated here so the digit split below works on a non-negative number.
	        life = isRG == "Red" ? -life : life;
	        if(type != -1) {
		        hitPlayer = Instantiate(LevelData.playerPrefabs[3+type], player.transform.position, transform.rotation) as GameObject;
		        hitPlayer.transform.parent = player.transform;
		        // The hit effect is parented to the player with local z -5, so it follows the
		        // player and is drawn in front.
		        hitPlayer.transform.localPosition = new Vector3(0,0,-5);
		        hitPlayer.name = "hitPlayer";
		        hitPlayerName = "hitPlayer";
	        }
	        // Only the ones, tens and hundreds digits are taken, so values of 1000 or more show
	        // their last three digits. The hundreds test comes first, which keeps a zero tens
	        // digit in a value like 105 shown.
	        int aux = life%10;
	        int aux2 = (life/10)%10;
	        int aux3 = (life/100)%10;
	        if(aux2 < 1) {
	        	i = true;
	        }
	        if(aux3 < 1) {
	        	j = true;
	        }
	        // Child sprite [1] always holds the leftmost digit. For life=-57 the value becomes 57,
	        // giving aux=7, aux2=5, aux3=0. This takes the two-digit branch: sprite [1] shows
	        // RedNumber5 and sprite [2] shows RedNumber7. Sprite [3] is only written for
	        // three-digit values.
	        multiScriptLife = textLife.GetComponentsInChildren<tk2dSprite>();
	        if(!j) {	             	
	        	int num = multiScriptLife[3].GetSpriteIdByName(isRG+"Number"+aux);
		        multiScriptLife[3].spriteId = num;
		        int num2 = multiScriptLife[2].GetSpriteIdByName(isRG+"Number"+aux2);
		        multiScriptLife[2].spriteId = num2;
		        int num3 = multiScriptLife[1].GetSpriteIdByName(isRG+"Number"+aux3);
		        multiScriptLife[1].spriteId = num3;
	        } else if(!i) {
		        int num2 = multiScriptLife[2].GetSpriteIdByName(isRG+"Number"+aux);
		        multiScriptLife[2].spriteId = num2;
		        int num3 = multiScriptLife[1].GetSpriteIdByName(isRG+"Number"+aux2);
		        multiScriptLife[1].spriteId = num3;	        	
	        } else {
		        int num3 = multiScriptLife[1].GetSpriteIdByName(isRG+"Number"+aux);
		        multiScriptLife[1].spriteId = num3;
	        }
        }
        // counterlife cycles through 1 and 2, so successive number objects are named lifeNumber1,
        // lifeNumber2, lifeNumber1 and so on. The reset runs even when player is null.
        if(counterlife == 2) {
        	counterlife = 0;
        }
    }
    /// <summary>
    /// Shows plusB in red digits with prefab 15, using the same digit layout as ModifLife. It
    /// creates nothing while an object named lifeBonus already exists, so only one bonus display is
    /// up at a time.
    /// </summary>
    void ModifLife2() {
        if(player != null) {
        	int i = plusB;
        	bool j = false, k = false;
        	if(GameObject.Find("lifeBonus") == null) {
		        GameObject textLife = Instantiate(GameData.inBoardPrefabs[15], player.transform.position, transform.rotation) as GameObject;
		        textLife.transform.position = new Vector3 (player.transform.position.x -8, player.transform.position.y + 16, -10);
		        textLife.name = "lifeBonus";
		        numberName2 = "lifeBonus";
		        multiScriptLife2 = textLife.GetComponentsInChildren<tk2dSprite>();
		        int aux = i%10;
		        int aux2 = (i/10)%10;
		        int aux3 = (i/100)%10;
		        if(aux2 < 1) {
		        	j = true;
		        }
		        if(aux3 < 1) {
		        	k = true;
		        }
		        if(!k) {
		        	int num = multiScriptLife2[3].GetSpriteIdByName("RedNumber"+aux);
			        multiScriptLife2[3].spriteId = num;
			        int num2 = multiScriptLife2[2].GetSpriteIdByName("RedNumber"+aux2);
			        multiScriptLife2[2].spriteId = num2;
			        int num3 = multiScriptLife2[1].GetSpriteIdByName("RedNumber"+aux3);
			        multiScriptLife2[1].spriteId = num3;
		        } else if(!j) {
			        int num2 = multiScriptLife2[2].GetSpriteIdByName("RedNumber"+aux);
			        multiScriptLife2[2].spriteId = num2;
			        int num3 = multiScriptLife2[1].GetSpriteIdByName("RedNumber"+aux2);
			        multiScriptLife2[1].spriteId = num3;	        	
		        } else {
			        int num3 = multiScriptLife2[1].GetSpriteIdByName("RedNumber"+aux);
			        multiScriptLife2[1].spriteId = num3;
		        }
        	}
        }
    }
    /// <summary>
    /// Follows the same digit layout as ModifLife, but over activeMob. It always uses red digits
    /// with prefab 8 and always adds the playerPrefabs[2] hit effect. There is no sign flip, unlike
    /// ModifLife. countermob alternates the object names lifeNumberMob1 and lifeNumberMob2.
    /// </summary>
    void ModifLifeMob(int life) {
        if(activeMob != null) {
        	bool i=false, j=false;
	        countermob++;
	        GameObject textLife = Instantiate(GameData.inBoardPrefabs[8], activeMob.transform.position, transform.rotation) as GameObject;
	        textLife.transform.position = new Vector3 (activeMob.transform.position.x -8, activeMob.transform.position.y + 16, -10);
	        textLife.name = "lifeNumberMob"+countermob;
	        numberNameMob = "lifeNumberMob"+countermob;
	        multiScriptLifeMob = textLife.GetComponentsInChildren<tk2dSprite>();
	        hitMob = Instantiate(LevelData.playerPrefabs[2], activeMob.transform.position, transform.rotation) as GameObject;
	        hitMob.transform.parent = activeMob.transform;
	        hitMob.transform.localPosition = new Vector3(0,0,-5);
	        hitMob.name = "hitMob";
	        hitMobName = "hitMob";
	        int aux = life%10;
	        int aux2 = (life/10)%10;
	        int aux3 = (life/100)%10;
	        if(aux2 < 1) {
	        	i = true;
	        }
	        if(aux3 < 1) {
	        	j = true;
	        }
	        if(!j) {	             	
	        	int num = multiScriptLifeMob[3].GetSpriteIdByName("RedNumber"+aux);
		        multiScriptLifeMob[3].spriteId = num;
		        int num2 = multiScriptLifeMob[2].GetSpriteIdByName("RedNumber"+aux2);
		        multiScriptLifeMob[2].spriteId = num2;
		        int num3 = multiScriptLifeMob[1].GetSpriteIdByName("RedNumber"+aux3);
		        multiScriptLifeMob[1].spriteId = num3;
	        } else if(!i) {
		        int num2 = multiScriptLifeMob[2].GetSpriteIdByName("RedNumber"+aux);
		        multiScriptLifeMob[2].spriteId = num2;
		        int num3 = multiScriptLifeMob[1].GetSpriteIdByName("RedNumber"+aux2);
		        multiScriptLifeMob[1].spriteId = num3;	        	
	        } else {
		        int num3 = multiScriptLifeMob[1].GetSpriteIdByName("RedNumber"+aux);
		        multiScriptLifeMob[1].spriteId = num3;
	        }
	        if(countermob == 2) {
	        	countermob = 0;
	        }
        }
    }
    void ModifLifeTile(int cooX, int cooY) {//To mob == dead
        // Zone 1 uses inBoard prefab 6. Later zones use 14 + zone, so zone 2 gives 16 and zone 3
        // gives 17.
        int num = 6;
        if(GlobalData.DUNGEON_ZONE > 1) {
        	num = 14 + GlobalData.DUNGEON_ZONE;
        }
        if(GameObject.Find("lifeNumber") == null) {
	        GameObject textLife = Instantiate(GameData.inBoardPrefabs[num], transform.position, transform.rotation) as GameObject;
	        // The object is placed at the cell's corner (cooX*64, cooY*64), without the +32 centre
	        // offset used for tiles.
	        textLife.transform.position = new Vector3(cooX*64, cooY*64, -5);
        }
    }


    void SpellDestroyWall() {
    	// There are three outcomes. If the spell is not active and the attack is resolved, it is
    	// cast when mana covers the zone cost in column 0. If it is already active and the attack
    	// is resolved, it is cancelled and refunded. Otherwise, including when attackResolved is
    	// false, only the NotGood sound plays.
    	if(GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[(GlobalData.DUNGEON_ZONE-1),0] && !GlobalData.WallSpell && attackResolved) {
    		AudioController.Play("CastSpell");
    		GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[(GlobalData.DUNGEON_ZONE-1),0];
    		GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA <= 0 ? 0 : GlobalData.PLAYER_MANA;
    		UIManagerRPG.Instance.UpdateManaBar();
    		UIManagerRPG.Instance.ActiveSpell1();
    		if(GlobalData.showCursorEffect) {
    			ShowParticle(0);
    		}
    	} else if(GlobalData.WallSpell && attackResolved) {
    		AudioController.Play("Debuff");
    		GlobalData.WallSpell = false;
    		UIManagerRPG.Instance.wallActivated.SetActive(false);
    		CursorParticle.SetActive(false);
    		GameObject flame = GameObject.Find("WallFlame");
    		Destroy(flame);
    		// The refund is the current zone's cost, capped at PLAYER_MANAMAX. With max 50, mana
    		// 45 and cost 10, mana ends at 50.
    		GlobalData.PLAYER_MANA += LevelData.ManaCostBooks[(GlobalData.DUNGEON_ZONE-1),0];
    			if(GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX) {
    				GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
    			}
    		UIManagerRPG.Instance.UpdatePlayerStats();
    	} else {
    		AudioController.Play("NotGood");
    	}
    }
    /// <summary>
    /// Unlike the other two spells, this one only checks mana (cost column 1) and does not look at
    /// attackResolved. A successful cast attaches the cure effect to the player, clears poison, and
    /// returns any weakness to the attack bonus.
    /// </summary>
    void SpellCureAll() {
    	if(GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[(GlobalData.DUNGEON_ZONE-1),1]) {
    		AudioController.Play("CastSpell");
    		GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[(GlobalData.DUNGEON_ZONE-1),1];
    		GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA <= 0 ? 0 : GlobalData.PLAYER_MANA;
    		UIManagerRPG.Instance.UpdateManaBar();
    		GameObject cure = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
            cure.transform.parent = player.transform;
            cure.transform.localPosition = new Vector3(0,0,-4);
            cure.name = "CureEffect";
            UIManagerRPG.Instance.ActiveSpell2();
            GlobalData.isPoisoned = false;
            GlobalData.POISON_FORCE = 0;
            GlobalData.POISON_POWER = 0;
            // The weakness is added back once when ResistWeakness is set and twice otherwise, then
            // WEAKNESS_FORCE is zeroed.
            if(GlobalData.ResistWeakness) {
				GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE;
			} else {
				GlobalData.PLAYER_ATTACK_BONUS += (GlobalData.WEAKNESS_FORCE*2);
			}
			// Each bonus point is worth 10 percent of base attack plus equipment attack. With
			// attack 20, equip 5 and bonus 2, modif = 25*20/100 = 5, so the total is 30.
			float modif = ((GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP)*(GlobalData.PLAYER_ATTACK_BONUS*10f))/100;
			GlobalData.PLAYER_ATTACK_TOTAL = (GlobalData.PLAYER_ATTACK+GlobalData.PLAYER_ATTACK_BONUS_EQUIP)+modif;
			GlobalData.WEAKNESS_FORCE = 0;
			UIManagerRPG.Instance.UpdatePlayerStats();
			ColorRarityPlayer();
    	} else {
    		AudioController.Play("NotGood");
    	}
    }
    void SpellIceBlast() {
    	// Same cast-or-cancel structure as SpellDestroyWall, using cost column 2 and the IceSpell
    	// flag.
    	if(GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[(GlobalData.DUNGEON_ZONE-1),2] && !GlobalData.IceSpell && attackResolved) {
    		AudioController.Play("CastSpell");
    		GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[(GlobalData.DUNGEON_ZONE-1),2];
    		GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA <= 0 ? 0 : GlobalData.PLAYER_MANA;
    		UIManagerRPG.Instance.UpdateManaBar();
    		UIManagerRPG.Instance.ActiveSpell3();
    		if(GlobalData.showCursorEffect) {
    			ShowParticle(1);
    		}
    		//run spell 
    		if(cantRun) {
    			ResolveIceSpell(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);
    		}
    	} else if(GlobalData.IceSpell && attackResolved) {
    		AudioController.Play("Debuff");
    		GlobalData.IceSpell = false;
    		UIManagerRPG.Instance.iceActivated.SetActive(false);
    		CursorParticle.SetActive(false);
    		GameObject flame = GameObject.Find("IceFlame");
    		Destroy(flame);
    		// The cancel path refunds the column-2 cost, capped at PLAYER_MANAMAX.
    		GlobalData.PLAYER_MANA += LevelData.ManaCostBooks[(GlobalData.DUNGEON_ZONE-1),2];
    			if(GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX) {
    				GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
    			}
    		UIManagerRPG.Instance.UpdatePlayerStats();
    	} else {
    		AudioController.Play("NotGood");
    	}
    }
    void UseChicken() {
    	UIManagerRPG.Instance.EatChicken();
    	int life = 0;
    	if(!cantRun) {//non moving, heals more
	    	life = LevelData.ChickenGive[GlobalData.DUNGEON_ZONE-1];
    	} else {//moving mobs, less heal
    		// While cantRun is set, only 20 percent is given, rounded by Mathf.RoundToInt. A base
    		// of 50 gives 10, and a base of 12 gives 2.4, which rounds to 2.
    		life = Mathf.RoundToInt(0.2f * (LevelData.ChickenGive[GlobalData.DUNGEON_ZONE-1]));
    	}
    	// Passes -1 as DrinkMe's second argument, where UseMana passes 1.
    	DrinkMe(life, -1);
    }
    void UseMana() {
    	UIManagerRPG.Instance.BreakManaCharm();
    	int life = 0;
    	if(!cantRun) {
    		// The base amount comes from LevelData.ManaGive for the current zone. It is cut to 20
    		// percent while cantRun is set, the same as the chicken.
    		life = LevelData.ManaGive[GlobalData.DUNGEON_ZONE-1];
    	} else {
    		life = Mathf.RoundToInt(0.2f * (LevelData.ManaGive[GlobalData.DUNGEON_ZONE-1]));
    	}
    	DrinkMe(life, 1);
    }
}
