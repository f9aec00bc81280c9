/*
 * Turns a click or tap on the board into one game turn, and resets the run's state at setup.
 * On_SimpleTap accepts the click only inside the allowed screen area. On a confirmed tap it traces
 * a path and picks one action by what the target cell holds: wizard eye, teleport, plain floor,
 * fire, a type 7 mob, a mob, an item, the player or a wall. Walking branches step along
 * aPathX/aPathY one cell per iteration, checking poison, water and damage and moving the monsters
 * after each step, and they stop early when a monster attacks. InitNumbers clears the GlobalData
 * player, equipment, bonus and combat-modifier state and builds the three power icons. InitDarks
 * places the dark tiles and marks blocked cells in world.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
//
// The GameManager handles most of the management of the game.
//
//
public partial class GameManagerROGUE : MonoBehaviour
{

	/// <summary>
	/// This script is the most important one : it manages all the inputs, the logic
	/// and display of the game and the events of the game. It's name was "GameManager"
	/// but Unity 4x has created a very few lines script with the same name, prohibited
	/// by the compiler. So it's name has been changed.
	/// </summary>

	//
	// Called each time the user cicks once.
	void On_SimpleTap()  // SIMPLETOUCH/CLICK==GO!
	{
		// if not clicking on the borders...
		if (Input.GetButton("Fire1") && !GlobalData.questionAsk && !cantClick && Input.mousePosition.x < dontGo && Input.mousePosition.y < dontGo2 && Input.mousePosition.y > dontGo3) {
			
			// Outside a fight the clicked location is detected; during a fight only the cursor is
			// hidden, so the board position used below is whatever was last set.
			if (!inFight) {
				detectLocation();
			} else {
				cursor.SetActive(false);
			}
			
			// Actions run only when secondTap is true; otherwise the method only does the
			// detection above and starts the button-release coroutine.
			if (secondTap) // if one click, no moves.
			{
				movingMob = false;
				
				TracePath();
				
				// Index 0 of the path is the player's own cell, since every walking loop starts at
				// count 1 and adjacency is tested against index 1. A path of 3 entries (start plus
				// two steps) sets moreThanOne, while start plus one step clears it; it decides
				// whether FinishMovePlayer is called at the end of a walk.
				if (aPathX.Count > 2)
				{
					moreThanOne = true;	
				}
				else
				{
					moreThanOne = false;
				} // end of if (aPathX.Count>2)
				
				// The MOB, ITEM and PLAYER branches below read indexValues for this target cell,
				// so testValues must run before them.
				testValues(GlobalData.boardX, GlobalData.boardY);
				
				originPointX = GlobalData.PlayerPosX;
				originPointY = GlobalData.PlayerPosY;
				
				GlobalData.PlayerToMove = toMoveNumbers; // number of steps
				
				
				// Starts at 1 so the first step is the cell after the player's own position.
				int count = 1;
				
				inRange = false;
				mobAttakeMe = false;
				
				// MOVE PLAYER TOWARDS THE TARGET
				

				
				// WIZARD
				if (GlobalData.POWER_WizardEye)
				{
					// Wizard eye comes first in the chain, so it wins over teleport and every
					// other action on any cell.
					ResolveWizardEye(GlobalData.boardX, GlobalData.boardY);
				}
				
				else
				if (GlobalData.POWER_Teleport && LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] == "0-0-0-1-0-0-0-0" && LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] == false)
				{
					// Teleport is allowed only onto a cell holding the same object code the
					// plain-move branch requires and with no tile on it.
					ResolveTeleport(GlobalData.boardX, GlobalData.boardY);
				} 
				else
				if (GlobalData.POWER_Teleport && LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] != "0-0-0-1-0-0-0-0" || GlobalData.POWER_Teleport &&  LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] == true)
				{
					// Because && binds tighter than ||, this fires when teleport is active and the
					// cell has another object code or a tile; it only plays a sound, so the turn
					// is spent on nothing else.
					AudioController.Play("NotGood");
				} else
				
				if (LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] == "0-0-0-1-0-0-0-0" && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] == false && cantRun == false && pathFound != null)
				{
					// The do-while always makes at least one step and walks indices 1 through
					// toMoveNumbers inclusive. With toMoveNumbers 3 it visits 1, 2 and 3, and
					// FinishMovePlayer runs on count 3 when moreThanOne is set. A step cell whose
					// object code starts with "MOB" is attacked instead of entered.
					do
					{
						TestPoison(1);
						if (LevelData.dataObjectsLayer[aPathX[count], aPathY[count]].Substring(0,3) == "MOB")
						{
							StartAttack(aPathX[count], aPathY[count]);
						} else {
							movePosition(aPathX[count], aPathY[count]);
							if (moreThanOne && count == toMoveNumbers)
							{
								FinishMovePlayer(smoothMove);	
							}
							TestWater(aPathX[count], aPathY[count], 1);
							ShowDamages();
						}
						count ++;
						
						MoveMonsters();
						
						
						// Returning here also skips the trailing TracePath and the WaitForButtonUp
						// coroutine at the end of the method.
						if (attackMe) // broke the loop in case of mob attack the player.
						{
							return;	
						}
					} while (count <= toMoveNumbers && mobAttakeMe == false);
					// Re-traces the path from the player's new position once the walk ends.
					TracePath();
					
				}
				else
				// PLAYER OVER FIRE
				if (LevelData.dataSpecialTilesLayer[GlobalData.boardX, GlobalData.boardY] == 2 && inFight == false)
				{
					if (GlobalData.IceSpell == false)
					{
						// The loop walks only to one cell short of the fire. With toMoveNumbers 3
						// it steps indices 1 and 2, and the block below makes the final step onto
						// the burning cell with the fire checks.
						if (count < toMoveNumbers)
						do
						{
							TestPoison(1);
							movePosition(aPathX[count], aPathY[count]);
							
							TestWater(aPathX[count], aPathY[count], 1);
							ShowDamages();
							
							MoveMonsters();
							
							count ++;
							
							
							if (attackMe) // broke the loop in case of mob attack the player.
							{
							
								return;	
							}
						} while (count < toMoveNumbers && mobAttakeMe == false);
						
						// Runs only if no monster attacked during the walk, so the player is not
						// set on fire after being interrupted.
						if (mobAttakeMe == false)
						{					
							TestPoison(1);
							TestFire(0);
							putOnFirePlayer();
							movePosition(GlobalData.boardX, GlobalData.boardY);

							if (moreThanOne)
							{
								FinishMovePlayer(smoothMove);	
							}
							
							ShowDamages();
							
							
							MoveMonsters();					
						}
						TracePath();
					}else {
						// With the ice spell the fire cell is given the floor object code and put
						// out, and the player does not move at all; the monsters still take their
						// turn.
						LevelData.dataObjectsLayer[GlobalData.boardX, GlobalData.boardY] = "0-0-0-1-0-0-0-0";
						stopFire(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					}
				}
				else
				
				if (indexValues[0] == "MOB" && indexValues[1] == "7" && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && pathFound != null && attackResolved && finishingFight == false)
				{
					
					// If the player's move position is the path start, the player is next to this
					// mob and attacks at once. Otherwise it walks to one cell short and then does
					// the same.
					if (GlobalData.PlayerMoveX == aPathX[0] && GlobalData.PlayerMoveY == aPathY[0])
					{
						TestPoison(1);
						ShowDamages();
						attackClicked = true;
						mobInWall = true;
						// The wall tile holding the mob is cleared and unmarked in world, and its
						// quad tiles are redrawn before the attack, so the cell is open
						// afterwards.
						LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] = false;
						world.MarkPosition(new Point3D(GlobalData.boardX, GlobalData.boardY,0),false);
						EraseQuadTiles(GlobalData.boardX, GlobalData.boardY);
						DrawQuadTiles(GlobalData.boardX, GlobalData.boardY);
						StartAttack(GlobalData.boardX, GlobalData.boardY);
					} else {
						do
						{
							TestPoison(1);
							movePosition(aPathX[count], aPathY[count]);
							
							TestWater(aPathX[count], aPathY[count], 1);
							ShowDamages();
							
							MoveMonsters();
							
							count ++;
							
							
							if (attackMe) // broke the loop in case of mob attack the player.
							{
								return;	
							}
						} while (count < toMoveNumbers && mobAttakeMe == false);
						
						if (mobAttakeMe == false)
						{					
							TestPoison(1);
							ShowDamages();
							attackClicked = true;
							mobInWall = true;
							LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] = false;
							world.MarkPosition(new Point3D(GlobalData.boardX, GlobalData.boardY,0),false);
							EraseQuadTiles(GlobalData.boardX, GlobalData.boardY);
							DrawQuadTiles(GlobalData.boardX, GlobalData.boardY);
							StartAttack(GlobalData.boardX, GlobalData.boardY);	
							MoveMonsters();
						}
						TracePath();
					}// endif
				} 
				else
				
				// IS MOB?
				if (indexValues[0] == "MOB" && indexValues[1] != "8" && indexValues[1] != "9" && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && pathFound != null && attackResolved && GlobalData.PowerSpell && finishingFight == false)
				{														
					// Mobs 8 and 9 never reach this branch, and type 7 is caught by the branch
					// above, so a power spell goes to GoActivePower only for the other mob types.
					GoActivePower(GlobalData.boardX, GlobalData.boardY);
				}
				else
				
				if (indexValues[0] == "MOB" && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && pathFound != null && attackResolved && finishingFight == false)
				{					
					int storboardX = GlobalData.boardX;
					int storboardY = GlobalData.boardY;
					
					if (cantRun)
					{
						// When the player cannot run, the attack goes to the mob location in
						// GlobalData instead of the clicked cell, with no movement.
						StartAttack(GlobalData.MOB_LOCX, GlobalData.MOB_LOCY);	
						
					} else {
						
						
						
						mobOnHunt = false;
						
						// Linear search for the monster on the clicked cell; if several match, the
						// last index wins.
						for (int i = 0; i < listMonsters.Count; i++)
						{
							if (listMonsters[i].locX == storboardX && listMonsters[i].locY == storboardY)
							{
								numMob = i;
							}
						}

						if (listMonsters[numMob].mobState == 3){
							mobOnHunt = true;	
						}					
						
						inRange = false;
						// The loop bound is fixed here, so later changes to toMoveNumbers do not
						// lengthen this walk.
						int tempCount = toMoveNumbers;  // count = number of cases
						
						do
						{
							
							// scan players range
							if (LevelData.playerRange[GlobalData.PLAYER_CLASSNUM] > aPathX.Count - 1)
							{
								for (int i = 0 + count; i <= aPathX.Count - 1; i++)
								{
									if (aPathX[i] == listMonsters[numMob].locX && aPathY[i] == listMonsters[numMob].locY)
									{
										inRange = true;
										posAttX = aPathX[i]; 
										posAttY = aPathY[i];
									}								
								}													
							} else {						
								for (int i = count; i <= count + LevelData.playerRange[GlobalData.PLAYER_CLASSNUM]; i++)
								{
									if (i < aPathX.Count && aPathX[i] == listMonsters[numMob].locX && aPathY[i] == listMonsters[numMob].locY)
									{
										inRange = true;
										posAttX = aPathX[i];
										posAttY = aPathY[i];	
									}
								}
							}	// end if					
					
							// IN RANGE --> ATTACK
							if ((inRange == true) && (GlobalData.PlayerPosX == aPathX[aPathX.Count - 1] || GlobalData.PlayerPosY == aPathY[aPathX.Count - 1]))
							{	
								attackClicked = true;
							
								GlobalData.boardX = posAttX;
								GlobalData.boardY = posAttY;
								TracePath();
								inRange = false;
								StartAttack(posAttX, posAttY);
								break;
							} else {
								
							// IF NOT RANGE ===> MOVE
							
								TestPoison(1);
								movePosition(aPathX[count], aPathY[count]);
							
								TestWater(aPathX[count], aPathY[count], 1);
								ShowDamages();
							
								MoveMonsters();

								// After the monsters move, the target follows the mob's new
								// location, so the next range scan looks for it where it now
								// stands.
								GlobalData.boardX = listMonsters[numMob].locX;
								GlobalData.boardY = listMonsters[numMob].locY;

								storboardX = GlobalData.boardX;
								storboardY = GlobalData.boardY;					
								
								count ++;
							
							
								if (attackMe) // broke the loop in case of mob attack the player.
								{
								
									return;	
								}
							
							} // end inRange
						} while (count <= tempCount && mobAttakeMe == false);
					}// end if cantRun =true		
				}
				else
				
				// ITEM
				if (indexValues[0] == "ITEM" && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && cantRun == false && pathFound != null)
				{
					// always destroy trap
					if (GlobalData.WallSpell && indexValues[1] == "8" && (GlobalData.PLAYER_CLASSNUM == 2 || GlobalData.seeTRAPS == true))
					{
						DestroyItem(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					} else 
				
					if (GlobalData.WallSpell && indexValues[1] == "10" && (GlobalData.PLAYER_CLASSNUM == 1 || GlobalData.seeTRAPS == true))
					{
						DestroyItem(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					} else 
				
					if (GlobalData.WallSpell && indexValues[1] == "9" && (GlobalData.PLAYER_CLASSNUM == 3 || GlobalData.seeTRAPS == true))
					{
						DestroyItem(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					} 
					
					else {
					// otherwise
					
						if (GlobalData.boardX == aPathX[1] && GlobalData.boardY == aPathY[1])
						{
							TestPoison(1);
							TestWater(GlobalData.boardX, GlobalData.boardY, 1);
							takeItem(GlobalData.boardX, GlobalData.boardY);
							ShowDamages();
						} else {
							
							do
							{
								TestPoison(1);
								movePosition(aPathX[count], aPathY[count]);
							
								TestWater(aPathX[count], aPathY[count], 1);
								ShowDamages();
							
								MoveMonsters();
							
								count ++;
							
							
								if (attackMe) // broke the loop in case of mob attack the player.
								{
								
									return;	
								}
							} while (count < toMoveNumbers && mobAttakeMe == false);
						
							if (mobAttakeMe == false)
							{
								takeItem(GlobalData.boardX, GlobalData.boardY);
								ShowDamages();
							}
							TracePath();
						}
					}	
				}	
				
				else
				
				// IS PLAYER?
				if (indexValues[0] == "PLAYER" && cantRun == false && pathFound != null)
				{
					// Clicking the player's own cell spends a turn without moving: mob status is
					// tested and the monsters move.
					AudioController.Play("Toggle");
					TestMobStatus();
					MoveMonsters();
				}	
				
				else 
				
				// WALL ?
				if (LevelData.dataTilesLayer[GlobalData.boardX, GlobalData.boardY] == true && LevelData.dataDarksLayer[GlobalData.boardX, GlobalData.boardY] == false && cantRun == false && pathFound != null)
				{
					
					// An adjacent wall is broken without moving; a distant one is walked up to
					// first, while the wall spell breaks it from anywhere.
					if (GlobalData.WallSpell == false && GlobalData.boardX == aPathX[1] && GlobalData.boardY == aPathY[1])
					{
						TestPoison(1);
						TestWater(GlobalData.boardX, GlobalData.boardY, 1);
						destroyWall(GlobalData.boardX, GlobalData.boardY);
						ShowDamages();
					} else 
							
					if (GlobalData.WallSpell == false)
					{
						do
					{
							movePosition(aPathX[count], aPathY[count]);
							
							TestPoison(1);
							
							TestWater(aPathX[count], aPathY[count], 1);
							
							ShowDamages();
							
							MoveMonsters();
							
							count ++;
							
						} while (count < toMoveNumbers && mobAttakeMe == false);
						
						if (mobAttakeMe == false)
						{
							TestPoison(1);
							TestWater(GlobalData.boardX, GlobalData.boardY, 1);
							destroyWall(GlobalData.boardX, GlobalData.boardY);
							ShowDamages();
							MoveMonsters();
						}
						TracePath();
					} else 
					if (GlobalData.WallSpell)
					{
						destroyWall(GlobalData.boardX, GlobalData.boardY);
						MoveMonsters();
					}
					
				}
				
				// ************************  END OF ACTIONS
			}
			
			
			// Started after every accepted click that did not return early from a monster attack.
			StartCoroutine(WaitForButtonUp());
		} 
	} // end of On_SimpleTap.
	
	
	
	// INITIALIZATIONS VARIABLES
	void InitNumbers ()
	{
		
		// Slots and their powers use -1 as the unequipped value, and charges restart at 3.
		GlobalData.weaponEquiped = -1;
		GlobalData.armorEquiped = -1;
		GlobalData.accessoryEquiped = -1;
	
		GlobalData.InventoryFull = false;
		
		GlobalData.PLAYER_ATTACK_BONUS_POISON = 0;
		
		GlobalData.GOLDPOUCH = false;	
		
		GlobalData.FIRERESIST = false;
		GlobalData.vsELEMENTS = 0;	
		
		GlobalData.allDOORS = false;
		GlobalData.seeTRAPS = false;
		GlobalData.CLOAKvsPOISON = false;
		
		GlobalData.weaponEquiped = -1;
		GlobalData.armorEquiped = -1;
		GlobalData.accessoryEquiped = -1;
		
		GlobalData.weaponPower = -1;
		GlobalData.armorPower = -1;
		GlobalData.accessoryPower = -1;
		
		GlobalData.weaponCharge = 3;
		GlobalData.armorCharge = 3;
		GlobalData.accessoryCharge = 3;
		
		// Four entries are allocated, though only the first three slots are named in the comment.
		GlobalData.Cursed = new bool[4];//0: weapon / 1 : armor / 2 : accessory
		
		// Known potions and scrolls are cleared only for a new game, so identification carries
		// over otherwise.
		if (GlobalData.newRogueGame)
		{
			GlobalData.KnownPotionsRogue = new bool[12];
			GlobalData.KnownScrollsRogue = new bool[30];
		}
				
		GlobalData.listEpicX.Clear();
		GlobalData.listEpicY.Clear();
		
		GlobalData.PLAYER_ATTACK_BONUS_EQUIP = 0;
		GlobalData.PLAYER_DEFENSE_BONUS_EQUIP = 0;
		GlobalData.PLAYER_DAMAGES_TYPE = 0;
			
		
		GlobalData.usePOISON = false;
		
		// These class settings must come after the generic resets above, which set damage type 0
		// and poison off. Class 3 gets damage type 1 and class 4 uses poison.
		if (GlobalData.PLAYER_CLASSNUM == 3)
		{
			GlobalData.PLAYER_DAMAGES_TYPE = 1; // magic weapon
		}	
		
		if (GlobalData.PLAYER_CLASSNUM == 4)
		{
			GlobalData.usePOISON = true; // use poison
		}
		
		
		ResetPower();
		GlobalData.activeAltPower = 0; 
				
		altActivated = false; 
		
		finishingFight = false;
		
		modif_FirstStrike = false;
		
		modif_PlayerDamages = 0;
		modif_MobDamages = 0;
		modif_PlayerDefense = 0;
		modif_MobDefense = 0;
		modif_MobParade = false;
		modif_PlayerParade = false;
		modif_MobSuperParade = false;
		modif_PlayerSuperParade = false;
		modif_PlayerAttack = 0;
		modif_MobAttack = 0;
		modif_MobVsType = new int[5];
		
		modif_PlayerVsType = new int[5];
		
		GlobalData.PowerSpell = false;
		activeSpellEffect = 0;// no spell active
		GlobalData.activePower = 0;
		
		// get current dice Set chosen (1, 2 or 3) by the player before playing
		GlobalData.diceChosen = GlobalData.playerDiceSet[GlobalData.setDiceChosen,GlobalData.PLAYER_CLASSNUM];
		
		// -----PLAYER---------
		
		GlobalData.BonusEvasion = false; 
		
		GlobalData.PLAYER_XP = 0;
		// Experience restarts at 0 with 15 needed for the next level.
		GlobalData.PLAYER_XPTOLEVEL = 15;
		GlobalData.PLAYER_XPSURPLUS = 0;
		GlobalData.spellTaken = 0;
		GlobalData.chikenTaken = 0;
		GlobalData.manaTaken = 0;
		GlobalData.PLAYER_GOLD = 0;
		GlobalData.PLAYER_PIETY = 0;
		
		GlobalData.PLAYER_ATTACK_BONUS = 0;
		GlobalData.PLAYER_DEFENSE_BONUS = 0;

		GlobalData.POISON_FORCE = 0;
		GlobalData.POISON_POWER = 0;
		GlobalData.WEAKNESS_FORCE = 0;
		GlobalData.isPoisoned = false;
		GlobalData.inReligion = false;
		GlobalData.WallSpell = false;
		GlobalData.IceSpell = false;
		
		// ------ BONUS ------
		GlobalData.LifeBonus = 0;
		GlobalData.ManaBonus = 0;
		
		GlobalData.ResistPoison = false;
		GlobalData.FirstStrike = false;
		GlobalData.ResistWeakness = false;
		GlobalData.FirstStrike = false;
		GlobalData.BonusEvasion = false;
		
		GlobalData.BonusRestoreLife = false;
		GlobalData.BonusPlant = false;	
		GlobalData.BonusEarth = false;	
		GlobalData.BonusWalls = false;	
		GlobalData.BonusUndead = false;
		GlobalData.BonusLifeAfterFight = false;
		GlobalData.BonusMana = false;
		GlobalData.BonusSpell = false;
		GlobalData.BonusDamages = false;
		
		GlobalData.ReflectDamages = false;
		GlobalData.BonusPoison = false;
		GlobalData.BonusEvade = false;
		GlobalData.BonusBlind = false;
		
		GlobalData.BenedictionChosen = 0;
		
		
		GlobalData.MobDetected = false;
		
		
		GlobalData.inReligion = false;
		
		GlobalData.Religious = false;
		
		
		
		// BUYERS
		
		GlobalData.buyItem1 = false;
		GlobalData.buyItem2 = false;
		GlobalData.buyItem3 = false;
		GlobalData.buyItem4 = false;
		
		// init deities 
		GlobalData.deity1Bene1 = false;
		
		GlobalData.deity1Bene2 = false;
		
		GlobalData.deity2Bene1 = false;
		
		GlobalData.deity2Bene2 = false;
		
		// Init POWER
		GlobalData.AltPower = new int[3];
		
		// Found by name and set below as each power button's target, so it must be assigned before
		// those lines.
		gameM = GameObject.Find("GAMEMANAGER");
		
		// The prefab path is built from the class number and the slot: class 2, slot 1 loads
		// "Prefabs/GameUI/power2-1". Each icon is created at its frame's position and parented to
		// that frame.
		iconPower[0] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-1") as GameObject, cadreP[0].transform.position, transform.rotation) as GameObject;
	 	iconPower[0].transform.parent = cadreP[0].transform;
		iconPower[1] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-2") as GameObject, cadreP[1].transform.position, transform.rotation) as GameObject;
		iconPower[1].transform.parent = cadreP[1].transform;
		iconPower[2] = Instantiate(Resources.Load("Prefabs/GameUI/power"+GlobalData.PLAYER_CLASSNUM+"-3") as GameObject, cadreP[2].transform.position, transform.rotation) as GameObject;
		iconPower[2].transform.parent = cadreP[2].transform;
		
		iconPower[0].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
	 	iconPower[1].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
	  	iconPower[2].GetComponent<tk2dButtonOriginal>().targetObject = gameM;
		
		powerSprite[0] = iconPower[0].GetComponent<tk2dSprite>();
		powerSprite[1] = iconPower[1].GetComponent<tk2dSprite>();
		powerSprite[2] = iconPower[2].GetComponent<tk2dSprite>();
	  			
		// With VOID set, all three powers start at 0 with faded icons (alpha 0.2) and "0%" labels.
		// Otherwise they start at 100 with fully transparent labels.
		if (GlobalData.VOID)
		{
			GlobalData.AltPower[0] = 0;
			GlobalData.AltPower[1] = 0;
			GlobalData.AltPower[2] = 0;
			
			iconPower[0].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.2f);
			iconPower[1].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.2f);
			iconPower[2].GetComponent<tk2dSprite>().color = new Color(1,1,1,0.2f);
			
			percentPower[0].text = "0%";
			percentPower[0].Commit();
			percentPower[1].text = "0%";
			percentPower[1].Commit();
			percentPower[2].text = "0%";
			percentPower[2].Commit();
		} else {
			GlobalData.AltPower[0] = 100;
			GlobalData.AltPower[1] = 100;
			GlobalData.AltPower[2] = 100;
			
			percentPower[0].color = new Color(1,1,1,0);
			percentPower[1].color = new Color(1,1,1,0);
			percentPower[2].color = new Color(1,1,1,0);
		}
		
	}// end of void InitNumbers
	
	
	
	public void InitDarks()
	{
		
		// Loots are reset before the grid pass that marks blocked cells.
		ReInitLoots();
	
		for (int posX = 0; posX < GlobalData.COLUMNS; posX++)
		{
			for (int posY = 0; posY < GlobalData.ROWS; posY++)
			{
				// Each cell is read in the dark layer and decoded by testValues2 into indexValues2
				// and values2 for the tests below.
				bool isThereDark = LevelData.dataDarksLayer[posX, posY];
				testValues2(posX, posY);
				if (isThereDark == true)
				{
					darksLayer[posX, posY] = Instantiate(LevelData.floorPrefabs[5], transform.position, transform.rotation) as GameObject;
					darksLayer[posX, posY].name = "dark_"+posX+"_"+posY;
					
					if (GlobalData.VISUALIZATION_MODE == 1) // for init button
					{
						// Tiles sit on a 64-unit grid at depth -5, and visualization mode 1 shifts
						// them 4 units left and up; either way a dark cell is marked in world.
						darksLayer[posX, posY].transform.position = new Vector3 (posX * 64 - 4, posY * 64 + 4, -5.0f);
						world.MarkPosition(new Point3D(posX,posY,0),true);
					} else {	
						darksLayer[posX, posY].transform.position = new Vector3 (posX * 64, posY * 64, -5.0f);
					}
					world.MarkPosition(new Point3D(posX,posY,0),true);
					
				} else {
					
					// Non-dark cells are marked when they hold a tile, a MOB or WALL code, or an
					// ITEM whose values2[1] lies in 0–5 or 8–15. An item with value 7 stays
					// unmarked, for example.
					if(LevelData.dataTilesLayer[posX, posY] == true || indexValues2[0] == "MOB" || indexValues2[0] == "WALL" || (indexValues2[0] == "ITEM" && (values2[1] >= 0 && values2[1] <= 5)) || (indexValues2[0] == "ITEM" && (values2[1] >= 8 && values2[1] <= 15) ))
					{
						world.MarkPosition(new Point3D(posX,posY,0),true);
					}
				}
			}
		}
	} // end of void InitDarks()
	
	
}
