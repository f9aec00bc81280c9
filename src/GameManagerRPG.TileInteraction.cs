using UnityEngine;

/// <summary>
/// GameManager the main class of most mechanical
/// GameManagerRPG.cs
/// </summary> 
public partial class GameManagerRPG : MonoBehaviour  {

	void moveDirectPosition(int movex, int movey)
	{	
		// Input is ignored while cantClick is set. The camera update and the delayed hit animation
		// below still run either way.
		if ( cantClick == false) { 
	 		
		AudioController.Play("BruitsdePas");
			
		DestroyTagObjects("path");
		
		// calcul de la position de la case visée
		float tempPosX = movex * 64f;
		float tempPosY = movey * 64f;
		
		//on enleve le player sur le tableau d'indexage
		testIndex(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
		
	
		// The player's old cell is reset to empty only when it holds no ITEM 6–10, no ITEM 17–23
		// and no WALL 2–3. Temples, shops, traps, poison, teleporters, books and fire walls are
		// drawn from this layer, so they must survive the player walking off them. The
		// non-short-circuit & means int.Parse always runs on indexTest[1], so that field must be
		// numeric even when the type differs.
		if (!(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10) & !(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23) & !(indexTest[0] == "WALL" & int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3)) {
			
			LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY] ="0-0-0-1";
			
		}
		
		//on place le player sur le tableau d'indexage
		testIndex(movex,movey);
		
		// The same exclusion applies to the target cell. The player marker is written only where
		// it would not overwrite a cell that must keep its own content.
		if (!(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10) & !(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23) & !(indexTest[0] == "WALL" & int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3)) {
			LevelData.dataObjectsLayer[movex,movey] ="PLAYER-0-1-0";
		
		}
	
		// The position is updated after both index writes, because the first write needs the old
		// coordinates.
		GlobalData.PlayerPosX = movex;
		GlobalData.PlayerPosY = movey;
		
		
		// Running tweens are completed before the transform jumps, so a finishing tween cannot
		// pull the holder back to a stale position.
		DG.Tweening.DOTween.Complete("HitPlayer");
		DG.Tweening.DOTween.Complete("move");
		
		
		// World position is 64 units per cell. Cell (3,2) lands at (192,128), with depth taken
		// from calcZ.
		playerHolder.transform.position = new Vector3 (tempPosX, tempPosY,  GlobalData.calcZ(movex,movey));
		
		testQuadDark();
		
		UIManagerRPG.Instance.UpdateLife();
		UIManagerRPG.Instance.UpdateLifeBar();
		} 
		
		if (GlobalData.cameraPlayer) {
			CenterCamera(GlobalData.PlayerPosX, GlobalData.PlayerPosY);
		} else {
				MoveCam();
		}
		
		
		// This plays the hit animation that takeItem queued via AnimeHitPlayer, then clears the
		// flag so it plays only once.
		if (AnimeHitPlayer) {
				AnimeHitPlayer= false;
				AnimeHit(this.player);
				
		} 
		
	
	}
	void movePosition(int movex, int movey)
	{
		
		if ( cantClick == false) 
		{
				
		AudioController.Play("BruitsdePas");	
		
		DestroyTagObjects("path");
		
		// calcul de la position de la case visée
		float tempPosX = movex * 64f;
		float tempPosY = movey * 64f;
		
		//on enleve le player sur le tableau d'indexage
		testIndex(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
		
	
		if (!(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10) & !(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23) & !(indexTest[0] == "WALL" & int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3)) {
			
			LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY] ="0-0-0-1";
			
		}
		
		//on place le player sur le tableau d'indexage
		testIndex(movex,movey);
		
		if (!(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10) & !(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23) & !(indexTest[0] == "WALL" & int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3)) {
			LevelData.dataObjectsLayer[movex,movey] ="PLAYER-0-1-0";
		
			
		}
		
		GlobalData.PlayerPosX = movex;
		GlobalData.PlayerPosY = movey;
		
		
		DG.Tweening.DOTween.Complete("move");
		DG.Tweening.DOTween.Complete("HitPlayer");
		
		// moreThanOne marks a multi-step path. That case uses the continuing tween. A single step
		// uses SingleMovePlayer with the smoothMove option.
		if (moreThanOne) {
			ContinueMovePlayer(new Vector3 (tempPosX, tempPosY, GlobalData.calcZ(movex,movey)));
		} else {
			SingleMovePlayer(new Vector3 (tempPosX, tempPosY, GlobalData.calcZ(movex,movey)), smoothMove);
		}
		
		testQuadDark();
		
		TestMobStatus();
		
	
		} 
	}
	// The first pass's wall damage, shown by the second pass: CheckHitPlayer resets toModifLife in between.
	int wallDamage;
	//permet de detruire un mur, on modifie le layer, on le poser puis utilise le destroy classique en plus
	void destroyWall(int movex, int movey)
	{
			AudioController.Play("DestroyWall");
		
			UIManagerRPG.Instance.wallActivated.SetActive(false);
		
			CursorParticle.SetActive(false);
		
			// calcul de la position de la case visée
			float tempPosX = movex * 64;
			float tempPosY = movey * 64;
			int tempDamage = 0;//sert a afficher les degats lors de la destruction d'un mur.
			
			//on enleve le player sur le tableau d'indexage
			//verifier si soit il a un item ou il est  au bon endroit ou vide en fait
			testIndex(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
		
			//si dans le tableau d'indexage apres le test le type est un Mob et le type d'items est un potion on remet le type normal pour ne pas le detruire
			if (!(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10) & !(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23) & !(indexTest[0] == "WALL" & int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3)) {
				
				LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY] ="0-0-0-1";
				
			}
			
			//si on ne change pas de case pour tester le mur sinon un bug apparait.
				if (GlobalData.WallSpell == false & goDestroyWall == false) {
					//si le player est un voleur on divise par 2 les dm du mur.
					
					goDestroyX = movex;
					goDestroyY = movey;
					
					
					// Class 1 takes reduced wall damage. Without BonusWalls it is damage minus 30%
					// rounded. With 10 that is 10 - RoundToInt(3.0) = 7. With BonusWalls it is
					// integer half, so 10 gives 5 and 7 gives 3. Other classes pay the full
					// DamageTiles value for the zone.
					if (GlobalData.PLAYER_CLASSNUM != 1) {
						
						// DUNGEON_ZONE is 1-based. Zone 1 reads index 0, and a zone of 0 would
						// index -1.
						tempDamage = LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1];
						
						GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1];
						
					} else {
						
						if (!GlobalData.BonusWalls) {
							tempDamage = LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1] - (Mathf.RoundToInt (LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1] * 0.3f));

							GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1] - (Mathf.RoundToInt (LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1] * 0.3f));
						} else {
							tempDamage = LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1] / 2;

							GlobalData.PLAYER_LIFE -= LevelData.DamageTiles[GlobalData.DUNGEON_ZONE-1] / 2;
						}
					
					}
					

					movePosition(movex, movey);
				   
				    
						if (moreThanOne) {
					FinishMovePlayer(smoothMove);
						}
					

					
					
					toModifLife = tempDamage;//a voir si toModifLife sert a QQchose
					wallDamage = tempDamage;

					// This is set only after movePosition, so the second pass can tell that the
					// first pass has already run.
					goDestroyWall = true;
					
					
				} else if (GlobalData.WallSpell == false & goDestroyWall == true) {
					
					goDestroyWall = false;
					
					// The wall cell becomes the player's cell. Clearing dataTilesLayer and the
					// pathfinding mark together keeps both views walkable.
					LevelData.dataObjectsLayer[movex,movey] ="PLAYER-0-1-0";
					
					LevelData.dataTilesLayer[movex,movey] = false; 
					
					world.MarkPosition (new Point3D (movex,movey,0), false);
					
					//effacer a nouveau le quad sur le layer des tiles
					EraseQuadTiles(movex, movey);
					//poser a nouveau le tile  layer des tiles
					DrawQuadTiles(movex, movey);
				
					GlobalData.PlayerPosX = movex;
					GlobalData.PlayerPosY = movey;
				
				 
					DG.Tweening.DOTween.Complete("HitPlayer");
					
					nothurt = false;
					
					testQuadDark();
					
					MoveCam();
				
					UIManagerRPG.Instance.UpdateLife();
					UIManagerRPG.Instance.UpdateLifeBar();
					
					//ainon refaire attaquer le player
					if (GlobalData.PLAYER_LIFE > 0 & GlobalData.WallSpell == false) { 
						UIManagerRPG.Instance.ShowPlayerDamages(wallDamage);
					
						var audioHurt = AudioController.Play("Ouch"+GlobalData.PLAYER_GENDER);
						
                    AnimeHitPlayer = true;
					AnimeHit(this.player);
					//prefab particle hurt player
						if (audioHurt != null)
                    	{
                       		audioHurt.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
                    	}	
					 GameObject newObject = Instantiate(LevelData.playerPrefabs[3], player.transform.position, transform.rotation) as GameObject;
				
			         newObject.transform.parent = this.player.transform;
			         newObject.transform.localPosition = new Vector3(0, 0, -5);
			         newObject.name = "hitPlayer";
			         hitPlayerName = "hitPlayer";
				
						TestMobStatus();
				
				}
				
			 } else {//si le spell wall est activé on detruit juste le mur sans faire de dommage a notre player
			 	
				//animation de soleil sur le player ?
				GameObject createAura= Instantiate(GameData.effectsPrefabs[0], transform.position, transform.rotation) as GameObject;//0 = attaqueMobs
				createAura.transform.position = new Vector3 (tempPosX, tempPosY, -4);
				createAura.name = "WallEffect";
				
				AudioController.Play("WallSpell");
				
				GameObject tileSpell = GameObject.Find("WallFlame");
				Destroy(tileSpell);
				
				
			 	GlobalData.WallSpell =false;
				
				LevelData.dataTilesLayer[movex,movey] = false; 
				
				world.MarkPosition (new Point3D (movex,movey,0), false);
					
				//effacer a nouveau le quad sur le layer des tiles
				EraseQuadTiles(movex, movey);
				//poser a nouveau le tile  layer des tiles
				DrawQuadTiles(movex, movey);
				
				
			 }
		
	}

	void goPlace(int movex, int movey)
	{	
		
		testQuadDark2(movex, movey);
		
	}
	
	
	///Methode qui permet de gerer les actions de ramassage d'un item.
	///Action differentes selon le type d'items:
	///-> boost d'attaque
	///-> boost de defense
	///-> faiblesse
	///-> poison
	///-> soit ouvrir porte ou coffre
	///-> soit anime poison ou fire
	///-> soit retablir vie
	void takeItem(int movex, int movey)//prend un quad qui contient un item
	{	
		bool fireActivated = false;
		
		//affichage de la case en cours des objects
		objectsLayer[movex,movey].SetActive(true);
		
		
		//on efface tous les points de navigation car plus utile arrivé dans une zone , il faut refaire un clic pour avoir le nouveau chemin
		DestroyTagObjects("path");
		
		bool goMove = true;
		
		// testValues fills values for the target cell. values[1] is the item kind and values[2]
		// its extra data, for example an inventory id or a panel number.
		testValues(movex,movey);
		
		//suppression de l'indexage du player sur sa case actuelle.
		testIndex(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
		
		if (!(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 6 & int.Parse(indexTest[1]) <= 10) & !(indexTest[0] == "ITEM" & int.Parse(indexTest[1]) >= 17 & int.Parse(indexTest[1]) <= 23) & !(indexTest[0] == "WALL" & int.Parse(indexTest[1]) >= 2 & int.Parse(indexTest[1]) <= 3)) {
			
			LevelData.dataObjectsLayer[GlobalData.PlayerPosX,GlobalData.PlayerPosY] ="0-0-0-1";
			
		}
		
		//on agit  les valeurs recuperées dans le test des values.
		
		if (values[1] < 6 || values[1] == 12 | values[1] == 14 | values[1] == 16) {  //COFFRE OR CLEF
			
			
			int testPosX = movex;
			int testPosY = movey;
			LevelData.dataObjectsLayer[testPosX,testPosY] ="PLAYER-0-1-0";
			
		
			GameObject block = objectsLayer[testPosX,testPosY];

			ZoomIcon zoomer = block.AddComponent<ZoomIcon>();
			
			//pour que il soit devant le tuiles
			block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y, -5);
			
			Destroy (block, 1f);
			
			world.MarkPosition (new Point3D (movex,movey,0), false);
			
		} else if (values[1] == 8) { //WATCH
			
			// The weakness item lowers the attack bonus by 2, or by 1 with ResistWeakness. Each
			// bonus point is worth 10% of base plus equipment attack. With base+equip 20 and bonus
			// -2 the total is 20 + 20*(-20)/100 = 16.
			GlobalData.WEAKNESS_FORCE++;
			
			initFace();
			
			if (GlobalData.ResistWeakness) {
				GlobalData.PLAYER_ATTACK_BONUS -= 1;
			}  else {
				GlobalData.PLAYER_ATTACK_BONUS -= 2;
			}
			
			
			float tempAttalBonus = ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP)*( GlobalData.PLAYER_ATTACK_BONUS*10f)/100f);

			GlobalData.PLAYER_ATTACK_TOTAL = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) + tempAttalBonus;
			
			UIManagerRPG.Instance.WeaknessMalus();
			
			
			//si le boost des dm est activé sur les mobs on reset cela car on perd un boost de puissance
			if (GlobalData.POWER_Vanish) {
				ResetPower();
			}
			
			world.MarkPosition (new Point3D (movex,movey,0), false);
			int testPosX = movex;
			int testPosY = movey;
			LevelData.dataObjectsLayer[testPosX,testPosY] ="PLAYER-0-1-0";
		
			GameObject block = objectsLayer[testPosX, testPosY];

			ZoomIcon zoomer = block.AddComponent<ZoomIcon>();
			
			//pour que il soit devant le tuiles
			block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y, -5);
			
			Destroy (block, 1f);
			
			
		} else if (values[1] == 9) {  //PIEGE
			
			GlobalData.PLAYER_LIFE -= LevelData.DamageTraps[GlobalData.DUNGEON_ZONE-1];
			
			
			world.MarkPosition (new Point3D (movex,movey,0), false);
			int testPosX = movex;
			int testPosY = movey;
			LevelData.dataObjectsLayer[testPosX,testPosY] ="PLAYER-0-1-0";
		
			GameObject block = objectsLayer[testPosX,testPosY];

			ZoomIcon zoomer = block.AddComponent<ZoomIcon>();
			
			//pour que il soit devant le tuiles
			block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y, -5);
			
			Destroy (block, 1f);
			
			if (GlobalData.POWER_Vanish) {
				ResetPower();
			}
			
			
		} else if (values[1] == 10) {  //POISON
			
			//on met a jour le chiffe de la force du poison recu
			if (LevelData.DamagePoison[1+3*(GlobalData.DUNGEON_ZONE-1)-1] > GlobalData.POISON_POWER) {
				GlobalData.POISON_POWER = LevelData.DamagePoison[1+3*(GlobalData.DUNGEON_ZONE-1)-1];
				//on applique le poison le plus fort qui fait plus de degat de poison directement
				GlobalData.PLAYER_LIFE -= LevelData.DamageTrapsPoison[GlobalData.DUNGEON_ZONE-1];
				//on remet a jour le boost des power si il est a true
				if (GlobalData.POWER_Vanish) {
					ResetPower();
				}
			}
			
			GlobalData.isPoisoned = true;
			
			GlobalData.POISON_FORCE++;

			GlobalData.POISON_ROUND = GlobalData.NbRoundPoison;
			
			UIManagerRPG.Instance.PoisonMalus();
			
			initFace();
			
			world.MarkPosition (new Point3D (movex,movey,0), false);
			int testPosX = movex;
			int testPosY = movey;
			LevelData.dataObjectsLayer[testPosX,testPosY] ="PLAYER-0-1-0";
		
			GameObject block = objectsLayer[testPosX,testPosY];

			ZoomIcon zoomer = block.AddComponent<ZoomIcon>();
			
			//pour que il soit devant le tuiles
			block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y, -5);
			
			Destroy (block, 1f);
			
		} else if (values[1] == 24 || values[1] == 25 || values[1] == 26 ) { //old coffre items
		
			int testPosX = movex;
			int testPosY = movey;
			LevelData.dataObjectsLayer[testPosX,testPosY] ="PLAYER-0-1-0";
		
			GameObject block = objectsLayer[testPosX,testPosY];

			ZoomIcon zoomer = block.AddComponent<ZoomIcon>();
			
			//pour que il soit devant le tuiles
			block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y, -5);
			
			Destroy (block, 1f);
			
			world.MarkPosition (new Point3D (movex,movey,0), false);
			
			// The chest item still vanishes when the inventory is full. Only the pickup itself is
			// skipped.
			if (!GlobalData.InventoryFull) { //on test si l'inventaire est deja plein si pas on peut ramasser l'item
				AudioController.Play("PickItem");
			
				Inventory.Instance.AddItem(values[1],values[2]);
			} else {
				AudioController.Play("FireOff");
			}
			
		} else if (values[1] == 28) { //NPC 1
			AudioController.Play("Read");
			
			GlobalData.questionAsk = true;
			
			Npc1.SetActive(true);
			Npc1TXT.SetActive(true);
			
		
			UIHOLD.SetActive(false);
			
			EQUIPEHOLD.SetActive(false);
			
			FillUpNpc1(movex,movey);
			
			// Talking to an NPC keeps the player in place. npcx/npcy remember the NPC for the
			// dialogue.
			goMove = false;
			
			npcx = movex;
			npcy = movey;
			
			if (moreThanOne) {
				FinishMovePlayer(smoothMove);
			}
			
		} else if (values[1] == 29) { //NPC 2
			AudioController.Play("Read");
			
			GlobalData.questionAsk = true;
			
			Npc2.SetActive(true);
			Npc2TXT.SetActive(true);
			
			UIHOLD.SetActive(false);
			
			EQUIPEHOLD.SetActive(false);
			
			FillUpNpc2(movex,movey);
			
			goMove = false;
			
			npcx = movex;
			npcy = movey;
			
			if (moreThanOne) {
				FinishMovePlayer(smoothMove);
			}
			
		} else if (values[1] == 30) { //NPC 3
			AudioController.Play("Read");
			
			GlobalData.questionAsk = true;
			
			Npc3.SetActive(true);
			Npc3TXT.SetActive(true);

			UIHOLD.SetActive(false);
			
			EQUIPEHOLD.SetActive(false);
			
			FillUpNpc3(movex,movey);
			
			goMove = false;
			
			npcx = movex;
			npcy = movey;
			
			if (moreThanOne) {
				FinishMovePlayer(smoothMove);
			}
			
		} else if (values[1] == 31) { //NPC 4
			AudioController.Play("Read");
			
			GlobalData.questionAsk = true;
			
			Npc4.SetActive(true);
			Npc4TXT.SetActive(true);
			
			UIHOLD.SetActive(false);
			
			EQUIPEHOLD.SetActive(false);
			
			FillUpNpc4(movex,movey);
			
			goMove = false;
			
			npcx = movex;
			npcy = movey;
			
			if (moreThanOne) {
				FinishMovePlayer(smoothMove);
			}
			
		} else if (values[1] == 32) { //NPC 5
			AudioController.Play("Read");
			
			GlobalData.questionAsk = true;
			
			Npc5.SetActive(true);
			Npc5TXT.SetActive(true);
			
			UIHOLD.SetActive(false);
			
			EQUIPEHOLD.SetActive(false);
			
			FillUpNpc5(movex,movey);
			
			goMove = false;
			
			npcx = movex;
			npcy = movey;
			
			if (moreThanOne) {
				FinishMovePlayer(smoothMove);
			}
			
		} else if (values[1] == 33) { //FIRE
		
			fireActivated = true;
			
			CreateFire(movex,movey);
				
			int testPosX = movex;
			int testPosY = movey;
			LevelData.dataObjectsLayer[testPosX,testPosY] ="PLAYER-0-1-0";
		
			GameObject block = objectsLayer[testPosX,testPosY];

			ZoomIcon zoomer = block.AddComponent<ZoomIcon>();
			
			//pour que il soit devant le tuiles
			block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y, -5);
			
			Destroy (block, 1f);
			
		} else if (values[1] == 11) { //PORTE SUD
		   	// allDOORS opens every door without spending a key. Otherwise a key of the matching
		   	// colour is spent. With no key the move is refused and the closed door sound plays.
		   	if (GlobalData.doorsKey[0] > 0 || GlobalData.allDOORS) {
				if (!GlobalData.allDOORS) {
					GlobalData.doorsKey[0]--;  
				}
				
				UIManagerRPG.Instance.ShowKey(1);
				
				int testPosX = movex;
				int testPosY = movey;
				
				world.MarkPosition (new Point3D (movex,movey,0), false);
				
				AudioController.Play("OpenDoor");
				
				LevelData.dataObjectsLayer[testPosX,testPosY] ="PLAYER-0-1-0";
		
				GameObject block = objectsLayer[testPosX,testPosY];
	
				ZoomIcon zoomer = block.AddComponent<ZoomIcon>();
				
				//pour que il soit devant le tuiles
				block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y, -5);
				
				Destroy (block, 1f);
			} else {
				goMove = false;
			}
			
		} else if (values[1] == 13) { //PORTE NORD-EST
			
		    if (GlobalData.doorsKey[1] > 0 || GlobalData.allDOORS) {
				if (!GlobalData.allDOORS) {
					GlobalData.doorsKey[1]--;
				}
				
				UIManagerRPG.Instance.ShowKey(2);
				
				int testPosX = movex;
				int testPosY = movey;
				
				world.MarkPosition (new Point3D (movex,movey,0), false);
				
				AudioController.Play("OpenDoor");
				
				LevelData.dataObjectsLayer[testPosX,testPosY] ="PLAYER-0-1-0";
		
				GameObject block = objectsLayer[testPosX,testPosY];
	
				ZoomIcon zoomer = block.AddComponent<ZoomIcon>();
				
				//pour que il soit devant le tuiles
				block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y, -5);
				
				Destroy (block, 1f);
			} else {
				goMove = false;
			}
			
		}  else if (values[1] == 15) { //PORTE OUEST
			
		     if (GlobalData.doorsKey[2] > 0 || GlobalData.allDOORS) {
				if (!GlobalData.allDOORS) {
					GlobalData.doorsKey[2]--;   
				}
				
				UIManagerRPG.Instance.ShowKey(3);
				
				int testPosX = movex;
				int testPosY = movey;
				
				world.MarkPosition (new Point3D (movex,movey,0), false);
				
				AudioController.Play("OpenDoor");
				
				LevelData.dataObjectsLayer[testPosX,testPosY] ="PLAYER-0-1-0";
		
				GameObject block = objectsLayer[testPosX,testPosY];
	
				ZoomIcon zoomer = block.AddComponent<ZoomIcon>();
				
				//pour que il soit devant le tuiles
				block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y, -5);
				
				Destroy (block, 1f);
				
			} else {
				goMove = false;
			}
			
		}
		
		//si le player passe la porte il avance sinon il stop.
		
		if (goMove) {
			
			GlobalData.PlayerPosX = movex;
			GlobalData.PlayerPosY = movey;
			
			DG.Tweening.DOTween.Complete("HitPlayer");
			
			if (moreThanOne) {
				movePosition(movex,movey);
				FinishMovePlayer(smoothMove);
			} else {
				movePosition(movex,movey);
				
			}
			
			MoveCam();
			
			testQuadDark();
			
			
			
			 // After moving, the fire cell is rewritten as WALL-2. That type is in the excluded
			 // range, so the fire persists when the player leaves.
			 if (fireActivated ) {
			 	
			 	LevelData.dataObjectsLayer[movex,movey] ="WALL-2-0-0";
			 	
			 	TestFire(1);
			}
		
			
			UIManagerRPG.Instance.UpdateLife();
			UIManagerRPG.Instance.UpdateLifeBar();
		
		 	testIndex(GlobalData.PlayerPosX,GlobalData.PlayerPosY);
			
		} else {
			
				AudioController.Play("DoorClosed");
			
				if (moreThanOne) {
					
					FinishMovePlayer(smoothMove);
					
				}
		
		}
	
	
		// This switch runs even when goMove is false, so the door kinds 11, 13 and 15 need no
		// case. The trap cases only queue effects, and the actual hit plays later through
		// AnimeHitPlayer.
		switch (values[1]) {
		//objets
     		case 0: //spell item
				AudioController.Play("PickItem");
			
				UIManagerRPG.Instance.TakeSpell();
				
			break;
			case 1: //chicken item
				AudioController.Play("PickItem");
			
				UIManagerRPG.Instance.TakeChicken();
				
			break;
		 	case 2: //manacharm
				AudioController.Play("PickItem");
			
				UIManagerRPG.Instance.TakeManaCharm();
				
			break;
		 	case 3: //attack
				AudioController.Play("PickItem");
			
				GlobalData.PLAYER_ATTACK_BONUS += 1;

				float tempAttalBonus = ((GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP)*( GlobalData.PLAYER_ATTACK_BONUS*10f)/100f);

				GlobalData.PLAYER_ATTACK_TOTAL = (GlobalData.PLAYER_ATTACK + GlobalData.PLAYER_ATTACK_BONUS_EQUIP) + tempAttalBonus;

				UIManagerRPG.Instance.TakeAttackBoost();

			
			break;
			case 4: //defense
				AudioController.Play("PickItem");
			
				GlobalData.PLAYER_DEFENSE_BONUS +=1;
				
				float tempDefenseBonus = ((GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP)*( GlobalData.PLAYER_DEFENSE_BONUS*10f)/100f);

				GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + GlobalData.PLAYER_DEFENSE_BONUS_EQUIP + tempDefenseBonus;

				UIManagerRPG.Instance.TakeDefenseBoost();

			
			break;
			case 5: //gold
				AudioController.Play("PickItem");
			
				GlobalData.PLAYER_GOLD += 80;
				
				// Gold is capped at 999. Picking up 80 with 950 held gives 999.
				if (GlobalData.PLAYER_GOLD > 999) {
					GlobalData.PLAYER_GOLD = 999;
				}
				
				
				UIManagerRPG.Instance.ShowOverGold();
			
			break;
			case 6: //temple
			
			if (GlobalData.PLAYER_LIFE > 0) {
				
				AudioController.Play("Temple");
				
				GlobalData.questionAsk = true;
				
				UIManagerRPG.Instance.ShowTemple();
				
			}
				
    		break;
    		
    		case 7: //shop
			
				if (GlobalData.PLAYER_LIFE > 0) {
				
					AudioController.Play("Shop");
				
					GlobalData.questionAsk = true;
				
					UIManagerRPG.Instance.ShowShop();
				
				}
				
			break;
			
			case 8://faiblesse
		
			// The gasp is skipped only when the player is class 2 and seeTRAPS is set. Traps use
			// class 3 and poison uses class 1 in the same way.
			if (GlobalData.PLAYER_CLASSNUM != 2 | GlobalData.seeTRAPS == false) {
				var audioGasp = AudioController.Play("Gasp"+GlobalData.PLAYER_GENDER);
				
               	if (audioGasp != null)
                {
                    audioGasp.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
               	}
			
			}
				AnimeHitPlayer= true;
				goPlaceEffect = 12;
				toPlaySound = 2;
				
			break;
			
			case 9://piege
			
			if (GlobalData.PLAYER_CLASSNUM != 3 | GlobalData.seeTRAPS == false) {
	          	var audioGasp2 = AudioController.Play("Gasp"+GlobalData.PLAYER_GENDER);
		
				if (audioGasp2 != null)
               {
                    audioGasp2.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
               }
			}
			
			AnimeHitPlayer= true;
			toModifLife = LevelData.DamageTraps[GlobalData.DUNGEON_ZONE-1];
			goPlaceEffect = 11;
			toPlaySound = 3;
				
			break;
			case 10://poison
			
			if (GlobalData.PLAYER_CLASSNUM != 1 |  GlobalData.seeTRAPS == false) {
				var audioGasp3 = AudioController.Play("Gasp"+GlobalData.PLAYER_GENDER);
				
               	if (audioGasp3 != null)
               {
                    audioGasp3.audio.pitch = AudioObject.TransformPitch(GlobalData.PLAYER_PITCH);
               }
			}
				AnimeHitPlayer= true;
				goPlaceEffect = 13;
				toPlaySound = 4;
				toModifLife = LevelData.DamageTrapsPoison[GlobalData.DUNGEON_ZONE-1];

			break;
			
			//ramasser des cles
			case 12:
				AudioController.Play("PickItem");
			
				GlobalData.doorsKey[0]++;
					
				UIManagerRPG.Instance.ShowKey(1);
	
			break;
			case 14:
				AudioController.Play("PickItem");
			
				GlobalData.doorsKey[1]++;
					
				UIManagerRPG.Instance.ShowKey(2);
		
			break;
			case 16:
				AudioController.Play("PickItem");
			
				GlobalData.doorsKey[2]++;
					
				UIManagerRPG.Instance.ShowKey(3);
		
			break;
			
			//ramasser livre et autres
			case 23:
				if (GlobalData.PLAYER_LIFE > 0) {
					AudioController.Play("Read");
				
					UIManagerRPG.Instance.ShowPanel(values[2]);
			}
			break;
			
			//ramasser les teleporteurs
			case 17:
				toPlaySound = 5;
			
			// The teleporter fires only when its paired flag is set. On a multi-step path the
			// destination index is stored in toGoTeleport instead of teleporting mid-path.
			if (teleport1B) {
				
				
				if (!moreThanOne) {
					GoTeleport(1);
				} else {
					toGoTeleport = 1;
				}
			}
			
			break;
			case 18:
				toPlaySound = 5;
			
			if (teleport1A) {
				
				if (!moreThanOne) {
					GoTeleport(0);
				} else {
					toGoTeleport = 0;
				}
			}
			
			break;
			case 19:
				toPlaySound = 5;
			
			if (teleport2B) {
					
				if (!moreThanOne) {
					GoTeleport(3);
				} else {
					toGoTeleport = 3;
				}
			}
			
			break;
			case 20:
				toPlaySound = 5;
			
			if (teleport2A) {
				
				
				if (!moreThanOne) {
					GoTeleport(2);
				} else {
					toGoTeleport = 2;
				}
			}
			
			break;
			case 21:
				toPlaySound = 5;
			
			if (teleport3B) {
				
			
				if (!moreThanOne) {
					GoTeleport(5);
				} else {
					toGoTeleport = 5;
				}
			}
			
			break;
			case 22:
				toPlaySound = 5;
			
			if (teleport3A) {
				
				
				if (!moreThanOne) {
					GoTeleport(4);
				} else {
					toGoTeleport = 4;
				}
			}
			
			break;
		
		}
		
		
		TestMobStatus();
		
		
		
	}

	//efface les tuiles qui entourent le coin de la case sur le layer des tiles
	void EraseQuadTiles(int quadX, int quadY)
	{
		// Only the 2x2 block at X-1..X and Y-1..Y is destroyed, because the upper bounds are
		// exclusive. For quadX=5, quadY=3 the tiles are (4,2), (4,3), (5,2) and (5,3). A quad at
		// row or column 0 indexes -1.
		for (int tileX = quadX - 1; tileX < quadX + 1; tileX++) {
			for (int tileY = quadY - 1; tileY < quadY + 1; tileY++) {
				Destroy(tilesLayer[tileX, tileY]);
			}
		}
	}
}
