/*
 * Shows floating damage and heal numbers built from digit sprites, casts and cancels three mana
 * spells, uses consumables, and turns a path-finder result into a list of cells and on-board path
 * pieces. It also reads the dungeon's object-layer strings, applies poison and fire damage, and
 * sells two one-time upgrades. Mana costs, rewards and fire damage are looked up in LevelData
 * tables by row DUNGEON_ZONE - 1, so zones are counted from 1. Player stats live in GlobalData,
 * and the UI is refreshed through UIManager.Instance after each change. TracePath must call
 * testValues on the target cell before it reads indexValues[0] to choose between a plain walk and
 * an approach to a mob.
 */
using UnityEngine;
using DG.Tweening;
using System;


public partial class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Spawns a floating number near the player for a change of life, and can add a hit overlay.
	/// The sign picks the colour and prefab, and the absolute value is split into digits that
	/// become sprite ids on the prefab's child tk2dSprites. numberName records the newest number
	/// object, and hitPlayerName records the overlay's name.
	/// </summary>
	private void ModifLifeDecal(int life,int type){

		bool inTens = false;
		bool inHundreds = false;
		
		// Mathf.Sign returns 1 for zero, so a change of 0 is drawn green with prefab 5.
		string numberColor = Mathf.Sign(life) == -1f ? "Red":"Green";
		int prefabNumber = numberColor == "Red" ? 4:5;
		
		// counterlife runs 1, 2, then is reset to 0 at the end, so number objects are named
		// lifeNumber1 and lifeNumber2 in turn.
		counterlife++;
		
		GameObject newLifeNumber = Instantiate(GameData.inBoardPrefabs[prefabNumber], player.transform.position, transform.rotation) as GameObject;
		newLifeNumber.transform.position = new Vector3(player.transform.position.x - 8,player.transform.position.y - 16,-10);
		newLifeNumber.name = "lifeNumber"+counterlife;
		numberName = "lifeNumber"+counterlife;
		
		// Red values are negated so the digit arithmetic below works on a positive number, for
		// example -37 becomes 37.
		life = numberColor == "Red" ? -life:life;
		
		// A type of -1 means no overlay; any other type selects player prefab 3 + type, parented
		// to the player at local z -5.
		if(type != -1){

			hitPlayer = Instantiate(LevelData.playerPrefabs[3 + type], player.transform.position, transform.rotation) as GameObject;
			hitPlayer.transform.parent = player.transform;
			hitPlayer.transform.localPosition = new Vector3(0,0,-5);
			hitPlayer.name = "hitPlayer";
			hitPlayerName = "hitPlayer";
			
		}
		
		// Digits are taken by division and remainder, for example 127 gives units 7, tens 2,
		// hundreds 1.
		int bUnit = life % 10;
		int bTens = (life / 10) % 10;
		int bHundreds = (life / 100) % 10;
		
		if(bTens < 1){
			inTens = true;
		}
		
		if(bHundreds < 1){
			inHundreds = true;
		}
		
		// Slots 1, 2 and 3 of this array hold the digits, filled from the left, so a number always
		// starts in slot 1.
		multiScriptLife = newLifeNumber.GetComponentsInChildren<tk2dSprite>();
		
		// Three digits fill slots 1 to 3, two digits fill slots 1 to 2, and one digit fills only
		// slot 1. For 105, tens is 0 but hundreds is 1, so the three-digit branch still runs and
		// shows 1, 0, 5.
		if(!inHundreds){
			
			int spriteUnits = multiScriptLife[3].GetSpriteIdByName(numberColor+"Number"+bUnit);
			multiScriptLife[3].spriteId = spriteUnits;
			int spriteTens = multiScriptLife[2].GetSpriteIdByName(numberColor+"Number"+bTens);
			multiScriptLife[2].spriteId = spriteTens;
			int spriteHundreds = multiScriptLife[1].GetSpriteIdByName(numberColor+"Number"+bHundreds);
			multiScriptLife[1].spriteId = spriteHundreds;
			
		}
		else if(!inTens){
			
			int spriteUnits = multiScriptLife[2].GetSpriteIdByName(numberColor+"Number"+bUnit);
			multiScriptLife[2].spriteId = spriteUnits;
			int spriteTens = multiScriptLife[1].GetSpriteIdByName(numberColor+"Number"+bTens);
			multiScriptLife[1].spriteId = spriteTens;
			
		}else{
			
			int spriteUnits = multiScriptLife[1].GetSpriteIdByName(numberColor+"Number"+bUnit);
			multiScriptLife[1].spriteId = spriteUnits;		
			
		}
		
		if(counterlife == 2){
			counterlife = 0;
		}
	}
	
	/// <summary>
	/// Shows plusB above the player with prefab 15, always in red digits, using the same slot
	/// layout as ModifLifeDecal. It does nothing without a player, or while an object named
	/// lifeBonus still exists, so only one bonus number is on screen at a time.
	/// </summary>
	private void ModifLife2(){
		
		if(player != null){

			int healthToAdd = plusB;
			bool inTens = false;
			bool inHundreds = false;
			
			if(GameObject.Find("lifeBonus") == null){
				
				GameObject newLifeNumber = Instantiate(GameData.inBoardPrefabs[15], player.transform.position, transform.rotation) as GameObject;
				newLifeNumber.transform.position = new Vector3(player.transform.position.x - 8,player.transform.position.y + 16,-10);
				newLifeNumber.name = "lifeBonus";
				numberName2 = "lifeBonus";
				
				multiScriptLife2 = newLifeNumber.GetComponentsInChildren<tk2dSprite>();
				
				int bUnit = healthToAdd % 10;
				int bTens = (healthToAdd / 10) % 10;
				int bHundreds = (healthToAdd / 100) % 10;
				
				if(bTens < 1){
					inTens = true;
				}
				
				if(bHundreds < 1){
					inHundreds = true;
				}
				
				if(!inHundreds){
					
					int spriteUnits = multiScriptLife2[3].GetSpriteIdByName("RedNumber"+bUnit);
					multiScriptLife2[3].spriteId = spriteUnits;
					int spriteTens = multiScriptLife2[2].GetSpriteIdByName("RedNumber"+bTens);
					multiScriptLife2[2].spriteId = spriteTens;
					int spriteHundreds = multiScriptLife2[1].GetSpriteIdByName("RedNumber"+bHundreds);
					multiScriptLife2[1].spriteId = spriteHundreds;
					
				}
				else if(!inTens){
					
					int spriteUnits = multiScriptLife2[2].GetSpriteIdByName("RedNumber"+bUnit);
					multiScriptLife2[2].spriteId = spriteUnits;
					int spriteTens = multiScriptLife2[1].GetSpriteIdByName("RedNumber"+bTens);
					multiScriptLife2[1].spriteId = spriteTens;
					
				}else{
					
					int spriteUnits = multiScriptLife2[1].GetSpriteIdByName("RedNumber"+bUnit);
					multiScriptLife2[1].spriteId = spriteUnits;		
					
				}
				
			}

		}

	}
	
	//Modif Life Mob
	private void ModifLifeMob(int life){
		
		// Does nothing without an active mob. Otherwise it mirrors ModifLifeDecal for the mob:
		// prefab 8 above the mob, red digits, a hit overlay from player prefab 2, and names
		// cycling lifeNumberMob1 and lifeNumberMob2 through countermob.
		if(activeMob != null){
			
			bool inTens = false;
			bool inHundreds = false;
			
			countermob++;
			
			GameObject newLifeNumber = Instantiate(GameData.inBoardPrefabs[8], activeMob.transform.position, transform.rotation) as GameObject;
			newLifeNumber.transform.position = new Vector3(activeMob.transform.position.x - 8,activeMob.transform.position.y + 16,-10);
			newLifeNumber.name = "lifeNumberMob"+countermob;
			numberNameMob = "lifeNumberMob"+countermob;
			
			multiScriptLifeMob = newLifeNumber.GetComponentsInChildren<tk2dSprite>();
			
			hitMob = Instantiate(LevelData.playerPrefabs[2], activeMob.transform.position, transform.rotation) as GameObject;
			hitMob.transform.parent = activeMob.transform;
			hitMob.transform.localPosition = new Vector3(0,0,-5);
			hitMob.name = "hitMob";
			hitMobName = "hitMob";
			
			// For example, 42 gives tens 4 and hundreds 0, so the two-digit branch writes 4 into
			// slot 1 and 2 into slot 2.
			int bUnit = life % 10;
			int bTens = (life / 10) % 10;
			int bHundreds = (life / 100) % 10;
			
			if(bTens < 1){
				inTens = true;
			}
			
			if(bHundreds < 1){
				inHundreds = true;
			}
			
			if(!inHundreds){
				
				int spriteUnits = multiScriptLifeMob[3].GetSpriteIdByName("RedNumber"+bUnit);
				multiScriptLifeMob[3].spriteId = spriteUnits;
				int spriteTens = multiScriptLifeMob[2].GetSpriteIdByName("RedNumber"+bTens);
				multiScriptLifeMob[2].spriteId = spriteTens;
				int spriteHundreds = multiScriptLifeMob[1].GetSpriteIdByName("RedNumber"+bHundreds);
				multiScriptLifeMob[1].spriteId = spriteHundreds;
				
			}
			else if(!inTens){
				
				int spriteUnits = multiScriptLifeMob[2].GetSpriteIdByName("RedNumber"+bUnit);
				multiScriptLifeMob[2].spriteId = spriteUnits;
				int spriteTens = multiScriptLifeMob[1].GetSpriteIdByName("RedNumber"+bTens);
				multiScriptLifeMob[1].spriteId = spriteTens;
				
			}else{
				
				int spriteUnits = multiScriptLifeMob[1].GetSpriteIdByName("RedNumber"+bUnit);
				multiScriptLifeMob[1].spriteId = spriteUnits;		
				
			}
			
			if(countermob == 2){
				countermob = 0;
			}
			
		}
	}
	
	//Modif LifeTile
	private void ModifLifeTile (int cooX, int cooY){ 
		
		// Zone 1 uses prefab 6, and later zones use 14 + zone, for example zone 3 uses prefab 17.
		int num = 6;
		
		if(GlobalData.DUNGEON_ZONE > 1){
			num = 14 + GlobalData.DUNGEON_ZONE;
		}
		
		// A new object is placed only while none named lifeNumber exists. It sits at the tile's
		// world position, which is the tile coordinate times 64.
		if(GameObject.Find("lifeNumber") == null){
			
			GameObject newLifeNumber = Instantiate(GameData.inBoardPrefabs[num], transform.position, transform.rotation) as GameObject;
			newLifeNumber.transform.position = new Vector3(cooX * 64,cooY * 64,-5);
			
		}
		
	}
	
	/// <summary>
	/// Works as a toggle on column 0 of the cost table. With enough mana and the wall spell
	/// inactive, it charges the cost, clamps mana at 0 and starts particle 0. If the spell is
	/// already active, it cancels it, removes the WallFlame object and refunds the full cost,
	/// capped at PLAYER_MANAMAX. Otherwise it only plays a refusal sound.
	/// </summary>
	private void SpellDestroyWall(){

		// The single & evaluates both sides, which gives the same result as && here because both
		// are plain reads.
		if(GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1,0] & (!GlobalData.WallSpell)){
			
			AudioController.Play("CastSpell");
			GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1,0];						
			GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA <= 0 ? 0:GlobalData.PLAYER_MANA;
			UIManager.Instance.UpdateManaBar();
			UIManager.Instance.ActiveSpell1();
			ShowParticle(0);
			
		}else if(GlobalData.WallSpell){
			
			AudioController.Play("Debuff");
			GlobalData.WallSpell = false;
			UIManager.Instance.wallActivated.SetActive(false);
			CursorParticle.SetActive(false);
			GameObject flame = GameObject.Find("WallFlame");
			Destroy(flame);
			// The refund equals the current zone's cost, for example 8 mana spent and 8 returned,
			// as long as the zone has not changed since casting.
			GlobalData.PLAYER_MANA += LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1,0];

			if(GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX){
				GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
			}

			UIManager.Instance.UpdatePlayerStats();
			
		}else{
			
			AudioController.Play("NotGood");
			
		}
		
	}
	
	/// <summary>
	/// Spends column 1 of the cost table. It puts a CureEffect on the player, which needs a live
	/// player. It clears poison and gives back the attack lost to weakness.
	/// </summary>
	private void SpellCureAll(){

		if(GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1,1]){
			
			AudioController.Play("CastSpell");
			GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1,1];						
			GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA <= 0 ? 0:GlobalData.PLAYER_MANA;
			UIManager.Instance.UpdateManaBar();
			
			GameObject currentSpell = Instantiate(GameData.effectsPrefabs[1], player.transform.position, transform.rotation) as GameObject;
			currentSpell.transform.parent = player.transform;
			currentSpell.transform.localPosition = new Vector3(0,0,-4);
			currentSpell.name = "CureEffect";
			
			UIManager.Instance.ActiveSpell2();
			
			GlobalData.isPoisoned = false;
			GlobalData.POISON_FORCE = 0;
			GlobalData.POISON_POWER = 0;
			// Without weakness resistance the penalty is taken as twice WEAKNESS_FORCE, so twice
			// that amount is added back.
			if(GlobalData.ResistWeakness){
				GlobalData.PLAYER_ATTACK_BONUS += GlobalData.WEAKNESS_FORCE;
			}else{
				GlobalData.PLAYER_ATTACK_BONUS += (GlobalData.WEAKNESS_FORCE * 2);
			}
			// Each attack bonus point adds 10 percent of base attack, for example attack 20 with
			// bonus 3 gives 20 * 30 / 100 = 6 and a total of 26.
			float addado = (GlobalData.PLAYER_ATTACK * (GlobalData.PLAYER_ATTACK_BONUS * 10) / 100);
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + addado;
			GlobalData.WEAKNESS_FORCE = 0;
			
			UIManager.Instance.UpdatePlayerStats();

			ColorRarityPlayer();
			
		}else{
			
			AudioController.Play("NotGood");
			
		}
		
	}
	
	/// <summary>
	/// This is the same toggle pattern as SpellDestroyWall, on column 2 of the cost table with the
	/// IceFlame object and particle 1.
	/// </summary>
	private void SpellIceBlast(){

		if(GlobalData.PLAYER_MANA >= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1,2] & (!GlobalData.IceSpell)){
			
			AudioController.Play("CastSpell");
			GlobalData.PLAYER_MANA -= LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1,2];						
			GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANA <= 0 ? 0:GlobalData.PLAYER_MANA;
			UIManager.Instance.UpdateManaBar();
			UIManager.Instance.ActiveSpell3();
			ShowParticle(1);
			
			// When cantRun is set, the spell resolves at once on the cursor cell instead of
			// waiting.
			if(cantRun){
				ResolveIceSpell(GlobalData.boardX,GlobalData.boardY);
			}
			
		}else if(GlobalData.IceSpell){
			
			AudioController.Play("Debuff");
			GlobalData.IceSpell = false;
			UIManager.Instance.iceActivated.SetActive(false);
			CursorParticle.SetActive(false);
			GameObject flame = GameObject.Find("IceFlame");
			Destroy(flame);
			GlobalData.PLAYER_MANA += LevelData.ManaCostBooks[GlobalData.DUNGEON_ZONE - 1,2];
			
			if(GlobalData.PLAYER_MANA > GlobalData.PLAYER_MANAMAX){
				GlobalData.PLAYER_MANA = GlobalData.PLAYER_MANAMAX;
			}
			
			UIManager.Instance.UpdatePlayerStats();
			
		}else{
			
			AudioController.Play("NotGood");
			
		}
		
	}
	
	/// <summary>
	/// Heals by the zone's ChickenGive value, or by 20 percent of it, rounded, when cantRun is set,
	/// for example 37 gives 7.
	/// </summary>
	private void UseChicken(){
	
		UIManager.Instance.EatChicken();
		
		int chick = 0;
		if(!cantRun){
			chick = LevelData.ChickenGive[GlobalData.DUNGEON_ZONE - 1];
		}else{
			chick = Mathf.RoundToInt(0.2f * LevelData.ChickenGive[GlobalData.DUNGEON_ZONE - 1]);
		}
		
		DrinkMe(chick,-1);
		
	}
	
	/// <summary>
	/// Mirrors UseChicken for mana, passing 1 instead of -1 as DrinkMe's second argument.
	/// </summary>
	private void UseMana(){
		
		UIManager.Instance.BreakManaCharm();
		
		int mana = 0;
		if(!cantRun){
			mana = LevelData.ManaGive[GlobalData.DUNGEON_ZONE - 1];
		}else{
			mana = Mathf.RoundToInt(0.2f * LevelData.ManaGive[GlobalData.DUNGEON_ZONE - 1]);
		}
		
		DrinkMe(mana, 1);
		
	}
	

	//GET PATH	
	private void TracePath () {
		
		// No path is drawn to a cell marked in the dark layer, or to the player's own cell.
		if(!LevelData.dataDarksLayer[GlobalData.boardX,GlobalData.boardY]){
			
			if(GlobalData.PlayerPosX != GlobalData.boardX || GlobalData.PlayerPosY != GlobalData.boardY){
				
				// The result is a linked list of nodes whose head is the player's cell; each node
				// holds a position and a link to the next node.
				pathFound = PathFinder.FindPath(world, new Point3D(GlobalData.PlayerPosX, GlobalData.PlayerPosY,0) , new Point3D(GlobalData.boardX, GlobalData.boardY,0));

				if (pathFound != null){

					// These five lists are parallel: index k holds a cell, and aDir[k] is the move
					// that entered it. The codes are 0 for start, 1 for +X, 3 for -X, 4 for +Y and
					// 2 for -Y.
					aPathX.Clear();
					aPathY.Clear();
					aMobX.Clear();
					aMobY.Clear();
					aDir.Clear();

					int n = 0;
					
					bool numDone = false;
					bool cantMove = false;
					
					int X = pathFound.next.position.X - pathFound.position.X;
					int Y = pathFound.next.position.Y - pathFound.position.Y;
					
					int absX = Mathf.Abs(X);
					int absY = Mathf.Abs(Y);
					
					// A diagonal first step is split into two straight moves, horizontal first if
					// that cell is free, else vertical. If neither cell is free, the path is
					// dropped. For example, from (2,2) to (3,3) with (3,2) free, the path gets
					// (2,2) with 0 and (3,2) with 1.
					if(absX == 1 & absY == 1){//Diagonal Move
					
						if(world.PositionIsFree(new Point3D((GlobalData.PlayerPosX + X),GlobalData.PlayerPosY,0))){//Go Horizontally
							
							aPathX.Add(GlobalData.PlayerPosX);
							aPathY.Add(GlobalData.PlayerPosY);
							aDir.Add(0);
							aPathX.Add(GlobalData.PlayerPosX + X);
							aPathY.Add(GlobalData.PlayerPosY);
							if(X == 1){
								aDir.Add(1);
							}else{
								aDir.Add(3);
							}
							numDone = true;
							n++;
							
						}else if(world.PositionIsFree(new Point3D(GlobalData.PlayerPosX,(GlobalData.PlayerPosY + Y),0))){//Go Vertically
							
							aPathX.Add(GlobalData.PlayerPosX);
							aPathY.Add(GlobalData.PlayerPosY);
							aDir.Add(0);
							
							aPathX.Add(GlobalData.PlayerPosX);
							aPathY.Add(GlobalData.PlayerPosY + Y);
							if(Y == 1){
								aDir.Add(4);
							}else{
								aDir.Add(2);
							}
							
							numDone = true;
							n++;
							
						}else{//cant Move
							cantMove = true;
							pathFound = null;//LittleTrick
						}
					}
					
					if(!cantMove){
						
						//calculate Direction en UpdatePath
						if(numDone){
							
							// After a split diagonal, the diagonal's end cell is appended with its
							// direction measured from the corner at index 1. In the example, (3,3)
							// from (3,2) gets 4.
							pathFound = pathFound.next;
							X = pathFound.position.X - aPathX[1];
							Y = pathFound.position.Y - aPathY[1];
							
							aPathX.Add(pathFound.position.X);
							aPathY.Add(pathFound.position.Y);
							if(X == 1){
								aDir.Add(1);
							}else if(X == -1){
								aDir.Add(3);
							}else if(Y == 1){
								aDir.Add(4);
							}else{
								aDir.Add(2);
							}
							n++;
							
						}else{//Perso Position
							
							aPathX.Add(GlobalData.PlayerPosX);
							aPathY.Add(GlobalData.PlayerPosY);
							aDir.Add(0);
							pathFound = pathFound.next;
							X = pathFound.position.X - GlobalData.PlayerPosX;
							Y = pathFound.position.Y - GlobalData.PlayerPosY;
							
							aPathX.Add(pathFound.position.X);
							aPathY.Add(pathFound.position.Y);
							if(X == 1){
								aDir.Add(1);
							}else if(X == -1){
								aDir.Add(3);
							}else if(Y == 1){
								aDir.Add(4);
							}else{
								aDir.Add(2);
							}
							n++;
						}
						
						//Others pos
						while(pathFound.next != null){
							pathFound = pathFound.next;
							X = pathFound.position.X - aPathX[n];
							Y = pathFound.position.Y - aPathY[n];
							
							aPathX.Add(pathFound.position.X);
							aPathY.Add(pathFound.position.Y);
							n++;
							
							if(X == 1){
								aDir.Add(1);
							}else if(X == -1){
								aDir.Add(3);
							}else if(Y == 1){
								aDir.Add(4);
							}else{
								aDir.Add(2);
							}							
						}//Validate Path
						
						// This fills indexValues and values for the target cell. indexValues[0]
						// decides whether the target is a mob.
						testValues(GlobalData.boardX,GlobalData.boardY);
						int dest = aPathX.Count - 1;
						// toMoveNumbers is the number of steps, which is the count of cells minus
						// the start.
						toMoveNumbers = aPathX.Count - 1;
						
						//create path (left -> right = 0 / up/bottom = 1 / inverse other) // 10 = arrive horizontally / 11 = arrive vertically / 16 = arrive top (wall cast)
						if(indexValues[0] != "MOB"){ //if it's no mobs
							
							// Each interior cell's piece depends on its entering move aDir[i] and
							// its leaving move aDir[i+1]. Pieces 0 and 1 are straight vertical and
							// horizontal, and 2 to 5 are corners. For example, entering with 4 and
							// leaving with 1 gives piece 2.
							for (int i = 1; i < aPathX.Count - 1; i++){
								
								if(aDir[i] == 2 & aDir[(i+1)] == 2 || aDir[i] == 4 & aDir[(i+1)] == 4){//Case 0
									numPrefab = 0;
								}else if(aDir[i] == 1 & aDir[(i+1)] == 1 || aDir[i] == 3 & aDir[(i+1)] == 3){//Case 1
									numPrefab = 1;
								}else if(aDir[i] == 4 & aDir[(i+1)] == 1 || aDir[i] == 3 & aDir[(i+1)] == 2){//Case 2
									numPrefab = 2;
								}else if(aDir[i] == 2 & aDir[(i+1)] == 1 || aDir[i] == 3 & aDir[(i+1)] == 4){//Case 3
									numPrefab = 3;
								}else if(aDir[i] == 1 & aDir[(i+1)] == 4 || aDir[i] == 2 & aDir[(i+1)] == 3){//Case 4
									numPrefab = 4;
								}else if(aDir[i] == 1 & aDir[(i+1)] == 2 || aDir[i] == 4 & aDir[(i+1)] == 3){//Case 5
									numPrefab = 5;
								}else if(aDir[i] == 1 & aDir[(i+1)] == 4 || aDir[i] == 2 & aDir[(i+1)] == 3){//Case 4
									numPrefab = 4;
								}
								
								GameObject newPath = Instantiate(GameData.inPathPrefabs[numPrefab], transform.position, transform.rotation) as GameObject;
								newPath.tag = "path";
								newPath.transform.position = new Vector3(aPathX[i] * 64, aPathY[i] * 64,-4);
								
							}//End for

							GameObject lastPath;
							
							// The end piece is 16 for the wall spell and 17 for the ice spell.
							// Otherwise it is 5 plus the arrival direction, for example 6 when
							// arriving with +X.
							if(GlobalData.WallSpell){
								lastPath = Instantiate(GameData.inPathPrefabs[16], transform.position, transform.rotation) as GameObject;
							}else if(GlobalData.IceSpell){
								lastPath = Instantiate(GameData.inPathPrefabs[17], transform.position, transform.rotation) as GameObject;
							}else{
								lastPath = Instantiate(GameData.inPathPrefabs[aDir[dest] + 5], transform.position, transform.rotation) as GameObject;
							}
							
							lastPath.tag = "path";
							lastPath.transform.position = new Vector3(GlobalData.boardX * 64, GlobalData.boardY * 64,-4);
							
						}else{//if it's mobs
							
							// i is the mob's cell and s indexes the move into the cell before it.
							// l counts the cells collected so far.
							int s = aPathX.Count - 2;
							int i = aPathX.Count - 1;
							
							int range = LevelData.playerRange[GlobalData.PLAYER_CLASSNUM];
							int l = 0;
							
							// Walking back from the mob along a straight run in the arrival
							// direction, up to the class's range, each earlier cell whose
							// tile-layer flag is false goes into aMob. For example, with range 1
							// and cells (3,5), (4,5), (5,5) all entered with 1, it collects (4,5)
							// and sets PlayerMove to (3,5).
							switch (aDir[aPathX.Count - 1]) {
								
							case 1:
								while(range != 0 && aDir[s - l] == 1){
									if(!LevelData.dataTilesLayer[(aPathX[i - l] - 1),(aPathY[i - l])]){
										aMobX.Add(aPathX[i - l] - 1);
										aMobY.Add((aPathY[i - l]));
										range--;
										l++;
									}
								}
								GlobalData.PlayerMoveX = aPathX[i - l] - 1;
								GlobalData.PlayerMoveY = aPathY[i - l];
								break;
							case 2:
								while(range != 0 && aDir[s - l] == 2){
									if(!LevelData.dataTilesLayer[aPathX[i - l],(aPathY[i - l] + 1)]){
										aMobX.Add((aPathX[i - l]));
										aMobY.Add(aPathY[i - l] + 1);
										range--;
										l++;
									}
								}
								GlobalData.PlayerMoveX = aPathX[i - l];
								GlobalData.PlayerMoveY = aPathY[i - l] + 1;
								break;
							case 3:
								while(range != 0 && aDir[s - l] == 3){
									if(!LevelData.dataTilesLayer[(aPathX[i - l] + 1),(aPathY[i - l])]){
										aMobX.Add((aPathX[i - l] + 1));
										aMobY.Add((aPathY[i - l]));
										range--;
										l++;
									}
								}
								GlobalData.PlayerMoveX = aPathX[i - l] + 1;
								GlobalData.PlayerMoveY = aPathY[i - l];
								break;
							case 4:
								while(range != 0 && aDir[s - l] == 4){
									if(!LevelData.dataTilesLayer[aPathX[(i - l)],(aPathY[i - l] - 1)]){
										aMobX.Add(aPathX[(i - l)]);
										aMobY.Add((aPathY[i - l] - 1));
										range--;
										l++;
									}
								}
								GlobalData.PlayerMoveX = aPathX[i - l];
								GlobalData.PlayerMoveY = aPathY[i - l] - 1;
								break;
							default:break;
								
							}
							
							int j;
							// Cells before the collected run get the normal pieces. In the example
							// above, only index 1 is drawn here when the path holds start, (3,5),
							// (4,5) and the mob.
							for (j = 1; j < (( aPathX.Count - aMobX.Count ) - 1) ; j++){
								
								if(aDir[j] == 2 & aDir[(j+1)] == 2 || aDir[j] == 4 & aDir[(j+1)] == 4){//Case 0
									numPrefab = 0;
								}else if(aDir[j] == 1 & aDir[(j+1)] == 1 || aDir[j] == 3 & aDir[(j+1)] == 3){//Case 1
									numPrefab = 1;
								}else if(aDir[j] == 4 & aDir[(j+1)] == 1 || aDir[j] == 3 & aDir[(j+1)] == 2){//Case 2
									numPrefab = 2;
								}else if(aDir[j] == 2 & aDir[(j+1)] == 1 || aDir[j] == 3 & aDir[(j+1)] == 4){//Case 3
									numPrefab = 3;
								}else if(aDir[j] == 1 & aDir[(j+1)] == 4 || aDir[j] == 2 & aDir[(j+1)] == 3){//Case 4
									numPrefab = 4;
								}else if(aDir[j] == 1 & aDir[(j+1)] == 2 || aDir[j] == 4 & aDir[(j+1)] == 3){//Case 5
									numPrefab = 5;
								}else if(aDir[j] == 1 & aDir[(j+1)] == 4 || aDir[j] == 2 & aDir[(j+1)] == 3){//Case 4
									numPrefab = 4;
								}
								GameObject newPath = Instantiate(GameData.inPathPrefabs[numPrefab], transform.position, transform.rotation) as GameObject;
								newPath.tag = "path";
								newPath.transform.position = new Vector3(aPathX[j] * 64, aPathY[j] * 64,-4);
							}//End for
							
							// The last aMob.Count interior cells are drawn as range pieces, 11 for
							// vertical and 10 for horizontal.
							j = ((aPathX.Count - aMobX.Count ) - 1);
							
							for (; j < (aPathX.Count - 1); j++) {
								
								if(aDir[j] == 2 & aDir[(j+1)] == 2 || aDir[j] == 4 & aDir[(j+1)] == 4){//Case 0
									numPrefab = 11;
								}else if(aDir[j] == 1 & aDir[(j+1)] == 1 || aDir[j] == 3 & aDir[(j+1)] == 3){//Case 1
									numPrefab = 10;
								}
								
								GameObject newPath = Instantiate(GameData.inPathPrefabs[numPrefab], transform.position, transform.rotation) as GameObject;
								newPath.tag = "path";
								newPath.transform.position = new Vector3(aPathX[j] * 64, aPathY[j] * 64,-4);
							}//End for
							
							dest = aPathX.Count - 1;
							
							GameObject lastPath;
							if(GlobalData.IceSpell){
								lastPath = Instantiate(GameData.inPathPrefabs[17], transform.position, transform.rotation) as GameObject;
							}else{
								// Mob end pieces are 11 plus the arrival direction, so 12 to 15,
								// unless the ice spell swaps in piece 17.
								lastPath = Instantiate(GameData.inPathPrefabs[aDir[dest] + 11], transform.position, transform.rotation) as GameObject;
							}
							
							lastPath.tag = "path";
							lastPath.transform.position = new Vector3(GlobalData.boardX * 64, GlobalData.boardY * 64,-4);
							
						}//End else
						
					}//End if cantMove
					
				}//End if pathFound != null
				
			}//End if position different
			
		}//End if not darknessTile

	}//End Fonction TracePath
	//END GET PATH
	
	
	
	private void ReplaceVsMob(){
		
	}
		
	/// <summary>
	/// Destroys every object currently carrying the given tag, for example the path pieces tagged
	/// path above.
	/// </summary>
	private void DestroyTagObjects(string tagName){
		
		GameObject [] objects = GameObject.FindGameObjectsWithTag(tagName);
		foreach (GameObject go in objects)
		{
			Destroy (go);
		}
		
	}

	/// <summary>
	/// Splits the object-layer string at (x,y) on chArray. Field 0 stays a string, such as MOB, and
	/// fields 1 to 3 are parsed into values[1..3]. A string with fewer than four fields, or a
	/// non-numeric field, throws.
	/// </summary>
	private void testValues(int x,int y){
		
		indexValues = LevelData.dataObjectsLayer[x,y].Split(chArray);
		values[1] = int.Parse(indexValues[1]);
		values[2] = int.Parse(indexValues[2]);
		values[3] = int.Parse(indexValues[3]);
	}
	
	private void testValues2(int x,int y){
		
		indexValues2 = LevelData.dataObjectsLayer[x,y].Split(chArray);
		// firsttwo joins fields 0 and 1 without a separator, for example MOB and 3 give MOB3.
		firsttwo = indexValues2[0] + indexValues2[1];
		values2[1] = int.Parse(indexValues2[1]);
		values2[2] = int.Parse(indexValues2[2]);
		// This writes values2[3].
		values2[3] = int.Parse(indexValues2[3]);
		
	}
	
	/// <summary>
	/// Only splits the string into indexTest, without parsing any numbers.
	/// </summary>
	private void testIndex(int x,int y){
		
		indexTest = LevelData.dataObjectsLayer[x,y].Split(chArray);
		
	}
	
	/// <summary>
	/// Sets religion 1, removes the QUESTION object and opens the temple. ChooseDeity2 does the
	/// same with religion 2 and a different sound.
	/// </summary>
	private void ChooseDeity1(){
		
		AudioController.Play("Benediction");
		
		GlobalData.inReligion = true;
		GlobalData.religionChosen = 1;
		
		//Load Temple
		GameObject so = GameObject.Find("QUESTION");
		Destroy(so);
		
		UIManager.Instance.ShowTemple();
		
	}
	
	private void ChooseDeity2(){
	
		AudioController.Play("Benediction2");
		
		GlobalData.inReligion = true;
		GlobalData.religionChosen = 2;

		//Load Temple
		GameObject so = GameObject.Find("QUESTION");
		Destroy(so);
		
		UIManager.Instance.ShowTemple();
		
	}
	
	//Test Poisons
	private void TestPoison(int force){//force = based on ply
		
		// Does nothing unless the player is poisoned. The per-turn amount is POISON_FORCE *
		// POISON_POWER, halved and rounded with resistance, and it is added to the running
		// playerdamages field.
		if(GlobalData.isPoisoned){

			if(!GlobalData.ResistPoison){
				playerdamages = playerdamages + (GlobalData.POISON_FORCE * GlobalData.POISON_POWER);
			}else{
				playerdamages = playerdamages + (Mathf.RoundToInt(GlobalData.POISON_FORCE * GlobalData.POISON_POWER / 2f));
			}
			
			// Each of the force turns uses a round. While rounds remain, out of a fight the damage
			// is queued in toPoisonDamage, where -1 means nothing is queued. In a fight it is
			// taken from life at once. For example, force 3 and power 2 from 0 give 6, and two
			// turns queue 12.
			for(int i = 0; i < force; i++){
				if(GlobalData.POISON_ROUND > 0){
					if(!inFight){
						if(toPoisonDamage == -1){
							toPoisonDamage = 0;
						}
						toPoisonDamage = toPoisonDamage + playerdamages;
					}else{
						GlobalData.PLAYER_LIFE -= playerdamages;
					}
				}
				GlobalData.POISON_ROUND--;
			}
			
			// Once the rounds are used up, the poison is cleared and the poison icon is removed.
			if(GlobalData.POISON_ROUND <= 0){
				
				GlobalData.isPoisoned = false;
				GlobalData.POISON_FORCE = 0;
				GlobalData.POISON_POWER = 0;

				UIManager.Instance.UpdatePlayerStats();

				UIManager.Instance.RemovePoison();
				
			}
			
			ColorRarityPlayer();
			
		}
	
	}
	
	//Test Fires
	private void TestFire(int force){
		
		// isOnFire holds the remaining burn turns, and 0 means not burning. A negative force is
		// treated as 0.
		if(GlobalData.isOnFire != 0){
			
			if(force <= 0){
				force = 0;
			}
			
			// When the remaining burn is no larger than force, only isOnFire turns are charged to
			// playerdamages and the fire goes out. The life loss below uses those same turns.
			if(GlobalData.isOnFire <= force){
			
				playerdamages = playerdamages + (LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1,1] * GlobalData.isOnFire);
				force = GlobalData.isOnFire;
				AudioController.Play("FireOff");
				animatedFlame.SetActive(false);
				GlobalData.isOnFire = 0;
				flameOn = false;
				effectFire.SetActive(false);
				effectDragonFire.SetActive(false);
				
			}else{
			
				playerdamages = playerdamages + (LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1,1] * force);
				GlobalData.isOnFire -= force;	
				
			}
			
			// For example, with 4 damage per turn, a burn of 2 and force 3 charge 8 and put the
			// fire out. A burn of 5 charges 12 and leaves 2. The amount is queued in toFireDamage
			// outside a fight, with -1 as the empty marker, or taken from life in a fight.
			if(!inFight){
				if(toFireDamage == -1){
					toFireDamage = 0;
				}
				toFireDamage = toFireDamage + (LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1,1] * force);
			}else{
				GlobalData.PLAYER_LIFE -= (LevelData.DamageFire[GlobalData.DUNGEON_ZONE - 1,1] * force);
			}
		}
	}

	//Spells Effect

	//Wall
	private void DestroyEffectWall(){
		
		// Removes the spell effect by object name. This and the next two methods look up a fixed
		// name.
		GameObject flame = GameObject.Find("WallEffect");
		Destroy(flame);		
		
	}
	
	//Ice
	private void DestroyEffectIce(){
		
		GameObject flame = GameObject.Find("IceSpellEffect");
		Destroy(flame);	
		
	}
	
	//Cure
	private void DestroyEffectCure(){
		
		GameObject effect = GameObject.Find("CureEffect");
		Destroy(effect);
		
	}
	
	//Items
	private void BuyWeapon1(){
	
		// Costs 70 gold and can be bought once, guarded by buyItem1. Each bonus point adds 10
		// percent of base attack, for example attack 20 with bonus 1 gives a total of 22.
		if(GlobalData.PLAYER_GOLD >= 70 & (!GlobalData.buyItem1)){
		
			AudioController.Play("Cash");
			GlobalData.PLAYER_GOLD -= 70;
			UIManager.Instance.ShowWeapon1();
			GlobalData.PLAYER_ATTACK_BONUS ++;
			float addado = (GlobalData.PLAYER_ATTACK * (GlobalData.PLAYER_ATTACK_BONUS * 10) / 100);
			GlobalData.PLAYER_ATTACK_TOTAL = GlobalData.PLAYER_ATTACK + addado;
			UIManager.Instance.TakeAttackBoost();
			UIManager.Instance.UpdatePlayerStats();
			ToCancel();
			GlobalData.buyItem1 = true;
			ShowUpgradePlayer();
			
		}else{
			
			AudioController.Play("NotGood");
			
		}
		
	}
	
	private void BuyArmor1(){
		
		// This is the defense version of BuyWeapon1, guarded by buyItem2, with the same 70 gold
		// price and 10 percent per bonus point.
		if(GlobalData.PLAYER_GOLD >= 70 & (!GlobalData.buyItem2)){
		
			AudioController.Play("Cash");
			GlobalData.PLAYER_GOLD -= 70;
			UIManager.Instance.ShowArmor1();
			GlobalData.PLAYER_DEFENSE_BONUS ++;
			float addado = (GlobalData.PLAYER_DEFENSE * (GlobalData.PLAYER_DEFENSE_BONUS * 10) / 100);
			GlobalData.PLAYER_DEFENSE_TOTAL = GlobalData.PLAYER_DEFENSE + addado;
			UIManager.Instance.TakeDefenseBoost();
			UIManager.Instance.UpdatePlayerStats();
			ToCancel();
			GlobalData.buyItem2 = true;
			ShowUpgradePlayer();
			
		}else{
			
			AudioController.Play("NotGood");
			
		}
		
	}
	
}
